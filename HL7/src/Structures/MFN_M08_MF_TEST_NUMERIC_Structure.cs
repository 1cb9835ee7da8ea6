namespace HL7.Structures
{
    using System;
    using System.Linq;
    using System.Text;
    using HL7.Segments;

    /// <summary>
    /// MF TEST NUMERIC.
    /// </summary>
    public class MFN_M08_MF_TEST_NUMERIC_Structure : Structure
    {
        private MFE_Segment _masterFileEntry;
        private OM1_Segment _generalSegmentFieldsThatApplyToMostObservations;
        private OM2_Segment _numericObservationSegment;
        private OM3_Segment _categoricalServiceTestObservationSegment;
        private OM4_Segment _observationsThatRequireSpecimens;

        /// <summary>
        /// Gets or sets <see cref="HL7.Segments.MFE_Segment"/>.
        /// </summary>
        public MFE_Segment masterFileEntry { get { return this._masterFileEntry; } set { this._masterFileEntry = value; } }

        /// <summary>
        /// Gets or sets <see cref="HL7.Segments.OM1_Segment"/>.
        /// </summary>
        public OM1_Segment generalSegmentFieldsThatApplyToMostObservations { get { return this._generalSegmentFieldsThatApplyToMostObservations; } set { this._generalSegmentFieldsThatApplyToMostObservations = value; } }

        /// <summary>
        /// Gets or sets <see cref="HL7.Segments.OM2_Segment"/>.
        /// </summary>
        public OM2_Segment numericObservationSegment { get { return this._numericObservationSegment; } set { this._numericObservationSegment = value; } }

        /// <summary>
        /// Gets or sets <see cref="HL7.Segments.OM3_Segment"/>.
        /// </summary>
        public OM3_Segment categoricalServiceTestObservationSegment { get { return this._categoricalServiceTestObservationSegment; } set { this._categoricalServiceTestObservationSegment = value; } }

        /// <summary>
        /// Gets or sets <see cref="HL7.Segments.OM4_Segment"/>.
        /// </summary>
        public OM4_Segment observationsThatRequireSpecimens { get { return this._observationsThatRequireSpecimens; } set { this._observationsThatRequireSpecimens = value; } }

        /// <summary>
        /// Initializes a new instance of the <see cref="HL7.Structures.MFN_M08_MF_TEST_NUMERIC_Structure"/> class.
        /// </summary>
        public MFN_M08_MF_TEST_NUMERIC_Structure()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see ref="HL7.Structures.MFN_M08_MF_TEST_NUMERIC_Structure"/> class.
        /// </summary>
        /// <param name="segments">Array of <see cref="string"/> containing all the Structure segments.</param>
        public MFN_M08_MF_TEST_NUMERIC_Structure(string[] segments)
        {
            // The default field separator is '|' and the encoding characters are, in order,
            // component '^', repetition '~', escape '\' and subcomponent '&'. Use the other
            // constructor for messages whose header declares different ones.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Initializes a new instance of the <see ref="HL7.Structures.MFN_M08_MF_TEST_NUMERIC_Structure"/> class.
        /// </summary>
        /// <param name="segments">Array of <see cref="string"/> containing all the Structure segments.</param>
        /// <param name="fieldSeperator">Character used as a Field Seperator.</param>
        /// <param name="encodingChars">Character array containing the encoding Characters.</param>
        public MFN_M08_MF_TEST_NUMERIC_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Parser for a MFN_M08_MF_TEST_NUMERIC_Structure Structure.
        /// </summary>
        /// <param name="segments">Array of <see cref="string"/> containing all the Structure segments.</param>
        /// <param name="fieldSeperator">Character used as a Field Seperator.</param>
        /// <param name="encodingChars">Character array containing the encoding Characters.</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // The parser walks the segments once, in a fixed order: MFE, OM1, OM2, OM3, OM4. Each
            // slot takes at most one segment and may be absent. A segment that arrives out of this
            // order is left unread, and so is a second copy of any slot.
            int i = 0;

            // The first three characters name the segment type. Every line must therefore hold at
            // least three characters, and the array must not be empty, or Substring and the index
            // throw.
            string segName = segments[i].Substring(0, 3);

            if (segName == "MFE")
            {
                this.masterFileEntry = new MFE_Segment(segments[i++], fieldSeperator, encodingChars);

                // Past the last segment the name becomes the empty string, which matches no later
                // check, so the remaining slots stay null.
                segName = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            if (segName == "OM1")
            {
                this.generalSegmentFieldsThatApplyToMostObservations = new OM1_Segment(segments[i++], fieldSeperator, encodingChars);

                segName = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            if (segName == "OM2")
            {
                this.numericObservationSegment = new OM2_Segment(segments[i++], fieldSeperator, encodingChars);

                segName = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            if (segName == "OM3")
            {
                this.categoricalServiceTestObservationSegment = new OM3_Segment(segments[i++], fieldSeperator, encodingChars);

                segName = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            if (segName == "OM4")
            {
                this.observationsThatRequireSpecimens = new OM4_Segment(segments[i++], fieldSeperator, encodingChars);

                segName = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
        }

        /// <summary>
        /// This tells whether a segment name belongs anywhere in this group. An enclosing parser
        /// uses it to decide how far the group extends.
        /// </summary>
        public static bool Contains(string str)
        {
            if (str == "MFE") return true;
            if (str == "OM1") return true;
            if (str == "OM2") return true;
            if (str == "OM3") return true;
            if (str == "OM4") return true;

            return false;
        }

        /// <summary>
        /// Only MFE opens a new group, so a second MFE marks the next repetition.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "MFE") return true;

            return false;
        }

        /// <summary>
        /// Create a String representation of the Structure.
        /// </summary>
        /// <param name="fieldSeperator">Character that should be used as a Field Seperator.</param>
        /// <param name="encodingChars">Character Array containing the Encoding Characters.</param>
        /// <returns>Returns the HL7 Structure as 1 or more HL7 Segments</returns>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            // The builder puts a carriage return in front of every segment, including the first.
            // The output therefore starts with a separator, and the enclosing message is expected
            // to join groups directly.
            StringBuilder builder = new StringBuilder();
            StringBuilder sb = new StringBuilder();
            char sep = '\x000D';

            if (this.masterFileEntry != null)
            {
                builder.Append(sep + this.masterFileEntry.ToString(fieldSeperator, encodingChars));
            }
            if (this.generalSegmentFieldsThatApplyToMostObservations != null)
            {
                builder.Append(sep + this.generalSegmentFieldsThatApplyToMostObservations.ToString(fieldSeperator, encodingChars));
            }
            if (this.numericObservationSegment != null)
            {
                builder.Append(sep + this.numericObservationSegment.ToString(fieldSeperator, encodingChars));
            }
            if (this.categoricalServiceTestObservationSegment != null)
            {
                builder.Append(sep + this.categoricalServiceTestObservationSegment.ToString(fieldSeperator, encodingChars));
            }

            if (this.observationsThatRequireSpecimens != null)
            {
                builder.Append(sep + this.observationsThatRequireSpecimens.ToString(fieldSeperator, encodingChars));
            }

            return builder.ToString();
        }
    }
}
