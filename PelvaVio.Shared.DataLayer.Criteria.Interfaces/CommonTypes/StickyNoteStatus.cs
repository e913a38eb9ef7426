/*
 * Sticky note statuses; NotUrgent is an alias sharing Normal's value, 1.
 */
namespace PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes
{
    public enum StickyNoteStatus
    {
        None,
        Normal,
        Urgent,
        NotUrgent = Normal
    }
}
