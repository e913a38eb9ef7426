/*
 * Declares one read-only boolean flag, BelnoRen, for implementers to expose.
 */
namespace PelvaVio.Shared.BusinessObjects
{
    public interface IAffiliateCode
    {
        bool BelnoRen { get; }
    }
}
