namespace HL7.DataTypes
{
    using System;
    using System.Linq;
    using System.Text;

    ///<summary>
    /// Represents the HL7 data type 'ST'
    ///</summary>
    public class ST_DataType : DataType
    {
        /// <summary>
        /// Backing field for stringData.
        /// </summary>
        private string _stringData;

        /// <summary>
        /// Parser method for ST_DataType Class
        /// </summary>
        protected override void DataTypeParser(string str, char[] encodingChars, bool isSubComponent){
            // The raw input is kept and the whole text is taken as the value. No splitting on the
            // encoding characters is done on this path.
            this.originalDataTypeText = str;
            this.stringData = str;
        }
        
        ///<summary>
        /// Get/Set for stringData: String Data
        ///</summary>
        public string stringData {
            get { return this._stringData; }
            set { this._stringData = value; }
        }
        
        ///<summary>
        /// Constructor for ST_DataType Class
        ///</summary>
        public ST_DataType() : 
                base() {
        }

        public ST_DataType(string str, bool isSubcomponent)
        { 
            // Uses the default encoding characters '^', '~', '\\' and '&'.
            DataTypeParser(str, new char[]{'^','~','\\','&'}, isSubcomponent);
        }
        
        public ST_DataType(string str, char[] encodingChars, bool isSubcomponent)
        {
            DataTypeParser(str, encodingChars, isSubcomponent);
        }
        public ST_DataType(string str, char[] encodingChars) : this(str, encodingChars, false) { }
        
        /// <summary>
        /// Sub-Parser method for ST_DataType Class
        /// </summary>
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent) {
            // Only the part before the first encoding character is kept. For example, "abc^def"
            // gives "abc".
            string[] fields = str.Split(encodingChars);
                                    
            for(int i = 0; i < fields.Length; i++) {
                if(fields[i] != "") {
                    if(i == 0) {
                        this.stringData = fields[i];
                    } 
                }
            }
        }
        
        /// <summary>
        /// Retrieves a ST_DataType's property values as a string
        /// </summary>
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent){
            StringBuilder sb = new StringBuilder();
            StringBuilder dtFields = new StringBuilder();
            
            // Index 3 is the subcomponent character and index 0 is the component character, so the
            // separator depends on the nesting level.
            char delimiter = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
            // Build each field and trim off unused trailing delimiters
            if(stringData != null) {
                dtFields.Append(stringData);
                sb.Append(dtFields);
                dtFields = new StringBuilder();
            } else {
                // The separator for a null value is never copied into sb, so a null value is
                // written as an empty string.
                dtFields.Append(delimiter);
            }
            
            return sb.ToString();
        }
    }
}
