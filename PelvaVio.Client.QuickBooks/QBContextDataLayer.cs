using System;
using System.IO;
using PelvaVio.Client.QuickBooks.Interfaces;
using PelvaVio.Client;
using PelvaVio.Client.ContextManagement.Interfaces;
using Interop.QBFC7;

namespace PelvaVio.Client.QuickBooks
{
	/// <summary>
	/// Reads and writes a company file's link to its vault account: the private data extension
	/// "AppContext" of the company, under the product's owner id, holds the account id.
	/// </summary>
	[ServiceImplementation(ServiceLocation.Global, ServiceConfiguration.Singleton, typeof(IContextDataLayer), Priority = ServiceLoadPriority.BelowNormal)]
	internal class QBContextDataLayer : IContextDataLayer
	{
		public IContextDataAccess Create(QuickBooksDatabase database)
		{
			QBVersion version = null;
			return new QBContextDataAccess(ServiceManager.Instance.Get<IQBDataLayer>().Create(database.FilePath, ref version));
		}
	}

	/// <summary>
	/// One QuickBooks connection to a company file; disposing closes it.
	/// </summary>
	internal class QBContextDataAccess : IContextDataAccess
	{
		/// <summary>Owner id of the "AppContext" data extension that holds the link.</summary>
		internal const string OwnerId = "{DA845F2E-652D-4909-B164-96529648D9BF}";
		internal const string AssociationName = "AppContext";

		private readonly IQBDataAccess _dataAccess;

		public QBContextDataAccess(IQBDataAccess dataAccess)
		{
			_dataAccess = dataAccess;
		}

		/// <summary>
		/// Returns the linked account id, or null when the company has no link. The company name
		/// is QuickBooks' name of the company, or the file name when it has none.
		/// </summary>
		public string ReadAssociation(QuickBooksDatabase database, out string companyName)
		{
			ICompanyRet company = _dataAccess.GetCompany(OwnerId);
			companyName = company != null && company.CompanyName != null && !company.CompanyName.IsEmpty()
				? company.CompanyName.GetValue()
				: Path.GetFileNameWithoutExtension(_dataAccess.GetCompanyFileName());

			string association = null;
			if (company != null && company.DataExtRetList != null)
			{
				for (int i = 0; i < company.DataExtRetList.Count; i++)
				{
					IDataExtRet data = company.DataExtRetList.GetAt(i);
					if (new Guid(data.OwnerID.GetValue()).Equals(new Guid(OwnerId)) && data.DataExtName.GetValue() == AssociationName)
						association = data.DataExtValue.GetValue();
				}
			}
			return association;
		}

		public void WriteAssociation(QuickBooksDatabase database)
		{
			_dataAccess.AddPrivateDataToCompany(OwnerId, AssociationName, database.Id);
		}

		public void DeleteAssociation(QuickBooksDatabase database)
		{
			_dataAccess.DeletePrivateDataFromCompany(OwnerId, AssociationName);
		}

		/// <summary>
		/// QuickBooks' details of a list entry or transaction, as qbXML.
		/// </summary>
		public string GetCustomDetails(QuickBooksDatabase database, ItemObjectIdentifier objectId)
		{
			IMsgSetResponse response = _dataAccess.GetDetails(objectId.ObjectId.AsId(), objectId.ObjectType.AsId());
			return response == null ? null : response.ToXMLString();
		}

		public void Dispose()
		{
			_dataAccess.Dispose();
		}
	}
}
