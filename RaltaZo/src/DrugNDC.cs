/*
 * Holds one DrugNDC record: scalar values, nullable key IDs for DrugForm, DrugUnit and DrugRoute,
 * a DrugID key for Drug, those four references, and a DrugPreparations collection. Setting a
 * reference runs its Fixup method, which moves this object from the old parent's DrugNDCs
 * collection to the new parent's, copies the parent's ID into the matching key property, and
 * records the previous reference as an original value. Setting a key ID that no longer matches the
 * loaded reference drops that reference. Scalar edits go through OnPropertyChanged to the change
 * tracker. Fixups are skipped during deserialization, and a move to Deleted clears every reference
 * and the collection.
 */
using System;
using System.Xml.Serialization;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Collections.Generic;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Runtime.Serialization;

namespace RaltaZo
{
	/// <summary>
	/// IsReference keeps object identity across the cyclic DrugNDC–parent links when serialized,
	/// and the KnownType entries let the related entity types appear in the graph.
	/// </summary>
	[DataContractAttribute(IsReference=true)]
	[KnownType(typeof(DrugPreparation))]
	[KnownType(typeof(DrugRoute))]
	[KnownType(typeof(DrugForm))]
	[KnownType(typeof(DrugUnit))]
	[KnownType(typeof(Drug))]
	public class DrugNDC : IObjectWithChangeTracker, INotifyPropertyChanged
	{
	   #region Primitive Properties
	
