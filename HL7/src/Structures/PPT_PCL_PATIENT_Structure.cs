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
	///PPT_PCL_PATIENT is a hierarchical group of Segments.
	/// </summary>
	public  class PPT_PCL_PATIENT_Structure : Structure
	{
		/// <summary>
		///PID is a non repeating Segment within the PPT_PCL_PATIENT_Structure. 
		/// </summary>
		
		private global::HL7.Segments.PID_Segment  patientIdentificationField;
		/// <summary>
		/// PPT_PCL_PATIENT_PATIENT_VISIT Structure within the PPT_PCL_PATIENT_Structure.
		///</summary>
		
		private PPT_PCL_PATIENT_PATIENT_VISIT_Structure patientVisitField;
		/// <summary>
		/// PPT_PCL_PATIENT_PATHWAY Structure within the PPT_PCL_PATIENT_Structure.
		///</summary>
		
		private PPT_PCL_PATIENT_PATHWAY_Structure[] pathway1Field;
		/// <summary>PID Segment
		/// </summary>
		public  global::HL7.Segments.PID_Segment  patientIdentification 
		{
			get 
			{
				return this.patientIdentificationField;
			}
			set
			{
				this.patientIdentificationField = value; 
			}
		}

		/// <summary>
		/// PPT_PCL_PATIENT_PATIENT_VISIT PPT_PCL_PATIENT_PATIENT_VISIT public property
		/// </summary>
		public PPT_PCL_PATIENT_PATIENT_VISIT_Structure patientVisit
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


		/// <summary>
		/// PPT_PCL_PATIENT_PATHWAY PPT_PCL_PATIENT_PATHWAY public property
		/// </summary>
		public PPT_PCL_PATIENT_PATHWAY_Structure[] pathway1
		{
		    get
		    {
		        return this.pathway1Field;
		    }
		    set
		    {
		        this.pathway1Field = value;
		    }
		}
	    	/// <summary>
	    	/// default ctor
	    	/// </summary>
	    	public  PPT_PCL_PATIENT_Structure ():base(){}
	    	/// <summary>
	    	/// Create a PPT_PCL_PATIENT_Structure from the segments that comprise this HL7 Structure
	    	/// </summary>
	    	/// <param name="segments"></param>
	    	public PPT_PCL_PATIENT_Structure (string[] segments)
	    	{
				this.StructureParser (segments, '|', new char[] {'^', '~', '\\', '&'});
	    	}
	    	/// <summary>
	    	/// Create an PPT_PCL_PATIENT_Structure from the segments that comprise this HL7 Structure
	    	/// which uses a non-standard field seperator of fieldSeperator or encoding characters of encodingChars
	    	/// </summary>
	    	/// <param name="segments"></param>
	    	/// <param name="fieldSeperator"></param>
	    	/// <param name="encodingChars"></param>
	    	public PPT_PCL_PATIENT_Structure (string[] segments, char fieldSeperator, char[] encodingChars)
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
			// Throws on an empty array or a first line shorter than three characters.
			string tempSeg = segments[j].Substring(0, 3);

			/* Start Parsing Expected Segments (Required, Optional and Repeating) */
			List<PPT_PCL_PATIENT_PATHWAY_Structure> PPT_PCL_PATIENT_PATHWAY_StructureTempList = new List<PPT_PCL_PATIENT_PATHWAY_Structure>();
			if (tempSeg == "PID")
			{
				patientIdentification = new PID_Segment(segments[j++], fieldSeperator, encodingChars);
				tempSeg = (j < segments.Length) ? segments[j].Substring(0,3) : "";
			};
			
			// The visit group is read before pathways, so a tag that both groups accept goes to
			// the visit.
			if (PPT_PCL_PATIENT_PATIENT_VISIT_Structure.Contains(tempSeg))
			{
				List<string> tempList = new List<string>();
				while (PPT_PCL_PATIENT_PATIENT_VISIT_Structure.Contains(tempSeg))
				{
					tempList.Add(segments[j++]);
					if (j < segments.Length)
					{
						tempSeg = segments[j].Substring(0, 3);
					}
					else
					{
						tempSeg = "";
						break;
					}
				}
				// Only the first run of visit lines is kept; the field holds one structure.
				patientVisit = new PPT_PCL_PATIENT_PATIENT_VISIT_Structure(tempList.ToArray(), fieldSeperator, encodingChars);
			};

			if (PPT_PCL_PATIENT_PATHWAY_Structure.Contains(tempSeg))
			{
				List<string> tempList = new List<string>();
				while (PPT_PCL_PATIENT_PATHWAY_Structure.Contains(tempSeg))
				{
					// A pathway start tag after collected lines closes the current pathway; for
					// example two pathways of three lines each become two structures.
					if (PPT_PCL_PATIENT_PATHWAY_Structure.StartOfStructure(tempSeg) && tempList.Count > 0)
					{
						PPT_PCL_PATIENT_PATHWAY_StructureTempList.Add(new PPT_PCL_PATIENT_PATHWAY_Structure(tempList.ToArray(), fieldSeperator, encodingChars));
						tempList = new List<string>();
					}
					tempList.Add(segments[j++]);
					if (j < segments.Length)
					{
						tempSeg = segments[j].Substring(0, 3);
					}
					else
					{
						tempSeg = "";
						break;
					}
				}
				// Adds the final pathway, which has no following start tag to close it.
				PPT_PCL_PATIENT_PATHWAY_StructureTempList.Add(new PPT_PCL_PATIENT_PATHWAY_Structure(tempList.ToArray(), fieldSeperator, encodingChars));
			};
			// Always assigned, so this is an empty array rather than null when no pathway lines
			// exist.
			pathway1 = PPT_PCL_PATIENT_PATHWAY_StructureTempList.ToArray();

		}


	   /// <summary>
	   /// Returns bool based on str being valid (true) or not be valid (false) as part of the PPT_PCL_PATIENT_Structure
	   /// </summary>
	   /// <param name="str"></param>
	   /// <returns></returns>
		public static bool Contains(string str)
		{
			switch (str)
			{
				case "PID" :
    				return true;
					default:
						// PID, or any tag accepted by the visit or pathway group, counts as part
						// of the patient.
						if (PPT_PCL_PATIENT_PATIENT_VISIT_Structure.Contains(str))
							return true;
						else if (PPT_PCL_PATIENT_PATHWAY_Structure.Contains(str))
							return true;
						else 
			            return false;
			}
		}
	   /// <summary>
	   /// Returns bool based on str being valid (true) or not be valid (false) as the start of the PPT_PCL_PATIENT_Structure
	   /// </summary>
	   /// <param name="str"></param>
	   /// <returns></returns>

	    public static bool StartOfStructure(string str)
	    {
				switch (str)
				{
					case "PID" :
						return true;
					default:
    					return false;
				}
	    }
	   /// <summary>
	   /// Given an PPT_PCL_PATIENT Structure build an ERL formatted string
	   /// </summary>
	   /// <param name="fieldSeperator"></param>
	   /// <param name="encodingChars"></param>

		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder retVal = new StringBuilder();
			StringBuilder sb = new StringBuilder();

			char cr = '\r';
			if (this.patientIdentification != null)
				retVal.Append(cr + this.patientIdentification.ToString(fieldSeperator, encodingChars));

			// Nested structures write their own leading carriage returns, so none is prepended
			// here or for pathways.
			if (this.patientVisit != null)
				retVal.Append(this.patientVisit.ToString(fieldSeperator, encodingChars));

			if (this.pathway1 != null && this.pathway1.Count() != 0)
			{
				foreach (PPT_PCL_PATIENT_PATHWAY_Structure v in this.pathway1)
				{
					sb.Append(v.ToString(fieldSeperator, encodingChars));
				}
				retVal.Append(sb);
				sb = new StringBuilder();
			}
			return retVal.ToString();
		}

	}
}
