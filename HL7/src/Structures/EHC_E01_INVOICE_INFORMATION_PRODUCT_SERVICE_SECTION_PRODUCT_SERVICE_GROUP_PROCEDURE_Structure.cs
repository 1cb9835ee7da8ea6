/*
 * Parses a procedure group made of an optional PR1 segment, then any number of NTE segments, then
 * any number of ROL segments, and serialises it back. Parser advances one shared index through the
 * raw segment strings in that fixed order, re-reading the three-character name after each segment.
 * It stops at the first name that does not fit the current position. Repeating segments are
 * gathered in lists and stored as arrays at the end, so after parsing those properties are empty
 * arrays rather than null. StructureToString writes the segments back in parse order, each after a
 * carriage return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

// Message:  ,  Event:  ,  Structure: EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PROCEDURE
namespace HL7.Structures
{
    public class EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PROCEDURE_Structure : Structure
    {
        #region Private Attributes
        private HL7.Segments.PR1_Segment pR1;
        private HL7.Segments.NTE_Segment[] nTE;
        private HL7.Segments.ROL_Segment[] rOL;
        #endregion
        #region Public Attributes
        public HL7.Segments.PR1_Segment procedures
        {
            get { return this.pR1; }
            set { this.pR1 = value; }
        }
        public HL7.Segments.NTE_Segment[] notesAndComments
        {
            get { return this.nTE; }
            set { this.nTE = value; }
        }
        public HL7.Segments.ROL_Segment[] role
        {
            get { return this.rOL; }
            set { this.rOL = value; }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Empty Constructor
        /// </summary>
        public EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PROCEDURE_Structure() :
            base()
        {
        }

        public EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PROCEDURE_Structure(string[] segments) :
            base()
        {
            // Parses with the standard HL7 field separator and encoding characters.
            this.StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PROCEDURE_Structure(string[] segments, char fieldSeperator, char[] encodingChars) :
            base()
        {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }

        #endregion
        #region Parser
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) 
        {
            int ctr = 0;
            // An empty array, or a first entry shorter than three characters, makes this line
            // throw.
            string curSegmentName = segments[ctr].Substring(0, 3);

            System.Collections.Generic.List<HL7.Segments.NTE_Segment> nte = new System.Collections.Generic.List<HL7.Segments.NTE_Segment>();
            System.Collections.Generic.List<HL7.Segments.ROL_Segment> rol = new System.Collections.Generic.List<HL7.Segments.ROL_Segment>();


            if (curSegmentName == "PR1")
            {
                this.procedures = new HL7.Segments.PR1_Segment(segments[ctr++], fieldSeperator, encodingChars);
                // An exhausted array yields an empty name, which ends both loops below without
                // indexing past the end.
                curSegmentName = ctr < segments.Length ? segments[ctr].Substring(0, 3) : "";
            }

            // Each repeating kind is read as one consecutive run. For {PR1, NTE, ROL, NTE}, one
            // note and one role are stored, and the last NTE is left unread because the NTE loop
            // has already finished.
            while (curSegmentName == "NTE")
            {
                nte.Add(new HL7.Segments.NTE_Segment(segments[ctr++], fieldSeperator, encodingChars));
                curSegmentName = ctr < segments.Length ? segments[ctr].Substring(0, 3) : "";
            }

            while (curSegmentName == "ROL")
            {
                rol.Add(new HL7.Segments.ROL_Segment(segments[ctr++], fieldSeperator, encodingChars));
                curSegmentName = ctr < segments.Length ? segments[ctr].Substring(0, 3) : "";
            }

            // Arrays are assigned even when empty, so the null checks in StructureToString only
            // matter for instances built with the empty constructor or filled by callers.
            this.notesAndComments = nte.ToArray();
            this.role = rol.ToArray();
        }
        #endregion
        #region Structure Methods
        /// <summary>
        /// Checks if the structure contains the supplied segment
        /// </summary>
        public new static bool Contains(string str)
        {
            if (str == "PR1")
                return true;
            
            if (str == "NTE")
                return true;
            
            if (str == "ROL")
                return true;
            
            return false;
        }

        /// <summary>
        /// Only PR1 opens this group, so a caller splitting repeated procedure groups can start a
        /// new one at each PR1.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "PR1")
                return true;
            
            return false;
        }
        #endregion
        #region To String

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder builder = new StringBuilder();
            StringBuilder builder1 = new StringBuilder();
            char separator = '\r';

            if (this.procedures != null)
                builder.Append(separator + this.procedures.ToString(fieldSeperator, encodingChars));
            // Count() is the LINQ extension over the array; a null or empty array adds nothing to
            // the output.
            if (this.notesAndComments != null && this.notesAndComments.Count() > 0)
            {
                foreach (HL7.Segments.NTE_Segment temp in this.notesAndComments)
                {
                builder1.Append(separator);
                builder1.Append(temp.ToString(fieldSeperator, encodingChars));
                }

                builder.Append(builder1);
                builder1 = new StringBuilder();
            }
            if (this.role != null && this.role.Count() > 0)
            {
                foreach (HL7.Segments.ROL_Segment temp in this.role)
                {
                builder1.Append(separator);
                builder1.Append(temp.ToString(fieldSeperator, encodingChars));
                }

                builder.Append(builder1);
                builder1 = new StringBuilder();
            }

            return builder.ToString();
        }

        #endregion
    }
}
