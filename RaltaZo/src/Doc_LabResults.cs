/*
 * Ties one tracked record to a Document and to a Pt_LabResults, each through a GUID foreign key
 * and an object reference kept consistent with that parent's Doc_LabResults collection. Assigning
 * either reference runs its fixup, which does three things: it moves the record between the old
 * and new parent's collections, copies the parent's key into the matching GUID, and records the
 * previous reference as an original value. Setting a GUID that the loaded parent does not match
 * drops that reference. A principal's deletion reaches HandleCascadeDelete and marks this record
 * Deleted. Deletion clears both references and removes the record from both collections.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// IsReference = true serializes each instance once and refers back to it later. Both parents'
    /// collections pointing back here therefore cause no loop.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Document))]
    [KnownType(typeof(Pt_LabResults))]
    public class Doc_LabResults : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public System.Guid Doc_LabResultGUID
        {
            get { return _doc_LabResultGUID; }
            set
            {
                if (_doc_LabResultGUID != value)
                {
                    // The key may change only while tracking is off or the state is Added. In any
                    // other case the setter throws before assignment.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Doc_LabResultGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _doc_LabResultGUID = value;
                    OnPropertyChanged("Doc_LabResultGUID");
                }
            }
        }
        private System.Guid _doc_LabResultGUID;

        [DataMember]
        public System.Guid DocumentGUID
        {
            get { return _documentGUID; }
            set
            {
                if (_documentGUID != value)
                {
                    // The old key is handed to the tracker first. Outside deserialization, a
                    // loaded Document with a different key is detached, and its fixup removes this
                    // record from that Document's collection. A Document with the same key is
                    // kept, which lets FixupDocument write the parent's key through here without
                    // undoing its own assignment.
                    ChangeTracker.RecordOriginalValue("DocumentGUID", _documentGUID);
                    if (!IsDeserializing)
                    {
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
        public System.Guid Pt_LabResultGUID
        {
            get { return _pt_LabResultGUID; }
            set
            {
                if (_pt_LabResultGUID != value)
                {
                    // Same sequence for the Pt_LabResults parent. A loaded one whose
                    // Pt_LabResultGUID differs from the new value is detached; one that matches is
                    // kept.
                    ChangeTracker.RecordOriginalValue("Pt_LabResultGUID", _pt_LabResultGUID);
                    if (!IsDeserializing)
                    {
                        if (this.Pt_LabResults != null && this.Pt_LabResults.Pt_LabResultGUID != value)
                        {
                            this.Pt_LabResults = null;
                        }
                    }
                    _pt_LabResultGUID = value;
                    OnPropertyChanged("Pt_LabResultGUID");
                }
            }
        }
        private System.Guid _pt_LabResultGUID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public Document Document
        {
            get { return _document; }
            set
            {
                // Only a different instance triggers work. The field is set before the fixup,
                // which reads it back through the property.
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

        [DataMember]
        public Pt_LabResults Pt_LabResults
        {
            get { return _pt_LabResults; }
            set
            {
                // Stores the new parent first because FixupPt_LabResults reads it from the
                // property. Reassigning the same instance does nothing.
                if (!ReferenceEquals(_pt_LabResults, value))
                {
                    var previousValue = _pt_LabResults;
                    _pt_LabResults = value;
                    FixupPt_LabResults(previousValue);
                    OnNavigationPropertyChanged("Pt_LabResults");
                }
            }
        }
        private Pt_LabResults _pt_LabResults;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Added and Deleted states are kept, so an unsaved record stays Added after edits.
            // Other states become Modified.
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
            // Does not touch the state. The copied foreign key, which passes through
            // OnPropertyChanged, marks the record instead.
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Explicit implementation: handlers attach only through an INotifyPropertyChanged
        /// reference.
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
                // Created on first use so the getter never returns null, with the delete handler
                // wired at creation.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Moves the delete handler from the old tracker to the new one. A tracker set by
                // the serializer through this setter is wired as well.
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
            if (e.NewState == ObjectState.Deleted)
            {
                // Clearing both references runs both fixups, removing this record from each
                // parent's Doc_LabResults collection.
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
            // Tracking is enabled after the object is fully read. The key setter then refuses
            // changes unless the state is Added.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        // Subscribed by the principal, so this record is deleted along with it.
        internal void HandleCascadeDelete(object sender, ObjectStateChangingEventArgs e)
        {
            // Ignores every principal state change except a move into Deleted.
            if (e.NewState == ObjectState.Deleted)
            {
                this.MarkAsDeleted();
            }
        }

        protected virtual void ClearNavigationProperties()
        {
            Document = null;
            // Each null assignment runs its fixup, which detaches this record from that parent
            // and, while tracking is on, records the parent as an original value.
            Pt_LabResults = null;
        }

        #endregion

        #region Association Fixup

        private void FixupDocument(Document previousValue)
        {
            // Nothing beyond the field assignment happens while deserializing.
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Doc_LabResults.Contains(this))
            {
                previousValue.Doc_LabResults.Remove(this);
            }

            if (Document != null)
            {
                if (!Document.Doc_LabResults.Contains(this))
                {
                    Document.Doc_LabResults.Add(this);
                }
                // The DocumentGUID setter finds the new Document already holding this key and so
                // keeps the reference.
                if (DocumentGUID != Document.DocumentGUID)
                {
                    DocumentGUID = Document.DocumentGUID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // A reverted change cancels out. Example: A to B records A; B back to A finds A
                // stored and removes the entry instead of recording B.
                if (ChangeTracker.OriginalValues.ContainsKey("Document")
                    && (ChangeTracker.OriginalValues["Document"] == Document))
                {
                    ChangeTracker.OriginalValues.Remove("Document");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Document", previousValue);
                }
                // Starts tracking on a newly attached Document that is not tracked yet.
                if (Document != null && !Document.ChangeTracker.ChangeTrackingEnabled)
                {
                    Document.StartTracking();
                }
            }
        }

        private void FixupPt_LabResults(Pt_LabResults previousValue)
        {
            // Skipped during deserialization, matching FixupDocument.
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Doc_LabResults.Contains(this))
            {
                previousValue.Doc_LabResults.Remove(this);
            }

            if (Pt_LabResults != null)
            {
                if (!Pt_LabResults.Doc_LabResults.Contains(this))
                {
                    Pt_LabResults.Doc_LabResults.Add(this);
                }
                // Copies the parent's key. The Pt_LabResultGUID setter then sees a matching parent
                // and leaves the reference in place.
                if (Pt_LabResultGUID != Pt_LabResults.Pt_LabResultGUID)
                {
                    Pt_LabResultGUID = Pt_LabResults.Pt_LabResultGUID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Going back to the originally recorded Pt_LabResults removes its entry. Any other
                // change records the previous parent.
                if (ChangeTracker.OriginalValues.ContainsKey("Pt_LabResults")
                    && (ChangeTracker.OriginalValues["Pt_LabResults"] == Pt_LabResults))
                {
                    ChangeTracker.OriginalValues.Remove("Pt_LabResults");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Pt_LabResults", previousValue);
                }
                // Puts an untracked Pt_LabResults parent under tracking alongside this record.
                if (Pt_LabResults != null && !Pt_LabResults.ChangeTracker.ChangeTrackingEnabled)
                {
                    Pt_LabResults.StartTracking();
                }
            }
        }

        #endregion
    }
}
