using System.Linq;
using System.Text;

namespace HL7.Segments
{
    /// <summary>
    /// HL7_SEGMENT :BUSINESS RULE OVERRIDE SEGMENT
    /// DESCRIPTION : This Class gives an implementation to Business Rule Override category segment which contains 
    /// business rule to be overridden.
    /// </summary>
    
    public class OVR_Segment : Segment
    {
        /// <summary>
        /// A null field means the field is absent. Parsing leaves empty fields null, and encoding
        /// writes null fields as empty positions.
        /// </summary>
        private HL7.DataTypes.CWE_DataType ovr1;
        private HL7.DataTypes.CWE_DataType ovr2;
        private HL7.DataTypes.TX_DataType ovr3;
        private HL7.DataTypes.XCN_DataType ovr4;
        private HL7.DataTypes.XCN_DataType ovr5;

        #region Accessors

        /// <summary>
        /// property used to access the ovr1 , values are processed through the ovr1 setter 
        /// and the processed values are returned through ovr1 getter
        /// </summary>
        public HL7.DataTypes.CWE_DataType businessRuleOverrideType
        {
          get { return ovr1; }
          set { ovr1 = value; }
        }

        /// <summary>
        /// property used to access the ovr2 , values are processed through the ovr2 setter 
        /// and the processed values are returned through ovr2 getter
        /// </summary>
        public HL7.DataTypes.CWE_DataType businessRuleOverrideCode
        {
          get { return ovr2; }
          set { ovr2 = value; }
        }

        /// <summary>
        /// property used to access the ovr3 , values are processed through the ovr3 setter 
        /// and the processed values are returned through ovr3 getter
        /// </summary>
        public HL7.DataTypes.TX_DataType  overrideComments
        {
          get { return ovr3; }
          set { ovr3 = value; }
        }

        /// <summary>
        /// property used to access the ovr4 , values are processed through the ovr4 setter 
        /// and the processed values are returned through ovr4 getter
        /// </summary>
        public HL7.DataTypes.XCN_DataType  overrideEnteredBy
        {
          get { return ovr4; }
          set { ovr4 = value; }
        }

        /// <summary>
        /// property used to access the ovr5 , values are processed through the ovr5 setter 
        /// and the processed values are returned through ovr5 getter
        /// </summary>
        public HL7.DataTypes.XCN_DataType  overrideAuthorizedBy
        {
          get { return ovr5; }
          set { ovr5 = value; }
        }
        #endregion

        #region Constructors

        ///<summary>
        /// OVR category segment constructors that allows to create the segment in three ways
        ///1. An empty OVR category segment
        ///2. An OVR category hl7 encoded string
        ///3. An OVR category hl7 encoded string with user specified field seperator character and encoding 
        ///characters which consists of component seperator,subcomponent seperator,repetition seperator,escape seperator.
        ///</summary>
        public OVR_Segment() : base() { }
        /// <summary>
        /// The default delimiters used here are '|' for fields and '^', '~', '\\', '&amp;' as
        /// encoding characters, in the order the base parser expects.
        /// </summary>
        public OVR_Segment(string str)
        {
            // use the Segment base class parser method
            this.SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' }); 
        }
        /// <summary>
        /// The caller's separator and encoding characters are passed to every data type, so they
        /// must match the text being parsed.
        /// </summary>
        public OVR_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            // use the Segment base class parser method
            this.SegmentParser(str, fieldSeperator, encodingChars); 
        }

        #endregion

        #region Base class overridden methods

