/*
 * Holds one visit procedure group of an HL7 message: a PR1 segment and the ROL segments that
 * follow it. The constructors give the segment strings and delimiters to the base StructureParser.
 * The Parser override reads them into procedures and role in order, and StructureToString builds
 * the text again, putting a separator before each segment. Contains reports the IDs this group
 * accepts and StartOfStructure reports that PR1 opens it, for use by an enclosing parser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
    public class BAR_P05_VISIT_PROCEDURE_Structure : Structure
    {
        private PR1_Segment _procedures;
        private ROL_Segment[] _role;

        public PR1_Segment procedures
        {
            get { return _procedures; }
            set { _procedures = value; }
        }

        public ROL_Segment[] role
        {
            get { return _role; }
            set { _role = value; }
        }


        public BAR_P05_VISIT_PROCEDURE_Structure() : base() { }

        public BAR_P05_VISIT_PROCEDURE_Structure(string[] segments)
            : base()
        {
            // Uses the standard HL7 defaults: '|' as field separator, then the component,
            // repetition, escape and subcomponent characters.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public BAR_P05_VISIT_PROCEDURE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
            : base()
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Walks the segments once, taking a leading PR1 and then consecutive ROL segments. The
        /// first segment that matches neither step ends the walk, and the rest are dropped. For
        /// PR1, ROL, ROL, PR1, one procedure and two roles are read and the second PR1 is left
        /// unread. The first segment needs at least three characters.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            var i = 0;

            string type = segments[i].Substring(0, 3);

            List<ROL_Segment> Role = new List<ROL_Segment>();

            if (type == "PR1")
            {
                procedures = new PR1_Segment(segments[i++], fieldSeperator, encodingChars);
                // An empty type at the end of the input makes the ROL loop stop without indexing
                // past the array.
                type = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            while (type == "ROL")
            {
                Role.Add(new ROL_Segment(segments[i++], fieldSeperator, encodingChars));
                type = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            
            // This is assigned even with no ROL, giving an empty array rather than null.
            role = Role.ToArray();
        }

        public static bool Contains(string str)
        {
            if (str == "PR1")
                return true;
            if (str == "ROL")
                return true;
            return false;
        }

        public static bool StartOfStructure(string str)
        {
            if (str == "PR1")
                return true;
            return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder EncodedMessage = new StringBuilder();
            StringBuilder EncodedText = new StringBuilder();
            // Each segment is written behind this separator; a null procedures and a null or empty
            // role array each add nothing.
            char Separator = (char)HL7Constants.ASCII_CR;
            if (procedures != null)
            {
                EncodedMessage.Append(Separator + procedures.ToString(fieldSeperator, encodingChars));
            }

            if (role != null && role.Count() != 0)
            {
                foreach (ROL_Segment seg in role)
                {
                    EncodedText.Append(Separator);
                    EncodedText.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                EncodedMessage.Append(EncodedText);
                EncodedText = new StringBuilder();
            }

            return EncodedMessage.ToString();
        }
    } //end class

} //end namespace
