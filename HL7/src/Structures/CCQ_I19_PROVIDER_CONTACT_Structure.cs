namespace HL7.Structures
{
	#region Using Directives

	using System;
	using System.Collections.Generic;
	using System.Text;
	using System.Linq;
	using System.Text.RegularExpressions;
	using HL7;
	using HL7.DataTypes;
	using HL7.Segments;

	#endregion

	/// <summary>
	/// <p>Group Name: PROVIDER_CONTACT</p> 	 
	/// <p>Parent Structure: CCQ_I19</p> 	
	/// </summary> 	
	public class CCQ_I19_PROVIDER_CONTACT_Structure : Structure
	{
		private PRD_Segment _providerData;
		private CTD_Segment[] _contactData;

		public PRD_Segment providerData
		{
			get { return _providerData; }
			set { _providerData = value; }
		}

		public CTD_Segment[] contactData
		{
			get { return _contactData; }
			set { _contactData = value; }
		}
		
	
		#region Constructors

		public CCQ_I19_PROVIDER_CONTACT_Structure()
		{ }
		
		public CCQ_I19_PROVIDER_CONTACT_Structure(string[] segments)
		{
			this.StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		
		public CCQ_I19_PROVIDER_CONTACT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			this.StructureParser(segments, fieldSeperator, encodingChars);
		}
		#endregion
		
		/// <summary>
		/// Read a string to populate the class object structure.
		/// </summary>
		/// <param name="segments">String of the segments for parsing.</param>
		/// <param name="fieldSeperator">Field seperator.</param>
		/// <param name="encodingChars">Encoding chars array.</param>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int segmentPosition = 0;
			// The segment name is the first three characters of the first string, so the array
			// must not be empty.
			string segmentName = segments[segmentPosition].Substring(0,3);
			List<CTD_Segment> contactData_LIST = new List<CTD_Segment>();
			// PRD is optional; if it is missing, parsing can still begin directly with CTD
			// repeats.
			if (segmentName == "PRD")
			{
				this.providerData = new PRD_Segment(segments[segmentPosition++], fieldSeperator, encodingChars);
				segmentName = (segmentPosition < segments.Length) ? segments[segmentPosition].Substring(0,3) : "";
			}
			// Only a contiguous run of CTD segments is collected; anything after it is ignored.
			while (segmentName == "CTD")
			{
				contactData_LIST.Add(new CTD_Segment(segments[segmentPosition++], fieldSeperator, encodingChars));
				segmentName = (segmentPosition < segments.Length) ? segments[segmentPosition].Substring(0,3) : "";
			}
			// The array is empty rather than null when no CTD was found.
			this.contactData = contactData_LIST.ToArray();
		}
		
		/// <summary>
		/// Confirms if a segment is contained in this structure.
		/// </summary>
		/// <param name="str">Segment name.</param>
		public static bool Contains(string str)
		{
			if (str == "PRD")
				return true;
			if (str == "CTD")
				return true;
			return false;
		}

		/// <summary>
		/// Confirms if a segment is the first segment of the current structure.
		/// </summary>
		/// <param name="str">Segment name.</param>
		public static bool StartOfStructure(string str)
		{
			if (str == "PRD")
				return true;
			return false;
		}
		
		/// <summary>
		/// Converts the structure to string.
		/// </summary>
		/// <param name="fieldSeperator">FiledSeperator.</param>
		/// <param name="encodingChars">Encoding chars.</param>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder structureFinalString = new StringBuilder();
			StringBuilder sbRepeats = new StringBuilder();
			char lineEnd = '\r';
			if (this.providerData != null)
			{
				structureFinalString.Append(lineEnd + this.providerData.ToString(fieldSeperator, encodingChars));
			}
			// CTD segments are written in stored order after PRD, each with a leading carriage
			// return.
			if (this.contactData != null && this.contactData.Count() > 0)
			{
				foreach (CTD_Segment item in this.contactData)
				{
					sbRepeats.Append(lineEnd);
					sbRepeats.Append(item.ToString(fieldSeperator, encodingChars));
				}
				structureFinalString.Append(sbRepeats);
				sbRepeats = new StringBuilder();
			}
			return structureFinalString.ToString();
		}
	}
}
