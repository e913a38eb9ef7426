/*
 * Formats received payments from a QuickBooks query as report rows showing ref number, customer,
 * date and total payment. InitQuery casts the inherited response detail into retList, and GetCount
 * and GetElementAt read it afterwards, so InitQuery comes first. Each element gets the transaction
 * ID, the value SVSupport derives from it, a zero document count and the text from GetDescription.
 * That text is a CSV row when the inherited _isCSV flag is set; otherwise it is a fixed-width row
 * laid out by this class's own format strings.
 */
using System;
using System.Globalization;
using PelvaVio.Client.QuickBooks.Interfaces;
using Interop.QBFC7;

namespace PelvaVio.Client.QuickBooks.QBQueries
{
    /// <summary>
    /// This is the Receive Payment Query it handles querying quickbooks for Receive Payments and formatting the response
    /// into a text or CSV format. 
    /// </summary>
    public class QBReceivePaymentQuery : QBQueryObject
    {
        /// <summary>
        /// The columns are ref 12 left, customer 59 left, date 12 and amount 13. The data row
        /// prints the date with the short pattern "d" and the amount with "C", so both follow the
        /// current culture's date and currency formats.
        /// </summary>
        private const string sectionHeaderFormatString = "{0,-12} {1,-59} {2,-12} {3,13}";
        private const string sectionDataFormatString = "{0,-12} {1,-59} {2,12:d} {3,13:C}";
        /// <summary>
        /// Customer names over 56 characters become 56 + "..." = 59, exactly the width of the
        /// customer column; for example, an 80-character name is cut to 59.
        /// </summary>
        private const int nameMaxLength = 59;

        /// <summary>
        /// Assigned only in InitQuery; reading Count or GetAt before then throws
        /// NullReferenceException.
        /// </summary>
        IReceivePaymentRetList retList;

        public QBReceivePaymentQuery(IQBDataAccess dataAccess, string objectType, string objectID) : base(dataAccess, objectType, objectID)
        {
        }
        
        #region Base Class Overrides
        protected override void InitQuery()
        {
            //Cast into a PaymentReceived Query Response object
            retList = (IReceivePaymentRetList)response.Detail;
        }

        protected override int GetCount()
        {
            return retList.Count;
        }

        public override string GetQueryTypeDescription()
        {
            return "Payments Received";
        }

        public override string GetQueryReportHeader()
        {
            return string.Format(sectionHeaderFormatString, "Ref#", "Customer", "   Date", "Total Payment");
        }

        public override QBQueryElement GetElementAt(int i)
        {

            IReceivePaymentRet retObject = retList.GetAt(i);
            
            QBQueryElement element = new QBQueryElement();
            element.qbID = retObject.TxnID.GetValue();
            element.svID = SVSupport.GetSVIDFromQBID(element.qbID);
            element.description = GetDescription(retObject);
            element.documentCount = 0;

            return element;
        }

        private string GetDescription(IReceivePaymentRet retObject)
        {
            string customerName;

            string refNumber = string.Empty;
            if (retObject.RefNumber != null && !retObject.RefNumber.IsEmpty())
            {
                refNumber += retObject.RefNumber.GetValue();
            }
            
            try
            {
                // If CustomerRef or its FullName is null, the resulting NullReferenceException is
                // caught and "None Provided" is shown.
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
                // The CSV row uses the shared seven-slot row format with the last two slots blank.
                // The date is written day/month/year with literal slashes, and the amount is
                // written with the current culture's default number text.
                return string.Format(Resources.FormatStrings.QBReportRowHeaderFormat,
                    GetQueryTypeDescription(),
                    Escape(customerName),
                    Escape(refNumber),
                    Escape(retObject.TxnDate.GetValue().Date.ToString("dd'/'MM'/'yyyy", CultureInfo.InvariantCulture)),
                    Escape(retObject.TotalAmount.GetValue().ToString()),
                    "",
                    "");
            }

            return string.Format(sectionDataFormatString,
                refNumber,
                customerName,
                retObject.TxnDate.GetValue().Date,
                retObject.TotalAmount.GetValue()
            );
        }
        #endregion
    }
}
