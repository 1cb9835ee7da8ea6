/*
 * Holds an urgency-type record keyed by OrderUrgencyTypeID with a Pt_Orders collection, and keeps
 * each item's OrderUrgencyType back-reference in step with that collection. Key edits go through
 * OnPropertyChanged, which raises PropertyChanged and moves the tracker to Modified unless it is
 * Added or Deleted. Adds and removes in Pt_Orders run FixupPt_Orders, which links or unlinks items
 * and reports them to the tracker while tracking is on. Reading from a stream suspends that fixup,
 * and tracking starts once reading ends.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// Reference preservation lets the serializer handle the cycle between this object and its
    /// Pt_Orders items; KnownType allows Pt_Orders instances in the collection.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Pt_Orders))]
    public class OrderUrgencyType : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int OrderUrgencyTypeID
        {
            get { return _orderUrgencyTypeID; }
            set
            {
                if (_orderUrgencyTypeID != value)
                {
                    // The key may change only while untracked or Added. For example, on a tracked
                    // Modified object, setting 3 over 2 throws and leaves 2. Setting the same
                    // value skips both the check and the event.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'OrderUrgencyTypeID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _orderUrgencyTypeID = value;
                    OnPropertyChanged("OrderUrgencyTypeID");
                }
            }
        }
        private int _orderUrgencyTypeID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<Pt_Orders> Pt_Orders
        {
            get
            {
                // Created and wired to FixupPt_Orders on first access, so the property never
                // returns null and fixup covers every later change.
                if (_pt_Orders == null)
                {
                    _pt_Orders = new TrackableCollection<Pt_Orders>();
                    _pt_Orders.CollectionChanged += FixupPt_Orders;
                }
                return _pt_Orders;
            }
            set
            {
                if (!ReferenceEquals(_pt_Orders, value))
                {
                    // The setter adds no back-references and tells the tracker nothing about the
                    // new items, so swapping collections is allowed only while tracking is off.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    // Detaching the handler keeps the old collection from running fixup against
                    // this object after the swap.
                    if (_pt_Orders != null)
                    {
                        _pt_Orders.CollectionChanged -= FixupPt_Orders;
                    }
                    _pt_Orders = value;
                    if (_pt_Orders != null)
                    {
                        _pt_Orders.CollectionChanged += FixupPt_Orders;
                    }
                    OnNavigationPropertyChanged("Pt_Orders");
                }
            }
        }
        private TrackableCollection<Pt_Orders> _pt_Orders;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // An Added or Deleted object keeps its state through an edit; any other state is
            // replaced by Modified.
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
        /// Notifies listeners without touching the tracker state.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Subscribers reach this event only by casting to INotifyPropertyChanged; the handlers are
        /// stored on the private _propertyChanged.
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
                // Created on demand and hooked to HandleObjectStateChanging, so the key setter and
                // OnPropertyChanged always have a tracker to consult.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The old tracker loses the handler before it is replaced, so it can no longer
                // trigger clearing here. Assigning null is allowed; the next read creates a new
                // tracker.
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
            // Only a move to Deleted empties the collection; any other new state is ignored.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // Marks the read in progress so that FixupPt_Orders returns at once for the collection
            // changes the serializer makes.
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            IsDeserializing = false;
            // After reading, fixup is active again and tracking is enabled.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Pt_Orders.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupPt_Orders(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_Orders item in e.NewItems)
                {
                    // The back-reference is assigned first, whether or not tracking is on.
                    item.OrderUrgencyType = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // An item that is not yet tracked starts tracking before this tracker is
                        // told of the addition under the name Pt_Orders.
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Orders", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Pt_Orders item in e.OldItems)
                {
                    // The link is nulled only when the item still points here, so an item
                    // reassigned elsewhere keeps its new owner.
                    if (ReferenceEquals(item.OrderUrgencyType, this))
                    {
                        item.OrderUrgencyType = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Orders", item);
                    }
                }
            }
        }

        #endregion
    }
}
