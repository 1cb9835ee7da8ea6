/*
 * Represents a device group that belongs to a domain through a DomainID key and a Domain
 * reference, which are kept in step. Assigning Domain runs FixupDomain, which moves the group
 * between the old and new domain's DeviceGroups, copies the domain's key into DomainID and records
 * the previous reference with the tracker. Setting a DomainID that doesn't match the attached
 * domain clears Domain instead. A change to Deleted empties the reference through the tracker's
 * event handler, and the fixups stay off while the object is being deserialized.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(Domain))]
    public class DeviceGroup : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int DeviceGroupID
        {
            get { return _deviceGroupID; }
            set
            {
                if (_deviceGroupID != value)
                {
                    // The key is fixed once tracking is on and the group is no longer Added.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'DeviceGroupID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _deviceGroupID = value;
                    OnPropertyChanged("DeviceGroupID");
                }
            }
        }
        private int _deviceGroupID;

        [DataMember]
        public int DomainID
        {
            get { return _domainID; }
            set
            {
                if (_domainID != value)
                {
                    // The previous key goes to the tracker on every change, before the link is
                    // checked.
                    ChangeTracker.RecordOriginalValue("DomainID", _domainID);
                    if (!IsDeserializing)
                    {
                        // If domain 4 is attached and DomainID becomes 11, the stale reference is
                        // cleared, and its fixup removes the group from domain 4's DeviceGroups.
                        if (this.Domain != null && this.Domain.DomainID != value)
                        {
                            this.Domain = null;
                        }
                    }
                    _domainID = value;
                    OnPropertyChanged("DomainID");
                }
            }
        }
        private int _domainID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public Domain Domain
        {
            get { return _domain; }
            set
            {
                if (!ReferenceEquals(_domain, value))
                {
                    // The fixup receives the old reference so it can remove the group from that
                    // domain's collection.
                    var previousValue = _domain;
                    _domain = value;
                    FixupDomain(previousValue);
                    // This raises PropertyChanged without touching the state; a state change comes
                    // only from the DomainID copy inside the fixup.
                    OnNavigationPropertyChanged("Domain");
                }
            }
        }
        private Domain _domain;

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
                // Unhooking first stops a replaced tracker from clearing this group's Domain on
                // its own later deletes, and avoids subscribing twice.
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
                // Clearing on Deleted means a removed group no longer appears in its domain's
                // DeviceGroups.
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
            Domain = null;
        }

        #endregion

        #region Association Fixup

        private void FixupDomain(Domain previousValue)
        {
            // While deserializing, only the field is set; collections, key and tracker are left
            // untouched.
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.DeviceGroups.Contains(this))
            {
                previousValue.DeviceGroups.Remove(this);
            }

            if (Domain != null)
            {
                // The group is added only if it is missing, which avoids duplicates in
                // DeviceGroups.
                if (!Domain.DeviceGroups.Contains(this))
                {
                    Domain.DeviceGroups.Add(this);
                }
                if (DomainID != Domain.DomainID)
                {
                    // Copying the key through the setter records the old DomainID and marks the
                    // group Modified unless it is Added or Deleted; the matching keys leave Domain
                    // attached.
                    DomainID = Domain.DomainID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Reassigning the recorded original, such as going back from B to A after A was
                // recorded, removes the entry; other changes record previousValue.
                if (ChangeTracker.OriginalValues.ContainsKey("Domain")
                    && (ChangeTracker.OriginalValues["Domain"] == Domain))
                {
                    ChangeTracker.OriginalValues.Remove("Domain");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Domain", previousValue);
                }
                if (Domain != null && !Domain.ChangeTracker.ChangeTrackingEnabled)
                {
                    // A domain with tracking off gets StartTracking when it is linked here.
                    Domain.StartTracking();
                }
            }
        }

        #endregion
    }
}
