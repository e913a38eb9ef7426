/*
 * Supplies a template evaluation with the company name, mapping, pending flag, record type display
 * names and record XML.
 */
using BelnoRen.Proto;

namespace PelvaVio.Shared.AutoNaming
{
    public interface IAutoTextQuery
    {
        string CompanyName { get; }
        ApplicationMapping Mapping { get; }
        bool IsPending { get; }

        string GetRecordTypeDisplay(string recordType);
        RecordData RetrieveData(RecordTypeId id);
    }
}
