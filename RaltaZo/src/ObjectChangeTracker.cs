/*
 * Tracks an entity's edit state, first-seen property values, and pending additions to and removals
 * from collection properties, so the changes can be serialized with the entity. An entity's own
 * setters call RecordOriginalValue and the collection recorders. The State setter takes effect
 * only while tracking is enabled or the object is being deserialized. Subscribers to
 * ObjectStateChanging hear of each new state before it is stored. AcceptChanges clears everything
 * recorded and turns tracking on, so it is the usual way to start tracking a fresh object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace RaltaZo
{
	/// <summary>
	/// IsReference makes the data contract serializer write a tracker shared by several objects
	/// once and keep it shared on read.
	/// </summary>
	[DataContract(IsReference = true)]
	public class ObjectChangeTracker
	{
		/// <summary>
		/// A new tracker reports Added until AcceptChanges or a permitted State assignment changes
		/// it.
		/// </summary>
		private ObjectState _objectState = ObjectState.Added;	
		private bool _isDeserializing = false;
		/// <summary>
		/// Not a data member, so a deserialized tracker starts with tracking off until something
		/// enables it.
		/// </summary>
		private bool _changeTrackingEnabled = false;
		private OriginalValuesDictionary _originalValues = null;
		/// <summary>
		/// DataContractSerializer does not run field initializers on read, which is why each
		/// collection getter below rebuilds its collection when the field is null.
		/// </summary>
		private ObjectsAddedToCollectionProperties _objectsAddedToCollections = new ObjectsAddedToCollectionProperties();
		private ObjectsRemovedFromCollectionProperties _objectsRemovedFromCollections = new ObjectsRemovedFromCollectionProperties();
		private ExtendedPropertiesDictionary _extendedProperties = null;

		public event EventHandler<ObjectStateChangingEventArgs> ObjectStateChanging;
	
		protected virtual void OnObjectStateChanging(ObjectState newState)
		{
			if(ObjectStateChanging != null)
			{
				ObjectStateChanging(this, new ObjectStateChangingEventArgs() {NewState = newState});
			}
		}
	
		[DataMember]
		public ObjectState State 
		{
			get{ return _objectState; }
			set
			{
				// An assignment made outside deserialization while tracking is off is silently
				// dropped; e.g. setting Modified on a fresh tracker leaves State at Added.
				if(_isDeserializing || _changeTrackingEnabled)
				{
					// Handlers run before the field changes, so during the event State still
					// returns the old value.
					OnObjectStateChanging(value);
					_objectState = value;
				}
			}
		}

		public bool ChangeTrackingEnabled
		{
			get{return _changeTrackingEnabled; }
			set { _changeTrackingEnabled = value; }
		}
		
		[DataMember]
		public ObjectsRemovedFromCollectionProperties ObjectsRemovedFromCollectionProperties
		{
			get
			{
				if(_objectsRemovedFromCollections == null)
				{
					_objectsRemovedFromCollections = new ObjectsRemovedFromCollectionProperties();
				}
				return _objectsRemovedFromCollections;
			}			
		}

		[DataMember]
		public OriginalValuesDictionary OriginalValues
		{
			get
			{
				if (_originalValues == null)
				{
					_originalValues = new OriginalValuesDictionary();
				}
				return _originalValues;
			}
		}

		[DataMember()]
		public ExtendedPropertiesDictionary ExtendedProperties
		{
			get
			{
				if (_extendedProperties == null)
				{
					_extendedProperties = new ExtendedPropertiesDictionary();
				}
				return _extendedProperties;
			}
		}

		[DataMember]
		public ObjectsAddedToCollectionProperties ObjectsAddedToCollectionProperties
		{
			get
			{
				if (_objectsAddedToCollections == null)
				{
					_objectsAddedToCollections = new ObjectsAddedToCollectionProperties();
				}
				return _objectsAddedToCollections;
			}
		}

		/// <summary>
		/// Raising this flag lets the serialized State value pass the setter guard even though
		/// tracking is still off.
		/// </summary>
		[OnDeserializing()]
		public void OnDeserializingMethod(StreamingContext context) { _isDeserializing = true; }

		[OnDeserialized()]
		public void OnDeserializedMethod(StreamingContext context)
		{
			_isDeserializing = false;
		}

		public void AcceptChanges()
		{
            // The event announces Unchanged, but the field is written only at the end, so handlers
            // still see the old state.
            OnObjectStateChanging(ObjectState.Unchanged);
			OriginalValues.Clear();
			this.ObjectsAddedToCollectionProperties.Clear();
			this.ObjectsRemovedFromCollectionProperties.Clear();
	        ChangeTrackingEnabled = true;
			// Writing the field directly instead of using the setter avoids raising
			// ObjectStateChanging a second time.
			_objectState = ObjectState.Unchanged;
		}

		internal void RecordOriginalValue(string propertyName, object value)
		{
			// The first value recorded for a property wins, so later edits cannot overwrite the
			// true original; nothing is recorded while the object is still Added.
			if (_changeTrackingEnabled && _objectState != ObjectState.Added && !OriginalValues.ContainsKey(propertyName)) 
			{
				OriginalValues[propertyName] = value;
			}
		}

		internal void RecordAdditionToCollectionProperties(string propertyName, object value)
		{
			if (_changeTrackingEnabled)
			{
				// Adding a value that is pending removal cancels the removal instead of being
				// logged as an addition, so a remove-then-add round trip leaves no trace.
				if (this.ObjectsRemovedFromCollectionProperties.ContainsKey(propertyName) && 
					this.ObjectsRemovedFromCollectionProperties[propertyName].Contains(value))
				{
					this.ObjectsRemovedFromCollectionProperties[propertyName].Remove(value);
					// Emptied lists are dropped so no property key is left pointing at an empty
					// list.
					if (this.ObjectsRemovedFromCollectionProperties[propertyName].Count == 0)
						this.ObjectsRemovedFromCollectionProperties.Remove(propertyName);
				}
				else
				{
					if (!this.ObjectsAddedToCollectionProperties.ContainsKey(propertyName))
					{
						this.ObjectsAddedToCollectionProperties[propertyName] = new ObjectList();
						this.ObjectsAddedToCollectionProperties[propertyName].Add(value);
					}
					else
                    {
                        // Unlike the removal path, this branch does not check whether the value is
                        // already listed.
                        this.ObjectsAddedToCollectionProperties[propertyName].Add(value);
                    }
				}
			}
		}					

		internal void RecordRemovalFromCollectionProperties(string propertyName, object value)
		{
			if (_changeTrackingEnabled)
			{
				// Mirror of the addition logic: removing X after adding X deletes X from the added
				// list and, if it was the last entry, the property key too.
				if (this.ObjectsAddedToCollectionProperties.ContainsKey(propertyName) && 
					this.ObjectsAddedToCollectionProperties[propertyName].Contains(value))
				{
					this.ObjectsAddedToCollectionProperties[propertyName].Remove(value);
					if (this.ObjectsAddedToCollectionProperties[propertyName].Count == 0)
						this.ObjectsAddedToCollectionProperties.Remove(propertyName);
				}
				else
				{
					// A removed value is stored at most once per property.
					if (!this.ObjectsRemovedFromCollectionProperties.ContainsKey(propertyName))
					{
						this.ObjectsRemovedFromCollectionProperties[propertyName] = new ObjectList();
						this.ObjectsRemovedFromCollectionProperties[propertyName].Add(value);
					}
					else if (!this.ObjectsRemovedFromCollectionProperties[propertyName].Contains(value))
					{
						this.ObjectsRemovedFromCollectionProperties[propertyName].Add(value);
					}
				}
			}
		}
	}

	/// <summary>
	/// Each of these types fixes the element names the data contract serializer uses; the two
	/// collection maps are keyed by collection property name and hold the affected objects.
	/// </summary>
	[CollectionDataContract(Name = "ObjectsAddedToCollectionProperties", ItemName = "AddedObjectsForProperty", KeyName = "CollectionPropertyName", ValueName = "AddedObjects")]
	public class ObjectsAddedToCollectionProperties : Dictionary<string, ObjectList>
	{
	}

	[CollectionDataContract(Name = "ObjectsRemovedFromCollectionProperties", ItemName = "DeletedObjectsForProperty", KeyName = "CollectionPropertyName", ValueName = "DeletedObjects")]
	public class ObjectsRemovedFromCollectionProperties : Dictionary<string, ObjectList>
	{
	}

	[CollectionDataContract(Name = "OriginalValuesDictionary", ItemName = "OriginalValues", KeyName = "Name", ValueName = "OriginalValue")]
	public class OriginalValuesDictionary : Dictionary<string, object>
	{
	}

	[CollectionDataContract(ItemName = "ObjectValue")]
	public class ObjectList : List<object>
	{
	}

	[CollectionDataContract(Name = "ExtendedPropertiesDictionary", ItemName = "ExtendedProperties", KeyName = "Name", ValueName = "ExtendedProperty")]
	public class ExtendedPropertiesDictionary : Dictionary<string, object>
	{
	}

	/// <summary>
	/// Carries the state about to be stored so handlers can act before the change lands.
	/// </summary>
	public class ObjectStateChangingEventArgs: EventArgs
	{
		public ObjectState NewState { get; set; }
	}
}
