/*
 * Builds QuickBooks data access objects through a chain of Create overloads. Each overload fills
 * in one default, first the application name and then the connection type, before the last one
 * constructs a QBDataAccess. That last overload also writes the access object's Version back
 * through the ref parameter.
 */
using System;
using PelvaVio.Client.QuickBooks.Interfaces;
using PelvaVio.Client;
using Interop.QBFC7;
using PelvaVio.Client.Common.Interfaces;

namespace PelvaVio.Client.QuickBooks
{
	[ServiceImplementation(ServiceLocation.Global, ServiceConfiguration.Singleton, typeof(IQBDataLayer), Priority = ServiceLoadPriority.BelowNormal)]
	internal class QBDataLayer : IQBDataLayer
	{

		#region IQBDataLayer Members

		/// <summary>
		/// The default overload uses the fixed application name "BelnoRen" with the default
		/// connection type.
		/// </summary>
		public IQBDataAccess Create(string database, ref QBVersion version)
		{
			return this.Create(database, "BelnoRen", ref version);
		}

		public IQBDataAccess Create(string database, string appName, ref QBVersion version)
		{
			return this.Create(database, appName, Defaults.CONNECTION_TYPE, ref version);
		}

		public IQBDataAccess Create(string database, string appName, ENConnectionType connectionType, ref QBVersion version)
		{
			IQBDataAccess da = null;
			da = new QBDataAccess(database, string.Empty, appName, connectionType, ref version);
			// The caller's version is overwritten with the one the new access object reports, so
			// after the call the caller holds that value and not the one passed in.
			version = da.Version;
			return da;
		}

		#endregion
	}
}
