/*
 * Holds one optional ROL segment followed by one optional PRD segment. It parses them from raw
 * segment strings and writes them back out. The constructors pass the segment array and delimiters
 * to the inherited StructureParser, and the Parser override walks the array from index 0, taking a
 * segment only when its three-character ID matches the slot being checked. Contains and
 * StartOfStructure let an enclosing parser tell which IDs belong here and which ID opens the
 * group.
 */
using System.Linq;
using System.Text;
using HL7.Segments;

	/// <summary>
	/// Represents the HL7 structure CCI_I22_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT.  
	/// 
	/// </summary>
	namespace HL7.Structures
	{
	public class CCI_I22_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT_Structure : Structure {
	    /// <summary>
	    /// Repeating structure members
	    /// </summary>
	    private ROL_Segment roleProblemRoleField;
	    private PRD_Segment providerDataProblemRoleField;
	    
	     /* ************* Definition ************* */
	    
	    public ROL_Segment roleProblemRole{
	        get {
	            return this.roleProblemRoleField;
	        }
	        set {
	            this.roleProblemRoleField = value;
	        }
	    }
	    public PRD_Segment providerDataProblemRole{
	        get {
	            return this.providerDataProblemRoleField;
	        }
	        set {
	            this.providerDataProblemRoleField = value;
	        }
	    }
	    
	    public CCI_I22_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT_Structure() : base() {
	    }
	    
	    public CCI_I22_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT_Structure(string[] segments) : base() {
	
	        // With no delimiters given, the standard HL7 defaults are used: '|' between fields and
	        // '^', '~', '\\', '&' as encoding characters.
	        this.StructureParser(segments, '|', new char[]{'^','~','\\','&'});
	    }
	    
	    public CCI_I22_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT_Structure(string[] segments, char fieldSeperator, char[] encodingChars) : base(){
	
	        this.StructureParser(segments, fieldSeperator, encodingChars);
	    }
	    
		
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
			int offset = 0;
		    // The array must hold at least one segment, and each inspected segment must hold at
		    // least three characters, because index 0 and Substring(0, 3) are read unguarded.
		    string segId = segments[offset].Substring(0, 3);
		    if(segId == "ROL") {
		        this.roleProblemRole = new ROL_Segment(segments[offset++], fieldSeperator, encodingChars);
		        // Once the array is used up, segId becomes the empty string, so the next check
		        // fails instead of reading past the end.
		        segId = offset < segments.Length ? segments[offset].Substring(0, 3) : "";
		    }
		    // Each slot is checked once, in this order. The input PRD, ROL fills only the PRD slot
		    // and leaves the ROL unread.
		    if(segId == "PRD") {
		        this.providerDataProblemRole = new PRD_Segment(segments[offset++], fieldSeperator, encodingChars);
		        segId = offset < segments.Length ? segments[offset].Substring(0, 3) : "";
		    }
		}
		
	     /// <summary>
	     /// Only ROL and PRD are accepted; any other ID tells a caller that this group has ended.
	     /// </summary>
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
		
		    if(this.roleProblemRole != null) {
		        // Each present segment is preceded by a carriage return, so the output starts with
		        // one and has no trailing delimiter; with both fields null the result is empty.
		        retVal.Append(segDelim + this.roleProblemRole.ToString(fieldSeperator, encodingChars));
		    }
		    if(this.providerDataProblemRole != null) {
		        retVal.Append(segDelim + this.providerDataProblemRole.ToString(fieldSeperator, encodingChars));
		    }
		        return retVal.ToString();
		}
	}
}
