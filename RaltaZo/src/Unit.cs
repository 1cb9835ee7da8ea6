/*
 * Holds a unit's key and its Pt_Vaccinations collection, and keeps each vaccination's Unit
 * reference in line with whether it is in that collection, reporting changes to an
 * ObjectChangeTracker. Adding to or removing from the collection runs FixupPt_Vaccinations.
 * Setters mark the tracker Modified and raise PropertyChanged, and a switch to Deleted empties the
 * collection. Deserialization suppresses the fixup and ends by enabling tracking.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// IsReference lets DataContractSerializer write a unit once and refer back to it, so
    /// vaccinations pointing at this unit don't loop. KnownType admits Pt_Vaccinations objects into
    /// the graph.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Pt_Vaccinations))]
    public class Unit : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int UnitID
        {
            get { return _unitID; }
            set
            {
                if (_unitID != value)
                {
                    // Key changes are allowed only while tracking is off or the unit is Added. A
                    // tracked unit in any other state throws when UnitID goes from 3 to 4, while
                    // assigning the same value is ignored by the check above.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'UnitID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _unitID = value;
                    OnPropertyChanged("UnitID");
                }
            }
        }
        private int _unitID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<Pt_Vaccinations> Pt_Vaccinations
        {
            get
            {
                // Created on first read and wired to the fixup at once, so the getter never
                // returns null and every later add or remove reaches FixupPt_Vaccinations.
                if (_pt_Vaccinations == null)
                {
                    _pt_Vaccinations = new TrackableCollection<Pt_Vaccinations>();
                    _pt_Vaccinations.CollectionChanged += FixupPt_Vaccinations;
                }
                return _pt_Vaccinations;
            }
            set
            {
                if (!ReferenceEquals(_pt_Vaccinations, value))
                {
                    // Swapping the whole collection is refused while tracking is on. With tracking
                    // off, the handler moves from the old collection to the new one, and items
                    // already in the new collection are not passed through the fixup by this
                    // assignment.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Vaccinations != null)
                    {
                        _pt_Vaccinations.CollectionChanged -= FixupPt_Vaccinations;
                    }
                    _pt_Vaccinations = value;
                    if (_pt_Vaccinations != null)
                    {
                        _pt_Vaccinations.CollectionChanged += FixupPt_Vaccinations;
                    }
                    OnNavigationPropertyChanged("Pt_Vaccinations");
                }
            }
        }
        private TrackableCollection<Pt_Vaccinations> _pt_Vaccinations;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Added and Deleted are left as they are, so a new unit stays Added and a deleted one
            // isn't turned back to Modified. Reading ChangeTracker here creates a tracker if there
            // is none.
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
            // The subscription follows the tracker, so only the current one can trigger
            // ClearNavigationProperties. After null is assigned, the next read of the getter
            // creates a fresh tracker.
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
            // Deleting a unit empties Pt_Vaccinations, and the fixup then nulls each removed
            // item's Unit that still points here.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // While this is true, FixupPt_Vaccinations returns at once, so collection changes made
            // during deserialization are neither linked back nor recorded.
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // Every deserialized unit ends up tracked, and a tracker is created here if none was
            // read.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Pt_Vaccinations.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupPt_Vaccinations(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_Vaccinations item in e.NewItems)
                {
                    item.Unit = this;
                    // Only a tracking unit pulls untracked items into tracking and records the
                    // addition under the name Pt_Vaccinations. With tracking off, only the
                    // back-reference is set.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Vaccinations", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Pt_Vaccinations item in e.OldItems)
                {
                    // An item moved to another unit may already point there when its removal
                    // arrives here. Only a back-reference to this unit is cleared, so that move is
                    // not undone.
                    if (ReferenceEquals(item.Unit, this))
                    {
                        item.Unit = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Vaccinations", item);
                    }
                }
            }
        }

        #endregion
    }
}
