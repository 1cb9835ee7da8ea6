/*
 * Parses a calculated-test master-file group: an optional MFE segment, an optional OM1 segment,
 * then one nested calculation detail. Parser reads the two segments in that order, then gathers
 * every following segment the detail type's Contains accepts and hands that run to a single detail
 * instance. Unlike repeating groups, the run is never split on StartOfStructure, so at most one
 * detail exists. StructureToString writes MFE, OM1 and then the detail's own text.
 */
using System;
using System.Collections.Generic;
namespace HL7.Structures
{
	public class MFN_M11_MF_TEST_CALCULATED_Structure : Structure
	{
		private HL7.Segments.MFE_Segment masterFileEntryField;
		private HL7.Segments.OM1_Segment generalSegmentFieldsThatApplyToMostObservationsField;
		private HL7.Structures.MFN_M11_MF_TEST_CALCULATED_MF_TEST_CALC_DETAIL_Structure mfTestCalcDetailField;

		public HL7.Segments.MFE_Segment masterFileEntry
		{
			get
			{
				return this.masterFileEntryField;
			}
			set
			{
				this.masterFileEntryField = value;
			}
		}

		public HL7.Segments.OM1_Segment generalSegmentFieldsThatApplyToMostObservations
		{
			get
			{
				return this.generalSegmentFieldsThatApplyToMostObservationsField;
			}
			set
			{
				this.generalSegmentFieldsThatApplyToMostObservationsField = value;
			}
		}

		public HL7.Structures.MFN_M11_MF_TEST_CALCULATED_MF_TEST_CALC_DETAIL_Structure mfTestCalcDetail
		{
			get
			{
				return this.mfTestCalcDetailField;
			}
			set
			{
				this.mfTestCalcDetailField = value;
			}
		}

		public MFN_M11_MF_TEST_CALCULATED_Structure()
		{
		}

		public MFN_M11_MF_TEST_CALCULATED_Structure(string[] segments): this (segments, '|', new char[] {'^','~','\\','&'})
		{
		}

		public MFN_M11_MF_TEST_CALCULATED_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}

		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int idx = 0;
			// The first segment must exist and be at least three characters long, or indexing or
			// Substring throws.
			string str = segments[idx].Substring(0, 3);
			if (str == "MFE")
			{
				masterFileEntry = new HL7.Segments.MFE_Segment(segments[idx++], fieldSeperator, encodingChars);
				str = (idx < segments.Length ? segments[idx].Substring(0, 3) : "");
			}

			// For tags OM1, MFE, OM1 is stored and MFE is then left unread, because no later step
			// accepts MFE.
			if (str == "OM1")
			{
				generalSegmentFieldsThatApplyToMostObservations = new HL7.Segments.OM1_Segment(segments[idx++], fieldSeperator, encodingChars);
				str = (idx < segments.Length ? segments[idx].Substring(0, 3) : "");
			}

			// All consecutive OM6 or OM2 segments go to one detail. For OM6, OM2, OM6 the detail
			// receives three segments, but its Parser keeps only the first two.
			if (HL7.Structures.MFN_M11_MF_TEST_CALCULATED_MF_TEST_CALC_DETAIL_Structure.Contains(str))
			{
				List<string> additionalSegments = new List<string>();
				while (HL7.Structures.MFN_M11_MF_TEST_CALCULATED_MF_TEST_CALC_DETAIL_Structure.Contains(str))
				{
					additionalSegments.Add(segments[idx++]);
					if (idx < segments.Length)
					{
						str = segments[idx].Substring(0, 3);
					}
					else
					{
						// Clearing the tag and breaking at the end of the array keeps the index
						// from running past the last segment.
						str = "";
						break;
					}
				}

				// Built only after at least one segment has been gathered, so the detail never
				// receives an empty array.
				mfTestCalcDetail = new MFN_M11_MF_TEST_CALCULATED_MF_TEST_CALC_DETAIL_Structure(additionalSegments.ToArray(), fieldSeperator, encodingChars);
			}
		}

		public static bool Contains(string str)
		{
			if (str == "MFE")
			{
				return true;
			}
			else if (str == "OM1")
			{
				return true;
			}
			else if (HL7.Structures.MFN_M11_MF_TEST_CALCULATED_MF_TEST_CALC_DETAIL_Structure.Contains(str))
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
			if (str == "MFE")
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
			char carrigeReturn = '\r';
			if (masterFileEntry != null)
			{
				stringBuilder.Append((carrigeReturn + this.masterFileEntry.ToString(fieldSeperator, encodingChars)));
			}

			if (generalSegmentFieldsThatApplyToMostObservations != null)
			{
				stringBuilder.Append((carrigeReturn + this.generalSegmentFieldsThatApplyToMostObservations.ToString(fieldSeperator, encodingChars)));
			}

			if (mfTestCalcDetail != null)
			{
				// The detail's text is appended as returned, with no carriage return added here,
				// unlike MFE and OM1.
				stringBuilder.Append(this.mfTestCalcDetail.ToString(fieldSeperator, encodingChars));
			}

			return stringBuilder.ToString();
		}
	}
}
