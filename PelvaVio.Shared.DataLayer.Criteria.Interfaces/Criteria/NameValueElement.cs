/*
 * Pairs a name and a value as two strings that XmlSerializer writes as Name and Value attributes.
 * XmlSerializer needs the parameterless constructor.
 */
using System.Xml.Serialization;

namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.Criteria
{
	/// <summary>
	/// DataObjectFieldPresets Elem
	/// </summary>
	public class NameValueElement
	{
		[XmlAttribute("Name")]
		public string Name;

		[XmlAttribute("Value")]
		public string Value;

		public NameValueElement()
		{
		}

		public NameValueElement(string name, string value)
		{
			Name = name;
			Value = value;
		}
	}
}
