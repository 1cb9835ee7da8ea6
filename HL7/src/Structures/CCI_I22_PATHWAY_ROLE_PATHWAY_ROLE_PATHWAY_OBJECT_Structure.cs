using System.Linq;
using System.Text;

using HL7.Segments;
using HL7.DataTypes;

namespace HL7.Structures
{
    /// <summary>
    /// One ROL segment with an optional PRD segment after it. Each is read at most once.
    /// </summary>
    public class CCI_I22_PATHWAY_ROLE_PATHWAY_ROLE_PATHWAY_OBJECT_Structure : Structure
    {
        private ROL_Segment _rolePathwayRole;
        public ROL_Segment rolePathwayRole
        {
            get { return this._rolePathwayRole; }
            set { this._rolePathwayRole = value; }
        }

        private PRD_Segment _providerDataPathwayRole;
        public PRD_Segment providerDataPathwayRole
        {
            get { return this._providerDataPathwayRole; }
            set { this._providerDataPathwayRole = value; }
        }

        /// <summary>
        /// New Structure
        /// </summary>
        public CCI_I22_PATHWAY_ROLE_PATHWAY_ROLE_PATHWAY_OBJECT_Structure()
        {

        }

        /// <summary>
        /// New Structure taking in string of hl7 structure assuming default delimiters.
        /// </summary>
        /// <param name="segments">string array contains hl7 structure including segment ends</param>
        public CCI_I22_PATHWAY_ROLE_PATHWAY_ROLE_PATHWAY_OBJECT_Structure(string[] segments)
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
        public CCI_I22_PATHWAY_ROLE_PATHWAY_ROLE_PATHWAY_OBJECT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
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
            // Throws on an empty array or a segment shorter than three characters.
            string segName = segments[counter].Substring(0, 3);

            // If the group does not start with ROL, rolePathwayRole stays null and only PRD is
            // checked.
            if (segName == "ROL")
            {
                this.rolePathwayRole = new ROL_Segment(segments[counter++], fieldSeperator, encodingChars);
                if (counter < segments.Length) segName = segments[counter].Substring(0, 3);
                else segName = "";
            }

            // Only one PRD is taken. Any segments after it are ignored.
            if (segName == "PRD")
            {
                this.providerDataPathwayRole = new PRD_Segment(segments[counter++], fieldSeperator, encodingChars);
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
            // Must match the names the parser reads, so that the parent sends every one of them
            // here.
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
            // Only ROL begins a new group. A PRD on its own continues the current group.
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
            // Carriage return (13) goes before each segment: a leading terminator and no trailing
            // one.
            char segTerm = (char)HL7Constants.ASCII_CR;

            // Null segments are skipped and nothing is written in their place.
            if (rolePathwayRole != null)
            {
                messageString.Append(segTerm + rolePathwayRole.ToString(fieldSeperator, encodingChars));
            }
            if (providerDataPathwayRole != null)
            {
                messageString.Append(segTerm + providerDataPathwayRole.ToString(fieldSeperator, encodingChars));
            }
            return messageString.ToString();
        }
    }
}
