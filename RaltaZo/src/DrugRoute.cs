/*
 * Defines an integer-keyed entity with six child collections (DrugFormulations, DrugNDCs,
 * OrderDrugs, Pt_Medications, Pt_OrderDrugs, Pt_Vaccinations) whose members each carry a DrugRoute
 * back-reference. Every collection is built on first read with its own fixup handler. Outside
 * deserialization, that handler sets the back-reference on added children and clears it on removed
 * ones that still point here; with tracking on, it also starts tracking each new child and records
 * the change on ChangeTracker under the collection's name. Edits to the key move the tracker to
 * Modified, while swapping a collection only raises PropertyChanged. The tracker's Deleted
 * transition empties all six collections, and the deserialization callbacks suspend fixup while
 * members are read, then turn tracking on.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// IsReference = true keeps one instance per object in the serialized graph, which the two-way
    /// links between this route and its children need; each KnownType entry names a child type that
    /// may appear in that graph.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(DrugFormulation))]
    [KnownType(typeof(DrugNDC))]
    [KnownType(typeof(OrderDrug))]
    [KnownType(typeof(Pt_Medications))]
    [KnownType(typeof(Pt_OrderDrugs))]
    [KnownType(typeof(Pt_Vaccinations))]
    public class DrugRoute : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        /// <summary>
        /// Key property guarded by tracking state: the change is allowed when tracking is off or
        /// the object is Added, and refused otherwise. Equal values skip both the check and the
        /// notification.
        /// </summary>
        [DataMember]
        public int DrugRouteID
        {
            get { return _drugRouteID; }
            set
            {
                if (_drugRouteID != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        // Example: a route loaded and tracked in state Unchanged with DrugRouteID
                        // 3: setting 4 throws here and the field stays 3. A new route in state
                        // Added can change its ID freely.
                        throw new InvalidOperationException("The property 'DrugRouteID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _drugRouteID = value;
                    // An Unchanged or Modified route becomes Modified here; Added and Deleted are
                    // kept.
                    OnPropertyChanged("DrugRouteID");
                }
            }
        }
        private int _drugRouteID;

        #endregion

        #region Navigation Properties

        /// <summary>
        /// Lazy getter: the collection and its FixupDrugFormulations subscription are created
        /// together on first read. It never returns null, because a null field is replaced on the
        /// next read.
        /// </summary>
        [DataMember]
        public TrackableCollection<DrugFormulation> DrugFormulations
        {
            get
            {
                if (_drugFormulations == null)
                {
                    _drugFormulations = new TrackableCollection<DrugFormulation>();
                    _drugFormulations.CollectionChanged += FixupDrugFormulations;
                }
                return _drugFormulations;
            }
            set
            {
                if (!ReferenceEquals(_drugFormulations, value))
                {
                    // Whole-collection replacement is only for untracked objects; once tracking is
                    // on, children must be added to or removed from the existing instance.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // Unsubscribing from the old collection keeps a discarded instance from still
                    // writing back-references onto this route.
                    if (_drugFormulations != null)
                    {
                        _drugFormulations.CollectionChanged -= FixupDrugFormulations;
                    }
                    // Children already present in the assigned collection are not fixed up, since
                    // assignment raises no collection event for them.
                    _drugFormulations = value;
                    if (_drugFormulations != null)
                    {
                        _drugFormulations.CollectionChanged += FixupDrugFormulations;
                    }
                    // Swapping a collection does not move the tracker to Modified, because
                    // OnNavigationPropertyChanged leaves the state untouched.
                    OnNavigationPropertyChanged("DrugFormulations");
                }
            }
        }
        private TrackableCollection<DrugFormulation> _drugFormulations;

        /// <summary>
        /// Same lazy creation and guarded swap as DrugFormulations, wired to FixupDrugNDCs.
        /// </summary>
        [DataMember]
        public TrackableCollection<DrugNDC> DrugNDCs
        {
            get
            {
                if (_drugNDCs == null)
                {
                    _drugNDCs = new TrackableCollection<DrugNDC>();
                    _drugNDCs.CollectionChanged += FixupDrugNDCs;
                }
                return _drugNDCs;
            }
            set
            {
                if (!ReferenceEquals(_drugNDCs, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_drugNDCs != null)
                    {
                        _drugNDCs.CollectionChanged -= FixupDrugNDCs;
                    }
                    _drugNDCs = value;
                    if (_drugNDCs != null)
                    {
                        _drugNDCs.CollectionChanged += FixupDrugNDCs;
                    }
                    OnNavigationPropertyChanged("DrugNDCs");
                }
            }
        }
        private TrackableCollection<DrugNDC> _drugNDCs;

        /// <summary>
        /// Same pattern, wired to FixupOrderDrugs.
        /// </summary>
        [DataMember]
        public TrackableCollection<OrderDrug> OrderDrugs
        {
            get
            {
                if (_orderDrugs == null)
                {
                    _orderDrugs = new TrackableCollection<OrderDrug>();
                    _orderDrugs.CollectionChanged += FixupOrderDrugs;
                }
                return _orderDrugs;
            }
            set
            {
                if (!ReferenceEquals(_orderDrugs, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_orderDrugs != null)
                    {
                        _orderDrugs.CollectionChanged -= FixupOrderDrugs;
                    }
                    _orderDrugs = value;
                    if (_orderDrugs != null)
                    {
                        _orderDrugs.CollectionChanged += FixupOrderDrugs;
                    }
                    OnNavigationPropertyChanged("OrderDrugs");
                }
            }
        }
        private TrackableCollection<OrderDrug> _orderDrugs;

        /// <summary>
        /// Same pattern, wired to FixupPt_Medications.
        /// </summary>
        [DataMember]
        public TrackableCollection<Pt_Medications> Pt_Medications
        {
            get
            {
                if (_pt_Medications == null)
                {
                    _pt_Medications = new TrackableCollection<Pt_Medications>();
                    _pt_Medications.CollectionChanged += FixupPt_Medications;
                }
                return _pt_Medications;
            }
            set
            {
                if (!ReferenceEquals(_pt_Medications, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Medications != null)
                    {
                        _pt_Medications.CollectionChanged -= FixupPt_Medications;
                    }
                    _pt_Medications = value;
                    if (_pt_Medications != null)
                    {
                        _pt_Medications.CollectionChanged += FixupPt_Medications;
                    }
                    OnNavigationPropertyChanged("Pt_Medications");
                }
            }
        }
        private TrackableCollection<Pt_Medications> _pt_Medications;

        /// <summary>
        /// Same pattern, wired to FixupPt_OrderDrugs.
        /// </summary>
        [DataMember]
        public TrackableCollection<Pt_OrderDrugs> Pt_OrderDrugs
        {
            get
            {
                if (_pt_OrderDrugs == null)
                {
                    _pt_OrderDrugs = new TrackableCollection<Pt_OrderDrugs>();
                    _pt_OrderDrugs.CollectionChanged += FixupPt_OrderDrugs;
                }
                return _pt_OrderDrugs;
            }
            set
            {
                if (!ReferenceEquals(_pt_OrderDrugs, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_OrderDrugs != null)
                    {
                        _pt_OrderDrugs.CollectionChanged -= FixupPt_OrderDrugs;
                    }
                    _pt_OrderDrugs = value;
                    if (_pt_OrderDrugs != null)
                    {
                        _pt_OrderDrugs.CollectionChanged += FixupPt_OrderDrugs;
                    }
                    OnNavigationPropertyChanged("Pt_OrderDrugs");
                }
            }
        }
        private TrackableCollection<Pt_OrderDrugs> _pt_OrderDrugs;

        /// <summary>
        /// Same pattern, wired to FixupPt_Vaccinations.
        /// </summary>
        [DataMember]
        public TrackableCollection<Pt_Vaccinations> Pt_Vaccinations
        {
            get
            {
                if (_pt_Vaccinations == null)
                {
                    _pt_Vaccinations = new TrackableCollection<Pt_Vaccinations>();
                    _pt_Vaccinations.CollectionChanged += FixupPt_Vaccinations;
                }
                return _pt_Vaccinations;
            }
            set
            {
                if (!ReferenceEquals(_pt_Vaccinations, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Vaccinations != null)
                    {
                        _pt_Vaccinations.CollectionChanged -= FixupPt_Vaccinations;
                    }
                    _pt_Vaccinations = value;
                    if (_pt_Vaccinations != null)
                    {
                        _pt_Vaccinations.CollectionChanged += FixupPt_Vaccinations;
                    }
                    OnNavigationPropertyChanged("Pt_Vaccinations");
                }
            }
        }
        private TrackableCollection<Pt_Vaccinations> _pt_Vaccinations;

        #endregion

        #region ChangeTracking

        /// <summary>
        /// Sets Modified only when the current state is neither Added nor Deleted. An Added route
        /// must still be inserted and a Deleted one still removed, so those states are not
        /// overwritten. Listeners are notified afterwards.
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
        /// Notification-only counterpart used by the collection setters; it does not touch
        /// ChangeTracker.State.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Explicit interface event backed by _propertyChanged; code holding a DrugRoute reference
        /// must cast to INotifyPropertyChanged to subscribe.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;

        /// <summary>
        /// Built on demand with HandleObjectStateChanging attached. Replacing the tracker moves
        /// that subscription, so only the tracker currently assigned can trigger clearing on
        /// delete. Null is accepted and replaced by a new tracker on the next read.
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
        /// Runs while the tracker is changing state; only a move to Deleted empties the six
        /// collections, and other states are ignored.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// Shared by all six fixup handlers as their early-exit flag; it is set only inside the two
        /// serialization callbacks.
        /// </summary>
        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // Runs before any member is read, so the serializer can fill collections without the
            // handlers rewriting back-references or recording additions.
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // Fixup is resumed before tracking is enabled. Once tracking is on, the collection
            // setters refuse replacement and the key can change only in the Added state.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Clears the six collections in declaration order through their getters, creating any that
        /// were never read. It is virtual, so a subclass can extend it.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            DrugFormulations.Clear();
            DrugNDCs.Clear();
            OrderDrugs.Clear();
            Pt_Medications.Clear();
            Pt_OrderDrugs.Clear();
            Pt_Vaccinations.Clear();
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// Reconciles DrugFormulation children with this route. New items get DrugRoute = this and,
        /// with tracking on, are started if needed and recorded; old items lose the reference only
        /// if it still points here and, with tracking on, are recorded as removed. The other five
        /// handlers repeat these steps for their own types and names.
        /// </summary>
        private void FixupDrugFormulations(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (DrugFormulation item in e.NewItems)
                {
                    // The back-reference is written whether or not tracking is on, so membership
                    // and the child's DrugRoute agree even on untracked objects.
                    item.DrugRoute = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // A child that is not tracking yet is started before the parent records
                        // it.
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("DrugFormulations", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (DrugFormulation item in e.OldItems)
                {
                    // Example: formulation f is added to route B while still listed in route A;
                    // f.DrugRoute becomes B. When f is later removed from A, this check finds B
                    // and leaves f alone.
                    if (ReferenceEquals(item.DrugRoute, this))
                    {
                        item.DrugRoute = null;
                    }
                    // The removal is recorded independently of the back-reference check.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("DrugFormulations", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same steps for DrugNDC children, recorded under "DrugNDCs".
        /// </summary>
        private void FixupDrugNDCs(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (DrugNDC item in e.NewItems)
                {
                    // Points the added NDC at this route before any tracking work.
                    item.DrugRoute = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("DrugNDCs", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (DrugNDC item in e.OldItems)
                {
                    // Leaves an NDC that has already moved to another route untouched.
                    if (ReferenceEquals(item.DrugRoute, this))
                    {
                        item.DrugRoute = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("DrugNDCs", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same steps for OrderDrug children, recorded under "OrderDrugs".
        /// </summary>
        private void FixupOrderDrugs(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (OrderDrug item in e.NewItems)
                {
                    item.DrugRoute = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("OrderDrugs", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (OrderDrug item in e.OldItems)
                {
                    if (ReferenceEquals(item.DrugRoute, this))
                    {
                        item.DrugRoute = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("OrderDrugs", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same steps for Pt_Medications children, recorded under "Pt_Medications".
        /// </summary>
        private void FixupPt_Medications(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_Medications item in e.NewItems)
                {
                    item.DrugRoute = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Medications", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Pt_Medications item in e.OldItems)
                {
                    if (ReferenceEquals(item.DrugRoute, this))
                    {
                        item.DrugRoute = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Medications", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same steps for Pt_OrderDrugs children, recorded under "Pt_OrderDrugs".
        /// </summary>
        private void FixupPt_OrderDrugs(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_OrderDrugs item in e.NewItems)
                {
                    item.DrugRoute = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_OrderDrugs", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Pt_OrderDrugs item in e.OldItems)
                {
                    if (ReferenceEquals(item.DrugRoute, this))
                    {
                        item.DrugRoute = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_OrderDrugs", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same steps for Pt_Vaccinations children, recorded under "Pt_Vaccinations".
        /// </summary>
        private void FixupPt_Vaccinations(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            // An event carrying both NewItems and OldItems, such as a replace, runs both branches,
            // with additions handled first.
            if (e.NewItems != null)
            {
                foreach (Pt_Vaccinations item in e.NewItems)
                {
                    item.DrugRoute = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            // Starting the child first lets its own later edits be tracked as
                            // well.
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Vaccinations", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Pt_Vaccinations item in e.OldItems)
                {
                    // Only a back-reference still equal to this route is cleared; a vaccination
                    // already reassigned keeps its new route.
                    if (ReferenceEquals(item.DrugRoute, this))
                    {
                        item.DrugRoute = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // With tracking on, the removal is recorded even when the back-reference
                        // was left unchanged.
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Vaccinations", item);
                    }
                }
            }
        }

        #endregion
    }
}
