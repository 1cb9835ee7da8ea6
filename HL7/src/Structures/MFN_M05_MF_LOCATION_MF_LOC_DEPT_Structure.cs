/*
 * Parses and re-emits one HL7 group: an optional LDP segment, then any number of LCH segments,
 * then any number of LCC segments. Parser consumes them strictly in that order with one shared
 * index and stops at the first segment that does not fit the current step, leaving the rest
 * unread. Contains accepts all three IDs and StartOfStructure only LDP, which is how an enclosing
 * parser recognises where a repeated group begins. StructureToString writes the present parts back
 * in the same order.
 */
using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
namespace HL7.Structures
{
	public class MFN_M05_MF_LOCATION_MF_LOC_DEPT_Structure : Structure
	{
		private HL7.Segments.LDP_Segment _locationDepartment; public HL7.Segments.LDP_Segment locationDepartment {get { return _locationDepartment;} set { _locationDepartment = value;}}
		private HL7.Segments.LCH_Segment[] _locationCharacteristic; public HL7.Segments.LCH_Segment[] locationCharacteristic {get { return _locationCharacteristic;} set { _locationCharacteristic = value;}}
		private HL7.Segments.LCC_Segment[] _locationChargeCode; public HL7.Segments.LCC_Segment[] locationChargeCode {get { return _locationChargeCode;} set { _locationChargeCode = value;}}

		/// <summary>
		/// Leaves every member null; StructureToString skips null members, so an unparsed instance
		/// renders as an empty string.
		/// </summary>
		public MFN_M05_MF_LOCATION_MF_LOC_DEPT_Structure() {}
		public MFN_M05_MF_LOCATION_MF_LOC_DEPT_Structure(string[] segments) {StructureParser(segments, '|', new char[] { '^', '~', '\\', '&', });}
		public MFN_M05_MF_LOCATION_MF_LOC_DEPT_Structure(string[] segments, char fieldSeperator, char[] encodingChars) {StructureParser(segments, fieldSeperator, encodingChars);}
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int i = 0;
			// Reads the three-character segment ID; an empty array or a first segment under three
			// characters throws.
			string s = segments[i].Substring(0,3);
			List<HL7.Segments.LCH_Segment> _locationCharacteristic_tmp = new List<HL7.Segments.LCH_Segment>();
			List<HL7.Segments.LCC_Segment> _locationChargeCode_tmp = new List<HL7.Segments.LCC_Segment>();
			
			if (s == "LDP") 
			{
				locationDepartment = new HL7.Segments.LDP_Segment(segments[i++], fieldSeperator, encodingChars);
				s = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			// Repeats are collected only while contiguous: in LDP, LCH, LCC, LCH the second LCH
			// ends parsing and is not stored.
			while (s == "LCH") 
			{
				_locationCharacteristic_tmp.Add(new HL7.Segments.LCH_Segment(segments[i++], fieldSeperator, encodingChars));
				s = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			while (s == "LCC") 
			{
				_locationChargeCode_tmp.Add(new HL7.Segments.LCC_Segment(segments[i++], fieldSeperator, encodingChars));
				s = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			// Assigned even when empty, so after parsing neither array is null.
			locationCharacteristic = _locationCharacteristic_tmp.ToArray();
			locationChargeCode = _locationChargeCode_tmp.ToArray();
			
		}
		public static bool Contains(string str)
		{
			if (str == "LDP") return true;
			if (str == "LCH") return true;
			if (str == "LCC") return true;
			
			return false;
		}
		
		public static bool StartOfStructure(string str)
		{
			if (str == "LDP") return true;
			
			return false;
		}
		
		
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder sb = new StringBuilder();
			StringBuilder sb_tmp = new StringBuilder();
			var seg_delim = Convert.ToChar(HL7Constants.ASCII_CR);
			
			if (locationDepartment != null) 
			{
				sb.Append(seg_delim + locationDepartment.ToString(fieldSeperator, encodingChars));
			}
			if (locationCharacteristic != null && locationCharacteristic.Count() > 0) 
			{
				foreach(var item in locationCharacteristic) 
				{
					// Each segment gets its own leading delimiter, so the result starts with a
					// delimiter whenever any part is present.
					sb_tmp.Append(seg_delim);
					sb_tmp.Append(item.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(sb_tmp);
				sb_tmp = new StringBuilder();
			}
			if (locationChargeCode != null && locationChargeCode.Count() > 0) 
			{
				foreach(var item in locationChargeCode) 
				{
					sb_tmp.Append(seg_delim);
					sb_tmp.Append(item.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(sb_tmp);
				sb_tmp = new StringBuilder();
			}
			
			return sb.ToString();
		}
	}
}
