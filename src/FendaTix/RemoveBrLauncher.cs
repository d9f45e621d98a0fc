using System.IO;

namespace FendaTix
{
    /// <summary>
    /// Class for deleting BRLAU.ini under BrLauncher folder
    /// </summary>
    public class RemoveBrLauncher
    {
        /// <summary>
        /// Delete with a model IF key.
        /// </summary>
        /// <param name="modelIFKey">Model IF key.</param>
        /// <param name="brLauncherPath">BrLauncher path</param>
        /// <returns>Deleting completion or no deleting. "true" is deleting completion.</returns>
        public static bool RemoveIniFile(string modelIFKey,string brLauncherPath)
        {
            // Returns false both when the folder is missing and when no file matches.
            bool res = false;

            // When the BrLauncher path exists
            if (Directory.Exists(brLauncherPath))
            {
                // Acquire all files matching XXXXXXXXXXX.ini
                string[] iniFiles = Directory.GetFiles(brLauncherPath, modelIFKey + ".ini");

                // When one or more files are acquired
                if (iniFiles.Length > 0)
                {
                    // Delete XXXXXXXXXXX.ini
                    foreach (var iniFile in iniFiles)
                    {
                        // A failed delete throws out of the method, and any files after it are
                        // left in place.
                        File.Delete(iniFile);
                    }

                    res = true;
                }
            }

            return res;
        }
    }
}
