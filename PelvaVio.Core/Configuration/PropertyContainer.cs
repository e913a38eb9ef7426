/*
 * Holds a named configuration node made of string-valued items and nested child containers, each
 * looked up by name regardless of case. All entries come in through the constructors, so the
 * contents never change afterwards. Lookups either throw on a missing name or use the Try form,
 * which reports absence instead.
 */
#region

using System.Collections.Generic;

#endregion

namespace PelvaVio.Core.Configuration
{
	public class PropertyContainer : IPropertyContainer
	{
		string _name;
		/// <summary>
		/// Ordinal, case-insensitive comparison makes "Port" and "PORT" the same key, so passing
		/// both to a constructor makes Dictionary.Add throw ArgumentException.
		/// </summary>
		Dictionary<string, IPropertyItem> _items = new Dictionary<string, IPropertyItem>( System.StringComparer.OrdinalIgnoreCase );
		Dictionary<string, IPropertyContainer> _children = new Dictionary<string, IPropertyContainer>( System.StringComparer.OrdinalIgnoreCase );

		public PropertyContainer( string name, IPropertyItem[] items, IPropertyContainer[] children )
		{
			_name = name;

			foreach ( var item in items )
			{
				_items.Add( item.Name, item );
			}

			foreach ( var child in children )
			{
				_children.Add( child.Name, child );
			}
		}

		public PropertyContainer( string name, IEnumerable<IPropertyItem> items, IEnumerable<IPropertyContainer> children )
		{
			_name = name;

			foreach ( var item in items )
			{
				_items.Add( item.Name, item );
			}

			foreach ( var child in children )
			{
				_children.Add( child.Name, child );
			}
		}

		public PropertyContainer( string name )
		{
			_name = name;
		}

		public string Name
		{
			get
			{
				return _name;
			}
		}

		public IEnumerable<IPropertyItem> Items
		{
			get
			{
				return _items.Values;
			}
		}

		public IEnumerable<IPropertyContainer> Children
		{
			get
			{
				return _children.Values;
			}
		}

		public IPropertyContainer GetChild( string name )
		{
			// Throws KeyNotFoundException when no child has this name; TryGetChild is the form
			// that does not throw.
			return _children[ name ];
		}

		public bool TryGetChild( string name, out IPropertyContainer container )
		{
			return _children.TryGetValue( name, out container );
		}

		public string GetItem( string name )
		{
			return _items[ name ].Value;
		}

		public bool TryGetItem( string name, out string item )
		{
			item = null;
			IPropertyItem result = null;
			if ( _items.TryGetValue( name, out result ) )
			{
				item = result.Value;
				return true;
			}
			return false;
		}

		public int ItemCount
		{
			get
			{
				return _items.Count;
			}
		}

		public int ChildCount
		{
			get
			{
				return _children.Count;
			}
		}
	}
}
