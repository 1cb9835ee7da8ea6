/*
 * Holds one goal group of an HL7 message: an optional GOL segment, runs of NTE and VAR segments,
 * and then four kinds of nested groups. The constructors give the lines and delimiters to the base
 * StructureParser. The Parser override reads the lines once, front to back, in a fixed order. It
 * cuts each nested group's lines out of the input by asking that group's static Contains and
 * StartOfStructure, and builds one nested structure per slice. StructureToString writes everything
 * back in the same order. The static Contains also accepts every name the nested groups accept, so
 * one check covers the whole tree.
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
    /// Message Type PCL
    /// </summary>
    public class PPT_PCL_PATIENT_PATHWAY_GOAL_Structure : Structure
    {
        /// <summary>
        /// Left null when the first parsed line is not GOL.
        /// </summary>
        private GOL_Segment _detailGoal;
        /// <summary>
        /// Only NTE lines placed directly after GOL, and before any VAR, land here.
        /// </summary>
        private NTE_Segment[] _notesCommentsGoalComments;
        /// <summary>
        /// Holds the VAR lines that follow the notes; a VAR line belonging to a nested group is not
        /// taken here if an NTE or VAR run has already ended.
        /// </summary>
        private VAR_Segment[] _varianceGoal;
        /// <summary>
        /// Each element is built from a slice of consecutive lines that begins at a line its
        /// StartOfStructure accepts.
        /// </summary>
        private PPT_PCL_PATIENT_PATHWAY_GOAL_GOAL_ROLE_Structure[] _goalRole;
        private PPT_PCL_PATIENT_PATHWAY_GOAL_GOAL_OBSERVATION_Structure[] _goalObservation;
        /// <summary>
        /// Filled from the third nested-group pass in Parser, after the role and observation
        /// passes.
        /// </summary>
        private PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_Structure[] _problem1;
        /// <summary>
        /// Filled last, so its lines must follow all the other members in the input.
        /// </summary>
        private PPT_PCL_PATIENT_PATHWAY_GOAL_ORDER_Structure[] _order;

        ///GOL
        public GOL_Segment detailGoal
        {
            get
            {
                return _detailGoal;
            }
            set
            {
                _detailGoal = value;
            }
        }

        /// <summary>
        /// Repeating [0 - infinity] NTE
        /// </summary>
        public NTE_Segment[] notesCommentsGoalComments
        {
            get
            {
                return _notesCommentsGoalComments;
            }
            set
            {
                _notesCommentsGoalComments = value;
            }
        }

        /// <summary>
        /// Repeating [0 - infinity] VAR
        /// </summary>
        public VAR_Segment[] varianceGoal
        {
            get
            {
                return _varianceGoal;
            }
            set
            {
                _varianceGoal = value;
            }
        }

        /// <summary>
        /// Null after the default constructor; after Parser it is an array, possibly empty.
        /// </summary>
        public PPT_PCL_PATIENT_PATHWAY_GOAL_GOAL_ROLE_Structure[] goalRole
        {
            get
            {
                return _goalRole;
            }
            set
            {
                _goalRole = value;
            }
        }

        /// <summary>
        /// Null only before parsing; Parser stores an empty array when no matching lines are found.
        /// </summary>
        public PPT_PCL_PATIENT_PATHWAY_GOAL_GOAL_OBSERVATION_Structure[] goalObservation
        {
            get
            {
                return _goalObservation;
            }
            set
            {
                _goalObservation = value;
            }
        }

        /// <summary>
        /// Parsing fills this from the nested problem groups and leaves it empty when none match.
        /// </summary>
        public PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_Structure[] problem1
        {
            get
            {
                return _problem1;
            }
            set
            {
                _problem1 = value;
            }
        }

        /// <summary>
        /// Parser fills this from the nested order groups, the last ones it reads.
        /// </summary>
        public PPT_PCL_PATIENT_PATHWAY_GOAL_ORDER_Structure[] order
        {
            get
            {
                return _order;
            }
            set
            {
                _order = value;
            }
        }

        ///<summary>
        /// Default constructor
        ///</summary>
        public PPT_PCL_PATIENT_PATHWAY_GOAL_Structure()
            : base()
        {
            ///GOL
            _detailGoal = null;

            _notesCommentsGoalComments = null;

            _varianceGoal = null;

            // Null nested arrays are skipped by StructureToString, so a default instance produces
            // an empty string.
            _goalRole = null;

            _goalObservation = null;

            _problem1 = null;

            _order = null;
        }

        ///<summary>
        /// Constructor parses a string[] into the structure
        ///</summary>
        public PPT_PCL_PATIENT_PATHWAY_GOAL_Structure(string[] segments)
        {
            // Uses the standard HL7 delimiters: '|' for fields and '^', '~', '\\', '&' for
            // encoding.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        ///<summary>
        /// Constructor parses a string[] into the structure using the field/component seperator
        ///</summary>
        public PPT_PCL_PATIENT_PATHWAY_GOAL_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <param name="segments">String message lines</param>
        /// <param name="fieldSeperator">Seperator Character</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int currentSegment = 0;
            // An empty array, or a first line shorter than three characters, throws while the name
            // is read.
            string segName = segments[currentSegment].Substring(0, 3);
            ///GOL
            List<NTE_Segment> tempNotesCommentsGoalComments = new List<NTE_Segment>();
            List<VAR_Segment> tempVarianceGoal = new List<VAR_Segment>();
            List<PPT_PCL_PATIENT_PATHWAY_GOAL_GOAL_ROLE_Structure> tempGoalRole = new List<PPT_PCL_PATIENT_PATHWAY_GOAL_GOAL_ROLE_Structure>();
            List<PPT_PCL_PATIENT_PATHWAY_GOAL_GOAL_OBSERVATION_Structure> tempGoalObservation = new List<PPT_PCL_PATIENT_PATHWAY_GOAL_GOAL_OBSERVATION_Structure>();
            List<PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_Structure> tempProblem1 = new List<PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_Structure>();
            List<PPT_PCL_PATIENT_PATHWAY_GOAL_ORDER_Structure> tempOrder = new List<PPT_PCL_PATIENT_PATHWAY_GOAL_ORDER_Structure>();

            ///GOL
            if (segName == "GOL")
            {
                this.detailGoal = new GOL_Segment(segments[currentSegment], fieldSeperator, encodingChars); ++currentSegment;
                // After the last line the name becomes empty, and no loop or Contains check below
                // matches it.
                segName = currentSegment < segments.Length ? segments[currentSegment].Substring(0, 3) : "";
            }

            // NTE and VAR runs are read before any nested group, so a leading NTE or VAR after GOL
            // always belongs to this group.
            while (segName == "NTE")
            {
                tempNotesCommentsGoalComments.Add(new NTE_Segment(segments[currentSegment], fieldSeperator, encodingChars)); ++currentSegment;
                segName = currentSegment < segments.Length ? segments[currentSegment].Substring(0, 3) : "";
            }

            while (segName == "VAR")
            {
                tempVarianceGoal.Add(new VAR_Segment(segments[currentSegment], fieldSeperator, encodingChars)); ++currentSegment;
                segName = currentSegment < segments.Length ? segments[currentSegment].Substring(0, 3) : "";
            }

            // The check here and the loop below use the same test, so the first slice always holds
            // at least one line.
            if (PPT_PCL_PATIENT_PATHWAY_GOAL_GOAL_ROLE_Structure.Contains(segName))
            {
                List<string> structure = new List<string>();

                while (PPT_PCL_PATIENT_PATHWAY_GOAL_GOAL_ROLE_Structure.Contains(segName))
                {
                    // A new slice opens only at a starting name when lines are already collected.
                    // For example, with names X, Y, X, where X starts a group and Y is only
                    // contained, X and Y are collected, the second X flushes that pair as one
                    // group, and the final X becomes a second group.
                    if (PPT_PCL_PATIENT_PATHWAY_GOAL_GOAL_ROLE_Structure.StartOfStructure(segName) && structure.Count > 0)
                    {
                        tempGoalRole.Add(new PPT_PCL_PATIENT_PATHWAY_GOAL_GOAL_ROLE_Structure(structure.ToArray(), fieldSeperator, encodingChars));
                        structure = new List<string>();
                    }

                    // Lines are copied whole, so each nested structure parses its own slice with
                    // the same delimiters.
                    structure.Add(segments[currentSegment++]);
                    if (currentSegment < segments.Length)
                        segName = segments[currentSegment].Substring(0, 3);
                    else
                    {
                        segName = "";
                        // At the end of input the loop exits here, and the line below still adds
                        // the last slice.
                        break;
                    }
                }
                // Adds the last open slice; a slice that did not begin with a starting name still
                // becomes a group of its own.
                tempGoalRole.Add(new PPT_PCL_PATIENT_PATHWAY_GOAL_GOAL_ROLE_Structure(structure.ToArray(), fieldSeperator, encodingChars));
            }

            // Each nested kind is checked once, after the one before it, so a line matching an
            // earlier kind that appears here is not read by that earlier kind again.
            if (PPT_PCL_PATIENT_PATHWAY_GOAL_GOAL_OBSERVATION_Structure.Contains(segName))
            {
                List<string> structure = new List<string>();

                while (PPT_PCL_PATIENT_PATHWAY_GOAL_GOAL_OBSERVATION_Structure.Contains(segName))
                {
                    // The same slicing rule as for the role groups applies, using this group's own
                    // start name.
                    if (PPT_PCL_PATIENT_PATHWAY_GOAL_GOAL_OBSERVATION_Structure.StartOfStructure(segName) && structure.Count > 0)
                    {
                        tempGoalObservation.Add(new PPT_PCL_PATIENT_PATHWAY_GOAL_GOAL_OBSERVATION_Structure(structure.ToArray(), fieldSeperator, encodingChars));
                        structure = new List<string>();
                    }

                    structure.Add(segments[currentSegment++]);
                    if (currentSegment < segments.Length)
                        segName = segments[currentSegment].Substring(0, 3);
                    else
                    {
                        segName = "";
                        // The empty name also makes the problem and order checks below fail, so
                        // parsing ends.
                        break;
                    }
                }
                // Adds the final slice that was collected when the loop stopped.
                tempGoalObservation.Add(new PPT_PCL_PATIENT_PATHWAY_GOAL_GOAL_OBSERVATION_Structure(structure.ToArray(), fieldSeperator, encodingChars));
            }

            // Reached only once the observation lines are exhausted; problem groups must follow
            // them in the input.
            if (PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_Structure.Contains(segName))
            {
                List<string> structure = new List<string>();

                while (PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_Structure.Contains(segName))
                {
                    // A starting name flushes the lines collected so far into one problem group.
                    if (PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_Structure.StartOfStructure(segName) && structure.Count > 0)
                    {
                        tempProblem1.Add(new PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_Structure(structure.ToArray(), fieldSeperator, encodingChars));
                        structure = new List<string>();
                    }

                    structure.Add(segments[currentSegment++]);
                    if (currentSegment < segments.Length)
                        segName = segments[currentSegment].Substring(0, 3);
                    else
                    {
                        segName = "";
                        break;
                    }
                }
                // Adds the trailing slice, which holds at least one line.
                tempProblem1.Add(new PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_Structure(structure.ToArray(), fieldSeperator, encodingChars));
            }

            // Lines matching none of the checks, or coming after the order groups, are left
            // unread.
            if (PPT_PCL_PATIENT_PATHWAY_GOAL_ORDER_Structure.Contains(segName))
            {
                List<string> structure = new List<string>();

                while (PPT_PCL_PATIENT_PATHWAY_GOAL_ORDER_Structure.Contains(segName))
                {
                    // Each starting name after the first closes the previous order group.
                    if (PPT_PCL_PATIENT_PATHWAY_GOAL_ORDER_Structure.StartOfStructure(segName) && structure.Count > 0)
                    {
                        tempOrder.Add(new PPT_PCL_PATIENT_PATHWAY_GOAL_ORDER_Structure(structure.ToArray(), fieldSeperator, encodingChars));
                        structure = new List<string>();
                    }

                    structure.Add(segments[currentSegment++]);
                    if (currentSegment < segments.Length)
                        segName = segments[currentSegment].Substring(0, 3);
                    else
                    {
                        segName = "";
                        break;
                    }
                }
                // Adds the trailing order slice.
                tempOrder.Add(new PPT_PCL_PATIENT_PATHWAY_GOAL_ORDER_Structure(structure.ToArray(), fieldSeperator, encodingChars));
            }

            // Every list is stored even when empty, so a parsed instance has no null arrays.
            this.notesCommentsGoalComments = tempNotesCommentsGoalComments.ToArray();
            this.varianceGoal = tempVarianceGoal.ToArray();
            this.goalRole = tempGoalRole.ToArray();
            this.goalObservation = tempGoalObservation.ToArray();
            this.problem1 = tempProblem1.ToArray();
            this.order = tempOrder.ToArray();

        }

        public static bool Contains(string str)
        {
            if (str == "GOL")
                return true;
            if (str == "NTE")
                return true;
            if (str == "VAR")
                return true;

            // Delegating to each nested Contains lets this method accept every name from the whole
            // nested tree, not only GOL, NTE and VAR.
            if (PPT_PCL_PATIENT_PATHWAY_GOAL_GOAL_ROLE_Structure.Contains(str))
                return true;

            if (PPT_PCL_PATIENT_PATHWAY_GOAL_GOAL_OBSERVATION_Structure.Contains(str))
                return true;

            if (PPT_PCL_PATIENT_PATHWAY_GOAL_PROBLEM_Structure.Contains(str))
                return true;

            if (PPT_PCL_PATIENT_PATHWAY_GOAL_ORDER_Structure.Contains(str))
                return true;

            return false;
        }

        public static bool StartOfStructure(string str)
        {
            // Only GOL opens a new goal group; nested names do not.
            if (str == "GOL")
                return true;

            return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder tempSB = new StringBuilder();
            // A carriage return is added before each segment owned directly by this group.
            char c = '\r';

            if (detailGoal != null) sb.Append(c + this.detailGoal.ToString(fieldSeperator, encodingChars));

            if (this.notesCommentsGoalComments != null && this.notesCommentsGoalComments.Count() != 0)
            {
                foreach (var temp in notesCommentsGoalComments)
                {
                    tempSB.Append(c); tempSB.Append(temp.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(tempSB); tempSB = new StringBuilder();
            }

            if (this.varianceGoal != null && this.varianceGoal.Count() != 0)
            {
                foreach (var temp in varianceGoal)
                {
                    tempSB.Append(c); tempSB.Append(temp.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(tempSB); tempSB = new StringBuilder();
            }

            if (this.goalRole != null && this.goalRole.Count() != 0)
            {
                foreach (var temp in goalRole)
                {
                    // No carriage return is added before nested groups; each one's text is
                    // appended exactly as its ToString returns it.
                    tempSB.Append(temp.ToString(fieldSeperator, encodingChars));
                }
                // The buffer is reset after each block, so the next block starts empty.
                sb.Append(tempSB); tempSB = new StringBuilder();
            }

            if (this.goalObservation != null && this.goalObservation.Count() != 0)
            {
                foreach (var temp in goalObservation)
                {
                    tempSB.Append(temp.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(tempSB); tempSB = new StringBuilder();
            }

            if (this.problem1 != null && this.problem1.Count() != 0)
            {
                foreach (var temp in problem1)
                {
                    tempSB.Append(temp.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(tempSB); tempSB = new StringBuilder();
            }

            // Order groups are written last, the same position Parser reads them from.
            if (this.order != null && this.order.Count() != 0)
            {
                foreach (var temp in order)
                {
                    tempSB.Append(temp.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(tempSB); tempSB = new StringBuilder();
            }

            // The result is empty when every member is null or empty.
            return sb.ToString();
        }

    }
}
