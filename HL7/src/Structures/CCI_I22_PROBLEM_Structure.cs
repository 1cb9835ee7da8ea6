/*
 * Parses and rebuilds one problem group: an optional PRB, VAR segments, repeated problem role
 * groups, and OBX segments, in that order. Parser advances a single index through the segment
 * strings. It fills PRB and VAR directly, and collects runs accepted by the role structure's
 * Contains. It cuts those runs into separate role structures at each point where StartOfStructure
 * reports a new group. Contains and StartOfStructure expose the same rules to an enclosing parser.
 * StructureToString writes the parts back in parse order.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using Base;
using HL7.Segments;
using HL7.DataTypes;
using HL7.DataTypes.Tables;

namespace HL7.Structures
{
	#region Code

    /// Segment Structure
    ///
    /// PRB
    /// [ { VAR } ]
    /// [
    /// CCI_I22_PROBLEM_ROLE_PROBLEM
    ///     ]
    /// [ { OBX } ]
    /// 
	public class CCI_I22_PROBLEM_Structure : Structure
	{
        public PRB_Segment problem { get; set; }
        public VAR_Segment[] varianceProblem { get; set; }
        public OBX_Segment[] observationResult { get; set; }
        /// <summary>
        /// One entry per role group found. It is null on an unparsed instance and empty when no
        /// role segments were present.
        /// </summary>
        public CCI_I22_PROBLEM_ROLE_PROBLEM_Structure[] roleProblem { get; set; }

		/// Constructors
        public CCI_I22_PROBLEM_Structure() { }
		/// <summary>
		/// Uses the usual HL7 delimiters, '|' and ^ ~ \ &amp;.
		/// </summary>
		public CCI_I22_PROBLEM_Structure(string[] segments)
		{
			StructureParser(segments,'|', new char[] { '^', '~', '\\', '&' });
		}
		public CCI_I22_PROBLEM_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments,fieldSeperator, encodingChars);
		}

		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
	    {
	        /// Start Parsing
	        int i = 0;

			// The array must be non-empty, and each segment must be at least three characters
			// long, or indexing or Substring throws.
			string segmentName = segments[i].Substring(0, 3);
			List<VAR_Segment> varianceProblem_list = new List<VAR_Segment>();
			List<OBX_Segment> observationResult_list = new List<OBX_Segment>();
			List<CCI_I22_PROBLEM_ROLE_PROBLEM_Structure> roleProblem_list = new List<CCI_I22_PROBLEM_ROLE_PROBLEM_Structure>();
			// PRB is optional. Without it, problem stays null and the same first segment is tested
			// as a VAR.
			if (segmentName == "PRB")
			{
				problem = new PRB_Segment(segments[i++],fieldSeperator,encodingChars);
				segmentName = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}
			// Only VARs directly after PRB land here. The role structure's Contains also accepts
			// VAR, so VARs met inside the role block go into role groups.
			while (segmentName == "VAR")
			{
				varianceProblem_list.Add(new VAR_Segment(segments[i++],fieldSeperator,encodingChars));
				segmentName = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}
			if (CCI_I22_PROBLEM_ROLE_PROBLEM_Structure.Contains(segmentName))
			{
				List<string> temp = new List<string>();
				while (CCI_I22_PROBLEM_ROLE_PROBLEM_Structure.Contains(segmentName))
				{
					// Flushes the collected group when a new one starts. For example, names A, B,
					// A, where A starts a role group, give groups [A, B] and [A]. The Count check
					// stops an empty group from being built at the first start.
					if (CCI_I22_PROBLEM_ROLE_PROBLEM_Structure.StartOfStructure(segmentName) && temp.Count > 0)
					{
						roleProblem_list.Add(new CCI_I22_PROBLEM_ROLE_PROBLEM_Structure(temp.ToArray(),fieldSeperator,encodingChars));
						temp = new List<string>();
					}
					temp.Add(segments[i++]);
					if (i < segments.Length) segmentName = segments[i].Substring(0, 3); else { segmentName = ""; break; }
				}
				// The last group is added after the loop. It has at least one segment, because the
				// loop body ran at least once.
				roleProblem_list.Add(new CCI_I22_PROBLEM_ROLE_PROBLEM_Structure(temp.ToArray(),fieldSeperator,encodingChars));
			}
			// Picks up only OBX segments that the role block did not take. Any segment after them
			// is left unread and raises no error.
			while (segmentName == "OBX")
			{
			    observationResult_list.Add(new OBX_Segment(segments[i++], fieldSeperator, encodingChars));
				segmentName = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}
			varianceProblem = varianceProblem_list.ToArray();
			observationResult = observationResult_list.ToArray();
			roleProblem = roleProblem_list.ToArray();
		}

		public static bool Contains(string str)
		{
			switch (str)
			{
			  case "PRB":
				  return true;
			  case "VAR":
				  return true;
			  case "OBX":
				  return true;
			  default:
				  if (CCI_I22_PROBLEM_ROLE_PROBLEM_Structure.Contains(str))
					  return true;
				  else
					  return false;
			}
		}

        /// <summary>
        /// Only PRB opens a new problem group. A parent splitting repeated problems therefore cuts
        /// before each PRB.
        /// </summary>
        public static bool StartOfStructure(string str) 
        {
            switch (str)
            {
                case "PRB":
                    return true;
                default:
                    return false;
            }
        }

		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder buffer = new StringBuilder();
			StringBuilder repeatBuffer = new StringBuilder();
			char lineSeperator = (char)HL7Constants.ASCII_CR;

			// A carriage return is placed before PRB, so serialized text begins with CR when PRB
			// is present.
			if (problem != null)
				buffer.Append(lineSeperator + problem.ToString(fieldSeperator, encodingChars));
			if (varianceProblem != null && varianceProblem.Count() != 0)
			{
				foreach (VAR_Segment segment in varianceProblem)
				{
					repeatBuffer.Append(lineSeperator);
				    repeatBuffer.Append(segment.ToString(fieldSeperator, encodingChars));
				}
				buffer.Append(repeatBuffer);
				repeatBuffer = new StringBuilder();
			}
			// Role group text is appended as each structure's ToString returns it, with no
			// separator added here.
			if (roleProblem != null && roleProblem.Count() != 0)
			{
				foreach (CCI_I22_PROBLEM_ROLE_PROBLEM_Structure structure in roleProblem)
				{
				    repeatBuffer.Append(structure.ToString(fieldSeperator, encodingChars));
				}
				buffer.Append(repeatBuffer);
				repeatBuffer = new StringBuilder();
			}
			// OBX segments come last, each preceded by a carriage return, matching the parse
			// order.
			if (observationResult != null && observationResult.Count() != 0)
			{
				foreach (OBX_Segment segment in observationResult)
				{
					repeatBuffer.Append(lineSeperator);
				    repeatBuffer.Append(segment.ToString(fieldSeperator, encodingChars));
				}
				buffer.Append(repeatBuffer);
				repeatBuffer = new StringBuilder();
			}

			return buffer.ToString();
		}
	}
    #endregion
}
