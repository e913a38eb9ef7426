using System;
namespace PelvaVio.Client.QuickBooks.QBQueries
{
/// <summary>
/// Lists estimates, showing the customer and total amount.
/// </summary>
public class QBEstimateQuery : QBQueryObject
{
private const int nameMaxLength = 60;
private Interop.QBFC7.IEstimateRetList retList;

public QBEstimateQuery(Interfaces.IQBDataAccess dataAccess, string objectType, string objectID)
: base(dataAccess, objectType, objectID)
{
}

protected override void InitQuery()
{
this.retList = (Interop.QBFC7.IEstimateRetList)this.response.Detail;
return;
}
protected override int GetCount()
{
return this.retList.Count;
}

public override string GetQueryTypeDescription()
{
return "Estimates";
}

public override string GetQueryReportHeader()
{
return string.Format(PelvaVio.Client.QuickBooks.Resources.FormatStrings.sectionHeaderFormatString, "Ref#", "Customer", "   Date", "Total Amount");
}

public override QBQueryElement GetElementAt(int i)
{
Interop.QBFC7.IEstimateRet iEstimateRet;
QBQueryElement result = default(QBQueryElement);
iEstimateRet = this.retList.GetAt(i);
result.qbID = iEstimateRet.TxnID.GetValue();
result.svID = SVSupport.GetSVIDFromQBID(result.qbID);
result.description = this.GetDescription(iEstimateRet);
result.documentCount = 0;
return result;
}
private string GetDescription(Interop.QBFC7.IEstimateRet retObject)
{
var text = string.Empty;
if (retObject.RefNumber != null && !retObject.RefNumber.IsEmpty())
{
text += retObject.RefNumber.GetValue();
}
string text2;
// A missing customer reference throws on access, so it is caught and shown as "None Provided".
try
{
text2 = retObject.CustomerRef.FullName.GetValue();
}
catch (NullReferenceException)
{
text2 = "None Provided";
}
// Names over 57 characters are cut to 57 plus "...", keeping them within 60 characters.
if (57 < text2.Length)
{
text2 = text2.Substring(0, 57) + "...";
}
if (QBQueryObject._isCSV)
{
return string.Format(PelvaVio.Client.QuickBooks.Resources.FormatStrings.QBReportRowHeaderFormat, new object[]
{
this.GetQueryTypeDescription(),
QBQueryObject.Escape(text2),
QBQueryObject.Escape(text),
QBQueryObject.Escape(retObject.TxnDate.GetValue().Date.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture)),
QBQueryObject.Escape(retObject.TotalAmount.GetValue().ToString()),
"",
""
});
}
return string.Format(PelvaVio.Client.QuickBooks.Resources.FormatStrings.sectionDataFormatString, new object[]
{
text,
text2,
retObject.TxnDate.GetValue().Date,
retObject.TotalAmount.GetValue()
});
}
}
}
