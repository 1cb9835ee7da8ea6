/*
 * Holds an optional PV1 patient visit segment and an optional PV2 additional-info segment, and
 * converts them to and from text. Parser reads at most two entries from the start of the array:
 * PV1 if it comes first, then PV2 if it comes next. It ignores everything else. Contains accepts
 * both IDs. StartOfStructure accepts only PV1 as the opening segment. StructureToString writes the
 * two back, in that order, each preceded by CR.
 */
namespace HL7.Structures
{
    using HL7.Segments;
    public class PGL_PC6_PATIENT_VISIT_Structure : Structure
    {
        private PV1_Segment patientVisitField;

        private PV2_Segment patientVisitAdditionalInfoField;

        public PV1_Segment patientVisit
        {
            get
            {
                return this.patientVisitField;
            }
            set
            {
                this.patientVisitField = value;
            }
        }

        public PV2_Segment patientVisitAdditionalInfo
        {
            get
            {
                return this.patientVisitAdditionalInfoField;
            }
            set
            {
                this.patientVisitAdditionalInfoField = value;
            }
        }
        public PGL_PC6_PATIENT_VISIT_Structure()
        {
        }

        public PGL_PC6_PATIENT_VISIT_Structure(string[] segments)
        {
            // Uses the HL7 default delimiters: '|' for fields, and '^', '~', '\\' and '&' for
            // component, repetition, escape and subcomponent.
            this.StructureParser(segments, '|', new char[] {
                        '^',
                        '~',
                        '\\',
                        '&'});
        }

        public PGL_PC6_PATIENT_VISIT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // Requires at least one entry of three or more characters; an empty array or a shorter
            // first entry throws.
            string seg = segments[i].Substring(0, 3);
            // If the first entry is not PV1, patientVisit stays null and that same entry is tested
            // against PV2.
            if ((seg == "PV1"))
            {
                this.patientVisit = new PV1_Segment(segments[i++], fieldSeperator, encodingChars);
                seg = ((i
                            < segments.Length)
                            ? segments[i].Substring(0, 3)
                            : "");
            }
            // A PV2 is accepted only directly after PV1, or as the first entry. For example, PV1,
            // NTE, PV2 leaves patientVisitAdditionalInfo null.
            if ((seg == "PV2"))
            {
                this.patientVisitAdditionalInfo = new PV2_Segment(segments[i++], fieldSeperator, encodingChars);
                seg = ((i
                            < segments.Length)
                            ? segments[i].Substring(0, 3)
                            : "");
            }
        }

        /// <summary>
        /// Membership test by ID; PV2 passes even though it cannot open a group.
        /// </summary>
        public static bool Contains(string str)
        {
            if ((str == "PV1"))
            {
                return true;
            }
            else
                if ((str == "PV2"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Only PV1 marks a group's start, so PV2 on its own does not begin a new instance for a
        /// caller splitting with this method.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if ((str == "PV1"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Null fields are skipped, so the result is "" when neither segment is set; otherwise it
        /// starts with CR.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.Text.StringBuilder _segment_sb = new System.Text.StringBuilder();
            char cr = ((char)(HL7Constants.ASCII_CR));
            if ((this.patientVisit != null))
            {
                sb.Append(cr + this.patientVisit.ToString(fieldSeperator, encodingChars));
            }
            if ((this.patientVisitAdditionalInfo != null))
            {
                sb.Append(cr + this.patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars));
            }
            return sb.ToString();
        }
    }
}
