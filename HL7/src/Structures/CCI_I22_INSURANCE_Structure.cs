/*
 * Maps one insurance group to typed segments and back to text, holding at most one IN1, one IN2
 * and one IN3. Parser checks the three-character id of each segment string in that fixed order and
 * fills a slot only on a match. A missing segment therefore leaves its slot null, and an
 * out-of-order one ends parsing. StructureToString emits the filled slots in the same order, each
 * after a carriage return.
 */
using HL7;
using HL7.Enums;
using HL7.Segments;

namespace HL7.Structures {
	public class CCI_I22_INSURANCE_Structure : Structure {
		public IN1_Segment insurance { get; set; }
		public IN2_Segment insuranceAdditionalInfo { get; set; }
		public IN3_Segment insuranceAdditionalInfoCert { get; set; }
		public CCI_I22_INSURANCE_Structure() { }

		public CCI_I22_INSURANCE_Structure(string[] segments) { StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' }); }
	
		public CCI_I22_INSURANCE_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { StructureParser(segments, fieldSeperator, encodingChars); }


		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {

			int pos = 0;
			// Throws on an empty array or on a first string shorter than three characters.
			string currentSegment = segments[pos].Substring(0, 3);

			
			if (currentSegment == "IN1") {
			
				insurance = new IN1_Segment(segments[pos++], fieldSeperator, encodingChars);
				currentSegment = (pos < segments.Length) ? segments[pos].Substring(0, 3) : "";
			
				}

			if (currentSegment == "IN2") {
			
				insuranceAdditionalInfo = new IN2_Segment(segments[pos++], fieldSeperator, encodingChars);
				currentSegment = (pos < segments.Length) ? segments[pos].Substring(0, 3) : "";
			
				}

			// Only one IN3 is taken, so for IN1, IN3, IN3 the second IN3 is left unconsumed.
			if (currentSegment == "IN3") {
			
				insuranceAdditionalInfoCert = new IN3_Segment(segments[pos++], fieldSeperator, encodingChars);
				currentSegment = (pos < segments.Length) ? segments[pos].Substring(0, 3) : "";
			
				}
			
		}

		public static bool Contains(string str) {
			switch (str) {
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
		/// Only IN1 opens the group, even though Contains also accepts IN2 and IN3.
		/// </summary>
		public static bool StartOfStructure(string str) {
			switch (str) {
			case "IN1":
				return true;
			default:
				return false;
			}
		}



		protected override string StructureToString(char fieldSeperator, char[] encodingChars) {
			var retVal = new System.Text.StringBuilder();
			var tempStr = new System.Text.StringBuilder();
			char segSeperator = '\r';

			if (insurance != null) {
				retVal.Append(segSeperator + insurance.ToString(fieldSeperator, encodingChars));
			}

			if (insuranceAdditionalInfo != null) {
				retVal.Append(segSeperator + insuranceAdditionalInfo.ToString(fieldSeperator, encodingChars));
			}

			if (insuranceAdditionalInfoCert != null) {
				retVal.Append(segSeperator + insuranceAdditionalInfoCert.ToString(fieldSeperator, encodingChars));
			}


			// Returns an empty string when no slot is set; otherwise the result begins with a
			// carriage return.
			return retVal.ToString();
		}
	}
}
