/*
 * Removes one installed device model's drivers, packages and registrations for a company named on
 * the command line. The constructor reads /CompanyName once, and EnumrateTargetModelIFKey turns
 * /ModelIFKey into the keys to remove. The caller then picks one key with SetModelIFKey before
 * calling the Delete and Remove methods, several of which look up model details through a new
 * RemoveBrMfInfo. Per-component work is done by helper classes such as RemoveDriver,
 * RemoveMsiPackage, RemoveInstalledInformation and the registry and ini wrappers. Shared parts are
 * kept while another registered model of the same series, fax driver version or company still uses
 * them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace FendaTix
{
    public class UninstallProcess
    {
        /// <summary>
        /// Option names matched as prefixes of command-line arguments by GetCommandLineData, for
        /// example /ModelIFKey=ALL.
        /// </summary>
        private static class CmdLineConstants
        {
            public const string ModelIFKey = "/ModelIFKey";

            public const string CompanyName = "/CompanyName";
        }

        /// <summary>
        /// The key the per-model methods act on. It stays null until SetModelIFKey is called, so
        /// that call must come first.
        /// </summary>
        public string ModelIFKey
        {
            get;
            private set;
        }
        /// <summary>
        /// Set only in the constructor. It is an empty string when /CompanyName is absent, and then
        /// EnumrateTargetModelIFKey returns no keys.
        /// </summary>
        public string CompanyName
        {
            get;
        }

        public UninstallProcess()
        {
            CompanyName = GetCommandLineData(CmdLineConstants.CompanyName);
        }

        /// <summary>
        /// ALL, in any case, expands to every key registered under CompanyName, and any other value
        /// is taken as a single key. A missing or empty option or company name gives an empty list.
        /// </summary>
        public List<string> EnumrateTargetModelIFKey()
        {
            List<string> modelIFKeyList = new List<string>();

            if (!string.IsNullOrEmpty(GetCommandLineData(CmdLineConstants.ModelIFKey)) &&
                !string.IsNullOrEmpty(CompanyName))
            {
                if (string.Equals(GetCommandLineData(CmdLineConstants.ModelIFKey), "ALL", StringComparison.OrdinalIgnoreCase))
                {
                    modelIFKeyList.AddRange(RemoveInstalledInformation.EnumrateModelIFKey(CompanyName));
                }
                else
                {
                    modelIFKeyList.Add(GetCommandLineData(CmdLineConstants.ModelIFKey));
                }
            }

            return modelIFKeyList;
        }

        /// <summary>
        /// Calling this again with the next key from EnumrateTargetModelIFKey points the same
        /// instance at another model.
        /// </summary>
        public void SetModelIFKey(string modelIFKey)
        {
            ModelIFKey = modelIFKey;
        }

        /// <summary>
        /// Close process for uninstall
        /// </summary>
        public void CloseApplications()
        {
            CloseApplication.CloseStatusMonitor();
            CloseApplication.CloseControlCenter4();
            CloseApplication.CloseBrLauncher(CompanyName);
            CloseApplication.CloseBrotherHelp(CompanyName);
        }

        /// <summary>
        /// Returns false if the PnP driver removal fails, or if the network scan driver removal
        /// runs and fails. The TWAIN folder delete never changes the result.
        /// </summary>
        public bool DeleteDrivers()
        {
            bool isSuccess = true;

            bool removeResult = RemoveDriver.RemovePnPDriver(ModelIFKey);

            if (isSuccess)
            {
                isSuccess = removeResult;
            }


            // スキャナドライバを削除する
            RemoveBrMfInfo brMfInfo = new RemoveBrMfInfo(ModelIFKey);
            // When no network scan hardware ID is recorded, there is no such driver to remove and
            // that step is skipped.
            string netScnHardwareID = brMfInfo.GetBrMfInfoStringValue(RemoveBrMfInfo.OpenConstants.NETSCN_HARDWAREID);

            if (!string.IsNullOrEmpty(netScnHardwareID))
            {
                removeResult = RemoveDriver.RemoveNetScanDriver(netScnHardwareID);

                if (isSuccess)
                {
                    isSuccess = removeResult;
                }
            }

            // TWAIN フォルダ下のドライバを削除する
            string drvPath = brMfInfo.GetBrMfInfoStringValue(RemoveBrMfInfo.OpenConstants.TWAIN_PATH);
            // Directory.Exists is false for a null or empty path, so a model without a TWAIN path
            // skips this step. Errors from the recursive delete are ignored.
            if (Directory.Exists(drvPath))
            {
                try
                {
                    Directory.Delete(drvPath, true);
                }
                catch
                {
                }
            }

            return isSuccess;
        }

        public void DeleteStsMonInfo()
        {
            RemoveBrMfInfo brMfInfo = new RemoveBrMfInfo(ModelIFKey);

            int scannerType = brMfInfo.GetBrMfInfoIntValue(RemoveBrMfInfo.OpenConstants.SCANNER_TYPE);

            // With a scanner type value of 2, only the scanner entry keyed by ModelIFKey is
            // removed, and the method returns before reading any printer driver names.
            if (scannerType == 2)
            {
                RemoveStatusMonitorScn.RemoveRegistry(ModelIFKey);
                return;
            }

            // PCL
            string pclDrvName = brMfInfo.GetBrMfInfoStringValue(RemoveBrMfInfo.OpenConstants.PRINTER_DRIVER_NAME);
            // PCL and PS names are handled independently: a model with both has two entries
            // removed, and one with neither has none.
            if (!string.IsNullOrEmpty(pclDrvName))
            {
                RemoveStatusMonitor.RemoveRegistry(pclDrvName);
            }
            // PS
            string psDrvName = brMfInfo.GetBrMfInfoStringValue(RemoveBrMfInfo.OpenConstants.PS_DRIVER_NAME);
            if (!string.IsNullOrEmpty(psDrvName))
            {
                RemoveStatusMonitor.RemoveRegistry(psDrvName);
            }
        }

        /// <summary>
        /// Uses the same PCL-then-PS lookup as DeleteStsMonInfo but has no scanner-type branch.
        /// </summary>
        public void DeleteSoftwareUpdateNotificationInfo()
        {
            RemoveBrMfInfo brMfInfo = new RemoveBrMfInfo(ModelIFKey);

            // PCL
            string pclDrvName = brMfInfo.GetBrMfInfoStringValue(RemoveBrMfInfo.OpenConstants.PRINTER_DRIVER_NAME);
            if (!string.IsNullOrEmpty(pclDrvName))
            {
                RemoveSoftwareUpdateNotification.RemoveRegistry(pclDrvName);
            }

            // PS
            string psDrvName = brMfInfo.GetBrMfInfoStringValue(RemoveBrMfInfo.OpenConstants.PS_DRIVER_NAME);
            if (!string.IsNullOrEmpty(psDrvName))
            {
                RemoveSoftwareUpdateNotification.RemoveRegistry(psDrvName);
            }
        }

        /// <summary>
        /// Always removes the help registration for the model. The autorun entry is removed only if
        /// the help path read from the package registry still names an existing file.
        /// </summary>
        public void DeleteBrHelpInfo()
        {
            RemoveBrotherHelp.RemoveReg(ModelIFKey);

            string rootPath = RemoveInstalledInformation.GetMsiPackageRegInfo(CompanyName, "BrotherHelp", "Path");

            if (File.Exists(rootPath))
            {
                RemoveBrotherHelp.RemoveAutorunReg(rootPath);
            }
        }

        public void DeleteCC4Info()
        {
            RemoveControlCenter4.RemoveModelIFRegistry(ModelIFKey);
        }

        public void DeleteBrLauncherInfo()
        {
            // Only a missing or empty registered path skips the ini cleanup. The path is not
            // checked for existence.
            string brLauncherPath = RemoveInstalledInformation.GetMsiPackageRegInfo(CompanyName, "BrLauncher", "Path");

            if (!string.IsNullOrEmpty(brLauncherPath))
            {
                RemoveBrLauncher.RemoveIniFile(ModelIFKey, brLauncherPath);
            }
        }

        public void DeletePCFaxRxInfo()
        {
            // The registered path names a file, and its directory is where RemovePCFaxRx looks for
            // IniFileOperator.dll.
            string pcFaxRXPath = RemoveInstalledInformation.GetMsiPackageRegInfo(CompanyName, "PCFaxReceive", "Path");

            if (File.Exists(pcFaxRXPath))
            {
                string folderPath = Path.GetDirectoryName(pcFaxRXPath);
                if (!string.IsNullOrEmpty(folderPath))
                {
                    RemovePCFaxRx.RemoveIniInfo(ModelIFKey, folderPath);
                }
            }
        }

        public void DeleteRemoteSetupInfo()
        {
            // Remote setup is read from the Common entry rather than CompanyName, and the model
            // key is the ini section to drop.
            string remoteSetupPath = RemoveInstalledInformation.GetMsiPackageRegInfo("Common", "RemoteSetup", "Path");

            if (File.Exists(remoteSetupPath))
            {
                string folderPath = Path.GetDirectoryName(remoteSetupPath);

                if (!string.IsNullOrEmpty(folderPath))
                {
                    RemoveRemoteSetup.DeleteBrMfRsIfIniInfo(folderPath, ModelIFKey);
                }
            }
        }

        /// <summary>
        /// Removal widens in scope step by step. The driver and fax driver packages go only when no
        /// other model shares the series ID or fax driver version. If ModelIFKey is the only key
        /// under CompanyName (case ignored), the company package and company key go; otherwise only
        /// this model key does. For example, with keys A and B registered, uninstalling A sees a
        /// count of 2, so only A's key is removed. When no company keys remain at all, the Common
        /// package and the model list key are removed.
        /// </summary>
        public void RemoveMsiAndDeleteInstInfoReg()
        {
            // アンインストール対象モデルの情報を取得する
            RemoveBrMfInfo brMfInfo = new RemoveBrMfInfo(ModelIFKey);
            string seriesId = brMfInfo.GetBrMfInfoStringValue(RemoveBrMfInfo.OpenConstants.SERIESID);

            // ドライバMSIの削除
            if (!RemoveBrMfInfo.CheckSameSeriesModelExist(seriesId))
            {
                RemoveMsiPackage.RemoveDriverMsiPackage(CompanyName, seriesId);
            }

            // FAXドライバMSIの削除
            string faxDrvVersion = brMfInfo.GetBrMfInfoStringValue(RemoveBrMfInfo.OpenConstants.FAXDRV_VERSION);
            if (!RemoveBrMfInfo.CheckSameFaxDrvVerModelExist(faxDrvVersion))
            {
                RemoveMsiPackage.RemoveFaxDriverMsiPackage(CompanyName, faxDrvVersion);
            }

            // MSIの削除判定と各種情報の削除
            List<string> modelIFKeyList = RemoveInstalledInformation.EnumrateModelIFKey(CompanyName);
            // アンインストール対象モデルが最後の1台の場合
            if ((modelIFKeyList.Count == 1) && (string.Equals(ModelIFKey, modelIFKeyList[0], StringComparison.OrdinalIgnoreCase)))
            {
                // 会社部品MSIの削除
                RemoveMsiPackage.RemoveCompanyMsiPackage(CompanyName, seriesId, CompanyName);

                // 会社情報キーの削除
                RemoveInstalledInformation.RemoveCompanyKey(CompanyName);
            }
            else
            {
                // モデルIFキーの削除
                RemoveInstalledInformation.RemoveModelIFKey(CompanyName, ModelIFKey);
            }

            // DriverInstallerIF全体のモデルが最後の1台の場合
            if (RemoveInstalledInformation.EnumrateCompanyKey().Count == 0)
            {
                // 共通機能(BrMfIfInst.dll)MSIの削除
                RemoveMsiPackage.RemoveCompanyMsiPackage("Common", string.Empty, CompanyName);

                // ドライバインストーラーIFのモデル一覧キーの削除
                RemoveInstalledInformation.RemoveModelListKey();
            }
        }

        public void DeleteAppUpdateReg()
        {
            RemoveBrMfInfo brMfInfo = new RemoveBrMfInfo(ModelIFKey);
            // With no model name recorded, RemoveAppUpdate is not called.
            string modelName = brMfInfo.GetBrMfInfoStringValue(RemoveBrMfInfo.OpenConstants.MODEL_NAME);
            if (!string.IsNullOrEmpty(modelName))
            {
                RemoveAppUpdate.RemoveInfo(CompanyName, modelName);
            }
        }

        /// <summary>
        /// A missing icon file is taken to mean the folder's application has already been removed.
        /// Only then are the common desktop shortcut and the leftover folder deleted, each ignoring
        /// errors.
        /// </summary>
        public void DeleteCreativeCenterLink()
        {
            string creativeCenterPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), CompanyName, "CreativeCenter");

            string iconFilePath = Path.Combine(creativeCenterPath, @"cc.ico");

            // 同時に削除されていなかったらCreativeCenterが生きているのでスキップ
            if (!File.Exists(iconFilePath))
            {
                // リンクの削除
                string creativeCenterLinkPath = Path.Combine(
                        Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory),
                        "Brother Creative Center.lnk"
                        );
                if (File.Exists(creativeCenterLinkPath))
                {
                    try
                    {
                        File.Delete(creativeCenterLinkPath);
                    }
                    catch
                    {
                    }
                }

                // 実フォルダの削除
                if (Directory.Exists(creativeCenterPath))
                {
                    try
                    {
                        Directory.Delete(creativeCenterPath, true);
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Acts only when no other registered model shares the series ID. It then deletes that
        /// series' guide folder, and afterwards the parent UserGuide folder if it is left empty.
        /// </summary>
        public void DeleteUserGuide()
        {
            RemoveBrMfInfo brMfInfo = new RemoveBrMfInfo(ModelIFKey);
            string seriesId = brMfInfo.GetBrMfInfoStringValue(RemoveBrMfInfo.OpenConstants.SERIESID);

            // マニュアルの削除
            if (!RemoveBrMfInfo.CheckSameSeriesModelExist(seriesId))
            {
                string userGuidePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), CompanyName, "UserGuide", seriesId);

                if (Directory.Exists(userGuidePath))
                {
                    try
                    {
                        DirectoryInfo dirInfo = new DirectoryInfo(userGuidePath);
                        // Read-only entries would make the recursive delete fail, so they are
                        // cleared first. Any error is shown in a message box rather than thrown.
                        RemoveReadonlyAttribute(dirInfo);
                        dirInfo.Delete(true);
                    }
                    catch(Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }

                // CommonのPathを取得するが、ここで例外でることはまずないからキャッチ処理は組まない
                string commonUserGuidePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), CompanyName, "UserGuide");

                // フォルダが存在=ユーザガイドが0=最後だと判断して削除する。そうでないときは削除処理しない
                if (Directory.Exists(commonUserGuidePath) && !Directory.EnumerateFileSystemEntries(commonUserGuidePath).Any())
                {
                    try
                    {
                        // The delete is non-recursive. A parent that still holds another series'
                        // guide was already excluded by the emptiness check, and errors are
                        // ignored.
                        Directory.Delete(commonUserGuidePath, false);
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Walks the tree depth first and sets each read-only directory or file to Normal. This
        /// replaces all of that entry's attributes, so a flag such as Hidden is cleared as well.
        /// Entries that are not read-only keep their attributes.
        /// </summary>
        public void RemoveReadonlyAttribute(DirectoryInfo dirInfo)
        {
            //ディレクトリの属性を取得
            if ((dirInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                //ディレクトリの属性をNormalにする
                dirInfo.Attributes = FileAttributes.Normal;
            }

            //ディレクトリ内のすべてのファイル、ディレクトリに対して、再帰的に同じ処理を行う
            foreach (FileInfo fileInfo in dirInfo.GetFiles())
            {
                if ((fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    //ファイルの属性をNormalにする
                    fileInfo.Attributes = FileAttributes.Normal;
                }
            }

            //ディレクトリ内のすべてのディレクトリに対して、再帰的に同じ処理を行う
            foreach (DirectoryInfo subDirInfo in dirInfo.GetDirectories())
            {
                RemoveReadonlyAttribute(subDirInfo);
            }
        }

        public void DeleteBrMfInfoReg()
        {
            RemoveBrMfInfo brMfInfo = new RemoveBrMfInfo(ModelIFKey);
            brMfInfo.RemoveModelIFKey();
        }

        /// <summary>
        /// Get command line data
        /// </summary>
        public static string GetCommandLineData(string targetKey)
        {
            var retVal = string.Empty;

            string[] cmdLineArgs = Environment.GetCommandLineArgs();

            foreach (string arg in cmdLineArgs)
            {
                // The first argument that starts with the key (case ignored) and contains '='
                // wins. Its value is the text between the first and second '=', so /ModelIFKey=ALL
                // gives ALL. With no match, the result is an empty string, never null.
                if (arg.StartsWith(targetKey, StringComparison.OrdinalIgnoreCase) && arg.Contains('='))
                {
                    retVal = arg.Split('=')[1];
                    break;
                }
            }

            return retVal;
        }
    }
}
