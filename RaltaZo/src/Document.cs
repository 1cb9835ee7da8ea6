/*
 * Holds one document record as a self-tracking entity: scalar columns, four parent references
 * (Application, DocumentType, Patient, PatientVisit), nineteen child collections, and a static
 * loader that reads one document with a fixed set of related data. Scalar setters raise
 * PropertyChanged and move the ObjectChangeTracker to Modified. Key setters also pass the old key
 * to the tracker and drop a loaded parent that no longer matches. Reference setters and collection
 * change handlers run Fixup methods that keep the parent's Documents collection, each child's
 * Document reference and the key values in step. Fixups skip their work while IsDeserializing is
 * set.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// IsReference keeps shared and circular references, such as a child pointing back to this
    /// document, intact when the graph is serialized.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Application))]
    [KnownType(typeof(Doc_Addendums))]
    [KnownType(typeof(Doc_Audits))]
    [KnownType(typeof(Doc_DxCodes))]
    [KnownType(typeof(Doc_Entries))]
    [KnownType(typeof(Doc_Files))]
    [KnownType(typeof(Doc_IOEntries))]
    [KnownType(typeof(Doc_IOOrders))]
    [KnownType(typeof(Doc_LabOrders))]
    [KnownType(typeof(Doc_LabResults))]
    [KnownType(typeof(Doc_MacroStatus))]
    [KnownType(typeof(Doc_MedEntries))]
    [KnownType(typeof(Doc_MedOrders))]
    [KnownType(typeof(Doc_Problems))]
    [KnownType(typeof(Doc_ProcCodes))]
    [KnownType(typeof(Doc_RadiologyOrders))]
    [KnownType(typeof(Doc_Signatures))]
    [KnownType(typeof(Doc_SnapShots))]
    [KnownType(typeof(Doc_Staffs))]
    [KnownType(typeof(Doc_VitalSigns))]
    [KnownType(typeof(DocumentType))]
    [KnownType(typeof(Patient))]
    [KnownType(typeof(PatientVisit))]
    public class Document : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        /// <summary>
        /// Loads one document by its GUID with the listed child collections and its type; returns
        /// null when no document has that GUID. The context is disposed on return, so any relation
        /// not named in an Include stays unloaded and cannot be lazily loaded afterwards.
        /// </summary>
        public static Document GetDocument(Guid id)
        {
            // The query reads the Documents set with thirteen Include paths, which Entity
            // Framework turns into a single query joining those relations. Relations not listed,
            // such as Doc_Audits, Doc_LabOrders, Doc_VitalSigns, Application, Patient and
            // PatientVisit, are not filled by this call. On the returned object those collection
            // getters hand back new empty collections and those references read null.
            using (EMREntities db = new EMREntities())
            {
                // Include paths are plain strings, so a renamed navigation property fails only at
                // runtime when the query runs.
                return   db.Documents.Include("Doc_Addendums")
                                        .Include("Doc_DxCodes")
                                        .Include("Doc_Entries")
                                        .Include("Doc_Files")
                                        .Include("Doc_IOEntries")
                                        .Include("Doc_IOOrders")
                                        .Include("Doc_MacroStatus")
                                        .Include("Doc_MedEntries")
                                        .Include("Doc_MedOrders")
                                        .Include("Doc_ProcCodes") 
                                        .Include("Doc_Signatures")
                                        .Include("Doc_Staffs")
                                        .Include("DocumentType")
                                        .FirstOrDefault(o => o.DocumentGUID == id);
            }
        }

        /// <summary>
        /// Leaves every field at its default: DocumentGUID is Guid.Empty, the int ids are 0, and
        /// nullable values and references are null. No collection and no change tracker exist until
        /// a getter first touches them.
        /// </summary>
        public Document()
        {
        }

        #region Primitive Properties

        /// <summary>
        /// The key setter compares first, so assigning the current value does nothing, even on a
        /// tracked, saved document; only a different value reaches the state check. Example: with
        /// tracking on and state Unchanged, setting the same GUID passes silently, while a new GUID
        /// throws InvalidOperationException before the field changes.
        /// </summary>
        [DataMember]
        public Guid DocumentGUID
        {
            get { return _documentGUID; }
            set
            {
                if (_documentGUID != value)
                {
                    // The key may only change before tracking starts or while the object is still
                    // Added, since a changed key on a saved row would make it a different row.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'DocumentGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _documentGUID = value;
                    // OnPropertyChanged is what moves the tracker to Modified. Because the throw
                    // above comes first, a rejected key change leaves both the field and the
                    // tracked state untouched.
                    OnPropertyChanged("DocumentGUID");
                }
            }
        }
        private Guid _documentGUID;

        /// <summary>
        /// Foreign key to DocumentType, kept in step from both sides: this setter drops a
        /// mismatched reference, and FixupDocumentType writes this property when a reference is
        /// assigned. Example: with a loaded type whose DocumentTypeID is 5, setting 7 clears
        /// DocumentType, which runs FixupDocumentType and removes this document from that type's
        /// Documents, and then stores 7. Setting 5 keeps the reference.
        /// </summary>
        [DataMember]
        public int DocumentTypeID
        {
            get { return _documentTypeID; }
            set
            {
                if (_documentTypeID != value)
                {
                    // The old value is recorded before the field changes so the change tracker can
                    // send the original foreign key along with the new one.
                    ChangeTracker.RecordOriginalValue("DocumentTypeID", _documentTypeID);
                    // During deserialization the navigation property may not be set yet or may
                    // arrive in any order, so it is left alone until the object graph is complete.
                    if (!IsDeserializing)
                    {
                        // A loaded DocumentType that no longer matches the new id is dropped so
                        // the reference and the foreign key cannot disagree.
                        if (DocumentType != null && DocumentType.DocumentTypeID != value)
                        {
                            // This assignment re-enters through the DocumentType setter and
                            // FixupDocumentType. With the reference now null, that fixup does not
                            // write DocumentTypeID, so the nested call never comes back into this
                            // setter, and the new value is stored once below.
                            DocumentType = null;
                        }
                    }
                    // The field is written only after the reference has been dealt with, so during
                    // the fixup above DocumentTypeID still reads the old value.
                    _documentTypeID = value;
                    OnPropertyChanged("DocumentTypeID");
                }
            }
        }
        private int _documentTypeID;

        /// <summary>
        /// Foreign key to Application, handled like DocumentTypeID: the old id goes to
        /// RecordOriginalValue, a mismatched Application is dropped, then the new id is stored and
        /// OnPropertyChanged runs.
        /// </summary>
        [DataMember]
        public int ApplicationID
        {
            get { return _applicationID; }
            set
            {
                if (_applicationID != value)
                {
                    // Records the original ApplicationID before it is overwritten.
                    ChangeTracker.RecordOriginalValue("ApplicationID", _applicationID);
                    if (!IsDeserializing)
                    {
                        // A loaded Application whose id differs from the new value is cleared to
                        // keep key and reference consistent.
                        if (Application != null && Application.ApplicationID != value)
                        {
                            // Clearing the reference runs FixupApplication. That takes this
                            // document out of the old application's Documents and, when tracking
                            // is on, records the old Application under the "Application"
                            // original-value entry.
                            Application = null;
                        }
                    }
                    _applicationID = value;
                    OnPropertyChanged("ApplicationID");
                }
            }
        }
        private int _applicationID;

        /// <summary>
        /// Nullable comparison: null equals null, and a value never equals null. Assigning null to
        /// an already null ReferenceGUID raises nothing, while going from null to a GUID or back
        /// counts as a change.
        /// </summary>
        [DataMember]
        public Nullable<Guid> ReferenceGUID
        {
            get { return _referenceGUID; }
            set
            {
                // ReferenceGUID, like the other plain fields below, records no original value; a
                // change only marks the document Modified through OnPropertyChanged.
                if (_referenceGUID != value)
                {
                    _referenceGUID = value;
                    OnPropertyChanged("ReferenceGUID");
                }
            }
        }
        private Nullable<Guid> _referenceGUID;

        /// <summary>
        /// Foreign key to PatientVisit. It is the only nullable key among the four parent keys, so
        /// FixupPatientVisit can clear it when the visit reference is removed.
        /// </summary>
        [DataMember]
        public Nullable<Guid> PatientVisitGUID
        {
            get { return _patientVisitGUID; }
            set
            {
                if (_patientVisitGUID != value)
                {
                    // Records the original visit key before the change; the key may be set to
                    // null.
                    ChangeTracker.RecordOriginalValue("PatientVisitGUID", _patientVisitGUID);
                    if (!IsDeserializing)
                    {
                        // Comparing with a nullable value: setting PatientVisitGUID to null also
                        // clears any loaded PatientVisit.
                        if (PatientVisit != null && PatientVisit.PatientVisitGUID != value)
                        {
                            // Trace: the key is A with loaded visit A, and it is set to B.
                            // Clearing PatientVisit runs FixupPatientVisit, whose null branch sets
                            // PatientVisitGUID to null. That nested call passes A to
                            // RecordOriginalValue, stores null and raises PropertyChanged. Control
                            // then returns here, the field becomes B and PropertyChanged fires
                            // again, so listeners see the key pass through null before reaching B.
                            PatientVisit = null;
                        }
                    }
                    _patientVisitGUID = value;
                    OnPropertyChanged("PatientVisitGUID");
                }
            }
        }
        private Nullable<Guid> _patientVisitGUID;

        /// <summary>
        /// Foreign key to Patient. Being non-nullable, it always holds some GUID: a fresh document
        /// holds Guid.Empty until a Patient is linked or the key is set.
        /// </summary>
        [DataMember]
        public Guid PatientGUID
        {
            get { return _patientGUID; }
            set
            {
                if (_patientGUID != value)
                {
                    // Records the original PatientGUID before the change.
                    ChangeTracker.RecordOriginalValue("PatientGUID", _patientGUID);
                    if (!IsDeserializing)
                    {
                        // A loaded Patient whose id differs from the new value is cleared.
                        if (Patient != null && Patient.PatientGUID != value)
                        {
                            // Dropping the reference removes this document from the previous
                            // patient's Documents through FixupPatient. PatientGUID still takes
                            // the new value a few lines below.
                            Patient = null;
                        }
                    }
                    _patientGUID = value;
                    OnPropertyChanged("PatientGUID");
                }
            }
        }
        private Guid _patientGUID;

        /// <summary>
        /// UserID and the other plain columns from here down have no matching navigation property
        /// in this class. Their setters do nothing beyond the equality check and OnPropertyChanged.
        /// </summary>
        [DataMember]
        public int UserID
        {
            get { return _userID; }
            set
            {
                if (_userID != value)
                {
                    _userID = value;
                    OnPropertyChanged("UserID");
                }
            }
        }
        private int _userID;

        /// <summary>
        /// Same nullable rule as ReferenceGUID: only a real move between null and a value, or
        /// between two different GUIDs, raises a notification.
        /// </summary>
        [DataMember]
        public Nullable<Guid> SessionGUID
        {
            get { return _sessionGUID; }
            set
            {
                if (_sessionGUID != value)
                {
                    _sessionGUID = value;
                    OnPropertyChanged("SessionGUID");
                }
            }
        }
        private Nullable<Guid> _sessionGUID;

        /// <summary>
        /// Nullable int comparison: 0 and null are different values, so switching between them
        /// counts as a change and goes through OnPropertyChanged.
        /// </summary>
        [DataMember]
        public Nullable<int> TemplateID
        {
            get { return _templateID; }
            set
            {
                if (_templateID != value)
                {
                    _templateID = value;
                    OnPropertyChanged("TemplateID");
                }
            }
        }
        private Nullable<int> _templateID;

        /// <summary>
        /// DateTime equality compares ticks only and ignores DateTimeKind. Assigning the same
        /// instant with a different Kind is treated as no change, and the stored Kind stays as it
        /// was.
        /// </summary>
        [DataMember]
        public Nullable<DateTime> DateOfService
        {
            get { return _dateOfService; }
            set
            {
                if (_dateOfService != value)
                {
                    _dateOfService = value;
                    OnPropertyChanged("DateOfService");
                }
            }
        }
        private Nullable<DateTime> _dateOfService;

        /// <summary>
        /// Non-nullable, so a new document holds DateTime.MinValue here until it is set.
        /// </summary>
        [DataMember]
        public DateTime DocumentStart
        {
            get { return _documentStart; }
            set
            {
                if (_documentStart != value)
                {
                    _documentStart = value;
                    OnPropertyChanged("DocumentStart");
                }
            }
        }
        private DateTime _documentStart;

        /// <summary>
        /// A plain int column like UserID: a new value is stored and reported, and no original
        /// value is passed to the tracker.
        /// </summary>
        [DataMember]
        public int ModifiedBy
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
        private int _modifiedBy;

        /// <summary>
        /// Compared by ticks like the other DateTime properties. Writing a new timestamp goes
        /// through OnPropertyChanged like any other column, so it can move an Unchanged document to
        /// Modified.
        /// </summary>
        [DataMember]
        public DateTime LastModified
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
        private DateTime _lastModified;

        /// <summary>
        /// Only an actual flip between true and false raises a notification.
        /// </summary>
        [DataMember]
        public bool IsCompleted
        {
            get { return _isCompleted; }
            set
            {
                if (_isCompleted != value)
                {
                    _isCompleted = value;
                    OnPropertyChanged("IsCompleted");
                }
            }
        }
        private bool _isCompleted;

        /// <summary>
        /// Holds a DateTime, which is DateTime.MinValue on a new document, and uses the same tick
        /// comparison as the other dates.
        /// </summary>
        [DataMember]
        public DateTime IsFinalized
        {
            get { return _isFinalized; }
            set
            {
                if (_isFinalized != value)
                {
                    _isFinalized = value;
                    OnPropertyChanged("IsFinalized");
                }
            }
        }
        private DateTime _isFinalized;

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

        /// <summary>
        /// String comparison with != is by value and ordinal, so an equal string from another
        /// instance raises nothing. Null and the empty string are different, so moving between them
        /// counts as a change.
        /// </summary>
        [DataMember]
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

        /// <summary>
        /// Same string rule as URL: only a different character sequence, or a move between null and
        /// a string, notifies.
        /// </summary>
        [DataMember]
        public string Title
        {
            get { return _title; }
            set
            {
                if (_title != value)
                {
                    _title = value;
                    OnPropertyChanged("Title");
                }
            }
        }
        private string _title;

        #endregion

        #region Navigation Properties

        /// <summary>
        /// The setter never touches ApplicationID itself; all key and inverse-collection work
        /// happens in FixupApplication. OnNavigationPropertyChanged runs only after that returns,
        /// so listeners see the key already updated.
        /// </summary>
        [DataMember]
        public Application Application
        {
            get { return _application; }
            set
            {
                // Only a different instance triggers fixup, so assigning the same object again
                // does no work and raises no notification.
                if (!ReferenceEquals(_application, value))
                {
                    var previousValue = _application;
                    _application = value;
                    // The field is set before fixup runs so the fixup reads the new value and gets
                    // the old one as a parameter.
                    FixupApplication(previousValue);
                    OnNavigationPropertyChanged("Application");
                }
            }
        }
        private Application _application;

        /// <summary>
        /// Child collection whose items point back through their Document property. Both the
        /// getter-created collection and an assigned one get FixupDoc_Addendums attached, and that
        /// handler is what links items as they are added or removed.
        /// </summary>
        [DataMember]
        public TrackableCollection<Doc_Addendums> Doc_Addendums
        {
            get
            {
                // Created on first read, so the getter never returns null and the fixup handler is
                // always attached.
                if (_doc_Addendums == null)
                {
                    _doc_Addendums = new TrackableCollection<Doc_Addendums>();
                    _doc_Addendums.CollectionChanged += FixupDoc_Addendums;
                }
                return _doc_Addendums;
            }
            set
            {
                if (!ReferenceEquals(_doc_Addendums, value))
                {
                    // A tracked collection may not be replaced, because the tracker records
                    // additions and removals per item and would lose them; whole collections can
                    // only be assigned before tracking starts, as during deserialization.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler is detached from the old collection so changes to it no longer
                    // fix up this document.
                    if (_doc_Addendums != null)
                    {
                        _doc_Addendums.CollectionChanged -= FixupDoc_Addendums;
                    }
                    // Assigning a collection raises no CollectionChanged for items already in it,
                    // so their Document references are not set here. Items of the replaced
                    // collection keep whatever Document they had. Assigning null is allowed: the
                    // field becomes null and the next get builds a fresh empty collection.
                    _doc_Addendums = value;
                    if (_doc_Addendums != null)
                    {
                        _doc_Addendums.CollectionChanged += FixupDoc_Addendums;
                    }
                    // This only notifies; the document's tracked state does not change when a
                    // whole collection is swapped.
                    OnNavigationPropertyChanged("Doc_Addendums");
                }
            }
        }
        private TrackableCollection<Doc_Addendums> _doc_Addendums;

        /// <summary>
        /// Same lazy creation and assignment rules as Doc_Addendums. The handler here is
        /// FixupDoc_Audits, which only unlinks removed audits and never marks them deleted.
        /// </summary>
        [DataMember]
        public TrackableCollection<Doc_Audits> Doc_Audits
        {
            get
            {
                if (_doc_Audits == null)
                {
                    _doc_Audits = new TrackableCollection<Doc_Audits>();
                    _doc_Audits.CollectionChanged += FixupDoc_Audits;
                }
                return _doc_Audits;
            }
            set
            {
                if (!ReferenceEquals(_doc_Audits, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // The message text is the same for every collection property, so the stack
                        // trace, not the text, shows which collection was assigned.
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_doc_Audits != null)
                    {
                        _doc_Audits.CollectionChanged -= FixupDoc_Audits;
                    }
                    _doc_Audits = value;
                    if (_doc_Audits != null)
                    {
                        _doc_Audits.CollectionChanged += FixupDoc_Audits;
                    }
                    OnNavigationPropertyChanged("Doc_Audits");
                }
            }
        }
        private TrackableCollection<Doc_Audits> _doc_Audits;

        /// <summary>
        /// Same pattern for Doc_DxCodes. Reading the property always yields a collection with
        /// FixupDoc_DxCodes attached, even on a document loaded without these rows.
        /// </summary>
        [DataMember]
        public TrackableCollection<Doc_DxCodes> Doc_DxCodes
        {
            get
            {
                if (_doc_DxCodes == null)
                {
                    _doc_DxCodes = new TrackableCollection<Doc_DxCodes>();
                    _doc_DxCodes.CollectionChanged += FixupDoc_DxCodes;
                }
                return _doc_DxCodes;
            }
            set
            {
                if (!ReferenceEquals(_doc_DxCodes, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_doc_DxCodes != null)
                    {
                        _doc_DxCodes.CollectionChanged -= FixupDoc_DxCodes;
                    }
                    _doc_DxCodes = value;
                    if (_doc_DxCodes != null)
                    {
                        _doc_DxCodes.CollectionChanged += FixupDoc_DxCodes;
                    }
                    OnNavigationPropertyChanged("Doc_DxCodes");
                }
            }
        }
        private TrackableCollection<Doc_DxCodes> _doc_DxCodes;

        /// <summary>
        /// Doc_Entries is one of the relations GetDocument includes, so a loaded document has its
        /// entries here, each pointing back through Document.
        /// </summary>
        [DataMember]
        public TrackableCollection<Doc_Entries> Doc_Entries
        {
            get
            {
                if (_doc_Entries == null)
                {
                    _doc_Entries = new TrackableCollection<Doc_Entries>();
                    _doc_Entries.CollectionChanged += FixupDoc_Entries;
                }
                return _doc_Entries;
            }
            set
            {
                if (!ReferenceEquals(_doc_Entries, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_doc_Entries != null)
                    {
                        _doc_Entries.CollectionChanged -= FixupDoc_Entries;
                    }
                    _doc_Entries = value;
                    if (_doc_Entries != null)
                    {
                        _doc_Entries.CollectionChanged += FixupDoc_Entries;
                    }
                    OnNavigationPropertyChanged("Doc_Entries");
                }
            }
        }
        private TrackableCollection<Doc_Entries> _doc_Entries;

        /// <summary>
        /// Same lazy creation and swap rules; FixupDoc_Files links added files and only unlinks
        /// removed ones.
        /// </summary>
        [DataMember]
        public TrackableCollection<Doc_Files> Doc_Files
        {
            get
            {
                if (_doc_Files == null)
                {
                    _doc_Files = new TrackableCollection<Doc_Files>();
                    _doc_Files.CollectionChanged += FixupDoc_Files;
                }
                return _doc_Files;
            }
            set
            {
                if (!ReferenceEquals(_doc_Files, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_doc_Files != null)
                    {
                        _doc_Files.CollectionChanged -= FixupDoc_Files;
                    }
                    _doc_Files = value;
                    if (_doc_Files != null)
                    {
                        _doc_Files.CollectionChanged += FixupDoc_Files;
                    }
                    OnNavigationPropertyChanged("Doc_Files");
                }
            }
        }
        private TrackableCollection<Doc_Files> _doc_Files;

        /// <summary>
        /// Doc_IOEntries follows the plain pattern: the setter moves only the CollectionChanged
        /// subscription and sets up no cascade delete.
        /// </summary>
        [DataMember]
        public TrackableCollection<Doc_IOEntries> Doc_IOEntries
        {
            get
            {
                if (_doc_IOEntries == null)
                {
                    _doc_IOEntries = new TrackableCollection<Doc_IOEntries>();
                    _doc_IOEntries.CollectionChanged += FixupDoc_IOEntries;
                }
                return _doc_IOEntries;
            }
            set
            {
                if (!ReferenceEquals(_doc_IOEntries, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_doc_IOEntries != null)
                    {
                        _doc_IOEntries.CollectionChanged -= FixupDoc_IOEntries;
                    }
                    _doc_IOEntries = value;
                    if (_doc_IOEntries != null)
                    {
                        _doc_IOEntries.CollectionChanged += FixupDoc_IOEntries;
                    }
                    OnNavigationPropertyChanged("Doc_IOEntries");
                }
            }
        }
        private TrackableCollection<Doc_IOEntries> _doc_IOEntries;

        /// <summary>
        /// Same plain pattern as Doc_IOEntries, wired to FixupDoc_IOOrders.
        /// </summary>
        [DataMember]
        public TrackableCollection<Doc_IOOrders> Doc_IOOrders
        {
            get
            {
                if (_doc_IOOrders == null)
                {
                    _doc_IOOrders = new TrackableCollection<Doc_IOOrders>();
                    _doc_IOOrders.CollectionChanged += FixupDoc_IOOrders;
                }
                return _doc_IOOrders;
            }
            set
            {
                if (!ReferenceEquals(_doc_IOOrders, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_doc_IOOrders != null)
                    {
                        _doc_IOOrders.CollectionChanged -= FixupDoc_IOOrders;
                    }
                    _doc_IOOrders = value;
                    if (_doc_IOOrders != null)
                    {
                        _doc_IOOrders.CollectionChanged += FixupDoc_IOOrders;
                    }
                    OnNavigationPropertyChanged("Doc_IOOrders");
                }
            }
        }
        private TrackableCollection<Doc_IOOrders> _doc_IOOrders;

        /// <summary>
        /// One of the cascading collections, together with Doc_LabResults, Doc_RadiologyOrders and
        /// Doc_VitalSigns. Besides the fixup handler, every item holds a HandleCascadeDelete
        /// subscription on this document's ChangeTracker. Items added to the collection get it
        /// through FixupDoc_LabOrders, and this setter maintains it by hand for whole collections.
        /// </summary>
        [DataMember]
        public TrackableCollection<Doc_LabOrders> Doc_LabOrders
        {
            get
            {
                if (_doc_LabOrders == null)
                {
                    _doc_LabOrders = new TrackableCollection<Doc_LabOrders>();
                    _doc_LabOrders.CollectionChanged += FixupDoc_LabOrders;
                }
                return _doc_LabOrders;
            }
            set
            {
                if (!ReferenceEquals(_doc_LabOrders, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_doc_LabOrders != null)
                    {
                        _doc_LabOrders.CollectionChanged -= FixupDoc_LabOrders;
                        // Before the collection is replaced, each old item's cascade handler is
                        // detached so those items are no longer deleted when this document is.
                        foreach (Doc_LabOrders item in _doc_LabOrders)
                        {
                            ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                        }
                    }
                    // The loops in this setter run only with tracking off, since the check above
                    // throws otherwise. The subscriptions go onto the ChangeTracker object that
                    // exists at this moment.
                    _doc_LabOrders = value;
                    if (_doc_LabOrders != null)
                    {
                        _doc_LabOrders.CollectionChanged += FixupDoc_LabOrders;
                        // Items in the incoming collection are wired for cascade delete here
                        // because assigning the collection raises no CollectionChanged for items
                        // already in it.
                        foreach (Doc_LabOrders item in _doc_LabOrders)
                        {
                            ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                        }
                    }
                    OnNavigationPropertyChanged("Doc_LabOrders");
                }
            }
        }
        private TrackableCollection<Doc_LabOrders> _doc_LabOrders;

        /// <summary>
        /// Cascading like Doc_LabOrders. The setter's two loops move HandleCascadeDelete
        /// subscriptions from the items of the old collection to the items of the new one.
        /// </summary>
        [DataMember]
        public TrackableCollection<Doc_LabResults> Doc_LabResults
        {
            get
            {
                if (_doc_LabResults == null)
                {
                    _doc_LabResults = new TrackableCollection<Doc_LabResults>();
                    _doc_LabResults.CollectionChanged += FixupDoc_LabResults;
                }
                return _doc_LabResults;
            }
            set
            {
                if (!ReferenceEquals(_doc_LabResults, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_doc_LabResults != null)
                    {
                        _doc_LabResults.CollectionChanged -= FixupDoc_LabResults;
                        // Detaches cascade delete from the old lab results before the swap.
                        foreach (Doc_LabResults item in _doc_LabResults)
                        {
                            ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                        }
                    }
                    _doc_LabResults = value;
                    if (_doc_LabResults != null)
                    {
                        _doc_LabResults.CollectionChanged += FixupDoc_LabResults;
                        // Wires cascade delete for lab results already present in the assigned
                        // collection.
                        foreach (Doc_LabResults item in _doc_LabResults)
                        {
                            ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                        }
                    }
                    OnNavigationPropertyChanged("Doc_LabResults");
                }
            }
        }
        private TrackableCollection<Doc_LabResults> _doc_LabResults;

        /// <summary>
        /// Plain pattern: FixupDoc_MacroStatus links added items, and nothing is deleted when an
        /// item is removed.
        /// </summary>
        [DataMember]
        public TrackableCollection<Doc_MacroStatus> Doc_MacroStatus
        {
            get
            {
                if (_doc_MacroStatus == null)
                {
                    _doc_MacroStatus = new TrackableCollection<Doc_MacroStatus>();
                    _doc_MacroStatus.CollectionChanged += FixupDoc_MacroStatus;
                }
                return _doc_MacroStatus;
            }
            set
            {
                if (!ReferenceEquals(_doc_MacroStatus, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_doc_MacroStatus != null)
                    {
                        _doc_MacroStatus.CollectionChanged -= FixupDoc_MacroStatus;
                    }
                    _doc_MacroStatus = value;
                    if (_doc_MacroStatus != null)
                    {
                        _doc_MacroStatus.CollectionChanged += FixupDoc_MacroStatus;
                    }
                    OnNavigationPropertyChanged("Doc_MacroStatus");
                }
            }
        }
        private TrackableCollection<Doc_MacroStatus> _doc_MacroStatus;

        /// <summary>
        /// Same plain pattern, wired to FixupDoc_MedEntries.
        /// </summary>
        [DataMember]
        public TrackableCollection<Doc_MedEntries> Doc_MedEntries
        {
            get
            {
                if (_doc_MedEntries == null)
                {
                    _doc_MedEntries = new TrackableCollection<Doc_MedEntries>();
                    _doc_MedEntries.CollectionChanged += FixupDoc_MedEntries;
                }
                return _doc_MedEntries;
            }
            set
            {
                if (!ReferenceEquals(_doc_MedEntries, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_doc_MedEntries != null)
                    {
                        _doc_MedEntries.CollectionChanged -= FixupDoc_MedEntries;
                    }
                    _doc_MedEntries = value;
                    if (_doc_MedEntries != null)
                    {
                        _doc_MedEntries.CollectionChanged += FixupDoc_MedEntries;
                    }
                    OnNavigationPropertyChanged("Doc_MedEntries");
                }
            }
        }
        private TrackableCollection<Doc_MedEntries> _doc_MedEntries;

        /// <summary>
        /// Same plain pattern, wired to FixupDoc_MedOrders. Unlike lab and radiology orders, a
        /// removed medication order is not marked deleted.
        /// </summary>
        [DataMember]
        public TrackableCollection<Doc_MedOrders> Doc_MedOrders
        {
            get
            {
                if (_doc_MedOrders == null)
                {
                    _doc_MedOrders = new TrackableCollection<Doc_MedOrders>();
                    _doc_MedOrders.CollectionChanged += FixupDoc_MedOrders;
                }
                return _doc_MedOrders;
            }
            set
            {
                if (!ReferenceEquals(_doc_MedOrders, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_doc_MedOrders != null)
                    {
                        _doc_MedOrders.CollectionChanged -= FixupDoc_MedOrders;
                    }
                    _doc_MedOrders = value;
                    if (_doc_MedOrders != null)
                    {
                        _doc_MedOrders.CollectionChanged += FixupDoc_MedOrders;
                    }
                    OnNavigationPropertyChanged("Doc_MedOrders");
                }
            }
        }
        private TrackableCollection<Doc_MedOrders> _doc_MedOrders;

        /// <summary>
        /// Doc_Problems is not among GetDocument's Include paths. A document loaded there shows an
        /// empty collection here, created by this getter.
        /// </summary>
        [DataMember]
        public TrackableCollection<Doc_Problems> Doc_Problems
        {
            get
            {
                if (_doc_Problems == null)
                {
                    _doc_Problems = new TrackableCollection<Doc_Problems>();
                    _doc_Problems.CollectionChanged += FixupDoc_Problems;
                }
                return _doc_Problems;
            }
            set
            {
                if (!ReferenceEquals(_doc_Problems, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_doc_Problems != null)
                    {
                        _doc_Problems.CollectionChanged -= FixupDoc_Problems;
                    }
                    _doc_Problems = value;
                    if (_doc_Problems != null)
                    {
                        _doc_Problems.CollectionChanged += FixupDoc_Problems;
                    }
                    OnNavigationPropertyChanged("Doc_Problems");
                }
            }
        }
        private TrackableCollection<Doc_Problems> _doc_Problems;

        /// <summary>
        /// Same plain pattern, wired to FixupDoc_ProcCodes.
        /// </summary>
        [DataMember]
        public TrackableCollection<Doc_ProcCodes> Doc_ProcCodes
        {
            get
            {
                if (_doc_ProcCodes == null)
                {
                    _doc_ProcCodes = new TrackableCollection<Doc_ProcCodes>();
                    _doc_ProcCodes.CollectionChanged += FixupDoc_ProcCodes;
                }
                return _doc_ProcCodes;
            }
            set
            {
                if (!ReferenceEquals(_doc_ProcCodes, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_doc_ProcCodes != null)
                    {
                        _doc_ProcCodes.CollectionChanged -= FixupDoc_ProcCodes;
                    }
                    _doc_ProcCodes = value;
                    if (_doc_ProcCodes != null)
                    {
                        _doc_ProcCodes.CollectionChanged += FixupDoc_ProcCodes;
                    }
                    OnNavigationPropertyChanged("Doc_ProcCodes");
                }
            }
        }
        private TrackableCollection<Doc_ProcCodes> _doc_ProcCodes;

        /// <summary>
        /// Cascading collection. Its setter, like the lab ones, moves HandleCascadeDelete
        /// subscriptions along with the collection itself.
        /// </summary>
        [DataMember]
        public TrackableCollection<Doc_RadiologyOrders> Doc_RadiologyOrders
        {
            get
            {
                if (_doc_RadiologyOrders == null)
                {
                    _doc_RadiologyOrders = new TrackableCollection<Doc_RadiologyOrders>();
                    _doc_RadiologyOrders.CollectionChanged += FixupDoc_RadiologyOrders;
                }
                return _doc_RadiologyOrders;
            }
            set
            {
                if (!ReferenceEquals(_doc_RadiologyOrders, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_doc_RadiologyOrders != null)
                    {
                        _doc_RadiologyOrders.CollectionChanged -= FixupDoc_RadiologyOrders;
                        // Detaches cascade delete from the old radiology orders before the swap.
                        foreach (Doc_RadiologyOrders item in _doc_RadiologyOrders)
                        {
                            ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                        }
                    }
                    _doc_RadiologyOrders = value;
                    if (_doc_RadiologyOrders != null)
                    {
                        _doc_RadiologyOrders.CollectionChanged += FixupDoc_RadiologyOrders;
                        // Wires cascade delete for radiology orders already present in the
                        // assigned collection.
                        foreach (Doc_RadiologyOrders item in _doc_RadiologyOrders)
                        {
                            ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                        }
                    }
                    OnNavigationPropertyChanged("Doc_RadiologyOrders");
                }
            }
        }
        private TrackableCollection<Doc_RadiologyOrders> _doc_RadiologyOrders;

        /// <summary>
        /// Plain pattern: removing a signature from this collection unlinks it and records the
        /// removal only.
        /// </summary>
        [DataMember]
        public TrackableCollection<Doc_Signatures> Doc_Signatures
        {
            get
            {
                if (_doc_Signatures == null)
                {
                    _doc_Signatures = new TrackableCollection<Doc_Signatures>();
                    _doc_Signatures.CollectionChanged += FixupDoc_Signatures;
                }
                return _doc_Signatures;
            }
            set
            {
                if (!ReferenceEquals(_doc_Signatures, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_doc_Signatures != null)
                    {
                        _doc_Signatures.CollectionChanged -= FixupDoc_Signatures;
                    }
                    _doc_Signatures = value;
                    if (_doc_Signatures != null)
                    {
                        _doc_Signatures.CollectionChanged += FixupDoc_Signatures;
                    }
                    OnNavigationPropertyChanged("Doc_Signatures");
                }
            }
        }
        private TrackableCollection<Doc_Signatures> _doc_Signatures;

        /// <summary>
        /// Plain pattern; Doc_SnapShots is also not loaded by GetDocument.
        /// </summary>
        [DataMember]
        public TrackableCollection<Doc_SnapShots> Doc_SnapShots
        {
            get
            {
                if (_doc_SnapShots == null)
                {
                    _doc_SnapShots = new TrackableCollection<Doc_SnapShots>();
                    _doc_SnapShots.CollectionChanged += FixupDoc_SnapShots;
                }
                return _doc_SnapShots;
            }
            set
            {
                if (!ReferenceEquals(_doc_SnapShots, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_doc_SnapShots != null)
                    {
                        _doc_SnapShots.CollectionChanged -= FixupDoc_SnapShots;
                    }
                    _doc_SnapShots = value;
                    if (_doc_SnapShots != null)
                    {
                        _doc_SnapShots.CollectionChanged += FixupDoc_SnapShots;
                    }
                    OnNavigationPropertyChanged("Doc_SnapShots");
                }
            }
        }
        private TrackableCollection<Doc_SnapShots> _doc_SnapShots;

        /// <summary>
        /// Plain pattern, wired to FixupDoc_Staffs.
        /// </summary>
        [DataMember]
        public TrackableCollection<Doc_Staffs> Doc_Staffs
        {
            get
            {
                if (_doc_Staffs == null)
                {
                    _doc_Staffs = new TrackableCollection<Doc_Staffs>();
                    _doc_Staffs.CollectionChanged += FixupDoc_Staffs;
                }
                return _doc_Staffs;
            }
            set
            {
                if (!ReferenceEquals(_doc_Staffs, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_doc_Staffs != null)
                    {
                        _doc_Staffs.CollectionChanged -= FixupDoc_Staffs;
                    }
                    _doc_Staffs = value;
                    if (_doc_Staffs != null)
                    {
                        _doc_Staffs.CollectionChanged += FixupDoc_Staffs;
                    }
                    OnNavigationPropertyChanged("Doc_Staffs");
                }
            }
        }
        private TrackableCollection<Doc_Staffs> _doc_Staffs;

        /// <summary>
        /// The fourth cascading collection, with the same subscription handling as Doc_LabOrders.
        /// </summary>
        [DataMember]
        public TrackableCollection<Doc_VitalSigns> Doc_VitalSigns
        {
            get
            {
                if (_doc_VitalSigns == null)
                {
                    _doc_VitalSigns = new TrackableCollection<Doc_VitalSigns>();
                    _doc_VitalSigns.CollectionChanged += FixupDoc_VitalSigns;
                }
                return _doc_VitalSigns;
            }
            set
            {
                if (!ReferenceEquals(_doc_VitalSigns, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_doc_VitalSigns != null)
                    {
                        _doc_VitalSigns.CollectionChanged -= FixupDoc_VitalSigns;
                        // Detaches cascade delete from the old vital signs before the collection
                        // is swapped.
                        foreach (Doc_VitalSigns item in _doc_VitalSigns)
                        {
                            ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                        }
                    }
                    _doc_VitalSigns = value;
                    if (_doc_VitalSigns != null)
                    {
                        _doc_VitalSigns.CollectionChanged += FixupDoc_VitalSigns;
                        // Items already in the new collection raise no add event, so their cascade
                        // handlers are attached directly.
                        foreach (Doc_VitalSigns item in _doc_VitalSigns)
                        {
                            ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                        }
                    }
                    OnNavigationPropertyChanged("Doc_VitalSigns");
                }
            }
        }
        private TrackableCollection<Doc_VitalSigns> _doc_VitalSigns;

        /// <summary>
        /// Assigning a type runs FixupDocumentType, which copies the type's id into DocumentTypeID.
        /// That setter sees a matching reference and keeps it, so the pair ends consistent without
        /// any clearing.
        /// </summary>
        [DataMember]
        public DocumentType DocumentType
        {
            get { return _documentType; }
            set
            {
                if (!ReferenceEquals(_documentType, value))
                {
                    var previousValue = _documentType;
                    _documentType = value;
                    FixupDocumentType(previousValue);
                    OnNavigationPropertyChanged("DocumentType");
                }
            }
        }
        private DocumentType _documentType;

        /// <summary>
        /// Reference comparison: assigning a different Patient object that carries the same
        /// PatientGUID still runs the full fixup and moves the document between the two objects'
        /// Documents collections.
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

        /// <summary>
        /// Clearing this reference also nulls PatientVisitGUID through FixupPatientVisit, because
        /// the setter calls it without skipKeys and so uses the default of false.
        /// </summary>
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

        #endregion

        #region ChangeTracking

        /// <summary>
        /// Unchanged becomes Modified, and Modified stays Modified. The condition reads only State,
        /// not ChangeTrackingEnabled, so the State assignment is made on untracked objects too.
        /// </summary>
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // Added and Deleted states are kept; moving to Modified from them would make an insert
            // or a delete into an update.
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                // Handlers run synchronously with this document as sender, after the state update
                // above.
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Navigation changes raise the notification but do not mark the document Modified; the
        /// related key property setter does that when the foreign key actually changes.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            // Called by the reference and collection setters only after their fixup has finished,
            // so handlers observe the relationship already rewired.
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Explicit interface implementation: the event is reachable only through an
        /// INotifyPropertyChanged reference, which is how data-binding code subscribes. Handlers
        /// are stored in the private _propertyChanged event.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { _propertyChanged += value; } remove { _propertyChanged -= value; } }
        private event PropertyChangedEventHandler _propertyChanged;
        /// <summary>
        /// Backing field for ChangeTracker; it stays null until the getter or the serializer
        /// supplies a tracker.
        /// </summary>
        private ObjectChangeTracker _changeTracker;

        /// <summary>
        /// Serialized with the entity so state and original values survive transfer between tiers;
        /// a replacement tracker gets the delete handler moved over to it.
        /// </summary>
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Created on first use, so ChangeTracker is never null; the new tracker starts
                // with tracking off.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    // The document listens to its own tracker so that a move to Deleted can run
                    // ClearNavigationProperties.
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The handler is detached from the outgoing tracker so its state changes no longer
                // clear this document's links.
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                // Only HandleObjectStateChanging moves to the new tracker. The HandleCascadeDelete
                // subscriptions made for cascading child items stay on the outgoing tracker
                // object. Assigning null is allowed, and the next read then builds and subscribes
                // a fresh tracker.
                _changeTracker = value;
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
            }
        }

        /// <summary>
        /// A deleted document drops every navigation link, which through the fixup handlers removes
        /// it from its parents' collections and empties its own child collections, so the deletion
        /// cascades to the four collections that carry HandleCascadeDelete.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // Only the transition to Deleted is handled; other state changes leave the
            // relationships alone.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// True only between OnDeserializing and OnDeserialized; while set, setters and fixups skip
        /// relationship work because the serializer restores both ends of each link.
        /// </summary>
        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // Set before the serializer writes any member, so every setter and fixup it triggers
            // sees the flag.
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // The flag is cleared first, so the first change after deserialization already goes
            // through the normal fixup path.
            IsDeserializing = false;
            // Tracking is turned on once the whole object is restored, so values set by the
            // serializer are not recorded as changes.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Clearing the child collections raises CollectionChanged with their removed items, so
        /// each child has its Document link cleared and, for the cascading collections, gets marked
        /// deleted.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            // Each reference is cleared through its setter, so the matching Fixup method runs and
            // removes this document from that parent's Documents. Of the four, only PatientVisit
            // also nulls its key; ApplicationID, DocumentTypeID and PatientGUID keep their values.
            Application = null;
            // Collections are cleared through their getters, so a collection that was never
            // created is built empty here and clearing it does nothing.
            Doc_Addendums.Clear();
            Doc_Audits.Clear();
            Doc_DxCodes.Clear();
            Doc_Entries.Clear();
            Doc_Files.Clear();
            Doc_IOEntries.Clear();
            Doc_IOOrders.Clear();
            Doc_LabOrders.Clear();
            Doc_LabResults.Clear();
            Doc_MacroStatus.Clear();
            Doc_MedEntries.Clear();
            Doc_MedOrders.Clear();
            Doc_Problems.Clear();
            Doc_ProcCodes.Clear();
            Doc_RadiologyOrders.Clear();
            Doc_Signatures.Clear();
            Doc_SnapShots.Clear();
            Doc_Staffs.Clear();
            Doc_VitalSigns.Clear();
            DocumentType = null;
            Patient = null;
            PatientVisit = null;
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// Keeps both ends of the relationship in step: the document leaves the old application's
        /// collection, joins the new one and takes its id. Setting Application to null leaves
        /// ApplicationID unchanged.
        /// </summary>
        private void FixupApplication(Application previousValue)
        {
            // Skipped while deserializing, since the serializer already restores both sides and
            // the collections may still be partly built.
            if (IsDeserializing)
            {
                return;
            }

            // The Contains checks stop the fixup from adding or removing twice when the other
            // side's own fixup calls back into this one.
            if (previousValue != null && previousValue.Documents.Contains(this))
            {
                previousValue.Documents.Remove(this);
            }

            if (Application != null)
            {
                if (!Application.Documents.Contains(this))
                {
                    Application.Documents.Add(this);
                }

                // Example: linking an application whose ApplicationID is 3 runs the ApplicationID
                // setter with 3. Because Application.ApplicationID equals 3, that setter keeps the
                // reference, passes the old id to RecordOriginalValue and stores 3.
                ApplicationID = Application.ApplicationID;
            }
            // Original-value bookkeeping is keyed by property name. For example, if the stored
            // original is application A and the reference is set back to A, the entry is removed;
            // any other change passes previousValue to RecordOriginalValue.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Setting the reference back to its recorded original cancels the change, so the
                // entry is removed instead of keeping a no-op original.
                if (ChangeTracker.OriginalValues.ContainsKey("Application")
                    && (ChangeTracker.OriginalValues["Application"] == Application))
                {
                    ChangeTracker.OriginalValues.Remove("Application");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Application", previousValue);
                }
                // A newly linked application starts tracking too, so its later changes are
                // recorded along with this document's.
                if (Application != null && !Application.ChangeTracker.ChangeTrackingEnabled)
                {
                    // StartTracking is called only when the related application is not tracking
                    // yet, so an application that is already tracking is not started again.
                    Application.StartTracking();
                }
            }
        }

        /// <summary>
        /// Same fixup as for Application: move the document between type collections and copy
        /// DocumentTypeID; clearing the type leaves the id unchanged.
        /// </summary>
        private void FixupDocumentType(DocumentType previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Documents.Contains(this))
            {
                previousValue.Documents.Remove(this);
            }

            if (DocumentType != null)
            {
                if (!DocumentType.Documents.Contains(this))
                {
                    DocumentType.Documents.Add(this);
                }

                // The key is written after the reference is set, so the DocumentTypeID setter sees
                // a matching reference. Example: linking a type with id 5 while the key is 2
                // passes 2 to RecordOriginalValue, keeps the reference and stores 5.
                DocumentTypeID = DocumentType.DocumentTypeID;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("DocumentType")
                    && (ChangeTracker.OriginalValues["DocumentType"] == DocumentType))
                {
                    ChangeTracker.OriginalValues.Remove("DocumentType");
                }
                else
                {
                    // Passes the reference held before the change; when it was null, null is what
                    // gets recorded.
                    ChangeTracker.RecordOriginalValue("DocumentType", previousValue);
                }
                if (DocumentType != null && !DocumentType.ChangeTracker.ChangeTrackingEnabled)
                {
                    DocumentType.StartTracking();
                }
            }
        }

        /// <summary>
        /// Same fixup as for Application; PatientGUID is not nullable, so clearing Patient leaves
        /// the old GUID in place.
        /// </summary>
        private void FixupPatient(Patient previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Documents.Contains(this))
            {
                previousValue.Documents.Remove(this);
            }

            if (Patient != null)
            {
                if (!Patient.Documents.Contains(this))
                {
                    Patient.Documents.Add(this);
                }

                // Linking a patient copies its GUID. If the GUID already equals PatientGUID, the
                // setter's equality check skips the key write, so the document is not marked
                // Modified through the key.
                PatientGUID = Patient.PatientGUID;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Patient")
                    && (ChangeTracker.OriginalValues["Patient"] == Patient))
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
        /// Unlike the other references this key is nullable, so clearing PatientVisit also clears
        /// PatientVisitGUID unless skipKeys is true.
        /// </summary>
        private void FixupPatientVisit(PatientVisit previousValue, bool skipKeys = false)
        {
            // The PatientVisit setter calls this without skipKeys, so on that path the key is
            // always cleared together with the reference.
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Documents.Contains(this))
            {
                previousValue.Documents.Remove(this);
            }

            if (PatientVisit != null)
            {
                if (!PatientVisit.Documents.Contains(this))
                {
                    PatientVisit.Documents.Add(this);
                }

                // The key is copied from the new visit; the nested setter sees the matching
                // reference and keeps it.
                PatientVisitGUID = PatientVisit.PatientVisitGUID;
            }
            else if (!skipKeys)
            {
                // Setting the key to null runs the PatientVisitGUID setter, which records the
                // original value and marks the document Modified.
                PatientVisitGUID = null;
            }

            // This bookkeeping runs after the key change above. The old key has already gone to
            // the tracker through the PatientVisitGUID setter, and the old reference is handled
            // here.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("PatientVisit")
                    && (ChangeTracker.OriginalValues["PatientVisit"] == PatientVisit))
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
        /// Keeps each addendum's Document pointing at this document as items are added or removed;
        /// the same pattern repeats for the other child collections.
        /// </summary>
        private void FixupDoc_Addendums(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any collection event during deserialization is ignored, so items added by the
            // serializer are not linked or recorded by this handler.
            if (IsDeserializing)
            {
                return;
            }

            // For a Replace, such as an indexer assignment, NewItems and OldItems are both filled,
            // so the new item is linked before the old one is unlinked. A Reset event that carries
            // no item lists does nothing in this handler.
            if (e.NewItems != null)
            {
                foreach (Doc_Addendums item in e.NewItems)
                {
                    // Setting the back reference runs the child's own fixup, which finds the item
                    // already in this collection and does not add it again.
                    item.Document = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // A child joining a tracked parent starts tracking, so its state is
                        // recorded with the rest of the graph.
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        // Recorded only while this document is tracking; an addition made with
                        // tracking off is not recorded by this handler.
                        ChangeTracker.RecordAdditionToCollectionProperties("Doc_Addendums", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Doc_Addendums item in e.OldItems)
                {
                    // Only a back reference that still points here is cleared; an item already
                    // moved to another document keeps its new parent.
                    if (ReferenceEquals(item.Document, this))
                    {
                        item.Document = null;
                    }
                    // The removal is recorded so the tracker can send the unlinking; for this
                    // collection the child is not deleted.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Doc_Addendums", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same handler shape as FixupDoc_Addendums. An added audit is pointed at this document
        /// and, if this document is tracking, starts tracking and is recorded. A removed audit is
        /// unlinked and recorded but not marked deleted.
        /// </summary>
        private void FixupDoc_Audits(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Doc_Audits item in e.NewItems)
                {
                    item.Document = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Doc_Audits", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Doc_Audits item in e.OldItems)
                {
                    if (ReferenceEquals(item.Document, this))
                    {
                        item.Document = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Doc_Audits", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same shape for Doc_DxCodes; removing a code from a tracked document records the removal
        /// without marking the item deleted.
        /// </summary>
        private void FixupDoc_DxCodes(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Doc_DxCodes item in e.NewItems)
                {
                    item.Document = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Doc_DxCodes", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Doc_DxCodes item in e.OldItems)
                {
                    if (ReferenceEquals(item.Document, this))
                    {
                        item.Document = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Doc_DxCodes", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same shape for Doc_Entries. The sender parameter is unused because each handler is
        /// attached to exactly one collection property.
        /// </summary>
        private void FixupDoc_Entries(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Doc_Entries item in e.NewItems)
                {
                    // The back reference is set whether or not tracking is on, so relationships
                    // stay in step in untracked graphs too.
                    item.Document = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Doc_Entries", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Doc_Entries item in e.OldItems)
                {
                    if (ReferenceEquals(item.Document, this))
                    {
                        item.Document = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Doc_Entries", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same shape for Doc_Files; only the property name passed to the tracker differs.
        /// </summary>
        private void FixupDoc_Files(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Doc_Files item in e.NewItems)
                {
                    item.Document = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Doc_Files", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Doc_Files item in e.OldItems)
                {
                    if (ReferenceEquals(item.Document, this))
                    {
                        item.Document = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Doc_Files", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same shape for Doc_IOEntries.
        /// </summary>
        private void FixupDoc_IOEntries(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Doc_IOEntries item in e.NewItems)
                {
                    item.Document = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Doc_IOEntries", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Doc_IOEntries item in e.OldItems)
                {
                    if (ReferenceEquals(item.Document, this))
                    {
                        item.Document = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Doc_IOEntries", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same shape for Doc_IOOrders. A removal only unlinks and records; the order's own state
        /// is left as it was.
        /// </summary>
        private void FixupDoc_IOOrders(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Doc_IOOrders item in e.NewItems)
                {
                    item.Document = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Doc_IOOrders", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Doc_IOOrders item in e.OldItems)
                {
                    if (ReferenceEquals(item.Document, this))
                    {
                        item.Document = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Doc_IOOrders", item);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the plain handlers, removal here can change the child's own state. Taking a lab
        /// order out of a tracked document is enough to pass it to MarkAsDeleted.
        /// </summary>
        private void FixupDoc_LabOrders(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Doc_LabOrders item in e.NewItems)
                {
                    item.Document = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Doc_LabOrders", item);
                    }
                    // Subscribed whether or not tracking is on, so that marking this document
                    // deleted later cascades to every lab order in the collection; the matching
                    // unsubscribe on removal keeps a detached item from being deleted with its
                    // former parent.
                    ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                }
            }

            if (e.OldItems != null)
            {
                foreach (Doc_LabOrders item in e.OldItems)
                {
                    if (ReferenceEquals(item.Document, this))
                    {
                        item.Document = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Doc_LabOrders", item);
                        // Only children already persisted are marked deleted; an item still in the
                        // Added state was never saved, so removing it from the collection is
                        // enough and no delete is sent.
                        if (item.ChangeTracker.State != ObjectState.Added)
                        {
                            item.MarkAsDeleted();
                        }
                    }
                    // Unsubscribed outside the tracking check so it always mirrors the
                    // subscription made on add, whatever the tracking state was at either time.
                    ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                }
            }
        }

        /// <summary>
        /// Mirrors FixupDoc_LabOrders: a lab result removed while tracking is on, and not in the
        /// Added state, is passed to MarkAsDeleted.
        /// </summary>
        private void FixupDoc_LabResults(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Doc_LabResults item in e.NewItems)
                {
                    item.Document = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Doc_LabResults", item);
                    }
                    // The lab results collection cascades deletes from this document, like lab
                    // orders, radiology orders and vital signs; the other child collections do
                    // not.
                    ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                }
            }

            if (e.OldItems != null)
            {
                foreach (Doc_LabResults item in e.OldItems)
                {
                    if (ReferenceEquals(item.Document, this))
                    {
                        item.Document = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Doc_LabResults", item);
                        // Only lab results that are not still in the Added state get marked
                        // deleted; an unsaved item is simply dropped.
                        if (item.ChangeTracker.State != ObjectState.Added)
                        {
                            item.MarkAsDeleted();
                        }
                    }
                    // Worked case: add and then remove an unsaved lab result with tracking on. The
                    // add subscribes it, the removal records it and skips MarkAsDeleted because
                    // its state is Added, and this line unsubscribes it, leaving no handler
                    // behind.
                    ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                }
            }
        }

        /// <summary>
        /// Same plain shape for Doc_MacroStatus.
        /// </summary>
        private void FixupDoc_MacroStatus(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Doc_MacroStatus item in e.NewItems)
                {
                    item.Document = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Doc_MacroStatus", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Doc_MacroStatus item in e.OldItems)
                {
                    if (ReferenceEquals(item.Document, this))
                    {
                        item.Document = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Doc_MacroStatus", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same plain shape for Doc_MedEntries.
        /// </summary>
        private void FixupDoc_MedEntries(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Doc_MedEntries item in e.NewItems)
                {
                    item.Document = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Doc_MedEntries", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Doc_MedEntries item in e.OldItems)
                {
                    if (ReferenceEquals(item.Document, this))
                    {
                        item.Document = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Doc_MedEntries", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same plain shape for Doc_MedOrders; no cascade subscription is made here.
        /// </summary>
        private void FixupDoc_MedOrders(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Doc_MedOrders item in e.NewItems)
                {
                    item.Document = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Doc_MedOrders", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Doc_MedOrders item in e.OldItems)
                {
                    if (ReferenceEquals(item.Document, this))
                    {
                        item.Document = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Doc_MedOrders", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same plain shape for Doc_Problems.
        /// </summary>
        private void FixupDoc_Problems(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Doc_Problems item in e.NewItems)
                {
                    item.Document = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Doc_Problems", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Doc_Problems item in e.OldItems)
                {
                    if (ReferenceEquals(item.Document, this))
                    {
                        item.Document = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Doc_Problems", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same plain shape for Doc_ProcCodes.
        /// </summary>
        private void FixupDoc_ProcCodes(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Doc_ProcCodes item in e.NewItems)
                {
                    item.Document = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Doc_ProcCodes", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Doc_ProcCodes item in e.OldItems)
                {
                    if (ReferenceEquals(item.Document, this))
                    {
                        item.Document = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Doc_ProcCodes", item);
                    }
                }
            }
        }

        /// <summary>
        /// Cascading handler for radiology orders, matching the lab handlers step for step.
        /// </summary>
        private void FixupDoc_RadiologyOrders(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Doc_RadiologyOrders item in e.NewItems)
                {
                    item.Document = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Doc_RadiologyOrders", item);
                    }
                    // Subscribed on every add, even with tracking off. Adding the same item object
                    // twice subscribes it twice, and each removal takes off one of those
                    // subscriptions.
                    ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                }
            }

            if (e.OldItems != null)
            {
                foreach (Doc_RadiologyOrders item in e.OldItems)
                {
                    if (ReferenceEquals(item.Document, this))
                    {
                        item.Document = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Doc_RadiologyOrders", item);
                        // Removing a radiology order from a tracked document deletes it unless it
                        // was added and never saved.
                        if (item.ChangeTracker.State != ObjectState.Added)
                        {
                            item.MarkAsDeleted();
                        }
                    }
                    // Runs for every removed item, tracked or not, to balance the subscription
                    // made on add.
                    ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                }
            }
        }

        /// <summary>
        /// Same plain shape for Doc_Signatures: removal unlinks and records only.
        /// </summary>
        private void FixupDoc_Signatures(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Doc_Signatures item in e.NewItems)
                {
                    item.Document = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Doc_Signatures", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Doc_Signatures item in e.OldItems)
                {
                    if (ReferenceEquals(item.Document, this))
                    {
                        item.Document = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Doc_Signatures", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same plain shape for Doc_SnapShots.
        /// </summary>
        private void FixupDoc_SnapShots(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Doc_SnapShots item in e.NewItems)
                {
                    item.Document = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Doc_SnapShots", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Doc_SnapShots item in e.OldItems)
                {
                    if (ReferenceEquals(item.Document, this))
                    {
                        item.Document = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Doc_SnapShots", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same plain shape for Doc_Staffs.
        /// </summary>
        private void FixupDoc_Staffs(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Doc_Staffs item in e.NewItems)
                {
                    item.Document = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Doc_Staffs", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Doc_Staffs item in e.OldItems)
                {
                    if (ReferenceEquals(item.Document, this))
                    {
                        item.Document = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Doc_Staffs", item);
                    }
                }
            }
        }

        /// <summary>
        /// Cascading handler for vital signs, the last of the four that pair cascade subscriptions
        /// with MarkAsDeleted on removal.
        /// </summary>
        private void FixupDoc_VitalSigns(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Doc_VitalSigns item in e.NewItems)
                {
                    item.Document = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Doc_VitalSigns", item);
                    }
                    // The subscription goes onto this document's current ChangeTracker, which the
                    // getter creates here if it did not exist yet.
                    ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                }
            }

            if (e.OldItems != null)
            {
                foreach (Doc_VitalSigns item in e.OldItems)
                {
                    if (ReferenceEquals(item.Document, this))
                    {
                        item.Document = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Doc_VitalSigns", item);
                        // Removing a vital sign from a tracked document deletes it unless it is
                        // still in the Added state.
                        if (item.ChangeTracker.State != ObjectState.Added)
                        {
                            item.MarkAsDeleted();
                        }
                    }
                    // Unsubscribing balances the add-time subscription. A tracker assigned to this
                    // document after the item was added never held that subscription, so removing
                    // from it has no effect.
                    ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                }
            }
        }

        #endregion
    }
}
