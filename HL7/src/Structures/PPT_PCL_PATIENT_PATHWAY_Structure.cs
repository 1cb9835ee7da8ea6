using System.Collections.Generic;
using System.Linq;
using System.Text;
using System;
namespace HL7.Structures
{
    /// <summary>
    /// Represents Structure PPT_PCL_PATIENT_PATHWAY.
    /// Corresponds to the hl7 PPT_PCL_PATIENT_PATHWAY structure (this structure has 5 children).
    /// </summary>
    public class PPT_PCL_PATIENT_PATHWAY_Structure : Structure
    {
        private global::HL7.Segments.PTH_Segment pathwayDetailField;
        private global::HL7.Segments.NTE_Segment[] notesCommentsPathwayCommentsField;
        private global::HL7.Segments.VAR_Segment[] variancePathwayField;
        private PPT_PCL_PATIENT_PATHWAY_PATHWAY_ROLE_Structure[] pathwayRoleField;
        private PPT_PCL_PATIENT_PATHWAY_GOAL_Structure[] goal111Field;
        /// <summary>
        /// Gets and sets the pathwayDetail (PTH-Pathway) of type global::HL7.Segments.PTH_Segment (Required).
        /// This is a leaf child and contains segments.
        /// Corresponds to the PTH hl7 segment.
        /// </summary>
        public global::HL7.Segments.PTH_Segment pathwayDetail
        {
            get
            {
                return pathwayDetailField;
            }

            set
            {
                pathwayDetailField=value;
            }
        }
        /// <summary>
        /// Gets and sets the notesCommentsPathwayComments (NTE-Notes and Comments) of type global::HL7.Segments.NTE_Segment[] (Optional).
        /// This is a leaf child and contains segments.
        /// Corresponds to the NTE hl7 segment.
        /// </summary>
        public global::HL7.Segments.NTE_Segment[] notesCommentsPathwayComments
        {
            get
            {
                return notesCommentsPathwayCommentsField;
            }

            set
            {
                notesCommentsPathwayCommentsField=value;
            }
        }
        /// <summary>
        /// Gets and sets the variancePathway (VAR-Variance) of type global::HL7.Segments.VAR_Segment[] (Optional).
        /// This is a leaf child and contains segments.
        /// Corresponds to the VAR hl7 segment.
        /// </summary>
        public global::HL7.Segments.VAR_Segment[] variancePathway
        {
            get
            {
                return variancePathwayField;
            }

            set
            {
                variancePathwayField=value;
            }
        }
        /// <summary>
        /// Gets and sets the pathwayRole (PATHWAY_ROLE) of type PPT_PCL_PATIENT_PATHWAY_PATHWAY_ROLE_Structure[] (Optional).
        /// This is an encapsulated structure.
        /// </summary>
        public PPT_PCL_PATIENT_PATHWAY_PATHWAY_ROLE_Structure[] pathwayRole
        {
            get
            {
                return pathwayRoleField;
            }

            set
            {
                pathwayRoleField=value;
            }
        }
        /// <summary>
        /// Gets and sets the goal111 (GOAL) of type PPT_PCL_PATIENT_PATHWAY_GOAL_Structure[] (Optional).
        /// This is an encapsulated structure.
        /// </summary>
        public PPT_PCL_PATIENT_PATHWAY_GOAL_Structure[] goal111
        {
            get
            {
                return goal111Field;
            }

            set
            {
                goal111Field=value;
            }
        }
        /// <summary>
        /// Constructs a new PPT_PCL_PATIENT_PATHWAY.
        /// </summary>
        public PPT_PCL_PATIENT_PATHWAY_Structure()
            : base()
        {
		
        }
        /// <summary>
        /// Constructs a new PPT_PCL_PATIENT_PATHWAY_Structure using the segments and the default encoding chars.
        /// </summary>
        /// <param name="segments">The parsed segments of this structure.</param>
        public PPT_PCL_PATIENT_PATHWAY_Structure(string[] segments)
            : base()
        {
		    StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }
        /// <summary>
        /// Constructs a new PPT_PCL_PATIENT_PATHWAY_Structure using the segments and the specified encoding chars.
        /// </summary>
        /// <param name="segments">The parsed segments of this structure.</param>
        /// <param name="fieldSeperator">The field seperator used to delimit the fields.</param>
        /// <param name="encodingChars">The encoding chars used to seperate components and sub components.</param>
        public PPT_PCL_PATIENT_PATHWAY_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
            : base()
        {
		    StructureParser(segments, fieldSeperator, encodingChars);
        }
        /// <summary>
        /// Parses the hl7 segments and populates the corresponding Structures.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
		    // Segments are read strictly in the order PTH, NTE, VAR, then the PATHWAY_ROLE and
		    // GOAL groups; a segment code that arrives out of that order stops reading, and every
		    // segment from it on is left unread.
		    int i = 0;
		    // Assumes at least one segment, each at least three characters long; an empty array or
		    // a shorter segment throws here.
		    string next = segments[i].Substring(0, 3);
		    List<global::HL7.Segments.NTE_Segment> _notesCommentsPathwayComments = new List<global::HL7.Segments.NTE_Segment>();
		    List<global::HL7.Segments.VAR_Segment> _variancePathway = new List<global::HL7.Segments.VAR_Segment>();
		    List<PPT_PCL_PATIENT_PATHWAY_PATHWAY_ROLE_Structure> _pathwayRole = new List<PPT_PCL_PATIENT_PATHWAY_PATHWAY_ROLE_Structure>();
		    List<PPT_PCL_PATIENT_PATHWAY_GOAL_Structure> _goal111 = new List<PPT_PCL_PATIENT_PATHWAY_GOAL_Structure>();
		    List<string> remainder;
		    // PTH is marked required, but a missing PTH is not an error: pathwayDetail simply
		    // stays null and reading goes on with the next code.
		    if(next == "PTH") {
		        this.pathwayDetail = new global::HL7.Segments.PTH_Segment(segments[i++], fieldSeperator, encodingChars);
		        // An empty string marks the end of input, so none of the code checks after this
		        // point can match and the loops below stop.
		        next = i < segments.Length ? segments[i].Substring(0, 3) : "";
		    }
		    //NTE^Notes and Comments^HL70002 [0..*]
		    while(next == "NTE") {
		        _notesCommentsPathwayComments.Add(new global::HL7.Segments.NTE_Segment(segments[i++], fieldSeperator, encodingChars));
		        next = i < segments.Length ? segments[i].Substring(0, 3) : "";
		    }
		    //VAR^Variance^HL70002 [0..*]
		    while(next == "VAR") {
		        _variancePathway.Add(new global::HL7.Segments.VAR_Segment(segments[i++], fieldSeperator, encodingChars));
		        next = i < segments.Length ? segments[i].Substring(0, 3) : "";
		    }
		    //Group: PPT_PCL_PATIENT_PATHWAY.PATHWAY_ROLE [0..*]
		    if(PPT_PCL_PATIENT_PATHWAY_PATHWAY_ROLE_Structure.Contains(next)) {
		        remainder = new List<string>();
		        while(PPT_PCL_PATIENT_PATHWAY_PATHWAY_ROLE_Structure.Contains(next)) {
		            // A start code opens a new role only once the current one holds segments, so
		            // the first ROL-type code is added to its group instead of flushing an empty
		            // one.
		            if(PPT_PCL_PATIENT_PATHWAY_PATHWAY_ROLE_Structure.StartOfStructure(next) && remainder.Count > 0) {
		                _pathwayRole.Add(new PPT_PCL_PATIENT_PATHWAY_PATHWAY_ROLE_Structure(remainder.ToArray(), fieldSeperator, encodingChars));
		                remainder = new List<string>();
		            }

		            // Each segment is gathered as raw text and parsed by the child group, which
		            // reads its own run again from index 0.
		            remainder.Add(segments[i++]);
		            if(i < segments.Length)
		                next = segments[i].Substring(0, 3);
		            else {
		                next = "";
		                // At the end of input the loop leaves here, and the last gathered run is
		                // still flushed below.
		                break;
		            }
		        }

		        // Flushes the final run, which always holds at least one segment because the group
		        // was entered on a matching code.
		        _pathwayRole.Add(new PPT_PCL_PATIENT_PATHWAY_PATHWAY_ROLE_Structure(remainder.ToArray(), fieldSeperator, encodingChars));
		    }
		    //Group: PPT_PCL_PATIENT_PATHWAY.GOAL [0..*]
		    if(PPT_PCL_PATIENT_PATHWAY_GOAL_Structure.Contains(next)) {
		        remainder = new List<string>();
		        while(PPT_PCL_PATIENT_PATHWAY_GOAL_Structure.Contains(next)) {
		            // Same splitting as for roles: for example codes G1,G2,G3 where G1 and G3
		            // start the group give two goals, [G1,G2] and [G3].
		            if(PPT_PCL_PATIENT_PATHWAY_GOAL_Structure.StartOfStructure(next) && remainder.Count > 0) {
		                _goal111.Add(new PPT_PCL_PATIENT_PATHWAY_GOAL_Structure(remainder.ToArray(), fieldSeperator, encodingChars));
		                remainder = new List<string>();
		            }

		            remainder.Add(segments[i++]);
		            if(i < segments.Length)
		                next = segments[i].Substring(0, 3);
		            else {
		                next = "";
		                break;
		            }
		        }

		        _goal111.Add(new PPT_PCL_PATIENT_PATHWAY_GOAL_Structure(remainder.ToArray(), fieldSeperator, encodingChars));
		    }

