/*
 * Stores one integer key in a data-contract entity that records its own change state and raises
 * property-change notifications. The key setter rejects changes on tracked objects outside the
 * Added state, and OnPropertyChanged turns Unchanged or Modified into Modified before notifying
 * listeners. The tracker is created lazily and the setter moves the ObjectStateChanging
 * subscription to each new tracker, so a move to Deleted calls ClearNavigationProperties, which is
 * empty here. Once deserialization completes, IsDeserializing is reset and tracking is enabled.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// IsReference makes the serializer preserve identity, so shared references stay shared after
    /// reading.
    /// </summary>
    [DataContract(IsReference = true)]
    public class DTTemplate : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int DTTemplateID
        {
            get { return _dTTemplateID; }
            set
            {
                if (_dTTemplateID != value)
                {
                    // With tracking enabled, only an Added object may change its key. For example,
                    // Added 0 to 6 is stored, while Unchanged 6 to 7 throws. Reading ChangeTracker
                    // may create the tracker.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'DTTemplateID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _dTTemplateID = value;
                    OnPropertyChanged("DTTemplateID");
                }
            }
        }
        private int _dTTemplateID;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Added and Deleted are preserved, so a property edit cannot cancel a pending insert
            // or delete.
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
        /// This notifies about navigation changes only and leaves the state untouched.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Explicit implementation: the event is visible only through INotifyPropertyChanged.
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
                // Creating the tracker on demand with its handler means the getter always yields a
                // tracker.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The subscription is moved to the new tracker, and an old tracker no longer
                // triggers cleanup here.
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
            // From this point the key setter's guard is in force.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        /// <summary>
        /// Called on the move to Deleted, and has nothing to clear here.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
        }

        #endregion
    }
}
