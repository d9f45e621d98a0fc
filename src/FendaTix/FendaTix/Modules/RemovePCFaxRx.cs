/*
 * Loads IniFileOperator.dll from the given folder at run time, creates PCFAXRX.IniFileOperator by
 * reflection and calls its Del with the model key through dynamic binding. It returns false when
 * the DLL file is absent, otherwise whatever Del returns.
 */
using System;
using System.IO;
using System.Reflection;

namespace FendaTix
{
    public class RemovePCFaxRx
    {
        /// <summary>
        /// Remove Pc-FaxRX.ini
        /// </summary>
        public static bool RemoveIniInfo(string modelIFKey, string folderPath)
        {
            bool retVal = false;

            string iniFileOperatorPath = Path.Combine(folderPath, "IniFileOperator.dll");

            if (File.Exists(iniFileOperatorPath))
            {
                Assembly assembly = Assembly.LoadFrom(iniFileOperatorPath);

                Type type = assembly.GetType("PCFAXRX.IniFileOperator");

                dynamic instance = Activator.CreateInstance(type);

                retVal = instance.Del(modelIFKey);
            }

            return retVal;
        }
    }
}
