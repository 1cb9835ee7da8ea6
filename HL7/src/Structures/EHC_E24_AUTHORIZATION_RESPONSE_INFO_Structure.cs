/*
 * Parses and re-emits one HL7 group: an optional IVC segment followed by a run of nested PSL item
 * groups. Parser walks the segment strings with one index, takes the IVC segment if it comes
 * first, and cuts the following run into item groups wherever the nested structure's
 * StartOfStructure reports a new group. Contains and StartOfStructure let an enclosing parser
 * decide which segments belong here.
 */
using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
namespace HL7.Structures
{
	public class EHC_E24_AUTHORIZATION_RESPONSE_INFO_Structure : Structure
	{
		private HL7.Segments.IVC_Segment _invoice; public HL7.Segments.IVC_Segment invoice {get { return _invoice;} set { _invoice = value;}}
		private EHC_E24_AUTHORIZATION_RESPONSE_INFO_PSL_ITEM_INFO_Structure[] _pslItemInfo; public EHC_E24_AUTHORIZATION_RESPONSE_INFO_PSL_ITEM_INFO_Structure[] pslItemInfo {get { return _pslItemInfo;} set { _pslItemInfo = value;}}

		public EHC_E24_AUTHORIZATION_RESPONSE_INFO_Structure() {}
		/// <summary>
		/// Applies '|' as the field separator and '^', '~', '\\', '&amp;' as the encoding
		/// characters, the usual HL7 defaults.
		/// </summary>
		public EHC_E24_AUTHORIZATION_RESPONSE_INFO_Structure(string[] segments) {StructureParser(segments, '|', new char[] { '^', '~', '\\', '&', });}
		public EHC_E24_AUTHORIZATION_RESPONSE_INFO_Structure(string[] segments, char fieldSeperator, char[] encodingChars) {StructureParser(segments, fieldSeperator, encodingChars);}
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int i = 0;
			// The first three characters are the segment ID; an empty array or a first segment
			// shorter than three characters throws here.
			string s = segments[i].Substring(0,3);
			List<EHC_E24_AUTHORIZATION_RESPONSE_INFO_PSL_ITEM_INFO_Structure> _pslItemInfo_tmp = new List<EHC_E24_AUTHORIZATION_RESPONSE_INFO_PSL_ITEM_INFO_Structure>();
			
			if (s == "IVC") 
			{
				invoice = new HL7.Segments.IVC_Segment(segments[i++], fieldSeperator, encodingChars);
				// An empty string marks the end of input, so none of the later ID tests can match.
				s = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			if (EHC_E24_AUTHORIZATION_RESPONSE_INFO_PSL_ITEM_INFO_Structure.Contains(s)) 
			{
				List<string> tmp = new List<string>();
				while (EHC_E24_AUTHORIZATION_RESPONSE_INFO_PSL_ITEM_INFO_Structure.Contains(s))
				{
					// A group is closed only when a start segment arrives after something has been
					// collected; with start segments at positions 1 and 3, positions 1-2 form one
					// item and position 3 onward the next.
					if (EHC_E24_AUTHORIZATION_RESPONSE_INFO_PSL_ITEM_INFO_Structure.StartOfStructure(s) && tmp.Count > 0)
					{
						_pslItemInfo_tmp.Add(new EHC_E24_AUTHORIZATION_RESPONSE_INFO_PSL_ITEM_INFO_Structure(tmp.ToArray(), fieldSeperator, encodingChars));
						tmp = new List<string>();
					}
					tmp.Add(segments[i++]);
					if (i < segments.Length) 
						s = segments[i].Substring(0,3);
					else 
					{	
						s = "";
						break;
					}
				}
				// Adds the last pending group, which the loop never adds itself.
				_pslItemInfo_tmp.Add(new EHC_E24_AUTHORIZATION_RESPONSE_INFO_PSL_ITEM_INFO_Structure(tmp.ToArray(), fieldSeperator, encodingChars));
			}
			// Assigned even when no group was found, so a parsed instance holds an empty array
			// rather than null.
			pslItemInfo = _pslItemInfo_tmp.ToArray();
			
		}
		public static bool Contains(string str)
		{
			if (str == "IVC") return true;
			if (EHC_E24_AUTHORIZATION_RESPONSE_INFO_PSL_ITEM_INFO_Structure.Contains(str)) return true;
			
			return false;
		}
		
		public static bool StartOfStructure(string str)
		{
			if (str == "IVC") return true;
			
			return false;
		}
		
		
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder sb = new StringBuilder();
			StringBuilder sb_tmp = new StringBuilder();
			var seg_delim = Convert.ToChar(HL7Constants.ASCII_CR);
			
			if (invoice != null) 
			{
				sb.Append(seg_delim + invoice.ToString(fieldSeperator, encodingChars));
			}
			if (pslItemInfo != null && pslItemInfo.Count() > 0) 
			{
				foreach(var item in pslItemInfo) 
				{
					// Nested groups are appended with no delimiter added here, unlike the IVC
					// segment, so any separation comes from their own output.
					sb_tmp.Append(item.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(sb_tmp);
				sb_tmp = new StringBuilder();
			}
			
			return sb.ToString();
		}
	}
}
