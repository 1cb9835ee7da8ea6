/*
 * Groups a pharmacy administration RXA, an optional RXR and any number of PRT segments, and
 * converts them between segment text and typed objects. Parser walks the array in a fixed order:
 * at most one RXA, then at most one RXR, then a run of PRT. It stops at the first segment that
 * does not fit the next slot, so anything after that is left unread. Contains accepts all three
 * IDs. StartOfStructure accepts only RXA, which lets a caller split a longer run into one instance
 * per RXA. StructureToString writes the segments in the same order they are parsed.
 */
namespace HL7.Structures
{
    using System.Collections.Generic;
    using System.Linq;
    using HL7.Segments;
    public class PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_RX_ADMIN_Structure : Structure
    {
        private RXA_Segment pharmacyTreatmentAdministrationField;

        private RXR_Segment pharmacyTreatmentRouteField;

        /// <summary>
        /// Null on a new instance; after Parser runs it is never null, only possibly empty.
        /// </summary>
        private PRT_Segment[] participationForPharmacyAdministrationField;

        public RXA_Segment pharmacyTreatmentAdministration
        {
            get
            {
                return this.pharmacyTreatmentAdministrationField;
            }
            set
            {
                this.pharmacyTreatmentAdministrationField = value;
            }
        }

        public RXR_Segment pharmacyTreatmentRoute
        {
            get
            {
                return this.pharmacyTreatmentRouteField;
            }
            set
            {
                this.pharmacyTreatmentRouteField = value;
            }
        }

        public PRT_Segment[] participationForPharmacyAdministration
        {
            get
            {
                return this.participationForPharmacyAdministrationField;
            }
            set
            {
                this.participationForPharmacyAdministrationField = value;
            }
        }
        public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_RX_ADMIN_Structure()
        {
        }

        public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_RX_ADMIN_Structure(string[] segments)
        {
            // Applies the standard HL7 default delimiters: '|' for fields and '^', '~', '\\' and
            // '&' for components, repetitions, escapes and subcomponents.
            this.StructureParser(segments, '|', new char[] {
                        '^',
                        '~',
                        '\\',
                        '&'});
        }

        public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_RX_ADMIN_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // Reads the three-character ID of the first entry; an empty array or an entry shorter
            // than three characters throws here.
            string seg = segments[i].Substring(0, 3);
            List<PRT_Segment> _participationForPharmacyAdministration_ = new List<PRT_Segment>();
            // Optional slot. If the first entry is not RXA, the field stays null and the same
            // entry is tested next against RXR.
            if ((seg == "RXA"))
            {
                this.pharmacyTreatmentAdministration = new RXA_Segment(segments[i++], fieldSeperator, encodingChars);
                // When the array runs out, seg becomes "", which matches no ID, so every later
                // check fails without indexing past the end.
                seg = ((i
                            < segments.Length)
                            ? segments[i].Substring(0, 3)
                            : "");
            }
            if ((seg == "RXR"))
            {
                this.pharmacyTreatmentRoute = new RXR_Segment(segments[i++], fieldSeperator, encodingChars);
                seg = ((i
                            < segments.Length)
                            ? segments[i].Substring(0, 3)
                            : "");
            }
            // Takes consecutive PRT entries. For example, RXA, RXR, PRT, PRT, NTE yields two PRT
            // segments and stops at NTE, leaving NTE unconsumed.
            while ((seg == "PRT"))
            {
                _participationForPharmacyAdministration_.Add(new PRT_Segment(segments[i++], fieldSeperator, encodingChars));
                seg = ((i
                            < segments.Length)
                            ? segments[i].Substring(0, 3)
                            : "");
            }
            // Assigned even when no PRT was found, so the property ends up as an empty array, not
            // null.
            this.participationForPharmacyAdministration = _participationForPharmacyAdministration_.ToArray();
        }

        /// <summary>
        /// Answers membership by ID only, not by position; "RXR" and "PRT" return true even though
        /// neither can open a group.
        /// </summary>
        public static bool Contains(string str)
        {
            if ((str == "RXA"))
            {
                return true;
            }
            else
                if ((str == "RXR"))
            {
                return true;
            }
            else
                if ((str == "PRT"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Only RXA marks a group's first segment, although RXR and PRT also pass Contains.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if ((str == "RXA"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Each present segment is written with CR in front. Null single fields and null or empty
        /// arrays add nothing, so an unparsed instance yields "".
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.Text.StringBuilder _segment_sb = new System.Text.StringBuilder();
            char cr = ((char)(HL7Constants.ASCII_CR));
            if ((this.pharmacyTreatmentAdministration != null))
            {
                sb.Append(cr + this.pharmacyTreatmentAdministration.ToString(fieldSeperator, encodingChars));
            }
            if ((this.pharmacyTreatmentRoute != null))
            {
                sb.Append(cr + this.pharmacyTreatmentRoute.ToString(fieldSeperator, encodingChars));
            }
            // Count() is the LINQ extension on the array; the check skips both a null array and an
            // empty one.
            if (((this.participationForPharmacyAdministration != null)
                        && (this.participationForPharmacyAdministration.Count() != 0)))
            {
                foreach (PRT_Segment seg in this.participationForPharmacyAdministration)
                {
                    _segment_sb.Append(cr);
                    _segment_sb.Append(seg.ToString(fieldSeperator, encodingChars));

                }
                sb.Append(_segment_sb);
                _segment_sb = new System.Text.StringBuilder();
            }
            return sb.ToString();
        }
    }
}
