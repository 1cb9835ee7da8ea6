/*
 * Parses and rebuilds an insurance group made of an IN1 segment optionally followed by IN2 and
 * IN3, each taken at most once. Parser checks the three names in a fixed order with one running
 * index, so a segment out of that order stops later ones from being recognized. Contains tells an
 * enclosing parser that IN1, IN2 and IN3 belong here, and StartOfStructure marks IN1 as the start
 * of a new insurance repetition. StructureToString writes each present segment back, with a
 * carriage return before each one.
 */
using System.Text;
using System.Linq;
using Base;
using HL7.Segments;
using HL7.DataTypes;
using HL7.DataTypes.Tables;

namespace HL7.Structures
{
	#region Code

    /// Segment Structure
    ///
    /// IN1
    /// [IN2]
    /// [IN3]
    /// 
	public class CCR_I16_INSURANCE_Structure : Structure
	{
        /// <summary>
        /// Null when the group did not begin with IN1.
        /// </summary>
        public IN1_Segment insurance { get; set; }
        public IN2_Segment insuranceAdditionalInfo { get; set; }
        public IN3_Segment insuranceAdditionalInfoCert { get; set; }

		/// Constructors
        public CCR_I16_INSURANCE_Structure() { }
		/// <summary>
		/// Uses '|' and ^ ~ \ &amp;, the usual HL7 delimiters.
		/// </summary>
		public CCR_I16_INSURANCE_Structure(string[] segments)
		{
			StructureParser(segments,'|', new char[] { '^', '~', '\\', '&' });
		}
		public CCR_I16_INSURANCE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments,fieldSeperator, encodingChars);
		}

		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			/// Start Parsing
			int i = 0;

			// Needs at least one segment of three or more characters, or indexing or Substring
			// throws.
			string segmentName = segments[i].Substring(0, 3);
				// Each check sees only the name left by the previous step. For example, segments
				// IN2 then IN1 set insuranceAdditionalInfo, then the IN3 check sees IN1, so
				// insurance stays null and IN1 is never read.
				if (segmentName == "IN1")
				{
					insurance = new IN1_Segment(segments[i++],fieldSeperator,encodingChars);
					segmentName = i < segments.Length ? segments[i].Substring(0, 3) : "";
				}
				if (segmentName == "IN2")
				{
					insuranceAdditionalInfo = new IN2_Segment(segments[i++],fieldSeperator,encodingChars);
					segmentName = i < segments.Length ? segments[i].Substring(0, 3) : "";
				}
				if (segmentName == "IN3")
				{
					insuranceAdditionalInfoCert = new IN3_Segment(segments[i++],fieldSeperator,encodingChars);
					segmentName = i < segments.Length ? segments[i].Substring(0, 3) : "";
				}
		}

		public static bool Contains(string str)
		{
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
        /// Only IN1 opens an insurance repetition, so a following IN2 or IN3 stays in the current
        /// group.
        /// </summary>
        public static bool StartOfStructure(string str) 
        {
            switch (str)
            {
                case "IN1":
                    return true;
                default:
                    return false;
            }
        }

		/// <summary>
		/// Absent segments are skipped, and no placeholder line is written for them.
		/// </summary>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder buffer = new StringBuilder();
			StringBuilder repeatBuffer = new StringBuilder();
			char lineSeperator = (char)HL7Constants.ASCII_CR;

			if (insurance != null)
				buffer.Append(lineSeperator + insurance.ToString(fieldSeperator, encodingChars));
			if (insuranceAdditionalInfo != null)
				buffer.Append(lineSeperator + insuranceAdditionalInfo.ToString(fieldSeperator, encodingChars));
			if (insuranceAdditionalInfoCert != null)
				buffer.Append(lineSeperator + insuranceAdditionalInfoCert.ToString(fieldSeperator, encodingChars));

			return buffer.ToString();
		}
	}
    #endregion
}
