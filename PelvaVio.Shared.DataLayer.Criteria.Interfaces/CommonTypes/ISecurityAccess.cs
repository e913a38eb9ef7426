/*
 * Four separate flags for read, write, create and delete permission.
 */
namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes
{
    public interface ISecurityAccess
    {
        bool Read { get; }
        bool Write { get; }
        bool Create { get; }
        bool Delete { get; }
    }
}
