/*
 * Defines three change-tracked entity classes, DeviceMapping, DataSource and CDSAbxSelection, that
 * serialize as data contracts and raise property-change notifications. Each scalar setter compares
 * the old and new values. On a real change it stores the value and calls OnPropertyChanged, which
 * marks the entity's tracker Modified unless the tracker is Added or Deleted. Key properties
 * refuse changes once tracking is on, unless the entity is Added. Fixup handlers keep navigation
 * collections and references in step with the other end; they do nothing while deserialization
 * runs, and they record additions, removals and original values on the tracker when tracking is
 * enabled. Finishing deserialization turns tracking on.
 */
using System;
using System.Collections.Specialized;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;

namespace RaltaZo
{
    #region Entities
    /// <summary>
    /// Owns two collections, DeviceMappingSettings and Devices. Adding an item to either points the
    /// item's DeviceMapping back at this instance, and a move to Deleted empties both.
    /// IsReference=true makes the data contract serializer preserve object identity, so the two-way
    /// links between a mapping and its items serialize without endless recursion. KnownType lists
    /// the item types reachable through the collections.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true), global::System.Runtime.Serialization.KnownTypeAttribute(typeof(DeviceMappingSetting)), global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Device))]
    public class DeviceMapping : IObjectWithChangeTracker, global::System.ComponentModel.INotifyPropertyChanged
    {
        #region Primitive Properties
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int DeviceMappingID
        {
            get
            {
                return _deviceMappingID;
            }
            set
            {
                // Assigning the current value returns at once, so a no-op assignment never marks
                // the entity Modified and never raises PropertyChanged.
                if (_deviceMappingID != value)
                {
                    // The key may change freely before tracking starts or while the entity is
                    // Added. For example, a tracking entity in the Modified state that is given a
                    // new DeviceMappingID throws here, and the field keeps its old value.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new global::System.InvalidOperationException("The property 'DeviceMappingID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _deviceMappingID = value;
                    OnPropertyChanged("DeviceMappingID");
                }
            }
        }
        private int _deviceMappingID = default(int);
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Name
        {
            get { return _name; }
            set
            {
                // String inequality compares contents, so assigning a different string instance
                // with the same text is not treated as a change.
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        private string _name;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ModifiedBy
        {
            get { return _modifiedBy; }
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
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime LastModified
        {
            get { return _lastModified; }
            set
            {
                // DateTime inequality compares ticks only, so a value with the same ticks but a
                // different Kind counts as unchanged and raises nothing.
                if (_lastModified != value)
                {
                    _lastModified = value;
                    OnPropertyChanged("LastModified");
                }
            }
        }
        private global::System.DateTime _lastModified;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int StatusID
        {
            get { return _statusID; }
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

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<DeviceMappingSetting> DeviceMappingSettings
        {
            get
            {
                // The collection is created on first read and hooked to its fixup handler at once.
                // Reading therefore never returns null, and items added through a freshly read
                // collection get the same fixup as any other.
                if (_deviceMappingSettings == null)
                {
                    _deviceMappingSettings = new TrackableCollection<DeviceMappingSetting>();
                    _deviceMappingSettings.CollectionChanged += FixupDeviceMappingSettings;
                }
                return _deviceMappingSettings;
            }
            set
            {
                // Assigning the same instance is a no-op even while tracking; swapping in a
                // different instance throws once tracking is enabled.
                if (!ReferenceEquals(_deviceMappingSettings, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    // The fixup handler moves from the old instance to the new one, so edits to a
                    // discarded collection no longer reach this entity. Assigning null leaves no
                    // collection until the getter next creates an empty one.
                    if (_deviceMappingSettings != null)
                    {
                        _deviceMappingSettings.CollectionChanged -= FixupDeviceMappingSettings;
                    }
                    _deviceMappingSettings = value;
                    if (_deviceMappingSettings != null)
                    {
                        _deviceMappingSettings.CollectionChanged += FixupDeviceMappingSettings;
                    }
                    // Navigation changes notify listeners but, unlike scalar changes, do not mark
                    // the entity Modified.
                    OnNavigationPropertyChanged("DeviceMappingSettings");
                }
            }
        }
        private TrackableCollection<DeviceMappingSetting> _deviceMappingSettings;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<Device> Devices
        {
            get
            {
                // Same lazy creation as DeviceMappingSettings, wired to FixupDevices instead.
                if (_devices == null)
                {
                    _devices = new TrackableCollection<Device>();
                    _devices.CollectionChanged += FixupDevices;
                }
                return _devices;
            }
            set
            {
                if (!ReferenceEquals(_devices, value))
                {
                    // Replacing Devices with another instance is likewise refused while tracking.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new global::System.InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    if (_devices != null)
                    {
                        _devices.CollectionChanged -= FixupDevices;
                    }
                    _devices = value;
                    if (_devices != null)
                    {
                        _devices.CollectionChanged += FixupDevices;
                    }
                    OnNavigationPropertyChanged("Devices");
                }
            }
        }
        private TrackableCollection<Device> _devices;

        #endregion


        #region ChangeTracking
    
        /// <summary>
        /// Added and Deleted states are left as they are, so editing a new entity keeps it Added.
        /// Any other state becomes Modified. Reading ChangeTracker here creates a tracker if none
        /// exists yet.
        /// </summary>
        protected virtual void OnPropertyChanged(String propertyName)
        {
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
        /// Raises the notification only; the tracker state is left unchanged.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// The event is implemented explicitly over a private event, so subscribers must attach
        /// through an INotifyPropertyChanged reference.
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
        private event global::System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;
    
        /// <summary>
        /// Marked as a data member, so the tracker and its recorded state are serialized along with
        /// the entity.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // The tracker is created lazily, and its ObjectStateChanging event is hooked here
                // so that a move to Deleted clears the navigation properties.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Replacing the tracker moves the state-changing subscription from the old
                // instance to the new one. Assigning null detaches it, and the next read creates a
                // fresh tracker.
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
        /// Only a move to Deleted has an effect here; any other new state is ignored.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
        /// <summary>
        /// This is true only between the serializer's OnDeserializing and OnDeserialized callbacks.
        /// The fixup handlers check it, so collections filled from the stream are taken as they
        /// are, without rewriting back-references or recording changes.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
        [global::System.Runtime.Serialization.OnDeserializing]
        public void OnDeserializingMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = true;
        }
        
        [global::System.Runtime.Serialization.OnDeserialized]
        public void OnDeserializedMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = false;
            // Tracking is switched on for every entity once it has been read, whether or not it
            // was tracking when it was written.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
        protected virtual void ClearNavigationProperties()
        {
            // Reading the properties creates empty collections when none exist, so clearing never
            // meets null.
            DeviceMappingSettings.Clear();
            Devices.Clear();
        }
    
        #endregion

        #region Association Fixup
    
        /// <summary>
        /// Keeps each DeviceMappingSetting's DeviceMapping reference in step with membership in
        /// this collection. An added item is pointed at this entity; if this entity is tracking,
        /// the item is made to track too and the addition is recorded under
        /// "DeviceMappingSettings". A removed item loses its back-reference only if it still points
        /// here, and the removal is recorded when tracking.
        /// </summary>
        private void FixupDeviceMappingSettings(object sender, NotifyCollectionChangedEventArgs e)
        {
            // While deserializing, no back-reference is set and nothing is recorded.
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (DeviceMappingSetting item in e.NewItems)
                {
                    item.DeviceMapping = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // An item is started only if it is not already tracking, so a tracking
                        // item is not restarted.
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("DeviceMappingSettings", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (DeviceMappingSetting item in e.OldItems)
                {
                    // The ReferenceEquals check stops a removal from clearing a link that points
                    // elsewhere. For example, if the item's DeviceMapping is already mapping B
                    // when mapping A removes it, the reference stays on B.
                    if (ReferenceEquals(item.DeviceMapping, this))
                    {
                        item.DeviceMapping = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("DeviceMappingSettings", item);
                    }
                }
            }
        }
        /// <summary>
        /// Does for Devices what FixupDeviceMappingSettings does for settings, recording changes
        /// under "Devices".
        /// </summary>
        private void FixupDevices(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Device item in e.NewItems)
                {
                    item.DeviceMapping = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Devices", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Device item in e.OldItems)
                {
                    if (ReferenceEquals(item.DeviceMapping, this))
                    {
                        item.DeviceMapping = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Devices", item);
                    }
                }
            }
        }

        #endregion

    }
    /// <summary>
    /// Holds only scalar properties and has no navigation properties. A move to Deleted therefore
    /// changes nothing beyond the tracker state.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public class DataSource : IObjectWithChangeTracker, global::System.ComponentModel.INotifyPropertyChanged
    {
        #region Primitive Properties
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int DataSourceID
        {
            get
            {
                return _dataSourceID;
            }
            set
            {
                if (_dataSourceID != value)
                {
                    // Same key rule as the other entities: the key may change only when not
                    // tracking or while Added.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new global::System.InvalidOperationException("The property 'DataSourceID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _dataSourceID = value;
                    OnPropertyChanged("DataSourceID");
                }
            }
        }
        private int _dataSourceID = default(int);
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Name
        {
            get { return _name; }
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
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CodeSystem
        {
            get { return _codeSystem; }
            set
            {
                if (_codeSystem != value)
                {
                    _codeSystem = value;
                    OnPropertyChanged("CodeSystem");
                }
            }
        }
        private string _codeSystem;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string URL
        {
            get { return _uRL; }
            set
            {
                if (_uRL != value)
                {
                    _uRL = value;
                    OnPropertyChanged("URL");
                }
            }
        }
        private string _uRL;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string TableName
        {
            get { return _tableName; }
            set
            {
                if (_tableName != value)
                {
                    _tableName = value;
                    OnPropertyChanged("TableName");
                }
            }
        }
        private string _tableName;

        #endregion


        #region ChangeTracking
    
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Same state rule as DeviceMapping: Added and Deleted stay, anything else becomes
            // Modified.
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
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
        private event global::System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        /// The Deleted handling is kept for symmetry with the other entities, but it reaches an
        /// empty method.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
        protected bool IsDeserializing { get; private set; }
    
        [global::System.Runtime.Serialization.OnDeserializing]
        public void OnDeserializingMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = true;
        }
        
        [global::System.Runtime.Serialization.OnDeserialized]
        public void OnDeserializedMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = false;
            // As in DeviceMapping, reading the entity from a stream leaves it tracking.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
        /// <summary>
        /// Empty, because the class has no navigation properties to clear.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
        }
    
        #endregion
    }
    /// <summary>
    /// Refers to one CDSProcedureType through both the CDSProcedureTypeID key and the
    /// CDSProcedureType reference, and its setters keep the two consistent. Setting the reference
    /// copies the referenced type's key into the ID. Setting an ID that differs from the attached
    /// type's key drops the reference. The reference is also mirrored in the procedure type's
    /// CDSAbxSelections collection.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true), global::System.Runtime.Serialization.KnownTypeAttribute(typeof(CDSProcedureType))]
    public class CDSAbxSelection : IObjectWithChangeTracker, global::System.ComponentModel.INotifyPropertyChanged
    {
        #region Primitive Properties
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int CDSAbxSelectionID
        {
            get
            {
                return _cDSAbxSelectionID;
            }
            set
            {
                if (_cDSAbxSelectionID != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new global::System.InvalidOperationException("The property 'CDSAbxSelectionID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _cDSAbxSelectionID = value;
                    OnPropertyChanged("CDSAbxSelectionID");
                }
            }
        }
        private int _cDSAbxSelectionID = default(int);
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int CDSProcedureTypeID
        {
            get
            {
                return _cDSProcedureTypeID;
            }
            set
            {
                if (_cDSProcedureTypeID != value)
                {
                    // The old key is passed to the tracker before it is overwritten; changing 3 to
                    // 7 records 3.
                    ChangeTracker.RecordOriginalValue("CDSProcedureTypeID", _cDSProcedureTypeID);
                    // Skipped while deserializing, so a reference already read from the stream is
                    // not dropped when the key is set afterwards.
                    if (!IsDeserializing)
                    {
                        // Example: with a type whose key is 5 attached, setting CDSProcedureTypeID
                        // to 8 first sets the reference to null. That runs the fixup, which
                        // removes this selection from that type's collection. The ID then becomes
                        // 8.
                        if (CDSProcedureType != null && CDSProcedureType.CDSProcedureTypeID != value)
                        {
                            CDSProcedureType = null;
                        }
                    }
                    // The field is stored after the reference is dropped. The fixup triggered by
                    // the drop leaves the key alone, because the reference is null by then.
                    _cDSProcedureTypeID = value;
                    OnPropertyChanged("CDSProcedureTypeID");
                }
            }
        }
        private int _cDSProcedureTypeID;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int SortOrder
        {
            get { return _sortOrder; }
            set
            {
                if (_sortOrder != value)
                {
                    _sortOrder = value;
                    OnPropertyChanged("SortOrder");
                }
            }
        }
        private int _sortOrder;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Logic
        {
            get { return _logic; }
            set
            {
                if (_logic != value)
                {
                    _logic = value;
                    OnPropertyChanged("Logic");
                }
            }
        }
        private string _logic;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CDSAllergyMatches
        {
            get { return _cDSAllergyMatches; }
            set
            {
                if (_cDSAllergyMatches != value)
                {
                    _cDSAllergyMatches = value;
                    OnPropertyChanged("CDSAllergyMatches");
                }
            }
        }
        private string _cDSAllergyMatches;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CDSProblemMatches
        {
            get { return _cDSProblemMatches; }
            set
            {
                if (_cDSProblemMatches != value)
                {
                    _cDSProblemMatches = value;
                    OnPropertyChanged("CDSProblemMatches");
                }
            }
        }
        private string _cDSProblemMatches;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Treatment1
        {
            get { return _treatment1; }
            set
            {
                if (_treatment1 != value)
                {
                    _treatment1 = value;
                    OnPropertyChanged("Treatment1");
                }
            }
        }
        private string _treatment1;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Treatment2
        {
            get { return _treatment2; }
            set
            {
                if (_treatment2 != value)
                {
                    _treatment2 = value;
                    OnPropertyChanged("Treatment2");
                }
            }
        }
        private string _treatment2;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Treatment3
        {
            get { return _treatment3; }
            set
            {
                if (_treatment3 != value)
                {
                    _treatment3 = value;
                    OnPropertyChanged("Treatment3");
                }
            }
        }
        private string _treatment3;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Comment
        {
            get { return _comment; }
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
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ModifiedBy
        {
            get { return _modifiedBy; }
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
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime LastModified
        {
            get { return _lastModified; }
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
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int StatusID
        {
            get { return _statusID; }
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

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public CDSProcedureType CDSProcedureType
        {
            get { return _cDSProcedureType; }
            set
            {
                // The comparison is by reference, so assigning a distinct instance counts as a
                // change and reruns the fixup, even if that instance holds equal values.
                if (!ReferenceEquals(_cDSProcedureType, value))
                {
                    // The previous value is captured before the field changes. The fixup needs it
                    // to remove this selection from the old type's collection and to record it as
                    // the original value.
                    var previousValue = _cDSProcedureType;
                    _cDSProcedureType = value;
                    FixupCDSProcedureType(previousValue);
                    // Listeners hear about the reference only after the fixup has run. If the new
                    // type's key differed, CDSProcedureTypeID already holds it by then and has
                    // raised its own notification.
                    OnNavigationPropertyChanged("CDSProcedureType");
                }
            }
        }
        private CDSProcedureType _cDSProcedureType;

        #endregion


        #region ChangeTracking
    
        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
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
        private event global::System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
    
        [global::System.Runtime.Serialization.OnDeserializing]
        public void OnDeserializingMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = true;
        }
        
        [global::System.Runtime.Serialization.OnDeserialized]
        public void OnDeserializedMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
        protected virtual void ClearNavigationProperties()
        {
            // Setting the reference to null runs the fixup. The fixup removes this selection from
            // the old type's CDSAbxSelections and, when tracking, records the old type as the
            // original value. CDSProcedureTypeID keeps its last key.
            CDSProcedureType = null;
        }
    
        #endregion

        #region Association Fixup
    
        /// <summary>
        /// Reconciles both ends after the reference changes. It unlinks this selection from the
        /// previous type's collection and links it into the new type's collection. It then copies
        /// the new type's key into CDSProcedureTypeID and, when tracking, updates the
        /// original-value record and starts tracking on the new type.
        /// </summary>
        private void FixupCDSProcedureType(CDSProcedureType previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            // The Contains checks guard against removing an absent item and, below, against adding
            // this selection twice.
            if (previousValue != null && previousValue.CDSAbxSelections.Contains(this))
            {
                previousValue.CDSAbxSelections.Remove(this);
            }
    
            if (CDSProcedureType != null)
            {
                if (!CDSProcedureType.CDSAbxSelections.Contains(this))
                {
                    CDSProcedureType.CDSAbxSelections.Add(this);
                }
                // The key is copied through the CDSProcedureTypeID setter. Because the reference's
                // key now equals the value, that setter keeps the reference, records the old key
                // and marks the entity Modified when the key actually changes.
                CDSProcedureTypeID = CDSProcedureType.CDSProcedureTypeID;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the current reference is the one recorded as original, the change has been
                // undone and the entry is removed; otherwise the previous reference is recorded.
                // Example: changing from A to B records A, and changing back to A finds A recorded
                // and removes the entry.
                if (ChangeTracker.OriginalValues.ContainsKey("CDSProcedureType")
                    && (ChangeTracker.OriginalValues["CDSProcedureType"] == CDSProcedureType))
                {
                    ChangeTracker.OriginalValues.Remove("CDSProcedureType");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("CDSProcedureType", previousValue);
                }
                // A newly attached type starts tracking only when this selection is already
                // tracking, so tracking spreads along the link.
                if (CDSProcedureType != null && !CDSProcedureType.ChangeTracker.ChangeTrackingEnabled)
                {
                    CDSProcedureType.StartTracking();
                }
            }
        }

        #endregion

    }
    #endregion

}
