using System.Data.Common;
using System.Linq;
using LumenWorks.Framework.IO.Csv;
using BelnoRen.Core.HandlerVersion;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.BusinessObjects.BookmarkNodes;
using PelvaVio.Client.BusinessObjects.Documents;
using PelvaVio.Client.BusinessObjects.Documents.Locations;
using PelvaVio.Client.BusinessObjects.DocumentTypes;
using PelvaVio.Client.BusinessObjects.Filters;
using PelvaVio.Client.BusinessObjects.FolderNodes;
using PelvaVio.Client.BusinessObjects.PortalUserNodes;
using PelvaVio.Client.BusinessObjects.Proxies;
using PelvaVio.Client.BusinessObjects.ServerConnections;
using PelvaVio.Client.Common.SerializableObjects;
using PelvaVio.Client.Import.Interfaces;
using PelvaVio.Client.Import.Logging;
using PelvaVio.Core;
using PelvaVio.Core.Config;
using PelvaVio.Core.Config.Settings.InterDown;
using PelvaVio.Core.Log;
using PelvaVio.Core.ServiceInitialization;
using PelvaVio.Core.ServiceTasks;
using PelvaVio.Core.Transactions;
using PelvaVio.Shared.BusinessObjects;
using PelvaVio.Shared.BusinessObjects.Contracts;
using PelvaVio.Util.Misc;
using PelvaVio.Util.Root;

namespace PelvaVio.Client.Import.Implementation.CsvImport.BelnoRenImport
{
	/// <summary>
	/// Registers this CSV importer type for every service location, so the importer factory can
	/// enumerate it alongside the other importer types.
	/// </summary>
	[ClientImportTarget( ServiceLocation.All )]
	public class BelnoRenType : CsvImportType
	{
		public BelnoRenType() : base( CsvFileType.BelnoRen ) { }

		/// <summary>
		/// Each call builds a fresh importer bound to the current Connection; callers such as
		/// FileSource cache the result themselves.
		/// </summary>
		public override IClientImporter Create()
		{
			return new BelnoRenImporter( this, Connection );
		}
	}
}
