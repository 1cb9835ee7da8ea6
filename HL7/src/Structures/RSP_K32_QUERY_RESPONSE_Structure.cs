/*
 * Parses a patient query response from an ordered segment array: PID, PD1, any number of NK1, then
 * PV1, PV2 and QRI. Each one is optional, and Parser advances a shared index while matching each
 * segment's first three characters. StructureToString writes the segments back in the same order,
 * each after a carriage return. Contains lists every accepted tag, and StartOfStructure marks PID
 * as the first, so an enclosing parser can cut the response out of a longer segment list.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace HL7.Structures
{
	public class RSP_K32_QUERY_RESPONSE_Structure : Structure
	{
		private Segments.PID_Segment _patientIdentification;
		private Segments.PD1_Segment _additionalDemographics;
		private Segments.NK1_Segment[] _nextOfKin;
		private Segments.PV1_Segment _patientVisit;
		private Segments.PV2_Segment _patientVisitAdditionalInfo;
		private Segments.QRI_Segment _queryResponseInstance;

		public Segments.PID_Segment patientIdentification {
			get { return this._patientIdentification; }
		    set { this._patientIdentification = value; }
		}
		public Segments.PD1_Segment additionalDemographics {
			get { return this._additionalDemographics; }
		    set { this._additionalDemographics = value; }
		}
		public Segments.NK1_Segment[] nextOfKin {
			get { return this._nextOfKin; }
		    set { this._nextOfKin = value; }
		}
		public Segments.PV1_Segment patientVisit {
			get { return this._patientVisit; }
		    set { this._patientVisit = value; }
		}
		public Segments.PV2_Segment patientVisitAdditionalInfo {
			get { return this._patientVisitAdditionalInfo; }
		    set { this._patientVisitAdditionalInfo = value; }
		}
		public Segments.QRI_Segment queryResponseInstance {
			get { return this._queryResponseInstance; }
		    set { this._queryResponseInstance = value; }
		}

		public RSP_K32_QUERY_RESPONSE_Structure() { }
		public RSP_K32_QUERY_RESPONSE_Structure(string[] segments) { StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' }); }
		public RSP_K32_QUERY_RESPONSE_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { StructureParser(segments, fieldSeperator, encodingChars); }

		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
		    int x = 0;
		    // The array must hold at least one entry of three or more characters, or this line
		    // throws.
		    string segment = segments[x].Substring(0, 3);
		    var nextofkinList = new List<Segments.NK1_Segment>();
		    // Each check runs once and in this order. For PID, NK1, PD1, the PD1 check has already
		    // run when NK1 is read, so PD1 and everything after it are left unparsed.
		    if (segment == "PID") 
		    { 
		        patientIdentification = new Segments.PID_Segment(segments[x++], fieldSeperator, encodingChars);
		        segment = (x < segments.Length) ? segments[x].Substring(0, 3) : ""; 
		    }
		    if (segment == "PD1") 
		    { 
		        additionalDemographics = new Segments.PD1_Segment(segments[x++], fieldSeperator, encodingChars);
		        segment = (x < segments.Length) ? segments[x].Substring(0, 3) : ""; 
		    }
		    // Consecutive NK1 segments are gathered one by one. A non-NK1 segment or the end of
		    // the array stops the loop.
		    while (segment == "NK1") 
		    {
		        nextofkinList.Add(new Segments.NK1_Segment(segments[x++], fieldSeperator, encodingChars));
		        segment = (x < segments.Length) ? segments[x].Substring(0, 3) : "";
		    }
		    if (segment == "PV1") 
		    { 
		        patientVisit = new Segments.PV1_Segment(segments[x++], fieldSeperator, encodingChars);
		        segment = (x < segments.Length) ? segments[x].Substring(0, 3) : ""; 
		    }
		    if (segment == "PV2") 
		    { 
		        patientVisitAdditionalInfo = new Segments.PV2_Segment(segments[x++], fieldSeperator, encodingChars);
		        segment = (x < segments.Length) ? segments[x].Substring(0, 3) : ""; 
		    }
		    if (segment == "QRI") 
		    { 
		        queryResponseInstance = new Segments.QRI_Segment(segments[x++], fieldSeperator, encodingChars);
		        // Any segments still left after QRI are ignored without any error.
		        segment = (x < segments.Length) ? segments[x].Substring(0, 3) : ""; 
		    }
		    // nextOfKin is always assigned, and is an empty array when no NK1 segment appeared.
		    nextOfKin = nextofkinList.ToArray();
		}

		/// <summary>
		/// An outer parser can use this to tell whether a tag belongs to this response. A segment
		/// that passes Contains can still be skipped by Parser if it comes out of order.
		/// </summary>
		public static bool Contains(string str)
		{
		    if( str == "PID" ) return (true);
		    if( str == "PD1" ) return (true);
		    if( str == "NK1" ) return (true);
		    if( str == "PV1" ) return (true);
		    if( str == "PV2" ) return (true);
		    if( str == "QRI" ) return (true);
		    return (false);
		}

		/// <summary>
		/// Only PID counts as a start. A response that begins with PD1 or NK1 is still accepted by
		/// Contains but does not mark a new instance.
		/// </summary>
		public static bool StartOfStructure(string str)
		{
		    if( str == "PID" ) return (true);
		    return (false);
		}

		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
		    var structures = new StringBuilder();
		    var tempStr = new StringBuilder();
		    var eol = (char)HL7Constants.ASCII_CR;

		    if (patientIdentification != null) { structures.Append(eol + patientIdentification.ToString(fieldSeperator, encodingChars)); }
		    if (additionalDemographics != null) { structures.Append(eol + additionalDemographics.ToString(fieldSeperator, encodingChars)); }
		    // An empty array fails the count check, so it writes nothing, the same as null.
		    if (nextOfKin != null && System.Linq.Enumerable.Count(nextOfKin) != 0)
		    {
		        foreach (var t in nextOfKin)
		        {
		            // Each next-of-kin segment gets its own carriage return, like the single
		            // segments around it.
		            tempStr.Append(eol);
		            tempStr.Append(t.ToString(fieldSeperator, encodingChars));
		        }
		        structures.Append(tempStr);
		        tempStr = new StringBuilder();
		    }
		    if (patientVisit != null) { structures.Append(eol + patientVisit.ToString(fieldSeperator, encodingChars)); }
		    if (patientVisitAdditionalInfo != null) { structures.Append(eol + patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars)); }
		    if (queryResponseInstance != null) { structures.Append(eol + queryResponseInstance.ToString(fieldSeperator, encodingChars)); }
		    return structures.ToString();
		}
	}
}
