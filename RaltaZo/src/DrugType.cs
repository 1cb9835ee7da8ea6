/*
 * Holds a drug type keyed by an integer ID, with the collection of Drug objects that point back to
 * it, and keeps both sides of that link consistent while reporting edits to a per-object change
 * tracker. A scalar setter raises PropertyChanged and moves the tracker to Modified unless the
 * object is Added or Deleted. Adding a Drug to the collection or removing one runs FixupDrugs,
 * which sets or clears the drug's back-reference and, while tracking is on, records the collection
 * change. Deserialization suspends fixup until loading ends and then switches tracking on, and a
 * move to Deleted empties the collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(Drug))]
    public class DrugType : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int DrugTypeID
        {
            get { return _drugTypeID; }
            set
            {
                if (_drugTypeID != value)
                {
                    // Once tracking is on, a key edit is refused unless the object is still Added.
                    // Before tracking starts, the key can be set freely.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'DrugTypeID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _drugTypeID = value;
                    OnPropertyChanged("DrugTypeID");
                }
            }
        }
        private int _drugTypeID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<Drug> Drugs
        {
            get
            {
                // The collection is created on first read and wired to FixupDrugs at once, so
                // items added through this getter get fixed up.
                if (_drugs == null)
                {
                    _drugs = new TrackableCollection<Drug>();
                    _drugs.CollectionChanged += FixupDrugs;
                }
                return _drugs;
            }
            set
            {
                if (!ReferenceEquals(_drugs, value))
                {
                    // The whole collection can be replaced only before tracking starts, because a
                    // swap records no per-item additions or removals.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler moves from the old collection to the new one, so the old one no
                    // longer drives fixup. Items already in the new collection are not fixed up
                    // here.
                    if (_drugs != null)
                    {
                        _drugs.CollectionChanged -= FixupDrugs;
                    }
                    _drugs = value;
                    if (_drugs != null)
                    {
                        _drugs.CollectionChanged += FixupDrugs;
                    }
                    // Navigation changes notify listeners but leave the tracker state alone,
                    // unlike OnPropertyChanged.
                    OnNavigationPropertyChanged("Drugs");
                }
            }
        }
        private TrackableCollection<Drug> _drugs;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Added and Deleted are never changed to Modified here, and any other state becomes
            // Modified on every scalar change.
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
        /// The event is implemented explicitly, so subscribers must go through the
        /// INotifyPropertyChanged interface to reach the private backing event.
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
                // The tracker is created on first access. The setter moves the state-change
                // subscription, so only the current tracker can trigger clearing on delete.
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

        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            // Reacts before the tracker enters Deleted. For this class that means emptying Drugs.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// True only between the serializer's OnDeserializing and OnDeserialized callbacks. While
        /// it is true, FixupDrugs does nothing, so the graph is not rewritten in the middle of
        /// loading.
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
            // Tracking is switched on only after every member has been read, so the key setter
            // cannot throw during loading.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Drugs.Clear();
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// Keeps each Drug's DrugType pointing at this object. Example: adding drug d sets
        /// d.DrugType to this, and if this type is tracked, d starts tracking and the addition is
        /// recorded under "Drugs".
        /// </summary>
        private void FixupDrugs(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Drug item in e.NewItems)
                {
                    item.DrugType = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Drugs", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Drug item in e.OldItems)
                {
                    // A removed drug loses its DrugType only if it still points here, so a drug
                    // that has already moved to another type keeps its new owner.
                    if (ReferenceEquals(item.DrugType, this))
                    {
                        item.DrugType = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Drugs", item);
                    }
                }
            }
        }

        #endregion
    }
}
