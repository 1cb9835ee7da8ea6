/*
 * Maps one visit insurance group to typed segments and back to text. Parser walks the segment
 * strings in a fixed order: IN1, IN2, a run of IN3, then a run of ROL. It matches on each string's
 * first three characters and stops at the first segment that fits no remaining slot.
 * StructureToString writes the filled slots back in that same order, each preceded by a carriage
 * return. Contains reports which segment ids belong to the group, and StartOfStructure reports
 * that IN1 opens it.
 */
using System;
using System.Linq;
using HL7;
using HL7.Enums;
using HL7.Segments;

namespace HL7.Structures {
	public class BAR_P05_VISIT_INSURANCE_Structure : Structure {
		public IN1_Segment insurance { get; set; }
		public IN2_Segment insuranceAdditionalInfo { get; set; }
		public IN3_Segment[] insuranceAddLInfoCert { get; set; }
		public ROL_Segment[] role { get; set; }
		public BAR_P05_VISIT_INSURANCE_Structure() { }

		/// <summary>
		/// Uses the default field separator '|' and the standard HL7 component, repetition, escape
		/// and subcomponent characters ^ ~ \ &amp;.
		/// </summary>
		public BAR_P05_VISIT_INSURANCE_Structure(string[] segments) { StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' }); }
	
		public BAR_P05_VISIT_INSURANCE_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { StructureParser(segments, fieldSeperator, encodingChars); }


		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {

			int pos = 0;
			// Throws if segments is empty or its first string is shorter than three characters,
			// and the same holds for each later string that is read.
			string currentSegment = segments[pos].Substring(0, 3);

			var Tinsurance_add_l_info_cert = new System.Collections.Generic.List<IN3_Segment>();
			var Trole = new System.Collections.Generic.List<ROL_Segment>();
			
			if (currentSegment == "IN1") {
			
				insurance = new IN1_Segment(segments[pos++], fieldSeperator, encodingChars);
				// Past the end the id becomes empty, which matches no check, so every later step
				// is skipped.
				currentSegment = (pos < segments.Length) ? segments[pos].Substring(0, 3) : "";
			
				}

			if (currentSegment == "IN2") {
			
				insuranceAdditionalInfo = new IN2_Segment(segments[pos++], fieldSeperator, encodingChars);
				currentSegment = (pos < segments.Length) ? segments[pos].Substring(0, 3) : "";
			
				}

			if (currentSegment == "IN3") {
				// Example: IN1, IN3, IN3, ROL, PV1 leaves the IN2 slot null and fills two IN3
				// entries and one ROL entry. Parsing stops at PV1 without consuming it.
				while (currentSegment == "IN3") {
					Tinsurance_add_l_info_cert.Add(new IN3_Segment(segments[pos++], fieldSeperator, encodingChars));
					currentSegment = (pos < segments.Length) ? segments[pos].Substring(0, 3) : "";
				}
			}

			if (currentSegment == "ROL") {
				while (currentSegment == "ROL") {
					Trole.Add(new ROL_Segment(segments[pos++], fieldSeperator, encodingChars));
					currentSegment = (pos < segments.Length) ? segments[pos].Substring(0, 3) : "";
				}
			}
			// Both arrays are assigned even when no matching segment was seen, so after parsing
			// they are empty rather than null.
			insuranceAddLInfoCert = Tinsurance_add_l_info_cert.ToArray();
			role = Trole.ToArray();
			
		}

		public static bool Contains(string str) {
			switch (str) {
			case "IN1":
				return true;
			case "IN2":
				return true;
			case "IN3":
				return true;
			case "ROL":
				return true;

			default:
				return false;
			}
		}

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

			if (insuranceAddLInfoCert != null &&
			    insuranceAddLInfoCert.Count() != 0) {
				foreach (var loopitem in insuranceAddLInfoCert) {
					tempStr.Append(segSeperator);
					tempStr.Append(loopitem.ToString(fieldSeperator, encodingChars));
				}
				retVal.Append(tempStr);
				// A fresh builder keeps the ROL run below from repeating the IN3 text.
				tempStr = new System.Text.StringBuilder();
			}

			if (role != null &&
			    role.Count() != 0) {
				foreach (var loopitem in role) {
					tempStr.Append(segSeperator);
					tempStr.Append(loopitem.ToString(fieldSeperator, encodingChars));
				}
				retVal.Append(tempStr);
				tempStr = new System.Text.StringBuilder();
			}


			return retVal.ToString();
		}
	}
}
