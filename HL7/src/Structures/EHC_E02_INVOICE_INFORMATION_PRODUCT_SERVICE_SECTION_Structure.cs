/*
 * Holds one PSS-led section: an optional PSS line, kept in the property named _, followed by any
 * number of nested PSG groups. Parser takes the PSS line if the first line is one. It then splits
 * the following lines into PSG group instances with that type's Contains and StartOfStructure,
 * stopping at the first line neither part claims. Contains and StartOfStructure let an enclosing
 * parser gather lines for this section, and StructureToString writes the parts back in the same
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Tables;
using HL7.Fields;
using HL7.Segments;

namespace HL7.Structures
{
	/// <summary>
	/// HL7 Version 2 Structure Attribute Table For Message EHC_E02_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION
	/// </summary>
	public class EHC_E02_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_Structure : Structure
	{
		private PSS_Segment tpss_0;
		private EHC_E02_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PSG_Structure[] tpsg_1;
	
		public PSS_Segment _
		{
			get { return this.tpss_0; }
			set { this.tpss_0 = value; }
		}
	
		public EHC_E02_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PSG_Structure[] psg
		{
			get { return this.tpsg_1; }
			set { this.tpsg_1 = value; }
		}
	
		/// <summary>
		/// Default Constructor
		/// </summary>
		public EHC_E02_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_Structure()
		{
		}
		
		/// <summary>
		/// Parse constructor
		/// </summary>
		public EHC_E02_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_Structure(string[] segments)
		{
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		
		/// <summary>
		/// Parse constructor
		/// </summary>
		public EHC_E02_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}
		
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int idx = 0;
			// An empty segments array, or a first line shorter than three characters, makes this
			// line throw.
			string name = segments[idx].Substring(0, 3);
			
			List<EHC_E02_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PSG_Structure> EHC_E02_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PSG_list = new List<EHC_E02_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PSG_Structure>();
			
			// Without a leading PSS line, _ stays null and the first line is tried as part of a
			// PSG group.
			if(name == "PSS")
			{
				this._ = new PSS_Segment(segments[idx++], fieldSeperator, encodingChars);
				name = idx < segments.Length ? segments[idx].Substring(0, 3) : "";
			}
			// PSG start repeating structure
			if(EHC_E02_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PSG_Structure.Contains(name))
			{
				List<string> segmentGroup = new List<string>();
				while(EHC_E02_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PSG_Structure.Contains(name))
				{
					// Example with start line P and another claimed line X: P, X, P, X gives two
					// instances, and the second one is added after the loop.
					if(EHC_E02_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PSG_Structure.StartOfStructure(name) && segmentGroup.Count > 0)
					{
						EHC_E02_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PSG_list.Add(new EHC_E02_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PSG_Structure(segmentGroup.ToArray(), fieldSeperator, encodingChars));
						segmentGroup = new List<string>();
					}
					segmentGroup.Add(segments[idx++]);
					if(idx < segments.Length)
						name = segments[idx].Substring(0, 3);
					else
					{
						name = "";
						break;
					}
				}
				EHC_E02_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PSG_list.Add(new EHC_E02_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PSG_Structure(segmentGroup.ToArray(), fieldSeperator, encodingChars));
			}
			// After a parse psg is a non-null array, which is empty when no line matched.
			this.psg = EHC_E02_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PSG_list.ToArray();
		}
		
		/// <summary>
		/// Returns true if str exists in this structure
		/// </summary>
		public static bool Contains(string str)
		{
			if(str == "PSS")
				return true;
			else if(EHC_E02_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PSG_Structure.Contains(str))
				return true;
			else
				return false;
		}
		
		/// <summary>
		/// Returns true if str starts a structure that can contain the seg. Otherwise returns false.
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			// Only PSS starts a new section, so an enclosing parser that splits on this test
			// begins a new section at each PSS line.
			if(str == "PSS")
				return true;
			else
				return false;
		}
		
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder segments = new StringBuilder();
			StringBuilder group = new StringBuilder();
			char curSegTerChar = '\r';
			
			// The PSS line gets a leading '\r'. PSG instances are appended just as their ToString
			// returns them.
			if(_ != null)
				segments.Append(curSegTerChar + _.ToString(fieldSeperator, encodingChars));
			
			if(psg != null && psg.Count() != 0)
			{
				foreach(var seg in psg)
					group.Append(seg.ToString(fieldSeperator, encodingChars));
				segments.Append(group);
				group = new StringBuilder();
			}
			
			return segments.ToString();
		}
	}
}
