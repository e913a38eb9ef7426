/*
 * Lists QuickBooks vendors by name, keying each element by ListID. InitQuery casts the inherited
 * response detail into retList, which GetCount and GetElementAt read, so it must run first.
 * GetDescription returns the plain name for text output. For CSV it returns a row with only the
 * type label and the escaped name filled.
 */
using PelvaVio.Client.QuickBooks.Interfaces;
using Interop.QBFC7;
using static PelvaVio.Client.QuickBooks.Resources;

namespace PelvaVio.Client.QuickBooks.QBQueries
{
    /// <summary>
    /// This is the Vendor Query it handles querying quickbooks for Vendors and formatting the response
    /// into a text or CSV format. 
    /// </summary>
    public class QBVendorQuery : QBQueryObject
    {
        /// <summary>
        /// Null until InitQuery assigns it from the response detail.
        /// </summary>
        IVendorRetList retList;

        public QBVendorQuery(IQBDataAccess dataAccess, string objectType, string objectID)
            : base(dataAccess, objectType, objectID)
        {
        }
        
        #region Base Class Overrides
        protected override void InitQuery()
        {
            retList = (IVendorRetList)response.Detail;
        }

        protected override int GetCount()
        {
            return retList.Count;
        }

        public override string GetQueryTypeDescription()
        {
            return "Vendors";
        }

        public override QBQueryElement GetElementAt(int i)
        {
            IVendorRet retObject = retList.GetAt(i);

            QBQueryElement element = new QBQueryElement();
            // Vendors are list entries, so the element is keyed by ListID rather than a
            // transaction ID.
            element.qbID = retObject.ListID.GetValue();
            element.svID = SVSupport.GetSVIDFromQBID(element.qbID);
            element.description = GetDescription(retObject);
            // Always zero for vendors here.
            element.documentCount = 0;
            
            return element;
        }

        private string GetDescription(IVendorRet vendorRet)
        {
            // The name is used in full, with no truncation or padding.
            string name = vendorRet.Name.GetValue();
            
            if (_isCSV)
            {
                // Every slot after the name is blank, because no ref, date or amount is read for
                // vendors here.
                return string.Format(Resources.FormatStrings.QBReportRowHeaderFormat,
                    GetQueryTypeDescription(),
                    Escape(name),
                    "",
                    "",
                    "",
                    "",
                    "");
            }
            
            return name;
        }
        #endregion
    }
}
