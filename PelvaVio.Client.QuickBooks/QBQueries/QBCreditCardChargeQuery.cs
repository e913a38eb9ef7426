/*
 * Builds report rows for QuickBooks credit card charges. InitQuery stores the base response's
 * detail as a charge list, and GetCount and GetElementAt read it. GetElementAt pairs each charge's
 * transaction ID with its derived svID. It also adds a description of ref number, purchased-from
 * name, date and amount. That description is a CSV row when QBQueryObject._isCSV is set, otherwise
 * a fixed-width text line.
 */
using System;
namespace PelvaVio.Client.QuickBooks.QBQueries
{
public class QBCreditCardChargeQuery : QBQueryObject
{
private const int nameMaxLength = 60;
private Interop.QBFC7.ICreditCardChargeRetList retList;

public QBCreditCardChargeQuery(Interfaces.IQBDataAccess dataAccess, string objectType, string objectID)
: base(dataAccess, objectType, objectID)
{
}

protected override void InitQuery()
{
// The cast list is what GetCount and GetElementAt index, so this must happen before either is
// called.
this.retList = (Interop.QBFC7.ICreditCardChargeRetList)this.response.Detail;
return;
}
protected override int GetCount()
{
return this.retList.Count;
}

public override string GetQueryTypeDescription()
{
return "Credit Card Charges";
}

public override string GetQueryReportHeader()
{
return string.Format(PelvaVio.Client.QuickBooks.Resources.FormatStrings.sectionHeaderFormatString, "Ref#", "Purchased From", "   Date", "Amount");
}

public override QBQueryElement GetElementAt(int i)
{
Interop.QBFC7.ICreditCardChargeRet iCreditCardChargeRet;
QBQueryElement result = default(QBQueryElement);
iCreditCardChargeRet = this.retList.GetAt(i);
result.qbID = iCreditCardChargeRet.TxnID.GetValue();
// svID depends on qbID, which is why the TxnID is read first.
result.svID = SVSupport.GetSVIDFromQBID(result.qbID);
result.description = this.GetDescription(iCreditCardChargeRet);
result.documentCount = 0;
return result;
}
private string GetDescription(Interop.QBFC7.ICreditCardChargeRet cccRet)
{
var text = string.Empty;
if (cccRet.RefNumber != null && !cccRet.RefNumber.IsEmpty())
{
text += cccRet.RefNumber.GetValue();
}
var text2 = string.Empty;
// A null PayeeEntityRef leaves the name empty. Only a reference whose FullName access throws falls
// back to "None Provided".
if (cccRet.PayeeEntityRef != null)
{
try
{
text2 = cccRet.PayeeEntityRef.FullName.GetValue();
}
catch (NullReferenceException)
{
text2 = "None Provided";
}
// Anything longer than 57 characters keeps 57 and gains "...". For example, 80 characters become
// 60.
if (57 < text2.Length)
{
text2 = text2.Substring(0, 57) + "...";
}
}
if (QBQueryObject._isCSV)
{
// CSV slots are type description, payee, ref number, date as dd/MM/yyyy (invariant culture),
// amount, and two empty fields. Every value field is escaped.
return string.Format(PelvaVio.Client.QuickBooks.Resources.FormatStrings.QBReportRowHeaderFormat, new object[]
{
this.GetQueryTypeDescription(),
QBQueryObject.Escape(text2),
QBQueryObject.Escape(text),
QBQueryObject.Escape(cccRet.TxnDate.GetValue().Date.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)),
QBQueryObject.Escape(cccRet.Amount.GetValue().ToString()),
"",
""
});
}
// Text rows use the shared column format from the resources, passing the date and the raw amount
// for it to format.
return string.Format(PelvaVio.Client.QuickBooks.Resources.FormatStrings.sectionDataFormatString, new object[]
{
text,
text2,
cccRet.TxnDate.GetValue().Date,
cccRet.Amount.GetValue()
});
}
}
}
