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
            if (!RemoveBrMfInfo.CheckSameModelExist(modelName))
            {
                //2.1 Is deleted.
                SetupCommonLib.HandleRegistry.DeleteLocalMachineRegistryKeyTree(InConstants.REG_KEY_APPUPDATE + @"\" + modelName, false);
            }

            //3 CC4
            //3.1 In the case of all installation(s) mfp / ds being missing
            if (!RemoveInstalledInformation.CheckFeatureKeyExist(companyName, "ControlCenter4.mfp")
             && !RemoveInstalledInformation.CheckFeatureKeyExist(companyName, "ControlCenter4.ds"))
            {
                string appTypeRegKey = InConstants.REG_KEY_APPUPDATE + @"\" + @"Common" + @"\" + "CC4";
                //3.1.1Does InstallCount exist?
                if (SetupCommonLib.HandleRegistry.CheckLocalMachineRegistryKeyExist(appTypeRegKey))
                {
                    int installCount = SetupCommonLib.HandleRegistry.GetLocalMachineRegistryValue<int>(appTypeRegKey, InConstants.REG_NAME_INSTALL_COUNT);
                    //3.1.1.1If the value of InstallCount is "1", it deletes.
                    if (installCount == 1)
                    {
                        SetupCommonLib.HandleRegistry.DeleteLocalMachineRegistryKeyTree(appTypeRegKey, false);
                    }
                    //3.1.1.1-2
                    else
                    {
                        //3.1.1.1-2.1 Decrement of value InstallCount
                        installCount --;

                        //3.1.1.1-2.2 Renewal of registry
                        SetupCommonLib.HandleRegistry.SetLocalMachineRegistryValue<int>(appTypeRegKey, InConstants.REG_NAME_INSTALL_COUNT, installCount);

                    }
                }
            }

            //4-1 PCFX
            //4-1.1 In the case of all installation(s) PCFaxTx being missing
            if (!RemoveInstalledInformation.CheckFeatureKeyExist(companyName, "PCFaxTx"))
            {
                string appTypeRegKey = InConstants.REG_KEY_APPUPDATE + @"\" + @"Common" + @"\" + "FXT";
                //4-1.1.1Does InstallCount exist?
                if (SetupCommonLib.HandleRegistry.CheckLocalMachineRegistryKeyExist(appTypeRegKey))
                {
                    int installCount = SetupCommonLib.HandleRegistry.GetLocalMachineRegistryValue<int>(appTypeRegKey, InConstants.REG_NAME_INSTALL_COUNT);
                    //4-1.1.1.1If the value of InstallCount is "1", it deletes.
                    if (installCount == 1)
                    {
                        SetupCommonLib.HandleRegistry.DeleteLocalMachineRegistryKeyTree(appTypeRegKey, false);
                    }
                    //4-1.1.1.1-2
                    else
                    {
                        //4-1.1.1.1-2.1 Decrement of value InstallCount
                        installCount--;

                        //4-1.1.1.1-2.2 Renewal of registry
                        SetupCommonLib.HandleRegistry.SetLocalMachineRegistryValue<int>(appTypeRegKey, InConstants.REG_NAME_INSTALL_COUNT, installCount);
                    }
                }
            }

            //4-2 STM
            //4-2.1 In the case of all installation(s) StatusMonitor being missing
            if (!RemoveInstalledInformation.CheckFeatureKeyExist(companyName, "StatusMonitor"))
            {
                string appTypeRegKey = InConstants.REG_KEY_APPUPDATE + @"\" + @"Common" + @"\" + "STM";
                //4-2.1.1Does InstallCount exist?
                if (SetupCommonLib.HandleRegistry.CheckLocalMachineRegistryKeyExist(appTypeRegKey))
                {
                    int installCount = SetupCommonLib.HandleRegistry.GetLocalMachineRegistryValue<int>(appTypeRegKey, InConstants.REG_NAME_INSTALL_COUNT);
                    //4-2.1.1.1If the value of InstallCount is "1", it deletes.
                    if (installCount == 1)
                    {
                        SetupCommonLib.HandleRegistry.DeleteLocalMachineRegistryKeyTree(appTypeRegKey, false);
                    }
                    //4-2.1.1.1-2
                    else
                    {
                        //4-2.1.1.1-2.1 Decrement of value InstallCount
                        installCount--;

                        //4-2.1.1.1-2.2 Renewal of registry
                        SetupCommonLib.HandleRegistry.SetLocalMachineRegistryValue<int>(appTypeRegKey, InConstants.REG_NAME_INSTALL_COUNT, installCount);
                    }
                }
            }

            //4-3 PCFX2
            //4-3.1 In the case of all installation(s) PCFaxReceive being missing
            if (!RemoveInstalledInformation.CheckFeatureKeyExist(companyName, "PCFaxReceive"))
            {
                string appTypeRegKey = InConstants.REG_KEY_APPUPDATE + @"\" + @"Common" + @"\" + "FXR";
                //4-3.1.1Does InstallCount exist?
                if (SetupCommonLib.HandleRegistry.CheckLocalMachineRegistryKeyExist(appTypeRegKey))
                {
                    int installCount = SetupCommonLib.HandleRegistry.GetLocalMachineRegistryValue<int>(appTypeRegKey, InConstants.REG_NAME_INSTALL_COUNT);
                    //4-3.1.1.1If the value of InstallCount is "1", it deletes.
                    if (installCount == 1)
                    {
                        SetupCommonLib.HandleRegistry.DeleteLocalMachineRegistryKeyTree(appTypeRegKey, false);
                    }
                    //4-3.1.1.1-2
                    else
                    {
                        //4-3.1.1.1-2.1 Decrement of value InstallCount
                        installCount--;

                        //4-3.1.1.1-2.2 Renewal of registry
                        SetupCommonLib.HandleRegistry.SetLocalMachineRegistryValue<int>(appTypeRegKey, InConstants.REG_NAME_INSTALL_COUNT, installCount);
                    }
                }
            }
            
            //4-4 ASM
            //4-4.1 In the case of all installation(s) StatusMonitorDS being missing
            if (!RemoveInstalledInformation.CheckFeatureKeyExist(companyName, "StatusMonitorDS"))
            {
                string appTypeRegKey = InConstants.REG_KEY_APPUPDATE + @"\" + @"Common" + @"\" + "ASM";
                //4-4.1.1Does InstallCount exist?
                if (SetupCommonLib.HandleRegistry.CheckLocalMachineRegistryKeyExist(appTypeRegKey))
                {
                    int installCount = SetupCommonLib.HandleRegistry.GetLocalMachineRegistryValue<int>(appTypeRegKey, InConstants.REG_NAME_INSTALL_COUNT);
                    //4-4.1.1.1If the value of InstallCount is "1", it deletes.
                    if (installCount == 1)
                    {
                        SetupCommonLib.HandleRegistry.DeleteLocalMachineRegistryKeyTree(appTypeRegKey, false);
                    }
                    //4-4.1.1.1-2
                    else
                    {
                        //4-4.1.1.1-2.1 Decrement of value InstallCount
                        installCount--;

                        //4-4.1.1.1-2.2 Renewal of registry
                        SetupCommonLib.HandleRegistry.SetLocalMachineRegistryValue<int>(appTypeRegKey, InConstants.REG_NAME_INSTALL_COUNT, installCount);
                    }
                }
            }

            //4-5 SUT
            //4-5.1 In the case of all installation(s) SoftwareUpdateNotification being missing
            if (!RemoveInstalledInformation.CheckFeatureKeyExist(companyName, "SoftwareUpdateNotification"))
            {
                string appTypeRegKey = InConstants.REG_KEY_APPUPDATE + @"\" + @"Common" + @"\" + "SUT";
                //4-5.1.1Does InstallCount exist?
                if (SetupCommonLib.HandleRegistry.CheckLocalMachineRegistryKeyExist(appTypeRegKey))
                {
                    int installCount = SetupCommonLib.HandleRegistry.GetLocalMachineRegistryValue<int>(appTypeRegKey, InConstants.REG_NAME_INSTALL_COUNT);
                    //4-5.1.1.1If the value of InstallCount is "1", it deletes.
                    if (installCount == 1)
                    {
                        SetupCommonLib.HandleRegistry.DeleteLocalMachineRegistryKeyTree(appTypeRegKey, false);
                    }
                    //4-5.1.1.1-2
                    else
                    {
                        //4-5.1.1.1-2.1 Decrement of value InstallCount
                        installCount--;

                        //4-5.1.1.1-2.2 Renewal of registry
                        SetupCommonLib.HandleRegistry.SetLocalMachineRegistryValue<int>(appTypeRegKey, InConstants.REG_NAME_INSTALL_COUNT, installCount);
                    }
                }
            }

            //5 In the case that there is no entry under common
            //5.1 Does the entry of Common exist?
            string registryKey = InConstants.REG_KEY_APPUPDATE + @"\" + @"Common";
            List<string> commonList = SetupCommonLib.HandleRegistry.EnumrateLocalMachineSubKeyNames(registryKey);
            if (commonList == null || commonList.Count == 0)
            {
                //5.1.1 When a Common node does not have a subordinate node, it deletes.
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
