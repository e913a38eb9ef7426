namespace PelvaVio.Client.DataModel.Objects
{
    /// <summary>
    /// The period an engagement covers. The data model names the values Unknown/Year/Month/Quarter,
    /// the accounting panels None/Annual/Monthly/Quarterly: each pair is one value. The lower-case
    /// ToString() of a value is the key of an engagement's identity ("year" = "2015"); where a value
    /// has two names, ToString() picks one by its place in declaration order, and this order makes
    /// it Year, Month and Quarter (checked under Mono).
    /// </summary>
    public enum EngagementPeriodType
    {
        None = 0,
        Unknown = None,
        Annual = 1,
        Year = Annual,
        Monthly = 2,
        Month = Monthly,
        Quarter = 3,
        Quarterly = Quarter,
    }
}
