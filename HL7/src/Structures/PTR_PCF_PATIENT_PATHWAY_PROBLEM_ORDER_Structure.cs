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
	///PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER is a hierarchical group of Segments.
	/// </summary>
	public  class PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_Structure : Structure
	{
		/// <summary>
		///ORC is a non repeating Segment within the PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_Structure. 
		/// </summary>
		
		private global::HL7.Segments.ORC_Segment  commonOrderField;
		/// <summary>
		/// PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL Structure within the PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_Structure.
		///</summary>
		
		private PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_Structure orderDetailField;
		/// <summary>ORC Segment
		/// </summary>
		public  global::HL7.Segments.ORC_Segment  commonOrder 
		{
			get 
			{
				return this.commonOrderField;
			}
			set
			{
				this.commonOrderField = value; 
			}
		}

		/// <summary>
		/// PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL public property
		/// </summary>
		public PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_Structure orderDetail
		{
		    get
		    {
		        return this.orderDetailField;
		    }
		    set
		    {
		        this.orderDetailField = value;
		    }
		}
	    	/// <summary>
	    	/// default ctor
	    	/// </summary>
	    	public  PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_Structure ():base(){}
	    	/// <summary>
	    	/// Create a PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_Structure from the segments that comprise this HL7 Structure
	    	/// </summary>
	    	/// <param name="segments"></param>
	    	public PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_Structure (string[] segments)
	    	{
				this.StructureParser (segments, '|', new char[] {'^', '~', '\\', '&'});
	    	}
	    	/// <summary>
	    	/// Create an PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_Structure from the segments that comprise this HL7 Structure
	    	/// which uses a non-standard field seperator of fieldSeperator or encoding characters of encodingChars
	    	/// </summary>
	    	/// <param name="segments"></param>
	    	/// <param name="fieldSeperator"></param>
	    	/// <param name="encodingChars"></param>
	    	public PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_Structure (string[] segments, char fieldSeperator, char[] encodingChars)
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
			if (tempSeg == "ORC")
			{
				commonOrder = new ORC_Segment(segments[j++], fieldSeperator, encodingChars);
				tempSeg = (j < segments.Length) ? segments[j].Substring(0,3) : "";
			};
			// Lines are collected for the order detail group as long as that group accepts their
			// tag; the first unaccepted tag ends it.
			if (PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_Structure.Contains(tempSeg))
			{
				List<string> tempList = new List<string>();
				// No start-tag split here: every run of accepted lines forms one order detail,
				// since the field holds a single structure.
				while (PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_Structure.Contains(tempSeg))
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
				// Stays null when no accepted tag follows, so writing skips it.
				orderDetail = new PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_Structure(tempList.ToArray(), fieldSeperator, encodingChars);
			};

		}


	   /// <summary>
	   /// Returns bool based on str being valid (true) or not be valid (false) as part of the PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_Structure
	   /// </summary>
	   /// <param name="str"></param>
	   /// <returns></returns>
		public static bool Contains(string str)
		{
			switch (str)
			{
				case "ORC" :
    				return true;
					default:
						// Accepts both ORC and any tag the order detail group accepts, so a parent
						// collecting lines keeps those inside this group.
						return PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_Structure.Contains(str);
			}
		}
	   /// <summary>
	   /// Returns bool based on str being valid (true) or not be valid (false) as the start of the PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER_Structure
	   /// </summary>
	   /// <param name="str"></param>
	   /// <returns></returns>

	    public static bool StartOfStructure(string str)
	    {
				switch (str)
				{
					case "ORC" :
						return true;
					default:
    					return false;
				}
	    }
	   /// <summary>
	   /// Given an PTR_PCF_PATIENT_PATHWAY_PROBLEM_ORDER Structure build an ERL formatted string
	   /// </summary>
	   /// <param name="fieldSeperator"></param>
	   /// <param name="encodingChars"></param>

		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder retVal = new StringBuilder();
			StringBuilder sb = new StringBuilder();

			char cr = '\r';
			if (this.commonOrder != null)
				retVal.Append(cr + this.commonOrder.ToString(fieldSeperator, encodingChars));

			// No carriage return is added here because the nested structure writes its own
			// separators.
			if (this.orderDetail != null)
				retVal.Append(this.orderDetail.ToString(fieldSeperator, encodingChars));

			return retVal.ToString();
		}

	}
}
