/*
 * Lists journal entries from a QuickBooks query as report rows with reference number, date and
 * memo, and with no name or amount. InitQuery casts the inherited response detail into retList,
 * which GetCount and GetElementAt read, so InitQuery must run first. GetElementAt keys each
 * element by the transaction ID and builds its text with GetDescription. That text is a CSV row or
 * a fixed-width text row, chosen by the inherited _isCSV flag.
 */
using System.Globalization;
using PelvaVio.Client.QuickBooks.Interfaces;
using Interop.QBFC7;

namespace PelvaVio.Client.QuickBooks.QBQueries
{
    /// <summary>
    /// This is the Journal Entry Query it handles querying quickbooks for Journal Entries and formatting the response
    /// into a text or CSV format. 
    /// </summary>
    public class QBJournalEntryQuery : QBQueryObject
    {
        /// <summary>
        /// The ref column is 12 wide and left-aligned, the date column 12, and the memo column 60
        /// and left-aligned. The data row right-aligns the date with the short date pattern "d",
        /// and the leading spaces in the "   Date" header label shift it toward that value.
        /// </summary>
        private const string sectionHeaderFormatString = "{0,-12} {1,-12} {2,-60}";
        private const string sectionDataFormatString = "{0,-12} {1,12:d} {2,-60}";
        /// <summary>
        /// A memo longer than 56 characters keeps its first 56 plus "...", 59 in all, so it fits
        /// inside the 60-wide memo column.
        /// </summary>
        private const int nameMaxLength = 59;

        IJournalEntryRetList retList;

        public QBJournalEntryQuery(IQBDataAccess dataAccess, string objectType, string objectID)
            : base(dataAccess, objectType, objectID)
        {
        }
                
        #region Base Class Overrides
        protected override void InitQuery()
        {
            retList = (IJournalEntryRetList)response.Detail;
        }

        protected override int GetCount()
        {
            return retList.Count;
        }

        public override string GetQueryTypeDescription()
        {
            return "Journal Entries";
        }

        public override string GetQueryReportHeader()
        {
            return string.Format(sectionHeaderFormatString, "Ref #", "   Date", "Memo");
        }

        public override QBQueryElement GetElementAt (int i)
        {

            IJournalEntryRet retObject = retList.GetAt(i);

            // Journal entries carry no document count here, so it is always zero.
            QBQueryElement element = new QBQueryElement();
            element.qbID = retObject.TxnID.GetValue();
            element.svID = SVSupport.GetSVIDFromQBID(element.qbID);
            element.description = GetDescription(retObject);
            element.documentCount = 0;

            return element;
        }

        private string GetDescription(IJournalEntryRet retObject)
        {
            string refNumber = string.Empty;
            if (retObject.RefNumber != null && !retObject.RefNumber.IsEmpty())
            {
                refNumber += retObject.RefNumber.GetValue();
            }

            string memo = string.Empty;
            // An absent or empty memo stays an empty string and skips truncation.
            if (retObject.Memo != null && !retObject.Memo.IsEmpty())
            {
                memo = retObject.Memo.GetValue();

                if (nameMaxLength - 3 < memo.Length)
                {
                    memo = memo.Substring(0, nameMaxLength - 3) + "...";
                }
            }

            if (_isCSV)
            {
                // The name and amount slots are left blank and the memo goes in the sixth slot.
                // The date is written day/month/year with literal slashes in the invariant
                // culture.
                return string.Format(Resources.FormatStrings.QBReportRowHeaderFormat,
                    GetQueryTypeDescription(),
                    "",
                    Escape(refNumber),
                    Escape(retObject.TxnDate.GetValue().Date.ToString("dd'/'MM'/'yyyy", CultureInfo.InvariantCulture)),
                    "",
                    Escape(memo),
                    "");
            }

            return string.Format(sectionDataFormatString,
                refNumber,
                retObject.TxnDate.GetValue().Date,
                memo
            );
        }
        #endregion
    }
}