		[DataMemberAttribute()]
		public System.String NDC
		{
			get
			{
				return _nDC;
			}
			set
			{
				if (_nDC != value)
				{
					// NDC is the key: once tracked and not Added, any change throws; string
					// inequality compares by value, so re-assigning the same text is allowed.
					if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
					{
						throw new InvalidOperationException("The property \'NDC\' is part of the object\'s key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
					}
					_nDC = value;
					OnPropertyChanged("NDC");
				}
			}
		}
		private System.String _nDC;
	
		[DataMemberAttribute()]
		public System.Int64 DrugID
		{
			get
			{
				return _drugID;
			}
			set
			{
				if (_drugID != value)
				{
					// The old value is handed to the tracker before the field is overwritten; for
					// example, changing DrugID from 5 to 7 passes 5.
					ChangeTracker.RecordOriginalValue("DrugID", _drugID);
					if (!IsDeserializing)
					{
						// If the loaded Drug has a different ID, the reference is dropped so the
						// key and the reference cannot disagree; for example, with Drug.DrugID 5
						// and a new value of 7, Drug becomes null and FixupDrug removes this
						// object from that drug's DrugNDCs, then _drugID becomes 7.
						if (this.Drug != null && this.Drug.DrugID != value)
						{
							this.Drug = null;
						}
					}
					_drugID = value;
					OnPropertyChanged("DrugID");
				}
			}
		}
		private System.Int64 _drugID;
	
		[DataMemberAttribute()]
		public System.String FDBCode
		{
			get
			{
				return _fDBCode;
			}
			set
			{
				if (_fDBCode != value)
				{
					_fDBCode = value;
					OnPropertyChanged("FDBCode");
				}
			}
		}
		private System.String _fDBCode;
	
		[DataMemberAttribute()]
		public Nullable<global::System.Int32> DrugFormID
		{
			get
			{
				return _drugFormID;
			}
			set
			{
				if (_drugFormID != value)
				{
					ChangeTracker.RecordOriginalValue("DrugFormID", _drugFormID);
					if (!IsDeserializing)
					{
						// Comparing the form's int ID with the nullable value is true when value
						// is null, so setting DrugFormID to null also drops the loaded form.
						if (this.DrugForm != null && this.DrugForm.DrugFormID != value)
						{
							// Re-entrant path: with DrugFormID 3 and a new value of 5, clearing
							// DrugForm runs FixupDrugForm, which sets DrugFormID to null through
							// this same setter; the outer call then stores 5, so the end result is
							// 5.
							this.DrugForm = null;
						}
					}
					_drugFormID = value;
					OnPropertyChanged("DrugFormID");
				}
			}
		}
		private Nullable<global::System.Int32> _drugFormID;
	
		[DataMemberAttribute()]
		public Nullable<global::System.Int32> DrugUnitID
		{
			get
			{
				return _drugUnitID;
			}
			set
			{
				if (_drugUnitID != value)
				{
					ChangeTracker.RecordOriginalValue("DrugUnitID", _drugUnitID);
					if (!IsDeserializing)
					{
						if (this.DrugUnit != null && this.DrugUnit.DrugUnitID != value)
						{
							this.DrugUnit = null;
						}
					}
					_drugUnitID = value;
					OnPropertyChanged("DrugUnitID");
				}
			}
		}
		private Nullable<global::System.Int32> _drugUnitID;
	
		[DataMemberAttribute()]
		public Nullable<global::System.Int32> DrugRouteID
		{
			get
			{
				return _drugRouteID;
			}
			set
			{
				if (_drugRouteID != value)
				{
					ChangeTracker.RecordOriginalValue("DrugRouteID", _drugRouteID);
					if (!IsDeserializing)
					{
						if (this.DrugRoute != null && this.DrugRoute.DrugRouteID != value)
						{
							this.DrugRoute = null;
						}
					}
					_drugRouteID = value;
					OnPropertyChanged("DrugRouteID");
				}
			}
		}
		private Nullable<global::System.Int32> _drugRouteID;
	
		[DataMemberAttribute()]
		public System.String FormDesc
		{
			get
			{
				return _formDesc;
			}
			set
			{
				if (_formDesc != value)
				{
					_formDesc = value;
					OnPropertyChanged("FormDesc");
				}
			}
		}
		private System.String _formDesc;
	
		[DataMemberAttribute()]
		public System.String StrengthDesc
		{
			get
			{
				return _strengthDesc;
			}
			set
			{
				if (_strengthDesc != value)
				{
					_strengthDesc = value;
					OnPropertyChanged("StrengthDesc");
				}
			}
		}
		private System.String _strengthDesc;
	
		[DataMemberAttribute()]
		public System.String ModifiedBy
		{
			get
			{
				return _modifiedBy;
			}
			set
			{
				if (_modifiedBy != value)
				{
					_modifiedBy = value;
					OnPropertyChanged("ModifiedBy");
				}
			}
		}
		private System.String _modifiedBy;
	
		[DataMemberAttribute()]
		public global::System.DateTime LastModified
		{
			get
			{
				return _lastModified;
			}
			set
			{
				if (_lastModified != value)
				{
					_lastModified = value;
					OnPropertyChanged("LastModified");
				}
			}
		}
		private global::System.DateTime _lastModified;
	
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
		public DrugForm DrugForm
		{
			get
			{
				return _drugForm;
			}
			set
			{
				// Re-assigning the same instance does nothing; only a different reference, or
				// null, triggers fixup.
				if (!ReferenceEquals(_drugForm, value))
				{
					// The field is written before FixupDrugForm runs, because the fixup reads the
					// new reference from the property and needs the old one passed in to detach
					// it.
					var previousValue = _drugForm;
					_drugForm = value;
					FixupDrugForm(previousValue);
					OnNavigationPropertyChanged("DrugForm");
				}
			}
		}
		private DrugForm _drugForm;
		
		[DataMemberAttribute()]
		public DrugRoute DrugRoute
		{
			get
			{
				return _drugRoute;
			}
			set
			{
				if (!ReferenceEquals(_drugRoute, value))
				{
					var previousValue = _drugRoute;
					_drugRoute = value;
					FixupDrugRoute(previousValue);
					OnNavigationPropertyChanged("DrugRoute");
				}
			}
		}
		private DrugRoute _drugRoute;
		
		[DataMemberAttribute()]
		public DrugUnit DrugUnit
		{
			get
			{
				return _drugUnit;
			}
			set
			{
				if (!ReferenceEquals(_drugUnit, value))
				{
					var previousValue = _drugUnit;
					_drugUnit = value;
					FixupDrugUnit(previousValue);
					OnNavigationPropertyChanged("DrugUnit");
				}
			}
		}
		private DrugUnit _drugUnit;
		
		[DataMemberAttribute()]
		public TrackableCollection<DrugPreparation> DrugPreparations
		{
			get
			{
				if (_drugPreparations == null)
				{
					_drugPreparations = new TrackableCollection<DrugPreparation>();
					_drugPreparations.CollectionChanged += FixupDrugPreparations;
				}
				return _drugPreparations;
			}
			set
			{
				if (!ReferenceEquals(_drugPreparations, value))
				{
					if (ChangeTracker.ChangeTrackingEnabled)
					{
						throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
					}
					
					if (_drugPreparations != null)
					{
						_drugPreparations.CollectionChanged -= FixupDrugPreparations;
					}
					_drugPreparations = value;
					if (_drugPreparations != null)
					{
						_drugPreparations.CollectionChanged += FixupDrugPreparations;
					}
					OnNavigationPropertyChanged("DrugPreparations");
				}
			}
		}
		private TrackableCollection<DrugPreparation> _drugPreparations;
		
		[DataMemberAttribute()]
		public Drug Drug
		{
			get
			{
				return _drug;
			}
			set
			{
				if (!ReferenceEquals(_drug, value))
				{
					var previousValue = _drug;
					_drug = value;
					FixupDrug(previousValue);
					OnNavigationPropertyChanged("Drug");
				}
			}
		}
		private Drug _drug;

        #endregion
        #region ChangeTracking
		
		#region INotifyPropertyChanged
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
			ChangeTracker.ChangeTrackingEnabled = true;
		}
		
