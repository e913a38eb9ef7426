/*
 * Lists QuickBooks items, of several item kinds held in one list, for a report. InitQuery casts
 * the base response detail to that list. GetElementAt relies on SVSupport helpers for the ID,
 * name, parent and type of whichever kind each entry holds. Text rows show "parent >> name" and
 * the item type. CSV rows hold the name in one of two slots.
 */
using System;
namespace PelvaVio.Client.QuickBooks.QBQueries
{
public class QBItemQuery : QBQueryObject
{
private const string sectionHeaderFormatString = "{0,-69} {1,-25}";
private const string sectionDataFormatString = "{0,-69} {1,-25}";
private const int nameMaxLength = 69;
private Interop.QBFC7.IORItemRetList retList;

public QBItemQuery(Interfaces.IQBDataAccess dataAccess, string objectType, string objectID)
: base(dataAccess, objectType, objectID)
{
}

protected override void InitQuery()
{
this.retList = (Interop.QBFC7.IORItemRetList)this.response.Detail;
return;
}
protected override int GetCount()
{
return this.retList.Count;
}

public override string GetQueryTypeDescription()
{
return "Items";
}

public override string GetQueryReportHeader()
{
// Both the header and the data rows use two left-aligned columns of 69 and 25 characters.
return string.Format(QBItemQuery.sectionHeaderFormatString, "Item Name >> Subitem Name", "Type");
}

public override QBQueryElement GetElementAt(int i)
{
Interop.QBFC7.IORItemRet retObject;
QBQueryElement result = default(QBQueryElement);
retObject = this.retList.GetAt(i);
// Each entry can be a different item kind, so the ID is read through SVSupport instead of a fixed
// property.
result.qbID = SVSupport.GetObjectID(retObject);
result.svID = SVSupport.GetSVIDFromQBID(result.qbID);
result.description = this.GetDescription(retObject);
result.documentCount = 0;
return result;
}
private string GetDescription(Interop.QBFC7.IORItemRet itemRet)
{
var text = SVSupport.GetObjectName(itemRet);
var text2 = SVSupport.GetParent(itemRet);
// A subitem is shown after its parent, for example "Parts >> Bolt". Items with no parent keep just
// their name.
if (!string.IsNullOrEmpty(text2))
{
text = text2 + " >> " + text;
}
if (QBQueryObject._isCSV)
{
int num;
// A combined name that parses as an int is written unescaped as the parsed number in the third
// slot, with the name slot blank. For example "0042" becomes "42", while "Parts >> 42" does not
// parse and goes to the name slot.
if (int.TryParse(text, out num))
{
return string.Format(PelvaVio.Client.QuickBooks.Resources.FormatStrings.QBReportRowHeaderFormat, new object[]
{
this.GetQueryTypeDescription(),
"",
num.ToString(),
"",
"",
"",
""
});
}
return string.Format(PelvaVio.Client.QuickBooks.Resources.FormatStrings.QBReportRowHeaderFormat, new object[]
{
this.GetQueryTypeDescription(),
QBQueryObject.Escape(text),
"",
"",
"",
"",
""
});
}
// The second column is the item type reported by SVSupport.GetItemType.
return string.Format(QBItemQuery.sectionDataFormatString, text, SVSupport.GetItemType(itemRet));
}
}
}
