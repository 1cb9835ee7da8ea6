/*
 * Groups the segments of one order response into a fixed sequence of optional parts and writes
 * them back in that same sequence. Parser walks the segment array once with a single cursor. It
 * reads, in turn, an ORC segment, repeating timing groups, one order-detail group, one encoding
 * group, an RXD segment, runs of PRT, RXR and RXC segments, and repeating observation groups. Each
 * part is taken only if the next segment's three-letter id fits it. Contains and StartOfStructure
 * describe which ids belong to this group and which one opens it.
 */
namespace HL7.Structures {
    using System;
using System.Linq; 
using System.Text;
using System.Collections.Generic;
using HL7.Utilities;
using HL7.Segments;
	

/// <summary>Structure Class RSP_K31_RESPONSE_ORDER_Structure.</summary>
public class RSP_K31_RESPONSE_ORDER_Structure  : Structure{		
	// Private data
	HL7.Segments.ORC_Segment _commonOrder = null;
	HL7.Segments.RXD_Segment _pharmacyTreatmentDispense = null;
	HL7.Segments.PRT_Segment[] _participationForOrder = null;
	HL7.Segments.RXR_Segment[] _pharmacyTreatmentRoute = null;
	HL7.Segments.RXC_Segment[] _pharmacyTreatmentComponent = null;
	RSP_K31_RESPONSE_ORDER_TIMING_Structure[] _timing = null;
	RSP_K31_RESPONSE_ORDER_ORDER_DETAIL_Structure _orderDetail = null;
	RSP_K31_RESPONSE_ORDER_ENCODING_Structure _encoding = null;
	RSP_K31_RESPONSE_ORDER_OBSERVATION_Structure[] _observation = null;

	/// <summary>Class Constructor RSP_K31_RESPONSE_ORDER_Structure.</summary>
	public RSP_K31_RESPONSE_ORDER_Structure()
	{
	}

	/// <summary>Class Constructor RSP_K31_RESPONSE_ORDER_Structure (Child.)</summary>
	public RSP_K31_RESPONSE_ORDER_Structure(string[] segments){
		StructureParser(segments, '|', new char[]{'^','~','\\','&'});
	}
	
	/// <summary>Class Constructor RSP_K31_RESPONSE_ORDER_Structure (Child.)</summary>
	public RSP_K31_RESPONSE_ORDER_Structure(string[] segments, char fieldSeperator, char[] encodingChars){
		StructureParser(segments, fieldSeperator, encodingChars);		
	}
	
	/// <summary>The Parser method parses the segments into the current structure.</summary>
	protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
		// myLine is the one cursor shared by every step below, and each step starts at whatever
		// segment the previous step stopped on. The array needs at least one entry and every
		// segment read needs at least three characters, since segments[0] and Substring(0,3) throw
		// otherwise.
		int myLine = 0;
		string seg = segments[myLine].Substring(0,3);



		// Each part is optional. When the next id does not fit, that part is skipped and the same
		// segment is offered to the next part. Past the end the id becomes empty, and once a
		// segment fits no later part, it and everything after it are left unread.
		if ( seg == "ORC" ) {
			commonOrder = new HL7.Segments.ORC_Segment(segments[myLine++], fieldSeperator, encodingChars );
			seg = (myLine < segments.Length) ? segments[myLine].Substring(0,3) : "";
		}

