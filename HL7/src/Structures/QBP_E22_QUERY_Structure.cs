/*
 * Holds the QPD and RCP segments of one query group and converts between that pair and HL7 segment
 * text. Each constructor that takes segment strings hands them, with the delimiters, to the base
 * StructureParser. The Parser override reads at most one QPD and then at most one RCP, in that
 * order, keyed by each segment's first three characters. StructureToString writes back whichever
 * of the two is set. The static Contains and StartOfStructure let an enclosing parser tell which
 * type codes belong here and which code opens the group.
 */
using System;
using System.Linq;
using System.Text;
using HL7;
using HL7.Segments;

namespace HL7.Structures
{
public class QBP_E22_QUERY_Structure: Structure
  { 
	// HL7 Structure
	// QBP_E22_QUERY^QBP_E22_QUERY^STRUCTURE
		private QPD_Segment _queryParameterDefinition;
		private RCP_Segment _responseControlParameter;
		
	// Properties
    	public QPD_Segment queryParameterDefinition {
			get { return _queryParameterDefinition; }
			set { _queryParameterDefinition = value;}
		}
    	public RCP_Segment responseControlParameter {
			get { return _responseControlParameter; }
			set { _responseControlParameter = value;}
		}
		
		public QBP_E22_QUERY_Structure() : base(){}
		public QBP_E22_QUERY_Structure(string[] segments) : base()
		{
			// Uses the standard HL7 delimiters: '|' between fields, then the component,
			// repetition, escape and subcomponent characters in that order.
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		public QBP_E22_QUERY_Structure(string[] segments, char fieldSeperator, char[] encodingChars) : base()
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int iSegment = 0;
			// Requires at least one segment, and that segment must be three or more characters
			// long; the type code is its first three characters.
			string sType = segments[iSegment].Substring(0,3);
		
			if (sType == global::HL7.Segments.QPD_Segment.TypeCode)
			{
				queryParameterDefinition = new QPD_Segment(segments[iSegment++], fieldSeperator, encodingChars);
				sType = iSegment < segments.Length ? segments[iSegment].Substring(0,3) : "";
			}
		
			// Checked after QPD, so an RCP is still read when QPD is absent; for input RCP, QPD
			// the RCP is taken and the later QPD is never read.
			if (sType == global::HL7.Segments.RCP_Segment.TypeCode)
			{
				responseControlParameter = new RCP_Segment(segments[iSegment++], fieldSeperator, encodingChars);
				sType = iSegment < segments.Length ? segments[iSegment].Substring(0,3) : "";
			}
		}		
		public static bool Contains(string str)
		{
			if ( str == global::HL7.Segments.QPD_Segment.TypeCode ) return true;
			else if ( str == global::HL7.Segments.RCP_Segment.TypeCode ) return true;
			else return false;
		}
		public static bool StartOfStructure(string str)
		{
			if ( str == global::HL7.Segments.QPD_Segment.TypeCode ) return true;
			else return false;
		}
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
    		StringBuilder sb = new StringBuilder();
    		StringBuilder sbR = new StringBuilder();
		    char cr = (char)HL7Constants.ASCII_CR;
		    
			// Each segment is preceded, not followed, by a carriage return, so a non-empty result
			// starts with one.
			if (queryParameterDefinition != null) sb.Append(cr + queryParameterDefinition.ToString(fieldSeperator, encodingChars));
			if (responseControlParameter != null) sb.Append(cr + responseControlParameter.ToString(fieldSeperator, encodingChars));

			return sb.ToString();
		}

	}
}
