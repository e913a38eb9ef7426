#region

using System;
using System.Collections;
using System.Collections.Generic;


#endregion

namespace PelvaVio.Core.LocalContext
{
	/// <summary>
	/// A place to store and get objects per thread, per context.
	/// </summary>
	/// <remarks>
	/// Simply storing objects in this container will not preserve them,
	/// the application must call Close to remove the context and dispose
	/// of any objects in the context (via the ISVDisposable interface).
	/// 
	/// Also, each context needs to set a unique name to avoid collisions between modules.
	/// </remarks>
	internal class ThreadLocalContext : ILocalContext
	{
		public bool IsWeb
		{
			get { return false; }
		}

		/// <summary>
		/// Gets the per-thread context item.
		/// </summary>
		[ThreadStatic]
		private static IDictionary _items;
		/// <summary>
		/// A ThreadStatic field initializer would run on only one thread, so each thread creates
		/// its own dictionary lazily here.
		/// </summary>
		internal IDictionary ContextItems
		{
			get
			{
				if ( null == _items )
					_items = new Dictionary<string, object>();
				return _items;
			}
		}

		public object GetContextItem( string name )
		{
			if ( ContextItems.Contains( name ) )
				return ContextItems[ name ];
			else
				return null;
		}

		public void SetContextItem( string name, object value )
		{
			// Add when the name is missing, otherwise overwrite; the net effect is a plain set.
			if ( !ContextItems.Contains( name ) )
			{
				ContextItems.Add( name, value );
			}
			else
			{
				ContextItems[ name ] = value;
			}
		}

		public void Close()
		{
			//dispose all items
			var keys = new string[ ContextItems.Keys.Count ];
			// Keys are copied first so that disposing an item can change the dictionary without
			// breaking the loop.
			ContextItems.Keys.CopyTo( keys, 0 );

			foreach ( string key in keys )
			{
				ISVDisposable item = ContextItems[ key ] as ISVDisposable;
				if ( null != item )
					item.Dispose();
			}
			// Drops every item, disposable or not; the next access starts with a new empty
			// dictionary.
			_items = null;
		}

		/// <summary>
		/// Calls Close
		/// </summary>
		public void Dispose()
		{
			Close();
		}
	}
}
