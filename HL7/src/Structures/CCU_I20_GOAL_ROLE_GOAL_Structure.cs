/*
 * Holds a goal role group: a nested role object followed by any number of VAR segments. Parser
 * first collects the leading lines that CCU_I20_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure accepts
 * and passes them to that structure's constructor. It then reads the consecutive VAR lines into an
 * array. Contains and StartOfStructure delegate to the nested structure, so an enclosing parser
 * can gather these groups and split them into repeats. StructureToString writes the nested object
 * before the variance segments, in the same order they are parsed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Fields;
using HL7.Fields.Fields;
using HL7.Segments;
using HL7.Parser;

namespace HL7.Structures
{
    public class CCU_I20_GOAL_ROLE_GOAL_Structure : Structure
    {
        //Private Variables
        private global::HL7.Segments.VAR_Segment[] _varianceGoalRole;
        private CCU_I20_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure _roleGoalObject;

        //Public Properties
        /// <summary>CCU_I20_GOAL_ROLE.VARIANCE_GOAL_ROLE Property<para/>
        /// HL7 Definition: Variance Segment</summary>
        public global::HL7.Segments.VAR_Segment[] varianceGoalRole
        {
            get { return this._varianceGoalRole; }
            set { this._varianceGoalRole = value; }
        }

        /// <summary>CCU_I20_GOAL_ROLE_GOAL.ROLE_GOAL_OBJECT Property</summary>
        public CCU_I20_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure roleGoalObject
        {
            get { return this._roleGoalObject; }
            set { this._roleGoalObject = value; }
        }

        //Constructors
        public CCU_I20_GOAL_ROLE_GOAL_Structure() : base() { }
        public CCU_I20_GOAL_ROLE_GOAL_Structure(string[] segments) { StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' }); }
        public CCU_I20_GOAL_ROLE_GOAL_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { StructureParser(segments, fieldSeperator, encodingChars); }

        //Methods
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // A line shorter than three characters, or an empty array, throws before any slot is
            // tried.
            string segmentName = segments[i].Substring(0, 3);
            List<global::HL7.Segments.VAR_Segment> varianceGoalRoleList = new List<global::HL7.Segments.VAR_Segment>();

            if (CCU_I20_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure.Contains(segmentName))
            {
                List<string> itemSegments = new List<string>();
                // Lines are gathered for as long as the nested structure claims their name, so all
                // consecutive role-object lines go into one nested structure and are not split
                // into repeats.
                while (CCU_I20_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure.Contains(segmentName))
                {
                    itemSegments.Add(segments[i++]);
                    // At the end of the array the name is cleared and the loop is left explicitly,
                    // so segments[i] is never read past its last index.
                    if (i < segments.Length) { segmentName = segments[i].Substring(0, 3); }
                    else { segmentName = ""; break; }
                }
                this.roleGoalObject = new CCU_I20_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure(itemSegments.ToArray(), fieldSeperator, encodingChars);
            }
            // Only the VAR lines that follow the nested object are collected, and the first name
            // other than VAR ends parsing. For example, an object followed by VAR, VAR gives a
            // varianceGoalRole array of length 2.
            while (segmentName == "VAR") { varianceGoalRoleList.Add(new global::HL7.Segments.VAR_Segment(segments[i++], fieldSeperator, encodingChars)); segmentName = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            // The array is assigned on every parse and is empty rather than null when no VAR line
            // was read; only the default constructor leaves it null.
            this.varianceGoalRole = varianceGoalRoleList.ToArray();
        }

        public static bool Contains(string str)
        {
            if (str == "VAR") { return true; }
            else if (CCU_I20_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure.Contains(str)) { return true; }
            else { return false; }
        }

        public static bool StartOfStructure(string str)
        {
            // A group can begin only where the nested role object begins; a VAR line counts under
            // Contains but never opens a new repeat.
            if (CCU_I20_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure.StartOfStructure(str)) { return true; }
            else { return false; }
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder str = new StringBuilder();
            StringBuilder group = new StringBuilder();
            char terminator = '\r';

            // No terminator is added before the nested object's text, while each VAR segment below
            // gets its own leading carriage return.
            if (roleGoalObject != null) { str.Append(roleGoalObject.ToString(fieldSeperator, encodingChars)); }
            if (varianceGoalRole != null && varianceGoalRole.Count() != 0)
            {
                foreach (var seg in varianceGoalRole) { group.Append(terminator); group.Append(seg.ToString(fieldSeperator, encodingChars)); }
                str.Append(group);
                group = new StringBuilder();
            }
            return str.ToString();
        }
    }
}