		protected virtual void ClearNavigationProperties()
		{
		    // Each null assignment runs that reference's fixup, removing this object from the
		    // parent's DrugNDCs and nulling DrugFormID, DrugRouteID and DrugUnitID; DrugID is
		    // kept.
		    this.DrugForm = null;
		    this.DrugRoute = null;
		    this.DrugUnit = null;
            this.DrugPreparations.Clear();
		    this.Drug = null;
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
		
		/// <summary>
		/// skipKeys leaves DrugFormID untouched when the reference becomes null; the setters in
		/// this class pass no flag, so clearing DrugForm also clears its ID.
		/// </summary>
		private void FixupDrugForm(DrugForm previousValue, bool skipKeys = false)
		{
		    if (IsDeserializing)
		    {
		        return;
            }

			// The Contains checks keep this object from being removed or added twice when the
			// parent's collection is already in the right state.
			if (previousValue != null && previousValue.DrugNDCs.Contains(this))
			{
				previousValue.DrugNDCs.Remove(this);
			}
		
			if (this.DrugForm != null)
			{
				if (!this.DrugForm.DrugNDCs.Contains(this))
				{
					this.DrugForm.DrugNDCs.Add(this);
				}
			    // Copying the parent's key goes through the DrugFormID setter; because the IDs now
			    // match, that setter keeps the reference instead of dropping it.
			    DrugFormID = DrugForm.DrugFormID;
			}
			else if (!skipKeys)
			{
                DrugFormID = null;
			}
			
			if (ChangeTracker.ChangeTrackingEnabled)
			{
				// If the recorded original equals the new reference, the change has been undone
				// and the entry is removed; otherwise the previous reference is recorded. For
				// example, going from form A to B records A, and going back from B to A removes
				// the entry.
				if (ChangeTracker.OriginalValues.ContainsKey("DrugForm")
					&& (ChangeTracker.OriginalValues["DrugForm"] == this.DrugForm))
				{
					ChangeTracker.OriginalValues.Remove("DrugForm");
				}
				else
				{
					ChangeTracker.RecordOriginalValue("DrugForm", previousValue);
				}
				// A newly linked form that is not yet tracked starts tracking, so its later edits
				// are recorded too.
				if (this.DrugForm != null && !this.DrugForm.ChangeTracker.ChangeTrackingEnabled)
				{
					this.DrugForm.StartTracking();
				}
			}
		}
		
		private void FixupDrugRoute(DrugRoute previousValue, bool skipKeys = false)
		{
		    if (IsDeserializing)
		    {
		        return;
            }

			// Same detach, attach and key-copy steps as FixupDrugForm, for the DrugRoute reference
			// and DrugRouteID.
			if (previousValue != null && previousValue.DrugNDCs.Contains(this))
			{
				previousValue.DrugNDCs.Remove(this);
			}
		
			if (this.DrugRoute != null)
			{
				if (!this.DrugRoute.DrugNDCs.Contains(this))
				{
					this.DrugRoute.DrugNDCs.Add(this);
				}
			    DrugRouteID = DrugRoute.DrugRouteID;
			}
			else if (!skipKeys)
			{
                DrugRouteID = null;
			}
			
			if (ChangeTracker.ChangeTrackingEnabled)
			{
				if (ChangeTracker.OriginalValues.ContainsKey("DrugRoute")
					&& (ChangeTracker.OriginalValues["DrugRoute"] == this.DrugRoute))
				{
					ChangeTracker.OriginalValues.Remove("DrugRoute");
				}
				else
				{
					ChangeTracker.RecordOriginalValue("DrugRoute", previousValue);
				}
				if (this.DrugRoute != null && !this.DrugRoute.ChangeTracker.ChangeTrackingEnabled)
				{
					this.DrugRoute.StartTracking();
				}
			}
		}
		
		private void FixupDrugUnit(DrugUnit previousValue, bool skipKeys = false)
		{
		    if (IsDeserializing)
		    {
		        return;
            }

			// Same detach, attach and key-copy steps as FixupDrugForm, for the DrugUnit reference
			// and DrugUnitID.
			if (previousValue != null && previousValue.DrugNDCs.Contains(this))
			{
				previousValue.DrugNDCs.Remove(this);
			}
		
			if (this.DrugUnit != null)
			{
				if (!this.DrugUnit.DrugNDCs.Contains(this))
				{
					this.DrugUnit.DrugNDCs.Add(this);
				}
			    DrugUnitID = DrugUnit.DrugUnitID;
			}
			else if (!skipKeys)
			{
                DrugUnitID = null;
			}
			
			if (ChangeTracker.ChangeTrackingEnabled)
			{
				if (ChangeTracker.OriginalValues.ContainsKey("DrugUnit")
					&& (ChangeTracker.OriginalValues["DrugUnit"] == this.DrugUnit))
				{
					ChangeTracker.OriginalValues.Remove("DrugUnit");
				}
				else
				{
					ChangeTracker.RecordOriginalValue("DrugUnit", previousValue);
				}
				if (this.DrugUnit != null && !this.DrugUnit.ChangeTracker.ChangeTrackingEnabled)
				{
					this.DrugUnit.StartTracking();
				}
			}
		}
		
		private void FixupDrug(Drug previousValue)
		{
		    if (IsDeserializing)
		    {
		        return;
            }

			if (previousValue != null && previousValue.DrugNDCs.Contains(this))
			{
				previousValue.DrugNDCs.Remove(this);
			}
		
			if (this.Drug != null)
			{
				if (!this.Drug.DrugNDCs.Contains(this))
				{
					this.Drug.DrugNDCs.Add(this);
				}
			    // The key follows the new drug; since the IDs then match, the DrugID setter keeps
			    // the reference.
			    DrugID = Drug.DrugID;
			}
			
			if (ChangeTracker.ChangeTrackingEnabled)
			{
				if (ChangeTracker.OriginalValues.ContainsKey("Drug")
					&& (ChangeTracker.OriginalValues["Drug"] == this.Drug))
				{
					ChangeTracker.OriginalValues.Remove("Drug");
				}
				else
				{
					ChangeTracker.RecordOriginalValue("Drug", previousValue);
				}
				if (this.Drug != null && !this.Drug.ChangeTracker.ChangeTrackingEnabled)
				{
					this.Drug.StartTracking();
				}
			}
		}
		
		private void FixupDrugPreparations(object sender, NotifyCollectionChangedEventArgs e)
		{
		    if (IsDeserializing)
		    {
		        return;
            }

		    if (e.NewItems != null)
		    {
		        foreach (DrugPreparation item in e.NewItems)
		        {
                    // Each added preparation gets its DrugNDC back-reference set here, and when
                    // tracking is on its tracking is started and the addition is recorded.
                    item.DrugNDC = this;
					if (ChangeTracker.ChangeTrackingEnabled)
					{
						if (!item.ChangeTracker.ChangeTrackingEnabled)
						{
							item.StartTracking();
						}
						ChangeTracker.RecordAdditionToCollectionProperties("DrugPreparations", item);
					}
		        }
		    }
		
		    if (e.OldItems != null)
		    {
		        foreach (DrugPreparation item in e.OldItems)
		        {
                    // The back-reference is cleared only if it still points here, so a preparation
                    // already moved to another DrugNDC keeps it.
                    if (ReferenceEquals(item.DrugNDC, this))
                    {
                        item.DrugNDC = null;
                    }
					if (ChangeTracker.ChangeTrackingEnabled)
					{
						ChangeTracker.RecordRemovalFromCollectionProperties("DrugPreparations", item);
					}
		        }
		    }
		}

        #endregion
        #endregion
	}
}
