/*
 * Holds a serializable entity with an integer key and a one-to-many collection of Pt_Procedures
 * items, and keeps both ends of that link in step. The collection is built lazily. Its
 * CollectionChanged event drives FixupPt_Procedures, which points each added item's Procedure at
 * this object and detaches removed items. When tracking is on, the fixup also records those
 * additions and removals on the change tracker. Key edits use the same tracker-state guard and
 * Modified marking as other primitive properties, and a move to Deleted empties the collection
 * through ClearNavigationProperties.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(Pt_Procedures))]
    public class Procedure : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int ProcedureID
        {
            get { return _procedureID; }
            set
            {
                if (_procedureID != value)
                {
                    // A tracked object that is no longer Added cannot take a new key. Untracked or
                    // Added objects can, for instance while a new procedure is being built.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'ProcedureID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _procedureID = value;
                    OnPropertyChanged("ProcedureID");
                }
            }
        }
        private int _procedureID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<Pt_Procedures> Pt_Procedures
        {
            get
            {
                if (_pt_Procedures == null)
                {
                    // The collection is created on first read and wired to FixupPt_Procedures
                    // right away. Items added through the getter are therefore linked back without
                    // any further call.
                    _pt_Procedures = new TrackableCollection<Pt_Procedures>();
                    _pt_Procedures.CollectionChanged += FixupPt_Procedures;
                }
                return _pt_Procedures;
            }
            set
            {
                if (!ReferenceEquals(_pt_Procedures, value))
                {
                    // No fixup runs for the items of either the outgoing or the incoming
                    // collection. For that reason, replacing the whole collection is allowed only
                    // while tracking is off.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Procedures != null)
                    {
                        // The handler is moved from the old collection to the new one, so that
                        // only the collection currently held drives fixups.
                        _pt_Procedures.CollectionChanged -= FixupPt_Procedures;
                    }
                    _pt_Procedures = value;
                    if (_pt_Procedures != null)
                    {
                        _pt_Procedures.CollectionChanged += FixupPt_Procedures;
                    }
                    // Replacing the collection notifies listeners but, unlike a primitive change,
                    // leaves the tracker state untouched.
                    OnNavigationPropertyChanged("Pt_Procedures");
                }
            }
        }
        private TrackableCollection<Pt_Procedures> _pt_Procedures;

        #endregion

        #region ChangeTracking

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

        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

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

        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // Only a transition to Deleted clears navigation; other state changes pass through
            // without effect.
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
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            // This runs when the tracker moves to Deleted and empties the collection through the
            // collection's own Clear.
            Pt_Procedures.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupPt_Procedures(object sender, NotifyCollectionChangedEventArgs e)
        {
            // While the serializer is filling the object, nothing is relinked or recorded, and the
            // collection is taken exactly as read.
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_Procedures item in e.NewItems)
                {
                    // Each new item is pointed back at this procedure. With tracking on, an item
                    // that is not yet tracked is started first, and the addition is then recorded
                    // under the name Pt_Procedures.
                    item.Procedure = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Procedures", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Pt_Procedures item in e.OldItems)
                {
                    // An old item is detached only if it still points here, so an item already
                    // reassigned to another procedure keeps that link. With tracking on, the
                    // removal is recorded either way.
                    if (ReferenceEquals(item.Procedure, this))
                    {
                        item.Procedure = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Procedures", item);
                    }
                }
            }
        }

        #endregion
    }
}
