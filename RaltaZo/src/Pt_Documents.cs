/*
 * Holds one document record tied to a patient and a document type, and keeps each foreign-key
 * value in step with its navigation object while reporting edits to a per-object change tracker.
 * Setting a navigation property stores the reference first. A fixup method then moves this object
 * between the related objects' Pt_Documents collections, copies the related key into the
 * foreign-key property and records the prior reference as an original value. Changes to primitive
 * properties mark the tracker Modified, and a switch to Deleted clears both navigation properties.
 * Deserialization suspends fixup and turns tracking on once it finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RaltaZo
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// IsReference makes the serializer keep object identity, so a patient shared by several
    /// documents is written and read back as a single instance; the KnownType entries name the
    /// related Patient and DocumentType types to the serializer.
    /// </summary>
    [KnownType(typeof(Patient))]
    [DataContract(IsReference=true)]
    [KnownType(typeof(DocumentType))]
    public class Pt_Documents : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// Key property. Once tracking is on and the state is anything but Added, assigning a
        /// different GUID throws InvalidOperationException. Reassigning the current value passes
        /// because the inequality test runs first, and an untracked object can take any value.
        /// </summary>
        [DataMember]
        public System.Guid Pt_DocumentGUID
        {
            get { return _pt_DocumentGUID; }
            set
            {
                if (_pt_DocumentGUID != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Pt_DocumentGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _pt_DocumentGUID = value;
                    OnPropertyChanged("Pt_DocumentGUID");
                }
            }
        }
        private System.Guid _pt_DocumentGUID;
    
        /// <summary>
        /// The old GUID is recorded before the change. Outside deserialization, a loaded Patient
        /// whose PatientGUID differs is detached first, and its fixup takes this document out of
        /// that patient's collection. A matching Patient is kept, which is what lets FixupPatient
        /// write the patient's key back here without undoing its own assignment.
        /// </summary>
        [DataMember]
        public System.Guid PatientGUID
        {
            get { return _patientGUID; }
            set
            {
                if (_patientGUID != value)
                {
                    ChangeTracker.RecordOriginalValue("PatientGUID", _patientGUID);
                    if (!IsDeserializing)
                    {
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
    
        /// <summary>
        /// Example: assigning 7 while DocumentType holds a type with ID 3 sets DocumentType to null
        /// and then stores 7. Assigning 3 keeps the object.
        /// </summary>
        [DataMember]
        public int DocumentTypeID
        {
            get { return _documentTypeID; }
            set
            {
                if (_documentTypeID != value)
                {
                    ChangeTracker.RecordOriginalValue("DocumentTypeID", _documentTypeID);
                    if (!IsDeserializing)
                    {
                        if (this.DocumentType != null && this.DocumentType.DocumentTypeID != value)
                        {
                            this.DocumentType = null;
                        }
                    }
                    _documentTypeID = value;
                    OnPropertyChanged("DocumentTypeID");
                }
            }
        }
        private int _documentTypeID;
    
        /// <summary>
        /// Arrays compare by reference. A new array with identical bytes still counts as a change
        /// and marks the object Modified, while editing the current array's elements raises
        /// nothing.
        /// </summary>
        [DataMember]
        public byte[] BinaryValue
        {
            get { return _binaryValue; }
            set
            {
                if (_binaryValue != value)
                {
                    _binaryValue = value;
                    OnPropertyChanged("BinaryValue");
                }
            }
        }
        private byte[] _binaryValue;
    
        [DataMember]
        public string Text
        {
            get { return _text; }
            set
            {
                if (_text != value)
                {
                    _text = value;
                    OnPropertyChanged("Text");
                }
            }
        }
        private string _text;
    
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
        /// Equality here is by reference. The old reference is kept so the fixup can detach from
        /// it. The notification leaves the object state alone, because the relationship change is
        /// recorded as an original value inside the fixup instead.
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
        /// The tracker moves to Modified unless it is Added or Deleted, so a new object stays new
        /// and a deleted one stays deleted. Reading ChangeTracker here creates a tracker if none
        /// exists yet.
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
    
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;

        #endregion

        #region ChangeTracking
    
        /// <summary>
        /// The tracker is created lazily and subscribed to HandleObjectStateChanging. The setter
        /// moves that subscription from the old tracker to the new one, so only the current tracker
        /// can trigger clearing. After a null assignment, the next read builds a fresh tracker.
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
        private ObjectChangeTracker _changeTracker;
    
        /// <summary>
        /// Both navigation properties are nulled, and their fixups remove this document from the
        /// related collections. PatientGUID and DocumentTypeID keep their values, because the
        /// fixups copy keys only from a non-null object.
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
        /// By the time this runs, the field already holds the new reference. The Contains checks
        /// keep this document from being added twice. Copying DocumentTypeID afterwards does not
        /// clear DocumentType again, because the IDs now match.
        /// </summary>
        private void FixupDocumentType(DocumentType previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_Documents.Contains(this))
            {
                previousValue.Pt_Documents.Remove(this);
            }
    
            if (DocumentType != null)
            {
                if (!DocumentType.Pt_Documents.Contains(this))
                {
                    DocumentType.Pt_Documents.Add(this);
                }
                DocumentTypeID = DocumentType.DocumentTypeID;
            }
            // If the recorded original is the very reference now assigned, the change has been
            // undone and the entry is dropped; otherwise the previous reference is recorded. For
            // example, if null was recorded when type A was assigned, assigning null again removes
            // the entry. A newly linked type that is not tracking is started.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("DocumentType")
                    && (ChangeTracker.OriginalValues["DocumentType"] == DocumentType))
                {
                    ChangeTracker.OriginalValues.Remove("DocumentType");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("DocumentType", previousValue);
                }
                if (DocumentType != null && !DocumentType.ChangeTracker.ChangeTrackingEnabled)
                {
                    DocumentType.StartTracking();
                }
            }
        }
    
        private void FixupPatient(Patient previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_Documents.Contains(this))
            {
                previousValue.Pt_Documents.Remove(this);
            }
    
            if (Patient != null)
            {
                if (!Patient.Pt_Documents.Contains(this))
                {
                    Patient.Pt_Documents.Add(this);
                }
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

        #endregion

        #region Serialization
    
        /// <summary>
        /// While this flag is set, the foreign-key setters keep their navigation objects and both
        /// fixups return at once, so serialized values are taken as they are without editing
        /// related collections.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        /// <summary>
        /// Once members are read, tracking is enabled. From then on, key changes throw unless the
        /// state is Added.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
        protected bool IsDeserializing { get; private set; }

        #endregion
    
        #region ClearNavigationProperites

        /// <summary>
        /// Nulls go through the properties so each fixup runs and detaches this object.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            DocumentType = null;
            Patient = null;
        }

        #endregion
    }
}
