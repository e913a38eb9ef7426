/*
 * Turns QuickBooks bills into report rows. InitQuery casts the base's response detail to a bill
 * list. GetCount and GetElementAt read that list. GetElementAt gives each row its IDs and a
 * description. The shared QBQueryObject._isCSV flag picks the description's form: a CSV row or a
 * fixed-width text row with ref number, vendor, date and amount due.
 */
using System;
namespace PelvaVio.Client.QuickBooks.QBQueries
{
public class QBBillQuery : QBQueryObject
{
private const int nameMaxLength = 60;
private Interop.QBFC7.IBillRetList retList;

public QBBillQuery(Interfaces.IQBDataAccess dataAccess, string objectType, string objectID)
: base(dataAccess, objectType, objectID)
{
}

protected override void InitQuery()
{
// Must run before GetCount or GetElementAt. Both dereference retList and would throw while it is
// still null.
this.retList = (Interop.QBFC7.IBillRetList)this.response.Detail;
return;
}
protected override int GetCount()
{
return this.retList.Count;
}

public override string GetQueryTypeDescription()
{
return "Bills";
}

public override string GetQueryReportHeader()
{
return string.Format(PelvaVio.Client.QuickBooks.Resources.FormatStrings.sectionHeaderFormatString, "Ref#", "Vendor", "   Date", "Amount Due");
}

public override QBQueryElement GetElementAt(int i)
{
Interop.QBFC7.IBillRet iBillRet;
QBQueryElement result = default(QBQueryElement);
iBillRet = this.retList.GetAt(i);
result.qbID = iBillRet.TxnID.GetValue();
// The svID lookup reads qbID, so the transaction ID has to be stored first.
result.svID = SVSupport.GetSVIDFromQBID(result.qbID);
result.description = this.GetDescription(iBillRet);
result.documentCount = 0;
return result;
}
private string GetDescription(Interop.QBFC7.IBillRet billRet)
{
var text = string.Empty;
if (billRet.RefNumber != null && !billRet.RefNumber.IsEmpty())
{
text += billRet.RefNumber.GetValue();
}
string text2;
try
{
// A missing VendorRef makes the FullName access throw, and the catch turns that into the
// placeholder vendor text.
text2 = billRet.VendorRef.FullName.GetValue();
}
catch (NullReferenceException)
{
text2 = "None Provided";
}
// A 70-character vendor name keeps its first 57 characters plus "...", 60 in all; a name of 57 or
// fewer characters is kept whole.
if (57 < text2.Length)
{
text2 = text2.Substring(0, 57) + "...";
}
if (QBQueryObject._isCSV)
{
// CSV slots are type description, vendor, ref number, the date as dd/MM/yyyy in the invariant
// culture, amount due, then two empty fields. Each value passes through Escape.
return string.Format(PelvaVio.Client.QuickBooks.Resources.FormatStrings.QBReportRowHeaderFormat, new object[]
{
this.GetQueryTypeDescription(),
QBQueryObject.Escape(text2),
QBQueryObject.Escape(text),
QBQueryObject.Escape(billRet.TxnDate.GetValue().Date.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)),
QBQueryObject.Escape(billRet.AmountDue.GetValue().ToString()),
"",
""
});
}
return string.Format(PelvaVio.Client.QuickBooks.Resources.FormatStrings.sectionDataFormatString, new object[]
{
text,
text2,
billRet.TxnDate.GetValue().Date,
billRet.AmountDue.GetValue()
});
}
}
}
