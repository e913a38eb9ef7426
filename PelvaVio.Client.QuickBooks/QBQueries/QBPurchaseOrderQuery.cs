/*
 * Builds report rows from the purchase orders a QuickBooks query returns, one element per order
 * with ref number, vendor, date and total. InitQuery must run first: it casts the inherited
 * response detail into retList, which GetCount and GetElementAt then index. GetElementAt records
 * the transaction ID and the value SVSupport maps from it, and sets the document count to zero.
 * GetDescription makes either a CSV row or a fixed-width text row, according to the inherited
 * _isCSV flag.
 */
using System;
using System.Globalization;
using PelvaVio.Client.QuickBooks.Interfaces;
using static PelvaVio.Client.QuickBooks.Resources;
using Interop.QBFC7;

namespace PelvaVio.Client.QuickBooks.QBQueries
{
    /// <summary>
    /// This is the Purchase Order Query it handles querying quickbooks for Purchase Orders and formatting the response
    /// into a text or CSV format. 
    /// </summary>
    public class QBPurchaseOrderQuery : QBQueryObject
    {
        /// <summary>
        /// Vendor names over 57 characters are cut to 57 and given "..."; a 90-character name ends
        /// up 60 long.
        /// </summary>
        private const int nameMaxLength = 60;

        /// <summary>
        /// Null until InitQuery assigns it; GetCount and GetElementAt dereference it without a
        /// check.
        /// </summary>
        IPurchaseOrderRetList retList;

        public QBPurchaseOrderQuery(IQBDataAccess dataAccess, string objectType, string objectID) : base(dataAccess, objectType, objectID)
        {
        }
        
        #region Base Class Overrides
        protected override void InitQuery()
        {
            retList = (IPurchaseOrderRetList)response.Detail;
        }

        protected override int GetCount()
        {
            return retList.Count;
        }

        public override string GetQueryTypeDescription()
        {
            return "Purchase Orders";
        }

        public override string GetQueryReportHeader()
        {
            return string.Format(Resources.FormatStrings.sectionHeaderFormatString, "Ref#", "Vendor", "   Date", "Total Amount");
        }

        public override QBQueryElement GetElementAt(int i)
        {
            IPurchaseOrderRet retObject = retList.GetAt(i);

            QBQueryElement element = new QBQueryElement();
            element.qbID = retObject.TxnID.GetValue();
            element.svID = SVSupport.GetSVIDFromQBID(element.qbID);
            element.description = GetDescription(retObject);
            element.documentCount = 0;

            return element;
        }

        private string GetDescription(IPurchaseOrderRet poRet)
        {
            string vendorName;

            string refNumber = string.Empty;
            if (poRet.RefNumber != null && !poRet.RefNumber.IsEmpty())
            {
                refNumber += poRet.RefNumber.GetValue();
            }

            try
            {
                // A missing vendor reference shows up as NullReferenceException somewhere in this
                // chain and is replaced by "None Provided".
                vendorName = poRet.VendorRef.FullName.GetValue();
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
                // CSV fields pass through Escape. The date uses a fixed day/month/year pattern
                // with literal slashes, and the total uses ToString() with no provider, so the
                // current culture's decimal separator appears.
                return string.Format(Resources.FormatStrings.QBReportRowHeaderFormat,
                    GetQueryTypeDescription(),
                    Escape(vendorName),
                    Escape(refNumber),
                    Escape(poRet.TxnDate.GetValue().Date.ToString("dd'/'MM'/'yyyy", CultureInfo.InvariantCulture)),
                    Escape(poRet.TotalAmount.GetValue().ToString()),
                    "",
                    "");
            }

            // In text mode the same four values go to the shared column layout unescaped.
            return string.Format(Resources.FormatStrings.sectionDataFormatString,
                refNumber,
                vendorName,
                poRet.TxnDate.GetValue().Date,
                poRet.TotalAmount.GetValue()
            );
        }
        #endregion
    }
}