		List<RSP_K31_RESPONSE_ORDER_TIMING_Structure> timingList = new List<RSP_K31_RESPONSE_ORDER_TIMING_Structure>();
		if ( RSP_K31_RESPONSE_ORDER_TIMING_Structure.Contains(seg) ) {
			List<string> RSP_K31_RESPONSE_ORDER_TIMINGSegmentsList = new List<string>();
			// Consecutive segments that the timing group accepts are gathered. A segment that
			// opens a timing group while the list is non-empty closes the current group and starts
			// a new one. For example, if the group opens on X and also accepts Y, the run X Y Y X
			// Y yields two groups: X Y Y and X Y.
			while ( RSP_K31_RESPONSE_ORDER_TIMING_Structure.Contains(seg) ) {
				if (RSP_K31_RESPONSE_ORDER_TIMING_Structure.StartOfStructure(seg) && RSP_K31_RESPONSE_ORDER_TIMINGSegmentsList.Count > 0) {
					timingList.Add(new RSP_K31_RESPONSE_ORDER_TIMING_Structure(RSP_K31_RESPONSE_ORDER_TIMINGSegmentsList.ToArray(),fieldSeperator, encodingChars));
					RSP_K31_RESPONSE_ORDER_TIMINGSegmentsList = new List<string>();
				}
				RSP_K31_RESPONSE_ORDER_TIMINGSegmentsList.Add(segments[myLine++]);
				if ( myLine < segments.Length ) {
					seg = segments[myLine].Substring(0,3);
				} else {
					seg = "";
					// At the end of the array the loop stops here without relying on the group's
					// Contains rejecting the empty id.
					break;
				}
			}
			// The last gathered group is built after the loop, since no further opening segment
			// arrives to close it.
			timingList.Add(new RSP_K31_RESPONSE_ORDER_TIMING_Structure(RSP_K31_RESPONSE_ORDER_TIMINGSegmentsList.ToArray(),fieldSeperator, encodingChars));
		}
		if ( RSP_K31_RESPONSE_ORDER_ORDER_DETAIL_Structure.Contains(seg) ) {
			List<string> RSP_K31_RESPONSE_ORDER_ORDER_DETAILSegmentsList = new List<string>();
			// Unlike the timing and observation steps, this loop never splits, so every
			// consecutive accepted segment goes into a single order-detail instance.
			while ( RSP_K31_RESPONSE_ORDER_ORDER_DETAIL_Structure.Contains(seg) ) {
				RSP_K31_RESPONSE_ORDER_ORDER_DETAILSegmentsList.Add(segments[myLine++]);
				if ( myLine < segments.Length ) {
					seg = segments[myLine].Substring(0,3);
				} else {
					seg = "";
					break;
				}
			}
			orderDetail = new RSP_K31_RESPONSE_ORDER_ORDER_DETAIL_Structure(RSP_K31_RESPONSE_ORDER_ORDER_DETAILSegmentsList.ToArray(),fieldSeperator, encodingChars);
		}
		// As with order detail, one encoding instance receives the whole run. The order of these
		// checks decides which group takes an id that more than one of them accepts.
		if ( RSP_K31_RESPONSE_ORDER_ENCODING_Structure.Contains(seg) ) {
			List<string> RSP_K31_RESPONSE_ORDER_ENCODINGSegmentsList = new List<string>();
			while ( RSP_K31_RESPONSE_ORDER_ENCODING_Structure.Contains(seg) ) {
				RSP_K31_RESPONSE_ORDER_ENCODINGSegmentsList.Add(segments[myLine++]);
				if ( myLine < segments.Length ) {
					seg = segments[myLine].Substring(0,3);
				} else {
					seg = "";
					break;
				}
			}
			encoding = new RSP_K31_RESPONSE_ORDER_ENCODING_Structure(RSP_K31_RESPONSE_ORDER_ENCODINGSegmentsList.ToArray(),fieldSeperator, encodingChars);
		}
		if ( seg == "RXD" ) {
			pharmacyTreatmentDispense = new HL7.Segments.RXD_Segment(segments[myLine++], fieldSeperator, encodingChars );
			seg = (myLine < segments.Length) ? segments[myLine].Substring(0,3) : "";
		}
		List<HL7.Segments.PRT_Segment> participationForOrderList = new List<HL7.Segments.PRT_Segment>();
		// PRT, RXR and RXC runs are read in that fixed order. So PRT RXR PRT stores one PRT and
		// one RXR; the second PRT is not added to participationForOrder and is only offered to the
		// observation step.
		while ( seg == "PRT" ) {
			participationForOrderList.Add(new HL7.Segments.PRT_Segment(segments[myLine++], fieldSeperator, encodingChars ));
			seg = (myLine < segments.Length) ? segments[myLine].Substring(0,3) : "";
		}

		List<HL7.Segments.RXR_Segment> pharmacyTreatmentRouteList = new List<HL7.Segments.RXR_Segment>();
		while ( seg == "RXR" ) {
			pharmacyTreatmentRouteList.Add(new HL7.Segments.RXR_Segment(segments[myLine++], fieldSeperator, encodingChars ));
			seg = (myLine < segments.Length) ? segments[myLine].Substring(0,3) : "";
		}

		List<HL7.Segments.RXC_Segment> pharmacyTreatmentComponentList = new List<HL7.Segments.RXC_Segment>();
		while ( seg == "RXC" ) {
			pharmacyTreatmentComponentList.Add(new HL7.Segments.RXC_Segment(segments[myLine++], fieldSeperator, encodingChars ));
			seg = (myLine < segments.Length) ? segments[myLine].Substring(0,3) : "";
		}

