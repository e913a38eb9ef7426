/*
 * Lists QuickBooks employees for a report. InitQuery casts the base response detail to an employee
 * list. GetElementAt keys each element by ListID and describes it by name alone, as a CSV row when
 * QBQueryObject._isCSV is set or as plain text.
 */
namespace PelvaVio.Client.QuickBooks.QBQueries
{
public class QBEmployeeQuery : QBQueryObject
{
private Interop.QBFC7.IEmployeeRetList retList;

public QBEmployeeQuery(Interfaces.IQBDataAccess dataAccess, string objectType, string objectID)
: base(dataAccess, objectType, objectID)
{
}

protected override void InitQuery()
{
// GetCount and GetElementAt need this list assigned first.
this.retList = (Interop.QBFC7.IEmployeeRetList)this.response.Detail;
return;
}
protected override int GetCount()
{
return this.retList.Count;
}

public override string GetQueryTypeDescription()
{
return "Employees";
}

public override QBQueryElement GetElementAt(int i)
{
Interop.QBFC7.IEmployeeRet iEmployeeRet;
QBQueryElement result = default(QBQueryElement);
iEmployeeRet = this.retList.GetAt(i);
// Employees are list records, so ListID is the key the svID is derived from.
result.qbID = iEmployeeRet.ListID.GetValue();
result.svID = SVSupport.GetSVIDFromQBID(result.qbID);
result.description = this.GetDescription(iEmployeeRet);
result.documentCount = 0;
return result;
}
private string GetDescription(Interop.QBFC7.IEmployeeRet employeeRet)
{
if (QBQueryObject._isCSV)
{
// Only the type description and the escaped name are filled in; the other five slots are empty.
return string.Format(PelvaVio.Client.QuickBooks.Resources.FormatStrings.QBReportRowHeaderFormat, new object[]
{
this.GetQueryTypeDescription(),
QBQueryObject.Escape(employeeRet.Name.GetValue()),
"",
"",
"",
"",
""
});
}
return employeeRet.Name.GetValue();
}
}
}
