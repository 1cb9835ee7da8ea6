using System.Linq;
using System.Text;
namespace HL7.DataTypes
{
     /// <summary>
    /// PTA_DataType : Parameter Table
    /// </summary>
    public class PTA_DataType : DataType 
    {
      		/// <summary>
		/// PTA.1 : Policy Type (CWE_DataType)
		/// </summary>
		private  CWE_DataType policyTypeField ;

		/// <summary>
		/// PTA.2 : Amount Class (CWE_DataType)
		/// </summary>
		private  CWE_DataType amountClassField ;

		/// <summary>
		/// PTA.3 : Money or Percentage Quantity
		/// </summary>
		private  string moneyOrPercentageQuantityField ;

		/// <summary>
		/// PTA.4 : Money or Percentage (MOP_DataType)
		/// </summary>
		private  MOP_DataType moneyOrPercentageField ;
		/// <summary>
		/// get or set for Policy Type  : PTA.1
		/// </summary>
		public CWE_DataType policyType
		{
			get{ return policyTypeField; }
			set{ policyTypeField = value; }
		}

		/// <summary>
		/// get or set for Amount Class  : PTA.2
		/// </summary>
		public CWE_DataType amountClass
		{
			get{ return amountClassField; }
			set{ amountClassField = value; }
		}

		/// <summary>
		/// get or set for Money or Percentage Quantity : PTA.3
		/// </summary>
		public string moneyOrPercentageQuantity
		{
			get{ return moneyOrPercentageQuantityField; }
			set{ moneyOrPercentageQuantityField = value; }
		}

		/// <summary>
		/// get or set for Money or Percentage : PTA.4
		/// </summary>
		public MOP_DataType moneyOrPercentage
		{
			get{ return moneyOrPercentageField; }
			set{ moneyOrPercentageField = value; }
		}



	    /// <summary>
	    /// Initialize a new instance of PTA_DataType
	    /// </summary>
	    public PTA_DataType() {}
	
	    /// <summary>
	    /// Initialize a new instance of PTA_DataType
	    /// </summary>
	    /// <param name="str">
	    /// Input HL7 string
	    /// </param>
	    /// <param name="isSubcomponent">
	    /// "True" if the dataType is a SubComponent
	    /// </param> 
	    public PTA_DataType(string str, bool isSubcomponent)
	    {
	        // The default set is component, repetition, escape and subcomponent, in that order.
	        // The writer depends on this order: index 0 is the component separator and index 3 is
	        // the subcomponent separator.
	        this.DataTypeParser(str, new char[] {'^', '~', '\\', '&'}, isSubcomponent);
	    }
	
	    /// <summary>
	    /// Initialize a new instance of PTA_DataType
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
	    public PTA_DataType(string str, char[] encodingChars, bool isSubcomponent)
	    {
	        this.DataTypeParser(str, encodingChars, isSubcomponent);
	    }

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
            // Splitting on the separator that the writer uses for this level gives one piece per
            // PTA component, so nested parts with their own separators are kept whole.
            string[] fields = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            for (int i = 0; i < fields.Length; i++)
            {
                // Empty pieces are skipped, so an absent component keeps its previous value, which
                // is null on a new instance. Pieces past position 3 are ignored.
                if (fields[i] != "")
                {
                    if (i == 0)
                        this.policyType = new CWE_DataType(fields[i], encodingChars, true);
                    else if (i == 1)
                        this.amountClass = new CWE_DataType(fields[i], encodingChars, true);
                    else if (i == 2)
                        this.moneyOrPercentageQuantity = fields[i];
                    else if (i == 3)
                        this.moneyOrPercentage = new MOP_DataType(fields[i], encodingChars, true);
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
        /// PTA_DataType HL7 Encoded string
        /// </returns>
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            System.Text.StringBuilder str = new StringBuilder();
            System.Text.StringBuilder val = new StringBuilder();
            // This component is written with the subcomponent separator when it is nested inside
            // another type, and with the component separator otherwise.
            char subCompSeparator = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR] ;
            if (this.policyType != null)
            {
                // The first component has no leading separator. Each later component adds its own
                // separator in front of its value.
                val.Append(this.policyType.ToString(encodingChars, true));
				str.Append(val);
                val = new StringBuilder();
			}
			else
			{
                // When the first component is null, nothing is written, since the next component
                // adds its own separator in front of its value.
                str.Append(val);
                val = new StringBuilder();
			}

            if (this.amountClass != null)
            {
                val.Append(subCompSeparator);
                val.Append(this.amountClass.ToString(encodingChars, true));
				str.Append(val);
                val = new StringBuilder();
			}
			else
			{
                // This separator stays pending in val. It is only written out when a later
                // component appends val to str, which keeps this empty slot in its position.
                val.Append(subCompSeparator);
			}

            if (this.moneyOrPercentageQuantity != null)
            {
                val.Append(subCompSeparator);
                val.Append(this.moneyOrPercentageQuantity);
				str.Append(val);
                val = new StringBuilder();
			}
			else
			{
                // This empty slot is also held in val, after any slot still pending from
                // amountClass.
                val.Append(subCompSeparator);
			}

            if (this.moneyOrPercentage != null)
            {
                val.Append(subCompSeparator);
                val.Append(this.moneyOrPercentage.ToString(encodingChars, true));
				str.Append(val);
                val = new StringBuilder();
			}
			else
			{
                // All pending separators are flushed here, so a null last component still writes
                // its slots. With every component null, the result is "^^^".
                val.Append(subCompSeparator);
                str.Append(val);
                val = new StringBuilder();
			}
            return str.ToString();
        }
    }
}
