/*
 * Parses a goal group: an optional GOL segment, any number of VAR segments, any number of nested
 * role-goal groups, and then any number of OBX segments. It serializes them back in that same
 * order. Simple segments are parsed in place. Segments for nested groups are gathered into string
 * buffers and handed to CQU_I19_GOAL_ROLE_GOAL_Structure, whose static Contains and
 * StartOfStructure decide where each nested group ends and the next begins. Contains here also
 * defers to that nested type, so an enclosing parser keeps role-goal segments inside this goal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
    public class CQU_I19_GOAL_Structure : Structure
    {
        private GOL_Segment _goal;
        public GOL_Segment goal { get { return _goal; } set { _goal = value; } }
        private VAR_Segment[] _varianceGoal;
        public VAR_Segment[] varianceGoal { get { return _varianceGoal; } set { _varianceGoal = value; } }
        private OBX_Segment[] _observationResult;
        public OBX_Segment[] observationResult { get { return _observationResult; } set { _observationResult = value; } }
        private CQU_I19_GOAL_ROLE_GOAL_Structure[] _roleGoal;
        public CQU_I19_GOAL_ROLE_GOAL_Structure[] roleGoal { get { return _roleGoal; } set { _roleGoal = value; } }
        
        public CQU_I19_GOAL_Structure() : base() { }

        public CQU_I19_GOAL_Structure(string[] segments) { StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' }); }

        public CQU_I19_GOAL_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { StructureParser(segments, fieldSeperator, encodingChars); }
        
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // An empty array or a first string under three characters throws here.
            string name = segments[i].Substring(0, 3);
            
            List<VAR_Segment> varianceGoalList = new List<VAR_Segment>();
            List<OBX_Segment> observationResultList = new List<OBX_Segment>();
            List<CQU_I19_GOAL_ROLE_GOAL_Structure> roleGoalList = new List<CQU_I19_GOAL_ROLE_GOAL_Structure>();
            
            #region GOL
            if (name == "GOL") {
                goal = new GOL_Segment(segments[i++], fieldSeperator, encodingChars);
                name = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            #endregion
            
            #region VAR
            // Consumes every consecutive VAR, where GOL is checked only once.
            while (name == "VAR") {
                varianceGoalList.Add(new VAR_Segment(segments[i++], fieldSeperator, encodingChars));
                name = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            #endregion
            
            #region ROLE_GOAL
            // Collects the run of consecutive segments the role-goal type claims and splits it
            // into one nested structure per StartOfStructure name. Suppose S is a start name and
            // the type also claims T. The run S, T, S, T then gives the buffers [S, T] and [S, T],
            // while a run T, S gives [T] and [S].
            if (CQU_I19_GOAL_ROLE_GOAL_Structure.Contains(name)) {
                List<string> tmpStructure = new List<string>();
                while (CQU_I19_GOAL_ROLE_GOAL_Structure.Contains(name)) {
                    // The count check keeps a start name at the head of the run from flushing an
                    // empty buffer.
                    if (CQU_I19_GOAL_ROLE_GOAL_Structure.StartOfStructure(name))
                        if (tmpStructure.Count > 0) {
                            roleGoalList.Add(new CQU_I19_GOAL_ROLE_GOAL_Structure(tmpStructure.ToArray(), fieldSeperator, encodingChars));
                            tmpStructure = new List<string>();
                        }

                    tmpStructure.Add(segments[i++]);
                    // At the last segment the loop breaks with the name empty, so the OBX step
                    // below matches nothing and no index past the end is read.
                    if (i < segments.Length) name = segments[i].Substring(0, 3);
                    else {
                        name = "";
                        break;
                    }
                }
                // The loop ran at least once because the outer check matched, so this final buffer
                // always holds at least one segment.
                roleGoalList.Add(new CQU_I19_GOAL_ROLE_GOAL_Structure(tmpStructure.ToArray(), fieldSeperator, encodingChars));
            }
            #endregion
            
            #region OBX
            // This is the last step, so any segment after the OBX run is left unparsed.
            while (name == "OBX") {
                observationResultList.Add(new OBX_Segment(segments[i++], fieldSeperator, encodingChars));
                name = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            #endregion
            
            // All three arrays are assigned even when empty, so after parsing none is null.
            varianceGoal = varianceGoalList.ToArray();
            observationResult = observationResultList.ToArray();
            roleGoal = roleGoalList.ToArray();
        }


        public static new bool Contains(string str) {
            if (str == "GOL") return true;
            if (str == "VAR") return true;
            if (str == "OBX") return true;
            // Names claimed by the nested role-goal type count as part of this goal too.
            if (CQU_I19_GOAL_ROLE_GOAL_Structure.Contains(str)) return true;
            return false;
        }
        
        public static bool StartOfStructure(string str) {
            // Only GOL opens a new goal group; VAR, OBX and role-goal segments continue the
            // current one.
            if (str == "GOL") return true;
            return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder builder = new StringBuilder();
            StringBuilder structureBuilder = new StringBuilder();
            char newLine = '\r';
            
            if (goal != null) builder.Append(newLine + goal.ToString(fieldSeperator, encodingChars));

            if (varianceGoal != null && varianceGoal.Count() != 0) {
                foreach(VAR_Segment seg in varianceGoal) {
                    structureBuilder.Append(newLine);
                    structureBuilder.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(structureBuilder);
                structureBuilder = new StringBuilder();
            }

            // Nested structures are appended without a carriage return here, unlike the VAR and
            // OBX segments, which each get one before their text.
            if (roleGoal != null && roleGoal.Count() != 0) {
                foreach(CQU_I19_GOAL_ROLE_GOAL_Structure seg in roleGoal) {
                    structureBuilder.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(structureBuilder);
                structureBuilder = new StringBuilder();
            }

            if (observationResult != null && observationResult.Count() != 0) {
                foreach(OBX_Segment seg in observationResult) {
                    structureBuilder.Append(newLine);
                    structureBuilder.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(structureBuilder);
                structureBuilder = new StringBuilder();
            }

            return builder.ToString();
        }

    }
}
