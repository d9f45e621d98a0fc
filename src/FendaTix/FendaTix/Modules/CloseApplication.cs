/*
 * Ends running processes by name so that their files can be removed. Each public method picks one
 * or more process names and passes them to KillProcesses. CloseBrLauncher and CloseBrotherHelp
 * first call RemoveInstalledInformation.GetMsiPackageRegInfo for a "Path" value under the company
 * name, and they end processes only when that value is non-empty.
 */
using System.Diagnostics;
using System.IO;

namespace FendaTix
{
    /// <summary>
    /// Class for ending the applications that hold the files to uninstall.
    /// </summary>
    public class CloseApplication
    {
        /// <summary>
        /// Process names are given without the .exe extension, which is the form GetProcessesByName
        /// expects.
        /// </summary>
        private static class InConstants
        {
            public const string STATUS_MONITOR = "BrStMonW";
            public const string CC4_BOOT = "BrCcBoot";
            public const string CC4_CONTROL_CENTER = "BrCtrlCntr";
            public const string BRLAUNCHER = "BrLauncher";
        }

        public static void CloseStatusMonitor()
        {
            KillProcesses(InConstants.STATUS_MONITOR);
        }

        public static void CloseControlCenter4()
        {
            KillProcesses(InConstants.CC4_BOOT);
            KillProcesses(InConstants.CC4_CONTROL_CENTER);
        }

        public static void CloseBrLauncher(string companyName)
        {
            if (!string.IsNullOrEmpty(RemoveInstalledInformation.GetMsiPackageRegInfo(companyName, "BrLauncher", "Path")))
            {
                KillProcesses(InConstants.BRLAUNCHER);
            }
        }

        public static void CloseBrotherHelp(string companyName)
        {
            string brotherHelpPath = RemoveInstalledInformation.GetMsiPackageRegInfo(companyName, "BrotherHelp", "Path");

            if (!string.IsNullOrEmpty(brotherHelpPath))
            {
                // GetProcessesByName matches names without an extension, so a stored path such as
                // C:\X\app.exe becomes app.
                KillProcesses(Path.GetFileNameWithoutExtension(brotherHelpPath));
            }
        }

        /// <summary>
        /// End the running processes of the name and wait for them to end.
        /// </summary>
        private static void KillProcesses(string processName)
        {
            foreach (Process process in Process.GetProcessesByName(processName))
            {
                try
                {
                    // Any exception from Kill or WaitForExit is swallowed, so the loop goes on to
                    // the next process. Close then frees this process handle whether or not it
                    // ended.
                    process.Kill();
                    process.WaitForExit();
                }
                catch
                {
                }
                finally
                {
                    process.Close();
                }
            }
        }
    }
}
