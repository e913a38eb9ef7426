namespace PelvaVio.Core.Constants
{
    /// <summary>
    /// Kind of an activity-log event, by number. The shared layer's smart enum of the same name
    /// casts its numeric ids straight to this type.
    /// </summary>
    public enum ActivityLogEventType
    {
    }
}
