using System;
using System.Collections.Generic;
using System.Linq;

namespace FendaTix
{
    /// <summary>
    /// Class for deleting BrMfInfo information from the registry.
    /// </summary>
    public class RemoveBrMfInfo
    {
        /// <summary>
        /// Name of the subkey under BrMfInfo that all instance methods read or delete.
        /// </summary>
        private string FModelIFKey;

        /// <summary>
        /// Constructor.
        /// </summary>
        public RemoveBrMfInfo(string modelIFKey)
        {
            FModelIFKey = modelIFKey;
        }

        /// <summary>
        /// Get a value from the BrMfInfo information.
        /// </summary>
        /// <param name="name">Entry name.</param>
        /// <returns>Entry value.</returns>
        public string GetBrMfInfoStringValue(string name)
        {
            string brMfInfoStr = string.Empty;

            // Create a registry key
            string registryKey = InConstants.REG_KEY_BRMFINFO + @"\" + FModelIFKey;

            // Acquire a registry value
            if (SetupCommonLib.HandleRegistry.CheckLocalMachineRegistryKeyExist(registryKey))
            {
                // Returns an empty string when the model key is missing.
                brMfInfoStr = SetupCommonLib.HandleRegistry.GetLocalMachineRegistryValue<string>(registryKey, name);
            }

            return brMfInfoStr;
        }

        /// <summary>
        /// Get a value from the BrMfInfo information.
        /// </summary>
        /// <param name="name">Entry name.</param>
        /// <returns>Entry value.</returns>
        public int GetBrMfInfoIntValue(string name)
        {
            int brMfInfoInt = 0;
            // Create a registry key
            string registryKey = InConstants.REG_KEY_BRMFINFO + @"\" + FModelIFKey;

            // Acquire a registry value
            if (SetupCommonLib.HandleRegistry.CheckLocalMachineRegistryKeyExist(registryKey))
            {
                // Returns 0 when the model key is missing.
                brMfInfoInt = SetupCommonLib.HandleRegistry.GetLocalMachineRegistryValue<int>(registryKey, name);
            }
            return brMfInfoInt;
        }

        //==============================================================
        // Method(public Open Member)
        //==============================================================
        /// <summary>
        /// Delete with a model IF key.
        /// </summary>
        /// <returns>Deleting completion or no deleting. "true" is deleting completion.</returns>
        public bool RemoveModelIFKey()
        {
            bool res = false;

            //Create a registry key
            string registryKey = InConstants.REG_KEY_BRMFINFO + @"\" + FModelIFKey;

            // Delete a registry key.
            if (SetupCommonLib.HandleRegistry.CheckLocalMachineRegistryKeyExist(registryKey))
            {
                res = SetupCommonLib.HandleRegistry.DeleteLocalMachineRegistryKeyTree(registryKey, false);
            }

            // On a 64-bit OS the returned result comes from this deletion alone, replacing the
            // earlier one.
            if (Environment.Is64BitOperatingSystem)
            {
                // Delete the registry key on a 64-bit OS.
                res = SetupCommonLib.HandleRegistry.DeleteLocalMachineRegistryKeyTree64(registryKey, false);
            }

            return res;
        }

        //==============================================================
        // Method(static)
        //==============================================================
        /// <summary>
        /// Enumerate ModelIF key.
        /// </summary>
        /// <returns>List of ModelIf key.</returns>
        public static List<string> EnumrateModelIFKey()
        {
            return SetupCommonLib.HandleRegistry.EnumrateLocalMachineSubKeyNames(InConstants.REG_KEY_BRMFINFO);
        }

