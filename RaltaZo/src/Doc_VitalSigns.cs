/*
 * Holds one vital-signs record, keyed by a Guid, that joins a Document to a Pt_VitalSigns. Each
 * link is held both as a Guid foreign key and as an object reference. Setting a reference runs its
 * Fixup method, which moves this record between the parents' Doc_VitalSigns collections, copies
 * the parent's Guid and notes the prior reference in ChangeTracker. Setting a Guid that disagrees
 * with the linked parent drops that reference. Two handlers react to a move to Deleted:
 * HandleObjectStateChanging on this record's own tracker clears both links, and
 * HandleCascadeDelete marks this record deleted when the object it is subscribed to is deleted.
 * Deserialization callbacks suspend the fixups and turn tracking on once reading ends.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(Document))]
    [KnownType(typeof(Pt_VitalSigns))]
    public class Doc_VitalSigns : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        /// <summary>
        /// Reading ChangeTracker here creates a tracker if none exists. The key can change freely
        /// before tracking is enabled or while the object is Added; any other change of value
        /// throws.
        /// </summary>
        [DataMember]
        public System.Guid Doc_VitalSignsGUID
        {
            get { return _doc_VitalSignsGUID; }
            set
            {
                if (_doc_VitalSignsGUID != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Doc_VitalSignsGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _doc_VitalSignsGUID = value;
                    OnPropertyChanged("Doc_VitalSignsGUID");
                }
            }
        }
        private System.Guid _doc_VitalSignsGUID;

        [DataMember]
        public System.Guid DocumentGUID
        {
            get { return _documentGUID; }
            set
            {
                if (_documentGUID != value)
                {
                    // The old Guid is handed to RecordOriginalValue before the field is
                    // overwritten.
                    ChangeTracker.RecordOriginalValue("DocumentGUID", _documentGUID);
                    if (!IsDeserializing)
                    {
                        // A reference to a document with another DocumentGUID is dropped before
                        // the new value is stored, and that fixup removes this record from the
                        // document's Doc_VitalSigns.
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
        public System.Guid Pt_VitalSignsGUID
        {
            get { return _pt_VitalSignsGUID; }
            set
            {
                if (_pt_VitalSignsGUID != value)
                {
                    // Same pattern as DocumentGUID: the old value is recorded first, then a
                    // Pt_VitalSigns reference that does not match is cleared.
                    ChangeTracker.RecordOriginalValue("Pt_VitalSignsGUID", _pt_VitalSignsGUID);
                    if (!IsDeserializing)
                    {
                        // During deserialization the reference is kept even if the Guids differ,
                        // because either side may not be read in yet.
                        if (this.Pt_VitalSigns != null && this.Pt_VitalSigns.Pt_VitalSignsGUID != value)
                        {
                            this.Pt_VitalSigns = null;
                        }
                    }
                    _pt_VitalSignsGUID = value;
                    OnPropertyChanged("Pt_VitalSignsGUID");
                }
            }
        }
        private System.Guid _pt_VitalSignsGUID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public Document Document
        {
            get { return _document; }
            set
            {
                // Reference comparison: assigning the same instance does nothing, while a distinct
                // but equal Document still runs the fixup.
                if (!ReferenceEquals(_document, value))
                {
                    var previousValue = _document;
                    // The field is set before FixupDocument so the fixup reads the new document
                    // through Document and gets the old one as its argument.
                    _document = value;
                    FixupDocument(previousValue);
                    // Navigation changes do not set the Modified state themselves; the state
                    // changes only through the Guid setter called inside the fixup.
                    OnNavigationPropertyChanged("Document");
                }
            }
        }
        private Document _document;

        [DataMember]
        public Pt_VitalSigns Pt_VitalSigns
        {
            get { return _pt_VitalSigns; }
            set
            {
                // Same handling as Document: the field is set first, then FixupPt_VitalSigns gets
                // the previous value.
                if (!ReferenceEquals(_pt_VitalSigns, value))
                {
                    var previousValue = _pt_VitalSigns;
                    _pt_VitalSigns = value;
                    FixupPt_VitalSigns(previousValue);
                    OnNavigationPropertyChanged("Pt_VitalSigns");
                }
            }
        }
        private Pt_VitalSigns _pt_VitalSigns;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Added and Deleted states are kept as they are, so an edit never turns a new or
            // deleted object into a Modified one.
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

        /// <summary>
        /// Explicit interface implementation: handlers can only be attached through an
        /// INotifyPropertyChanged reference.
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
            get
            {
                // The getter never returns null; a tracker is created on first use and wired to
                // HandleObjectStateChanging.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The handler is detached from a replaced tracker so its events no longer clear
                // this object's links. Null is accepted, and the next get creates a fresh tracker.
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
            // Listens to this record's own tracker, unlike HandleCascadeDelete, and clears both
            // links as the state moves to Deleted.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // Stays true until OnDeserializedMethod runs. While it is true, the Guid setters keep
            // their references and both fixups return at once.
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        // Subscribed by the principal, so this record is deleted along with it.
        internal void HandleCascadeDelete(object sender, ObjectStateChangingEventArgs e)
        {
            // Only a move to Deleted cascades; every other state change of the sender is ignored.
            if (e.NewState == ObjectState.Deleted)
            {
                // The call goes through this record's tracker, so HandleObjectStateChanging then
                // also clears Document and Pt_VitalSigns.
                this.MarkAsDeleted();
            }
        }

        protected virtual void ClearNavigationProperties()
        {
            // Each assignment runs its own fixup and removes this record from that parent's
            // collection. The Guid foreign keys keep their values.
            Document = null;
            Pt_VitalSigns = null;
        }

        #endregion

        #region Association Fixup

        private void FixupDocument(Document previousValue)
        {
            // During deserialization the collections and keys are being read in, so no fixup runs.
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Doc_VitalSigns.Contains(this))
            {
                previousValue.Doc_VitalSigns.Remove(this);
            }

            if (Document != null)
            {
                // The Contains check keeps a single entry for this record in the document's
                // collection.
                if (!Document.Doc_VitalSigns.Contains(this))
                {
                    Document.Doc_VitalSigns.Add(this);
                }
                if (DocumentGUID != Document.DocumentGUID)
                {
                    // Once DocumentGUID matches Document.DocumentGUID, the DocumentGUID setter's
                    // mismatch check finds nothing and keeps Document.
                    DocumentGUID = Document.DocumentGUID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the stored original is the document now assigned, the change has been undone
                // and the entry is removed. Otherwise the previous document, which may be null, is
                // recorded.
                if (ChangeTracker.OriginalValues.ContainsKey("Document")
                    && (ChangeTracker.OriginalValues["Document"] == Document))
                {
                    ChangeTracker.OriginalValues.Remove("Document");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Document", previousValue);
                }
                // A document that is linked to a tracked record is put under tracking too.
                if (Document != null && !Document.ChangeTracker.ChangeTrackingEnabled)
                {
                    Document.StartTracking();
                }
            }
        }

        private void FixupPt_VitalSigns(Pt_VitalSigns previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // Mirrors FixupDocument for the Pt_VitalSigns link, using that object's Doc_VitalSigns
            // collection.
            if (previousValue != null && previousValue.Doc_VitalSigns.Contains(this))
            {
                previousValue.Doc_VitalSigns.Remove(this);
            }

            if (Pt_VitalSigns != null)
            {
                if (!Pt_VitalSigns.Doc_VitalSigns.Contains(this))
                {
                    Pt_VitalSigns.Doc_VitalSigns.Add(this);
                }
                if (Pt_VitalSignsGUID != Pt_VitalSigns.Pt_VitalSignsGUID)
                {
                    // After this copy, the Pt_VitalSignsGUID setter finds the Guids equal and
                    // keeps the reference.
                    Pt_VitalSignsGUID = Pt_VitalSigns.Pt_VitalSignsGUID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // For example, once P has been stored for a move from P to Q, assigning P again
                // removes the entry, while assigning R passes Q to RecordOriginalValue.
                if (ChangeTracker.OriginalValues.ContainsKey("Pt_VitalSigns")
                    && (ChangeTracker.OriginalValues["Pt_VitalSigns"] == Pt_VitalSigns))
                {
                    ChangeTracker.OriginalValues.Remove("Pt_VitalSigns");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Pt_VitalSigns", previousValue);
                }
                // A Pt_VitalSigns that is linked to a tracked record is put under tracking too.
                if (Pt_VitalSigns != null && !Pt_VitalSigns.ChangeTracker.ChangeTrackingEnabled)
                {
                    Pt_VitalSigns.StartTracking();
                }
            }
        }

        #endregion
    }
}
