/*
 * Keeps context items in the current web request's Items dictionary, so they live as long as that
 * request.
 */
using System;
using System.Collections;
using System.Web;
using BelnoRen.Shared;

namespace PelvaVio.Core.LocalContext
{
	internal class WebRequestLocalContext : ILocalContext
	{
		protected virtual HttpContext CurrentHttpContext
		{
			get
			{
				// With no current request, every item access throws InvalidLocalContextException.
				if ( null != HttpContext.Current )
				{
					return HttpContext.Current;
				}
				else
					throw new InvalidLocalContextException();
			}
		}


		#region ILocalContext Members

		public bool IsWeb
		{
			get
			{
				return null != HttpContext.Current;
			}
		}

		internal IDictionary ContextItems
		{
			get
			{
				return CurrentHttpContext.Items;
			}
		}

		public virtual void Close()
		{
			// need to copy the list since disposing of an object causes it to remove itself.
			object[] keys = new object[ ContextItems.Keys.Count ];
			ContextItems.Keys.CopyTo( keys, 0 );

			foreach ( object key in keys )
			{
				// Only entries that implement ISVDisposable are disposed; Close does not remove
				// any entries, and other values are left as they are.
				ISVDisposable item = ContextItems[ key ] as ISVDisposable;
				if ( null != item )
					item.Dispose();
			}
		}

		public object GetContextItem( string name )
		{
			// A missing name and a name stored with null both return null.
			if ( ContextItems.Contains( name ) )
				return ContextItems[ name ];
			else
				return null;
		}

		public void SetContextItem( string name, object value )
		{
			if ( !ContextItems.Contains( name ) )
			{
				ContextItems.Add( name, value );
			}
			else
			{
				ContextItems[ name ] = value;
			}
		}

		public void Dispose()
		{
			Close();
		}



		#endregion
	}
}
