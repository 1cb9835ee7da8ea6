/*
 * Turns one general-resource group, an AIG segment followed by any number of NTE note segments,
 * into typed objects and back into HL7 text. Constructors that get segment strings pass them and
 * the delimiters to the base StructureParser. The Parser override reads segments in order by their
 * three-character type codes: a leading AIG, then every consecutive NTE. StructureToString
 * rebuilds that sequence. Contains lists the codes that may appear in the group, and
 * StartOfStructure names AIG as the only code that opens one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7;
using HL7.Segments;

namespace HL7.Structures
{
public class SIU_S12_RESOURCES_GENERAL_RESOURCE_Structure: Structure
  { 
	// HL7 Structure
	// SIU_S12_RESOURCES_GENERAL_RESOURCE^SIU_S12_RESOURCES_GENERAL_RESOURCE^STRUCTURE
		private AIG_Segment _appointmentInformationGeneralResource;
		private NTE_Segment[] _notesAndCommentsForTheAig;
		
	// Properties
    	public AIG_Segment appointmentInformationGeneralResource {
			get { return _appointmentInformationGeneralResource; }
			set { _appointmentInformationGeneralResource = value;}
		}
    	public NTE_Segment[] notesAndCommentsForTheAig {
			get { return _notesAndCommentsForTheAig; }
			set { _notesAndCommentsForTheAig = value;}
		}
		
		public SIU_S12_RESOURCES_GENERAL_RESOURCE_Structure() : base(){}
		public SIU_S12_RESOURCES_GENERAL_RESOURCE_Structure(string[] segments) : base()
		{
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		public SIU_S12_RESOURCES_GENERAL_RESOURCE_Structure(string[] segments, char fieldSeperator, char[] encodingChars) : base()
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int iSegment = 0;
			// The first segment must exist and have at least three characters, since its type code
			// is read unconditionally.
			string sType = segments[iSegment].Substring(0,3);
			List<NTE_Segment> lstnotesAndCommentsForTheAig = new List<NTE_Segment>();
		
			// Optional: if the first code is NTE, the AIG member stays null and parsing moves
			// straight to the notes.
			if (sType == global::HL7.Segments.AIG_Segment.TypeCode)
			{
				appointmentInformationGeneralResource = new AIG_Segment(segments[iSegment++], fieldSeperator, encodingChars);
				sType = iSegment < segments.Length ? segments[iSegment].Substring(0,3) : "";
			}
		
			// Collects NTEs only while they are consecutive; for example, AIG, NTE, NTE, AIG
			// yields two notes and leaves the second AIG unread for an enclosing parser.
			while (sType == global::HL7.Segments.NTE_Segment.TypeCode)
			{
				lstnotesAndCommentsForTheAig.Add(new NTE_Segment(segments[iSegment++], fieldSeperator, encodingChars));
				sType = iSegment < segments.Length ? segments[iSegment].Substring(0,3) : "";
			}
			// Always assigned from the list, so after parsing the notes are an empty array rather
			// than null when there are none.
			notesAndCommentsForTheAig = lstnotesAndCommentsForTheAig.ToArray();
		}		
		public static bool Contains(string str)
		{
			if ( str == global::HL7.Segments.AIG_Segment.TypeCode ) return true;
			else if ( str == global::HL7.Segments.NTE_Segment.TypeCode ) return true;
			else return false;
		}
		/// <summary>
		/// NTE is accepted by Contains but does not start a group, so notes that follow this
		/// group's AIG stay attached to it.
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			if ( str == global::HL7.Segments.AIG_Segment.TypeCode ) return true;
			else return false;
		}
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
    		StringBuilder sb = new StringBuilder();
    		StringBuilder sbR = new StringBuilder();
		    char cr = (char)HL7Constants.ASCII_CR;
		    
			// A carriage return is written before each segment, so a non-empty result starts with
			// one.
			if (appointmentInformationGeneralResource != null) sb.Append(cr + appointmentInformationGeneralResource.ToString(fieldSeperator, encodingChars));
			// Handles the null array left by the parameterless constructor and an empty array
			// alike by writing no notes.
			if (notesAndCommentsForTheAig != null && notesAndCommentsForTheAig.Count() > 0)
			{
				foreach (NTE_Segment oseg in notesAndCommentsForTheAig)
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
