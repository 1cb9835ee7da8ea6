using System;
using System.Linq;
using System.Text;

namespace HL7.Structures
{
    using HL7.Segments;

    /// <remarks>
    /// HL7 RPA_I08_INSURANCE_Structure.
    /// Structure Name without "_" : RPA_I08_INSURANCE
    /// Structure Description : Insurance Segments
    /// StructureFieldSeperator : _
    /// </remarks>
    public class RPA_I08_INSURANCE_Structure : Structure
    {
        /// <remarks>
        /// Backing field for insurance
        /// </remarks>
        private IN1_Segment _insurance;

        /// <summary>
        /// Acessor/Mutator for insurance
        /// </summary>
        public IN1_Segment insurance
        {
            get { return _insurance; }
            set { _insurance = value; }
        }

        /// <remarks>
        /// Backing field for insuranceAdditionalInfo
        /// </remarks>
        private IN2_Segment _insuranceAdditionalInfo;

        /// <summary>
        /// Acessor/Mutator for insuranceAdditionalInfo
        /// </summary>
        public IN2_Segment insuranceAdditionalInfo
        {
            get { return _insuranceAdditionalInfo; }
            set { _insuranceAdditionalInfo = value; }
        }

        /// <remarks>
        /// Backing field for insuranceAddLInfoCert
        /// </remarks>
        private IN3_Segment _insuranceAddLInfoCert;

        /// <summary>
        /// Acessor/Mutator for insuranceAddLInfoCert
        /// </summary>
        public IN3_Segment insuranceAddLInfoCert
        {
            get { return _insuranceAddLInfoCert; }
            set { _insuranceAddLInfoCert = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RPA_I08_INSURANCE_Structure"/> class.
        /// </summary>
        public RPA_I08_INSURANCE_Structure()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RPA_I08_INSURANCE_Structure"/> class
        /// using the default separators.
        /// </summary>
        public RPA_I08_INSURANCE_Structure(string[] segments)
        {
            this.StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RPA_I08_INSURANCE_Structure"/> class.
        /// </summary>
        public RPA_I08_INSURANCE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Parses the given segments into this structure.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Segments are read in the fixed order IN1, IN2, IN3, each at most once; a code out of
            // that order is left unread.
            int segmentsPosition    = 0;
            // The code is the first three characters, so an empty array or a segment shorter than
            // three characters throws.
            string test = segments[segmentsPosition].Substring(0, 3);


            // decode IN1(Optional Type)
            if (test == "IN1")
            {
                this.insurance = new IN1_Segment(segments[segmentsPosition++], fieldSeperator, encodingChars);
                // An empty code marks the end of the array and makes the remaining checks fail
                // harmlessly.
                test = segments.Length > segmentsPosition ? segments[segmentsPosition].Substring(0, 3) : "";
            }

            // decode IN2(Optional Type)
            if (test == "IN2")
            {
                // IN2 is only taken if it follows IN1 or is the first segment; a second IN1 is
                // never parsed here.
                this.insuranceAdditionalInfo = new IN2_Segment(segments[segmentsPosition++], fieldSeperator, encodingChars);
                test = segments.Length > segmentsPosition ? segments[segmentsPosition].Substring(0, 3) : "";
            }

            // decode IN3(Optional Type)
            if (test == "IN3")
            {
                this.insuranceAddLInfoCert = new IN3_Segment(segments[segmentsPosition++], fieldSeperator, encodingChars);
                test = segments.Length > segmentsPosition ? segments[segmentsPosition].Substring(0, 3) : "";
            }
        }

        /// <summary>
        /// Determines whether the segment name belongs to this structure.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public static bool Contains(string str)
        {
            // Lists every code the group may hold, so a surrounding parser keeps feeding IN1, IN2
            // and IN3 segments into this group.
            switch (str)
            {
                case "IN1":
                    return true;
                case "IN2":
                    return true;
                case "IN3":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Determines whether the segment name starts this structure.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public static bool StartOfStructure(string str)
        {
            // Only IN1 starts a new insurance group; a repeated IN1 therefore begins the next
            // group.
            switch (str)
            {
                case "IN1":
                    return true;
                default:
                    return false;
            }
        }


        /// <summary>
        /// Writes this structure as segment text.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            System.Text.StringBuilder returnValue       = new System.Text.StringBuilder();
            System.Text.StringBuilder returnValueNested = new System.Text.StringBuilder();

            // Carriage return (13) separates segments and is written before each one, including
            // the first.
            char segmentDelim = (char)HL7Constants.ASCII_CR;

            // Absent segments are skipped, so output holds only what was parsed or set, still in
            // IN1, IN2, IN3 order.
            if (this.insurance != null)
            {
                returnValue.Append(segmentDelim + this.insurance.ToString(fieldSeperator, encodingChars));
            }

            if (this.insuranceAdditionalInfo != null)
            {
                returnValue.Append(segmentDelim + this.insuranceAdditionalInfo.ToString(fieldSeperator, encodingChars));
            }

            if (this.insuranceAddLInfoCert != null)
            {
                returnValue.Append(segmentDelim + this.insuranceAddLInfoCert.ToString(fieldSeperator, encodingChars));
            }
            return returnValue.ToString();
        }
    }
}
