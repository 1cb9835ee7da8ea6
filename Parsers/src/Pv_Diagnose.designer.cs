using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace Parsers
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Pv_Diagnoses")]
	public partial class Pv_Diagnose : INotifyPropertyChanging, INotifyPropertyChanged
	{	
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private System.Guid _Pv_DiagnosisGUID;

		private System.Guid _PatientVisitGUID;

		private string _Name;

		private int _SortOrder;

		private string _ModifiedBy;

		private System.DateTime _LastModified;

		private int _StatusID;

		partial void OnCreated();
		partial void OnPv_DiagnosisGUIDChanging(System.Guid value);
		partial void OnPv_DiagnosisGUIDChanged();
		partial void OnPatientVisitGUIDChanging(System.Guid value);
		partial void OnPatientVisitGUIDChanged();
		partial void OnNameChanging(string value);
		partial void OnNameChanged();
		partial void OnSortOrderChanging(int value);
		partial void OnSortOrderChanged();
		partial void OnModifiedByChanging(string value);
		partial void OnModifiedByChanged();
		partial void OnLastModifiedChanging(System.DateTime value);
		partial void OnLastModifiedChanged();
		partial void OnStatusIDChanging(int value);
		partial void OnStatusIDChanged();

		public Pv_Diagnose()
		{
			OnCreated();
		}

		public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;
		
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Pv_DiagnosisGUID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public System.Guid Pv_DiagnosisGUID
        {
            get { return this._Pv_DiagnosisGUID; }
            set
            {
                if ((this._Pv_DiagnosisGUID != value))
                {
                    this.OnPv_DiagnosisGUIDChanging(value);
                    this.SendPropertyChanging();
                    this._Pv_DiagnosisGUID = value;
                    this.SendPropertyChanged("Pv_DiagnosisGUID");
                    this.OnPv_DiagnosisGUIDChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_PatientVisitGUID", DbType = "UniqueIdentifier NOT NULL")]
        public System.Guid PatientVisitGUID
        {
            get { return this._PatientVisitGUID; }
            set
            {
                if ((this._PatientVisitGUID != value))
                {
                    this.OnPatientVisitGUIDChanging(value);
                    this.SendPropertyChanging();
                    this._PatientVisitGUID = value;
                    this.SendPropertyChanged("PatientVisitGUID");
                    this.OnPatientVisitGUIDChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Name", DbType = "VarChar(500) NOT NULL", CanBeNull = false)]
        public string Name
        {
            get { return this._Name; }
            set
            {
                if ((this._Name != value))
                {
                    this.OnNameChanging(value);
                    this.SendPropertyChanging();
                    this._Name = value;
                    this.SendPropertyChanged("Name");
                    this.OnNameChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_SortOrder", DbType = "Int NOT NULL")]
        public int SortOrder
        {
            get { return this._SortOrder; }
            set
            {
                if ((this._SortOrder != value))
                {
                    this.OnSortOrderChanging(value);
                    this.SendPropertyChanging();
                    this._SortOrder = value;
                    this.SendPropertyChanged("SortOrder");
                    this.OnSortOrderChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ModifiedBy", DbType = "VarChar(25) NOT NULL", CanBeNull = false)]
        public string ModifiedBy
        {
            get { return this._ModifiedBy; }
            set
            {
                if ((this._ModifiedBy != value))
                {
                    this.OnModifiedByChanging(value);
                    this.SendPropertyChanging();
                    this._ModifiedBy = value;
                    this.SendPropertyChanged("ModifiedBy");
                    this.OnModifiedByChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_LastModified", DbType = "DateTime NOT NULL")]
        public System.DateTime LastModified
        {
            get { return this._LastModified; }
            set
            {
                if ((this._LastModified != value))
                {
                    this.OnLastModifiedChanging(value);
                    this.SendPropertyChanging();
                    this._LastModified = value;
                    this.SendPropertyChanged("LastModified");
                    this.OnLastModifiedChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_StatusID", DbType = "Int NOT NULL")]
        public int StatusID
        {
            get { return this._StatusID; }
            set
            {
                if ((this._StatusID != value))
                {
                    this.OnStatusIDChanging(value);
                    this.SendPropertyChanging();
                    this._StatusID = value;
                    this.SendPropertyChanged("StatusID");
                    this.OnStatusIDChanged();
                }
            }
        }

        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs); 
            }
        }

        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
	}
}
