#pragma warning disable 1591

namespace HL7Parsers.AnesLinkService {
    using System.Runtime.Serialization;
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AnesRecord", Namespace="http://talbevex.com/webservices/")]
    public partial class AnesRecord : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AppoinmentIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AccountIDField;
        
        private System.Nullable<System.DateTime> DateOfServiceField;
        
        private System.Nullable<System.DateTime> PREPStartField;
        
        private System.Nullable<System.DateTime> ORStartField;
        
        private System.Nullable<System.DateTime> ORStopField;
        
        private System.Nullable<System.DateTime> RRStopField;
        
        private System.Nullable<bool> MDInductionField;
        
        private System.Nullable<bool> MDAvailabilityField;
        
        private System.Nullable<bool> MDEmergenceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ORLocationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DiagnosesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProceduresField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ASAClassificationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Personnel[] PersonnelsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ReferringMD ReferringMDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Surgeon[] SurgeonsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Staff[] StaffField;
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string AppoinmentID {
            get {
                return this.AppoinmentIDField;
            }
            set {
                if ((object.ReferenceEquals(this.AppoinmentIDField, value) != true)) {
                    this.AppoinmentIDField = value;
                    this.RaisePropertyChanged("AppoinmentID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string AccountID {
            get {
                return this.AccountIDField;
            }
            set {
                if ((object.ReferenceEquals(this.AccountIDField, value) != true)) {
                    this.AccountIDField = value;
                    this.RaisePropertyChanged("AccountID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public System.Nullable<System.DateTime> DateOfService {
            get {
                return this.DateOfServiceField;
            }
            set {
                if ((this.DateOfServiceField.Equals(value) != true)) {
                    this.DateOfServiceField = value;
                    this.RaisePropertyChanged("DateOfService");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public System.Nullable<System.DateTime> PREPStart {
            get {
                return this.PREPStartField;
            }
            set {
                if ((this.PREPStartField.Equals(value) != true)) {
                    this.PREPStartField = value;
                    this.RaisePropertyChanged("PREPStart");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public System.Nullable<System.DateTime> ORStart {
            get {
                return this.ORStartField;
            }
            set {
                if ((this.ORStartField.Equals(value) != true)) {
                    this.ORStartField = value;
                    this.RaisePropertyChanged("ORStart");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public System.Nullable<System.DateTime> ORStop {
            get {
                return this.ORStopField;
            }
            set {
                if ((this.ORStopField.Equals(value) != true)) {
                    this.ORStopField = value;
                    this.RaisePropertyChanged("ORStop");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public System.Nullable<System.DateTime> RRStop {
            get {
                return this.RRStopField;
            }
            set {
                if ((this.RRStopField.Equals(value) != true)) {
                    this.RRStopField = value;
                    this.RaisePropertyChanged("RRStop");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public System.Nullable<bool> MDInduction {
            get {
                return this.MDInductionField;
            }
            set {
                if ((this.MDInductionField.Equals(value) != true)) {
                    this.MDInductionField = value;
                    this.RaisePropertyChanged("MDInduction");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public System.Nullable<bool> MDAvailability {
            get {
                return this.MDAvailabilityField;
            }
            set {
                if ((this.MDAvailabilityField.Equals(value) != true)) {
                    this.MDAvailabilityField = value;
                    this.RaisePropertyChanged("MDAvailability");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=9)]
        public System.Nullable<bool> MDEmergence {
            get {
                return this.MDEmergenceField;
            }
            set {
                if ((this.MDEmergenceField.Equals(value) != true)) {
                    this.MDEmergenceField = value;
                    this.RaisePropertyChanged("MDEmergence");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string ORLocation {
            get {
                return this.ORLocationField;
            }
            set {
                if ((object.ReferenceEquals(this.ORLocationField, value) != true)) {
                    this.ORLocationField = value;
                    this.RaisePropertyChanged("ORLocation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string Diagnoses {
            get {
                return this.DiagnosesField;
            }
            set {
                if ((object.ReferenceEquals(this.DiagnosesField, value) != true)) {
                    this.DiagnosesField = value;
                    this.RaisePropertyChanged("Diagnoses");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public string Procedures {
            get {
                return this.ProceduresField;
            }
            set {
                if ((object.ReferenceEquals(this.ProceduresField, value) != true)) {
                    this.ProceduresField = value;
                    this.RaisePropertyChanged("Procedures");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public string ASAClassification {
            get {
                return this.ASAClassificationField;
            }
            set {
                if ((object.ReferenceEquals(this.ASAClassificationField, value) != true)) {
                    this.ASAClassificationField = value;
                    this.RaisePropertyChanged("ASAClassification");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
        public Personnel[] Personnels {
            get {
                return this.PersonnelsField;
            }
            set {
                if ((object.ReferenceEquals(this.PersonnelsField, value) != true)) {
                    this.PersonnelsField = value;
                    this.RaisePropertyChanged("Personnels");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=15)]
        public ReferringMD ReferringMD {
            get {
                return this.ReferringMDField;
            }
            set {
                if ((object.ReferenceEquals(this.ReferringMDField, value) != true)) {
                    this.ReferringMDField = value;
                    this.RaisePropertyChanged("ReferringMD");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=16)]
        public Surgeon[] Surgeons {
            get {
                return this.SurgeonsField;
            }
            set {
                if ((object.ReferenceEquals(this.SurgeonsField, value) != true)) {
                    this.SurgeonsField = value;
                    this.RaisePropertyChanged("Surgeons");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=17)]
        public Staff[] Staff {
            get {
                return this.StaffField;
            }
            set {
                if ((object.ReferenceEquals(this.StaffField, value) != true)) {
                    this.StaffField = value;
                    this.RaisePropertyChanged("Staff");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler propertyChanged2;
                do {
                    propertyChanged2 = propertyChanged;
                    System.ComponentModel.PropertyChangedEventHandler propertyChanged3 = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(propertyChanged2, value)));
                    propertyChanged = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedField, propertyChanged3, propertyChanged2);
                }
                    while ((object.ReferenceEquals(propertyChanged, propertyChanged2) != true));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler propertyChanged2;
                do {
                    propertyChanged2 = propertyChanged;
                    System.ComponentModel.PropertyChangedEventHandler propertyChanged3 = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(propertyChanged2, value)));
                    propertyChanged = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedField, propertyChanged3, propertyChanged2);
                }
                    while ((object.ReferenceEquals(propertyChanged, propertyChanged2) != true));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedField;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ReferringMD", Namespace="http://talbevex.com/webservices/")]
    public partial class ReferringMD : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LastNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FirstNameField;
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Code {
            get {
                return this.CodeField;
            }
            set {
                if ((object.ReferenceEquals(this.CodeField, value) != true)) {
                    this.CodeField = value;
                    this.RaisePropertyChanged("Code");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string LastName {
            get {
                return this.LastNameField;
            }
            set {
                if ((object.ReferenceEquals(this.LastNameField, value) != true)) {
                    this.LastNameField = value;
                    this.RaisePropertyChanged("LastName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string FirstName {
            get {
                return this.FirstNameField;
            }
            set {
                if ((object.ReferenceEquals(this.FirstNameField, value) != true)) {
                    this.FirstNameField = value;
                    this.RaisePropertyChanged("FirstName");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler propertyChanged2;
                do {
                    propertyChanged2 = propertyChanged;
                    System.ComponentModel.PropertyChangedEventHandler propertyChanged3 = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(propertyChanged2, value)));
                    propertyChanged = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedField, propertyChanged3, propertyChanged2);
                }
                    while ((object.ReferenceEquals(propertyChanged, propertyChanged2) != true));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler propertyChanged2;
                do {
                    propertyChanged2 = propertyChanged;
                    System.ComponentModel.PropertyChangedEventHandler propertyChanged3 = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(propertyChanged2, value)));
                    propertyChanged = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedField, propertyChanged3, propertyChanged2);
                }
                    while ((object.ReferenceEquals(propertyChanged, propertyChanged2) != true));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedField;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

#pragma warning restore 1591
