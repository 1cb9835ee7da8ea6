/*
 * Models an allergen that points to one AllergenType, both through AllergenTypeID and through an
 * AllergenType reference, and owns a collection of Pt_Allergies children. Setting AllergenType
 * runs FixupAllergenType, which moves this object between the old and new type's Allergens lists,
 * copies the type's ID into AllergenTypeID and records the old reference. Adding or removing
 * children runs FixupPt_Allergies through the collection's change event. Both fixups return at
 * once while IsDeserializing is true, and OnDeserializedMethod then turns change tracking on. A
 * move to Deleted detaches the type and empties the child list.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(AllergenType))]
    [KnownType(typeof(Pt_Allergies))]
    public class Allergen : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int AllergenID
        {
            get { return _allergenID; }
            set
            {
                if (_allergenID != value)
                {
                    // The key may change only while tracking is off or the object is Added;
                    // otherwise the setter throws before anything is stored.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'AllergenID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _allergenID = value;
                    OnPropertyChanged("AllergenID");
                }
            }
        }
        private int _allergenID;

        [DataMember]
        public int AllergenTypeID
        {
            get { return _allergenTypeID; }
            set
            {
                if (_allergenTypeID != value)
                {
                    // The old ID is passed to the tracker before the field is overwritten.
                    ChangeTracker.RecordOriginalValue("AllergenTypeID", _allergenTypeID);
                    // Example: with AllergenType holding ID 5 and the field at 5, setting 7 drops
                    // the reference because it no longer matches. During deserialization the
                    // reference is left untouched.
                    if (!IsDeserializing)
                    {
                        if (this.AllergenType != null && this.AllergenType.AllergenTypeID != value)
                        {
                            this.AllergenType = null;
                        }
                    }
                    _allergenTypeID = value;
                    OnPropertyChanged("AllergenTypeID");
                }
            }
        }
        private int _allergenTypeID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public AllergenType AllergenType
        {
            get { return _allergenType; }
            set
            {
                if (!ReferenceEquals(_allergenType, value))
                {
                    var previousValue = _allergenType;
                    _allergenType = value;
                    // The field is updated before FixupAllergenType runs, so the fixup reads the
                    // new reference from the property and receives the old one as its argument.
                    FixupAllergenType(previousValue);
                    // Navigation changes raise PropertyChanged without marking the entity
                    // Modified; the state change comes through AllergenTypeID when the fixup
                    // copies in the new ID.
                    OnNavigationPropertyChanged("AllergenType");
                }
            }
        }
        private AllergenType _allergenType;

        [DataMember]
        public TrackableCollection<Pt_Allergies> Pt_Allergies
        {
            get
            {
                if (_pt_Allergies == null)
                {
                    // Created lazily with the handler attached, so every add or remove made
                    // through this property runs FixupPt_Allergies.
                    _pt_Allergies = new TrackableCollection<Pt_Allergies>();
                    _pt_Allergies.CollectionChanged += FixupPt_Allergies;
                }
                return _pt_Allergies;
            }
            set
            {
                if (!ReferenceEquals(_pt_Allergies, value))
                {
                    // The whole collection can be replaced only while tracking is off, because
                    // this setter records no additions or removals for the items it swaps.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Allergies != null)
                    {
                        _pt_Allergies.CollectionChanged -= FixupPt_Allergies;
                    }
                    _pt_Allergies = value;
                    if (_pt_Allergies != null)
                    {
                        _pt_Allergies.CollectionChanged += FixupPt_Allergies;
                    }
                    OnNavigationPropertyChanged("Pt_Allergies");
                }
            }
        }
        private TrackableCollection<Pt_Allergies> _pt_Allergies;

        #endregion

        #region ChangeTracking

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
            // Only a move into Deleted matters here; other state changes leave the relationships
            // intact.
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
            // Switched on after all members are read, so from then on the key setter and the
            // collection setter throw for the changes they forbid.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            // Setting the reference to null goes through FixupAllergenType, which removes this
            // object from the old type's Allergens; AllergenTypeID keeps its value.
            AllergenType = null;
            Pt_Allergies.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupAllergenType(AllergenType previousValue)
        {
            // While deserializing, the fixup returns at once, so no lists are edited and nothing
            // is recorded.
            if (IsDeserializing)
            {
                return;
            }

            // Removing this object from the previous type first keeps it from appearing in two
            // types' Allergens at the same time.
            if (previousValue != null && previousValue.Allergens.Contains(this))
            {
                previousValue.Allergens.Remove(this);
            }

            if (AllergenType != null)
            {
                // The Contains check stops the same allergen from being added twice to the new
                // type's list.
                if (!AllergenType.Allergens.Contains(this))
                {
                    AllergenType.Allergens.Add(this);
                }
                // Example: if the new type has ID 3 and AllergenTypeID is 5, the ID becomes 3.
                // That records 5 and marks the object Modified, and the setter keeps the reference
                // because 3 matches it.
                if (AllergenTypeID != AllergenType.AllergenTypeID)
                {
                    AllergenTypeID = AllergenType.AllergenTypeID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Example: moving from type A to B records A. Moving back to A finds A stored as
                // the original, so the entry is removed because the reference is back where it
                // started.
                if (ChangeTracker.OriginalValues.ContainsKey("AllergenType")
                    && (ChangeTracker.OriginalValues["AllergenType"] == AllergenType))
                {
                    ChangeTracker.OriginalValues.Remove("AllergenType");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("AllergenType", previousValue);
                }
                // A newly linked type that is not yet tracking gets StartTracking, so tracking
                // spreads along the link.
                if (AllergenType != null && !AllergenType.ChangeTracker.ChangeTrackingEnabled)
                {
                    AllergenType.StartTracking();
                }
            }
        }

        private void FixupPt_Allergies(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                // Each added child is pointed back at this allergen. If tracking is on, the child
                // is started tracking when needed and logged as an addition under Pt_Allergies.
                foreach (Pt_Allergies item in e.NewItems)
                {
                    item.Allergen = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Allergies", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Pt_Allergies item in e.OldItems)
                {
                    // The child's reference is cleared only if it still points here, so a child
                    // already moved to another allergen keeps its new parent.
                    if (ReferenceEquals(item.Allergen, this))
                    {
                        item.Allergen = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Allergies", item);
                    }
                }
            }
        }

        #endregion
    }
}
