using System.Collections.Generic;

namespace FendaTix.Tests
{
    /// <summary>
    /// Runs the uninstall of the command line's models as the window does, without asking or showing it.
    /// </summary>
    internal static class Runner
    {
        private static void Main()
        {
            UninstallProcess uninstallProcess = new UninstallProcess();
            List<string> modelIFKeyList = uninstallProcess.EnumrateTargetModelIFKey();
            UninstallForm.Uninstall(uninstallProcess, modelIFKeyList);
        }
    }
}
