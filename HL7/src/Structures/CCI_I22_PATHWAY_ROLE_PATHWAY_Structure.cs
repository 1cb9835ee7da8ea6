/*
 * Parses and rebuilds one pathway role group: a run of segments accepted by the nested pathway
 * role-object structure, then zero or more VAR segments. Parser moves through the given segment
 * strings with a single index, first collecting the object's run and building that structure, then
 * wrapping each following VAR. Contains and StartOfStructure let an enclosing parser decide which
 * segments belong here and where the next group begins. StructureToString emits the object, then
 * the VARs.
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
    /// CCI_I22_PATHWAY_ROLE_PATHWAY_ROLE_PATHWAY_OBJECT
    /// [ { VAR } ]
    /// 
	public class CCI_I22_PATHWAY_ROLE_PATHWAY_Structure : Structure
	{
        /// <summary>
        /// Set to an array only by Parser, so it is null on an unparsed instance and empty when no
        /// VAR was present.
        /// </summary>
        public VAR_Segment[] variancePathwayRole { get; set; }
        public CCI_I22_PATHWAY_ROLE_PATHWAY_ROLE_PATHWAY_OBJECT_Structure rolePathwayObject { get; set; }

		/// Constructors
        public CCI_I22_PATHWAY_ROLE_PATHWAY_Structure() { }
		/// <summary>
		/// Falls back to the usual HL7 field separator and encoding characters when the caller has
		/// none from an MSH segment.
		/// </summary>
		public CCI_I22_PATHWAY_ROLE_PATHWAY_Structure(string[] segments)
		{
			StructureParser(segments,'|', new char[] { '^', '~', '\\', '&' });
		}
		public CCI_I22_PATHWAY_ROLE_PATHWAY_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments,fieldSeperator, encodingChars);
		}

		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
	    {
	        /// Start Parsing
	        int i = 0;

			// Throws if the array is empty or a segment has fewer than three characters.
			string segmentName = segments[i].Substring(0, 3);
			List<VAR_Segment> variancePathwayRole_list = new List<VAR_Segment>();
			// If the first segment is not accepted by the object structure, rolePathwayObject
			// stays null and parsing goes straight to the VAR loop.
			if (CCI_I22_PATHWAY_ROLE_PATHWAY_ROLE_PATHWAY_OBJECT_Structure.Contains(segmentName))
			{
				List<string> temp = new List<string>();
				while (CCI_I22_PATHWAY_ROLE_PATHWAY_ROLE_PATHWAY_OBJECT_Structure.Contains(segmentName))
				{
					temp.Add(segments[i++]);
					if (i < segments.Length) segmentName = segments[i].Substring(0, 3); else { segmentName = ""; break; }
				}
				rolePathwayObject = new CCI_I22_PATHWAY_ROLE_PATHWAY_ROLE_PATHWAY_OBJECT_Structure(temp.ToArray(),fieldSeperator,encodingChars);
			}
			// Stops at the first non-VAR name or at the empty name set at end of input. Later
			// segments are silently ignored.
			while (segmentName == "VAR")
			{
				variancePathwayRole_list.Add(new VAR_Segment(segments[i++],fieldSeperator,encodingChars));
				segmentName = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}
			variancePathwayRole = variancePathwayRole_list.ToArray();
		}

		public static bool Contains(string str)
		{
			switch (str)
			{
			  case "VAR":
				  return true;
			  default:
				  if (CCI_I22_PATHWAY_ROLE_PATHWAY_ROLE_PATHWAY_OBJECT_Structure.Contains(str))
					  return true;
				  else
					  return false;
			}
		}

        /// <summary>
        /// A VAR cannot open a group; only a segment that starts the object structure can.
        /// </summary>
        public static bool StartOfStructure(string str) 
        {
            if (CCI_I22_PATHWAY_ROLE_PATHWAY_ROLE_PATHWAY_OBJECT_Structure.StartOfStructure(str))
                return true;
            else
                return false;
        }

		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder buffer = new StringBuilder();
			StringBuilder repeatBuffer = new StringBuilder();
			char lineSeperator = (char)HL7Constants.ASCII_CR;

			if (rolePathwayObject != null)
				buffer.Append(rolePathwayObject.ToString(fieldSeperator, encodingChars));
			// Each VAR is written with a carriage return before it. The object's text goes in as
			// returned by its own ToString.
			if (variancePathwayRole != null && variancePathwayRole.Count() != 0)
			{
				foreach (VAR_Segment segment in variancePathwayRole)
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
