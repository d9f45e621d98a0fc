/*
 * Entry point: it lists the target model keys and ends silently if there are none. Otherwise it
 * asks the user to confirm with OK or Cancel before it runs the uninstall form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FendaTix
{
    internal static class Program
    {
        /// <summary>
        /// Uninstall the models that the command line names, after the user agrees.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            UninstallProcess uninstallProcess = new UninstallProcess();
            // The same UninstallProcess instance and key list are passed on to the form, so the
            // enumeration runs only once.
            List<string> modelIFKeyList = uninstallProcess.EnumrateTargetModelIFKey();

            if (modelIFKeyList.Count == 0)
            {
                return;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Any result other than OK, including closing the box, ends the program without
            // showing the form.
            if (MessageBox.Show(LangResource.GetResource(LangResource.OpenConstants.RES_ID_MSG_START),
                                LangResource.GetResource(LangResource.OpenConstants.RES_ID_MSG_TITLE),
                                MessageBoxButtons.OKCancel) != DialogResult.OK)
            {
                return;
            }

            Application.Run(new UninstallForm(uninstallProcess, modelIFKeyList));
        }
    }
}
