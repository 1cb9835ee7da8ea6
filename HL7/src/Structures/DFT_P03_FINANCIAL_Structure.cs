using System;
using System.Linq;
using Structure=HL7.Structures.Structure;

namespace HL7.Structures
{ 
/// <summary>
/// Holds an FT1 transaction, at most one NTE, then procedure groups and then common order groups,
/// read in that fixed order.
/// </summary>
public class DFT_P03_FINANCIAL_Structure : Structure
{ 
#region members 
private HL7.Segments.FT1_Segment fINANCIAL_TRANSACTIONField;
private HL7.Segments.NTE_Segment nOTES_AND_COMMENTS_ON_LINE_ITEM_FT1_ABOVEField;
private DFT_P03_FINANCIAL_FINANCIAL_PROCEDURE_Structure[] fINANCIAL_PROCEDUREField;
private DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_Structure[] fINANCIAL_COMMON_ORDER11Field;
#endregion 


#region properties 
	public HL7.Segments.FT1_Segment financialTransaction
	{ 
		get{ return this.fINANCIAL_TRANSACTIONField;}
		set{ this.fINANCIAL_TRANSACTIONField = value; }
	} 

	public HL7.Segments.NTE_Segment notesAndCommentsOnLineItemFt1Above
	{ 
		get{ return this.nOTES_AND_COMMENTS_ON_LINE_ITEM_FT1_ABOVEField;}
		set{ this.nOTES_AND_COMMENTS_ON_LINE_ITEM_FT1_ABOVEField = value; }
	} 

	public DFT_P03_FINANCIAL_FINANCIAL_PROCEDURE_Structure[] financialProcedure
	{ 
		get{ return this.fINANCIAL_PROCEDUREField;}
		set{ this.fINANCIAL_PROCEDUREField = value; }
	} 

	public DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_Structure[] financialCommonOrder11
	{ 
		get{ return this.fINANCIAL_COMMON_ORDER11Field;}
		set{ this.fINANCIAL_COMMON_ORDER11Field = value; }
	} 

#endregion 

#region constructors 

    /// <summary>
	/// Creates a new instance of the "DFT_P03_FINANCIAL_Structure" structure  
	/// </summary> 
	public DFT_P03_FINANCIAL_Structure() :base()
	{ 
	} 

	/// <summary>
	/// Creates a new instance of the "DFT_P03_FINANCIAL_Structure" structure with the supplied segments 
	/// </summary> 
	public DFT_P03_FINANCIAL_Structure(string[] segments)
	{ 
		// Uses the default field separator '|' and encoding characters '^', '~', '\\', '&'.
		StructureParser(segments, '|', new char[]{'^', '~', '\\', '&'});
	} 

	/// <summary>
	/// Creates a new instance of the "DFT_P03_FINANCIAL_Structure" structure with the supplied segments  
	/// </summary> 
	public DFT_P03_FINANCIAL_Structure(string[] segments,char fieldSeperator,char[] encodingChars )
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

		// fINANCIAL_PROCEDUREField 
		var fINANCIAL_PROCEDURETemp = new System.Collections.Generic.List<DFT_P03_FINANCIAL_FINANCIAL_PROCEDURE_Structure>();

		// fINANCIAL_COMMON_ORDER11Field 
		var fINANCIAL_COMMON_ORDER11Temp = new System.Collections.Generic.List<DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_Structure>();


		/* FINANCIAL_TRANSACTION */ 
		if (segmentName == "FT1") 
		{ 
			this.financialTransaction = new HL7.Segments.FT1_Segment(segments[index++], fieldSeperator, encodingChars);
			// An empty name after the last segment matches none of the checks below and ends
			// parsing.
			segmentName = index < segments.Length ? segments[index].Substring(0, 3) : "";
		}

		/* NOTES_AND_COMMENTS_ON_LINE_ITEM_FT1_ABOVE */ 
		if (segmentName == "NTE") 
		{ 
			// Only one NTE is read; a second NTE stays unparsed unless a following group accepts
			// it.
			this.notesAndCommentsOnLineItemFt1Above = new HL7.Segments.NTE_Segment(segments[index++], fieldSeperator, encodingChars);
			segmentName = index < segments.Length ? segments[index].Substring(0, 3) : "";
		}


