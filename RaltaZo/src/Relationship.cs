/*
 * Holds a relationship record with an integer key and two child collections, Pt_Guarantors and
 * Pt_NextOfKins, and keeps both sides of each association in step while recording changes for a
 * later save. Adding to or removing from either collection raises CollectionChanged into a fixup
 * handler. That handler sets or clears the child's Relationship back-reference and, when tracking
 * is on, logs the change in the ObjectChangeTracker. A transition to Deleted empties both
 * collections. While the object is being deserialized the fixups are skipped, and tracking is
 * switched on once reading finishes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// IsReference = true lets the serializer write a shared object once and refer back to it, so
    /// the cycles formed by child back-references can round-trip; the KnownType entries allow the
    /// child types inside the collections.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Pt_Guarantors))]
    [KnownType(typeof(Pt_NextOfKins))]
    public class Relationship : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        /// <summary>
        /// The key may change only while the object is untracked or still Added; a tracked object
        /// in any other state throws. Assigning the current value again returns early and never
        /// throws.
        /// </summary>
        [DataMember]
        public int RelationshipID
        {
            get { return _relationshipID; }
            set
            {
                if (_relationshipID != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'RelationshipID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _relationshipID = value;
                    OnPropertyChanged("RelationshipID");
                }
            }
        }
        private int _relationshipID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<Pt_Guarantors> Pt_Guarantors
        {
            // Created on first read and wired to its fixup handler, so the getter never returns
            // null and callers can add items straight away.
            get
            {
                if (_pt_Guarantors == null)
                {
                    _pt_Guarantors = new TrackableCollection<Pt_Guarantors>();
                    _pt_Guarantors.CollectionChanged += FixupPt_Guarantors;
                }
                return _pt_Guarantors;
            }
            // Swapping in a whole collection is allowed only while tracking is off, because items
            // arriving this way never pass through the fixup handler. The handler is moved from
            // the old instance to the new one. Assigning null is allowed, and the next read then
            // creates a fresh empty collection.
            set
            {
                if (!ReferenceEquals(_pt_Guarantors, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Guarantors != null)
                    {
                        _pt_Guarantors.CollectionChanged -= FixupPt_Guarantors;
                    }
                    _pt_Guarantors = value;
                    if (_pt_Guarantors != null)
                    {
                        _pt_Guarantors.CollectionChanged += FixupPt_Guarantors;
                    }
                    OnNavigationPropertyChanged("Pt_Guarantors");
                }
            }
        }
        private TrackableCollection<Pt_Guarantors> _pt_Guarantors;

        /// <summary>
        /// Follows the same lazy-creation and replacement rules as Pt_Guarantors, wired to
        /// FixupPt_NextOfKins.
        /// </summary>
        [DataMember]
        public TrackableCollection<Pt_NextOfKins> Pt_NextOfKins
        {
            get
            {
                if (_pt_NextOfKins == null)
                {
                    _pt_NextOfKins = new TrackableCollection<Pt_NextOfKins>();
                    _pt_NextOfKins.CollectionChanged += FixupPt_NextOfKins;
                }
                return _pt_NextOfKins;
            }
            set
            {
                if (!ReferenceEquals(_pt_NextOfKins, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_NextOfKins != null)
                    {
                        _pt_NextOfKins.CollectionChanged -= FixupPt_NextOfKins;
                    }
                    _pt_NextOfKins = value;
                    if (_pt_NextOfKins != null)
                    {
                        _pt_NextOfKins.CollectionChanged += FixupPt_NextOfKins;
                    }
                    OnNavigationPropertyChanged("Pt_NextOfKins");
                }
            }
        }
        private TrackableCollection<Pt_NextOfKins> _pt_NextOfKins;

        #endregion

        #region ChangeTracking

        /// <summary>
        /// A primitive change moves the object to Modified unless it is Added or Deleted, which
        /// keep their state. Listeners are notified after the state is updated.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Navigation changes only notify listeners and leave the object state alone; the fixup
        /// handlers do the recording.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Subscriptions are routed to the private event, so outside code reaches it only through
        /// the INotifyPropertyChanged interface.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;

        /// <summary>
        /// Lazily created like the collections. The setter, which the serializer also goes through,
        /// unhooks HandleObjectStateChanging from the old tracker before hooking it to the new one,
        /// so a replaced tracker no longer drives this object.
        /// </summary>
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                if(_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if(_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
            }
        }

        /// <summary>
        /// When the object is about to become Deleted, both child collections are emptied.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// True only between the two serialization callbacks below; the fixup handlers return
        /// immediately while it is set.
        /// </summary>
        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        /// <summary>
        /// Runs after every member has been read, so the values just loaded are not themselves
        /// logged as changes.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Pt_Guarantors.Clear();
            Pt_NextOfKins.Clear();
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// Each new item gets this object as its Relationship and, if tracking is on, starts
        /// tracking when needed and is logged as an addition. A removed item has its back-reference
        /// cleared only if it still points here, so an item already moved to another Relationship
        /// keeps its new parent. The removal is logged when tracking is on.
        /// </summary>
        private void FixupPt_Guarantors(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_Guarantors item in e.NewItems)
                {
                    item.Relationship = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Guarantors", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Pt_Guarantors item in e.OldItems)
                {
                    if (ReferenceEquals(item.Relationship, this))
                    {
                        item.Relationship = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Guarantors", item);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors FixupPt_Guarantors, logging under the "Pt_NextOfKins" name.
        /// </summary>
        private void FixupPt_NextOfKins(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_NextOfKins item in e.NewItems)
                {
                    item.Relationship = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_NextOfKins", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Pt_NextOfKins item in e.OldItems)
                {
                    if (ReferenceEquals(item.Relationship, this))
                    {
                        item.Relationship = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_NextOfKins", item);
                    }
                }
            }
        }

        #endregion
    }
}
