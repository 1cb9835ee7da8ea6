using System.Linq;
using System.Text;

using HL7.Segments;
using HL7.DataTypes;

namespace HL7.Structures
{
    /// <summary>
    /// Holds one ROL segment and an optional PRD segment after it. Each appears at most once.
    /// </summary>
    public class CQU_I19_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT_Structure : Structure
    {
        private ROL_Segment _roleProblemRole;
        public ROL_Segment roleProblemRole
        {
            get { return this._roleProblemRole; }
            set { this._roleProblemRole = value; }
        }

        private PRD_Segment _providerDataProblemRole;
        public PRD_Segment providerDataProblemRole
        {
            get { return this._providerDataProblemRole; }
            set { this._providerDataProblemRole = value; }
        }

        /// <summary>
        /// New Structure
        /// </summary>
        public CQU_I19_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT_Structure()
        {

        }

        /// <summary>
        /// New Structure taking in string of hl7 structure assuming default delimiters.
        /// </summary>
        /// <param name="segments">string array contains hl7 structure including segment ends</param>
        public CQU_I19_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT_Structure(string[] segments)
        {
            // Default delimiters, in order: field '|', component '^', repetition '~', escape '\\',
            // subcomponent '&'.
            this.StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// New Structure taking in string of hl7 structure, the field delimiter and encoding characters
        /// </summary>
        /// <param name="segments">string array contains hl7 structure including segment ends</param>
        /// <param name="fieldSeperator">the character thats seperating the fields</param>
        /// <param name="encodingChars">array of encoding characters 0=component, 1= repticion, 2=escape, 3=subcomponent</param>
        public CQU_I19_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Parsers the structure. Called by constructor.
        /// </summary>
        /// <param name="segments">string array contains hl7 structure including segment ends</param>
        /// <param name="fieldSeperator">the character thats seperating the fields</param>
        /// <param name="encodingChars">array of encoding characters 0=component, 1= repticion, 2=escape, 3=subcomponent</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int counter = 0;
            // Every segment string needs at least three characters, and the array must not be
            // empty, or this line throws.
            string segName = segments[counter].Substring(0, 3);

            // ROL is optional here, even though StartOfStructure needs ROL to begin the group.
            if (segName == "ROL")
            {
                this.roleProblemRole = new ROL_Segment(segments[counter++], fieldSeperator, encodingChars);
                if (counter < segments.Length) segName = segments[counter].Substring(0, 3);
                else segName = "";
            }

            // PRD is read only once. A second PRD, or any later segment, is silently dropped.
            if (segName == "PRD")
            {
                this.providerDataProblemRole = new PRD_Segment(segments[counter++], fieldSeperator, encodingChars);
                if (counter < segments.Length) segName = segments[counter].Substring(0, 3);
                else segName = "";
            }
        }

        /// <summary>
        /// Tests if the segment structure contains the segment type
        /// </summary>
        /// <param name="str">HL7 Segment Name (e.g. "OBR")</param>
        /// <returns>returns if the segment name is contained with the structure</returns>
        public static bool Contains(string str)
        {
            // Tells the enclosing parser which segment names it should pass into this group.
            if (str == "ROL") return true;
            else if (str == "PRD") return true;
            else return false;
        }

        /// <summary>
        /// Tests if the Structure starts with the segment type
        /// </summary>
        /// <param name="str">HL7 Segment Name (e.g. "OBR")</param>
        /// <returns>returns if the segment name is the start of the structure</returns>
        public static bool StartOfStructure(string str)
        {
            // A new group starts only at ROL. A PRD without a ROL before it stays in the group
            // already open.
            if (str == "ROL") return true;
            else return false;
        }

        /// <summary>
        /// Returns structure in string format. Includes all segments defined for this structure
        /// </summary>
        /// <param name="fieldSeperator">the character thats seperating the fields</param>
        /// <param name="encodingChars">array of encoding characters 0=component, 1= repticion, 2=escape, 3=subcomponent</param>
        /// <returns>a string of the structures represention of HL7</returns>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder messageString = new StringBuilder();
            StringBuilder returnString = new StringBuilder();
            // Carriage return (13) goes before each segment, which gives a leading terminator and
            // no trailing one.
            char segTerm = (char)HL7Constants.ASCII_CR;

            // Segments that are null are left out entirely. No empty placeholder segment is
            // written for them.
            if (roleProblemRole != null)
            {
                messageString.Append(segTerm + roleProblemRole.ToString(fieldSeperator, encodingChars));
            }
            if (providerDataProblemRole != null)
            {
                messageString.Append(segTerm + providerDataProblemRole.ToString(fieldSeperator, encodingChars));
            }
            return messageString.ToString();
        }
    }
}
