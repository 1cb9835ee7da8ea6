/*
 * Represents one ROL segment followed by its VAR segments, built from segment strings and
 * serialised back to text. Parser reads the input from the start, taking an optional ROL into
 * roleGoal and then each following VAR into varianceRole. StructureToString writes them back in
 * that order. Contains answers true for ROL and VAR, and StartOfStructure only for ROL, so a
 * parent parser can cut a run of these segments into one instance per ROL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7;
using HL7.Interface;
using HL7.Datatypes;

namespace HL7.Structures
{
    /// <summary>
    /// Structures - PPV_PCA_PATIENT_GOAL_GOAL_ROLE
    /// </summary>
    public class PPV_PCA_PATIENT_GOAL_GOAL_ROLE_Structure : Structure
    {
        #region VariableDeclarations
        
        private ROL_Segment _roleGoal;
        /// <summary>
        /// This is an array once Parser finishes, and it is empty when no VAR comes after the ROL.
        /// </summary>
        private VAR_Segment[] _varianceRole;
        
        #endregion
        #region PropertyDefinitions

        /// <summary>
        /// Access to the ROL Segment
        /// </summary>
        public ROL_Segment roleGoal {
            get { return this._roleGoal; } 
            set { this._roleGoal = value; }
        }
        /// <summary>
        /// Access to the VAR Segment
        /// </summary>
        public VAR_Segment[] varianceRole {
            get { return this._varianceRole; } 
            set { this._varianceRole = value; }
        }
        #endregion
        #region Constructors
        public PPV_PCA_PATIENT_GOAL_GOAL_ROLE_Structure() 
        {

        }
        public PPV_PCA_PATIENT_GOAL_GOAL_ROLE_Structure(string[] segments)
        {
            // Supplies the standard HL7 delimiters when the caller gives none.
            this.StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }
        public PPV_PCA_PATIENT_GOAL_GOAL_ROLE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }
        #endregion	
        #region Methods
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
            int i = 0;
            // Throws if segments is empty or its first string is shorter than three characters,
            // since the ID is that string's first three characters.
            string currentID = segments[i].Substring(0, 3);
            List<VAR_Segment> varianceList = new List<VAR_Segment>();

            if (currentID == "ROL") {
           
                roleGoal = new ROL_Segment(segments[i++], fieldSeperator, encodingChars);
                // At the end of input the ID becomes empty, so the VAR loop does not index past
                // the array.
                currentID = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }
            // Takes VARs until another ID appears, and that segment and all after it are left
            // unread. Example: ROL, VAR, ROL keeps the first ROL and one VAR only.
            while (currentID == "VAR") {
           
                varianceList.Add(new VAR_Segment(segments[i++], fieldSeperator, encodingChars));
                currentID = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }
            varianceRole = varianceList.ToArray();
        }
        /// <summary>
        /// Checks if the Structure Contains the given SegmentID
        /// </summary>
        /// <param name="str">The Segment as String</param>
        /// <returns>Found or not</returns>
        public static bool Contains(string str) {
            if (str == "ROL") {
                return true;
            } else if (str == "VAR") {
                return true;
            } else {
                return false;
            }
        }
        /// <summary>
        /// Tells if the Segment is the beginning of the Structure
        /// </summary>
        /// <param name="str">The Segment as String</param>
        /// <returns>Start or not</returns>
        public static bool StartOfStructure(string str) {
            if (str == "ROL") {
                return true;
            } else {
                return false;
            }
        }
        protected override string StructureToString(char fieldSeperator, char[] encodingChars) {
            StringBuilder result = new StringBuilder();
            StringBuilder part = new StringBuilder();
            // Each segment gets a '\r' in front, so a ROL and one VAR give \rROL…\rVAR…, with no
            // break at the end.
            char sBR = '\r';
            if (this.roleGoal != null) {
                result.Append(sBR + this.roleGoal.ToString(fieldSeperator, encodingChars));
            }
            if (this.varianceRole != null && this.varianceRole.Count() != 0) {
                foreach (VAR_Segment segment in this.varianceRole) {
                    part.Append(sBR);
                    part.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                result.Append(part);
                part = new StringBuilder();
            }
            return result.ToString();
        }
        #endregion
    }
}
