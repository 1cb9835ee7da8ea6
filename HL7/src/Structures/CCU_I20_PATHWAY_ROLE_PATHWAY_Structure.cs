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
	/// Structure CCU_I20_PATHWAY_ROLE_PATHWAY (an element of message CCU_I20). <para></para>
	/// Comprised of: 
	/// VAR_Segment []variancePathwayRole <para/>
	/// CCU_I20_PATHWAY_ROLE_PATHWAY_ROLE_PATHWAY_OBJECT_Structure rolePathwayObject <para/>
	/// 
	/// </summary>
	public class CCU_I20_PATHWAY_ROLE_PATHWAY_Structure : Structure 
	{
		private VAR_Segment[] _variancePathwayRole;
		private CCU_I20_PATHWAY_ROLE_PATHWAY_ROLE_PATHWAY_OBJECT_Structure _rolePathwayObject;

		public VAR_Segment[] variancePathwayRole { get { return this._variancePathwayRole; } set { this._variancePathwayRole = value; } }

		public CCU_I20_PATHWAY_ROLE_PATHWAY_ROLE_PATHWAY_OBJECT_Structure rolePathwayObject { get { return this._rolePathwayObject; } set { this._rolePathwayObject = value; } }

		///<summary>
		///	Constructor
		///</summary>
		public CCU_I20_PATHWAY_ROLE_PATHWAY_Structure(): base()
		{
		}

		///<summary>
		///	Constructor with string segment parsing
		///</summary>
		public CCU_I20_PATHWAY_ROLE_PATHWAY_Structure(string[] segments)
        {
			StructureParser(segments, '|', new char[]{'^', '~', '\\', '&'});
		}

		///<summary>
		///	Constructor with string segment parsing given seperator(s)
		///</summary>
		public CCU_I20_PATHWAY_ROLE_PATHWAY_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
			StructureParser(segments, fieldSeperator, encodingChars);
		}

		///<summary>
		///	parser for the CCU_I20_PATHWAY_ROLE_PATHWAY_Structure using seperator parameters
		///</summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
			int i = 0;
			// The first tag is read unguarded; an empty array or a segment under three characters
			// throws here.
			string strSeg = segments[i].Substring(0,3);
			List<VAR_Segment> varVAR_Segment = new List<VAR_Segment>();

			//	"CCU_I20_PATHWAY_ROLE_PATHWAY_ROLE_PATHWAY_OBJECT_Structure" - optional
			if (HL7.Structures.CCU_I20_PATHWAY_ROLE_PATHWAY_ROLE_PATHWAY_OBJECT_Structure.Contains(strSeg))
			{
				List<string> segs = new List<string>();
				while (HL7.Structures.CCU_I20_PATHWAY_ROLE_PATHWAY_ROLE_PATHWAY_OBJECT_Structure.Contains(strSeg))
				{
					segs.Add(segments[i++]);
					if (i < segments.Length)
					{
						strSeg = segments[i].Substring(0,3);
					}
					else
					{
						strSeg = "";
						// The break together with the empty tag keeps the VAR loop from indexing
						// past the end of the array.
						break;
					}
				}
				rolePathwayObject = new HL7.Structures.CCU_I20_PATHWAY_ROLE_PATHWAY_ROLE_PATHWAY_OBJECT_Structure(segs.ToArray(), fieldSeperator, encodingChars);
			}

			//	"VAR" - optional - repeating - must be the last element
			while (strSeg == "VAR")
			{
				varVAR_Segment.Add (new HL7.Segments.VAR_Segment(segments[i++], fieldSeperator, encodingChars));
				strSeg = (i < segments.Length) ? segments[i].Substring(0,3) : "";
			}
			// variancePathwayRole is always an array after parsing, empty when no VAR followed.
			variancePathwayRole = varVAR_Segment.ToArray();

		}	//	end parser

		///<summary>
		///	Contains Method
		///</summary>
		public static bool Contains(string str)
		{
			if (str == "VAR")	//	variancePathwayRole' of type 'VAR_Segment'
			{
				return true;
			}
			else if (HL7.Structures.CCU_I20_PATHWAY_ROLE_PATHWAY_ROLE_PATHWAY_OBJECT_Structure.Contains(str))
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
			if (HL7.Structures.CCU_I20_PATHWAY_ROLE_PATHWAY_ROLE_PATHWAY_OBJECT_Structure.StartOfStructure(str))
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

			if (rolePathwayObject != null)
			{
				// The child group supplies its own terminators.
				result.Append(rolePathwayObject.ToString(fieldSeperator, encodingChars));
			}
	 		if (variancePathwayRole != null && variancePathwayRole.Count() > 0)
			{
				foreach(var seg in variancePathwayRole)
				{
					// Each VAR is prefixed with a carriage return; for two VARs after the child
					// text the output ends CR VAR CR VAR.
					tmp.Append(fldTerminator);
					tmp.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				result.Append(tmp);
				tmp = new StringBuilder();
			}
			return result.ToString();
		}

	}   // End of Structure CCU_I20_PATHWAY_ROLE_PATHWAY

} // End of namespace
