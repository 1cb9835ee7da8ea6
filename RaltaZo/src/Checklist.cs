/*
 * Models an entity keyed by ChecklistID that owns a TrackableCollection of Pt_Checklists and keeps
 * both ends of that link in step. Adding to or removing from the collection fires
 * FixupPt_Checklists. That handler sets or clears each item's Checklist reference and, while this
 * object is tracking, starts tracking new items and reports the change to this object's
 * ChangeTracker. A change to Deleted empties the collection through ClearNavigationProperties.
 * While deserializing, the fixup is skipped, and tracking is switched on once the object is
 * complete.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// KnownType lets the data-contract serializer accept Pt_Checklists instances that it meets
    /// inside the collection.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Pt_Checklists))]
    public class Checklist : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int ChecklistID
        {
            get { return _checklistID; }
            set
            {
                // Writing the same key again does nothing and cannot throw.
                if (_checklistID != value)
                {
                    // A tracked key is frozen unless the object is Added. For example, an
                    // Unchanged checklist with ID 3 throws when set to 4.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'ChecklistID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _checklistID = value;
                    OnPropertyChanged("ChecklistID");
                }
            }
        }
        private int _checklistID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<Pt_Checklists> Pt_Checklists
        {
            get
            {
                // The collection is created lazily with the fixup handler already attached, so
                // items added to the instance returned here get linked back to this checklist.
                if (_pt_Checklists == null)
                {
                    _pt_Checklists = new TrackableCollection<Pt_Checklists>();
                    _pt_Checklists.CollectionChanged += FixupPt_Checklists;
                }
                return _pt_Checklists;
            }
            set
            {
                // Assigning the instance already held does nothing. A different collection can be
                // swapped in only while tracking is off.
                if (!ReferenceEquals(_pt_Checklists, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler moves from the old collection to the new one. Items already
                    // inside the assigned collection raise no CollectionChanged here, so they are
                    // neither linked back nor recorded.
                    if (_pt_Checklists != null)
                    {
                        _pt_Checklists.CollectionChanged -= FixupPt_Checklists;
                    }
                    _pt_Checklists = value;
                    if (_pt_Checklists != null)
                    {
                        _pt_Checklists.CollectionChanged += FixupPt_Checklists;
                    }
                    // Notification goes through OnNavigationPropertyChanged, so swapping
                    // collections doesn't mark this checklist Modified.
                    OnNavigationPropertyChanged("Pt_Checklists");
                }
            }
        }
        private TrackableCollection<Pt_Checklists> _pt_Checklists;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Added and Deleted are kept, and any other state becomes Modified, even while
            // tracking is off.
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
        /// Notifies listeners without touching the tracker state.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Subscribers reach this event only through an INotifyPropertyChanged reference, because
        /// it is implemented explicitly.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;

        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Created on first read, so the getter never returns null and the Deleted handler
                // is attached from the start.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Detaches from the outgoing tracker so its state changes stop reaching this
                // object.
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

        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // Only the Deleted transition clears the collection; every other state change is
            // ignored here.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // Tracking turns on only after the whole graph is read, so from then on key changes
            // and collection swaps are checked.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            // Reading Pt_Checklists creates the collection if needed, so this call has a
            // collection to clear even if none was assigned.
            Pt_Checklists.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupPt_Checklists(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Skipped during deserialization, so rebuilding the graph from the stream sets no
            // back-references and records nothing as a change.
            if (IsDeserializing)
            {
                return;
            }

            // New items are handled before old ones. In a replace, the incoming item is linked
            // first and the outgoing one is unlinked afterwards.
            if (e.NewItems != null)
            {
                foreach (Pt_Checklists item in e.NewItems)
                {
                    item.Checklist = this;
                    // Only a tracking checklist records the addition. An untracked item is started
                    // first, so it is already tracking when it is recorded under the name
                    // "Pt_Checklists".
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Checklists", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Pt_Checklists item in e.OldItems)
                {
                    // The back-reference is cleared only if it still points here, so an item
                    // already moved to another checklist keeps its new owner.
                    if (ReferenceEquals(item.Checklist, this))
                    {
                        item.Checklist = null;
                    }
                    // Removals are recorded only while tracking is on. Otherwise the item is
                    // simply detached.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Checklists", item);
                    }
                }
            }
        }

        #endregion
    }
}
