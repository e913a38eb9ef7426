/*
 * Static helpers that translate between PelvaVio identifiers and folder names and the QuickBooks
 * objects returned through the QBFC7 interop. Supported list and transaction types live in
 * parallel arrays, each paired by index with a folder name, and the folder lookup depends on that
 * pairing. The ID helpers convert between decimal strings and QuickBooks hex IDs. The ortype-based
 * helpers pick the single populated branch of a QBFC7 return object and fall back to logging and
 * an empty string, while the transaction helpers strip the enum prefix from type names and compose
 * a readable attachment description.
 */
using System;

using PelvaVio.Core.Log;

namespace PelvaVio.Client.QuickBooks
{
    public class SVSupport
    {
        /// <summary>
        /// Shared by all helpers to log unexpected ortype values and folder names at debug level.
        /// </summary>
        static new readonly ILog Logger = LogManager.GetLogger();

        #region Supported Lists

        /// <summary>
        /// Index i here pairs with index i in SVSupportedListFolderNames, e.g. "Customer" with
        /// "Customers"; both arrays must keep the same length and order.
        /// </summary>
        public static readonly string[] SVSupportedLists = { "Account", "Customer", "Employee", "Item", "ToDo", "Vendor" };
        public static readonly string[] SVSupportedListFolderNames = 
                                        { "Accounts", "Customers", "Employees", "Items", "ToDos", "Vendors" };

        /// <summary>
        /// Returns the SVSupportedLists array instance itself rather than a copy, so an element
        /// changed by a caller is seen by every other user.
        /// </summary>
        public static string[] GetSupportedQBLists()
        {
            return SVSupportedLists;
        }

        #endregion //Supported Lists

        #region Supported Transaction Types

        /// <summary>
        /// GetTxnType cuts this prefix's length from the front of a transaction enum name, e.g.
        /// ttInvoice becomes Invoice; the prefix text itself is not checked.
        /// </summary>
        public const string ttPrefix = "tt";
        /// <summary>
        /// Twenty transaction names paired by index with SVSupportedTxnFolderNames; these are the
        /// exact strings IsSupportedTxnType accepts.
        /// </summary>
        public static readonly string[] SVSupportedTxns = { "ARRefundCreditCard","Bill","BillPaymentCheck","BillPaymentCreditCard", "Check", 
                                                            "CreditCardCharge", "CreditCardCredit","CreditMemo","Deposit","Estimate", "InventoryAdjustment", 
                                                            "Invoice","ItemReceipt","JournalEntry","PurchaseOrder","ReceivePayment", "SalesOrder", 
                                                            "SalesReceipt", "SalesTaxPaymentCheck", "VendorCredit"
                                                          };
        /// <summary>
        /// Several folders serve more than one type: Bill Payments covers BillPaymentCheck and
        /// BillPaymentCreditCard, Bills and Credits covers Bill and VendorCredit, and Credit Card
        /// Refunds covers ARRefundCreditCard and CreditCardCredit. A lookup from folder name to
        /// type returns the first of these.
        /// </summary>
        public static readonly string[] SVSupportedTxnFolderNames = { "Credit Card Refunds","Bills and Credits", "Bill Payments", "Bill Payments", "Checks",
                                                                      "Credit Card Charges and Credits", "Credit Card Refunds", "Credit Memos", "Deposits", "Estimates", 
                                                                      "Inventory Adjustments", "Invoices","Item Receipts","Journal Entries","Purchase Orders", 
                                                                      "Received Payments", "Sales Orders", "Sales Receipts", "Sales Tax Payments", "Bills and Credits"
                                                                    };

        /// <summary>
        /// Same array instance as SVSupportedTxns, not a copy.
        /// </summary>
        public static string[] GetSupportedTransactions()
        {
            return SVSupportedTxns;
        }

        #endregion //Supported Transaction Types

        #region Id Accessors

        /// <summary>
        /// Turns a decimal ID string into uppercase hexadecimal: "255" gives "FF", and "-1" gives
        /// "FFFFFFFF" because a negative int is formatted as its two's-complement bits.
        /// </summary>
        public static string GetQBIDFromSVID(string id)
        {
            string NoLookup = "<Can't Convert SV ID: " + id + ">";

            // Null, non-numeric or out-of-range input makes Int32.Parse throw; the catch turns
            // that into a readable placeholder string instead of an exception.
            try
            {
                int intID = Int32.Parse(id);
                return String.Format("{0:X}", intID);
            }
            catch
            {
                return NoLookup;
            }
        }

