/*
 * Holds one STZ sterilization segment and the NTE notes that follow it, read from an array of raw
 * segment strings and written back as carriage-return-separated text. Parser reads an optional
 * STZ, then consecutive NTE segments, stopping at the first id that is neither. Contains and
 * StartOfStructure let an enclosing parser gather the STZ and its notes into one instance and
 * start a new one at each STZ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Interfaces;
using HL7.Segments;

namespace HL7.Structures
{
	public class MFN_M16_MATERIAL_ITEM_RECORD_STERILIZATION_Structure : Structure
    {

		#region Properties
		private STZ_Segment _sterilizationParameters;
        /// <summary>
        /// SterilizationParameters
        /// </summary>
        public STZ_Segment sterilizationParameters
		{
			get { return _sterilizationParameters; }
			set { _sterilizationParameters = value; }
		}

        /// <summary>
        /// Empty rather than null after parsing when no NTE follows the STZ.
        /// </summary>
        private NTE_Segment[] _notesForStz;
        /// <summary>
        /// NotesForSTZ
        /// </summary>
        public NTE_Segment[] notesForStz
		{
			get { return _notesForStz; }
			set { _notesForStz = value; }
		}

		#endregion

		#region Constructors

		public MFN_M16_MATERIAL_ITEM_RECORD_STERILIZATION_Structure() { }

        public MFN_M16_MATERIAL_ITEM_RECORD_STERILIZATION_Structure(string[] segments) : this(segments, '|', new char[] { '^', '~', '\\', '&' }) { }

        public MFN_M16_MATERIAL_ITEM_RECORD_STERILIZATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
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
            // The id is the first three characters, so an empty array or a shorter first string
            // throws here.
            string segumentId = segments[segmentsCount].Substring(0, 3);
            List<NTE_Segment> _notesForStzList = new List<NTE_Segment>();

            // STZ
            if (segumentId == "STZ")
            {
                this.sterilizationParameters = new STZ_Segment(segments[segmentsCount++], fieldSeperator, encodingChars);
                segumentId = segmentsCount < segments.Length ? segments[segmentsCount].Substring(0, 3) : "";
            }

            // NTE
            while (segumentId == "NTE")
            {
                // For STZ, NTE, OBX the notes array ends with one entry, and OBX stops the loop
                // and is left unread by this class.
                _notesForStzList.Add(new NTE_Segment(segments[segmentsCount++], fieldSeperator, encodingChars));
                // The empty string past the last segment ends the loop.
                segumentId = segmentsCount < segments.Length ? segments[segmentsCount].Substring(0, 3) : "";
            }

            this.notesForStz = _notesForStzList.ToArray();

        }


		/// <summary>
		/// Check to see if the structures HL7 string startes with indicated string
		/// </summary>
		public static bool Contains(string str)
		{
			if (str == "STZ")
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
			// Only STZ opens a group, so NTE segments stay with the STZ before them.
			if (str == "STZ")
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
			// Each segment is preceded by this carriage return, so output starts with '\r' and has
			// no trailing separator.
			char segmentSeperator = '\r';

			// STZ
			if (this.sterilizationParameters != null)
				encodedMessage.Append(segmentSeperator + this.sterilizationParameters.ToString(fieldSeperator, encodingChars));

			// NTE
			if (this.notesForStz != null && this.notesForStz.Count() != 0)
			{
				foreach (NTE_Segment seg in this.notesForStz)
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
