/*
 * Exposes a COM-creatable utilities object that forwards each call to an implementation made by a
 * PelvaVioDomain. The domain and the implementation are created on first use through
 * ClientSDKUtils and reused afterwards. Disposing the object releases the domain.
 */
using System;
using System.Runtime.InteropServices;

using Interop.PelvaVio.Client.SDK.Utils;

namespace PelvaVio.Client.SDK
{
	[
	ComVisible(true),
	Guid("FAD781FF-4C2A-4C69-A57C-35FC3092E8C0"),
	ProgId("BelnoRen.Client.Utils"),
	ClassInterface(ClassInterfaceType.None)
	]
	public class BelnoRenClientUtils : IBelnoRenClientUtils, IDisposable
	{
		#region Private Interface

		PelvaVioDomain _domain;
		IBelnoRenClientUtils _impl;
		/// <summary>
		/// Builds the domain first and then asks it for the implementation. Both are kept, so every
		/// later call reuses the same implementation.
		/// </summary>
		IBelnoRenClientUtils ClientSDKUtils
		{
			get
			{
				if (_domain == null)
					_domain = new PelvaVioDomain();

				if (_impl == null)
					_impl = _domain.Create<IBelnoRenClientUtils>();

				return _impl;
			}
		}

		#endregion

		#region IDisposable Members

		void IDisposable.Dispose()
		{
			if (_domain != null)
				_domain.Dispose();
		}

		#endregion

		#region IBelnoRenClientUtils Members

		public IBelnoRenQBDataAccess CreateQBDataAccess(string companyFilePath, string appName)
		{
			return ClientSDKUtils.CreateQBDataAccess(companyFilePath, appName);
		}

		public IBelnoRenQBDataAccess CreateQBDataAccessEx(string companyFilePath, string appName, bool launchQuickBooks)
		{
			return ClientSDKUtils.CreateQBDataAccessEx(companyFilePath, appName, launchQuickBooks);
		}

		#endregion
	}
}
