/*
 * Lists QuickBooks customers and jobs for a report. InitQuery casts the base response detail to a
 * customer list, which GetCount and GetElementAt read. Elements are keyed by the list object's
 * ListID. In text mode the description shows a job under its parent. In CSV mode it carries only
 * the record's own name.
 */
namespace PelvaVio.Client.QuickBooks.QBQueries
{
public class QBCustomerQuery : QBQueryObject
{
private Interop.QBFC7.ICustomerRetList retList;

public QBCustomerQuery(Interfaces.IQBDataAccess dataAccess, string objectType, string objectID)
: base(dataAccess, objectType, objectID)
{
}

protected override void InitQuery()
{
// Must run before GetCount or GetElementAt, which use retList.
this.retList = (Interop.QBFC7.ICustomerRetList)this.response.Detail;
return;
}
protected override int GetCount()
{
return this.retList.Count;
}

public override string GetQueryTypeDescription()
{
return "Customers and Jobs";
}

public override string GetQueryReportHeader()
{
return "Customer Name >> Job Name";
}

public override QBQueryElement GetElementAt(int i)
{
Interop.QBFC7.ICustomerRet iCustomerRet;
QBQueryElement result = default(QBQueryElement);
iCustomerRet = this.retList.GetAt(i);
// Customers are list records, so the key is ListID rather than a transaction ID, and svID is
// derived from it.
result.qbID = iCustomerRet.ListID.GetValue();
result.svID = SVSupport.GetSVIDFromQBID(result.qbID);
result.description = this.GetDescription(iCustomerRet);
result.documentCount = 0;
return result;
}
private string GetDescription(Interop.QBFC7.ICustomerRet customerRet)
{
string result;
// Sublevel 0 marks a top-level customer with no parent. Any other value is treated as a job under
// ParentRef.
if (customerRet.Sublevel.GetValue() == 0)
{
if (QBQueryObject._isCSV)
{
result = string.Format(PelvaVio.Client.QuickBooks.Resources.FormatStrings.QBReportRowHeaderFormat, new object[]
{
this.GetQueryTypeDescription(),
QBQueryObject.Escape(customerRet.Name.GetValue()),
"",
"",
"",
"",
""
});
}
else
{
result = customerRet.Name.GetValue();
}
}
else
{
if (QBQueryObject._isCSV)
{
// The CSV row for a job is built the same way as for a top-level customer: only the job's own
// name, with no parent.
result = string.Format(PelvaVio.Client.QuickBooks.Resources.FormatStrings.QBReportRowHeaderFormat, new object[]
{
this.GetQueryTypeDescription(),
QBQueryObject.Escape(customerRet.Name.GetValue()),
"",
"",
"",
"",
""
});
}
else
{
// For example, a job "Kitchen" under parent "Acme" gives "Acme >>  Kitchen", with two spaces after
// the arrows.
result = customerRet.ParentRef.FullName.GetValue() + " >>  " + customerRet.Name.GetValue();
}
}
return result;
}
}
}
