/*
 * Reads an insurance group of at most one IN1, one IN2 and one IN3 segment, taken in that order,
 * from an array of raw segment strings, and writes the present ones back out. Parser looks at each
 * segment's first three characters and fills a field only when the type matches the next expected
 * one. The static Contains and StartOfStructure tell an enclosing parser which segment types
 * belong here and that an IN1 begins a new group.
 */
using System.Linq;
using System.Text;
using HL7.DataTypes;
using HL7.Segments;

namespace HL7.Structures
{
    public class RQA_I08_GUARANTOR_INSURANCE_INSURANCE_Structure : Structure
    {
        #region Private Members

        private global::HL7.Segments.IN1_Segment _insurance;
        private global::HL7.Segments.IN2_Segment _insuranceAdditionalInfo;
        private global::HL7.Segments.IN3_Segment _insuranceAddLInfoCert;

        #endregion

        #region Public Members

        public global::HL7.Segments.IN1_Segment insurance { get { return _insurance; } set { _insurance = value; } }

        public global::HL7.Segments.IN2_Segment insuranceAdditionalInfo { get { return _insuranceAdditionalInfo; } set { _insuranceAdditionalInfo = value; } }

        public global::HL7.Segments.IN3_Segment insuranceAddLInfoCert { get { return _insuranceAddLInfoCert; } set { _insuranceAddLInfoCert = value; } }

        #endregion

        public RQA_I08_GUARANTOR_INSURANCE_INSURANCE_Structure()
        {
        }

        public RQA_I08_GUARANTOR_INSURANCE_INSURANCE_Structure(string[] segments)
        {
            // Defaults are '|' between fields and '^', '~', '\\', '&' as encoding characters.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public RQA_I08_GUARANTOR_INSURANCE_INSURANCE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // Expects at least one segment of three or more characters. Example: IN1, IN3 sets
            // insurance and insuranceAddLInfoCert and leaves insuranceAdditionalInfo null; IN2,
            // IN1 reads only the IN2, because the IN1 check has already passed.
            string structure = segments[i].Substring(0, 3);

            if (structure == "IN1")
            {
                insurance = new global::HL7.Segments.IN1_Segment(segments[i++], fieldSeperator, encodingChars);
                // An empty type after the last segment stops the later checks from indexing past
                // the array.
                structure = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            if (structure == "IN2")
            {
                insuranceAdditionalInfo = new global::HL7.Segments.IN2_Segment(segments[i++], fieldSeperator, encodingChars);
                structure = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            // Segments left after IN3 are ignored here; the enclosing parser decides which
            // segments reach this group.
            if (structure == "IN3")
            {
                insuranceAddLInfoCert = new global::HL7.Segments.IN3_Segment(segments[i++], fieldSeperator, encodingChars);
                structure = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
        }

        public static bool Contains(string str)
        {
            // Lists every segment type this group can hold, so an enclosing parser keeps handing
            // segments over while this returns true.
            if (str == "IN1")
            {
                return true;
            }
            else if (str == "IN2")
            {
                return true;
            }
            else if (str == "IN3")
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
            // Only IN1 opens a group, so a second IN1 in a run starts a new insurance instance
            // while IN2 and IN3 join the current one.
            if (str == "IN1")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb1 = new StringBuilder();
            StringBuilder sb2 = new StringBuilder();
            char nl = '\r';
            if (insurance != null)
            {
                // Each segment is prefixed with a carriage return and written in the fixed order
                // IN1, IN2, IN3, whatever order the fields were set in; null fields are skipped.
                sb1.Append(nl + insurance.ToString(fieldSeperator, encodingChars));
            }
            if (insuranceAdditionalInfo != null)
            {
                sb1.Append(nl + insuranceAdditionalInfo.ToString(fieldSeperator, encodingChars));
            }
            if (insuranceAddLInfoCert != null)
            {
                sb1.Append(nl + insuranceAddLInfoCert.ToString(fieldSeperator, encodingChars));
            }
            // With every field null the result is an empty string.
            return sb1.ToString();
        }
    }
}
