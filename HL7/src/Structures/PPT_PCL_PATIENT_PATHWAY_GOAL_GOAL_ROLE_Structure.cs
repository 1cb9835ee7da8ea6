/*
 * Reads a goal-role group of HL7 lines for a patient pathway, an optional ROL line and then any
 * number of VAR lines, into roleGoal and varianceRole, and writes them back as text. Parser checks
 * each line's first three characters in that order and stops at the first line that fits neither.
 * Contains and StartOfStructure are static, so an enclosing parser can test names before building
 * this group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Model;
using HL7.Meta;
using HL7.Segments;

namespace HL7.Structures {
    public class PPT_PCL_PATIENT_PATHWAY_GOAL_GOAL_ROLE_Structure : Structure {

        // Public Members
        private ROL_Segment _roleGoal;
        /// <summary>
        /// Built from a list at the end of Parser, so it holds an empty array, not null, when no
        /// VAR lines appear.
        /// </summary>
        private VAR_Segment[] _varianceRole;

        public ROL_Segment roleGoal {
            get { return _roleGoal; }
            set { _roleGoal = value; }
        }

        public VAR_Segment[] varianceRole {
            get { return _varianceRole; }
            set { _varianceRole = value; }
        }
        // End Members

        #region "Constructors"
        public PPT_PCL_PATIENT_PATHWAY_GOAL_GOAL_ROLE_Structure()
            : base() { }

        /// <summary>
        /// Defaults to the standard HL7 delimiters: '|' for fields and '^', '~', '\\', '&amp;' for
        /// components, repetitions, escapes and subcomponents.
        /// </summary>
        public PPT_PCL_PATIENT_PATHWAY_GOAL_GOAL_ROLE_Structure(string[] segments)
           : this(segments, '|', new char[] { '^', '~', '\\', '&' })
        { }

        public PPT_PCL_PATIENT_PATHWAY_GOAL_GOAL_ROLE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }
        #endregion

        #region "Static Members"
        /// <summary>
        /// For [ROL, VAR, OBR] this fills roleGoal and one variance segment and leaves OBR unread.
        /// At least one line is required, and each line read must have three or more characters.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
            int segmentNumber = 0;
            string segmentName = segments[segmentNumber].Substring(0, 3);

            List<VAR_Segment> varianceRole = new List<VAR_Segment>();

            if (segmentName == "ROL") {
                roleGoal = new ROL_Segment(segments[segmentNumber++], fieldSeperator, encodingChars);
                segmentName = (segmentNumber < segments.Length) ? segments[segmentNumber].Substring(0, 3) : "";
            }

            // Also runs when the first line is VAR, leaving roleGoal null and still collecting the
            // variances.
            while (segmentName == "VAR") {
                varianceRole.Add(new VAR_Segment(segments[segmentNumber++], fieldSeperator, encodingChars)); 
                segmentName = (segmentNumber < segments.Length) ? segments[segmentNumber].Substring(0, 3) : "";
            }

            this.varianceRole = varianceRole.ToArray();
        }
        public static bool Contains(string str) {
            switch (str) {
                case ("ROL"): return true;
                case ("VAR"): return true;
                default: return false;
            }
        }

        /// <summary>
        /// ROL alone marks the start of a new goal-role group.
        /// </summary>
        public static bool StartOfStructure(string str) {
            switch (str) {
                case ("ROL"): return true;
                default: return false;
            }
        }

        #endregion

        protected override string StructureToString(char fieldSeperator, char[] encodingChars) {
            StringBuilder result = new StringBuilder();
            StringBuilder o = new StringBuilder();
            char segmentDelimiter = '\r';
            if (roleGoal != null) {
                result.Append(segmentDelimiter + roleGoal.ToString(fieldSeperator, encodingChars));
            }

            if (this.varianceRole != null && this.varianceRole.Count() > 0) {
                foreach(VAR_Segment item in this.varianceRole) {
                     o.Append(segmentDelimiter);
                     o.Append(item.ToString(fieldSeperator, encodingChars));
                }
                result.Append(o);
                o = new StringBuilder();
            }

            return result.ToString();
        }

    }
}
