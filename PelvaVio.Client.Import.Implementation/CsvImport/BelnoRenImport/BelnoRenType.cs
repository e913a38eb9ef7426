/*
 * Declares the BelnoRen CSV import type as a client import target for all service locations.
 * Create returns a BelnoRenImporter bound to this type and its Connection.
 */
using System.Data.Common;
using System.Linq;
using LumenWorks.Framework.IO.Csv;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Import.Interfaces;
using PelvaVio.Core;
using PelvaVio.Core.Log;
using PelvaVio.Shared.BusinessObjects;

namespace PelvaVio.Client.Import.Implementation.CsvImport.BelnoRenImport
{
	[ClientImportTarget( ServiceLocation.All )]
	public class BelnoRenType : CsvImportType
	{
		public BelnoRenType() : base( CsvFileType.BelnoRen ) { }

		public override IClientImporter Create()
		{
			return new BelnoRenImporter( this, Connection );
		}
	}
}
