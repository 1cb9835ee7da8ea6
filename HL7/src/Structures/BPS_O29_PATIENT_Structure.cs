/*
 * Holds the patient group of a BPS O29 message: a PID segment, an optional PD1, repeating PRT and
 * NTE segments, and a nested patient-visit structure. Parser walks the segment array once in that
 * fixed order, reading each segment's three-character id and consuming segments while they match
 * the current slot. A run of segments accepted by the visit structure's Contains is handed whole
 * to that structure. Contains and StartOfStructure let an enclosing parser decide which segments
 * belong here and where a group begins. StructureToString writes the parts back in the same order.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using HL7.DataTypes;
using HL7.Segments;
using System.Text;
using System.Linq;
namespace HL7.Structures
{
	public class BPS_O29_PATIENT_Structure: Structure
	{
		PID_Segment pidField;
		PD1_Segment pd1Field;
		PRT_Segment[] prtField;
		NTE_Segment[] nteField;
		BPS_O29_PATIENT_PATIENT_VISIT_Structure pATIENT_VISITField;
		public PID_Segment patientIdentification {
			get { return pidField; }
			set { pidField = value; }
		}
		public PD1_Segment additionalDemographics {
			get { return pd1Field; }
			set { pd1Field = value; }
		}
		public PRT_Segment[] participationForPatient {
			get { return prtField; }
			set { prtField = value; }
		}
		public NTE_Segment[] notesAndCommentsForPatientId {
			get { return nteField; }
			set { nteField = value; }
		}
		public BPS_O29_PATIENT_PATIENT_VISIT_Structure patientVisit {
			get { return pATIENT_VISITField; }
			set { pATIENT_VISITField = value; }
		}
		public BPS_O29_PATIENT_Structure () {}
		public BPS_O29_PATIENT_Structure(string[] segments) {
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&'});
		}
		public BPS_O29_PATIENT_Structure(string[] segments, char fieldSeperator, char[] encodingChars) {
			StructureParser(segments, fieldSeperator, encodingChars);
		}
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
			int segmentCounter = 0;
			// Needs at least one segment, and that segment must have three or more characters, or
			// Substring throws.
			string id = segments[ segmentCounter ].Substring(0, 3);
			var prtList = new List<PRT_Segment>();
			var nteList = new List<NTE_Segment>();
			if (id == "PID") {
			    patientIdentification = new PID_Segment(segments[segmentCounter++], fieldSeperator, encodingChars);
			    // Once the array is used up, id becomes "", which matches no later check, so the
			    // remaining steps are skipped.
			    id = (segmentCounter < segments.Length) ? segments[segmentCounter].Substring(0, 3) : "";
			}
			if (id == "PD1") {
			    additionalDemographics = new PD1_Segment(segments[segmentCounter++], fieldSeperator, encodingChars);
			    id = (segmentCounter < segments.Length) ? segments[segmentCounter].Substring(0, 3) : "";
			}
			// PRT and NTE repeat, so each loop consumes consecutive segments until a different id
			// appears.
			while (id == "PRT") {
				prtList.Add(new PRT_Segment(segments[segmentCounter++], fieldSeperator, encodingChars));
				id = (segmentCounter < segments.Length) ? segments[segmentCounter].Substring(0, 3) : "";
			}
			while (id == "NTE") {
				nteList.Add(new NTE_Segment(segments[segmentCounter++], fieldSeperator, encodingChars));
				id = (segmentCounter < segments.Length) ? segments[segmentCounter].Substring(0, 3) : "";
			}
			// Collects the contiguous run of segments that the visit structure accepts. The loop
			// exits with id set to "" when the array ends, and parsing stops at the first segment
			// that is not accepted.
			if (BPS_O29_PATIENT_PATIENT_VISIT_Structure.Contains(id)) {
				var segArray = new List<string>();
				while(BPS_O29_PATIENT_PATIENT_VISIT_Structure.Contains(id)) {
					segArray.Add(segments[segmentCounter]);
					segmentCounter++;
					if (segmentCounter < segments.Length)
						id = segments[segmentCounter].Substring(0, 3);
					else { 
						id = ""; 
						break; 
					}
				}
				patientVisit = new BPS_O29_PATIENT_PATIENT_VISIT_Structure(segArray.ToArray(), fieldSeperator, encodingChars);
				
			}
			// Both arrays are assigned even when nothing matched, so after parsing they are empty
			// rather than null.
			participationForPatient = prtList.ToArray();
			notesAndCommentsForPatientId = nteList.ToArray();
		}
		/// <summary>
		/// Accepts every id that this group can hold, including the ids of the nested visit
		/// structure.
		/// </summary>
		public static bool Contains(string str) {
			if (str == "PID") return true;
			else if (str == "PD1") return true;
			else if (str == "PRT") return true;
			else if (str == "NTE") return true;
			else if (BPS_O29_PATIENT_PATIENT_VISIT_Structure.Contains(str)) return true;
else return false;
		}
		/// <summary>
		/// Only a PID segment opens a new patient group.
		/// </summary>
		public static bool StartOfStructure(string str) {
			if (str == "PID") return true;
else return false;
		}
		protected override string StructureToString (char fieldSeperator, char[] encodingChars) {
			StringBuilder strReturn = new StringBuilder();
			StringBuilder strRep1 = new StringBuilder();
			// Each segment is prefixed with a carriage return, so the output starts with a
			// delimiter instead of ending with one.
			char segDelimiter = (char)HL7Constants.ASCII_CR;
			if (patientIdentification != null)
				strReturn.Append(segDelimiter + patientIdentification.ToString(fieldSeperator, encodingChars));
			if (additionalDemographics != null)
				strReturn.Append(segDelimiter + additionalDemographics.ToString(fieldSeperator, encodingChars));
			// The null check is needed because a structure built with the parameterless
			// constructor leaves these arrays null.
			if (participationForPatient != null && participationForPatient.Count() != 0) {
				foreach (var item in participationForPatient)
				{
					strRep1.Append(segDelimiter);
					strRep1.Append(item.ToString(fieldSeperator, encodingChars));
				}
				strReturn.Append(strRep1);
				 strRep1 = new StringBuilder();
			}
			if (notesAndCommentsForPatientId != null && notesAndCommentsForPatientId.Count() != 0) {
				foreach (var item in notesAndCommentsForPatientId)
				{
					strRep1.Append(segDelimiter);
					strRep1.Append(item.ToString(fieldSeperator, encodingChars));
				}
				strReturn.Append(strRep1);
				 strRep1 = new StringBuilder();
			}
			// No delimiter is added here; the nested structure's string is appended exactly as it
			// returns it.
			if (patientVisit != null)
				strReturn.Append(patientVisit.ToString(fieldSeperator, encodingChars));
			return strReturn.ToString();
		}
	}
}
