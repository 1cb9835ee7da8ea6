using System;
using System.Linq;
using Structure=HL7.Structures.Structure;

namespace HL7.Structures
{ 
/// <summary>
/// Holds an optional PSS segment followed by repeated product service groups.
/// </summary>
public class EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_PRODUCT_SERVICE_SECTION_Structure : Structure
{ 
#region members 
private HL7.Segments.PSS_Segment pRODUCT_SERVICE_SECTIONField;
private EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure[] pRODUCT_SERVICE_GROUPField;
#endregion 


#region properties 
	public HL7.Segments.PSS_Segment productServiceSection
	{ 
		get{ return this.pRODUCT_SERVICE_SECTIONField;}
		set{ this.pRODUCT_SERVICE_SECTIONField = value; }
	} 

	public EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure[] productServiceGroup
	{ 
		get{ return this.pRODUCT_SERVICE_GROUPField;}
		set{ this.pRODUCT_SERVICE_GROUPField = value; }
	} 

#endregion 

#region constructors 

    /// <summary>
	/// Creates a new instance of the "EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_PRODUCT_SERVICE_SECTION_Structure" structure  
	/// </summary> 
	public EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_PRODUCT_SERVICE_SECTION_Structure() :base()
	{ 
	} 

	/// <summary>
	/// Creates a new instance of the "EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_PRODUCT_SERVICE_SECTION_Structure" structure with the supplied segments 
	/// </summary> 
	public EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_PRODUCT_SERVICE_SECTION_Structure(string[] segments)
	{ 
		StructureParser(segments, '|', new char[]{'^', '~', '\\', '&'});
	} 

	/// <summary>
	/// Creates a new instance of the "EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_PRODUCT_SERVICE_SECTION_Structure" structure with the supplied segments  
	/// </summary> 
	public EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_PRODUCT_SERVICE_SECTION_Structure(string[] segments,char fieldSeperator,char[] encodingChars )
	{ 
		StructureParser(segments, fieldSeperator, encodingChars);
	} 



#endregion 

#region private methods
	/// <summary>
	/// Parses the supplied segments into their respective fields and groups 
	/// </summary> 
	protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars ) 
	{ 
		// skip group names and move to the first segment 
		int index = 0;

		// Extract segment name from the segment string 
		string segmentName = segments[index].Substring(0, 3);

		// pRODUCT_SERVICE_GROUPField 
		var pRODUCT_SERVICE_GROUPTemp = new System.Collections.Generic.List<EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure>();


		/* PRODUCT_SERVICE_SECTION */ 
		if (segmentName == "PSS") 
		{ 
			this.productServiceSection = new HL7.Segments.PSS_Segment(segments[index++], fieldSeperator, encodingChars);
			// An empty name after the last segment matches no check below and ends parsing.
			segmentName = index < segments.Length ? segments[index].Substring(0, 3) : "";
		}


		/* PRODUCT_SERVICE_GROUP */ 
		if (EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure.Contains(segmentName)) 
		{ 
			// Create a temporary list for group: PRODUCT_SERVICE_GROUP 
			var groupSegments = new System.Collections.Generic.List<string>();

			// Read all segments for this group 
			while (EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure.Contains(segmentName)) 
			{ 
				// Parse the segments of the group if this is the start of the structure and there are items in the group segment list 
				if (EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure.StartOfStructure(segmentName) && groupSegments.Count > 0) 
				{ 
					// A start segment seen while segments are already collected closes the
					// previous group, so each group begins at its own start segment.
					pRODUCT_SERVICE_GROUPTemp.Add(new EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure(groupSegments.ToArray(), fieldSeperator, encodingChars));
					groupSegments = new System.Collections.Generic.List<string>();
				} 

				// Add next available segment to list 
				groupSegments.Add(segments[index++]);
				if (index < segments.Length) 
				{ 
					segmentName = segments[index].Substring(0, 3);
				} 
				else 
				{ 
					// we are at the end of the list - there are no more segments to go through 
					segmentName = ""; 
					// Leaving here skips the close inside the loop, so the final add below handles
					// the last group whether the loop ended on end of input or on a foreign
					// segment.
					break; 
				} 

			} 

			// Parse the last group because we are at the end of the message and need to parse 
			pRODUCT_SERVICE_GROUPTemp.Add(new EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure(groupSegments.ToArray(), fieldSeperator, encodingChars));

		} 

 // Always set, so this is an empty array rather than null when no group segments follow.
 productServiceGroup = pRODUCT_SERVICE_GROUPTemp.ToArray();

	} 
#endregion 

#region static methods 
	/// <summary>
	/// Contains the logic for what this structure contains 
	/// </summary> 
	public static bool Contains(string str)  
	{ 
		switch (str) 
		{ 
			case "PSS": return true; 
			// Membership is delegated, so any segment the nested group accepts also counts as part
			// of this section for a parent scanning ahead.
			case var test  when EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure.Contains(str):return true; 
			default: return false; 
		} 
	} 


	/// <summary>
	/// Indicates if a segment is the start of this structure 
	/// </summary> 
	public static bool StartOfStructure(string str)  
	{ 
		switch (str) 
		{ 
			// Only PSS opens a new section; group segments seen by a parent extend the current
			// one.
			case "PSS": return true; 
			default: return false; 
		} 
	} 
	
	
#endregion 

#region strucuture and fields to string
	/// <summary> 
	/// Writes the structure and its fields to string 
	/// </summary> 
	protected override string StructureToString(char fieldSeperator,char[] encodingChars ) 
	{ 
		var str = new System.Text.StringBuilder();
		var strBuilder = new System.Text.StringBuilder();
		var separator = '\r';

		if (productServiceSection != null) 
		{ 
			str.Append(separator + this.productServiceSection.ToString(fieldSeperator, encodingChars));
		} 

		if (this.productServiceGroup != null && this.productServiceGroup.Count() != 0) 
		{ 
			foreach(var tmpField in this.productServiceGroup) 
			{ 
				// No separator is added here because each nested group writes its own leading
				// carriage returns.
				strBuilder.Append(tmpField.ToString(fieldSeperator, encodingChars));
			} 
			str.Append(strBuilder);
			strBuilder = new System.Text.StringBuilder();
		} 


		return str.ToString();
	} 
	#endregion 
} 
}
