#region Using

using System;

#endregion

namespace PelvaVio.Core.LocalContext
{
	/// <summary>
	/// Provide a local context accessor that works for console and web apps
	/// </summary>
	public interface ILocalContext : IDisposable
	{
		object GetContextItem( string name );

		void SetContextItem( string name, object value );

		/// <summary>
		/// In the implementations here, Close disposes stored items that implement ISVDisposable.
		/// </summary>
		void Close();
	}
}
