using System;
using System.Linq;
using Structure=HL7.Structures.Structure;

namespace HL7.Structures
{ 
/// <summary>
/// Holds a role object group followed by any number of VAR segments.
/// </summary>
public class CQU_I19_PROBLEM_ROLE_PROBLEM_Structure : Structure
{ 
#region members 
private HL7.Segments.VAR_Segment[] vARIANCE_PROBLEM_ROLEField;
private CQU_I19_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT_Structure rOLE_PROBLEM_OBJECTField;
#endregion 


#region properties 
	public HL7.Segments.VAR_Segment[] varianceProblemRole
	{ 
		get{ return this.vARIANCE_PROBLEM_ROLEField;}
		set{ this.vARIANCE_PROBLEM_ROLEField = value; }
	} 

	public CQU_I19_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT_Structure roleProblemObject
	{ 
		get{ return this.rOLE_PROBLEM_OBJECTField;}
		set{ this.rOLE_PROBLEM_OBJECTField = value; }
	} 

#endregion 

#region constructors 

    /// <summary>
	/// Creates a new instance of the "CQU_I19_PROBLEM_ROLE_PROBLEM_Structure" structure  
	/// </summary> 
	public CQU_I19_PROBLEM_ROLE_PROBLEM_Structure() :base()
	{ 
	} 

	/// <summary>
	/// Creates a new instance of the "CQU_I19_PROBLEM_ROLE_PROBLEM_Structure" structure with the supplied segments 
	/// </summary> 
	public CQU_I19_PROBLEM_ROLE_PROBLEM_Structure(string[] segments)
	{ 
		StructureParser(segments, '|', new char[]{'^', '~', '\\', '&'});
	} 

	/// <summary>
	/// Creates a new instance of the "CQU_I19_PROBLEM_ROLE_PROBLEM_Structure" structure with the supplied segments  
	/// </summary> 
	public CQU_I19_PROBLEM_ROLE_PROBLEM_Structure(string[] segments,char fieldSeperator,char[] encodingChars )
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

		// vARIANCE_PROBLEM_ROLEField 
		var vARIANCE_PROBLEM_ROLETemp = new System.Collections.Generic.List<HL7.Segments.VAR_Segment>();


		/* ROLE_PROBLEM_OBJECT */ 
		if (CQU_I19_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT_Structure.Contains(segmentName)) 
		{ 
			// Loop through all segments at the start of the structure 
			var groupSegments = new System.Collections.Generic.List<string>();
			// All consecutive object segments go into one group; there is no split on a start
			// segment, so only one object is kept per role.
			while (CQU_I19_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT_Structure.Contains(segmentName)) 
			{ 
				// Add next available segment to list 
				groupSegments.Add(segments[index++]);
				if (index < segments.Length) 
				{ 
					segmentName = segments[index].Substring(0, 3);
				} 
				else 
				{ 
					// we are at the end
					 // of the list - there are no more segments to go through 
					segmentName = ""; 
					// Leaving here still reaches the construction below, so the object is built
					// from whatever was collected.
					break; 
				} 

			} 

			// Parse the last group because we are at the end of the message and need to parse 
			this.roleProblemObject = new CQU_I19_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT_Structure(groupSegments.ToArray(), fieldSeperator, encodingChars);

		} 


		/* VARIANCE_PROBLEM_ROLE */ 
		while (segmentName == "VAR") 
		{ 
			vARIANCE_PROBLEM_ROLETemp.Add(new HL7.Segments.VAR_Segment(segments[index++], fieldSeperator, encodingChars));
			segmentName = index < segments.Length ? segments[index].Substring(0, 3) : "";
		}

 // Always set, so this is an empty array rather than null when no VAR follows.
 varianceProblemRole = vARIANCE_PROBLEM_ROLETemp.ToArray();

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
			case "VAR": return true; 
			case var test  when CQU_I19_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT_Structure.Contains(str):return true; 
			default: return false; 
		} 
	} 


	/// <summary>
	/// Indicates if a segment is the start of this structure 
	/// </summary> 
	public static bool StartOfStructure(string str)  
	{ 
		// A role starts wherever its object group starts, so a parent closes the previous role on
		// that segment.
		switch (true)  
		{ 
			case var test  when CQU_I19_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT_Structure.StartOfStructure(str): 
				return true; 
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

		if (roleProblemObject != null) 
		{ 
			// No separator is added here because the object group writes its own leading carriage
			// returns.
			str.Append(this.roleProblemObject.ToString(fieldSeperator, encodingChars));
		} 

		if (this.varianceProblemRole != null && this.varianceProblemRole.Count() != 0) 
		{ 
			foreach(var tmpField in this.varianceProblemRole) 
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
