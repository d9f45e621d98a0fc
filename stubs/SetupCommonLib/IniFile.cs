// Stand-in for SetupCommonLib.IniFile, the maker's setup library (not available here):
// reads and writes a Windows profile (INI) file; sections and keys match case-insensitively.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SetupCommonLib
{
    public class IniFile
    {
        private readonly string path;

        public IniFile(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// Value of key in section, string.Empty when absent. Setting null deletes the key; a null key deletes the section.
        /// </summary>
        public string this[string section, string key]
        {
            get
            {
                List<string> lines = ReadLines();
                int start = lines.FindIndex(line => Same(SectionName(line), section));
                int at = KeyLine(lines, start, key);
                return at < 0 ? string.Empty : lines[at].Substring(lines[at].IndexOf('=') + 1).Trim();
            }
            set
            {
                List<string> lines = ReadLines();
                int start = lines.FindIndex(line => Same(SectionName(line), section));
                if (start < 0)
                {
                    if (key == null || value == null)
                    {
                        return;
                    }
                    lines.Add("[" + section + "]");
                    lines.Add(key + "=" + value);
                }
                else
                {
                    int end = SectionEnd(lines, start);
                    int at = KeyLine(lines, start, key);
                    if (key == null)
                    {
                        lines.RemoveRange(start, end - start);
                    }
                    else if (value == null)
                    {
                        if (at >= 0)
                        {
                            lines.RemoveAt(at);
                        }
                    }
                    else if (at >= 0)
                    {
                        lines[at] = key + "=" + value;
                    }
                    else
                    {
                        lines.Insert(end, key + "=" + value);
                    }
                }
                File.WriteAllLines(path, lines);
            }
        }

        public List<string> EnumSections()
        {
            return ReadLines().Select(SectionName).Where(name => name != null).ToList();
        }

        private List<string> ReadLines()
        {
            return File.Exists(path) ? File.ReadAllLines(path).ToList() : new List<string>();
        }

        /// <summary>
        /// Index of the key's line in the section starting at start, -1 when the section or the key is absent.
        /// </summary>
        private static int KeyLine(List<string> lines, int start, string key)
        {
            return start < 0 || key == null ? -1 : lines.FindIndex(start + 1, SectionEnd(lines, start) - start - 1, line => Same(KeyName(line), key));
        }

        private static int SectionEnd(List<string> lines, int start)
        {
            int end = lines.FindIndex(start + 1, line => SectionName(line) != null);
            return end < 0 ? lines.Count : end;
        }

        private static string SectionName(string line)
        {
            string trimmed = line.Trim();
            return trimmed.StartsWith("[") && trimmed.EndsWith("]") ? trimmed.Substring(1, trimmed.Length - 2).Trim() : null;
        }

        private static string KeyName(string line)
        {
            int equals = line.IndexOf('=');
            return equals < 0 || line.TrimStart().StartsWith(";") ? null : line.Substring(0, equals).Trim();
        }

        private static bool Same(string name, string wanted)
        {
            return name != null && string.Equals(name, wanted, StringComparison.OrdinalIgnoreCase);
        }
    }
}
