using System;
using System.Linq;
using System.Text;
using HL7.Tables;
using HL7.Fields;
using HL7.Segments;

namespace HL7.Structures
{
	/// <summary>
	/// HL7 Version 2 Structure Attribute Table For Message CQU_I19_PATIENT
	/// </summary>
	public class CQU_I19_PATIENT_Structure : Structure
	{
		private PID_Segment tPID_0;
		private PD1_Segment tPD1_1;
	
		/// <summary>
		/// PID (Patient Identification) segment 
		/// </summary>
		public PID_Segment patientIdentification
		{
			get { return this.tPID_0; }
			set { this.tPID_0 = value; }
		}
	
		public PD1_Segment additionalDemographics
		{
			get { return this.tPD1_1; }
			set { this.tPD1_1 = value; }
		}
	
		/// <summary>
		/// Default Constructor
		/// </summary>
		public CQU_I19_PATIENT_Structure()
		{
		}
		
		/// <summary>
		/// Parse constructor
		/// </summary>
		public CQU_I19_PATIENT_Structure(string[] segments)
		{
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		
		/// <summary>
		/// Parse constructor
		/// </summary>
		public CQU_I19_PATIENT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}
		
		/// <summary>
		/// Precondition: segments is not empty, and its first line has at least 3 characters. PID
		/// and PD1 are each read at most once, in that order. A PD1 before the PID is not read.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int idx = 0;
			string name = segments[idx].Substring(0, 3);
			
			
			if(name == "PID")
			{
				this.patientIdentification = new PID_Segment(segments[idx++], fieldSeperator, encodingChars);
				name = idx < segments.Length ? segments[idx].Substring(0, 3) : "";
			}
			if(name == "PD1")
			{
				this.additionalDemographics = new PD1_Segment(segments[idx++], fieldSeperator, encodingChars);
				// Any lines after PD1 are ignored by this structure.
				name = idx < segments.Length ? segments[idx].Substring(0, 3) : "";
			}
		}
		
		/// <summary>
		/// Returns true if str exists in this structure
		/// </summary>
		public static bool Contains(string str)
		{
			// The parent parser uses this to keep PID and PD1 lines together in one patient block.
			if(str == "PID")
				return true;
			else if(str == "PD1")
				return true;
			else
				return false;
		}
		
		/// <summary>
		/// Returns true if str starts a structure that can contain the seg. Otherwise returns false.
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			// Only PID begins a new patient block, so a PD1 line joins the block that is already
			// open.
			if(str == "PID")
				return true;
			else
				return false;
		}
		
		/// <summary>
		/// Each present segment is written as '\r' followed by its text, PID before PD1. A null
		/// segment is skipped.
		/// </summary>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder segments = new StringBuilder();
			StringBuilder group = new StringBuilder();
			char curSegTerChar = '\r';
			
			if(patientIdentification != null)
				segments.Append(curSegTerChar + patientIdentification.ToString(fieldSeperator, encodingChars));
			
			if(additionalDemographics != null)
				segments.Append(curSegTerChar + additionalDemographics.ToString(fieldSeperator, encodingChars));
			
			return segments.ToString();
		}
	}
}
