using System.Linq;
using System.Text;
using System;
namespace HL7.Structures
{
    /// <summary>
    /// Represents Structure PPG_PCG_PATIENT_VISIT.
    /// Corresponds to the hl7 PPG_PCG_PATIENT_VISIT structure (this structure has 2 children).
    /// </summary>
    public class PPG_PCG_PATIENT_VISIT_Structure : Structure
    {
        private global::HL7.Segments.PV1_Segment patientVisitField;
        private global::HL7.Segments.PV2_Segment patientVisit1Field;
        /// <summary>
        /// Gets and sets the patientVisit (PV1-Patient Visit) of type global::HL7.Segments.PV1_Segment (Optional).
        /// This is a leaf child and contains segments.
        /// Corresponds to the PV1 hl7 segment.
        /// </summary>
        public global::HL7.Segments.PV1_Segment patientVisit
        {
            get
            {
                return patientVisitField;
            }

            set
            {
                patientVisitField=value;
            }
        }
        /// <summary>
        /// Gets and sets the patientVisit1 (PV2-Patient Visit - Additional Information) of type global::HL7.Segments.PV2_Segment (Optional).
        /// This is a leaf child and contains segments.
        /// Corresponds to the PV2 hl7 segment.
        /// </summary>
        public global::HL7.Segments.PV2_Segment patientVisit1
        {
            get
            {
                return patientVisit1Field;
            }

            set
            {
                patientVisit1Field=value;
            }
        }
        /// <summary>
        /// Constructs a new PPG_PCG_PATIENT_VISIT.
        /// </summary>
        public PPG_PCG_PATIENT_VISIT_Structure()
            : base()
        {
		
        }
        /// <summary>
        /// Constructs a new PPG_PCG_PATIENT_VISIT_Structure using the segments and the default encoding chars.
        /// </summary>
        /// <param name="segments">The parsed segments of this structure.</param>
        public PPG_PCG_PATIENT_VISIT_Structure(string[] segments)
            : base()
        {
		    StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }
        /// <summary>
        /// Constructs a new PPG_PCG_PATIENT_VISIT_Structure using the segments and the specified encoding chars.
        /// </summary>
        /// <param name="segments">The parsed segments of this structure.</param>
        /// <param name="fieldSeperator">The field seperator used to delimit the fields.</param>
        /// <param name="encodingChars">The encoding chars used to seperate components and sub components.</param>
        public PPG_PCG_PATIENT_VISIT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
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
		    // Both PV1 and PV2 are optional, and each is read at most once; throws on an empty
		    // array or on a segment shorter than three characters.
		    string next = segments[i].Substring(0, 3);
		    if(next == "PV1") {
		        // When PV1 is absent, a leading PV2 is still read into patientVisit1.
		        this.patientVisit = new global::HL7.Segments.PV1_Segment(segments[i++], fieldSeperator, encodingChars);
		        next = i < segments.Length ? segments[i].Substring(0, 3) : "";
		    }
		    // A second PV1 or PV2, or any other code, is left unread, because there is no loop.
		    if(next == "PV2") {
		        this.patientVisit1 = new global::HL7.Segments.PV2_Segment(segments[i++], fieldSeperator, encodingChars);
		        next = i < segments.Length ? segments[i].Substring(0, 3) : "";
		    }
        }
        /// <summary>
        /// Checks to see if the provided identifier is contained in this structure.
        /// </summary>
        /// <param name="str">The identifier of a segment or structure in this structure.</param>
        /// <returns>True if this structure contains the provided identifier.</returns>
        public static bool Contains(string str)
        {
            // Both PV1 and PV2 belong here, so a parent keeps the PV2 with the PV1 before it.
            if (str == "PV1")
            {
                return true;
            }

            if (str == "PV2")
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
            // Only PV1 opens a visit, so a group that holds just a PV2 is joined to the run before
            // it rather than starting a new one.
            if (str == "PV1")
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Each segment that is present is written with a leading carriage return (13); when both
        /// are null the result is an empty string.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder rtn = new StringBuilder();
            StringBuilder tempstr = new StringBuilder();
            char segDelim = global::System.Convert.ToChar(HL7Constants.ASCII_CR);
            
            if(patientVisit != null) {
                rtn.Append(segDelim + patientVisit.ToString(fieldSeperator, encodingChars));
            }
            
            if(patientVisit1 != null) {
                rtn.Append(segDelim + patientVisit1.ToString(fieldSeperator, encodingChars));
            }

            return rtn.ToString();
        }

    }
}
