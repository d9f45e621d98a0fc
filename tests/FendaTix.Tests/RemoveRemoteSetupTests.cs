using System.IO;
using Xunit;

namespace FendaTix.Tests
{
    public class RemoveRemoteSetupTests
    {
        [Fact]
        public void RemovesTheModelsSectionAndTheFileWithTheLastOne()
        {
            using (Host host = new Host())
            {
                string iniFilePath = host.File("Brmfrsif.ini", "[ModelA]\nIP=1\n[ModelB]\nIP=2\n");

                RemoveRemoteSetup.DeleteBrMfRsIfIniInfo(host.Root, "modela");
                Assert.Equal(new[] { "[ModelB]", "IP=2" }, File.ReadAllLines(iniFilePath));

                RemoveRemoteSetup.DeleteBrMfRsIfIniInfo(host.Root, "ModelB");
                Assert.False(File.Exists(iniFilePath));
            }
        }
    }
}