        /// <summary>
        /// Method used to parse and recognize the ovr segment
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Index 0 is the first field after the segment name, matching the order
            // SegmentToString writes in. Fields past the fifth are ignored.
            string[] values = this.RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < values.Length; i++)
            {
                // Empty fields are skipped, so their properties stay null. SegmentToString then
                // writes them back as empty positions, which gives a round trip of the field
                // layout.
                if (values[i] != "")
                {
                    // Each position maps to a fixed property. Reordering these branches would also
                    // require reordering the blocks in SegmentToString.
                    if (i == 0)
                        this.businessRuleOverrideType = new DataTypes.CWE_DataType(values[i], encodingChars, false);
                    else if (i == 1)
                        this.businessRuleOverrideCode = new DataTypes.CWE_DataType(values[i], encodingChars, false);
                    else if (i == 2)
                        this.overrideComments = new DataTypes.TX_DataType(values[i], encodingChars, false);
                    else if (i == 3)
                        this.overrideEnteredBy = new DataTypes.XCN_DataType(values[i], encodingChars, false);
                    else if (i == 4)
                        this.overrideAuthorizedBy = new DataTypes.XCN_DataType(values[i], encodingChars, false);
                }
            }
        }

        /// <summary>
        /// A method used to Encode the datatype values of ovr segment to a hl7 encoded string
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder segmentStr = new StringBuilder();
            StringBuilder subBuffer = new StringBuilder();
            char fs = fieldSeperator; //Assigns the fieldSeperator to char datatype
            // Fields written after the header join directly onto this separator. Index 0 in Parser
            // matches the first field written here.
            segmentStr.Append("OVR" + fs); //Appends the segment name and fieldSeperator to segmentStr

            //Append the CWE datatype to segmentStr if it is specified
            if (this.businessRuleOverrideType != null)
            {
                subBuffer.Append(this.businessRuleOverrideType.ToString(encodingChars, false));
                segmentStr.Append(subBuffer);
                // The buffer is reset once it has been flushed. This keeps separators already
                // written from being written a second time by the next field.
                subBuffer = new StringBuilder();
            }

            //Append the CWE datatype to segmentStr if it is specified
            if (this.businessRuleOverrideCode != null)
            {
                // Each later field puts its own separator in front of itself, so the first field
                // needs none. A null first field still leaves field two in the right position.
                subBuffer.Append(fs);
                subBuffer.Append(this.businessRuleOverrideCode.ToString(encodingChars, false));
                segmentStr.Append(subBuffer);
                subBuffer = new StringBuilder();
            }
            else
            {
                // A separator for a null field is only held in subBuffer. It reaches segmentStr
                // only when a later field is non-null, so trailing empty fields are dropped. For
                // example, with only overrideAuthorizedBy set the output is "OVR||||value".
                subBuffer.Append(fs);
            }

            //Append the TX datatype to segmentStr if it is specified
            if (this.overrideComments != null)
            {
                subBuffer.Append(fs);
                subBuffer.Append(this.overrideComments.ToString(encodingChars, false));
                segmentStr.Append(subBuffer);
                subBuffer = new StringBuilder();
            }
            else
            {
                // This separator stays pending along with any held for earlier null fields. Each
                // pending separator keeps the place of one skipped field if a later field is set.
                subBuffer.Append(fs);
            }

            //Append the XCN datatype to segmentStr if it is specified
            if (this.overrideEnteredBy != null)
            {
                subBuffer.Append(fs);
                subBuffer.Append(this.overrideEnteredBy.ToString(encodingChars, false));
                segmentStr.Append(subBuffer);
                subBuffer = new StringBuilder();
            }
            else
            {
                // A pending separator is needed here so that overrideAuthorizedBy still lands in
                // the fifth field when overrideEnteredBy is null.
                subBuffer.Append(fs);
            }

            //Append the XCN datatype to segmentStr if it is specified
            if (this.overrideAuthorizedBy != null)
            {
                subBuffer.Append(fs);
                subBuffer.Append(this.overrideAuthorizedBy.ToString(encodingChars, false));
                segmentStr.Append(subBuffer);
                // This reset is not needed for output, because nothing is appended after the last
                // field. It is kept so that every field block has the same shape.
                subBuffer = new StringBuilder();
            }
            else
            {
                // Anything appended here is never written, because no field follows. Output
                // therefore ends at the last non-null field rather than carrying empty trailing
                // separators.
                subBuffer.Append(fs);
            }

            return segmentStr.ToString(); //Return the encoded string ie., contents of segmentStr
         }
        #endregion
    }
}
