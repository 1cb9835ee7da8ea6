/*
 * Holds a GUID-keyed record that refers to one PatientVisit and keeps both sides of that link in
 * step. When PatientVisit is assigned, this object moves from the old visit's Pv_Procedures
 * collection to the new visit's collection, and the visit's GUID is copied into PatientVisitGUID.
 * Assigning a PatientVisitGUID that no longer matches the attached visit drops the reference.
 * Property changes raise PropertyChanged, and scalar changes also mark the change tracker
 * Modified. Fixup is suspended while deserialization runs, and tracking is enabled afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// With IsReference = true the serializer keeps object identity, so this object and its
    /// PatientVisit can refer to each other without infinite nesting.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(PatientVisit))]
    public class Pv_Procedures : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public System.Guid Pv_ProcedureGUID
        {
            get { return _pv_ProcedureGUID; }
            set
            {
                if (_pv_ProcedureGUID != value)
                {
                    // Once tracking is on and the state is anything but Added, changing the key
                    // throws instead of storing it.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Pv_ProcedureGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _pv_ProcedureGUID = value;
                    OnPropertyChanged("Pv_ProcedureGUID");
                }
            }
        }
        private System.Guid _pv_ProcedureGUID;

        [DataMember]
        public System.Guid PatientVisitGUID
        {
            get { return _patientVisitGUID; }
            set
            {
                if (_patientVisitGUID != value)
                {
                    // The previous key is passed to the tracker under "PatientVisitGUID" before
                    // the new one replaces it.
                    ChangeTracker.RecordOriginalValue("PatientVisitGUID", _patientVisitGUID);
                    // During deserialization the value is stored as received, without comparing it
                    // to the navigation property.
                    if (!IsDeserializing)
                    {
                        // Setting PatientVisit to null runs fixup, so this object also leaves the
                        // old visit's Pv_Procedures collection before the new key is stored.
                        if (this.PatientVisit != null && this.PatientVisit.PatientVisitGUID != value)
                        {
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
                // Assigning the same instance is skipped; a different instance always runs fixup,
                // even if it is equal.
                if (!ReferenceEquals(_patientVisit, value))
                {
                    var previousValue = _patientVisit;
                    // The old value is kept in a local because the field already holds the new
                    // visit when FixupPatientVisit runs.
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
            // A Deleted or Added object keeps its state; Unchanged or Modified becomes Modified.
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

        /// <summary>
        /// Listeners subscribe only through the INotifyPropertyChanged interface; the private event
        /// backs both notification methods.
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
                // The tracker is created on the first read, with HandleObjectStateChanging
                // attached, so code here can use ChangeTracker without a null check.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The handler is detached from the replaced tracker so that its later state
                // changes no longer clear this object's navigation.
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
            // Only a move to Deleted reacts here, by calling ClearNavigationProperties.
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
            // After deserialization, every later change is tracked.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            // Goes through the property setter, so fixup removes this object from the visit's
            // collection.
            PatientVisit = null;
        }

        #endregion

        #region Association Fixup

        private void FixupPatientVisit(PatientVisit previousValue)
        {
            // During deserialization the serializer rebuilds both sides of the link itself, so no
            // collection edits or original-value records happen.
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.Pv_Procedures.Contains(this))
            {
                previousValue.Pv_Procedures.Remove(this);
            }

            if (PatientVisit != null)
            {
                // The Contains check stops a second Add when the visit's collection fixup sets
                // PatientVisit back on this object.
                if (!PatientVisit.Pv_Procedures.Contains(this))
                {
                    PatientVisit.Pv_Procedures.Add(this);
                }
                // The key is synced through its setter; because it now equals the visit's GUID,
                // the visit stays attached.
                if (PatientVisitGUID != PatientVisit.PatientVisitGUID)
                {
                    PatientVisitGUID = PatientVisit.PatientVisitGUID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the new visit is the same reference as the recorded original, the earlier
                // change is undone and the record is removed; otherwise the visit being replaced
                // is recorded.
                if (ChangeTracker.OriginalValues.ContainsKey("PatientVisit")
                    && (ChangeTracker.OriginalValues["PatientVisit"] == PatientVisit))
                {
                    ChangeTracker.OriginalValues.Remove("PatientVisit");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("PatientVisit", previousValue);
                }
                // Tracking spreads to the newly attached visit when it is not tracked yet.
                if (PatientVisit != null && !PatientVisit.ChangeTracker.ChangeTrackingEnabled)
                {
                    PatientVisit.StartTracking();
                }
            }
        }

        #endregion
    }
}
