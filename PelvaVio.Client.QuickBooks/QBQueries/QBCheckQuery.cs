/*
 * Turns QuickBooks checks into report rows. InitQuery casts the base's response detail to a check
 * list, which GetCount and GetElementAt then index. Each element's description holds check number,
 * payee, date and amount. It is written as a CSV row or a fixed-width text row, depending on the
 * shared QBQueryObject._isCSV flag.
 */
using System;
namespace PelvaVio.Client.QuickBooks.QBQueries
{
public class QBCheckQuery : QBQueryObject
{
private const int nameMaxLength = 60;
private Interop.QBFC7.ICheckRetList retList;

public QBCheckQuery(Interfaces.IQBDataAccess dataAccess, string objectType, string objectID)
: base(dataAccess, objectType, objectID)
{
}

protected override void InitQuery()
{
// Has to run before GetCount or GetElementAt, since both use retList and it stays null until this
// assignment.
this.retList = (Interop.QBFC7.ICheckRetList)this.response.Detail;
return;
}
protected override int GetCount()
{
return this.retList.Count;
}

public override string GetQueryTypeDescription()
{
return "Checks";
}

public override string GetQueryReportHeader()
{
return string.Format(PelvaVio.Client.QuickBooks.Resources.FormatStrings.sectionHeaderFormatString, "Check#", "Payee", "   Date", "Amount");
}

public override QBQueryElement GetElementAt(int i)
{
Interop.QBFC7.ICheckRet iCheckRet;
QBQueryElement result = default(QBQueryElement);
iCheckRet = this.retList.GetAt(i);
result.qbID = iCheckRet.TxnID.GetValue();
// svID is derived from the TxnID just stored in qbID.
result.svID = SVSupport.GetSVIDFromQBID(result.qbID);
result.description = this.GetDescription(iCheckRet);
result.documentCount = 0;
return result;
}
private string GetDescription(Interop.QBFC7.ICheckRet checkRet)
{
var text = string.Empty;
if (checkRet.RefNumber != null && !checkRet.RefNumber.IsEmpty())
{
text += checkRet.RefNumber.GetValue();
}
var text2 = string.Empty;
// With no PayeeEntityRef the payee stays an empty string and truncation is skipped, so the row
// shows a blank payee rather than "None Provided".
if (checkRet.PayeeEntityRef != null)
{
try
{
// A present PayeeEntityRef with a null FullName throws here and yields the placeholder.
text2 = checkRet.PayeeEntityRef.FullName.GetValue();
}
catch (NullReferenceException)
{
text2 = "None Provided";
}
// Names over 57 characters are cut to 57 plus "...", so a 65-character payee becomes 60
// characters.
if (57 < text2.Length)
{
text2 = text2.Substring(0, 57) + "...";
}
}
if (QBQueryObject._isCSV)
{
// CSV slots are type description, payee, check number, the dd/MM/yyyy invariant-culture date,
// amount, then two blanks. The value fields are escaped.
return string.Format(PelvaVio.Client.QuickBooks.Resources.FormatStrings.QBReportRowHeaderFormat, new object[]
{
this.GetQueryTypeDescription(),
QBQueryObject.Escape(text2),
QBQueryObject.Escape(text),
QBQueryObject.Escape(checkRet.TxnDate.GetValue().Date.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)),
QBQueryObject.Escape(checkRet.Amount.GetValue().ToString()),
"",
""
});
}
return string.Format(PelvaVio.Client.QuickBooks.Resources.FormatStrings.sectionDataFormatString, new object[]
{
text,
text2,
checkRet.TxnDate.GetValue().Date,
checkRet.Amount.GetValue()
});
}
}
}
