/*
 * Builds the QuickBooks attachment report file. GetOpenCompany finds a context whose host is
 * running QuickBooks, trying the active context first. Write then opens that company's data file
 * and, for each selected list type followed by each transaction type, builds a query through
 * CreateQuery. It runs the query with the panel's date limits and asks the vault how many
 * documents are linked to each returned object. The static QBQueryObject.IsCSV flag is set before
 * any query is built, so every query in a run shares the output mode.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PelvaVio.Client.ContextManagement.Interfaces;
using PelvaVio.Client.QuickbookReport.UI.Panels;
using PelvaVio.Client.QuickBooks;
using PelvaVio.Client.QuickBooks.Interfaces;
using PelvaVio.Client.QuickBooks.QBQueries;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.QuickbookReport.UI
{
    /// <summary>
    /// The QuickBooks attachment report: the report panel's list and transaction types, queried in
    /// the open company (transactions within the panel's dates), one line per object with the number
    /// of documents linked to it in the vault, as the toolbar counts them.
    /// </summary>
    public static class QBReport
    {
        private static readonly ILog Logger = LogManager.GetLogger();

        /// <summary>
        /// The company open in QuickBooks (the active host's first), or null when none is.
        /// </summary>
        public static IApplicationContextDetails GetOpenCompany()
        {
            IContextManager contexts = ServiceManager.Get<IContextManager>();
            var open = new List<IUserContext>(contexts.GetOpenContexts());
            IUserContext active;
            // The active context goes to the front so it wins over other open contexts; if it also
            // appears in the open list, the repeat does no harm because the first match returns.
            if (contexts.GetActiveContext(out active))
                open.Insert(0, active);
            foreach (IUserContext context in open)
            {
                IHostContext host = contexts[context];
                // Contexts whose host has no current application, or a different one, are skipped.
                if (host.Current != null && host.Current.ApplicationType == "QuickBooks")
                    return host.Current.CreateDetails(host.CurrentHost);
            }
            return null;
        }

        /// <summary>
        /// Writes the report to the panel's file: text (the panel's header, then per type a title, the
        /// column headings and the lines, filtered to objects with or without documents as the panel
        /// shows) or CSV (one row per object, the document count in the last column).
        /// </summary>
        public static void Write(QBReportPanel options, IApplicationContextDetails company)
        {
            bool csv = options.IsCSV;
            QBQueryObject.IsCSV = csv;
            // Date gives midnight of the chosen day, so any time part on the panel is ignored;
            // each has-flag decides whether its bound applies at all.
            var dates = new SVQBDateTimeInfo
            {
                hasStartDate = options.HasStartDateTime, startDate = options.StartDateTime.Date,
                hasEndDate = options.HasEndDateTime, endDate = options.EndDateTime.Date
            };
            var details = ServiceManager.Get<IItemDataDetailsFactory>();
            QBVersion version = null;
            // The company must also implement IQuickBooksPath or the cast throws. No exception is
            // caught in this method, so any failure ends the write and goes to the caller. The
            // file is opened with append false, so an existing report file is overwritten.
            using (IQBDataAccess data = ServiceManager.Get<IQBDataLayer>().Create(((IQuickBooksPath)company).FilePath, ref version))
            using (var writer = new StreamWriter(options.ExploreToFilePath, false))
            {
                if (csv)
                    writer.WriteLine(PelvaVio.Client.QuickBooks.Resources.FormatStrings.QBReportRowHeaderFormat, "Type", "Name", "Ref#", "Date", "Amount", "Memo", "Documents");
                else
                    writer.WriteLine(options.QBReportHeader);

                // List types are written before transaction types, each group in the order the
                // panel holds them.
                foreach (string type in options.SelectedQBListsTypesList.Concat(options.SelectedQBTransactionTypesList))
                {
                    QBQueryObject query = CreateQuery(data, type);
                    if (query == null)
                    {
                        // A type with no query class is logged and left out of the file; the
                        // report goes on with the remaining types.
                        Logger.WarnFormat("No report query for {0}", type);
                        continue;
                    }
                    query.Execute(dates);
                    if (!csv)
                    {
                        writer.WriteLine(query.GetQueryTypeDescription());
                        // The count column is right-aligned in nine characters after three spaces,
                        // lining up under the heading "Documents".
                        writer.WriteLine("{0}   {1,9}", query.GetQueryReportHeader(), "Documents");
                    }
                    foreach (QBQueryElement element in query.GetElements())
                    {
                        // A new details object is created for each element, so each count is a
                        // separate vault lookup keyed by the type name and the object's id.
                        int count = (int)details.Create(company, new ItemObjectIdentifier(company, type, element.qbID)).Documents.Count;
                        if (csv)
                            writer.WriteLine(element.description + count);
                        else if (options.ShowWithAttachedDocuments == (count > 0))
                            writer.WriteLine("{0}   {1,9}", element.description, count);
                    }
                    if (!csv)
                        writer.WriteLine();
                }
            }
        }

        /// <summary>
        /// Maps a type name from the support lists to its query class. Names are matched exactly,
        /// case included, and any other name gives null.
        /// </summary>
        private static QBQueryObject CreateQuery(IQBDataAccess data, string type)
        {
            switch (type)
            {
                case "Customer": return new QBCustomerQuery(data, type, null);
                case "Employee": return new QBEmployeeQuery(data, type, null);
                case "Item": return new QBItemQuery(data, type, null);
                case "ToDo": return new QBToDoQuery(data, type, null);
                case "Vendor": return new QBVendorQuery(data, type, null);
                case "Bill": return new QBBillQuery(data, type, null);
                case "Check": return new QBCheckQuery(data, type, null);
                case "CreditCardCharge": return new QBCreditCardChargeQuery(data, type, null);
                case "CreditCardCredit": return new QBCreditCardCreditQuery(data, type, null);
                case "CreditMemo": return new QBCreditMemoQuery(data, type, null);
                case "Deposit": return new QBDepositQuery(data, type, null);
                case "Estimate": return new QBEstimateQuery(data, type, null);
                case "InventoryAdjustment": return new QBInventoryAdjustmentQuery(data, type, null);
                case "Invoice": return new QBInvoiceQuery(data, type, null);
                case "ItemReceipt": return new QBItemReceiptQuery(data, type, null);
                case "JournalEntry": return new QBJournalEntryQuery(data, type, null);
                case "PurchaseOrder": return new QBPurchaseOrderQuery(data, type, null);
                case "ReceivePayment": return new QBReceivePaymentQuery(data, type, null);
                case "SalesOrder": return new QBSalesOrderQuery(data, type, null);
                case "SalesReceipt": return new QBSalesReceiptQuery(data, type, null);
                case "SalesTaxPaymentCheck": return new QBSalesTaxPaymentCheckQuery(data, type, null);
                case "VendorCredit": return new QBVendorCreditQuery(data, type, null);
                default: return null;
            }
        }
    }
}
