using PelvaVio.Client.DataModel.Notification;

namespace PelvaVio.Client.DataModel
{
	/// <summary>
	/// What happened to an item of the vault, as RestObjectChange.Type gives it (the activity log's
	/// event category).
	/// </summary>
	public static class CollectionChangeAction
	{
		public const int Create = ActivityLogEventCategory.CategoryCreate;
		public const int Update = ActivityLogEventCategory.CategoryUpdate;
		public const int Delete = ActivityLogEventCategory.CategoryDelete;
	}
}
