using System;
using System.Collections.Generic;

namespace FendaTix
{
    /// <summary>
    /// Class of uninstalling MSI
    /// </summary>
    public class RemoveMsiPackage
    {
        /// <summary>
        /// Uninstalling a company's MSI package.
        /// </summary>
        /// <param name="companyName">Company name</param>
        /// <param name="oemBrand">OEM brand</param>
        public static void RemoveCompanyMsiPackage(string companyName, string seriesId, string oemBrand)
        {
            // Enumerate the MSI package names.
            List<string> removeMsiPackageNameList = RemoveInstalledInformation.EnumrateMsiPackageKey(companyName);

            // Every package under the company is uninstalled. Entries without a ProductCode are
            // skipped.
            foreach (string removeMsiPackageName in removeMsiPackageNameList)
            {
                // Acquire a product code.
                string productCode = RemoveInstalledInformation.GetMsiPackageRegInfo(companyName, removeMsiPackageName, "ProductCode");

                if (!string.IsNullOrEmpty(productCode))
                {
                    // Set a product code in a state.
                    if (!productCode.StartsWith("{"))
                    {
                        // The code is wrapped in braces only where they are missing. e.g. "1234"
                        // becomes "{1234}", and "{1234}" stays as is.
                        productCode = "{" + productCode;
                    }
                    if (!productCode.EndsWith("}"))
                    {
                        productCode += "}";
                    }

                    // Uninstall start when the MSI is installed.
                    if (SetupCommonLib.WindowsInstaller.IsInstalled(productCode))
                    {
                        // Uninstalling driver.
                        SetupCommonLib.WindowsInstaller.Uninstall(
                            productCode,
                            SetupCommonLib.WindowsInstaller.INSTALLUILEVEL.INSTALLUILEVEL_NONE,
                            LogManager.GetLogFilePathPerMsi(removeMsiPackageName, oemBrand),
                            "");
                    }
                }
            }
        }

        /// <summary>
        /// Uninstalling a fax driver MSI package.
        /// </summary>
        /// <param name="companyName">Company name</param>
        /// <param name="version">無し:"" Version A:"-A"</param>
        public static void RemoveFaxDriverMsiPackage(string companyName, string version)
        {
            // Enumerate the MSI package names.
            List<string> removeMsiPackageNameList = RemoveInstalledInformation.EnumrateMsiPackageKey(companyName);

            foreach (string removeMsiPackageName in removeMsiPackageNameList)
            {
                string productCode = string.Empty;
                // Only PCFaxDriver is handled. Its product code sits in a subkey named by version,
                // e.g. "PCFaxDriver\-A".
                if (string.Equals(removeMsiPackageName, "PCFaxDriver", StringComparison.OrdinalIgnoreCase))
                {
                    productCode = RemoveInstalledInformation.GetMsiPackageRegInfo(companyName, removeMsiPackageName + @"\" + version, "ProductCode");
                }

                if (!string.IsNullOrEmpty(productCode))
                {
                    // Set a product code in a state.
                    if (!productCode.StartsWith("{"))
                    {
                        productCode = "{" + productCode;
                    }
                    if (!productCode.EndsWith("}"))
                    {
                        productCode += "}";
                    }

                    // Uninstall start when the MSI is installed.
                    if (SetupCommonLib.WindowsInstaller.IsInstalled(productCode))
                    {
                        // Uninstalling driver.
                        SetupCommonLib.WindowsInstaller.Uninstall(
                            productCode,
                            SetupCommonLib.WindowsInstaller.INSTALLUILEVEL.INSTALLUILEVEL_NONE,
                            LogManager.GetLogFilePathPerMsi(removeMsiPackageName, companyName),
                            "");
                    }
                }
            }
        }
        
        /// <summary>
        /// Uninstalling a driver's MSI package.
        /// </summary>
        /// <param name="companyName">Company name</param>
        /// <param name="seriesId">980Dx480W, 2460Cx4480C, 411x431x472x482, etc..</param>
        public static void RemoveDriverMsiPackage(string companyName, string seriesId)
        {
            // Enumerate the MSI package names.
            List<string> removeMsiPackageNameList = RemoveInstalledInformation.EnumrateMsiPackageKey(companyName);

            foreach (string removeMsiPackageName in removeMsiPackageNameList)
            {
                // Acquire a product code.
                string productCode = string.Empty;
                // These six drivers keep one product code per series, under
                // "<package>\<seriesId>".
                if (  string.Equals(removeMsiPackageName, "PrinterDriver", StringComparison.OrdinalIgnoreCase)
                   || string.Equals(removeMsiPackageName, "ScannerDriver", StringComparison.OrdinalIgnoreCase)
                   || string.Equals(removeMsiPackageName, "PortDriver", StringComparison.OrdinalIgnoreCase)
                   || string.Equals(removeMsiPackageName, "PjlDriver", StringComparison.OrdinalIgnoreCase)
                   || string.Equals(removeMsiPackageName, "IPPoverUSB", StringComparison.OrdinalIgnoreCase)
                   || string.Equals(removeMsiPackageName, "PSDriver", StringComparison.OrdinalIgnoreCase))
                {
                    productCode = RemoveInstalledInformation.GetMsiPackageRegInfo(companyName, removeMsiPackageName + @"\" + seriesId, "ProductCode");
                }

                if (!string.IsNullOrEmpty(productCode))
                {
                    // Set a product code in a state.
                    if (!productCode.StartsWith("{"))
                    {
                        productCode = "{" + productCode;
                    }
                    if (!productCode.EndsWith("}"))
                    {
                        productCode += "}";
                    }

                    // Uninstall start when the MSI is installed.
                    if (SetupCommonLib.WindowsInstaller.IsInstalled(productCode))
                    {
                        // Uninstalling driver.
                        //// If the name of drive is "PSDriver", REMOVEPACKAGE=1
                        string addArgument = string.Empty;
                        // Only PSDriver gets this extra property. Other drivers are uninstalled
                        // with no added arguments.
                        if (string.Equals(removeMsiPackageName, "PSDriver", StringComparison.OrdinalIgnoreCase))
                        {
                            addArgument = "REMOVEPACKAGE=1";
                        }
                        SetupCommonLib.WindowsInstaller.Uninstall(
                            productCode,
                            SetupCommonLib.WindowsInstaller.INSTALLUILEVEL.INSTALLUILEVEL_NONE,
                            LogManager.GetLogFilePathPerMsi(removeMsiPackageName, companyName),
                            addArgument);
                    }
                }
            }
        }

    }
}
