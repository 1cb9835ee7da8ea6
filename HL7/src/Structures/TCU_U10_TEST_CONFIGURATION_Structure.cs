namespace HL7.Structures {
    using System;
using System.Linq; 
using System.Text;
using System.Collections.Generic;
using HL7.Utilities;
using HL7.Segments;
	

/// <summary>Structure Class TCU_U10_TEST_CONFIGURATION_Structure.</summary>
public class TCU_U10_TEST_CONFIGURATION_Structure  : Structure{		
	// Private data
	HL7.Segments.SPM_Segment _specimen = null;
	/// <summary>
	/// Parsed as an empty array when no TCC segment follows, never left null by Parser.
	/// </summary>
	HL7.Segments.TCC_Segment[] _testCodeConfiguration = null;

	/// <summary>Class Constructor TCU_U10_TEST_CONFIGURATION_Structure.</summary>
	public TCU_U10_TEST_CONFIGURATION_Structure()
	{
	}

	/// <summary>Class Constructor TCU_U10_TEST_CONFIGURATION_Structure (Child.)</summary>
	public TCU_U10_TEST_CONFIGURATION_Structure(string[] segments){
		StructureParser(segments, '|', new char[]{'^','~','\\','&'});
	}
	
	/// <summary>Class Constructor TCU_U10_TEST_CONFIGURATION_Structure (Child.)</summary>
	public TCU_U10_TEST_CONFIGURATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars){
		StructureParser(segments, fieldSeperator, encodingChars);		
	}
	
	/// <summary>The Parser method parses the segments into the current structure.</summary>
	protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
		// Assumes at least one segment and that each one is at least three characters long; a
		// shorter one makes Substring throw.
		int myLine = 0;
		string seg = segments[myLine].Substring(0,3);



		// Optional SPM is consumed first; if the group starts with TCC, specimen stays null.
		if ( seg == "SPM" ) {
			specimen = new HL7.Segments.SPM_Segment(segments[myLine++], fieldSeperator, encodingChars );
			// Past the end, an empty code stops the loops below without reading out of range.
			seg = (myLine < segments.Length) ? segments[myLine].Substring(0,3) : "";
		}
		List<HL7.Segments.TCC_Segment> testCodeConfigurationList = new List<HL7.Segments.TCC_Segment>();
		// Reading stops at the first code other than TCC; the remaining segments belong to whoever
		// passed this array.
		while ( seg == "TCC" ) {
			testCodeConfigurationList.Add(new HL7.Segments.TCC_Segment(segments[myLine++], fieldSeperator, encodingChars ));
			seg = (myLine < segments.Length) ? segments[myLine].Substring(0,3) : "";
		}
		testCodeConfiguration = testCodeConfigurationList.ToArray();

	
	}
	
	/// <summary>The Contains method returns true if the structure contains the string segment, in parameter (str).</summary>
	public static bool Contains(string str){
		 if(str == "SPM")
                 return true;
                  else if(str == "TCC")
                 return true;
                     else 
                  return false;
	}
	
	/// <summary>The StartOfStructure method returns true if the string segment, in parameter (str), starts the structure.</summary>
	public static bool StartOfStructure(string str){
		// Either SPM or TCC can begin this group, so a caller splitting a run of them starts a new
		// group at each.
		if (str == "SPM") 
			return true;
		
		else if (str == "TCC") 
			return true;
		
		else 
		return false;
	}
	
	/// <summary>The ToString method marshalls the current structure into a string.</summary>
	protected override string StructureToString(char fieldSeperator, char[] encodingChars) {
		StringBuilder sb = new StringBuilder();
		StringBuilder sbTemp = new StringBuilder();
		char newLine = '\r';



		if (specimen != null) {
			// Each segment is written with a leading carriage return rather than a trailing one,
			// so the result starts with '\r'.
			sb.Append(Convert.ToString(newLine) + specimen.ToString(fieldSeperator, encodingChars));
		}
		if (testCodeConfiguration != null && testCodeConfiguration.Count() != 0) {
			
			foreach (HL7.Segments.TCC_Segment obj in testCodeConfiguration) {
				sbTemp.Append(newLine);
				sbTemp.Append(obj.ToString(fieldSeperator, encodingChars));
			}
			sb.Append(sbTemp);
			sbTemp = new System.Text.StringBuilder(); 
		}
		return sb.ToString();

	}	
	
	#region properties

	/// <summary>This structure is functionally required (R).</summary>
	public HL7.Segments.SPM_Segment specimen {
		get{ return _specimen; }
		set{ _specimen = value; }
	}
	/// <summary>This structure is functionally required (R).</summary>
	public HL7.Segments.TCC_Segment[] testCodeConfiguration {
		get{ return _testCodeConfiguration; }
		set{ _testCodeConfiguration = value; }
	}

	#endregion

}

}
