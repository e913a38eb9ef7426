/*
 * Produces report rows for QuickBooks inventory adjustments with ref number, adjustment account
 * and date, and no amount. InitQuery casts the base response detail to an adjustment list, which
 * GetCount and GetElementAt read. The fixed-width layout uses this class's own three-column format
 * constants. A CSV row is produced instead when the shared QBQueryObject._isCSV flag is set.
 */
namespace PelvaVio.Client.QuickBooks.QBQueries
{
using System.Globalization;
public class QBInventoryAdjustmentQuery : QBQueryObject
{
/// <summary>
/// Columns are ref 12 left-aligned, account 60 left-aligned, and date 12, so the 60-character
/// account limit fits the column exactly.
/// </summary>
private const string sectionHeaderFormatString = "{0,-12} {1,-60} {2,-12}";
/// <summary>
/// The date uses the current culture's short date pattern, right-aligned in 12 characters.
/// </summary>
private const string sectionDataFormatString = "{0,-12} {1,-60} {2,12:d}";
private const int nameMaxLength = 60;
private Interop.QBFC7.IInventoryAdjustmentRetList retList;

public QBInventoryAdjustmentQuery(Interfaces.IQBDataAccess dataAccess, string objectType, string objectID)
: base(dataAccess, objectType, objectID)
{
}

protected override void InitQuery()
{
// Must run before GetCount or GetElementAt, since both dereference retList.
this.retList = (Interop.QBFC7.IInventoryAdjustmentRetList)this.response.Detail;
return;
}
protected override int GetCount()
{
return this.retList.Count;
}

public override string GetQueryTypeDescription()
{
return "Inventory Adjustments";
}

public override string GetQueryReportHeader()
{
return string.Format(QBInventoryAdjustmentQuery.sectionHeaderFormatString, "Ref#", "Adjustment Account", "   Date");
}

public override QBQueryElement GetElementAt(int i)
{
Interop.QBFC7.IInventoryAdjustmentRet iInventoryAdjustmentRet;
QBQueryElement result = default(QBQueryElement);
iInventoryAdjustmentRet = this.retList.GetAt(i);
result.qbID = iInventoryAdjustmentRet.TxnID.GetValue();
result.svID = SVSupport.GetSVIDFromQBID(result.qbID);
result.description = this.GetDescription(iInventoryAdjustmentRet);
result.documentCount = 0;
return result;
}
private string GetDescription(Interop.QBFC7.IInventoryAdjustmentRet retObject)
{
var text = string.Empty;
if (retObject.RefNumber != null && !retObject.RefNumber.IsEmpty())
{
text += retObject.RefNumber.GetValue();
}
var text2 = string.Empty;
// With no AccountRef, or an empty FullName, the account column is left blank.
if (retObject.AccountRef != null && !retObject.AccountRef.FullName.IsEmpty())
{
text2 = retObject.AccountRef.FullName.GetValue();
// A 64-character account name becomes its first 57 characters plus "...", 60 in total.
if (57 < text2.Length)
{
text2 = text2.Substring(0, 57) + "...";
}
}
if (QBQueryObject._isCSV)
{
// The amount slot and the last two slots are empty because an adjustment row carries no amount.
// The date is written as dd/MM/yyyy in the invariant culture.
return string.Format(PelvaVio.Client.QuickBooks.Resources.FormatStrings.QBReportRowHeaderFormat, new object[]
{
this.GetQueryTypeDescription(),
QBQueryObject.Escape(text2),
QBQueryObject.Escape(text),
QBQueryObject.Escape(retObject.TxnDate.GetValue().Date.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)),
"",
"",
""
});
}
return string.Format(QBInventoryAdjustmentQuery.sectionDataFormatString, new object[]
{
text,
text2,
retObject.TxnDate.GetValue().Date
});
}
}
}