        /// <summary>
        /// Inverse of GetQBIDFromSVID: the hex part before the first dash is read and written back
        /// in decimal, so "FF-1234567890" gives "255".
        /// </summary>
        public static string GetSVIDFromQBID(string id)
        {
            string IDVal;
            // With no dash the whole string is read as hex; a null id throws here.
            int dashIndex = id.IndexOf('-');
            if (dashIndex == -1)
            {
                IDVal = id;
            }
            else
            {
                IDVal = id.Substring(0, dashIndex);
            }

            // AllowHexSpecifier reads eight-digit values with the top bit set as negative, so
            // "FFFFFFFF" gives "-1", matching what GetQBIDFromSVID produced from -1. Nothing is
            // caught here: non-hex text raises FormatException and more than eight significant
            // digits raises OverflowException.
            IDVal = int.Parse(IDVal, System.Globalization.NumberStyles.AllowHexSpecifier).ToString();

            return IDVal;
        }

        #endregion // Id Accessors

        #region Other Helper Functions


        /// <summary>
        /// An entity return carries one populated branch. The branches are tried in the order
        /// customer, employee, vendor, other name, and the first whose name field is present wins;
        /// customers give their FullName and the others their Name.
        /// </summary>
        public static string GetObjectName(Interop.QBFC7.IOREntityRet retEntity)
        {
            if (retEntity.CustomerRet != null && retEntity.CustomerRet.FullName != null)
                return retEntity.CustomerRet.FullName.GetValue();
            else if (retEntity.EmployeeRet != null && retEntity.EmployeeRet.Name != null)
                return retEntity.EmployeeRet.Name.GetValue();
            else if (retEntity.VendorRet != null && retEntity.VendorRet.Name != null)
                return retEntity.VendorRet.Name.GetValue();
            else if (retEntity.OtherNameRet != null && retEntity.OtherNameRet.Name != null)
                return retEntity.OtherNameRet.Name.GetValue();
            else
            {
                // ortype is read inside its own try so a failing read still leaves a loggable
                // value; an unmatched entity then yields an empty string rather than null.
                string unexpectedType = "<Unknown>";
                try { unexpectedType = retEntity.ortype.ToString(); }
                catch { }
                Logger.DebugFormat("Can't get object name by unexpected ortype: {0}", unexpectedType);

                return string.Empty;
            }
        }

        /// <summary>
        /// Only sub-items (Sublevel above zero) of the service, inventory, non-inventory, assembly,
        /// other-charge and discount branches report a parent, as the parent's FullName; top-level
        /// items and all other item branches give an empty string.
        /// </summary>
        public static string GetParent(Interop.QBFC7.IORItemRet retItem)
        {
            string parent = string.Empty;

            // Any exception from the interop reads, such as a missing ParentRef, is swallowed and
            // leaves the result empty.
            try
            {
                if (retItem.ItemServiceRet != null && 0 < retItem.ItemServiceRet.Sublevel.GetValue())
                    parent = retItem.ItemServiceRet.ParentRef.FullName.GetValue();

                else if (retItem.ItemInventoryRet != null && 0 < retItem.ItemInventoryRet.Sublevel.GetValue())
                    parent = retItem.ItemInventoryRet.ParentRef.FullName.GetValue();

                else if (retItem.ItemNonInventoryRet != null && 0 < retItem.ItemNonInventoryRet.Sublevel.GetValue())
                    parent = retItem.ItemNonInventoryRet.ParentRef.FullName.GetValue();

                else if (retItem.ItemInventoryAssemblyRet != null && 0 < retItem.ItemInventoryAssemblyRet.Sublevel.GetValue())
                    parent = retItem.ItemInventoryAssemblyRet.ParentRef.FullName.GetValue();

                else if (retItem.ItemOtherChargeRet != null && 0 < retItem.ItemOtherChargeRet.Sublevel.GetValue())
                    parent = retItem.ItemOtherChargeRet.ParentRef.FullName.GetValue();

                else if (retItem.ItemDiscountRet != null && 0 < retItem.ItemDiscountRet.Sublevel.GetValue())
                    parent = retItem.ItemDiscountRet.ParentRef.FullName.GetValue();
            }
            catch { }

            return parent;
        }

