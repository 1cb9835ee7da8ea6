/*
 * Parses and rebuilds one goal group: an optional GOL, VAR segments, repeated goal role groups,
 * then OBX segments. Parser uses one running index. It fills GOL and VAR directly, and gathers
 * segments accepted by the goal role structure's Contains. It splits them into separate role
 * structures wherever that structure's StartOfStructure reports a new group. Static Contains and
 * StartOfStructure give an enclosing parser the same membership and boundary rules.
 * StructureToString writes everything back in the order it was parsed.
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
    /// GOL
    /// [ { VAR } ]
    /// [
    /// CCR_I16_GOAL_ROLE_GOAL
    ///     ]
    /// [ { OBX } ]
    /// 
	public class CCR_I16_GOAL_Structure : Structure
	{
        public GOL_Segment goal { get; set; }
        public VAR_Segment[] varianceGoal { get; set; }
        public OBX_Segment[] observationResult { get; set; }
        /// <summary>
        /// Filled only by Parser. It is null until then, and empty if no role segments followed the
        /// VARs.
        /// </summary>
        public CCR_I16_GOAL_ROLE_GOAL_Structure[] roleGoal { get; set; }

		/// Constructors
        public CCR_I16_GOAL_Structure() { }
		/// <summary>
		/// Applies the standard HL7 separator '|' and encoding characters ^ ~ \ &amp;.
		/// </summary>
		public CCR_I16_GOAL_Structure(string[] segments)
		{
			StructureParser(segments,'|', new char[] { '^', '~', '\\', '&' });
		}
		public CCR_I16_GOAL_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments,fieldSeperator, encodingChars);
		}

		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
	    {
	        /// Start Parsing
	        int i = 0;

			// Throws if segments is empty or any segment string is shorter than three characters.
			string segmentName = segments[i].Substring(0, 3);
			List<VAR_Segment> varianceGoal_list = new List<VAR_Segment>();
			List<OBX_Segment> observationResult_list = new List<OBX_Segment>();
			List<CCR_I16_GOAL_ROLE_GOAL_Structure> roleGoal_list = new List<CCR_I16_GOAL_ROLE_GOAL_Structure>();
			// GOL is optional. If the first segment is something else, goal stays null and parsing
			// continues with the VAR check on that segment.
			if (segmentName == "GOL")
			{
				goal = new GOL_Segment(segments[i++],fieldSeperator,encodingChars);
				segmentName = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}
			// Collects VARs only until the role block begins. VARs inside the role block are
			// absorbed by role groups, because the role Contains accepts VAR.
			while (segmentName == "VAR")
			{
				varianceGoal_list.Add(new VAR_Segment(segments[i++],fieldSeperator,encodingChars));
				segmentName = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}
			if (CCR_I16_GOAL_ROLE_GOAL_Structure.Contains(segmentName))
			{
				List<string> temp = new List<string>();
				while (CCR_I16_GOAL_ROLE_GOAL_Structure.Contains(segmentName))
				{
					// Starts a new group at each start segment once the current group holds
					// something. For example, names S, V, S, V, where S starts a role group, yield
					// [S, V] and [S, V].
					if (CCR_I16_GOAL_ROLE_GOAL_Structure.StartOfStructure(segmentName) && temp.Count > 0)
					{
						roleGoal_list.Add(new CCR_I16_GOAL_ROLE_GOAL_Structure(temp.ToArray(),fieldSeperator,encodingChars));
						temp = new List<string>();
					}
					temp.Add(segments[i++]);
					// When input is exhausted the name is cleared and the loop breaks, so the
					// final flush below receives the remaining segments.
					if (i < segments.Length) segmentName = segments[i].Substring(0, 3); else { segmentName = ""; break; }
				}
				// Builds the trailing group, which is never empty because the loop added at least
				// one segment.
				roleGoal_list.Add(new CCR_I16_GOAL_ROLE_GOAL_Structure(temp.ToArray(),fieldSeperator,encodingChars));
			}
			// Takes OBX segments left after the role block. Any other segment ends parsing
			// silently.
			while (segmentName == "OBX")
			{
			    observationResult_list.Add(new OBX_Segment(segments[i++], fieldSeperator, encodingChars));
				segmentName = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}
			varianceGoal = varianceGoal_list.ToArray();
			observationResult = observationResult_list.ToArray();
			roleGoal = roleGoal_list.ToArray();
		}

		public static bool Contains(string str)
		{
			switch (str)
			{
			  case "GOL":
				  return true;
			  case "VAR":
				  return true;
			  case "OBX":
				  return true;
			  default:
				  if (CCR_I16_GOAL_ROLE_GOAL_Structure.Contains(str))
					  return true;
				  else
					  return false;
			}
		}

        /// <summary>
        /// GOL alone marks the start of a goal group for a parent that splits repeats.
        /// </summary>
        public static bool StartOfStructure(string str) 
        {
            switch (str)
            {
                case "GOL":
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

			// The GOL line is prefixed with a carriage return. VAR and OBX lines get the same
			// prefix, while role groups are appended as returned.
			if (goal != null)
				buffer.Append(lineSeperator + goal.ToString(fieldSeperator, encodingChars));
			if (varianceGoal != null && varianceGoal.Count() != 0)
			{
				foreach (VAR_Segment segment in varianceGoal)
				{
					repeatBuffer.Append(lineSeperator);
				    repeatBuffer.Append(segment.ToString(fieldSeperator, encodingChars));
				}
				buffer.Append(repeatBuffer);
				repeatBuffer = new StringBuilder();
			}
			if (roleGoal != null && roleGoal.Count() != 0)
			{
				foreach (CCR_I16_GOAL_ROLE_GOAL_Structure structure in roleGoal)
				{
				    repeatBuffer.Append(structure.ToString(fieldSeperator, encodingChars));
				}
				buffer.Append(repeatBuffer);
				repeatBuffer = new StringBuilder();
			}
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
