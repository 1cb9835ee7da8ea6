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
	/// Structure CQU_I19_PROVIDER_CONTACT (an element of message CQU_I19). <para></para>
	/// Comprised of: 
	/// PRD_Segment providerData <para/>
	/// CTD_Segment []contactData <para/>
	/// 
	/// </summary>
	public class CQU_I19_PROVIDER_CONTACT_Structure : Structure 
	{
		private PRD_Segment _providerData;
		private CTD_Segment[] _contactData;

		public PRD_Segment providerData { get { return this._providerData; } set { this._providerData = value; } }

		public CTD_Segment[] contactData { get { return this._contactData; } set { this._contactData = value; } }

		///<summary>
		///	Constructor
		///</summary>
		public CQU_I19_PROVIDER_CONTACT_Structure(): base()
		{
		}

		///<summary>
		///	Constructor with string segment parsing
		///</summary>
		public CQU_I19_PROVIDER_CONTACT_Structure(string[] segments)
        {
			StructureParser(segments, '|', new char[]{'^', '~', '\\', '&'});
		}

		///<summary>
		///	Constructor with string segment parsing given seperator(s)
		///</summary>
		public CQU_I19_PROVIDER_CONTACT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
			StructureParser(segments, fieldSeperator, encodingChars);
		}

		///<summary>
		///	parser for the CQU_I19_PROVIDER_CONTACT_Structure using seperator parameters
		///</summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
			int i = 0;
			// The first tag is read unguarded; an empty array or a segment under three characters
			// throws here.
			string strSeg = segments[i].Substring(0,3);
			List<CTD_Segment> varCTD_Segment = new List<CTD_Segment>();

			//	"PRD" - not optional
			if (strSeg == "PRD")
			{
				providerData = new HL7.Segments.PRD_Segment(segments[i++], fieldSeperator, encodingChars);
				// A missing PRD is not an error: the field stays null and parsing moves on to CTD.
				strSeg = (i < segments.Length) ? segments[i].Substring(0,3) : "";
			}

			//	"CTD" - optional - repeating - must be the last element
			while (strSeg == "CTD")
			{
				varCTD_Segment.Add (new HL7.Segments.CTD_Segment(segments[i++], fieldSeperator, encodingChars));
				strSeg = (i < segments.Length) ? segments[i].Substring(0,3) : "";
			}
			// contactData is always an array after parsing, empty when no CTD was present, never
			// null.
			contactData = varCTD_Segment.ToArray();

		}	//	end parser

		///<summary>
		///	Contains Method
		///</summary>
		public static bool Contains(string str)
		{
			if (str == "PRD")	//	providerData' of type 'PRD_Segment'
			{
				return true;
			}
			else if (str == "CTD")	//	contactData' of type 'CTD_Segment'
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
			if (str == "PRD")	//	'PRD_Segment providerData'
			{
				return true;
			}
			else
            {
				//	failed - start of structure not found
				//	error one or more elements is not optional
				//	CTD_Segment cannot be the first element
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

			if (providerData != null)
			{
				result.Append(fldTerminator + providerData.ToString(fieldSeperator, encodingChars));
			}
	 		// An empty array writes nothing, the same output as null.
	 		if (contactData != null && contactData.Count() > 0)
			{
				foreach(var seg in contactData)
				{
					// Every CTD gets its own leading carriage return; for two contacts the text is
					// CR PRD CR CTD CR CTD.
					tmp.Append(fldTerminator);
					tmp.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				result.Append(tmp);
				tmp = new StringBuilder();
			}
			return result.ToString();
		}

	}   // End of Structure CQU_I19_PROVIDER_CONTACT

} // End of namespace
