/*
 * Reads and writes one personnel-resource group: an AIP segment, an APR segment, then any number
 * of NTE notes. Constructors that take segment strings pass them and the delimiters to the base
 * StructureParser. The Parser override consumes them strictly in that order, matching each
 * segment's first three characters against the type codes and stopping at the first code that does
 * not fit the current step. StructureToString emits the same three parts in the same order.
 * Contains accepts all three codes, while StartOfStructure treats only AIP as the start of a
 * group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7;
using HL7.Segments;

namespace HL7.Structures
{
public class SRM_S01_RESOURCES_PERSONNEL_RESOURCE_Structure: Structure
  { 
	// HL7 Structure
	// SRM_S01_RESOURCES_PERSONNEL_RESOURCE^SRM_S01_RESOURCES_PERSONNEL_RESOURCE^STRUCTURE
		private AIP_Segment _appointmentInformationPersonnelResource;
		private APR_Segment _appointmentPreferences;
		private NTE_Segment[] _notesAndCommentsForTheAip;
		
	// Properties
    	public AIP_Segment appointmentInformationPersonnelResource {
			get { return _appointmentInformationPersonnelResource; }
			set { _appointmentInformationPersonnelResource = value;}
		}
    	public APR_Segment appointmentPreferences {
			get { return _appointmentPreferences; }
			set { _appointmentPreferences = value;}
		}
    	public NTE_Segment[] notesAndCommentsForTheAip {
			get { return _notesAndCommentsForTheAip; }
			set { _notesAndCommentsForTheAip = value;}
		}
		
		public SRM_S01_RESOURCES_PERSONNEL_RESOURCE_Structure() : base(){}
		public SRM_S01_RESOURCES_PERSONNEL_RESOURCE_Structure(string[] segments) : base()
		{
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		public SRM_S01_RESOURCES_PERSONNEL_RESOURCE_Structure(string[] segments, char fieldSeperator, char[] encodingChars) : base()
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int iSegment = 0;
			// The first segment's first three characters are read unconditionally, so at least one
			// segment of three or more characters must be passed in.
			string sType = segments[iSegment].Substring(0,3);
			List<NTE_Segment> lstnotesAndCommentsForTheAip = new List<NTE_Segment>();
		
			// Optional: a missing AIP leaves that member null and the APR check still runs on the
			// same code.
			if (sType == global::HL7.Segments.AIP_Segment.TypeCode)
			{
				appointmentInformationPersonnelResource = new AIP_Segment(segments[iSegment++], fieldSeperator, encodingChars);
				sType = iSegment < segments.Length ? segments[iSegment].Substring(0,3) : "";
			}
		
			// Checked only after AIP, so input APR, NTE with no AIP still fills both, while AIP,
			// NTE, APR reads the NTE and leaves the APR unread.
			if (sType == global::HL7.Segments.APR_Segment.TypeCode)
			{
				appointmentPreferences = new APR_Segment(segments[iSegment++], fieldSeperator, encodingChars);
				sType = iSegment < segments.Length ? segments[iSegment].Substring(0,3) : "";
			}
		
			// Collects NTEs only while they are consecutive and stops at any other code or at the
			// end of input.
			while (sType == global::HL7.Segments.NTE_Segment.TypeCode)
			{
				lstnotesAndCommentsForTheAip.Add(new NTE_Segment(segments[iSegment++], fieldSeperator, encodingChars));
				sType = iSegment < segments.Length ? segments[iSegment].Substring(0,3) : "";
			}
			// Assigned from the list in every parse, so notesAndCommentsForTheAip is an empty
			// array rather than null when there are no notes.
			notesAndCommentsForTheAip = lstnotesAndCommentsForTheAip.ToArray();
		}		
		public static bool Contains(string str)
		{
			if ( str == global::HL7.Segments.AIP_Segment.TypeCode ) return true;
			else if ( str == global::HL7.Segments.APR_Segment.TypeCode ) return true;
			else if ( str == global::HL7.Segments.NTE_Segment.TypeCode ) return true;
			else return false;
		}
		/// <summary>
		/// Only AIP opens a group, so an enclosing parser can treat an APR or NTE that follows as
		/// part of the group already open.
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			if ( str == global::HL7.Segments.AIP_Segment.TypeCode ) return true;
			else return false;
		}
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
    		StringBuilder sb = new StringBuilder();
    		StringBuilder sbR = new StringBuilder();
		    char cr = (char)HL7Constants.ASCII_CR;
		    
			// Each segment is preceded by a carriage return; unset members are skipped, so output
			// order always matches the parse order AIP, APR, NTE.
			if (appointmentInformationPersonnelResource != null) sb.Append(cr + appointmentInformationPersonnelResource.ToString(fieldSeperator, encodingChars));
			if (appointmentPreferences != null) sb.Append(cr + appointmentPreferences.ToString(fieldSeperator, encodingChars));
			// A null array, as left by the parameterless constructor, and an empty array both
			// write no notes.
			if (notesAndCommentsForTheAip != null && notesAndCommentsForTheAip.Count() > 0)
			{
				foreach (NTE_Segment oseg in notesAndCommentsForTheAip)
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
