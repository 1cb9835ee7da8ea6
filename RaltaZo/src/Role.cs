/*
 * Holds a role with its key, the ApplicationID foreign key, a single Application reference, and
 * child collections BoardStaffShifts and Users_Roles. The Application reference and ApplicationID
 * are kept in agreement from both directions: changing the ID drops a reference that no longer
 * matches, and setting the reference copies its ID. FixupApplication also moves this role between
 * the applications' Roles collections and records the original reference while tracking. The
 * collections use CollectionChanged fixups that set or clear each child's Role and log additions
 * and removals. A Deleted transition clears every association, and deserialization suppresses all
 * fixups until tracking is switched on at the end.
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
    [KnownType(typeof(BoardStaffShift))]
    [KnownType(typeof(Users_Roles))]
    public class Role : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int RoleID
        {
            get { return _roleID; }
            set
            {
                if (_roleID != value)
                {
                    // A key change on a tracked object that is not Added throws; the equality
                    // check before it lets an unchanged value pass silently.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'RoleID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _roleID = value;
                    OnPropertyChanged("RoleID");
                }
            }
        }
        private int _roleID;

        /// <summary>
        /// The old value is handed to RecordOriginalValue before anything changes. A reference that
        /// now disagrees is then dropped. For example, if Application has ID 3 and this is set to
        /// 5, Application becomes null, which removes the role from that application's Roles.
        /// Outside deserialization only, because the serializer may set the ID before or after the
        /// reference.
        /// </summary>
        [DataMember]
        public int ApplicationID
        {
            get { return _applicationID; }
            set
            {
                if (_applicationID != value)
                {
                    ChangeTracker.RecordOriginalValue("ApplicationID", _applicationID);
                    if (!IsDeserializing)
                    {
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

        /// <summary>
        /// The field is written before FixupApplication runs, so the fixup sees the new reference
        /// through Application and receives the old one as previousValue. Assigning the same
        /// instance again does nothing.
        /// </summary>
        [DataMember]
        public Application Application
        {
            get { return _application; }
            set
            {
                if (!ReferenceEquals(_application, value))
                {
                    var previousValue = _application;
                    _application = value;
                    FixupApplication(previousValue);
                    OnNavigationPropertyChanged("Application");
                }
            }
        }
        private Application _application;

        /// <summary>
        /// Read lazily and never null. Whole-collection replacement throws while tracking is on,
        /// and otherwise moves FixupBoardStaffShifts to the new instance.
        /// </summary>
        [DataMember]
        public TrackableCollection<BoardStaffShift> BoardStaffShifts
        {
            get
            {
                if (_boardStaffShifts == null)
                {
                    _boardStaffShifts = new TrackableCollection<BoardStaffShift>();
                    _boardStaffShifts.CollectionChanged += FixupBoardStaffShifts;
                }
                return _boardStaffShifts;
            }
            set
            {
                if (!ReferenceEquals(_boardStaffShifts, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_boardStaffShifts != null)
                    {
                        _boardStaffShifts.CollectionChanged -= FixupBoardStaffShifts;
                    }
                    _boardStaffShifts = value;
                    if (_boardStaffShifts != null)
                    {
                        _boardStaffShifts.CollectionChanged += FixupBoardStaffShifts;
                    }
                    OnNavigationPropertyChanged("BoardStaffShifts");
                }
            }
        }
        private TrackableCollection<BoardStaffShift> _boardStaffShifts;

        /// <summary>
        /// Follows the same lazy-creation and replacement rules as BoardStaffShifts, wired to
        /// FixupUsers_Roles.
        /// </summary>
        [DataMember]
        public TrackableCollection<Users_Roles> Users_Roles
        {
            get
            {
                if (_users_Roles == null)
                {
                    _users_Roles = new TrackableCollection<Users_Roles>();
                    _users_Roles.CollectionChanged += FixupUsers_Roles;
                }
                return _users_Roles;
            }
            set
            {
                if (!ReferenceEquals(_users_Roles, value))
                {
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_users_Roles != null)
                    {
                        _users_Roles.CollectionChanged -= FixupUsers_Roles;
                    }
                    _users_Roles = value;
                    if (_users_Roles != null)
                    {
                        _users_Roles.CollectionChanged += FixupUsers_Roles;
                    }
                    OnNavigationPropertyChanged("Users_Roles");
                }
            }
        }
        private TrackableCollection<Users_Roles> _users_Roles;

        #endregion

        #region ChangeTracking

        /// <summary>
        /// Primitive changes, including the ApplicationID sync done by FixupApplication, mark the
        /// role Modified unless it is Added or Deleted.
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
        /// A reference or collection swap notifies listeners without touching the state;
        /// FixupApplication and the collection fixups do the recording.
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

        /// <summary>
        /// Created on first read. The setter unhooks the state handler from the previous tracker
        /// before attaching it to the new one.
        /// </summary>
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

        /// <summary>
        /// Reacts only to the transition into Deleted.
        /// </summary>
        private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        /// <summary>
        /// True between the OnDeserializing and OnDeserialized callbacks; while set,
        /// FixupApplication and both collection fixups return immediately and ApplicationID skips
        /// its reference check.
        /// </summary>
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

        /// <summary>
        /// Setting Application to null goes through the setter, so FixupApplication removes the
        /// role from the previous application's Roles. ApplicationID keeps its value, because the
        /// ID is only synced when a non-null Application is assigned.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Application = null;
            BoardStaffShifts.Clear();
            Users_Roles.Clear();
        }

        #endregion

        #region Association Fixup

        /// <summary>
        /// Detaches the role from the previous application's Roles and attaches it to the new one.
        /// The Contains checks keep Roles from holding the role twice. The foreign key is then
        /// copied across.
        /// </summary>
        private void FixupApplication(Application previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Roles.Contains(this))
            {
                previousValue.Roles.Remove(this);
            }

            if (Application != null)
            {
                if (!Application.Roles.Contains(this))
                {
                    Application.Roles.Add(this);
                }
                // The ApplicationID setter then sees Application.ApplicationID equal to the
                // incoming value, so it leaves Application in place instead of clearing it.
                if (ApplicationID != Application.ApplicationID)
                {
                    ApplicationID = Application.ApplicationID;
                }
            }
            // If the recorded original equals the current reference, the change has been undone
            // and the entry is removed; otherwise previousValue is recorded. For example, moving
            // from A to B records A, and if that entry holds A, setting A again removes it. A
            // newly referenced application that is not yet tracking then starts tracking.
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Application")
                    && (ChangeTracker.OriginalValues["Application"] == Application))
                {
                    ChangeTracker.OriginalValues.Remove("Application");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Application", previousValue);
                }
                if (Application != null && !Application.ChangeTracker.ChangeTrackingEnabled)
                {
                    Application.StartTracking();
                }
            }
        }

        /// <summary>
        /// Each added shift has its Role set to this role and, with tracking on, starts tracking if
        /// needed and is logged under "BoardStaffShifts". A removed shift loses its Role only if it
        /// still points here, so one already moved to another role is untouched. The removal is
        /// logged when tracking is on.
        /// </summary>
        private void FixupBoardStaffShifts(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (BoardStaffShift item in e.NewItems)
                {
                    item.Role = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("BoardStaffShifts", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (BoardStaffShift item in e.OldItems)
                {
                    if (ReferenceEquals(item.Role, this))
                    {
                        item.Role = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("BoardStaffShifts", item);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors FixupBoardStaffShifts for Users_Roles, including the check that leaves a link
        /// already reassigned to another role alone.
        /// </summary>
        private void FixupUsers_Roles(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Users_Roles item in e.NewItems)
                {
                    item.Role = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Users_Roles", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Users_Roles item in e.OldItems)
                {
                    if (ReferenceEquals(item.Role, this))
                    {
                        item.Role = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Users_Roles", item);
                    }
                }
            }
        }

        #endregion
    }
}
