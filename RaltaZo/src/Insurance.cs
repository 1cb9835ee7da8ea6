/*
 * Models an entity with an integer key and a collection of Pt_Insurances objects, keeping the link
 * from each item back to this Insurance consistent. Adding an item sets its Insurance to this
 * object. Removing an item clears that reference if it still points here. With tracking on,
 * additions and removals are also recorded in this object's tracker. Key edits are refused while
 * tracked, except in the Added state, and swapping the collection is refused whenever tracking is
 * on. Deserialization bypasses the fixup and ends by enabling tracking.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// IsReference preserves identity and cycles between this object and its items. KnownType
    /// admits Pt_Insurances instances into the serialized graph.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Pt_Insurances))]
    public class Insurance : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int InsuranceID
        {
            get { return _insuranceID; }
            set
            {
                if (_insuranceID != value)
                {
                    // Example: a tracked, Unchanged insurance with key 8 throws when set to 12. An
                    // Added one accepts it and stays Added.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'InsuranceID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _insuranceID = value;
                    OnPropertyChanged("InsuranceID");
                }
            }
        }
        private int _insuranceID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<Pt_Insurances> Pt_Insurances
        {
            get
            {
                // The collection is made on first access with FixupPt_Insurances attached, so
                // every later Add or Remove goes through fixup.
                if (_pt_Insurances == null)
                {
                    _pt_Insurances = new TrackableCollection<Pt_Insurances>();
                    _pt_Insurances.CollectionChanged += FixupPt_Insurances;
                }
                return _pt_Insurances;
            }
            set
            {
                if (!ReferenceEquals(_pt_Insurances, value))
                {
                    // A replacement collection's existing items raise no CollectionChanged and so
                    // get no fixup. Swapping is therefore allowed only while tracking is off.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler leaves the old collection and joins the new one, so edits to the
                    // discarded collection no longer affect this object.
                    if (_pt_Insurances != null)
                    {
                        _pt_Insurances.CollectionChanged -= FixupPt_Insurances;
                    }
                    _pt_Insurances = value;
                    if (_pt_Insurances != null)
                    {
                        _pt_Insurances.CollectionChanged += FixupPt_Insurances;
                    }
                    // Replacing the collection notifies listeners without marking the object
                    // Modified.
                    OnNavigationPropertyChanged("Pt_Insurances");
                }
            }
        }
        private TrackableCollection<Pt_Insurances> _pt_Insurances;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Added or Deleted objects keep their state; anything else becomes Modified.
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
            // The navigation clear runs only when the object is moving to Deleted.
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
            // Empties Pt_Insurances when this insurance is being deleted, so it no longer holds
            // its items.
            Pt_Insurances.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupPt_Insurances(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Items added by the deserializer are skipped here, so restoring a graph neither
            // overwrites their Insurance nor records them as new additions.
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_Insurances item in e.NewItems)
                {
                    // The back-reference is set first, whether or not tracking is on.
                    item.Insurance = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // An untracked item added to a tracked Insurance has StartTracking called
                        // on it before the addition is recorded under the name "Pt_Insurances".
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Insurances", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Pt_Insurances item in e.OldItems)
                {
                    // The reference is cleared only if it still points here. Example: an item
                    // already moved to another Insurance and then removed from this one keeps the
                    // other link.
                    if (ReferenceEquals(item.Insurance, this))
                    {
                        item.Insurance = null;
                    }
                    // Removals are recorded only while tracking is on, matching the addition
                    // branch.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Insurances", item);
                    }
                }
            }
        }

        #endregion
    }
}
