// Part of the Crystal Reports stand-in (see ReportDocument.cs): the layout file format.
using System.Collections.Generic;
using System.IO;

namespace CrystalDecisions.Shared
{
    /// <summary>
    /// Reads a layout file of the stand-in: UTF-8 text, one text object a line as name=caption;
    /// blank lines and lines starting with # are skipped.
    /// </summary>
    public static class ReportLayout
    {
        public static IEnumerable<KeyValuePair<string, string>> Read(string path)
        {
            foreach (string line in File.ReadAllLines(path))
            {
                int eq = line.IndexOf('=');
                if (line.StartsWith("#") || eq < 0)
                    continue;
                yield return new KeyValuePair<string, string>(line.Substring(0, eq).Trim(), line.Substring(eq + 1).Trim());
            }
        }
    }
}
