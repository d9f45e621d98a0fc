using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace FendaTix.Tests
{
    public class CloseApplicationTests
    {
        private static Process StartNamed(Host host, string processName)
        {
            string program = Path.Combine(host.Root, processName);
            File.Copy("/bin/sleep", program);
            Process process = Process.Start(new ProcessStartInfo(program, "60") { UseShellExecute = false });
            Assert.NotEmpty(Process.GetProcessesByName(processName));
            return process;
        }

        [Fact]
        public void EndsStatusMonitorAndTheBrotherHelpThatTheCompanyInstalled()
        {
            using (Host host = new Host())
            {
                host.Key(@"SOFTWARE\Brother\InstalledInformation\Brother\BrotherHelp", "Path", Path.Combine(host.Root, "BrotherHelp", "BrHelpApp.exe"));
                Process statusMonitor = StartNamed(host, "BrStMonW");
                Process brotherHelp = StartNamed(host, "BrHelpApp");

                CloseApplication.CloseStatusMonitor();
                CloseApplication.CloseBrotherHelp("Other");
                Assert.True(SpinWait.SpinUntil(() => statusMonitor.HasExited, 5000));
                Assert.False(brotherHelp.HasExited);

                CloseApplication.CloseBrotherHelp("Brother");
                Assert.True(SpinWait.SpinUntil(() => brotherHelp.HasExited, 5000));
            }
        }
    }
}
