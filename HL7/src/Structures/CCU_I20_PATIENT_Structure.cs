using System;
using System.Linq;
using System.Text;

using HL7.Fields;
using HL7.Types;
using HL7.Tables;
using HL7.Segments;

namespace HL7.Structures
{
	/// <summary>
	/// Structure CCU_I20_PATIENT (an element of message CCU_I20). <para></para>
	/// Comprised of: 
	/// PID_Segment patientIdentification <para/>
	/// PD1_Segment additionalDemographics <para/>
	/// 
	/// </summary>
	public class CCU_I20_PATIENT_Structure : Structure 
	{
		private PID_Segment _patientIdentification;
		private PD1_Segment _additionalDemographics;

		public PID_Segment patientIdentification { get { return this._patientIdentification; } set { this._patientIdentification = value; } }

		public PD1_Segment additionalDemographics { get { return this._additionalDemographics; } set { this._additionalDemographics = value; } }

		///<summary>
		///	Constructor
		///</summary>
		public CCU_I20_PATIENT_Structure(): base()
		{
		}

		///<summary>
		///	Constructor with string segment parsing
		///</summary>
		public CCU_I20_PATIENT_Structure(string[] segments)
        {
			StructureParser(segments, '|', new char[]{'^', '~', '\\', '&'});
		}

		///<summary>
		///	Constructor with string segment parsing given seperator(s)
		///</summary>
		public CCU_I20_PATIENT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
			StructureParser(segments, fieldSeperator, encodingChars);
		}

		///<summary>
		///	parser for the CCU_I20_PATIENT_Structure using seperator parameters
		///</summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
			int i = 0;
			// The first tag is read unguarded; an empty array or a segment under three characters
			// throws here.
			string strSeg = segments[i].Substring(0,3);;

			//	"PID" - not optional
			if (strSeg == "PID")
			{
				patientIdentification = new HL7.Segments.PID_Segment(segments[i++], fieldSeperator, encodingChars);
				strSeg = (i < segments.Length) ? segments[i].Substring(0,3) : "";
			}

			//	"PD1" - optional
			if (strSeg == "PD1")
			{
				additionalDemographics = new HL7.Segments.PD1_Segment(segments[i++], fieldSeperator, encodingChars);
				strSeg = (i < segments.Length) ? segments[i].Substring(0,3) : "";
			}

		}	//	end parser

		///<summary>
		///	Contains Method
		///</summary>
		public static bool Contains(string str)
		{
			if (str == "PID")	//	patientIdentification' of type 'PID_Segment'
			{
				return true;
			}
			else if (str == "PD1")	//	additionalDemographics' of type 'PD1_Segment'
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		///<summary>
		///	StartOfStructure Method
		///</summary>
		public static bool StartOfStructure(string str)
		{
			if (str == "PID")	//	'PID_Segment patientIdentification'
			{
				return true;
			}
			else
            {
				//	failed - start of structure not found
				//	error one or more elements is not optional
				//	PD1_Segment cannot be the first element
				return false;
			}
}

		///<summary>
		///	Structure To String
		///</summary>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
			StringBuilder result = new StringBuilder();
			StringBuilder tmp = new StringBuilder();
			char fldTerminator = '\u000D';

			if (patientIdentification != null)
			{
				// Each segment is prefixed with a carriage return; a PID and a PD1 give CR PID CR
				// PD1, and with neither the result is an empty string.
				result.Append(fldTerminator + patientIdentification.ToString(fieldSeperator, encodingChars));
			}
			if (additionalDemographics != null)
			{
				result.Append(fldTerminator + additionalDemographics.ToString(fieldSeperator, encodingChars));
			}
			return result.ToString();
		}

	}   // End of Structure CCU_I20_PATIENT

} // End of namespace
