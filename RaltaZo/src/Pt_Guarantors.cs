/*
 * Holds one guarantor record, with scalar fields, foreign-key ids and references to a patient,
 * gender, relationship and two state-code objects. Setters on scalars raise PropertyChanged and
 * move the attached tracker to Modified. Foreign-key setters also record the first original value
 * and drop a reference whose key no longer matches. Reference setters call a Fixup method that
 * adds or removes this object in the related object's guarantor collection, syncs the key and
 * records the earlier reference. While the serializer is filling the object, fixups are skipped;
 * when it finishes, tracking is switched on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
	/// <summary>
	/// KnownType lets the data contract serializer resolve the related object types it meets in
	/// this graph.
	/// </summary>
	[DataContract(IsReference = true)]
	[KnownType(typeof(Gender))]
	[KnownType(typeof(Patient))]
	[KnownType(typeof(Relationship))]
	[KnownType(typeof(USStateCode))]
	public class Pt_Guarantors: IObjectWithChangeTracker, INotifyPropertyChanged
	{
		
		#region Primitive Properties
	
		/// <summary>
		/// Key property: once tracking is on, it can change only while the object is Added,
		/// otherwise the setter throws.
		/// </summary>
		[DataMember()]
		public System.Guid GuarantorGUID
		{
		    get { return _guarantorGUID; }
		    set
		    {
		        if (_guarantorGUID != value)
		        {
		            if (ChangeTracker.ChangeTrackingEnabled)
		            {
		                if (ChangeTracker.State != ObjectState.Added)
		                {
		                    throw new InvalidOperationException("The property 'GuarantorGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
		                }
		            }
		            _guarantorGUID = value;
					OnPropertyChanged("GuarantorGUID");
				}
			}
		}
		private System.Guid _guarantorGUID;
		
		[DataMember()]
		public System.Guid PatientGUID
		{
		    get { return _patientGUID; }
		    set
		    {
		        if (_patientGUID != value)
		        {
                    // The old value is recorded before the change; the tracker keeps only the
                    // first one, and only when tracking is on and the object is not Added.
                    ChangeTracker.RecordOriginalValue("PatientGUID", _patientGUID);
		            // A loaded Patient whose key differs from the new id is dropped; FixupPatient
		            // then removes this object from that patient's collection.
		            if (!IsDeserializing && Patient != null && Patient.PatientGUID != value)
		            {
		                Patient = null;
		            }
		            _patientGUID = value;
					OnPropertyChanged("PatientGUID");
				}
			}
		}
		private System.Guid _patientGUID;

		/// <summary>
		/// Plain scalar: no original value is recorded, but OnPropertyChanged may still move the
		/// state to Modified.
		/// </summary>
		[DataMember()]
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
		
		[DataMember()]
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
		
		[DataMember()]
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
		
		[DataMember()]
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
		
		[DataMember()]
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
		
		[DataMember()]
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
		
		[DataMember()]
		public Nullable<int> USStateID
		{
		    get { return _uSStateID; }
		    set
		    {
		        if (_uSStateID != value)
		        {
                    ChangeTracker.RecordOriginalValue("USStateID", _uSStateID);
		            // Clearing USStateCode goes through FixupUSStateCode, which sets USStateID to
		            // null, and then the outer setter stores the new id.
		            if (!IsDeserializing && USStateCode != null && USStateCode.USStateID != value)
		            {
		                USStateCode = null;
		            }
		            _uSStateID = value;
					OnPropertyChanged("USStateID");
				}
			}
		}
		private Nullable<int> _uSStateID;
		
		[DataMember()]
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
		
		[DataMember()]
		public string HomePhone
		{
			get { return _homePhone; }
			set
			{
				if (_homePhone != value)
				{
					_homePhone = value;
					OnPropertyChanged("HomePhone");
				}
			}
		}
		private string _homePhone;
		
		[DataMember()]
		public string BusinessPhone
		{
			get { return _businessPhone; }
			set
			{
				if (_businessPhone != value)
				{
					_businessPhone = value;
					OnPropertyChanged("BusinessPhone");
				}
			}
		}
		private string _businessPhone;
		
		[DataMember()]
		public Nullable<System.DateTime> DateOfBirth
		{
			get { return _dateOfBirth; }
			set
			{
				if (_dateOfBirth != value)
				{
					_dateOfBirth = value;
					OnPropertyChanged("DateOfBirth");
				}
			}
		}
		private Nullable<System.DateTime> _dateOfBirth;
		
		[DataMember()]
		public Nullable<int> GenderID
		{
		    get { return _genderID; }
		    set
		    {
		        if (_genderID != value)
		        {
                    ChangeTracker.RecordOriginalValue("GenderID", _genderID);
		            // Worked case: GenderID 3 set to 5 with Gender loaded clears Gender, whose
		            // fixup sets GenderID to null (a nested change notification), then this setter
		            // stores 5, so two GenderID notifications are raised.
		            if (!IsDeserializing && Gender != null && Gender.GenderID != value)
		            {
		                Gender = null;
		            }
		            _genderID = value;
					OnPropertyChanged("GenderID");
				}
			}
		}
		private Nullable<int> _genderID;
		
		/// <summary>
		/// Unlike the other id properties, this one has no reference property, so there is nothing
		/// to record or clear.
		/// </summary>
		[DataMember()]
		public Nullable<int> GuarantorTypeID
		{
		    get { return _guarantorTypeID; }
		    set
		    {
		        if (_guarantorTypeID != value)
		        {
		            _guarantorTypeID = value;
					OnPropertyChanged("GuarantorTypeID");
				}
			}
		}
		private Nullable<int> _guarantorTypeID;
		
		[DataMember()]
		public Nullable<int> RelationshipID
		{
		    get { return _relationshipID; }
		    set
		    {
		        if (_relationshipID != value)
		        {
                    ChangeTracker.RecordOriginalValue("RelationshipID", _relationshipID);
		            if (!IsDeserializing && Relationship != null && Relationship.RelationshipID != value)
		            {
		                Relationship = null;
		            }
		            _relationshipID = value;
					OnPropertyChanged("RelationshipID");
				}
			}
		}
		private Nullable<int> _relationshipID;
		
		[DataMember()]
		public string SSN
		{
			get { return _sSN; }
			set
			{
				if (_sSN != value)
				{
					_sSN = value;
					OnPropertyChanged("SSN");
				}
			}
		}
		private string _sSN;
		
		[DataMember()]
		public string EmployerName
		{
			get { return _employerName; }
			set
			{
				if (_employerName != value)
				{
					_employerName = value;
					OnPropertyChanged("EmployerName");
				}
			}
		}
		private string _employerName;
		
		[DataMember()]
		public string EmployerAddressLine1
		{
			get { return _employerAddressLine1; }
			set
			{
				if (_employerAddressLine1 != value)
				{
					_employerAddressLine1 = value;
					OnPropertyChanged("EmployerAddressLine1");
				}
			}
		}
		private string _employerAddressLine1;
		
		[DataMember()]
		public string EmployerAddressLine2
		{
			get { return _employerAddressLine2; }
			set
			{
				if (_employerAddressLine2 != value)
				{
					_employerAddressLine2 = value;
					OnPropertyChanged("EmployerAddressLine2");
				}
			}
		}
		private string _employerAddressLine2;
		
		[DataMember()]
		public string EmployerCity
		{
			get { return _employerCity; }
			set
			{
				if (_employerCity != value)
				{
					_employerCity = value;
					OnPropertyChanged("EmployerCity");
				}
			}
		}
		private string _employerCity;
		
		[DataMember()]
		public Nullable<int> EmployerStateID
		{
		    get { return _employerStateID; }
		    set
		    {
		        if (_employerStateID != value)
		        {
                    ChangeTracker.RecordOriginalValue("EmployerStateID", _employerStateID);
		            // EmployerStateID is the key behind USStateCode1, not USStateCode.
		            if (!IsDeserializing && USStateCode1 != null && USStateCode1.USStateID != value)
		            {
		                USStateCode1 = null;
		            }
		            _employerStateID = value;
					OnPropertyChanged("EmployerStateID");
				}
			}
		}
		private Nullable<int> _employerStateID;
		
		[DataMember()]
		public string EmployerZIP
		{
			get { return _employerZIP; }
			set
			{
				if (_employerZIP != value)
				{
					_employerZIP = value;
					OnPropertyChanged("EmployerZIP");
				}
			}
		}
		private string _employerZIP;
		
		[DataMember()]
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
		/// A non-nullable DateTime; its default is DateTime.MinValue until assigned.
		/// </summary>
		[DataMember()]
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
		
		[DataMember()]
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
		
		[DataMember()]
		public Gender Gender
		{
			get { return _gender; }
			set
			{
				// Reference comparison: assigning an equal but distinct object still counts as a
				// change.
				if (!ReferenceEquals(_gender, value))
				{
					var previousValue = _gender;
					// The field is written before the fixup runs, so the fixup reads the new value
					// through the property and receives the old one as an argument.
					_gender = value;
					FixupGender(previousValue);
					// Reference changes notify without touching the tracker state directly; any
					// state change comes from the key setter the fixup calls.
					OnNavigationPropertyChanged("Gender");
				}
			}
		}
		private Gender _gender;
		
		[DataMember()]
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
		
		[DataMember()]
		public Relationship Relationship
		{
			get { return _relationship; }
			set
			{
				if (!ReferenceEquals(_relationship, value))
				{
					var previousValue = _relationship;
					_relationship = value;
					FixupRelationship(previousValue);
					OnNavigationPropertyChanged("Relationship");
				}
			}
		}
		private Relationship _relationship;
		
		[DataMember()]
		public USStateCode USStateCode
		{
			get { return _uSStateCode; }
			set
			{
				if (!ReferenceEquals(_uSStateCode, value))
				{
					var previousValue = _uSStateCode;
					_uSStateCode = value;
					FixupUSStateCode(previousValue);
					OnNavigationPropertyChanged("USStateCode");
				}
			}
		}
		private USStateCode _uSStateCode;
		
		/// <summary>
		/// A second state-code reference, paired with EmployerStateID and with the Pt_Guarantors1
		/// collection on the state-code side.
		/// </summary>
		[DataMember()]
		public USStateCode USStateCode1
		{
			get { return _uSStateCode1; }
			set
			{
				if (!ReferenceEquals(_uSStateCode1, value))
				{
					var previousValue = _uSStateCode1;
					_uSStateCode1 = value;
					FixupUSStateCode1(previousValue);
					OnNavigationPropertyChanged("USStateCode1");
				}
			}
		}
		private USStateCode _uSStateCode1;

		#endregion

		#region ChangeTracking

    	protected virtual void OnPropertyChanged(String propertyName)
    	{
            // Added and Deleted are kept as they are; any other state becomes Modified, and the
            // tracker ignores that assignment while tracking is off.
            if(ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
                ChangeTracker.State = ObjectState.Modified;
    	    if (_propertyChanged != null)
    	    {
    	        _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
    	    }
    	}

    	protected virtual void OnNavigationPropertyChanged(String propertyName)
    	{
    	    if (_propertyChanged != null)
    	    {
    	        _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
    	    }
    	}

    	#region INotifyPropertyChanged Members
    
    	/// <summary>
    	/// Private backing event; subscribers reach it only through an INotifyPropertyChanged
    	/// reference because the interface is implemented explicitly.
    	/// </summary>
    	private event PropertyChangedEventHandler _propertyChanged;

    	event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
    	{
    	    add { _propertyChanged += value; }
    	    remove { _propertyChanged -= value; }
    	}

    	#endregion
    
		[DataMember()]
		public ObjectChangeTracker ChangeTracker
		{
			// A tracker is created on first access, whether from code or from a setter, and this
			// object subscribes to its state events at once.
			get
			{
				if (_changeTracker == null)
				{
					_changeTracker = new ObjectChangeTracker();
					_changeTracker.ObjectStateChanging += HandleObjectStateChanging;
				}
				return _changeTracker;
			}
			// Moving the subscription to the new tracker keeps at most one tracker firing
			// HandleObjectStateChanging into this object.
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
		private ObjectChangeTracker _changeTracker;
	
		private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
		{
			// Only a move to Deleted matters; because the event fires before the new state is
			// stored, key setters run during the clearing still see the old state.
			if (e.NewState == ObjectState.Deleted)
			{
				ClearNavigationProperties();
			}
		}
	
		/// <summary>
		/// Raising this flag makes key setters and fixups skip their reference and collection
		/// updates while the serializer assigns members in its own order.
		/// </summary>
		[OnDeserializing()]
		public void OnDeserializingMethod(StreamingContext context) { _isDeserializing = true; }
	
		[OnDeserialized()]
		public void OnDeserializedMethod(StreamingContext context)
		{
			_isDeserializing = false;
	        // A deserialized object tracks changes right away, without waiting for AcceptChanges.
	        ChangeTracker.ChangeTrackingEnabled = true;
		}
	
		protected bool IsDeserializing
		{	
			get { return _isDeserializing; }
		}
		private bool _isDeserializing;
		#endregion

		#region Extension Methods

	    /// <summary>
	    /// Each assignment runs its fixup, which removes this object from the related collections
	    /// and, where the key is nullable, sets the key to null.
	    /// </summary>
	    protected virtual void ClearNavigationProperties()
		{
			Gender = null;
			Patient = null;
			Relationship = null;
			USStateCode = null;
			USStateCode1 = null;
		}

		/// <summary>
		/// skipKeys lets a caller detach the reference while keeping GenderID; the callers shown
		/// here always use the default false.
		/// </summary>
		private void FixupGender(Gender previousValue, bool skipKeys = false)
		{
			if (IsDeserializing)
			{
				return;
			}
			
			// Removing this object from the old object's collection keeps both sides of the link
			// consistent.
			if (previousValue != null && previousValue.Pt_Guarantors.Contains(this))
			{
				previousValue.Pt_Guarantors.Remove(this);
			}
			
			if (Gender != null)
			{
				// The Contains check keeps this object from being listed twice when the inverse
				// side has already added it.
				if (!Gender.Pt_Guarantors.Contains(this))
				{
					Gender.Pt_Guarantors.Add(this);
				}
				// The key is written only when it differs, so the GenderID setter's check that
				// Gender.GenderID matches passes and the reference is not cleared again.
				if (GenderID != Gender.GenderID) 
				{
					GenderID = Gender.GenderID;
				}
			}
			else if (!skipKeys)
			{
				GenderID = null;
			}

	    	if (ChangeTracker.ChangeTrackingEnabled) 
	        {
	            // Reverting restores the original: A to B records A, then B back to A finds A
	            // stored under Gender and deletes the entry, so no change is left recorded.
	            if (ChangeTracker.OriginalValues.ContainsKey("Gender")
	                && (ChangeTracker.OriginalValues["Gender"] == (object) Gender)) 
	            {
	                ChangeTracker.OriginalValues.Remove("Gender");
	            }
	            else 
	            {
	                ChangeTracker.RecordOriginalValue("Gender", previousValue);
	            }
	            // StartTracking is called on a newly attached related object only when its own
	            // tracking is off.
	            if (Gender != null && !Gender.ChangeTracker.ChangeTrackingEnabled)
	            {
	                Gender.StartTracking();
	            }
	        }
		}

		/// <summary>
		/// PatientGUID is a non-nullable Guid, so unlike the other fixups there is no skipKeys
		/// option and clearing Patient leaves the key unchanged.
		/// </summary>
		private void FixupPatient(Patient previousValue)
		{
			if (IsDeserializing)
			{
				return;
			}
			
			if (previousValue != null && previousValue.Pt_Guarantors.Contains(this))
			{
				previousValue.Pt_Guarantors.Remove(this);
			}
			
			if (Patient != null)
			{
				if (!Patient.Pt_Guarantors.Contains(this))
				{
					Patient.Pt_Guarantors.Add(this);
				}
				if (PatientGUID != Patient.PatientGUID) 
				{
					PatientGUID = Patient.PatientGUID;
				}
			}

	    	if (ChangeTracker.ChangeTrackingEnabled) 
	        {
	            if (ChangeTracker.OriginalValues.ContainsKey("Patient")
	                && (ChangeTracker.OriginalValues["Patient"] == (object) Patient)) 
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

		private void FixupRelationship(Relationship previousValue, bool skipKeys = false)
		{
			if (IsDeserializing)
			{
				return;
			}
			
			if (previousValue != null && previousValue.Pt_Guarantors.Contains(this))
			{
				previousValue.Pt_Guarantors.Remove(this);
			}
			
			if (Relationship != null)
			{
				if (!Relationship.Pt_Guarantors.Contains(this))
				{
					Relationship.Pt_Guarantors.Add(this);
				}
				if (RelationshipID != Relationship.RelationshipID) 
				{
					RelationshipID = Relationship.RelationshipID;
				}
			}
			else if (!skipKeys)
			{
				RelationshipID = null;
			}

	    	if (ChangeTracker.ChangeTrackingEnabled) 
	        {
	            if (ChangeTracker.OriginalValues.ContainsKey("Relationship")
	                && (ChangeTracker.OriginalValues["Relationship"] == (object) Relationship)) 
	            {
	                ChangeTracker.OriginalValues.Remove("Relationship");
	            }
	            else 
	            {
	                ChangeTracker.RecordOriginalValue("Relationship", previousValue);
	            }
	            if (Relationship != null && !Relationship.ChangeTracker.ChangeTrackingEnabled)
	            {
	                Relationship.StartTracking();
	            }
	        }
		}

		private void FixupUSStateCode(USStateCode previousValue, bool skipKeys = false)
		{
			if (IsDeserializing)
			{
				return;
			}
			
			if (previousValue != null && previousValue.Pt_Guarantors.Contains(this))
			{
				previousValue.Pt_Guarantors.Remove(this);
			}
			
			if (USStateCode != null)
			{
				if (!USStateCode.Pt_Guarantors.Contains(this))
				{
					USStateCode.Pt_Guarantors.Add(this);
				}
				if (USStateID != USStateCode.USStateID) 
				{
					USStateID = USStateCode.USStateID;
				}
			}
			else if (!skipKeys)
			{
				USStateID = null;
			}

	    	if (ChangeTracker.ChangeTrackingEnabled) 
	        {
	            if (ChangeTracker.OriginalValues.ContainsKey("USStateCode")
	                && (ChangeTracker.OriginalValues["USStateCode"] == (object) USStateCode)) 
	            {
	                ChangeTracker.OriginalValues.Remove("USStateCode");
	            }
	            else 
	            {
	                ChangeTracker.RecordOriginalValue("USStateCode", previousValue);
	            }
	            if (USStateCode != null && !USStateCode.ChangeTracker.ChangeTrackingEnabled)
	            {
	                USStateCode.StartTracking();
	            }
	        }
		}

		private void FixupUSStateCode1(USStateCode previousValue, bool skipKeys = false)
		{
			if (IsDeserializing)
			{
				return;
			}
			
			// This pair uses Pt_Guarantors1, the state-code collection for employer state, so the
			// same USStateCode object can hold this guarantor in both collections.
			if (previousValue != null && previousValue.Pt_Guarantors1.Contains(this))
			{
				previousValue.Pt_Guarantors1.Remove(this);
			}
			
			if (USStateCode1 != null)
			{
				if (!USStateCode1.Pt_Guarantors1.Contains(this))
				{
					USStateCode1.Pt_Guarantors1.Add(this);
				}
				// The matching key here is EmployerStateID, compared with the state code's
				// USStateID.
				if (EmployerStateID != USStateCode1.USStateID) 
				{
					EmployerStateID = USStateCode1.USStateID;
				}
			}
			else if (!skipKeys)
			{
				EmployerStateID = null;
			}

	    	if (ChangeTracker.ChangeTrackingEnabled) 
	        {
	            if (ChangeTracker.OriginalValues.ContainsKey("USStateCode1")
	                && (ChangeTracker.OriginalValues["USStateCode1"] == (object) USStateCode1)) 
	            {
	                ChangeTracker.OriginalValues.Remove("USStateCode1");
	            }
	            else 
	            {
	                ChangeTracker.RecordOriginalValue("USStateCode1", previousValue);
	            }
	            if (USStateCode1 != null && !USStateCode1.ChangeTracker.ChangeTrackingEnabled)
	            {
	                USStateCode1.StartTracking();
	            }
	        }
		}

		#endregion
	}
}
