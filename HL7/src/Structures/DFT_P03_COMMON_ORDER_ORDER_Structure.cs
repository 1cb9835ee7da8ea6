using System.Collections.Generic;
using System.Linq;
using System.Text;

using HL7.Segments;
using HL7.DataTypes;

namespace HL7.Structures
{
    /// <summary>
    /// Groups one OBR order detail with the NTE notes that follow it. Segments are read in a fixed
    /// order, and parsing stops at the first name that does not fit that order.
    /// </summary>
    public class DFT_P03_COMMON_ORDER_ORDER_Structure : Structure
    {
        private OBR_Segment _orderDetailSegment;
        /// <summary>
        /// Detail on the order
        /// </summary>
        public OBR_Segment orderDetailSegment
        {
            get { return this._orderDetailSegment; }
            set { this._orderDetailSegment = value; }
        }

        private NTE_Segment[] _notesAndCommentsOnOrderDetail;
        /// <summary>
        /// Notes for this structure
        /// </summary>
        public NTE_Segment[] notesAndCommentsOnOrderDetail
        {
            get { return this._notesAndCommentsOnOrderDetail; }
            set { this._notesAndCommentsOnOrderDetail = value; }
        }

        /// <summary>
        /// New Structure
        /// </summary>
        public DFT_P03_COMMON_ORDER_ORDER_Structure()
        {

        }

        /// <summary>
        /// New Structure taking in string of hl7 structure assuming default delimiters.
        /// </summary>
        /// <param name="segments">string array contains hl7 structure including segment ends</param>
        public DFT_P03_COMMON_ORDER_ORDER_Structure(string[] segments)
        {
            // Uses the default delimiters: '|' between fields, then component, repetition, escape
            // and subcomponent characters, in that order.
            this.StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// New Structure taking in string of hl7 structure, the field delimiter and encoding characters
        /// </summary>
        /// <param name="segments">string array contains hl7 structure including segment ends</param>
        /// <param name="fieldSeperator">the character thats seperating the fields</param>
        /// <param name="encodingChars">array of encoding characters 0=component, 1= repticion, 2=escape, 3=subcomponent</param>
        public DFT_P03_COMMON_ORDER_ORDER_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Parsers the structure. Called by constructor.
        /// </summary>
        /// <param name="segments">string array contains hl7 structure including segment ends</param>
        /// <param name="fieldSeperator">the character thats seperating the fields</param>
        /// <param name="encodingChars">array of encoding characters 0=component, 1= repticion, 2=escape, 3=subcomponent</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int counter = 0;
            // The name is the first three characters of each segment, so every entry must be at
            // least three characters long or Substring throws. An empty array also throws here.
            string segName = segments[counter].Substring(0, 3);

            List<NTE_Segment> worknotesAndCommentsOnOrderDetail = new List<NTE_Segment>();


            // OBR is optional. If the first segment is something else, orderDetailSegment stays
            // null and parsing goes straight on to the notes.
            if (segName == "OBR")
            {
                this.orderDetailSegment = new OBR_Segment(segments[counter++], fieldSeperator, encodingChars);
                // An empty name after the last segment ends every later check, so the index never
                // goes past the array.
                if (counter < segments.Length) segName = segments[counter].Substring(0, 3);
                else segName = "";
            }

            // Any number of NTE segments in a row are collected, including none. Segments after
            // the first non-NTE are ignored.
            while (segName == "NTE")
            {
                worknotesAndCommentsOnOrderDetail.Add(new NTE_Segment(segments[counter++], fieldSeperator, encodingChars));
                if (counter < segments.Length) segName = segments[counter].Substring(0, 3);
                else segName = "";
            }

            // Always set to an array, empty when there are no notes, so callers can enumerate it
            // without a null check.
            this.notesAndCommentsOnOrderDetail = worknotesAndCommentsOnOrderDetail.ToArray();

        }

        /// <summary>
        /// Tests if the segment structure contains the segment type
        /// </summary>
        /// <param name="str">HL7 Segment Name (e.g. "OBR")</param>
        /// <returns>returns if the segment name is contained with the structure</returns>
        public static bool Contains(string str)
        {
            // The parent uses this to decide which segments belong to this group. It must list
            // every segment the parser reads.
            if (str == "OBR") return true;
            else if (str == "NTE") return true;
            else return false;
        }

        /// <summary>
        /// Tests if the Structure starts with the segment type
        /// </summary>
        /// <param name="str">HL7 Segment Name (e.g. "OBR")</param>
        /// <returns>returns if the segment name is the start of the structure</returns>
        public static bool StartOfStructure(string str)
        {
            // Only OBR starts a new group, so an NTE met on its own continues the current group.
            if (str == "OBR") return true;
            else return false;
        }

        /// <summary>
        /// Returns structure in string format. Includes all segments defined for this structure
        /// </summary>
        /// <param name="fieldSeperator">the character thats seperating the fields</param>
        /// <param name="encodingChars">array of encoding characters 0=component, 1= repticion, 2=escape, 3=subcomponent</param>
        /// <returns>a string of the structures represention of HL7</returns>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder messageString = new StringBuilder();
            StringBuilder returnString = new StringBuilder();
            // Carriage return (13) is the segment terminator. It is written before each segment,
            // so the result begins with a terminator and does not end with one.
            char segTerm = (char)HL7Constants.ASCII_CR;

            if (orderDetailSegment != null)
            {
                messageString.Append(segTerm + orderDetailSegment.ToString(fieldSeperator, encodingChars));
            }
            // A null or empty notes array writes nothing, so an empty group gives an empty string.
            if (notesAndCommentsOnOrderDetail != null && notesAndCommentsOnOrderDetail.Count() != 0)
            {
                foreach (NTE_Segment nteSeg in notesAndCommentsOnOrderDetail)
                {
                    returnString.Append(segTerm);
                    returnString.Append(nteSeg.ToString(fieldSeperator, encodingChars));
                }
                messageString.Append(returnString);
                returnString = new StringBuilder();
            }
            return messageString.ToString();
        }
    }
}
