/*
 * Reads and writes one observation group: an OBR segment, any number of NTE segments, then a run
 * of nested results-notes groups. Parser takes the segment strings in that fixed order by
 * three-character type code. It hands each results-notes run to
 * REF_I12_OBSERVATION_RESULTS_NOTES_Structure, whose Contains and StartOfStructure decide where
 * the run ends and where each child begins. StructureToString emits the parts in the same order.
 * The static Contains also accepts any code the child accepts, so an enclosing parser keeps whole
 * results-notes runs inside this group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7;
using HL7.Segments;

namespace HL7.Structures
{
public class REF_I12_OBSERVATION_Structure: Structure
  { 
	// HL7 Structure
	// REF_I12_OBSERVATION^REF_I12_OBSERVATION^STRUCTURE
		private OBR_Segment _observationRequest;
		private NTE_Segment[] _notesAndComments;
		private REF_I12_OBSERVATION_RESULTS_NOTES_Structure[] _resultsNotes;
		
	// Properties
    	public OBR_Segment observationRequest {
			get { return _observationRequest; }
			set { _observationRequest = value;}
		}
    	public NTE_Segment[] notesAndComments {
			get { return _notesAndComments; }
			set { _notesAndComments = value;}
		}
    	public REF_I12_OBSERVATION_RESULTS_NOTES_Structure[] resultsNotes {
			get { return _resultsNotes; }
			set { _resultsNotes = value;}
		}
		
		public REF_I12_OBSERVATION_Structure() : base(){}
		public REF_I12_OBSERVATION_Structure(string[] segments) : base()
		{
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		public REF_I12_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars) : base()
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int iSegment = 0;
			string sType = segments[iSegment].Substring(0,3);
			List<NTE_Segment> lstnotesAndComments = new List<NTE_Segment>();
			// Both lists become arrays at the end of Parser, so after parsing neither
			// notesAndComments nor resultsNotes is null, though either may be empty.
			List<REF_I12_OBSERVATION_RESULTS_NOTES_Structure> lstresultsNotes = new List<REF_I12_OBSERVATION_RESULTS_NOTES_Structure>();
		
			if (sType == global::HL7.Segments.OBR_Segment.TypeCode)
			{
				observationRequest = new OBR_Segment(segments[iSegment++], fieldSeperator, encodingChars);
				sType = iSegment < segments.Length ? segments[iSegment].Substring(0,3) : "";
			}
		
			// Takes NTEs only while they are consecutive; the first code of any other type moves
			// on to the results-notes check.
			while (sType == global::HL7.Segments.NTE_Segment.TypeCode)
			{
				lstnotesAndComments.Add(new NTE_Segment(segments[iSegment++], fieldSeperator, encodingChars));
				sType = iSegment < segments.Length ? segments[iSegment].Substring(0,3) : "";
			}

			// Entered only when the current code belongs to the child group; otherwise
			// resultsNotes stays empty and any remaining segments are left unread.
			if (REF_I12_OBSERVATION_RESULTS_NOTES_Structure.Contains(sType))
			{
				List<string> resultsNotessegments = new List<string>();
				while (REF_I12_OBSERVATION_RESULTS_NOTES_Structure.Contains(sType))
				{
					// A start code closes the child being gathered, and the Count check keeps the
					// first start code from producing an empty child. For example, if the child
					// starts with code A and also accepts B, the run A, B, A, B yields two
					// children, [A, B] and [A, B].
					if (REF_I12_OBSERVATION_RESULTS_NOTES_Structure.StartOfStructure(sType) && resultsNotessegments.Count > 0)
					{
						lstresultsNotes.Add(new REF_I12_OBSERVATION_RESULTS_NOTES_Structure(resultsNotessegments.ToArray(), fieldSeperator, encodingChars));
						resultsNotessegments = new List<string>();
					}
					resultsNotessegments.Add(segments[iSegment++]);
					
					// At the end of input the loop breaks, but the child gathered so far is still
					// built below.
					if (iSegment < segments.Length)
						sType = segments[iSegment].Substring(0,3);
					else
					{
						sType = "";
						break;
					}
				}		
				// Builds the last child, which no later start code closed; a run that never meets
				// a start code still becomes one child.
				lstresultsNotes.Add(new REF_I12_OBSERVATION_RESULTS_NOTES_Structure(resultsNotessegments.ToArray(), fieldSeperator, encodingChars ));
			}
			notesAndComments = lstnotesAndComments.ToArray();
			resultsNotes = lstresultsNotes.ToArray();
		}		
		public static bool Contains(string str)
		{
			if ( str == global::HL7.Segments.OBR_Segment.TypeCode ) return true;
			else if ( str == global::HL7.Segments.NTE_Segment.TypeCode ) return true;
		else if (REF_I12_OBSERVATION_RESULTS_NOTES_Structure.Contains(str))
				return true;
			else return false;
		}
		public static bool StartOfStructure(string str)
		{
			if ( str == global::HL7.Segments.OBR_Segment.TypeCode ) return true;
			else return false;
		}
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
    		StringBuilder sb = new StringBuilder();
    		StringBuilder sbR = new StringBuilder();
		    char cr = (char)HL7Constants.ASCII_CR;
		    
			if (observationRequest != null) sb.Append(cr + observationRequest.ToString(fieldSeperator, encodingChars));
			if (notesAndComments != null && notesAndComments.Count() > 0)
			{
				foreach (NTE_Segment oseg in notesAndComments)
				{
					sbR.Append(cr);
					sbR.Append(oseg.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(sbR); sbR = new StringBuilder();
			}
			if (resultsNotes != null && resultsNotes.Count() > 0)
			{
				foreach (REF_I12_OBSERVATION_RESULTS_NOTES_Structure ostruct in resultsNotes)
				{
					// No carriage return is added here; each child's text is appended exactly as
					// its ToString returns it.
					sbR.Append(ostruct.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(sbR); sbR = new StringBuilder();
			}

			return sb.ToString();
		}

	}
}
