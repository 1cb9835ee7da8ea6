/*
 * Links this entity to an Entry through both a foreign key, EntryID, and a navigation reference,
 * Entry, and keeps these in step with the Entry's DTTemplateMacroSettings collection. Assigning
 * Entry runs FixupEntry, which moves this object from the old Entry's collection to the new one,
 * copies the new key and records the earlier reference as an original value when tracking is on.
 * Assigning an EntryID that differs from the referenced Entry's key drops the reference. Deletion
 * clears Entry, and HandleCascadeDelete lets a principal's deletion mark this object Deleted. Both
 * fixups are skipped while IsDeserializing is true.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(Entry))]
    public class DTTemplateMacroSetting : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int DTTemplateMacroSettingID
        {
            get { return _dTTemplateMacroSettingID; }
            set
            {
                if (_dTTemplateMacroSettingID != value)
                {
                    // The same key rule applies here: once tracked, only an Added object may
                    // change DTTemplateMacroSettingID.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'DTTemplateMacroSettingID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _dTTemplateMacroSettingID = value;
                    OnPropertyChanged("DTTemplateMacroSettingID");
                }
            }
        }
        private int _dTTemplateMacroSettingID;

        [DataMember]
        public int EntryID
        {
            get { return _entryID; }
            set
            {
                if (_entryID != value)
                {
                    // The old key is recorded before it is overwritten, so the tracker holds the
                    // value it had before this change.
                    ChangeTracker.RecordOriginalValue("EntryID", _entryID);
                    // During deserialization the reference is left as read, so the order in which
                    // the serializer sets EntryID and Entry does not clear it.
                    if (!IsDeserializing)
                    {
                        // Example: Entry has EntryID 7 and EntryID is set to 9, so Entry becomes
                        // null and FixupEntry removes this object from Entry 7's collection.
                        // Setting 7 keeps the reference.
                        if (this.Entry != null && this.Entry.EntryID != value)
                        {
                            this.Entry = null;
                        }
                    }
                    _entryID = value;
                    OnPropertyChanged("EntryID");
                }
            }
        }
        private int _entryID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public Entry Entry
        {
            get { return _entry; }
            set
            {
                // Because the comparison is by reference, reassigning the same instance does
                // nothing, but a distinct Entry object with the same key still runs fixup.
                if (!ReferenceEquals(_entry, value))
                {
                    // The field is replaced before fixup, so FixupEntry reads the new Entry and
                    // receives the old one as its argument.
                    var previousValue = _entry;
                    _entry = value;
                    FixupEntry(previousValue);
                    OnNavigationPropertyChanged("Entry");
                }
            }
        }
        private Entry _entry;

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
            // A Deleted state on the principal is passed on, and this record is marked Deleted as
            // well.
            if (e.NewState == ObjectState.Deleted)
            {
                this.MarkAsDeleted();
            }
        }

        protected virtual void ClearNavigationProperties()
        {
            // This goes through the setter, so FixupEntry also removes this object from the old
            // Entry's collection.
            Entry = null;
        }

        #endregion

        #region Association Fixup

        private void FixupEntry(Entry previousValue)
        {
            // While a graph is being read, the collections and keys arrive from the serializer and
            // are not rebuilt here.
            if (IsDeserializing)
            {
                return;
            }

            // The removal runs only if the old Entry still lists this object.
            if (previousValue != null && previousValue.DTTemplateMacroSettings.Contains(this))
            {
                previousValue.DTTemplateMacroSettings.Remove(this);
            }

            if (Entry != null)
            {
                // The Contains check keeps this object from being listed twice in the new Entry's
                // collection.
                if (!Entry.DTTemplateMacroSettings.Contains(this))
                {
                    Entry.DTTemplateMacroSettings.Add(this);
                }
                // Copying the key goes through the EntryID setter. There the referenced Entry
                // already has that key, so the reference is kept and only the key changes.
                if (EntryID != Entry.EntryID)
                {
                    EntryID = Entry.EntryID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the new Entry equals the recorded original, the edit has been undone, so the
                // record is dropped. For example, A to B records A, and going back from B to A
                // removes that record.
                if (ChangeTracker.OriginalValues.ContainsKey("Entry")
                    && (ChangeTracker.OriginalValues["Entry"] == Entry))
                {
                    ChangeTracker.OriginalValues.Remove("Entry");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Entry", previousValue);
                }
                // A newly attached Entry that is not yet tracking is started on it, so both ends
                // of the link are tracked.
                if (Entry != null && !Entry.ChangeTracker.ChangeTrackingEnabled)
                {
                    Entry.StartTracking();
                }
            }
        }

        #endregion
    }
}
