#pragma warning disable 1591
namespace HL7.Structures
{
	using System;
	using System.Linq;
	using HL7.Segments;

	/// <summary>
	/// Represents the RQI_I01_GUARANTOR_INSURANCE_Structure structure.
	/// </summary>
	public class RQI_I01_GUARANTOR_INSURANCE_Structure : Structure
	{
		/// <summary>
		/// Gets/Sets the Guarantor structure.
		/// </summary>
		private GT1_Segment[] _Guarantor;
		
		/// <summary>
		/// Gets/Sets the Insurance structure.
		/// </summary>
		private RQI_I01_GUARANTOR_INSURANCE_INSURANCE_Structure[] _Insurance;
		
		/// <summary>
		/// Gets/Sets the Guarantor Structure.
		/// </summary>
		public GT1_Segment[] guarantor
		{
			get { return _Guarantor; }
			set { _Guarantor = value;}
		}
		
		/// <summary>
		/// Gets/Sets the Insurance Structure.
		/// </summary>
		public RQI_I01_GUARANTOR_INSURANCE_INSURANCE_Structure[] insurance
		{
			get { return _Insurance; }
			set { _Insurance = value;}
		}
		
		/// <summary>
		/// Initializes a new instance of the RQI_I01_GUARANTOR_INSURANCE_Structure class.
		/// </summary>
		public RQI_I01_GUARANTOR_INSURANCE_Structure() : base() {}
		
		/// <summary>
		/// Initializes a new instance of the RQI_I01_GUARANTOR_INSURANCE_Structure class.
		/// </summary>
		/// <param name="segments">The array of all the report segments and their data.</param>
		public RQI_I01_GUARANTOR_INSURANCE_Structure(string[] segments) : base()
		{
			StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'});
		}
		
		/// <summary>
		/// Same as the single-argument constructor, but uses the message's own separator and
		/// encoding characters.
		/// </summary>
		public RQI_I01_GUARANTOR_INSURANCE_Structure(string[] segments, char fieldSeperator, char[] encodingChars) : base()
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
			// GT1 segments are read first, then the insurance groups. The first segment needs at
			// least three characters.
			int i = 0;
			string segmentName = segments[i].Substring(0,3);
			var gT1 = new System.Collections.Generic.List<GT1_Segment>();
			var insurance = new System.Collections.Generic.List<RQI_I01_GUARANTOR_INSURANCE_INSURANCE_Structure>();
			
			// There may be zero or more GT1 segments. A GT1 that comes after insurance segments is
			// not read by this group.
			while (segmentName == "GT1")
			{
				gT1.Add(new GT1_Segment(segments[i++], fieldSeperator, encodingChars));
				segmentName = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			
			// The remaining member segments are split into insurance groups. A new group starts
			// each time an insurance start segment shows up while lines are already buffered.
			if (RQI_I01_GUARANTOR_INSURANCE_INSURANCE_Structure.Contains(segmentName))
			{
				System.Collections.Generic.List<string> tempInsurance = new System.Collections.Generic.List<string>();
				while (RQI_I01_GUARANTOR_INSURANCE_INSURANCE_Structure.Contains(segmentName))
				{
					// The Count check keeps the first start segment from closing an empty buffer.
					if (RQI_I01_GUARANTOR_INSURANCE_INSURANCE_Structure.StartOfStructure(segmentName) && tempInsurance.Count > 0)
					{
						insurance.Add(new RQI_I01_GUARANTOR_INSURANCE_INSURANCE_Structure(tempInsurance.ToArray(), fieldSeperator, encodingChars));
						tempInsurance = new System.Collections.Generic.List<string>();
					}
					
					tempInsurance.Add(segments[i++]);
					// At the end of the array the loop breaks with "" instead of reading past the
					// last index.
					if (i < segments.Length) segmentName = segments[i].Substring(0,3);
					else
					{
						segmentName = "";
						break;
					}
				}
				// The last buffered insurance group is always added, and it holds at least one
				// segment.
				insurance.Add(new RQI_I01_GUARANTOR_INSURANCE_INSURANCE_Structure(tempInsurance.ToArray(), fieldSeperator, encodingChars));
			}
			guarantor = gT1.ToArray();
			// "this." is needed because the local list named insurance hides the property.
			this.insurance = insurance.ToArray();
		}
		
		/// <summary>
		/// Returns whether the structure contains a specific segment.
		/// </summary>
		/// <param name="str">The segment to check for in the structure.</param>
		/// <returns>A bool value indicating whether the structure contains the segment.</returns>
		public static bool Contains(string str)
		{
			if (str == "GT1") return true;
			else if (RQI_I01_GUARANTOR_INSURANCE_INSURANCE_Structure.Contains(str)) return true;
			else return false;
		}
		
		/// <summary>
		/// Returns whether the group has started.
		/// </summary>
		/// <param name="str">The current segment being checked against in the message.</param>
		/// <returns>A bool value indicating whether it's the start segment for the group.</returns>
		public static bool StartOfStructure(string str)
		{
			// The group can start with either GT1 or an insurance start segment, because GT1 is
			// optional.
			if (str == "GT1") return true;
			else if (RQI_I01_GUARANTOR_INSURANCE_INSURANCE_Structure.StartOfStructure(str)) return true;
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
			
			if (guarantor != null && guarantor.Count() != 0)
			{
				foreach (GT1_Segment item in guarantor)
				{
					collections.Append(cr);
					collections.Append(item.ToString(fieldSeperator, encodingChars));
				}
				results.Append(collections);
				collections = new System.Text.StringBuilder();
			}
			if (insurance != null && insurance.Count() != 0)
			{
				foreach (RQI_I01_GUARANTOR_INSURANCE_INSURANCE_Structure item in insurance)
				{
					// There is no CR here, because each insurance group writes its own leading CR
					// before each of its segments.
					collections.Append(item.ToString(fieldSeperator, encodingChars));
				}
				results.Append(collections);
				collections = new System.Text.StringBuilder();
			}
			return results.ToString();
		}
	}
}