		/* FINANCIAL_PROCEDURE */ 
		if (DFT_P03_FINANCIAL_FINANCIAL_PROCEDURE_Structure.Contains(segmentName)) 
		{ 
			// Create a temporary list for group: FINANCIAL_PROCEDURE 
			var groupSegments = new System.Collections.Generic.List<string>();

			// Read all segments for this group 
			while (DFT_P03_FINANCIAL_FINANCIAL_PROCEDURE_Structure.Contains(segmentName)) 
			{ 
				// Parse the segments of the group if this is the start of the structure and there are items in the group segment list 
				if (DFT_P03_FINANCIAL_FINANCIAL_PROCEDURE_Structure.StartOfStructure(segmentName) && groupSegments.Count > 0) 
				{ 
					// A start segment while segments are pending closes the previous procedure, so
					// each instance begins at its own start segment.
					fINANCIAL_PROCEDURETemp.Add(new DFT_P03_FINANCIAL_FINANCIAL_PROCEDURE_Structure(groupSegments.ToArray(), fieldSeperator, encodingChars));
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
					// Leaving here skips the close inside the loop, so the add below always stores
					// the last group.
					break; 
				} 

			} 

			// Parse the last group because we are at the end of the message and need to parse 
			fINANCIAL_PROCEDURETemp.Add(new DFT_P03_FINANCIAL_FINANCIAL_PROCEDURE_Structure(groupSegments.ToArray(), fieldSeperator, encodingChars));

		} 


		/* FINANCIAL_COMMON_ORDER11 */ 
		if (DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_Structure.Contains(segmentName)) 
		{ 
			// Create a temporary list for group: FINANCIAL_COMMON_ORDER11 
			var groupSegments = new System.Collections.Generic.List<string>();

			// Read all segments for this group 
			while (DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_Structure.Contains(segmentName)) 
			{ 
				// Parse the segments of the group if this is the start of the structure and there are items in the group segment list 
				if (DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_Structure.StartOfStructure(segmentName) && groupSegments.Count > 0) 
				{ 
					// A start segment while segments are pending closes the previous order group.
					fINANCIAL_COMMON_ORDER11Temp.Add(new DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_Structure(groupSegments.ToArray(), fieldSeperator, encodingChars));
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
					break; 
				} 

			} 

			// Parse the last group because we are at the end of the message and need to parse 
			fINANCIAL_COMMON_ORDER11Temp.Add(new DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_Structure(groupSegments.ToArray(), fieldSeperator, encodingChars));

		} 

 // Both arrays are always set and are empty rather than null when their groups are absent.
 financialProcedure = fINANCIAL_PROCEDURETemp.ToArray();
 financialCommonOrder11 = fINANCIAL_COMMON_ORDER11Temp.ToArray();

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
			case "FT1": return true; 
			case "NTE": return true; 
			// Nested membership is delegated so a parent treats any procedure or order segment as
			// part of this transaction.
			case var test  when DFT_P03_FINANCIAL_FINANCIAL_PROCEDURE_Structure.Contains(str):return true; 
			case var test  when DFT_P03_FINANCIAL_FINANCIAL_COMMON_ORDER_Structure.Contains(str):return true; 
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
			// Only FT1 opens a new transaction; a parent splits the repeated financial groups on
			// it.
			case "FT1": return true; 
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

		if (financialTransaction != null) 
		{ 
			str.Append(separator + this.financialTransaction.ToString(fieldSeperator, encodingChars));
		} 

		if (notesAndCommentsOnLineItemFt1Above != null) 
		{ 
			str.Append(separator + this.notesAndCommentsOnLineItemFt1Above.ToString(fieldSeperator, encodingChars));
		} 

		if (this.financialProcedure != null && this.financialProcedure.Count() != 0) 
		{ 
			foreach(var tmpField in this.financialProcedure) 
			{ 
				// Nested groups write their own leading separators, so none is added here.
				strBuilder.Append(tmpField.ToString(fieldSeperator, encodingChars));
			} 
			str.Append(strBuilder);
			strBuilder = new System.Text.StringBuilder();
		} 

		if (this.financialCommonOrder11 != null && this.financialCommonOrder11.Count() != 0) 
		{ 
			foreach(var tmpField in this.financialCommonOrder11) 
			{ 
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
