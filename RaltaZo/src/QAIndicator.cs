/*
 * Holds one QA indicator with its descriptive fields, an optional QACategory parent and two child
 * collections, and keeps those links consistent while reporting changes to an ObjectChangeTracker.
 * The integer key is frozen once tracking is on, QACategoryID records its old value and drops a
 * mismatching category, and the other fields just mark the object Modified. Child collections are
 * created lazily with a CollectionChanged handler that sets each child's QAIndicator
 * back-reference and records additions and removals. QAIndicators_QAIndicatorTypes children are
 * also subscribed to this indicator's state changes through HandleCascadeDelete, and removing one
 * while tracking marks it deleted unless it is Added.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// IsReference keeps object identity during serialization, so the category and children that
    /// point back at this indicator are written once; the KnownType entries let the serializer
    /// resolve those related types.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(QACategory))]
    [KnownType(typeof(QAIndicators_QAIndicatorTypes))]
    [KnownType(typeof(Pv_QAEntries))]
    public class QAIndicator: IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        /// <summary>
        /// Key of the indicator. With tracking on, it may change only in the Added state; any other
        /// state throws before the field is written.
        /// </summary>
        [DataMember]
        public int QAIndicatorID
        {
            get { return _qAIndicatorID; }
            set
            {
                if (_qAIndicatorID != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'QAIndicatorID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _qAIndicatorID = value;
                    OnPropertyChanged("QAIndicatorID");
                }
            }
        }
        private int _qAIndicatorID;
    
        /// <summary>
        /// Nullable foreign key to the category. The old value goes to the tracker first, then a
        /// loaded QACategory with a different QACategoryID is dropped; when FixupQACategory writes
        /// the category's own key here the values match, so the new reference survives.
        /// </summary>
        [DataMember]
        public Nullable<int> QACategoryID
        {
            get { return _qACategoryID; }
            set
            {
                if (_qACategoryID != value)
                {
                    ChangeTracker.RecordOriginalValue("QACategoryID", _qACategoryID);
                    if (!IsDeserializing)
                    {
                        if (QACategory != null && QACategory.QACategoryID != value)
                        {
                            QACategory = null;
                        }
                    }
                    _qACategoryID = value;
                    OnPropertyChanged("QACategoryID");
                }
            }
        }
        private Nullable<int> _qACategoryID;
    
        /// <summary>
        /// From here to StatusID the setters only compare, store and call OnPropertyChanged; none
        /// records an original value or touches a related object.
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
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
        public bool RequireComment
        {
            get { return _requireComment; }
            set
            {
                if (_requireComment != value)
                {
                    _requireComment = value;
                    OnPropertyChanged("RequireComment");
                }
            }
        }
        private bool _requireComment;
    
        /// <summary>
        /// Nullable, so null is a third state; moving between null and false counts as a change
        /// because null != false is true for Nullable&lt;bool&gt;.
        /// </summary>
        [DataMember]
        public Nullable<bool> TriggerAlert
        {
            get { return _triggerAlert; }
            set
            {
                if (_triggerAlert != value)
                {
                    _triggerAlert = value;
                    OnPropertyChanged("TriggerAlert");
                }
            }
        }
        private Nullable<bool> _triggerAlert;
    
        [DataMember]
        public string AlertRecipients
        {
            get { return _alertRecipients; }
            set
            {
                if (_alertRecipients != value)
                {
                    _alertRecipients = value;
                    OnPropertyChanged("AlertRecipients");
                }
            }
        }
        private string _alertRecipients;
    
        [DataMember]
        public string AQICode
        {
            get { return _aQICode; }
            set
            {
                if (_aQICode != value)
                {
                    _aQICode = value;
                    OnPropertyChanged("AQICode");
                }
            }
        }
        private string _aQICode;
    
        [DataMember]
        public string SCORCode
        {
            get { return _sCORCode; }
            set
            {
                if (_sCORCode != value)
                {
                    _sCORCode = value;
                    OnPropertyChanged("SCORCode");
                }
            }
        }
        private string _sCORCode;
    
        [DataMember]
        public string CodeSystem
        {
            get { return _codeSystem; }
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
            get { return _code; }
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
    
        /// <summary>
        /// Nullable sort position; null and 0 are different values here, and the setter treats a
        /// move between them as a change.
        /// </summary>
        [DataMember]
        public Nullable<int> SortOrder
        {
            get { return _sortOrder; }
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
        /// Created on first read with its fixup handler attached, so reading the property never
        /// yields null and every later addition or removal goes through FixupPv_QAEntries.
        /// </summary>
        [DataMember]
        public TrackableCollection<Pv_QAEntries> Pv_QAEntries
        {
            get
            {
                if (_pv_QAEntries == null)
                {
                    _pv_QAEntries = new TrackableCollection<Pv_QAEntries>();
                    _pv_QAEntries.CollectionChanged += FixupPv_QAEntries;
                }
                return _pv_QAEntries;
            }
            // Replacing the whole collection is allowed only while tracking is off. The handler
            // moves from the old collection to the new one; the items already inside the new
            // collection are not passed through fixup, because attaching a handler raises no
            // CollectionChanged for them.
            set
            {
                if (!ReferenceEquals(_pv_QAEntries, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pv_QAEntries != null)
                    {
                        _pv_QAEntries.CollectionChanged -= FixupPv_QAEntries;
                    }
                    _pv_QAEntries = value;
                    if (_pv_QAEntries != null)
                    {
                        _pv_QAEntries.CollectionChanged += FixupPv_QAEntries;
                    }
                    OnNavigationPropertyChanged("Pv_QAEntries");
                }
            }
        }
        private TrackableCollection<Pv_QAEntries> _pv_QAEntries;
    
    	/// <summary>
    	/// A change is detected by reference; the field is written before FixupQACategory so the
    	/// fixup can read the new category and receive the old one as an argument.
    	/// </summary>
    	[DataMember]
        public QACategory QACategory
        {
            get { return _qACategory; }
            set
            {
                if (!ReferenceEquals(_qACategory, value))
                {
                    var previousValue = _qACategory;
                    _qACategory = value;
                    FixupQACategory(previousValue);
                    OnNavigationPropertyChanged("QACategory");
                }
            }
        }
        private QACategory _qACategory;
    
        /// <summary>
        /// Lazily created like Pv_QAEntries, with FixupQAIndicators_QAIndicatorTypes attached.
        /// </summary>
        [DataMember]
        public TrackableCollection<QAIndicators_QAIndicatorTypes> QAIndicators_QAIndicatorTypes
        {
            get
            {
                if (_qAIndicators_QAIndicatorTypes == null)
                {
                    _qAIndicators_QAIndicatorTypes = new TrackableCollection<QAIndicators_QAIndicatorTypes>();
                    _qAIndicators_QAIndicatorTypes.CollectionChanged += FixupQAIndicators_QAIndicatorTypes;
                }
                return _qAIndicators_QAIndicatorTypes;
            }
            // Besides moving the CollectionChanged handler, each item's HandleCascadeDelete is
            // unsubscribed from this indicator's tracker for the old collection and subscribed for
            // the new one, so only current children hear this indicator's state changes.
            set
            {
                if (!ReferenceEquals(_qAIndicators_QAIndicatorTypes, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_qAIndicators_QAIndicatorTypes != null)
                    {
                        _qAIndicators_QAIndicatorTypes.CollectionChanged -= FixupQAIndicators_QAIndicatorTypes;
                        foreach (var item in _qAIndicators_QAIndicatorTypes)
                        {
                            ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                        }
                    }
                    _qAIndicators_QAIndicatorTypes = value;
                    if (_qAIndicators_QAIndicatorTypes != null)
                    {
                        _qAIndicators_QAIndicatorTypes.CollectionChanged += FixupQAIndicators_QAIndicatorTypes;
                        foreach (var item in _qAIndicators_QAIndicatorTypes)
                        {
                            ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                        }
                    }
                    OnNavigationPropertyChanged("QAIndicators_QAIndicatorTypes");
                }
            }
        }
        private TrackableCollection<QAIndicators_QAIndicatorTypes> _qAIndicators_QAIndicatorTypes;

        #endregion

        #region State Management

        /// <summary>
        /// Any scalar change marks the indicator Modified unless it is Added or Deleted, which are
        /// kept so a new indicator stays an insert and a deleted one stays deleted.
        /// </summary>
        protected virtual void OnPropertyChanged(String propertyName)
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
        /// Navigation and collection changes notify listeners without altering the tracker state.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Explicit interface implementation; callers must subscribe through
        /// INotifyPropertyChanged.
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
            // Created on first access, so this getter never returns null; the deletion handler is
            // wired at the same time.
            get
            {
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            // The deletion handler moves from the old tracker to the new one; null leaves no
            // tracker until the getter creates one.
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
        /// Entering Deleted runs ClearNavigationProperties, which detaches the category and empties
        /// both child collections.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// True only between the OnDeserializing and OnDeserialized callbacks; the key setter and
        /// all fixup methods check it.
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
            // Tracking is switched on once the indicator is fully restored, which also makes the
            // collection setters throw from then on.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Goes through the collection getters, so a collection that was never read is created
        /// empty and then cleared.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Pv_QAEntries.Clear();
            QACategory = null;
            QAIndicators_QAIndicatorTypes.Clear();
        }

        #endregion
        #region Association Fixup
    
        /// <summary>
        /// Removes this indicator from the previous category's QAIndicators, adds it to the new one
        /// if absent, and copies the category's key into QACategoryID; clearing the category sets
        /// the key to null unless skipKeys is true.
        /// </summary>
        private void FixupQACategory(QACategory previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.QAIndicators.Contains(this))
            {
                previousValue.QAIndicators.Remove(this);
            }
    
            if (QACategory != null)
            {
                if (!QACategory.QAIndicators.Contains(this))
                {
                    QACategory.QAIndicators.Add(this);
                }
                if (QACategoryID != QACategory.QACategoryID)
                {
                    QACategoryID = QACategory.QACategoryID;
                }
            }
            else if (!skipKeys)
            {
                // Runs the QACategoryID setter with QACategory already null, so it records the old
                // key and marks the indicator Modified without re-entering this method.
                QACategoryID = null;
            }
            // Example: category A replaced by B records A as the original; setting A again matches
            // the stored A, so the entry is removed and the link no longer counts as changed.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("QACategory") && (ChangeTracker.OriginalValues["QACategory"] == QACategory))
                {
                    ChangeTracker.OriginalValues.Remove("QACategory");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("QACategory", previousValue);
                }
                // A newly attached category that is not yet tracked is started, so its own changes
                // are recorded too.
                if (QACategory != null && !QACategory.ChangeTracker.ChangeTrackingEnabled)
                {
                    QACategory.StartTracking();
                }
            }
       }

        /// <summary>
        /// Runs for each change to Pv_QAEntries. New entries get this indicator as their
        /// QAIndicator and, while tracking is on, are started and recorded as additions. Removed
        /// entries lose the back-reference only if it still points here, so an entry that already
        /// belongs to another indicator keeps it; removals are recorded, but the entries themselves
        /// are not marked deleted.
        /// </summary>
        private void FixupPv_QAEntries(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                // A replace notification carries both NewItems and OldItems, and both loops then
                // run.
                foreach (Pv_QAEntries item in e.NewItems)
                {
                    item.QAIndicator = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pv_QAEntries", item);
                    }
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (Pv_QAEntries item in e.OldItems)
                {
                    if (ReferenceEquals(item.QAIndicator, this))
                    {
                        item.QAIndicator = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pv_QAEntries", item);
                    }
                }
            }
        }
    
        /// <summary>
        /// Same back-reference and recording steps as FixupPv_QAEntries, but these children are
        /// also tied to this indicator's state through HandleCascadeDelete.
        /// </summary>
        private void FixupQAIndicators_QAIndicatorTypes(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (QAIndicators_QAIndicatorTypes item in e.NewItems)
                {
                    item.QAIndicator = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("QAIndicators_QAIndicatorTypes", item);
                    }
                    // Subscribed whether or not tracking is on, so a child added before tracking
                    // starts still hears this indicator's state changes.
                    ChangeTracker.ObjectStateChanging += item.HandleCascadeDelete;
                }
            }
    
            if (e.OldItems != null)
            {
                foreach (QAIndicators_QAIndicatorTypes item in e.OldItems)
                {
                    if (ReferenceEquals(item.QAIndicator, this))
                    {
                        item.QAIndicator = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("QAIndicators_QAIndicatorTypes", item);
                        // A removed child is marked deleted while tracking is on; one still in the
                        // Added state is left in that state rather than turned into a deletion.
                        if (item.ChangeTracker.State != ObjectState.Added)
                        {
                            item.MarkAsDeleted();
                        }
                    }
                    // Unsubscribed on removal so a detached child no longer reacts to this
                    // indicator's state changes; without this, a child removed and added again
                    // would be subscribed twice.
                    ChangeTracker.ObjectStateChanging -= item.HandleCascadeDelete;
                }
            }
        }

        #endregion
    }
}
