/*
 * Holds one drug line of a patient order and keeps its foreign-key fields, its related objects and
 * those objects' back-references consistent while recording changes in an ObjectChangeTracker.
 * Scalar setters raise property-changed notifications and mark the entity Modified. Key setters
 * also drop a related object whose key no longer matches. Navigation setters run a Fixup method
 * that moves this entity between the related objects' Pt_OrderDrugs members, copies the related
 * key back into the foreign-key field, and records the previous related object as an original
 * value. While data-contract deserialization runs, IsDeserializing suppresses the clearing and
 * fixup steps, and tracking is switched on when deserialization ends.
 */
namespace RaltaZo
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// IsReference makes the serializer keep object identity, which the two-way links built by the
    /// fixup methods need: this entity sits inside Drug.Pt_OrderDrugs while also pointing back at
    /// Drug, so the graph has cycles. The KnownType list names the related types the serializer may
    /// meet.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(Drug))]
    [KnownType(typeof(DrugInterval))]
    [KnownType(typeof(DrugForm))]
    [KnownType(typeof(DrugRoute))]
    [KnownType(typeof(DrugUnit))]
    [KnownType(typeof(Pt_Orders))]
    public class Pt_OrderDrugs : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// Part of the key: once tracking is on, it can change only in the Added state, and unlike
        /// the other key fields it is not passed to RecordOriginalValue. A value that no longer
        /// matches the linked Pt_Orders detaches that order, except during deserialization, when
        /// the link may not be built yet.
        /// </summary>
        [DataMember]
        public System.Guid Pt_OrderGUID
        {
            get { return _pt_OrderGUID; }
            set
            {
                if (_pt_OrderGUID != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Pt_OrderGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    // When FixupPt_Orders copies the order's own GUID here, the values match, so
                    // the link that was just set is kept.
                    if (!IsDeserializing && Pt_Orders != null && Pt_Orders.Pt_OrderGUID != value)
                    {
                        Pt_Orders = null;
                    }
                    _pt_OrderGUID = value;
                    OnPropertyChanged("Pt_OrderGUID");
                }
            }
        }
        private System.Guid _pt_OrderGUID;
    
        [DataMember]
        public long DrugID
        {
            get { return _drugID; }
            set
            {
                if (_drugID != value)
                {
                    // The old value goes to the tracker before anything else changes, so it is
                    // still the pre-change key.
                    ChangeTracker.RecordOriginalValue("DrugID", _drugID);
                    if (!IsDeserializing)
                    {
                        // Example: with Drug.DrugID 7, setting DrugID to 9 sets Drug to null, and
                        // that setter's fixup removes this entity from the drug's collection;
                        // setting it to 7 keeps Drug. This step is skipped during deserialization,
                        // where Drug and DrugID arrive separately.
                        if (Drug != null && Drug.DrugID != value)
                        {
                            Drug = null;
                        }
                    }
                    _drugID = value;
                    OnPropertyChanged("DrugID");
                }
            }
        }
        private long _drugID;
    
        /// <summary>
        /// Nullable, so unlike the other lookup keys it is reset to null by FixupDrugForm when
        /// DrugForm is cleared.
        /// </summary>
        [DataMember]
        public Nullable<int> DrugFormID
        {
            get { return _drugFormID; }
            set
            {
                if (_drugFormID != value)
                {
                    ChangeTracker.RecordOriginalValue("DrugFormID", _drugFormID);
                    if (!IsDeserializing)
                    {
                        if (DrugForm != null && DrugForm.DrugFormID != value)
                        {
                            DrugForm = null;
                        }
                    }
                    _drugFormID = value;
                    OnPropertyChanged("DrugFormID");
                }
            }
        }
        private Nullable<int> _drugFormID;
    
        /// <summary>
        /// Dose, PRN, Limit and LimitTimeFrame have no related object. A change only raises a
        /// notification and, through OnPropertyChanged, marks the entity Modified; no original
        /// value is recorded.
        /// </summary>
        [DataMember]
        public double Dose
        {
            get { return _dose; }
            set
            {
                if (_dose != value)
                {
                    _dose = value;
                    OnPropertyChanged("Dose");
                }
            }
        }
        private double _dose;
    
        /// <summary>
        /// DrugUnitID, DrugRouteID and DrugIntervalID follow the DrugID steps: record the old
        /// value, drop a related object whose key differs, then store the value and notify.
        /// </summary>
        [DataMember]
        public int DrugUnitID
        {
            get { return _drugUnitID; }
            set
            {
                if (_drugUnitID != value)
                {
                    ChangeTracker.RecordOriginalValue("DrugUnitID", _drugUnitID);
                    if (!IsDeserializing)
                    {
                        if (DrugUnit != null && DrugUnit.DrugUnitID != value)
                        {
                            DrugUnit = null;
                        }
                    }
                    _drugUnitID = value;
                    OnPropertyChanged("DrugUnitID");
                }
            }
        }
        private int _drugUnitID;
    
        [DataMember]
        public int DrugRouteID
        {
            get { return _drugRouteID; }
            set
            {
                if (_drugRouteID != value)
                {
                    ChangeTracker.RecordOriginalValue("DrugRouteID", _drugRouteID);
                    if (!IsDeserializing)
                    {
                        if (DrugRoute != null && DrugRoute.DrugRouteID != value)
                        {
                            DrugRoute = null;
                        }
                    }
                    _drugRouteID = value;
                    OnPropertyChanged("DrugRouteID");
                }
            }
        }
        private int _drugRouteID;
    
        [DataMember]
        public int DrugIntervalID
        {
            get { return _drugIntervalID; }
            set
            {
                if (_drugIntervalID != value)
                {
                    ChangeTracker.RecordOriginalValue("DrugIntervalID", _drugIntervalID);
                    if (!IsDeserializing)
                    {
                        if (DrugInterval != null && DrugInterval.DrugIntervalID != value)
                        {
                            DrugInterval = null;
                        }
                    }
                    _drugIntervalID = value;
                    OnPropertyChanged("DrugIntervalID");
                }
            }
        }
        private int _drugIntervalID;
    
        [DataMember]
        public string PRN
        {
            get { return _pRN; }
            set
            {
                if (_pRN != value)
                {
                    _pRN = value;
                    OnPropertyChanged("PRN");
                }
            }
        }
        private string _pRN;
    
        [DataMember]
        public double Limit
        {
            get { return _limit; }
            set
            {
                if (_limit != value)
                {
                    _limit = value;
                    OnPropertyChanged("Limit");
                }
            }
        }
        private double _limit;
    
        [DataMember]
        public int LimitTimeFrame
        {
            get { return _limitTimeFrame; }
            set
            {
                if (_limitTimeFrame != value)
                {
                    _limitTimeFrame = value;
                    OnPropertyChanged("LimitTimeFrame");
                }
            }
        }
        private int _limitTimeFrame;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// Navigation setters compare by reference, so assigning an equal but distinct object still
        /// runs the fixup. The field is set before the fixup, so the fixup reads the new value
        /// through the property and gets the old one as its argument.
        /// </summary>
        [DataMember]
        public DrugForm DrugForm
        {
            get { return _drugForm; }
            set
            {
                if (!ReferenceEquals(_drugForm, value))
                {
                    var previousValue = _drugForm;
                    _drugForm = value;
                    FixupDrugForm(previousValue);
                    OnNavigationPropertyChanged("DrugForm");
                }
            }
        }
        private DrugForm _drugForm;
    
        [DataMember]
        public DrugInterval DrugInterval
        {
            get { return _drugInterval; }
            set
            {
                if (!ReferenceEquals(_drugInterval, value))
                {
                    var previousValue = _drugInterval;
                    _drugInterval = value;
                    FixupDrugInterval(previousValue);
                    OnNavigationPropertyChanged("DrugInterval");
                }
            }
        }
        private DrugInterval _drugInterval;
    
        [DataMember]
        public DrugRoute DrugRoute
        {
            get { return _drugRoute; }
            set
            {
                if (!ReferenceEquals(_drugRoute, value))
                {
                    var previousValue = _drugRoute;
                    _drugRoute = value;
                    FixupDrugRoute(previousValue);
                    OnNavigationPropertyChanged("DrugRoute");
                }
            }
        }
        private DrugRoute _drugRoute;
    
        [DataMember]
        public DrugUnit DrugUnit
        {
            get { return _drugUnit; }
            set
            {
                if (!ReferenceEquals(_drugUnit, value))
                {
                    var previousValue = _drugUnit;
                    _drugUnit = value;
                    FixupDrugUnit(previousValue);
                    OnNavigationPropertyChanged("DrugUnit");
                }
            }
        }
        private DrugUnit _drugUnit;
    
        [DataMember]
        public Pt_Orders Pt_Orders
        {
            get { return _pt_Orders; }
            set
            {
                if (!ReferenceEquals(_pt_Orders, value))
                {
                    // A tracked entity that is not in the Added state can link only to an order
                    // with the same GUID, because FixupPt_Orders would otherwise copy a new key
                    // into Pt_OrderGUID, which the key setter rejects. A null value, as sent by
                    // ClearNavigationProperties, never reaches the throw.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added && value != null)
                    {
                        if (Pt_OrderGUID != value.Pt_OrderGUID)
                        {
                            throw new InvalidOperationException("The principal end of an identifying relationship can only be changed when the dependent end is in the Added state.");
                        }
                    }
                    var previousValue = _pt_Orders;
                    _pt_Orders = value;
                    FixupPt_Orders(previousValue);
                    OnNavigationPropertyChanged("Pt_Orders");
                }
            }
        }
        private Pt_Orders _pt_Orders;
    
        [DataMember]
        public Drug Drug
        {
            get { return _drug; }
            set
            {
                if (!ReferenceEquals(_drug, value))
                {
                    var previousValue = _drug;
                    _drug = value;
                    FixupDrug(previousValue);
                    OnNavigationPropertyChanged("Drug");
                }
            }
        }
        private Drug _drug;

        #endregion

        #region ChangeTracking
    
        /// <summary>
        /// Scalar setters call this. The Added and Deleted states are kept, so a new entity stays
        /// an insert and a deleted one stays a delete; any other state becomes Modified. The
        /// handler is checked for null because there may be no subscribers.
        /// </summary>
        protected virtual void OnPropertyChanged(String propertyName)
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
        /// Only notifies. A navigation change marks the entity Modified only through the
        /// foreign-key setter its fixup calls, and only if the key value actually changes.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Implemented explicitly, so subscribers must go through the INotifyPropertyChanged
        /// interface.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;

        /// <summary>
        /// Created lazily on first read and subscribed to HandleObjectStateChanging. The setter
        /// moves that subscription from the old tracker to the new one, so a replaced tracker no
        /// longer clears this entity's links. As a data member, a deserialized tracker also arrives
        /// through this setter.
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
        /// On entering Deleted, every related object is detached, and each setter's fixup removes
        /// this entity from the other side's collection or reference.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// True only between the OnDeserializing and OnDeserialized callbacks. Key setters and
        /// fixup methods read it to skip link maintenance.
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
            // Once tracking is on, later key edits outside the Added state are rejected, and
            // navigation changes record original values in the fixup methods.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        // This entity type is the dependent end in at least one association that performs cascade deletes.
        // This event handler will process notifications that occur when the principal end is deleted.
        internal void HandleCascadeDelete(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                // MarkAsDeleted is called on this entity when the principal that raised the event
                // moves to Deleted.
                this.MarkAsDeleted();
            }
        }
        
        /// <summary>
        /// Each assignment goes through its setter, so the related collections are updated too.
        /// Pt_Orders passes the identifying-relationship check because the value is null.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            DrugForm = null;
            DrugInterval = null;
            DrugRoute = null;
            DrugUnit = null;
            Pt_Orders = null;
            Drug = null;
        }
    
        #endregion

        #region Association Fixup
    
        /// <summary>
        /// skipKeys lets a caller leave DrugFormID unchanged when DrugForm becomes null. The
        /// property setter passes the default false, so clearing DrugForm also clears the key.
        /// </summary>
        private void FixupDrugForm(DrugForm previousValue, bool skipKeys = false)
        {
            // During deserialization the related objects may still be half built, so their
            // collections are not touched.
            if (IsDeserializing)
            {
                return;
            }
    
            // The Contains checks skip removal when the entity is already gone and stop it being
            // added twice, so running the fixup again leaves a single entry.
            if (previousValue != null && previousValue.Pt_OrderDrugs.Contains(this))
            {
                previousValue.Pt_OrderDrugs.Remove(this);
            }
    
            if (DrugForm != null)
            {
                if (!DrugForm.Pt_OrderDrugs.Contains(this))
                {
                    DrugForm.Pt_OrderDrugs.Add(this);
                }
                // The key is assigned through its setter after the link is set; because the values
                // now match, the DrugFormID check keeps DrugForm.
                DrugFormID = DrugForm.DrugFormID;
            }
            else if (!skipKeys)
            {
                DrugFormID = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the recorded original equals the new value, the change has been undone and
                // the entry is removed; otherwise the previous object is recorded. Example:
                // changing A to B records A, and changing B back to A removes the entry.
                if (ChangeTracker.OriginalValues.ContainsKey("DrugForm")
                    && ChangeTracker.OriginalValues["DrugForm"] == DrugForm)
                {
                    ChangeTracker.OriginalValues.Remove("DrugForm");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("DrugForm", previousValue);
                }
                // A newly linked object that is not yet tracking gets StartTracking called, so
                // tracking spreads through the graph as links are made.
                if (DrugForm != null && !DrugForm.ChangeTracker.ChangeTrackingEnabled)
                {
                    DrugForm.StartTracking();
                }
            }
        }
    
        private void FixupDrugInterval(DrugInterval previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_OrderDrugs.Contains(this))
            {
                previousValue.Pt_OrderDrugs.Remove(this);
            }
    
            // Unlike FixupDrugForm, clearing DrugInterval leaves DrugIntervalID as it is; the key
            // is a plain int with no null to assign.
            if (DrugInterval != null)
            {
                if (!DrugInterval.Pt_OrderDrugs.Contains(this))
                {
                    DrugInterval.Pt_OrderDrugs.Add(this);
                }
                DrugIntervalID = DrugInterval.DrugIntervalID;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("DrugInterval")
                    && ChangeTracker.OriginalValues["DrugInterval"] == DrugInterval)
                {
                    ChangeTracker.OriginalValues.Remove("DrugInterval");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("DrugInterval", previousValue);
                }
                if (DrugInterval != null && !DrugInterval.ChangeTracker.ChangeTrackingEnabled)
                {
                    DrugInterval.StartTracking();
                }
            }
        }
    
        private void FixupDrugRoute(DrugRoute previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_OrderDrugs.Contains(this))
            {
                previousValue.Pt_OrderDrugs.Remove(this);
            }
    
            // Same steps as FixupDrugInterval; DrugRouteID keeps its last value when DrugRoute is
            // cleared.
            if (DrugRoute != null)
            {
                if (!DrugRoute.Pt_OrderDrugs.Contains(this))
                {
                    DrugRoute.Pt_OrderDrugs.Add(this);
                }
                DrugRouteID = DrugRoute.DrugRouteID;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("DrugRoute")
                    && ChangeTracker.OriginalValues["DrugRoute"] == DrugRoute)
                {
                    ChangeTracker.OriginalValues.Remove("DrugRoute");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("DrugRoute", previousValue);
                }
                if (DrugRoute != null && !DrugRoute.ChangeTracker.ChangeTrackingEnabled)
                {
                    DrugRoute.StartTracking();
                }
            }
        }
    
        private void FixupDrugUnit(DrugUnit previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_OrderDrugs.Contains(this))
            {
                previousValue.Pt_OrderDrugs.Remove(this);
            }
    
            // Same steps again; DrugUnitID keeps its last value when DrugUnit is cleared.
            if (DrugUnit != null)
            {
                if (!DrugUnit.Pt_OrderDrugs.Contains(this))
                {
                    DrugUnit.Pt_OrderDrugs.Add(this);
                }
                DrugUnitID = DrugUnit.DrugUnitID;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("DrugUnit")
                    && ChangeTracker.OriginalValues["DrugUnit"] == DrugUnit)
                {
                    ChangeTracker.OriginalValues.Remove("DrugUnit");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("DrugUnit", previousValue);
                }
                if (DrugUnit != null && !DrugUnit.ChangeTracker.ChangeTrackingEnabled)
                {
                    DrugUnit.StartTracking();
                }
            }
        }
    
        private void FixupPt_Orders(Pt_Orders previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            // Pt_Orders holds a single Pt_OrderDrugs reference rather than a collection, so the
            // old order is unlinked only if it still points at this entity.
            if (previousValue != null && ReferenceEquals(previousValue.Pt_OrderDrugs, this))
            {
                previousValue.Pt_OrderDrugs = null;
            }
    
            if (Pt_Orders != null)
            {
                // Example: linking an order whose GUID is G sets that order's Pt_OrderDrugs to
                // this entity, then copies G into Pt_OrderGUID, which the key setter accepts
                // because it matches the linked order.
                Pt_Orders.Pt_OrderDrugs = this;
                Pt_OrderGUID = Pt_Orders.Pt_OrderGUID;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Pt_Orders")
                    && ChangeTracker.OriginalValues["Pt_Orders"] == Pt_Orders)
                {
                    ChangeTracker.OriginalValues.Remove("Pt_Orders");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Pt_Orders", previousValue);
                }
                if (Pt_Orders != null && !Pt_Orders.ChangeTracker.ChangeTrackingEnabled)
                {
                    Pt_Orders.StartTracking();
                }
            }
        }
    
        private void FixupDrug(Drug previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_OrderDrugs.Contains(this))
            {
                previousValue.Pt_OrderDrugs.Remove(this);
            }
    
            // Same steps as FixupDrugInterval for the Drug link; DrugID keeps its last value when
            // Drug is cleared, and copying the drug's key afterwards keeps the DrugID setter from
            // dropping the new link.
            if (Drug != null)
            {
                if (!Drug.Pt_OrderDrugs.Contains(this))
                {
                    Drug.Pt_OrderDrugs.Add(this);
                }
                DrugID = Drug.DrugID;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Drug")
                    && ChangeTracker.OriginalValues["Drug"] == Drug)
                {
                    ChangeTracker.OriginalValues.Remove("Drug");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Drug", previousValue);
                }
                if (Drug != null && !Drug.ChangeTracker.ChangeTrackingEnabled)
                {
                    Drug.StartTracking();
                }
            }
        }

        #endregion

    }
}
