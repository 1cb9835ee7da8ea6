/*
 * Parses one RXE-led group of HL7 v2 segments from segment strings and renders it back to text.
 * Parser reads, in a fixed order, an optional RXE, any number of PRT segments, any number of
 * nested NK1/timing groups split on their start segment, and any number of RXR segments. Contains
 * and StartOfStructure show an enclosing parser which names belong here and that RXE opens a new
 * group. StructureToString writes the same four parts in the same order, which is not the order in
 * which the properties are declared.
 */
namespace HL7.Structures
{
	using System;
	using System.Linq;
	
	public class PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_RX_ORDER_Structure : Structure
	{
		
		private HL7.Segments.RXE_Segment pharmacyTreatmentEncodedOrderField;
		private HL7.Segments.PRT_Segment[] participationForPharmacyTreatmentField;
		private HL7.Segments.RXR_Segment[] pharmacyTreatmentRouteField;
		private PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_RX_ORDER_NK1_TIMING_QTY_Structure[] nk1TimingQtyField;
		
		public HL7.Segments.RXE_Segment pharmacyTreatmentEncodedOrder
		{
			get { return this.pharmacyTreatmentEncodedOrderField; }
			set { this.pharmacyTreatmentEncodedOrderField = value; }
		}

		public HL7.Segments.PRT_Segment[] participationForPharmacyTreatment
		{
			get { return this.participationForPharmacyTreatmentField; }
			set { this.participationForPharmacyTreatmentField = value; }
		}

		public HL7.Segments.RXR_Segment[] pharmacyTreatmentRoute
		{
			get { return this.pharmacyTreatmentRouteField; }
			set { this.pharmacyTreatmentRouteField = value; }
		}

		public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_RX_ORDER_NK1_TIMING_QTY_Structure[] nk1TimingQty
		{
			get { return this.nk1TimingQtyField; }
			set { this.nk1TimingQtyField = value; }
		}
		
		public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_RX_ORDER_Structure()
		{
		}
		
		/// <summary>
		/// Falls back to the standard HL7 delimiters: '|' for fields and '^', '~', '\\', '&amp;' as
		/// the encoding characters.
		/// </summary>
		public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_RX_ORDER_Structure(string[] segments)
		{
			this.StructureParser(segments, '|', new char[] {
                            '^',
                            '~',
                            '\\',
                            '&'});
		}
		
		public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_RX_ORDER_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			this.StructureParser(segments, fieldSeperator, encodingChars);
		}
		
