/*
 * Holds one import run's state: the importer type, an importer created at construction, the UID of
 * the account to import into, and a file pickup chosen on first use.
 */
using PelvaVio.Client.DataModel.Navigation;
using PelvaVio.Client.Import.Interfaces;
using PelvaVio.Shared.BusinessObjects;

namespace PelvaVio.Client.Import.Implementation
{
	public class ImportContext
	{
		private readonly IClientImporterTypes _type;
		private readonly IClientImporter _importer;

		string _accountUid;
		IFilePickup _filePickup;

		#region Constructors
		public ImportContext(IClientImporterTypes type )
		{
			_type = type;
			_importer = type.Create();
		}

		public ImportContext( IClientImporterTypes type, AccountNode account )
			: this( type )
		{
			_accountUid = account.Id;
		}
		#endregion

		public string Account
		{
			get
			{
				return _accountUid;
			}
			set
			{
				_accountUid = value;
			}
		}

		public string ProductName
		{
			get
			{
				return _type.DisplayName;
			}
		}

		public bool HasExternalUI
		{
			get
			{
				// Every read creates and disposes an import just to ask whether it has its own UI.
				using( var import = Importer.CreateImport() )
				{
					return import.HasExternalUI;
				}
			}
		}

		public IClientImporterTypes ImportType
		{
			get
			{
				return _type;
			}
		}

		public IClientImporter Importer
		{
			get
			{
				return _importer;
			}
		}

		public IFilePickup FilePickup
		{
			get
			{
				// For pickup-capable types, the importer itself must implement IFilePickup, or the
				// cast throws. Other types get NullFilePickup.Instance.
				return _filePickup
					?? (_filePickup = _type.SupportsFilePickup ? (IFilePickup)Importer : NullFilePickup.Instance);
			}
		}
	}
}
