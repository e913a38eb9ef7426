#region

using System.Collections.Generic;

#endregion

namespace PelvaVio.Core.Configuration
{
	/// <summary>
	/// A named node of settings and child nodes.
	/// </summary>
	public interface IPropertyContainer
	{
		string Name { get; }

		IEnumerable<IPropertyItem> Items { get; }

		IEnumerable<IPropertyContainer> Children { get; }

		string GetItem( string name );

		bool TryGetItem( string name, out string item );
	}
}
