using System.Linq;
using System.Text;

namespace HL7.Structures
{
    /// <summary>
    /// CCI_I22_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure structure definition
    /// </summary>
    public class CCI_I22_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure : Structure
    {
        /// <summary>
        /// Both parts are optional and hold at most one segment each; null means the segment was
        /// absent from the parsed text.
        /// </summary>
        private HL7.Segments.ROL_Segment _roleGoalRole;
        private HL7.Segments.PRD_Segment _providerDataGoalRole;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CCI_I22_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure"/> class.
        /// </summary>
        public CCI_I22_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure()
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CCI_I22_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure"/> class.
        /// </summary>
        /// <param name="segments">The segments in the structure</param>
        public CCI_I22_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure(string[] segments)
        {
            // Uses the default field separator and encoding characters (component, repetition,
            // escape, subcomponent) when the message does not supply its own.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CCI_I22_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure"/> class.
        /// </summary>
        /// <param name="segments">The segments in the structure</param>
        /// <param name="fieldSeperator">The character the message uses to seperate fields</param>
        /// <param name="encodingChars">The encoding chars the message uses</param>
        public CCI_I22_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Use this overload when the message header declares non-default delimiters, so that
            // fields and components split on the right characters.
            StructureParser(segments, fieldSeperator, encodingChars);
        }
        
        /// <summary>
        /// The ROL roleGoalRole segment 
        /// </summary>
        public HL7.Segments.ROL_Segment roleGoalRole
        {
            get { return this._roleGoalRole; }
            set { this._roleGoalRole = value; }
        }
        
        /// <summary>
        /// The PRD providerDataGoalRole segment 
        /// </summary>
        public HL7.Segments.PRD_Segment providerDataGoalRole
        {
            get { return this._providerDataGoalRole; }
            set { this._providerDataGoalRole = value; }
        }
 
        /// <summary>
        /// Parses the specified segments, seperator, and encoding chars and sets the structure
        /// </summary>
        /// <param name="segments">The segments being passed</param>
        /// <param name="fieldSeperator">The field seperator used in this structure</param>
        /// <param name="encodingChars">The encoding characters used in this structure</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Index of the next unread segment. Each matched segment moves it forward by one, so
            // the parts must appear in the order ROL then PRD.
            int hasSegments = 0;
            // Every segment string must be at least three characters long, or Substring throws. An
            // empty array throws here as well.
            string segHeader = segments[hasSegments].Substring(0, 3);
            // ROL has no repetitions
            if (segHeader==@"ROL")
            {
                // The post-increment hands over the current segment and moves to the next one in
                // the same step.
                roleGoalRole = new HL7.Segments.ROL_Segment(segments[hasSegments++], fieldSeperator, encodingChars);
                // Past the last segment the header becomes an empty string, so no later check can
                // match and nothing reads beyond the array.
                segHeader = hasSegments < segments.Length ? segments[hasSegments].Substring(0, 3) : "";
            }
            // PRD has no repetitions
            if (segHeader==@"PRD")
            {
                // A PRD with no ROL before it is still read, because the ROL check simply falls
                // through.
                providerDataGoalRole = new HL7.Segments.PRD_Segment(segments[hasSegments++], fieldSeperator, encodingChars);
                // Any segments left after PRD are not consumed here.
                segHeader = hasSegments < segments.Length ? segments[hasSegments].Substring(0, 3) : "";
            }
        }
        
        /// <summary>
        /// Determines if the structures contains the specifies segment string
        /// </summary>
        /// <param name="str">The segment string to check</param>
        /// <returns>true or false letting the user know if that segment is contained in this structure</returns>
        public static bool Contains(string str)
        {
            // Lists every segment header this group may hold. The parent parser uses it to decide
            // how far the group runs.
            if (str==@"ROL")
            {
                return true;
            }
            else if (str==@"PRD")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        
        /// <summary>
        /// Determines if the segment string is the first in the structure
        /// </summary>
        /// <param name="str">The segment string to check</param>
        /// <returns>true or false letting the user know if that segment is the first in this structure</returns>
        public static bool StartOfStructure(string str)
        {
            // Only ROL opens a new group. When a parent gathers several groups, a ROL marks where
            // the next one begins; a PRD joins the current group.
            if (str==@"ROL")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        
        /// <summary>
        /// Converts the structure to a HL7 string
        /// </summary>
        /// <param name="fieldSeperator">The field seperator used in this structure</param>
        /// <param name="encodingChars">The encoding characters used in this structure</param>
        /// <returns>A string representing the structure</returns>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            System.Text.StringBuilder structure = new System.Text.StringBuilder();
            StringBuilder fieldsString = new System.Text.StringBuilder();
            // A carriage return goes before each segment, not after it. The output therefore
            // starts with a separator and has none at the end.
            char segEnd = (char)HL7Constants.ASCII_CR;
            // Null segments are skipped, so an empty structure gives an empty string.
            if (roleGoalRole!=null)
            {
                structure.Append(segEnd + roleGoalRole.ToString(fieldSeperator, encodingChars));
            }
            if (providerDataGoalRole!=null)
            {
                structure.Append(segEnd + providerDataGoalRole.ToString(fieldSeperator, encodingChars));
            }
            return structure.ToString();
        }
    }
}
