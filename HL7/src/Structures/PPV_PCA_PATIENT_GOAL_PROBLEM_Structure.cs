/*
 * Holds one PRB segment with its NTE and VAR segments and two lists of nested child structures,
 * parsed from segment strings and written back as text. Parser reads the strings once, from the
 * first onward, in a fixed order: an optional PRB, then NTEs, then VARs, then a run of role-child
 * segments, then a run of observation-child segments. Each run is split wherever the child's
 * StartOfStructure accepts an ID, and each slice goes to a new child's constructor.
 * StructureToString writes everything back in the same order, and the static Contains and
 * StartOfStructure let a parent group this structure the same way.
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
    /// Structures - PPV_PCA_PATIENT_GOAL_PROBLEM
    /// </summary>
    public class PPV_PCA_PATIENT_GOAL_PROBLEM_Structure : Structure
    {
        #region VariableDeclarations
        
        private PRB_Segment _detailProblem;
        private NTE_Segment[] _notesCommentsProblemComments;
        private VAR_Segment[] _varianceProblem;
        /// <summary>
        /// Holds one instance per role group found in the input, and is an empty array after
        /// parsing when there are none.
        /// </summary>
        private PPV_PCA_PATIENT_GOAL_PROBLEM_PROBLEM_ROLE_Structure[] _problemRole;
        private PPV_PCA_PATIENT_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure[] _problemObservation;
        
        #endregion
        #region PropertyDefinitions

        /// <summary>
        /// Access to the PRB Segment
        /// </summary>
        public PRB_Segment detailProblem {
            get { return this._detailProblem; } 
            set { this._detailProblem = value; }
        }
        /// <summary>
        /// Access to the NTE Segment
        /// </summary>
        public NTE_Segment[] notesCommentsProblemComments {
            get { return this._notesCommentsProblemComments; } 
            set { this._notesCommentsProblemComments = value; }
        }
        /// <summary>
        /// Access to the VAR Segment
        /// </summary>
        public VAR_Segment[] varianceProblem {
            get { return this._varianceProblem; } 
            set { this._varianceProblem = value; }
        }
        /// <summary>
        /// Access to the PPV_PCA_PATIENT_GOAL_PROBLEM_PROBLEM_ROLE Structure
        /// </summary>
        public PPV_PCA_PATIENT_GOAL_PROBLEM_PROBLEM_ROLE_Structure[] problemRole {
            get { return this._problemRole; } 
            set { this._problemRole = value; }
        }
        /// <summary>
        /// Access to the PPV_PCA_PATIENT_GOAL_PROBLEM_PROBLEM_OBSERVATION Structure
        /// </summary>
        public PPV_PCA_PATIENT_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure[] problemObservation {
            get { return this._problemObservation; } 
            set { this._problemObservation = value; }
        }
        #endregion
        #region Constructors
        public PPV_PCA_PATIENT_GOAL_PROBLEM_Structure() 
        {

        }
        public PPV_PCA_PATIENT_GOAL_PROBLEM_Structure(string[] segments)
        {
            // Defaults to '|' for fields and '^', '~', '\\', '&' for components, repetitions,
            // escapes and subcomponents.
            this.StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }
        public PPV_PCA_PATIENT_GOAL_PROBLEM_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }
        #endregion	
        #region Methods
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
            int i = 0;
            // The first three characters of the first string are its ID; an empty array, or a
            // string shorter than that, throws.
            string currentID = segments[i].Substring(0, 3);
            // Each list gathers one part of the group and is copied into its property once all
            // strings have been read.
            List<NTE_Segment> noteList = new List<NTE_Segment>();
            List<VAR_Segment> varianceList = new List<VAR_Segment>();
            List<PPV_PCA_PATIENT_GOAL_PROBLEM_PROBLEM_ROLE_Structure> roleList = new List<PPV_PCA_PATIENT_GOAL_PROBLEM_PROBLEM_ROLE_Structure>();
            List<PPV_PCA_PATIENT_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure> observationList = new List<PPV_PCA_PATIENT_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure>();

            if (currentID == "PRB") {
           
                _detailProblem = new PRB_Segment(segments[i++], fieldSeperator, encodingChars);
                currentID = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }
            // NTEs are read only before VARs, so an NTE that comes after a VAR is passed on to the
            // child checks below.
            while (currentID == "NTE") {
           
                noteList.Add(new NTE_Segment(segments[i++], fieldSeperator, encodingChars));
                currentID = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }
            while (currentID == "VAR") {
           
                varianceList.Add(new VAR_Segment(segments[i++], fieldSeperator, encodingChars));
                currentID = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }
            // Role children are read before observation children. If observation segments come
            // first, this block is skipped and any role segments after them are left unread.
            if (PPV_PCA_PATIENT_GOAL_PROBLEM_PROBLEM_ROLE_Structure.Contains(currentID)) {
           
                List<string> structureSegments = new List<string>();
                while (PPV_PCA_PATIENT_GOAL_PROBLEM_PROBLEM_ROLE_Structure.Contains(currentID)) {
                    // A start ID closes the pending group and begins a new one, but not while
                    // nothing is pending, so the first segment of the run never produces an empty
                    // child. Example: if the child starts on S and also contains X, the run S, X,
                    // S, X yields two children of two strings each.
                    if (PPV_PCA_PATIENT_GOAL_PROBLEM_PROBLEM_ROLE_Structure.StartOfStructure(currentID) && structureSegments.Count > 0) {
                        roleList.Add(new PPV_PCA_PATIENT_GOAL_PROBLEM_PROBLEM_ROLE_Structure(structureSegments.ToArray(), fieldSeperator, encodingChars));
                        structureSegments = new List<string>();
                    }
                    structureSegments.Add(segments[i++]);
                    // At the end of input the loop exits at once with an empty ID, and the pending
                    // group is still built below.
                    if (i < segments.Length) {
                        currentID = segments[i].Substring(0, 3);
                    } else {
                        currentID = "";
                        break;
                    }
                }
                // Builds the last pending group, which is never empty here because the loop always
                // adds at least one string.
                roleList.Add(new PPV_PCA_PATIENT_GOAL_PROBLEM_PROBLEM_ROLE_Structure(structureSegments.ToArray(), fieldSeperator, encodingChars));
           
            }
            // Uses the same grouping as above with the observation child's Contains and
            // StartOfStructure. Both blocks share the index i, so this one starts where the role
            // run ended.
            if (PPV_PCA_PATIENT_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure.Contains(currentID)) {
           
                List<string> structureSegments = new List<string>();
                while (PPV_PCA_PATIENT_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure.Contains(currentID)) {
                    if (PPV_PCA_PATIENT_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure.StartOfStructure(currentID) && structureSegments.Count > 0) {
                        observationList.Add(new PPV_PCA_PATIENT_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure(structureSegments.ToArray(), fieldSeperator, encodingChars));
                        structureSegments = new List<string>();
                    }
                    structureSegments.Add(segments[i++]);
                    if (i < segments.Length) {
                        currentID = segments[i].Substring(0, 3);
                    } else {
                        currentID = "";
                        break;
                    }
                }
                observationList.Add(new PPV_PCA_PATIENT_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure(structureSegments.ToArray(), fieldSeperator, encodingChars));
           
            }
            // The lists become arrays only now, so every collection property is non-null after a
            // completed parse, even when nothing was found.
            notesCommentsProblemComments = noteList.ToArray();
            varianceProblem = varianceList.ToArray();
            problemRole = roleList.ToArray();
            problemObservation = observationList.ToArray();
        }
        /// <summary>
        /// Checks if the Structure Contains the given SegmentID
        /// </summary>
        /// <param name="str">The Segment as String</param>
        /// <returns>Found or not</returns>
        public static bool Contains(string str) {
            // Also true for any ID a child structure accepts, so a parent collecting this group's
            // segments keeps the nested role and observation segments inside it.
            if (str == "PRB") {
                return true;
            } else if (str == "NTE") {
                return true;
            } else if (str == "VAR") {
                return true;
            } else if (PPV_PCA_PATIENT_GOAL_PROBLEM_PROBLEM_ROLE_Structure.Contains(str)) {
                return true;
            } else if (PPV_PCA_PATIENT_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure.Contains(str)) {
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
            // Only PRB opens a new instance. If segments reach Parser without a leading PRB,
            // detailProblem stays null and parsing goes on with the later parts.
            if (str == "PRB") {
                return true;
            } else {
                return false;
            }
        }
        protected override string StructureToString(char fieldSeperator, char[] encodingChars) {
            StringBuilder result = new StringBuilder();
            StringBuilder part = new StringBuilder();
            // Segments are written with a '\r' before each one, in Parser's order: PRB, NTEs,
            // VARs, then the children.
            char sBR = '\r';
            if (this.detailProblem != null) {
                result.Append(sBR + this.detailProblem.ToString(fieldSeperator, encodingChars));
            }
            if (this.notesCommentsProblemComments != null && this.notesCommentsProblemComments.Count() != 0) {
                foreach (NTE_Segment segment in this.notesCommentsProblemComments) {
                    part.Append(sBR);
                    part.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                result.Append(part);
                part = new StringBuilder();
            }
            if (this.varianceProblem != null && this.varianceProblem.Count() != 0) {
                foreach (VAR_Segment segment in this.varianceProblem) {
                    part.Append(sBR);
                    part.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                result.Append(part);
                part = new StringBuilder();
            }
            // Child structures are appended exactly as their ToString returns them, with no '\r'
            // added here, unlike the segments above.
            if (this.problemRole != null && this.problemRole.Count() != 0) {
                foreach (PPV_PCA_PATIENT_GOAL_PROBLEM_PROBLEM_ROLE_Structure segment in this.problemRole) {
                    part.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                result.Append(part);
                part = new StringBuilder();
            }
            if (this.problemObservation != null && this.problemObservation.Count() != 0) {
                foreach (PPV_PCA_PATIENT_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure segment in this.problemObservation) {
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
