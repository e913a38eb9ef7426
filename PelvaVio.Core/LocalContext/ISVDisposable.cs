#region

using System;

#endregion

namespace PelvaVio.Core.LocalContext
{
	/// <summary>
	/// An item kept in a local context that is disposed when the context is closed.
	/// </summary>
	public interface ISVDisposable : IDisposable
	{
	}
}
