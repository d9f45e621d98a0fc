// Stand-in for SetupCommonLib.WindowsInstaller, the maker's setup library over Windows Installer (no such host here):
// a product counts as installed while HKLM SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\<productCode> exists;
// Uninstall deletes that key and, given a log file path, writes the product code and properties into it.
using System.IO;

namespace SetupCommonLib
{
    public static class WindowsInstaller
    {
        public enum INSTALLUILEVEL
        {
            INSTALLUILEVEL_NONE
        }

        private const string REG_KEY_UNINSTALL = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\";

        public static bool IsInstalled(string productCode)
        {
            return HandleRegistry.CheckLocalMachineRegistryKeyExist(REG_KEY_UNINSTALL + productCode);
        }

        public static void Uninstall(string productCode, INSTALLUILEVEL uiLevel, string logFilePath, string properties)
        {
            HandleRegistry.DeleteLocalMachineRegistryKeyTree(REG_KEY_UNINSTALL + productCode, false);
            if (!string.IsNullOrEmpty(logFilePath))
            {
                File.WriteAllText(logFilePath, "Uninstalled " + productCode + " " + properties + System.Environment.NewLine);
            }
        }
    }
}
