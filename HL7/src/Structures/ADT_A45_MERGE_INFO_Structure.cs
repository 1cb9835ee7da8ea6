/*
 * Holds an ADT_A45 merge-information group made of at most one MRG segment and one PV1 segment.
 * The constructors pass the raw segment array and delimiters to StructureParser from the base. The
 * Parser override reads MRG and then PV1 by their three-letter codes. Contains and
 * StartOfStructure let a caller test codes while grouping. StructureToString writes the two
 * segments back in the same order.
 */
namespace HL7.Structures
{
    using HL7.Segments;
    public class ADT_A45_MERGE_INFO_Structure : Structure
    {
        private HL7.Segments.MRG_Segment mergeInformationField;
        private HL7.Segments.PV1_Segment patientVisitField;
        
        public HL7.Segments.MRG_Segment mergeInformation
        {
            get
            {
                return this.mergeInformationField;
            }
            set
            {
                this.mergeInformationField = value;
            }
        }
        public HL7.Segments.PV1_Segment patientVisit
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
        
        /// <summary>
        /// Leaves both segments null. StructureToString then returns an empty string.
        /// </summary>
        public ADT_A45_MERGE_INFO_Structure()
            : base()
        {
        }
        
        /// <summary>
        /// Defaults to '|' and the standard HL7 encoding characters ^ ~ \ &amp;.
        /// </summary>
        public ADT_A45_MERGE_INFO_Structure(string[] segments)
            : base()
        {
            StructureParser(segments, '|', new char[] {
                        '^',
                        '~',
                        '\\',
                        '&'});
        }
        
        public ADT_A45_MERGE_INFO_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
            : base()
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }
        
        /// <summary>
        /// Reads at most one MRG followed by at most one PV1. Any other first code leaves the rest
        /// unread. For [PV1, MRG], patientVisit is set, mergeInformation stays null and the MRG is
        /// ignored. An empty array, or a segment shorter than three characters, makes the read
        /// throw.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int pos = 0;            string curSeg = segments[pos].Substring(0, 3);            if ((curSeg == "MRG"))
            {
                mergeInformation = new HL7.Segments.MRG_Segment(segments[pos++], fieldSeperator, encodingChars);                curSeg = ((pos < segments.Length) 
                            ? segments[pos].Substring(0, 3) 
                            : "");
            }
            if ((curSeg == "PV1"))
            {
                patientVisit = new HL7.Segments.PV1_Segment(segments[pos++], fieldSeperator, encodingChars);                curSeg = ((pos < segments.Length) 
                            ? segments[pos].Substring(0, 3) 
                            : "");
            }
        }
        
        public static bool Contains(string str)
        {
            if ((str == "MRG"))
            {
                return true;
            }
            else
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
        }
        
        /// <summary>
        /// Only MRG opens this group, so a PV1 can belong to it but cannot start it.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if ((str == "MRG"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        
        /// <summary>
        /// Puts '\r' in front of each present segment, giving "\rMRG...\rPV1..." when both are set.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            System.Text.StringBuilder data = new System.Text.StringBuilder();            char sep = '\r';            if ((mergeInformation != null))
            {
                data.Append((sep + mergeInformation.ToString(fieldSeperator, encodingChars)));
            }
            if ((patientVisit != null))
            {
                data.Append((sep + patientVisit.ToString(fieldSeperator, encodingChars)));
            }            return data.ToString();
        }
    }
}