        /// <summary>
        /// Returns the ListID of the first non-null item branch, checked in the fixed order below
        /// across eleven item kinds; an item with none of them logs its ortype and returns an empty
        /// string.
        /// </summary>
        public static string GetObjectID(Interop.QBFC7.IORItemRet retItem)
        {
            if (retItem.ItemServiceRet != null)
                return retItem.ItemServiceRet.ListID.GetValue();

            else if (retItem.ItemInventoryRet != null)
                return retItem.ItemInventoryRet.ListID.GetValue();

            else if (retItem.ItemNonInventoryRet != null)
                return retItem.ItemNonInventoryRet.ListID.GetValue();

            else if (retItem.ItemInventoryAssemblyRet != null)
                return retItem.ItemInventoryAssemblyRet.ListID.GetValue();

            else if (retItem.ItemOtherChargeRet != null)
                return retItem.ItemOtherChargeRet.ListID.GetValue();

            else if (retItem.ItemSubtotalRet != null)
                return retItem.ItemSubtotalRet.ListID.GetValue();

            else if (retItem.ItemGroupRet != null)
                return retItem.ItemGroupRet.ListID.GetValue();

            else if (retItem.ItemDiscountRet != null)
                return retItem.ItemDiscountRet.ListID.GetValue();

            else if (retItem.ItemPaymentRet != null)
                return retItem.ItemPaymentRet.ListID.GetValue();

            else if (retItem.ItemSalesTaxRet != null)
                return retItem.ItemSalesTaxRet.ListID.GetValue();

            else if (retItem.ItemSalesTaxGroupRet != null)
                return retItem.ItemSalesTaxGroupRet.ListID.GetValue();

            else
            {
                string unexpectedType = "<Unknown>";
                try { unexpectedType = retItem.ortype.ToString(); }
                catch { }
                Logger.DebugFormat("Can't get object for unexpected ortype: {0}", unexpectedType);

                return string.Empty;
            }
        }

        /// <summary>
        /// Uses the same branch order as GetObjectID, but a branch is skipped when its Name is
        /// absent. Name is read rather than FullName; GetParent gives the parent's FullName
        /// separately.
        /// </summary>
        public static string GetObjectName(Interop.QBFC7.IORItemRet retItem)
        {
            if (retItem.ItemServiceRet != null && retItem.ItemServiceRet.Name != null)
                return retItem.ItemServiceRet.Name.GetValue();

            else if (retItem.ItemInventoryRet != null && retItem.ItemInventoryRet.Name != null)
                return retItem.ItemInventoryRet.Name.GetValue();

            else if (retItem.ItemNonInventoryRet != null && retItem.ItemNonInventoryRet.Name != null)
                return retItem.ItemNonInventoryRet.Name.GetValue();

            else if (retItem.ItemInventoryAssemblyRet != null && retItem.ItemInventoryAssemblyRet.Name != null)
                return retItem.ItemInventoryAssemblyRet.Name.GetValue();

            else if (retItem.ItemOtherChargeRet != null && retItem.ItemOtherChargeRet.Name != null)
                return retItem.ItemOtherChargeRet.Name.GetValue();

            else if (retItem.ItemSubtotalRet != null && retItem.ItemSubtotalRet.Name != null)
                return retItem.ItemSubtotalRet.Name.GetValue();

            else if (retItem.ItemGroupRet != null && retItem.ItemGroupRet.Name != null)
                return retItem.ItemGroupRet.Name.GetValue();

            else if (retItem.ItemDiscountRet != null && retItem.ItemDiscountRet.Name != null)
                return retItem.ItemDiscountRet.Name.GetValue();

            else if (retItem.ItemPaymentRet != null && retItem.ItemPaymentRet.Name != null)
                return retItem.ItemPaymentRet.Name.GetValue();

            else if (retItem.ItemSalesTaxRet != null && retItem.ItemSalesTaxRet.Name != null)
                return retItem.ItemSalesTaxRet.Name.GetValue();

            else if (retItem.ItemSalesTaxGroupRet != null && retItem.ItemSalesTaxGroupRet.Name != null)
                return retItem.ItemSalesTaxGroupRet.Name.GetValue();

            else
            {
                // Same fallback as the other lookups: log the ortype and return empty.
                string unexpectedType = "<Unknown>";
                try { unexpectedType = retItem.ortype.ToString(); }
                catch { }
                Logger.DebugFormat("Can't get object name for unexpected ortype: {0}", unexpectedType);

                return string.Empty;
            }
        }

