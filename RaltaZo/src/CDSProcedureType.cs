/*
 * Holds an integer key plus a collection of CDSAbxSelection items and keeps both sides of that
 * one-to-many link in step while recording changes in an ObjectChangeTracker. A CollectionChanged
 * event from CDSAbxSelections is handled by FixupCDSAbxSelections, which sets or clears each
 * item's CDSProcedureType and, when tracking is on, logs the addition or removal. A move to
 * Deleted clears the collection through ClearNavigationProperties, and IsDeserializing suppresses
 * fixup while the serializer is filling the object.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// KnownType lets the data-contract serializer accept CDSAbxSelection instances in the
    /// serialized collection; IsReference keeps shared instances as one object across a round trip.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(CDSAbxSelection))]
    public class CDSProcedureType : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int CDSProcedureTypeID
        {
            get { return _cDSProcedureTypeID; }
            set
            {
                if (_cDSProcedureTypeID != value)
                {
                    // Example: tracked and in state Modified, setting the key from 3 to 4 throws;
                    // the same call on an Added or untracked object stores 4.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'CDSProcedureTypeID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _cDSProcedureTypeID = value;
                    OnPropertyChanged("CDSProcedureTypeID");
                }
            }
        }
        private int _cDSProcedureTypeID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<CDSAbxSelection> CDSAbxSelections
        {
            get
            {
                // Lazily created and wired to the fixup handler, so reads never return null and
                // items added through the getter are linked back to this object.
                if (_cDSAbxSelections == null)
                {
                    _cDSAbxSelections = new TrackableCollection<CDSAbxSelection>();
                    _cDSAbxSelections.CollectionChanged += FixupCDSAbxSelections;
                }
                return _cDSAbxSelections;
            }
            set
            {
                // Assigning the same instance is a no-op even when tracked; a different collection
                // can be swapped in only while tracking is off, otherwise
                // InvalidOperationException is thrown.
                if (!ReferenceEquals(_cDSAbxSelections, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler is moved to the new collection so later edits to the replaced
                    // one no longer touch this object. Null is accepted; the next read creates an
                    // empty collection.
                    if (_cDSAbxSelections != null)
                    {
                        _cDSAbxSelections.CollectionChanged -= FixupCDSAbxSelections;
                    }
                    _cDSAbxSelections = value;
                    if (_cDSAbxSelections != null)
                    {
                        _cDSAbxSelections.CollectionChanged += FixupCDSAbxSelections;
                    }
                    // Replacing the collection notifies listeners but leaves the tracker state
                    // unchanged.
                    OnNavigationPropertyChanged("CDSAbxSelections");
                }
            }
        }
        private TrackableCollection<CDSAbxSelection> _cDSAbxSelections;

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
            // Goes through the getter, so a null field is replaced by an empty collection before
            // clearing; any change event the clear raises goes to FixupCDSAbxSelections.
            CDSAbxSelections.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupCDSAbxSelections(object sender, NotifyCollectionChangedEventArgs e)
        {
            // While deserializing, items are left as read: no back-reference is set and nothing is
            // recorded as added or removed.
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (CDSAbxSelection item in e.NewItems)
                {
                    // Points the item back at this object so both ends of the link agree.
                    item.CDSProcedureType = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // An item joining a tracked parent starts tracking too, then its addition
                        // is recorded under the property name. Example: untracked S added to
                        // tracked T gets S.CDSProcedureType = T, then S.StartTracking(), then
                        // RecordAdditionToCollectionProperties("CDSAbxSelections", S).
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("CDSAbxSelections", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (CDSAbxSelection item in e.OldItems)
                {
                    // The back-reference is cleared only if it still points here, so an item
                    // already moved to another parent keeps that parent.
                    if (ReferenceEquals(item.CDSProcedureType, this))
                    {
                        item.CDSProcedureType = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // Removal is recorded whether or not the item's own back-reference was
                        // cleared.
                        ChangeTracker.RecordRemovalFromCollectionProperties("CDSAbxSelections", item);
                    }
                }
            }
        }

        #endregion
    }
}