		List<RSP_K31_RESPONSE_ORDER_OBSERVATION_Structure> observationList = new List<RSP_K31_RESPONSE_ORDER_OBSERVATION_Structure>();
		if ( RSP_K31_RESPONSE_ORDER_OBSERVATION_Structure.Contains(seg) ) {
			List<string> RSP_K31_RESPONSE_ORDER_OBSERVATIONSegmentsList = new List<string>();
			while ( RSP_K31_RESPONSE_ORDER_OBSERVATION_Structure.Contains(seg) ) {
				if (RSP_K31_RESPONSE_ORDER_OBSERVATION_Structure.StartOfStructure(seg) && RSP_K31_RESPONSE_ORDER_OBSERVATIONSegmentsList.Count > 0) {
					observationList.Add(new RSP_K31_RESPONSE_ORDER_OBSERVATION_Structure(RSP_K31_RESPONSE_ORDER_OBSERVATIONSegmentsList.ToArray(),fieldSeperator, encodingChars));
					RSP_K31_RESPONSE_ORDER_OBSERVATIONSegmentsList = new List<string>();
				}
				RSP_K31_RESPONSE_ORDER_OBSERVATIONSegmentsList.Add(segments[myLine++]);
				if ( myLine < segments.Length ) {
					seg = segments[myLine].Substring(0,3);
				} else {
					seg = "";
					break;
				}
			}
			observationList.Add(new RSP_K31_RESPONSE_ORDER_OBSERVATION_Structure(RSP_K31_RESPONSE_ORDER_OBSERVATIONSegmentsList.ToArray(),fieldSeperator, encodingChars));
		}
		// The repeating arrays are assigned at the end, so after a parse each one is non-null, and
		// empty when nothing matched. orderDetail, encoding and the single segments stay null when
		// absent.
		participationForOrder = participationForOrderList.ToArray();
		pharmacyTreatmentRoute = pharmacyTreatmentRouteList.ToArray();
		pharmacyTreatmentComponent = pharmacyTreatmentComponentList.ToArray();
		timing = timingList.ToArray();
		observation = observationList.ToArray();
	}
	
	/// <summary>The Contains method returns true if the structure contains the string segment, in parameter (str).</summary>
	public static bool Contains(string str){
		 // Accepts the five segment ids read directly plus any id that one of the four child
		 // groups accepts, matching the ids Parser can consume.
		 if(str == "ORC")
                 return true;
                  else if(str == "RXD")
                 return true;
                  else if(str == "PRT")
                 return true;
                  else if(str == "RXR")
                 return true;
                  else if(str == "RXC")
                 return true;
                     else if (RSP_K31_RESPONSE_ORDER_TIMING_Structure.Contains(str))
                         return true;
                     else if (RSP_K31_RESPONSE_ORDER_ORDER_DETAIL_Structure.Contains(str))
                         return true;
                     else if (RSP_K31_RESPONSE_ORDER_ENCODING_Structure.Contains(str))
                         return true;
                     else if (RSP_K31_RESPONSE_ORDER_OBSERVATION_Structure.Contains(str))
                         return true;
                     else 
                  return false;
	}
	
	/// <summary>The StartOfStructure method returns true if the string segment, in parameter (str), starts the structure.</summary>
	public static bool StartOfStructure(string str){
		// Only ORC opens this group, so splitting runs the way Parser splits timing groups starts
		// a new order at each ORC.
		if (str == "ORC") 
			return true;
		
		else 
		return false;
	}
	
