/*
 * Reads and writes one observation group: an optional OBX segment and the NTE segments directly
 * after it. Parser moves one index through the array, reading OBX first and then looping over
 * notes until the tag changes or the array ends. StructureToString emits the same order, one
 * carriage return before each segment. StartOfStructure accepts only OBX while Contains also
 * accepts NTE, so a caller can split a run of these segments into separate groups at each OBX.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace HL7.Structures
{
	public class DFT_P11_COMMON_ORDER_OBSERVATION_Structure : Structure
	{
		private HL7.Segments.OBX_Segment observationsResultField;
		private HL7.Segments.NTE_Segment[] notesAndCommentsOnResultField;

		public HL7.Segments.OBX_Segment observationsResult
		{
			get
			{
				return this.observationsResultField;
			}
			set
			{
				this.observationsResultField = value;
			}
		}

		public HL7.Segments.NTE_Segment[] notesAndCommentsOnResult
		{
			get
			{
				return this.notesAndCommentsOnResultField;
			}
			set
			{
				this.notesAndCommentsOnResultField = value;
			}
		}

		public DFT_P11_COMMON_ORDER_OBSERVATION_Structure()
		{
		}

		/// <summary>
		/// The delimiters default to '|' and ^ ~ \ &amp;.
		/// </summary>
		public DFT_P11_COMMON_ORDER_OBSERVATION_Structure(string[] segments): this (segments, '|', new char[] {'^','~','\\','&'})
		{
		}

		public DFT_P11_COMMON_ORDER_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}

		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int idx = 0;
			// The array needs at least one entry of three or more characters, or this line throws.
			string str = segments[idx].Substring(0, 3);
			// Collected in a list and turned into an array at the end, so parsing always leaves an
			// array, empty when there are no notes.
			List<HL7.Segments.NTE_Segment> notesAndCommentsOnResult_F = new List<HL7.Segments.NTE_Segment>();
			if (str == "OBX")
			{
				observationsResult = new HL7.Segments.OBX_Segment(segments[idx++], fieldSeperator, encodingChars);
				str = (idx < segments.Length ? segments[idx].Substring(0, 3) : "");
			}

			// The loop stops at the first non-NTE tag or at the end of the array. For OBX, NTE,
			// OBX it keeps one observation and one note, and the second OBX stays unread.
			while (str == "NTE")
			{
				notesAndCommentsOnResult_F.Add(new HL7.Segments.NTE_Segment(segments[idx++], fieldSeperator, encodingChars));
				str = (idx < segments.Length ? segments[idx].Substring(0, 3) : "");
			}

			notesAndCommentsOnResult = notesAndCommentsOnResult_F.ToArray();
		}

		public static bool Contains(string str)
		{
			if (str == "OBX")
			{
				return true;
			}
			else if (str == "NTE")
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
			if (str == "OBX")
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
			if (observationsResult != null)
			{
				stringBuilder.Append((carrigeReturn + this.observationsResult.ToString(fieldSeperator, encodingChars)));
			}

			// The null check covers objects made with the parameterless constructor or given null
			// through the setter.
			if (notesAndCommentsOnResult != null && notesAndCommentsOnResult.Count() != 0)
			{
				foreach (var notesAndCommentsOnResult_I in notesAndCommentsOnResult)
				{
					additionalSegmentsStringBuilder.Append(carrigeReturn);
					additionalSegmentsStringBuilder.Append(notesAndCommentsOnResult_I.ToString(fieldSeperator, encodingChars));
				}

				stringBuilder.Append(additionalSegmentsStringBuilder);
				// The builder is replaced once its text is copied, so any later batch starts
				// empty.
				additionalSegmentsStringBuilder = new System.Text.StringBuilder();
			}

			return stringBuilder.ToString();
		}
	}
}
