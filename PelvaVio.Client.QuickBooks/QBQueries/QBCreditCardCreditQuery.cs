/*
 * Produces report rows for QuickBooks credit card credits. InitQuery casts the response detail
 * from QBQueryObject to a credit list, which GetCount and GetElementAt then use. Each element
 * carries the transaction ID, its svID and a description with ref number, payee, date and amount.
 * The description's form, CSV or fixed-width, follows the shared QBQueryObject._isCSV flag.
 */
using System;
namespace PelvaVio.Client.QuickBooks.QBQueries
{
public class QBCreditCardCreditQuery : QBQueryObject
{
private const int nameMaxLength = 60;
private Interop.QBFC7.ICreditCardCreditRetList retList;

public QBCreditCardCreditQuery(Interfaces.IQBDataAccess dataAccess, string objectType, string objectID)
: base(dataAccess, objectType, objectID)
{
}

protected override void InitQuery()
{
// Needed before GetCount or GetElementAt, which both dereference retList.
this.retList = (Interop.QBFC7.ICreditCardCreditRetList)this.response.Detail;
return;
}
protected override int GetCount()
{
return this.retList.Count;
}

public override string GetQueryTypeDescription()
{
return "Credit Card Credits";
}

public override string GetQueryReportHeader()
{
return string.Format(PelvaVio.Client.QuickBooks.Resources.FormatStrings.sectionHeaderFormatString, "Ref#", "Payee", "   Date", "Amount");
}

public override QBQueryElement GetElementAt(int i)
{
Interop.QBFC7.ICreditCardCreditRet iCreditCardCreditRet;
QBQueryElement result = default(QBQueryElement);
iCreditCardCreditRet = this.retList.GetAt(i);
result.qbID = iCreditCardCreditRet.TxnID.GetValue();
// The svID lookup uses the qbID assigned on the line above.
result.svID = SVSupport.GetSVIDFromQBID(result.qbID);
result.description = this.GetDescription(iCreditCardCreditRet);
result.documentCount = 0;
return result;
}
private string GetDescription(Interop.QBFC7.ICreditCardCreditRet cccRet)
{
var text = string.Empty;
if (cccRet.RefNumber != null && !cccRet.RefNumber.IsEmpty())
{
text += cccRet.RefNumber.GetValue();
}
var text2 = string.Empty;
// Without a PayeeEntityRef the payee is left blank. The catch handles a reference whose FullName
// is null by using "None Provided".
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
// For example, a 62-character payee becomes its first 57 characters plus "...". Shorter names are
// untouched.
if (57 < text2.Length)
{
text2 = text2.Substring(0, 57) + "...";
}
}
if (QBQueryObject._isCSV)
{
// CSV slots are type description, payee, ref number, dd/MM/yyyy invariant date, amount, two
// blanks. Escape is applied to each value.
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
// In fixed-width mode the date and amount are passed unformatted for the resource format string to
// lay out.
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
