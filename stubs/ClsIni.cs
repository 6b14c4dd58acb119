// Stand-in for ryCommon.ClsIni, an outside INI file library: reads and writes a real INI file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ryCommon
{
    public class ClsIni
    {
        private readonly string path;

        public ClsIni(string iniPath)
        {
            path = iniPath;
        }

        private List<string> ReadLines()
        {
            return File.Exists(path) ? new List<string>(File.ReadAllLines(path, new UTF8Encoding(false))) : new List<string>();
        }

        private static bool IsSection(string line, string section)
        {
            return string.Equals(line.Trim(), "[" + section + "]", StringComparison.OrdinalIgnoreCase);
        }

        // Index of the key's line inside the section, or -1; sectionEnd is where a new key goes.
        private static int FindKey(List<string> lines, string section, string key, out int sectionEnd)
        {
            sectionEnd = -1;
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("["))
                {
                    if (inSection)
                        return -1;
                    inSection = IsSection(line, section);
                    if (inSection)
                        sectionEnd = i + 1;
                    continue;
                }
                if (!inSection)
                    continue;
                if (line != "")
                    sectionEnd = i + 1;
                int eq = line.IndexOf('=');
                if (eq > 0 && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        public string ReadValue(string section, string key)
        {
            return ReadValue(section, key, "");
        }

        public string ReadValue(string section, string key, string defValue)
        {
            List<string> lines = ReadLines();
            int end;
            int i = FindKey(lines, section, key, out end);
            if (i < 0)
                return defValue;
            string line = lines[i];
            return line.Substring(line.IndexOf('=') + 1).Trim();
        }

        public int ReadValue(string section, string key, int defValue)
        {
            int value;
            return int.TryParse(ReadValue(section, key, ""), out value) ? value : defValue;
        }

        public void WriteIni(string section, string key, string value)
        {
            List<string> lines = ReadLines();
            int end;
            int i = FindKey(lines, section, key, out end);
            string line = key + "=" + value;
            if (i >= 0)
                lines[i] = line;
            else if (end >= 0)
                lines.Insert(end, line);
            else
            {
                lines.Add("[" + section + "]");
                lines.Add(line);
            }
            File.WriteAllLines(path, lines.ToArray(), new UTF8Encoding(false));
        }
    }
}
