/*
 * Doc_ProcCodes is a record keyed by its own Guid and tied to a Document both by DocumentGUID and
 * by a reference that also appears in the document's Doc_ProcCodes collection. A reference change
 * goes through FixupDocument, which updates both collections, brings DocumentGUID in line with the
 * new document and records the prior reference with the change tracker. A foreign-key change that
 * disagrees with the attached document clears the reference. Deletion clears the reference, and
 * after deserialization tracking is switched on.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// With IsReference the serializer keeps object identity, so this record and the document that
    /// lists it are each written once.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Document))]
    public class Doc_ProcCodes : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public System.Guid Doc_ProcCodeGUID
        {
            get { return _doc_ProcCodeGUID; }
            set
            {
                if (_doc_ProcCodeGUID != value)
                {
                    // A tracked record that is no longer Added cannot change its key; the
                    // exception leaves the old value in place.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Doc_ProcCodeGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _doc_ProcCodeGUID = value;
                    OnPropertyChanged("Doc_ProcCodeGUID");
                }
            }
        }
        private System.Guid _doc_ProcCodeGUID;

        [DataMember]
        public System.Guid DocumentGUID
        {
            get { return _documentGUID; }
            set
            {
                if (_documentGUID != value)
                {
                    // The previous key is saved before anything else changes.
                    ChangeTracker.RecordOriginalValue("DocumentGUID", _documentGUID);
                    if (!IsDeserializing)
                    {
                        // Detaching runs FixupDocument with no current document, so the record
                        // leaves the old collection and the new key is assigned below unchanged.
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

        #endregion

        #region Navigation Properties

        [DataMember]
        public Document Document
        {
            get { return _document; }
            set
            {
                // Compared by reference; re-assigning the current document does nothing.
                if (!ReferenceEquals(_document, value))
                {
                    var previousValue = _document;
                    _document = value;
                    FixupDocument(previousValue);
                    OnNavigationPropertyChanged("Document");
                }
            }
        }
        private Document _document;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Added and Deleted are left alone so those states are not lost; other states become
            // Modified.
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
        /// Notifies listeners without changing the tracker state.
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

        /// <summary>
        /// Lazily created and subscribed to HandleObjectStateChanging; replacing it unsubscribes
        /// the old tracker first, and a null value leads to a new tracker on the next read.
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

        /// <summary>
        /// A move to Deleted clears the reference, detaching the record from its document's
        /// collection while DocumentGUID keeps its value.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// Raised and lowered by the two serialization callbacks; while true, the link is not
        /// adjusted.
        /// </summary>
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
            // From here on the key is locked unless the record is Added.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Document = null;
        }

        #endregion

        #region Association Fixup

        private void FixupDocument(Document previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // Removal and addition are guarded by Contains, so a missing record is not removed and
            // a present one is not added twice.
            if (previousValue != null && previousValue.Doc_ProcCodes.Contains(this))
            {
                previousValue.Doc_ProcCodes.Remove(this);
            }

            if (Document != null)
            {
                if (!Document.Doc_ProcCodes.Contains(this))
                {
                    Document.Doc_ProcCodes.Add(this);
                }
                // For example, a record holding document A's key that is given document B ends
                // with B's key, and the setter marks it Modified.
                if (DocumentGUID != Document.DocumentGUID)
                {
                    DocumentGUID = Document.DocumentGUID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the new reference equals the one stored under "Document", the change is
                // undone and the entry is dropped; otherwise the prior reference is recorded.
                if (ChangeTracker.OriginalValues.ContainsKey("Document")
                    && (ChangeTracker.OriginalValues["Document"] == Document))
                {
                    ChangeTracker.OriginalValues.Remove("Document");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Document", previousValue);
                }
                // Starts tracking on a newly attached, untracked document.
                if (Document != null && !Document.ChangeTracker.ChangeTrackingEnabled)
                {
                    Document.StartTracking();
                }
            }
        }

        #endregion
    }
}
