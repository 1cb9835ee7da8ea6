/*
 * Holds an AppSetting entity that belongs to one Application, stored both as the ApplicationID
 * foreign key and as the Application reference, and keeps the two in step. Assigning Application
 * moves this setting from the old parent's AppSettings to the new one, copies the new
 * ApplicationID and records the previous reference with the tracker. Assigning an ApplicationID
 * that disagrees with the current Application drops the reference. Both paths skip their syncing
 * while deserializing. A move to Deleted clears Application, which removes the setting from its
 * parent's collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(Application))]
    public class AppSetting : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int AppSettingID
        {
            get { return _appSettingID; }
            set
            {
                if (_appSettingID != value)
                {
                    // Key changes are refused while tracking is on unless the entity is Added; the
                    // throw happens before the field is touched.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'AppSettingID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _appSettingID = value;
                    OnPropertyChanged("AppSettingID");
                }
            }
        }
        private int _appSettingID;

        [DataMember]
        public int ApplicationID
        {
            get { return _applicationID; }
            set
            {
                if (_applicationID != value)
                {
                    // The old ID is handed to the tracker before the field is overwritten.
                    ChangeTracker.RecordOriginalValue("ApplicationID", _applicationID);
                    if (!IsDeserializing)
                    {
                        // For example, if Application has ApplicationID 5 and ApplicationID is set
                        // to 7, Application becomes null (its fixup removes this setting from that
                        // parent's AppSettings) and then the field becomes 7. Setting 5 instead
                        // keeps the reference.
                        if (this.Application != null && this.Application.ApplicationID != value)
                        {
                            this.Application = null;
                        }
                    }
                    _applicationID = value;
                    OnPropertyChanged("ApplicationID");
                }
            }
        }
        private int _applicationID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public Application Application
        {
            get { return _application; }
            set
            {
                if (!ReferenceEquals(_application, value))
                {
                    // The new value is stored before fixup, so FixupApplication sees the new
                    // Application and gets the old one as its parameter.
                    var previousValue = _application;
                    _application = value;
                    FixupApplication(previousValue);
                    // The notification is raised only after both ends of the link and the foreign
                    // key are updated.
                    OnNavigationPropertyChanged("Application");
                }
            }
        }
        private Application _application;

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
            // Setting null goes through FixupApplication, which detaches this setting from its
            // parent and records the previous reference.
            Application = null;
        }

        #endregion

        #region Association Fixup

        private void FixupApplication(Application previousValue)
        {
            // During deserialization, both the parent's collection and ApplicationID come from the
            // data itself.
            if (IsDeserializing)
            {
                return;
            }

            // The Contains checks stop the setting from being removed twice or listed twice in a
            // parent's AppSettings.
            if (previousValue != null && previousValue.AppSettings.Contains(this))
            {
                previousValue.AppSettings.Remove(this);
            }

            if (Application != null)
            {
                if (!Application.AppSettings.Contains(this))
                {
                    Application.AppSettings.Add(this);
                }
                // For example, assigning an Application whose ApplicationID is 12 while
                // ApplicationID is 3 runs the ApplicationID setter: it records 3, keeps the
                // reference because the IDs now match, and stores 12.
                if (ApplicationID != Application.ApplicationID)
                {
                    ApplicationID = Application.ApplicationID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the recorded original equals the new reference, that entry is removed, so
                // reassigning the original is not kept as a change. Otherwise the previous
                // reference is recorded.
                if (ChangeTracker.OriginalValues.ContainsKey("Application")
                    && (ChangeTracker.OriginalValues["Application"] == Application))
                {
                    ChangeTracker.OriginalValues.Remove("Application");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Application", previousValue);
                }
                // A newly linked parent is put under tracking too, so its own edits are captured.
                if (Application != null && !Application.ChangeTracker.ChangeTrackingEnabled)
                {
                    Application.StartTracking();
                }
            }
        }

        #endregion
    }
}
