/*
 * Defines a serializable entity that belongs to one ForeignDataSet, held both as the integer key
 * ForeignDataSetID and as a ForeignDataSet reference, and keeps both in step with the set's
 * ForeignDataValues collection. Assigning the reference runs FixupForeignDataSet, which moves this
 * object from the old set's collection to the new one, copies the set's ID into the key, and
 * records the previous reference with the tracker. Assigning a key that no longer matches the
 * referenced set drops the reference. A lazily built tracker marks the object Modified on scalar
 * edits and clears the reference when the object is marked Deleted.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(ForeignDataSet))]
    public class ForeignDataValue : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int ForeignDataValueID
        {
            get { return _foreignDataValueID; }
            set
            {
                if (_foreignDataValueID != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'ForeignDataValueID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _foreignDataValueID = value;
                    OnPropertyChanged("ForeignDataValueID");
                }
            }
        }
        private int _foreignDataValueID;

        [DataMember]
        public int ForeignDataSetID
        {
            get { return _foreignDataSetID; }
            set
            {
                if (_foreignDataSetID != value)
                {
                    // The current key is handed to the tracker before the field is overwritten, so
                    // the value from before this edit is what gets recorded.
                    ChangeTracker.RecordOriginalValue("ForeignDataSetID", _foreignDataSetID);
                    // While deserializing, the key and the reference can arrive in either order,
                    // so they are not cross-checked; otherwise a mismatch detaches the reference,
                    // e.g. key 5 assigned while ForeignDataSet has ID 3 sets ForeignDataSet to
                    // null, which also takes this object out of that set's collection.
                    if (!IsDeserializing)
                    {
                        if (this.ForeignDataSet != null && this.ForeignDataSet.ForeignDataSetID != value)
                        {
                            this.ForeignDataSet = null;
                        }
                    }
                    _foreignDataSetID = value;
                    OnPropertyChanged("ForeignDataSetID");
                }
            }
        }
        private int _foreignDataSetID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public ForeignDataSet ForeignDataSet
        {
            get { return _foreignDataSet; }
            set
            {
                // Reference comparison means reassigning the same instance is a no-op, while a
                // different instance with the same ID still runs the fixup.
                if (!ReferenceEquals(_foreignDataSet, value))
                {
                    var previousValue = _foreignDataSet;
                    _foreignDataSet = value;
                    // The field is assigned before the fixup so FixupForeignDataSet reads the new
                    // set through the property and gets the old one as its argument.
                    FixupForeignDataSet(previousValue);
                    // Changing the reference raises the event without marking the object Modified;
                    // the key assignment made inside the fixup is what does that.
                    OnNavigationPropertyChanged("ForeignDataSet");
                }
            }
        }
        private ForeignDataSet _foreignDataSet;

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
            // Assigning null runs the fixup, which removes this object from its set's collection;
            // the key keeps its last value.
            ForeignDataSet = null;
        }

        #endregion

        #region Association Fixup

        private void FixupForeignDataSet(ForeignDataSet previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // Leaving the old set first keeps this object from appearing in two sets' collections
            // at once.
            if (previousValue != null && previousValue.ForeignDataValues.Contains(this))
            {
                previousValue.ForeignDataValues.Remove(this);
            }

            if (ForeignDataSet != null)
            {
                // The Contains check prevents a duplicate entry when this object is already in the
                // new set's collection.
                if (!ForeignDataSet.ForeignDataValues.Contains(this))
                {
                    ForeignDataSet.ForeignDataValues.Add(this);
                }
                // The key is synced through its setter, whose mismatch check passes because the
                // IDs now agree, and which records the old key and marks the object Modified.
                if (ForeignDataSetID != ForeignDataSet.ForeignDataSetID)
                {
                    ForeignDataSetID = ForeignDataSet.ForeignDataSetID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the new reference is the one recorded as original, the change has been undone
                // and the entry is dropped; e.g. A to B records A, then B back to A finds A and
                // removes it. Any other change records the previous reference.
                if (ChangeTracker.OriginalValues.ContainsKey("ForeignDataSet")
                    && (ChangeTracker.OriginalValues["ForeignDataSet"] == ForeignDataSet))
                {
                    ChangeTracker.OriginalValues.Remove("ForeignDataSet");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("ForeignDataSet", previousValue);
                }
                // Tracking spreads to a newly linked set that was untracked, so its later edits
                // are recorded as well.
                if (ForeignDataSet != null && !ForeignDataSet.ChangeTracker.ChangeTrackingEnabled)
                {
                    ForeignDataSet.StartTracking();
                }
            }
        }

        #endregion
    }
}
