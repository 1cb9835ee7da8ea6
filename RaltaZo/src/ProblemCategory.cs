/*
 * Defines a serializable category entity with an integer key and a collection of Problem items,
 * kept consistent with a change tracker. The key setter checks the tracker, and OnPropertyChanged
 * marks it Modified and notifies listeners. When items enter or leave Problems, FixupProblems sets
 * or clears each item's ProblemCategory back-reference and, while tracking is on, starts tracking
 * on new items and records the addition or removal. When the tracker moves to Deleted,
 * ClearNavigationProperties empties the collection. Fixup is skipped while deserializing, and
 * tracking is turned on once deserialization ends.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// IsReference = true lets the serializer write the category-to-problem cycle once per object
    /// instead of recursing.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Problem))]
    public class ProblemCategory : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int ProblemCategoryID
        {
            get { return _problemCategoryID; }
            set
            {
                // Setting the same key again does nothing and cannot throw.
                if (_problemCategoryID != value)
                {
                    // Example: a tracked category in state Unchanged changing its key from 1 to 2
                    // throws; the same change while Added is allowed.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'ProblemCategoryID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _problemCategoryID = value;
                    OnPropertyChanged("ProblemCategoryID");
                }
            }
        }
        private int _problemCategoryID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<Problem> Problems
        {
            get
            {
                // The lazily created collection is hooked to FixupProblems at once, so items added
                // through it get their back-references set.
                if (_problems == null)
                {
                    _problems = new TrackableCollection<Problem>();
                    _problems.CollectionChanged += FixupProblems;
                }
                return _problems;
            }
            set
            {
                // Assigning the collection it already holds is ignored.
                if (!ReferenceEquals(_problems, value))
                {
                    // A whole collection may be replaced only while tracking is off, since the
                    // swap bypasses FixupProblems and records nothing.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler moves from the old collection to the new one, so edits to a
                    // discarded collection no longer touch this category.
                    if (_problems != null)
                    {
                        _problems.CollectionChanged -= FixupProblems;
                    }
                    _problems = value;
                    if (_problems != null)
                    {
                        _problems.CollectionChanged += FixupProblems;
                    }
                    // A reference change notifies listeners but does not mark the category
                    // Modified.
                    OnNavigationPropertyChanged("Problems");
                }
            }
        }
        private TrackableCollection<Problem> _problems;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Added or Deleted states are kept; any other state becomes Modified.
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
        /// Explicit implementation, so listeners subscribe through INotifyPropertyChanged.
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
                // Lazy creation guarantees a non-null tracker with the deletion handler attached.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Unhooking first prevents a replaced tracker from still clearing Problems on
                // deletion.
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
        /// Only a transition into Deleted empties the collection.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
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
            // Runs after members are read, so tracking is enabled on the restored tracker.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            // Goes through the Problems property, so an unset collection is created and hooked
            // before being cleared.
            Problems.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupProblems(object sender, NotifyCollectionChangedEventArgs e)
        {
            // While the serializer fills the collection, items already carry their own references
            // and nothing is recorded.
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Problem item in e.NewItems)
                {
                    // Sets the back-reference for each new item so both sides of the association
                    // agree.
                    item.ProblemCategory = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // An untracked item is started so its later changes are recorded too.
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Problems", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Problem item in e.OldItems)
                {
                    // The back-reference is cleared only if it still points here; an item already
                    // moved to another category keeps its new one.
                    if (ReferenceEquals(item.ProblemCategory, this))
                    {
                        item.ProblemCategory = null;
                    }
                    // Removals are recorded only while tracking is on.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Problems", item);
                    }
                }
            }
        }

        #endregion
    }
}
