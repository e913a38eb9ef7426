/*
 * Wraps a mutable ImportDmsOptions builder, exposes the import settings as properties and builds
 * the options on demand. The offline store password is stored encrypted in the builder and
 * decrypted on read.
 */
using System;
using System.Linq;
using PelvaVio.Core;

namespace PelvaVio.Client.Import.Implementation
{	
	public class ImportDefinition
	{
		private readonly ImportDmsOptions.Builder _options;

		public ImportDefinition( ImportDmsOptions options )
		{
			_options = options.ToBuilder();
		}

		public ImportDefinition(  )
		{
			// The default excludes both non-clients and password-protected items.
			_options = new ImportDmsOptions.Builder{ IncludeNonClients = false, IncludePasswordProtected = false};
		}

		public ImportDmsOptions Merge( ImportDmsOptions options )
		{
			return _options.Build();
		}

		public string DataFolder
		{
			get;
			set;
		}

		public void SetOfflineStore( string targetFolder, string password )
		{
			_options.SetTargetFolder( targetFolder )
				.SetEncryptionPassword( CryptoUtil.Encrypt(password) );
		}

		public string OfflineLocation
		{
			get
			{
				return _options.TargetFolder;
			}
		}


		public string OfflinePassword
		{
			get
			{
				// If no password is stored, or it is empty, this returns an empty string instead
				// of decrypting.
				if (!string.IsNullOrEmpty( _options.EncryptionPassword ))
				{
					return CryptoUtil.Decrypt( _options.EncryptionPassword);
				}
				return string.Empty;
			}
		}

		public bool IsOfflineImport
		{
			get
			{
				// True only when both an encryption password and a target folder are set.
				return _options.HasEncryptionPassword && _options.HasTargetFolder;
			}
			set
			{
				// Offline import can only be cleared here; setting true throws, so SetOfflineStore
				// is the way to enable it.
				if (value)
				{
					throw new InvalidOperationException();
				}
				_options.ClearEncryptionPassword().ClearTargetFolder();
			}
		}

		public string[] SelectedClients
		{
			get
			{
				return _options.IncludeClientsSelectedList.ToArray();
			}
			set
			{
				// Replaces the whole selected list instead of appending to it.
				_options.ClearIncludeClientsSelected().AddRangeIncludeClientsSelected(value);
			}
		}

		public bool IncludeNonClients
		{
			get
			{
				return _options.IncludeNonClients;
			}
			set
			{
				_options.IncludeNonClients = value;
			}
		}


		public bool IncludePasswordProtected
		{
			get
			{
				return _options.IncludePasswordProtected;
			}
			set
			{
				_options.IncludePasswordProtected = value;
			}
		}
	}
}
