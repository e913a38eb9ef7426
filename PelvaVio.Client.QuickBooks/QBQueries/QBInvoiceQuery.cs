/*
 * Turns QuickBooks invoices into report rows showing invoice number, customer, date and subtotal.
 * InitQuery casts the base's response detail to an invoice list, which GetCount and GetElementAt
 * index. Each element gets its TxnID, the derived svID and a description. The shared
 * QBQueryObject._isCSV flag decides whether that description is a CSV row or a fixed-width line.
 */
using System;
namespace PelvaVio.Client.QuickBooks.QBQueries
{
public class QBInvoiceQuery : QBQueryObject
{
private const int nameMaxLength = 60;
private Interop.QBFC7.IInvoiceRetList retList;

public QBInvoiceQuery(Interfaces.IQBDataAccess dataAccess, string objectType, string objectID)
: base(dataAccess, objectType, objectID)
{
}

protected override void InitQuery()
{
// Has to happen before GetCount or GetElementAt, which both use retList.
this.retList = (Interop.QBFC7.IInvoiceRetList)this.response.Detail;
return;
}
protected override int GetCount()
{
return this.retList.Count;
}

public override string GetQueryTypeDescription()
{
return "Invoices";
}

public override string GetQueryReportHeader()
{
return string.Format(PelvaVio.Client.QuickBooks.Resources.FormatStrings.sectionHeaderFormatString, "Invoice#", "Customer", "   Date", "Subtotal");
}

public override QBQueryElement GetElementAt(int i)
{
Interop.QBFC7.IInvoiceRet iInvoiceRet;
QBQueryElement result = default(QBQueryElement);
iInvoiceRet = this.retList.GetAt(i);
result.qbID = iInvoiceRet.TxnID.GetValue();
// svID comes from the TxnID stored just before.
result.svID = SVSupport.GetSVIDFromQBID(result.qbID);
result.description = this.GetDescription(iInvoiceRet);
result.documentCount = 0;
return result;
}
private string GetDescription(Interop.QBFC7.IInvoiceRet invoiceRet)
{
var text = string.Empty;
if (invoiceRet.RefNumber != null && !invoiceRet.RefNumber.IsEmpty())
{
text += invoiceRet.RefNumber.GetValue();
}
string text2;
try
{
// An invoice without CustomerRef throws on FullName, and the catch substitutes "None Provided".
text2 = invoiceRet.CustomerRef.FullName.GetValue();
}
catch (NullReferenceException)
{
text2 = "None Provided";
}
// A 90-character customer name is cut to 57 characters plus "...", 60 in all.
if (57 < text2.Length)
{
text2 = text2.Substring(0, 57) + "...";
}
if (QBQueryObject._isCSV)
{
// CSV slots are type description, customer, invoice number, date as invariant dd/MM/yyyy,
// subtotal, two blanks. Value fields are escaped.
return string.Format(PelvaVio.Client.QuickBooks.Resources.FormatStrings.QBReportRowHeaderFormat, new object[]
{
this.GetQueryTypeDescription(),
QBQueryObject.Escape(text2),
QBQueryObject.Escape(text),
QBQueryObject.Escape(invoiceRet.TxnDate.GetValue().Date.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)),
QBQueryObject.Escape(invoiceRet.Subtotal.GetValue().ToString()),
"",
""
});
}
return string.Format(PelvaVio.Client.QuickBooks.Resources.FormatStrings.sectionDataFormatString, new object[]
{
text,
text2,
invoiceRet.TxnDate.GetValue().Date,
invoiceRet.Subtotal.GetValue()
});
}
}
}
