/*
 * Holds an interval record with its own integer key and a foreign key to an OrderDrug. It keeps
 * that key, the OrderDrug reference and the drug's OrderDrugIntervals collection in step. Setting
 * OrderDrug runs FixupOrderDrug, which moves this record out of the old drug's collection into the
 * new one, copies the new drug's ID into OrderDrugID and records the previous reference. Setting
 * OrderDrugID to an ID the linked drug does not have drops the reference instead. Fixup is
 * suspended during deserialization, and tracking is enabled when it finishes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(OrderDrug))]
    public class OrderDrugInterval : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int OrderDrugIntervalID
        {
            get { return _orderDrugIntervalID; }
            set
            {
                if (_orderDrugIntervalID != value)
                {
                    // The interval's own ID is frozen once tracked unless the record is Added. An
                    // unchanged value skips this test.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'OrderDrugIntervalID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _orderDrugIntervalID = value;
                    OnPropertyChanged("OrderDrugIntervalID");
                }
            }
        }
        private int _orderDrugIntervalID;

        [DataMember]
        public int OrderDrugID
        {
            get { return _orderDrugID; }
            set
            {
                if (_orderDrugID != value)
                {
                    // Unlike the key, the foreign key may change while tracked. Its old value is
                    // passed to RecordOriginalValue first, whether or not tracking is on.
                    ChangeTracker.RecordOriginalValue("OrderDrugID", _orderDrugID);
                    // While deserializing, the reference is kept whatever the ID, so members can
                    // be restored in any order.
                    if (!IsDeserializing)
                    {
                        if (this.OrderDrug != null && this.OrderDrug.OrderDrugID != value)
                        {
                            // An ID different from the linked drug's breaks the link through the
                            // OrderDrug setter and its fixup.
                            this.OrderDrug = null;
                        }
                    }
                    _orderDrugID = value;
                    OnPropertyChanged("OrderDrugID");
                }
            }
        }
        private int _orderDrugID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public OrderDrug OrderDrug
        {
            get { return _orderDrug; }
            set
            {
                if (!ReferenceEquals(_orderDrug, value))
                {
                    var previousValue = _orderDrug;
                    _orderDrug = value;
                    FixupOrderDrug(previousValue);
                    OnNavigationPropertyChanged("OrderDrug");
                }
            }
        }
        private OrderDrug _orderDrug;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Added and Deleted are left unchanged, and any other state becomes Modified on a
            // scalar change. Changing OrderDrug itself does not alter the state.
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
            OrderDrug = null;
        }

        #endregion

        #region Association Fixup

        private void FixupOrderDrug(OrderDrug previousValue)
        {
            // Fixup is skipped while deserializing, so the drug's collection and this reference
            // are taken as serialized.
            if (IsDeserializing)
            {
                return;
            }

            // The Contains checks keep this record from being removed or added twice when the
            // drug's collection already reflects the change.
            if (previousValue != null && previousValue.OrderDrugIntervals.Contains(this))
            {
                previousValue.OrderDrugIntervals.Remove(this);
            }

            if (OrderDrug != null)
            {
                if (!OrderDrug.OrderDrugIntervals.Contains(this))
                {
                    OrderDrug.OrderDrugIntervals.Add(this);
                }
                if (OrderDrugID != OrderDrug.OrderDrugID)
                {
                    // The key is copied from the drug. For example, an interval with OrderDrugID 3
                    // linked to drug 7 gets 7. The setter records 3 as the original value and,
                    // since the drug's ID now equals the new value, keeps the reference.
                    OrderDrugID = OrderDrug.OrderDrugID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Switching back to the recorded original drug removes the entry, as if nothing
                // changed. Otherwise the previous drug is passed to RecordOriginalValue.
                if (ChangeTracker.OriginalValues.ContainsKey("OrderDrug")
                    && (ChangeTracker.OriginalValues["OrderDrug"] == OrderDrug))
                {
                    ChangeTracker.OriginalValues.Remove("OrderDrug");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("OrderDrug", previousValue);
                }
                // A newly linked drug that is untracked starts tracking so both ends are tracked
                // together.
                if (OrderDrug != null && !OrderDrug.ChangeTracker.ChangeTrackingEnabled)
                {
                    OrderDrug.StartTracking();
                }
            }
        }

        #endregion
    }
}
