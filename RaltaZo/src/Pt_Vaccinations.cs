/*
 * Holds one vaccination record and keeps it in step with the objects it links to, so a client can
 * edit the graph and send its changes back. Each of the eight foreign keys pairs with a navigation
 * reference. A key setter records the old key and drops an attached object whose own ID no longer
 * matches. A reference setter calls a fixup method that moves this record between the other side's
 * collections, copies the new object's ID into the key and records the prior reference as the
 * original. Scalar edits go through OnPropertyChanged, which moves the shared ObjectChangeTracker
 * to Modified. The IsDeserializing flag switches off the fixups and the key checks while the
 * serializer fills the object in.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Data.Entity.Core.EntityClient;
using System.ComponentModel;
using System.Runtime.Serialization;
namespace RaltaZo
{
    /// <summary>
    /// IsReference keeps shared objects, such as one Patient reached through several records, as a
    /// single instance in the graph and lets cycles serialize. The KnownType list covers each
    /// related type that can travel with this record.
    /// </summary>
    [DataContract(IsReference=true)]
    [KnownType(typeof(EnumValue))]
    [KnownType(typeof(Unit))]
    [KnownType(typeof(DrugRoute))]
    [KnownType(typeof(Vaccine))]
    [KnownType(typeof(Facility))]
    [KnownType(typeof(Patient))]
    [KnownType(typeof(PatientVisit))]
    public class Pt_Vaccinations: IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// Because of the equality check, assigning the value the record already holds does nothing
        /// and never throws, even when the record is tracked and Unchanged. Unlike the foreign
        /// keys, this key records no original value.
        /// </summary>
        [DataMember]
        public System.Guid Pt_VaccinationGUID
        {
            get { return _pt_VaccinationGUID; }
            set
            {
                if (_pt_VaccinationGUID != value)
                {
                    // A key may be changed only while the record is untracked or still Added; once
                    // it is saved or loaded, changing its identity would break its match to the
                    // stored row.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Pt_VaccinationGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    // Reaching this line means the record is untracked or Added, so the change is
                    // accepted and then reported like any scalar edit.
                    _pt_VaccinationGUID = value;
                    OnPropertyChanged("Pt_VaccinationGUID");
                }
            }
        }
        private System.Guid _pt_VaccinationGUID;
    
        /// <summary>
        /// PatientGUID is not nullable, so FixupPatient has no null branch for it: clearing Patient
        /// leaves this key holding the last patient's GUID.
        /// </summary>
        [DataMember]
        public System.Guid PatientGUID
        {
            get { return _patientGUID; }
            set
            {
                if (_patientGUID != value)
                {
                    // The old value is recorded before anything else changes, so the tracker keeps
                    // the value from before this edit.
                    ChangeTracker.RecordOriginalValue("PatientGUID", _patientGUID);
                    // Outside deserialization, setting a key that no longer matches the attached
                    // Patient drops that reference so the two can't disagree. During
                    // deserialization both arrive separately, so no check is made.
                    if (!IsDeserializing)
                    {
                        // Example: with a Patient whose key is A attached, setting B clears
                        // Patient, and FixupPatient removes this record from A's collection;
                        // setting A again leaves the reference in place.
                        if (this.Patient != null && this.Patient.PatientGUID != value)
                        {
                            this.Patient = null;
                        }
                    }
                    // Clearing Patient above does not write back to this key, so this assignment
                    // runs once and raises one notification.
                    _patientGUID = value;
                    OnPropertyChanged("PatientGUID");
                }
            }
        }
        private System.Guid _patientGUID;
    
        /// <summary>
        /// Nullable, so clearing PatientVisit through FixupPatientVisit also sets this key to null.
        /// </summary>
        [DataMember]
        public Nullable<System.Guid> PatientVisitGuid
        {
            get { return _patientVisitGuid; }
            set
            {
                if (_patientVisitGuid != value)
                {
                    ChangeTracker.RecordOriginalValue("PatientVisitGuid", _patientVisitGuid);
                    if (!IsDeserializing)
                    {
                        if (this.PatientVisit != null && this.PatientVisit.PatientVisitGUID != value)
                        {
                            this.PatientVisit = null;
                        }
                    }
                    // Example: with visit V1 attached, setting V2 first clears PatientVisit, whose
                    // fixup sets this property to null by re-entering this setter; that inner call
                    // finds no visit to clear and raises a change to null. This line then writes
                    // V2, so the final value is V2 and two notifications fire.
                    _patientVisitGuid = value;
                    OnPropertyChanged("PatientVisitGuid");
                }
            }
        }
        private Nullable<System.Guid> _patientVisitGuid;
    
        /// <summary>
        /// Like PatientGUID, VaccineID is not nullable; FixupVaccine never sets it back when
        /// Vaccine is cleared, so it keeps the last vaccine's ID.
        /// </summary>
        [DataMember]
        public int VaccineID
        {
            get { return _vaccineID; }
            set
            {
                if (_vaccineID != value)
                {
                    ChangeTracker.RecordOriginalValue("VaccineID", _vaccineID);
                    if (!IsDeserializing)
                    {
                        if (this.Vaccine != null && this.Vaccine.VaccineID != value)
                        {
                            this.Vaccine = null;
                        }
                    }
                    // The Vaccine reference has already been dropped above if its ID differed, so
                    // the key and the reference do not disagree once this runs.
                    _vaccineID = value;
                    OnPropertyChanged("VaccineID");
                }
            }
        }
        private int _vaccineID;
    
        /// <summary>
        /// String comparison here is by value, so assigning an equal string raises nothing. Null
        /// and an empty string count as different, so switching between them marks the record
        /// Modified.
        /// </summary>
        [DataMember]
        public string Administered
        {
            get { return _administered; }
            set
            {
                if (_administered != value)
                {
                    _administered = value;
                    OnPropertyChanged("Administered");
                }
            }
        }
        private string _administered;
    
        /// <summary>
        /// The comparison on a Nullable&lt;int&gt; treats two nulls as equal and null against any
        /// number as different, so going from 5 to null counts as a change.
        /// </summary>
        [DataMember]
        public Nullable<int> AdministeredFacilityID
        {
            get { return _administeredFacilityID; }
            set
            {
                if (_administeredFacilityID != value)
                {
                    ChangeTracker.RecordOriginalValue("AdministeredFacilityID", _administeredFacilityID);
                    if (!IsDeserializing)
                    {
                        // Because value may be null, setting this key to null while a Facility
                        // with an ID is attached drops the Facility as well.
                        if (this.Facility != null && this.Facility.FacilityID != value)
                        {
                            this.Facility = null;
                        }
                    }
                    _administeredFacilityID = value;
                    OnPropertyChanged("AdministeredFacilityID");
                }
            }
        }
        private Nullable<int> _administeredFacilityID;
    
        /// <summary>
        /// Setting this key to a different number or to null drops a mismatched EnumValue the same
        /// way; FixupEnumValue then re-enters this setter with null, as with PatientVisitGuid.
        /// </summary>
        [DataMember]
        public Nullable<int> RecordTypeID
        {
            get { return _recordTypeID; }
            set
            {
                if (_recordTypeID != value)
                {
                    ChangeTracker.RecordOriginalValue("RecordTypeID", _recordTypeID);
                    if (!IsDeserializing)
                    {
                        // RecordTypeID pairs with EnumValue and RefusalReasonID with EnumValue1.
                        // Both refer to EnumValue rows, but they sit in separate collections on
                        // the other side, Pt_Vaccinations and Pt_Vaccinations1.
                        if (EnumValue != null && EnumValue.EnumValueID != value)
                        {
                            EnumValue = null;
                        }
                    }
                    _recordTypeID = value;
                    OnPropertyChanged("RecordTypeID");
                }
            }
        }
        private Nullable<int> _recordTypeID;
    
        /// <summary>
        /// Pairs with EnumValue1, so this key is matched against the EnumValue linked through the
        /// Pt_Vaccinations1 collection.
        /// </summary>
        [DataMember]
        public Nullable<int> RefusalReasonID
        {
            get { return _refusalReasonID; }
            set
            {
                if (_refusalReasonID != value)
                {
                    ChangeTracker.RecordOriginalValue("RefusalReasonID", _refusalReasonID);
                    if (!IsDeserializing)
                    {
                        // Clearing EnumValue1 here leaves EnumValue alone, even when both
                        // references point to the same EnumValue object.
                        if (EnumValue1 != null && EnumValue1.EnumValueID != value)
                        {
                            EnumValue1 = null;
                        }
                    }
                    _refusalReasonID = value;
                    OnPropertyChanged("RefusalReasonID");
                }
            }
        }
        private Nullable<int> _refusalReasonID;
    
        /// <summary>
        /// Free text with no link to RefusalReasonID; the two are set independently.
        /// </summary>
        [DataMember]
        public string RefusalReasonDesc
        {
            get { return _refusalReasonDesc; }
            set
            {
                if (_refusalReasonDesc != value)
                {
                    _refusalReasonDesc = value;
                    OnPropertyChanged("RefusalReasonDesc");
                }
            }
        }
        private string _refusalReasonDesc;
    
        /// <summary>
        /// BodySiteID and ManufacturerID have no navigation reference here, so changing them only
        /// marks the record Modified and records no original value.
        /// </summary>
        [DataMember]
        public Nullable<int> BodySiteID
        {
            get { return _bodySiteID; }
            set
            {
                if (_bodySiteID != value)
                {
                    _bodySiteID = value;
                    OnPropertyChanged("BodySiteID");
                }
            }
        }
        private Nullable<int> _bodySiteID;
    
        /// <summary>
        /// Pairs with DrugRoute, whose ID property is DrugRouteID; the name difference does not
        /// change the matching.
        /// </summary>
        [DataMember]
        public Nullable<int> RouteID
        {
            get { return _routeID; }
            set
            {
                if (_routeID != value)
                {
                    ChangeTracker.RecordOriginalValue("RouteID", _routeID);
                    if (!IsDeserializing)
                    {
                        if (this.DrugRoute != null && this.DrugRoute.DrugRouteID != value)
                        {
                            this.DrugRoute = null;
                        }
                    }
                    _routeID = value;
                    OnPropertyChanged("RouteID");
                }
            }
        }
        private Nullable<int> _routeID;
    
        /// <summary>
        /// Decimal equality compares numeric value, so assigning 1.00 over 1.0 raises nothing and
        /// leaves the state alone.
        /// </summary>
        [DataMember]
        public Nullable<decimal> Amount
        {
            get { return _amount; }
            set
            {
                if (_amount != value)
                {
                    _amount = value;
                    OnPropertyChanged("Amount");
                }
            }
        }
        private Nullable<decimal> _amount;
    
        /// <summary>
        /// Pairs with Unit; as with the other nullable keys, clearing Unit through its fixup sets
        /// this to null.
        /// </summary>
        [DataMember]
        public Nullable<int> UnitID
        {
            get { return _unitID; }
            set
            {
                if (_unitID != value)
                {
                    ChangeTracker.RecordOriginalValue("UnitID", _unitID);
                    if (!IsDeserializing)
                    {
                        if (this.Unit != null && this.Unit.UnitID != value)
                        {
                            this.Unit = null;
                        }
                    }
                    _unitID = value;
                    OnPropertyChanged("UnitID");
                }
            }
        }
        private Nullable<int> _unitID;
    
        [DataMember]
        public string LotNumber
        {
            get { return _lotNumber; }
            set
            {
                if (_lotNumber != value)
                {
                    _lotNumber = value;
                    OnPropertyChanged("LotNumber");
                }
            }
        }
        private string _lotNumber;
    
        [DataMember]
        public Nullable<int> ManufacturerID
        {
            get { return _manufacturerID; }
            set
            {
                if (_manufacturerID != value)
                {
                    _manufacturerID = value;
                    OnPropertyChanged("ManufacturerID");
                }
            }
        }
        private Nullable<int> _manufacturerID;
    
        [DataMember]
        public string ManufacturerName
        {
            get { return _manufacturerName; }
            set
            {
                if (_manufacturerName != value)
                {
                    _manufacturerName = value;
                    OnPropertyChanged("ManufacturerName");
                }
            }
        }
        private string _manufacturerName;
    
        /// <summary>
        /// DateTime equality compares ticks only, so a value with the same ticks but a different
        /// Kind counts as unchanged and raises nothing.
        /// </summary>
        [DataMember]
        public Nullable<System.DateTime> ExpirationDate
        {
            get { return _expirationDate; }
            set
            {
                if (_expirationDate != value)
                {
                    _expirationDate = value;
                    OnPropertyChanged("ExpirationDate");
                }
            }
        }
        private Nullable<System.DateTime> _expirationDate;
    
        [DataMember]
        public string EnteredBy
        {
            get { return _enteredBy; }
            set
            {
                if (_enteredBy != value)
                {
                    _enteredBy = value;
                    OnPropertyChanged("EnteredBy");
                }
            }
        }
        private string _enteredBy;
    
        [DataMember]
        public string OrderedBy
        {
            get { return _orderedBy; }
            set
            {
                if (_orderedBy != value)
                {
                    _orderedBy = value;
                    OnPropertyChanged("OrderedBy");
                }
            }
        }
        private string _orderedBy;
    
        [DataMember]
        public string AdministeredBy
        {
            get { return _administeredBy; }
            set
            {
                if (_administeredBy != value)
                {
                    _administeredBy = value;
                    OnPropertyChanged("AdministeredBy");
                }
            }
        }
        private string _administeredBy;
    
        [DataMember]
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
    
        [DataMember]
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
    
        /// <summary>
        /// An ordinary scalar: assigning a new timestamp marks an Unchanged record Modified like
        /// any other edit.
        /// </summary>
        [DataMember]
        public System.DateTime LastModified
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
        private System.DateTime _lastModified;
    
        /// <summary>
        /// No navigation reference is paired with StatusID, so changing it records no original
        /// value.
        /// </summary>
        [DataMember]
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
    
        /// <summary>
        /// ReferenceEquals compares identity, so assigning a different DrugRoute object with the
        /// same ID still counts as a change and runs the fixup.
        /// </summary>
        [DataMember]
        public DrugRoute DrugRoute
        {
            get { return _drugRoute; }
            set
            {
                if (!ReferenceEquals(_drugRoute, value))
                {
                    var previousValue = _drugRoute;
                    // The field is written before the fixup runs because FixupDrugRoute reads the
                    // new route through the property and gets the old one only from previousValue.
                    _drugRoute = value;
                    FixupDrugRoute(previousValue);
                    OnNavigationPropertyChanged("DrugRoute");
                }
            }
        }
        private DrugRoute _drugRoute;
    
        /// <summary>
        /// EnumValue and EnumValue1 have the same type but separate fields and separate fixups, so
        /// either can be set or cleared without touching the other.
        /// </summary>
        [DataMember]
        public EnumValue EnumValue
        {
            get { return _enumValue; }
            set
            {
                if (!ReferenceEquals(_enumValue, value))
                {
                    var previousValue = _enumValue;
                    _enumValue = value;
                    FixupEnumValue(previousValue);
                    OnNavigationPropertyChanged("EnumValue");
                }
            }
        }
        private EnumValue _enumValue;
    
        /// <summary>
        /// Its fixup uses the Pt_Vaccinations1 collection on EnumValue and writes RefusalReasonID,
        /// not RecordTypeID.
        /// </summary>
        [DataMember]
        public EnumValue EnumValue1
        {
            get { return _enumValue1; }
            set
            {
                if (!ReferenceEquals(_enumValue1, value))
                {
                    var previousValue = _enumValue1;
                    _enumValue1 = value;
                    FixupEnumValue1(previousValue);
                    OnNavigationPropertyChanged("EnumValue1");
                }
            }
        }
        private EnumValue _enumValue1;
    
        [DataMember]
        public Facility Facility
        {
            get { return _facility; }
            set
            {
                if (!ReferenceEquals(_facility, value))
                {
                    var previousValue = _facility;
                    _facility = value;
                    FixupFacility(previousValue);
                    OnNavigationPropertyChanged("Facility");
                }
            }
        }
        private Facility _facility;
    
        /// <summary>
        /// Setting Patient to null runs FixupPatient, which removes this record from the old
        /// patient's collection but leaves PatientGUID as it was.
        /// </summary>
        [DataMember]
        public Patient Patient
        {
            get { return _patient; }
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
    
        [DataMember]
        public PatientVisit PatientVisit
        {
            get { return _patientVisit; }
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
    
        [DataMember]
        public Unit Unit
        {
            get { return _unit; }
            set
            {
                if (!ReferenceEquals(_unit, value))
                {
                    var previousValue = _unit;
                    _unit = value;
                    FixupUnit(previousValue);
                    OnNavigationPropertyChanged("Unit");
                }
            }
        }
        private Unit _unit;
    
        /// <summary>
        /// Like Patient, clearing Vaccine leaves VaccineID unchanged because FixupVaccine has no
        /// skipKeys or null branch.
        /// </summary>
        [DataMember]
        public Vaccine Vaccine
        {
            get { return _vaccine; }
            set
            {
                if (!ReferenceEquals(_vaccine, value))
                {
                    var previousValue = _vaccine;
                    _vaccine = value;
                    FixupVaccine(previousValue);
                    OnNavigationPropertyChanged("Vaccine");
                }
            }
        }
        private Vaccine _vaccine;

        #endregion

        #region ChangeTracking
    
        #region INotifyPropertyChanged
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Any scalar change marks an unchanged record as Modified. Added and Deleted are kept,
            // so a new record still inserts and a deleted one still deletes.
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }        
            // Handlers are raised only after the state has been updated, so a handler that reads
            // ChangeTracker.State already sees Modified.
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        /// <summary>
        /// Changing only a reference raises the notification but does not set Modified here; the
        /// change shows up through the recorded original value and through the foreign-key setter
        /// the fixup calls.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        /// <summary>
        /// Implemented explicitly, so subscribers reach it only through an INotifyPropertyChanged
        /// reference; their handlers are stored in the private event below.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        /// <summary>
        /// Both OnPropertyChanged and OnNavigationPropertyChanged raise this one event, so handlers
        /// see scalar and reference changes alike.
        /// </summary>
        private event PropertyChangedEventHandler _propertyChanged;
        #endregion
        
        #region IObjectWithChangeTracker
        /// <summary>
        /// As a DataMember, the tracker travels with the record; when the serializer assigns it,
        /// the setter below attaches the state-change handler to the received tracker.
        /// </summary>
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            // The tracker is created lazily, so a record built with new gets one on first use and
            // subscribes to its state changes at that point.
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
                // When the tracker is replaced, the handler moves from the old tracker to the new
                // one, so deletes still clear links and the old tracker no longer calls into this
                // record.
                if(_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                // Assigning null detaches the handler; the next read of the property then builds a
                // fresh tracker through the getter.
                _changeTracker = value;
                if(_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
            }
        }
        private ObjectChangeTracker _changeTracker;

        /// <summary>
        /// Moving to Deleted cuts every link first. Each navigation setter then removes this record
        /// from the other side's collection and, for nullable keys, clears the foreign key;
        /// PatientGUID and VaccineID keep their values.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
        #endregion
        
        #region Association Fixup
        
        /// <summary>
        /// True only between OnDeserializingMethod and OnDeserializedMethod; while it is set, every
        /// fixup returns at once and the key setters skip their reference checks.
        /// </summary>
        protected bool IsDeserializing { get; private set; }

        /// <summary>
        /// The serializer calls this before any member is filled in, so references assigned during
        /// deserialization do not touch the other side's collections; those links come from the
        /// serialized graph itself.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        /// <summary>
        /// Tracking is switched on once a record arrives over the wire, so edits made on the client
        /// are recorded from the state as it was received.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // If no tracker came with the data, reading ChangeTracker here creates one before
            // enabling tracking.
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Each assignment goes through its setter, so the fixups also run both for this record and
        /// for the objects it was linked to.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
                // Clearing a nullable reference sets its key to null through the fixup, so after
                // this RouteID, RecordTypeID, RefusalReasonID, AdministeredFacilityID,
                // PatientVisitGuid and UnitID are all null.
                this.DrugRoute = null;
                this.EnumValue = null;
                this.EnumValue1 = null;
                this.Facility = null;
                this.Patient = null;
                this.PatientVisit = null;
                this.Unit = null;
                this.Vaccine = null;
            }
    
        #region EndFixups
        /// <summary>
        /// With skipKeys true, clearing the reference leaves RouteID as it is instead of nulling
        /// it.
        /// </summary>
        private void FixupDrugRoute(DrugRoute previousValue, bool skipKeys = false)
        {
            // During deserialization the other side's collections and the keys are filled by the
            // serializer, so any change here would add entries twice or overwrite received keys.
            if (IsDeserializing)
            {
                return;
            }
        
            // The record is removed from the previous route's collection before being added to the
            // new one, so it never sits in two routes' lists at once; the Contains checks stop
            // duplicates when the other side has already made the change.
            if (previousValue != null && previousValue.Pt_Vaccinations.Contains(this))
            {
                previousValue.Pt_Vaccinations.Remove(this);
            }
        
            // Here the property already holds the new value, set by the DrugRoute setter before
            // this call.
            if (DrugRoute != null)
            {
                if (!DrugRoute.Pt_Vaccinations.Contains(this))
                {
                    DrugRoute.Pt_Vaccinations.Add(this);
                }
                // Copying the key from the new reference keeps RouteID in step with DrugRoute.
                // This re-enters the RouteID setter, which sees the same ID on the attached route
                // and so does not clear the reference again.
                RouteID = DrugRoute.DrugRouteID;                
            }
            else if (!skipKeys)
            {
                // Re-enters the RouteID setter; DrugRoute is already null, so nothing is cleared
                // again, but the old RouteID is recorded and the record is marked Modified.
                RouteID = null;
            }
        
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the reference is being set back to the one recorded as original, the recorded
                // entry is dropped so the relation no longer counts as changed; otherwise the
                // prior reference is kept as the original. RecordOriginalValue is expected to keep
                // only the first value recorded, so repeated reassignments still report the state
                // before tracking began.
                if (ChangeTracker.OriginalValues.ContainsKey("DrugRoute")
                    && ChangeTracker.OriginalValues["DrugRoute"] == DrugRoute)
                {
                    // Example: a route that was null at tracking start is set to R, so null is
                    // recorded as the original; setting it back to null finds that null entry
                    // equal to the current value and removes it.
                    ChangeTracker.OriginalValues.Remove("DrugRoute");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("DrugRoute", previousValue);
                }
                // A related object newly linked while this one is tracked starts tracking too, so
                // later edits to it are recorded when the graph goes back to the service.
                if (DrugRoute != null && !DrugRoute.ChangeTracker.ChangeTrackingEnabled)
                {
                    DrugRoute.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps as FixupDrugRoute, using EnumValue.Pt_Vaccinations and the RecordTypeID key.
        /// </summary>
        private void FixupEnumValue(EnumValue previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
        
            if (previousValue != null && previousValue.Pt_Vaccinations.Contains(this))
            {
                previousValue.Pt_Vaccinations.Remove(this);
            }
        
            if (EnumValue != null)
            {
                if (!EnumValue.Pt_Vaccinations.Contains(this))
                {
                    EnumValue.Pt_Vaccinations.Add(this);
                }
                // Re-enters RecordTypeID's setter, which sees a matching EnumValue and keeps the
                // reference.
                RecordTypeID = EnumValue.EnumValueID;                
            }
            else if (!skipKeys)
            {
                RecordTypeID = null;
            }
        
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("EnumValue")
                    && ChangeTracker.OriginalValues["EnumValue"] == EnumValue)
                {
                    ChangeTracker.OriginalValues.Remove("EnumValue");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("EnumValue", previousValue);
                }
                if (EnumValue != null && !EnumValue.ChangeTracker.ChangeTrackingEnabled)
                {
                    EnumValue.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Uses Pt_Vaccinations1 instead of Pt_Vaccinations, so if EnumValue and EnumValue1 are the
        /// same object X, this record appears once in each of X's two collections.
        /// </summary>
        private void FixupEnumValue1(EnumValue previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
        
            // Only the Pt_Vaccinations1 side is touched, so a link through EnumValue to the same
            // object stays intact.
            if (previousValue != null && previousValue.Pt_Vaccinations1.Contains(this))
            {
                previousValue.Pt_Vaccinations1.Remove(this);
            }
        
            if (EnumValue1 != null)
            {
                if (!EnumValue1.Pt_Vaccinations1.Contains(this))
                {
                    EnumValue1.Pt_Vaccinations1.Add(this);
                }
                // Re-enters RefusalReasonID's setter, which finds EnumValue1 matching and keeps
                // it.
                RefusalReasonID = EnumValue1.EnumValueID;                
            }
            else if (!skipKeys)
            {
                RefusalReasonID = null;
            }
        
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("EnumValue1")
                    && ChangeTracker.OriginalValues["EnumValue1"] == EnumValue1)
                {
                    ChangeTracker.OriginalValues.Remove("EnumValue1");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("EnumValue1", previousValue);
                }
                if (EnumValue1 != null && !EnumValue1.ChangeTracker.ChangeTrackingEnabled)
                {
                    EnumValue1.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps as FixupDrugRoute, using Facility.Pt_Vaccinations and the
        /// AdministeredFacilityID key.
        /// </summary>
        private void FixupFacility(Facility previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
        
            if (previousValue != null && previousValue.Pt_Vaccinations.Contains(this))
            {
                previousValue.Pt_Vaccinations.Remove(this);
            }
        
            if (Facility != null)
            {
                if (!Facility.Pt_Vaccinations.Contains(this))
                {
                    Facility.Pt_Vaccinations.Add(this);
                }
                // The key name differs from FacilityID, but the setter compares against
                // Facility.FacilityID, so this assignment does not clear the reference.
                AdministeredFacilityID = Facility.FacilityID;                
            }
            else if (!skipKeys)
            {
                AdministeredFacilityID = null;
            }
        
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Facility")
                    && ChangeTracker.OriginalValues["Facility"] == Facility)
                {
                    ChangeTracker.OriginalValues.Remove("Facility");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Facility", previousValue);
                }
                if (Facility != null && !Facility.ChangeTracker.ChangeTrackingEnabled)
                {
                    Facility.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Takes no skipKeys flag and has no else branch, so setting Patient to null never writes
        /// PatientGUID.
        /// </summary>
        private void FixupPatient(Patient previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
        
            if (previousValue != null && previousValue.Pt_Vaccinations.Contains(this))
            {
                previousValue.Pt_Vaccinations.Remove(this);
            }
        
            if (Patient != null)
            {
                if (!Patient.Pt_Vaccinations.Contains(this))
                {
                    Patient.Pt_Vaccinations.Add(this);
                }
                // Re-enters the PatientGUID setter; the new Patient already carries this GUID, so
                // it is not cleared, and if the GUID is unchanged the setter does nothing.
                PatientGUID = Patient.PatientGUID;
            }
        
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Patient")
                    && ChangeTracker.OriginalValues["Patient"] == Patient)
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
        /// Same steps as FixupDrugRoute, using PatientVisit.Pt_Vaccinations and the
        /// PatientVisitGuid key.
        /// </summary>
        private void FixupPatientVisit(PatientVisit previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
        
            if (previousValue != null && previousValue.Pt_Vaccinations.Contains(this))
            {
                previousValue.Pt_Vaccinations.Remove(this);
            }
        
            if (PatientVisit != null)
            {
                if (!PatientVisit.Pt_Vaccinations.Contains(this))
                {
                    PatientVisit.Pt_Vaccinations.Add(this);
                }
                // The visit's GUID converts to the nullable key implicitly; the PatientVisitGuid
                // setter then sees a match and keeps PatientVisit.
                PatientVisitGuid = PatientVisit.PatientVisitGUID;                
            }
            else if (!skipKeys)
            {
                PatientVisitGuid = null;
            }
        
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("PatientVisit")
                    && ChangeTracker.OriginalValues["PatientVisit"] == PatientVisit)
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
    
        /// <summary>
        /// Same steps as FixupDrugRoute, using Unit.Pt_Vaccinations and the UnitID key.
        /// </summary>
        private void FixupUnit(Unit previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
        
            if (previousValue != null && previousValue.Pt_Vaccinations.Contains(this))
            {
                previousValue.Pt_Vaccinations.Remove(this);
            }
        
            if (Unit != null)
            {
                if (!Unit.Pt_Vaccinations.Contains(this))
                {
                    Unit.Pt_Vaccinations.Add(this);
                }
                // Re-enters the UnitID setter, which finds Unit matching and leaves it attached.
                UnitID = Unit.UnitID;                
            }
            else if (!skipKeys)
            {
                UnitID = null;
            }
        
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Unit")
                    && ChangeTracker.OriginalValues["Unit"] == Unit)
                {
                    ChangeTracker.OriginalValues.Remove("Unit");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Unit", previousValue);
                }
                if (Unit != null && !Unit.ChangeTracker.ChangeTrackingEnabled)
                {
                    Unit.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Mirrors FixupPatient: no skipKeys flag, and VaccineID keeps its last value when Vaccine
        /// is cleared.
        /// </summary>
        private void FixupVaccine(Vaccine previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
        
            if (previousValue != null && previousValue.Pt_Vaccinations.Contains(this))
            {
                previousValue.Pt_Vaccinations.Remove(this);
            }
        
            if (Vaccine != null)
            {
                if (!Vaccine.Pt_Vaccinations.Contains(this))
                {
                    Vaccine.Pt_Vaccinations.Add(this);
                }
                // Re-enters the VaccineID setter; the ID matches the new Vaccine, so the reference
                // stays.
                VaccineID = Vaccine.VaccineID;
            }
        
            // When tracking is off, as for a record built with new before tracking starts, the
            // links and key are still fixed up but nothing is recorded.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Vaccine")
                    && ChangeTracker.OriginalValues["Vaccine"] == Vaccine)
                {
                    ChangeTracker.OriginalValues.Remove("Vaccine");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Vaccine", previousValue);
                }
                if (Vaccine != null && !Vaccine.ChangeTracker.ChangeTrackingEnabled)
                {
                    Vaccine.StartTracking();
                }
            }
        }
        #endregion
        #endregion
        #endregion
    }
}
