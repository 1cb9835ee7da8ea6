using System.Linq;
using System.Text;

namespace HL7.Segments
{
    /// <summary>
    /// STZ_Segment segment definition
    /// </summary>
    public class STZ_Segment : Segment
    {
        /// <summary>
        /// Fields are positional: index 0 maps to sterilizationType, index 3 to maintenanceType.
        /// Absent fields stay null.
        /// </summary>
        private HL7.DataTypes.CWE_DataType _sterilizationType;
        private HL7.DataTypes.CWE_DataType _sterilizationCycle;
        private HL7.DataTypes.CWE_DataType _maintenanceCycle;
        private HL7.DataTypes.CWE_DataType _maintenanceType;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="STZ_Segment"/> class.
        /// </summary>
        public STZ_Segment()
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="STZ_Segment"/> class.
        /// </summary>
        /// <param name="str">The segment string that is to be parsed</param>
        public STZ_Segment(string str)
        {
            // Default separator and encoding characters.
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="STZ_Segment"/> class.
        /// </summary>
        /// <param name="str">The segment string that is to be parsed</param>
        /// <param name="fieldSeperator">The character the message uses to seperate fields</param>
        /// <param name="encodingChars">The encoding chars the message uses</param>
        public STZ_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }
        
        /// <summary>
        /// The CWE sterilizationType field
        /// </summary>
        public HL7.DataTypes.CWE_DataType sterilizationType
        {
            get { return this._sterilizationType; }
            set { this._sterilizationType = value; }
        }
        
        /// <summary>
        /// The CWE sterilizationCycle field
        /// </summary>
        public HL7.DataTypes.CWE_DataType sterilizationCycle
        {
            get { return this._sterilizationCycle; }
            set { this._sterilizationCycle = value; }
        }
        
        /// <summary>
        /// The CWE maintenanceCycle field
        /// </summary>
        public HL7.DataTypes.CWE_DataType maintenanceCycle
        {
            get { return this._maintenanceCycle; }
            set { this._maintenanceCycle = value; }
        }
        
        /// <summary>
        /// The CWE maintenanceType field
        /// </summary>
        public HL7.DataTypes.CWE_DataType maintenanceType
        {
            get { return this._maintenanceType; }
            set { this._maintenanceType = value; }
        }
        
        /// <summary>
        /// Parses the specified string, seperator, and encoding chars and sets the segment
        /// </summary>
        /// <param name="str">The string being passed</param>
        /// <param name="fieldSeperator">The field seperator used in this segment</param>
        /// <param name="encodingChars">The encoding characters used in this segment</param>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // The split result leaves out the segment name, so index 0 is the first data field.
            string[] fieldValues = RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < fieldValues.Length; i++)
            {
                // Empty fields are skipped, which leaves the property null rather than holding an
                // empty value.
                if (fieldValues[i] != "")
                {
                    // Fields past index 3 are ignored.
                    if (i == 0)
                        sterilizationType = new HL7.DataTypes.CWE_DataType(fieldValues[i], encodingChars, false);
                    else if (i == 1)
                        sterilizationCycle = new HL7.DataTypes.CWE_DataType(fieldValues[i], encodingChars, false);
                    else if (i == 2)
                        maintenanceCycle = new HL7.DataTypes.CWE_DataType(fieldValues[i], encodingChars, false);
                    else if (i == 3)
                        maintenanceType = new HL7.DataTypes.CWE_DataType(fieldValues[i], encodingChars, false);
                }
            }
        }
        
        /// <summary>
        /// Converts the segment to a HL7 string
        /// </summary>
        /// <param name="fieldSeperator">The field seperator used in this segment</param>
        /// <param name="encodingChars">The encoding characters used in this segment</param>
        /// <returns>A string representing the segment</returns>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            System.Text.StringBuilder segment = new System.Text.StringBuilder();
            StringBuilder fieldsString = new System.Text.StringBuilder();
            char fldEnd = fieldSeperator;
            // The segment name and its first separator are always written, even when every field
            // is null.
            segment.Append("STZ" + fldEnd);
            // A null field adds a separator to fieldsString. That separator reaches the output
            // only when a later field is present, so trailing null fields add nothing.
            if (sterilizationType != null)
            {
                fieldsString.Append(sterilizationType.ToString(encodingChars, false));
                segment.Append(fieldsString);
                fieldsString = new System.Text.StringBuilder();
            }
            // An absent sterilizationType adds nothing, since the header already holds its
            // separator.

            if (sterilizationCycle != null)
            {
                fieldsString.Append(fldEnd);
                fieldsString.Append(sterilizationCycle.ToString(encodingChars, false));
                segment.Append(fieldsString);
                fieldsString = new System.Text.StringBuilder();
            }
            else
                fieldsString.Append(fldEnd);

            if (maintenanceCycle != null)
            {
                fieldsString.Append(fldEnd);
                fieldsString.Append(maintenanceCycle.ToString(encodingChars, false));
                segment.Append(fieldsString);
                fieldsString = new System.Text.StringBuilder();
            }
            else
                fieldsString.Append(fldEnd);

            if (maintenanceType != null)
            {
                fieldsString.Append(fldEnd);
                fieldsString.Append(maintenanceType.ToString(encodingChars, false));
                segment.Append(fieldsString);
                fieldsString = new System.Text.StringBuilder();
            }
            else
                fieldsString.Append(fldEnd);

            // Separators still held in fieldsString at this point are dropped.
            return segment.ToString();
        }
    }
}
