using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FendaTix.Tests
{
    /// <summary>
    /// A host of a test's own: an empty HKLM\SOFTWARE under a registry folder of the tests, and an empty working
    /// directory, which stands for Program Files and the common desktop under Mono.
    /// </summary>
    public sealed class Host : IDisposable
    {
        private readonly string previousDirectory = Environment.CurrentDirectory;

        public string Root { get; } = Path.Combine(Path.GetTempPath(), "FendaTix.Tests." + Guid.NewGuid().ToString("N"));

        static Host()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "FendaTix.Tests.Registry." + Process.GetCurrentProcess().Id));
        }

        public Host()
        {
            Registry.LocalMachine.DeleteSubKeyTree("SOFTWARE", false);
            Directory.CreateDirectory(Root);
            Environment.CurrentDirectory = Root;
        }

        /// <summary>
        /// Create the HKLM key with the values given as name, value pairs.
        /// </summary>
        public void Key(string key, params object[] nameValuePairs)
        {
            using (RegistryKey regKey = Registry.LocalMachine.CreateSubKey(key))
            {
                for (int i = 0; i < nameValuePairs.Length; i += 2)
                {
                    regKey.SetValue((string)nameValuePairs[i], nameValuePairs[i + 1]);
                }
            }
        }

        public bool KeyExists(string key)
        {
            using (RegistryKey regKey = Registry.LocalMachine.OpenSubKey(key))
            {
                return regKey != null;
            }
        }

        public object Value(string key, string name)
        {
            return Registry.GetValue(@"HKEY_LOCAL_MACHINE\" + key, name, null);
        }

        /// <summary>
        /// Create the file under Root, with its folders, and return its full path.
        /// </summary>
        public string File(string relativePath, string text = "")
        {
            string path = Path.Combine(Root, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            System.IO.File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Run the uninstall with the command line given, as the program does after OK, and return what it printed.
        /// </summary>
        public string Uninstall(string modelIFKey, string companyName)
        {
            var startInfo = new ProcessStartInfo(typeof(Runner).Assembly.Location, "/ModelIFKey=" + modelIFKey + " /CompanyName=" + companyName)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = Root,
            };
            using (Process process = Process.Start(startInfo))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, output);
                return output;
            }
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = previousDirectory;
            Directory.Delete(Root, true);
            Registry.LocalMachine.DeleteSubKeyTree("SOFTWARE", false);
        }
    }
}
