using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using HL7.Structures;
using HL7.Segments;

namespace HL7.Structures
{
	/// <summary>
	///RDS_O13_PATIENT_PATIENT_VISIT is a hierarchical group of Segments.
	/// </summary>
	public  class RDS_O13_PATIENT_PATIENT_VISIT_Structure : Structure
	{
		/// <summary>
		///PV1 is a non repeating Segment within the RDS_O13_PATIENT_PATIENT_VISIT_Structure. 
		/// </summary>
		
		private global::HL7.Segments.PV1_Segment  patientVisitField;
		/// <summary>
		///PV2 is a non repeating Segment within the RDS_O13_PATIENT_PATIENT_VISIT_Structure. 
		/// </summary>
		
		private global::HL7.Segments.PV2_Segment  patientVisitAdditionalInfoField;
		/// <summary>
		///PRT is an repeating Segment within the RDS_O13_PATIENT_PATIENT_VISIT_Structure. 
		/// </summary>
		
		private global::HL7.Segments.PRT_Segment[] participationForPatientVisitField;
		/// <summary>PV1 Segment
		/// </summary>
		public  global::HL7.Segments.PV1_Segment  patientVisit 
		{
			get 
			{
				return this.patientVisitField;
			}
			set
			{
				this.patientVisitField = value; 
			}
		}
		/// <summary>PV2 Segment
		/// </summary>
		public  global::HL7.Segments.PV2_Segment  patientVisitAdditionalInfo 
		{
			get 
			{
				return this.patientVisitAdditionalInfoField;
			}
			set
			{
				this.patientVisitAdditionalInfoField = value; 
			}
		}
		/// <summary>PRT Segment
		/// </summary>
		public  global::HL7.Segments.PRT_Segment[]  participationForPatientVisit 
		{
			get 
			{
				return this.participationForPatientVisitField;
			}
			set
			{
				this.participationForPatientVisitField = value; 
			}
		}
	    	/// <summary>
	    	/// default ctor
	    	/// </summary>
	    	public  RDS_O13_PATIENT_PATIENT_VISIT_Structure ():base(){}
	    	/// <summary>
	    	/// Create a RDS_O13_PATIENT_PATIENT_VISIT_Structure from the segments that comprise this HL7 Structure
	    	/// </summary>
	    	/// <param name="segments"></param>
	    	public RDS_O13_PATIENT_PATIENT_VISIT_Structure (string[] segments)
	    	{
				this.StructureParser (segments, '|', new char[] {'^', '~', '\\', '&'});
	    	}
	    	/// <summary>
	    	/// Create an RDS_O13_PATIENT_PATIENT_VISIT_Structure from the segments that comprise this HL7 Structure
	    	/// which uses a non-standard field seperator of fieldSeperator or encoding characters of encodingChars
	    	/// </summary>
	    	/// <param name="segments"></param>
	    	/// <param name="fieldSeperator"></param>
	    	/// <param name="encodingChars"></param>
	    	public RDS_O13_PATIENT_PATIENT_VISIT_Structure (string[] segments, char fieldSeperator, char[] encodingChars)
	    	{
				this.StructureParser (segments, fieldSeperator, encodingChars);
	    	}

		/// <summary>
		/// Extracts the HL7 segements from the string[] input to 
		/// populate this structures public properities.
		/// </summary>
		/// <param name="segments"></param>

		protected override void  Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{

			// Parsing walks segments with one cursor j; each step reads the three-character tag of
			// segments[j] and consumes the line only if the tag matches, so the order of the
			// checks below must follow the order the segments appear in the group.
			int j = 0;
			// Needs at least one segment, each at least three characters long; an empty array or a
			// shorter line makes this throw.
			string tempSeg = segments[j].Substring(0, 3);

			/* Start Parsing Expected Segments (Required, Optional and Repeating) */
			List<PRT_Segment> PRT_SegmentTempList = new List<PRT_Segment>();
			if (tempSeg == "PV1")
			{
				patientVisit = new PV1_Segment(segments[j++], fieldSeperator, encodingChars);
				// After the last line the tag becomes an empty string, which matches no case, so
				// every later check falls through instead of reading past the end.
				tempSeg = (j < segments.Length) ? segments[j].Substring(0,3) : "";
			};
			// PV2 is only picked up straight after PV1 or as the first line; a PV2 that comes
			// after a PRT is never read.
			if (tempSeg == "PV2")
			{
				patientVisitAdditionalInfo = new PV2_Segment(segments[j++], fieldSeperator, encodingChars);
				tempSeg = (j < segments.Length) ? segments[j].Substring(0,3) : "";
			};
			// Collects consecutive PRT lines; for example PV1, PRT, PRT yields a two-element
			// array.
			while (tempSeg == "PRT")
			{
				PRT_SegmentTempList.Add(new PRT_Segment(segments[j++], fieldSeperator, encodingChars));
				tempSeg = (j < segments.Length) ? segments[j].Substring(0,3) : "";
			};
					// Always assigned, so after parsing this is an empty array rather than null
					// when no PRT lines are present.
					participationForPatientVisit = PRT_SegmentTempList.ToArray();

		}


	   /// <summary>
	   /// Returns bool based on str being valid (true) or not be valid (false) as part of the RDS_O13_PATIENT_PATIENT_VISIT_Structure
	   /// </summary>
	   /// <param name="str"></param>
	   /// <returns></returns>
		public static bool Contains(string str)
		{
			switch (str)
			{
				case "PV1" :
    				return true;
				case "PV2" :
    				return true;
				case "PRT" :
    				return true;
				default:
					return false;
			}
		}
	   /// <summary>
	   /// Returns bool based on str being valid (true) or not be valid (false) as the start of the RDS_O13_PATIENT_PATIENT_VISIT_Structure
	   /// </summary>
	   /// <param name="str"></param>
	   /// <returns></returns>

	    public static bool StartOfStructure(string str)
	    {
				switch (str)
				{
					case "PV1" :
						return true;
					default:
    					return false;
				}
	    }
	   /// <summary>
	   /// Given an RDS_O13_PATIENT_PATIENT_VISIT Structure build an ERL formatted string
	   /// </summary>
	   /// <param name="fieldSeperator"></param>
	   /// <param name="encodingChars"></param>

		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder retVal = new StringBuilder();
			StringBuilder sb = new StringBuilder();

			// Each segment is written with a leading carriage return, so the result starts with a
			// separator and can be appended directly after the parent's output.
			char cr = '\r';
			if (this.patientVisit != null)
				retVal.Append(cr + this.patientVisit.ToString(fieldSeperator, encodingChars));

			if (this.patientVisitAdditionalInfo != null)
				retVal.Append(cr + this.patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars));

			// Both a null and an empty array write nothing here.
			if (this.participationForPatientVisit != null && this.participationForPatientVisit.Count() != 0)
			{
				foreach (PRT_Segment v in this.participationForPatientVisit)
				{
					sb.Append(cr);
					sb.Append(v.ToString(fieldSeperator, encodingChars));
				}
				retVal.Append(sb);
				sb = new StringBuilder();
			}
			return retVal.ToString();
		}

	}
}
