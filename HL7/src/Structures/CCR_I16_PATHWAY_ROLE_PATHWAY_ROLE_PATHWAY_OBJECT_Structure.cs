/*
 * Holds one role group: a ROL segment followed by an optional PRD segment, read from raw segment
 * lines and written back out. The constructors pass the lines to StructureParser from the
 * Structure base class, using HL7's standard delimiters when none are given. The Parser override
 * fills the two properties by comparing the first three characters of each line. The static
 * Contains and StartOfStructure checks let an enclosing parser decide which lines belong here and
 * where a new repeat begins.
 */
using System.Linq;
using System.Text;
using HL7.Fields;
using HL7.Fields.Fields;
using HL7.Segments;
using HL7.Parser;

namespace HL7.Structures
{
    public class CCR_I16_PATHWAY_ROLE_PATHWAY_ROLE_PATHWAY_OBJECT_Structure : Structure
    {
        //Private Variables
        private global::HL7.Segments.ROL_Segment _rolePathwayRole;
        private global::HL7.Segments.PRD_Segment _providerDataPathwayRole;

        //Public Properties
        /// <summary>CCR_I16_PATHWAY_ROLE_PATHWAY_ROLE.ROLE_PATHWAY_ROLE Property<para/>
        /// HL7 Definition: Role Segment</summary>
        public global::HL7.Segments.ROL_Segment rolePathwayRole
        {
            get { return this._rolePathwayRole; }
            set { this._rolePathwayRole = value; }
        }

        /// <summary>CCR_I16_PATHWAY_ROLE_PATHWAY_ROLE.PROVIDER_DATA_PATHWAY_ROLE Property<para/>
        /// HL7 Definition: Provider Data Segment</summary>
        public global::HL7.Segments.PRD_Segment providerDataPathwayRole
        {
            get { return this._providerDataPathwayRole; }
            set { this._providerDataPathwayRole = value; }
        }

        //Constructors
        public CCR_I16_PATHWAY_ROLE_PATHWAY_ROLE_PATHWAY_OBJECT_Structure() : base() { }
        public CCR_I16_PATHWAY_ROLE_PATHWAY_ROLE_PATHWAY_OBJECT_Structure(string[] segments) { StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' }); }
        public CCR_I16_PATHWAY_ROLE_PATHWAY_ROLE_PATHWAY_OBJECT_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { StructureParser(segments, fieldSeperator, encodingChars); }

        //Methods
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // The segment name is the first three characters of the line, so an empty array or a
            // first line shorter than three characters throws here.
            string segmentName = segments[i].Substring(0, 3);

            // Each slot is tried once, ROL first and then PRD, and parsing stops at the first name
            // that fits neither. For example, lines PRD then ROL fill only
            // providerDataPathwayRole, because the ROL check has already passed when that ROL line
            // is reached.
            if (segmentName == "ROL") { this.rolePathwayRole = new global::HL7.Segments.ROL_Segment(segments[i++], fieldSeperator, encodingChars); segmentName = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            if (segmentName == "PRD") { this.providerDataPathwayRole = new global::HL7.Segments.PRD_Segment(segments[i++], fieldSeperator, encodingChars); segmentName = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
        }

        public static bool Contains(string str)
        {
            if (str == "ROL") { return true; }
            else if (str == "PRD") { return true; }
            else { return false; }
        }

        public static bool StartOfStructure(string str)
        {
            // Only ROL opens a new repeat; a PRD line belongs to the group through Contains but
            // never starts one.
            if (str == "ROL") { return true; }
            else { return false; }
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder str = new StringBuilder();
            StringBuilder group = new StringBuilder();
            char terminator = '\r';

            // Each segment that is present gets a leading carriage return, so the result begins
            // with a terminator instead of ending with one, as in \rROL...\rPRD...; null
            // properties are left out.
            if (rolePathwayRole != null) { str.Append(terminator + rolePathwayRole.ToString(fieldSeperator, encodingChars)); }
            if (providerDataPathwayRole != null) { str.Append(terminator + providerDataPathwayRole.ToString(fieldSeperator, encodingChars)); }
            return str.ToString();
        }
    }
}
