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
	///RDR_RDR_DEFINITION_ORDER_ENCODING is a hierarchical group of Segments.
	/// </summary>
	public  class RDR_RDR_DEFINITION_ORDER_ENCODING_Structure : Structure
	{
		/// <summary>
		///RXE is a non repeating Segment within the RDR_RDR_DEFINITION_ORDER_ENCODING_Structure. 
		/// </summary>
		
		private global::HL7.Segments.RXE_Segment  pharmacyTreatmentEncodedOrderField;
		/// <summary>
		///RXR is an repeating Segment within the RDR_RDR_DEFINITION_ORDER_ENCODING_Structure. 
		/// </summary>
		
		private global::HL7.Segments.RXR_Segment[] pharmacyTreatmentRouteField;
		/// <summary>
		///RXC is an repeating Segment within the RDR_RDR_DEFINITION_ORDER_ENCODING_Structure. 
		/// </summary>
		
		private global::HL7.Segments.RXC_Segment[] pharmacyTreatmentComponentField;
		/// <summary>
		/// RDR_RDR_DEFINITION_ORDER_ENCODING_TIMING_ENCODED is an repeating Structure within the RDR_RDR_DEFINITION_ORDER_ENCODING_Structure.
		///</summary>
		private RDR_RDR_DEFINITION_ORDER_ENCODING_TIMING_ENCODED_Structure[] timingEncodedField;
		/// <summary>RXE Segment
		/// </summary>
		public  global::HL7.Segments.RXE_Segment  pharmacyTreatmentEncodedOrder 
		{
			get 
			{
				return this.pharmacyTreatmentEncodedOrderField;
			}
			set
			{
				this.pharmacyTreatmentEncodedOrderField = value; 
			}
		}
		/// <summary>RXR Segment
		/// </summary>
		public  global::HL7.Segments.RXR_Segment[]  pharmacyTreatmentRoute 
		{
			get 
			{
				return this.pharmacyTreatmentRouteField;
			}
			set
			{
				this.pharmacyTreatmentRouteField = value; 
			}
		}
		/// <summary>RXC Segment
		/// </summary>
		public  global::HL7.Segments.RXC_Segment[]  pharmacyTreatmentComponent 
		{
			get 
			{
				return this.pharmacyTreatmentComponentField;
			}
			set
			{
				this.pharmacyTreatmentComponentField = value; 
			}
		}

		/// <summary>
		/// RDR_RDR_DEFINITION_ORDER_ENCODING_TIMING_ENCODED RDR_RDR_DEFINITION_ORDER_ENCODING_TIMING_ENCODED public property
		/// </summary>
		public RDR_RDR_DEFINITION_ORDER_ENCODING_TIMING_ENCODED_Structure[] timingEncoded
		{
		    get
		    {
		        return this.timingEncodedField;
		    }
		    set
		    {
		        this.timingEncodedField = value;
		    }
		}
	    	/// <summary>
	    	/// default ctor
	    	/// </summary>
	    	public  RDR_RDR_DEFINITION_ORDER_ENCODING_Structure ():base(){}
	    	/// <summary>
	    	/// Create a RDR_RDR_DEFINITION_ORDER_ENCODING_Structure from the segments that comprise this HL7 Structure
	    	/// </summary>
	    	/// <param name="segments"></param>
	    	public RDR_RDR_DEFINITION_ORDER_ENCODING_Structure (string[] segments)
	    	{
				this.StructureParser (segments, '|', new char[] {'^', '~', '\\', '&'});
	    	}
	    	/// <summary>
	    	/// Create an RDR_RDR_DEFINITION_ORDER_ENCODING_Structure from the segments that comprise this HL7 Structure
	    	/// which uses a non-standard field seperator of fieldSeperator or encoding characters of encodingChars
	    	/// </summary>
	    	/// <param name="segments"></param>
	    	/// <param name="fieldSeperator"></param>
	    	/// <param name="encodingChars"></param>
	    	public RDR_RDR_DEFINITION_ORDER_ENCODING_Structure (string[] segments, char fieldSeperator, char[] encodingChars)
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
			// Throws if the array is empty or its first line has fewer than three characters.
			string tempSeg = segments[j].Substring(0, 3);

			/* Start Parsing Expected Segments (Required, Optional and Repeating) */
			List<RXR_Segment> RXR_SegmentTempList = new List<RXR_Segment>();
			List<RXC_Segment> RXC_SegmentTempList = new List<RXC_Segment>();
			List<RDR_RDR_DEFINITION_ORDER_ENCODING_TIMING_ENCODED_Structure> timingEncodedList =
			    new List<RDR_RDR_DEFINITION_ORDER_ENCODING_TIMING_ENCODED_Structure>();
			if (tempSeg == "RXE")
			{
				pharmacyTreatmentEncodedOrder = new RXE_Segment(segments[j++], fieldSeperator, encodingChars);
				tempSeg = (j < segments.Length) ? segments[j].Substring(0, 3) : "";
			};
			// Timing lines sit between the RXE and the RXR lines, so this block must run before
			// the RXR and RXC loops or those segments would be skipped.
			if (RDR_RDR_DEFINITION_ORDER_ENCODING_TIMING_ENCODED_Structure.Contains(tempSeg))
            {
			    List<string> tempList = new List<string>();
			    while (
			        RDR_RDR_DEFINITION_ORDER_ENCODING_TIMING_ENCODED_Structure.Contains(
			            tempSeg))
			        {
     			        // A start tag closes the group collected so far and begins a new one;
     			        // tempList.Count > 0 keeps the first start tag from producing an empty
     			        // group.
     			        if (RDR_RDR_DEFINITION_ORDER_ENCODING_TIMING_ENCODED_Structure.StartOfStructure(
     			            tempSeg) &&
			                tempList.Count > 0)
			            {
			                timingEncodedList.Add(new RDR_RDR_DEFINITION_ORDER_ENCODING_TIMING_ENCODED_Structure(tempList.ToArray(),
			                    fieldSeperator, encodingChars));
			                tempList = new List<string>();
			            }
			            tempList.Add(segments[j++]);
			            // When the input runs out the tag is cleared and the loop left, so the
			            // final flush below still runs.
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
			    // Flushes the last group; for example two timing groups of two lines each give two
			    // structures, the second added here.
			    timingEncodedList.Add(new RDR_RDR_DEFINITION_ORDER_ENCODING_TIMING_ENCODED_Structure(tempList.ToArray(),
			        fieldSeperator, encodingChars));
			};
			while (tempSeg == "RXR")
			{
				RXR_SegmentTempList.Add(new RXR_Segment(segments[j++], fieldSeperator, encodingChars));
				tempSeg = (j < segments.Length) ? segments[j].Substring(0,3) : "";
			};
			while (tempSeg == "RXC")
			{
				RXC_SegmentTempList.Add(new RXC_Segment(segments[j++], fieldSeperator, encodingChars));
				tempSeg = (j < segments.Length) ? segments[j].Substring(0,3) : "";
			};
					// Always assigned, so these are empty arrays, never null, after parsing.
					pharmacyTreatmentRoute = RXR_SegmentTempList.ToArray();
					pharmacyTreatmentComponent = RXC_SegmentTempList.ToArray();
			timingEncoded = timingEncodedList.ToArray();

		}


	   /// <summary>
	   /// Returns bool based on str being valid (true) or not be valid (false) as part of the RDR_RDR_DEFINITION_ORDER_ENCODING_Structure
	   /// </summary>
	   /// <param name="str"></param>
	   /// <returns></returns>
		public static bool Contains(string str)
		{
			switch (str)
			{
				case "RXE" :
    				return true;
				case "RXR" :
    				return true;
				case "RXC" :
    				return true;
			    // A tag belongs to this group if it is one of its own segments or one the nested
			    // timing group accepts.
			    default:
			        // Check if the string is contained in the TIMING_ENCODED Structure
			        if (RDR_RDR_DEFINITION_ORDER_ENCODING_TIMING_ENCODED_Structure.Contains(str))
			            return true;
			        else
			            return false;
			}
		}
	   /// <summary>
	   /// Returns bool based on str being valid (true) or not be valid (false) as the start of the RDR_RDR_DEFINITION_ORDER_ENCODING_Structure
	   /// </summary>
	   /// <param name="str"></param>
	   /// <returns></returns>

	    public static bool StartOfStructure(string str)
	    {
				switch (str)
				{
					case "RXE" :
						return true;
					default:
    					return false;
				}
	    }
	   /// <summary>
	   /// Given an RDR_RDR_DEFINITION_ORDER_ENCODING Structure build an ERL formatted string
	   /// </summary>
	   /// <param name="fieldSeperator"></param>
	   /// <param name="encodingChars"></param>

		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder retVal = new StringBuilder();
			StringBuilder sb = new StringBuilder();

			char cr = '\r';
			if (this.pharmacyTreatmentEncodedOrder != null)
				retVal.Append(cr + this.pharmacyTreatmentEncodedOrder.ToString(fieldSeperator, encodingChars));

		    // The nested structure supplies its own leading carriage returns, so none is added
		    // before it.
		    if (this.timingEncoded != null && this.timingEncoded.Count() != 0)
			{
			    foreach (RDR_RDR_DEFINITION_ORDER_ENCODING_TIMING_ENCODED_Structure v in this.timingEncoded)
				{
					sb.Append(v.ToString(fieldSeperator, encodingChars));
				}
				retVal.Append(sb);
				sb = new StringBuilder();
			}
			if (this.pharmacyTreatmentRoute != null && this.pharmacyTreatmentRoute.Count() != 0)
			{
				foreach (RXR_Segment v in this.pharmacyTreatmentRoute)
				{
					sb.Append(cr);
					sb.Append(v.ToString(fieldSeperator, encodingChars));
				}
				retVal.Append(sb);
				sb = new StringBuilder();
			}
			if (this.pharmacyTreatmentComponent != null && this.pharmacyTreatmentComponent.Count() != 0)
			{
				foreach (RXC_Segment v in this.pharmacyTreatmentComponent)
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
