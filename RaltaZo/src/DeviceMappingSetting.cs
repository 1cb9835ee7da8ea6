/*
 * Keeps a change-tracked DeviceMappingSetting in step with its DeviceMapping. It holds an integer
 * key and an integer foreign key, and it must stay in both directions in the DeviceMappingSettings
 * collection of that mapping. Assigning DeviceMapping runs FixupDeviceMapping, which moves this
 * object from the old mapping's collection to the new one, copies the mapping's ID into
 * DeviceMappingID and hands the previous reference to the tracker. Assigning a DeviceMappingID
 * that disagrees with the attached mapping drops the reference instead. Scalar changes go through
 * OnPropertyChanged, which marks the object Modified unless it is Added or Deleted. While data
 * contract deserialization runs, IsDeserializing suppresses fixup, and tracking is switched on
 * when it ends.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// IsReference = true lets the serializer keep shared references and cycles, such as this
    /// object and its DeviceMapping pointing at each other, instead of writing duplicate copies.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(DeviceMapping))]
    public class DeviceMappingSetting : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int DeviceMappingSettingID
        {
            get { return _deviceMappingSettingID; }
            set
            {
                if (_deviceMappingSettingID != value)
                {
                    // Once tracking is on, the key may change only in the Added state; a tracked
                    // object in the Modified state throws here when its ID goes from 5 to 6.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'DeviceMappingSettingID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _deviceMappingSettingID = value;
                    OnPropertyChanged("DeviceMappingSettingID");
                }
            }
        }
        private int _deviceMappingSettingID;

        [DataMember]
        public int DeviceMappingID
        {
            get { return _deviceMappingID; }
            set
            {
                if (_deviceMappingID != value)
                {
                    // The old foreign key value goes to the tracker before the field is
                    // overwritten, and this happens even during deserialization.
                    ChangeTracker.RecordOriginalValue("DeviceMappingID", _deviceMappingID);
                    if (!IsDeserializing)
                    {
                        // If the new ID no longer matches the attached mapping, the reference is
                        // detached; with DeviceMapping.DeviceMappingID 3 and value 4,
                        // DeviceMapping becomes null, which runs the fixup that removes this
                        // object from that mapping's collection, and then the field takes 4.
                        if (this.DeviceMapping != null && this.DeviceMapping.DeviceMappingID != value)
                        {
                            this.DeviceMapping = null;
                        }
                    }
                    _deviceMappingID = value;
                    OnPropertyChanged("DeviceMappingID");
                }
            }
        }
        private int _deviceMappingID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public DeviceMapping DeviceMapping
        {
            get { return _deviceMapping; }
            set
            {
                // Because the comparison is by reference, assigning the same instance again runs
                // neither the fixup nor the event.
                if (!ReferenceEquals(_deviceMapping, value))
                {
                    // The field is updated before the fixup, so FixupDeviceMapping reads the new
                    // reference through DeviceMapping and receives the old one as its argument.
                    var previousValue = _deviceMapping;
                    _deviceMapping = value;
                    FixupDeviceMapping(previousValue);
                    OnNavigationPropertyChanged("DeviceMapping");
                }
            }
        }
        private DeviceMapping _deviceMapping;

        #endregion

        #region ChangeTracking

        /// <summary>
        /// Any state other than Added or Deleted becomes Modified, so an insert or a delete is not
        /// turned into an update by a later scalar change.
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
        /// Reference changes only raise the event and leave the object's state alone;
        /// FixupDeviceMapping handles their original values.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Because the interface is implemented explicitly, handlers can be attached only through
        /// an INotifyPropertyChanged reference, and they are stored in the private _propertyChanged
        /// event.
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
                // The tracker is created lazily, so reading ChangeTracker never returns null, and
                // the state-change handler is attached in the same step.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Replacing the tracker moves the ObjectStateChanging subscription from the old
                // one to the new one, so only the current tracker can trigger
                // ClearNavigationProperties.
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
            // When the tracker is about to move to Deleted, the reference to DeviceMapping is
            // cleared, which through the fixup also takes this object out of that mapping's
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
            // This is set before members are read, so setters skip association fixup on an object
            // that is only partly built.
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // From here on, key changes throw unless the object is Added, and reference changes
            // are recorded with the tracker.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            DeviceMapping = null;
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// Brings the back-reference collections and the foreign key in line with the current
        /// DeviceMapping, then records the reference change if tracking is on.
        /// </summary>
        private void FixupDeviceMapping(DeviceMapping previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // This object is detached from the previous mapping first, and the Contains check
            // skips the removal when it is not there.
            if (previousValue != null && previousValue.DeviceMappingSettings.Contains(this))
            {
                previousValue.DeviceMappingSettings.Remove(this);
            }

            if (DeviceMapping != null)
            {
                // The Contains check keeps this object from being added twice when the new
                // mapping's collection already holds it.
                if (!DeviceMapping.DeviceMappingSettings.Contains(this))
                {
                    DeviceMapping.DeviceMappingSettings.Add(this);
                }
                // The key is copied through the DeviceMappingID setter; for a mapping with ID 7
                // and a current value of 2, the setter sees that 7 matches the attached mapping,
                // keeps the reference and stores 7.
                if (DeviceMappingID != DeviceMapping.DeviceMappingID)
                {
                    DeviceMappingID = DeviceMapping.DeviceMappingID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // When the reference returns to the value held as original, that entry is removed,
                // so going from A to B and back to A leaves no recorded change; otherwise the
                // previous reference is passed as the original.
                if (ChangeTracker.OriginalValues.ContainsKey("DeviceMapping")
                    && (ChangeTracker.OriginalValues["DeviceMapping"] == DeviceMapping))
                {
                    ChangeTracker.OriginalValues.Remove("DeviceMapping");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("DeviceMapping", previousValue);
                }
                // A newly attached mapping that is not yet tracked is made to start tracking along
                // with this object.
                if (DeviceMapping != null && !DeviceMapping.ChangeTracker.ChangeTrackingEnabled)
                {
                    DeviceMapping.StartTracking();
                }
            }
        }

        #endregion
    }
}
