/*
 * Builds an invoice group from a flat segment array in a fixed order: optional IVC and PYE, runs
 * of CTD and NTE, then any number of nested product/service sections. Parser advances a single
 * index, and each step only checks the current tag, so missing parts are skipped and the first tag
 * that fits nowhere ends parsing. Runs of section segments are cut into separate nested structures
 * wherever the nested type's StartOfStructure is true. StructureToString writes all parts back in
 * the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace HL7.Structures
{
	public class EHC_E02_INVOICE_INFORMATION_Structure : Structure
	{
		private HL7.Segments.IVC_Segment invoiceField;
		private HL7.Segments.PYE_Segment payeeInformationField;
		private HL7.Segments.CTD_Segment[] contactDataField;
		private HL7.Segments.NTE_Segment[] notesAndCommentsField;
		private HL7.Structures.EHC_E02_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_Structure[] productServiceSectionField;

		public HL7.Segments.IVC_Segment invoice
		{
			get
			{
				return this.invoiceField;
			}
			set
			{
				this.invoiceField = value;
			}
		}

		public HL7.Segments.PYE_Segment payeeInformation
		{
			get
			{
				return this.payeeInformationField;
			}
			set
			{
				this.payeeInformationField = value;
			}
		}

		public HL7.Segments.CTD_Segment[] contactData
		{
			get
			{
				return this.contactDataField;
			}
			set
			{
				this.contactDataField = value;
			}
		}

		public HL7.Segments.NTE_Segment[] notesAndComments
		{
			get
			{
				return this.notesAndCommentsField;
			}
			set
			{
				this.notesAndCommentsField = value;
			}
		}

		public HL7.Structures.EHC_E02_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_Structure[] productServiceSection
		{
			get
			{
				return this.productServiceSectionField;
			}
			set
			{
				this.productServiceSectionField = value;
			}
		}

		public EHC_E02_INVOICE_INFORMATION_Structure()
		{
		}

		/// <summary>
		/// Uses '|' and the usual HL7 encoding characters ^ ~ \ &amp; when none are given.
		/// </summary>
		public EHC_E02_INVOICE_INFORMATION_Structure(string[] segments): this (segments, '|', new char[] {'^','~','\\','&'})
		{
		}

		public EHC_E02_INVOICE_INFORMATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}

		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int idx = 0;
			// The first segment must exist and have at least three characters, or this throws.
			string str = segments[idx].Substring(0, 3);
			List<HL7.Segments.CTD_Segment> contactData_F = new List<HL7.Segments.CTD_Segment>();
			List<HL7.Segments.NTE_Segment> notesAndComments_F = new List<HL7.Segments.NTE_Segment>();
			// The three lists become arrays at the end, so after parsing none of the array
			// properties is null.
			List<HL7.Structures.EHC_E02_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_Structure> productServiceSection_F = new List<HL7.Structures.EHC_E02_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_Structure>();
			if (str == "IVC")
			{
				invoice = new HL7.Segments.IVC_Segment(segments[idx++], fieldSeperator, encodingChars);
				str = (idx < segments.Length ? segments[idx].Substring(0, 3) : "");
			}

			// Each step is optional. A first segment tagged PYE skips the invoice check and is
			// stored as payeeInformation.
			if (str == "PYE")
			{
				payeeInformation = new HL7.Segments.PYE_Segment(segments[idx++], fieldSeperator, encodingChars);
				str = (idx < segments.Length ? segments[idx].Substring(0, 3) : "");
			}

			while (str == "CTD")
			{
				contactData_F.Add(new HL7.Segments.CTD_Segment(segments[idx++], fieldSeperator, encodingChars));
				str = (idx < segments.Length ? segments[idx].Substring(0, 3) : "");
			}

			while (str == "NTE")
			{
				notesAndComments_F.Add(new HL7.Segments.NTE_Segment(segments[idx++], fieldSeperator, encodingChars));
				str = (idx < segments.Length ? segments[idx].Substring(0, 3) : "");
			}

			// The block is entered only when the current tag belongs to a product/service section,
			// so no empty section is created when none follow.
			if (HL7.Structures.EHC_E02_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_Structure.Contains(str))
			{
				List<string> additionalSegments = new List<string>();
				while (HL7.Structures.EHC_E02_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_Structure.Contains(str))
				{
					// The Count test stops the very first start tag from flushing an empty list. A
					// later start tag closes the pending section. If A opens a section and the run
					// is A, B, A, B, the second A flushes [A, B] and two sections result.
					if (HL7.Structures.EHC_E02_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_Structure.StartOfStructure(str) && additionalSegments.Count > 0)
					{
						productServiceSection_F.Add(new EHC_E02_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_Structure(additionalSegments.ToArray(), fieldSeperator, encodingChars));
						additionalSegments = new List<string>();
					}

					// Added after the flush, so the start segment becomes the first line of the
					// new section.
					additionalSegments.Add(segments[idx++]);
					if (idx < segments.Length)
					{
						str = segments[idx].Substring(0, 3);
					}
					else
					{
						// At the end of the array the tag is cleared and the loop left, so
						// segments is never indexed past its length.
						str = "";
						break;
					}
				}

				// Flushes the last pending section. The list is non-empty here because the loop
				// body ran at least once.
				productServiceSection_F.Add(new EHC_E02_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_Structure(additionalSegments.ToArray(), fieldSeperator, encodingChars));
			}

			contactData = contactData_F.ToArray();
			notesAndComments = notesAndComments_F.ToArray();
			productServiceSection = productServiceSection_F.ToArray();
		}

		public static bool Contains(string str)
		{
			if (str == "IVC")
			{
				return true;
			}
			else if (str == "PYE")
			{
				return true;
			}
			else if (str == "CTD")
			{
				return true;
			}
			else if (str == "NTE")
			{
				return true;
			}
			else if (HL7.Structures.EHC_E02_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_Structure.Contains(str))
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		public static bool StartOfStructure(string str)
		{
			if (str == "IVC")
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			System.Text.StringBuilder additionalSegmentsStringBuilder = new System.Text.StringBuilder();
			char carrigeReturn = '\r';
			if (invoice != null)
			{
				stringBuilder.Append((carrigeReturn + this.invoice.ToString(fieldSeperator, encodingChars)));
			}

			if (payeeInformation != null)
			{
				stringBuilder.Append((carrigeReturn + this.payeeInformation.ToString(fieldSeperator, encodingChars)));
			}

			// Repeating segments are null only on objects built without parsing or set to null.
			// Each one is prefixed with a carriage return.
			if (contactData != null && contactData.Count() != 0)
			{
				foreach (var contactData_I in contactData)
				{
					additionalSegmentsStringBuilder.Append(carrigeReturn);
					additionalSegmentsStringBuilder.Append(contactData_I.ToString(fieldSeperator, encodingChars));
				}

				stringBuilder.Append(additionalSegmentsStringBuilder);
				additionalSegmentsStringBuilder = new System.Text.StringBuilder();
			}

			if (notesAndComments != null && notesAndComments.Count() != 0)
			{
				foreach (var notesAndComments_I in notesAndComments)
				{
					additionalSegmentsStringBuilder.Append(carrigeReturn);
					additionalSegmentsStringBuilder.Append(notesAndComments_I.ToString(fieldSeperator, encodingChars));
				}

				stringBuilder.Append(additionalSegmentsStringBuilder);
				additionalSegmentsStringBuilder = new System.Text.StringBuilder();
			}

			// Sections are appended exactly as their own ToString returns them, with no carriage
			// return added here, unlike the segments above.
			if (productServiceSection != null && productServiceSection.Count() != 0)
			{
				foreach (var productServiceSection_I in productServiceSection)
				{
					additionalSegmentsStringBuilder.Append((productServiceSection_I.ToString(fieldSeperator, encodingChars)));
				}

				stringBuilder.Append(additionalSegmentsStringBuilder);
				additionalSegmentsStringBuilder = new System.Text.StringBuilder();
			}

			return stringBuilder.ToString();
		}
	}
}
