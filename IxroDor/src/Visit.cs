/*
 * Maps one row of dbo.Visits to an object that LINQ to SQL can load, track and save. Every column
 * property raises PropertyChanging before and PropertyChanged after a real change, so the
 * DataContext can detect edits. Foreign-key ID properties are paired with EntityRef associations
 * and kept in sync. The code setters write the ID field directly, and the ID setters refuse
 * changes once a code object is present. Child Insurance, Guarantor and NextOfKin rows live in
 * EntitySets whose attach and detach callbacks point each child back at this visit. NewVisit
 * builds an unsaved visit by copying a Patient and choosing default lookup codes, and GetVisit
 * loads one by its key.
 */
using System;
using System.Data.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Linq.Mapping;
using System.Data.Linq.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using IxroDor;

namespace IxroDor
{
	/// <summary>
	/// The Table attribute binds this class to dbo.Visits. The two change-notification interfaces
	/// let a DataContext record original values before a field changes, so it can work out what to
	/// update.
	/// </summary>
	[Table(Name="dbo.Visits")]
	public class Visit : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// PropertyChanging is always raised with this one shared instance. It carries an empty
		/// property name, so listeners learn only that some change is coming, and no new argument
		/// object is allocated per change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		/// <summary>
		/// Creates a new Visit based on the properties of an existing Patient
		/// </summary>
		public static Visit NewVisit(Patient patient)
		{
			// The visit is created outside the context below. That context is used only to read
			// lookup tables and is disposed before the method returns, so the new visit is never
			// attached to it or inserted by it.
			Visit visit = new Visit();
			// The lookup queries below are deferred and only run when Count and First are called,
			// so those calls must happen inside this using block while the connection is still
			// available.
			using (PlexusInterfaceDBDataContext PlexusData = new PlexusInterfaceDBDataContext())
			{
				// Active hospital services are rows with StatusID above zero, ordered by
				// SortOrder, so the first row is the one with the lowest SortOrder. For example,
				// active rows with sort orders 5, 1 and 3 yield the row with 1.
				var hospitalServices = from o in PlexusData.HospitalServiceCodes
									   where o.StatusID > 0
									   orderby o.SortOrder
									   select o;
				// Built the same way as the hospital-service query: only rows with StatusID above
				// zero, ordered so that the lowest SortOrder comes first.
				var nationalities = from o in PlexusData.NationalityCodes
									where o.StatusID > 0
									orderby o.SortOrder
									select o;
				// A fresh GUID becomes the primary key, so the visit does not depend on the
				// database to generate its identity.
				visit.VisitGUID = Guid.NewGuid();
				// PatientGUID has to be written before Patient is assigned. Once the Patient
				// reference holds a value, the PatientGUID setter throws on any differing value.
				// The Patient setter then writes the same GUID again and adds this visit to the
				// patient's Visits collection.
				visit.PatientGUID = patient.PatientGUID;
				visit.Patient = patient;

				// Each code object is assigned before its matching ID. The code setter already
				// copies the code's key into the ID field, so when the patient's code and ID
				// agree, the following ID assignment passes the equality check and changes
				// nothing.
				visit.AdmissionTypeCode = patient.AdmissionTypeCode;
				visit.AdmissionTypeID = patient.AdmissionTypeID;
				// Plain demographic values are copied into the visit's own fields. After this
				// point, edits to the patient's fields are not reflected here, and edits here do
				// not reach the patient.
				visit.DateOfBirth = patient.DateOfBirth;
				visit.FirstName = patient.FirstName;
				visit.LastName = patient.LastName;
				visit.MiddleName = patient.MiddleName;
				visit.AddressLine1 = patient.AddressLine1;
				visit.AddressLine2 = patient.AddressLine2;
				visit.City = patient.City;
				visit.State = patient.State;
				visit.ZIP = patient.ZIP;
				visit.PrimaryPhone = patient.PrimaryPhone;
				visit.SecondaryPhone = patient.SecondaryPhone;
				visit.BusinessPhone = patient.BusinessPhone;
				visit.Email = patient.Email;

				// Same order as the admission type: reference first, then ID. Any later ID
				// assignment that differs from the key copied by the code setter is rejected by
				// the guard in the ID setter.
				visit.EthnicGroupCode = patient.EthnicGroupCode;
				visit.EthnicGroupID = patient.EthnicGroupID;
				// The LanguageCode setter writes _PrimaryLanguageID from the code's LanguageID.
				// The PrimaryLanguageID assignment further down therefore only matches what is
				// already stored.
				visit.LanguageCode = patient.LanguageCode;
				visit.Location = patient.Location;
				visit.MaritalStatusCode = patient.MaritalStatusCode;
				visit.MaritalStatusID = patient.MaritalStatusID;
				// MRN maps to a NOT NULL column, so a patient with a null MRN gives a visit that
				// cannot be saved as it stands.
				visit.MRN = patient.MRN;
				visit.PatientClassCode = patient.PatientClassCode;
				visit.PatientClassID = patient.PatientClassID;
				visit.PatientTypeCode = patient.PatientTypeCode;
				visit.PatientTypeID = patient.PatientTypeID;
				visit.PrimaryLanguageID = patient.PrimaryLanguageID;
				visit.PriorLocation = patient.PriorLocation;
				visit.TemporaryLocation = patient.TemporaryLocation;
				visit.RaceCode = patient.RaceCode;
				visit.RaceID = patient.RaceID;
				visit.ReligionCode = patient.ReligionCode;
				visit.ReligionID = patient.ReligionID;
				visit.SexCode = patient.SexCode;
				visit.SexID = patient.SexID;
				visit.SSN = patient.SSN;

				// Count runs one query and First runs another, both against the still-open
				// context. If no active hospital service exists, the code stays null.
				visit.HospitalServiceCode = hospitalServices.Count() > 0 ? hospitalServices.First() : null;
				// The ID is taken from the chosen code, or an empty int? when no code was found.
				// Because the HospitalServiceCode setter has already stored the same key or null,
				// this assignment passes the equality check without change.
				visit.HospitalServiceID = (visit.HospitalServiceCode == null ? new int?() : visit.HospitalServiceCode.HospitalServiceID);

				// Chosen in the same way as the hospital service: the active nationality with the
				// lowest SortOrder, or null when none is active.
				visit.NationalityCode = nationalities.Count() > 0 ? nationalities.First() : null;
				visit.NationalityID = (visit.NationalityCode == null ? new int?() : visit.NationalityCode.NationalityID);

				// Started and Ended each read the clock separately, so they can differ by a few
				// ticks. Ended begins non-null even though its column allows null.
				visit.Started = DateTime.Now;
				visit.Ended = DateTime.Now;
				// StatusID is a NOT NULL column, and every visit made here starts at 1.
				visit.StatusID = 1;
				visit.LastModified = DateTime.Now;
			}
			// The returned visit still holds the HospitalServiceCode and NationalityCode objects
			// read through the context that was just disposed.
			return visit;
		}

