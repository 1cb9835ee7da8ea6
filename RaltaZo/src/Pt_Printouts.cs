/*
 * Holds an entity that belongs to one Patient, linked through PatientGUID and the Patient
 * reference and listed in that patient's Pt_Printouts collection. Changing the reference runs
 * FixupPatient, which moves this object between the two patients' collections, aligns PatientGUID
 * with the new patient and adjusts the tracker's original values. Changing PatientGUID to a value
 * unlike the attached patient's key clears the reference first. A lazily created
 * ObjectChangeTracker holds the state, and reaching Deleted clears the navigation. Fixup is
 * suppressed during deserialization, after which tracking is turned on.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// IsReference keeps each object once in the serialized graph, so the Patient reference can
    /// cycle back to this object.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Patient))]
    public class Pt_Printouts : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public System.Guid Pt_PrintoutGUID
        {
            get { return _pt_PrintoutGUID; }
            set
            {
                if (_pt_PrintoutGUID != value)
                {
                    // The key can be edited freely while tracking is off or the object is Added;
                    // otherwise it throws.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Pt_PrintoutGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _pt_PrintoutGUID = value;
                    OnPropertyChanged("Pt_PrintoutGUID");
                }
            }
        }
        private System.Guid _pt_PrintoutGUID;

        [DataMember]
        public System.Guid PatientGUID
        {
            get { return _patientGUID; }
            set
            {
                if (_patientGUID != value)
                {
                    // The tracker receives the previous key before anything else, even while
                    // deserializing.
                    ChangeTracker.RecordOriginalValue("PatientGUID", _patientGUID);
                    if (!IsDeserializing)
                    {
                        // Order matters here: the reference is cleared while the old key is still
                        // in place, and because Patient is then null, fixup does not rewrite
                        // PatientGUID before the new value is stored.
                        if (this.Patient != null && this.Patient.PatientGUID != value)
                        {
                            this.Patient = null;
                        }
                    }
                    _patientGUID = value;
                    OnPropertyChanged("PatientGUID");
                }
            }
        }
        private System.Guid _patientGUID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public Patient Patient
        {
            get { return _patient; }
            set
            {
                if (!ReferenceEquals(_patient, value))
                {
                    var previousValue = _patient;
                    _patient = value;
                    // FixupPatient gets the previous patient because the field already holds the
                    // new one.
                    FixupPatient(previousValue);
                    OnNavigationPropertyChanged("Patient");
                }
            }
        }
        private Patient _patient;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Deleted and Added states are kept, so only other states are promoted to Modified.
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
            // No state change happens here; only listeners are told.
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
                    // First read creates the tracker and hooks the delete handler in one step, so
                    // every tracker this object uses has it.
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
            // A move to Deleted clears Patient, which through fixup drops this object from the
            // patient's Pt_Printouts.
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
            // Turning tracking on only after the whole object is read means the members set during
            // reading are not refused by the key guard.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Patient = null;
        }

        #endregion

        #region Association Fixup

        private void FixupPatient(Patient previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // Removal is guarded so that a previous patient that never listed this object is left
            // alone.
            if (previousValue != null && previousValue.Pt_Printouts.Contains(this))
            {
                previousValue.Pt_Printouts.Remove(this);
            }

            if (Patient != null)
            {
                if (!Patient.Pt_Printouts.Contains(this))
                {
                    Patient.Pt_Printouts.Add(this);
                }
                // Writing through the setter records the old key and marks the object Modified
                // unless it is Added or Deleted.
                if (PatientGUID != Patient.PatientGUID)
                {
                    PatientGUID = Patient.PatientGUID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Example: Patient moves from X to Y, recording X; moving back to X matches the
                // stored original, so the entry is removed as no net change.
                if (ChangeTracker.OriginalValues.ContainsKey("Patient")
                    && (ChangeTracker.OriginalValues["Patient"] == Patient))
                {
                    ChangeTracker.OriginalValues.Remove("Patient");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Patient", previousValue);
                }
                // A patient linked to a tracked object has tracking started if it is not on yet.
                if (Patient != null && !Patient.ChangeTracker.ChangeTrackingEnabled)
                {
                    Patient.StartTracking();
                }
            }
        }

        #endregion
    }
}
