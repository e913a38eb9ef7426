/*
 * Defines one setting as a name and value written as attributes of an option element;
 * XmlSerializer needs the empty constructor to create instances.
 */
using System.Xml.Serialization;

namespace PelvaVio.Client.Scanner.Interfaces
{
    [XmlRoot("option")]
    public class ScannerOption
    {
        [XmlAttribute("name")]
        public string Name;

        [XmlAttribute("value")]
        public string Value;

        public ScannerOption()
        {
        }

        public ScannerOption(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }
}
