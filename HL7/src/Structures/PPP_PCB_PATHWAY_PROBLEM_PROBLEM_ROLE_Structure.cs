using System.Collections.Generic;
using System.Linq;
using System.Text;
using System;
namespace HL7.Structures
{
    /// <summary>
    /// Represents Structure PPP_PCB_PATHWAY_PROBLEM_PROBLEM_ROLE.
    /// Corresponds to the hl7 PPP_PCB_PATHWAY_PROBLEM_PROBLEM_ROLE structure (this structure has 2 children).
    /// </summary>
    public class PPP_PCB_PATHWAY_PROBLEM_PROBLEM_ROLE_Structure : Structure
    {
        private global::HL7.Segments.ROL_Segment roleProblemField;
        private global::HL7.Segments.VAR_Segment[] varianceRoleField;
        /// <summary>
        /// Gets and sets the roleProblem (ROL-Role - Problem) of type global::HL7.Segments.ROL_Segment (Required).
        /// This is a leaf child and contains segments.
        /// Corresponds to the ROL hl7 segment.
        /// </summary>
        public global::HL7.Segments.ROL_Segment roleProblem
        {
            get
            {
                return roleProblemField;
            }

            set
            {
                roleProblemField=value;
            }
        }
        /// <summary>
        /// Gets and sets the varianceRole (VAR-Variance) of type global::HL7.Segments.VAR_Segment[] (Optional).
        /// This is a leaf child and contains segments.
        /// Corresponds to the VAR hl7 segment.
        /// </summary>
        public global::HL7.Segments.VAR_Segment[] varianceRole
        {
            get
            {
                return varianceRoleField;
            }

            set
            {
                varianceRoleField=value;
            }
        }
        /// <summary>
        /// Constructs a new PPP_PCB_PATHWAY_PROBLEM_PROBLEM_ROLE.
        /// </summary>
        public PPP_PCB_PATHWAY_PROBLEM_PROBLEM_ROLE_Structure()
            : base()
        {
		
        }
        /// <summary>
        /// Constructs a new PPP_PCB_PATHWAY_PROBLEM_PROBLEM_ROLE_Structure using the segments and the default encoding chars.
        /// </summary>
        /// <param name="segments">The parsed segments of this structure.</param>
        public PPP_PCB_PATHWAY_PROBLEM_PROBLEM_ROLE_Structure(string[] segments)
            : base()
        {
		    StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }
        /// <summary>
        /// Constructs a new PPP_PCB_PATHWAY_PROBLEM_PROBLEM_ROLE_Structure using the segments and the specified encoding chars.
        /// </summary>
        /// <param name="segments">The parsed segments of this structure.</param>
        /// <param name="fieldSeperator">The field seperator used to delimit the fields.</param>
        /// <param name="encodingChars">The encoding chars used to seperate components and sub components.</param>
        public PPP_PCB_PATHWAY_PROBLEM_PROBLEM_ROLE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
            : base()
        {
		    StructureParser(segments, fieldSeperator, encodingChars);
        }
        /// <summary>
        /// Parses the hl7 segments and populates the corresponding Structures.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
		    int i = 0;
		    // Reads ROL, then any VAR; throws on an empty array or on a segment shorter than three
		    // characters.
		    string next = segments[i].Substring(0, 3);
		    List<global::HL7.Segments.VAR_Segment> _varianceRole = new List<global::HL7.Segments.VAR_Segment>();
		    // A missing ROL is not treated as an error: roleProblem stays null and any VAR
		    // segments are still read.
		    if(next == "ROL") {
		        this.roleProblem = new global::HL7.Segments.ROL_Segment(segments[i++], fieldSeperator, encodingChars);
		        next = i < segments.Length ? segments[i].Substring(0, 3) : "";
		    }
		    //VAR^Variance^HL70002 [0..*]
		    while(next == "VAR") {
		        _varianceRole.Add(new global::HL7.Segments.VAR_Segment(segments[i++], fieldSeperator, encodingChars));
		        // Reading stops at the first code that is not VAR, and any later segments are
		        // ignored.
		        next = i < segments.Length ? segments[i].Substring(0, 3) : "";
		    }

		    // varianceRole is always non-null after parsing, even when it is empty.
		    this.varianceRole = _varianceRole.ToArray();
        }
        /// <summary>
        /// Checks to see if the provided identifier is contained in this structure.
        /// </summary>
        /// <param name="str">The identifier of a segment or structure in this structure.</param>
        /// <returns>True if this structure contains the provided identifier.</returns>
        public static bool Contains(string str)
        {
            // ROL and VAR both belong here, so a parent keeps each VAR run with the ROL before it.
            if (str == "ROL")
            {
                return true;
            }

            if (str == "VAR")
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Checks to see if the provided identifier starts this structure.
        /// </summary>
        /// <param name="str">The identifier of a segment or structure in this structure.</param>
        /// <returns>True if the provided identifier starts this structure.</returns>
        public static bool StartOfStructure(string str)
        {
            // Only ROL begins a role, so "ROL VAR ROL" splits into two roles.
            if (str == "ROL")
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Writes the ROL and then its VARs, each one preceded by a carriage return (13).
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder rtn = new StringBuilder();
            StringBuilder tempstr = new StringBuilder();
            char segDelim = global::System.Convert.ToChar(HL7Constants.ASCII_CR);
            
            if(roleProblem != null) {
                rtn.Append(segDelim + roleProblem.ToString(fieldSeperator, encodingChars));
            }
            
            if(varianceRole != null && varianceRole.Count() > 0) {
                foreach (global::HL7.Segments.VAR_Segment s in varianceRole)
                {
                    tempstr.Append(segDelim);
                    tempstr.Append(s.ToString(fieldSeperator, encodingChars));
                }
                rtn.Append(tempstr);
                tempstr = new StringBuilder();
            }

            return rtn.ToString();
        }

    }
}
