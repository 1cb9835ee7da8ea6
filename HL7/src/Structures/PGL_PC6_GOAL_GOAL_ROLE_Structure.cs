/*
 * Holds one role group of an HL7 message: an optional ROL segment followed by any number of VAR
 * segments. The constructors pass the lines and delimiters to the base StructureParser. The Parser
 * override reads the lines front to back, storing the ROL line and collecting the run of VAR lines
 * that follows it. StructureToString rebuilds the text in the same order, with a carriage return
 * before each segment. The static Contains accepts ROL and VAR, and StartOfStructure treats ROL
 * alone as the opener of a new group.
 */
using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Serialization;
using HL7;
using HL7.Segments;

namespace HL7.Structures
{
    /// <summary>
    /// Message Type PC6
    /// </summary>
    public class PGL_PC6_GOAL_GOAL_ROLE_Structure : Structure
    {
        /// <summary>
        /// Remains null unless the first parsed line is ROL.
        /// </summary>
        private ROL_Segment _roleGoal;
        /// <summary>
        /// Parser always sets this to an array, which is empty when no VAR lines follow; only the
        /// default constructor leaves it null.
        /// </summary>
        private VAR_Segment[] _varianceRole;

        ///ROL
        public ROL_Segment roleGoal
        {
            get
            {
                return _roleGoal;
            }
            set
            {
                _roleGoal = value;
            }
        }

        /// <summary>
        /// Repeating [0 - infinity] VAR
        /// </summary>
        public VAR_Segment[] varianceRole
        {
            get
            {
                return _varianceRole;
            }
            set
            {
                _varianceRole = value;
            }
        }

        ///<summary>
        /// Default constructor
        ///</summary>
        public PGL_PC6_GOAL_GOAL_ROLE_Structure()
            : base()
        {
            ///ROL
            _roleGoal = null;

            _varianceRole = null;
        }

        ///<summary>
        /// Constructor parses a string[] into the structure
        ///</summary>
        public PGL_PC6_GOAL_GOAL_ROLE_Structure(string[] segments)
        {
            // Applies the standard HL7 field separator '|' and the encoding characters '^', '~',
            // '\\' and '&'.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        ///<summary>
        /// Constructor parses a string[] into the structure using the field/component seperator
        ///</summary>
        public PGL_PC6_GOAL_GOAL_ROLE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <param name="segments">String message lines</param>
        /// <param name="fieldSeperator">Seperator Character</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int currentSegment = 0;
            // Reading three characters throws if the array is empty or the first line is shorter
            // than three characters.
            string segName = segments[currentSegment].Substring(0, 3);
            ///ROL
            List<VAR_Segment> tempVarianceRole = new List<VAR_Segment>();

            ///ROL
            if (segName == "ROL")
            {
                this.roleGoal = new ROL_Segment(segments[currentSegment], fieldSeperator, encodingChars); ++currentSegment;
                // An empty name after the last line stops the VAR loop below without indexing past
                // the array.
                segName = currentSegment < segments.Length ? segments[currentSegment].Substring(0, 3) : "";
            }

            // A VAR run is accepted even without a leading ROL; the first line with any other name
            // ends parsing, and the remaining lines are ignored.
            while (segName == "VAR")
            {
                tempVarianceRole.Add(new VAR_Segment(segments[currentSegment], fieldSeperator, encodingChars)); ++currentSegment;
                segName = currentSegment < segments.Length ? segments[currentSegment].Substring(0, 3) : "";
            }

            // Stored even when the list is empty, so callers get a zero-length array instead of
            // null.
            this.varianceRole = tempVarianceRole.ToArray();

        }

        public static bool Contains(string str)
        {
            if (str == "ROL")
                return true;
            if (str == "VAR")
                return true;

            return false;
        }

        public static bool StartOfStructure(string str)
        {
            if (str == "ROL")
                return true;

            return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder tempSB = new StringBuilder();
            // A carriage return goes before every segment; for example, ROL plus two VAR lines
            // give three segments, each preceded by a carriage return.
            char c = '\r';

            if (roleGoal != null) sb.Append(c + this.roleGoal.ToString(fieldSeperator, encodingChars));

            if (this.varianceRole != null && this.varianceRole.Count() != 0)
            {
                foreach (var temp in varianceRole)
                {
                    tempSB.Append(c); tempSB.Append(temp.ToString(fieldSeperator, encodingChars));
                }
                // The buffer is cleared after each use so that any following repeating member
                // starts empty.
                sb.Append(tempSB); tempSB = new StringBuilder();
            }

            return sb.ToString();
        }

    }
}
