/*
 * Maps a medication administration detail group to typed segments and back to text: a run of RXA
 * segments, at most one RXR, then a run of OBX. Parser reads segment strings from the start and
 * compares each one's first three characters with the next expected id. It collects repeats into
 * lists until the id changes and stops at the first string that fits no remaining slot.
 * StructureToString writes the parsed segments back in that order, each led by a carriage return.
 * The static Contains and StartOfStructure checks report which ids belong to the group and that
 * RXA opens it.
 */
using System;
using System.Linq;
using HL7;
using HL7.Enums;
using HL7.Segments;

namespace HL7.Structures {
	public class CCI_I22_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure : Structure {
		public RXA_Segment[] pharmacyTreatmentAdministration { get; set; }
		public RXR_Segment pharmacyTreatmentRoute { get; set; }
		public OBX_Segment[] observationResult { get; set; }
		public CCI_I22_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure() { }

		public CCI_I22_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure(string[] segments) { StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' }); }
	
		public CCI_I22_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { StructureParser(segments, fieldSeperator, encodingChars); }


		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {

			int pos = 0;
			// Parser itself does not require an RXA first: a leading RXR or OBX is still taken,
			// which leaves the RXA array empty.
			string currentSegment = segments[pos].Substring(0, 3);

			var Tpharmacy_treatment_administration = new System.Collections.Generic.List<RXA_Segment>();
			var Tobservation_result = new System.Collections.Generic.List<OBX_Segment>();
			
			if (currentSegment == "RXA") {
				while (currentSegment == "RXA") {
					Tpharmacy_treatment_administration.Add(new RXA_Segment(segments[pos++], fieldSeperator, encodingChars));
					currentSegment = (pos < segments.Length) ? segments[pos].Substring(0, 3) : "";
				}
			}

			// Example: RXA, RXA, RXR, OBX, RXA fills two RXA entries, the route and one OBX. The
			// trailing RXA is not read because the RXA step has already passed.
			if (currentSegment == "RXR") {
			
				pharmacyTreatmentRoute = new RXR_Segment(segments[pos++], fieldSeperator, encodingChars);
				currentSegment = (pos < segments.Length) ? segments[pos].Substring(0, 3) : "";
			
				}

			if (currentSegment == "OBX") {
				while (currentSegment == "OBX") {
					Tobservation_result.Add(new OBX_Segment(segments[pos++], fieldSeperator, encodingChars));
					currentSegment = (pos < segments.Length) ? segments[pos].Substring(0, 3) : "";
				}
			}
			// Both lists become arrays even when empty, so after a parse StructureToString sees
			// empty arrays instead of null.
			pharmacyTreatmentAdministration = Tpharmacy_treatment_administration.ToArray();
			observationResult = Tobservation_result.ToArray();
			
		}

		public static bool Contains(string str) {
			switch (str) {
			case "RXA":
				return true;
			case "RXR":
				return true;
			case "OBX":
				return true;

			default:
				return false;
			}
		}

		public static bool StartOfStructure(string str) {
			switch (str) {
			case "RXA":
				return true;
			default:
				return false;
			}
		}



		protected override string StructureToString(char fieldSeperator, char[] encodingChars) {
			var retVal = new System.Text.StringBuilder();
			var tempStr = new System.Text.StringBuilder();
			char segSeperator = '\r';

			if (pharmacyTreatmentAdministration != null &&
			    pharmacyTreatmentAdministration.Count() != 0) {
				foreach (var loopitem in pharmacyTreatmentAdministration) {
					tempStr.Append(segSeperator);
					tempStr.Append(loopitem.ToString(fieldSeperator, encodingChars));
				}
				retVal.Append(tempStr);
				// A fresh builder keeps the OBX run from reprinting the RXA text.
				tempStr = new System.Text.StringBuilder();
			}

			if (pharmacyTreatmentRoute != null) {
				retVal.Append(segSeperator + pharmacyTreatmentRoute.ToString(fieldSeperator, encodingChars));
			}

			if (observationResult != null &&
			    observationResult.Count() != 0) {
				foreach (var loopitem in observationResult) {
					tempStr.Append(segSeperator);
					tempStr.Append(loopitem.ToString(fieldSeperator, encodingChars));
				}
				retVal.Append(tempStr);
				tempStr = new System.Text.StringBuilder();
			}


			// Returns an empty string when nothing is set; otherwise the result begins with a
			// carriage return.
			return retVal.ToString();
		}
	}
}
