/*
 * Holds one insurance group of up to three segments, IN1, IN2 and IN3, each optional but read only
 * in that order. Parser checks the current three-letter code against each in turn, so a segment
 * out of order, such as IN1 after IN2, stops reading, and any leftover segments are ignored.
 * StructureToString writes whichever segments are set, each preceded by a carriage return.
 */
using System;
using System.Linq;
using System.Text;
using HL7.Fields;
using HL7.Segments;

namespace HL7.Structures
{
	public class OMN_O07_PATIENT_INSURANCE_Structure : Structure
	{
		private IN1_Segment _IN1_segment;
		private IN2_Segment _IN2_segment;
		private IN3_Segment _IN3_segment;
		public IN1_Segment insurance
		{
			get { return this._IN1_segment; }
			set { this._IN1_segment = value;  }
		}
		public IN2_Segment insuranceAdditionalInformation
		{
			get { return this._IN2_segment; }
			set { this._IN2_segment = value;  }
		}
		public IN3_Segment insuranceAdditionalInformationCertification
		{
			get { return this._IN3_segment; }
			set { this._IN3_segment = value;  }
		}
		public OMN_O07_PATIENT_INSURANCE_Structure()
		{
		}
		public OMN_O07_PATIENT_INSURANCE_Structure(string[] segments)
		{
			this.StructureParser(segments, '|', new char[] { '^','~','\\','&' });
		}
		public OMN_O07_PATIENT_INSURANCE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			this.StructureParser(segments, fieldSeperator, encodingChars);
		}
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{

			int i = 0;

			// At least one segment of three or more characters is required, or the indexing or
			// Substring throws.
			string actual = segments[i].Substring(0, 3);
			if (actual == "IN1")
			{
				insurance = new IN1_Segment(segments[i++], fieldSeperator, encodingChars);
				// Past the end the code is "", so the later checks never index beyond the array.
				actual = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}
			if (actual == "IN2")
			{
				insuranceAdditionalInformation = new IN2_Segment(segments[i++], fieldSeperator, encodingChars);
				actual = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}
			if (actual == "IN3")
			{
				insuranceAdditionalInformationCertification = new IN3_Segment(segments[i++], fieldSeperator, encodingChars);
				actual = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}
		}
		/// <summary>
		/// Check if the segment is part of the structure
		/// </summary>
		/// <param name="str"></param>
		/// <returns>true/false</returns>
		public static bool Contains(string str)
		{
			// Accepts exactly IN1, IN2 and IN3; a run of these codes can hold several groups, and
			// StartOfStructure marks where each one begins.
			if (str == "IN1")
			{
				return true;
			}
			if (str == "IN2")
			{
				return true;
			}
			if (str == "IN3")
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Check if the segment is a start segment for the structure
		/// </summary>
		/// <param name="str"></param>
		/// <returns>true/false</returns>
		public static bool StartOfStructure(string str)
		{
			// Only IN1 starts a group, so IN1, IN2, IN1 holds two groups: [IN1, IN2] and [IN1].
			if (str == "IN1")
			{
				return true;
			}
			return false;
		}


		protected override String StructureToString(char fieldSeperator, char[] encodingChars)
		{
			var builder = new StringBuilder();
			var subStructureBuilder = new StringBuilder();
			// The carriage return goes before each segment, so the result starts with one and is
			// empty when no segment is set.
			char SegmentDelimiter = '\x0D';
			if (insurance != null)
			{
				builder.Append("" + SegmentDelimiter + insurance.ToString(fieldSeperator, encodingChars));
			}
			if (insuranceAdditionalInformation != null)
			{
				builder.Append("" + SegmentDelimiter + insuranceAdditionalInformation.ToString(fieldSeperator, encodingChars));
			}
			if (insuranceAdditionalInformationCertification != null)
			{
				builder.Append("" + SegmentDelimiter + insuranceAdditionalInformationCertification.ToString(fieldSeperator, encodingChars));
			}

			return builder.ToString();
		}
	}
}
