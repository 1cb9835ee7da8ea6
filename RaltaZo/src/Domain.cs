/*
 * Holds one domain record's scalar values and its two child collections, DeviceConfigs and
 * DeviceGroups, and keeps both sides of each link in step. Scalar setters store a changed value
 * and call OnPropertyChanged, which marks the change tracker Modified and raises PropertyChanged.
 * Adding or removing a child fires a fixup handler that sets or clears the child's Domain
 * back-reference and, while tracking is on, records the change with the tracker. Fixups are
 * skipped during deserialization, and OnDeserializedMethod then turns tracking on. When the
 * tracker moves to Deleted, both collections are cleared.
 */
using System;
using System.Xml.Serialization;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Runtime.Serialization;

namespace RaltaZo
{
	/// <summary>
	/// IsReference makes the data contract serializer keep object identity, so a child whose Domain
	/// points back here is written once rather than looped over; the KnownType entries let the
	/// related entity types appear in the graph.
	/// </summary>
	[DataContractAttribute(IsReference=true)]
	[KnownType(typeof(DeviceGroup))]
	[KnownType(typeof(DeviceConfig))]
	public class Domain : IObjectWithChangeTracker, INotifyPropertyChanged
	{
	   #region Primitive Properties
	
		[DataMemberAttribute()]
		public global::System.Int32 DomainID
		{
			get
			{
				return _domainID;
			}
			set
			{
				if (_domainID != value)
				{
					// The key may change only while tracking is off or the object is still Added;
					// in any other tracked state the setter throws and _domainID keeps its old
					// value.
					if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
					{
						throw new InvalidOperationException("The property \'DomainID\' is part of the object\'s key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
					}
					_domainID = value;
					OnPropertyChanged("DomainID");
				}
			}
		}
		private global::System.Int32 _domainID;
	
		[DataMemberAttribute()]
		public System.String DomainName
		{
			get
			{
				return _domainName;
			}
			set
			{
				// String inequality compares by value, so assigning an equal string neither marks
				// the object Modified nor raises an event.
				if (_domainName != value)
				{
					_domainName = value;
					OnPropertyChanged("DomainName");
				}
			}
		}
		private System.String _domainName;
	
		[DataMemberAttribute()]
		public System.String Description
		{
			get
			{
				return _description;
			}
			set
			{
				if (_description != value)
				{
					_description = value;
					OnPropertyChanged("Description");
				}
			}
		}
		private System.String _description;
	
		[DataMemberAttribute()]
		public System.String EMR
		{
			get
			{
				return _eMR;
			}
			set
			{
				if (_eMR != value)
				{
					_eMR = value;
					OnPropertyChanged("EMR");
				}
			}
		}
		private System.String _eMR;
	
		[DataMemberAttribute()]
		public global::System.Int32 StatusID
		{
			get
			{
				return _statusID;
			}
			set
			{
				if (_statusID != value)
				{
					_statusID = value;
					OnPropertyChanged("StatusID");
				}
			}
		}
		private global::System.Int32 _statusID;
		
	    #endregion
	    #region Navigation Properties
		
		[DataMemberAttribute()]
		public TrackableCollection<DeviceConfig> DeviceConfigs
		{
			get
			{
				// The collection is created and subscribed on first read, so the getter never
				// returns null and every later Add or Remove goes through FixupDeviceConfigs.
				if (_deviceConfigs == null)
				{
					_deviceConfigs = new TrackableCollection<DeviceConfig>();
					_deviceConfigs.CollectionChanged += FixupDeviceConfigs;
				}
				return _deviceConfigs;
			}
			set
			{
				if (!ReferenceEquals(_deviceConfigs, value))
				{
					// Replacing the whole collection is refused while tracking is on, because the
					// swap would bypass the per-item fixup and recording done on Add and Remove.
					if (ChangeTracker.ChangeTrackingEnabled)
					{
						throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
					}
					
					// Unsubscribing the old collection stops its later edits from changing
					// back-references on this object.
					if (_deviceConfigs != null)
					{
						_deviceConfigs.CollectionChanged -= FixupDeviceConfigs;
					}
					_deviceConfigs = value;
					if (_deviceConfigs != null)
					{
						_deviceConfigs.CollectionChanged += FixupDeviceConfigs;
					}
					// A navigation change raises PropertyChanged but leaves the tracker state
					// alone, unlike a scalar change.
					OnNavigationPropertyChanged("DeviceConfigs");
				}
			}
		}
		private TrackableCollection<DeviceConfig> _deviceConfigs;
		
		[DataMemberAttribute()]
		public TrackableCollection<DeviceGroup> DeviceGroups
		{
			get
			{
				if (_deviceGroups == null)
				{
					_deviceGroups = new TrackableCollection<DeviceGroup>();
					_deviceGroups.CollectionChanged += FixupDeviceGroups;
				}
				return _deviceGroups;
			}
			set
			{
				if (!ReferenceEquals(_deviceGroups, value))
				{
					if (ChangeTracker.ChangeTrackingEnabled)
					{
						throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
					}
					
					if (_deviceGroups != null)
					{
						_deviceGroups.CollectionChanged -= FixupDeviceGroups;
					}
					_deviceGroups = value;
					if (_deviceGroups != null)
					{
						_deviceGroups.CollectionChanged += FixupDeviceGroups;
					}
					OnNavigationPropertyChanged("DeviceGroups");
				}
			}
		}
		private TrackableCollection<DeviceGroup> _deviceGroups;

        #endregion
        #region ChangeTracking
		
		#region INotifyPropertyChanged
		/// <summary>
		/// PropertyChanged is implemented explicitly over this private event, so subscribers must
		/// reach it through an INotifyPropertyChanged reference.
		/// </summary>
		private event PropertyChangedEventHandler _propertyChanged;
		
		event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
		{
			add
			{
				_propertyChanged += value;
			}
			remove
			{
				_propertyChanged -= value;
			}
		}
		
		protected virtual void OnPropertyChanged(String propertyName)
		{											    
			// An Added object stays Added and a Deleted one stays Deleted; only other states, such
			// as Unchanged, become Modified.
			if (ChangeTracker.State != ObjectState.Added && ChangeTracker.State != ObjectState.Deleted)
			{ 
				ChangeTracker.State = ObjectState.Modified; 
			} 
			if (_propertyChanged != null)
			{
				_propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		protected virtual void OnNavigationPropertyChanged(String propertyName)
		{
			if (_propertyChanged != null)
			{
				_propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion
		#region IObjectWithChangeTracker
		ObjectChangeTracker _changeTracker;
        
		[DataMemberAttribute]
		public ObjectChangeTracker ChangeTracker
		{
			get 
			{
				// The tracker is created lazily, and the state-change hook is attached at the same
				// time so a Deleted transition always clears the navigation collections.
				if (_changeTracker == null)
				{
					_changeTracker = new ObjectChangeTracker();
					_changeTracker.ObjectStateChanging += HandleObjectStateChanging;
				}
				return _changeTracker;
			}
			set
			{
			    // The hook moves with the tracker, so only the tracker currently attached can
			    // trigger ClearNavigationProperties.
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
		#endregion
		#region Private Methods
		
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
			// Tracking starts only once deserialization has finished, so edits made after an
			// object is received are recorded, while the values loaded from the stream are not.
			ChangeTracker.ChangeTrackingEnabled = true;
		}
		
		protected virtual void ClearNavigationProperties()
		{
		    this.DeviceConfigs.Clear();
		    this.DeviceGroups.Clear();
		}

		private void HandleObjectStateChanging(object sender, ObjectStateChangingEventArgs e)
		{
			if (e.NewState == ObjectState.Deleted)
			{
				ClearNavigationProperties();
			}
		}
		#endregion
		
		#region Association Fixup
		
		private void FixupDeviceConfigs(object sender, NotifyCollectionChangedEventArgs e)
		{
		    // While deserializing, incoming items are added without touching their Domain or
		    // recording anything with the tracker.
		    if (IsDeserializing)
		    {
		        return;
            }

		    if (e.NewItems != null)
		    {
		        foreach (DeviceConfig item in e.NewItems)
		        {
                    item.Domain = this;
					if (ChangeTracker.ChangeTrackingEnabled)
					{
						// A child that joins a tracked parent has its own tracking started, so
						// later edits to the child are recorded as well.
						if (!item.ChangeTracker.ChangeTrackingEnabled)
						{
							item.StartTracking();
						}
						ChangeTracker.RecordAdditionToCollectionProperties("DeviceConfigs", item);
					}
		        }
		    }
		
		    if (e.OldItems != null)
		    {
		        foreach (DeviceConfig item in e.OldItems)
		        {
                    // The back-reference is cleared only if it still points here; a config already
                    // moved to another domain keeps that other domain.
                    if (ReferenceEquals(item.Domain, this))
                    {
                        item.Domain = null;
                    }
					if (ChangeTracker.ChangeTrackingEnabled)
					{
						ChangeTracker.RecordRemovalFromCollectionProperties("DeviceConfigs", item);
					}
		        }
		    }
		}
		
		/// <summary>
		/// Mirrors FixupDeviceConfigs for DeviceGroups, using the collection name "DeviceGroups" in
		/// the tracker records.
		/// </summary>
		private void FixupDeviceGroups(object sender, NotifyCollectionChangedEventArgs e)
		{
		    if (IsDeserializing)
		    {
		        return;
            }

		    if (e.NewItems != null)
		    {
		        foreach (DeviceGroup item in e.NewItems)
		        {
                    item.Domain = this;
					if (ChangeTracker.ChangeTrackingEnabled)
					{
						if (!item.ChangeTracker.ChangeTrackingEnabled)
						{
							item.StartTracking();
						}
						ChangeTracker.RecordAdditionToCollectionProperties("DeviceGroups", item);
					}
		        }
		    }
		
		    if (e.OldItems != null)
		    {
		        foreach (DeviceGroup item in e.OldItems)
		        {
                    if (ReferenceEquals(item.Domain, this))
                    {
                        item.Domain = null;
                    }
					if (ChangeTracker.ChangeTrackingEnabled)
					{
						ChangeTracker.RecordRemovalFromCollectionProperties("DeviceGroups", item);
					}
		        }
		    }
		}

        #endregion
        #endregion
	}
}
