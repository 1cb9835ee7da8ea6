using System.Linq;
using System.Text;
namespace HL7.DataTypes
{
     /// <summary>
    /// NDL_DataType : Name With Date And Location
    /// </summary>
    public class NDL_DataType : DataType 
    {
      		/// <summary>
		/// NDL.1 : Name (CNN_DataType)
		/// </summary>
		private  CNN_DataType nameField ;

		/// <summary>
		/// NDL.2 : Start Date/Time (DTM_DataType)
		/// </summary>
		private  DTM_DataType startDateTimeField ;

		/// <summary>
		/// NDL.3 : End Date/Time (DTM_DataType)
		/// </summary>
		private  DTM_DataType endDateTimeField ;

		/// <summary>
		/// NDL.4 : Point of Care (IS_DataType)
		/// </summary>
		private  IS_DataType pointOfCareField ;

		/// <summary>
		/// NDL.5 : Room (IS_DataType)
		/// </summary>
		private  IS_DataType roomField ;

		/// <summary>
		/// NDL.6 : Bed (IS_DataType)
		/// </summary>
		private  IS_DataType bedField ;

		/// <summary>
		/// NDL.7 : Facility (HD_DataType)
		/// </summary>
		private  HD_DataType facilityField ;

		/// <summary>
		/// NDL.8 : Location Status (IS_DataType)
		/// </summary>
		private  IS_DataType locationStatusField ;

		/// <summary>
		/// NDL.9 : Patient Location Type (IS_DataType)
		/// </summary>
		private  IS_DataType patientLocationTypeField ;

		/// <summary>
		/// NDL.10 : Building (IS_DataType)
		/// </summary>
		private  IS_DataType buildingField ;

		/// <summary>
		/// NDL.11 : Floor (IS_DataType)
		/// </summary>
		private  IS_DataType floorField ;
		/// <summary>
		/// get or set for Name  : NDL.1
		/// </summary>
		public CNN_DataType name
		{
			get{ return nameField; }
			set{ nameField = value; }
		}

		/// <summary>
		/// get or set for Start Date/Time  : NDL.2
		/// </summary>
		public DTM_DataType startDateTime
		{
			get{ return startDateTimeField; }
			set{ startDateTimeField = value; }
		}

		/// <summary>
		/// get or set for End Date/Time  : NDL.3
		/// </summary>
		public DTM_DataType endDateTime
		{
			get{ return endDateTimeField; }
			set{ endDateTimeField = value; }
		}

		/// <summary>
		/// get or set for Point of Care  : NDL.4
		/// </summary>
		public IS_DataType pointOfCare
		{
			get{ return pointOfCareField; }
			set{ pointOfCareField = value; }
		}

		/// <summary>
		/// get or set for Room  : NDL.5
		/// </summary>
		public IS_DataType room
		{
			get{ return roomField; }
			set{ roomField = value; }
		}

		/// <summary>
		/// get or set for Bed  : NDL.6
		/// </summary>
		public IS_DataType bed
		{
			get{ return bedField; }
			set{ bedField = value; }
		}

		/// <summary>
		/// get or set for Facility  : NDL.7
		/// </summary>
		public HD_DataType facility
		{
			get{ return facilityField; }
			set{ facilityField = value; }
		}

		/// <summary>
		/// get or set for Location Status  : NDL.8
		/// </summary>
		public IS_DataType locationStatus
		{
			get{ return locationStatusField; }
			set{ locationStatusField = value; }
		}

		/// <summary>
		/// get or set for Patient Location Type  : NDL.9
		/// </summary>
		public IS_DataType patientLocationType
		{
			get{ return patientLocationTypeField; }
			set{ patientLocationTypeField = value; }
		}

		/// <summary>
		/// get or set for Building  : NDL.10
		/// </summary>
		public IS_DataType building
		{
			get{ return buildingField; }
			set{ buildingField = value; }
		}

		/// <summary>
		/// get or set for Floor  : NDL.11
		/// </summary>
		public IS_DataType floor
		{
			get{ return floorField; }
			set{ floorField = value; }
		}



	    /// <summary>
	    /// Initialize a new instance of NDL_DataType
	    /// </summary>
	    public NDL_DataType() {}
	
	    /// <summary>
	    /// Initialize a new instance of NDL_DataType
	    /// </summary>
	    /// <param name="str">
	    /// Input HL7 string
	    /// </param>
	    /// <param name="isSubcomponent">
	    /// "True" if the dataType is a SubComponent
	    /// </param> 
	    public NDL_DataType(string str, bool isSubcomponent)
	    {
	        // Index 0 (component) and index 3 (subcomponent) of this array are the separators the
	        // writer uses.
	        this.DataTypeParser(str, new char[] {'^', '~', '\\', '&'}, isSubcomponent);
	    }
	
	    /// <summary>
	    /// Initialize a new instance of NDL_DataType
	    /// </summary>
	    /// <param name="str">
	    /// Input HL7 string
	    /// </param>
	    /// <param name="encodingChars">
	    /// HL7 DataType encoding characters
	    /// </param>
	    /// <param name="isSubcomponent">
	    /// "True" if the dataType is a SubComponent
	    /// </param>     
	    public NDL_DataType(string str, char[] encodingChars, bool isSubcomponent)
	    {
	        this.DataTypeParser(str, encodingChars, isSubcomponent);
	    }
	    public NDL_DataType(string str, char[] encodingChars) : this(str, encodingChars, false) { }

