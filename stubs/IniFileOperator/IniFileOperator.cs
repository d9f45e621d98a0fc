// Stand-in for IniFileOperator.dll of the PC-Fax receiver (not available here):
// Del removes the model's section from Pc-FaxRX.ini beside this DLL.
using System;
using System.IO;
using System.Linq;

namespace PCFAXRX
{
    public class IniFileOperator
    {
        public bool Del(string modelIFKey)
        {
            string iniFilePath = Path.Combine(Path.GetDirectoryName(typeof(IniFileOperator).Assembly.Location), "Pc-FaxRX.ini");
            if (!File.Exists(iniFilePath))
            {
                return false;
            }

            string[] lines = File.ReadAllLines(iniFilePath);
            bool inSection = false;
            bool removed = false;
            var kept = lines.Where(line =>
            {
                string trimmed = line.Trim();
                if (trimmed.StartsWith("[") && trimmed.EndsWith("]"))
                {
                    inSection = string.Equals(trimmed.Substring(1, trimmed.Length - 2).Trim(), modelIFKey, StringComparison.OrdinalIgnoreCase);
                    removed |= inSection;
                }
                return !inSection;
            }).ToList();

            File.WriteAllLines(iniFilePath, kept);
            return removed;
        }
    }
}
