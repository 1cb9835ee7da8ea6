using System;
using System.Linq;
using System.Text;
using HL7.Segments;


namespace HL7.Structures
{
    /// <summary>
    /// Structure Name: CCR_I16_APPOINTMENT_HISTORY_RESOURCES
    /// Structure Description: Appointment Request
    /// </summary>
    public class CCR_I16_APPOINTMENT_HISTORY_RESOURCES_Structure : Structure
    {
        private Segments.RGS_Segment var_resourceGroupSegment;

        /// <summary>
        /// Structure Name: resourceGroupSegment
        /// Structure Description: Resource Group
        /// Structure Usage: R
        /// Structure Cardinality: [1..*]
        /// </summary>
        public Segments.RGS_Segment resourceGroupSegment { get { return var_resourceGroupSegment; } set { var_resourceGroupSegment = value; } }


        /// <summary>
        /// Structure Constructor
        /// </summary>
        public CCR_I16_APPOINTMENT_HISTORY_RESOURCES_Structure(){}
        /// <summary>
        /// Structure Constructor
        /// </summary>
        /// <param name="segments"></param>
        public CCR_I16_APPOINTMENT_HISTORY_RESOURCES_Structure(string[] segments)
        {
            // Uses the default separators: '|' between fields, then '^', '~', '\' and '&' as the
            // encoding characters.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }
        /// <summary>
        /// Structure Constructor
        /// </summary>
        /// <param name="segments"></param>
        /// <param name="fieldSeperator"></param>
        /// <param name="encodingChars"></param>
        public CCR_I16_APPOINTMENT_HISTORY_RESOURCES_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Structure parser
        /// </summary>
        /// <param name="segments"></param>
        /// <param name="fieldSeperator"></param>
        /// <param name="encodingChars"></param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // The array must be non-empty, and its first entry must be at least three characters
            // long.
            int l = 0;
            string seg = segments[l].Substring(0, 3);

            #region resourceGroupSegment Structure - A Segment Object
            // Only the first entry is examined. If it is not RGS, resourceGroupSegment stays null
            // and nothing is read.
            if (seg == "RGS")
            {
                this.resourceGroupSegment = new RGS_Segment(segments[l], fieldSeperator, encodingChars);
                l++;
                // The index and the next ID are advanced, but nothing after this reads them.
                seg = l < segments.Length ? segments[l].Substring(0, 3) : "";
            }
            #endregion
        }

        /// <summary>
        /// This function checks if the str is a segment or a structure that this structure contains.
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool Contains(string str)
        {
            // RGS is the only segment ID this structure accepts, and it is also the only one that
            // starts it.
            if (str == "RGS")
                return true;

            else
                return false;
        }

        /// <summary>
        /// This function checks if the str is the start of the structure.
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool StartOfStructure(string str)
        {
            if (str == "RGS")
                return true;

            else
                return false;
        }
        /// <summary>
        /// Structure To String Function
        /// </summary>
        /// <param name="fieldSeperator"></param>
        /// <param name="encodingChars"></param>
        /// <returns></returns>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder str = new StringBuilder();
            StringBuilder tempStr = new StringBuilder();
            // ASCII 13 (carriage return) is the segment separator. It is written before the
            // segment, so the output begins with a carriage return.
            char delimiter = (char)HL7Constants.ASCII_CR;

            #region resourceGroupSegment Structure
            // A null segment produces an empty string.
            if (this.resourceGroupSegment != null)
                str.Append(delimiter + this.resourceGroupSegment.ToString(fieldSeperator, encodingChars));
            #endregion

            return str.ToString();
        }
    }
}
