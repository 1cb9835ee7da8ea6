/*
 * Reads an ordered list of segment strings into a query definition, a query filter, one patient
 * group and a list of order groups, and writes them back out. Parser consumes segments strictly in
 * that order and keys each one on its first three characters. It hands each run of group segments
 * to the nested structure's constructor. Contains and StartOfStructure let an enclosing parser
 * decide which segments belong here. StructureToString emits the parts in the same order they were
 * parsed.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace HL7.Structures
{
	public class RDR_RDR_DEFINITION_Structure : Structure
	{
		private Segments.QRD_Segment _queryDefinition;
		private Segments.QRF_Segment _queryFilter;
		private RDR_RDR_DEFINITION_PATIENT_Structure _patient;
		private RDR_RDR_DEFINITION_ORDER_Structure[] _order11;

		public Segments.QRD_Segment queryDefinition {
			get { return this._queryDefinition; }
		    set { this._queryDefinition = value; }
		}
		public Segments.QRF_Segment queryFilter {
			get { return this._queryFilter; }
		    set { this._queryFilter = value; }
		}
		public RDR_RDR_DEFINITION_PATIENT_Structure patient {
			get { return this._patient; }
		    set { this._patient = value; }
		}
		public RDR_RDR_DEFINITION_ORDER_Structure[] order11 {
			get { return this._order11; }
		    set { this._order11 = value; }
		}

		public RDR_RDR_DEFINITION_Structure() { }
		public RDR_RDR_DEFINITION_Structure(string[] segments) { StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' }); }
		public RDR_RDR_DEFINITION_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { StructureParser(segments, fieldSeperator, encodingChars); }

		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
		    int x = 0;
		    // The first entry must exist and be at least three characters long, or the array
		    // access or Substring throws.
		    string segment = segments[x].Substring(0, 3);
		    List<RDR_RDR_DEFINITION_ORDER_Structure> order11List = new List<RDR_RDR_DEFINITION_ORDER_Structure>();
		    List<string> tempList;
		    // Each step accepts a segment only if it comes after those already taken. A segment
		    // out of order ends parsing, and it and all later segments are ignored without any
		    // error.
		    if (segment == "QRD") 
		    { 
		        queryDefinition = new Segments.QRD_Segment(segments[x++], fieldSeperator, encodingChars);
		        segment = (x < segments.Length) ? segments[x].Substring(0, 3) : ""; 
		    }
		    if (segment == "QRF") 
		    { 
		        queryFilter = new Segments.QRF_Segment(segments[x++], fieldSeperator, encodingChars);
		        segment = (x < segments.Length) ? segments[x].Substring(0, 3) : ""; 
		    }
		    if (RDR_RDR_DEFINITION_PATIENT_Structure.Contains(segment))
		    {
		        tempList = new List<string>();
		        // Every consecutive segment accepted by the patient group's Contains goes into one
		        // list, which becomes the single patient structure.
		        while (RDR_RDR_DEFINITION_PATIENT_Structure.Contains(segment))
		        {
		            tempList.Add(segments[x++]);
		            if (x < segments.Length)
		            {
		                segment = segments[x].Substring(0, 3);
		            }
		            else
		            {
		                segment = "";
		                break;
		            }
		        } 
		        patient = new RDR_RDR_DEFINITION_PATIENT_Structure(tempList.ToArray(), fieldSeperator, encodingChars);
		    }
		    if (RDR_RDR_DEFINITION_ORDER_Structure.Contains(segment))
		    {
		        tempList = new List<string>();
		        while (RDR_RDR_DEFINITION_ORDER_Structure.Contains(segment))
		        {
		            // A start segment closes the group collected so far. For tags A B A C, where
		            // only A starts an order, this builds [A B] and [A C]. The Count check stops
		            // the very first start segment from closing an empty group.
		            if (RDR_RDR_DEFINITION_ORDER_Structure.StartOfStructure(segment) && tempList.Count > 0)
		            {
		                order11List.Add(new RDR_RDR_DEFINITION_ORDER_Structure(tempList.ToArray(), fieldSeperator, encodingChars));
		                tempList = new List<string>();
		            }
		            tempList.Add(segments[x++]);
		            if (x < segments.Length)
		            {
		                segment = segments[x].Substring(0, 3);
		            }
		            else
		            {
		                segment = "";
		                break;
		            }
		        }
		        // The last group has no following start segment, so it is closed here after the
		        // loop ends.
		        order11List.Add(new RDR_RDR_DEFINITION_ORDER_Structure(tempList.ToArray(), fieldSeperator, encodingChars));
		    }
		    // order11 is always set, and is an empty array when no order segments were found.
		    order11 = order11List.ToArray();
		}

		/// <summary>
		/// True for any tag that this structure or its nested groups accept, so an outer parser can
		/// collect a whole run of segments for it.
		/// </summary>
		public static bool Contains(string str)
		{
		    if( str == "QRD" ) return (true);
		    if( str == "QRF" ) return (true);
		    if( RDR_RDR_DEFINITION_PATIENT_Structure.Contains(str) ) return (true);
		    if( RDR_RDR_DEFINITION_ORDER_Structure.Contains(str) ) return (true);
		    return (false);
		}

		public static bool StartOfStructure(string str)
		{
		    if( str == "QRD" ) return (true);
		    return (false);
		}

		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
		    var structures = new StringBuilder();
		    var tempStr = new StringBuilder();
		    var eol = (char)HL7Constants.ASCII_CR;

		    if (queryDefinition != null) { structures.Append(eol + queryDefinition.ToString(fieldSeperator, encodingChars)); }
		    if (queryFilter != null) { structures.Append(eol + queryFilter.ToString(fieldSeperator, encodingChars)); }
		    // Nested structures are added as they return, with no end-of-line character added
		    // here, unlike the segments above.
		    if (patient != null) { structures.Append(patient.ToString(fieldSeperator, encodingChars)); }
		    if (order11 != null && System.Linq.Enumerable.Count(order11) != 0)
		    {
		        foreach (var t in order11)
		        {
		            tempStr.Append(t.ToString(fieldSeperator, encodingChars));
		        }
		        structures.Append(tempStr);
		        tempStr = new StringBuilder();
		    }
		    return structures.ToString();
		}
	}
}
