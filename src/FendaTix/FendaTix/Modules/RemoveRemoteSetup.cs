/*
 * Removes the given section from Brmfrsif.ini in the folder by assigning null through the IniFile
 * indexer. It deletes the whole file once no sections remain, and does nothing when the file does
 * not exist.
 */
using System.IO;
using SetupCommonLib;

namespace FendaTix
{
    public class RemoveRemoteSetup
    {
        private static class InConstants
        {
            public const string BRMFRSIF_INI = "Brmfrsif.ini";
        }

        /// <summary>
        /// 減らす時はファイルを削除する
        /// </summary>
        public static void DeleteBrMfRsIfIniInfo(string folderPath, string section)
        {
            string iniFilePath = Path.Combine(folderPath, InConstants.BRMFRSIF_INI);

            if (File.Exists(iniFilePath))
            {
                IniFile ini = new IniFile(iniFilePath);

                ini[section, null] = null;

                if (ini.EnumSections().Count == 0)
                {
                    File.Delete(iniFilePath);
                }
            }
        }
    }
}
