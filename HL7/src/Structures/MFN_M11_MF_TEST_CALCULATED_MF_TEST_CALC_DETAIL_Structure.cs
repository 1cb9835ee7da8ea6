/*
 * Holds the calculation detail of a master-file test: an optional OM6 segment followed by an
 * optional OM2 segment, each read at most once. Parser tests the tags in that order from the front
 * of the array, and StructureToString writes them back the same way. Contains accepts both tags
 * but StartOfStructure only OM6, so a caller can treat OM6 as the opener of a new detail.
 */
namespace HL7.Structures
{
	public class MFN_M11_MF_TEST_CALCULATED_MF_TEST_CALC_DETAIL_Structure : Structure
	{
		private HL7.Segments.OM6_Segment observationsCalculatedFromOtherObservationsField;
		private HL7.Segments.OM2_Segment numericObservationSegmentField;

		public HL7.Segments.OM6_Segment observationsCalculatedFromOtherObservations
		{
			get
			{
				return this.observationsCalculatedFromOtherObservationsField;
			}
			set
			{
				this.observationsCalculatedFromOtherObservationsField = value;
			}
		}

		public HL7.Segments.OM2_Segment numericObservationSegment
		{
			get
			{
				return this.numericObservationSegmentField;
			}
			set
			{
				this.numericObservationSegmentField = value;
			}
		}

		public MFN_M11_MF_TEST_CALCULATED_MF_TEST_CALC_DETAIL_Structure()
		{
		}

		/// <summary>
		/// Defaults to '|' as field separator and ^ ~ \ &amp; as encoding characters.
		/// </summary>
		public MFN_M11_MF_TEST_CALCULATED_MF_TEST_CALC_DETAIL_Structure(string[] segments): this (segments, '|', new char[] {'^','~','\\','&'})
		{
		}

		public MFN_M11_MF_TEST_CALCULATED_MF_TEST_CALC_DETAIL_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}

		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int idx = 0;
			// Throws if the array is empty or its first segment is shorter than three characters.
			string str = segments[idx].Substring(0, 3);
			if (str == "OM6")
			{
				observationsCalculatedFromOtherObservations = new HL7.Segments.OM6_Segment(segments[idx++], fieldSeperator, encodingChars);
				str = (idx < segments.Length ? segments[idx].Substring(0, 3) : "");
			}

			// OM2 is checked whether or not OM6 matched. For tags OM2, OM6, OM2 is stored, and OM6
			// is left unread because its check has already passed.
			if (str == "OM2")
			{
				numericObservationSegment = new HL7.Segments.OM2_Segment(segments[idx++], fieldSeperator, encodingChars);
				str = (idx < segments.Length ? segments[idx].Substring(0, 3) : "");
			}
		}

		public static bool Contains(string str)
		{
			if (str == "OM6")
			{
				return true;
			}
			else if (str == "OM2")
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
			if (str == "OM6")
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
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			System.Text.StringBuilder additionalSegmentsStringBuilder = new System.Text.StringBuilder();
			// Each present segment gets a leading carriage return, giving "\rOM6…\rOM2…", and a
			// null segment is simply omitted.
			char carrigeReturn = '\r';
			if (observationsCalculatedFromOtherObservations != null)
			{
				stringBuilder.Append((carrigeReturn + this.observationsCalculatedFromOtherObservations.ToString(fieldSeperator, encodingChars)));
			}

			if (numericObservationSegment != null)
			{
				stringBuilder.Append((carrigeReturn + this.numericObservationSegment.ToString(fieldSeperator, encodingChars)));
			}

			return stringBuilder.ToString();
		}
	}
}
