namespace RaltaZo
{
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(AllergyReaction))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(Pt_Allergies))]
    public class Pt_Allergy_Reactions : IObjectWithChangeTracker, global::System.ComponentModel.INotifyPropertyChanged
    {
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Guid Pt_Allergy_ReactionGUID
        {
            get
            {
                return _Pt_Allergy_ReactionGUID;
            }
            set
            {
                if (_Pt_Allergy_ReactionGUID != value)
                {
                    if ((ChangeTracker.ChangeTrackingEnabled && (ChangeTracker.State != ObjectState.Added)))
                    {
                        throw new global::System.InvalidOperationException("The property \'Pt_Allergy_ReactionGUID\' is part of the object\'s key and cannot" +
                                " be changed. Changes to key properties can only be made when the object is not" +
                                " being tracked or is in the Added state.");
                    }
                    _Pt_Allergy_ReactionGUID = value;
                    OnPropertyChanged("Pt_Allergy_ReactionGUID");
                }
            }
        }
        private global::System.Guid _Pt_Allergy_ReactionGUID;

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Guid Pt_AllergyGUID
        {
            get
            {
                return _Pt_AllergyGUID;
            }
            set
            {
                if (_Pt_AllergyGUID != value)
                {
                    ChangeTracker.RecordOriginalValue("Pt_AllergyGUID", _Pt_AllergyGUID);
                    if (!IsDeserializing)
                    {
                        if (this.Pt_Allergies != null && this.Pt_Allergies.Pt_AllergyGUID != value)
                        {
                            this.Pt_Allergies = null;
                        }
                    }
                    _Pt_AllergyGUID = value;
                    OnPropertyChanged("Pt_AllergyGUID");
                }
            }
        }
        private global::System.Guid _Pt_AllergyGUID;

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int AllergyReactionID
        {
            get
            {
                return _AllergyReactionID;
            }
            set
            {
                if (_AllergyReactionID != value)
                {
                    ChangeTracker.RecordOriginalValue("AllergyReactionID", _AllergyReactionID);
                    if (!IsDeserializing)
                    {
                        if (this.AllergyReaction != null && this.AllergyReaction.AllergyReactionID != value)
                        {
                            this.AllergyReaction = null;
                        }
                    }
                    _AllergyReactionID = value;
                    OnPropertyChanged("AllergyReactionID");
                }
            }
        }
        private int _AllergyReactionID;

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                if (_Description != value)
                {
                    _Description = value;
                    OnPropertyChanged("Description");
                }
            }
        }
        private string _Description;

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Comment
        {
            get
            {
                return _Comment;
            }
            set
            {
                if (_Comment != value)
                {
                    _Comment = value;
                    OnPropertyChanged("Comment");
                }
            }
        }
        private string _Comment;

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string DeleteComment
        {
            get
            {
                return _DeleteComment;
            }
            set
            {
                if (_DeleteComment != value)
                {
                    _DeleteComment = value;
                    OnPropertyChanged("DeleteComment");
                }
            }
        }
        private string _DeleteComment;

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ModifiedBy
        {
            get
            {
                return _ModifiedBy;
            }
            set
            {
                if (_ModifiedBy != value)
                {
                    _ModifiedBy = value;
                    OnPropertyChanged("ModifiedBy");
                }
            }
        }
        private string _ModifiedBy;

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime LastModified
        {
            get
            {
                return _LastModified;
            }
            set
            {
                if (_LastModified != value)
                {
                    _LastModified = value;
                    OnPropertyChanged("LastModified");
                }
            }
        }
        private global::System.DateTime _LastModified;

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int StatusID
        {
            get
            {
                return _StatusID;
            }
            set
            {
                if (_StatusID != value)
                {
                    _StatusID = value;
                    OnPropertyChanged("StatusID");
                }
            }
        }
        private int _StatusID;

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public AllergyReaction AllergyReaction
        {
            get
            {
                return _AllergyReaction;
            }
            set
            {
                if (!ReferenceEquals(_AllergyReaction, value))
                {
                    var previousValue = _AllergyReaction;
                    _AllergyReaction = value;
                    FixupAllergyReaction(previousValue);
                    OnNavigationPropertyChanged("AllergyReaction");
                }
            }
        }
        private AllergyReaction _AllergyReaction;

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Pt_Allergies Pt_Allergies
        {
            get
            {
                return _Pt_Allergies;
            }
            set
            {
                if (!ReferenceEquals(_Pt_Allergies, value))
                {
                    var previousValue = _Pt_Allergies;
                    _Pt_Allergies = value;
                    FixupPt_Allergies(previousValue);
                    OnNavigationPropertyChanged("Pt_Allergies");
                }
            }
        }
        private Pt_Allergies _Pt_Allergies;

        #region ChangeTracking
    
        protected virtual void OnPropertyChanged(string propertyName)
        {

            if ((ChangeTracker.State != ObjectState.Added) && (ChangeTracker.State != ObjectState.Deleted))
            {

                ChangeTracker.State = ObjectState.Modified;
            }
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    
        protected virtual void OnNavigationPropertyChanged(string propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    
        event global::System.ComponentModel.PropertyChangedEventHandler global::System.ComponentModel.INotifyPropertyChanged.PropertyChanged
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
        private event global::System.ComponentModel.PropertyChangedEventHandler _propertyChanged;

        private ObjectChangeTracker _changeTracker;

        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
                if (_changeTracker != null)
                {
                    _changeTracker.ObjectStateChanging -= HandleObjectStateChanging;
                }
                _changeTracker = value;
                if (_changeTracker != null)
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

        [global::System.Runtime.Serialization.OnDeserializingAttribute()]
        public void OnDeserializingMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        [global::System.Runtime.Serialization.OnDeserializedAttribute()]
        public void OnDeserializedMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        protected virtual void ClearNavigationProperties()
        {
            AllergyReaction = null;
            Pt_Allergies = null;
        }

        #endregion

        #region Associations

        private void FixupAllergyReaction(AllergyReaction previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_Allergy_Reactions.Contains(this))
            {
                previousValue.Pt_Allergy_Reactions.Remove(this);
            }
    
            if (AllergyReaction != null)
            {
                if (!AllergyReaction.Pt_Allergy_Reactions.Contains(this))
                {
                    AllergyReaction.Pt_Allergy_Reactions.Add(this);
                }
                if (AllergyReactionID != AllergyReaction.AllergyReactionID)
                {
                    AllergyReactionID = AllergyReaction.AllergyReactionID;
                }
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("AllergyReaction")
                    && (ChangeTracker.OriginalValues["AllergyReaction"] == AllergyReaction))
                {
                    ChangeTracker.OriginalValues.Remove("AllergyReaction");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("AllergyReaction", previousValue);
                }
                if (AllergyReaction != null && !AllergyReaction.ChangeTracker.ChangeTrackingEnabled)
                {
                    AllergyReaction.StartTracking();
                }
            }
        }
    
        private void FixupPt_Allergies(Pt_Allergies previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_Allergy_Reactions.Contains(this))
            {
                previousValue.Pt_Allergy_Reactions.Remove(this);
            }
    
            if (Pt_Allergies != null)
            {
                if (!Pt_Allergies.Pt_Allergy_Reactions.Contains(this))
                {
                    Pt_Allergies.Pt_Allergy_Reactions.Add(this);
                }
                if (Pt_AllergyGUID != Pt_Allergies.Pt_AllergyGUID)
                {
                    Pt_AllergyGUID = Pt_Allergies.Pt_AllergyGUID;
                }
            }
    
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Pt_Allergies")
                    && (ChangeTracker.OriginalValues["Pt_Allergies"] == Pt_Allergies))
                {
                    ChangeTracker.OriginalValues.Remove("Pt_Allergies");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Pt_Allergies", previousValue);
                }
                if (Pt_Allergies != null && !Pt_Allergies.ChangeTracker.ChangeTrackingEnabled)
                {
                    Pt_Allergies.StartTracking();
                }
            }
        }

        #endregion

    }
}
