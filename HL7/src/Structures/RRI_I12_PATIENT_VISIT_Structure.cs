#pragma warning disable 1591
namespace HL7.Structures
{
	using HL7.Segments;

	/// <summary>
	/// Represents the RRI_I12_PATIENT_VISIT_Structure structure.
	/// </summary>
	public class RRI_I12_PATIENT_VISIT_Structure : Structure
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
		/// Initializes a new instance of the RRI_I12_PATIENT_VISIT_Structure class.
		/// </summary>
		public RRI_I12_PATIENT_VISIT_Structure() : base() {}
		
		/// <summary>
		/// Initializes a new instance of the RRI_I12_PATIENT_VISIT_Structure class.
		/// </summary>
		/// <param name="segments">The array of all the report segments and their data.</param>
		public RRI_I12_PATIENT_VISIT_Structure(string[] segments) : base()
		{
			StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'});
		}
		
		/// <summary>
		/// Same as the single-argument constructor, but uses the message's own separator and
		/// encoding characters.
		/// </summary>
		public RRI_I12_PATIENT_VISIT_Structure(string[] segments, char fieldSeperator, char[] encodingChars) : base()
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
			// At most two segments are read, PV1 and then PV2, in that order. Anything after them
			// is left unread by this group.
			int i = 0;
			string segmentName = segments[i].Substring(0,3);
			
			// PV1 is optional. If the first segment is PV2, it is still taken as the additional
			// info.
			if (segmentName == "PV1")
			{
				patientVisit = new PV1_Segment(segments[i++], fieldSeperator, encodingChars);
				segmentName = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			
			// PV2 is only read when it comes right after PV1 or is the first segment.
			if (segmentName == "PV2")
			{
				patientVisitAdditionalInfo = new PV2_Segment(segments[i++], fieldSeperator, encodingChars);
				// This update is kept so the end-of-array check matches the other groups, and ""
				// is used when no segment follows.
				segmentName = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
		}
		
		/// <summary>
		/// Returns whether the structure contains a specific segment.
		/// </summary>
		/// <param name="str">The segment to check for in the structure.</param>
		/// <returns>A bool value indicating whether the structure contains the segment.</returns>
		public static bool Contains(string str)
		{
			if (str == "PV1") return true;
			else if (str == "PV2") return true;
			else return false;
		}
		
		/// <summary>
		/// Returns whether the group has started.
		/// </summary>
		/// <param name="str">The current segment being checked against in the message.</param>
		/// <returns>A bool value indicating whether it's the start segment for the group.</returns>
		public static bool StartOfStructure(string str)
		{
			// Only PV1 starts the group. A PV2 that stands alone is claimed by Contains but does
			// not open a group.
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
			
			// Segments are written back in PV1, PV2 order, each with a CR in front, and null
			// segments are skipped.
			if (patientVisit != null) results.Append(cr + patientVisit.ToString(fieldSeperator, encodingChars));
			if (patientVisitAdditionalInfo != null) results.Append(cr + patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars));
			return results.ToString();
		}
	}
}
