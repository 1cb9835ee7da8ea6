/*
 * Models two CCU_I20 groups. The problem group is a PRB segment followed by repeating VAR
 * segments, a run of nested role groups and repeating OBX segments. The pathway-role group is an
 * optional ROL and an optional PRD. The problem parser hands each consecutive segment that the
 * nested role structure's Contains accepts to that structure, and starts a new nested instance
 * wherever its StartOfStructure reports an opening ID. Serialization writes plain segments with a
 * leading carriage return, while nested role groups supply their own text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

	/// <summary>
	/// Represents the HL7 structure CCU_I20_PROBLEM.  
	/// 
	/// </summary>
	namespace HL7.Structures
	{
	/// <summary>
	/// Problem group: optional PRB first, then VAR repeats, then role groups, then OBX repeats.
	/// </summary>
	public class CCU_I20_PROBLEM_Structure : Structure {
	    /// <summary>
	    /// Repeating structure members
	    /// </summary>
	    private PRB_Segment problemField;
	    private VAR_Segment[] varianceProblemField;
	    private OBX_Segment[] observationResultField;
	    /// <summary>
	    /// Each element holds one nested role group cut from the segment run during parsing.
	    /// </summary>
	    private CCU_I20_PROBLEM_ROLE_PROBLEM_Structure[] roleProblemField;
	    
	     /* ************* Definition ************* */
	    
	    public PRB_Segment problem{
	        get {
	            return this.problemField;
	        }
	        set {
	            this.problemField = value;
	        }
	    }
	    public VAR_Segment[] varianceProblem{
	        get {
	            return this.varianceProblemField;
	        }
	        set {
	            this.varianceProblemField = value;
	        }
	    }
	    public OBX_Segment[] observationResult{
	        get {
	            return this.observationResultField;
	        }
	        set {
	            this.observationResultField = value;
	        }
	    }
	    public CCU_I20_PROBLEM_ROLE_PROBLEM_Structure[] roleProblem{
	        get {
	            return this.roleProblemField;
	        }
	        set {
	            this.roleProblemField = value;
	        }
	    }
	    
	    public CCU_I20_PROBLEM_Structure() : base() {
	    }
	    
	    public CCU_I20_PROBLEM_Structure(string[] segments) : base() {
	        this.StructureParser(segments, '|', new char[]{'^','~','\\','&'});
	    }
	    
	    public CCU_I20_PROBLEM_Structure(string[] segments, char fieldSeperator, char[] encodingChars) : base(){
	        this.StructureParser(segments, fieldSeperator, encodingChars);
	    }
	    
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
			int offset = 0;
		    // A non-empty array is required, and every inspected segment needs at least three
		    // characters for Substring(0, 3).
		    string segId = segments[offset].Substring(0, 3);
		    List<VAR_Segment> vector_varianceProblem = new List<VAR_Segment>();
		    List<OBX_Segment> vector_observationResult = new List<OBX_Segment>();
		    List<CCU_I20_PROBLEM_ROLE_PROBLEM_Structure> vector_roleProblem = new List<CCU_I20_PROBLEM_ROLE_PROBLEM_Structure>();
		    if(segId == "PRB") {
		        this.problem = new PRB_Segment(segments[offset++], fieldSeperator, encodingChars);
		        segId = offset < segments.Length ? segments[offset].Substring(0, 3) : "";
		    }
		    while(segId == "VAR") {
		        vector_varianceProblem.Add(new VAR_Segment(segments[offset++], fieldSeperator, encodingChars));
		        segId = offset < segments.Length ? segments[offset].Substring(0, 3) : "";
		    }
		    // The role block is entered only when the current ID belongs to the nested structure,
		    // so no empty role group is created when none are present.
		    if(CCU_I20_PROBLEM_ROLE_PROBLEM_Structure.Contains(segId)) {
		        List<string> tempList = new List<string>();
		        while(CCU_I20_PROBLEM_ROLE_PROBLEM_Structure.Contains(segId)) {
		            // A new nested group is cut when an opening ID appears and the pending list
		            // already holds segments. The first segment therefore starts the first group
		            // even if it is not an opening ID. Example: if the nested structure accepts A
		            // and B and A opens it, then A, B, A followed by an unaccepted ID yields two
		            // groups, [A, B] and [A].
		            if(CCU_I20_PROBLEM_ROLE_PROBLEM_Structure.StartOfStructure(segId) && tempList.Count > 0) {
		                // create structure and clear list
		                vector_roleProblem.Add(new CCU_I20_PROBLEM_ROLE_PROBLEM_Structure(tempList.ToArray(), fieldSeperator, encodingChars));
		                tempList = new List<string>();
		            }
		            tempList.Add(segments[offset++]);
		            // At the end of the array the loop breaks with segId empty, and the pending
		            // list is still flushed below.
		            if(offset < segments.Length) {
		                segId = segments[offset].Substring(0, 3);
		            }
		            else {
		                segId = "";
		                break;
		            }
		        }
		        // The last pending group is always added, whether the run ended at a foreign ID or
		        // at the end of the array.
		        vector_roleProblem.Add(new CCU_I20_PROBLEM_ROLE_PROBLEM_Structure(tempList.ToArray(), fieldSeperator, encodingChars));
		    }
		    // OBX is read only after the role run; if the nested structure's Contains accepted
		    // OBX, those segments would already have gone into a role group.
		    while(segId == "OBX") {
		        vector_observationResult.Add(new OBX_Segment(segments[offset++], fieldSeperator, encodingChars));
		        segId = offset < segments.Length ? segments[offset].Substring(0, 3) : "";
		    }
		        // After parsing, all three arrays are non-null, and each may be empty.
		        this.varianceProblem = vector_varianceProblem.ToArray();
		        this.observationResult = vector_observationResult.ToArray();
		        this.roleProblem = vector_roleProblem.ToArray();
		}
		
	     public static bool Contains(string str) {
	         if(str == "PRB") {
	             return true;
	         }
	         else if(str == "VAR") {
	             return true;
	         }
	         else if(str == "OBX") {
	             return true;
	         }
	         else if(CCU_I20_PROBLEM_ROLE_PROBLEM_Structure.Contains(str)) {
	             return true;
	         } else {
	             return false;
	         }
	     }
	    
	     /// <summary>
	     /// PRB alone opens a problem group.
	     /// </summary>
	     public static bool StartOfStructure(string str) {
	         if(str == "PRB") {
	             return true;
	         } else {
	             return false;
	         }
	     }
		
		protected override string StructureToString(char fieldSeperator, char[] encodingChars) {
			StringBuilder retVal = new StringBuilder();
			StringBuilder subRetVal = new StringBuilder();
		    char segDelim = (char)HL7Constants.ASCII_CR;
		
		    if(this.problem != null) {
		        retVal.Append(segDelim + this.problem.ToString(fieldSeperator, encodingChars));
		    }
		    if(this.varianceProblem!=null && this.varianceProblem.Count() != 0) {
		        foreach(VAR_Segment item in this.varianceProblem) {
		            subRetVal.Append(segDelim);
		            subRetVal.Append(item.ToString(fieldSeperator, encodingChars));
		        }
		        retVal.Append(subRetVal);
		        subRetVal = new StringBuilder();
		    }
		    if(this.roleProblem != null && this.roleProblem.Count() != 0) {
		        foreach(CCU_I20_PROBLEM_ROLE_PROBLEM_Structure item in this.roleProblem) {
		            // No carriage return is added here; separation from neighbouring segments
		            // depends on the text the nested structure returns.
		            subRetVal.Append(item.ToString(fieldSeperator, encodingChars));
		        }
		        retVal.Append(subRetVal);
		        subRetVal = new StringBuilder();
		    }
		    if(this.observationResult != null && this.observationResult.Count() != 0) {
		        foreach(OBX_Segment item in this.observationResult) {
		            subRetVal.Append(segDelim);
		            subRetVal.Append(item.ToString(fieldSeperator, encodingChars));
		        }
		        retVal.Append(subRetVal);
		        subRetVal = new StringBuilder();
		    }
		        return retVal.ToString();
		}
	}
	/// <summary>
	/// Pathway-role group: an optional ROL then an optional PRD, parsed and written like the other
	/// two-slot groups.
	/// </summary>
	public class CCU_I20_PATHWAY_ROLE_PATHWAY_ROLE_PATHWAY_OBJECT_Structure : Structure {
	    /// <summary>
	    /// Repeating structure members
	    /// </summary>
	    private ROL_Segment rolePathwayRoleField;
	    private PRD_Segment providerDataPathwayRoleField;
	    
	     /* ************* Definition ************* */
	    
	    public ROL_Segment rolePathwayRole{
	        get {
	            return this.rolePathwayRoleField;
	        }
	        set {
	            this.rolePathwayRoleField = value;
	        }
	    }
	    public PRD_Segment providerDataPathwayRole{
	        get {
	            return this.providerDataPathwayRoleField;
	        }
	        set {
	            this.providerDataPathwayRoleField = value;
	        }
	    }
	    
	    public CCU_I20_PATHWAY_ROLE_PATHWAY_ROLE_PATHWAY_OBJECT_Structure() : base() {
	    }
	    
	    public CCU_I20_PATHWAY_ROLE_PATHWAY_ROLE_PATHWAY_OBJECT_Structure(string[] segments) : base() {
	
	        this.StructureParser(segments, '|', new char[]{'^','~','\\','&'});
	    }
	    
	    public CCU_I20_PATHWAY_ROLE_PATHWAY_ROLE_PATHWAY_OBJECT_Structure(string[] segments, char fieldSeperator, char[] encodingChars) : base(){
	
	        this.StructureParser(segments, fieldSeperator, encodingChars);
	    }
	    
		
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
			int offset = 0;
		    // At most two segments are consumed; anything after ROL and PRD, or after a ROL not
		    // followed by PRD, is left for the caller.
		    string segId = segments[offset].Substring(0, 3);
		    if(segId == "ROL") {
		        this.rolePathwayRole = new ROL_Segment(segments[offset++], fieldSeperator, encodingChars);
		        segId = offset < segments.Length ? segments[offset].Substring(0, 3) : "";
		    }
		    if(segId == "PRD") {
		        this.providerDataPathwayRole = new PRD_Segment(segments[offset++], fieldSeperator, encodingChars);
		        segId = offset < segments.Length ? segments[offset].Substring(0, 3) : "";
		    }
		}
		
	     public static bool Contains(string str) {
	         if(str == "ROL") {
	             return true;
	         }
	         else if(str == "PRD") {
	             return true;
	         } else {
	             return false;
	         }
	     }
	    
	     /// <summary>
	     /// ROL opens the group, so each ROL lets a caller start a new pathway-role instance.
	     /// </summary>
	     public static bool StartOfStructure(string str) {
	         if(str == "ROL") {
	             return true;
	         } else {
	             return false;
	         }
	     }
		
		protected override string StructureToString(char fieldSeperator, char[] encodingChars) {
			StringBuilder retVal = new StringBuilder();
			StringBuilder subRetVal = new StringBuilder();
		    char segDelim = (char)HL7Constants.ASCII_CR;
		
		    if(this.rolePathwayRole != null) {
		        retVal.Append(segDelim + this.rolePathwayRole.ToString(fieldSeperator, encodingChars));
		    }
		    if(this.providerDataPathwayRole != null) {
		        retVal.Append(segDelim + this.providerDataPathwayRole.ToString(fieldSeperator, encodingChars));
		    }
		        return retVal.ToString();
		}
	}
}
