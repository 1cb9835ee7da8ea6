/*
 * Represents a problem record whose scalar values, links to a ProblemCategory and three child
 * collections keep their own change state for serialization. Each scalar setter raises
 * PropertyChanged and, through OnPropertyChanged, moves the tracker to Modified. Assigning
 * ProblemCategory, or adding or removing child items, runs a fixup method that updates the other
 * end of the association and logs the change with ObjectChangeTracker. During data-contract
 * deserialization an IsDeserializing flag turns the fixups off, and tracking is switched on once
 * the graph is complete. When the tracker moves to Deleted, every navigation property is cleared.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
namespace RaltaZo
{
    /// <summary>
    /// IsReference makes the data-contract serializer write shared objects once and refer to them
    /// afterwards, so the Problem-to-child-to-Problem cycles serialize without looping; the
    /// KnownType list names the related types that can appear in the graph.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(ProblemCategory))]
    [KnownType(typeof(Pt_Problems))]
    [KnownType(typeof(Pv_NegProblems))]
    [KnownType(typeof(Doc_Problems))]
    public class Problem : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        [DataMember]
        public int ProblemID
        {
            get
            {
                return _problemID;
            }
            set
            {
                // The equality check comes first, so assigning the current key is always allowed
                // even on a tracked object.
                if (_problemID != value)
                {
                    // A key can change only while tracking is off or the object is still Added;
                    // for example, a tracked Unchanged problem with ID 5 throws when set to 6.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'ProblemID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _problemID = value;
                    OnPropertyChanged("ProblemID");
                }
            }
        }
        private int _problemID;
    
        [DataMember]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // String != compares text, so assigning equal text raises no event and does not
                // mark the object Modified.
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        private string _name;
    
        [DataMember]
        public string Description
        {
            get
            {
                return _description;
            }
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
        public string DisplayText
        {
            get
            {
                return _displayText;
            }
            set
            {
                if (_displayText != value)
                {
                    _displayText = value;
                    OnPropertyChanged("DisplayText");
                }
            }
        }
        private string _displayText;
    
        [DataMember]
        public string Abbreviation
        {
            get
            {
                return _abbreviation;
            }
            set
            {
                if (_abbreviation != value)
                {
                    _abbreviation = value;
                    OnPropertyChanged("Abbreviation");
                }
            }
        }
        private string _abbreviation;
    
        [DataMember]
        public string Keywords
        {
            get
            {
                return _keywords;
            }
            set
            {
                if (_keywords != value)
                {
                    _keywords = value;
                    OnPropertyChanged("Keywords");
                }
            }
        }
        private string _keywords;
    
        [DataMember]
        public bool AllowNegative
        {
            get
            {
                return _allowNegative;
            }
            set
            {
                // As with every scalar here, the change goes through OnPropertyChanged, which both
                // notifies listeners and updates the tracker state.
                if (_allowNegative != value)
                {
                    _allowNegative = value;
                    OnPropertyChanged("AllowNegative");
                }
            }
        }
        private bool _allowNegative;
    
        [DataMember]
        public Nullable<int> ProblemCategoryID
        {
            get
            {
                return _problemCategoryID;
            }
            set
            {
                // Nullable comparison treats null and a number as different, so a change from null
                // to 3 or from 3 to null passes this check.
                if (_problemCategoryID != value)
                {
                    // Only this foreign key records its original value; the other scalars only
                    // change state.
                    ChangeTracker.RecordOriginalValue("ProblemCategoryID", _problemCategoryID);
                    if (!IsDeserializing)
                    {
                        // If the loaded category carries a different ID, the reference is dropped
                        // so the key and the navigation property cannot disagree. This is skipped
                        // while deserializing because members may arrive in any order.
                        if (this.ProblemCategory != null && this.ProblemCategory.ProblemCategoryID != value)
                        {
                            // This goes back into this setter. FixupProblemCategory sees a null
                            // category and sets ProblemCategoryID to null; that inner call stores
                            // null. This outer call then stores the new value. For example, a
                            // change from 3 to 7 ends with 7 and a null ProblemCategory.
                            this.ProblemCategory = null;
                        }
                    }
                    _problemCategoryID = value;
                    OnPropertyChanged("ProblemCategoryID");
                }
            }
        }
        private Nullable<int> _problemCategoryID;
    
        [DataMember]
        public Nullable<int> ParentID
        {
            get
            {
                return _parentID;
            }
            set
            {
                // ParentID is a plain value here; no navigation property or fixup depends on it.
                if (_parentID != value)
                {
                    _parentID = value;
                    OnPropertyChanged("ParentID");
                }
            }
        }
        private Nullable<int> _parentID;
    
        [DataMember]
        public string ICD9
        {
            get
            {
                return _iCD9;
            }
            set
            {
                if (_iCD9 != value)
                {
                    _iCD9 = value;
                    OnPropertyChanged("ICD9");
                }
            }
        }
        private string _iCD9;
    
        [DataMember]
        public string ICD10
        {
            get
            {
                return _iCD10;
            }
            set
            {
                if (_iCD10 != value)
                {
                    _iCD10 = value;
                    OnPropertyChanged("ICD10");
                }
            }
        }
        private string _iCD10;
    
        [DataMember]
        public string SNOMED
        {
            get
            {
                return _sNOMED;
            }
            set
            {
                if (_sNOMED != value)
                {
                    _sNOMED = value;
                    OnPropertyChanged("SNOMED");
                }
            }
        }
        private string _sNOMED;
    
        [DataMember]
        public string CodeSystem
        {
            get
            {
                return _codeSystem;
            }
            set
            {
                if (_codeSystem != value)
                {
                    _codeSystem = value;
                    OnPropertyChanged("CodeSystem");
                }
            }
        }
        private string _codeSystem;
    
        [DataMember]
        public string Code
        {
            get
            {
                return _code;
            }
            set
            {
                if (_code != value)
                {
                    _code = value;
                    OnPropertyChanged("Code");
                }
            }
        }
        private string _code;
    
        [DataMember]
        public Nullable<int> SortOrder
        {
            get
            {
                return _sortOrder;
            }
            set
            {
                if (_sortOrder != value)
                {
                    _sortOrder = value;
                    OnPropertyChanged("SortOrder");
                }
            }
        }
        private Nullable<int> _sortOrder;
    
        [DataMember]
        public string ModifiedBy
        {
            get
            {
                return _modifiedBy;
            }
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
        public DateTime LastModified
        {
            get
            {
                return _lastModified;
            }
            set
            {
                // DateTime equality compares ticks, so resetting the same timestamp does nothing.
                if (_lastModified != value)
                {
                    _lastModified = value;
                    OnPropertyChanged("LastModified");
                }
            }
        }
        private DateTime _lastModified;
    
        [DataMember]
        public int StatusID
        {
            get
            {
                return _statusID;
            }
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
    
        [DataMember]
        public TrackableCollection<Doc_Problems> Doc_Problems
        {
            get
            {
                // The collection is created lazily with its fixup handler attached, so this getter
                // never returns null.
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
                    // The collection object cannot be replaced while tracking is on, because its
                    // contents are what the tracker records. Use Add and Remove instead.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler is moved from the old collection to the new one, so only the
                    // current collection's changes reach FixupDoc_Problems. Setting null is
                    // allowed, and the next get creates an empty collection.
                    if (_doc_Problems != null)
                    {
                        _doc_Problems.CollectionChanged -= FixupDoc_Problems;
                    }
                    _doc_Problems = value;
                    if (_doc_Problems != null)
                    {
                        _doc_Problems.CollectionChanged += FixupDoc_Problems;
                    }
                    // Navigation changes notify listeners without marking this object Modified;
                    // the association change is recorded by the fixups instead.
                    OnNavigationPropertyChanged("Doc_Problems");
                }
            }
        }
        private TrackableCollection<Doc_Problems> _doc_Problems;
    
        [DataMember]
        public ProblemCategory ProblemCategory
        {
            get
            {
                return _problemCategory;
            }
            set
            {
                if (!ReferenceEquals(_problemCategory, value))
                {
                    // The field is assigned before the fixup runs, so FixupProblemCategory reads
                    // the new category through the property and gets the old one as previousValue.
                    var previousValue = _problemCategory;
                    _problemCategory = value;
                    FixupProblemCategory(previousValue);
                    OnNavigationPropertyChanged("ProblemCategory");
                }
            }
        }
        private ProblemCategory _problemCategory;
    
        [DataMember]
        public TrackableCollection<Pt_Problems> Pt_Problems
        {
            get
            {
                // Same lazy creation and handler wiring as Doc_Problems, with FixupPt_Problems as
                // the handler.
                if (_pt_Problems == null)
                {
                    _pt_Problems = new TrackableCollection<Pt_Problems>();
                    _pt_Problems.CollectionChanged += FixupPt_Problems;
                }
                return _pt_Problems;
            }
            set
            {
                if (!ReferenceEquals(_pt_Problems, value))
                {
                    // Replacement follows the same rule as Doc_Problems: forbidden while tracking,
                    // and otherwise the handler moves to the new collection.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Problems != null)
                    {
                        _pt_Problems.CollectionChanged -= FixupPt_Problems;
                    }
                    _pt_Problems = value;
                    if (_pt_Problems != null)
                    {
                        _pt_Problems.CollectionChanged += FixupPt_Problems;
                    }
                    OnNavigationPropertyChanged("Pt_Problems");
                }
            }
        }
        private TrackableCollection<Pt_Problems> _pt_Problems;
    
        [DataMember]
        public TrackableCollection<Pv_NegProblems> Pv_NegProblems
        {
            get
            {
                // Lazily created and wired to FixupPv_NegProblems, following the same pattern as
                // the other two collections.
                if (_pv_NegProblems == null)
                {
                    _pv_NegProblems = new TrackableCollection<Pv_NegProblems>();
                    _pv_NegProblems.CollectionChanged += FixupPv_NegProblems;
                }
                return _pv_NegProblems;
            }
            set
            {
                if (!ReferenceEquals(_pv_NegProblems, value))
                {
                    // Same replacement rule as the other collections.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pv_NegProblems != null)
                    {
                        _pv_NegProblems.CollectionChanged -= FixupPv_NegProblems;
                    }
                    _pv_NegProblems = value;
                    if (_pv_NegProblems != null)
                    {
                        _pv_NegProblems.CollectionChanged += FixupPv_NegProblems;
                    }
                    OnNavigationPropertyChanged("Pv_NegProblems");
                }
            }
        }
        private TrackableCollection<Pv_NegProblems> _pv_NegProblems;

        #endregion
        #region ChangeTracking
    
        /// <summary>
        /// Unchanged becomes Modified on any scalar change, while Added and Deleted are kept. A new
        /// object stays an insert, and a deleted one is not revived. Reading ChangeTracker here
        /// creates a tracker if none exists.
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
    
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// The event is implemented explicitly, so callers subscribe through an
        /// INotifyPropertyChanged reference. Handlers are stored in the private _propertyChanged
        /// event raised by both notify methods.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                _propertyChanged += value;
            }
            remove
            {
                _propertyChanged -= value;
            }
        }
        private event PropertyChangedEventHandler _propertyChanged;
        private ObjectChangeTracker _changeTracker;
    
        [DataMember]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // A tracker is created on first access and always has this object's
                // HandleObjectStateChanging subscribed.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Replacing the tracker moves the state-change subscription from the old instance
                // to the new one. Setting null is allowed, and the next get creates a new tracker.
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
        /// When the tracker moves to Deleted, every association is detached, so the deleted problem
        /// no longer holds or appears in related objects.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
    
        [OnDeserializing()]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // While this flag is set, the ProblemCategoryID setter and every fixup method return
            // early, so partial data is not cross-linked or recorded as changes.
            IsDeserializing = true;
        }
    
        [OnDeserialized()]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // Tracking starts only after the whole object has been read, so values restored by the
            // serializer do not count as edits.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        protected bool IsDeserializing { get; private set; }
    
        /// <summary>
        /// Clearing the child collections goes through their CollectionChanged handlers. Setting
        /// ProblemCategory to null runs FixupProblemCategory, which removes this problem from the
        /// category's Problems and nulls ProblemCategoryID.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Doc_Problems.Clear();
            ProblemCategory = null;
            Pt_Problems.Clear();
            Pv_NegProblems.Clear();
        }

        #endregion
        #region Association Fixup
    
        /// <summary>
        /// No call in this class passes skipKeys as true, so assigning a null category always also
        /// nulls ProblemCategoryID.
        /// </summary>
        private void FixupProblemCategory(ProblemCategory previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            // The Contains checks keep the category's Problems collection free of duplicates and
            // stop removes for objects that are not there.
            if (previousValue != null && previousValue.Problems.Contains(this))
            {
                previousValue.Problems.Remove(this);
            }
    
            if (ProblemCategory != null)
            {
                if (!ProblemCategory.Problems.Contains(this))
                {
                    ProblemCategory.Problems.Add(this);
                }
                // The foreign key follows the new category; this call enters the ProblemCategoryID
                // setter, which records the key's original value.
                ProblemCategoryID = ProblemCategory.ProblemCategoryID;
            }
            else if (!skipKeys)
            {
                ProblemCategoryID = null;
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // A change that restores the originally recorded category removes the stored
                // original instead of recording a new one. For example, moving from A to B records
                // A, and moving back to A deletes that entry.
                if (ChangeTracker.OriginalValues.ContainsKey("ProblemCategory")
                    && ChangeTracker.OriginalValues["ProblemCategory"] == ProblemCategory)
                {
                    ChangeTracker.OriginalValues.Remove("ProblemCategory");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("ProblemCategory", previousValue);
                }
                // A newly attached category starts tracking too, so its later edits are recorded
                // alongside this object's.
                if (ProblemCategory != null && !ProblemCategory.ChangeTracker.ChangeTrackingEnabled)
                {
                    ProblemCategory.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Handles the Doc_Problems collection's changes. Added items are pointed at this problem
        /// and, when tracking is on, start tracking themselves and are logged as additions. Removed
        /// items are logged as removals.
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
                    item.Problem = this;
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
                    // A removed item's Problem is cleared only if it still points here, so an item
                    // already moved to another problem keeps its new owner.
                    if (ReferenceEquals(item.Problem, this))
                    {
                        item.Problem = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Doc_Problems", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Uses the same steps as FixupDoc_Problems for Pt_Problems items: set the back-reference
        /// on add, clear it on removal only if it still points here, and log both under the
        /// "Pt_Problems" name while tracking.
        /// </summary>
        private void FixupPt_Problems(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Pt_Problems item in e.NewItems)
                {
                    // Pointing the item at this problem happens even while tracking is off; only
                    // the logging depends on ChangeTrackingEnabled.
                    item.Problem = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Problems", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Pt_Problems item in e.OldItems)
                {
                    if (ReferenceEquals(item.Problem, this))
                    {
                        item.Problem = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Problems", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Uses the same steps for Pv_NegProblems items, logging under the "Pv_NegProblems" name so
        /// the tracker can tell the three collections apart.
        /// </summary>
        private void FixupPv_NegProblems(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Pv_NegProblems item in e.NewItems)
                {
                    item.Problem = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pv_NegProblems", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Pv_NegProblems item in e.OldItems)
                {
                    // As in the other handlers, the back-reference is cleared only while it still
                    // refers to this problem.
                    if (ReferenceEquals(item.Problem, this))
                    {
                        item.Problem = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pv_NegProblems", item);
                    }
                }
            }
        }

        #endregion
    }
}
