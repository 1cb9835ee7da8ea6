/*
 * Keeps integer-keyed records with Abbreviation and Description, plus six collections of dependent
 * entities whose members point back to this record. Two of the types have two collections each:
 * Pt_Guarantors and Pt_Insurances reach this record through USStateCode or USStateCode1, depending
 * on the collection. Each collection is created lazily and wired to a fixup handler. The handler
 * sets or clears the item's back reference and, while tracking is on, starts tracking the item and
 * reports the addition or removal to this record's ChangeTracker. A move to Deleted clears all six
 * collections. Fixups are suppressed while IsDeserializing is true, and tracking is enabled once
 * deserialization completes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// The KnownType entries let the serializer handle the four dependent types reached through the
    /// collections; IsReference keeps shared instances as single objects, which matters because
    /// items point back here.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Patient))]
    [KnownType(typeof(Pt_Guarantors))]
    [KnownType(typeof(Pt_Insurances))]
    [KnownType(typeof(Pt_NextOfKins))]
    public class USStateCode : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int USStateID
        {
            get { return _uSStateID; }
            set
            {
                // Writing the same key again returns early, so it never throws and never marks the
                // record Modified.
                if (_uSStateID != value)
                {
                    // Example: a tracked record in the Unchanged state with key 12 throws when set
                    // to 13; only untracked or Added records may change their key.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'USStateID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _uSStateID = value;
                    OnPropertyChanged("USStateID");
                }
            }
        }
        private int _uSStateID;

        [DataMember]
        public string Abbreviation
        {
            get { return _abbreviation; }
            set
            {
                // String comparison is by value, so setting an equal string raises no
                // notification. A real change goes through OnPropertyChanged, which can move an
                // Unchanged record to Modified.
                if (_abbreviation != value)
                {
                    _abbreviation = value;
                    OnPropertyChanged("Abbreviation");
                }
            }
        }
        private string _abbreviation;

        [DataMember]
        public string Description
        {
            get { return _description; }
            set
            {
                // Same pattern as Abbreviation: a change of text marks the record Modified unless
                // it is Added or Deleted.
                if (_description != value)
                {
                    _description = value;
                    OnPropertyChanged("Description");
                }
            }
        }
        private string _description;

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<Patient> Patients
        {
            get
            {
                // The first read creates an empty collection and attaches FixupPatients, so items
                // added later get their back reference set.
                if (_patients == null)
                {
                    _patients = new TrackableCollection<Patient>();
                    _patients.CollectionChanged += FixupPatients;
                }
                return _patients;
            }
            set
            {
                // Assigning the same instance is a no-op, so the tracking check is skipped when
                // the value does not change.
                if (!ReferenceEquals(_patients, value))
                {
                    // Swapping the whole collection is refused while tracking is on, so a
                    // collection can be replaced only when tracking is off, for example before
                    // tracking starts.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler moves from the old instance to the new one, so edits to a
                    // discarded collection no longer reach this record. Items already in the new
                    // collection are not fixed up, because no CollectionChanged event is raised
                    // for them.
                    if (_patients != null)
                    {
                        _patients.CollectionChanged -= FixupPatients;
                    }
                    _patients = value;
                    if (_patients != null)
                    {
                        _patients.CollectionChanged += FixupPatients;
                    }
                    // A collection swap raises a navigation notification only and does not mark
                    // the record Modified.
                    OnNavigationPropertyChanged("Patients");
                }
            }
        }
        private TrackableCollection<Patient> _patients;

        [DataMember]
        public TrackableCollection<Pt_Guarantors> Pt_Guarantors
        {
            get
            {
                if (_pt_Guarantors == null)
                {
                    // Lazy creation with FixupPt_Guarantors attached; items here are linked
                    // through their USStateCode reference.
                    _pt_Guarantors = new TrackableCollection<Pt_Guarantors>();
                    _pt_Guarantors.CollectionChanged += FixupPt_Guarantors;
                }
                return _pt_Guarantors;
            }
            set
            {
                // Replacing the collection follows the same rule as Patients: refused while
                // tracking is on, otherwise the handler is moved to the new instance.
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
        /// Second collection of the same item type; its handler links items through USStateCode1
        /// instead of USStateCode, so one guarantor can belong to two different records through the
        /// two links.
        /// </summary>
        [DataMember]
        public TrackableCollection<Pt_Guarantors> Pt_Guarantors1
        {
            get
            {
                if (_pt_Guarantors1 == null)
                {
                    _pt_Guarantors1 = new TrackableCollection<Pt_Guarantors>();
                    _pt_Guarantors1.CollectionChanged += FixupPt_Guarantors1;
                }
                return _pt_Guarantors1;
            }
            set
            {
                // The setter is refused while tracking is on, and the handler subscription follows
                // the assigned instance.
                if (!ReferenceEquals(_pt_Guarantors1, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Guarantors1 != null)
                    {
                        _pt_Guarantors1.CollectionChanged -= FixupPt_Guarantors1;
                    }
                    _pt_Guarantors1 = value;
                    if (_pt_Guarantors1 != null)
                    {
                        _pt_Guarantors1.CollectionChanged += FixupPt_Guarantors1;
                    }
                    OnNavigationPropertyChanged("Pt_Guarantors1");
                }
            }
        }
        private TrackableCollection<Pt_Guarantors> _pt_Guarantors1;

        [DataMember]
        public TrackableCollection<Pt_Insurances> Pt_Insurances
        {
            get
            {
                if (_pt_Insurances == null)
                {
                    // Items added here get their USStateCode reference set by FixupPt_Insurances.
                    _pt_Insurances = new TrackableCollection<Pt_Insurances>();
                    _pt_Insurances.CollectionChanged += FixupPt_Insurances;
                }
                return _pt_Insurances;
            }
            set
            {
                // The collection may be replaced only while tracking is off; the fixup
                // subscription moves to the new instance.
                if (!ReferenceEquals(_pt_Insurances, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Insurances != null)
                    {
                        _pt_Insurances.CollectionChanged -= FixupPt_Insurances;
                    }
                    _pt_Insurances = value;
                    if (_pt_Insurances != null)
                    {
                        _pt_Insurances.CollectionChanged += FixupPt_Insurances;
                    }
                    OnNavigationPropertyChanged("Pt_Insurances");
                }
            }
        }
        private TrackableCollection<Pt_Insurances> _pt_Insurances;

        /// <summary>
        /// Parallel to Pt_Insurances, but its fixup uses USStateCode1, so the two collections stay
        /// independent links.
        /// </summary>
        [DataMember]
        public TrackableCollection<Pt_Insurances> Pt_Insurances1
        {
            get
            {
                if (_pt_Insurances1 == null)
                {
                    _pt_Insurances1 = new TrackableCollection<Pt_Insurances>();
                    _pt_Insurances1.CollectionChanged += FixupPt_Insurances1;
                }
                return _pt_Insurances1;
            }
            set
            {
                // Swapping is blocked while tracking is on; otherwise the handler is unhooked from
                // the old instance and hooked to the new one.
                if (!ReferenceEquals(_pt_Insurances1, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Insurances1 != null)
                    {
                        _pt_Insurances1.CollectionChanged -= FixupPt_Insurances1;
                    }
                    _pt_Insurances1 = value;
                    if (_pt_Insurances1 != null)
                    {
                        _pt_Insurances1.CollectionChanged += FixupPt_Insurances1;
                    }
                    OnNavigationPropertyChanged("Pt_Insurances1");
                }
            }
        }
        private TrackableCollection<Pt_Insurances> _pt_Insurances1;

        [DataMember]
        public TrackableCollection<Pt_NextOfKins> Pt_NextOfKins
        {
            get
            {
                if (_pt_NextOfKins == null)
                {
                    // Items added here are linked back through their USStateCode reference by
                    // FixupPt_NextOfKins.
                    _pt_NextOfKins = new TrackableCollection<Pt_NextOfKins>();
                    _pt_NextOfKins.CollectionChanged += FixupPt_NextOfKins;
                }
                return _pt_NextOfKins;
            }
            set
            {
                // The same replacement rule as the other collections applies: refused while
                // tracking is on, and the handler moves with the instance.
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

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Only primitive setters reach this method, so primitive edits move an Unchanged
            // record to Modified, while Added and Deleted states are kept.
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
        /// Used by the collection setters; it notifies without changing the tracker state.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Explicit implementation, so subscribers need an INotifyPropertyChanged reference to
        /// attach.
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
                // The getter never returns null; the first read creates a tracker and hooks the
                // Deleted handler.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Unhooks from the old tracker before taking the new one, so a discarded tracker
                // can no longer clear this record's collections.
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
            // When the record is about to become Deleted, its collections are emptied; other
            // transitions leave them alone.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// While true, every fixup handler below returns at once, so items read from the stream
        /// keep the references they were serialized with and no additions are recorded.
        /// </summary>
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
            // Tracking starts only after all collections have been read, so the collection
            // setters, which refuse to run while tracking is on, can still be called during
            // reading.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Runs on the transition to Deleted. Each Clear calls the collection getter, which creates
        /// an empty collection if none exists, and then empties the collection.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Patients.Clear();
            Pt_Guarantors.Clear();
            Pt_Guarantors1.Clear();
            Pt_Insurances.Clear();
            Pt_Insurances1.Clear();
            Pt_NextOfKins.Clear();
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// Keeps each Patient's USStateCode in step with membership in Patients and, while tracking
        /// is on, reports the membership change to this record's tracker.
        /// </summary>
        private void FixupPatients(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                // Each added item is pointed at this record first; tracking work follows only if
                // this record is tracked.
                foreach (Patient item in e.NewItems)
                {
                    item.USStateCode = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // An untracked item is started before the addition is recorded, so the
                        // item and this record are tracked together.
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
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
                    // The reference is cleared only if it still points here. If the item was
                    // already moved to another record, that newer link is kept.
                    if (ReferenceEquals(item.USStateCode, this))
                    {
                        item.USStateCode = null;
                    }
                    // Removals are reported to the tracker only while tracking is on; otherwise
                    // the back reference is the only thing updated.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Patients", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same fixup as Patients, applied to guarantors through their USStateCode reference and
        /// recorded under "Pt_Guarantors".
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
                    item.USStateCode = this;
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
                    // The guard keeps a guarantor that now points to another record from being cut
                    // loose by its removal here.
                    if (ReferenceEquals(item.USStateCode, this))
                    {
                        item.USStateCode = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Guarantors", item);
                    }
                }
            }
        }

        /// <summary>
        /// Handles the second guarantor collection; it uses USStateCode1, so it never disturbs the
        /// link kept by FixupPt_Guarantors.
        /// </summary>
        private void FixupPt_Guarantors1(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_Guarantors item in e.NewItems)
                {
                    item.USStateCode1 = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Guarantors1", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Pt_Guarantors item in e.OldItems)
                {
                    // USStateCode1 is cleared only if it still refers to this record.
                    if (ReferenceEquals(item.USStateCode1, this))
                    {
                        item.USStateCode1 = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Guarantors1", item);
                    }
                }
            }
        }

        /// <summary>
        /// Links insurances through USStateCode and records changes under "Pt_Insurances" while
        /// tracking is on.
        /// </summary>
        private void FixupPt_Insurances(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_Insurances item in e.NewItems)
                {
                    item.USStateCode = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Insurances", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Pt_Insurances item in e.OldItems)
                {
                    // The back reference is cleared only if it still points at this record.
                    if (ReferenceEquals(item.USStateCode, this))
                    {
                        item.USStateCode = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Insurances", item);
                    }
                }
            }
        }

        /// <summary>
        /// Second insurance link: same steps, but using USStateCode1 and the name "Pt_Insurances1".
        /// </summary>
        private void FixupPt_Insurances1(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_Insurances item in e.NewItems)
                {
                    item.USStateCode1 = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Insurances1", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Pt_Insurances item in e.OldItems)
                {
                    // Leaves USStateCode1 alone if it already refers to another record.
                    if (ReferenceEquals(item.USStateCode1, this))
                    {
                        item.USStateCode1 = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Insurances1", item);
                    }
                }
            }
        }

        /// <summary>
        /// Links next-of-kin items through USStateCode and records changes under "Pt_NextOfKins"
        /// while tracking is on.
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
                    item.USStateCode = this;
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
                    // The item's reference is nulled only if it still targets this record, so a
                    // reassigned item keeps its new link.
                    if (ReferenceEquals(item.USStateCode, this))
                    {
                        item.USStateCode = null;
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