		/// <summary>
		/// Returns the first visit whose key matches, or null when none does. The context is never
		/// disposed, and the returned visit remains tracked by it, so related rows can still be
		/// loaded and changes submitted through that same context.
		/// </summary>
		public static Visit GetVisit(Guid guid)
		{
			PlexusInterfaceDBDataContext data = new PlexusInterfaceDBDataContext();
			return data.Visits.FirstOrDefault(o => o.VisitGUID == guid);
		}

		/// <summary>
		/// The EntitySets are given callbacks so that adding or removing a child updates that
		/// child's Visit reference. Each EntityRef starts at its default, which has no loaded or
		/// assigned value. That is what lets the guarded ID setters accept values until a code
		/// object is set.
		/// </summary>
		public Visit()
		{
			this._Insurances = new EntitySet<Insurance>(new Action<Insurance>(this.attach_Insurances), new Action<Insurance>(this.detach_Insurances));
			this._Guarantors = new EntitySet<Guarantor>(new Action<Guarantor>(this.attach_Guarantors), new Action<Guarantor>(this.detach_Guarantors));
			this._NextOfKins = new EntitySet<NextOfKin>(new Action<NextOfKin>(this.attach_NextOfKins), new Action<NextOfKin>(this.detach_NextOfKins));
			this._AdmissionTypeCode = default(EntityRef<AdmissionTypeCode>);
			this._EthnicGroupCode = default(EntityRef<EthnicGroupCode>);
			this._HospitalServiceCode = default(EntityRef<HospitalServiceCode>);
			this._LanguageCode = default(EntityRef<LanguageCode>);
			this._MaritalStatusCode = default(EntityRef<MaritalStatusCode>);
			this._NationalityCode = default(EntityRef<NationalityCode>);
			this._PatientClassCode = default(EntityRef<PatientClassCode>);
			this._PatientTypeCode = default(EntityRef<PatientTypeCode>);
			this._RaceCode = default(EntityRef<RaceCode>);
			this._ReligionCode = default(EntityRef<ReligionCode>);
			this._SexCode = default(EntityRef<SexCode>);
			this._Patient = default(EntityRef<Patient>);
		}

		/// <summary>
		/// Each private field is named as the Storage of a Column attribute below. LINQ to SQL
		/// fills these fields directly when materializing rows, so loading does not run the setters
		/// or raise change events.
		/// </summary>
		private Guid _VisitGUID;

		private Guid _PatientGUID;

		private string _MRN;

		private string _AlternativeID;

		private string _AccountID;

		private string _LastName;

		private string _FirstName;

		private string _MiddleName;

		/// <summary>
		/// DateOfBirth, SexID, Started, LastModified and StatusID are non-nullable value types
		/// because their columns are NOT NULL. When unset, they hold the type's default rather than
		/// null.
		/// </summary>
		private System.DateTime _DateOfBirth;

		private int _SexID;

		/// <summary>
		/// Nullable ints mirror nullable Int columns. A null here is stored as NULL, not as zero.
		/// </summary>
		private System.Nullable<int> _RaceID;

		private string _AddressLine1;

		private string _AddressLine2;

		private string _City;

		private string _State;

		private string _ZIP;

		private System.Nullable<int> _CountryID;

		private string _Email;

		private string _PrimaryPhone;

		private string _SecondaryPhone;

		private string _BusinessPhone;

		private System.Nullable<int> _PrimaryLanguageID;

		private System.Nullable<int> _MaritalStatusID;

		private System.Nullable<int> _ReligionID;

		private string _SSN;

		private System.Nullable<int> _EthnicGroupID;

		private System.Nullable<int> _NationalityID;

		private System.Nullable<System.DateTime> _DeathDateTime;

		private System.Nullable<int> _DeathIndicatorID;

		private System.Nullable<int> _PatientClassID;

		private string _Location;

		private System.Nullable<int> _AdmissionTypeID;

		private System.Nullable<int> _EncounterTypeID;

		private string _PriorLocation;

		private string _AttendingNPI;

		private string _ReferringNPI;

		private string _ReferringMD;

		private string _ConsultingNPI;

		private System.Nullable<int> _HospitalServiceID;

		private string _TemporaryLocation;

		private System.Nullable<int> _PatientTypeID;

		private System.Nullable<bool> _VIPIndicator;

		private System.Nullable<decimal> _Weight;

		private System.Nullable<decimal> _Height;

		private string _Comment;

		private string _HL7;

		private string _RawData;

		private System.DateTime _Started;

		private System.Nullable<System.DateTime> _Ended;

		private System.Nullable<int> _ModifiedBy;

		private System.DateTime _LastModified;

		private int _StatusID;

		/// <summary>
		/// Child collections keyed by VisitGUID on the child side. They are created once in the
		/// constructor and never replaced, only reassigned in content.
		/// </summary>
		private EntitySet<Insurance> _Insurances;
		
		private EntitySet<Guarantor> _Guarantors;
		
		private EntitySet<NextOfKin> _NextOfKins;

		/// <summary>
		/// One EntityRef per foreign-key association. Each holds the related lookup object and
		/// records whether it has been loaded or assigned, which the ID setters check.
		/// </summary>
		private EntityRef<AdmissionTypeCode> _AdmissionTypeCode;

