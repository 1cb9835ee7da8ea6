/*
 * Represents a link row with its own integer key and the long ID of one Drug, plus a navigation
 * reference to that Drug, and keeps the reference, the ID and the drug's Drug_DrugTypes collection
 * in step. Setting Drug runs FixupDrug, which moves this row from the old drug's collection to the
 * new one and copies the new drug's ID into DrugID. When tracking is on, it also records the
 * original Drug and starts tracking the new one. Setting DrugID to a value that no longer matches
 * the current Drug drops the reference.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(Drug))]
    public class Drug_DrugTypes : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int Drug_DrugTypesID
        {
            get { return _drug_DrugTypesID; }
            set
            {
                if (_drug_DrugTypesID != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Drug_DrugTypesID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _drug_DrugTypesID = value;
                    OnPropertyChanged("Drug_DrugTypesID");
                }
            }
        }
        private int _drug_DrugTypesID;

        [DataMember]
        public long DrugID
        {
            get { return _drugID; }
            set
            {
                if (_drugID != value)
                {
                    // The previous ID is handed to the tracker under the property name before it
                    // is overwritten.
                    ChangeTracker.RecordOriginalValue("DrugID", _drugID);
                    // Outside deserialization, a mismatched ID breaks the link. Example: if Drug
                    // has DrugID 5 and this property is set to 7, Drug becomes null through its
                    // setter before 7 is stored. During loading, both values are kept as read.
                    if (!IsDeserializing)
                    {
                        if (this.Drug != null && this.Drug.DrugID != value)
                        {
                            this.Drug = null;
                        }
                    }
                    _drugID = value;
                    OnPropertyChanged("DrugID");
                }
            }
        }
        private long _drugID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public Drug Drug
        {
            get { return _drug; }
            set
            {
                if (!ReferenceEquals(_drug, value))
                {
                    // The old reference is kept so FixupDrug can detach this row from it after the
                    // field has already changed.
                    var previousValue = _drug;
                    _drug = value;
                    FixupDrug(previousValue);
                    OnNavigationPropertyChanged("Drug");
                }
            }
        }
        private Drug _drug;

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
            // Going through the setter means FixupDrug also takes this row out of the drug's
            // collection.
            Drug = null;
        }

        #endregion

        #region Association Fixup

        private void FixupDrug(Drug previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // The Contains checks keep the row from being removed when it is absent or added
            // twice.
            if (previousValue != null && previousValue.Drug_DrugTypes.Contains(this))
            {
                previousValue.Drug_DrugTypes.Remove(this);
            }

            if (Drug != null)
            {
                if (!Drug.Drug_DrugTypes.Contains(this))
                {
                    Drug.Drug_DrugTypes.Add(this);
                }
                // The ID is copied through the DrugID setter. Because the IDs then match, that
                // setter does not clear Drug again.
                if (DrugID != Drug.DrugID)
                {
                    DrugID = Drug.DrugID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // The original value works as a toggle. Example: changing Drug from A to B records
                // A, and then setting it back to A finds A stored and removes the entry.
                if (ChangeTracker.OriginalValues.ContainsKey("Drug")
                    && (ChangeTracker.OriginalValues["Drug"] == Drug))
                {
                    ChangeTracker.OriginalValues.Remove("Drug");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Drug", previousValue);
                }
                // An untracked Drug that becomes linked is switched to tracking along with this
                // row.
                if (Drug != null && !Drug.ChangeTracker.ChangeTrackingEnabled)
                {
                    Drug.StartTracking();
                }
            }
        }

        #endregion
    }
}
