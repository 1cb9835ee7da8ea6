/*
 * Holds one next-of-kin record as a serializable entity. Its scalar setters mark it modified and
 * raise change notifications, and its foreign-key values are kept in step with five navigation
 * references. Assigning a navigation property runs a matching Fixup method. That method moves this
 * object between the old and new principal's Pt_NextOfKins collections, copies the principal's key
 * into the foreign-key property and records the prior reference with the change tracker. Assigning
 * a foreign key that disagrees with the loaded principal clears that reference instead. An
 * IsDeserializing flag, set by the serializer callbacks, suspends all of this while a graph is
 * read, and a change to Deleted clears every navigation reference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// IsReference makes the data contract serializer write each shared object once and refer back
    /// to it afterwards, so principals and their Pt_NextOfKins collections can point at this same
    /// instance without endless nesting. The KnownType entries name the types reachable through the
    /// navigation properties so they can be read back.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Country))]
    [KnownType(typeof(Patient))]
    [KnownType(typeof(Relationship))]
    [KnownType(typeof(USStateCode))]
    [KnownType(typeof(PatientVisit))]

    public class Pt_NextOfKins : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        /// <summary>
        /// Primary key. Unlike the foreign keys below, it records no original value and touches no
        /// navigation property; a change only goes through OnPropertyChanged.
        /// </summary>
        [DataMember]
        public System.Guid NextOfKinGUID
        {
            get { return _nextOfKinGUID; }
            set
            {
                if (_nextOfKinGUID != value)
                {
                    // A key may change only while tracking is off or the entity is still Added.
                    // For a tracked entity in any other state the assignment throws and the field
                    // keeps its old value. Reading ChangeTracker here creates a tracker if none
                    // exists yet.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'NextOfKinGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _nextOfKinGUID = value;
                    OnPropertyChanged("NextOfKinGUID");
                }
            }
        }
        private System.Guid _nextOfKinGUID;
    
        [DataMember]
        public System.Guid PatientGUID
        {
            get { return _patientGUID; }
            set
            {
                if (_patientGUID != value)
                {
                    // The old key is handed to the tracker on every change, even during
                    // deserialization, because this call sits outside the IsDeserializing check.
                    ChangeTracker.RecordOriginalValue("PatientGUID", _patientGUID);
                    if (!IsDeserializing)
                    {
                        // A loaded Patient whose key no longer matches is dropped so the reference
                        // and the key cannot disagree. FixupPatient then removes this object from
                        // the old patient's collection but leaves the key alone, so the value
                        // assigned below stands. During deserialization the check is skipped
                        // because the key and the reference may arrive in either order.
                        if (this.Patient != null && this.Patient.PatientGUID != value)
                        {
                            this.Patient = null;
                        }
                    }
                    _patientGUID = value;
                    OnPropertyChanged("PatientGUID");
                }
            }
        }
        private System.Guid _patientGUID;
    
        [DataMember]
        public int RelationshipID
        {
            get { return _relationshipID; }
            set
            {
                if (_relationshipID != value)
                {
                    ChangeTracker.RecordOriginalValue("RelationshipID", _relationshipID);
                    if (!IsDeserializing)
                    {
                        // Same rule as PatientGUID. When FixupRelationship later copies the key
                        // back from a newly assigned Relationship, the values already match, so
                        // this branch does not fire again.
                        if (this.Relationship != null && this.Relationship.RelationshipID != value)
                        {
                            this.Relationship = null;
                        }
                    }
                    _relationshipID = value;
                    OnPropertyChanged("RelationshipID");
                }
            }
        }
        private int _relationshipID;
    
        /// <summary>
        /// Plain data fields like this one compare with the string inequality operator. Assigning
        /// an equal string held in a different instance is ignored, while null to empty string or
        /// back counts as a change and marks the entity modified.
        /// </summary>
        [DataMember]
        public string LastName
        {
            get { return _lastName; }
            set
            {
                if (_lastName != value)
                {
                    _lastName = value;
                    OnPropertyChanged("LastName");
                }
            }
        }
        private string _lastName;
    
        [DataMember]
        public string FirstName
        {
            get { return _firstName; }
            set
            {
                if (_firstName != value)
                {
                    _firstName = value;
                    OnPropertyChanged("FirstName");
                }
            }
        }
        private string _firstName;
    
        [DataMember]
        public string MiddleName
        {
            get { return _middleName; }
            set
            {
                if (_middleName != value)
                {
                    _middleName = value;
                    OnPropertyChanged("MiddleName");
                }
            }
        }
        private string _middleName;
    
        [DataMember]
        public string AddressLine1
        {
            get { return _addressLine1; }
            set
            {
                if (_addressLine1 != value)
                {
                    _addressLine1 = value;
                    OnPropertyChanged("AddressLine1");
                }
            }
        }
        private string _addressLine1;
    
        [DataMember]
        public string AddressLine2
        {
            get { return _addressLine2; }
            set
            {
                if (_addressLine2 != value)
                {
                    _addressLine2 = value;
                    OnPropertyChanged("AddressLine2");
                }
            }
        }
        private string _addressLine2;
    
        [DataMember]
        public string City
        {
            get { return _city; }
            set
            {
                if (_city != value)
                {
                    _city = value;
                    OnPropertyChanged("City");
                }
            }
        }
        private string _city;
    
        /// <summary>
        /// Nullable keys compare with lifted inequality: null to null is no change, while null to 3
        /// or 3 to null is a change.
        /// </summary>
        [DataMember]
        public Nullable<int> USStateID
        {
            get { return _uSStateID; }
            set
            {
                if (_uSStateID != value)
                {
                    ChangeTracker.RecordOriginalValue("USStateID", _uSStateID);
                    if (!IsDeserializing)
                    {
                        // Trace of setting USStateID to 7 while the attached USStateCode has ID 5.
                        // The state is detached, and FixupUSStateCode, finding no state and
                        // skipKeys false, sets USStateID to null through this same setter, raising
                        // its own notification. Control then returns here and the field is
                        // overwritten with 7, leaving USStateID 7 and no state reference.
                        if (this.USStateCode != null && this.USStateCode.USStateID != value)
                        {
                            this.USStateCode = null;
                        }
                    }
                    _uSStateID = value;
                    OnPropertyChanged("USStateID");
                }
            }
        }
        private Nullable<int> _uSStateID;
    
        [DataMember]
        public string ZIP
        {
            get { return _zIP; }
            set
            {
                if (_zIP != value)
                {
                    _zIP = value;
                    OnPropertyChanged("ZIP");
                }
            }
        }
        private string _zIP;
    
        [DataMember]
        public Nullable<int> CountryID
        {
            get { return _countryID; }
            set
            {
                if (_countryID != value)
                {
                    ChangeTracker.RecordOriginalValue("CountryID", _countryID);
                    if (!IsDeserializing)
                    {
                        // Works like USStateID: a mismatched Country is dropped, FixupCountry
                        // briefly nulls CountryID through this setter, and the assignment below
                        // then stores the requested value.
                        if (this.Country != null && this.Country.CountryID != value)
                        {
                            this.Country = null;
                        }
                    }
                    _countryID = value;
                    OnPropertyChanged("CountryID");
                }
            }
        }
        private Nullable<int> _countryID;
    
        [DataMember]
        public string PhoneNumber
        {
            get { return _phoneNumber; }
            set
            {
                if (_phoneNumber != value)
                {
                    _phoneNumber = value;
                    OnPropertyChanged("PhoneNumber");
                }
            }
        }
        private string _phoneNumber;
    
        [DataMember]
        public string BusinessPhoneNumber
        {
            get { return _businessPhoneNumber; }
            set
            {
                if (_businessPhoneNumber != value)
                {
                    _businessPhoneNumber = value;
                    OnPropertyChanged("BusinessPhoneNumber");
                }
            }
        }
        private string _businessPhoneNumber;
    
        [DataMember]
        public string ContactRole
        {
            get { return _contactRole; }
            set
            {
                if (_contactRole != value)
                {
                    _contactRole = value;
                    OnPropertyChanged("ContactRole");
                }
            }
        }
        private string _contactRole;
    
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
        /// DateTime equality compares ticks only, so a value that differs just in its Kind counts
        /// as unchanged and raises nothing.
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
    
        [DataMember]
        public Nullable<System.Guid> PatientVisitGUID
        {
            get { return _patientVisitGUID; }
            set
            {
                if (_patientVisitGUID != value)
                {
                    ChangeTracker.RecordOriginalValue("PatientVisitGUID", _patientVisitGUID);
                    if (!IsDeserializing)
                    {
                        // Detaching a mismatched PatientVisit runs FixupPatientVisit, whose else
                        // branch sets this property to null before the line below stores the
                        // requested value.
                        if (this.PatientVisit != null && this.PatientVisit.PatientVisitGUID != value)
                        {
                            this.PatientVisit = null;
                        }
                    }
                    _patientVisitGUID = value;
                    OnPropertyChanged("PatientVisitGUID");
                }
            }
        }
        private Nullable<System.Guid> _patientVisitGUID;

        #endregion

        #region Navigation Properties
    
        [DataMember]
        public Country Country
        {
            get { return _country; }
            set
            {
                // ReferenceEquals means assigning the same instance is ignored, while a different
                // object with an equal key still counts as a change and goes through fixup.
                if (!ReferenceEquals(_country, value))
                {
                    var previousValue = _country;
                    _country = value;
                    // previousValue is captured before the field changes so FixupCountry can
                    // remove this entity from the old country's collection. Passing false for
                    // skipKeys means clearing the reference also clears CountryID.
                    FixupCountry(previousValue, false);
                    OnNavigationPropertyChanged("Country");
                }
            }
        }
        private Country _country;
    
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
                    // FixupPatient takes no skipKeys flag and has no branch for a null Patient, so
                    // clearing the reference never touches the non-nullable PatientGUID.
                    FixupPatient(previousValue);
                    OnNavigationPropertyChanged("Patient");
                }
            }
        }
        private Patient _patient;
    
        [DataMember]
        public Relationship Relationship
        {
            get { return _relationship; }
            set
            {
                if (!ReferenceEquals(_relationship, value))
                {
                    var previousValue = _relationship;
                    _relationship = value;
                    // As with Patient, clearing Relationship leaves the int RelationshipID at its
                    // last value.
                    FixupRelationship(previousValue);
                    OnNavigationPropertyChanged("Relationship");
                }
            }
        }
        private Relationship _relationship;
    
        [DataMember]
        public USStateCode USStateCode
        {
            get { return _uSStateCode; }
            set
            {
                if (!ReferenceEquals(_uSStateCode, value))
                {
                    var previousValue = _uSStateCode;
                    _uSStateCode = value;
                    FixupUSStateCode(previousValue, false);
                    OnNavigationPropertyChanged("USStateCode");
                }
            }
        }
        private USStateCode _uSStateCode;
    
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
                    // Clearing PatientVisit sets PatientVisitGUID to null, since skipKeys is
                    // false.
                    FixupPatientVisit(previousValue, false);
                    OnNavigationPropertyChanged("PatientVisit");
                }
            }
        }
        private PatientVisit _patientVisit;

        #endregion

        #region ChangeTracking
    
        /// <summary>
        /// Every scalar setter ends here. An entity that is neither Added nor Deleted moves to
        /// Modified, so an Added entity keeps Added and a Deleted one stays Deleted; subscribers
        /// then receive the property name.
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
        /// Navigation assignments notify subscribers without touching the tracker state. Any state
        /// change comes from the foreign-key setter that the Fixup method calls.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Implemented explicitly over a private event, so handlers can be attached only through an
        /// INotifyPropertyChanged reference. The null checks in both notification methods cover the
        /// case of no subscribers.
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
            // Created on first access and wired to HandleObjectStateChanging, so any setter that
            // reads ChangeTracker also brings a tracker into being.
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
                // Unhooking the old tracker before taking the new one keeps a replaced tracker
                // from clearing this entity's references if its state later turns Deleted.
                // Assigning null leaves no tracker, and the next read creates a fresh one.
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
        /// Only a reported change to Deleted matters. It detaches the entity from all principals.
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
        /// True only between the serializer's OnDeserializing and OnDeserialized callbacks. While
        /// it is set, every Fixup method returns at once and the foreign-key setters leave
        /// references alone, so keys and references read in any order keep what the stream holds.
        /// </summary>
        protected bool IsDeserializing { get; private set; }

        [OnDeserializing()]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        [OnDeserialized()]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // Tracking is switched on for every deserialized entity. From here on, a change to
            // NextOfKinGUID throws unless the tracker state is Added.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Each assignment runs its setter and Fixup method, so the entity leaves all five
        /// principals' collections. CountryID, USStateID and PatientVisitGUID become null, while
        /// PatientGUID and RelationshipID keep their values.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            this.Country = null;
            this.Patient = null;
            this.Relationship = null;
            this.USStateCode = null;
            this.PatientVisit = null;
        }
    
        // This entity includes one or more navigation properties that represent the principal-end
        // of a relationship. Navigation properties for this relationship
        // are configured to represent the association's referential constraint.
        // If this entity is modified, the corresponding relationship entities
        // need to be fixed up to be consistent with the new property values.
        private void FixupCountry(Country previousValue, bool skipKeys = false)
        {
            // Returning here keeps collections and keys exactly as the serializer restores them.
            if (IsDeserializing)
            {
                return;
            }
    
            // The Contains checks keep fixup from removing or adding twice when the old collection
            // has already dropped this entity or the new one already holds it.
            if (previousValue != null && previousValue.Pt_NextOfKins.Contains(this))
            {
                previousValue.Pt_NextOfKins.Remove(this);
            }

            if (this.Country != null)
            {
                if (!this.Country.Pt_NextOfKins.Contains(this)) 
                {
                    this.Country.Pt_NextOfKins.Add(this);
                }
                // Copying the key through the CountryID setter does not undo the reference,
                // because that setter finds Country.CountryID equal to the new value. Example:
                // attaching a Country with ID 4 leaves CountryID 4 and Country still set.
                CountryID = this.Country.CountryID;
            }
            else if (!skipKeys)
            {
                // skipKeys would let a caller drop the reference but keep the key. The Country
                // setter always passes false, so clearing Country reaches this line.
                CountryID = null;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the tracker already holds an original Country equal to the current one, the
                // change has been undone and the entry is removed; otherwise the prior reference
                // is recorded. Trace: changing A to B records A, and changing B back to A finds A
                // stored and removes it.
                if (ChangeTracker.OriginalValues.ContainsKey("Country")
                    && ChangeTracker.OriginalValues["Country"] == this.Country)
                {
                    ChangeTracker.OriginalValues.Remove("Country");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Country", previousValue);
                }
                // A newly attached country that is not yet tracking is told to start, so it is
                // tracked along with this entity.
                if (this.Country != null && !this.Country.ChangeTracker.ChangeTrackingEnabled)
                {
                    this.Country.StartTracking();
                }
            }
        }
   
        // This entity includes one or more navigation properties that represent the principal-end
        // of a relationship. Navigation properties for this relationship
        // are configured to represent the association's referential constraint.
        // If this entity is modified, the corresponding relationship entities
        // need to be fixed up to be consistent with the new property values.
        private void FixupPatient(Patient previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_NextOfKins.Contains(this))
            {
                previousValue.Pt_NextOfKins.Remove(this);
            }

            if (this.Patient != null)
            {
                if (!this.Patient.Pt_NextOfKins.Contains(this)) 
                {
                    this.Patient.Pt_NextOfKins.Add(this);
                }
                // The key comes from the patient and goes through the PatientGUID setter, which
                // records the old GUID and marks this entity modified when the value differs.
                PatientGUID = this.Patient.PatientGUID;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Patient")
                    && ChangeTracker.OriginalValues["Patient"] == this.Patient)
                {
                    ChangeTracker.OriginalValues.Remove("Patient");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Patient", previousValue);
                }
                if (this.Patient != null && !this.Patient.ChangeTracker.ChangeTrackingEnabled)
                {
                    this.Patient.StartTracking();
                }
            }
        }
   
        // This entity includes one or more navigation properties that represent the principal-end
        // of a relationship. Navigation properties for this relationship
        // are configured to represent the association's referential constraint.
        // If this entity is modified, the corresponding relationship entities
        // need to be fixed up to be consistent with the new property values.
        private void FixupRelationship(Relationship previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_NextOfKins.Contains(this))
            {
                previousValue.Pt_NextOfKins.Remove(this);
            }

            if (this.Relationship != null)
            {
                if (!this.Relationship.Pt_NextOfKins.Contains(this)) 
                {
                    this.Relationship.Pt_NextOfKins.Add(this);
                }
                // Copying the key from the new relationship works the same way; nothing here
                // clears the key when Relationship is null.
                RelationshipID = this.Relationship.RelationshipID;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Relationship")
                    && ChangeTracker.OriginalValues["Relationship"] == this.Relationship)
                {
                    ChangeTracker.OriginalValues.Remove("Relationship");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Relationship", previousValue);
                }
                if (this.Relationship != null && !this.Relationship.ChangeTracker.ChangeTrackingEnabled)
                {
                    this.Relationship.StartTracking();
                }
            }
        }
   
        // This entity includes one or more navigation properties that represent the principal-end
        // of a relationship. Navigation properties for this relationship
        // are configured to represent the association's referential constraint.
        // If this entity is modified, the corresponding relationship entities
        // need to be fixed up to be consistent with the new property values.
        private void FixupUSStateCode(USStateCode previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_NextOfKins.Contains(this))
            {
                previousValue.Pt_NextOfKins.Remove(this);
            }

            if (this.USStateCode != null)
            {
                if (!this.USStateCode.Pt_NextOfKins.Contains(this)) 
                {
                    this.USStateCode.Pt_NextOfKins.Add(this);
                }
                // USStateID follows the attached state. The mismatch check in its setter sees
                // equal values, so the reference survives.
                USStateID = this.USStateCode.USStateID;
            }
            else if (!skipKeys)
            {
                // Reached when USStateCode has just been cleared and skipKeys is false.
                USStateID = null;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("USStateCode")
                    && ChangeTracker.OriginalValues["USStateCode"] == this.USStateCode)
                {
                    ChangeTracker.OriginalValues.Remove("USStateCode");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("USStateCode", previousValue);
                }
                if (this.USStateCode != null && !this.USStateCode.ChangeTracker.ChangeTrackingEnabled)
                {
                    this.USStateCode.StartTracking();
                }
            }
        }
   
        // This entity includes one or more navigation properties that represent the principal-end
        // of a relationship. Navigation properties for this relationship
        // are configured to represent the association's referential constraint.
        // If this entity is modified, the corresponding relationship entities
        // need to be fixed up to be consistent with the new property values.
        private void FixupPatientVisit(PatientVisit previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_NextOfKins.Contains(this))
            {
                previousValue.Pt_NextOfKins.Remove(this);
            }

            if (this.PatientVisit != null)
            {
                if (!this.PatientVisit.Pt_NextOfKins.Contains(this)) 
                {
                    this.PatientVisit.Pt_NextOfKins.Add(this);
                }
                // The nullable key takes the visit's GUID, and the setter's own mismatch check
                // passes because the values are equal.
                PatientVisitGUID = this.PatientVisit.PatientVisitGUID;
            }
            else if (!skipKeys)
            {
                // A cleared visit leaves no key behind unless a caller asks for skipKeys.
                PatientVisitGUID = null;
            }

            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("PatientVisit")
                    && ChangeTracker.OriginalValues["PatientVisit"] == this.PatientVisit)
                {
                    ChangeTracker.OriginalValues.Remove("PatientVisit");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("PatientVisit", previousValue);
                }
                if (this.PatientVisit != null && !this.PatientVisit.ChangeTracker.ChangeTrackingEnabled)
                {
                    this.PatientVisit.StartTracking();
                }
            }
        }

        #endregion

    }
}
