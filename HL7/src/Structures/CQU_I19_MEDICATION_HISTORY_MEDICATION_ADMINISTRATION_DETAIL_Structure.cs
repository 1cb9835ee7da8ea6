using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using HL7.Fields;
using HL7.Types;
using HL7.Tables;
using HL7.Segments;

namespace HL7.Structures
{
	/// <summary>
	/// Structure CQU_I19_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL (an element of message CQU_I19). <para></para>
	/// Comprised of: 
	/// RXA_Segment []pharmacyTreatmentAdministration <para/>
	/// RXR_Segment pharmacyTreatmentRoute <para/>
	/// OBX_Segment []observationResult <para/>
	/// 
	/// </summary>
	public class CQU_I19_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure : Structure 
	{
		private RXA_Segment[] _pharmacyTreatmentAdministration;
		private RXR_Segment _pharmacyTreatmentRoute;
		private OBX_Segment[] _observationResult;

		public RXA_Segment[] pharmacyTreatmentAdministration { get { return this._pharmacyTreatmentAdministration; } set { this._pharmacyTreatmentAdministration = value; } }

		public RXR_Segment pharmacyTreatmentRoute { get { return this._pharmacyTreatmentRoute; } set { this._pharmacyTreatmentRoute = value; } }

		public OBX_Segment[] observationResult { get { return this._observationResult; } set { this._observationResult = value; } }

		///<summary>
		///	Constructor
		///</summary>
		public CQU_I19_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure(): base()
		{
		}

		///<summary>
		///	Constructor with string segment parsing
		///</summary>
		public CQU_I19_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure(string[] segments)
        {
			StructureParser(segments, '|', new char[]{'^', '~', '\\', '&'});
		}

		///<summary>
		///	Constructor with string segment parsing given seperator(s)
		///</summary>
		public CQU_I19_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
			StructureParser(segments, fieldSeperator, encodingChars);
		}

		///<summary>
		///	parser for the CQU_I19_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure using seperator parameters
		///</summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
			int i = 0;
			// The first tag is read unguarded; an empty array or a segment under three characters
			// throws here.
			string strSeg = segments[i].Substring(0,3);
			List<RXA_Segment> varRXA_Segment = new List<RXA_Segment>();
			List<OBX_Segment> varOBX_Segment = new List<OBX_Segment>();

			//	"RXA" - not optional - repeating
			while (strSeg == "RXA")
			{
				varRXA_Segment.Add (new HL7.Segments.RXA_Segment(segments[i++], fieldSeperator, encodingChars));
				strSeg = (i < segments.Length) ? segments[i].Substring(0,3) : "";
			}

			//	"RXR" - not optional
			if (strSeg == "RXR")
			{
				// RXR is read at most once; a second RXR stops parsing, and everything after it is
				// dropped.
				pharmacyTreatmentRoute = new HL7.Segments.RXR_Segment(segments[i++], fieldSeperator, encodingChars);
				strSeg = (i < segments.Length) ? segments[i].Substring(0,3) : "";
			}

			//	"OBX" - not optional - repeating
			while (strSeg == "OBX")
			{
				varOBX_Segment.Add (new HL7.Segments.OBX_Segment(segments[i++], fieldSeperator, encodingChars));
				strSeg = (i < segments.Length) ? segments[i].Substring(0,3) : "";
			}
			// Both repeating fields are set only after all loops finish, and are empty arrays
			// rather than null when nothing matched.
			pharmacyTreatmentAdministration = varRXA_Segment.ToArray();
			observationResult = varOBX_Segment.ToArray();

		}	//	end parser

		///<summary>
		///	Contains Method
		///</summary>
		public static bool Contains(string str)
		{
			if (str == "RXA")	//	pharmacyTreatmentAdministration' of type 'RXA_Segment'
			{
				return true;
			}
			else if (str == "RXR")	//	pharmacyTreatmentRoute' of type 'RXR_Segment'
			{
				return true;
			}
			else if (str == "OBX")	//	observationResult' of type 'OBX_Segment'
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
			if (str == "RXA")	//	'RXA_Segment pharmacyTreatmentAdministration  (repeats)'
			{
				return true;
			}
			else
            {
				//	failed - start of structure not found
				//	error one or more elements is not optional
				//	RXR_Segment cannot be the first element
				//	OBX_Segment cannot be the first element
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

			// Output order is RXA, then RXR, then OBX, matching the read order, so parsed text
			// rebuilds in the same sequence.
			if (pharmacyTreatmentAdministration != null && pharmacyTreatmentAdministration.Count() > 0)
			{
				foreach(var seg in pharmacyTreatmentAdministration)
				{
					tmp.Append(fldTerminator);
					tmp.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				result.Append(tmp);
				// tmp is reset so the OBX block below does not repeat the RXA text already
				// appended.
				tmp = new StringBuilder();
			}
			if (pharmacyTreatmentRoute != null)
			{
				result.Append(fldTerminator + pharmacyTreatmentRoute.ToString(fieldSeperator, encodingChars));
			}
	 		if (observationResult != null && observationResult.Count() > 0)
			{
				foreach(var seg in observationResult)
				{
					tmp.Append(fldTerminator);
					tmp.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				result.Append(tmp);
				tmp = new StringBuilder();
			}
			return result.ToString();
		}

	}   // End of Structure CQU_I19_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL

} // End of namespace
