/*
 * Parses an observation group from HL7 segment lines: an OBR segment, any number of NTE notes,
 * then a run of results groups. Each results group is passed to
 * RPA_I08_OBSERVATION_RESULTS_Structure as its own slice of lines. Parser moves a single index
 * forward through the array, using each line's three-character tag to decide which part it belongs
 * to. StructureToString writes the parts back in the same order. Contains reports every tag this
 * group accepts, including all the tags the results group accepts, and StartOfStructure reports
 * that OBR opens it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
	public class RPA_I08_OBSERVATION_Structure : Structure
	{
		private HL7.Segments.OBR_Segment _observationRequest;
		private HL7.Segments.NTE_Segment[] _notesAndComments;
		private RPA_I08_OBSERVATION_RESULTS_Structure[] _results;
		
		public HL7.Segments.OBR_Segment observationRequest { get { return _observationRequest;} set{ _observationRequest=value; } }
		public HL7.Segments.NTE_Segment[] notesAndComments { get { return _notesAndComments;} set{ _notesAndComments=value; } }
		public RPA_I08_OBSERVATION_RESULTS_Structure[] results { get { return _results;} set{ _results=value; } }
		

		public RPA_I08_OBSERVATION_Structure() : base(){}
		
		public RPA_I08_OBSERVATION_Structure(string[] segments) : this(segments, '|', new char[]{'^','~','\\','&'}) {}
		public RPA_I08_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars) : base() { StructureParser(segments, fieldSeperator, encodingChars); 
		}
		
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) 
		{
			int currentSegment = 0;
			// An empty array, or a first line shorter than three characters, throws here.
			string nextLine = segments[currentSegment].Substring(0,3);
			// Both lists are turned into the array properties at the end, so after parsing,
			// notesAndComments and results are empty rather than null when nothing matched.
			List<NTE_Segment> rPA_I08_OBSERVATIONList1 = new List<NTE_Segment>();
			List<RPA_I08_OBSERVATION_RESULTS_Structure> rPA_I08_OBSERVATIONList2 = new List<RPA_I08_OBSERVATION_RESULTS_Structure>();
			// Start at Position 0
			if (nextLine == "OBR") 
			{
				observationRequest = new HL7.Segments.OBR_Segment(segments[currentSegment++], fieldSeperator, encodingChars);
				nextLine = currentSegment < segments.Length ? segments[currentSegment].Substring(0,3) : "";
			}
			// Parse Optional Structures
			while (nextLine == "NTE") 
			{
				rPA_I08_OBSERVATIONList1.Add(new HL7.Segments.NTE_Segment(segments[currentSegment++], fieldSeperator, encodingChars));
				// At the end of the array nextLine becomes empty, which matches no tag and stops
				// every later loop.
				nextLine = currentSegment < segments.Length ? segments[currentSegment].Substring(0,3) : "";
			}
			// Parse Repeatable Structures
			if (RPA_I08_OBSERVATION_RESULTS_Structure.Contains(nextLine))
			{ 
				// Gathers consecutive results lines, and when a group-starting tag arrives with
				// lines already waiting, those lines become one group. If X starts a group and Y
				// only continues one, the run X Y X yields two groups: [X Y] and [X].
				List<string> toParse = new List<string>();
				while (RPA_I08_OBSERVATION_RESULTS_Structure.Contains(nextLine)) 
				{
					// The Count check keeps the first starting tag from flushing an empty group.
					if (RPA_I08_OBSERVATION_RESULTS_Structure.StartOfStructure(nextLine) && toParse.Count > 0) 
					{
						rPA_I08_OBSERVATIONList2.Add(new RPA_I08_OBSERVATION_RESULTS_Structure(toParse.ToArray(), fieldSeperator, encodingChars));
						toParse = new List<string>();
					}
					toParse.Add(segments[currentSegment++]);
					if (currentSegment < segments.Length) 
					{ nextLine = segments[currentSegment].Substring(0,3); }
					else 
					{nextLine = ""; break;}
				}
				// Flushes the last group, which holds at least one line because the enclosing
				// Contains test matched before the loop ran.
				rPA_I08_OBSERVATIONList2.Add(new RPA_I08_OBSERVATION_RESULTS_Structure(toParse.ToArray(), fieldSeperator, encodingChars));
			}
			notesAndComments = rPA_I08_OBSERVATIONList1.ToArray();
			results = rPA_I08_OBSERVATIONList2.ToArray();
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
			else if (RPA_I08_OBSERVATION_RESULTS_Structure.Contains(str)) 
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
			// Segments and notes each get a leading '\r'. Results groups are appended exactly as
			// their ToString returns them, with no terminator added here.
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
				foreach(RPA_I08_OBSERVATION_RESULTS_Structure sub in results) 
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
