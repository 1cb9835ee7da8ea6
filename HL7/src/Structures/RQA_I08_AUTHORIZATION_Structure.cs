/*
 * Holds one authorization group: an optional AUT segment followed by an optional CTD segment, each
 * read at most once. Parser takes them in that order by their three-letter ids, and
 * StructureToString writes them back in the same order with the ASCII_CR delimiter before each.
 * Contains accepts both ids, while StartOfStructure treats only AUT as the start of a group.
 */
namespace HL7.Structures
{
	#region RQA_I08_AUTHORIZATION_Structure
	
	public class RQA_I08_AUTHORIZATION_Structure : Structure
	{
		#region Constructors
		public RQA_I08_AUTHORIZATION_Structure()
		{
		}
		public RQA_I08_AUTHORIZATION_Structure(string[] segments)
		{
			StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'});
		}
		public RQA_I08_AUTHORIZATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments,fieldSeperator,encodingChars);
		}
		#endregion
		
		#region Fields
		private Segments.AUT_Segment _authorizationInformation;
		private Segments.CTD_Segment _contactData;
		#endregion
		
		#region Properties
		public Segments.AUT_Segment authorizationInformation
		{
			get{return _authorizationInformation;}
			set{_authorizationInformation = value;}
		}
		public Segments.CTD_Segment contactData
		{
			get{return _contactData;}
			set{_contactData = value;}
		}
		#endregion
		
		#region Parser
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int iCurrentSegment = 0;
			// The first segment must exist and be at least three characters long, or Substring
			// throws.
			string sCurrentSegment =    segments[iCurrentSegment].Substring(0,3);
			
			if (sCurrentSegment == "AUT")
			{
				this.authorizationInformation = new Segments.AUT_Segment(segments[iCurrentSegment++],fieldSeperator,encodingChars);
				sCurrentSegment = iCurrentSegment < segments.Length ? segments[iCurrentSegment].Substring(0,3) : "";
			}
			
			// CTD is tested whether or not an AUT was taken, so a lone CTD still parses; any
			// segment after the CTD is left unread.
			if (sCurrentSegment == "CTD")
			{
				this.contactData = new Segments.CTD_Segment(segments[iCurrentSegment++],fieldSeperator,encodingChars);
				sCurrentSegment = iCurrentSegment < segments.Length ? segments[iCurrentSegment].Substring(0,3) : "";
			}
		}
		#endregion
		
		#region Public Methods


		public static bool Contains(string str)
		{
			if (str == "AUT")
			{
				return true;
			}
			else if (str == "CTD")
			{
				return true;
			}
			return false;
		}

		public static bool StartOfStructure(string str)
		{
			// Only AUT opens a group, so a splitter that sees a CTD appends it to the group
			// already being collected.
			if (str == "AUT")
			{
				return true;
			}
			return false;
		}
		
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			System.Text.StringBuilder repeatingString = new System.Text.StringBuilder();
			System.Char segmentDelimiter = (char)HL7Constants.ASCII_CR;
			
			// If both segments are null, as after the parameterless constructor, the result is an
			// empty string.
			if (authorizationInformation != null)
			{
				sb.Append(segmentDelimiter + authorizationInformation.ToString(fieldSeperator, encodingChars));
			}
			
			if (contactData != null)
			{
				sb.Append(segmentDelimiter + contactData.ToString(fieldSeperator, encodingChars));
			}
			return sb.ToString();
		}
		#endregion
	}
	
	#endregion
}
