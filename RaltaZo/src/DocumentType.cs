/*
 * Represents a serializable entity keyed by an integer ID that owns three child collections
 * (Documents, Entries, Pt_Documents) and keeps each child's DocumentType back-reference matched to
 * the collection it sits in. Each collection is built lazily with a CollectionChanged handler.
 * Outside deserialization, that handler points new items at this object and unhooks removed ones,
 * and when tracking is on it also starts tracking each new child and reports the change to
 * ChangeTracker. Key edits go through OnPropertyChanged, which moves the tracker to Modified,
 * while collection swaps only raise PropertyChanged. The serialization callbacks suppress fixup
 * while members are read and switch tracking on afterwards, which locks the collection references
 * and allows key changes only in the Added state.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// IsReference = true makes the serializer keep object identity, so parents and children that
    /// point at each other form one graph instead of duplicated copies; the KnownType list lets the
    /// child types appear in that graph.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Document))]
    [KnownType(typeof(Entry))]
    [KnownType(typeof(Pt_Documents))]
    public class DocumentType : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        /// <summary>
        /// Key property. The equality check comes first, so assigning the current value never
        /// throws; a different value throws once tracking is on unless the state is Added. Example:
        /// tracking on, state Unchanged, ID 5: assigning 5 does nothing, assigning 6 throws.
        /// </summary>
        [DataMember]
        public int DocumentTypeID
        {
            get { return _documentTypeID; }
            set
            {
                if (_documentTypeID != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'DocumentTypeID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _documentTypeID = value;
                    // Marks an Unchanged or Modified object as Modified; an Added or Deleted
                    // object keeps its state.
                    OnPropertyChanged("DocumentTypeID");
                }
            }
        }
        private int _documentTypeID;

        #endregion

        #region Navigation Properties

        /// <summary>
        /// Never returns null: the first read, or a read after null was assigned, builds an empty
        /// collection with FixupDocuments already attached, so adding through this getter always
        /// runs the fixup.
        /// </summary>
        [DataMember]
        public TrackableCollection<Document> Documents
        {
            get
            {
                if (_documents == null)
                {
                    _documents = new TrackableCollection<Document>();
                    _documents.CollectionChanged += FixupDocuments;
                }
                return _documents;
            }
            set
            {
                if (!ReferenceEquals(_documents, value))
                {
                    // Swapping the whole collection is refused while tracking is on; membership
                    // changes then have to go through the existing collection, whose events the
                    // fixup handler sees.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // Moves the handler from the old collection to the new one, so only the
                    // current collection drives back-references. Items already inside the assigned
                    // collection raise no change event and are not fixed up.
                    if (_documents != null)
                    {
                        _documents.CollectionChanged -= FixupDocuments;
                    }
                    _documents = value;
                    if (_documents != null)
                    {
                        _documents.CollectionChanged += FixupDocuments;
                    }
                    // Uses the navigation variant, so a collection swap raises PropertyChanged
                    // without marking the object Modified.
                    OnNavigationPropertyChanged("Documents");
                }
            }
        }
        private TrackableCollection<Document> _documents;

        /// <summary>
        /// Same lazy creation and swap rules as Documents, with FixupEntries as the handler.
        /// </summary>
        [DataMember]
        public TrackableCollection<Entry> Entries
        {
            get
            {
                if (_entries == null)
                {
                    _entries = new TrackableCollection<Entry>();
                    _entries.CollectionChanged += FixupEntries;
                }
                return _entries;
            }
            set
            {
                if (!ReferenceEquals(_entries, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_entries != null)
                    {
                        _entries.CollectionChanged -= FixupEntries;
                    }
                    _entries = value;
                    if (_entries != null)
                    {
                        _entries.CollectionChanged += FixupEntries;
                    }
                    OnNavigationPropertyChanged("Entries");
                }
            }
        }
        private TrackableCollection<Entry> _entries;

        /// <summary>
        /// Same pattern again, with FixupPt_Documents as the handler.
        /// </summary>
        [DataMember]
        public TrackableCollection<Pt_Documents> Pt_Documents
        {
            get
            {
                if (_pt_Documents == null)
                {
                    _pt_Documents = new TrackableCollection<Pt_Documents>();
                    _pt_Documents.CollectionChanged += FixupPt_Documents;
                }
                return _pt_Documents;
            }
            set
            {
                if (!ReferenceEquals(_pt_Documents, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Documents != null)
                    {
                        _pt_Documents.CollectionChanged -= FixupPt_Documents;
                    }
                    _pt_Documents = value;
                    if (_pt_Documents != null)
                    {
                        _pt_Documents.CollectionChanged += FixupPt_Documents;
                    }
                    OnNavigationPropertyChanged("Pt_Documents");
                }
            }
        }
        private TrackableCollection<Pt_Documents> _pt_Documents;

        #endregion

        #region ChangeTracking

        /// <summary>
        /// Added objects stay Added and Deleted objects stay Deleted; any other state becomes
        /// Modified. The state is set before listeners are notified, so a handler reading
        /// ChangeTracker.State sees the new value.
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
        /// Only raises the event and leaves the tracker state alone, because the fixup handlers
        /// record collection membership separately.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Explicit implementation: the event is reachable only through an INotifyPropertyChanged
        /// reference, and subscribers are stored in _propertyChanged.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }
        private event PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;

        /// <summary>
        /// Created on first read with HandleObjectStateChanging attached. The setter moves that
        /// handler to a replacement tracker, so the old tracker no longer clears this object's
        /// collections. If null is assigned, the next read creates a fresh tracker.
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
        /// When the tracker is about to enter Deleted, every collection is emptied through
        /// ClearNavigationProperties. Whatever change events Clear raises then reach the fixup
        /// handlers.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        /// <summary>
        /// Runs before the serializer fills members. Fixup handlers therefore ignore collection
        /// changes made while the graph is read, and the serialized back-references are kept as
        /// they are.
        /// </summary>
        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            IsDeserializing = true;
        }

        /// <summary>
        /// The flag is cleared before tracking is enabled, so edits made after deserialization are
        /// both fixed up and recorded.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Virtual, so a subclass can clear more. Each Clear goes through the getter, so a
        /// collection that was never built is created and then cleared.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Documents.Clear();
            Entries.Clear();
            Pt_Documents.Clear();
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// Keeps each Document's DocumentType matched to the Documents collection and, with
        /// tracking on, reports each change. FixupEntries and FixupPt_Documents follow the same
        /// steps for their collections.
        /// </summary>
        private void FixupDocuments(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Document item in e.NewItems)
                {
                    // The back-reference is set before tracking, so the item already points here
                    // when its addition is recorded.
                    item.DocumentType = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // An untracked child is started first so that its own later edits are
                        // tracked as well.
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Documents", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Document item in e.OldItems)
                {
                    // The back-reference is cleared only if it still points here. Example: after
                    // B.Documents.Add(d) sets d.DocumentType to B, a later A.Documents.Remove(d)
                    // leaves d pointing at B.
                    if (ReferenceEquals(item.DocumentType, this))
                    {
                        item.DocumentType = null;
                    }
                    // The removal is recorded whether or not the back-reference was cleared.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Documents", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as FixupDocuments, writing Entry.DocumentType and recording under the name
        /// "Entries".
        /// </summary>
        private void FixupEntries(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Entry item in e.NewItems)
                {
                    item.DocumentType = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Entries", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Entry item in e.OldItems)
                {
                    if (ReferenceEquals(item.DocumentType, this))
                    {
                        item.DocumentType = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Entries", item);
                    }
                }
            }
        }

        /// <summary>
        /// Same steps, writing Pt_Documents.DocumentType and recording under "Pt_Documents".
        /// </summary>
        private void FixupPt_Documents(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_Documents item in e.NewItems)
                {
                    item.DocumentType = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Documents", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Pt_Documents item in e.OldItems)
                {
                    if (ReferenceEquals(item.DocumentType, this))
                    {
                        item.DocumentType = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Documents", item);
                    }
                }
            }
        }

        #endregion
    }
}
