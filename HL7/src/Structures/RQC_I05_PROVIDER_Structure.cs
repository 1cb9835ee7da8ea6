/*
 * Represents one provider group: an optional PRD segment followed by zero or more CTD segments,
 * read from and written to HL7 segment text. When a constructor receives segment strings, it
 * forwards them with the delimiters to the base StructureParser. Parser reads by the first three
 * characters of each segment, taking a leading PRD and then all directly following CTDs.
 * StructureToString outputs them again in that order. Contains and StartOfStructure report which
 * codes this group accepts and that only PRD begins one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7;
using HL7.Segments;

namespace HL7.Structures
{
public class RQC_I05_PROVIDER_Structure: Structure
  { 
	// HL7 Structure
	// RQC_I05_PROVIDER^RQC_I05_PROVIDER^STRUCTURE
		private PRD_Segment _providerData;
		private CTD_Segment[] _contactData;
		
	// Properties
    	public PRD_Segment providerData {
			get { return _providerData; }
			set { _providerData = value;}
		}
    	public CTD_Segment[] contactData {
			get { return _contactData; }
			set { _contactData = value;}
		}
		
		public RQC_I05_PROVIDER_Structure() : base(){}
		public RQC_I05_PROVIDER_Structure(string[] segments) : base()
		{
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		public RQC_I05_PROVIDER_Structure(string[] segments, char fieldSeperator, char[] encodingChars) : base()
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int iSegment = 0;
			string sType = segments[iSegment].Substring(0,3);
			// Contacts go into a list first because their count is unknown until a non-CTD code or
			// the end of input is reached.
			List<CTD_Segment> lstcontactData = new List<CTD_Segment>();
		
			if (sType == global::HL7.Segments.PRD_Segment.TypeCode)
			{
				providerData = new PRD_Segment(segments[iSegment++], fieldSeperator, encodingChars);
				sType = iSegment < segments.Length ? segments[iSegment].Substring(0,3) : "";
			}
		
			// For example, PRD, CTD, CTD, PRD reads one provider and two contacts and stops at the
			// second PRD, which would begin another group.
			while (sType == global::HL7.Segments.CTD_Segment.TypeCode)
			{
				lstcontactData.Add(new CTD_Segment(segments[iSegment++], fieldSeperator, encodingChars));
				sType = iSegment < segments.Length ? segments[iSegment].Substring(0,3) : "";
			}
			// Assigned even when the list is empty, so a parsed object never has a null
			// contactData.
			contactData = lstcontactData.ToArray();
		}		
		public static bool Contains(string str)
		{
			if ( str == global::HL7.Segments.PRD_Segment.TypeCode ) return true;
			else if ( str == global::HL7.Segments.CTD_Segment.TypeCode ) return true;
			else return false;
		}
		public static bool StartOfStructure(string str)
		{
			if ( str == global::HL7.Segments.PRD_Segment.TypeCode ) return true;
			else return false;
		}
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
    		StringBuilder sb = new StringBuilder();
    		StringBuilder sbR = new StringBuilder();
		    char cr = (char)HL7Constants.ASCII_CR;
		    
			// Every written segment is preceded by a carriage return, so nothing is emitted when
			// both members are null or empty.
			if (providerData != null) sb.Append(cr + providerData.ToString(fieldSeperator, encodingChars));
			if (contactData != null && contactData.Count() > 0)
			{
				foreach (CTD_Segment oseg in contactData)
				{
					sbR.Append(cr);
					sbR.Append(oseg.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(sbR); sbR = new StringBuilder();
			}

			return sb.ToString();
		}

	}
}
