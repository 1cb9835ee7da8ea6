using System;
using System.Linq;
using Structure=HL7.Structures.Structure;

namespace HL7.Structures
{ 
/// <summary>
/// Holds an optional PRB, then VAR segments, then role groups, then OBX segments, read in that
/// order.
/// </summary>
public class CQU_I19_PROBLEM_Structure : Structure
{ 
#region members 
private HL7.Segments.PRB_Segment pROBLEMField;
private HL7.Segments.VAR_Segment[] vARIANCE_PROBLEMField;
private HL7.Segments.OBX_Segment[] oBSERVATION_RESULTField;
private CQU_I19_PROBLEM_ROLE_PROBLEM_Structure[] rOLE_PROBLEMField;
#endregion 


#region properties 
	public HL7.Segments.PRB_Segment problem
	{ 
		get{ return this.pROBLEMField;}
		set{ this.pROBLEMField = value; }
	} 

	public HL7.Segments.VAR_Segment[] varianceProblem
	{ 
		get{ return this.vARIANCE_PROBLEMField;}
		set{ this.vARIANCE_PROBLEMField = value; }
	} 

	public HL7.Segments.OBX_Segment[] observationResult
	{ 
		get{ return this.oBSERVATION_RESULTField;}
		set{ this.oBSERVATION_RESULTField = value; }
	} 

	public CQU_I19_PROBLEM_ROLE_PROBLEM_Structure[] roleProblem
	{ 
		get{ return this.rOLE_PROBLEMField;}
		set{ this.rOLE_PROBLEMField = value; }
	} 

#endregion 

#region constructors 

    /// <summary>
	/// Creates a new instance of the "CQU_I19_PROBLEM_Structure" structure  
	/// </summary> 
	public CQU_I19_PROBLEM_Structure() :base()
	{ 
	} 

	/// <summary>
	/// Creates a new instance of the "CQU_I19_PROBLEM_Structure" structure with the supplied segments 
	/// </summary> 
	public CQU_I19_PROBLEM_Structure(string[] segments)
	{ 
		StructureParser(segments, '|', new char[]{'^', '~', '\\', '&'});
	} 

	/// <summary>
	/// Creates a new instance of the "CQU_I19_PROBLEM_Structure" structure with the supplied segments  
	/// </summary> 
	public CQU_I19_PROBLEM_Structure(string[] segments,char fieldSeperator,char[] encodingChars )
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

		// vARIANCE_PROBLEMField 
		var vARIANCE_PROBLEMTemp = new System.Collections.Generic.List<HL7.Segments.VAR_Segment>();

		// oBSERVATION_RESULTField 
		var oBSERVATION_RESULTTemp = new System.Collections.Generic.List<HL7.Segments.OBX_Segment>();

		// rOLE_PROBLEMField 
		var rOLE_PROBLEMTemp = new System.Collections.Generic.List<CQU_I19_PROBLEM_ROLE_PROBLEM_Structure>();


		/* PROBLEM */ 
		if (segmentName == "PRB") 
		{ 
			this.problem = new HL7.Segments.PRB_Segment(segments[index++], fieldSeperator, encodingChars);
			// An empty name after the last segment matches no check below and ends parsing.
			segmentName = index < segments.Length ? segments[index].Substring(0, 3) : "";
		}


		/* VARIANCE_PROBLEM */ 
		while (segmentName == "VAR") 
		{ 
			// Every consecutive VAR is taken here, before role groups are tried.
			vARIANCE_PROBLEMTemp.Add(new HL7.Segments.VAR_Segment(segments[index++], fieldSeperator, encodingChars));
			segmentName = index < segments.Length ? segments[index].Substring(0, 3) : "";
		}


		/* ROLE_PROBLEM */ 
		if (CQU_I19_PROBLEM_ROLE_PROBLEM_Structure.Contains(segmentName)) 
		{ 
			// Create a temporary list for group: ROLE_PROBLEM 
			var groupSegments = new System.Collections.Generic.List<string>();

			// Read all segments for this group 
			while (CQU_I19_PROBLEM_ROLE_PROBLEM_Structure.Contains(segmentName)) 
			{ 
				// Parse the segments of the group if this is the start of the structure and there are items in the group segment list 
				if (CQU_I19_PROBLEM_ROLE_PROBLEM_Structure.StartOfStructure(segmentName) && groupSegments.Count > 0) 
				{ 
					// A start segment while segments are pending closes the previous role, so each
					// role begins at its own start segment.
					rOLE_PROBLEMTemp.Add(new CQU_I19_PROBLEM_ROLE_PROBLEM_Structure(groupSegments.ToArray(), fieldSeperator, encodingChars));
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
					// Leaving here skips the close inside the loop, so the add below stores the
					// last role.
					break; 
				} 

			} 

			// Parse the last group because we are at the end of the message and need to parse 
			rOLE_PROBLEMTemp.Add(new CQU_I19_PROBLEM_ROLE_PROBLEM_Structure(groupSegments.ToArray(), fieldSeperator, encodingChars));

		} 


		/* OBSERVATION_RESULT */ 
		while (segmentName == "OBX") 
		{ 
			oBSERVATION_RESULTTemp.Add(new HL7.Segments.OBX_Segment(segments[index++], fieldSeperator, encodingChars));
			segmentName = index < segments.Length ? segments[index].Substring(0, 3) : "";
		}

 // All three arrays are always set and are empty rather than null when nothing matched.
 varianceProblem = vARIANCE_PROBLEMTemp.ToArray();
 observationResult = oBSERVATION_RESULTTemp.ToArray();
 roleProblem = rOLE_PROBLEMTemp.ToArray();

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
			case "PRB": return true; 
			case "VAR": return true; 
			case "OBX": return true; 
			// Role membership is delegated so a parent treats role segments as part of this
			// problem.
			case var test  when CQU_I19_PROBLEM_ROLE_PROBLEM_Structure.Contains(str):return true; 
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
			// Only PRB opens a new problem; a parent splits repeated problems on it.
			case "PRB": return true; 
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

		if (problem != null) 
		{ 
			str.Append(separator + this.problem.ToString(fieldSeperator, encodingChars));
		} 

		if (this.varianceProblem != null && this.varianceProblem.Count() != 0) 
		{ 
			foreach(var tmpField in this.varianceProblem) 
			{ 
				strBuilder.Append(separator);
				strBuilder.Append(tmpField.ToString(fieldSeperator, encodingChars));
			} 
			str.Append(strBuilder);
			strBuilder = new System.Text.StringBuilder();
		} 

		// Roles are written between the VAR and OBX segments, matching the order in which they are
		// parsed.
		if (this.roleProblem != null && this.roleProblem.Count() != 0) 
		{ 
			foreach(var tmpField in this.roleProblem) 
			{ 
				strBuilder.Append(tmpField.ToString(fieldSeperator, encodingChars));
			} 
			str.Append(strBuilder);
			strBuilder = new System.Text.StringBuilder();
		} 

		if (this.observationResult != null && this.observationResult.Count() != 0) 
		{ 
			foreach(var tmpField in this.observationResult) 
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
