using System.Collections.Generic;

namespace FendaTix
{
    public class RemoveAppUpdate
    {
        //==============================================================
        // Method(public)
        //==============================================================
        /// <summary>
        /// Remove of an update state of an application
        /// </summary>
        /// <param name="companyName">company name</param>
        /// <param name="modelName">Model Name</param>
        public static void RemoveInfo(string companyName, string modelName)
        {
            // The per-model key goes only when no other BrMfInfo entry carries the same model
            // name.
            if (!RemoveBrMfInfo.CheckSameModelExist(modelName))
            {
                // Is deleted.
                SetupCommonLib.HandleRegistry.DeleteLocalMachineRegistryKeyTree(InConstants.REG_KEY_APPUPDATE + @"\" + modelName, false);
            }

            // CC4
            // In the case of all installation(s) mfp / ds being missing
            if (!RemoveInstalledInformation.CheckFeatureKeyExist(companyName, "ControlCenter4.mfp")
             && !RemoveInstalledInformation.CheckFeatureKeyExist(companyName, "ControlCenter4.ds"))
            {
                // Each Common\<app> key holds an InstallCount shared by the installs that use that
                // app.
                string appTypeRegKey = InConstants.REG_KEY_APPUPDATE + @"\" + @"Common" + @"\" + "CC4";
                // Does InstallCount exist?
                if (SetupCommonLib.HandleRegistry.CheckLocalMachineRegistryKeyExist(appTypeRegKey))
                {
                    // CC4 is released only when both the mfp and ds features are gone for this
                    // company.
                    int installCount = SetupCommonLib.HandleRegistry.GetLocalMachineRegistryValue<int>(appTypeRegKey, InConstants.REG_NAME_INSTALL_COUNT);
                    // If the value of InstallCount is "1", it deletes.
                    if (installCount == 1)
                    {
                        // At a count of 1 the whole key goes. Any other value, including 0, is
                        // decremented and written back.
                        SetupCommonLib.HandleRegistry.DeleteLocalMachineRegistryKeyTree(appTypeRegKey, false);
                    }
                    else
                    {
                        // Decrement of value InstallCount
                        installCount --;

                        // Renewal of registry
                        SetupCommonLib.HandleRegistry.SetLocalMachineRegistryValue<int>(appTypeRegKey, InConstants.REG_NAME_INSTALL_COUNT, installCount);

                    }
                }
            }

            // PCFX
            // In the case of all installation(s) PCFaxTx being missing
            if (!RemoveInstalledInformation.CheckFeatureKeyExist(companyName, "PCFaxTx"))
            {
                // Same reference-count rule as CC4, keyed on the PCFaxTx feature.
                string appTypeRegKey = InConstants.REG_KEY_APPUPDATE + @"\" + @"Common" + @"\" + "FXT";
                // Does InstallCount exist?
                if (SetupCommonLib.HandleRegistry.CheckLocalMachineRegistryKeyExist(appTypeRegKey))
                {
                    int installCount = SetupCommonLib.HandleRegistry.GetLocalMachineRegistryValue<int>(appTypeRegKey, InConstants.REG_NAME_INSTALL_COUNT);
                    // If the value of InstallCount is "1", it deletes.
                    if (installCount == 1)
                    {
                        SetupCommonLib.HandleRegistry.DeleteLocalMachineRegistryKeyTree(appTypeRegKey, false);
                    }
                    else
                    {
                        // Decrement of value InstallCount
                        installCount--;

                        // Renewal of registry
                        SetupCommonLib.HandleRegistry.SetLocalMachineRegistryValue<int>(appTypeRegKey, InConstants.REG_NAME_INSTALL_COUNT, installCount);
                    }
                }
            }

            // STM
            // In the case of all installation(s) StatusMonitor being missing
            if (!RemoveInstalledInformation.CheckFeatureKeyExist(companyName, "StatusMonitor"))
            {
                // Same reference-count rule, keyed on the StatusMonitor feature.
                string appTypeRegKey = InConstants.REG_KEY_APPUPDATE + @"\" + @"Common" + @"\" + "STM";
                // Does InstallCount exist?
                if (SetupCommonLib.HandleRegistry.CheckLocalMachineRegistryKeyExist(appTypeRegKey))
                {
                    int installCount = SetupCommonLib.HandleRegistry.GetLocalMachineRegistryValue<int>(appTypeRegKey, InConstants.REG_NAME_INSTALL_COUNT);
                    // If the value of InstallCount is "1", it deletes.
                    if (installCount == 1)
                    {
                        SetupCommonLib.HandleRegistry.DeleteLocalMachineRegistryKeyTree(appTypeRegKey, false);
                    }
                    else
                    {
                        // Decrement of value InstallCount
                        installCount--;

                        // Renewal of registry
                        SetupCommonLib.HandleRegistry.SetLocalMachineRegistryValue<int>(appTypeRegKey, InConstants.REG_NAME_INSTALL_COUNT, installCount);
                    }
                }
            }

            // PCFX2
            // In the case of all installation(s) PCFaxReceive being missing
            if (!RemoveInstalledInformation.CheckFeatureKeyExist(companyName, "PCFaxReceive"))
            {
                // Same reference-count rule, keyed on the PCFaxReceive feature.
                string appTypeRegKey = InConstants.REG_KEY_APPUPDATE + @"\" + @"Common" + @"\" + "FXR";
                // Does InstallCount exist?
                if (SetupCommonLib.HandleRegistry.CheckLocalMachineRegistryKeyExist(appTypeRegKey))
                {
                    int installCount = SetupCommonLib.HandleRegistry.GetLocalMachineRegistryValue<int>(appTypeRegKey, InConstants.REG_NAME_INSTALL_COUNT);
                    // If the value of InstallCount is "1", it deletes.
                    if (installCount == 1)
                    {
                        SetupCommonLib.HandleRegistry.DeleteLocalMachineRegistryKeyTree(appTypeRegKey, false);
                    }
                    else
                    {
                        // Decrement of value InstallCount
                        installCount--;

                        // Renewal of registry
                        SetupCommonLib.HandleRegistry.SetLocalMachineRegistryValue<int>(appTypeRegKey, InConstants.REG_NAME_INSTALL_COUNT, installCount);
                    }
                }
            }
            
            // ASM
            // In the case of all installation(s) StatusMonitorDS being missing
            if (!RemoveInstalledInformation.CheckFeatureKeyExist(companyName, "StatusMonitorDS"))
            {
                // Same reference-count rule, keyed on the StatusMonitorDS feature.
                string appTypeRegKey = InConstants.REG_KEY_APPUPDATE + @"\" + @"Common" + @"\" + "ASM";
                // Does InstallCount exist?
                if (SetupCommonLib.HandleRegistry.CheckLocalMachineRegistryKeyExist(appTypeRegKey))
                {
                    int installCount = SetupCommonLib.HandleRegistry.GetLocalMachineRegistryValue<int>(appTypeRegKey, InConstants.REG_NAME_INSTALL_COUNT);
                    // If the value of InstallCount is "1", it deletes.
                    if (installCount == 1)
                    {
                        SetupCommonLib.HandleRegistry.DeleteLocalMachineRegistryKeyTree(appTypeRegKey, false);
                    }
                    else
                    {
                        // Decrement of value InstallCount
                        installCount--;

                        // Renewal of registry
                        SetupCommonLib.HandleRegistry.SetLocalMachineRegistryValue<int>(appTypeRegKey, InConstants.REG_NAME_INSTALL_COUNT, installCount);
                    }
                }
            }

            // SUT
            // In the case of all installation(s) SoftwareUpdateNotification being missing
            if (!RemoveInstalledInformation.CheckFeatureKeyExist(companyName, "SoftwareUpdateNotification"))
            {
                // Same reference-count rule, keyed on the SoftwareUpdateNotification feature.
                string appTypeRegKey = InConstants.REG_KEY_APPUPDATE + @"\" + @"Common" + @"\" + "SUT";
                // Does InstallCount exist?
                if (SetupCommonLib.HandleRegistry.CheckLocalMachineRegistryKeyExist(appTypeRegKey))
                {
                    int installCount = SetupCommonLib.HandleRegistry.GetLocalMachineRegistryValue<int>(appTypeRegKey, InConstants.REG_NAME_INSTALL_COUNT);
                    // If the value of InstallCount is "1", it deletes.
                    if (installCount == 1)
                    {
                        SetupCommonLib.HandleRegistry.DeleteLocalMachineRegistryKeyTree(appTypeRegKey, false);
                    }
                    else
                    {
                        // Decrement of value InstallCount
                        installCount--;

                        // Renewal of registry
                        SetupCommonLib.HandleRegistry.SetLocalMachineRegistryValue<int>(appTypeRegKey, InConstants.REG_NAME_INSTALL_COUNT, installCount);
                    }
                }
            }

            // In the case that there is no entry under common
            // Does the entry of Common exist?
            string registryKey = InConstants.REG_KEY_APPUPDATE + @"\" + @"Common";
            // This must run after the per-app blocks so the keys they just deleted are no longer
            // counted.
            List<string> commonList = SetupCommonLib.HandleRegistry.EnumrateLocalMachineSubKeyNames(registryKey);
            // A null list is handled the same as an empty one: Common is deleted once it has no
            // subkeys left.
            if (commonList == null || commonList.Count == 0)
            {
                // When a Common node does not have a subordinate node, it deletes.
                SetupCommonLib.HandleRegistry.DeleteLocalMachineRegistryKeyTree(registryKey, false);
            }
        }

        //==============================================================
        // Const
        //==============================================================
        private static class InConstants
        {
            public const string REG_KEY_APPUPDATE = @"SOFTWARE\Brother\Brother MFL-Pro\ApplicationVersion";
            public const string REG_NAME_INSTALL_COUNT = "InstallCount";
        }
    }
}
