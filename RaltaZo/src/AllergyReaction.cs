/*
 * Models an allergy reaction keyed by AllergyReactionID that owns a collection of
 * Pt_Allergy_Reactions children. It keeps each child's AllergyReaction reference in step with that
 * child's membership in the collection. Each add or remove on the collection raises
 * CollectionChanged, which runs FixupPt_Allergy_Reactions to set or clear the back reference and,
 * with tracking on, record the change in the ObjectChangeTracker. The fixup is skipped while
 * IsDeserializing is true. OnDeserializedMethod then turns tracking on, after which the key can
 * change only in the Added state and the collection instance cannot be swapped.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(Pt_Allergy_Reactions))]
    public class AllergyReaction : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int AllergyReactionID
        {
            get { return _allergyReactionID; }
            set
            {
                if (_allergyReactionID != value)
                {
                    // Example: a tracked, Added reaction can change its ID from 0 to 4; once it is
                    // tracked in any other state, the same assignment throws and the field keeps
                    // 0.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'AllergyReactionID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _allergyReactionID = value;
                    OnPropertyChanged("AllergyReactionID");
                }
            }
        }
        private int _allergyReactionID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public TrackableCollection<Pt_Allergy_Reactions> Pt_Allergy_Reactions
        {
            get
            {
                if (_pt_Allergy_Reactions == null)
                {
                    // Lazy creation with the handler attached means the getter never returns null
                    // and every edit made through it goes through the fixup.
                    _pt_Allergy_Reactions = new TrackableCollection<Pt_Allergy_Reactions>();
                    _pt_Allergy_Reactions.CollectionChanged += FixupPt_Allergy_Reactions;
                }
                return _pt_Allergy_Reactions;
            }
            set
            {
                if (!ReferenceEquals(_pt_Allergy_Reactions, value))
                {
                    // Swapping collections is refused while tracking is on, because this setter
                    // records no additions or removals for the items it replaces.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
                    if (_pt_Allergy_Reactions != null)
                    {
                        // Detaching the handler from the old collection stops that collection from
                        // changing this object once it has been replaced.
                        _pt_Allergy_Reactions.CollectionChanged -= FixupPt_Allergy_Reactions;
                    }
                    _pt_Allergy_Reactions = value;
                    if (_pt_Allergy_Reactions != null)
                    {
                        _pt_Allergy_Reactions.CollectionChanged += FixupPt_Allergy_Reactions;
                    }
                    OnNavigationPropertyChanged("Pt_Allergy_Reactions");
                }
            }
        }
        private TrackableCollection<Pt_Allergy_Reactions> _pt_Allergy_Reactions;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // An Added or Deleted object keeps its state; any other state becomes Modified when a
            // primitive property changes.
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
        /// Raises the notification only, so navigation changes leave the tracked state as it is.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Implemented explicitly, so listeners subscribe through an INotifyPropertyChanged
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
                // Unsubscribing the previous tracker before storing the new one keeps a single
                // tracker wired to HandleObjectStateChanging; a null value is replaced by a fresh
                // tracker on the next read.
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
            // Called when the tracker moves to Deleted; it empties the child collection.
            Pt_Allergy_Reactions.Clear();
        }

        #endregion

        #region Association Fixup

        private void FixupPt_Allergy_Reactions(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Returning early while deserializing leaves the children and the tracker exactly as
            // the serializer builds them.
            if (IsDeserializing)
            {
                return;
            }

            if (e.NewItems != null)
            {
                foreach (Pt_Allergy_Reactions item in e.NewItems)
                {
                    // Setting the child's back reference makes both sides agree. If this object is
                    // tracked, the child is then started tracking and its addition is recorded.
                    item.AllergyReaction = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Allergy_Reactions", item);
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (Pt_Allergy_Reactions item in e.OldItems)
                {
                    // Only a child that still points here is cleared, so one already moved to
                    // another reaction keeps its new reference.
                    if (ReferenceEquals(item.AllergyReaction, this))
                    {
                        item.AllergyReaction = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        // Removals are recorded only while tracking is on; removals made while it
                        // is off leave nothing in the tracker.
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Allergy_Reactions", item);
                    }
                }
            }
        }

        #endregion
    }
}
