/*
 * Holds a surgeon entity: an integer key plus code, name parts, last-modified time and user, and
 * department and status numbers. Each setter does nothing when the value is unchanged. Otherwise
 * it stores the value and calls OnPropertyChanged, which marks an Unchanged or Modified surgeon
 * Modified and raises PropertyChanged. Only the key is guarded against change while tracked. The
 * class has no navigation collections, so the delete handler wired to the tracker finds nothing to
 * clear. Deserialization enables tracking once the members are restored.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    [DataContract(IsReference = true)]
    public class Surgeon : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int SurgeonID
        {
            get { return _surgeonID; }
            set
            {
                if (_surgeonID != value)
                {
                    // The key is frozen once tracked unless the surgeon is Added. For example,
                    // SurgeonID 12 changed to 13 on an Unchanged surgeon throws, while the same
                    // change on an Added one succeeds.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'SurgeonID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _surgeonID = value;
                    OnPropertyChanged("SurgeonID");
                }
            }
        }
        private int _surgeonID;

        [DataMember]
        public string Code
        {
            get { return _code; }
            set
            {
                // Strings compare by value, so assigning an equal string is a no-op. Changing null
                // to an empty string counts as an edit and marks the surgeon Modified.
                if (_code != value)
                {
                    _code = value;
                    OnPropertyChanged("Code");
                }
            }
        }
        private string _code;

        [DataMember]
        public string LastName
        {
            get { return _lastName; }
            set
            {
                if (_lastName != value)
                {
                    _lastName = value;
                    OnPropertyChanged("LastName");
                }
            }
        }
        private string _lastName;

        [DataMember]
        public string FirstName
        {
            get { return _firstName; }
            set
            {
                if (_firstName != value)
                {
                    _firstName = value;
                    OnPropertyChanged("FirstName");
                }
            }
        }
        private string _firstName;

        [DataMember]
        public string MiddleName
        {
            get { return _middleName; }
            set
            {
                if (_middleName != value)
                {
                    _middleName = value;
                    OnPropertyChanged("MiddleName");
                }
            }
        }
        private string _middleName;

        [DataMember]
        public System.DateTime LastModified
        {
            get { return _lastModified; }
            set
            {
                // DateTime equality compares ticks only, so a value with the same ticks but a
                // different Kind is not treated as an edit.
                if (_lastModified != value)
                {
                    _lastModified = value;
                    OnPropertyChanged("LastModified");
                }
            }
        }
        private System.DateTime _lastModified;

        [DataMember]
        public string ModifiedBy
        {
            get { return _modifiedBy; }
            set
            {
                // Like the other text fields, this value is stored without any length or null
                // check.
                if (_modifiedBy != value)
                {
                    _modifiedBy = value;
                    OnPropertyChanged("ModifiedBy");
                }
            }
        }
        private string _modifiedBy;

        [DataMember]
        public int DepartmentID
        {
            get { return _departmentID; }
            set
            {
                // An ordinary value rather than a key: changing it from 4 to 9 on a tracked,
                // Unchanged surgeon does not throw and only makes it Modified.
                if (_departmentID != value)
                {
                    _departmentID = value;
                    OnPropertyChanged("DepartmentID");
                }
            }
        }
        private int _departmentID;

        [DataMember]
        public int StatusID
        {
            get { return _statusID; }
            set
            {
                // Also not a key, so it may change at any time; any different value marks the
                // surgeon Modified.
                if (_statusID != value)
                {
                    _statusID = value;
                    OnPropertyChanged("StatusID");
                }
            }
        }
        private int _statusID;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Added and Deleted are left as they are, so a surgeon added and then edited is still
            // Added.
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
        /// Raises the event without touching the state.
        /// </summary>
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
                // Created on first read and subscribed at once, so every surgeon has a tracker
                // whose deletion reaches the handler.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The handler moves from the old tracker to the new one; assigning null leaves
                // none until the next read creates one.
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
            // Only a move to Deleted calls ClearNavigationProperties.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // Marks the object while the serializer fills its members.
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // Tracking begins here, after all members are restored, so edits made after arrival
            // are tracked.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Empty because the surgeon holds no collections; virtual so a subclass can clear its own
        /// links on delete.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
        }

        #endregion
    }
}
