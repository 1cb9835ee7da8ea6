/*
 * Ties one tracked record to two parents, a Document and a Pt_LabOrders, each through a GUID
 * foreign key and an object reference. The two forms are kept consistent with the parent's
 * Doc_LabOrders collection. Assigning either reference runs its fixup, which does three things: it
 * moves the record between the old and new parent's collections, copies the parent's key into the
 * matching GUID, and stores the previous reference as an original value. Changing a GUID to a key
 * the loaded parent does not have drops that reference. HandleCascadeDelete lets a principal's
 * deletion mark this record Deleted. That in turn clears both references through
 * HandleObjectStateChanging.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// IsReference = true writes each instance once and refers back to it afterwards. Both parents'
    /// collections point back here, so the graph serializes without looping.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Document))]
    [KnownType(typeof(Pt_LabOrders))]
    public class Doc_LabOrders : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public System.Guid Doc_LabOrderGUID
        {
            get { return _doc_LabOrderGUID; }
            set
            {
                if (_doc_LabOrderGUID != value)
                {
                    // The key can change only while tracking is off or the record is Added. In any
                    // other case the setter throws and the stored key is kept.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Doc_LabOrderGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _doc_LabOrderGUID = value;
                    OnPropertyChanged("Doc_LabOrderGUID");
                }
            }
        }
        private System.Guid _doc_LabOrderGUID;

        [DataMember]
        public System.Guid DocumentGUID
        {
            get { return _documentGUID; }
            set
            {
                if (_documentGUID != value)
                {
                    // The previous key goes to the tracker before anything else. Outside
                    // deserialization, a loaded Document with a different key is detached, and its
                    // fixup removes this record from that Document's collection. A Document with
                    // the same key stays, which is why FixupDocument can write the parent's key
                    // through here safely.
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
        public System.Guid Pt_LabOrderGUID
        {
            get { return _pt_LabOrderGUID; }
            set
            {
                if (_pt_LabOrderGUID != value)
                {
                    // Follows the same steps as DocumentGUID, but for the Pt_LabOrders parent. A
                    // loaded Pt_LabOrders whose Pt_LabOrderGUID differs from the new value is
                    // detached; one that matches is kept.
                    ChangeTracker.RecordOriginalValue("Pt_LabOrderGUID", _pt_LabOrderGUID);
                    if (!IsDeserializing)
                    {
                        if (this.Pt_LabOrders != null && this.Pt_LabOrders.Pt_LabOrderGUID != value)
                        {
                            this.Pt_LabOrders = null;
                        }
                    }
                    _pt_LabOrderGUID = value;
                    OnPropertyChanged("Pt_LabOrderGUID");
                }
            }
        }
        private System.Guid _pt_LabOrderGUID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public Document Document
        {
            get { return _document; }
            set
            {
                // Reassigning the same instance is ignored. The field is written before the fixup
                // because FixupDocument reads the new parent back through the property.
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
        public Pt_LabOrders Pt_LabOrders
        {
            get { return _pt_LabOrders; }
            set
            {
                // The new value is stored before FixupPt_LabOrders runs, since the fixup reads it
                // from the property. Assigning the instance already held does nothing.
                if (!ReferenceEquals(_pt_LabOrders, value))
                {
                    var previousValue = _pt_LabOrders;
                    _pt_LabOrders = value;
                    FixupPt_LabOrders(previousValue);
                    OnNavigationPropertyChanged("Pt_LabOrders");
                }
            }
        }
        private Pt_LabOrders _pt_LabOrders;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // A record in the Added or Deleted state keeps it. Any other state becomes Modified on
            // a scalar change.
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
            // Raises the event without touching the state. The key the fixup copies is what marks
            // the record Modified.
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Explicit implementation: handlers can be attached only via an INotifyPropertyChanged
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
                // Lazily created so it is never null, with the delete handler attached at
                // creation.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Detaches the handler from the old tracker and attaches it to the new one. A
                // tracker assigned by the serializer through this setter therefore also clears
                // navigation on delete.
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
                // Clearing both references runs both fixups, so the record leaves both parents'
                // Doc_LabOrders collections.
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
            // Tracking is switched on only after the object is fully read. From then on the key
            // setter rejects changes unless the state is Added.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        // Subscribed by the principal, so this record is deleted along with it.
        internal void HandleCascadeDelete(object sender, ObjectStateChangingEventArgs e)
        {
            // Only a move into Deleted is acted on. Other state changes of the principal leave
            // this record as it is.
            if (e.NewState == ObjectState.Deleted)
            {
                this.MarkAsDeleted();
            }
        }

        protected virtual void ClearNavigationProperties()
        {
            Document = null;
            // Both references are cleared. Each assignment runs its own fixup, which also records
            // the old parent as an original value while tracking is on.
            Pt_LabOrders = null;
        }

        #endregion

        #region Association Fixup

        private void FixupDocument(Document previousValue)
        {
            // While deserializing, only the field is set. Collections, keys and original values
            // are left untouched.
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Doc_LabOrders.Contains(this))
            {
                previousValue.Doc_LabOrders.Remove(this);
            }

            if (Document != null)
            {
                if (!Document.Doc_LabOrders.Contains(this))
                {
                    Document.Doc_LabOrders.Add(this);
                }
                // The DocumentGUID setter sees a Document with the same key and so keeps the
                // reference it was just given.
                if (DocumentGUID != Document.DocumentGUID)
                {
                    DocumentGUID = Document.DocumentGUID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // A change followed by its reversal cancels out. Example: moving A to B stores A;
                // moving back to A finds A stored and removes the entry rather than recording B.
                if (ChangeTracker.OriginalValues.ContainsKey("Document")
                    && (ChangeTracker.OriginalValues["Document"] == Document))
                {
                    ChangeTracker.OriginalValues.Remove("Document");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Document", previousValue);
                }
                // Starts tracking on a newly attached parent that is not yet tracked.
                if (Document != null && !Document.ChangeTracker.ChangeTrackingEnabled)
                {
                    Document.StartTracking();
                }
            }
        }

        private void FixupPt_LabOrders(Pt_LabOrders previousValue)
        {
            // Skipped during deserialization, like FixupDocument.
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Doc_LabOrders.Contains(this))
            {
                previousValue.Doc_LabOrders.Remove(this);
            }

            if (Pt_LabOrders != null)
            {
                if (!Pt_LabOrders.Doc_LabOrders.Contains(this))
                {
                    Pt_LabOrders.Doc_LabOrders.Add(this);
                }
                // Syncs the foreign key. The Pt_LabOrderGUID setter then finds the parent already
                // matching, so the reference is not dropped.
                if (Pt_LabOrderGUID != Pt_LabOrders.Pt_LabOrderGUID)
                {
                    Pt_LabOrderGUID = Pt_LabOrders.Pt_LabOrderGUID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Same cancel-out rule as for Document: going back to the originally recorded
                // Pt_LabOrders removes its entry, and any other change records the previous value.
                if (ChangeTracker.OriginalValues.ContainsKey("Pt_LabOrders")
                    && (ChangeTracker.OriginalValues["Pt_LabOrders"] == Pt_LabOrders))
                {
                    ChangeTracker.OriginalValues.Remove("Pt_LabOrders");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Pt_LabOrders", previousValue);
                }
                // Brings an untracked Pt_LabOrders parent under tracking together with this
                // record.
                if (Pt_LabOrders != null && !Pt_LabOrders.ChangeTracker.ChangeTrackingEnabled)
                {
                    Pt_LabOrders.StartTracking();
                }
            }
        }

        #endregion
    }
}
