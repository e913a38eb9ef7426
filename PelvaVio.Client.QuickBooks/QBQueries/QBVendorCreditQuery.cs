/*
 * Builds report rows from the vendor credits in a QuickBooks query response, showing ref number,
 * vendor, date and credit amount. InitQuery casts the inherited response detail into retList,
 * which GetCount and GetElementAt read, so InitQuery comes first. Each element records the
 * transaction ID, the value SVSupport derives from it, a zero document count and a description.
 * GetDescription uses this class's own fixed-width layout for text and the shared row format for
 * CSV. The memo is added only to the text row.
 */
using System;
using System.Globalization;
using PelvaVio.Client.QuickBooks.Interfaces;
using Interop.QBFC7;

namespace PelvaVio.Client.QuickBooks.QBQueries
{
    /// <summary>
    /// This is the Vendor Credit Query it handles querying quickbooks for Vendor Credits and formatting the response
    /// into a text or CSV format. 
    /// </summary>
    public class QBVendorCreditQuery : QBQueryObject
    {
        /// <summary>
        /// The columns are ref 12 left, vendor 59 left, date 12 and credit amount 13. In the data
        /// row the date uses the short pattern "d" and the amount uses "C", the current culture's
        /// currency format.
        /// </summary>
        private const string sectionHeaderFormatString = "{0,-12} {1,-59} {2,-12} {3,13}";
        private const string sectionDataFormatString = "{0,-12} {1,-59} {2,12:d} {3,13:C}";
        /// <summary>
        /// Vendor names over 56 characters are cut to 56 plus "...", 59 characters, filling the
        /// vendor column exactly.
        /// </summary>
        private const int nameMaxLength = 59;

        /// <summary>
        /// Null until InitQuery runs; it is the only place it is set.
        /// </summary>
        IVendorCreditRetList retList;

        public QBVendorCreditQuery(IQBDataAccess dataAccess, string objectType, string objectID) : base(dataAccess, objectType, objectID)
        {
        }
        
        #region Base Class Overrides
        protected override void InitQuery()
        {
            retList = (IVendorCreditRetList)response.Detail;
        }

        protected override int GetCount()
        {
            return retList.Count;
        }

        public override string GetQueryTypeDescription()
        {
            return "Vendor Credits";
        }

        public override string GetQueryReportHeader()
        {
            return string.Format(sectionHeaderFormatString, "Ref#", "Vendor", "   Date", "Credit Amount");
        }

        public override QBQueryElement GetElementAt(int i)
        {

            IVendorCreditRet retObject = retList.GetAt(i);
            
            QBQueryElement element = new QBQueryElement();
            element.qbID = retObject.TxnID.GetValue();
            element.svID = SVSupport.GetSVIDFromQBID(element.qbID);
            element.description = GetDescription(retObject);
            element.documentCount = 0;

            return element;
        }

        private string GetDescription(IVendorCreditRet retObject)
        {
            string vendorName;

            string refNumber = string.Empty;
            if (retObject.RefNumber != null && !retObject.RefNumber.IsEmpty())
            {
                refNumber += retObject.RefNumber.GetValue();
            }
            
            try
            {
                // A credit with no vendor reference throws NullReferenceException here, and the
                // catch shows "None Provided" instead.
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

            string memo = string.Empty;

            // Only a null Memo object is skipped. Its value is not checked for empty and is not
            // truncated.
            if (retObject.Memo != null)
            {
                memo += retObject.Memo.GetValue();
            }
            
            if (_isCSV)
            {
                // The credit amount fills the amount slot and both trailing slots are blank, so
                // the memo does not appear in CSV output.
                return string.Format(Resources.FormatStrings.QBReportRowHeaderFormat,
                    GetQueryTypeDescription(),
                    Escape(vendorName),
                    Escape(refNumber),
                    Escape(retObject.TxnDate.GetValue().Date.ToString("dd'/'MM'/'yyyy", CultureInfo.InvariantCulture)),
                    Escape(retObject.CreditAmount.GetValue().ToString()),
                    "",
                    "");
            }

            // The memo is appended straight after the 13-wide amount column with no separator, so
            // a non-empty memo runs past the fixed columns.
            return string.Format(sectionDataFormatString,
                refNumber,
                vendorName,
                retObject.TxnDate.GetValue().Date,
                retObject.CreditAmount.GetValue()
            )+memo;
        }
        #endregion
    }
}
