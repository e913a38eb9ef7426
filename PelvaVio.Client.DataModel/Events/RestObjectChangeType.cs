using PelvaVio.Client.DataModel.Notification;

namespace PelvaVio.Client.DataModel.Events
{
    /// <summary>
    /// The kinds of RestObjectChange.Type, which holds the activity log's event category: a
    /// created item is a child added to its parent, an updated one is modified, a deleted one is a
    /// child removed.
    /// </summary>
    public static class RestObjectChangeType
    {
        public const int AddChild = ActivityLogEventCategory.CategoryCreate;
        public const int Modified = ActivityLogEventCategory.CategoryUpdate;
        public const int RemoveChild = ActivityLogEventCategory.CategoryDelete;
    }
}
