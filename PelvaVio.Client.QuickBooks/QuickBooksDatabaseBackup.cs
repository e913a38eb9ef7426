/*
 * Wraps a QuickBooks database for backup and restore by forwarding its folder, pattern, path and
 * existence queries. QuickBooksDetails holds a company file's path and host info as serializable
 * context details. It compares and hashes by path, takes its name from the file name, and creates
 * QuickBooksDatabase contexts: new, from a stored context, or with a given association. It also
 * maps QuickBooks object types to folder names.
 */
using System;
using System.IO;
using PelvaVio.Client.ContextManagement.Interfaces;
using PelvaVio.Client.BusinessObjects;
using AppContext = PelvaVio.Client.BusinessObjects.AppContext;
using PelvaVio.Client;
using System.Security;
using PelvaVio.Core.Configuration;
using PelvaVio.Core;
using PelvaVio.Core.EventBroker;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.Interfaces;

namespace PelvaVio.Client.QuickBooks
{
	/// <summary>
	/// Pairs a database with the folder its backup goes to. Every property except Folder reads the
	/// database directly.
	/// </summary>
	public class QuickBooksDatabaseBackup : IApplicationContextBackup
	{
		private QuickBooksDatabase _database = null;
		private string _folder = null;

		public QuickBooksDatabaseBackup(QuickBooksDatabase ctx, string folder)
		{
			_database = ctx;
			_folder = folder;
		}

		#region IFolderBackup Members

		public IApplicationContext Context
		{
			get { return _database; }
		}

		public string Folder
		{
			get { return _folder; }
		}

		public string FilePattern
		{
			get { return _database.FilePattern; }
		}

		public bool Available
		{
			get { return _database.Exists; }
		}

		public string FilePath
		{
			get { return _database.FilePath; }
		}

		public string Directory
		{
			get { return _database.Directory; }
			// Writes through to the wrapped database's Directory, so the change shows in every
			// holder of that database.
			set { _database.Directory = value; }
		}
		#endregion
	}

	/// <summary>
	/// The restore side exposes only read access to the database's location and pattern.
	/// </summary>
	public class QuickBooksRestore : IApplicationContextRestore
	{
		private QuickBooksDatabase _dtb = null;

		public QuickBooksRestore(QuickBooksDatabase dtb)
		{
			_dtb = dtb;
		}
		#region IApplicationContextRestore Members

		public IApplicationContext Context
		{
			get { return _dtb; }
		}

		public string Directory
		{
			get { return _dtb.Directory; }
		}

		public string FilePattern
		{
			get { return _dtb.FilePattern; }
		}

		#endregion
	}

	[Serializable]
	public class QuickBooksDetails : IApplicationContextDetails, IHaveUserContext, IQuickBooksPath
	{
		private string _filePath = null;
		private HostInfo _hostInfo = null;

		#region IQuickBooksDetails Members

		public string FilePath
		{
			get { return _filePath; }
		}

		public HostInfo HostInfo
		{
			get { return _hostInfo; }
		}

		private static string GetCompanyName(string filePath)
		{
			return Path.GetFileNameWithoutExtension(filePath);
		}

		private string CompanyName
		{
			get { return GetCompanyName(this.FilePath); }
		}

		#endregion

		public QuickBooksDetails(string filePath, HostInfo hostInfo)
		{
			_filePath = filePath;
			_hostInfo = hostInfo;
		}



		/// <summary>
		/// Used by Clone. The copy shares the same HostInfo object as the source.
		/// </summary>
		private QuickBooksDetails(QuickBooksDetails rhs)
		{
			if (!Object.ReferenceEquals(rhs, this))
			{
				_filePath = rhs._filePath;
				_hostInfo = rhs._hostInfo;
			}
		}

		#region IHaveUserContext Members

		IUserContext IHaveUserContext.Context
		{
			// The host info serves as the user context.
			get { return this.HostInfo; }
		}

		#endregion
		#region ICloneable Members

		public IApplicationContextDetails Clone()
		{
			return new QuickBooksDetails(this);
		}

		#endregion
		#region ICompany Members

		public string Name
		{
			get { return this.CompanyName; }
		}

		#endregion
		#region Object Members

		/// <summary>
		/// Any IQuickBooksPath with an ordinally equal path counts as equal, so paths that differ
		/// only in letter case do not.
		/// </summary>
		public override bool Equals(object rhs)
		{
			IQuickBooksPath details = rhs as IQuickBooksPath;
			if (details == null)
			{
				return false;
			}
			return _filePath.Equals(details.FilePath);
		}

		public override int GetHashCode()
		{
			// Hashes the same field Equals compares, so equal details land in the same hash
			// bucket.
			return _filePath.GetHashCode();
		}

		#endregion


        #region IApplicationContextDetails Members

        /// <summary>
        /// The association goes where CreateFrom puts the stored context's Id, on a local
        /// connection with no parent.
        /// </summary>
        public IApplicationContext CreateFailed(string useName, string association)
        {
            return new QuickBooksDatabase(this.FilePath, useName, association, Interop.QBFC7.ENConnectionType.ctLocalQBD, false, null, null);
        }

		#endregion
		#region IApplicationContextDetails Members

		public IApplicationContext CreateNew(string useName)
		{
			return new QuickBooksDatabase(this.FilePath, useName);
		}

		#endregion

		#region IApplicationContextDetails Members

		public IApplicationContext CreateFrom(AppContext context, string useName)
		{
			// Carries over the stored context's Id, ParentId and ParentName.
			return new QuickBooksDatabase(this.FilePath, useName, 
				context.Id, Interop.QBFC7.ENConnectionType.ctLocalQBD, false, context.ParentId, context.ParentName);
		}

		#endregion

		#region IApplicationContextDetails Members

		public string ReadAssociation(out string name)
		{
            // Builds a temporary database named after the file only to read its association, with
            // the company name returned through the out parameter.
            return this.CreateNew(this.Name).ReadAssociation(out name);
		}

		#endregion

		#region IApplicationContextDetails Members

		/// <summary>
		/// ItemReceipt gives "Bill", ItemService gives "Item", and any other type, such as Invoice,
		/// passes through unchanged. A null type reaches the default case and returns null.
		/// </summary>
		public string MapTypeToFolder(string type)
		{
			string foundFolder = string.Empty;
			switch (type)
			{
				// bill credits and item receipts
				case "VendorCredit":
				case "ItemReceipt":
					foundFolder = "Bill";
					break;

				// items
				case "ItemService":
				case "ItemInventory":
				case "ItemNonInventory":
				case "ItemInventoryAssembly":
				case "ItemOtherCharge":
				case "ItemSubtotal":
				case "ItemGroup":
				case "ItemDiscount":
				case "ItemPayment":
				case "ItemSalesTax":
				case "ItemSalesTaxGroup":
					foundFolder = "Item";
					break;

				default:
					foundFolder = type;
					break;
			}

			return foundFolder;
		}

		#endregion
	}
}
