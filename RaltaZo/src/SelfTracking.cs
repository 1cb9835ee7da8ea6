using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;

namespace RaltaZo
{
	/// <summary>
	/// Implemented by every self-tracking entity; the tracker holds its state and changes.
	/// </summary>
	public interface IObjectWithChangeTracker
	{
		ObjectChangeTracker ChangeTracker { get; }
	}

	[Flags]
	[DataContract]
	public enum ObjectState
	{
		[EnumMember]
		Unchanged = 0x1,
		[EnumMember]
		Added = 0x2,
		[EnumMember]
		Modified = 0x4,
		[EnumMember]
		Deleted = 0x8
	}

	/// <summary>
	/// Collection of related entities. Each item appears once, and Clear removes items one by one,
	/// so every removal reaches the owner's fixup and is logged in its tracker.
	/// </summary>
	public class TrackableCollection<T> : ObservableCollection<T>
	{
		protected override void ClearItems()
		{
			new List<T>(this).ForEach(t => Remove(t));
		}

		protected override void InsertItem(int index, T item)
		{
			if (!this.Contains(item))
			{
				base.InsertItem(index, item);
			}
		}
	}

	public static class ObjectWithChangeTrackerExtensions
	{
		/// <summary>
		/// Turns tracking on and sets the state to Deleted; the entity's own handler then clears
		/// its navigation properties and cascades to its dependents.
		/// </summary>
		public static T MarkAsDeleted<T>(this T trackingItem) where T : IObjectWithChangeTracker
		{
			if (trackingItem == null)
			{
				throw new ArgumentNullException("trackingItem");
			}

			trackingItem.ChangeTracker.ChangeTrackingEnabled = true;
			trackingItem.ChangeTracker.State = ObjectState.Deleted;
			return trackingItem;
		}

		public static T MarkAsUnchanged<T>(this T trackingItem) where T : IObjectWithChangeTracker
		{
			if (trackingItem == null)
			{
				throw new ArgumentNullException("trackingItem");
			}

			trackingItem.ChangeTracker.ChangeTrackingEnabled = true;
			trackingItem.ChangeTracker.State = ObjectState.Unchanged;
			return trackingItem;
		}

		/// <summary>
		/// From here on, property edits change the state and keep original values, and collection
		/// additions and removals are logged.
		/// </summary>
		public static void StartTracking(this IObjectWithChangeTracker trackingItem)
		{
			if (trackingItem == null)
			{
				throw new ArgumentNullException("trackingItem");
			}

			trackingItem.ChangeTracker.ChangeTrackingEnabled = true;
		}
	}

	public static class SelfTrackingEntitiesContextExtensions
	{
		/// <summary>
		/// Keeps, for each reference of an association that has no foreign key property, the key
		/// values of the related entity as read from the store (in ExtendedProperties, named
		/// "navigation.keyMember"), so they are known even when the related entity is not loaded.
		/// </summary>
		public static void StoreReferenceKeyValues(this ObjectContext context, IObjectWithChangeTracker entity)
		{
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}
			if (entity == null)
			{
				throw new ArgumentNullException("entity");
			}

			ObjectStateEntry entry;
			if (!context.ObjectStateManager.TryGetObjectStateEntry(entity, out entry) || entry.EntitySet == null)
			{
				return;
			}

			var relationshipManager = context.ObjectStateManager.GetRelationshipManager(entity);
			var entityType = (EntityType)entry.EntitySet.ElementType;
			foreach (NavigationProperty navigationProperty in entityType.NavigationProperties)
			{
				var association = navigationProperty.RelationshipType as AssociationType;
				if (association == null || association.IsForeignKey)
				{
					continue;
				}
				var reference = relationshipManager.GetRelatedEnd(navigationProperty.RelationshipType.FullName, navigationProperty.ToEndMember.Name) as EntityReference;
				if (reference == null || reference.EntityKey == null || reference.EntityKey.EntityKeyValues == null)
				{
					continue;
				}
				foreach (var keyValue in reference.EntityKey.EntityKeyValues)
				{
					entity.ChangeTracker.ExtendedProperties[navigationProperty.Name + "." + keyValue.Key] = keyValue.Value;
				}
			}
		}
	}
}