		    // Lists are turned into arrays only at the end, so after parsing every repeating
		    // property is non-null, even when empty.
		    this.notesCommentsPathwayComments = _notesCommentsPathwayComments.ToArray();
		    this.variancePathway = _variancePathway.ToArray();
		    this.pathwayRole = _pathwayRole.ToArray();
		    this.goal111 = _goal111.ToArray();
        }
        /// <summary>
        /// Checks to see if the provided identifier is contained in this structure.
        /// </summary>
        /// <param name="str">The identifier of a segment or structure in this structure.</param>
        /// <returns>True if this structure contains the provided identifier.</returns>
        public static bool Contains(string str)
        {
            if (str == "PTH")
            {
                return true;
            }

            if (str == "NTE")
            {
                return true;
            }

            if (str == "VAR")
            {
                return true;
            }

            // Also matches codes of the nested groups, which lets a parent group take the whole
            // pathway run as one block.
            if (PPT_PCL_PATIENT_PATHWAY_PATHWAY_ROLE_Structure.Contains(str))
            {
                return true;
            }

            if (PPT_PCL_PATIENT_PATHWAY_GOAL_Structure.Contains(str))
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
            if (str == "PTH")
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Writes the parts in parse order. Each segment is preceded by a carriage return (13), so
        /// the output starts with a delimiter and has none at the end.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder rtn = new StringBuilder();
            StringBuilder tempstr = new StringBuilder();
            char segDelim = global::System.Convert.ToChar(HL7Constants.ASCII_CR);
            
            if(pathwayDetail != null) {
                rtn.Append(segDelim + pathwayDetail.ToString(fieldSeperator, encodingChars));
            }
            
            if(notesCommentsPathwayComments != null && notesCommentsPathwayComments.Count() > 0) {
                foreach (global::HL7.Segments.NTE_Segment s in notesCommentsPathwayComments)
                {
                    tempstr.Append(segDelim);
                    tempstr.Append(s.ToString(fieldSeperator, encodingChars));
                }
                rtn.Append(tempstr);
                tempstr = new StringBuilder();
            }
            
            if(variancePathway != null && variancePathway.Count() > 0) {
                foreach (global::HL7.Segments.VAR_Segment s in variancePathway)
                {
                    tempstr.Append(segDelim);
                    tempstr.Append(s.ToString(fieldSeperator, encodingChars));
                }
                rtn.Append(tempstr);
                tempstr = new StringBuilder();
            }
            
            if(pathwayRole != null && pathwayRole.Count() > 0) {
                foreach (PPT_PCL_PATIENT_PATHWAY_PATHWAY_ROLE_Structure s in pathwayRole)
                {
                    // No delimiter is added here because each child group puts one before each of
                    // its own segments.
                    tempstr.Append(s.ToString(fieldSeperator, encodingChars));
                }
                rtn.Append(tempstr);
                tempstr = new StringBuilder();
            }
            
            if(goal111 != null && goal111.Count() > 0) {
                foreach (PPT_PCL_PATIENT_PATHWAY_GOAL_Structure s in goal111)
                {
                    tempstr.Append(s.ToString(fieldSeperator, encodingChars));
                }
                rtn.Append(tempstr);
                tempstr = new StringBuilder();
            }

            return rtn.ToString();
        }

    }
}