        /// <summary>
        /// Check whether another model of the same SeriesID exists.
        /// </summary>
        /// <param name="seriesId">Series ID.</param>
        /// <returns> true :Within a device manager, installation(s) of the same series exist. false:Installation(s) are missing.</returns>
        public static bool CheckSameSeriesModelExist(string seriesId)
        {
            // The model being checked is counted too, so true needs at least two entries with the
            // same SeriesID.
            bool res = false;
            int count = 0;
            var regKeyList = SetupCommonLib.HandleRegistry.EnumrateLocalMachineSubKeyNames(InConstants.REG_KEY_BRMFINFO);
            foreach (var regKeyName in regKeyList)
            {
                string modelSeriesId = SetupCommonLib.HandleRegistry.GetLocalMachineRegistryValue<string>(InConstants.REG_KEY_BRMFINFO + @"\" + regKeyName, OpenConstants.SERIESID);
                // SeriesID values are compared ordinally, ignoring case.
                if(string.Equals(seriesId, modelSeriesId, StringComparison.OrdinalIgnoreCase))
                {
                    count++;
                }
            }

            // A single match counts as the caller's own entry.
            if(count > 1)
            {
                res = true;
            }
            return res;
        }


        /// <summary>
        /// Check whether a model of the same FaxDrvVersion exists.
        /// </summary>
        /// <param name="faxDrvVersion">Fax driver version.</param>
        /// <returns> true :Within a device manager, installation(s) of the same FaxDrvVersion exist. false:Installation(s) are missing.</returns>
        public static bool CheckSameFaxDrvVerModelExist(string faxDrvVersion)
        {
            bool res = false;
            int count = 0;
            var regKeyList = SetupCommonLib.HandleRegistry.EnumrateLocalMachineSubKeyNames(InConstants.REG_KEY_BRMFINFO);
            foreach (var regKeyName in regKeyList)
            {
                string modelFaxDrvVersion = SetupCommonLib.HandleRegistry.GetLocalMachineRegistryValue<string>(InConstants.REG_KEY_BRMFINFO + @"\" + regKeyName, OpenConstants.FAXDRV_VERSION);
                if (string.Equals(faxDrvVersion, modelFaxDrvVersion, StringComparison.OrdinalIgnoreCase))
                {
                    count++;
                }
            }

            // A single match counts as the caller's own entry, so true needs a second model with
            // this version.
            if (count > 1)
            {
                res = true;
            }
            return res;
        }


        /// <summary>
        /// Returns true when more than one BrMfInfo entry has this ModelName, compared ordinally
        /// and ignoring case.
        /// </summary>
        public static bool CheckSameModelExist(string modelName)
        {
            bool res = false;
            int count = 0;
            var regKeyList = SetupCommonLib.HandleRegistry.EnumrateLocalMachineSubKeyNames(InConstants.REG_KEY_BRMFINFO);
            foreach (var regKeyName in regKeyList)
            {
                string modelTableModelName = SetupCommonLib.HandleRegistry.GetLocalMachineRegistryValue<string>(InConstants.REG_KEY_BRMFINFO + @"\" + regKeyName, OpenConstants.MODEL_NAME);
                if (string.Equals(modelName, modelTableModelName, StringComparison.OrdinalIgnoreCase))
                {
                    count++;
                }
            }

            // One match is the model's own entry.
            if (count > 1)
            {
                res = true;
            }
            return res;
        }

        //==============================================================
        // Const
        //==============================================================
        /// <summary>
        /// Close Const class
        /// </summary>
        private static class InConstants
        {
            public const string REG_KEY_BRMFINFO = @"SOFTWARE\Brother\Brother MFL-Pro\BrMfInfo";
        }

        /// <summary>
        /// For Open Member
        /// </summary>
        public static class OpenConstants
        {
            public const string NETSCN_HARDWAREID = "NetScnHardwareID";
            public const string PRINTER_DRIVER_NAME = "PrinterDrvName";
            public const string PS_DRIVER_NAME = "PSDrvName";
            public const string BRLAUNCHER_PATH = "BrLauncherPath";
            public const string SERIESID = "SeriesID";
            public const string FAXRX_PATH = "FAXRXPath";
            public const string RSP_PATH = "RSPPath";
            public const string FAXDRV_VERSION = "FaxDrvVersion";
            public const string MODEL_NAME = "ModelName";
            public const string TWAIN_PATH = "TwainPath";
            public const string SCANNER_TYPE = "ScannerType";
        }
    }
}
