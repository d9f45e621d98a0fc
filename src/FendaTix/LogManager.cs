/*
 * Builds log file paths under the machine-wide application data folder and appends timestamped
 * lines to a log, but only when the brand argument is exactly "Brother"; any other brand leaves
 * every path empty. The constructor fixes the output path once, and each WriteLog call opens,
 * appends to and closes that file. GetLogFilePathPerMsi is independent of any instance.
 */
using System;
using System.Text;
using System.IO;

namespace FendaTix
{
    public class LogManager
    {
        private const string ParentFolderName = @"Brother\BrLog";
        private const string MsiLogFolderName = @"MsiLog";
        private const string PrefixMsiLogFileName = "MSI_INST_";
        private string outputFilePath = "";

        //==============================================================
        // Constructor
        //==============================================================
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="logFileName">Log File Name</param>
        /// <param name="oemBrand">OEM Brand</param>
        public LogManager(string logFileName, string oemBrand)
        {
            // The path is set only when the BrLog folder already exists; the folder is never
            // created here, so outputFilePath otherwise stays "".
            if (IsWriteEnable(oemBrand))
            {
                string appData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                string brLogFolder = appData + @"\Brother\BrLog\";

                if (Directory.Exists(brLogFolder))
                {
                    outputFilePath = brLogFolder + @"\" + logFileName + @".log";
                }
            }
        }

        //==============================================================
        // Method
        //==============================================================
        /// <summary>
        /// Get Log File Path for MSI File
        /// </summary>
        /// <param name="msiName">MSI Name</param>
        /// <param name="oemBrand">OEM Brand</param>
        /// <returns></returns>
        public static string GetLogFilePathPerMsi(string msiName, string oemBrand)
        {
            // Returns "" for other brands or a missing MsiLog folder; for example, msiName
            // "PrinterDriver" gives ...\Brother\BrLog\MsiLog\MSI_INST_PrinterDriver.log.
            if (IsWriteEnable(oemBrand))
            {
                string appData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                string brLogFolder = Path.Combine(appData, ParentFolderName);
                string dir = Path.Combine(brLogFolder, MsiLogFolderName);

                if (Directory.Exists(dir))
                {
                    return Path.Combine(dir, PrefixMsiLogFileName + msiName + ".log");
                }
            }
            return "";
        }

        /// <summary>
        /// Write a log.
        /// </summary>
        /// <param name="logText">Log message.</param>
        public void WriteLog(string logText)
        {
            // An empty outputFilePath makes the StreamWriter constructor throw, and the catch
            // swallows it, so logging silently does nothing.
            try
            {
                using (StreamWriter innerFile = new StreamWriter(outputFilePath, //File path
                                                                 true,           //Additional writing
                                                                 Encoding.GetEncoding("utf-8"))) //Encoding character-code
                {
                    // Uses a 12-hour clock with an AM/PM designator and milliseconds; logText
                    // follows it directly.
                    string currentTime = DateTime.Now.ToString("yyyy/MM/dd hh:mm:ss.fff tt");
                    innerFile.WriteLine(currentTime + logText);
                }
            }
            catch
            {
                // do nothing
            }
        }


        /// <summary>
        /// Is Write Enable
        /// </summary>
        /// <param name="oemBrand">OEM Brand</param>
        /// <returns></returns>
        private static bool IsWriteEnable(string oemBrand)
        {
            // Ordinal, case-sensitive comparison: "brother" or null gives false.
            return oemBrand == "Brother";
        }
    }
}
