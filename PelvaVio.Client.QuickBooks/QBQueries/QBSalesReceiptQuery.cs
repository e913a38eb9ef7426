/*
 * Converts sales receipts from a QuickBooks query into report rows listing ref number, customer,
 * date and total amount. InitQuery casts the inherited response detail into retList, and GetCount
 * and GetElementAt read that list, so their results depend on InitQuery having run. Each
 * QBQueryElement gets the transaction ID, the value SVSupport derives from it and a zero document
 * count. Its description is a CSV row or a fixed-width text row, picked by the inherited _isCSV
 * flag.
 */
using System;
using System.Globalization;
using PelvaVio.Client.QuickBooks.Interfaces;
using static PelvaVio.Client.QuickBooks.Resources;
using Interop.QBFC7;

namespace PelvaVio.Client.QuickBooks.QBQueries
{
    /// <summary>
    /// This is the Sales Receipts Query it handles querying quickbooks for Sales Receipts and formatting the response
    /// into a text or CSV format. 
    /// </summary>
    public class QBSalesReceiptQuery : QBQueryObject
    {
        /// <summary>
        /// Customer names are limited to 60 shown characters: past 57 they are cut to 57 and "..."
        /// is added.
        /// </summary>
        private const int nameMaxLength = 60;

        /// <summary>
        /// Remains null until InitQuery casts the response into it.
        /// </summary>
        ISalesReceiptRetList retList;

        public QBSalesReceiptQuery(IQBDataAccess dataAccess, string objectType, string objectID)
            : base(dataAccess, objectType, objectID)
        {
        }
        
        #region Base Class Overrides
        protected override void InitQuery()
        {
            retList = (ISalesReceiptRetList)response.Detail;
        }

        protected override int GetCount()
        {
            return retList.Count;
        }

        public override string GetQueryTypeDescription()
        {
            return "Sales Receipts";
        }

        public override string GetQueryReportHeader()
        {
            return string.Format(Resources.FormatStrings.sectionHeaderFormatString, "Ref#", "Customer", "   Date", "Total Amount");
        }

        public override QBQueryElement GetElementAt(int i)
        {
            ISalesReceiptRet retObject = retList.GetAt(i);

            QBQueryElement element = new QBQueryElement();
            element.qbID = retObject.TxnID.GetValue();
            element.svID = SVSupport.GetSVIDFromQBID(element.qbID);
            element.description = GetDescription(retObject);
            element.documentCount = 0;
            

            return element;
        }

        private string GetDescription(ISalesReceiptRet retObject)
        {

            string customerName;

            string refNumber = string.Empty;
            if (retObject.RefNumber != null && !retObject.RefNumber.IsEmpty())
            {
                refNumber += retObject.RefNumber.GetValue();
            }

            try
            {
                // A sales receipt with no customer reference throws NullReferenceException in this
                // chain, and the catch replaces it with "None Provided" so the row still prints.
                customerName = retObject.CustomerRef.FullName.GetValue();
            }
            catch (NullReferenceException)
            {
                customerName = "None Provided";
            }
            if (nameMaxLength - 3 < customerName.Length)
            {
                customerName = customerName.Substring(0, nameMaxLength - 3) + "...";
            }

            if (_isCSV)
            {
                // CSV values go through Escape. The date is written as day/month/year with literal
                // slashes under the invariant culture, and the total uses ToString() with the
                // current culture.
                return string.Format(Resources.FormatStrings.QBReportRowHeaderFormat,
                    GetQueryTypeDescription(),
                    Escape(customerName),
                    Escape(refNumber),
                    Escape(retObject.TxnDate.GetValue().Date.ToString("dd'/'MM'/'yyyy", CultureInfo.InvariantCulture)),
                    Escape(retObject.TotalAmount.GetValue().ToString()),
                    "",
                    "");
            }

            // Text output hands the truncated name plus the raw date and total to the shared
            // fixed-width layout.
            return string.Format(Resources.FormatStrings.sectionDataFormatString,
                refNumber,
                customerName,
                retObject.TxnDate.GetValue().Date,
                retObject.TotalAmount.GetValue()
            );
        }
        #endregion
    }
}
