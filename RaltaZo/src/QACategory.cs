/*
 * Holds an integer-keyed category that owns a collection of QAIndicator objects and keeps each
 * indicator's back-reference in step with that collection. The collection is created lazily, and
 * its CollectionChanged event drives FixupQAIndicators. That method sets QACategory on added
 * items, clears it on removed ones and, while tracking is on, starts tracking new items and
 * records additions and removals with the ChangeTracker. The whole collection can be replaced only
 * before tracking starts. Fixup is suspended during deserialization, and OnDeserializedMethod then
 * enables tracking.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(QAIndicator))]
    public class QACategory : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int QACategoryID
        {
            get { return _qACategoryID; }
            set
            {
                if (_qACategoryID != value)
                {
                    // A tracked category that is not Added keeps its key; trying to change it
                    // throws.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'QACategoryID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _qACategoryID = value;
                    OnPropertyChanged("QACategoryID");
                }
            }
        }
        private int _qACategoryID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<QAIndicator> QAIndicators
        {
            // Reading never returns null: a missing collection is created empty and
            // FixupQAIndicators is attached once, at creation.
            get
            {
                if (_qAIndicators == null)
                {
                    _qAIndicators = new TrackableCollection<QAIndicator>();
                    _qAIndicators.CollectionChanged += FixupQAIndicators;
                }
                return _qAIndicators;
            }
            set
            {
                if (!ReferenceEquals(_qAIndicators, value))
                {
                    // The collection can be replaced only while tracking is off; with tracking on,
                    // the setter throws before changing anything.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler moves from the old collection to the new one. Items already
                    // inside the assigned collection do not go through fixup, because
                    // CollectionChanged reports only later changes.
                    if (_qAIndicators != null)
                    {
                        _qAIndicators.CollectionChanged -= FixupQAIndicators;
                    }
                    _qAIndicators = value;
                    if (_qAIndicators != null)
                    {
                        _qAIndicators.CollectionChanged += FixupQAIndicators;
                    }
                    OnNavigationPropertyChanged("QAIndicators");
                }
            }
        }
        private TrackableCollection<QAIndicator> _qAIndicators;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Scalar changes make an Unchanged or Modified category Modified and leave Added and
            // Deleted alone.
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
                if (_changeTracker == null)
                {
                    // The tracker is created on first use, already subscribed to the delete
                    // handler.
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

        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // When the category is about to be Deleted, its indicators are removed from the
            // collection.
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
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            // Any removal the collection reports through CollectionChanged reaches
            // FixupQAIndicators, which clears the back-reference and records it when tracking is
            // on.
            QAIndicators.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupQAIndicators(object sender, NotifyCollectionChangedEventArgs e)
        {
            // During deserialization the serializer supplies both sides of the relationship, so
            // collection events change nothing.
            if (IsDeserializing)
            {
                return;
            }

            // NewItems and OldItems are null when an event carries no items of that kind; a
            // replace carries both, and new items are handled first.
            if (e.NewItems != null)
            {
                foreach (QAIndicator item in e.NewItems)
                {
                    // Setting the back-reference keeps each added indicator pointing at this
                    // category.
                    item.QACategory = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // An untracked item starts tracking before the addition is recorded, so it
                        // is tracked by the time it joins.
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("QAIndicators", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (QAIndicator item in e.OldItems)
                {
                    // The back-reference is cleared only if it still points here. Example: an
                    // indicator already moved to category B and then removed here keeps B.
                    if (ReferenceEquals(item.QACategory, this))
                    {
                        item.QACategory = null;
                    }
                    // Removals are recorded only while tracking is enabled, matching how additions
                    // are recorded.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("QAIndicators", item);
                    }
                }
            }
        }

        #endregion
    }
}
