using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;

namespace IniFile
{
    /// <summary>
    /// Holds a sectioned settings file ([section] headers, key=value lines) in memory. A file that
    /// exists is read when the reader is made, so Save writes back the keys that were not set.
    /// Section and key names match ignoring case.
    /// </summary>
    public class IniFileReader
    {
        /// <summary>
        /// Sections in file order; each holds its key=value lines in order.
        /// </summary>
        private List<string> m_SectionNames = new List<string>();
        private Dictionary<string, StringCollection> m_Sections =
            new Dictionary<string, StringCollection>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The path may be null or name a file that does not exist yet; the reader then starts empty.
        /// Lines outside a section and lines without '=' are dropped.
        /// </summary>
        public IniFileReader(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
                return;

            StringCollection items = null;
            foreach (string rawLine in File.ReadAllLines(fileName))
            {
                string line = rawLine.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                    items = GetSection(line.Substring(1, line.Length - 2).Trim());
                else if (items != null && line.IndexOf("=") > 0)
                    items.Add(line);
            }
        }

        /// <summary>
        /// The file Save writes to.
        /// </summary>
        public string OutputFilename { get; set; }

        /// <summary>
        /// Replaces the key's value, or adds the key (and the section) where it is absent.
        /// </summary>
        public void SetIniValue(string section, string key, string value)
        {
            StringCollection items = GetSection(section);
            string item = key + "=" + value;
            for (int i = 0; i < items.Count; i++)
            {
                string itemKey = items[i].Substring(0, items[i].IndexOf("=")).Trim();
                if (string.Equals(itemKey, key, StringComparison.OrdinalIgnoreCase))
                {
                    items[i] = item;
                    return;
                }
            }
            items.Add(item);
        }

        /// <summary>
        /// The section's key=value items, or null where the section is absent.
        /// </summary>
        public StringCollection AllItemsInSection(string section)
        {
            StringCollection items;
            return m_Sections.TryGetValue(section, out items) ? items : null;
        }

        /// <summary>
        /// Writes every section to OutputFilename, which must have been set.
        /// </summary>
        public void Save()
        {
            if (string.IsNullOrEmpty(OutputFilename))
                throw new IniFileReaderNotInitializedException();

            using (StreamWriter sw = new StreamWriter(OutputFilename))
            {
                foreach (string name in m_SectionNames)
                {
                    sw.WriteLine("[" + name + "]");
                    foreach (string item in m_Sections[name])
                        sw.WriteLine(item);
                    sw.WriteLine();
                }
            }
        }

        private StringCollection GetSection(string section)
        {
            StringCollection items;
            if (!m_Sections.TryGetValue(section, out items))
            {
                items = new StringCollection();
                m_Sections.Add(section, items);
                m_SectionNames.Add(section);
            }
            return items;
        }
    }
}
