/*
 * Builds an observation group from HL7 segment lines: an OBR segment, zero or more NTE notes, then
 * consecutive results groups. Each results group is parsed by
 * RQA_I08_OBSERVATION_RESULTS_Structure from its own slice of lines. Parser keeps one index moving
 * forward and classifies each line by its three-character tag. StructureToString rebuilds the text
 * in the same order. Contains reports this group's own tags plus every tag the results group
 * accepts, and StartOfStructure says only OBR begins a new group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
	public class RQA_I08_OBSERVATION_Structure : Structure
	{
		private HL7.Segments.OBR_Segment _observationRequest;
		private HL7.Segments.NTE_Segment[] _notesAndComments;
		private RQA_I08_OBSERVATION_RESULTS_Structure[] _results;
		
		public HL7.Segments.OBR_Segment observationRequest { get { return _observationRequest;} set{ _observationRequest=value; } }
		public HL7.Segments.NTE_Segment[] notesAndComments { get { return _notesAndComments;} set{ _notesAndComments=value; } }
		public RQA_I08_OBSERVATION_RESULTS_Structure[] results { get { return _results;} set{ _results=value; } }
		

		public RQA_I08_OBSERVATION_Structure() : base(){}
		
		public RQA_I08_OBSERVATION_Structure(string[] segments) : this(segments, '|', new char[]{'^','~','\\','&'}) {}
		public RQA_I08_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars) : base() { StructureParser(segments, fieldSeperator, encodingChars); 
		}
		
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) 
		{
			int currentSegment = 0;
			// Throws when the array is empty or the first line is shorter than three characters.
			string nextLine = segments[currentSegment].Substring(0,3);
			// These lists feed the array properties at the end, so both arrays exist after parsing
			// even when empty.
			List<NTE_Segment> rQA_I08_OBSERVATIONList1 = new List<NTE_Segment>();
			List<RQA_I08_OBSERVATION_RESULTS_Structure> rQA_I08_OBSERVATIONList2 = new List<RQA_I08_OBSERVATION_RESULTS_Structure>();
			// Start at Position 0
			if (nextLine == "OBR") 
			{
				observationRequest = new HL7.Segments.OBR_Segment(segments[currentSegment++], fieldSeperator, encodingChars);
				nextLine = currentSegment < segments.Length ? segments[currentSegment].Substring(0,3) : "";
			}
			// Parse Optional Structures
			while (nextLine == "NTE") 
			{
				rQA_I08_OBSERVATIONList1.Add(new HL7.Segments.NTE_Segment(segments[currentSegment++], fieldSeperator, encodingChars));
				// When the array runs out, nextLine becomes empty, so no tag test, including the
				// results Contains check, can match.
				nextLine = currentSegment < segments.Length ? segments[currentSegment].Substring(0,3) : "";
			}
			// Parse Repeatable Structures
			if (RQA_I08_OBSERVATION_RESULTS_Structure.Contains(nextLine))
			{ 
				// Waiting lines are turned into a results group each time a group-starting tag
				// appears. With X starting a group and Y only continuing one, X Y X Y gives [X Y]
				// and [X Y].
				List<string> toParse = new List<string>();
				while (RQA_I08_OBSERVATION_RESULTS_Structure.Contains(nextLine)) 
				{
					// Without the Count test, the first starting tag would flush an empty group.
					if (RQA_I08_OBSERVATION_RESULTS_Structure.StartOfStructure(nextLine) && toParse.Count > 0) 
					{
						rQA_I08_OBSERVATIONList2.Add(new RQA_I08_OBSERVATION_RESULTS_Structure(toParse.ToArray(), fieldSeperator, encodingChars));
						toParse = new List<string>();
					}
					toParse.Add(segments[currentSegment++]);
					if (currentSegment < segments.Length) 
					{ nextLine = segments[currentSegment].Substring(0,3); }
					else 
					{nextLine = ""; break;}
				}
				// Adds the final group, which is never empty since the outer Contains test
				// guaranteed at least one line.
				rQA_I08_OBSERVATIONList2.Add(new RQA_I08_OBSERVATION_RESULTS_Structure(toParse.ToArray(), fieldSeperator, encodingChars));
			}
			notesAndComments = rQA_I08_OBSERVATIONList1.ToArray();
			results = rQA_I08_OBSERVATIONList2.ToArray();
		}
		
		public static bool Contains(string str)
		{
			if (str == "OBR") 
			{
				return true;
			}
			else if (str == "NTE") 
			{
				return true;
			}
			else if (RQA_I08_OBSERVATION_RESULTS_Structure.Contains(str)) 
			{
				return true;
			}
			return false;
		}
		
		public static bool StartOfStructure(string str)
		{
			if (str == "OBR") 
			{
				return true;
			}
			return false;
		}
		
		protected override string StructureToString(char fieldSeperator, char[] encodingChars) 
		{
			StringBuilder out1 = new StringBuilder();
			StringBuilder line = new StringBuilder();
			// Segments and notes are each preceded by '\r'. Each results group is appended as its
			// own ToString returns it, with nothing inserted between groups here.
			char lastTerminater = '\r';
			if (observationRequest != null) 
			{
				out1.Append(lastTerminater + observationRequest.ToString(fieldSeperator, encodingChars));
			}
			if (notesAndComments != null && notesAndComments.Count() != 0) 
			{
				foreach(NTE_Segment sub in notesAndComments) 
				{
					line.Append(lastTerminater);
					line.Append(sub.ToString(fieldSeperator, encodingChars));
				}
				out1.Append(line);
				line = new StringBuilder();
			}
			if (results != null && results.Count() != 0) 
			{
				foreach(RQA_I08_OBSERVATION_RESULTS_Structure sub in results) 
				{
					line.Append(sub.ToString(fieldSeperator, encodingChars));
				}
				out1.Append(line);
				line = new StringBuilder();
			}
			return out1.ToString();
		}
	}
}
