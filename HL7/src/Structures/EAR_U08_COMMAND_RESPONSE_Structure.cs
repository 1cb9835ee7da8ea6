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
	/// Structure EAR_U08_COMMAND_RESPONSE (an element of message EAR_U08). <para></para>
	/// Comprised of: 
	/// ECD_Segment equipmentCommandDetail <para/>
	/// ECR_Segment equipmentCommandResponse <para/>
	/// EAR_U08_COMMAND_RESPONSE_SPECIMEN_CONTAINER_Structure specimenContainer <para/>
	/// 
	/// </summary>
	public class EAR_U08_COMMAND_RESPONSE_Structure : Structure 
	{
		private ECD_Segment _equipmentCommandDetail;
		private ECR_Segment _equipmentCommandResponse;
		private EAR_U08_COMMAND_RESPONSE_SPECIMEN_CONTAINER_Structure _specimenContainer;

		public ECD_Segment equipmentCommandDetail { get { return this._equipmentCommandDetail; } set { this._equipmentCommandDetail = value; } }

		public ECR_Segment equipmentCommandResponse { get { return this._equipmentCommandResponse; } set { this._equipmentCommandResponse = value; } }

		public EAR_U08_COMMAND_RESPONSE_SPECIMEN_CONTAINER_Structure specimenContainer { get { return this._specimenContainer; } set { this._specimenContainer = value; } }

		///<summary>
		///	Constructor
		///</summary>
		public EAR_U08_COMMAND_RESPONSE_Structure(): base()
		{
		}

		///<summary>
		///	Constructor with string segment parsing
		///</summary>
		public EAR_U08_COMMAND_RESPONSE_Structure(string[] segments)
        {
			StructureParser(segments, '|', new char[]{'^', '~', '\\', '&'});
		}

		///<summary>
		///	Constructor with string segment parsing given seperator(s)
		///</summary>
		public EAR_U08_COMMAND_RESPONSE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
			StructureParser(segments, fieldSeperator, encodingChars);
		}

		///<summary>
		///	parser for the EAR_U08_COMMAND_RESPONSE_Structure using seperator parameters
		///</summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
			// Each step peeks at the three-letter tag in strSeg and only consumes a segment when
			// the tag matches, so segments must arrive in the order checked below.
			int i = 0;
			// Substring(0,3) throws on an empty array or on a first segment shorter than three
			// characters.
			string strSeg = segments[i].Substring(0,3);;

			//	"ECD" - not optional
			if (strSeg == "ECD")
			{
				equipmentCommandDetail = new HL7.Segments.ECD_Segment(segments[i++], fieldSeperator, encodingChars);
				// An empty tag past the end of the array makes every later check fail without
				// indexing out of range.
				strSeg = (i < segments.Length) ? segments[i].Substring(0,3) : "";
			}

			//	"EAR_U08_COMMAND_RESPONSE_SPECIMEN_CONTAINER_Structure" - optional
			if (HL7.Structures.EAR_U08_COMMAND_RESPONSE_SPECIMEN_CONTAINER_Structure.Contains(strSeg))
			{
				List<string> segs = new List<string>();
				// Every consecutive segment whose tag the child group recognises is handed to it
				// whole, so an ECR the child also claims would never reach the check below.
				while (HL7.Structures.EAR_U08_COMMAND_RESPONSE_SPECIMEN_CONTAINER_Structure.Contains(strSeg))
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
				// The child group is built only when at least one segment matched; otherwise
				// specimenContainer stays null.
				specimenContainer = new HL7.Structures.EAR_U08_COMMAND_RESPONSE_SPECIMEN_CONTAINER_Structure(segs.ToArray(), fieldSeperator, encodingChars);
			}

			//	"ECR" - optional
			if (strSeg == "ECR")
			{
				equipmentCommandResponse = new HL7.Segments.ECR_Segment(segments[i++], fieldSeperator, encodingChars);
				strSeg = (i < segments.Length) ? segments[i].Substring(0,3) : "";
			}

		}	//	end parser

		///<summary>
		///	Contains Method
		///</summary>
		public static bool Contains(string str)
		{
			if (str == "ECD")	//	equipmentCommandDetail' of type 'ECD_Segment'
			{
				return true;
			}
			else if (str == "ECR")	//	equipmentCommandResponse' of type 'ECR_Segment'
			{
				return true;
			}
			else if (HL7.Structures.EAR_U08_COMMAND_RESPONSE_SPECIMEN_CONTAINER_Structure.Contains(str))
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
			if (str == "ECD")	//	'ECD_Segment equipmentCommandDetail'
			{
				return true;
			}
			else
            {
				//	failed - start of structure not found
				//	error one or more elements is not optional
				//	EAR_U08_COMMAND_RESPONSE_SPECIMEN_CONTAINER_Structure cannot be the first element
				//	ECR_Segment cannot be the first element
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

			if (equipmentCommandDetail != null)
			{
				// Each segment is prefixed with a carriage return, so the text starts with a
				// terminator rather than ending with one.
				result.Append(fldTerminator + equipmentCommandDetail.ToString(fieldSeperator, encodingChars));
			}
	 		// The child group supplies its own terminators, so none is added here.
	 		if (specimenContainer != null)
			{
				// Written between ECD and ECR, which is not the order the properties are declared
				// in but is the order the parser reads them.
				result.Append(specimenContainer.ToString(fieldSeperator, encodingChars));
			}
			if (equipmentCommandResponse != null)
			{
				result.Append(fldTerminator + equipmentCommandResponse.ToString(fieldSeperator, encodingChars));
			}
			return result.ToString();
		}

	}   // End of Structure EAR_U08_COMMAND_RESPONSE

} // End of namespace
