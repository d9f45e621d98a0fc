using System;
using System.Runtime.InteropServices;

namespace FendaTix
{
    /// <summary>
    /// Class to uninstall drivers
    /// </summary>
    public class RemoveDriver
    {
        //==============================================================
        // Method(Static Member)
        //==============================================================
        /// <summary>
        /// Perform uninstallation of Network Scanning Drivers.
        /// </summary>
        /// <param name="netScnHardwareId">NetScnHardwareID</param>
        [DllImport(@"NetScanInstDll\BrNsInst.dll", CharSet = CharSet.Ansi, SetLastError = true, EntryPoint = "UninstallNetworkScanner",
            CallingConvention = CallingConvention.StdCall)]
        public static extern int UninstallNetworkScanner(string netScnHardwareId);

        //==============================================================
        // Const
        //==============================================================
        /// <summary>
        /// Constant class
        /// </summary>
        private static class InConstants
        {
            public const string BRREMPNP_EXE = @"BrRemPnP\BrRemPnP.exe";
        }

        /// <summary>
        /// Execute the uninstallation of PnP device. 
        /// </summary>
        /// <param name="modelIFKey">Model IF key.</param>
        /// <returns>Execution status: "true" is success.</returns>
        public static bool RemovePnPDriver(string modelIFKey)
        {
            bool res = false;

            // The key is quoted, with inner quotes escaped. e.g. a"b gives -u "a\"b". Null is sent
            // as an empty quoted string.
            string command = "-u " //Uninstall
                           + @"""" + (modelIFKey ?? string.Empty).Replace(@"""", @"\""") + @""""; //Model IF Key

            // The executable is expected in a subfolder beside this assembly.
            string brRemPnPPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), InConstants.BRREMPNP_EXE);

            // Execute BrRemPnP.exe
            System.Diagnostics.Process hProcess = null;
            try
            {
                // A start failure throws out of the method. The finally block still releases any
                // handle obtained.
                hProcess = System.Diagnostics.Process.Start(brRemPnPPath, command);
                hProcess.WaitForExit();

                // Assume success if hProcess has exited.
                if (hProcess.HasExited)
                {
                    // WaitForExit blocks until the process ends, so this holds whenever the call
                    // returns. The exit code is not examined.
                    res = true;
                }
            }
            finally
            {
                if (hProcess != null)
                {
                    hProcess.Close();
                }
            }

            return res;
        }

        /// <summary>
        /// Perform uninstallation of Network Scanning Drivers.
        /// </summary>
        /// <param name="netScnHardwareID">NetScnHardwareID</param>
        /// <returns>Success :true　Failure： false</returns>
        public static bool RemoveNetScanDriver(string netScnHardwareID)
        {
            // Any non-negative return from the native call counts as success.
            if (RemoveDriver.UninstallNetworkScanner(netScnHardwareID) >= 0)
            {
                return true;
            }
            return false;
        }

    }

    
}
