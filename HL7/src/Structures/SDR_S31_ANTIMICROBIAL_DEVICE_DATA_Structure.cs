#pragma warning disable 1591
namespace HL7.Structures
{
	using System;
	using System.Linq;
	using HL7.Segments;

	/// <summary>
	/// Represents the SDR_S31_ANTIMICROBIAL_DEVICE_DATA_Structure structure.
	/// </summary>
	public class SDR_S31_ANTIMICROBIAL_DEVICE_DATA_Structure : Structure
	{
		/// <summary>
		/// Gets/Sets the SterilizationDevice structure.
		/// </summary>
		private SDD_Segment _SterilizationDevice;
		
		/// <summary>
		/// Gets/Sets the SterilizationCycle structure.
		/// </summary>
		private SCD_Segment[] _SterilizationCycle;
		
		/// <summary>
		/// Gets/Sets the SterilizationDevice Structure.
		/// </summary>
		public SDD_Segment sterilizationDevice
		{
			get { return _SterilizationDevice; }
			set { _SterilizationDevice = value;}
		}
		
		/// <summary>
		/// Gets/Sets the SterilizationCycle Structure.
		/// </summary>
		public SCD_Segment[] sterilizationCycle
		{
			get { return _SterilizationCycle; }
			set { _SterilizationCycle = value;}
		}
		
		/// <summary>
		/// Initializes a new instance of the SDR_S31_ANTIMICROBIAL_DEVICE_DATA_Structure class.
		/// </summary>
		public SDR_S31_ANTIMICROBIAL_DEVICE_DATA_Structure() : base() {}
		
		/// <summary>
		/// Initializes a new instance of the SDR_S31_ANTIMICROBIAL_DEVICE_DATA_Structure class.
		/// </summary>
		/// <param name="segments">The array of all the report segments and their data.</param>
		public SDR_S31_ANTIMICROBIAL_DEVICE_DATA_Structure(string[] segments) : base()
		{
			StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'});
		}
		
		/// <summary>
		/// Same as the single-argument constructor, but uses the separator and encoding characters
		/// of the message being read instead of the default '|' and "^~\&amp;".
		/// </summary>
		public SDR_S31_ANTIMICROBIAL_DEVICE_DATA_Structure(string[] segments, char fieldSeperator, char[] encodingChars) : base()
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
			// Segments are consumed in order from index 0, and each step only looks at the next
			// unread one. The first segment must be at least three characters long, or Substring
			// throws.
			int i = 0;
			string segmentName = segments[i].Substring(0,3);
			var sCD = new System.Collections.Generic.List<SCD_Segment>();
			
			// SDD is optional. If the first segment is not SDD, the device stays null and parsing
			// goes straight to the cycle check.
			if (segmentName == "SDD")
			{
				sterilizationDevice = new SDD_Segment(segments[i++], fieldSeperator, encodingChars);
				// When the array is used up, the name becomes "" so that no later comparison can
				// match. Reading past the end would throw.
				segmentName = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			
			// This loop collects every consecutive SCD. It stops at the first segment with a
			// different name, and any segments after that one are left unread by this group.
			while (segmentName == "SCD")
			{
				sCD.Add(new SCD_Segment(segments[i++], fieldSeperator, encodingChars));
				segmentName = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			// The cycle array is always set, and is empty rather than null when no SCD follows.
			sterilizationCycle = sCD.ToArray();
		}
		
		/// <summary>
		/// Returns whether the structure contains a specific segment.
		/// </summary>
		/// <param name="str">The segment to check for in the structure.</param>
		/// <returns>A bool value indicating whether the structure contains the segment.</returns>
		public static bool Contains(string str)
		{
			// Both member segments count here, so a caller can keep feeding SCD lines to this
			// group after its SDD.
			if (str == "SDD") return true;
			else if (str == "SCD") return true;
			else return false;
		}
		
		/// <summary>
		/// Returns whether the group has started.
		/// </summary>
		/// <param name="str">The current segment being checked against in the message.</param>
		/// <returns>A bool value indicating whether it's the start segment for the group.</returns>
		public static bool StartOfStructure(string str)
		{
			// Only SDD opens a new group. An SCD that comes after another SCD stays in the current
			// group.
			if (str == "SDD") return true;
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
			// Every segment is written with a carriage return in front of it, not after it, so the
			// result starts with CR whenever the group is not empty.
			char cr = (char)HL7Constants.ASCII_CR;
			
			if (sterilizationDevice != null) results.Append(cr + sterilizationDevice.ToString(fieldSeperator, encodingChars));
			// A null or empty cycle array writes nothing, which makes a group without cycles print
			// the same as the device segment alone.
			if (sterilizationCycle != null && sterilizationCycle.Count() != 0)
			{
				foreach (SCD_Segment item in sterilizationCycle)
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
