/*
 * Three orderings numbered 0 to 2; Name, Size and CreatedOn are aliases with those same values.
 */
namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes
{
    public enum DocumentOrdering
    {
        ByName,
        BySize,
        ByCreatedDate,
        Name = ByName,
        Size = BySize,
        CreatedOn = ByCreatedDate
    }
}
