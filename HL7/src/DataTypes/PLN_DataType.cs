using System.Linq;
using System.Text;
namespace HL7.DataTypes
{
     /// <summary>
    /// PLN_DataType : Practitioner License Or Other ID Number
    /// </summary>
    public class PLN_DataType : DataType 
    {
      		/// <summary>
		/// PLN.1 : ID Number
		/// </summary>
		private  ST_DataType idNumberField ;

		/// <summary>
		/// PLN.2 : Type Of ID Number (CWE_DataType)
		/// </summary>
		private  CWE_DataType typeOfIdNumberField ;

		/// <summary>
		/// PLN.3 : State/Other Qualifying Information
		/// </summary>
		private  ST_DataType stateOtherQualifyingInformationField ;

		/// <summary>
		/// PLN.4 : Expiration Date
		/// </summary>
		private  DT_DataType expirationDateField ;
		/// <summary>
		/// get or set for ID Number  : PLN.1
		/// </summary>
		public ST_DataType idNumber
		{
			get{ return idNumberField; }
			set{ idNumberField = value; }
		}

		/// <summary>
		/// get or set for Type Of ID Number  : PLN.2
		/// </summary>
		public CWE_DataType typeOfIdNumber
		{
			get{ return typeOfIdNumberField; }
			set{ typeOfIdNumberField = value; }
		}

		/// <summary>
		/// get or set for State/Other Qualifying Information : PLN.3
		/// </summary>
		public ST_DataType stateOtherQualifyingInformation
		{
			get{ return stateOtherQualifyingInformationField; }
			set{ stateOtherQualifyingInformationField = value; }
		}

		/// <summary>
		/// get or set for Expiration Date : PLN.4
		/// </summary>
		public DT_DataType expirationDate
		{
			get{ return expirationDateField; }
			set{ expirationDateField = value; }
		}



	    /// <summary>
	    /// Initialize a new instance of PLN_DataType
	    /// </summary>
	    public PLN_DataType() {}
	
	    /// <summary>
	    /// Initialize a new instance of PLN_DataType
	    /// </summary>
	    /// <param name="str">
	    /// Input HL7 string
	    /// </param>
	    /// <param name="isSubcomponent">
	    /// "True" if the dataType is a SubComponent
	    /// </param> 
	    public PLN_DataType(string str, bool isSubcomponent)
	    {
	        // The writer takes index 0 as the component separator and index 3 as the subcomponent
	        // separator, so any custom array must keep this order.
	        this.DataTypeParser(str, new char[] {'^', '~', '\\', '&'}, isSubcomponent);
	    }
	
	    /// <summary>
	    /// Initialize a new instance of PLN_DataType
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
	    public PLN_DataType(string str, char[] encodingChars, bool isSubcomponent)
	    {
	        this.DataTypeParser(str, encodingChars, isSubcomponent);
	    }
	    public PLN_DataType(string str, char[] encodingChars) : this(str, encodingChars, false) { }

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
            // Pieces map to PLN components by position after splitting on the separator the
            // writer uses for this level. Empty pieces leave that component unset, and anything
            // past position 3 is dropped.
            string[] fields = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            for (int i = 0; i < fields.Length; i++)
            {
                if (fields[i] != "")
                {
                    if (i == 0)
                        this.idNumber = new ST_DataType(fields[i], encodingChars, true);
                    else if (i == 1)
                        this.typeOfIdNumber = new CWE_DataType(fields[i], encodingChars, true);
                    else if (i == 2)
                        this.stateOtherQualifyingInformation = new ST_DataType(fields[i], encodingChars, true);
                    else if (i == 3)
                        this.expirationDate = new DT_DataType(fields[i], encodingChars, true);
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
        /// PLN_DataType HL7 Encoded string
        /// </returns>
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            System.Text.StringBuilder str = new StringBuilder();
            System.Text.StringBuilder val = new StringBuilder();
            // The choice of subcomponent or component separator depends on whether this type is
            // nested.
            char subCompSeparator = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR] ;
            if (this.idNumber != null)
            {
                val.Append(this.idNumber.ToString(encodingChars, true));
				str.Append(val);
                val = new StringBuilder();
			}
			else
			{
                // A null ID number writes nothing, since the second component adds its own
                // separator in front of its value and so stays in the second slot.
                str.Append(val);
                val = new StringBuilder();
			}

            if (this.typeOfIdNumber != null)
            {
                val.Append(subCompSeparator);
                val.Append(this.typeOfIdNumber.ToString(encodingChars, true));
				str.Append(val);
                val = new StringBuilder();
			}
			else
			{
                // A null type-of-ID writes its separator immediately.
                val.Append(subCompSeparator);
                str.Append(val);
                val = new StringBuilder();
			}

            if (this.stateOtherQualifyingInformation != null)
            {
                val.Append(subCompSeparator);
                val.Append(this.stateOtherQualifyingInformation.ToString(encodingChars, true));
				str.Append(val);
                val = new StringBuilder();
			}
			else
			{
                // This separator is held in val and is written only if expirationDate is present.
                // Otherwise the empty slot is dropped from the end.
                val.Append(subCompSeparator);
			}

            if (this.expirationDate != null)
            {
                val.Append(subCompSeparator);
                val.Append(this.expirationDate.ToString(encodingChars, true));
				str.Append(val);
                val = new StringBuilder();
			}
			else
			{
                // The trailing separator is never appended to str, so when both PLN.3 and PLN.4
                // are null the output ends after PLN.2. For example, with only idNumber "X" set,
                // the output is "X^".
                val.Append(subCompSeparator);
			}
            return str.ToString();
        }
    }
}
