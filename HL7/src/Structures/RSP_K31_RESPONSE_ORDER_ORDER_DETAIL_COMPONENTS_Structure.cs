namespace HL7.Structures {
    using System;
using System.Linq; 
using System.Text;
using System.Collections.Generic;
using HL7.Utilities;
using HL7.Segments;
	

/// <summary>Structure Class RSP_K31_RESPONSE_ORDER_ORDER_DETAIL_COMPONENTS_Structure.</summary>
public class RSP_K31_RESPONSE_ORDER_ORDER_DETAIL_COMPONENTS_Structure  : Structure{		
	// Private data
	HL7.Segments.RXC_Segment _pharmacyTreatmentComponent = null;
	/// <summary>
	/// Empty, never null, after parsing if no NTE follows the RXC.
	/// </summary>
	HL7.Segments.NTE_Segment[] _notesAndCommentsForEachRxc = null;

	/// <summary>Class Constructor RSP_K31_RESPONSE_ORDER_ORDER_DETAIL_COMPONENTS_Structure.</summary>
	public RSP_K31_RESPONSE_ORDER_ORDER_DETAIL_COMPONENTS_Structure()
	{
	}

	/// <summary>Class Constructor RSP_K31_RESPONSE_ORDER_ORDER_DETAIL_COMPONENTS_Structure (Child.)</summary>
	public RSP_K31_RESPONSE_ORDER_ORDER_DETAIL_COMPONENTS_Structure(string[] segments){
		StructureParser(segments, '|', new char[]{'^','~','\\','&'});
	}
	
	/// <summary>Class Constructor RSP_K31_RESPONSE_ORDER_ORDER_DETAIL_COMPONENTS_Structure (Child.)</summary>
	public RSP_K31_RESPONSE_ORDER_ORDER_DETAIL_COMPONENTS_Structure(string[] segments, char fieldSeperator, char[] encodingChars){
		StructureParser(segments, fieldSeperator, encodingChars);		
	}
	
	/// <summary>The Parser method parses the segments into the current structure.</summary>
	protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
		// Assumes a non-empty array of segments at least three characters long each.
		int myLine = 0;
		string seg = segments[myLine].Substring(0,3);



		// An RXC is optional here; if the group starts with NTE, pharmacyTreatmentComponent stays
		// null.
		if ( seg == "RXC" ) {
			pharmacyTreatmentComponent = new HL7.Segments.RXC_Segment(segments[myLine++], fieldSeperator, encodingChars );
			seg = (myLine < segments.Length) ? segments[myLine].Substring(0,3) : "";
		}
		List<HL7.Segments.NTE_Segment> notesAndCommentsForEachRxcList = new List<HL7.Segments.NTE_Segment>();
		// All NTE segments directly after the RXC belong to it; reading stops at the first other
		// code.
		while ( seg == "NTE" ) {
			notesAndCommentsForEachRxcList.Add(new HL7.Segments.NTE_Segment(segments[myLine++], fieldSeperator, encodingChars ));
			seg = (myLine < segments.Length) ? segments[myLine].Substring(0,3) : "";
		}
		notesAndCommentsForEachRxc = notesAndCommentsForEachRxcList.ToArray();
	}
	
	/// <summary>The Contains method returns true if the structure contains the string segment, in parameter (str).</summary>
	public static bool Contains(string str){
		 if(str == "RXC")
                 return true;
                  else if(str == "NTE")
                 return true;
                     else 
                  return false;
	}
	
	/// <summary>The StartOfStructure method returns true if the string segment, in parameter (str), starts the structure.</summary>
	public static bool StartOfStructure(string str){
		// Only RXC starts this group, so a caller splitting RXC and NTE runs starts a new group at
		// each RXC and keeps the NTEs with the RXC before them.
		if (str == "RXC") 
			return true;
		
		else 
		return false;
	}
	
	/// <summary>The ToString method marshalls the current structure into a string.</summary>
	protected override string StructureToString(char fieldSeperator, char[] encodingChars) {
		StringBuilder sb = new StringBuilder();
		StringBuilder sbTemp = new StringBuilder();
		char newLine = '\r';



		if (pharmacyTreatmentComponent != null) {
			// Output starts with a carriage return before the RXC, matching the other segment
			// writers.
			sb.Append(Convert.ToString(newLine) + pharmacyTreatmentComponent.ToString(fieldSeperator, encodingChars));
		}
		if (notesAndCommentsForEachRxc != null && notesAndCommentsForEachRxc.Count() != 0) {
			
			foreach (HL7.Segments.NTE_Segment obj in notesAndCommentsForEachRxc) {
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
	public HL7.Segments.RXC_Segment pharmacyTreatmentComponent {
		get{ return _pharmacyTreatmentComponent; }
		set{ _pharmacyTreatmentComponent = value; }
	}
	/// <summary>This structure is functionally required (R).</summary>
	public HL7.Segments.NTE_Segment[] notesAndCommentsForEachRxc {
		get{ return _notesAndCommentsForEachRxc; }
		set{ _notesAndCommentsForEachRxc = value; }
	}

	#endregion

}

}
