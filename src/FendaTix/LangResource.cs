using System;
using System.Linq;
using System.Reflection;

namespace FendaTix
{
    /// <summary>
    /// Language resource class.
    /// </summary>
    public class LangResource
    {
        /// <summary>
        /// Get the resource string from when the resource ID is treated as a key.
        /// </summary>
        /// <param name="resourceId">Resource ID.</param>
        /// <returns>Resource string.</returns>
        public static string GetResource(string resourceId)
        {
            // Returns an empty string when the resource file is absent, so callers always get
            // text, never null from this path.
            string res = string.Empty;

            // Acquire LangID from the registry
            var langId = SetupCommonLib.HandleRegistry.GetLocalMachineRegistryValue<int>(InConstants.REG_KEY_BRMFLPRO, "LangID");

            // Acquire the path of the resource file
            string dir = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // The resource file is looked up beside the executing assembly, not in the current
            // working directory.
            string resFilePath = System.IO.Path.Combine(dir, InConstants.FILE_NAME);
            if (System.IO.File.Exists(resFilePath))
            {
                SetupCommonLib.IniFile iniFile = new SetupCommonLib.IniFile(resFilePath);

                // Acquire defined value in resource file
                res = iniFile[langId.ToString(), resourceId];

                // When not acquired, US values are applied
                if (string.IsNullOrEmpty(res))
                {
                    // Section "1033" is the fallback for any language whose section lacks this ID
                    // or has it empty.
                    res = iniFile["1033", resourceId];
                }

                // Change "\n" to Environmental linefeeds
                res = res.Replace(@"\n", System.Environment.NewLine);
            }
            return res;
        }

        /// <summary>
        /// File Const class
        /// </summary>
        private static class InConstants
        {
            public const string FILE_NAME = "lang.res";
            public const string REG_KEY_BRMFLPRO = @"SOFTWARE\Brother\Brother MFL-Pro";
        }

        /// <summary>
        /// For Open Member
        /// </summary>
        public static class OpenConstants
        {
            public const string RES_ID_MSG_START = "Msg_Start";
            public const string RES_ID_MSG_TITLE = "Msg_Title";
            public const string RES_ID_LABEL_RUNNING = "Label_Running";
            public const string RES_ID_LABEL_COMPLETE = "Label_Complete";
            public const string RES_ID_BUTTON_CLOSE= "Button_Close";
        }
    }
}
