// Stand-in for SetupCommonLib.HandleRegistry, the maker's setup library (not available here):
// the HKEY_LOCAL_MACHINE calls FendaTix makes, through Microsoft.Win32.Registry.
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace SetupCommonLib
{
    public static class HandleRegistry
    {
        public static List<string> EnumrateLocalMachineSubKeyNames(string key)
        {
            using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(key))
            {
                return regKey == null ? new List<string>() : regKey.GetSubKeyNames().ToList();
            }
        }

        public static T GetLocalMachineRegistryValue<T>(string key, string name)
        {
            using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(key))
            {
                object value = regKey?.GetValue(name);
                return value == null ? default(T) : (T)System.Convert.ChangeType(value, typeof(T));
            }
        }

        public static void SetLocalMachineRegistryValue<T>(string key, string name, T value)
        {
            using (RegistryKey regKey = Registry.LocalMachine.CreateSubKey(key))
            {
                regKey.SetValue(name, value);
            }
        }

        public static bool CheckLocalMachineRegistryKeyExist(string key)
        {
            using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(key))
            {
                return regKey != null;
            }
        }

        public static bool DeleteLocalMachineRegistryKeyTree(string key, bool throwOnMissing)
        {
            return DeleteKeyTree(Registry.LocalMachine, key, throwOnMissing);
        }

        public static bool DeleteLocalMachineRegistryKeyTree64(string key, bool throwOnMissing)
        {
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            {
                return DeleteKeyTree(baseKey, key, throwOnMissing);
            }
        }

        private static bool DeleteKeyTree(RegistryKey baseKey, string key, bool throwOnMissing)
        {
            bool exists;
            using (RegistryKey regKey = baseKey.OpenSubKey(key))
            {
                exists = regKey != null;
            }
            baseKey.DeleteSubKeyTree(key, throwOnMissing);
            return exists;
        }
    }
}
