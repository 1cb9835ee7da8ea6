/*
 * Defines a serializable entity tied to one DrugFormulation, held as the long key
 * DrugFormulationID and as a DrugFormulation reference, kept in step with that formulation's
 * FormularyDrugs collection. Assigning the reference calls FixupDrugFormulation, which shifts this
 * object from the previous formulation's collection to the new one, copies the formulation's ID
 * into the key, and records the earlier reference with the tracker. Assigning a key that differs
 * from the referenced formulation's ID detaches the reference. A tracker created on first use
 * marks scalar edits as Modified and nulls the reference when the object is marked Deleted.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(DrugFormulation))]
    public class FormularyDrug : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int FormularyDrugID
        {
            get { return _formularyDrugID; }
            set
            {
                if (_formularyDrugID != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'FormularyDrugID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _formularyDrugID = value;
                    OnPropertyChanged("FormularyDrugID");
                }
            }
        }
        private int _formularyDrugID;

        [DataMember]
        public long DrugFormulationID
        {
            get { return _drugFormulationID; }
            set
            {
                if (_drugFormulationID != value)
                {
                    // The tracker receives the key's current value before it is replaced, so the
                    // pre-edit value is the one recorded.
                    ChangeTracker.RecordOriginalValue("DrugFormulationID", _drugFormulationID);
                    // During deserialization the key and reference may be set in either order, so
                    // no check is made; afterwards a differing key drops the reference, e.g. key
                    // 12 assigned while DrugFormulation has ID 7 sets DrugFormulation to null and
                    // removes this object from its FormularyDrugs.
                    if (!IsDeserializing)
                    {
                        if (this.DrugFormulation != null && this.DrugFormulation.DrugFormulationID != value)
                        {
                            this.DrugFormulation = null;
                        }
                    }
                    _drugFormulationID = value;
                    OnPropertyChanged("DrugFormulationID");
                }
            }
        }
        private long _drugFormulationID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public DrugFormulation DrugFormulation
        {
            get { return _drugFormulation; }
            set
            {
                // Only a different instance triggers fixup; assigning the same object again
                // changes nothing.
                if (!ReferenceEquals(_drugFormulation, value))
                {
                    var previousValue = _drugFormulation;
                    // The new value is stored first so FixupDrugFormulation sees it through the
                    // property while receiving the old one as a parameter.
                    _drugFormulation = value;
                    FixupDrugFormulation(previousValue);
                    // A navigation change alone does not mark the object Modified; the key
                    // assignment inside the fixup does.
                    OnNavigationPropertyChanged("DrugFormulation");
                }
            }
        }
        private DrugFormulation _drugFormulation;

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
            // Nulling the reference runs the fixup, which pulls this object out of the
            // formulation's collection; DrugFormulationID is left unchanged.
            DrugFormulation = null;
        }

        #endregion

        #region Association Fixup

        private void FixupDrugFormulation(DrugFormulation previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // Removing from the previous formulation first means this object is never listed under
            // two formulations.
            if (previousValue != null && previousValue.FormularyDrugs.Contains(this))
            {
                previousValue.FormularyDrugs.Remove(this);
            }

            if (DrugFormulation != null)
            {
                // Contains guards against adding a second copy when this object is already in the
                // collection.
                if (!DrugFormulation.FormularyDrugs.Contains(this))
                {
                    DrugFormulation.FormularyDrugs.Add(this);
                }
                // The key is copied through its own setter so the old key is recorded and the
                // object is marked Modified; the setter's mismatch check passes because both IDs
                // now match.
                if (DrugFormulationID != DrugFormulation.DrugFormulationID)
                {
                    DrugFormulationID = DrugFormulation.DrugFormulationID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // A reference that returns to the recorded original cancels the change and removes
                // the entry; e.g. X to Y records X, and Y back to X then finds X and drops it.
                // Otherwise the previous reference is recorded.
                if (ChangeTracker.OriginalValues.ContainsKey("DrugFormulation")
                    && (ChangeTracker.OriginalValues["DrugFormulation"] == DrugFormulation))
                {
                    ChangeTracker.OriginalValues.Remove("DrugFormulation");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("DrugFormulation", previousValue);
                }
                // An untracked formulation starts tracking once linked, so its subsequent changes
                // are captured too.
                if (DrugFormulation != null && !DrugFormulation.ChangeTracker.ChangeTrackingEnabled)
                {
                    DrugFormulation.StartTracking();
                }
            }
        }

        #endregion
    }
}
