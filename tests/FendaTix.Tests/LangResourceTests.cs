using System;
using System.IO;
using Xunit;

namespace FendaTix.Tests
{
    public class LangResourceTests
    {
        private static readonly string LangResPath = Path.Combine(Path.GetDirectoryName(typeof(LangResource).Assembly.Location), "lang.res");

        [Fact]
        public void ShippedFileHoldsEveryTextInEnglish()
        {
            using (new Host())
            {
                foreach (string resourceId in new[] { "Msg_Start", "Msg_Title", "Label_Running", "Label_Complete", "Button_Close" })
                {
                    Assert.NotEmpty(LangResource.GetResource(resourceId));
                }
            }
        }

        [Fact]
        public void ReadsTheLangIdSectionFallsBackTo1033AndBreaksLines()
        {
            string shipped = File.ReadAllText(LangResPath);
            using (Host host = new Host())
            {
                try
                {
                    File.WriteAllText(LangResPath, "[1033]\nMsg_Title=Uninstall\nMsg_Start=First\\nSecond\n[1041]\nMsg_Title=Japanese\n");
                    host.Key(@"SOFTWARE\Brother\Brother MFL-Pro", "LangID", 1041);

                    Assert.Equal("Japanese", LangResource.GetResource("Msg_Title"));
                    Assert.Equal("First" + Environment.NewLine + "Second", LangResource.GetResource("Msg_Start"));
                }
                finally
                {
                    File.WriteAllText(LangResPath, shipped);
                }
            }
        }
    }
}
