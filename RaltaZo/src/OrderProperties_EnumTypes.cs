/*
 * Keeps one link record in step with its EnumType: the EnumTypeID value, the EnumType reference
 * and that EnumType's OrderProperties_EnumTypes collection are reconciled whenever either side is
 * set. Changes go to a lazily created ObjectChangeTracker, with old values recorded first, and to
 * PropertyChanged subscribers. Between the OnDeserializing and OnDeserialized callbacks this
 * reconciling is suppressed, and tracking is switched on once deserialization ends. Moving the
 * tracker to Deleted clears the EnumType reference, which takes this object out of that EnumType's
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// IsReference makes the serializer write a shared object once and restore it as a shared
    /// reference, which the two-way link with EnumType needs.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(EnumType))]
    public class OrderProperties_EnumTypes : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int OrderProperties_EnumTypesID
        {
            get { return _orderProperties_EnumTypesID; }
            set
            {
                if (_orderProperties_EnumTypesID != value)
                {
                    // Example: an untracked object can take key 5 and then 6; once tracking is on
                    // and the state is Unchanged or Modified, the change throws, while in Added it
                    // is still allowed.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'OrderProperties_EnumTypesID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _orderProperties_EnumTypesID = value;
                    OnPropertyChanged("OrderProperties_EnumTypesID");
                }
            }
        }
        private int _orderProperties_EnumTypesID;

        [DataMember]
        public int EnumTypeID
        {
            get { return _enumTypeID; }
            set
            {
                if (_enumTypeID != value)
                {
                    ChangeTracker.RecordOriginalValue("EnumTypeID", _enumTypeID);
                    if (!IsDeserializing)
                    {
                        // An attached EnumType whose id differs from the new value is dropped so
                        // that id and reference cannot disagree. Example: EnumType has id 3 and
                        // EnumTypeID is set to 4, so EnumType becomes null, detaching this object,
                        // and then the field takes 4. This is skipped while deserializing, when
                        // members arrive one at a time.
                        if (this.EnumType != null && this.EnumType.EnumTypeID != value)
                        {
                            this.EnumType = null;
                        }
                    }
                    _enumTypeID = value;
                    OnPropertyChanged("EnumTypeID");
                }
            }
        }
        private int _enumTypeID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public EnumType EnumType
        {
            get { return _enumType; }
            set
            {
                if (!ReferenceEquals(_enumType, value))
                {
                    var previousValue = _enumType;
                    // The field is set before the fixup because the fixup reads the new value
                    // through the property and gets the old one as its argument.
                    _enumType = value;
                    FixupEnumType(previousValue);
                    OnNavigationPropertyChanged("EnumType");
                }
            }
        }
        private EnumType _enumType;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Added and Deleted are kept; any other state, such as Unchanged, becomes Modified.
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
            // Created on first read and hooked to HandleObjectStateChanging; the setter moves that
            // subscription from the old tracker to the new one.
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
            EnumType = null;
        }

        #endregion

        #region Association Fixup

        private void FixupEnumType(EnumType previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // Detaching from the previous EnumType first means a move from one EnumType to another
            // leaves this object only in the new one's collection.
            if (previousValue != null && previousValue.OrderProperties_EnumTypes.Contains(this))
            {
                previousValue.OrderProperties_EnumTypes.Remove(this);
            }

            if (EnumType != null)
            {
                if (!EnumType.OrderProperties_EnumTypes.Contains(this))
                {
                    EnumType.OrderProperties_EnumTypes.Add(this);
                }
                // This goes through the EnumTypeID setter, which records the old id and marks the
                // object Modified. Example: EnumType id 7 and EnumTypeID 2; the setter gets 7,
                // finds EnumType.EnumTypeID equal to 7 and keeps the reference.
                if (EnumTypeID != EnumType.EnumTypeID)
                {
                    EnumTypeID = EnumType.EnumTypeID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Setting the reference back to its stored original removes that entry, because
                // the change is undone. Example: original A, set to B records A, set back to A
                // drops the entry; otherwise the previous reference is recorded.
                if (ChangeTracker.OriginalValues.ContainsKey("EnumType")
                    && (ChangeTracker.OriginalValues["EnumType"] == EnumType))
                {
                    ChangeTracker.OriginalValues.Remove("EnumType");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("EnumType", previousValue);
                }
                // A newly attached EnumType that is not yet tracking is started, so both ends of
                // the link are tracked together.
                if (EnumType != null && !EnumType.ChangeTracker.ChangeTrackingEnabled)
                {
                    EnumType.StartTracking();
                }
            }
        }

        #endregion
    }
}
