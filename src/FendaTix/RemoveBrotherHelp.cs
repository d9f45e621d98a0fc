/*
 * Declares two cdecl entry points in the native SetBrHelpReg.dll, loaded from the relative
 * BrotherHelpReg subfolder, marshalling each string argument as ANSI and returning nothing.
 */
using System.Runtime.InteropServices;

namespace FendaTix
{
    public class RemoveBrotherHelp
    {
        [DllImport(@"BrotherHelpReg\SetBrHelpReg.dll", CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "RemoveReg",
            CallingConvention = CallingConvention.Cdecl)]

        public static extern void RemoveReg(string section);

        [DllImport(@"BrotherHelpReg\SetBrHelpReg.dll", CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "RemoveAutorunReg",
            CallingConvention = CallingConvention.Cdecl)]

        public static extern void RemoveAutorunReg(string filePath);
    }
}
