/*
 * Builds an object view of one RXE-led group of segment strings and writes it back out. The
 * constructors pass the strings and delimiters to the base StructureParser. The Parser override
 * walks the array once, in the fixed order RXE, PRT repeats, timing/quantity child groups, then
 * RXR repeats. StructureToString emits the parts in that same order, so parse and output agree
 * even though the route array is declared before the timing array. Contains and StartOfStructure
 * let an enclosing grouping loop decide which keys belong to this group and where a new repetition
 * begins.
 */
using HL7.Base;
using HL7.Components;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace  HL7.Structures
{
	public class PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ORDER_Structure : Structure
	{
		/// <summary>
		/// Null until an RXE segment is parsed or assigned; serialization skips it when null.
		/// </summary>
		private RXE_Segment _pharmacyTreatmentEncodedOrder;
		private PRT_Segment[] _participationForPharmacyTreatment;
		private RXR_Segment[] _pharmacyTreatmentRoute;
		/// <summary>
		/// Each element is one child group built from a run of consecutive segment strings; see the
		/// grouping loop in Parser.
		/// </summary>
		private PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ORDER_TIMING_QTY_Structure[] _timingQty;

	#region Segments in PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ORDER Structure definition

		public RXE_Segment pharmacyTreatmentEncodedOrder
		{
			get { return _pharmacyTreatmentEncodedOrder; }
			set { _pharmacyTreatmentEncodedOrder = value; }
		}

		public PRT_Segment[] participationForPharmacyTreatment
		{
			get { return _participationForPharmacyTreatment; }
			set { _participationForPharmacyTreatment = value; }
		}

		public RXR_Segment[] pharmacyTreatmentRoute
		{
			get { return _pharmacyTreatmentRoute; }
			set { _pharmacyTreatmentRoute = value; }
		}

		public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ORDER_TIMING_QTY_Structure[] timingQty
		{
			get { return _timingQty; }
			set { _timingQty = value; }
		}

	#endregion Segments in PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ORDER Structure definition

	#region Structure Definition

		/// <summary>
		/// Leaves every field null; StructureToString treats a null RXE and null arrays as absent,
		/// so an empty instance serializes to an empty string.
		/// </summary>
		public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ORDER_Structure()
		{ }

		/// <summary>
		/// Uses the standard HL7 delimiters: | between fields, and ^ ~ \ &amp; as the encoding
		/// characters in that array order.
		/// </summary>
		public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ORDER_Structure(string[] segments)
		{
			StructureParser(segments,Convert.ToChar("|"),new char[]{Convert.ToChar("^"),Convert.ToChar("~"),Convert.ToChar("\\"),Convert.ToChar("&")});
		}

		public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ORDER_Structure(string[] segments,char fieldSeperator,char[] encodingChars)
		{
			StructureParser(segments,fieldSeperator,encodingChars);
		}
		
		/// <summary>
		/// A segment's key is its first three characters, so the array must be non-empty and every
		/// string read must be at least three characters long, or Substring throws. A key that fits
		/// none of the remaining slots ends parsing, and later strings are left unread. The lists
		/// become arrays at the end, so after a parse the array properties are empty rather than
		/// null.
		/// </summary>
		protected override void Parser(string[] segments,char fieldSeperator,char[] encodingChars)
		{
			int i=0;
			string segmentKey = segments[i].Substring(0,3);
			List<PRT_Segment> prtList = new List<PRT_Segment>();
			List<RXR_Segment> rxrList = new List<RXR_Segment>();
			List<PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ORDER_TIMING_QTY_Structure> timingQtySegList = new List<PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ORDER_TIMING_QTY_Structure>();

			// Level 1
			if (segmentKey == "RXE")
			{
			pharmacyTreatmentEncodedOrder = new RXE_Segment(segments[i++],fieldSeperator,encodingChars);
			segmentKey = (i<segments.Length) ? segments[i].Substring(0,3) : "";
			}
			
			// GroupElement:			PRT
			// GroupEnd:			PRT
			while (segmentKey == "PRT")
			{
				prtList.Add(new PRT_Segment(segments[i++],fieldSeperator,encodingChars));
				segmentKey = (i<segments.Length) ? segments[i].Substring(0,3) : "";
			}
			
			// GroupElement:			PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ORDER_TIMING_QTY_Structure
			if( PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ORDER_TIMING_QTY_Structure.Contains(segmentKey) )
			{
				// Consecutive strings whose key the child accepts are buffered; a key that starts
				// a child flushes the buffer into a new child first. With hypothetical keys A (a
				// start key), B, A, all accepted, the buffers become [A, B] then [A], giving two
				// children.
				List<string> segs = new List<string>();
				while( PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ORDER_TIMING_QTY_Structure.Contains(segmentKey) )
				{
					if( PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ORDER_TIMING_QTY_Structure.StartOfStructure(segmentKey) && segs.Count > 0 )
					{
						timingQtySegList.Add(new PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ORDER_TIMING_QTY_Structure(segs.ToArray(),fieldSeperator,encodingChars));
						segs = new List<string>();
					}
					segs.Add(segments[i++]);
					if (i<segments.Length)
						segmentKey = segments[i].Substring(0,3);
					else
					{
						// Clearing the key stops the RXR loop below from reading past the end of
						// the array.
						segmentKey = "";
						break;
					}
				}
				// Flushes the last buffer, which always holds at least one string because the
				// enclosing if accepted the first key.
				timingQtySegList.Add(new PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ORDER_TIMING_QTY_Structure(segs.ToArray(),fieldSeperator,encodingChars));
			}
			
			// GroupElement:			RXR
			// GroupEnd:			RXR
			while (segmentKey == "RXR")
			{
				rxrList.Add(new RXR_Segment(segments[i++],fieldSeperator,encodingChars));
				segmentKey = (i<segments.Length) ? segments[i].Substring(0,3) : "";
			}
			participationForPharmacyTreatment = prtList.ToArray();
			pharmacyTreatmentRoute = rxrList.ToArray();
			timingQty = timingQtySegList.ToArray();
		}
		
		/// <summary>
		/// True for any key this group or its timing/quantity child accepts, so an outer grouping
		/// loop keeps such segments inside this group.
		/// </summary>
		public static bool Contains(string str)
		{
			if(str == "RXE") return true;	//RXE
			if(str == "PRT") return true;	//PRT
			if(str == "RXR") return true;	//RXR
			if(PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ORDER_TIMING_QTY_Structure.Contains(str)) return true;	//PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ORDER_TIMING_QTY
				return false;
		}
		
		/// <summary>
		/// Only RXE begins a new repetition, so a PRT or RXR on its own never splits groups.
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			if(str == "RXE") return true;	//RXE
				return false;
		}

		protected override string StructureToString(char fieldSeperator,char[] encodingChars)
		{
			StringBuilder sb1 = new StringBuilder();
			StringBuilder sb2 = new StringBuilder();

			// Every segment line is preceded, not followed, by a carriage return, so non-empty
			// output begins with CR.
			char cr = Convert.ToChar(HL7Constants.ASCII_CR);

			if (pharmacyTreatmentEncodedOrder != null)
			{
				sb1.Append(cr + pharmacyTreatmentEncodedOrder.ToString(fieldSeperator,encodingChars));
			}
			if (participationForPharmacyTreatment != null && participationForPharmacyTreatment.Count() != 0)
			{
				foreach( PRT_Segment seg in participationForPharmacyTreatment)
				{
                    sb2.Append(cr);
					sb2.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				sb1.Append(sb2);
				sb2 = new StringBuilder();
			}
			if (timingQty != null && timingQty.Count() != 0)
			{
				foreach (PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ORDER_TIMING_QTY_Structure h1 in timingQty)
				{
					// No carriage return is added here before a child group's text.
					sb2.Append(h1.ToString(fieldSeperator, encodingChars));
				}
				sb1.Append(sb2);
				sb2 = new StringBuilder();
			}
			if (pharmacyTreatmentRoute != null && pharmacyTreatmentRoute.Count() != 0)
			{
				foreach( RXR_Segment seg in pharmacyTreatmentRoute)
				{
                    sb2.Append(cr);
					sb2.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				sb1.Append(sb2);
				sb2 = new StringBuilder();
			}
			return sb1.ToString();
		}
		#endregion

	}}
