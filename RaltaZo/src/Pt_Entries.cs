/*
 * Holds one patient entry that points to an entry definition, an optional enumerated value and a
 * patient, and carries string, date, numeric and period fields plus audit data. Each navigation
 * property and its key are kept in step. Assigning an object runs a fixup that updates the related
 * object's Pt_Entries collection, copies its key here and records the previous reference in the
 * change tracker. Assigning a key that disagrees with the loaded object drops that object.
 * Primitive edits mark the tracker Modified and raise PropertyChanged. A move to Deleted clears
 * all three navigation properties, and deserialization skips fixup until it completes and then
 * enables tracking.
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
    /// IsReference preserves shared instances across serialization, so one patient or entry
    /// definition referenced by many entries stays one object; the KnownType entries list the three
    /// related types for the serializer.
    /// </summary>
    [KnownType(typeof(Entry))]
    [DataContract(IsReference=true)]
    [KnownType(typeof(EnumValue))]
    [KnownType(typeof(Patient))]
    public class Pt_Entries : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// Key property. A different value is refused with InvalidOperationException once tracking
        /// is enabled and the state is not Added. Assigning the same GUID returns early, so it
        /// never throws.
        /// </summary>
        [DataMember]
        public System.Guid Pt_EntryGUID
        {
            get { return _pt_EntryGUID; }
            set
            {
                if (_pt_EntryGUID != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Pt_EntryGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _pt_EntryGUID = value;
                    OnPropertyChanged("Pt_EntryGUID");
                }
            }
        }
        private System.Guid _pt_EntryGUID;
    
        /// <summary>
        /// The previous GUID is recorded as an original value. When not deserializing, a loaded
        /// Patient with another PatientGUID is dropped, and its fixup removes this entry from that
        /// patient's Pt_Entries. A Patient whose key equals the new value is left alone, so
        /// FixupPatient can copy the key in without recursing into a reset.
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
        /// Works like PatientGUID for Entry. Example: with an Entry whose EntryID is 12, assigning
        /// 15 nulls Entry and then stores 15. Assigning 12 is a no-op.
        /// </summary>
        [DataMember]
        public int EntryID
        {
            get { return _entryID; }
            set
            {
                if (_entryID != value)
                {
                    ChangeTracker.RecordOriginalValue("EntryID", _entryID);
                    if (!IsDeserializing)
                    {
                        if (this.Entry != null && this.Entry.EntryID != value)
                        {
                            this.Entry = null;
                        }
                    }
                    _entryID = value;
                    OnPropertyChanged("EntryID");
                }
            }
        }
        private int _entryID;
    
        /// <summary>
        /// No navigation object backs this value, so a change only marks the object Modified and
        /// notifies.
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
        /// Nullable comparison: null against null counts as equal, and null against any GUID counts
        /// as a change. No related object is looked up or cleared for this key.
        /// </summary>
        [DataMember]
        public Nullable<System.Guid> ParentGUID
        {
            get { return _parentGUID; }
            set
            {
                if (_parentGUID != value)
                {
                    _parentGUID = value;
                    OnPropertyChanged("ParentGUID");
                }
            }
        }
        private Nullable<System.Guid> _parentGUID;
    
        [DataMember]
        public string StringValue
        {
            get { return _stringValue; }
            set
            {
                if (_stringValue != value)
                {
                    _stringValue = value;
                    OnPropertyChanged("StringValue");
                }
            }
        }
        private string _stringValue;
    
        /// <summary>
        /// Lifted != on Nullable&lt;DateTime&gt; treats two nulls as equal. Otherwise it compares
        /// the underlying values, so the same instant assigned again is ignored.
        /// </summary>
        [DataMember]
        public Nullable<System.DateTime> DateTimeValue
        {
            get { return _dateTimeValue; }
            set
            {
                if (_dateTimeValue != value)
                {
                    _dateTimeValue = value;
                    OnPropertyChanged("DateTimeValue");
                }
            }
        }
        private Nullable<System.DateTime> _dateTimeValue;
    
        [DataMember]
        public Nullable<decimal> NumericValue
        {
            get { return _numericValue; }
            set
            {
                if (_numericValue != value)
                {
                    _numericValue = value;
                    OnPropertyChanged("NumericValue");
                }
            }
        }
        private Nullable<decimal> _numericValue;
    
        /// <summary>
        /// The ID is nullable. Assigning null while EnumValue is loaded makes the key comparison
        /// unequal, so EnumValue is cleared. Trace with a loaded value of ID 4 and EnumValueID set
        /// to null: 4 is recorded, and EnumValue becomes null. Its fixup then sets EnumValueID to
        /// null through this setter, which records 4 again and stores null. The outer call then
        /// stores null once more and raises EnumValueID a second time.
        /// </summary>
        [DataMember]
        public Nullable<int> EnumValueID
        {
            get { return _enumValueID; }
            set
            {
                if (_enumValueID != value)
                {
                    ChangeTracker.RecordOriginalValue("EnumValueID", _enumValueID);
                    if (!IsDeserializing)
                    {
                        if (this.EnumValue != null && this.EnumValue.EnumValueID != value)
                        {
                            this.EnumValue = null;
                        }
                    }
                    _enumValueID = value;
                    OnPropertyChanged("EnumValueID");
                }
            }
        }
        private Nullable<int> _enumValueID;
    
        [DataMember]
        public Nullable<System.DateTime> EntryStart
        {
            get { return _entryStart; }
            set
            {
                if (_entryStart != value)
                {
                    _entryStart = value;
                    OnPropertyChanged("EntryStart");
                }
            }
        }
        private Nullable<System.DateTime> _entryStart;
    
        [DataMember]
        public Nullable<System.DateTime> EntryEnd
        {
            get { return _entryEnd; }
            set
            {
                if (_entryEnd != value)
                {
                    _entryEnd = value;
                    OnPropertyChanged("EntryEnd");
                }
            }
        }
        private Nullable<System.DateTime> _entryEnd;
    
        [DataMember]
        public string Description
        {
            get { return _description; }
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
        public string DeleteComment
        {
            get { return _deleteComment; }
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
        /// A non-nullable DateTime, so it starts at DateTime.MinValue on a new object until
        /// assigned.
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

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// The setter compares by reference and captures the old Entry before overwriting so
        /// FixupEntry can detach from it. The notification does not change the tracker state; the
        /// fixup records the relationship change.
        /// </summary>
        [DataMember]
        public Entry Entry
        {
            get { return _entry; }
            set
            {
                if (!ReferenceEquals(_entry, value))
                {
                    var previousValue = _entry;
                    _entry = value;
                    FixupEntry(previousValue);
                    OnNavigationPropertyChanged("Entry");
                }
            }
        }
        private Entry _entry;
    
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
        /// Primitive changes promote the state to Modified, except from Added or Deleted, which are
        /// kept so a new entry is still inserted and a deleted one still removed. Reading
        /// ChangeTracker here builds a tracker lazily if none was set.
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
        /// Unlike OnPropertyChanged, this only notifies and never touches the tracker state.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Explicit implementation: subscribers must go through an INotifyPropertyChanged
        /// reference, and both raise methods use the private event.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;

        #endregion

        #region ChangeTracking
    
        /// <summary>
        /// The getter creates a tracker on first use and hooks HandleObjectStateChanging. The
        /// setter unhooks the old tracker before hooking the new one, so a replaced tracker can no
        /// longer clear this object's links. Assigning null leaves the next read to create a new
        /// tracker.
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
        /// A transition to Deleted clears Entry, EnumValue and Patient, and each fixup removes this
        /// entry from the related Pt_Entries. EnumValueID is also set to null by its fixup, while
        /// EntryID and PatientGUID keep their values because their fixups copy keys only from a
        /// non-null object.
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
        /// The new reference is already in the field. The entry is removed from the previous
        /// definition's collection and added to the new one only if absent. EntryID is then copied
        /// from it, which leaves Entry in place because the IDs now match.
        /// </summary>
        private void FixupEntry(Entry previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_Entries.Contains(this))
            {
                previousValue.Pt_Entries.Remove(this);
            }
    
            if (Entry != null)
            {
                if (!Entry.Pt_Entries.Contains(this))
                {
                    Entry.Pt_Entries.Add(this);
                }
                EntryID = Entry.EntryID;
            }
            // If the stored original equals the reference now held, the assignment reverts an
            // earlier change, so the original entry is removed. Otherwise the previous reference
            // is recorded. A related Entry that is not yet tracking is started.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Entry")
                    && (ChangeTracker.OriginalValues["Entry"] == Entry))
                {
                    ChangeTracker.OriginalValues.Remove("Entry");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Entry", previousValue);
                }
                if (Entry != null && !Entry.ChangeTracker.ChangeTrackingEnabled)
                {
                    Entry.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same collection and original-value steps as FixupEntry. Because the key is nullable,
        /// clearing EnumValue also nulls EnumValueID unless skipKeys is true, in which case the ID
        /// is left as it was.
        /// </summary>
        private void FixupEnumValue(EnumValue previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_Entries.Contains(this))
            {
                previousValue.Pt_Entries.Remove(this);
            }
    
            if (EnumValue != null)
            {
                if (!EnumValue.Pt_Entries.Contains(this))
                {
                    EnumValue.Pt_Entries.Add(this);
                }
                EnumValueID = EnumValue.EnumValueID;
            }
            else if (!skipKeys)
            {
                EnumValueID = null;
            }
            // Example: if null was recorded as the original when a value was first linked, setting
            // EnumValue back to null finds null stored and drops the entry rather than recording
            // the intermediate value.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("EnumValue")
                    && (ChangeTracker.OriginalValues["EnumValue"] == EnumValue))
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
        /// Keeps Patient.Pt_Entries and PatientGUID consistent with Patient in the same way
        /// FixupEntry does for Entry.
        /// </summary>
        private void FixupPatient(Patient previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_Entries.Contains(this))
            {
                previousValue.Pt_Entries.Remove(this);
            }
    
            if (Patient != null)
            {
                if (!Patient.Pt_Entries.Contains(this))
                {
                    Patient.Pt_Entries.Add(this);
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
        /// While set, the key setters do not clear navigation objects and every fixup returns
        /// immediately. Incoming members therefore land as serialized, with no collection edits or
        /// recorded originals from the fixups.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        /// <summary>
        /// Clearing the flag before enabling tracking restores fixup behaviour. After this, key
        /// changes are refused unless the state is Added.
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
        /// Each null assignment goes through its property, so the matching fixup runs; the
        /// EnumValue step also nulls EnumValueID.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Entry = null;
            EnumValue = null;
            Patient = null;
        }

        #endregion
    }
}
