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
	/// Structure CCU_I20_PROBLEM_ROLE_PROBLEM (an element of message CCU_I20). <para></para>
	/// Comprised of: 
	/// VAR_Segment []varianceProblemRole <para/>
	/// CCU_I20_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT_Structure roleProblemObject <para/>
	/// 
	/// </summary>
	public class CCU_I20_PROBLEM_ROLE_PROBLEM_Structure : Structure 
	{
		private VAR_Segment[] _varianceProblemRole;
		private CCU_I20_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT_Structure _roleProblemObject;

		public VAR_Segment[] varianceProblemRole { get { return this._varianceProblemRole; } set { this._varianceProblemRole = value; } }

		public CCU_I20_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT_Structure roleProblemObject { get { return this._roleProblemObject; } set { this._roleProblemObject = value; } }

		///<summary>
		///	Constructor
		///</summary>
		public CCU_I20_PROBLEM_ROLE_PROBLEM_Structure(): base()
		{
		}

		///<summary>
		///	Constructor with string segment parsing
		///</summary>
		public CCU_I20_PROBLEM_ROLE_PROBLEM_Structure(string[] segments)
        {
			StructureParser(segments, '|', new char[]{'^', '~', '\\', '&'});
		}

		///<summary>
		///	Constructor with string segment parsing given seperator(s)
		///</summary>
		public CCU_I20_PROBLEM_ROLE_PROBLEM_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
			StructureParser(segments, fieldSeperator, encodingChars);
		}

		///<summary>
		///	parser for the CCU_I20_PROBLEM_ROLE_PROBLEM_Structure using seperator parameters
		///</summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
			int i = 0;
			// The first tag is read unguarded; an empty array or a segment under three characters
			// throws here.
			string strSeg = segments[i].Substring(0,3);
			List<VAR_Segment> varVAR_Segment = new List<VAR_Segment>();

			//	"CCU_I20_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT_Structure" - optional
			if (HL7.Structures.CCU_I20_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT_Structure.Contains(strSeg))
			{
				List<string> segs = new List<string>();
				while (HL7.Structures.CCU_I20_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT_Structure.Contains(strSeg))
				{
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
				// Only the segments gathered above are passed on; the child sees none of the VARs
				// that follow.
				roleProblemObject = new HL7.Structures.CCU_I20_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT_Structure(segs.ToArray(), fieldSeperator, encodingChars);
			}

			//	"VAR" - optional - repeating - must be the last element
			while (strSeg == "VAR")
			{
				varVAR_Segment.Add (new HL7.Segments.VAR_Segment(segments[i++], fieldSeperator, encodingChars));
				strSeg = (i < segments.Length) ? segments[i].Substring(0,3) : "";
			}
			// varianceProblemRole is always an array after parsing, empty when no VAR followed.
			varianceProblemRole = varVAR_Segment.ToArray();

		}	//	end parser

		///<summary>
		///	Contains Method
		///</summary>
		public static bool Contains(string str)
		{
			if (str == "VAR")	//	varianceProblemRole' of type 'VAR_Segment'
			{
				return true;
			}
			else if (HL7.Structures.CCU_I20_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT_Structure.Contains(str))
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
			// Start is decided by the child object group alone, since VAR may not open this group.
			if (HL7.Structures.CCU_I20_PROBLEM_ROLE_PROBLEM_ROLE_PROBLEM_OBJECT_Structure.StartOfStructure(str))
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

			if (roleProblemObject != null)
			{
				// The child group supplies its own terminators.
				result.Append(roleProblemObject.ToString(fieldSeperator, encodingChars));
			}
	 		if (varianceProblemRole != null && varianceProblemRole.Count() > 0)
			{
				foreach(var seg in varianceProblemRole)
				{
					// Each VAR is prefixed with a carriage return, matching the segment form the
					// child group writes.
					tmp.Append(fldTerminator);
					tmp.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				result.Append(tmp);
				tmp = new StringBuilder();
			}
			return result.ToString();
		}

	}   // End of Structure CCU_I20_PROBLEM_ROLE_PROBLEM

} // End of namespace
