/*
 * Two directions; Ascending is an alias of Asc, which is 0 and the default.
 */
namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces
{
    public enum SortDirection
    {
        Asc,
        Desc,
        Ascending = Asc
    }
}
