using System.IO;
using System.Linq;
using Microsoft.Win32;
using Xunit;

namespace FendaTix.Tests
{
    public class UninstallTests
    {
        private const string BrMfInfo = @"SOFTWARE\Brother\Brother MFL-Pro\BrMfInfo\";
        private const string InstInfo = @"SOFTWARE\Brother\InstalledInformation\";
        private const string MsiInstalled = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\";
        private const string AppVersion = @"SOFTWARE\Brother\Brother MFL-Pro\ApplicationVersion\";

        // Not Brother, for which FendaTix writes its logs into the machine's folders.
        private const string Company = "Oem";

        /// <summary>
        /// Lay a model of the company with its series' driver MSI, its fax driver MSI and its series' user guide.
        /// </summary>
        private static void LayModel(Host host, string companyName, string modelIFKey, string seriesId, string faxDrvVersion)
        {
            host.Key(BrMfInfo + modelIFKey, "SeriesID", seriesId, "FaxDrvVersion", faxDrvVersion, "ModelName", "MFC-" + modelIFKey);
            host.Key(InstInfo + @"ModelList\" + companyName + @"\" + modelIFKey);
            host.Key(InstInfo + companyName + @"\PrinterDriver\" + seriesId, "ProductCode", "P-" + seriesId);
            host.Key(InstInfo + companyName + @"\PCFaxDriver\" + faxDrvVersion, "ProductCode", "{FAX-" + faxDrvVersion + "}");
            host.Key(MsiInstalled + "{P-" + seriesId + "}");
            host.Key(MsiInstalled + "{FAX-" + faxDrvVersion + "}");
            host.File(Path.Combine(companyName, "UserGuide", seriesId, "guide.pdf"));
        }

        [Fact]
        public void UninstallsOneModel()
        {
            using (Host host = new Host())
            {
                LayModel(host, Company, "modela", "S1", "A");
                LayModel(host, Company, "modelb", "S2", "B");
                string twainPath = Path.GetDirectoryName(host.File("twain-a/driver.ds"));
                host.Key(BrMfInfo + "modela", "PrinterDrvName", "Brother MFC-A Printer", "PSDrvName", "Brother MFC-A BR-Script3",
                         "NetScnHardwareID", "NSA", "TwainPath", twainPath, "ScannerType", 1);
                host.Key(@"SOFTWARE\Brother\SoftwareUpdateNotification\Brother MFC-A Printer");
                string brotherHelpPath = host.File("BrotherHelp/BrHelp.exe");
                host.Key(InstInfo + Company + @"\BrotherHelp", "Path", brotherHelpPath);
                host.Key(@"SOFTWARE\Brother\ControlCenter\4.x\Model List", "LastInst", "modela");
                host.Key(@"SOFTWARE\Brother\ControlCenter\4.x\Model List\modela");
                host.Key(InstInfo + Company + @"\BrLauncher", "Path", Path.Combine(host.Root, "brlauncher"));
                host.File("brlauncher/modela.ini");
                host.File("brlauncher/modelb.ini");
                host.Key(InstInfo + Company + @"\PCFaxReceive", "Path", host.File("pcfax/BrPcFaxRx.exe"));
                string pcFaxIni = host.File("pcfax/Pc-FaxRX.ini", "[modela]\nLine=1\n[modelb]\nLine=2\n");
                File.Copy(Path.Combine(Path.GetDirectoryName(typeof(Host).Assembly.Location), "PCFaxReceive", "IniFileOperator.dll"),
                          Path.Combine(host.Root, "pcfax", "IniFileOperator.dll"));
                host.Key(InstInfo + @"Common\RemoteSetup", "Path", host.File("remotesetup/BrRemoteSetup.exe"));
                string remoteSetupIni = host.File("remotesetup/Brmfrsif.ini", "[modela]\nIP=1\n[modelb]\nIP=2\n");
                host.Key(AppVersion + "MFC-modela");
                host.File(Company + "/CreativeCenter/CreativeCenter.exe");
                host.File("Brother Creative Center.lnk");
                File.SetAttributes(Path.Combine(host.Root, Company, "UserGuide", "S1", "guide.pdf"), FileAttributes.ReadOnly);

                string output = host.Uninstall("modela", Company);

                Assert.Contains("BrRemPnP.exe -u modela", output);
                Assert.Contains("BrNsInst.dll UninstallNetworkScanner(NSA)", output);
                Assert.Contains("SetStMonReg.dll RemoveStsmonReg(Brother MFC-A BR-Script3)", output);
                Assert.Contains("SetBrHelpReg.dll RemoveReg(modela)", output);
                Assert.Contains("SetBrHelpReg.dll RemoveAutorunReg(" + brotherHelpPath + ")", output);
                Assert.False(Directory.Exists(twainPath));
                Assert.False(host.KeyExists(@"SOFTWARE\Brother\SoftwareUpdateNotification\Brother MFC-A Printer"));
                Assert.False(host.KeyExists(@"SOFTWARE\Brother\ControlCenter\4.x\Model List\modela"));
                Assert.Equal("", host.Value(@"SOFTWARE\Brother\ControlCenter\4.x\Model List", "LastInst"));
                Assert.Equal(new[] { "modelb.ini" }, Directory.GetFiles(Path.Combine(host.Root, "brlauncher")).Select(Path.GetFileName));
                Assert.Equal(new[] { "[modelb]", "Line=2" }, File.ReadAllLines(pcFaxIni));
                Assert.Equal(new[] { "[modelb]", "IP=2" }, File.ReadAllLines(remoteSetupIni));
                Assert.False(host.KeyExists(MsiInstalled + "{P-S1}"));
                Assert.False(host.KeyExists(MsiInstalled + "{FAX-A}"));
                Assert.True(host.KeyExists(MsiInstalled + "{P-S2}"));
                Assert.False(host.KeyExists(InstInfo + @"ModelList\" + Company + @"\modela"));
                Assert.True(host.KeyExists(InstInfo + @"ModelList\" + Company + @"\modelb"));
                Assert.False(host.KeyExists(AppVersion + "MFC-modela"));
                Assert.False(Directory.Exists(Path.Combine(host.Root, Company, "CreativeCenter")));
                Assert.False(File.Exists(Path.Combine(host.Root, "Brother Creative Center.lnk")));
                Assert.False(Directory.Exists(Path.Combine(host.Root, Company, "UserGuide", "S1")));
                Assert.True(Directory.Exists(Path.Combine(host.Root, Company, "UserGuide", "S2")));
                Assert.False(host.KeyExists(BrMfInfo + "modela"));
                Assert.True(host.KeyExists(BrMfInfo + "modelb"));
            }
        }

        [Fact]
        public void SharedSeriesAndFaxVersionWaitForTheLastModelAndCommonForTheLastCompany()
        {
            using (Host host = new Host())
            {
                LayModel(host, Company, "modela", "S1", "A");
                LayModel(host, Company, "modelb", "S1", "A");
                LayModel(host, "Other", "modelc", "S3", "C");
                host.Key(BrMfInfo + "modelb", "ScannerType", 2);
                host.Key(InstInfo + Company + @"\BrLauncher", "ProductCode", "{BRL}");
                host.Key(MsiInstalled + "{BRL}");
                host.Key(InstInfo + @"Common\BrMfIfInst", "ProductCode", "{COMMON}");
                host.Key(MsiInstalled + "{COMMON}");

                host.Uninstall("modela", Company);
                Assert.True(host.KeyExists(MsiInstalled + "{P-S1}"));
                Assert.True(host.KeyExists(MsiInstalled + "{FAX-A}"));
                Assert.True(File.Exists(Path.Combine(host.Root, Company, "UserGuide", "S1", "guide.pdf")));
                Assert.False(host.KeyExists(InstInfo + @"ModelList\" + Company + @"\modela"));
                Assert.True(host.KeyExists(MsiInstalled + "{BRL}"));

                string output = host.Uninstall("ALL", Company);
                Assert.Contains("SetStMonScnReg.dll RemoveStsmonReg(modelb)", output);
                Assert.False(host.KeyExists(MsiInstalled + "{P-S1}"));
                Assert.False(host.KeyExists(MsiInstalled + "{FAX-A}"));
                Assert.False(Directory.Exists(Path.Combine(host.Root, Company, "UserGuide")));
                Assert.False(host.KeyExists(MsiInstalled + "{BRL}"));
                Assert.False(host.KeyExists(InstInfo + @"ModelList\" + Company));
                Assert.True(host.KeyExists(MsiInstalled + "{COMMON}"));

                host.Uninstall("ALL", "Other");
                Assert.False(host.KeyExists(MsiInstalled + "{COMMON}"));
                Assert.False(host.KeyExists(InstInfo + "ModelList"));
            }
        }

        [Fact]
        public void AppUpdateCountsFallThenGoWithTheEmptyCommon()
        {
            using (Host host = new Host())
            {
                host.Key(BrMfInfo + "modela", "ModelName", "MFC-A");
                host.Key(BrMfInfo + "modelb", "ModelName", "MFC-A");
                host.Key(AppVersion + "MFC-A");
                host.Key(AppVersion + @"Common\CC4", "InstallCount", 2);
                host.Key(AppVersion + @"Common\FXT", "InstallCount", 1);
                host.Key(InstInfo + Company + @"\PCFaxTx");

                RemoveAppUpdate.RemoveInfo(Company, "MFC-A");
                Assert.True(host.KeyExists(AppVersion + "MFC-A"));
                Assert.Equal(1, host.Value(AppVersion + @"Common\CC4", "InstallCount"));
                Assert.Equal(1, host.Value(AppVersion + @"Common\FXT", "InstallCount"));

                Registry.LocalMachine.DeleteSubKeyTree(BrMfInfo + "modelb");
                Registry.LocalMachine.DeleteSubKeyTree(InstInfo + Company + @"\PCFaxTx");
                RemoveAppUpdate.RemoveInfo(Company, "MFC-A");
                Assert.False(host.KeyExists(AppVersion + "MFC-A"));
                Assert.False(host.KeyExists(AppVersion + "Common"));
            }
        }
    }
}
