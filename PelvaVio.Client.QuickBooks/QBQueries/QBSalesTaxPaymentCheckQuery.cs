/*
 * Formats sales tax payment checks from a QuickBooks query as report rows, with check number,
 * payee, date and amount. InitQuery casts the inherited response detail into retList, which
 * GetCount and GetElementAt then use, so InitQuery has to be called first. Unlike the other
 * transaction rows, the amount comes from Amount and the name from PayeeEntityRef. GetDescription
 * returns a CSV row or a fixed-width text row, depending on the inherited _isCSV flag.
 */
using System;
using System.Globalization;
using PelvaVio.Client.QuickBooks.Interfaces;
using static PelvaVio.Client.QuickBooks.Resources;
using Interop.QBFC7;

namespace PelvaVio.Client.QuickBooks.QBQueries
{
    /// <summary>
    /// This is the Sales Tax Payment Check Query it handles querying quickbooks for Sales Tax Payment Checks and formatting the response
    /// into a text or CSV format. 
    /// </summary>
    public class QBSalesTaxPaymentCheckQuery : QBQueryObject
    {
        /// <summary>
        /// Payee names over 57 characters are shortened to 57 plus "...", 60 in all; a
        /// 100-character name is cut the same way.
        /// </summary>
        private const int nameMaxLength = 60;

        /// <summary>
        /// Null until InitQuery assigns it, so GetCount and GetElementAt cannot run before
        /// InitQuery.
        /// </summary>
        ISalesTaxPaymentCheckRetList retList;

        public QBSalesTaxPaymentCheckQuery(IQBDataAccess dataAccess, string objectType, string objectID)
            : base(dataAccess, objectType, objectID)
        {
        }
        
        #region Base Class Overrides
        protected override void InitQuery()
        {
            retList = (ISalesTaxPaymentCheckRetList)response.Detail;
        }

        protected override int GetCount()
        {
            return retList.Count;
        }

        public override string GetQueryTypeDescription()
        {
            return "Sales Tax Payment Checks";
        }

        public override string GetQueryReportHeader()
        {
            // The labels fill the shared four-column layout; the check number sits in the ref
            // column and the amount in the total column.
            return string.Format(Resources.FormatStrings.sectionHeaderFormatString, "Check#", "Payee", "   Date", "Amount");
        }

        public override QBQueryElement GetElementAt(int i)
        {

            ISalesTaxPaymentCheckRet retObject = retList.GetAt(i);
            
            QBQueryElement element = new QBQueryElement();
            element.qbID = retObject.TxnID.GetValue();
            element.svID = SVSupport.GetSVIDFromQBID(element.qbID);
            element.description = GetDescription(retObject);
            // Always zero for these checks.
            element.documentCount = 0;

            return element;
        }

        private string GetDescription(ISalesTaxPaymentCheckRet retObject)
        {
            
            string payeeName;

            string refNumber = string.Empty;
            if (retObject.RefNumber != null && !retObject.RefNumber.IsEmpty())
            {
                refNumber += retObject.RefNumber.GetValue();
            }
            
            try
            {
                // If the check has no payee reference, the NullReferenceException from this chain
                // is caught and "None Provided" is used.
                payeeName = retObject.PayeeEntityRef.FullName.GetValue();
            }
            catch (NullReferenceException)
            {
                payeeName = "None Provided";
            }
            if (nameMaxLength - 3 < payeeName.Length)
            {
                payeeName = payeeName.Substring(0, nameMaxLength - 3) + "...";
            }

            if (_isCSV)
            {
                // The check number fills the ref slot and Amount the amount slot. The date uses
                // literal slashes, and the amount uses the current culture's default number text.
                return string.Format(Resources.FormatStrings.QBReportRowHeaderFormat,
                    GetQueryTypeDescription(),
                    Escape(payeeName),
                    Escape(refNumber),
                    Escape(retObject.TxnDate.GetValue().Date.ToString("dd'/'MM'/'yyyy", CultureInfo.InvariantCulture)),
                    Escape(retObject.Amount.GetValue().ToString()),
                    "",
                    "");
            }

            return string.Format(Resources.FormatStrings.sectionDataFormatString,
                refNumber,
                payeeName,
                retObject.TxnDate.GetValue().Date,
                retObject.Amount.GetValue()
            );
        }
        #endregion
    }
}
