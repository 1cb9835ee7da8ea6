using System.Linq;
using System.Text;
using System.Xml.Serialization;
using HL7.Structures;
using HL7.Segments;

namespace HL7.Structures
{
	/// <summary>
	///PTR_PCF_PATIENT_PATIENT_VISIT is a hierarchical group of Segments.
	/// </summary>
	public  class PTR_PCF_PATIENT_PATIENT_VISIT_Structure : Structure
	{
		/// <summary>
		///PV1 is a non repeating Segment within the PTR_PCF_PATIENT_PATIENT_VISIT_Structure. 
		/// </summary>
		
		private global::HL7.Segments.PV1_Segment  patientVisitField;
		/// <summary>
		///PV2 is a non repeating Segment within the PTR_PCF_PATIENT_PATIENT_VISIT_Structure. 
		/// </summary>
		
		private global::HL7.Segments.PV2_Segment  patientVisit1Field;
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
		public  global::HL7.Segments.PV2_Segment  patientVisit1 
		{
			get 
			{
				return this.patientVisit1Field;
			}
			set
			{
				this.patientVisit1Field = value; 
			}
		}
	    	/// <summary>
	    	/// default ctor
	    	/// </summary>
	    	public  PTR_PCF_PATIENT_PATIENT_VISIT_Structure ():base(){}
	    	/// <summary>
	    	/// Create a PTR_PCF_PATIENT_PATIENT_VISIT_Structure from the segments that comprise this HL7 Structure
	    	/// </summary>
	    	/// <param name="segments"></param>
	    	public PTR_PCF_PATIENT_PATIENT_VISIT_Structure (string[] segments)
	    	{
				this.StructureParser (segments, '|', new char[] {'^', '~', '\\', '&'});
	    	}
	    	/// <summary>
	    	/// Create an PTR_PCF_PATIENT_PATIENT_VISIT_Structure from the segments that comprise this HL7 Structure
	    	/// which uses a non-standard field seperator of fieldSeperator or encoding characters of encodingChars
	    	/// </summary>
	    	/// <param name="segments"></param>
	    	/// <param name="fieldSeperator"></param>
	    	/// <param name="encodingChars"></param>
	    	public PTR_PCF_PATIENT_PATIENT_VISIT_Structure (string[] segments, char fieldSeperator, char[] encodingChars)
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

			int j = 0;
			// Throws if there are no segments or the first one is shorter than three characters.
			string tempSeg = segments[j].Substring(0, 3);

			/* Start Parsing Expected Segments (Required, Optional and Repeating) */
			if (tempSeg == "PV1")
			{
				patientVisit = new PV1_Segment(segments[j++], fieldSeperator, encodingChars);
				tempSeg = (j < segments.Length) ? segments[j].Substring(0,3) : "";
			};
			// A PV2 is read whether or not a PV1 came first, so either segment alone is accepted.
			if (tempSeg == "PV2")
			{
				patientVisit1 = new PV2_Segment(segments[j++], fieldSeperator, encodingChars);
				// The cursor is not used further; any lines after PV2 are left unread.
				tempSeg = (j < segments.Length) ? segments[j].Substring(0,3) : "";
			};

		}


	   /// <summary>
	   /// Returns bool based on str being valid (true) or not be valid (false) as part of the PTR_PCF_PATIENT_PATIENT_VISIT_Structure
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
				default:
					return false;
			}
		}
	   /// <summary>
	   /// Returns bool based on str being valid (true) or not be valid (false) as the start of the PTR_PCF_PATIENT_PATIENT_VISIT_Structure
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
	   /// Given an PTR_PCF_PATIENT_PATIENT_VISIT Structure build an ERL formatted string
	   /// </summary>
	   /// <param name="fieldSeperator"></param>
	   /// <param name="encodingChars"></param>

		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder retVal = new StringBuilder();
			StringBuilder sb = new StringBuilder();

			char cr = '\r';
			if (this.patientVisit != null)
				retVal.Append(cr + this.patientVisit.ToString(fieldSeperator, encodingChars));

			// Null segments are skipped, so a visit with only PV1 writes one
			// carriage-return-prefixed line.
			if (this.patientVisit1 != null)
				retVal.Append(cr + this.patientVisit1.ToString(fieldSeperator, encodingChars));

			return retVal.ToString();
		}

	}
}
