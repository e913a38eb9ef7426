/*
 * Turns the item receipts returned by a QuickBooks query into report rows, one QBQueryElement per
 * receipt. InitQuery casts the inherited response detail into retList, and GetCount and
 * GetElementAt read that list, so InitQuery has to run before either of them. Each element holds
 * the transaction ID, the value SVSupport derives from it, and a description from GetDescription.
 * That description is a CSV row or a fixed-width text row, chosen by the inherited _isCSV flag.
 */
using System;
using System.Globalization;
using PelvaVio.Client.QuickBooks.Interfaces;
using static PelvaVio.Client.QuickBooks.Resources;
using Interop.QBFC7;
using System.Windows.Forms;

namespace PelvaVio.Client.QuickBooks.QBQueries
{
    /// <summary>
    /// This is the Item Receipts Query it handles querying quickbooks for Item Receipts and formatting the response
    /// into a text or CSV format. 
    /// </summary>
    public class QBItemReceiptQuery : QBQueryObject
    {
        /// <summary>
        /// Vendor names longer than 57 characters keep their first 57 plus "...", so the shown name
        /// is at most 60 characters; a 75-character name becomes 57 + 3 = 60.
        /// </summary>
        private const int nameMaxLength = 60;

        /// <summary>
        /// Stays null until InitQuery runs, so calling GetCount or GetElementAt first throws
        /// NullReferenceException.
        /// </summary>
        IItemReceiptRetList retList;

        public QBItemReceiptQuery(IQBDataAccess dataAccess, string objectType, string objectID)
            : base(dataAccess, objectType, objectID)
        {
            // Only the exact, case-sensitive string "ItemReceipt" is swapped for "Bill"; any other
            // object type is not touched here.
            if (objectType == "ItemReceipt")
            {
                qbObjectType = "Bill";
            }
        }

        #region Base Class Overrides
        protected override void InitQuery()
        {
            retList = (IItemReceiptRetList)response.Detail;
        }

        protected override int GetCount()
        {
            return retList.Count;
        }

        public override string GetQueryTypeDescription()
        {
            return "Item Receipts";
        }

        public override string GetQueryReportHeader()
        {
            return string.Format(Resources.FormatStrings.sectionHeaderFormatString, "Ref#", "Vendor", "   Date", "Total Amount");
        }

        public override QBQueryElement GetElementAt (int i)
        {

            IItemReceiptRet retObject = retList.GetAt(i);

            QBQueryElement element = new QBQueryElement();
            element.qbID = retObject.TxnID.GetValue();
            element.svID = SVSupport.GetSVIDFromQBID(element.qbID);
            element.description = GetDescription(retObject);
            element.documentCount = 0;

            return element;
        }

        private string GetDescription(IItemReceiptRet retObject)
        {
            string vendorName;

            string refNumber = string.Empty;
            if (retObject.RefNumber != null && !retObject.RefNumber.IsEmpty())
            {
                refNumber += retObject.RefNumber.GetValue();
            }

            try
            {
                // A null VendorRef or FullName makes this chain throw NullReferenceException,
                // which is caught so the row shows "None Provided" instead of failing.
                vendorName = retObject.VendorRef.FullName.GetValue();
            }
            catch (NullReferenceException)
            {
                vendorName = "None Provided";
            }
            if (nameMaxLength - 3 < vendorName.Length)
            {
                vendorName = vendorName.Substring(0, nameMaxLength - 3) + "...";
            }

            if (_isCSV)
            {
                // The CSV row fills the type label, vendor, ref, date and total, and leaves the
                // last two slots blank. Its date is day/month/year with literal slashes, so the
                // current culture's separator never applies.
                return string.Format(Resources.FormatStrings.QBReportRowHeaderFormat,
                    GetQueryTypeDescription(),
                    Escape(vendorName),
                    Escape(refNumber),
                    Escape(retObject.TxnDate.GetValue().Date.ToString("dd'/'MM'/'yyyy", CultureInfo.InvariantCulture)),
                    Escape(retObject.TotalAmount.GetValue().ToString()),
                    "",
                    "");
            }

            // The text row hands the raw date and total to the shared layout, which decides how
            // they are printed.
            return string.Format(Resources.FormatStrings.sectionDataFormatString,
                refNumber,
                vendorName,
                retObject.TxnDate.GetValue().Date,
                retObject.TotalAmount.GetValue()
            );
        }
        #endregion
    }
}
