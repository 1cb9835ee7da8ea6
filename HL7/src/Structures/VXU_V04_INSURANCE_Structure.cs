/*
 * Parses and rebuilds an insurance group made of up to three segments, IN1, IN2 and IN3, each
 * optional and each taken at most once in that order. Parser checks the current segment name
 * against each expected name in turn and advances a cursor on a match. StructureToString writes
 * the set segments back in the same order, each preceded by a carriage return.
 */
using HL7.Segments;

namespace HL7.Structures
{
    public class VXU_V04_INSURANCE_Structure : Structure
    {
        private IN1_Segment _insurance;
        private IN2_Segment _insuranceAdditionalInformation;
        private IN3_Segment _insuranceAdditionalInformationCertification;

        public IN1_Segment insurance
        {
            get { return _insurance; }
            set { _insurance = value; }
        }

        public IN2_Segment insuranceAdditionalInformation
        {
            get { return _insuranceAdditionalInformation; }
            set { _insuranceAdditionalInformation = value; }
        }

        public IN3_Segment insuranceAdditionalInformationCertification
        {
            get { return _insuranceAdditionalInformationCertification; }
            set { _insuranceAdditionalInformationCertification = value; }
        }

        public VXU_V04_INSURANCE_Structure() {}

        public VXU_V04_INSURANCE_Structure(string[] segments)
        {
            // Default HL7 delimiters: '|' for fields, and '^', '~', '\\', '&' for the component,
            // repetition, escape and subcomponent characters.
            StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'});
        }

        public VXU_V04_INSURANCE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Needs a non-empty array of strings at least three characters long. No check repeats, so
        /// in IN1, IN2, IN2 the second IN2 is not read, and for IN1, IN3 the IN2 property stays
        /// null. Unmatched segments are ignored without error.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int segPosition = 0;
            string currentSegment = segments[segPosition].Substring(0, 3);
            if (currentSegment == "IN1")
            {
                insurance = new IN1_Segment(segments[segPosition++], fieldSeperator, encodingChars);
                // Past the last segment the name becomes empty, so the remaining checks fail
                // instead of reading beyond the array.
                currentSegment = (segPosition < segments.Length) ? segments[segPosition].Substring(0, 3) : "";
            }

            if (currentSegment == "IN2")
            {
                insuranceAdditionalInformation = new IN2_Segment(segments[segPosition++], fieldSeperator, encodingChars);
                currentSegment = (segPosition < segments.Length) ? segments[segPosition].Substring(0, 3) : "";
            }

            if (currentSegment == "IN3")
            {
                insuranceAdditionalInformationCertification = new IN3_Segment(segments[segPosition++], fieldSeperator, encodingChars);
                currentSegment = (segPosition < segments.Length) ? segments[segPosition].Substring(0, 3) : "";
            }
        }

        public static bool Contains(string str)
        {
            switch (str)
            {
                case "IN1":
                case "IN2":
                case "IN3":
                    return true;
            }
            return false;
        }

        public static bool StartOfStructure(string str)
        {
            // Structure only contains one possible StartOfStructure, so we can check against that
            switch (str)
            {
                // Only IN1 opens a group, while Contains accepts IN2 and IN3 too. A caller that
                // splits on start segments can therefore read a run IN1, IN2, IN1 as two insurance
                // groups.
                case "IN1":
                    return true;
            }
            return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            System.Text.StringBuilder repeatingBuilder = new System.Text.StringBuilder();
            char cr = (char) HL7Constants.ASCII_CR;

            // Unset segments are skipped, so a default-constructed instance yields an empty
            // string.
            if (insurance != null)
            {
                builder.Append(cr + insurance.ToString(fieldSeperator, encodingChars));
            }

            if (insuranceAdditionalInformation != null)
            {
                builder.Append(cr + insuranceAdditionalInformation.ToString(fieldSeperator, encodingChars));
            }

            if (insuranceAdditionalInformationCertification != null)
            {
                builder.Append(cr + insuranceAdditionalInformationCertification.ToString(fieldSeperator, encodingChars));
            }

            return builder.ToString();
        }
    }
}
