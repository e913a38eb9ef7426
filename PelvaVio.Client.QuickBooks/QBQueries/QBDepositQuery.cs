/*
 * Turns QuickBooks deposits into report rows showing account, memo, date and deposit total.
 * InitQuery casts the base response detail to a deposit list, which GetCount and GetElementAt
 * read. Unlike most queries here, the fixed-width layout comes from this class's own format
 * constants. The shared QBQueryObject._isCSV flag chooses between that layout and a CSV row.
 */
namespace PelvaVio.Client.QuickBooks.QBQueries
{
public class QBDepositQuery : QBQueryObject
{
/// <summary>
/// Column widths are account 32 left-aligned, memo 39 left-aligned, date 12, and amount 13
/// right-aligned.
/// </summary>
private const string sectionHeaderFormatString = "{0,-32} {1,-39} {2,-12} {3,13}";
/// <summary>
/// The date column uses the short date pattern (:d) and the amount uses currency format (:C), both
/// from the current culture.
/// </summary>
private const string sectionDataFormatString = "{0,-32} {1,-39} {2,12:d} {3,13:C}";
private const int accountNameMaxLength = 32;
private const int nameMaxLength = 59;
private Interop.QBFC7.IDepositRetList retList;

public QBDepositQuery(Interfaces.IQBDataAccess dataAccess, string objectType, string objectID)
: base(dataAccess, objectType, objectID)
{
}

protected override void InitQuery()
{
// Must precede GetCount and GetElementAt, which both read retList.
this.retList = (Interop.QBFC7.IDepositRetList)this.response.Detail;
return;
}
protected override int GetCount()
{
return this.retList.Count;
}

public override string GetQueryTypeDescription()
{
return "Deposits";
}

public override string GetQueryReportHeader()
{
return string.Format(QBDepositQuery.sectionHeaderFormatString, "Account", "Memo", "   Date", "Deposit Total");
}

public override QBQueryElement GetElementAt(int i)
{
Interop.QBFC7.IDepositRet iDepositRet;
QBQueryElement result = default(QBQueryElement);
iDepositRet = this.retList.GetAt(i);
result.qbID = iDepositRet.TxnID.GetValue();
result.svID = SVSupport.GetSVIDFromQBID(result.qbID);
result.description = this.GetDescription(iDepositRet);
result.documentCount = 0;
return result;
}
private string GetDescription(Interop.QBFC7.IDepositRet retObject)
{
var text = string.Empty;
if (retObject.DepositToAccountRef != null && !retObject.DepositToAccountRef.FullName.IsEmpty())
{
text += retObject.DepositToAccountRef.FullName.GetValue();
// Only names longer than 56 are shortened, and they keep 29 characters plus "...". A 60-character
// account becomes 32 characters, while a 50-character one stays whole.
if (56 < text.Length)
{
text = text.Substring(0, 29) + "...";
}
}
var text2 = string.Empty;
if (retObject.Memo != null && !retObject.Memo.IsEmpty())
{
text2 = retObject.Memo.GetValue();
// A memo longer than 56 characters keeps 56 and gains "...", for 59 in all.
if (56 < text2.Length)
{
text2 = text2.Substring(0, 56) + "...";
}
}
if (QBQueryObject._isCSV)
{
// The CSV name slot stays blank. The account takes the third slot, then the dd/MM/yyyy invariant
// date and the total, and the memo goes in the sixth slot.
return string.Format(PelvaVio.Client.QuickBooks.Resources.FormatStrings.QBReportRowHeaderFormat, new object[]
{
this.GetQueryTypeDescription(),
"",
QBQueryObject.Escape(text),
QBQueryObject.Escape(retObject.TxnDate.GetValue().Date.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)),
QBQueryObject.Escape(retObject.DepositTotal.GetValue().ToString()),
QBQueryObject.Escape(text2),
""
});
}
return string.Format(QBDepositQuery.sectionDataFormatString, new object[]
{
text,
text2,
retObject.TxnDate.GetValue().Date,
retObject.DepositTotal.GetValue()
});
}
}
}