	/// <summary>The ToString method marshalls the current structure into a string.</summary>
	protected override string StructureToString(char fieldSeperator, char[] encodingChars) {
		StringBuilder sb = new StringBuilder();
		StringBuilder sbTemp = new StringBuilder();
		// Every directly held segment is preceded by a carriage return, so a non-empty result
		// starts with one and ends without one. Child groups are appended as they are, with no
		// added return, so each must begin its own segments with one.
		char newLine = '\r';



		if (commonOrder != null) {
			sb.Append(Convert.ToString(newLine) + commonOrder.ToString(fieldSeperator, encodingChars));
		}
		// Count() comes from System.Linq. Null and empty arrays are both skipped, so an instance
		// whose arrays were never set writes only its single parts.
		if (timing != null && timing.Count() != 0) {
			
			foreach (RSP_K31_RESPONSE_ORDER_TIMING_Structure obj in timing) {
				sbTemp.Append(obj.ToString(fieldSeperator, encodingChars));
			}
			sb.Append(sbTemp);
			// sbTemp is reset after each block so the next block does not repeat segments that
			// were already appended.
			sbTemp = new System.Text.StringBuilder(); 
		}
		if (orderDetail != null)
		{
			sb.Append(orderDetail.ToString(fieldSeperator, encodingChars));
		}
		if (encoding != null)
		{
			sb.Append(encoding.ToString(fieldSeperator, encodingChars));
		}
		if (pharmacyTreatmentDispense != null) {
			sb.Append(Convert.ToString(newLine) + pharmacyTreatmentDispense.ToString(fieldSeperator, encodingChars));
		}
		if (participationForOrder != null && participationForOrder.Count() != 0) {
			
			foreach (HL7.Segments.PRT_Segment obj in participationForOrder) {
				sbTemp.Append(newLine);
				sbTemp.Append(obj.ToString(fieldSeperator, encodingChars));
			}
			sb.Append(sbTemp);
			sbTemp = new System.Text.StringBuilder(); 
		}
		if (pharmacyTreatmentRoute != null && pharmacyTreatmentRoute.Count() != 0) {
			
			foreach (HL7.Segments.RXR_Segment obj in pharmacyTreatmentRoute) {
				sbTemp.Append(newLine);
				sbTemp.Append(obj.ToString(fieldSeperator, encodingChars));
			}
			sb.Append(sbTemp);
			sbTemp = new System.Text.StringBuilder(); 
		}
		if (pharmacyTreatmentComponent != null && pharmacyTreatmentComponent.Count() != 0) {
			
			foreach (HL7.Segments.RXC_Segment obj in pharmacyTreatmentComponent) {
				sbTemp.Append(newLine);
				sbTemp.Append(obj.ToString(fieldSeperator, encodingChars));
			}
			sb.Append(sbTemp);
			sbTemp = new System.Text.StringBuilder(); 
		}
		if (observation != null && observation.Count() != 0) {
			
			foreach (RSP_K31_RESPONSE_ORDER_OBSERVATION_Structure obj in observation) {
				sbTemp.Append(obj.ToString(fieldSeperator, encodingChars));
			}
			sb.Append(sbTemp);
			sbTemp = new System.Text.StringBuilder(); 
		}
		return sb.ToString();

	}	
	
	#region properties

	/// <summary>This structure is functionally required (R).</summary>
	public HL7.Segments.ORC_Segment commonOrder {
		get{ return _commonOrder; }
		set{ _commonOrder = value; }
	}
	/// <summary>This structure is functionally required (R).</summary>
	public HL7.Segments.RXD_Segment pharmacyTreatmentDispense {
		get{ return _pharmacyTreatmentDispense; }
		set{ _pharmacyTreatmentDispense = value; }
	}
	/// <summary>This structure is functionally required (R).</summary>
	public HL7.Segments.PRT_Segment[] participationForOrder {
		get{ return _participationForOrder; }
		set{ _participationForOrder = value; }
	}
	/// <summary>This structure is functionally required (R).</summary>
	public HL7.Segments.RXR_Segment[] pharmacyTreatmentRoute {
		get{ return _pharmacyTreatmentRoute; }
		set{ _pharmacyTreatmentRoute = value; }
	}
	/// <summary>This structure is functionally required (R).</summary>
	public HL7.Segments.RXC_Segment[] pharmacyTreatmentComponent {
		get{ return _pharmacyTreatmentComponent; }
		set{ _pharmacyTreatmentComponent = value; }
	}
	/// <summary>This structure is functionally required (R).</summary>
	public RSP_K31_RESPONSE_ORDER_TIMING_Structure[] timing {
		get{ return _timing; }
		set{ _timing = value; }
	}
	/// <summary>This structure is functionally required (R).</summary>
	public RSP_K31_RESPONSE_ORDER_ORDER_DETAIL_Structure orderDetail {
		get{ return _orderDetail; }
		set{ _orderDetail = value; }
	}
	/// <summary>This structure is functionally required (R).</summary>
	public RSP_K31_RESPONSE_ORDER_ENCODING_Structure encoding {
		get{ return _encoding; }
		set{ _encoding = value; }
	}
	/// <summary>This structure is functionally required (R).</summary>
	public RSP_K31_RESPONSE_ORDER_OBSERVATION_Structure[] observation {
		get{ return _observation; }
		set{ _observation = value; }
	}

	#endregion

}

}
