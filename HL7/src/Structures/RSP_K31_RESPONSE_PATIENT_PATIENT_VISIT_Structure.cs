#pragma warning disable 1591
namespace HL7.Structures
{
	using System;
	using System.Linq;
	using HL7.Segments;

	/// <summary>
	/// Represents the RSP_K31_RESPONSE_PATIENT_PATIENT_VISIT_Structure structure.
	/// </summary>
	public class RSP_K31_RESPONSE_PATIENT_PATIENT_VISIT_Structure : Structure
	{
		/// <summary>
		/// Gets/Sets the PatientVisit structure.
		/// </summary>
		private PV1_Segment _PatientVisit;
		
		/// <summary>
		/// Gets/Sets the PatientVisitAdditionalInfo structure.
		/// </summary>
		private PV2_Segment _PatientVisitAdditionalInfo;
		
		/// <summary>
		/// Gets/Sets the ParticipationForPatientVisit structure.
		/// </summary>
		private PRT_Segment[] _ParticipationForPatientVisit;
		
		/// <summary>
		/// Gets/Sets the PatientVisit Structure.
		/// </summary>
		public PV1_Segment patientVisit
		{
			get { return _PatientVisit; }
			set { _PatientVisit = value;}
		}
		
		/// <summary>
		/// Gets/Sets the PatientVisitAdditionalInfo Structure.
		/// </summary>
		public PV2_Segment patientVisitAdditionalInfo
		{
			get { return _PatientVisitAdditionalInfo; }
			set { _PatientVisitAdditionalInfo = value;}
		}
		
		/// <summary>
		/// Gets/Sets the ParticipationForPatientVisit Structure.
		/// </summary>
		public PRT_Segment[] participationForPatientVisit
		{
			get { return _ParticipationForPatientVisit; }
			set { _ParticipationForPatientVisit = value;}
		}
		
		/// <summary>
		/// Initializes a new instance of the RSP_K31_RESPONSE_PATIENT_PATIENT_VISIT_Structure class.
		/// </summary>
		public RSP_K31_RESPONSE_PATIENT_PATIENT_VISIT_Structure() : base() {}
		
		/// <summary>
		/// Initializes a new instance of the RSP_K31_RESPONSE_PATIENT_PATIENT_VISIT_Structure class.
		/// </summary>
		/// <param name="segments">The array of all the report segments and their data.</param>
		public RSP_K31_RESPONSE_PATIENT_PATIENT_VISIT_Structure(string[] segments) : base()
		{
			StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'});
		}
		
		/// <summary>
		/// Same as the single-argument constructor, but uses the message's own separator and
		/// encoding characters.
		/// </summary>
		public RSP_K31_RESPONSE_PATIENT_PATIENT_VISIT_Structure(string[] segments, char fieldSeperator, char[] encodingChars) : base()
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}
		
		/// <summary>
		/// Parses the structure.
		/// </summary>
		/// <param name="segments">The array of all the report segments and their data.</param>
		/// <param name="fieldSeperator">The field seperator for the report.</param>
		/// <param name="encodingChars">The array of encoding characters for the report.</param>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			// Segments are read in the fixed order PV1, PV2, then PRT, and each step only looks at
			// the next unread segment. The first segment needs at least three characters.
			int i = 0;
			string segmentName = segments[i].Substring(0,3);
			var pRT = new System.Collections.Generic.List<PRT_Segment>();
			
			// PV1 is optional. If it is missing, patientVisit stays null and the PV2 check runs
			// against the first segment.
			if (segmentName == "PV1")
			{
				patientVisit = new PV1_Segment(segments[i++], fieldSeperator, encodingChars);
				segmentName = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			
			// PV2 is only taken right after PV1, or as the first segment. A PV2 that appears after
			// a PRT is not read by this group.
			if (segmentName == "PV2")
			{
				patientVisitAdditionalInfo = new PV2_Segment(segments[i++], fieldSeperator, encodingChars);
				// "" at the end of the array stops every later check without reading past the last
				// index.
				segmentName = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			
			// All consecutive PRT segments are collected here. The first segment that is not PRT
			// ends the group.
			while (segmentName == "PRT")
			{
				pRT.Add(new PRT_Segment(segments[i++], fieldSeperator, encodingChars));
				segmentName = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			// The participation array is always set, and is empty instead of null when there are
			// no PRT segments.
			participationForPatientVisit = pRT.ToArray();
		}
		
		/// <summary>
		/// Returns whether the structure contains a specific segment.
		/// </summary>
		/// <param name="str">The segment to check for in the structure.</param>
		/// <returns>A bool value indicating whether the structure contains the segment.</returns>
		public static bool Contains(string str)
		{
			// PV1, PV2 and PRT all belong to this group, but only PV1 starts it, as
			// StartOfStructure shows.
			if (str == "PV1") return true;
			else if (str == "PV2") return true;
			else if (str == "PRT") return true;
			else return false;
		}
		
		/// <summary>
		/// Returns whether the group has started.
		/// </summary>
		/// <param name="str">The current segment being checked against in the message.</param>
		/// <returns>A bool value indicating whether it's the start segment for the group.</returns>
		public static bool StartOfStructure(string str)
		{
			if (str == "PV1") return true;
			else return false;
		}
		
		/// <summary>
		/// Turns the structure into a string.
		/// </summary>
		/// <param name="fieldSeperator">The characters used to seperate the segment fields.</param>
		/// <param name="encodingChars">The array of encoding characters for the report.</param>
		/// <returns>A string of all the field and component data in the structure.</returns>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			var results = new System.Text.StringBuilder();
			var collections = new System.Text.StringBuilder();
			char cr = (char)HL7Constants.ASCII_CR;
			
			// Segments are written back in parse order, with a CR before each one. For example,
			// PV1 plus two PRTs gives "\rPV1...\rPRT...\rPRT...".
			if (patientVisit != null) results.Append(cr + patientVisit.ToString(fieldSeperator, encodingChars));
			if (patientVisitAdditionalInfo != null) results.Append(cr + patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars));
			if (participationForPatientVisit != null && participationForPatientVisit.Count() != 0)
			{
				foreach (PRT_Segment item in participationForPatientVisit)
				{
					collections.Append(cr);
					collections.Append(item.ToString(fieldSeperator, encodingChars));
				}
				results.Append(collections);
				collections = new System.Text.StringBuilder();
			}
			return results.ToString();
		}
	}
}
