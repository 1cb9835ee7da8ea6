/*
 * Holds one observation group of a diet order message: a single OBX segment followed by any number
 * of NTE note segments. A parent parser hands it the run of segment lines that belong here. Parser
 * reads those lines in a fixed order, keeping the first OBX line and gathering the NTE lines that
 * follow it into an array. Contains and StartOfStructure are static checks on a three-letter
 * segment ID, so a caller can tell which lines fall inside this group and which line opens a new
 * repetition. StructureToString writes the segments back in the same order, each one preceded by a
 * carriage return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
    /// <summary>
    /// Message Description : 
    /// Message Structure   : OMD_O03_ORDER_DIET_DIET_OBSERVATION
    /// Event               : 
    /// </summary>
    public class OMD_O03_ORDER_DIET_DIET_OBSERVATION_Structure : Structure
    {
        ///<Summary>
        /// Description  : 
        /// Usage        : Required
        /// Cardinality  : [1..1]
        ///</Summary>
        ///<ValueSet>
        /// HL7Table???
        ///</ValueSet>
        private OBX_Segment _results;

        ///<Summary>
        /// Description  : 
        /// Usage        : Optional
        /// Cardinality  : [0..*]
        ///</Summary>

        private NTE_Segment[] _notesAndCommentsForObx;

        ///<Summary>
        /// Description  : 
        /// Usage        : Required
        /// Cardinality  : [1..1]
        ///</Summary>
        ///<ValueSet>
        /// HL7Table???
        ///</ValueSet>
        public OBX_Segment results
        {
            // Plain accessor with no checks, so the value may be null after the parameterless
            // constructor or when the first parsed line was not OBX.
            get { return _results; }
            set { _results = value; }
        }

        ///<Summary>
        /// Description  : 
        /// Usage        : Optional
        /// Cardinality  : [0..*]
        ///</Summary>
        ///<ValueSet>
        /// HL7Table???
        ///</ValueSet>
        public NTE_Segment[] notesAndCommentsForObx
        {
            get { return _notesAndCommentsForObx; }
            set { _notesAndCommentsForObx = value; }
        }


        public OMD_O03_ORDER_DIET_DIET_OBSERVATION_Structure()
            : base()
        {
        }

        /// <summary>
        /// Uses the standard HL7 delimiters: '|' between fields, then in order the component '^',
        /// repetition '~', escape '\\' and subcomponent '&amp;' characters.
        /// </summary>
        public OMD_O03_ORDER_DIET_DIET_OBSERVATION_Structure(string[] segments)
            : this(segments, '|', new char[4] { '^', '~', '\\', '&' })
        {
        }

        public OMD_O03_ORDER_DIET_DIET_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
            : base()
        {
            // The segment lines and the delimiters given are passed unchanged to the base class's
            // StructureParser.
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        #region Parser
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // The segment ID is taken from the first three characters of the line, so an empty
            // array or a first line shorter than three characters throws here.
            string p = segments[i].Substring(0, 3);

            List<NTE_Segment> NTE_s = new List<NTE_Segment>();

            // If the first line is not OBX, results stays null and that same line is tested as an
            // NTE instead.
            if (p == "OBX")
            {
                results = new OBX_Segment(segments[i++], fieldSeperator, encodingChars);
                // Past the last line p becomes the empty string, which matches no ID and so ends
                // every check that follows.
                p = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }


            // Collects consecutive NTE lines only; for OBX, NTE, NTE, PID the list gets two
            // entries, and the PID line and everything after it are left unread.
            while (p == "NTE")
            {
                 NTE_s.Add( new NTE_Segment(segments[i++], fieldSeperator, encodingChars) );
                p = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }


            // Always assigns an array, which is empty when no NTE followed, so this property is
            // not null after parsing.
            notesAndCommentsForObx = NTE_s.ToArray();


        }
        #endregion


        #region Contains
        /// <summary>
        /// Lists both IDs that may appear inside this group, so a parent can tell how far the
        /// group's run of lines reaches.
        /// </summary>
        public static bool Contains(string str)
        {
            if ( str == "OBX") return true;
            if ( str == "NTE") return true;
            return false;
        }
        #endregion

        #region StartOfStructure
        /// <summary>
        /// Only OBX opens the group, so a second OBX within a run marks the start of another
        /// repetition.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if ( str== "OBX") return true;
            return false;
        }
        #endregion


        #region StructureToString
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder builder = new StringBuilder();
            StringBuilder tempStr = new StringBuilder();
            // Each segment is written with a leading '\r', so OBX plus two NTEs gives
            // "\rOBX…\rNTE…\rNTE…", which starts with a separator and has none at the end.
            char SegEnd = '\r';

            if (results != null) {builder.Append(SegEnd+results.ToString(fieldSeperator, encodingChars));}
            // A null or empty notes array adds nothing to the output.
            if (notesAndCommentsForObx != null && notesAndCommentsForObx.Count() > 0)
            {
                foreach(NTE_Segment temp in notesAndCommentsForObx)
                {
                    tempStr.Append(SegEnd);
                    tempStr.Append(temp.ToString(fieldSeperator,encodingChars));
                }
                builder.Append(tempStr);
                tempStr = new StringBuilder();
            }

            return builder.ToString();
        }
        #endregion
    }}
