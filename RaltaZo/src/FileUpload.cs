/*
 * Models a serializable, self-tracking upload record keyed by FileUploadID that belongs to one
 * Facility, through both a FacilityID key and a Facility reference kept in agreement. Assigning
 * Facility runs FixupFacility, which moves this record from the old facility's FileUploads
 * collection to the new one, copies the facility's key into FacilityID, and records the previous
 * reference in the shared ObjectChangeTracker. Setting FacilityID to a value that disagrees with
 * the linked facility drops the reference instead. IsDeserializing switches this off during
 * loading, and a move to Deleted unlinks the facility.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// IsReference = true preserves identity, because this record is also reachable through a
    /// facility's FileUploads; KnownType admits Facility objects.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Facility))]
    public class FileUpload : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int FileUploadID
        {
            get { return _fileUploadID; }
            set
            {
                // Writing the same ID is ignored; a change throws on a tracked record unless it is
                // Added, for example changing ID 10 to 11 while Unchanged.
                if (_fileUploadID != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'FileUploadID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _fileUploadID = value;
                    OnPropertyChanged("FileUploadID");
                }
            }
        }
        private int _fileUploadID;

        [DataMember]
        public int FacilityID
        {
            get { return _facilityID; }
            set
            {
                if (_facilityID != value)
                {
                    // The outgoing key is handed to RecordOriginalValue before it is replaced.
                    ChangeTracker.RecordOriginalValue("FacilityID", _facilityID);
                    // This check is skipped while loading, when Facility may be restored in either
                    // order relative to this key.
                    if (!IsDeserializing)
                    {
                        // A key that disagrees with the linked Facility unlinks it: if
                        // Facility.FacilityID is 3, setting 6 nulls Facility, while setting 3 from
                        // FixupFacility keeps it.
                        if (this.Facility != null && this.Facility.FacilityID != value)
                        {
                            this.Facility = null;
                        }
                    }
                    _facilityID = value;
                    OnPropertyChanged("FacilityID");
                }
            }
        }
        private int _facilityID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public Facility Facility
        {
            get { return _facility; }
            set
            {
                // Assigning the same facility again does nothing, so fixup and notification run
                // only for a real change.
                if (!ReferenceEquals(_facility, value))
                {
                    var previousValue = _facility;
                    // The field is set before fixup, so FixupFacility sees the new facility
                    // through Facility and the old one as its argument.
                    _facility = value;
                    FixupFacility(previousValue);
                    OnNavigationPropertyChanged("Facility");
                }
            }
        }
        private Facility _facility;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Added and Deleted records keep their state; any other state becomes Modified when a
            // property changes.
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
        /// Only notification is raised here; the old reference is logged by FixupFacility.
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
                // The tracker is created on demand with the Deleted hook attached, so deletion
                // always reaches ClearNavigationProperties.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The hook moves to a replacement tracker, such as one set by the serializer, so
                // deletion still unlinks the facility.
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
            // Entering Deleted nulls Facility through its setter, so FixupFacility removes this
            // record from the facility's FileUploads.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // This is set before members are read, so the key setter and fixup leave the restored
            // reference and collection untouched.
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // Tracking is enabled only after loading, so the load itself records nothing.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Facility = null;
        }

        #endregion

        #region Association Fixup

        private void FixupFacility(Facility previousValue)
        {
            // The serializer restores both ends of the link itself, so fixup is skipped during
            // loading.
            if (IsDeserializing)
            {
                return;
            }

            // The Contains check avoids removing this record from an old facility that has already
            // dropped it.
            if (previousValue != null && previousValue.FileUploads.Contains(this))
            {
                previousValue.FileUploads.Remove(this);
            }

            if (Facility != null)
            {
                // The record is added only if absent, so it is never listed twice in FileUploads.
                if (!Facility.FileUploads.Contains(this))
                {
                    Facility.FileUploads.Add(this);
                }
                // The key is copied through the FacilityID setter, which records the old key and
                // keeps the link because the values match; for example, a facility with ID 5 makes
                // FacilityID 5.
                if (FacilityID != Facility.FacilityID)
                {
                    FacilityID = Facility.FacilityID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the recorded original facility is the one now set, the change has been undone
                // and the record is removed; otherwise the previous facility is recorded. For
                // example, A to B records A, and B back to A removes it.
                if (ChangeTracker.OriginalValues.ContainsKey("Facility")
                    && (ChangeTracker.OriginalValues["Facility"] == Facility))
                {
                    ChangeTracker.OriginalValues.Remove("Facility");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Facility", previousValue);
                }
                // A newly linked facility that is not yet tracked starts tracking, so tracking
                // spreads along the link.
                if (Facility != null && !Facility.ChangeTracker.ChangeTrackingEnabled)
                {
                    Facility.StartTracking();
                }
            }
        }

        #endregion
    }
}
