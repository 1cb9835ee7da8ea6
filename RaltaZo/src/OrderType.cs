/*
 * Holds an order-type record keyed by OrderTypeID together with its Orders collection, and keeps
 * each Order's OrderType back-reference and a per-object change tracker in step. Editing the key
 * raises PropertyChanged and marks the tracker Modified. Each add or remove in Orders runs
 * FixupOrders, which links or unlinks the order and, while tracking is on, reports the change to
 * the tracker. Deserialization pauses fixup and then turns tracking on, and a change to Deleted
 * empties Orders.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// IsReference lets the data contract serializer keep shared and circular references, which the
    /// two-way link to Order forms; KnownType lets Order items be read into the collection.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Order))]
    public class OrderType : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int OrderTypeID
        {
            get { return _orderTypeID; }
            set
            {
                if (_orderTypeID != value)
                {
                    // Key edits are refused once tracking is on, unless the object is Added. For
                    // example, setting 5 over 4 on a tracked Modified object throws and the key
                    // stays 4. Assigning the current value does nothing at all.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'OrderTypeID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _orderTypeID = value;
                    OnPropertyChanged("OrderTypeID");
                }
            }
        }
        private int _orderTypeID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<Order> Orders
        {
            get
            {
                // The collection is created on first read and wired to FixupOrders, so callers
                // never get null and every later add or remove runs the fixup.
                if (_orders == null)
                {
                    _orders = new TrackableCollection<Order>();
                    _orders.CollectionChanged += FixupOrders;
                }
                return _orders;
            }
            set
            {
                if (!ReferenceEquals(_orders, value))
                {
                    // Replacing the whole collection is refused while tracking, since this setter
                    // runs no fixup and reports nothing for items already inside the new
                    // collection.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // The handler moves from the old collection to the new one, so edits to the
                    // old instance no longer touch this object.
                    if (_orders != null)
                    {
                        _orders.CollectionChanged -= FixupOrders;
                    }
                    _orders = value;
                    if (_orders != null)
                    {
                        _orders.CollectionChanged += FixupOrders;
                    }
                    OnNavigationPropertyChanged("Orders");
                }
            }
        }
        private TrackableCollection<Order> _orders;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Added and Deleted are kept so that a property edit cannot overwrite them; any other
            // state becomes Modified.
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
        /// Raises the event only and leaves the tracker's state as it is, unlike OnPropertyChanged.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The event is implemented explicitly, so handlers can attach only through an
        /// INotifyPropertyChanged reference.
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
                // The tracker is created lazily and subscribed at once, so every read, including
                // the one in the key setter, gets a tracker wired to HandleObjectStateChanging.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // Unsubscribing first stops a replaced tracker from still emptying this object's
                // Orders. Null is accepted, and the next read creates a new tracker.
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
            // Set before members are read, so FixupOrders leaves the serializer's collection
            // changes alone.
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // Fixup is re-enabled first, then tracking is switched on for the object as read.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Orders.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupOrders(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Order item in e.NewItems)
                {
                    item.OrderType = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // An untracked order added here starts its own tracking before the
                        // addition is passed to this tracker under the name Orders.
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Orders", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Order item in e.OldItems)
                {
                    // The back-reference is cleared only if it still points here, so an order
                    // already moved to another OrderType keeps its new owner.
                    if (ReferenceEquals(item.OrderType, this))
                    {
                        item.OrderType = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Orders", item);
                    }
                }
            }
        }

        #endregion
    }
}
