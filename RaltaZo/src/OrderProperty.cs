/*
 * Holds a property row that points at one Order through both the OrderID value and an Order
 * reference, and keeps these in step with the Order's OrderProperties collection. Setting Order
 * runs FixupOrder, which moves this object between collections and copies the id. Setting OrderID
 * to a value the current Order does not have drops the reference. Every change is reported to a
 * lazily created ObjectChangeTracker and to PropertyChanged subscribers, and the tracker's move to
 * Deleted clears the Order reference.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// KnownType lets the serializer accept Order instances in this object's graph.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Order))]
    public class OrderProperty : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int OrderPropertyID
        {
            get { return _orderPropertyID; }
            set
            {
                if (_orderPropertyID != value)
                {
                    // The key is fixed once tracked, unless the state is Added; untracked objects
                    // can change it freely.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'OrderPropertyID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _orderPropertyID = value;
                    OnPropertyChanged("OrderPropertyID");
                }
            }
        }
        private int _orderPropertyID;

        [DataMember]
        public int OrderID
        {
            get { return _orderID; }
            set
            {
                if (_orderID != value)
                {
                    // The old id is passed to the tracker before anything else changes, so it is
                    // recorded even when the Order reference is then dropped.
                    ChangeTracker.RecordOriginalValue("OrderID", _orderID);
                    if (!IsDeserializing)
                    {
                        // Example: Order has id 10 and OrderID is set to 11; Order is set to null
                        // first, which removes this object from that Order's collection, and then
                        // the field takes 11.
                        if (this.Order != null && this.Order.OrderID != value)
                        {
                            this.Order = null;
                        }
                    }
                    _orderID = value;
                    OnPropertyChanged("OrderID");
                }
            }
        }
        private int _orderID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public Order Order
        {
            get { return _order; }
            set
            {
                // Only a different instance causes fixup and an event, so reassigning the same
                // Order does nothing.
                if (!ReferenceEquals(_order, value))
                {
                    var previousValue = _order;
                    _order = value;
                    FixupOrder(previousValue);
                    OnNavigationPropertyChanged("Order");
                }
            }
        }
        private Order _order;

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
        /// Navigation changes raise the event without changing the state; the state changes through
        /// the OrderID setter when FixupOrder copies a different id.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Explicit implementation, so handlers are attached through an INotifyPropertyChanged
        /// reference.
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
            // States other than Deleted leave the Order reference in place.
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
            // The flag is cleared before tracking is enabled, so later setters run their full
            // fixup logic.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Order = null;
        }

        #endregion

        #region Association Fixup

        private void FixupOrder(Order previousValue)
        {
            // While deserializing, no collection is edited and nothing is recorded; the incoming
            // data supplies both sides of the link.
            if (IsDeserializing)
            {
                return;
            }

            if (previousValue != null && previousValue.OrderProperties.Contains(this))
            {
                previousValue.OrderProperties.Remove(this);
            }

            if (Order != null)
            {
                // The Contains check keeps this object in the collection once, even when fixup
                // runs repeatedly.
                if (!Order.OrderProperties.Contains(this))
                {
                    Order.OrderProperties.Add(this);
                }
                // Copying the id through the setter passes the check at the OrderID setter because
                // Order.OrderID now equals the value, so the reference stays.
                if (OrderID != Order.OrderID)
                {
                    OrderID = Order.OrderID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Reverting to the stored original Order removes its entry; any other change
                // records the previous Order.
                if (ChangeTracker.OriginalValues.ContainsKey("Order")
                    && (ChangeTracker.OriginalValues["Order"] == Order))
                {
                    ChangeTracker.OriginalValues.Remove("Order");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Order", previousValue);
                }
                // A newly attached Order that is not yet tracking is started along with this one.
                if (Order != null && !Order.ChangeTracker.ChangeTrackingEnabled)
                {
                    Order.StartTracking();
                }
            }
        }

        #endregion
    }
}
