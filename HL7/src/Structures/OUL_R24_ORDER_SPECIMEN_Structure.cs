/*
 * Holds one optional SPM segment and converts between it and segment text. Parsing looks only at
 * the first entry of the array. If that entry's ID is "SPM" it becomes specimenInformation;
 * otherwise the field stays null. Contains and StartOfStructure both accept only "SPM", so a
 * caller that groups segments with them starts a new instance at every SPM. StructureToString
 * writes the segment back with the CR character in front of it.
 */
namespace HL7.Structures
{
    using HL7.Segments;
    public class OUL_R24_ORDER_SPECIMEN_Structure : Structure
    {
        /// <summary>
        /// Null until Parser sees a leading SPM or a caller assigns it.
        /// </summary>
        private SPM_Segment specimenInformationField;

        public SPM_Segment specimenInformation
        {
            get
            {
                return this.specimenInformationField;
            }
            set
            {
                this.specimenInformationField = value;
            }
        }
        public OUL_R24_ORDER_SPECIMEN_Structure()
        {
        }

        /// <summary>
        /// Uses the usual HL7 default delimiters: '|' separates fields, and '^', '~', '\\' and
        /// '&amp;' are the component, repetition, escape and subcomponent characters.
        /// </summary>
        public OUL_R24_ORDER_SPECIMEN_Structure(string[] segments)
        {
            this.StructureParser(segments, '|', new char[] {
                        '^',
                        '~',
                        '\\',
                        '&'});
        }

        public OUL_R24_ORDER_SPECIMEN_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // Needs a non-empty array whose first entry has at least three characters; otherwise
            // the index or Substring throws. Entries after the first are never read.
            string seg = segments[i].Substring(0, 3);
            if ((seg == "SPM"))
            {
                this.specimenInformation = new SPM_Segment(segments[i++], fieldSeperator, encodingChars);
                seg = ((i
                            < segments.Length)
                            ? segments[i].Substring(0, 3)
                            : "");
            }
        }

        public static bool Contains(string str)
        {
            if ((str == "SPM"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static bool StartOfStructure(string str)
        {
            if ((str == "SPM"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns "" when specimenInformation is null; otherwise the text starts with CR rather
        /// than ending with it.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.Text.StringBuilder _segment_sb = new System.Text.StringBuilder();
            char cr = ((char)(HL7Constants.ASCII_CR));
            if ((this.specimenInformation != null))
            {
                sb.Append(cr + this.specimenInformation.ToString(fieldSeperator, encodingChars));
            }
            return sb.ToString();
        }
    }
}
