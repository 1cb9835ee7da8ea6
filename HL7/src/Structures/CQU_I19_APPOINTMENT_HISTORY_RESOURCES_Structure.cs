/*
 * Holds a group that has at most one RGS segment. Parser reads it from the front of a raw segment
 * array, and StructureToString writes it back. Contains and StartOfStructure both accept only the
 * tag "RGS", which tells an enclosing parser which segment belongs to the group and which one
 * opens it.
 */
namespace HL7.Structures
{
	public class CQU_I19_APPOINTMENT_HISTORY_RESOURCES_Structure : Structure
	{
		private HL7.Segments.RGS_Segment resourceGroupSegmentField;

		public HL7.Segments.RGS_Segment resourceGroupSegment
		{
			get
			{
				return this.resourceGroupSegmentField;
			}
			set
			{
				this.resourceGroupSegmentField = value;
			}
		}

		public CQU_I19_APPOINTMENT_HISTORY_RESOURCES_Structure()
		{
		}

		/// <summary>
		/// Parses with the standard HL7 delimiters: '|' between fields, then the component,
		/// repetition, escape and subcomponent characters in that order.
		/// </summary>
		public CQU_I19_APPOINTMENT_HISTORY_RESOURCES_Structure(string[] segments): this (segments, '|', new char[] {'^','~','\\','&'})
		{
		}

		public CQU_I19_APPOINTMENT_HISTORY_RESOURCES_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}

		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int idx = 0;
			// The array must hold at least one segment of three or more characters, or the index
			// or Substring throws. If the first tag is not RGS, resourceGroupSegment stays null
			// and nothing is read.
			string str = segments[idx].Substring(0, 3);
			if (str == "RGS")
			{
				resourceGroupSegment = new HL7.Segments.RGS_Segment(segments[idx++], fieldSeperator, encodingChars);
				str = (idx < segments.Length ? segments[idx].Substring(0, 3) : "");
			}
		}

		public static bool Contains(string str)
		{
			if (str == "RGS")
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
			if (str == "RGS")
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
			if (resourceGroupSegment != null)
			{
				// Each written segment is preceded by a carriage return, so a filled group yields
				// "\r" followed by the RGS text, and an empty group yields an empty string.
				stringBuilder.Append((carrigeReturn + this.resourceGroupSegment.ToString(fieldSeperator, encodingChars)));
			}

			return stringBuilder.ToString();
		}
	}
}
