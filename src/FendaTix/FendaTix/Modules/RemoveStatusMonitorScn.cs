/*
 * Binds RemoveStsmonReg from StatusMonitorReg\SetStMonScnReg.dll with cdecl and ANSI marshalling,
 * and passes it a model key rather than a driver name. RemoveRegistry only forwards the call.
 */
using System.Runtime.InteropServices;

namespace FendaTix
{
    public class RemoveStatusMonitorScn
    {
        [DllImport("StatusMonitorReg\\SetStMonScnReg.dll", EntryPoint = "RemoveStsmonReg", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void RemoveStsmonReg(string modelIFKey);
        public static void RemoveRegistry(string modelIFKey)
        {
            RemoveStsmonReg(modelIFKey);
        }
    }
}
