/*
 * Gathers what is needed to file a document against one QuickBooks transaction: the target folder,
 * the association record, and default name and description text. The constructor only checks and
 * stores its inputs; the costly values are built lazily on first read and then cached. Reading
 * TransactionAssociationEntry or MetaDataEntry resolves the folder through the access context.
 * AutoName and AutoDescription may read the standard variables, which first pull the transaction's
 * details from the company file as qbXML. QbXml and Variables share one lock, and because Monitor
 * locks are reentrant, Variables can read QbXml while holding it.
 */
using System;
using System.Web;
using PelvaVio.Client.Integration.BusinessObjects;
using PelvaVio.Client.ContextManagement.Interfaces;
using System.IO;
using BelnoRen.Client;
using PelvaVio.Core.Services;
using PelvaVio.Client.QuickBooks.Interfaces;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;
using Interop.QBFC7;
using PelvaVio.Core.Log;
using AccessContext = PelvaVio.Client.Integration.BusinessObjects.AccessContext;

namespace PelvaVio.Client.Integration.QuickBooks.Implementation
{
    internal class QBTransactionContext
    {
        private string _txnType;
        private string _txnId;
        private string _qbDetails;
        private object _lock = new object();
        private StandardVariableCollection _collection;
        private TransactionAssociation _txnAssociation;
        private AccessContext _accessContext;
        
        private string _parentFolerId;
        private string _companyFilePath;
        private static ILog Logger = LogManager.GetLogger();

        private string _filePath;
        /// <summary>
        /// Only the transaction id and type are checked here, and both must be non-empty; a failed
        /// check is logged and rethrown.
        /// </summary>
        internal QBTransactionContext(string companyFilePath, string filePath, string txnType, string txnId, AccessContext accessContext)
        {
            try
            {
                ELTABEX_BlankTransactionIdException.Assert(!string.IsNullOrEmpty(txnId));
                ELTABEX_BlankTransactionTypeException.Assert(!string.IsNullOrEmpty(txnType));
                _companyFilePath = companyFilePath;
                _accessContext = accessContext;
                _txnType = txnType;
                _txnId = txnId;
                _filePath = filePath;
            }
            catch (Exception ex)
            {
                Logger.Error("Error creating transaction context", ex);
                throw;
            }
        }

        internal TransactionAssociation TransactionAssociationEntry
        {
            get
            {
                // Built once. Reading it resolves MappedParentFolerId, so a missing folder
                // association surfaces here as an exception.
                if (_txnAssociation == null)
                {
                    _txnAssociation = new TransactionAssociation(_txnId, _txnType, MappedParentFolerId);
                }
                return _txnAssociation;
            }
        }

        internal MetaData MetaDataEntry { get { return TransactionAssociationEntry.MetaData; } }

        internal string MappedParentFolerId
        {
            get {
                // The out argument writes straight into the cache field, so a successful lookup
                // happens once; an empty cached id triggers a new lookup.
                if (string.IsNullOrEmpty(_parentFolerId) && !_accessContext.TryGetAssociationFolder(MapTypeToFolder(_txnType), out _parentFolerId))
                {
                    throw new ELTABEX_FolderAssociationNotFoundException();
                }
                return _parentFolerId;
            }
        }

        /// <summary>
        /// Groups related types under one folder name: "ItemReceipt" maps to "Bill" and "ItemGroup"
        /// maps to "Item". Any other type, such as "Invoice", is used unchanged as its own folder
        /// name.
        /// </summary>
        private string MapTypeToFolder(string type)
        {
            string folder = string.Empty;
            switch (type)
            {
                case "VendorCredit":
                case "ItemReceipt":
                    folder = "Bill";
                    break;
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
                    folder = "Item";
                    break;
                default:
                    folder = type;
                    break;
            }
            return folder;
        }

        internal string AutoName { get {
            // For C:\docs\inv.pdf this gives "inv.pdf". A path with no file name part falls back
            // to the scan title, which needs the transaction details.
            string name = System.IO.Path.GetFileName(_filePath);
            if (!string.IsNullOrEmpty(name))
            {
                return name;
            }
            return Variables.ScanTitle;
        } }

        internal string AutoDescription { get { return Variables.Description; } }

        private StandardVariableCollection Variables
        {
            get {
                lock (_lock)
                {
                    if (_collection == null)
                    {
                        IQBAutoTextFactory svc = ServiceManager.Instance.Get<IQBAutoTextFactory>();
                        _collection = svc.GetStandardVariables(null, _txnType, QbXml);
                    }
                    return _collection;
                }
            }
        }

        internal string QbXml
        {
            get
            {
                lock (_lock)
                {
                    if (_qbDetails == null)
                    {
                        _qbDetails = GetQbDetails();
                    }
                    return _qbDetails;
                }
            }
        }

        private string GetQbDetails()
        {
            IMsgSetResponse _msgSetResponse = null;
            ELTABEX_TrasactionDetailsNotFoundException.Assert(!string.IsNullOrEmpty(_txnId));
            ELTABEX_TrasactionDetailsNotFoundException.Assert(!string.IsNullOrEmpty(_txnType));
            
            using (IQBDataAccess dataAccess = CreateQBDataAccess(_companyFilePath))
            {
                _msgSetResponse = dataAccess.GetDetails(_txnId, _txnType);
            }

            // The call must return a response set with at least one response, and the first
            // response's status code must be 0; otherwise the not-found exception is thrown. The
            // whole set, not just the first response, is returned as XML.
            ELTABEX_TrasactionDetailsNotFoundException.Assert(_msgSetResponse != null);
            ELTABEX_TrasactionDetailsNotFoundException.Assert(_msgSetResponse.ResponseList.Count > 0);

            IResponse ir = _msgSetResponse.ResponseList.GetAt(0);
            ELTABEX_TrasactionDetailsNotFoundException.Assert(ir.StatusCode == 0);
            return _msgSetResponse.ToXMLString();

        }
        private IQBDataAccess CreateQBDataAccess(string companyFilePath)
        {
            QBVersion version = null;
            // A null version is passed by reference, and any value the layer writes back is not
            // used.
            return ServiceManager.Instance.Get<IQBDataLayer>().Create(companyFilePath, ref version);
        }
    }
}
