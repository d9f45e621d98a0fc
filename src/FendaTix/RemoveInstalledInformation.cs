using System.Collections.Generic;
using System.Linq;

namespace FendaTix
{
    /// <summary>
    /// Class for deleting InstalledInformation information from the registry.
    /// </summary>
    public class RemoveInstalledInformation
    {
        //==============================================================
        // Const
        //==============================================================
        /// <summary>
        /// Constant class
        /// </summary>
        private static class InConstants
        {
            /// <summary>
            /// InstalledInformation\&lt;company&gt; holds the MSI package and feature keys.
            /// ModelList\&lt;company&gt;\&lt;model IF key&gt; holds the models.
            /// </summary>
            public const string REG_KEY_INSTINFO = @"SOFTWARE\Brother\InstalledInformation";
            public const string REG_KEY_MODELLIST = @"SOFTWARE\Brother\InstalledInformation\ModelList";
        }

        //==============================================================
        // Method(static)
        //==============================================================

        /// <summary>
        /// Enumerate ModelIF key.
        /// </summary>
        /// <returns>List of ModelIf key.</returns>
        public static List<string> EnumrateModelIFKey(string companyName)
        {
            // Lists the model IF keys registered for one company under ModelList.
            return SetupCommonLib.HandleRegistry.EnumrateLocalMachineSubKeyNames(InConstants.REG_KEY_MODELLIST + @"\" + companyName);
        }

        /// <summary>
        /// Enumerate Company key.
        /// </summary>
        /// <returns>List of Company key.</returns>
        public static List<string> EnumrateCompanyKey()
        {
            // Company names are the subkeys of ModelList, not of InstalledInformation.
            return SetupCommonLib.HandleRegistry.EnumrateLocalMachineSubKeyNames(InConstants.REG_KEY_MODELLIST);
        }

        /// <summary>
        /// Enumerate MSI package key.
        /// </summary>
        /// <returns>List of MSI package key.</returns>
        public static List<string> EnumrateMsiPackageKey(string companyName)
        {
            // Package subkeys sit beside any ModelList key, so the ModelList name can appear among
            // them too.
            return SetupCommonLib.HandleRegistry.EnumrateLocalMachineSubKeyNames(InConstants.REG_KEY_INSTINFO + @"\" + companyName);
        }

        /// <summary>
        /// Get a registry value of an MSI package.
        /// </summary>
        /// <returns>Registry value.</returns>
        public static string GetMsiPackageRegInfo(string companyName, string msiPackageKey, string name)
        {
            return SetupCommonLib.HandleRegistry.GetLocalMachineRegistryValue<string>(InConstants.REG_KEY_INSTINFO + @"\" + companyName + @"\" + msiPackageKey, name);
        }

        /// <summary>
        /// Delete with a model IF key.
        /// </summary>
        /// <param name="modelIFKey">Model IF key.</param>
        /// <returns>Presence or absence of deleting: "true" is deleting completion.</returns>
        public static bool RemoveModelIFKey(string companyName, string modelIFKey)
        {
            bool res = false;
            string registryKey = InConstants.REG_KEY_MODELLIST + @"\" + companyName + @"\" + modelIFKey;
            if (SetupCommonLib.HandleRegistry.CheckLocalMachineRegistryKeyExist(registryKey))
            {
                // False is returned both when the key is absent and when the deletion reports
                // failure.
                res = SetupCommonLib.HandleRegistry.DeleteLocalMachineRegistryKeyTree(registryKey, false);
            }
            return res;
        }

        /// <summary>
        /// Delete with a comapny key.
        /// </summary>
        /// <param name="companyName">Company Name.</param>
        /// <returns>Presence or absence of deleting: "true" is deleting completion.</returns>
        public static bool RemoveCompanyKey(string companyName)
        {
            bool res = false;
            string registryKey = InConstants.REG_KEY_MODELLIST + @"\" + companyName;
            if (SetupCommonLib.HandleRegistry.CheckLocalMachineRegistryKeyExist(registryKey))
            {
                res = SetupCommonLib.HandleRegistry.DeleteLocalMachineRegistryKeyTree(registryKey, false);
            }
            return res;
        }

        /// <summary>
        /// Delete the model list key.
        /// </summary>
        /// <returns>Presence or absence of deleting: "true" is deleting completion.</returns>
        public static bool RemoveModelListKey()
        {
            bool res = false;
            string registryKey = InConstants.REG_KEY_MODELLIST;
            if (SetupCommonLib.HandleRegistry.CheckLocalMachineRegistryKeyExist(registryKey))
            {
                // Removes ModelList for every company at once, with all of their model keys.
                res = SetupCommonLib.HandleRegistry.DeleteLocalMachineRegistryKeyTree(registryKey, false);
            }
            return res;
        }

        /// <summary>
        /// Determine whether the installation information of a feature exists.
        /// </summary>
        /// <param name="featureKey">Feature key</param>
        /// <returns>true：Existence, False：No existence</returns>
        public static bool CheckFeatureKeyExist(string companyName, string featureKey)
        {
            // Feature keys sit at the same level as MSI package keys under the company.
            return SetupCommonLib.HandleRegistry.CheckLocalMachineRegistryKeyExist(InConstants.REG_KEY_INSTINFO + @"\" + companyName + @"\" + featureKey);
        }

        /// <summary>
        /// Determine whether the installation information of a company exists.
        /// </summary>
        /// <param name="companyName">Company name</param>
        /// <returns>true：Existence, False：No existence</returns>
        public static bool CheckCompanyKeyExist(string companyName)
        {
            return SetupCommonLib.HandleRegistry.CheckLocalMachineRegistryKeyExist(InConstants.REG_KEY_INSTINFO + @"\" + companyName);
        }
    }
}
