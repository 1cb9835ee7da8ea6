/*
 * Holds a record keyed by an integer ID that owns a collection of Patient objects, and keeps each
 * patient's Nationality reference in step with membership in that collection. The collection's
 * CollectionChanged event drives FixupPatients, which sets or clears each patient's
 * back-reference. While tracking is on, FixupPatients also logs additions and removals on the
 * change tracker. Moving to the Deleted state clears the collection. Fixup is suspended while
 * deserializing, and tracking turns on when deserialization completes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(Patient))]
    public class Nationality : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int NationalityID
        {
            get { return _nationalityID; }
            set
            {
                if (_nationalityID != value)
                {
                    // Once tracking is on, the ID may change only while the record is Added.
                    // Reassigning the same ID returns earlier without error.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'NationalityID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _nationalityID = value;
                    OnPropertyChanged("NationalityID");
                }
            }
        }
        private int _nationalityID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<Patient> Patients
        {
            get
            {
                // A lazily created collection is hooked to FixupPatients at once, so adding to it
                // already links each patient.
                if (_patients == null)
                {
                    _patients = new TrackableCollection<Patient>();
                    _patients.CollectionChanged += FixupPatients;
                }
                return _patients;
            }
            set
            {
                if (!ReferenceEquals(_patients, value))
                {
                    // With tracking on, swapping the collection throws, even for null. Edits must
                    // then go through Add and Remove so they are recorded.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_patients != null)
                    {
                        // Unhooking the old collection stops its later edits from still changing
                        // patients' Nationality.
                        _patients.CollectionChanged -= FixupPatients;
                    }
                    _patients = value;
                    if (_patients != null)
                    {
                        _patients.CollectionChanged += FixupPatients;
                    }
                    // Swapping the collection runs no fixup for its items, so their Nationality is
                    // left as it was.
                    OnNavigationPropertyChanged("Patients");
                }
            }
        }
        private TrackableCollection<Patient> _patients;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Added and Deleted stay as they are, and any other state turns Modified on a scalar
            // change. Navigation changes leave the state alone.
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
            // Deserialized records come back tracked, so later key edits are checked and
            // collection edits are recorded.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Patients.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupPatients(object sender, NotifyCollectionChangedEventArgs e)
        {
            // While deserializing, items are added without touching each patient, so links come
            // only from the serialized data.
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Patient item in e.NewItems)
                {
                    // Each added patient is pointed at this record, so adding to the collection is
                    // enough to link both sides.
                    item.Nationality = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            // An untracked patient starts tracking before its addition is
                            // recorded, so both ends are tracked together.
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Patients", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Patient item in e.OldItems)
                {
                    // A removed patient is unlinked only if it still points here. A patient
                    // already moved to another record keeps its new Nationality.
                    if (ReferenceEquals(item.Nationality, this))
                    {
                        item.Nationality = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // A removal is recorded only while this record's tracking is on. An
                        // untracked record just unlinks the patient.
                        ChangeTracker.RecordRemovalFromCollectionProperties("Patients", item);
                    }
                }
            }
        }

        #endregion
    }
}
