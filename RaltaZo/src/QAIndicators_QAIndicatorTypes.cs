/*
 * Joins a QAIndicator to a record that has its own integer key, keeping three things consistent
 * under change tracking: the QAIndicatorID foreign key, the QAIndicator reference and that
 * indicator's QAIndicators_QAIndicatorTypes collection. Setting the reference runs
 * FixupQAIndicator, which moves this object between the indicators' collections, copies the
 * indicator's ID and records the old reference. Setting the ID to a value that no longer matches
 * the reference drops the reference. All of this is skipped while IsDeserializing is true. Moving
 * to Deleted clears the reference, and HandleCascadeDelete lets a principal's deletion mark this
 * object deleted as well.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(QAIndicator))]
    public class QAIndicators_QAIndicatorTypes : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int QAIndicators_QAIndicatorTypesID
        {
            get { return _qAIndicators_QAIndicatorTypesID; }
            set
            {
                if (_qAIndicators_QAIndicatorTypesID != value)
                {
                    // Once tracking is on, the key may change only while the object is Added;
                    // otherwise this setter throws.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'QAIndicators_QAIndicatorTypesID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _qAIndicators_QAIndicatorTypesID = value;
                    OnPropertyChanged("QAIndicators_QAIndicatorTypesID");
                }
            }
        }
        private int _qAIndicators_QAIndicatorTypesID;

        [DataMember]
        public int QAIndicatorID
        {
            get { return _qAIndicatorID; }
            set
            {
                if (_qAIndicatorID != value)
                {
                    // The old ID is captured before the field is overwritten, so the tracker
                    // receives the value as it stood.
                    ChangeTracker.RecordOriginalValue("QAIndicatorID", _qAIndicatorID);
                    // While loading, the reference and the ID are set separately, so the mismatch
                    // check is skipped to avoid dropping a reference that is still being restored.
                    if (!IsDeserializing)
                    {
                        // A reference whose ID differs from the new value is detached. For
                        // example, if the attached indicator has ID 5 and the value is 9,
                        // QAIndicator becomes null, and fixup then removes this object from that
                        // indicator's collection.
                        if (this.QAIndicator != null && this.QAIndicator.QAIndicatorID != value)
                        {
                            this.QAIndicator = null;
                        }
                    }
                    _qAIndicatorID = value;
                    OnPropertyChanged("QAIndicatorID");
                }
            }
        }
        private int _qAIndicatorID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public QAIndicator QAIndicator
        {
            get { return _qAIndicator; }
            set
            {
                // Fixup runs only for a different instance; assigning the same object again does
                // nothing.
                if (!ReferenceEquals(_qAIndicator, value))
                {
                    // The field is set before fixup, so FixupQAIndicator sees the new reference
                    // through QAIndicator and the old one through previousValue.
                    var previousValue = _qAIndicator;
                    _qAIndicator = value;
                    FixupQAIndicator(previousValue);
                    // This only notifies listeners. The state becomes Modified only if fixup
                    // changed QAIndicatorID through its setter.
                    OnNavigationPropertyChanged("QAIndicator");
                }
            }
        }
        private QAIndicator _qAIndicator;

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

        // Subscribed by the principal, so this record is deleted along with it.
        internal void HandleCascadeDelete(object sender, ObjectStateChangingEventArgs e)
        {
            // Only the principal's move to Deleted is followed; any other state change leaves this
            // object alone.
            if (e.NewState == ObjectState.Deleted)
            {
                this.MarkAsDeleted();
            }
        }

        protected virtual void ClearNavigationProperties()
        {
            // This goes through the property, not the field, so fixup also removes this object
            // from the indicator's collection.
            QAIndicator = null;
        }

        #endregion

        #region Association Fixup

        private void FixupQAIndicator(QAIndicator previousValue)
        {
            // During loading the serializer restores both sides, so no collection fixup or
            // original-value recording happens.
            if (IsDeserializing)
            {
                return;
            }

            // This object leaves the previous indicator's collection first, so the reference
            // change is mirrored on both ends.
            if (previousValue != null && previousValue.QAIndicators_QAIndicatorTypes.Contains(this))
            {
                previousValue.QAIndicators_QAIndicatorTypes.Remove(this);
            }

            if (QAIndicator != null)
            {
                // The Contains check keeps this object from being listed twice when it is already
                // in the collection.
                if (!QAIndicator.QAIndicators_QAIndicatorTypes.Contains(this))
                {
                    QAIndicator.QAIndicators_QAIndicatorTypes.Add(this);
                }
                // The key is copied from the new indicator. For example, with indicator ID 7 and
                // QAIndicatorID 3, QAIndicatorID becomes 7. The ID setter then finds a matching
                // reference and keeps it.
                if (QAIndicatorID != QAIndicator.QAIndicatorID)
                {
                    QAIndicatorID = QAIndicator.QAIndicatorID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the new reference is the recorded original, the entry is removed, so setting
                // the reference back no longer shows as a change. Otherwise the previous reference
                // is passed to RecordOriginalValue.
                if (ChangeTracker.OriginalValues.ContainsKey("QAIndicator")
                    && (ChangeTracker.OriginalValues["QAIndicator"] == QAIndicator))
                {
                    ChangeTracker.OriginalValues.Remove("QAIndicator");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("QAIndicator", previousValue);
                }
                // StartTracking is called on a newly attached indicator whose tracking is still
                // off, but only while this object is itself tracked.
                if (QAIndicator != null && !QAIndicator.ChangeTracker.ChangeTrackingEnabled)
                {
                    QAIndicator.StartTracking();
                }
            }
        }

        #endregion
    }
}
