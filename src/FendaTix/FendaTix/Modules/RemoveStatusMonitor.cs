/*
 * Binds the native RemoveStsmonReg export of StatusMonitorReg\SetStMonReg.dll with cdecl and an
 * ANSI-marshalled printer driver name. RemoveRegistry only forwards to it.
 */
using System.Runtime.InteropServices;

namespace FendaTix
{
    public class RemoveStatusMonitor
    {
        [DllImport("StatusMonitorReg\\SetStMonReg.dll", EntryPoint = "RemoveStsmonReg", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
        public static extern void RemoveStsmonReg(string printerDriverName);

        public static void RemoveRegistry(string printerDriverName)
        {
            RemoveStsmonReg(printerDriverName);
        }
    }
}
