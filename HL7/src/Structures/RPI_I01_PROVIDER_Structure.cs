/*
 * Parses a provider group from HL7 segment lines: one PRD segment followed by any number of CTD
 * contact segments. Parser advances a single index through the array by each line's
 * three-character tag and gathers the CTD lines into a list, which becomes the contactData array.
 * StructureToString writes PRD and each contact back, each with '\r' before it. Contains and
 * StartOfStructure report the two tags this group accepts and that PRD opens it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
	public class RPI_I01_PROVIDER_Structure : Structure
	{
		private HL7.Segments.PRD_Segment _providerData;
		private HL7.Segments.CTD_Segment[] _contactData;
		
		public HL7.Segments.PRD_Segment providerData { get { return _providerData;} set{ _providerData=value; } }
		public HL7.Segments.CTD_Segment[] contactData { get { return _contactData;} set{ _contactData=value; } }
		

		public RPI_I01_PROVIDER_Structure() : base(){}
		
		/// <summary>
		/// Applies the standard HL7 delimiters: '|' for fields and '^', '~', '\\', '&amp;' as
		/// encoding characters.
		/// </summary>
		public RPI_I01_PROVIDER_Structure(string[] segments) : this(segments, '|', new char[]{'^','~','\\','&'}) {}
		public RPI_I01_PROVIDER_Structure(string[] segments, char fieldSeperator, char[] encodingChars) : base() { StructureParser(segments, fieldSeperator, encodingChars); 
		}
		
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) 
		{
			int currentSegment = 0;
			// An empty array, or a first line with fewer than three characters, throws here.
			string nextLine = segments[currentSegment].Substring(0,3);
			// Converted to contactData at the end, so contactData is an empty array, not null,
			// when no CTD follows.
			List<CTD_Segment> rPI_I01_PROVIDEList1 = new List<CTD_Segment>();
			// Start at Position 0
			if (nextLine == "PRD") 
			{
				providerData = new HL7.Segments.PRD_Segment(segments[currentSegment++], fieldSeperator, encodingChars);
				nextLine = currentSegment < segments.Length ? segments[currentSegment].Substring(0,3) : "";
			}
			// Parse Repeatable Structures
			while (nextLine == "CTD") 
			{
				rPI_I01_PROVIDEList1.Add(new HL7.Segments.CTD_Segment(segments[currentSegment++], fieldSeperator, encodingChars));
				// The empty string at the end of the array stops the loop without reading past it.
				nextLine = currentSegment < segments.Length ? segments[currentSegment].Substring(0,3) : "";
			}
			// The CTD loop runs even when no PRD came first, so a slice that starts with CTD still
			// fills contactData.
			contactData = rPI_I01_PROVIDEList1.ToArray();
		}
		
		public static bool Contains(string str)
		{
			if (str == "PRD") 
			{
				return true;
			}
			else if (str == "CTD") 
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// A CTD on its own never opens a new provider group.
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			if (str == "PRD") 
			{
				return true;
			}
			return false;
		}
		
		protected override string StructureToString(char fieldSeperator, char[] encodingChars) 
		{
			StringBuilder out1 = new StringBuilder();
			StringBuilder line = new StringBuilder();
			// For a PRD with two contacts the output is "\rPRD...\rCTD...\rCTD...". Null or empty
			// contactData adds nothing.
			char lastTerminater = '\r';
			if (providerData != null) 
			{
				out1.Append(lastTerminater + providerData.ToString(fieldSeperator, encodingChars));
			}
			if (contactData != null && contactData.Count() != 0) 
			{
				foreach(CTD_Segment sub in contactData) 
				{
					line.Append(lastTerminater);
					line.Append(sub.ToString(fieldSeperator, encodingChars));
				}
				out1.Append(line);
				line = new StringBuilder();
			}
			return out1.ToString();
		}
	}
}
