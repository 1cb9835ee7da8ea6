using System.Linq;
using System.Text;


namespace HL7.Segments
{
    /// <summary>
    /// HL7_SEGMENT : TEST OBSERVATION MASTER FILE
    /// DESCRIPTION : This class gives the implementation of test observation master file segment which contains information
    ///about the observation required to derive the next generation of results.
    /// </summary>

    public class OM6_Segment : Segment
    {
        /// <summary>
        /// A null field means the field is absent. Parsing leaves empty fields null, and encoding
        /// skips them while keeping field positions.
        /// </summary>
        private HL7.DataTypes.NM_DataType om61;
        private HL7.DataTypes.TX_DataType om62;

        #region Accessors

        /// <summary>
        /// property used to access the om61 , values are processed through the om61 setter 
        /// and the processed values are returned through om61 getter
        /// </summary>
        public HL7.DataTypes.NM_DataType sequenceNumberTestObservationMasterFile
        {
            get { return om61; }
            set { om61 = value; }
        }

        /// <summary>
        /// property used to access the om62 , values are processed through the om62 setter 
        /// and the processed values are returned through om62 getter
        /// </summary>
        public HL7.DataTypes.TX_DataType derivationRule
        {
            get { return om62; }
            set { om62 = value; }
        }
        #endregion

        #region Constructors

        ///<summary>
        /// OM6 category segment constructors that allows to create the segment in three ways
        ///1. An empty OM6 category segment
        ///2. An OM6 category hl7 encoded string
        ///3. An OM6 category hl7 encoded string with user specified field seperator character and encoding 
        ///characters which consists of component seperator,subcomponent seperator,repetition seperator,escape seperator.
        ///</summary>
        public OM6_Segment() : base() { }
        /// <summary>
        /// The default delimiters are '|' for fields and '^', '~', '\\', '&amp;' as encoding
        /// characters, passed in the order the base parser expects.
        /// </summary>
        public OM6_Segment(string str)
        {
            // use the Segment base class parser method
            this.SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' }); 
        }
        public OM6_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            // use the Segment base class parser method
            this.SegmentParser(str, fieldSeperator, encodingChars); 
        }

        #endregion

        #region Base class overridden methods
        
        /// <summary>
        /// Method used to parse and recognize the OM6 segment
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Index 0 is the first field after the segment name. Only the first two fields are
            // read, and any further fields are ignored.
            string[] values = this.RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < values.Length; i++)
            {
                // Empty fields are skipped and their properties stay null. Encoding writes a null
                // field back as an empty or dropped position.
                if (values[i] != "")
                {
                    if (i == 0)
                        this.sequenceNumberTestObservationMasterFile = new DataTypes.NM_DataType(values[i],encodingChars, false);
                    else if (i == 1)
                        this.derivationRule = new DataTypes.TX_DataType(values[i], encodingChars, false);
                }
            }
        }

        /// <summary>
        /// A method used to Encode the datatype values of OM6 segment to a hl7 encoded string
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder segmentStr = new StringBuilder();
            StringBuilder subBuffer = new StringBuilder();
            char fs = fieldSeperator; //Assigns the fieldSeperator to char datatype
            segmentStr.Append("OM6" + fs); //Appends the segment name and fieldSeperator to segmentStr

            //Append the NM datatype to segmentStr if it is specified
            if (this.sequenceNumberTestObservationMasterFile != null)
            {
                // No separator goes before the first field, because the header already ends with
                // one.
                subBuffer.Append(this.sequenceNumberTestObservationMasterFile.ToString(encodingChars, false));
                segmentStr.Append(subBuffer);
                // The buffer is reset after flushing so that the next field starts with only its
                // own separator.
                subBuffer = new StringBuilder();
            }

            //Append the TX datatype to segmentStr if it is specified
            if (this.derivationRule != null)
            {
                // The separator is written just before the value, so a null sequence number still
                // leaves derivationRule in the second field. For example, with only derivationRule
                // set the output is "OM6||rule".
                subBuffer.Append(fs);
                subBuffer.Append(this.derivationRule.ToString(encodingChars, false));
                segmentStr.Append(subBuffer);
                subBuffer = new StringBuilder();
            }
            else
            {
                // This separator is never flushed, because no field follows. When derivationRule
                // is null the output ends after the sequence number, for example "OM6|5", or is
                // just "OM6|" when both are null.
                subBuffer.Append(fs);
            }

            return segmentStr.ToString(); //Return the encoded string ie., contents of segmentStr
         }
        #endregion
    }
}
