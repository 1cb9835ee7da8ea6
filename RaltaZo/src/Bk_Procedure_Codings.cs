/*
 * Ties a coding entry to one Bk_Procedures parent, keeping Bk_ProcedureGUID and the Bk_Procedures
 * reference in step and this object listed in the parent's Bk_Procedure_Codings collection.
 * Setting the reference calls FixupBk_Procedures, which moves this object between collections,
 * copies the parent's key and records the old reference with the tracker; setting the key to a
 * value the parent does not hold drops the reference. Changes mark the tracker Modified unless it
 * is Added or Deleted, fixups are skipped while deserializing, and entering Deleted clears the
 * reference.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(Bk_Procedures))]
    public class Bk_Procedure_Codings : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public System.Guid Bk_Procedure_CodingGUID
        {
            get { return _bk_Procedure_CodingGUID; }
            set
            {
                if (_bk_Procedure_CodingGUID != value)
                {
                    // The entry's own key can only be set while untracked or Added; any other
                    // tracked state throws on a real change.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Bk_Procedure_CodingGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _bk_Procedure_CodingGUID = value;
                    OnPropertyChanged("Bk_Procedure_CodingGUID");
                }
            }
        }
        private System.Guid _bk_Procedure_CodingGUID;

        [DataMember]
        public System.Guid Bk_ProcedureGUID
        {
            get { return _bk_ProcedureGUID; }
            set
            {
                if (_bk_ProcedureGUID != value)
                {
                    // Recorded even during deserialization, since this call sits before the
                    // IsDeserializing check.
                    ChangeTracker.RecordOriginalValue("Bk_ProcedureGUID", _bk_ProcedureGUID);
                    if (!IsDeserializing)
                    {
                        // Example: Bk_Procedures holds key P1 and the key is set to P2; the
                        // reference becomes null, removing this entry from that parent's
                        // collection, then P2 is stored.
                        if (this.Bk_Procedures != null && this.Bk_Procedures.Bk_ProcedureGUID != value)
                        {
                            this.Bk_Procedures = null;
                        }
                    }
                    _bk_ProcedureGUID = value;
                    OnPropertyChanged("Bk_ProcedureGUID");
                }
            }
        }
        private System.Guid _bk_ProcedureGUID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public Bk_Procedures Bk_Procedures
        {
            get { return _bk_Procedures; }
            set
            {
                // Same instance means no fixup and no notification.
                if (!ReferenceEquals(_bk_Procedures, value))
                {
                    var previousValue = _bk_Procedures;
                    _bk_Procedures = value;
                    // Runs after the field is updated; the fixup reads the new parent through the
                    // property and the old one from previousValue.
                    FixupBk_Procedures(previousValue);
                    OnNavigationPropertyChanged("Bk_Procedures");
                }
            }
        }
        private Bk_Procedures _bk_Procedures;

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

        /// <summary>
        /// Navigation changes notify listeners but leave the state to the foreign-key setter.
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
                // Lazy creation ensures ChangeTracker is never null when read, which every setter
                // relies on.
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
        /// Clearing the reference on deletion removes this entry from its parent's collection.
        /// </summary>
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
            // Enabled only after reading completes, so the key check and reference recording apply
            // from then on.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Bk_Procedures = null;
        }

        #endregion

        #region Association Fixup

        private void FixupBk_Procedures(Bk_Procedures previousValue)
        {
            // Returns at once during deserialization, so no collection or key is touched.
            if (IsDeserializing)
            {
                return;
            }

            // Contains is checked first so a remove is only attempted when this entry is actually
            // listed.
            if (previousValue != null && previousValue.Bk_Procedure_Codings.Contains(this))
            {
                previousValue.Bk_Procedure_Codings.Remove(this);
            }

            if (Bk_Procedures != null)
            {
                if (!Bk_Procedures.Bk_Procedure_Codings.Contains(this))
                {
                    Bk_Procedures.Bk_Procedure_Codings.Add(this);
                }
                // Assigning the parent's key through the setter marks this entry Modified; the
                // setter sees matching keys and keeps the reference.
                if (Bk_ProcedureGUID != Bk_Procedures.Bk_ProcedureGUID)
                {
                    Bk_ProcedureGUID = Bk_Procedures.Bk_ProcedureGUID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // A return to the originally recorded parent deletes the record, so the change is
                // treated as undone.
                if (ChangeTracker.OriginalValues.ContainsKey("Bk_Procedures")
                    && (ChangeTracker.OriginalValues["Bk_Procedures"] == Bk_Procedures))
                {
                    ChangeTracker.OriginalValues.Remove("Bk_Procedures");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Bk_Procedures", previousValue);
                }
                // Starts tracking on a parent that is attached but not yet tracked.
                if (Bk_Procedures != null && !Bk_Procedures.ChangeTracker.ChangeTrackingEnabled)
                {
                    Bk_Procedures.StartTracking();
                }
            }
        }

        #endregion
    }
}
