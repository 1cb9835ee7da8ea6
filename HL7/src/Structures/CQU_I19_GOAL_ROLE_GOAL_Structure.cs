using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using HL7.Fields;
using HL7.Types;
using HL7.Tables;
using HL7.Segments;

namespace HL7.Structures
{
	/// <summary>
	/// Structure CQU_I19_GOAL_ROLE_GOAL (an element of message CQU_I19). <para></para>
	/// Comprised of: 
	/// VAR_Segment []varianceGoalRole <para/>
	/// CQU_I19_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure roleGoalObject <para/>
	/// 
	/// </summary>
	public class CQU_I19_GOAL_ROLE_GOAL_Structure : Structure 
	{
		private VAR_Segment[] _varianceGoalRole;
		private CQU_I19_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure _roleGoalObject;

		public VAR_Segment[] varianceGoalRole { get { return this._varianceGoalRole; } set { this._varianceGoalRole = value; } }

		public CQU_I19_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure roleGoalObject { get { return this._roleGoalObject; } set { this._roleGoalObject = value; } }

		///<summary>
		///	Constructor
		///</summary>
		public CQU_I19_GOAL_ROLE_GOAL_Structure(): base()
		{
		}

		///<summary>
		///	Constructor with string segment parsing
		///</summary>
		public CQU_I19_GOAL_ROLE_GOAL_Structure(string[] segments)
        {
			StructureParser(segments, '|', new char[]{'^', '~', '\\', '&'});
		}

		///<summary>
		///	Constructor with string segment parsing given seperator(s)
		///</summary>
		public CQU_I19_GOAL_ROLE_GOAL_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
			StructureParser(segments, fieldSeperator, encodingChars);
		}

		///<summary>
		///	parser for the CQU_I19_GOAL_ROLE_GOAL_Structure using seperator parameters
		///</summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
			int i = 0;
			// The first tag is read unguarded; an empty array or a segment under three characters
			// throws here.
			string strSeg = segments[i].Substring(0,3);
			List<VAR_Segment> varVAR_Segment = new List<VAR_Segment>();

			//	"CQU_I19_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure" - optional
			if (HL7.Structures.CQU_I19_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure.Contains(strSeg))
			{
				List<string> segs = new List<string>();
				while (HL7.Structures.CQU_I19_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure.Contains(strSeg))
				{
					// The whole segment string is passed on, and the child group parses it with
					// the same separators.
					segs.Add(segments[i++]);
					if (i < segments.Length)
					{
						strSeg = segments[i].Substring(0,3);
					}
					else
					{
						strSeg = "";
						break;
					}
				}
				roleGoalObject = new HL7.Structures.CQU_I19_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure(segs.ToArray(), fieldSeperator, encodingChars);
			}

			//	"VAR" - optional - repeating - must be the last element
			while (strSeg == "VAR")
			{
				varVAR_Segment.Add (new HL7.Segments.VAR_Segment(segments[i++], fieldSeperator, encodingChars));
				strSeg = (i < segments.Length) ? segments[i].Substring(0,3) : "";
			}
			// varianceGoalRole is always an array after parsing, empty when no VAR followed.
			varianceGoalRole = varVAR_Segment.ToArray();

		}	//	end parser

		///<summary>
		///	Contains Method
		///</summary>
		public static bool Contains(string str)
		{
			if (str == "VAR")	//	varianceGoalRole' of type 'VAR_Segment'
			{
				return true;
			}
			else if (HL7.Structures.CQU_I19_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure.Contains(str))
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		///<summary>
		///	StartOfStructure Method
		///</summary>
		public static bool StartOfStructure(string str)
		{
			// The group can start only where its child object group can start, so this depends
			// entirely on the child's rule.
			if (HL7.Structures.CQU_I19_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure.StartOfStructure(str))
			{
				return true;
			}
			else
            {
				//	failed - start of structure not found
				//	error one or more elements is not optional
				//	VAR_Segment cannot be the first element
				return false;
			}
}

		///<summary>
		///	Structure To String
		///</summary>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
			StringBuilder result = new StringBuilder();
			StringBuilder tmp = new StringBuilder();
			char fldTerminator = '\u000D';

			if (roleGoalObject != null)
			{
				// The child adds its own leading terminators, so nothing is prefixed here.
				result.Append(roleGoalObject.ToString(fieldSeperator, encodingChars));
			}
	 		if (varianceGoalRole != null && varianceGoalRole.Count() > 0)
			{
				foreach(var seg in varianceGoalRole)
				{
					// Each VAR gets a leading carriage return, written after the child group, the
					// order the parser expects.
					tmp.Append(fldTerminator);
					tmp.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				result.Append(tmp);
				tmp = new StringBuilder();
			}
			return result.ToString();
		}

	}   // End of Structure CQU_I19_GOAL_ROLE_GOAL

} // End of namespace
