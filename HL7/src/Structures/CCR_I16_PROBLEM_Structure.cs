/*
 * Groups a problem record: an optional PRB, any VAR segments, any number of nested role-problem
 * groups, then any OBX. Parser consumes the segment strings in that order with one shared index.
 * For the nested part it uses CCR_I16_PROBLEM_ROLE_PROBLEM_Structure's static Contains and
 * StartOfStructure to test membership and group starts. Contains here also accepts every ID the
 * nested type accepts. StructureToString writes PRB, VAR, the nested groups and OBX in the same
 * order that parsing reads them.
 */
using System.Collections.Generic;
using HL7.Segments;
using System.Linq;

namespace HL7.Structures {

    public class CCR_I16_PROBLEM_Structure : Structure {

        // fields
        private PRB_Segment problemField;
        private VAR_Segment[] varianceProblemField;
        private OBX_Segment[] observationResultField;
        private CCR_I16_PROBLEM_ROLE_PROBLEM_Structure[] roleProblemField;

        // properties
        public PRB_Segment problem {
            get { return problemField; }
            set { problemField = value; }
        }
        public VAR_Segment[] varianceProblem {
            get { return varianceProblemField; }
            set { varianceProblemField = value; }
        }
        public OBX_Segment[] observationResult {
            get { return observationResultField; }
            set { observationResultField = value; }
        }
        public CCR_I16_PROBLEM_ROLE_PROBLEM_Structure[] roleProblem {
            get { return roleProblemField; }
            set { roleProblemField = value; }
        }

        // constructors
        public CCR_I16_PROBLEM_Structure () { }
        public CCR_I16_PROBLEM_Structure (string[] segments) {
            StructureParser (segments, '|', new char[] { '^', '~', '\\', '&' });
        }
        public CCR_I16_PROBLEM_Structure (string[] segments, char fieldSeperator, char[] encodingChars) {
            StructureParser (segments, fieldSeperator, encodingChars);
        }

        // methods
        protected override void Parser (string[] segments, char fieldSeperator, char[] encodingChars) {
            // segments must hold at least one string of three or more characters. The empty string
            // marks the end of input.
            int index = 0;
            string ID = segments[0].Substring (0, 3);
            List<VAR_Segment> varianceProblemList = new List<VAR_Segment> ();
            List<OBX_Segment> observationResultList = new List<OBX_Segment> ();
            List<CCR_I16_PROBLEM_ROLE_PROBLEM_Structure> roleProblemList = new List<CCR_I16_PROBLEM_ROLE_PROBLEM_Structure> ();
            if (ID == "PRB") {
                problem = new PRB_Segment (segments[index++], fieldSeperator, encodingChars);

                ID = index < segments.Length ? segments[index].Substring (0, 3) : "";
            }
            while (ID == "VAR") {
                varianceProblemList.Add (new VAR_Segment (segments[index++], fieldSeperator, encodingChars));

                ID = index < segments.Length ? segments[index].Substring (0, 3) : "";
            }
            // Consecutive role-problem segments are collected as raw strings and cut into groups,
            // and a start ID closes the current group if it holds anything. With S a start ID and
            // X another member, IDs S X S X yield two nested structures [S,X] and [S,X], while X S
            // X yields [X] and [S,X].
            if (CCR_I16_PROBLEM_ROLE_PROBLEM_Structure.Contains (ID)) {
                List<string> structureList = new List<string> ();
                while (CCR_I16_PROBLEM_ROLE_PROBLEM_Structure.Contains (ID)) {
                    if (CCR_I16_PROBLEM_ROLE_PROBLEM_Structure.StartOfStructure (ID) && structureList.Count > 0) {
                        roleProblemList.Add (new CCR_I16_PROBLEM_ROLE_PROBLEM_Structure (structureList.ToArray(), fieldSeperator, encodingChars));
                        structureList = new List<string> ();
                    }
                    structureList.Add (segments[index++]);
                    // When the input runs out, ID becomes empty and the loop exits, so the OBX
                    // loop below does nothing.
                    if (index < segments.Length) {
                        ID = segments[index].Substring (0, 3);
                    } else {
                        ID = "";
                        break;
                    }
                }
                // The last collected group is flushed here. It is never empty, because the outer
                // if guarantees at least one matching segment was added.
                roleProblemList.Add (new CCR_I16_PROBLEM_ROLE_PROBLEM_Structure (structureList.ToArray(), fieldSeperator, encodingChars));
            }
            while (ID == "OBX") {
                observationResultList.Add (new OBX_Segment (segments[index++], fieldSeperator, encodingChars));

                ID = index < segments.Length ? segments[index].Substring (0, 3) : "";
            }
            // After parsing, the three arrays are empty, not null, when nothing matched, while
            // problem stays null without a PRB.
            varianceProblem = varianceProblemList.ToArray ();
            observationResult = observationResultList.ToArray ();
            roleProblem = roleProblemList.ToArray ();
        }

        public static bool Contains (string str) {
            switch (str) {
                case "PRB":
                    return true;
                case "VAR":
                    return true;
                case "OBX":
                    return true;
                default:
                    // Falls through to the nested type, so every ID it accepts also counts as a
                    // member of this group.
                    if (CCR_I16_PROBLEM_ROLE_PROBLEM_Structure.Contains (str)) {
                        return true;
                    }
                    return false;
            }
        }
        public static bool StartOfStructure (string str) {
            switch (str) {
                // Only PRB opens a problem group, even though Parser treats PRB as optional.
                case "PRB":
                    return true;
                default:
                    return false;
            }
        }

        protected override string StructureToString (char fieldSeperator, char[] encodingChars) {
            System.Text.StringBuilder output = new System.Text.StringBuilder ();
            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder ();
            char cr = (char) HL7Constants.ASCII_CR;
            if (problem != null) {
                output.Append (cr + problem.ToString (fieldSeperator, encodingChars));
            }
            // strBuilder is reset after each group so that one group's segments are not written
            // again with the next group.
            if (varianceProblem != null && varianceProblem.Count () > 0) {
                foreach (VAR_Segment segment in varianceProblem) {
                    strBuilder.Append (cr);
                    strBuilder.Append (segment.ToString (fieldSeperator, encodingChars));
                }
                output.Append (strBuilder);
                strBuilder = new System.Text.StringBuilder ();
            }
            // Nested structures are appended through their own ToString with no carriage return
            // added here, unlike the plain segments around them.
            if (roleProblem != null && roleProblem.Count () > 0) {
                foreach (CCR_I16_PROBLEM_ROLE_PROBLEM_Structure structure in roleProblem) {
                    strBuilder.Append (structure.ToString (fieldSeperator, encodingChars));
                }
                output.Append (strBuilder);
                strBuilder = new System.Text.StringBuilder ();
            }
            if (observationResult != null && observationResult.Count () > 0) {
                foreach (OBX_Segment segment in observationResult) {
                    strBuilder.Append (cr);
                    strBuilder.Append (segment.ToString (fieldSeperator, encodingChars));
                }
                output.Append (strBuilder);
                strBuilder = new System.Text.StringBuilder ();
            }
            return output.ToString ();
        }

    }
}
