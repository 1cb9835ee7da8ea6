/*
 * Holds a master-file entry for observation attributes made of up to three single segments, MFE,
 * OM1 and OM7, each optional and each read at most once. Parser reads them with one index in that
 * fixed order, and StructureToString writes the ones that are set in the same order, each preceded
 * by a carriage return. Contains and StartOfStructure tell an enclosing parser which ids belong to
 * this group and that MFE opens a new one.
 */
using System;
using System.Linq;
using System.Text;
using HL7.Interfaces;
using HL7.Segments;

namespace HL7.Structures
{
	public class MFN_M12_MF_OBS_ATTRIBUTES_Structure : Structure
    {

		#region Properties
		private MFE_Segment _masterFileEntry;
        /// <summary>
        /// MasterFileEntry
        /// </summary>
        public MFE_Segment masterFileEntry
		{
			get { return _masterFileEntry; }
			set { _masterFileEntry = value; }
		}

        /// <summary>
        /// Null until an OM1 segment is parsed or assigned; StructureToString then skips it.
        /// </summary>
        private OM1_Segment _generalSegmentFieldsThatApplyToMostObservations;
        /// <summary>
        /// GeneralSegmentFieldsThatApplyToMostObservations
        /// </summary>
        public OM1_Segment generalSegmentFieldsThatApplyToMostObservations
		{
			get { return _generalSegmentFieldsThatApplyToMostObservations; }
			set { _generalSegmentFieldsThatApplyToMostObservations = value; }
		}

        private OM7_Segment _otherBasicObservationServiceAttributes;
        /// <summary>
        /// OtherBasicObservationServiceAttributes
        /// </summary>
        public OM7_Segment otherBasicObservationServiceAttributes
		{
			get { return _otherBasicObservationServiceAttributes; }
			set { _otherBasicObservationServiceAttributes = value; }
		}

		#endregion

		#region Constructors

		public MFN_M12_MF_OBS_ATTRIBUTES_Structure() { }

        public MFN_M12_MF_OBS_ATTRIBUTES_Structure(string[] segments) : this(segments, '|', new char[] { '^', '~', '\\', '&' }) { }

        public MFN_M12_MF_OBS_ATTRIBUTES_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
		}

		#endregion


		/// <summary>
		/// Parser for the HL7 string to return the objects
		/// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int segmentsCount = 0;
            // An empty array or a first string shorter than three characters throws on Substring.
            string segumentId = segments[segmentsCount].Substring(0, 3);

            // MFE
            if (segumentId == "MFE")
            {
                this.masterFileEntry = new MFE_Segment(segments[segmentsCount++], fieldSeperator, encodingChars);
                // When input runs out the id becomes the empty string, so the remaining tests fail
                // and the fields stay null.
                segumentId = segmentsCount < segments.Length ? segments[segmentsCount].Substring(0, 3) : "";
            }

            // OM1
            if (segumentId == "OM1")
            {
                this.generalSegmentFieldsThatApplyToMostObservations = new OM1_Segment(segments[segmentsCount++], fieldSeperator, encodingChars);
                segumentId = segmentsCount < segments.Length ? segments[segmentsCount].Substring(0, 3) : "";
            }

            // OM7
            if (segumentId == "OM7")
            {
                // Order matters: for MFE, OM7, OM1 the MFE step moves to index 1, the OM1 test
                // fails on OM7, this step reads OM7 and moves to index 2, and the trailing OM1 is
                // never read. A repeated segment is also left unread, since each step runs at most
                // once.
                this.otherBasicObservationServiceAttributes = new OM7_Segment(segments[segmentsCount++], fieldSeperator, encodingChars);
                segumentId = segmentsCount < segments.Length ? segments[segmentsCount].Substring(0, 3) : "";
            }

        }


		/// <summary>
		/// Check to see if the structures HL7 string startes with indicated string
		/// </summary>
		public static bool Contains(string str)
		{
			// Lists every id Parser can consume, so an enclosing parser keeps passing segments
			// here only while they are MFE, OM1 or OM7.
			if (str == "MFE")
				return true;
			else if (str == "OM1")
				return true;
			else if (str == "OM7")
				return true;
			else
				return false;
		}

		/// <summary>
		/// Check to see if the structure recognizes the sent segment id as the segment that starts the structure
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			// A second MFE seen by an enclosing parser starts a new instance instead of being
			// added to this one.
			if (str == "MFE")
				return true;
			else
			    return false;
		}

		/// <summary>
		/// Convert the structure sent to an HL7 string
		/// </summary>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder encodedMessage = new StringBuilder();
			StringBuilder structEncodedMessage = new StringBuilder();
			// Output begins with '\r' when at least one segment is set and is the empty string
			// when none is.
			char segmentSeperator = '\r';

			// MFE
			if (this.masterFileEntry != null)
				encodedMessage.Append(segmentSeperator + this.masterFileEntry.ToString(fieldSeperator, encodingChars));

			// OM1
			if (this.generalSegmentFieldsThatApplyToMostObservations != null)
				encodedMessage.Append(segmentSeperator + this.generalSegmentFieldsThatApplyToMostObservations.ToString(fieldSeperator, encodingChars));

			// OM7
			if (this.otherBasicObservationServiceAttributes != null)
				encodedMessage.Append(segmentSeperator + this.otherBasicObservationServiceAttributes.ToString(fieldSeperator, encodingChars));

			return encodedMessage.ToString();
		}
    }

}
