/*
 * Routes context item calls to a per-request store when running inside a web request, and to a
 * per-thread store otherwise.
 */
#region

using System;

#endregion

namespace PelvaVio.Core.LocalContext
{
	public class LocalContext : ILocalContext
	{

		public bool IsWeb
		{
			get
			{
				return null != System.Web.HttpContext.Current;
			}
		}

		protected ILocalContext CurrentContext
		{
			get
			{
				// The choice is made once, on first use, from whether a request is current at that
				// moment, and the same store is kept for this instance afterwards.
				if ( null == _currentContext )
				{
					if ( IsWeb )
						_currentContext = new WebRequestLocalContext();
					else
						_currentContext = new ThreadLocalContext();
				}
				return _currentContext;
			}
		}

		public void Close()
		{
			CurrentContext.Close();
		}

		void IDisposable.Dispose()
		{
			Close();
		}

		public object GetContextItem( string name )
		{
			return CurrentContext.GetContextItem( name );
		}

		public void SetContextItem( string name, object value )
		{
			CurrentContext.SetContextItem( name, value );
		}

		private ILocalContext _currentContext;
	}
}
