using System;
using System.Collections.Generic;
using System.IO;

namespace IniFile
{
    /// <summary>
    /// Reads and writes the keys of one .ini file as the Windows profile functions do, in managed
    /// code. Section and key names match without regard to case; each write goes to the file at
    /// once.
    /// </summary>
    public class cIniFile
    {
        private readonly string ini_path;

        public cIniFile(string path)
        {
            ini_path = path;
        }

        /// <summary>
        /// The key's value, or the default when the file, the section or the key is missing.
        /// </summary>
        public String ReadValue(String section, String key, String default_value)
        {
            List<String> lines = ReadLines();
            int end;
            int index = FindKey(lines, section, key, out end);

            if (index < 0)
                return default_value;

            String line = lines[index];
            return line.Substring(line.IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// Replaces the key's line in place, or adds the key at the end of its section, and the
        /// section at the end of the file; every other line stays as it was.
        /// </summary>
        public void WriteValue(String section, String key, String value)
        {
            List<String> lines = ReadLines();
            int end;
            int index = FindKey(lines, section, key, out end);

            if (index >= 0)
            {
                lines[index] = key + "=" + value;
            }
            else
            {
                if (end < 0)
                {
                    lines.Add("[" + section + "]");
                    end = lines.Count;
                }
                lines.Insert(end, key + "=" + value);
            }

            File.WriteAllLines(ini_path, lines.ToArray());
        }

        private List<String> ReadLines()
        {
            List<String> lines = new List<String>();

            if (File.Exists(ini_path))
                lines.AddRange(File.ReadAllLines(ini_path));

            return lines;
        }

        /// <summary>
        /// Returns the line of the key in the section, or -1. end is set to the line after the
        /// section's last non-blank line, or -1 when there is no such section.
        /// </summary>
        private static int FindKey(List<String> lines, String section, String key, out int end)
        {
            bool in_section = false;
            end = -1;

            for (int i = 0; i < lines.Count; i++)
            {
                String line = lines[i].Trim();

                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    // Only the first section of that name is used.
                    if (in_section)
                        break;
                    in_section = String.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    if (in_section)
                        end = i + 1;
                }
                else if (in_section && (line.Length > 0))
                {
                    end = i + 1;

                    int equals = line.IndexOf('=');
                    if ((equals > 0) && String.Equals(line.Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                        return i;
                }
            }

            return -1;
        }
    }
}
