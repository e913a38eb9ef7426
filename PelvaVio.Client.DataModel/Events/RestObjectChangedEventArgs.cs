/*
 * Turns activity-log updates into RestObjectChange records and publishes batches of them on the
 * event broker under EventTopic. Each change holds parsed ids for its parent, element and entity.
 * The event args copy the changes into a private list that subscribers can enumerate but not
 * modify.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelnoRen;
using PelvaVio.Client.DataModel.Notification;

namespace PelvaVio.Client.DataModel.Events
{
	public class RestObjectChange
	{
		public readonly int Type;
		public readonly BelnoRenId UniqueId;
		public readonly BelnoRenId UniqueIdChild;
		public readonly bool IsEntity;
		public readonly string EntityType;
		public readonly BelnoRenId UniqueEntityId;

		private BelnoRenId CreateId (string objectType, string uid)
		{
			// A null or empty uid yields null. With a null objectType, the uid must carry its own
			// "type:" prefix, or BelnoRenId throws ArgumentException.
			return string.IsNullOrEmpty (uid) ? null : new BelnoRenId(objectType, uid);
		}
		
		public RestObjectChange(ActivityLogUpdate update)
		{
			this.Type = update.EventCategory;
			this.UniqueId = update.ParentFolderIsVault ? CreateId (BelnoRenId.Vault, update.VaultId) : CreateId (null, update.ParentId);
			this.UniqueIdChild = CreateId (null, update.ElementId);
			this.IsEntity = update.IsEntity;
			this.EntityType = update.EntityType;
			this.UniqueEntityId = CreateId (BelnoRenId.Entity, update.EntityId);
		}
	}
	
	public class RestObjectChangedEventArgs : EventArgs, IEnumerable<RestObjectChange>
	{
		public const string EventTopic = "event://PelvaVio/RestObjectChangedEvent";

		private readonly List<RestObjectChange> _changes;

		public RestObjectChangedEventArgs(IEnumerable<RestObjectChange> changes)
		{
			// A null sequence becomes an empty list.
			_changes = new List<RestObjectChange>(changes ?? Enumerable.Empty<RestObjectChange>());
		}

		public IEnumerator<RestObjectChange> GetEnumerator()
		{
			return _changes.GetEnumerator();
		}
		
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return _changes.GetEnumerator();
		}
		
		public static void Publish(object sender, RestObjectChangedEventArgs details)
		{
			try
			{
				// Empty batches are not published. A missing event broker is ignored, which turns
				// publishing into a no-op.
				if (details._changes.Count > 0)
					ServiceManager.Instance.Get<PelvaVio.Core.EventBroker.IEventBroker>()
						.Publish<EventHandler<RestObjectChangedEventArgs>>(
							EventTopic, sender, details, true);
			}
			catch (BelnoRen.ServiceDoesNotExistException) {}
		}
	}
}