        /// <summary>
        /// Derives the item kind from the ortype enum name: the text is cut at the first "Ret" and
        /// a leading "orir" is removed, so orirItemServiceRet becomes ItemService.
        /// </summary>
        public static string GetItemType(Interop.QBFC7.IORItemRet retItem)
        {
            var type = retItem.ortype.ToString();

            const string end = "Ret";
            int index = type.IndexOf(end);
            // A name without the expected suffix or prefix is only logged and kept as far as it
            // was trimmed, so the caller still receives a string.
            if (index != -1)
                type = type.Substring(0, index);
            else
                Logger.DebugFormat("ortype {0} does not end with \"Ret\"", type);

            const string start = "orir";
            if (type.StartsWith(start))
                type = type.Substring(start.Length);
            else
                Logger.DebugFormat("ortype {0} does not start with \"orir\"", type);

            return type;
        }

        /// <summary>
        /// Same trimming as GetItemType but with the entity prefix "orer", so orerCustomerRet
        /// becomes Customer.
        /// </summary>
        public static string GetNameType(Interop.QBFC7.IOREntityRet entityItem)
        {
            var type = entityItem.ortype.ToString();

            const string end = "Ret";
            int index = type.IndexOf(end);
            if (index != -1)
                type = type.Substring(0, index);
            else
                Logger.DebugFormat("ortype {0} does not end with \"Ret\"", type);

            const string start = "orer";
            if (type.StartsWith(start))
                type = type.Substring(start.Length);
            else
                Logger.DebugFormat("ortype {0} does not start with \"orer\"", type);

            return type;
        }

        /// <summary>
        /// Strips the first ttPrefix.Length characters from the TxnType enum name, giving the form
        /// listed in SVSupportedTxns.
        /// </summary>
        public static string GetTxnType(Interop.QBFC7.ITransactionRet tDetails)
        {
            string type = tDetails.TxnType.GetValue().ToString();

            return type.Substring(ttPrefix.Length);
        }

        /// <summary>
        /// Exact, case-sensitive match against SVSupportedTxns; null or any unlisted name gives
        /// false.
        /// </summary>
        public static bool IsSupportedTxnType(string type)
        {
            foreach (string ss in SVSupportedTxns)
            {
                if (ss == type)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Description worded for a supported transaction type.
        /// </summary>
        public static string GetTxnDocDescription(Interop.QBFC7.ITransactionRet tDetails)
        {
            return GetTxnDocDescription(tDetails, true);
        }

        /// <summary>
        /// Builds text like "Attached to Invoice 1001 dated &lt;short date&gt; for &lt;entity&gt;".
        /// Each optional part sits in its own try, so a transaction without a reference number,
        /// date or entity omits that part and still gets the rest; only a failure in GetTxnType
        /// escapes to the caller.
        /// </summary>
        public static string GetTxnDocDescription(Interop.QBFC7.ITransactionRet tDetails, bool supportedType)
        {
            string description;

            if (supportedType)
            {
                description = "Attached to ";
            }
            else
            {
                description = "Was attached in QuickBooks to ";
            }

            description += GetTxnType(tDetails);

            try 
            { 
                description += " " + tDetails.RefNumber.GetValue();
            }
            catch {}

            try 
            { 
                // ToShortDateString follows the current culture, so the date format varies with
                // the user's settings.
                description += " dated " + tDetails.TxnDate.GetValue().ToShortDateString();
            }
            catch {}

            try 
            { 
                description += " for " + tDetails.EntityRef.FullName.GetValue();
            }
            catch {}

            return description;
        }

        /// <summary>
        /// Maps a folder name back to its object type by index, searching transaction folders first
        /// and then list folders, e.g. "Invoices" gives "Invoice" and "Vendors" gives "Vendor". The
        /// comparison is case-sensitive and the earliest matching index wins, so a shared folder
        /// name returns its first type.
        /// </summary>
        public static string GetQBObjectTypeFromSVFolderName(string s)
        {
            for (int i = 0; i < SVSupportedTxnFolderNames.Length; i++)
            {
                if (s == SVSupportedTxnFolderNames[i])
                {
                    return(SVSupportedTxns[i]);
                }
            }
            for (int i = 0; i < SVSupportedListFolderNames.Length; i++)
            {
                if (s == SVSupportedListFolderNames[i])
                {
                    return(SVSupportedLists[i]);
                }
            }
            // An unknown name is logged and answered with a placeholder string rather than null,
            // so callers must compare against that text to detect the miss.
            Logger.DebugFormat("SVSupport.GetQBObjectTypeFromSVFolderName() found unexpected folder name: {0} . ", s);
            return "<Unsupported SVFolder>";

        }
        
        #endregion // Other Helper Functions
    }
}
