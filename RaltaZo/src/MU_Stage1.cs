/*
 * Holds one record keyed by a visit GUID and linked one-to-one to a PatientVisit, keeping that
 * key, the reference and the visit's back-reference in step while a change tracker records edits.
 * Setting PatientVisit runs FixupPatientVisit, which unlinks the old visit, points the new visit's
 * MU_Stage1 at this object, copies the visit's GUID into the key, and records the previous
 * reference. Setting the GUID to a value that differs from the linked visit's GUID drops the
 * reference instead. The IsDeserializing flag is set between the two serialization callbacks and
 * suspends that fixup. Tracking is switched on once deserialization ends.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(PatientVisit))]
    public class MU_Stage1 : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public System.Guid PatientVisitGUID
        {
            get { return _patientVisitGUID; }
            set
            {
                if (_patientVisitGUID != value)
                {
                    // Once tracking is on, the key is frozen unless the record is Added. A tracked
                    // Unchanged record throws here, while a newly added one may still take a new
                    // GUID.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'PatientVisitGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    // During deserialization the link is left alone whatever the key, so members
                    // can be restored in any order.
                    if (!IsDeserializing)
                    {
                        if (this.PatientVisit != null && this.PatientVisit.PatientVisitGUID != value)
                        {
                            // A key that no longer matches the linked visit breaks the link. This
                            // goes through the PatientVisit setter and so through
                            // FixupPatientVisit.
                            this.PatientVisit = null;
                        }
                    }
                    _patientVisitGUID = value;
                    OnPropertyChanged("PatientVisitGUID");
                }
            }
        }
        private System.Guid _patientVisitGUID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public PatientVisit PatientVisit
        {
            get { return _patientVisit; }
            set
            {
                if (!ReferenceEquals(_patientVisit, value))
                {
                    var previousValue = _patientVisit;
                    _patientVisit = value;
                    FixupPatientVisit(previousValue);
                    OnNavigationPropertyChanged("PatientVisit");
                }
            }
        }
        private PatientVisit _patientVisit;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Added and Deleted are kept as they are, and any other state becomes Modified on a
            // scalar change. Navigation changes go through OnNavigationPropertyChanged and leave
            // the state alone.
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
                // The tracker is created on first use and wired to HandleObjectStateChanging, so
                // any access, even before tracking starts, finds a tracker that reacts to
                // deletion.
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

        // Subscribed by the principal, so this record is deleted along with it.
        internal void HandleCascadeDelete(object sender, ObjectStateChangingEventArgs e)
        {
            if (e.NewState == ObjectState.Deleted)
            {
                // Only a move of the principal to Deleted is passed on. Other state changes leave
                // this record alone.
                this.MarkAsDeleted();
            }
        }

        protected virtual void ClearNavigationProperties()
        {
            PatientVisit = null;
        }

        #endregion

        #region Association Fixup

        private void FixupPatientVisit(PatientVisit previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // The old visit is detached only if it still points here, so a visit already linked to
            // another record keeps that link.
            if (previousValue != null && ReferenceEquals(previousValue.MU_Stage1, this))
            {
                previousValue.MU_Stage1 = null;
            }

            if (PatientVisit != null)
            {
                PatientVisit.MU_Stage1 = this;
                if (PatientVisitGUID != PatientVisit.PatientVisitGUID)
                {
                    // Copying the key goes through the PatientVisitGUID setter, so it throws when
                    // this record is tracked, is not Added, and the visit's GUID differs.
                    PatientVisitGUID = PatientVisit.PatientVisitGUID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Going back to the recorded original cancels the change. A record linked to visit
                // A and switched to B records A, and switching back to A removes the entry.
                // Otherwise the previous visit is passed to RecordOriginalValue.
                if (ChangeTracker.OriginalValues.ContainsKey("PatientVisit")
                    && (ChangeTracker.OriginalValues["PatientVisit"] == PatientVisit))
                {
                    ChangeTracker.OriginalValues.Remove("PatientVisit");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("PatientVisit", previousValue);
                }
                // A newly linked visit that is not yet tracked starts tracking, so both ends of
                // the link are tracked together.
                if (PatientVisit != null && !PatientVisit.ChangeTracker.ChangeTrackingEnabled)
                {
                    PatientVisit.StartTracking();
                }
            }
        }

        #endregion
    }
}