		/// <summary>
		/// Each segment is named by its first three characters, so an empty array or a shorter
		/// segment throws. Reading stops at the first name out of place and later segments stay
		/// unread. For RXE, PRT, PRT the result is the RXE, two PRTs and empty group and route
		/// arrays.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int index = 0;
			string name = segments[index].Substring(0, 3);
			System.Collections.Generic.List<HL7.Segments.PRT_Segment> participationForPharmacyTreatmentList = new System.Collections.Generic.List<HL7.Segments.PRT_Segment>();
			System.Collections.Generic.List<HL7.Segments.RXR_Segment> pharmacyTreatmentRouteList = new System.Collections.Generic.List<HL7.Segments.RXR_Segment>();
			System.Collections.Generic.List<PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_RX_ORDER_NK1_TIMING_QTY_Structure> nk1TimingQtyList = new System.Collections.Generic.List<PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_RX_ORDER_NK1_TIMING_QTY_Structure>();
			if ((name == "RXE"))
			{
				this.pharmacyTreatmentEncodedOrder = new HL7.Segments.RXE_Segment(segments[index++], fieldSeperator, encodingChars);
				// After each consumed segment the next name is read, or set to empty at the end of
				// input so that no later check matches.
				name = ((index < segments.Length) ? segments[index].Substring(0, 3) : "");
			}
			// All consecutive PRT segments are taken here, before the nested groups are
			// considered.
			while ((name == "PRT"))
			{
				participationForPharmacyTreatmentList.Add(new HL7.Segments.PRT_Segment(segments[index++], fieldSeperator, encodingChars));
				name = ((index < segments.Length) ? segments[index].Substring(0, 3) : "");
			}
			if (PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_RX_ORDER_NK1_TIMING_QTY_Structure.Contains(name))
			{
				System.Collections.Generic.List<string> structureSegments = new System.Collections.Generic.List<string>();
				while (PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_RX_ORDER_NK1_TIMING_QTY_Structure.Contains(name))
				{
					// A new group starts whenever its start name appears after segments have been
					// collected. If G starts a group, the names G, X, G yield two groups, [G, X]
					// and [G].
					if ((PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_RX_ORDER_NK1_TIMING_QTY_Structure.StartOfStructure(name) 
								&& (structureSegments.Count > 0)))
					{
						nk1TimingQtyList.Add(new PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_RX_ORDER_NK1_TIMING_QTY_Structure(structureSegments.ToArray(), fieldSeperator, encodingChars));
						structureSegments = new System.Collections.Generic.List<string>();
					}
					structureSegments.Add(segments[index++]);
					if ((index < segments.Length))
					{
						name = segments[index].Substring(0, 3);
						continue;
					}
					name = "";
					break;
				}
				// Adds the final group, which the loop leaves open; it is never empty because the
				// block is entered only after a matching name.
				nk1TimingQtyList.Add(new PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_RX_ORDER_NK1_TIMING_QTY_Structure(structureSegments.ToArray(), fieldSeperator, encodingChars));
			}
			while ((name == "RXR"))
			{
				pharmacyTreatmentRouteList.Add(new HL7.Segments.RXR_Segment(segments[index++], fieldSeperator, encodingChars));
				name = ((index < segments.Length) ? segments[index].Substring(0, 3) : "");
			}
			// The three arrays are always assigned, as empty arrays when nothing matched, whereas
			// a missing RXE leaves its property null.
			this.participationForPharmacyTreatment = participationForPharmacyTreatmentList.ToArray();
			this.pharmacyTreatmentRoute = pharmacyTreatmentRouteList.ToArray();
			this.nk1TimingQty = nk1TimingQtyList.ToArray();
		}
		
		/// <summary>
		/// Reports every name this level can hold, including names owned by the nested group, so a
		/// parent keeps passing those segments down.
		/// </summary>
		public static bool Contains(string str)
		{
			if ((str == "RXE"))
			{
				return true;
			}
			else if ((str == "PRT"))
			{
				return true;
			}
			else if ((str == "RXR"))
			{
				return true;
			}
			else if (PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_RX_ORDER_NK1_TIMING_QTY_Structure.Contains(str))
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Only RXE marks the start of a new group, although Parser accepts a group without it.
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			if ((str == "RXE"))
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Single segments are each prefixed with '\r', while nested groups are appended as they
		/// render themselves, with no separator added here.
		/// </summary>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			System.Text.StringBuilder lineSb = new System.Text.StringBuilder();
			char rStr = '\r';
			if ((this.pharmacyTreatmentEncodedOrder != null))
			{
				sb.Append(string.Concat(rStr, this.pharmacyTreatmentEncodedOrder.ToString(fieldSeperator, encodingChars)));
			}
			if (((this.participationForPharmacyTreatment != null) 
						&& (Enumerable.Count<HL7.Segments.PRT_Segment>(this.participationForPharmacyTreatment) != 0)))
			{
				HL7.Segments.PRT_Segment[] participationForPharmacyTreatmentKeyList = this.participationForPharmacyTreatment;
				int participationForPharmacyTreatmentIndex = 0;
				while ((participationForPharmacyTreatmentIndex < participationForPharmacyTreatmentKeyList.Length))
				{
					HL7.Segments.PRT_Segment segmentItem = participationForPharmacyTreatmentKeyList[participationForPharmacyTreatmentIndex];
					lineSb.Append(rStr);
					lineSb.Append(segmentItem.ToString(fieldSeperator, encodingChars));
					participationForPharmacyTreatmentIndex = (participationForPharmacyTreatmentIndex + 1);
				}
				sb.Append(lineSb);
				lineSb = new System.Text.StringBuilder();
			}
			// Nested groups are written between the PRT and RXR segments, matching where Parser
			// reads them.
			if (((this.nk1TimingQty != null) 
						&& (Enumerable.Count<PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_RX_ORDER_NK1_TIMING_QTY_Structure>(this.nk1TimingQty) != 0)))
			{
				PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_RX_ORDER_NK1_TIMING_QTY_Structure[] nk1TimingQtyKeyList = this.nk1TimingQty;
				int nk1TimingQtyIndex = 0;
				while ((nk1TimingQtyIndex < nk1TimingQtyKeyList.Length))
				{
					PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_RX_ORDER_NK1_TIMING_QTY_Structure segmentItem = nk1TimingQtyKeyList[nk1TimingQtyIndex];
					lineSb.Append(segmentItem.ToString(fieldSeperator, encodingChars));
					nk1TimingQtyIndex = (nk1TimingQtyIndex + 1);
				}
				sb.Append(lineSb);
				lineSb = new System.Text.StringBuilder();
			}
			// RXR segments come last, so a round trip keeps them after the groups even though the
			// property is declared before nk1TimingQty.
			if (((this.pharmacyTreatmentRoute != null) 
						&& (Enumerable.Count<HL7.Segments.RXR_Segment>(this.pharmacyTreatmentRoute) != 0)))
			{
				HL7.Segments.RXR_Segment[] pharmacyTreatmentRouteKeyList = this.pharmacyTreatmentRoute;
				int pharmacyTreatmentRouteIndex = 0;
				while ((pharmacyTreatmentRouteIndex < pharmacyTreatmentRouteKeyList.Length))
				{
					HL7.Segments.RXR_Segment segmentItem = pharmacyTreatmentRouteKeyList[pharmacyTreatmentRouteIndex];
					lineSb.Append(rStr);
					lineSb.Append(segmentItem.ToString(fieldSeperator, encodingChars));
					pharmacyTreatmentRouteIndex = (pharmacyTreatmentRouteIndex + 1);
				}
				sb.Append(lineSb);
				lineSb = new System.Text.StringBuilder();
			}
			return sb.ToString();
		}
	}
}
