using System;
using System.Runtime.InteropServices;

using Interop.PelvaVio.Client.SDK;

using PelvaVio.Core;
using PelvaVio.Core.Configuration;

namespace PelvaVio.Client.SDK
{
	/// <summary>
	/// COM entry point for logon and document opening. Every member is forwarded to an
	/// implementation that is created on first use.
	/// </summary>
	[
	ComVisible(true),
	Guid(CLSID),
	ProgId("BelnoRen.Client.SDK"),
	ClassInterface(ClassInterfaceType.None)
	]
	public class BelnoRenClient : IBelnoRenClientSDK, IDisposable
	{
		#region Local Variables and Properties

		/// <summary>
		/// Resolver uses this CLSID to find the registered install folder, so it must match the COM
		/// registration.
		/// </summary>
		public const string CLSID = "FADA3328-3919-4764-8959-80CC9EBA819E";

		PelvaVioDomain _domain;
		IBelnoRenClientSDK _impl;
		IBelnoRenClientSDK ClientSDK
		{
			get
			{
				if (_domain == null)
					_domain = new PelvaVioDomain();

				if (_impl == null)
					_impl = _domain.Create<IBelnoRenClientSDK>();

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

		#region IBelnoRenClient Specific

		/// <summary>
		/// If no domain exists yet, a new one is created just to unload. Creating it raises the
		/// usage count and may load the profile first. Clearing _domain and _impl makes the next
		/// creation use a new domain and a new implementation.
		/// </summary>
		public void Unload()
		{
			PelvaVioDomain domain = _domain ?? new PelvaVioDomain();

			_domain = null;
			_impl = null;
			domain.Unload();
		}

		#endregion

		#region IBelnoRenClientSDK Members

		ISDKVersion IBelnoRenClientSDK.SDKVersion
		{
			get { return ClientSDK.SDKVersion; }
		}

		ClientConnectionState IBelnoRenClientSDK.ConnectionState
		{
			get { return ClientSDK.ConnectionState; }
		}

		void IBelnoRenClientSDK.InitiateLogon()
		{
			ClientSDK.InitiateLogon();
		}

		void IBelnoRenClientSDK.Unlock(string clientId)
		{
			ClientSDK.Unlock(clientId);
		}

		ClientConnectionState IBelnoRenClientSDK.Logon()
		{
			return ClientSDK.Logon();
		}

		IApplicationContext IBelnoRenClientSDK.Open(string applicationType, string applicationId, string suggestedTitle)
		{
			return ClientSDK.Open(applicationType, applicationId, suggestedTitle);
		}

		#endregion

	}
}
