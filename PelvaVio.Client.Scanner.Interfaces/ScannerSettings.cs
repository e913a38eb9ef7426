/*
 * Stores scanner settings as a case-insensitive map of names to strings and round-trips them
 * through XML as option elements. The serializer reaches the map only through the Options
 * property. Subclasses write values through the one-key indexer and read them through typed
 * indexers that return a default for missing or unparsable text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace PelvaVio.Client.Scanner.Interfaces
{
    [XmlRoot("scanSettings")]
    public class ScannerSettings
    {
        static readonly XmlSerializer Serializer = new XmlSerializer(typeof(ScannerSettings));

        public static ScannerSettings FromXml(string xml)
        {
            using (var reader = new StringReader(xml))
                return (ScannerSettings)Serializer.Deserialize(reader);
        }

        public string ToXml()
        {
            using (var writer = new StringWriter())
            {
                // Wrapping this in a new base instance that shares the map makes a subclass
                // serialize as plain ScannerSettings, the only type this serializer was built for.
                Serializer.Serialize(writer, new ScannerSettings(this));
                return writer.ToString();
            }
        }

        /// <summary>
        /// Keys match case-insensitively, so "Resolution" and "resolution" name the same entry.
        /// </summary>
        Dictionary<string, string> _nameValuePairs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public ScannerSettings()
        {
        }

        public ScannerSettings(ScannerSettings settings)
        {
            // The copy shares the same dictionary rather than copying it, so changes made through
            // either instance are seen by both.
            _nameValuePairs = settings._nameValuePairs;
        }

        [XmlElement("option")]
        public ScannerOption[] Options
        {
            get
            {
                List<ScannerOption> options = new List<ScannerOption>();

                foreach (KeyValuePair<string, string> option in _nameValuePairs)
                {
                    options.Add(new ScannerOption(option.Key, option.Value));
                }

                return options.ToArray();
            }

            set
            {
                // Clearing first makes deserialized options replace the current ones; for
                // duplicate names, differing only in case, the last one wins.
                _nameValuePairs.Clear();

                if (value == null)
                    return;

                foreach (ScannerOption option in value)
                {
                    _nameValuePairs[option.Name] = option.Value;
                }
            }
        }

        protected object this[string name]
        {
            set
            {
                if (value == null)
                {
                    _nameValuePairs.Remove(name);
                    return;
                }

                // Null removes the key, and other values are stored as their ToString text; for
                // example, 300 is stored as "300".
                _nameValuePairs[name] = value.ToString();
            }
        }

        protected string this[string name, string defaultValue]
        {
            get
            {
                string value;

                if (_nameValuePairs.TryGetValue(name, out value) && value != null)
                    return value;

                return defaultValue;
            }
        }

        protected int this[string name, int defaultValue]
        {
            get
            {
                int value;

                // A missing key yields the default's own text, which parses back to the default;
                // text like "abc" fails to parse and also gives the default.
                if (int.TryParse(this[name, defaultValue.ToString()], out value))
                    return value;

                return defaultValue;
            }
        }

        protected bool this[string name, bool defaultValue]
        {
            get
            {
                bool value;

                // bool.TryParse ignores case, so a stored "true" or "True" both read as true.
                if (bool.TryParse(this[name, defaultValue.ToString()], out value))
                    return value;

                return defaultValue;
            }
        }
    }
}
