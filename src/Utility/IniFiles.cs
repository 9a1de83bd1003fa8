/*
 * Each call loads the whole ini file named by ApplicationSettings.iniPathInstrument into a list of
 * lines, finds the section header and the key by index, edits the list, and writes every line
 * back. No state is kept between calls. Section and key names match without regard to case.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Utility
{
    /// <summary>
    /// Reads and writes the instrument's ini file with the rules of Windows profile files: a missing
    /// file, section or key reads as null; a null value deletes the key; a null key deletes the section.
    /// </summary>
    public static class IniFiles
    {
        public static string ReadInstrumentIni(string section, string key)
        {
            List<string> lines = readLines();
            int keyLine = findKey(lines, findSection(lines, section), key);
            // The value is everything after the first '=', trimmed, so "K = a=b" reads as "a=b".
            return keyLine < 0 ? null : lines[keyLine].Substring(lines[keyLine].IndexOf('=') + 1).Trim();
        }

        public static void WriteInstrumentIni(string section, string key, string value)
        {
            List<string> lines = readLines();
            int sectionLine = findSection(lines, section);
            if (key == null)
            {
                if (sectionLine >= 0)
                {
                    // Removes the header together with every line up to the next header or the end
                    // of the file.
                    lines.RemoveRange(sectionLine, sectionEnd(lines, sectionLine) - sectionLine);
                }
            }
            else if (value == null)
            {
                int keyLine = findKey(lines, sectionLine, key);
                if (keyLine >= 0)
                {
                    lines.RemoveAt(keyLine);
                }
            }
            else
            {
                if (sectionLine < 0)
                {
                    // A missing section is appended at the end of the file, so the new key lands
                    // right after its new header.
                    lines.Add("[" + section + "]");
                    sectionLine = lines.Count - 1;
                }
                int keyLine = findKey(lines, sectionLine, key);
                if (keyLine >= 0)
                {
                    lines[keyLine] = key + "=" + value;
                }
                else
                {
                    // A new key goes at the end of its section, just before the next header:
                    // writing J after K in [A] gives K, then J.
                    lines.Insert(sectionEnd(lines, sectionLine), key + "=" + value);
                }
            }
            File.WriteAllLines(ApplicationSettings.iniPathInstrument, lines);
        }

        private static List<string> readLines()
        {
            return File.Exists(ApplicationSettings.iniPathInstrument) ? File.ReadAllLines(ApplicationSettings.iniPathInstrument).ToList() : new List<string>();
        }

        private static int findSection(List<string> lines, string section)
        {
            return lines.FindIndex(line => string.Equals(line.Trim(), "[" + section + "]", StringComparison.OrdinalIgnoreCase));
        }

        private static int sectionEnd(List<string> lines, int sectionLine)
        {
            // Any line that starts with '[' after leading spaces ends the section, whether or not
            // it is a well-formed header.
            int next = lines.FindIndex(sectionLine + 1, line => line.TrimStart().StartsWith("["));
            return next < 0 ? lines.Count : next;
        }

        private static int findKey(List<string> lines, int sectionLine, string key)
        {
            if (sectionLine < 0)
            {
                // Without a section there is no key, so a read gives null and deleting a value
                // does nothing.
                return -1;
            }
            int end = sectionEnd(lines, sectionLine);
            for (int i = sectionLine + 1; i < end; i++)
            {
                int equals = lines[i].IndexOf('=');
                // equals > 0 skips lines that have no '=' and lines that start with one, so an
                // empty key never matches.
                if (equals > 0 && string.Equals(lines[i].Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
