/*
 * Maintains a change-tracked DirectoryService with an integer key, a Domain string and a
 * one-to-many collection of Application objects. The Applications collection is created lazily,
 * and its CollectionChanged event drives FixupApplications. That method points each added
 * Application's DirectoryService at this object and clears it on removed items that still point
 * here. When tracking is on, each addition and removal is also reported to the tracker, and added
 * Applications that are not yet tracked are made to start tracking. The whole collection can be
 * replaced only while tracking is off. Deletion empties the collection through
 * ClearNavigationProperties.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// IsReference = true keeps the cycle between this object and its Applications as shared
    /// references when serialized.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Application))]
    public class DirectoryService : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int DirectoryServiceID
        {
            get { return _directoryServiceID; }
            set
            {
                if (_directoryServiceID != value)
                {
                    // A tracked object that is not Added refuses any change to DirectoryServiceID.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'DirectoryServiceID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _directoryServiceID = value;
                    OnPropertyChanged("DirectoryServiceID");
                }
            }
        }
        private int _directoryServiceID;

        [DataMember]
        public string Domain
        {
            get { return _domain; }
            set
            {
                // Strings are compared by value, so assigning an equal string does nothing, while
                // null and an empty string count as different values.
                if (_domain != value)
                {
                    _domain = value;
                    OnPropertyChanged("Domain");
                }
            }
        }
        private string _domain;

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<Application> Applications
        {
            get
            {
                // Because the collection is created on first read with FixupApplications attached,
                // reading Applications never returns null.
                if (_applications == null)
                {
                    _applications = new TrackableCollection<Application>();
                    _applications.CollectionChanged += FixupApplications;
                }
                return _applications;
            }
            set
            {
                if (!ReferenceEquals(_applications, value))
                {
                    // Replacing the instance raises no CollectionChanged, so none of its items
                    // would get a back-reference or a tracker record; that is why this is refused
                    // while tracking is on.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The fixup handler moves from the old collection to the new one; items
                    // already in the new collection are not fixed up, because no add event fires
                    // for them.
                    if (_applications != null)
                    {
                        _applications.CollectionChanged -= FixupApplications;
                    }
                    _applications = value;
                    if (_applications != null)
                    {
                        _applications.CollectionChanged += FixupApplications;
                    }
                    OnNavigationPropertyChanged("Applications");
                }
            }
        }
        private TrackableCollection<Application> _applications;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Scalar changes make any state other than Added or Deleted into Modified.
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
        /// Raised when the Applications collection is replaced, without changing the state.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Handlers reach this event only through an INotifyPropertyChanged reference.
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
                // The tracker is created lazily, so reading ChangeTracker never yields null, and
                // the state handler is subscribed at once.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The handler is moved to the new tracker so that a tracker which has been
                // replaced cannot clear this object's Applications.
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
            // Applications is emptied only on a pending move to Deleted.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // FixupApplications returns early while this flag is set, so items read during
            // deserialization keep the references they were serialized with.
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // After this, replacing Applications throws and changes to the collection are reported
            // to the tracker.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            // Reading Applications here creates the collection if needed, so Clear is always
            // called on a collection that exists.
            Applications.Clear();
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// Keeps each Application's DirectoryService in line with membership in this collection;
        /// for example, adding application A while tracking is on sets A.DirectoryService to this
        /// object, starts tracking on A if it was off, then records A as added under
        /// "Applications".
        /// </summary>
        private void FixupApplications(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Application item in e.NewItems)
                {
                    item.DirectoryService = this;
                    // Tracker work happens only when tracking is on; otherwise only the
                    // back-reference is set.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // An untracked item is started before its addition is recorded.
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Applications", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Application item in e.OldItems)
                {
                    // Only items that still point here are detached, so an Application already
                    // moved to another DirectoryService keeps that reference.
                    if (ReferenceEquals(item.DirectoryService, this))
                    {
                        item.DirectoryService = null;
                    }
                    // The removal is recorded even when the item no longer pointed at this object.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Applications", item);
                    }
                }
            }
        }

        #endregion
    }
}
