/*
 * Doc_RadiologyOrders is a record keyed by its own Guid that belongs to a Document and to a
 * Pt_RadiologyOrders record, each through a Guid foreign key and a reference. Both targets list
 * this record in their Doc_RadiologyOrders collections. Setting either reference runs its fixup
 * method, which moves the record between collections, copies the target's key and records the
 * previous reference. Setting a foreign key the attached target does not carry drops that
 * reference. Deletion clears both references, HandleCascadeDelete marks the record deleted when
 * its subscribed sender is deleted, and deserialization suspends fixup until tracking is switched
 * on.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// IsReference keeps each shared object single in the serialized graph; the KnownType entries
    /// admit Document and Pt_RadiologyOrders objects into it.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Document))]
    [KnownType(typeof(Pt_RadiologyOrders))]
    public class Doc_RadiologyOrders : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public System.Guid Doc_RadiologyOrderGUID
        {
            get { return _doc_RadiologyOrderGUID; }
            set
            {
                if (_doc_RadiologyOrderGUID != value)
                {
                    // Once tracking is enabled, only a record still in the Added state may change
                    // its key; any other state throws and keeps the old value.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Doc_RadiologyOrderGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _doc_RadiologyOrderGUID = value;
                    OnPropertyChanged("Doc_RadiologyOrderGUID");
                }
            }
        }
        private System.Guid _doc_RadiologyOrderGUID;

        [DataMember]
        public System.Guid DocumentGUID
        {
            get { return _documentGUID; }
            set
            {
                if (_documentGUID != value)
                {
                    // The previous document key is recorded before the document can be detached.
                    ChangeTracker.RecordOriginalValue("DocumentGUID", _documentGUID);
                    if (!IsDeserializing)
                    {
                        // The detach runs FixupDocument with Document null, which removes the
                        // record from that document's collection and skips copying a key back.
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
        public System.Guid Pt_RadiologyOrderGUID
        {
            get { return _pt_RadiologyOrderGUID; }
            set
            {
                if (_pt_RadiologyOrderGUID != value)
                {
                    // The previous order key is recorded before the linked order can be detached.
                    ChangeTracker.RecordOriginalValue("Pt_RadiologyOrderGUID", _pt_RadiologyOrderGUID);
                    if (!IsDeserializing)
                    {
                        // For example, setting a key that differs from the attached order's
                        // Pt_RadiologyOrderGUID clears the reference and removes this record from
                        // that order's Doc_RadiologyOrders; an order already carrying the new key
                        // stays attached.
                        if (this.Pt_RadiologyOrders != null && this.Pt_RadiologyOrders.Pt_RadiologyOrderGUID != value)
                        {
                            this.Pt_RadiologyOrders = null;
                        }
                    }
                    _pt_RadiologyOrderGUID = value;
                    OnPropertyChanged("Pt_RadiologyOrderGUID");
                }
            }
        }
        private System.Guid _pt_RadiologyOrderGUID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public Document Document
        {
            get { return _document; }
            set
            {
                // Reassigning the same document instance returns at once without fixup or
                // notification.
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
        public Pt_RadiologyOrders Pt_RadiologyOrders
        {
            get { return _pt_RadiologyOrders; }
            set
            {
                // The same reference check applies to the order link, so repeated assignments do
                // nothing.
                if (!ReferenceEquals(_pt_RadiologyOrders, value))
                {
                    var previousValue = _pt_RadiologyOrders;
                    _pt_RadiologyOrders = value;
                    FixupPt_RadiologyOrders(previousValue);
                    OnNavigationPropertyChanged("Pt_RadiologyOrders");
                }
            }
        }
        private Pt_RadiologyOrders _pt_RadiologyOrders;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Unchanged or Modified records become Modified; Added and Deleted are left as they
            // are.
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
        /// Only raises the event; the state changes through the foreign keys that fixup copies.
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
        /// Built on first read with HandleObjectStateChanging attached; the setter detaches that
        /// handler from the tracker being replaced, and a null value is replaced by a new tracker
        /// on the next read.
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
        /// A move to Deleted clears both references, taking the record out of both collections
        /// while keeping both foreign keys.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// True only between OnDeserializingMethod and OnDeserializedMethod; the foreign-key
        /// setters and both fixup methods leave links untouched while it is set.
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
            // After this the record key is locked unless the record is Added.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        // Subscribed by the principal, so this record is deleted along with it.
        internal void HandleCascadeDelete(object sender, ObjectStateChangingEventArgs e)
        {
            // Only a move to Deleted is passed on; other state changes of the sender are ignored.
            if (e.NewState == ObjectState.Deleted)
            {
                this.MarkAsDeleted();
            }
        }

        /// <summary>
        /// Each null assignment runs the matching fixup, so the record leaves both parents'
        /// collections.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Document = null;
            Pt_RadiologyOrders = null;
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// Returns at once during deserialization, since links and keys are read from the stream.
        /// </summary>
        private void FixupDocument(Document previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Doc_RadiologyOrders.Contains(this))
            {
                previousValue.Doc_RadiologyOrders.Remove(this);
            }

            // The document's key is copied when it differs, through the DocumentGUID setter, which
            // marks the record Modified.
            if (Document != null)
            {
                if (!Document.Doc_RadiologyOrders.Contains(this))
                {
                    Document.Doc_RadiologyOrders.Add(this);
                }
                if (DocumentGUID != Document.DocumentGUID)
                {
                    DocumentGUID = Document.DocumentGUID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Going back to the reference stored under "Document" drops that entry; any other
                // move records the previous document.
                if (ChangeTracker.OriginalValues.ContainsKey("Document")
                    && (ChangeTracker.OriginalValues["Document"] == Document))
                {
                    ChangeTracker.OriginalValues.Remove("Document");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Document", previousValue);
                }
                if (Document != null && !Document.ChangeTracker.ChangeTrackingEnabled)
                {
                    Document.StartTracking();
                }
            }
        }

        /// <summary>
        /// Does for the order link what FixupDocument does for the document link, using the order's
        /// Doc_RadiologyOrders collection and Pt_RadiologyOrderGUID.
        /// </summary>
        private void FixupPt_RadiologyOrders(Pt_RadiologyOrders previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Doc_RadiologyOrders.Contains(this))
            {
                previousValue.Doc_RadiologyOrders.Remove(this);
            }

            if (Pt_RadiologyOrders != null)
            {
                if (!Pt_RadiologyOrders.Doc_RadiologyOrders.Contains(this))
                {
                    Pt_RadiologyOrders.Doc_RadiologyOrders.Add(this);
                }
                // For example, attaching order B to a record that holds order A's key sets
                // Pt_RadiologyOrderGUID to B's key, and the setter records A's key first.
                if (Pt_RadiologyOrderGUID != Pt_RadiologyOrders.Pt_RadiologyOrderGUID)
                {
                    Pt_RadiologyOrderGUID = Pt_RadiologyOrders.Pt_RadiologyOrderGUID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the reference is back to the one stored under "Pt_RadiologyOrders", that
                // entry is removed; otherwise the previous order is recorded.
                if (ChangeTracker.OriginalValues.ContainsKey("Pt_RadiologyOrders")
                    && (ChangeTracker.OriginalValues["Pt_RadiologyOrders"] == Pt_RadiologyOrders))
                {
                    ChangeTracker.OriginalValues.Remove("Pt_RadiologyOrders");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Pt_RadiologyOrders", previousValue);
                }
                // An untracked order attached to a tracked record is put under tracking.
                if (Pt_RadiologyOrders != null && !Pt_RadiologyOrders.ChangeTracker.ChangeTrackingEnabled)
                {
                    Pt_RadiologyOrders.StartTracking();
                }
            }
        }

        #endregion
    }
}