        /// <summary>
        /// Parse the dataType
        /// </summary>
        /// <param name="str">
        /// Input HL7 string
        /// </param>
        /// <param name="encodingChars">
        /// HL7 DataType encoding characters
        /// </param>
        /// <param name="isSubComponent">
        /// "True" if the dataType is a SubComponent
        /// </param> 
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
            // Each piece is assigned by its position in the split over the separator the writer
            // uses. Empty pieces leave the field null, and positions beyond 10 are ignored.
            string[] fields = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            for (int i = 0; i < fields.Length; i++)
            {
                if (fields[i] != "")
                {
                    if (i == 0)
                        this.name = new CNN_DataType(fields[i], encodingChars, true);
                    else if (i == 1)
                        this.startDateTime = new DTM_DataType(fields[i], encodingChars, true);
                    else if (i == 2)
                        this.endDateTime = new DTM_DataType(fields[i], encodingChars, true);
                    else if (i == 3)
                        this.pointOfCare = new IS_DataType(fields[i], encodingChars, true);
                    else if (i == 4)
                        this.room = new IS_DataType(fields[i], encodingChars, true);
                    else if (i == 5)
                        this.bed = new IS_DataType(fields[i], encodingChars, true);
                    else if (i == 6)
                        this.facility = new HD_DataType(fields[i], encodingChars, true);
                    else if (i == 7)
                        this.locationStatus = new IS_DataType(fields[i], encodingChars, true);
                    else if (i == 8)
                        this.patientLocationType = new IS_DataType(fields[i], encodingChars, true);
                    else if (i == 9)
                        this.building = new IS_DataType(fields[i], encodingChars, true);
                    else if (i == 10)
                        this.floor = new IS_DataType(fields[i], encodingChars, true);
              	}	
            }
        }

        /// <summary>
        /// Generate the HL7 Encoded string of this dataType
        /// </summary>
        /// <param name="encodingChars">
        /// HL7 DataType encoding characters
        /// </param>
        /// <param name="isSubcomponent">
        /// "True" if the dataType is a SubComponent
        /// </param>       
        /// <returns>
        /// NDL_DataType HL7 Encoded string
        /// </returns>
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            System.Text.StringBuilder str = new StringBuilder();
            System.Text.StringBuilder val = new StringBuilder();
            // Nested instances use the subcomponent separator and top-level instances use the
            // component separator.
            char subCompSeparator = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR] ;
            if (this.name != null)
            {
                val.Append(this.name.ToString(encodingChars, true));
				str.Append(val);
                val = new StringBuilder();
			}
			else
			{
                // A null name writes nothing. Its empty slot is marked by the separator that the
                // next non-null field writes in front of itself.
			}

            if (this.startDateTime != null)
            {
                val.Append(subCompSeparator);
                val.Append(this.startDateTime.ToString(encodingChars, true));
				str.Append(val);
                val = new StringBuilder();
			}
			else
			{
                // Separators for null fields pile up in val and are written only in front of the
                // next non-null field, so empty slots between set fields are kept.
                val.Append(subCompSeparator);
			}

            if (this.endDateTime != null)
            {
                val.Append(subCompSeparator);
                val.Append(this.endDateTime.ToString(encodingChars, true));
				str.Append(val);
                val = new StringBuilder();
			}
			else
			{
                val.Append(subCompSeparator);
			}

            if (this.pointOfCare != null)
            {
                val.Append(subCompSeparator);
                val.Append(this.pointOfCare.ToString(encodingChars, true));
				str.Append(val);
                val = new StringBuilder();
			}
			else
			{
                // Each null location field adds one more pending separator to the run in val.
                val.Append(subCompSeparator);
			}

            if (this.room != null)
            {
                val.Append(subCompSeparator);
                val.Append(this.room.ToString(encodingChars, true));
				str.Append(val);
                val = new StringBuilder();
			}
			else
			{
                val.Append(subCompSeparator);
			}

            if (this.bed != null)
            {
                val.Append(subCompSeparator);
                val.Append(this.bed.ToString(encodingChars, true));
				str.Append(val);
                val = new StringBuilder();
			}
			else
			{
                val.Append(subCompSeparator);
			}

            if (this.facility != null)
            {
                val.Append(subCompSeparator);
                val.Append(this.facility.ToString(encodingChars, true));
				str.Append(val);
                val = new StringBuilder();
			}
			else
			{
                // A null facility also only extends the pending run.
                val.Append(subCompSeparator);
			}

            if (this.locationStatus != null)
            {
                val.Append(subCompSeparator);
                val.Append(this.locationStatus.ToString(encodingChars, true));
				str.Append(val);
                val = new StringBuilder();
			}
			else
			{
                val.Append(subCompSeparator);
			}

            if (this.patientLocationType != null)
            {
                val.Append(subCompSeparator);
                val.Append(this.patientLocationType.ToString(encodingChars, true));
				str.Append(val);
                val = new StringBuilder();
			}
			else
			{
                val.Append(subCompSeparator);
			}

            if (this.building != null)
            {
                val.Append(subCompSeparator);
                val.Append(this.building.ToString(encodingChars, true));
				str.Append(val);
                val = new StringBuilder();
			}
			else
			{
                val.Append(subCompSeparator);
			}

            if (this.floor != null)
            {
                val.Append(subCompSeparator);
                val.Append(this.floor.ToString(encodingChars, true));
				str.Append(val);
                val = new StringBuilder();
			}
			else
			{
                // Pending separators are dropped at the end, so trailing null fields produce no
                // output. If only room is set to "R", the output is "^^^^R", where the four
                // separators stand for startDateTime through pointOfCare plus room's own separator. If
                // every field is null, the output is empty.
                val.Append(subCompSeparator);
			}
            return str.ToString();
        }
    }
}
