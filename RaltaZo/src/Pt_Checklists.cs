/*
 * Holds one patient checklist record: its scalar columns, and links to a Checklist, a Patient, an
 * optional PatientVisit, three User references and a collection of Pt_Checklist_Items. It keeps
 * both sides of each link consistent. Scalar setters raise change notification, which also moves
 * the ChangeTracker state to Modified, and a setter drops a link whose key no longer matches.
 * Navigation setters call a Fixup method that moves this object between the related objects'
 * back-collections, copies the related key into the local field, and records original values while
 * tracking is on. During data contract deserialization IsDeserializing suppresses all of that, and
 * tracking is switched on once it finishes.
 */
using System;
using System.ComponentModel;

namespace RaltaZo {
    
    
    #region Entities
    
    /// <summary>
    /// IsReference=true makes the data contract serializer write object references, so the cyclic
    /// graph survives a round trip without duplicating objects (this object sits in its Patient's
    /// Pt_Checklists and points back at that Patient). The KnownType entries let the serializer
    /// accept the related types found in the navigation properties.
    /// </summary>
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(RaltaZo.Checklist))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(RaltaZo.PatientVisit))]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(RaltaZo.Pt_Checklist_Items))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(RaltaZo.Patient))]
    [global::System.Runtime.Serialization.KnownTypeAttribute(typeof(RaltaZo.User))]
    public class Pt_Checklists : global::System.ComponentModel.INotifyPropertyChanged, IObjectWithChangeTracker {
        /// <summary>
        /// Scalar backing fields. Pt_ChecklistGUID is the key. PatientGUID, PatientVisitGUID,
        /// ChecklistID, ClearedBy, ReviewAttendingID and UserID are kept in step with the
        /// navigation properties below. The rest only raise notifications.
        /// </summary>
        private System.Guid _pt_ChecklistGUID;
        private System.Guid _patientGUID;
        private System.Nullable<System.Guid> _patientVisitGUID;
        private int _checklistID;
        private int _isCompleted;
        private System.Nullable<int> _clearedBy;
        private System.Nullable<System.DateTime> _clearedDateTime;
        private System.Nullable<int> _reviewAttendingID;
        private System.Nullable<System.DateTime> _reviewDateTime;
        private string _comment;
        private int _userID;
        private System.DateTime _lastModified;
        private int _statusID;
    
        #region Primitive Properties
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid Pt_ChecklistGUID {
            get {
                return _pt_ChecklistGUID;
            }
            set {
                if (_pt_ChecklistGUID != value) {
                    // The key may change only while tracking is off or the object is still Added;
                    // a tracked object in any other state throws. Unlike the foreign keys, the old
                    // key is not passed to RecordOriginalValue.
                    if (ChangeTracker.ChangeTrackingEnabled && ChangeTracker.State != ObjectState.Added)
                        throw new System.InvalidOperationException("The property \'Pt_ChecklistGUID\' is part of the object\'s key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                    _pt_ChecklistGUID = value;
                    OnPropertyChanged("Pt_ChecklistGUID");
                }
            }
        }
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid PatientGUID {
            get {
                return _patientGUID;
            }
            set {
                if (_patientGUID != value) {
                    // The old value goes to RecordOriginalValue before the link is touched or the
                    // field is overwritten.
                    ChangeTracker.RecordOriginalValue("PatientGUID", _patientGUID);
                    // Outside deserialization, a linked Patient whose key no longer matches is
                    // detached, and FixupPatient removes this object from that Patient's
                    // Pt_Checklists. While deserializing, the check is skipped, so the order in
                    // which key and link are restored cannot break the link.
                    if (!IsDeserializing) {
                        if (Patient != null && Patient.PatientGUID != value) {
                            Patient = null;
                        }
                    }
                    _patientGUID = value;
                    OnPropertyChanged("PatientGUID");
                }
            }
        }
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.Guid> PatientVisitGUID {
            get {
                return _patientVisitGUID;
            }
            set {
                if (_patientVisitGUID != value) {
                    ChangeTracker.RecordOriginalValue("PatientVisitGUID", _patientVisitGUID);
                    if (!IsDeserializing) {
                        // Clearing PatientVisit re-enters this setter, because FixupPatientVisit
                        // nulls the key when the visit is null. Trace: the key is G1 with a visit
                        // of G1, and it is set to G2. The inner call sets the field to null and
                        // notifies; the outer call then stores G2 and notifies again. The final
                        // value is G2, after two PatientVisitGUID notifications.
                        if (PatientVisit != null && PatientVisit.PatientVisitGUID != value) {
                            PatientVisit = null;
                        }
                    }
                    _patientVisitGUID = value;
                    OnPropertyChanged("PatientVisitGUID");
                }
            }
        }
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int ChecklistID {
            get {
                return _checklistID;
            }
            set {
                if (_checklistID != value) {
                    ChangeTracker.RecordOriginalValue("ChecklistID", _checklistID);
                    if (!IsDeserializing) {
                        // FixupChecklist leaves ChecklistID alone when Checklist becomes null, so
                        // this path does not re-enter the setter and the new value is stored
                        // directly.
                        if (Checklist != null && Checklist.ChecklistID != value) {
                            Checklist = null;
                        }
                    }
                    _checklistID = value;
                    OnPropertyChanged("ChecklistID");
                }
            }
        }
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int IsCompleted {
            get {
                return _isCompleted;
            }
            set {
                // No RecordOriginalValue call here. The notification alone marks a tracked
                // Unchanged object Modified. ClearedDateTime, ReviewDateTime, Comment,
                // LastModified and StatusID behave the same way.
                if (_isCompleted != value) {
                    _isCompleted = value;
                    OnPropertyChanged("IsCompleted");
                }
            }
        }
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> ClearedBy {
            get {
                return _clearedBy;
            }
            set {
                if (_clearedBy != value) {
                    ChangeTracker.RecordOriginalValue("ClearedBy", _clearedBy);
                    if (!IsDeserializing) {
                        // The int? comparison is lifted, so setting null while User.UserID is 5
                        // counts as a mismatch and detaches User. Trace from 5 to 7: User is
                        // cleared, FixupUser re-enters with null, and the outer call then stores
                        // 7. ClearedBy raises two notifications, null and then 7.
                        if (User != null && User.UserID != value) {
                            User = null;
                        }
                    }
                    _clearedBy = value;
                    OnPropertyChanged("ClearedBy");
                }
            }
        }
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> ClearedDateTime {
            get {
                return _clearedDateTime;
            }
            set {
                if (_clearedDateTime != value) {
                    _clearedDateTime = value;
                    OnPropertyChanged("ClearedDateTime");
                }
            }
        }
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> ReviewAttendingID {
            get {
                return _reviewAttendingID;
            }
            set {
                if (_reviewAttendingID != value) {
                    ChangeTracker.RecordOriginalValue("ReviewAttendingID", _reviewAttendingID);
                    if (!IsDeserializing) {
                        // ReviewAttendingID is paired with User1 (and User1's Pt_Checklists1), not
                        // with User. Clearing User1 re-enters this setter with null, just as
                        // ClearedBy does.
                        if (User1 != null && User1.UserID != value) {
                            User1 = null;
                        }
                    }
                    _reviewAttendingID = value;
                    OnPropertyChanged("ReviewAttendingID");
                }
            }
        }
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> ReviewDateTime {
            get {
                return _reviewDateTime;
            }
            set {
                if (_reviewDateTime != value) {
                    _reviewDateTime = value;
                    OnPropertyChanged("ReviewDateTime");
                }
            }
        }
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Comment {
            get {
                return _comment;
            }
            set {
                // String inequality compares content, so assigning an equal string in a new
                // instance raises no notification and leaves the state unchanged.
                if (_comment != value) {
                    _comment = value;
                    OnPropertyChanged("Comment");
                }
            }
        }
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int UserID {
            get {
                return _userID;
            }
            set {
                if (_userID != value) {
                    ChangeTracker.RecordOriginalValue("UserID", _userID);
                    if (!IsDeserializing) {
                        // UserID is paired with User2 and Pt_Checklists2. FixupUser2 never nulls
                        // UserID, so detaching User2 does not re-enter this setter.
                        if (User2 != null && User2.UserID != value) {
                            User2 = null;
                        }
                    }
                    _userID = value;
                    OnPropertyChanged("UserID");
                }
            }
        }
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime LastModified {
            get {
                return _lastModified;
            }
            set {
                if (_lastModified != value) {
                    _lastModified = value;
                    OnPropertyChanged("LastModified");
                }
            }
        }
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int StatusID {
            get {
                return _statusID;
            }
            set {
                if (_statusID != value) {
                    _statusID = value;
                    OnPropertyChanged("StatusID");
                }
            }
        }

        #endregion
        #region Navigation Properties
    
        private RaltaZo.Checklist _checklist;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public RaltaZo.Checklist Checklist
        {
            get { return _checklist; }
            set
            {
                // The comparison is by reference, so assigning a distinct but equal Checklist
                // still runs the fixup. The field is written before FixupChecklist, so the fixup
                // reads the new Checklist and receives the old one as its argument.
                if (!ReferenceEquals(_checklist, value))
                {
                    var previousValue = _checklist;
                    _checklist = value;
                    FixupChecklist(previousValue);
                    OnNavigationPropertyChanged("Checklist");
                }
            }
        }
    
        private RaltaZo.Patient _patient;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public RaltaZo.Patient Patient
        {
            get { return _patient; }
            set
            {
                if (!ReferenceEquals(_patient, value))
                {
                    var previousValue = _patient;
                    _patient = value;
                    FixupPatient(previousValue);
                    OnNavigationPropertyChanged("Patient");
                }
            }
        }
    
        private RaltaZo.PatientVisit _patientVisit;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public RaltaZo.PatientVisit PatientVisit
        {
            get { return _patientVisit; }
            set
            {
                if (!ReferenceEquals(_patientVisit, value))
                {
                    var previousValue = _patientVisit;
                    _patientVisit = value;
                    // Passing false for skipKeys means that setting PatientVisit to null also sets
                    // PatientVisitGUID to null.
                    FixupPatientVisit(previousValue, false);
                    OnNavigationPropertyChanged("PatientVisit");
                }
            }
        }
    
        private TrackableCollection<RaltaZo.Pt_Checklist_Items> _pt_Checklist_Items;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TrackableCollection<RaltaZo.Pt_Checklist_Items> Pt_Checklist_Items
        {
            get
            {
                // The collection is created lazily, and the handler is wired at creation so that
                // every add or remove runs FixupPt_Checklist_Items.
                if (_pt_Checklist_Items == null)
                {
                    _pt_Checklist_Items = new TrackableCollection<RaltaZo.Pt_Checklist_Items>();
                    _pt_Checklist_Items.CollectionChanged += FixupPt_Checklist_Items;
                }
                return _pt_Checklist_Items;
            }
            set
            {
                if (!ReferenceEquals(_pt_Checklist_Items, value))
                {
                    // A wholesale swap bypasses the per-item recording done in
                    // FixupPt_Checklist_Items, so it is allowed only while tracking is off.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        throw new InvalidOperationException("Cannot set the FixupChangeTrackingCollection when ChangeTracking is enabled");
                    }
    
                    // The handler is unhooked from the old collection so later edits there no
                    // longer rewrite this object's items. Setting null leaves the field null until
                    // the getter next creates an empty collection.
                    if (_pt_Checklist_Items != null)
                    {
                        _pt_Checklist_Items.CollectionChanged -= FixupPt_Checklist_Items;
                    }
                    _pt_Checklist_Items = value;
                    if (_pt_Checklist_Items != null)
                    {
                        _pt_Checklist_Items.CollectionChanged += FixupPt_Checklist_Items;
                    }
                    // Navigation changes raise PropertyChanged without moving the state to
                    // Modified; the fixups record the change instead.
                    OnNavigationPropertyChanged("Pt_Checklist_Items");
                }
            }
        }
    
        private RaltaZo.User _user;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public RaltaZo.User User
        {
            get { return _user; }
            set
            {
                if (!ReferenceEquals(_user, value))
                {
                    var previousValue = _user;
                    _user = value;
                    // User is the link behind ClearedBy, and clearing it also nulls ClearedBy.
                    FixupUser(previousValue, false);
                    OnNavigationPropertyChanged("User");
                }
            }
        }
    
        private RaltaZo.User _user1;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public RaltaZo.User User1
        {
            get { return _user1; }
            set
            {
                if (!ReferenceEquals(_user1, value))
                {
                    var previousValue = _user1;
                    _user1 = value;
                    // User1 is the link behind ReviewAttendingID, kept in User1.Pt_Checklists1.
                    FixupUser1(previousValue, false);
                    OnNavigationPropertyChanged("User1");
                }
            }
        }
    
        private RaltaZo.User _user2;
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public RaltaZo.User User2
        {
            get { return _user2; }
            set
            {
                if (!ReferenceEquals(_user2, value))
                {
                    var previousValue = _user2;
                    _user2 = value;
                    // User2 is the link behind UserID, kept in User2.Pt_Checklists2. Clearing it
                    // leaves UserID unchanged.
                    FixupUser2(previousValue);
                    OnNavigationPropertyChanged("User2");
                }
            }
        }

        #endregion
        #region ChangeTracking

        private ObjectChangeTracker _changeTracker;
    
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public ObjectChangeTracker ChangeTracker
        {
            get
            {
                // The tracker is created on first read, and the state handler is attached at that
                // point, so a later transition to Deleted clears the links.
                if (_changeTracker == null)
                {
                    _changeTracker = new ObjectChangeTracker();
                    _changeTracker.ObjectStateChanging += HandleObjectStateChanging;
                }
                return _changeTracker;
            }
            set
            {
                // The handler moves from the old tracker to the new one. After null is assigned,
                // the next read builds a fresh tracker with default settings.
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
            // When the object is marked Deleted, every link is undone so that related objects no
            // longer list it.
            if (e.NewState == ObjectState.Deleted)
            {
                ClearNavigationProperties();
            }
        }
        #endregion
    
    
        /// <summary>
        /// True only between the OnDeserializing and OnDeserialized callbacks. Setters and fixups
        /// test it to skip link maintenance while fields are filled in arbitrary order.
        /// </summary>
        protected bool IsDeserializing { get; private set; }
    
        [global::System.Runtime.Serialization.OnDeserializingAttribute()]
        public void OnDeserializingMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            IsDeserializing = true;
        }
    
        [global::System.Runtime.Serialization.OnDeserializedAttribute()]
        public void OnDeserializedMethod(global::System.Runtime.Serialization.StreamingContext context)
        {
            // Tracking starts only after all members are restored, so values set during
            // deserialization are not recorded as edits. If no tracker was deserialized, the
            // getter creates one here.
            IsDeserializing = false;
            ChangeTracker.ChangeTrackingEnabled = true;
        }
    
        /// <summary>
        /// Each assignment runs its Fixup, which removes this object from the related
        /// back-collections. The nullable keys PatientVisitGUID, ClearedBy and ReviewAttendingID
        /// become null, while ChecklistID, PatientGUID and UserID keep their values.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            Checklist = null;
            Patient = null;
            PatientVisit = null;
            // Reading the property creates an empty collection if none exists, so Clear never runs
            // on null.
            Pt_Checklist_Items.Clear();
            User = null;
            User1 = null;
            User2 = null;
        }

        #region Association Fixup
    
        /// <summary>
        /// Fixes up both sides of the Checklist link after the field changes. It removes this
        /// object from the previous Checklist's Pt_Checklists, adds it to the new one, copies the
        /// key, records the original link, and starts tracking on the new Checklist.
        /// </summary>
        private void FixupChecklist(Checklist previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            // The Contains check makes the removal a no-op when the old Checklist has already
            // dropped this object.
            if (previousValue != null && previousValue.Pt_Checklists.Contains(this))
            {
                previousValue.Pt_Checklists.Remove(this);
            }
    
            if (Checklist != null)
            {
                // The Contains guard keeps this object from being listed twice in the same
                // Checklist.
                if (!Checklist.Pt_Checklists.Contains(this))
                {
                    Checklist.Pt_Checklists.Add(this);
                }
                // The key goes through the ChecklistID setter, which sees that
                // Checklist.ChecklistID already equals the value and so keeps the link.
                if (ChecklistID != Checklist.ChecklistID)
                {
                    ChecklistID = Checklist.ChecklistID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                // Suppose the stored original is A. If the link is set back to A, the entry is
                // removed because the link has returned to its starting object. Otherwise
                // previousValue is passed to RecordOriginalValue.
                if (ChangeTracker.OriginalValues.ContainsKey("Checklist")
                    && ChangeTracker.OriginalValues["Checklist"] == Checklist)
                {
                    ChangeTracker.OriginalValues.Remove("Checklist");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Checklist", previousValue);
                }
                // Tracking spreads across the graph: a newly linked Checklist that is not yet
                // tracking starts now.
                if (Checklist != null && !Checklist.ChangeTracker.ChangeTrackingEnabled)
                {
                    Checklist.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps as FixupChecklist for the Patient link and PatientGUID. The key stays as it
        /// is when Patient becomes null.
        /// </summary>
        private void FixupPatient(Patient previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_Checklists.Contains(this))
            {
                previousValue.Pt_Checklists.Remove(this);
            }
    
            if (Patient != null)
            {
                if (!Patient.Pt_Checklists.Contains(this))
                {
                    Patient.Pt_Checklists.Add(this);
                }
                if (PatientGUID != Patient.PatientGUID)
                {
                    PatientGUID = Patient.PatientGUID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("Patient")
                    && ChangeTracker.OriginalValues["Patient"] == Patient)
                {
                    ChangeTracker.OriginalValues.Remove("Patient");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("Patient", previousValue);
                }
                if (Patient != null && !Patient.ChangeTracker.ChangeTrackingEnabled)
                {
                    Patient.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// skipKeys, when true, keeps PatientVisitGUID when the visit is cleared. The PatientVisit
        /// setter passes false.
        /// </summary>
        private void FixupPatientVisit(PatientVisit previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_Checklists.Contains(this))
            {
                previousValue.Pt_Checklists.Remove(this);
            }
    
            if (PatientVisit != null)
            {
                if (!PatientVisit.Pt_Checklists.Contains(this))
                {
                    PatientVisit.Pt_Checklists.Add(this);
                }
                if (PatientVisitGUID != PatientVisit.PatientVisitGUID)
                {
                    PatientVisitGUID = PatientVisit.PatientVisitGUID;
                }
            }
            else if (!skipKeys)
            {
                // Clearing the visit nulls the nullable key. That assignment goes through the
                // PatientVisitGUID setter and raises its notification.
                PatientVisitGUID = null;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("PatientVisit")
                    && ChangeTracker.OriginalValues["PatientVisit"] == PatientVisit)
                {
                    ChangeTracker.OriginalValues.Remove("PatientVisit");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("PatientVisit", previousValue);
                }
                if (PatientVisit != null && !PatientVisit.ChangeTracker.ChangeTrackingEnabled)
                {
                    PatientVisit.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps for the User link, but the key written is ClearedBy, and ClearedBy is nulled
        /// when User is cleared unless skipKeys is set.
        /// </summary>
        private void FixupUser(User previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_Checklists.Contains(this))
            {
                previousValue.Pt_Checklists.Remove(this);
            }
    
            if (User != null)
            {
                if (!User.Pt_Checklists.Contains(this))
                {
                    User.Pt_Checklists.Add(this);
                }
                // ClearedBy is int? and UserID is int. A null ClearedBy compares unequal, so
                // linking a User always fills ClearedBy.
                if (ClearedBy != User.UserID)
                {
                    ClearedBy = User.UserID;
                }
            }
            else if (!skipKeys)
            {
                ClearedBy = null;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("User")
                    && ChangeTracker.OriginalValues["User"] == User)
                {
                    ChangeTracker.OriginalValues.Remove("User");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("User", previousValue);
                }
                if (User != null && !User.ChangeTracker.ChangeTrackingEnabled)
                {
                    User.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps for User1, using User1.Pt_Checklists1 and ReviewAttendingID.
        /// </summary>
        private void FixupUser1(User previousValue, bool skipKeys = false)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_Checklists1.Contains(this))
            {
                previousValue.Pt_Checklists1.Remove(this);
            }
    
            if (User1 != null)
            {
                if (!User1.Pt_Checklists1.Contains(this))
                {
                    User1.Pt_Checklists1.Add(this);
                }
                if (ReviewAttendingID != User1.UserID)
                {
                    ReviewAttendingID = User1.UserID;
                }
            }
            else if (!skipKeys)
            {
                ReviewAttendingID = null;
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("User1")
                    && ChangeTracker.OriginalValues["User1"] == User1)
                {
                    ChangeTracker.OriginalValues.Remove("User1");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("User1", previousValue);
                }
                if (User1 != null && !User1.ChangeTracker.ChangeTrackingEnabled)
                {
                    User1.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Same steps for User2, using User2.Pt_Checklists2 and UserID. There is no skipKeys and no
        /// null branch, because UserID is not nullable.
        /// </summary>
        private void FixupUser2(User previousValue)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null && previousValue.Pt_Checklists2.Contains(this))
            {
                previousValue.Pt_Checklists2.Remove(this);
            }
    
            if (User2 != null)
            {
                if (!User2.Pt_Checklists2.Contains(this))
                {
                    User2.Pt_Checklists2.Add(this);
                }
                if (UserID != User2.UserID)
                {
                    UserID = User2.UserID;
                }
            }
            if (ChangeTracker.ChangeTrackingEnabled)
            {
                if (ChangeTracker.OriginalValues.ContainsKey("User2")
                    && ChangeTracker.OriginalValues["User2"] == User2)
                {
                    ChangeTracker.OriginalValues.Remove("User2");
                }
                else
                {
                    ChangeTracker.RecordOriginalValue("User2", previousValue);
                }
                if (User2 != null && !User2.ChangeTracker.ChangeTrackingEnabled)
                {
                    User2.StartTracking();
                }
            }
        }
    
        /// <summary>
        /// Collection handler for Pt_Checklist_Items. Added items are pointed at this object,
        /// started tracking and recorded as additions. Removed items lose their back-reference and
        /// are recorded as removals.
        /// </summary>
        private void FixupPt_Checklist_Items(object sender, global::System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (e.NewItems != null)
            {
                foreach (Pt_Checklist_Items item in e.NewItems)
                {
                    // Setting the item's back-reference makes the item's own fixup consistent with
                    // membership in this collection.
                    item.Pt_Checklists = this;
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (!item.ChangeTracker.ChangeTrackingEnabled)
                        {
                            item.StartTracking();
                        }
                        ChangeTracker.RecordAdditionToCollectionProperties("Pt_Checklist_Items", item);
                    }
                }
            }
            if (e.OldItems != null)
            {
                foreach (Pt_Checklist_Items item in e.OldItems)
                {
                    // The back-reference is cleared only if it still points here. An item already
                    // moved to another Pt_Checklists keeps its new parent.
                    if (ReferenceEquals(item.Pt_Checklists, this))
                    {
                        item.Pt_Checklists = null;
                    }
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        ChangeTracker.RecordRemovalFromCollectionProperties("Pt_Checklist_Items", item);
                    }
                }
            }
        }

        #endregion

        #region INotifyPropertyChanged
        /// <summary>
        /// Any scalar change moves an Unchanged or Modified object to Modified. Added and Deleted
        /// stay as they are, so a new object remains an insert and a deleted one remains a delete.
        /// </summary>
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
    
        /// <summary>
        /// Notification only; the tracker state is left untouched.
        /// </summary>
        protected virtual void OnNavigationPropertyChanged(String propertyName)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    
        /// <summary>
        /// Explicit implementation, so subscribers must go through INotifyPropertyChanged. Both
        /// notification methods raise the private event behind it.
        /// </summary>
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
        #endregion

    }

    #endregion

}
