/*
 * Holds one configuration entry as a name and a string value, both fixed at construction.
 */
namespace PelvaVio.Core.Configuration
{
	public class PropertyItem : IPropertyItem
	{
		string _name;
		string _value;

		public PropertyItem( string name, string value )
		{
			_name = name;
			_value = value;
		}

		public string Name
		{
			get
			{
				return _name;
			}
		}

		public string Value
		{
			get
			{
				return _value;
			}
		}
	}
}
