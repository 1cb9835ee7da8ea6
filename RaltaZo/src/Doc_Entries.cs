/*
 * Represents one link row tying a Guid key to a Document, an Entry and an EnumValue. Each link is
 * held twice: as a foreign key (DocumentGUID, EntryID, EnumValueID) and as a reference, and this
 * object is also kept in the matching Doc_Entries collection on each related object. Assigning a
 * reference runs its Fixup method, which moves this object between collections, copies the related
 * key into the foreign key and records the prior reference. Assigning a foreign key that no longer
 * matches clears the reference. Scalar edits mark the ObjectChangeTracker Modified and raise
 * PropertyChanged. During deserialization IsDeserializing disables all fixup, and
 * OnDeserializedMethod enables tracking once reading ends.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// IsReference = true lets shared objects be written once and referenced, so the cycles through
    /// each related object's Doc_Entries collection serialize. The known types allow the three
    /// related classes in the graph.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Document))]
    [KnownType(typeof(Entry))]
    [KnownType(typeof(EnumValue))]
    public class Doc_Entries : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public System.Guid Doc_EntryGUID
        {
            get { return _doc_EntryGUID; }
            set
            {
                if (_doc_EntryGUID != value)
                {
                    // Re-assigning the same key skips this check. A different key is accepted only
                    // while tracking is off or the object is Added; otherwise it throws and the
                    // field keeps its old value.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Doc_EntryGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _doc_EntryGUID = value;
                    OnPropertyChanged("Doc_EntryGUID");
                }
            }
        }
        private System.Guid _doc_EntryGUID;

        [DataMember]
        public System.Guid DocumentGUID
        {
            get { return _documentGUID; }
            set
            {
                if (_documentGUID != value)
                {
                    // The previous key goes to RecordOriginalValue before the reference is touched
                    // or the field is overwritten.
                    ChangeTracker.RecordOriginalValue("DocumentGUID", _documentGUID);
                    if (!IsDeserializing)
                    {
                        // Dropping a mismatched Document runs FixupDocument with Document null,
                        // which removes this object from the old Doc_Entries and writes no key
                        // back, so the setters do not loop. Skipped during deserialization, since
                        // the key and the reference may be read in either order.
                        if (this.Document != null && this.Document.DocumentGUID != value)
                        {
                            this.Document = null;
                        }
                    }
                    _documentGUID = value;
                    OnPropertyChanged("DocumentGUID");
                }
            }
        }
        private System.Guid _documentGUID;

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
                        // Same rule for the int key: for example, EntryID 5 with a loaded Entry
                        // whose EntryID is 5, changed to 7, clears Entry and removes this object
                        // from that Entry's Doc_Entries before the field becomes 7.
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

        [DataMember]
        public int EnumValueID
        {
            get { return _enumValueID; }
            set
            {
                if (_enumValueID != value)
                {
                    ChangeTracker.RecordOriginalValue("EnumValueID", _enumValueID);
                    if (!IsDeserializing)
                    {
                        // An EnumValue whose EnumValueID differs from the new value is detached;
                        // while deserializing it is kept, since the reference may be read before
                        // the key.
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
        private int _enumValueID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public Document Document
        {
            get { return _document; }
            set
            {
                if (!ReferenceEquals(_document, value))
                {
                    var previousValue = _document;
                    _document = value;
                    // _document is assigned before the fixup because FixupDocument reads Document
                    // as the new target; the old one reaches it only through previousValue.
                    FixupDocument(previousValue);
                    OnNavigationPropertyChanged("Document");
                }
            }
        }
        private Document _document;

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

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Objects in Added or Deleted state keep that state; all others, including Unchanged,
            // are marked Modified on any scalar change.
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
        /// Does not change the tracker state; a reference change marks the object Modified only
        /// through a foreign key setter called by a Fixup method.
        /// </summary>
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
        private ObjectChangeTracker _changeTracker;

        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // Built lazily, so the first setter that reads ChangeTracker creates a tracker
                // with HandleObjectStateChanging already attached.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Detaching from the outgoing tracker first means only the current tracker can
                // trigger ClearNavigationProperties.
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
            // On a move to Deleted, all three references are cleared, which removes this object
            // from each related Doc_Entries collection. The foreign key values stay, and the Added
            // or Deleted check in OnPropertyChanged is not reached because no key changes.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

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
            // Switched on only after every member is read, so serializer assignments are not
            // recorded as edits.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Document = null;
            Entry = null;
            EnumValue = null;
        }

        #endregion

        #region Association Fixup

        private void FixupDocument(Document previousValue)
        {
            // While deserializing, only the field is stored; collections, keys and original values
            // are left as read.
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Doc_Entries.Contains(this))
            {
                previousValue.Doc_Entries.Remove(this);
            }

            if (Document != null)
            {
                if (!Document.Doc_Entries.Contains(this))
                {
                    Document.Doc_Entries.Add(this);
                }
                // Writing the key through its setter records the old key and marks the object
                // Modified. The setter's Document check passes because the keys now match, so
                // Document is not cleared again.
                if (DocumentGUID != Document.DocumentGUID)
                {
                    DocumentGUID = Document.DocumentGUID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Returning to the stored original cancels the change: Document A to B records A,
                // then B back to A finds A stored and removes the entry. Any other change passes
                // previousValue to RecordOriginalValue.
                if (ChangeTracker.OriginalValues.ContainsKey("Document")
                    && (ChangeTracker.OriginalValues["Document"] == Document))
                {
                    ChangeTracker.OriginalValues.Remove("Document");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Document", previousValue);
                }
                // A newly linked Document whose tracker is off gets StartTracking, but only when
                // this object is tracking.
                if (Document != null && !Document.ChangeTracker.ChangeTrackingEnabled)
                {
                    Document.StartTracking();
                }
            }
        }

        private void FixupEntry(Entry previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // Mirrors FixupDocument for Entry: take this object out of the previous Entry's
            // Doc_Entries before adding it to the new one's, adding only if it is absent so it is
            // never listed twice.
            if (previousValue != null && previousValue.Doc_Entries.Contains(this))
            {
                previousValue.Doc_Entries.Remove(this);
            }

            if (Entry != null)
            {
                if (!Entry.Doc_Entries.Contains(this))
                {
                    Entry.Doc_Entries.Add(this);
                }
                // Copies Entry.EntryID through the EntryID setter; because the keys then match,
                // that setter keeps Entry.
                if (EntryID != Entry.EntryID)
                {
                    EntryID = Entry.EntryID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // An Entry set back to its recorded original removes the "Entry" original value;
                // otherwise the previous Entry is recorded.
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

        private void FixupEnumValue(EnumValue previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // Same membership steps for EnumValue: removed from the old EnumValue's Doc_Entries,
            // then added to the new one's if missing.
            if (previousValue != null && previousValue.Doc_Entries.Contains(this))
            {
                previousValue.Doc_Entries.Remove(this);
            }

            if (EnumValue != null)
            {
                if (!EnumValue.Doc_Entries.Contains(this))
                {
                    EnumValue.Doc_Entries.Add(this);
                }
                // Syncing EnumValueID through its setter marks the object Modified and records the
                // old int value.
                if (EnumValueID != EnumValue.EnumValueID)
                {
                    EnumValueID = EnumValue.EnumValueID;
                }
            }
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
                // An EnumValue whose own tracker is off gets StartTracking once it is linked to a
                // tracked object.
                if (EnumValue != null && !EnumValue.ChangeTracker.ChangeTrackingEnabled)
                {
                    EnumValue.StartTracking();
                }
            }
        }

        #endregion
    }
}
