/*
 * Holds one goal group: an optional GOL segment, a run of VAR segments, zero or more nested
 * ROLE_GOAL groups and a run of OBX segments. Parser consumes the segment array with one shared
 * index in that order. It cuts the ROLE_GOAL run into separate groups wherever the nested type
 * reports a group start. Contains merges this group's own names with every name ROLE_GOAL accepts,
 * while StartOfStructure recognises only GOL. StructureToString writes the parts back in parse
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HL7.Segments;

namespace HL7.Structures
{
    /// <summary>
    /// CCU_I20_GOAL Structure
    /// </summary>
    public class CCU_I20_GOAL_Structure : Structure
    {
        private GOL_Segment _goal;
        private VAR_Segment[] _varianceGoal;
        private OBX_Segment[] _observationResult;
        /// <summary>
        /// After Parser this is an array of groups, each built from its own slice of the segment
        /// array. It is empty when no ROLE_GOAL name follows the VAR run.
        /// </summary>
        private CCU_I20_GOAL_ROLE_GOAL_Structure[] _roleGoal;
        /// <summary>
        /// get / set value of GOL
        /// </summary>
        public GOL_Segment goal
        {
            get { return this._goal; }
            set { this._goal = value; }
        }
        /// <summary>
        /// get / set value of VAR
        /// </summary>
        public VAR_Segment[] varianceGoal
        {
            get { return this._varianceGoal; }
            set { this._varianceGoal = value; }
        }
        /// <summary>
        /// get / set value of OBX
        /// </summary>
        public OBX_Segment[] observationResult
        {
            get { return this._observationResult; }
            set { this._observationResult = value; }
        }
        /// <summary>
        /// get / set value of ROLE_GOAL
        /// </summary>
        public CCU_I20_GOAL_ROLE_GOAL_Structure[] roleGoal
        {
            get { return this._roleGoal; }
            set { this._roleGoal = value; }
        }
        /// <summary>
        /// constructor
        /// </summary>
        public CCU_I20_GOAL_Structure() : base() { }
        /// <summary>
        /// constructor with message string
        /// </summary>
        public CCU_I20_GOAL_Structure(string[] segments) { StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' }); }
        public CCU_I20_GOAL_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { StructureParser(segments, fieldSeperator, encodingChars); }
        /// <summary>
        /// Structure parser
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // segments[0] must exist, and each segment read must be at least three characters
            // long, or indexing or Substring throws.
            int i = 0;
            string segmentName = segments[i].Substring(0, 3);
            List<VAR_Segment> tempvarianceGoal = new List<VAR_Segment>();
            List<OBX_Segment> tempobservationResult = new List<OBX_Segment>();
            List<CCU_I20_GOAL_ROLE_GOAL_Structure> temproleGoal = new List<CCU_I20_GOAL_ROLE_GOAL_Structure>();
            if (segmentName == "GOL")
            {
                this.goal = new GOL_Segment(segments[i++], fieldSeperator, encodingChars);
                segmentName = (i < segments.Length ? segments[i].Substring(0, 3) : "");
            }
            while (segmentName == "VAR")
            {
                tempvarianceGoal.Add(new VAR_Segment(segments[i++], fieldSeperator, encodingChars));
                segmentName = (i < segments.Length ? segments[i].Substring(0, 3) : "");
            }
            // Entered only when the name after GOL and VAR belongs to ROLE_GOAL; otherwise
            // roleGoal ends up empty and the OBX loop is tried directly.
            if (CCU_I20_GOAL_ROLE_GOAL_Structure.Contains(segmentName))
            {
                List<string> tempSegments = new List<string>();
                while (CCU_I20_GOAL_ROLE_GOAL_Structure.Contains(segmentName))
                {
                    // A start name closes the buffered group only when the buffer already holds
                    // something, so the run's first segment never produces an empty group. For
                    // example, with names S M S M where S starts a group, the second S flushes S
                    // M. The final flush after the loop then adds the second S M, giving two
                    // groups.
                    if (CCU_I20_GOAL_ROLE_GOAL_Structure.StartOfStructure(segmentName) && tempSegments.Count > 0)
                    {
                        temproleGoal.Add(new CCU_I20_GOAL_ROLE_GOAL_Structure(tempSegments.ToArray(), fieldSeperator, encodingChars));
                        tempSegments = new List<string>();
                    }
                    tempSegments.Add(segments[i++]);
                    if (i < segments.Length)
                        segmentName = segments[i].Substring(0, 3);
                    else
                    {
                        // Setting the name to empty before breaking keeps the OBX loop below from
                        // reading past the end of the array.
                        segmentName = "";
                        break;
                    }
                }
                // Flushes the last buffered group. The buffer holds at least one segment here
                // because the outer if guaranteed one pass through the loop.
                temproleGoal.Add(new CCU_I20_GOAL_ROLE_GOAL_Structure(tempSegments.ToArray(), fieldSeperator, encodingChars));
            }
            // OBX is read only after the ROLE_GOAL run; any later name that is not OBX ends the
            // parse and stays unread.
            while (segmentName == "OBX")
            {
                tempobservationResult.Add(new OBX_Segment(segments[i++], fieldSeperator, encodingChars));
                segmentName = (i < segments.Length ? segments[i].Substring(0, 3) : "");
            }
            this.varianceGoal = tempvarianceGoal.ToArray();
            this.observationResult = tempobservationResult.ToArray();
            this.roleGoal = temproleGoal.ToArray();
        }
        /// <summary>
        /// Because ROLE_GOAL's names count as part of this group, a parent collecting a goal's
        /// segments keeps them together with the GOL.
        /// </summary>
        public static bool Contains(string str)
        {
            if (str == "GOL")
                return true;
            else if (str == "VAR")
                return true;
            else if (str == "OBX")
                return true;
            else if (CCU_I20_GOAL_ROLE_GOAL_Structure.Contains(str))
                return true;
            else return false;
        }
        /// <summary>
        /// Only GOL marks a new goal group; a VAR, OBX or ROLE_GOAL segment alone continues the
        /// current one.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "GOL")
                return true;
            else return false;
        }
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            System.Text.StringBuilder str = new System.Text.StringBuilder();
            System.Text.StringBuilder tmpstr = new System.Text.StringBuilder();
            char cr = (char)HL7Constants.ASCII_CR;
            if (this.goal != null)
                str.Append(cr + this.goal.ToString(fieldSeperator, encodingChars));
            if (this.varianceGoal != null && this.varianceGoal.Count() != 0)
            {
                foreach(VAR_Segment i in this.varianceGoal)
                {
                    tmpstr.Append(cr);
                    tmpstr.Append(i.ToString(fieldSeperator, encodingChars));
                }
                str.Append(tmpstr);
                tmpstr = new System.Text.StringBuilder();
            }
            // Nested groups are appended without an added cr, unlike the plain segments around
            // them.
            if (this.roleGoal != null && this.roleGoal.Count() != 0)
            {
                foreach(CCU_I20_GOAL_ROLE_GOAL_Structure i in this.roleGoal)
                    tmpstr.Append(i.ToString(fieldSeperator, encodingChars));
                str.Append(tmpstr);
                tmpstr = new System.Text.StringBuilder();
            }
            if (this.observationResult != null && this.observationResult.Count() != 0)
            {
                foreach(OBX_Segment i in this.observationResult)
                {
                    tmpstr.Append(cr);
                    tmpstr.Append(i.ToString(fieldSeperator, encodingChars));
                }
                str.Append(tmpstr);
                tmpstr = new System.Text.StringBuilder();
            }
            return str.ToString();
        }    }
}
