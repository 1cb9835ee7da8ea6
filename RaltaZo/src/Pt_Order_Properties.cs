/*
 * Holds an entity that belongs to one Pt_Orders object, joined through the Pt_OrderGUID foreign
 * key and the Pt_Orders reference, with the parent's Pt_Order_Properties collection mirrored on
 * the other side. FixupPt_Orders runs whenever the reference changes. It detaches this object from
 * the previous parent, attaches it to the new one and copies the parent's key, then tells the
 * change tracker whether the reference now differs from its original. A foreign key set to a value
 * that does not match the current parent clears the reference. Fixup is skipped while
 * data-contract deserialization is in progress.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// Object identity is preserved during serialization, which lets the parent and this object
    /// reference each other without duplicating either.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Pt_Orders))]
    public class Pt_Order_Properties : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public System.Guid Pt_Order_PropertieGUID
        {
            get { return _pt_Order_PropertieGUID; }
            set
            {
                if (_pt_Order_PropertieGUID != value)
                {
                    // Throws when tracking is on and the object is anything but Added. A new,
                    // untracked object can still be given any key.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'Pt_Order_PropertieGUID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _pt_Order_PropertieGUID = value;
                    OnPropertyChanged("Pt_Order_PropertieGUID");
                }
            }
        }
        private System.Guid _pt_Order_PropertieGUID;

        [DataMember]
        public System.Guid Pt_OrderGUID
        {
            get { return _pt_OrderGUID; }
            set
            {
                if (_pt_OrderGUID != value)
                {
                    // The old key goes to the tracker first; this happens even during
                    // deserialization, because only the reference check below is guarded.
                    ChangeTracker.RecordOriginalValue("Pt_OrderGUID", _pt_OrderGUID);
                    if (!IsDeserializing)
                    {
                        // Setting Pt_Orders to null runs FixupPt_Orders while this object still
                        // holds the old key. In that null case no key is written back, so the new
                        // value assigned next is not overwritten.
                        if (this.Pt_Orders != null && this.Pt_Orders.Pt_OrderGUID != value)
                        {
                            this.Pt_Orders = null;
                        }
                    }
                    _pt_OrderGUID = value;
                    OnPropertyChanged("Pt_OrderGUID");
                }
            }
        }
        private System.Guid _pt_OrderGUID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public Pt_Orders Pt_Orders
        {
            get { return _pt_Orders; }
            set
            {
                if (!ReferenceEquals(_pt_Orders, value))
                {
                    var previousValue = _pt_Orders;
                    _pt_Orders = value;
                    // Fixup runs before the notification, so listeners see both collections
                    // already updated.
                    FixupPt_Orders(previousValue);
                    OnNavigationPropertyChanged("Pt_Orders");
                }
            }
        }
        private Pt_Orders _pt_Orders;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
            {
                // Unchanged objects become Modified here. Added and Deleted are left as they are
                // because they already imply the object must be saved.
                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            // Navigation changes only raise the event and leave the object's state alone; a
            // resulting key change marks it through OnPropertyChanged instead.
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The event is exposed only through INotifyPropertyChanged, so subscribers must cast to
        /// that interface.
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
                // Detaching the handler from the tracker being replaced keeps it from clearing
                // this object's parent after the swap.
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
            // Only the move to Deleted matters. Clearing the reference there takes this object out
            // of its parent's collection.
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
            // Tracking is switched on only after every member has been read. Key setters therefore
            // refuse changes from this point unless the object is Added.
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Pt_Orders = null;
        }

        #endregion

        #region Association Fixup

        private void FixupPt_Orders(Pt_Orders previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // Each Contains check keeps a single entry per object: it avoids a duplicate add and a
            // removal of something absent.
            if (previousValue != null && previousValue.Pt_Order_Properties.Contains(this))
            {
                previousValue.Pt_Order_Properties.Remove(this);
            }

            if (Pt_Orders != null)
            {
                if (!Pt_Orders.Pt_Order_Properties.Contains(this))
                {
                    Pt_Orders.Pt_Order_Properties.Add(this);
                }
                if (Pt_OrderGUID != Pt_Orders.Pt_OrderGUID)
                {
                    Pt_OrderGUID = Pt_Orders.Pt_OrderGUID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Worked example: P1 to P2 records P1 as the original; a later P2 back to P1 finds
                // P1 stored, equal to the new value, and removes the entry.
                if (ChangeTracker.OriginalValues.ContainsKey("Pt_Orders")
                    && (ChangeTracker.OriginalValues["Pt_Orders"] == Pt_Orders))
                {
                    ChangeTracker.OriginalValues.Remove("Pt_Orders");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Pt_Orders", previousValue);
                }
                // A parent that is not yet tracked starts tracking here, so tracking spreads along
                // the association.
                if (Pt_Orders != null && !Pt_Orders.ChangeTracker.ChangeTrackingEnabled)
                {
                    Pt_Orders.StartTracking();
                }
            }
        }

        #endregion
    }
}
