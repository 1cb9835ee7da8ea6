using System;
using System.Linq;
using Structure=HL7.Structures.Structure;

namespace HL7.Structures
{ 
/// <summary>
/// Holds one DG1 diagnosis segment followed by any number of NTE notes, in that order.
/// </summary>
public class EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_DIAGNOSIS_Structure : Structure
{ 
#region members 
private HL7.Segments.DG1_Segment dIAGNOSISField;
private HL7.Segments.NTE_Segment[] nOTES_AND_COMMENTSField;
#endregion 


#region properties 
	public HL7.Segments.DG1_Segment diagnosis
	{ 
		get{ return this.dIAGNOSISField;}
		set{ this.dIAGNOSISField = value; }
	} 

	public HL7.Segments.NTE_Segment[] notesAndComments
	{ 
		get{ return this.nOTES_AND_COMMENTSField;}
		set{ this.nOTES_AND_COMMENTSField = value; }
	} 

#endregion 

#region constructors 

    /// <summary>
	/// Creates a new instance of the "EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_DIAGNOSIS_Structure" structure  
	/// </summary> 
	public EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_DIAGNOSIS_Structure() :base()
	{ 
	} 

	/// <summary>
	/// Creates a new instance of the "EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_DIAGNOSIS_Structure" structure with the supplied segments 
	/// </summary> 
	public EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_DIAGNOSIS_Structure(string[] segments)
	{ 
		// Uses the default field separator '|' and encoding characters '^', '~', '\\', '&'.
		StructureParser(segments, '|', new char[]{'^', '~', '\\', '&'});
	} 

	/// <summary>
	/// Creates a new instance of the "EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_DIAGNOSIS_Structure" structure with the supplied segments  
	/// </summary> 
	public EHC_E20_AUTHORIZATION_REQUEST_PAT_INFO_DIAGNOSIS_Structure(string[] segments,char fieldSeperator,char[] encodingChars )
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

		// nOTES_AND_COMMENTSField 
		var nOTES_AND_COMMENTSTemp = new System.Collections.Generic.List<HL7.Segments.NTE_Segment>();


		/* DIAGNOSIS */ 
		if (segmentName == "DG1") 
		{ 
			this.diagnosis = new HL7.Segments.DG1_Segment(segments[index++], fieldSeperator, encodingChars);
			// Once the last segment is consumed the name becomes empty, which matches no case
			// below and ends parsing.
			segmentName = index < segments.Length ? segments[index].Substring(0, 3) : "";
		}


		/* NOTES_AND_COMMENTS */ 
		while (segmentName == "NTE") 
		{ 
			// Every consecutive NTE is taken; parsing stops at the first segment with another
			// name, so later NTEs are not read here.
			nOTES_AND_COMMENTSTemp.Add(new HL7.Segments.NTE_Segment(segments[index++], fieldSeperator, encodingChars));
			segmentName = index < segments.Length ? segments[index].Substring(0, 3) : "";
		}

 // Always set, so after parsing this is an empty array rather than null when no NTE was present.
 notesAndComments = nOTES_AND_COMMENTSTemp.ToArray();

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
			case "DG1": return true; 
			case "NTE": return true; 
			default: return false; 
		} 
	} 


	/// <summary>
	/// Indicates if a segment is the start of this structure 
	/// </summary> 
	public static bool StartOfStructure(string str)  
	{ 
		// Only DG1 opens a new instance, so an NTE seen by a parent is added to the current
		// diagnosis instead of starting one.
		switch (str) 
		{ 
			case "DG1": return true; 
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

		// Each segment is written with a leading carriage return, so the output starts with '\r'
		// rather than ending with one.
		if (diagnosis != null) 
		{ 
			str.Append(separator + this.diagnosis.ToString(fieldSeperator, encodingChars));
		} 

		// Skipped for both null and empty arrays, so a structure built with the parameterless
		// constructor writes nothing here.
		if (this.notesAndComments != null && this.notesAndComments.Count() != 0) 
		{ 
			foreach(var tmpField in this.notesAndComments) 
			{ 
				strBuilder.Append(separator);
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
