/*
 * Names under which the standard variables are stored for each record.
 */
namespace PelvaVio.Shared.AutoNaming
{
    public static class StandardInputVariableNames
    {
        public const string CompanyName = "CompanyName";
        public const string RecordTypeDisplayName = "RecordTypeDisplayName";
        public const string RecordTypeDisplayNameLower = "RecordTypeDisplayNameLower";
    }
}
