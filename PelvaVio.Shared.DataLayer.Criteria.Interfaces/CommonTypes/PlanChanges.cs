/*
 * Kinds of plan change; default(PlanChanges) is Upgrade, since None is 2.
 */
namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes
{
    public enum PlanChanges
    {
        Upgrade,
        Downgrade,
        None,
        AddedAddOns,
        RemovedAddOns,
        Other
    }
}