		private EntityRef<EthnicGroupCode> _EthnicGroupCode;

		private EntityRef<HospitalServiceCode> _HospitalServiceCode;

		private EntityRef<LanguageCode> _LanguageCode;

		private EntityRef<MaritalStatusCode> _MaritalStatusCode;

		private EntityRef<NationalityCode> _NationalityCode;

		private EntityRef<PatientClassCode> _PatientClassCode;

		private EntityRef<PatientTypeCode> _PatientTypeCode;

		private EntityRef<RaceCode> _RaceCode;

		private EntityRef<ReligionCode> _ReligionCode;

		private EntityRef<SexCode> _SexCode;

		private EntityRef<Patient> _Patient;

		/// <summary>
		/// All scalar setters follow one pattern: if the value is unchanged, nothing happens and no
		/// event fires. Otherwise PropertyChanging is raised first, then the field is written, then
		/// PropertyChanged is raised with the property name.
		/// </summary>
		[Column(Storage="_VisitGUID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid VisitGUID
		{
			get
			{
				return this._VisitGUID;
			}
			set
			{
				if ((this._VisitGUID != value))
				{
					this.SendPropertyChanging();
					this._VisitGUID = value;
					this.SendPropertyChanged("VisitGUID");
				}
			}
		}
		
		/// <summary>
		/// Once the Patient reference has been loaded or assigned, changing PatientGUID throws
		/// ForeignKeyReferenceAlreadyHasValueException. To move a visit to another patient, assign
		/// the Patient property instead.
		/// </summary>
		[Column(Storage="_PatientGUID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid PatientGUID
		{
			get
			{
				return this._PatientGUID;
			}
			set
			{
				if ((this._PatientGUID != value))
				{
					if (this._Patient.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._PatientGUID = value;
					this.SendPropertyChanged("PatientGUID");
				}
			}
		}
		
		/// <summary>
		/// CanBeNull=false marks the column as required. The setter itself accepts null and any
		/// length, and does not check the VarChar(12) limit.
		/// </summary>
		[Column(Storage="_MRN", DbType="VarChar(12) NOT NULL", CanBeNull=false)]
		public string MRN
		{
			get
			{
				return this._MRN;
			}
			set
			{
				if ((this._MRN != value))
				{
					this.SendPropertyChanging();
					this._MRN = value;
					this.SendPropertyChanged("MRN");
				}
			}
		}
		
		[Column(Storage="_AlternativeID", DbType="VarChar(250)")]
		public string AlternativeID
		{
			get
			{
				return this._AlternativeID;
			}
			set
			{
				if ((this._AlternativeID != value))
				{
					this.SendPropertyChanging();
					this._AlternativeID = value;
					this.SendPropertyChanged("AlternativeID");
				}
			}
		}
		
		[Column(Storage="_AccountID", DbType="VarChar(50)")]
		public string AccountID
		{
			get
			{
				return this._AccountID;
			}
			set
			{
				if ((this._AccountID != value))
				{
					this.SendPropertyChanging();
					this._AccountID = value;
					this.SendPropertyChanged("AccountID");
				}
			}
		}
		
		/// <summary>
		/// LastName and FirstName are required columns, but their setters do not reject null.
		/// </summary>
		[Column(Storage="_LastName", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string LastName
		{
			get
			{
				return this._LastName;
			}
			set
			{
				if ((this._LastName != value))
				{
					this.SendPropertyChanging();
					this._LastName = value;
					this.SendPropertyChanged("LastName");
				}
			}
		}
		
		[Column(Storage="_FirstName", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string FirstName
		{
			get
			{
				return this._FirstName;
			}
			set
			{
				if ((this._FirstName != value))
				{
					this.SendPropertyChanging();
					this._FirstName = value;
					this.SendPropertyChanged("FirstName");
				}
			}
		}
		
		[Column(Storage="_MiddleName", DbType="VarChar(50)")]
		public string MiddleName
		{
			get
			{
				return this._MiddleName;
			}
			set
			{
				if ((this._MiddleName != value))
				{
					this.SendPropertyChanging();
					this._MiddleName = value;
					this.SendPropertyChanged("MiddleName");
				}
			}
		}
		
		[Column(Storage="_DateOfBirth", DbType="DateTime NOT NULL")]
		public System.DateTime DateOfBirth
		{
			get
			{
				return this._DateOfBirth;
			}
			set
			{
				if ((this._DateOfBirth != value))
				{
					this.SendPropertyChanging();
					this._DateOfBirth = value;
					this.SendPropertyChanged("DateOfBirth");
				}
			}
		}
		
		/// <summary>
		/// Same guard as PatientGUID: after SexCode is loaded or assigned, change the sex through
		/// SexCode, which also writes this field.
		/// </summary>
		[Column(Storage="_SexID", DbType="Int NOT NULL")]
		public int SexID
		{
			get
			{
				return this._SexID;
			}
			set
			{
				if ((this._SexID != value))
				{
					if (this._SexCode.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._SexID = value;
					this.SendPropertyChanged("SexID");
				}
			}
		}
		
		/// <summary>
		/// Comparing two nullable ints treats null and null as equal, so setting null on an
		/// already-null RaceID raises no events.
		/// </summary>
		[Column(Storage="_RaceID", DbType="Int")]
		public System.Nullable<int> RaceID
		{
			get
			{
				return this._RaceID;
			}
			set
			{
				if ((this._RaceID != value))
				{
					if (this._RaceCode.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._RaceID = value;
					this.SendPropertyChanged("RaceID");
				}
			}
		}
		
		[Column(Storage="_AddressLine1", DbType="VarChar(50)")]
		public string AddressLine1
		{
			get
			{
				return this._AddressLine1;
			}
			set
			{
				if ((this._AddressLine1 != value))
				{
					this.SendPropertyChanging();
					this._AddressLine1 = value;
					this.SendPropertyChanged("AddressLine1");
				}
			}
		}
		
		[Column(Storage="_AddressLine2", DbType="VarChar(50)")]
		public string AddressLine2
		{
			get
			{
				return this._AddressLine2;
			}
			set
			{
				if ((this._AddressLine2 != value))
				{
					this.SendPropertyChanging();
					this._AddressLine2 = value;
					this.SendPropertyChanged("AddressLine2");
				}
			}
		}
		
		[Column(Storage="_City", DbType="VarChar(25)")]
		public string City
		{
			get
			{
				return this._City;
			}
			set
			{
				if ((this._City != value))
				{
					this.SendPropertyChanging();
					this._City = value;
					this.SendPropertyChanged("City");
				}
			}
		}
		
		[Column(Storage="_State", DbType="VarChar(2)")]
		public string State
		{
			get
			{
				return this._State;
			}
			set
			{
				if ((this._State != value))
				{
					this.SendPropertyChanging();
					this._State = value;
					this.SendPropertyChanged("State");
				}
			}
		}
		
		[Column(Storage="_ZIP", DbType="VarChar(10)")]
		public string ZIP
		{
			get
			{
				return this._ZIP;
			}
			set
			{
				if ((this._ZIP != value))
				{
					this.SendPropertyChanging();
					this._ZIP = value;
					this.SendPropertyChanged("ZIP");
				}
			}
		}
		
		/// <summary>
		/// CountryID has no association, so unlike the other ID columns, its setter has no guard.
		/// </summary>
		[Column(Storage="_CountryID", DbType="Int")]
		public System.Nullable<int> CountryID
		{
			get
			{
				return this._CountryID;
			}
			set
			{
				if ((this._CountryID != value))
				{
					this.SendPropertyChanging();
					this._CountryID = value;
					this.SendPropertyChanged("CountryID");
				}
			}
		}
		
		[Column(Storage="_Email", DbType="VarChar(48)")]
		public string Email
		{
			get
			{
				return this._Email;
			}
			set
			{
				if ((this._Email != value))
				{
					this.SendPropertyChanging();
					this._Email = value;
					this.SendPropertyChanged("Email");
				}
			}
		}
		
		[Column(Storage="_PrimaryPhone", DbType="VarChar(28)")]
		public string PrimaryPhone
		{
			get
			{
				return this._PrimaryPhone;
			}
			set
			{
				if ((this._PrimaryPhone != value))
				{
					this.SendPropertyChanging();
					this._PrimaryPhone = value;
					this.SendPropertyChanged("PrimaryPhone");
				}
			}
		}
		
		[Column(Storage="_SecondaryPhone", DbType="VarChar(28)")]
		public string SecondaryPhone
		{
			get
			{
				return this._SecondaryPhone;
			}
			set
			{
				if ((this._SecondaryPhone != value))
				{
					this.SendPropertyChanging();
					this._SecondaryPhone = value;
					this.SendPropertyChanged("SecondaryPhone");
				}
			}
		}
		
		[Column(Storage="_BusinessPhone", DbType="VarChar(28)")]
		public string BusinessPhone
		{
			get
			{
				return this._BusinessPhone;
			}
			set
			{
				if ((this._BusinessPhone != value))
				{
					this.SendPropertyChanging();
					this._BusinessPhone = value;
					this.SendPropertyChanged("BusinessPhone");
				}
			}
		}
		
		/// <summary>
		/// This ID pairs with LanguageCode, whose key on the other side is called LanguageID rather
		/// than PrimaryLanguageID.
		/// </summary>
		[Column(Storage="_PrimaryLanguageID", DbType="Int")]
		public System.Nullable<int> PrimaryLanguageID
		{
			get
			{
				return this._PrimaryLanguageID;
			}
			set
			{
				if ((this._PrimaryLanguageID != value))
				{
					if (this._LanguageCode.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._PrimaryLanguageID = value;
					this.SendPropertyChanged("PrimaryLanguageID");
				}
			}
		}
		
		[Column(Storage="_MaritalStatusID", DbType="Int")]
		public System.Nullable<int> MaritalStatusID
		{
			get
			{
				return this._MaritalStatusID;
			}
			set
			{
				if ((this._MaritalStatusID != value))
				{
					if (this._MaritalStatusCode.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._MaritalStatusID = value;
					this.SendPropertyChanged("MaritalStatusID");
				}
			}
		}
		
		[Column(Storage="_ReligionID", DbType="Int")]
		public System.Nullable<int> ReligionID
		{
			get
			{
				return this._ReligionID;
			}
			set
			{
				if ((this._ReligionID != value))
				{
					if (this._ReligionCode.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ReligionID = value;
					this.SendPropertyChanged("ReligionID");
				}
			}
		}
		
		/// <summary>
		/// VarChar(11) is the column width. The setter does not check the length or the format.
		/// </summary>
		[Column(Storage="_SSN", DbType="VarChar(11)")]
		public string SSN
		{
			get
			{
				return this._SSN;
			}
			set
			{
				if ((this._SSN != value))
				{
					this.SendPropertyChanging();
					this._SSN = value;
					this.SendPropertyChanged("SSN");
				}
			}
		}
		
		[Column(Storage="_EthnicGroupID", DbType="Int")]
		public System.Nullable<int> EthnicGroupID
		{
			get
			{
				return this._EthnicGroupID;
			}
			set
			{
				if ((this._EthnicGroupID != value))
				{
					if (this._EthnicGroupCode.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._EthnicGroupID = value;
					this.SendPropertyChanged("EthnicGroupID");
				}
			}
		}
		
		[Column(Storage="_NationalityID", DbType="Int")]
		public System.Nullable<int> NationalityID
		{
			get
			{
				return this._NationalityID;
			}
			set
			{
				if ((this._NationalityID != value))
				{
					if (this._NationalityCode.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._NationalityID = value;
					this.SendPropertyChanged("NationalityID");
				}
			}
		}
		
		[Column(Storage="_DeathDateTime", DbType="DateTime")]
		public System.Nullable<System.DateTime> DeathDateTime
		{
			get
			{
				return this._DeathDateTime;
			}
			set
			{
				if ((this._DeathDateTime != value))
				{
					this.SendPropertyChanging();
					this._DeathDateTime = value;
					this.SendPropertyChanged("DeathDateTime");
				}
			}
		}
		
		/// <summary>
		/// DeathIndicatorID and DeathDateTime are independent columns, and nothing here keeps them
		/// consistent with each other.
		/// </summary>
		[Column(Storage="_DeathIndicatorID", DbType="Int")]
		public System.Nullable<int> DeathIndicatorID
		{
			get
			{
				return this._DeathIndicatorID;
			}
			set
			{
				if ((this._DeathIndicatorID != value))
				{
					this.SendPropertyChanging();
					this._DeathIndicatorID = value;
					this.SendPropertyChanged("DeathIndicatorID");
				}
			}
		}
		
		[Column(Storage="_PatientClassID", DbType="Int")]
		public System.Nullable<int> PatientClassID
		{
			get
			{
				return this._PatientClassID;
			}
			set
			{
				if ((this._PatientClassID != value))
				{
					if (this._PatientClassCode.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._PatientClassID = value;
					this.SendPropertyChanged("PatientClassID");
				}
			}
		}
		
		[Column(Storage="_Location", DbType="VarChar(50)")]
		public string Location
		{
			get
			{
				return this._Location;
			}
			set
			{
				if ((this._Location != value))
				{
					this.SendPropertyChanging();
					this._Location = value;
					this.SendPropertyChanged("Location");
				}
			}
		}
		
		[Column(Storage="_AdmissionTypeID", DbType="Int")]
		public System.Nullable<int> AdmissionTypeID
		{
			get
			{
				return this._AdmissionTypeID;
			}
			set
			{
				if ((this._AdmissionTypeID != value))
				{
					if (this._AdmissionTypeCode.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._AdmissionTypeID = value;
					this.SendPropertyChanged("AdmissionTypeID");
				}
			}
		}
		
		/// <summary>
		/// EncounterTypeID has no association, so its setter has no guard.
		/// </summary>
		[Column(Storage="_EncounterTypeID", DbType="Int")]
		public System.Nullable<int> EncounterTypeID
		{
			get
			{
				return this._EncounterTypeID;
			}
			set
			{
				if ((this._EncounterTypeID != value))
				{
					this.SendPropertyChanging();
					this._EncounterTypeID = value;
					this.SendPropertyChanged("EncounterTypeID");
				}
			}
		}
		
		[Column(Storage="_PriorLocation", DbType="VarChar(50)")]
		public string PriorLocation
		{
			get
			{
				return this._PriorLocation;
			}
			set
			{
				if ((this._PriorLocation != value))
				{
					this.SendPropertyChanging();
					this._PriorLocation = value;
					this.SendPropertyChanged("PriorLocation");
				}
			}
		}
		
		[Column(Storage="_AttendingNPI", DbType="VarChar(10)")]
		public string AttendingNPI
		{
			get
			{
				return this._AttendingNPI;
			}
			set
			{
				if ((this._AttendingNPI != value))
				{
					this.SendPropertyChanging();
					this._AttendingNPI = value;
					this.SendPropertyChanged("AttendingNPI");
				}
			}
		}
		
		[Column(Storage="_ReferringNPI", DbType="VarChar(10)")]
		public string ReferringNPI
		{
			get
			{
				return this._ReferringNPI;
			}
			set
			{
				if ((this._ReferringNPI != value))
				{
					this.SendPropertyChanging();
					this._ReferringNPI = value;
					this.SendPropertyChanged("ReferringNPI");
				}
			}
		}
		
		[Column(Storage="_ReferringMD", DbType="VarChar(50)")]
		public string ReferringMD
		{
			get
			{
				return this._ReferringMD;
			}
			set
			{
				if ((this._ReferringMD != value))
				{
					this.SendPropertyChanging();
					this._ReferringMD = value;
					this.SendPropertyChanged("ReferringMD");
				}
			}
		}
		
		[Column(Storage="_ConsultingNPI", DbType="VarChar(10)")]
		public string ConsultingNPI
		{
			get
			{
				return this._ConsultingNPI;
			}
			set
			{
				if ((this._ConsultingNPI != value))
				{
					this.SendPropertyChanging();
					this._ConsultingNPI = value;
					this.SendPropertyChanged("ConsultingNPI");
				}
			}
		}
		
		[Column(Storage="_HospitalServiceID", DbType="Int")]
		public System.Nullable<int> HospitalServiceID
		{
			get
			{
				return this._HospitalServiceID;
			}
			set
			{
				if ((this._HospitalServiceID != value))
				{
					if (this._HospitalServiceCode.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._HospitalServiceID = value;
					this.SendPropertyChanged("HospitalServiceID");
				}
			}
		}
		
		[Column(Storage="_TemporaryLocation", DbType="VarChar(50)")]
		public string TemporaryLocation
		{
			get
			{
				return this._TemporaryLocation;
			}
			set
			{
				if ((this._TemporaryLocation != value))
				{
					this.SendPropertyChanging();
					this._TemporaryLocation = value;
					this.SendPropertyChanged("TemporaryLocation");
				}
			}
		}
		
		[Column(Storage="_PatientTypeID", DbType="Int")]
		public System.Nullable<int> PatientTypeID
		{
			get
			{
				return this._PatientTypeID;
			}
			set
			{
				if ((this._PatientTypeID != value))
				{
					if (this._PatientTypeCode.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._PatientTypeID = value;
					this.SendPropertyChanged("PatientTypeID");
				}
			}
		}
		
		/// <summary>
		/// Nullable bool maps the Bit column with three states: true, false and NULL.
		/// </summary>
		[Column(Storage="_VIPIndicator", DbType="Bit")]
		public System.Nullable<bool> VIPIndicator
		{
			get
			{
				return this._VIPIndicator;
			}
			set
			{
				if ((this._VIPIndicator != value))
				{
					this.SendPropertyChanging();
					this._VIPIndicator = value;
					this.SendPropertyChanged("VIPIndicator");
				}
			}
		}
		
		/// <summary>
		/// Decimal(12,5) allows 12 digits, 5 of them after the point, so 7 before it. For example,
		/// 1234567.12345 fits.
		/// </summary>
		[Column(Storage="_Weight", DbType="Decimal(12,5)")]
		public System.Nullable<decimal> Weight
		{
			get
			{
				return this._Weight;
			}
			set
			{
				if ((this._Weight != value))
				{
					this.SendPropertyChanging();
					this._Weight = value;
					this.SendPropertyChanged("Weight");
				}
			}
		}
		
		[Column(Storage="_Height", DbType="Decimal(12,5)")]
		public System.Nullable<decimal> Height
		{
			get
			{
				return this._Height;
			}
			set
			{
				if ((this._Height != value))
				{
					this.SendPropertyChanging();
					this._Height = value;
					this.SendPropertyChanged("Height");
				}
			}
		}
		
		[Column(Storage="_Comment", DbType="VarChar(MAX)")]
		public string Comment
		{
			get
			{
				return this._Comment;
			}
			set
			{
				if ((this._Comment != value))
				{
					this.SendPropertyChanging();
					this._Comment = value;
					this.SendPropertyChanged("Comment");
				}
			}
		}
		
		/// <summary>
		/// HL7, RawData and Comment map to VarChar(MAX) columns, so their length is not limited by
		/// the column type.
		/// </summary>
		[Column(Storage="_HL7", DbType="VarChar(MAX)")]
		public string HL7
		{
			get
			{
				return this._HL7;
			}
			set
			{
				if ((this._HL7 != value))
				{
					this.SendPropertyChanging();
					this._HL7 = value;
					this.SendPropertyChanged("HL7");
				}
			}
		}
		
		[Column(Storage="_RawData", DbType="VarChar(MAX)")]
		public string RawData
		{
			get
			{
				return this._RawData;
			}
			set
			{
				if ((this._RawData != value))
				{
					this.SendPropertyChanging();
					this._RawData = value;
					this.SendPropertyChanged("RawData");
				}
			}
		}
		
		/// <summary>
		/// Started is required. Ended is nullable, although NewVisit fills both.
		/// </summary>
		[Column(Storage="_Started", DbType="DateTime NOT NULL")]
		public System.DateTime Started
		{
			get
			{
				return this._Started;
			}
			set
			{
				if ((this._Started != value))
				{
					this.SendPropertyChanging();
					this._Started = value;
					this.SendPropertyChanged("Started");
				}
			}
		}
		
		[Column(Storage="_Ended", DbType="DateTime")]
		public System.Nullable<System.DateTime> Ended
		{
			get
			{
				return this._Ended;
			}
			set
			{
				if ((this._Ended != value))
				{
					this.SendPropertyChanging();
					this._Ended = value;
					this.SendPropertyChanged("Ended");
				}
			}
		}
		
		[Column(Storage="_ModifiedBy", DbType="Int")]
		public System.Nullable<int> ModifiedBy
		{
			get
			{
				return this._ModifiedBy;
			}
			set
			{
				if ((this._ModifiedBy != value))
				{
					this.SendPropertyChanging();
					this._ModifiedBy = value;
					this.SendPropertyChanged("ModifiedBy");
				}
			}
		}
		
		/// <summary>
		/// The setters never touch LastModified. Callers must set it themselves when they change a
		/// visit.
		/// </summary>
		[Column(Storage="_LastModified", DbType="DateTime NOT NULL")]
		public System.DateTime LastModified
		{
			get
			{
				return this._LastModified;
			}
			set
			{
				if ((this._LastModified != value))
				{
					this.SendPropertyChanging();
					this._LastModified = value;
					this.SendPropertyChanged("LastModified");
				}
			}
		}
		
		[Column(Storage="_StatusID", DbType="Int NOT NULL")]
		public int StatusID
		{
			get
			{
				return this._StatusID;
			}
			set
			{
				if ((this._StatusID != value))
				{
					this.SendPropertyChanging();
					this._StatusID = value;
					this.SendPropertyChanged("StatusID");
				}
			}
		}

		/// <summary>
		/// The setter does not replace the collection object. Assign copies the given items into
		/// the existing set, which runs the attach and detach callbacks for the items it adds and
		/// removes.
		/// </summary>
		[Association(Name="Visit_Insurance", Storage="_Insurances", ThisKey="VisitGUID", OtherKey="VisitGUID")]
		public EntitySet<Insurance> Insurances
		{
			get
			{
				return this._Insurances;
			}
			set
			{
				this._Insurances.Assign(value);
			}
		}
		
		[Association(Name="Visit_Guarantor", Storage="_Guarantors", ThisKey="VisitGUID", OtherKey="VisitGUID")]
		public EntitySet<Guarantor> Guarantors
		{
			get
			{
				return this._Guarantors;
			}
			set
			{
				this._Guarantors.Assign(value);
			}
		}
		
		[Association(Name="Visit_NextOfKin", Storage="_NextOfKins", ThisKey="VisitGUID", OtherKey="VisitGUID")]
		public EntitySet<NextOfKin> NextOfKins
		{
			get
			{
				return this._NextOfKins;
			}
			set
			{
				this._NextOfKins.Assign(value);
			}
		}
		
		/// <summary>
		/// Same pattern for every foreign-key association. The body runs when the value differs, or
		/// when nothing has been loaded or assigned yet, so even the first assignment of null is
		/// recorded. The old code is detached and the new one attached on both sides. The key is
		/// then written straight to _AdmissionTypeID, skipping the guarded ID setter, which would
		/// throw now that a value is assigned.
		/// </summary>
		[Association(Name="AdmissionTypeCode_Visit", Storage="_AdmissionTypeCode", ThisKey="AdmissionTypeID", OtherKey="AdmissionTypeID", IsForeignKey=true)]
		public AdmissionTypeCode AdmissionTypeCode
		{
			get
			{
				return this._AdmissionTypeCode.Entity;
			}
			set
			{
				AdmissionTypeCode previousValue = this._AdmissionTypeCode.Entity;
				if (((previousValue != value) 
							|| (this._AdmissionTypeCode.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before the visit is removed from the old code's
						// Visits. If that removal sets this property again, the setter then finds
						// null already stored and stops.
						this._AdmissionTypeCode.Entity = null;
						previousValue.Visits.Remove(this);
					}
					this._AdmissionTypeCode.Entity = value;
					if ((value != null))
					{
						value.Visits.Add(this);
						this._AdmissionTypeID = value.AdmissionTypeID;
					}
					else
					{
						this._AdmissionTypeID = default(Nullable<int>);
					}
					this.SendPropertyChanged("AdmissionTypeCode");
				}
			}
		}
		
		[Association(Name="EthnicGroupCode_Visit", Storage="_EthnicGroupCode", ThisKey="EthnicGroupID", OtherKey="EthnicGroupID", IsForeignKey=true)]
		public EthnicGroupCode EthnicGroupCode
		{
			get
			{
				return this._EthnicGroupCode.Entity;
			}
			set
			{
				EthnicGroupCode previousValue = this._EthnicGroupCode.Entity;
				if (((previousValue != value) 
							|| (this._EthnicGroupCode.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._EthnicGroupCode.Entity = null;
						previousValue.Visits.Remove(this);
					}
					this._EthnicGroupCode.Entity = value;
					if ((value != null))
					{
						value.Visits.Add(this);
						this._EthnicGroupID = value.EthnicGroupID;
					}
					else
					{
						this._EthnicGroupID = default(Nullable<int>);
					}
					this.SendPropertyChanged("EthnicGroupCode");
				}
			}
		}
		
		[Association(Name="HospitalServiceCode_Visit", Storage="_HospitalServiceCode", ThisKey="HospitalServiceID", OtherKey="HospitalServiceID", IsForeignKey=true)]
		public HospitalServiceCode HospitalServiceCode
		{
			get
			{
				return this._HospitalServiceCode.Entity;
			}
			set
			{
				HospitalServiceCode previousValue = this._HospitalServiceCode.Entity;
				if (((previousValue != value) 
							|| (this._HospitalServiceCode.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._HospitalServiceCode.Entity = null;
						previousValue.Visits.Remove(this);
					}
					this._HospitalServiceCode.Entity = value;
					if ((value != null))
					{
						value.Visits.Add(this);
						this._HospitalServiceID = value.HospitalServiceID;
					}
					else
					{
						this._HospitalServiceID = default(Nullable<int>);
					}
					this.SendPropertyChanged("HospitalServiceCode");
				}
			}
		}
		
		/// <summary>
		/// Here the key travels from LanguageCode.LanguageID into PrimaryLanguageID. A null code
		/// clears PrimaryLanguageID.
		/// </summary>
		[Association(Name="LanguageCode_Visit", Storage="_LanguageCode", ThisKey="PrimaryLanguageID", OtherKey="LanguageID", IsForeignKey=true)]
		public LanguageCode LanguageCode
		{
			get
			{
				return this._LanguageCode.Entity;
			}
			set
			{
				LanguageCode previousValue = this._LanguageCode.Entity;
				if (((previousValue != value) 
							|| (this._LanguageCode.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._LanguageCode.Entity = null;
						previousValue.Visits.Remove(this);
					}
					this._LanguageCode.Entity = value;
					if ((value != null))
					{
						value.Visits.Add(this);
						this._PrimaryLanguageID = value.LanguageID;
					}
					else
					{
						this._PrimaryLanguageID = default(Nullable<int>);
					}
					this.SendPropertyChanged("LanguageCode");
				}
			}
		}
		
		[Association(Name="MaritalStatusCode_Visit", Storage="_MaritalStatusCode", ThisKey="MaritalStatusID", OtherKey="MaritalStatusID", IsForeignKey=true)]
		public MaritalStatusCode MaritalStatusCode
		{
			get
			{
				return this._MaritalStatusCode.Entity;
			}
			set
			{
				MaritalStatusCode previousValue = this._MaritalStatusCode.Entity;
				if (((previousValue != value) 
							|| (this._MaritalStatusCode.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._MaritalStatusCode.Entity = null;
						previousValue.Visits.Remove(this);
					}
					this._MaritalStatusCode.Entity = value;
					if ((value != null))
					{
						value.Visits.Add(this);
						this._MaritalStatusID = value.MaritalStatusID;
					}
					else
					{
						this._MaritalStatusID = default(Nullable<int>);
					}
					this.SendPropertyChanged("MaritalStatusCode");
				}
			}
		}
		
		[Association(Name="NationalityCode_Visit", Storage="_NationalityCode", ThisKey="NationalityID", OtherKey="NationalityID", IsForeignKey=true)]
		public NationalityCode NationalityCode
		{
			get
			{
				return this._NationalityCode.Entity;
			}
			set
			{
				NationalityCode previousValue = this._NationalityCode.Entity;
				if (((previousValue != value) 
							|| (this._NationalityCode.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._NationalityCode.Entity = null;
						previousValue.Visits.Remove(this);
					}
					this._NationalityCode.Entity = value;
					if ((value != null))
					{
						value.Visits.Add(this);
						this._NationalityID = value.NationalityID;
					}
					else
					{
						this._NationalityID = default(Nullable<int>);
					}
					this.SendPropertyChanged("NationalityCode");
				}
			}
		}
		
		[Association(Name="PatientClassCode_Visit", Storage="_PatientClassCode", ThisKey="PatientClassID", OtherKey="PatientClassID", IsForeignKey=true)]
		public PatientClassCode PatientClassCode
		{
			get
			{
				return this._PatientClassCode.Entity;
			}
			set
			{
				PatientClassCode previousValue = this._PatientClassCode.Entity;
				if (((previousValue != value) 
							|| (this._PatientClassCode.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._PatientClassCode.Entity = null;
						previousValue.Visits.Remove(this);
					}
					this._PatientClassCode.Entity = value;
					if ((value != null))
					{
						value.Visits.Add(this);
						this._PatientClassID = value.PatientClassID;
					}
					else
					{
						this._PatientClassID = default(Nullable<int>);
					}
					this.SendPropertyChanged("PatientClassCode");
				}
			}
		}
		
		[Association(Name="PatientTypeCode_Visit", Storage="_PatientTypeCode", ThisKey="PatientTypeID", OtherKey="PatientTypeID", IsForeignKey=true)]
		public PatientTypeCode PatientTypeCode
		{
			get
			{
				return this._PatientTypeCode.Entity;
			}
			set
			{
				PatientTypeCode previousValue = this._PatientTypeCode.Entity;
				if (((previousValue != value) 
							|| (this._PatientTypeCode.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._PatientTypeCode.Entity = null;
						previousValue.Visits.Remove(this);
					}
					this._PatientTypeCode.Entity = value;
					if ((value != null))
					{
						value.Visits.Add(this);
						this._PatientTypeID = value.PatientTypeID;
					}
					else
					{
						this._PatientTypeID = default(Nullable<int>);
					}
					this.SendPropertyChanged("PatientTypeCode");
				}
			}
		}
		
		[Association(Name="RaceCode_Visit", Storage="_RaceCode", ThisKey="RaceID", OtherKey="RaceID", IsForeignKey=true)]
		public RaceCode RaceCode
		{
			get
			{
				return this._RaceCode.Entity;
			}
			set
			{
				RaceCode previousValue = this._RaceCode.Entity;
				if (((previousValue != value) 
							|| (this._RaceCode.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._RaceCode.Entity = null;
						previousValue.Visits.Remove(this);
					}
					this._RaceCode.Entity = value;
					if ((value != null))
					{
						value.Visits.Add(this);
						this._RaceID = value.RaceID;
					}
					else
					{
						this._RaceID = default(Nullable<int>);
					}
					this.SendPropertyChanged("RaceCode");
				}
			}
		}
		
		[Association(Name="ReligionCode_Visit", Storage="_ReligionCode", ThisKey="ReligionID", OtherKey="ReligionID", IsForeignKey=true)]
		public ReligionCode ReligionCode
		{
			get
			{
				return this._ReligionCode.Entity;
			}
			set
			{
				ReligionCode previousValue = this._ReligionCode.Entity;
				if (((previousValue != value) 
							|| (this._ReligionCode.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._ReligionCode.Entity = null;
						previousValue.Visits.Remove(this);
					}
					this._ReligionCode.Entity = value;
					if ((value != null))
					{
						value.Visits.Add(this);
						this._ReligionID = value.ReligionID;
					}
					else
					{
						this._ReligionID = default(Nullable<int>);
					}
					this.SendPropertyChanged("ReligionCode");
				}
			}
		}
		
		/// <summary>
		/// SexID is a non-nullable int, so assigning a null SexCode resets the ID to 0 rather than
		/// null.
		/// </summary>
		[Association(Name="SexCode_Visit", Storage="_SexCode", ThisKey="SexID", OtherKey="SexID", IsForeignKey=true)]
		public SexCode SexCode
		{
			get
			{
				return this._SexCode.Entity;
			}
			set
			{
				SexCode previousValue = this._SexCode.Entity;
				if (((previousValue != value) 
							|| (this._SexCode.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._SexCode.Entity = null;
						previousValue.Visits.Remove(this);
					}
					this._SexCode.Entity = value;
					if ((value != null))
					{
						value.Visits.Add(this);
						this._SexID = value.SexID;
					}
					else
					{
						this._SexID = default(int);
					}
					this.SendPropertyChanged("SexCode");
				}
			}
		}
		
		/// <summary>
		/// Assigning a patient copies its PatientGUID and adds this visit to its Visits. Assigning
		/// null removes the visit from the old patient and resets PatientGUID to the default Guid.
		/// </summary>
		[Association(Name="Patient_Visit", Storage="_Patient", ThisKey="PatientGUID", OtherKey="PatientGUID", IsForeignKey=true)]
		public Patient Patient
		{
			get
			{
				return this._Patient.Entity;
			}
			set
			{
				Patient previousValue = this._Patient.Entity;
				if (((previousValue != value) 
							|| (this._Patient.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Patient.Entity = null;
						previousValue.Visits.Remove(this);
					}
					this._Patient.Entity = value;
					if ((value != null))
					{
						value.Visits.Add(this);
						this._PatientGUID = value.PatientGUID;
					}
					else
					{
						this._PatientGUID = default(System.Guid);
					}
					this.SendPropertyChanged("Patient");
				}
			}
		}

		/// <summary>
		/// Raised with no property name before a change. A DataContext uses it to capture the
		/// original values.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		/// <summary>
		/// Raised after a change, carrying the name of the property that changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Runs before any field is written, so a listener can still read the old value. With no
		/// subscribers, it does nothing.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// A new argument object is built on each call, carrying the property name passed in by the
		/// setter.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// The Insurances EntitySet calls this when an item is added. The visit first signals a
		/// pending change, then sets the child's Visit to this instance.
		/// </summary>
		private void attach_Insurances(Insurance entity)
		{
			this.SendPropertyChanging();
			entity.Visit = this;
		}
		
		/// <summary>
		/// Called when an item leaves Insurances. It signals a pending change on this visit and
		/// clears the child's Visit reference.
		/// </summary>
		private void detach_Insurances(Insurance entity)
		{
			this.SendPropertyChanging();
			entity.Visit = null;
		}
		
		/// <summary>
		/// Same pattern as the insurance attach callback, for children added to Guarantors.
		/// </summary>
		private void attach_Guarantors(Guarantor entity)
		{
			this.SendPropertyChanging();
			entity.Visit = this;
		}
		
		/// <summary>
		/// Called when a guarantor is removed from Guarantors. It clears that guarantor's Visit
		/// reference.
		/// </summary>
		private void detach_Guarantors(Guarantor entity)
		{
			this.SendPropertyChanging();
			entity.Visit = null;
		}
		
		/// <summary>
		/// Same pattern as the insurance attach callback, for children added to NextOfKins.
		/// </summary>
		private void attach_NextOfKins(NextOfKin entity)
		{
			this.SendPropertyChanging();
			entity.Visit = this;
		}
		
		/// <summary>
		/// Called when an entry is removed from NextOfKins. It sets that entry's Visit to null.
		/// </summary>
		private void detach_NextOfKins(NextOfKin entity)
		{
			this.SendPropertyChanging();
			entity.Visit = null;
		}
	}
}
