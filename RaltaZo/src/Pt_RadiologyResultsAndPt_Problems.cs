/*
 * Two change-tracked entity classes, one for radiology results and one for patient problems. Each
 * scalar setter ignores equal values, raises PropertyChanged and marks the tracker Modified unless
 * it is Added or Deleted. Each navigation setter stores the new reference and then runs a Fixup
 * method, which keeps the other end, the matching foreign-key property and the tracker's original
 * values in step. Foreign-key setters work the other way, dropping a navigation whose key no
 * longer matches, and key setters throw once tracking is on and the object is not Added. A
 * radiology result moving to Deleted clears its navigations and marks its Pt_RadiologyResults1
 * partner deleted as well.
 */
#pragma warning disable 1591

namespace RaltaZo
{
    using System;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Pt_RadiologyOrders))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Pt_RadiologyResults))]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public class Pt_RadiologyResults : IObjectWithChangeTracker, global::System.ComponentModel.INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Guid Pt_RadiologyResultGUID
        {
            get
            {
                return _pt_RadiologyResultGUID;
            }
            // Changing the key is refused once tracking is on, unless the object is Added. When
            // the change is allowed, a Pt_RadiologyResults2 whose key differs from the new value
            // is dropped, so this object's key and its principal's key cannot disagree.
            set
            {
                if (_pt_RadiologyResultGUID != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new global::System.InvalidOperationException("The property 'Pt_RadiologyResultGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    if (!IsDeserializing)
                    {
                        // While IsDeserializing, the reference is left alone, so a graph being
                        // read back is not rewired by key comparisons.
                        if (Pt_RadiologyResults2 != null && Pt_RadiologyResults2.Pt_RadiologyResultGUID != value)
                        {
                            // Going through the setter runs FixupPt_RadiologyResults2 with the old
                            // principal, which clears that principal's Pt_RadiologyResults1 if it
                            // still points back here.
                            Pt_RadiologyResults2 = null;
                        }
                    }
                    _pt_RadiologyResultGUID = value;
                    // OnPropertyChanged also moves the tracker to Modified; an Added or Deleted
                    // object keeps its state.
                    OnPropertyChanged("Pt_RadiologyResultGUID");
                }
            }
        }
        /// <summary>
        /// Primary key. FixupPt_RadiologyResults2 overwrites it with the principal result's key, so
        /// the paired rows share one key value.
        /// </summary>
        private global::System.Guid _pt_RadiologyResultGUID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Guid Pt_RadiologyOrderGUID
        {
            get
            {
                return _pt_RadiologyOrderGUID;
            }
            // Foreign key to the order. The old value is passed to RecordOriginalValue before the
            // field is overwritten. Outside deserialization, an attached order with a different
            // key is detached, so the navigation and the key never name different orders.
            set
            {
                if (_pt_RadiologyOrderGUID != value)
                {
                    ChangeTracker.RecordOriginalValue("Pt_RadiologyOrderGUID", _pt_RadiologyOrderGUID);
                    if (!IsDeserializing)
                    {
                        // Example: with an order keyed A attached, setting this to B nulls
                        // Pt_RadiologyOrders first. Its fixup removes this result from that
                        // order's Pt_RadiologyResults, and then the field becomes B. Setting A
                        // while A is already stored does nothing, because of the equality check
                        // above.
                        if (Pt_RadiologyOrders != null && Pt_RadiologyOrders.Pt_RadiologyOrderGUID != value)
                        {
                            Pt_RadiologyOrders = null;
                        }
                    }
                    _pt_RadiologyOrderGUID = value;
                    OnPropertyChanged("Pt_RadiologyOrderGUID");
                }
            }
        }
        private global::System.Guid _pt_RadiologyOrderGUID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ForeignResultID
        {
            get
            {
                return _foreignResultID;
            }
            // Plain value setters like this one only compare, store and notify. Strings compare by
            // value, so assigning an equal string raises no event and leaves the tracker state as
            // it was.
            set
            {
                if (_foreignResultID != value)
                {
                    _foreignResultID = value;
                    OnPropertyChanged("ForeignResultID");
                }
            }
        }
        private string _foreignResultID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Code
        {
            get
            {
                return _code;
            }
            set
            {
                if (_code != value)
                {
                    _code = value;
                    OnPropertyChanged("Code");
                }
            }
        }
        private string _code;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        private string _name;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string abbreviation
        {
            get
            {
                return _abbreviation;
            }
            set
            {
                if (_abbreviation != value)
                {
                    _abbreviation = value;
                    OnPropertyChanged("abbreviation");
                }
            }
        }
        private string _abbreviation;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> SortOrder
        {
            get
            {
                return _sortOrder;
            }
            // Nullable comparison: null to null counts as equal and raises nothing, while null to
            // 0 counts as a change.
            set
            {
                if (_sortOrder != value)
                {
                    _sortOrder = value;
                    OnPropertyChanged("SortOrder");
                }
            }
        }
        private Nullable<int> _sortOrder;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ResultValue
        {
            get
            {
                return _resultValue;
            }
            set
            {
                if (_resultValue != value)
                {
                    _resultValue = value;
                    OnPropertyChanged("ResultValue");
                }
            }
        }
        private string _resultValue;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string AbnormalFlag
        {
            get
            {
                return _abnormalFlag;
            }
            set
            {
                if (_abnormalFlag != value)
                {
                    _abnormalFlag = value;
                    OnPropertyChanged("AbnormalFlag");
                }
            }
        }
        private string _abnormalFlag;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime ResultDateTime
        {
            get
            {
                return _resultDateTime;
            }
            // DateTime equality compares ticks only, so a value that differs only in Kind is not
            // treated as a change.
            set
            {
                if (_resultDateTime != value)
                {
                    _resultDateTime = value;
                    OnPropertyChanged("ResultDateTime");
                }
            }
        }
        private global::System.DateTime _resultDateTime;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ResultStatus
        {
            get
            {
                return _resultStatus;
            }
            set
            {
                if (_resultStatus != value)
                {
                    _resultStatus = value;
                    OnPropertyChanged("ResultStatus");
                }
            }
        }
        private string _resultStatus;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ProducerID
        {
            get
            {
                return _producerID;
            }
            set
            {
                if (_producerID != value)
                {
                    _producerID = value;
                    OnPropertyChanged("ProducerID");
                }
            }
        }
        private string _producerID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string HL7Message
        {
            get
            {
                return _hL7Message;
            }
            // The message is stored and compared as one whole string; nothing here parses it.
            set
            {
                if (_hL7Message != value)
                {
                    _hL7Message = value;
                    OnPropertyChanged("HL7Message");
                }
            }
        }
        private string _hL7Message;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Note
        {
            get
            {
                return _note;
            }
            set
            {
                if (_note != value)
                {
                    _note = value;
                    OnPropertyChanged("Note");
                }
            }
        }
        private string _note;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ModifiedBy
        {
            get
            {
                return _modifiedBy;
            }
            set
            {
                if (_modifiedBy != value)
                {
                    _modifiedBy = value;
                    OnPropertyChanged("ModifiedBy");
                }
            }
        }
        private string _modifiedBy;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime LastModified
        {
            get
            {
                return _lastModified;
            }
            // A real change here also marks the object Modified through OnPropertyChanged, so
            // writing an audit value counts as an edit like any other.
            set
            {
                if (_lastModified != value)
                {
                    _lastModified = value;
                    OnPropertyChanged("LastModified");
                }
            }
        }
        private global::System.DateTime _lastModified;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int StatusID
        {
            get
            {
                return _statusID;
            }
            set
            {
                if (_statusID != value)
                {
                    _statusID = value;
                    OnPropertyChanged("StatusID");
                }
            }
        }
        private int _statusID;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Pt_RadiologyOrders Pt_RadiologyOrders
        {
            get
            {
                return _pt_RadiologyOrders;
            }
            // The field is written before FixupPt_RadiologyOrders runs. Any call back into this
            // setter with the same order therefore stops at the ReferenceEquals check instead of
            // recursing.
            set
            {
                if (!ReferenceEquals(_pt_RadiologyOrders, value))
                {
                    var previousValue = _pt_RadiologyOrders;
                    _pt_RadiologyOrders = value;
                    FixupPt_RadiologyOrders(previousValue);
                    // The event is raised only after the fixup, so listeners already see both ends
                    // and the foreign key updated.
                    OnNavigationPropertyChanged("Pt_RadiologyOrders");
                }
            }
        }
        /// <summary>
        /// Backing field for the order navigation; the fixup receives its previous value as
        /// previousValue.
        /// </summary>
        private Pt_RadiologyOrders _pt_RadiologyOrders;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Pt_RadiologyResults Pt_RadiologyResults1
        {
            get
            {
                return _pt_RadiologyResults1;
            }
            // Reference to the dependent result that takes this result's key.
            // FixupPt_RadiologyResults1 moves the cascade-delete subscription and points the
            // dependent's Pt_RadiologyResults2 back at this object.
            set
            {
                if (!ReferenceEquals(_pt_RadiologyResults1, value))
                {
                    var previousValue = _pt_RadiologyResults1;
                    _pt_RadiologyResults1 = value;
                    FixupPt_RadiologyResults1(previousValue);
                    OnNavigationPropertyChanged("Pt_RadiologyResults1");
                }
            }
        }
        private Pt_RadiologyResults _pt_RadiologyResults1;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Pt_RadiologyResults Pt_RadiologyResults2
        {
            get
            {
                return _pt_RadiologyResults2;
            }
            // Reference to the principal result whose key this object takes. Once this object is
            // tracked and not Added, only a principal with the same key is accepted, because the
            // fixup would otherwise have to change this object's key, which the key setter
            // forbids. Assigning null passes this check.
            set
            {
                if (!ReferenceEquals(_pt_RadiologyResults2, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added && value != null && Pt_RadiologyResultGUID != value.Pt_RadiologyResultGUID)
                    {
                        throw new InvalidOperationException("The principal end of an identifying relationship can only be changed when the dependent end is in the Added state.");
                    }
                    var previousValue = _pt_RadiologyResults2;
                    _pt_RadiologyResults2 = value;
                    FixupPt_RadiologyResults2(previousValue);
                    OnNavigationPropertyChanged("Pt_RadiologyResults2");
                }
            }
        }
        private Pt_RadiologyResults _pt_RadiologyResults2;

        #endregion

        #region ChangeTracking
    
        #region INotifyPropertyChanged
        /// <summary>
        /// This event is raised when the value of property is changed.
        /// </summary>
        event global::System.ComponentModel.PropertyChangedEventHandler global::System.ComponentModel.INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                _propertyChanged += value;
            }
            remove
            {
                _propertyChanged -= value;
            }
        }
    
        /// <summary>
        /// Raised when the value of property is changed.
        /// </summary>
        private event global::System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
        
        /// <summary>
        /// Raises PropertyChanged event handler, passing the right parameters, if there are subscriptions
        /// for such event.
        /// </summary>
        /// <param name="propertyName">Name of the property that has changed.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Set state of this object to Modified unless it is Added or Deleted.
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Notifies any subscribers subscribed to PropertyChanged event
        /// that the property that represents relationship to the object 
        /// has changed.
        /// </summary>
        /// <param name="propertyName"></param>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            // Unlike OnPropertyChanged, this leaves the tracker state alone. A relationship change
            // reaches Modified only if its fixup changes a foreign-key or key property.
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        /// <summary>
        /// Gets the <see cref="ObjectChangeTracker" /> instance that is associated with this object.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Created on first read, so any setter or fixup that touches ChangeTracker brings
                // a tracker into being. It is wired to HandleObjectStateChanging at once, so a
                // later move to Deleted still clears the navigations.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            // Set for when object materialized from context or being deserialized.
            set
            {
                // The handler is unhooked from the outgoing tracker before it is hooked to the
                // incoming one, so a replaced tracker no longer drives this object. After a null
                // assignment, the getter builds a fresh tracker on next read.
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
                {    
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
            }
        }
        private ObjectChangeTracker _changeTracker;
    
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // On a move to Deleted, every navigation is set to null through its setter. Each fixup
            // then runs: this result leaves the order's collection and its paired results. With
            // tracking on, a dependent Pt_RadiologyResults1 that is not Added is also passed to
            // MarkAsDeleted.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        /// <summary>
        /// This method is called when IsDeserializing is set to value of true in order
        /// to avoid processing tasks intended to be done after whole object graph has
        /// been materialized from database (e.g. when used in another context).
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
        /// <summary>
        /// Sets IsDeserializing to true.
        /// </summary>
        [global::System.Runtime.Serialization.OnDeserializingAttribute()]
        public void OnDeserializingMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            // While this flag is set, the fixups return early and the foreign-key setters keep
            // their navigations.
            IsDeserializing = true;
        }
    
        /// <summary>
        /// Sets IsDeserializing to false and starts change tracking when object is deserialized. 
        /// </summary>
        [global::System.Runtime.Serialization.OnDeserializedAttribute()]
        public void OnDeserializedMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            // Tracking is switched on only after the members are read, so edits made after
            // deserialization meet the key guards and the original-value recording.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Iterates through the Navigation Properties of the object that are marked to 
        /// implement relationships and sets the corresponding value in the dependent
        /// and nullable dependent ends to null.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            // Each assignment goes through its setter, so the same fixup work as an ordinary
            // change happens here, including original-value recording when tracking is on.
            Pt_RadiologyOrders = null;
            Pt_RadiologyResults1 = null;
            Pt_RadiologyResults2 = null;
        }
        #endregion

        #region Association Fixup
        /// <summary>
        /// Runs after Pt_RadiologyOrders changes. It removes this result from the old order's
        /// Pt_RadiologyResults, adds it to the new order's collection if absent, and copies the
        /// order's key into Pt_RadiologyOrderGUID. Clearing the order leaves Pt_RadiologyOrderGUID
        /// at its last value.
        /// </summary>
        private void FixupPt_RadiologyOrders(Pt_RadiologyOrders previousValue)
        {
            // During deserialization the graph is taken as read, and no collection membership or
            // key is touched.
            if (IsDeserializing)
            {
                return;
            }
    
            // Checking Contains before Remove and Add means that reaching this fixup twice for the
            // same pair never adds this result twice.
            if (previousValue != null && previousValue.Pt_RadiologyResults.Contains(this))
            {
                previousValue.Pt_RadiologyResults.Remove(this);
            }
    
            if (Pt_RadiologyOrders != null)
            {
                if (!Pt_RadiologyOrders.Pt_RadiologyResults.Contains(this))
                {
                    Pt_RadiologyOrders.Pt_RadiologyResults.Add(this);
                }
                // This goes through the key setter, which finds the navigation already matching
                // and does not null it. If the key really differs, the old key is recorded and the
                // object is marked Modified.
                Pt_RadiologyOrderGUID = Pt_RadiologyOrders.Pt_RadiologyOrderGUID;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the recorded original equals the new order, the change has been undone and
                // the entry is dropped; otherwise the previous order is recorded. Example:
                // replacing order P with Q records P, and setting P back finds P stored and
                // removes the entry.
                if (ChangeTracker.OriginalValues.ContainsKey("Pt_RadiologyOrders") && ChangeTracker.OriginalValues["Pt_RadiologyOrders"] == Pt_RadiologyOrders)
                {
                    ChangeTracker.OriginalValues.Remove("Pt_RadiologyOrders");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Pt_RadiologyOrders", previousValue);
                }
                // A newly attached order that is not yet tracked has StartTracking called on it,
                // so tracking spreads to objects linked into a tracked graph.
                if (Pt_RadiologyOrders != null && !Pt_RadiologyOrders.ChangeTracker.ChangeTrackingEnabled)
                {
                    Pt_RadiologyOrders.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// The cascade subscription is moved before the IsDeserializing check, so it is wired even
        /// for a graph being read back. The old dependent's HandleCascadeDelete is unhooked from
        /// this tracker, and the new dependent's handler is hooked on.
        /// </summary>
        private void FixupPt_RadiologyResults1(Pt_RadiologyResults previousValue)
        {
            if (previousValue != null)
            {
                ChangeTracker.ObjectStateChanging -= previousValue.HandleCascadeDelete;
            }
    
            if (Pt_RadiologyResults1 != null)
            {
                ChangeTracker.ObjectStateChanging += Pt_RadiologyResults1.HandleCascadeDelete;
            }
    
            if (IsDeserializing)
            {
                return;
            }
    
            // The old dependent's back reference is cleared only if it still points here, so a
            // dependent already moved to another principal is left alone.
            if (previousValue != null && ReferenceEquals(previousValue.Pt_RadiologyResults2, this))
            {
                previousValue.Pt_RadiologyResults2 = null;
            }
    
            if (Pt_RadiologyResults1 != null)
            {
                // Setting the dependent's Pt_RadiologyResults2 runs its FixupPt_RadiologyResults2,
                // which copies this object's key into the dependent. That fixup then sets
                // Pt_RadiologyResults1 back to this object, which stops at the reference check.
                Pt_RadiologyResults1.Pt_RadiologyResults2 = this;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Pt_RadiologyResults1") && ChangeTracker.OriginalValues["Pt_RadiologyResults1"] == Pt_RadiologyResults1)
                {
                    ChangeTracker.OriginalValues.Remove("Pt_RadiologyResults1");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Pt_RadiologyResults1", previousValue);
                    // Unlike the other navigations, replacing or clearing the dependent while
                    // tracking calls MarkAsDeleted on the previous dependent, unless it is still
                    // Added. When the change merely undoes an earlier one, the first branch runs
                    // and nothing is deleted.
                    if (previousValue != null && previousValue.ChangeTracker.State != ObjectState.Added)
                    {
                        previousValue.MarkAsDeleted();
                    }
                }
                // A new dependent that is not yet tracked has StartTracking called on it.
                if (Pt_RadiologyResults1 != null && !Pt_RadiologyResults1.ChangeTracker.ChangeTrackingEnabled)
                {
                    Pt_RadiologyResults1.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// This mirrors FixupPt_RadiologyResults1 from the dependent side. It clears the old
        /// principal's Pt_RadiologyResults1 if that points here, sets the new principal's
        /// Pt_RadiologyResults1 to this object, and then takes the principal's key. Setting that
        /// back reference hooks this object's HandleCascadeDelete onto the principal's tracker.
        /// </summary>
        private void FixupPt_RadiologyResults2(Pt_RadiologyResults previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && ReferenceEquals(previousValue.Pt_RadiologyResults1, this))
            {
                previousValue.Pt_RadiologyResults1 = null;
            }
    
            if (Pt_RadiologyResults2 != null)
            {
                Pt_RadiologyResults2.Pt_RadiologyResults1 = this;
                // The setter check has already ensured that, for a tracked object that is not
                // Added, this key equals the principal's, so the key setter sees no change and
                // does not throw.
                Pt_RadiologyResultGUID = Pt_RadiologyResults2.Pt_RadiologyResultGUID;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Pt_RadiologyResults2") && ChangeTracker.OriginalValues["Pt_RadiologyResults2"] == Pt_RadiologyResults2)
                {
                    ChangeTracker.OriginalValues.Remove("Pt_RadiologyResults2");
                }
                else
                {
                    // The same undo rule applies here, but dropping or replacing the principal
                    // never marks it deleted.
                    ChangeTracker.RecordOriginalValue("Pt_RadiologyResults2", previousValue);
                }
                if (Pt_RadiologyResults2 != null && !Pt_RadiologyResults2.ChangeTracker.ChangeTrackingEnabled)
                {
                    Pt_RadiologyResults2.StartTracking();
                }
            }
        }

        #endregion

        /// <summary>
        /// FixupPt_RadiologyResults1 on the principal subscribes this handler to the principal's
        /// ObjectStateChanging. When the principal moves to Deleted, this dependent is passed to
        /// MarkAsDeleted too.
        /// </summary>
        internal void HandleCascadeDelete(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                this.MarkAsDeleted();
            }
        }
    }
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Patient))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Problem))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(PatientVisit))]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public class Pt_Problems : IObjectWithChangeTracker, global::System.ComponentModel.INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Guid Pt_ProblemGUID
        {
            get
            {
                return _pt_ProblemGUID;
            }
            // This is the same key guard as for radiology results. No relationship shares this
            // key, so changing it drops no navigation.
            set
            {
                if (_pt_ProblemGUID != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new global::System.InvalidOperationException("The property 'Pt_ProblemGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _pt_ProblemGUID = value;
                    OnPropertyChanged("Pt_ProblemGUID");
                }
            }
        }
        private global::System.Guid _pt_ProblemGUID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Guid PatientGUID
        {
            get
            {
                return _patientGUID;
            }
            // Foreign key to the patient, following the Pt_RadiologyOrderGUID pattern. It records
            // the old value and, unless deserializing, detaches a Patient whose PatientGUID
            // differs. Through FixupPatient, that removes this problem from the patient's
            // Pt_Problems.
            set
            {
                if (_patientGUID != value)
                {
                    ChangeTracker.RecordOriginalValue("PatientGUID", _patientGUID);
                    if (!IsDeserializing)
                    {
                        if (Patient != null && Patient.PatientGUID != value)
                        {
                            Patient = null;
                        }
                    }
                    _patientGUID = value;
                    OnPropertyChanged("PatientGUID");
                }
            }
        }
        private global::System.Guid _patientGUID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int ProblemID
        {
            get
            {
                return _problemID;
            }
            // The same pattern applies to the problem link, with an int key. A new object starts
            // at 0, so assigning 0 then counts as no change.
            set
            {
                if (_problemID != value)
                {
                    ChangeTracker.RecordOriginalValue("ProblemID", _problemID);
                    if (!IsDeserializing)
                    {
                        if (Problem != null && Problem.ProblemID != value)
                        {
                            Problem = null;
                        }
                    }
                    _problemID = value;
                    OnPropertyChanged("ProblemID");
                }
            }
        }
        private int _problemID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> ProblemStatusID
        {
            get
            {
                return _problemStatusID;
            }
            set
            {
                if (_problemStatusID != value)
                {
                    _problemStatusID = value;
                    OnPropertyChanged("ProblemStatusID");
                }
            }
        }
        private Nullable<int> _problemStatusID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsNegative
        {
            get
            {
                return _isNegative;
            }
            set
            {
                if (_isNegative != value)
                {
                    _isNegative = value;
                    OnPropertyChanged("IsNegative");
                }
            }
        }
        private bool _isNegative;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Diagnosed
        {
            get
            {
                return _diagnosed;
            }
            set
            {
                if (_diagnosed != value)
                {
                    _diagnosed = value;
                    OnPropertyChanged("Diagnosed");
                }
            }
        }
        private string _diagnosed;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Resolved
        {
            get
            {
                return _resolved;
            }
            set
            {
                if (_resolved != value)
                {
                    _resolved = value;
                    OnPropertyChanged("Resolved");
                }
            }
        }
        private string _resolved;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    OnPropertyChanged("Description");
                }
            }
        }
        private string _description;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Comment
        {
            get
            {
                return _comment;
            }
            set
            {
                if (_comment != value)
                {
                    _comment = value;
                    OnPropertyChanged("Comment");
                }
            }
        }
        private string _comment;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string DeleteComment
        {
            get
            {
                return _deleteComment;
            }
            set
            {
                if (_deleteComment != value)
                {
                    _deleteComment = value;
                    OnPropertyChanged("DeleteComment");
                }
            }
        }
        private string _deleteComment;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Attributes
        {
            get
            {
                return _attributes;
            }
            set
            {
                if (_attributes != value)
                {
                    _attributes = value;
                    OnPropertyChanged("Attributes");
                }
            }
        }
        private string _attributes;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ModifiedBy
        {
            get
            {
                return _modifiedBy;
            }
            set
            {
                if (_modifiedBy != value)
                {
                    _modifiedBy = value;
                    OnPropertyChanged("ModifiedBy");
                }
            }
        }
        private string _modifiedBy;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime LastModified
        {
            get
            {
                return _lastModified;
            }
            set
            {
                if (_lastModified != value)
                {
                    _lastModified = value;
                    OnPropertyChanged("LastModified");
                }
            }
        }
        private global::System.DateTime _lastModified;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int StatusID
        {
            get
            {
                return _statusID;
            }
            set
            {
                if (_statusID != value)
                {
                    _statusID = value;
                    OnPropertyChanged("StatusID");
                }
            }
        }
        private int _statusID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Guid> PatientVisitGUID
        {
            get
            {
                return _patientVisitGUID;
            }
            // Nullable foreign key. Example: visit V keyed Y is attached and this is set to X. Y
            // is recorded and PatientVisit is set to null. FixupPatientVisit then sets
            // PatientVisitGUID to null through this same setter, which still holds Y. On return,
            // the outer call stores X. Setting null while V is attached drops V the same way.
            set
            {
                if (_patientVisitGUID != value)
                {
                    ChangeTracker.RecordOriginalValue("PatientVisitGUID", _patientVisitGUID);
                    if (!IsDeserializing)
                    {
                        if (PatientVisit != null && PatientVisit.PatientVisitGUID != value)
                        {
                            PatientVisit = null;
                        }
                    }
                    _patientVisitGUID = value;
                    OnPropertyChanged("PatientVisitGUID");
                }
            }
        }
        private Nullable<global::System.Guid> _patientVisitGUID;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Patient Patient
        {
            get
            {
                return _patient;
            }
            // The field is written before FixupPatient, so a call back with the same patient stops
            // at the reference check. The navigation change itself does not mark this object
            // Modified; only the key copy in the fixup can.
            set
            {
                if (!ReferenceEquals(_patient, value))
                {
                    var previousValue = _patient;
                    _patient = value;
                    FixupPatient(previousValue);
                    OnNavigationPropertyChanged("Patient");
                }
            }
        }
        private Patient _patient;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Problem Problem
        {
            get
            {
                return _problem;
            }
            set
            {
                if (!ReferenceEquals(_problem, value))
                {
                    var previousValue = _problem;
                    _problem = value;
                    FixupProblem(previousValue);
                    OnNavigationPropertyChanged("Problem");
                }
            }
        }
        private Problem _problem;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public PatientVisit PatientVisit
        {
            get
            {
                return _patientVisit;
            }
            set
            {
                if (!ReferenceEquals(_patientVisit, value))
                {
                    var previousValue = _patientVisit;
                    _patientVisit = value;
                    FixupPatientVisit(previousValue);
                    OnNavigationPropertyChanged("PatientVisit");
                }
            }
        }
        private PatientVisit _patientVisit;

        #endregion

        #region ChangeTracking
    

        #region INotifyPropertyChanged
        /// <summary>
        /// This event is raised when the value of property is changed.
        /// </summary>
        event global::System.ComponentModel.PropertyChangedEventHandler global::System.ComponentModel.INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                _propertyChanged += value;
            }
            remove
            {
                _propertyChanged -= value;
            }
        }
    
        /// <summary>
        /// Raised when the value of property is changed.
        /// </summary>
        private event global::System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
        
        /// <summary>
        /// Raises PropertyChanged event handler, passing the right parameters, if there are subscriptions
        /// for such event.
        /// </summary>
        /// <param name="propertyName">Name of the property that has changed.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Set state of this object to Modified unless it is Added or Deleted.
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Notifies any subscribers subscribed to PropertyChanged event
        /// that the property that represents relationship to the object 
        /// has changed.
        /// </summary>
        /// <param name="propertyName"></param>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    
        /// <summary>
        /// Gets the <see cref="ObjectChangeTracker" /> instance that is associated with this object.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Lazily created and wired to HandleObjectStateChanging, as in
                // Pt_RadiologyResults.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            // Set for when object materialized from context or being deserialized.
            set
            {
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
                {    
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
            }
        }
        private ObjectChangeTracker _changeTracker;
    
        /// <summary>
        /// Hooked to whichever tracker the ChangeTracker property holds. A move to Deleted detaches
        /// this problem from all three related objects.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        /// <summary>
        /// This method is called when IsDeserializing is set to value of true in order
        /// to avoid processing tasks intended to be done after whole object graph has
        /// been materialized from database (e.g. when used in another context).
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
        /// <summary>
        /// Sets IsDeserializing to true.
        /// </summary>
        [global::System.Runtime.Serialization.OnDeserializingAttribute()]
        public void OnDeserializingMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        /// <summary>
        /// Sets IsDeserializing to false and starts change tracking when object is deserialized. 
        /// </summary>
        [global::System.Runtime.Serialization.OnDeserializedAttribute()]
        public void OnDeserializedMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            // Turning tracking on here, after the members are read, means later edits meet the key
            // guard and the original-value recording.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Iterates through the Navigation Properties of the object that are marked to 
        /// implement relationships and sets the corresponding value in the dependent
        /// and nullable dependent ends to null.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            // Each setter runs its fixup, so this problem leaves the patient's, problem's and
            // visit's Pt_Problems collections. PatientVisitGUID becomes null, while PatientGUID
            // and ProblemID keep their values.
            Patient = null;
            Problem = null;
            PatientVisit = null;
        }
        #endregion

        #region Association Fixup
    
        /// <summary>
        /// Moves this problem from the old patient's Pt_Problems to the new patient's and copies
        /// the patient key. PatientGUID is a non-nullable Guid, so clearing Patient leaves it at
        /// its last value.
        /// </summary>
        private void FixupPatient(Patient previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_Problems.Contains(this))
            {
                previousValue.Pt_Problems.Remove(this);
            }
    
            if (Patient != null)
            {
                if (!Patient.Pt_Problems.Contains(this))
                {
                    Patient.Pt_Problems.Add(this);
                }
                PatientGUID = Patient.PatientGUID;
            }
    
            // The same original-value rule as FixupPt_RadiologyOrders applies: an entry equal to
            // the current patient is dropped as undone, and any other change records the previous
            // patient.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Patient") && ChangeTracker.OriginalValues["Patient"] == Patient)
                {
                    ChangeTracker.OriginalValues.Remove("Patient");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Patient", previousValue);
                }
                if (Patient != null && !Patient.ChangeTracker.ChangeTrackingEnabled)
                {
                    Patient.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Takes the same steps for the Problem link, copying Problem.ProblemID. Clearing Problem
        /// keeps ProblemID at its last value.
        /// </summary>
        private void FixupProblem(Problem previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_Problems.Contains(this))
            {
                previousValue.Pt_Problems.Remove(this);
            }
    
            if (Problem != null)
            {
                if (!Problem.Pt_Problems.Contains(this))
                {
                    Problem.Pt_Problems.Add(this);
                }
                ProblemID = Problem.ProblemID;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Problem") && ChangeTracker.OriginalValues["Problem"] == Problem)
                {
                    ChangeTracker.OriginalValues.Remove("Problem");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Problem", previousValue);
                }
                if (Problem != null && !Problem.ChangeTracker.ChangeTrackingEnabled)
                {
                    Problem.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Only this fixup takes skipKeys. Unless skipKeys is true, clearing PatientVisit also sets
        /// the nullable PatientVisitGUID to null. The PatientVisit setter calls it without the
        /// flag, so a visit cleared there always clears its key too.
        /// </summary>
        private void FixupPatientVisit(PatientVisit previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_Problems.Contains(this))
            {
                previousValue.Pt_Problems.Remove(this);
            }
    
            if (PatientVisit != null)
            {
                if (!PatientVisit.Pt_Problems.Contains(this))
                {
                    PatientVisit.Pt_Problems.Add(this);
                }
                // This goes through the key setter, which sees the navigation already matching and
                // leaves it attached.
                PatientVisitGUID = PatientVisit.PatientVisitGUID;
            }
            else if (!skipKeys)
            {
                // This reenters the PatientVisitGUID setter. The navigation is already null, so
                // that setter does not call back here.
                PatientVisitGUID = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("PatientVisit") && ChangeTracker.OriginalValues["PatientVisit"] == PatientVisit)
                {
                    ChangeTracker.OriginalValues.Remove("PatientVisit");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("PatientVisit", previousValue);
                }
                if (PatientVisit != null && !PatientVisit.ChangeTracker.ChangeTrackingEnabled)
                {
                    PatientVisit.StartTracking();
                }
            }
        }

        #endregion
    }
}
