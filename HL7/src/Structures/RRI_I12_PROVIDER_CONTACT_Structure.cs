#pragma warning disable 1591
namespace HL7.Structures
{
	using System;
	using System.Linq;
	using HL7.Segments;

	/// <summary>
	/// Represents the RRI_I12_PROVIDER_CONTACT_Structure structure.
	/// </summary>
	public class RRI_I12_PROVIDER_CONTACT_Structure : Structure
	{
		/// <summary>
		/// Gets/Sets the ProviderData structure.
		/// </summary>
		private PRD_Segment _ProviderData;
		
		/// <summary>
		/// Gets/Sets the ContactData structure.
		/// </summary>
		private CTD_Segment[] _ContactData;
		
		/// <summary>
		/// Gets/Sets the ProviderData Structure.
		/// </summary>
		public PRD_Segment providerData
		{
			get { return _ProviderData; }
			set { _ProviderData = value;}
		}
		
		/// <summary>
		/// Gets/Sets the ContactData Structure.
		/// </summary>
		public CTD_Segment[] contactData
		{
			get { return _ContactData; }
			set { _ContactData = value;}
		}
		
		/// <summary>
		/// Initializes a new instance of the RRI_I12_PROVIDER_CONTACT_Structure class.
		/// </summary>
		public RRI_I12_PROVIDER_CONTACT_Structure() : base() {}
		
		/// <summary>
		/// Initializes a new instance of the RRI_I12_PROVIDER_CONTACT_Structure class.
		/// </summary>
		/// <param name="segments">The array of all the report segments and their data.</param>
		public RRI_I12_PROVIDER_CONTACT_Structure(string[] segments) : base()
		{
			StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'});
		}
		
		/// <summary>
		/// Same as the single-argument constructor, but uses the message's own separator and
		/// encoding characters.
		/// </summary>
		public RRI_I12_PROVIDER_CONTACT_Structure(string[] segments, char fieldSeperator, char[] encodingChars) : base()
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}
		
		/// <summary>
		/// Parses the structure.
		/// </summary>
		/// <param name="segments">The array of all the report segments and their data.</param>
		/// <param name="fieldSeperator">The field seperator for the report.</param>
		/// <param name="encodingChars">The array of encoding characters for the report.</param>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			// Parsing goes forward from index 0. The first segment must be at least three
			// characters long, or Substring throws.
			int i = 0;
			string segmentName = segments[i].Substring(0,3);
			var cTD = new System.Collections.Generic.List<CTD_Segment>();
			
			// PRD is optional. Without it, providerData stays null and only CTD segments are
			// looked for.
			if (segmentName == "PRD")
			{
				providerData = new PRD_Segment(segments[i++], fieldSeperator, encodingChars);
				// "" marks the end of the array, so the CTD loop cannot read past the last
				// segment.
				segmentName = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			
			// All consecutive CTD segments are collected. The first segment with any other name
			// ends the group.
			while (segmentName == "CTD")
			{
				cTD.Add(new CTD_Segment(segments[i++], fieldSeperator, encodingChars));
				segmentName = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			// contactData is always set after parsing, and is an empty array when no CTD follows.
			contactData = cTD.ToArray();
		}
		
		/// <summary>
		/// Returns whether the structure contains a specific segment.
		/// </summary>
		/// <param name="str">The segment to check for in the structure.</param>
		/// <returns>A bool value indicating whether the structure contains the segment.</returns>
		public static bool Contains(string str)
		{
			if (str == "PRD") return true;
			else if (str == "CTD") return true;
			else return false;
		}
		
		/// <summary>
		/// Returns whether the group has started.
		/// </summary>
		/// <param name="str">The current segment being checked against in the message.</param>
		/// <returns>A bool value indicating whether it's the start segment for the group.</returns>
		public static bool StartOfStructure(string str)
		{
			// Only PRD starts a new group. CTD segments always attach to the current one.
			if (str == "PRD") return true;
			else return false;
		}
		
		/// <summary>
		/// Turns the structure into a string.
		/// </summary>
		/// <param name="fieldSeperator">The characters used to seperate the segment fields.</param>
		/// <param name="encodingChars">The array of encoding characters for the report.</param>
		/// <returns>A string of all the field and component data in the structure.</returns>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			var results = new System.Text.StringBuilder();
			var collections = new System.Text.StringBuilder();
			char cr = (char)HL7Constants.ASCII_CR;
			
			// Each segment is written with a CR in front, so the text starts with CR when there is
			// anything to write.
			if (providerData != null) results.Append(cr + providerData.ToString(fieldSeperator, encodingChars));
			if (contactData != null && contactData.Count() != 0)
			{
				foreach (CTD_Segment item in contactData)
				{
					collections.Append(cr);
					collections.Append(item.ToString(fieldSeperator, encodingChars));
				}
				results.Append(collections);
				collections = new System.Text.StringBuilder();
			}
			return results.ToString();
		}
	}
}
