/*
 * Models one link row that joins an Entry and an EntrySet, holding a scalar key and an object
 * reference for each side and keeping each pair consistent. Assigning Entry or EntrySet stores the
 * new reference. The matching Fixup method then moves this row from the old parent's
 * EntrySet_Entries collection to the new parent's collection, copies the parent's key into EntryID
 * or EntrySetID, and records the previous reference in the shared ObjectChangeTracker. If a key is
 * set to a value that disagrees with the linked parent, that reference is dropped instead.
 * IsDeserializing turns all of this off while the serializer loads the object, and a move to
 * Deleted detaches both parents.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace RaltaZo
{
    /// <summary>
    /// IsReference = true keeps object identity in the serialized graph, which matters because this
    /// row is reachable from both parents' collections; KnownType admits Entry and EntrySet
    /// objects.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Entry))]
    [KnownType(typeof(EntrySet))]
    public class EntrySet_Entries : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties

        [DataMember]
        public int EntrySet_EntriesID
        {
            get { return _entrySet_EntriesID; }
            set
            {
                // Assigning the current key does nothing; a real change is refused on a tracked
                // object unless it is Added, so an Unchanged row with ID 3 throws when it is set
                // to 4.
                if (_entrySet_EntriesID != value)
                {
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                    {
                        throw new InvalidOperationException("The property 'EntrySet_EntriesID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    }
                    _entrySet_EntriesID = value;
                    OnPropertyChanged("EntrySet_EntriesID");
                }
            }
        }
        private int _entrySet_EntriesID;

        [DataMember]
        public int EntryID
        {
            get { return _entryID; }
            set
            {
                if (_entryID != value)
                {
                    // The key is passed to RecordOriginalValue before the field is overwritten, so
                    // what is passed is the value being replaced.
                    ChangeTracker.RecordOriginalValue("EntryID", _entryID);
                    // This check is skipped while loading, when the Entry reference may be
                    // restored before or after this key and a mismatch would be meaningless.
                    if (!IsDeserializing)
                    {
                        // A key that no longer matches the linked Entry drops the reference: if
                        // Entry.EntryID is 7, setting 9 nulls Entry, while setting 7 from
                        // FixupEntry keeps it.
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

        [DataMember]
        public int EntrySetID
        {
            get { return _entrySetID; }
            set
            {
                if (_entrySetID != value)
                {
                    ChangeTracker.RecordOriginalValue("EntrySetID", _entrySetID);
                    if (!IsDeserializing)
                    {
                        // The same rule applies on the EntrySet side: if EntrySet.EntrySetID is 2,
                        // setting 5 unlinks the set, while a matching value leaves it linked.
                        if (this.EntrySet != null && this.EntrySet.EntrySetID != value)
                        {
                            this.EntrySet = null;
                        }
                    }
                    _entrySetID = value;
                    OnPropertyChanged("EntrySetID");
                }
            }
        }
        private int _entrySetID;

        #endregion

        #region Navigation Properties

        [DataMember]
        public Entry Entry
        {
            get { return _entry; }
            set
            {
                // Reassigning the same object does nothing, so fixup and notification run once for
                // each real change of link.
                if (!ReferenceEquals(_entry, value))
                {
                    // The field is updated before fixup runs, so FixupEntry reads the new parent
                    // through Entry and receives the old parent as its argument.
                    var previousValue = _entry;
                    _entry = value;
                    FixupEntry(previousValue);
                    OnNavigationPropertyChanged("Entry");
                }
            }
        }
        private Entry _entry;

        [DataMember]
        public EntrySet EntrySet
        {
            get { return _entrySet; }
            set
            {
                if (!ReferenceEquals(_entrySet, value))
                {
                    // This follows the same order as Entry: store the new set first, then let
                    // FixupEntrySet work from the new value and the previous value.
                    var previousValue = _entrySet;
                    _entrySet = value;
                    FixupEntrySet(previousValue);
                    OnNavigationPropertyChanged("EntrySet");
                }
            }
        }
        private EntrySet _entrySet;

        #endregion

        #region ChangeTracking

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Added and Deleted are kept, so a new or deleted row is not downgraded; any other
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
        /// Reference changes only notify listeners; their original values are logged by the fixup
        /// methods instead of through a state change.
        /// </summary>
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
                // The tracker is created on first use and hooked at once, so a later move to
                // Deleted reaches HandleObjectStateChanging.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The Deleted hook is moved onto a replacement tracker, such as one assigned by
                // the serializer, and the old tracker is released.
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
            // Entering Deleted nulls both references through their setters, so each fixup removes
            // this row from its parent's collection.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }

        protected bool IsDeserializing { get; private set; }

        [OnDeserializing]
        public void OnDeserializingMethod(StreamingContext context)
        {
            // This is set as loading begins, so the key setters and fixups leave references and
            // collections as the serializer restores them.
            IsDeserializing = true;
        }

        [OnDeserialized]
        public void OnDeserializedMethod(StreamingContext context)
        {
            // Tracking is enabled only after the row is fully loaded, so the load itself records
            // no changes.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }

        protected virtual void ClearNavigationProperties()
        {
            Entry = null;
            EntrySet = null;
        }

        #endregion

        #region Association Fixup

        private void FixupEntry(Entry previousValue)
        {
            // While loading, both ends are restored by the serializer, so no collection or key is
            // touched here.
            if (IsDeserializing)
            {
                return;
            }

            // The Contains check avoids removing this row from an old parent that has already
            // dropped it.
            if (previousValue != null && previousValue.EntrySet_Entries.Contains(this))
            {
                previousValue.EntrySet_Entries.Remove(this);
            }

            if (Entry != null)
            {
                // The row is added only when absent, so it is never listed twice in the new
                // parent's collection.
                if (!Entry.EntrySet_Entries.Contains(this))
                {
                    Entry.EntrySet_Entries.Add(this);
                }
                // The key is copied through the EntryID setter, which records the old key and
                // keeps the reference because the values now match; for example, linking to an
                // Entry with ID 12 sets EntryID to 12.
                if (EntryID != Entry.EntryID)
                {
                    EntryID = Entry.EntryID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // If the recorded original is the reference now set, the change has been undone
                // and the record is removed; otherwise the previous reference is recorded. For
                // example, with nothing recorded, changing A to B records A, and changing back to
                // A finds A and removes it.
                if (ChangeTracker.OriginalValues.ContainsKey("Entry")
                    && (ChangeTracker.OriginalValues["Entry"] == Entry))
                {
                    ChangeTracker.OriginalValues.Remove("Entry");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Entry", previousValue);
                }
                // A newly linked Entry that is not yet tracked starts tracking, so tracking
                // spreads along the link.
                if (Entry != null && !Entry.ChangeTracker.ChangeTrackingEnabled)
                {
                    Entry.StartTracking();
                }
            }
        }

        private void FixupEntrySet(EntrySet previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }

            // These are the same steps as FixupEntry for the set side: leave the old set's
            // collection, join the new set's collection once, copy its key, then record or cancel
            // the original reference.
            if (previousValue != null && previousValue.EntrySet_Entries.Contains(this))
            {
                previousValue.EntrySet_Entries.Remove(this);
            }

            if (EntrySet != null)
            {
                if (!EntrySet.EntrySet_Entries.Contains(this))
                {
                    EntrySet.EntrySet_Entries.Add(this);
                }
                // Going through the EntrySetID setter records the old key, and because the values
                // match it keeps EntrySet; for example, a set with ID 4 makes EntrySetID 4.
                if (EntrySetID != EntrySet.EntrySetID)
                {
                    EntrySetID = EntrySet.EntrySetID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Returning to the recorded original reference deletes that record, so the row
                // does not report an EntrySet change that was undone.
                if (ChangeTracker.OriginalValues.ContainsKey("EntrySet")
                    && (ChangeTracker.OriginalValues["EntrySet"] == EntrySet))
                {
                    ChangeTracker.OriginalValues.Remove("EntrySet");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("EntrySet", previousValue);
                }
                if (EntrySet != null && !EntrySet.ChangeTracker.ChangeTrackingEnabled)
                {
                    EntrySet.StartTracking();
                }
            }
        }

        #endregion
    }
}
