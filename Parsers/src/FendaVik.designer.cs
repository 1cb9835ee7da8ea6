using System;
using System.ComponentModel;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
using System.Runtime.Versioning;

namespace Parsers
{
	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="FendaVik")]
	public partial class FendaVikDataContext : System.Data.Linq.DataContext
	{
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

		public FendaVikDataContext(string connection) :
			base(connection, mappingSource)
		{
		}

		public FendaVikDataContext(System.Data.IDbConnection connection) :
			base(connection, mappingSource)
		{
		}

		public FendaVikDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) :
			base(connection, mappingSource)
		{
		}

		public FendaVikDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) :
			base(connection, mappingSource)
		{
		}
		
		public System.Data.Linq.Table<SvrSetting> SvrSettings
		{
			get
			{
				return this.GetTable<SvrSetting>();
			}
		}

		public System.Data.Linq.Table<Pv_Procedure> Pv_Procedures
		{
			get
			{
				return this.GetTable<Pv_Procedure>();
			}
		}

		public System.Data.Linq.Table<Pv_Diagnose> Pv_Diagnoses
		{
			get
			{
				return this.GetTable<Pv_Diagnose>();
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.SvrSettings")]
	public partial class SvrSetting : INotifyPropertyChanging, INotifyPropertyChanged
	{	
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private int _SvrSettingID;
		
		private string _Name;
		
		private string _Value;
		
		private string _ModifiedBy;
		
		private System.DateTime _LastModified;
		
		private int _StatusID;

		partial void OnCreated();
		partial void OnSvrSettingIDChanging(int value);
		partial void OnSvrSettingIDChanged();
		partial void OnNameChanging(string value);
		partial void OnNameChanged();
		partial void OnValueChanging(string value);
		partial void OnValueChanged();
		partial void OnModifiedByChanging(string value);
		partial void OnModifiedByChanged();
		partial void OnLastModifiedChanging(System.DateTime value);
		partial void OnLastModifiedChanged();
		partial void OnStatusIDChanging(int value);
		partial void OnStatusIDChanged();

		public SvrSetting()
		{
			OnCreated();
		}

		public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;
		
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_SvrSettingID", AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true)]
        public int SvrSettingID
        {
            get { return this._SvrSettingID; }
            set
            {
                if ((this._SvrSettingID != value))
                {
                    this.OnSvrSettingIDChanging(value);
                    this.SendPropertyChanging();
                    this._SvrSettingID = value;
                    this.SendPropertyChanged("SvrSettingID");
                    this.OnSvrSettingIDChanged();
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Name", DbType = "VarChar(50) NOT NULL", CanBeNull = false)]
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

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Value", DbType = "VarChar(MAX) NOT NULL", CanBeNull = false)]
        public string Value
        {
            get { return this._Value; }
            set
            {
                if ((this._Value != value))
                {
                    this.OnValueChanging(value);
                    this.SendPropertyChanging();
                    this._Value = value;
                    this.SendPropertyChanged("Value");
                    this.OnValueChanged();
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
#pragma warning restore 1591
