/*
 * Holds one OBX observation and the NTE notes that follow it, read from an array of raw segment
 * strings and written back as text with a carriage return before each segment. The constructors
 * hand the segments and delimiters to the base StructureParser, and the Parser override reads them
 * in a fixed order: an optional OBX, then any number of NTE. The static Contains and
 * StartOfStructure tests let an enclosing parser decide which ids belong here and where a new
 * group starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Interfaces;
using HL7.Segments;

namespace HL7.Structures
{
	public class MDM_T02_OBSERVATION_Structure : Structure
    {

		#region Properties
		private OBX_Segment _observationResultOneOrMoreRequired;
        /// <summary>
        /// ObservationResultOneOrMoreRequired
        /// </summary>
        public OBX_Segment observationResultOneOrMoreRequired
		{
			get { return _observationResultOneOrMoreRequired; }
			set { _observationResultOneOrMoreRequired = value; }
		}

        /// <summary>
        /// After Parser runs this is an empty array rather than null when no NTE follows, while the
        /// OBX field stays null if no OBX was read.
        /// </summary>
        private NTE_Segment[] _notesAndCommentsSegmentForObx;
        /// <summary>
        /// NotesAndCommentsSegmentForOBX
        /// </summary>
        public NTE_Segment[] notesAndCommentsSegmentForObx
		{
			get { return _notesAndCommentsSegmentForObx; }
			set { _notesAndCommentsSegmentForObx = value; }
		}

		#endregion

		#region Constructors

		public MDM_T02_OBSERVATION_Structure() { }

        public MDM_T02_OBSERVATION_Structure(string[] segments) : this(segments, '|', new char[] { '^', '~', '\\', '&' }) { }

        public MDM_T02_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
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
            // The id is the first three characters of each string, so an empty array or a first
            // string shorter than three characters throws here.
            string segumentId = segments[segmentsCount].Substring(0, 3);
            List<NTE_Segment> _notesAndCommentsSegmentForObxList = new List<NTE_Segment>();

            // OBX
            if (segumentId == "OBX")
            {
                this.observationResultOneOrMoreRequired = new OBX_Segment(segments[segmentsCount++], fieldSeperator, encodingChars);
                // Past the last segment the id becomes the empty string, which matches no test
                // below and ends parsing.
                segumentId = segmentsCount < segments.Length ? segments[segmentsCount].Substring(0, 3) : "";
            }

            // NTE
            while (segumentId == "NTE")
            {
                // For OBX, NTE, NTE the OBX step leaves segmentsCount at 1, this loop reads
                // indexes 1 and 2 and then stops on the empty id, giving two notes; a segment that
                // is neither OBX nor NTE stops the loop and it and all later segments are left
                // unread.
                _notesAndCommentsSegmentForObxList.Add(new NTE_Segment(segments[segmentsCount++], fieldSeperator, encodingChars));
                segumentId = segmentsCount < segments.Length ? segments[segmentsCount].Substring(0, 3) : "";
            }

            this.notesAndCommentsSegmentForObx = _notesAndCommentsSegmentForObxList.ToArray();

        }


		/// <summary>
		/// Check to see if the structures HL7 string startes with indicated string
		/// </summary>
		public static bool Contains(string str)
		{
			if (str == "OBX")
				return true;
			else if (str == "NTE")
				return true;
			else
				return false;
		}

		/// <summary>
		/// Check to see if the structure recognizes the sent segment id as the segment that starts the structure
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			// Only OBX opens a group, so an enclosing parser that meets a second OBX starts a new
			// instance, while NTE stays with the group before it.
			if (str == "OBX")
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
			// Each segment gets the carriage return in front, so non-empty output starts with '\r'
			// and has none at the end; with nothing set the result is the empty string.
			char segmentSeperator = '\r';

			// OBX
			if (this.observationResultOneOrMoreRequired != null)
				encodedMessage.Append(segmentSeperator + this.observationResultOneOrMoreRequired.ToString(fieldSeperator, encodingChars));

			// NTE
			if (this.notesAndCommentsSegmentForObx != null && this.notesAndCommentsSegmentForObx.Count() != 0)
			{
				foreach (NTE_Segment seg in this.notesAndCommentsSegmentForObx)
				{
					structEncodedMessage.Append(segmentSeperator);
					structEncodedMessage.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				encodedMessage.Append(structEncodedMessage);
				structEncodedMessage = new StringBuilder();
			}

			return encodedMessage.ToString();
		}
    }

}
