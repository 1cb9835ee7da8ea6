/*
 * Holds one PSG-led group of HL7 segment lines and turns it back into text. Parser walks the lines
 * once with a shared index idx. It takes an optional PSG line, then any run of LOC lines, then any
 * run of ROL lines, then four nested repeating groups in fixed order, each split into instances by
 * the nested type's Contains and StartOfStructure tests. The static Contains and StartOfStructure
 * let an enclosing structure decide which lines belong here and where a new instance of this group
 * begins. StructureToString writes the parts back in the same order as Parser reads them.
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
	/// HL7 Version 2 Structure Attribute Table For Message EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP
	/// </summary>
	public class EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure : Structure
	{
		/// <summary>
		/// Each field backs one public property. The array fields stay null until Parser runs, and
		/// after that they hold arrays that may be empty.
		/// </summary>
		private PSG_Segment tPSG_0;
		private LOC_Segment[] tLOC_1;
		private ROL_Segment[] tROL_2;
		private EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_Structure[] tpatientInfo1_3;
		private EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PRODUCT_SERVICE_LINE_ITEM_Structure[] tproductServiceLineItem_4;
		private EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PROCEDURE_Structure[] tprocedure_5;
		private EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_INVOICE_PROCESSING_Structure[] tinvoiceProcessing_6;
	
		/// <summary>
		/// PSG (Product/Service Group) segment 
		/// </summary>
		public PSG_Segment productServiceGroup
		{
			get { return this.tPSG_0; }
			set { this.tPSG_0 = value; }
		}
	
		public LOC_Segment[] locationIdentification
		{
			get { return this.tLOC_1; }
			set { this.tLOC_1 = value; }
		}
	
		public ROL_Segment[] role
		{
			get { return this.tROL_2; }
			set { this.tROL_2 = value; }
		}
	
		public EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_Structure[] patientInfo1
		{
			get { return this.tpatientInfo1_3; }
			set { this.tpatientInfo1_3 = value; }
		}
	
		public EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PRODUCT_SERVICE_LINE_ITEM_Structure[] productServiceLineItem
		{
			get { return this.tproductServiceLineItem_4; }
			set { this.tproductServiceLineItem_4 = value; }
		}
	
		public EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PROCEDURE_Structure[] procedure
		{
			get { return this.tprocedure_5; }
			set { this.tprocedure_5 = value; }
		}
	
		public EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_INVOICE_PROCESSING_Structure[] invoiceProcessing
		{
			get { return this.tinvoiceProcessing_6; }
			set { this.tinvoiceProcessing_6 = value; }
		}
	
		/// <summary>
		/// Default Constructor
		/// </summary>
		public EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure()
		{
		}
		
		/// <summary>
		/// Parse constructor
		/// </summary>
		public EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure(string[] segments)
		{
			// Uses '|' as the field separator and ^ ~ \ & as the encoding characters, the usual
			// HL7 delimiters, then hands off to the base class's StructureParser.
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		
		/// <summary>
		/// Parse constructor
		/// </summary>
		public EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			// Lets a caller supply the delimiters, which Parser then passes unchanged to every
			// segment and nested group it builds.
			StructureParser(segments, fieldSeperator, encodingChars);
		}
		
		/// <summary>
		/// Consumes lines strictly in the order PSG, LOC run, ROL run, then the four nested groups.
		/// A line that fits neither the current step nor any later one ends the walk, and it and
		/// every line after it are not stored here. Example: PSG, LOC, LOC, ROL gives one PSG, two
		/// LOC entries, one ROL and four empty group arrays.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int idx = 0;
			// A segment's name is its first three characters. An empty segments array, or a first
			// line shorter than three characters, makes this line throw.
			string name = segments[idx].Substring(0, 3);
			
			// One list per nested group collects the parsed instances, which become arrays only at
			// the end of Parser.
			List<EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_Structure> EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_list = new List<EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_Structure>();
			List<EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PRODUCT_SERVICE_LINE_ITEM_Structure> EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PRODUCT_SERVICE_LINE_ITEM_list = new List<EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PRODUCT_SERVICE_LINE_ITEM_Structure>();
			List<EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PROCEDURE_Structure> EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PROCEDURE_list = new List<EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PROCEDURE_Structure>();
			List<EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_INVOICE_PROCESSING_Structure> EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_INVOICE_PROCESSING_list = new List<EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_INVOICE_PROCESSING_Structure>();
			
			// PSG is optional. If the first line is not PSG, the field stays null and the same
			// line is tried as LOC, then ROL, and so on.
			if(name == "PSG")
			{
				this.productServiceGroup = new PSG_Segment(segments[idx++], fieldSeperator, encodingChars);
				// After each consumed line, name moves on to the next line, or becomes an empty
				// string at the end of the array so that the LOC and ROL comparisons fail.
				name = idx < segments.Length ? segments[idx].Substring(0, 3) : "";
			}
			List<LOC_Segment> locationIdentification_S_LOC_list = new List<LOC_Segment>();
			// Gathers only consecutive LOC lines. LOC lines that come after a ROL line or a nested
			// group are not gathered.
			while(name == "LOC")
			{
				locationIdentification_S_LOC_list.Add(new LOC_Segment(segments[idx++], fieldSeperator, encodingChars));
				name = idx < segments.Length ? segments[idx].Substring(0, 3) : "";
			}
			List<ROL_Segment> role_S_ROL_list = new List<ROL_Segment>();
			while(name == "ROL")
			{
				role_S_ROL_list.Add(new ROL_Segment(segments[idx++], fieldSeperator, encodingChars));
				name = idx < segments.Length ? segments[idx].Substring(0, 3) : "";
			}
			// One segmentGroup variable serves all four group blocks, and each block starts it
			// with a new list.
			List<string> segmentGroup;
			// patientInfo1 start repeating structure
			if(EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_Structure.Contains(name))
			{
				segmentGroup = new List<string>();
				while(EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_Structure.Contains(name))
				{
					// An instance is closed only when a start line appears while lines are already
					// gathered, so the first line of a run always joins the first instance even if
					// it is not a start line. Example with start line S and member M: S, M, S, M
					// gives two instances of two lines each, and M, S gives two instances of one
					// line each.
					if(EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_Structure.StartOfStructure(name) && segmentGroup.Count > 0)
					{
						EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_list.Add(new EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_Structure(segmentGroup.ToArray(), fieldSeperator, encodingChars));
						segmentGroup = new List<string>();
					}
					segmentGroup.Add(segments[idx++]);
					if(idx < segments.Length)
						name = segments[idx].Substring(0, 3);
					else
					{
						name = "";
						// Ends the walk at the end of the array. The lines gathered so far still
						// become the last instance below.
						break;
					}
				}
				// Adds the final instance, which the loop never closes itself because it only
				// closes an instance when the next one begins.
				EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_list.Add(new EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_Structure(segmentGroup.ToArray(), fieldSeperator, encodingChars));
			}
			// productServiceLineItem start repeating structure
			if(EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PRODUCT_SERVICE_LINE_ITEM_Structure.Contains(name))
			{
				segmentGroup = new List<string>();
				while(EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PRODUCT_SERVICE_LINE_ITEM_Structure.Contains(name))
				{
					if(EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PRODUCT_SERVICE_LINE_ITEM_Structure.StartOfStructure(name) && segmentGroup.Count > 0)
					{
						EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PRODUCT_SERVICE_LINE_ITEM_list.Add(new EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PRODUCT_SERVICE_LINE_ITEM_Structure(segmentGroup.ToArray(), fieldSeperator, encodingChars));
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
				EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PRODUCT_SERVICE_LINE_ITEM_list.Add(new EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PRODUCT_SERVICE_LINE_ITEM_Structure(segmentGroup.ToArray(), fieldSeperator, encodingChars));
			}
			// procedure start repeating structure
			if(EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PROCEDURE_Structure.Contains(name))
			{
				segmentGroup = new List<string>();
				while(EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PROCEDURE_Structure.Contains(name))
				{
					if(EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PROCEDURE_Structure.StartOfStructure(name) && segmentGroup.Count > 0)
					{
						EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PROCEDURE_list.Add(new EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PROCEDURE_Structure(segmentGroup.ToArray(), fieldSeperator, encodingChars));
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
				EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PROCEDURE_list.Add(new EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PROCEDURE_Structure(segmentGroup.ToArray(), fieldSeperator, encodingChars));
			}
			// invoiceProcessing start repeating structure
			if(EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_INVOICE_PROCESSING_Structure.Contains(name))
			{
				segmentGroup = new List<string>();
				while(EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_INVOICE_PROCESSING_Structure.Contains(name))
				{
					if(EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_INVOICE_PROCESSING_Structure.StartOfStructure(name) && segmentGroup.Count > 0)
					{
						EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_INVOICE_PROCESSING_list.Add(new EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_INVOICE_PROCESSING_Structure(segmentGroup.ToArray(), fieldSeperator, encodingChars));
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
				EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_INVOICE_PROCESSING_list.Add(new EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_INVOICE_PROCESSING_Structure(segmentGroup.ToArray(), fieldSeperator, encodingChars));
			}
			// All six arrays are assigned even when nothing matched, so after a parse they are
			// empty arrays rather than null.
			this.locationIdentification = locationIdentification_S_LOC_list.ToArray();
			this.role = role_S_ROL_list.ToArray();
			this.patientInfo1 = EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_list.ToArray();
			this.productServiceLineItem = EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PRODUCT_SERVICE_LINE_ITEM_list.ToArray();
			this.procedure = EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PROCEDURE_list.ToArray();
			this.invoiceProcessing = EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_INVOICE_PROCESSING_list.ToArray();
		}
		
		/// <summary>
		/// Returns true if str exists in this structure
		/// </summary>
		public static bool Contains(string str)
		{
			// A name belongs here if it is one of this group's own segments or a name that any
			// nested group claims, which lets an enclosing parser keep passing lines here while
			// any part matches.
			if(str == "PSG")
				return true;
			else if(str == "LOC")
				return true;
			else if(str == "ROL")
				return true;
			else if(EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PATIENT_INFO_Structure.Contains(str))
				return true;
			else if(EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PRODUCT_SERVICE_LINE_ITEM_Structure.Contains(str))
				return true;
			else if(EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PROCEDURE_Structure.Contains(str))
				return true;
			else if(EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_INVOICE_PROCESSING_Structure.Contains(str))
				return true;
			else
				return false;
		}
		
		/// <summary>
		/// Returns true if str starts a structure that can contain the seg. Otherwise returns false.
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			// Only PSG opens a new instance, so an enclosing parser that splits on this test
			// starts a new group at each PSG line.
			if(str == "PSG")
				return true;
			else
				return false;
		}
		
		/// <summary>
		/// Each segment written directly here is preceded by '\r' rather than followed by one, so
		/// the text has no trailing terminator from these lines.
		/// </summary>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder segments = new StringBuilder();
			// group holds one repeating part at a time and is replaced after each part, so the
			// next part starts empty.
			StringBuilder group = new StringBuilder();
			char curSegTerChar = '\r';
			
			if(productServiceGroup != null)
				segments.Append(curSegTerChar + productServiceGroup.ToString(fieldSeperator, encodingChars));
			
			// A null array and an empty array both write nothing, so an unparsed instance and one
			// with no LOC lines produce the same text.
			if(locationIdentification != null && locationIdentification.Count() != 0)
			{
				foreach(LOC_Segment seg in locationIdentification)
				{
					group.Append(curSegTerChar);
					group.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				segments.Append(group);
				group = new StringBuilder();
			}
			if(role != null && role.Count() != 0)
			{
				foreach(ROL_Segment seg in role)
				{
					group.Append(curSegTerChar);
					group.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				segments.Append(group);
				group = new StringBuilder();
			}
			// No '\r' is added here between nested instances, unlike the LOC and ROL lines above.
			// Each instance is appended exactly as its own ToString returns it.
			if(patientInfo1 != null && patientInfo1.Count() != 0)
			{
				foreach(var seg in patientInfo1)
					group.Append(seg.ToString(fieldSeperator, encodingChars));
				segments.Append(group);
				group = new StringBuilder();
			}
			if(productServiceLineItem != null && productServiceLineItem.Count() != 0)
			{
				foreach(var seg in productServiceLineItem)
					group.Append(seg.ToString(fieldSeperator, encodingChars));
				segments.Append(group);
				group = new StringBuilder();
			}
			if(procedure != null && procedure.Count() != 0)
			{
				foreach(var seg in procedure)
					group.Append(seg.ToString(fieldSeperator, encodingChars));
				segments.Append(group);
				group = new StringBuilder();
			}
			if(invoiceProcessing != null && invoiceProcessing.Count() != 0)
			{
				foreach(var seg in invoiceProcessing)
					group.Append(seg.ToString(fieldSeperator, encodingChars));
				segments.Append(group);
				group = new StringBuilder();
			}
			
			return segments.ToString();
		}
	}
}
