/*
 * Holds one serializable, self-tracking record keyed by EncounterTypeID that owns a collection of
 * PatientVisit objects and keeps both ends of that one-to-many link in step. Adding or removing a
 * visit in PatientVisits raises CollectionChanged, which FixupPatientVisits uses to set or clear
 * each visit's EncounterType and, while tracking is on, to log the change in the shared
 * ObjectChangeTracker. Key edits go through OnPropertyChanged, which moves the tracker state to
 * Modified, and a move to Deleted empties the collection. The serialization callbacks set
 * IsDeserializing during loading to suppress fixup, then switch tracking on once loading ends.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// IsReference = true makes the data contract serializer keep object identity, so a visit that
    /// points back here is written once instead of being followed in a loop; KnownType lets
    /// PatientVisit objects appear in the graph.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(PatientVisit))]
    public class EncounterType : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int EncounterTypeID
        {
            get { return _encounterTypeID; }
            set
            {
                // Assigning the current value does nothing, so it neither throws nor marks the
                // object Modified.
                if (_encounterTypeID != value)
                {
                    // Key edits are allowed only before tracking starts or while the object is
                    // Added; for example, a tracked Unchanged object with ID 5 throws when it is
                    // set to 6.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'EncounterTypeID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _encounterTypeID = value;
                    OnPropertyChanged("EncounterTypeID");
                }
            }
        }
        private int _encounterTypeID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<PatientVisit> PatientVisits
        {
            get
            {
                // The collection is created on first read, so the getter never returns null and
                // the collection it returns is wired to FixupPatientVisits.
                if (_patientVisits == null)
                {
                    _patientVisits = new TrackableCollection<PatientVisit>();
                    _patientVisits.CollectionChanged += FixupPatientVisits;
                }
                return _patientVisits;
            }
            set
            {
                if (!ReferenceEquals(_patientVisits, value))
                {
                    // The whole collection can be swapped only while tracking is off, because a
                    // replacement bypasses FixupPatientVisits and no per-item additions or
                    // removals would be recorded.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler moves with the collection, so later edits to a discarded
                    // collection no longer reach this object.
                    if (_patientVisits != null)
                    {
                        _patientVisits.CollectionChanged -= FixupPatientVisits;
                    }
                    _patientVisits = value;
                    if (_patientVisits != null)
                    {
                        _patientVisits.CollectionChanged += FixupPatientVisits;
                    }
                    OnNavigationPropertyChanged("PatientVisits");
                }
            }
        }
        private TrackableCollection<PatientVisit> _patientVisits;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Added and Deleted are left as they are, so a new or deleted object is never
            // downgraded to Modified; any other state becomes Modified.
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
        /// Navigation changes only notify listeners and leave the state alone, because link changes
        /// are recorded per item through the tracker instead.
        /// </summary>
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
                // The tracker is created lazily and subscribed immediately, so a move to Deleted
                // reaches HandleObjectStateChanging.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The subscription moves onto a replacement tracker, such as one assigned by the
                // serializer, so the Deleted hook keeps working.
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
            // Only the move to Deleted is handled; the visits are cleared through the collection,
            // so its CollectionChanged handler gets the chance to unlink them.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // This is set as loading begins, so the serializer's adds to PatientVisits do not
            // rewrite back-references or record additions.
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // Tracking starts only after the whole object is loaded, so from then on edits are
            // recorded but the load itself is not.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            PatientVisits.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupPatientVisits(object sender, NotifyCollectionChangedEventArgs e)
        {
            // During loading, the serializer restores both ends of the link itself, so fixup is
            // skipped.
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (PatientVisit item in e.NewItems)
                {
                    // Each new visit is pointed back at this object, keeping the visit's reference
                    // and this collection in agreement.
                    item.EncounterType = this;
                    // Tracking spreads along the link: a visit added to a tracked owner starts
                    // tracking too, and the addition is logged under the PatientVisits name.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("PatientVisits", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (PatientVisit item in e.OldItems)
                {
                    // The back-reference is cleared only if it still points here, so a visit
                    // already moved to another EncounterType keeps its new owner.
                    if (ReferenceEquals(item.EncounterType, this))
                    {
                        item.EncounterType = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("PatientVisits", item);
                    }
                }
            }
        }

        #endregion
    }
}
