/*
 * Parses a run of HL7 segment strings into an ORC segment, three nested group structures and a
 * list of CTI segments, and writes them back out. Parser moves a single index through the array:
 * it reads an optional ORC, hands each run of segments accepted by a group's static Contains to
 * that group's constructor, and reads CTI segments last. The administration detail group can
 * repeat, and a new repetition begins at each segment its StartOfStructure accepts. Contains and
 * StartOfStructure here give the same checks to an enclosing structure, with ORC marking where
 * this structure starts.
 */
using HL7.DataTypes;
using HL7.Segments;
using System.Linq;

namespace HL7.Structures
{
	/* Medication History */
	public class CCU_I20_MEDICATION_HISTORY_Structure : Structure
	{
		private ORC_Segment orc;
		private CTI_Segment[] cti;
        private CCU_I20_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure group_MEDICATION_ORDER_DETAIL;
		private CCU_I20_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure group_MEDICATION_ENCODING_DETAIL;
		/// <summary>
		/// Holds one entry per administration detail repetition found by Parser, in message order.
		/// </summary>
		private CCU_I20_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure[] group_MEDICATION_ADMINISTRATION_DETAIL;

		/// <summary>
		/// ORC - [1..1] commonOrder
		/// </summary>
		public ORC_Segment commonOrder { get { return orc; } set { orc = value; } }
		/// <summary>
		/// CTI - [0..*] clinicalTrialIdentification
		/// </summary>
		public CTI_Segment[] clinicalTrialIdentification { get { return cti; } set { cti = value; } }
		/// <summary>
		/// [0..1] medicationOrderDetail
        /// FROM CCU_I20_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure
		/// </summary>
		public CCU_I20_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure medicationOrderDetail { get { return group_MEDICATION_ORDER_DETAIL; } set { group_MEDICATION_ORDER_DETAIL = value; } }
		/// <summary>
		/// [0..1] medicationEncodingDetail
        /// FROM CCU_I20_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure
		/// </summary>
		public CCU_I20_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure medicationEncodingDetail { get { return group_MEDICATION_ENCODING_DETAIL; } set { group_MEDICATION_ENCODING_DETAIL = value; } }
		/// <summary>
		/// [0..*] medicationAdministrationDetail
        /// FROM CCU_I20_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure
		/// </summary>
		public CCU_I20_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure[] medicationAdministrationDetail { get { return group_MEDICATION_ADMINISTRATION_DETAIL; } set { group_MEDICATION_ADMINISTRATION_DETAIL = value; } }
	
		/// <summary>
		/// for new messages
		/// </summary>
		public CCU_I20_MEDICATION_HISTORY_Structure()
		{
		}

		/// <summary>
		/// for parsing message... with default delimeter set
		/// </summary>
		public CCU_I20_MEDICATION_HISTORY_Structure(string[] segments)
		{
			this.StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}

		/// <summary>
		/// for parsing message...
		/// </summary>
		public CCU_I20_MEDICATION_HISTORY_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			this.StructureParser(segments, fieldSeperator, encodingChars);
		}
	
		/// <summary>
		/// Called by Structure Constructors to parse a string array into seperate strings 
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int i = 0;
			// Needs at least one segment of at least three characters. SegId always holds the ID
			// of segments[i], the next unread segment.
			string SegId = segments[i].Substring(0,3);
		
			var tmp_cti = new System.Collections.Generic.List<CTI_Segment>();
			var tmp_MEDICATION_ADMINISTRATION_DETAIL = new System.Collections.Generic.List<CCU_I20_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure>();
		
            // ORC is read only when it is the very first segment; otherwise parsing goes straight
            // to the group checks and commonOrder is not set.
            if (SegId == "ORC")
			{
				this.commonOrder = new ORC_Segment(segments[i++], fieldSeperator, encodingChars);
				SegId = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			// Collects every consecutive segment the order detail group claims and passes them to
			// its constructor as one array. Because this check runs before the encoding and
			// administration checks, an ID claimed by more than one group goes to the earliest of
			// them.
			if (CCU_I20_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure.Contains(SegId))
			{
				var tmpList = new System.Collections.Generic.List<string>();
				while (CCU_I20_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure.Contains(SegId))
				{
					tmpList.Add(segments[i++]);
					if (i < segments.Length)
					{
						SegId = segments[i].Substring(0, 3);
					}
					else
					{
						// At the end of the array SegId becomes empty and the loop stops, and the
						// group is still built from the segments collected so far.
						SegId = "";
						break;
					}
				}
				this.medicationOrderDetail = new CCU_I20_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure(tmpList.ToArray(),fieldSeperator,encodingChars);
			}
			if (CCU_I20_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure.Contains(SegId))
			{
				var tmpList = new System.Collections.Generic.List<string>();
				while (CCU_I20_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure.Contains(SegId))
				{
					tmpList.Add(segments[i++]);
					if (i < segments.Length)
					{
						SegId = segments[i].Substring(0, 3);
					}
					else
					{
						SegId = "";
						break;
					}
				}
				this.medicationEncodingDetail = new CCU_I20_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure(tmpList.ToArray(),fieldSeperator,encodingChars);
			}
			if (CCU_I20_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure.Contains(SegId))
			{
				var tmpList = new System.Collections.Generic.List<string>();
				while (CCU_I20_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure.Contains(SegId))
				{
					// A segment that starts a repetition closes the collected list as one group,
					// but only when the list is non-empty, so the first RXA does not create an
					// empty group. RXA, RXA, RXR, OBX, RXA, OBX gives three groups: [RXA], [RXA,
					// RXR, OBX] and [RXA, OBX].
					if (CCU_I20_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure.StartOfStructure(SegId) && tmpList.Count > 0)
					{
						tmp_MEDICATION_ADMINISTRATION_DETAIL.Add(new CCU_I20_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure(tmpList.ToArray(),fieldSeperator,encodingChars));
						tmpList = new System.Collections.Generic.List<string>();
					}
					tmpList.Add(segments[i++]);
					if (i < segments.Length)
					{
						SegId = segments[i].Substring(0, 3);
					}
					else
					{
						SegId = "";
						break;
					}
				}
				// Adds the last collected group. The list cannot be empty here, because the
				// Contains check on entry guarantees the loop body ran at least once.
				tmp_MEDICATION_ADMINISTRATION_DETAIL.Add(new CCU_I20_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure(tmpList.ToArray(),fieldSeperator,encodingChars));
			}
			// CTI segments are read only after the groups, so any segment after the CTI run, a
			// later group segment included, is left unread.
			while (SegId == "CTI")
			{
				tmp_cti.Add(new CTI_Segment(segments[i++], fieldSeperator, encodingChars));
				SegId = i < segments.Length ? segments[i].Substring(0,3) : "";
			}

            // The arrays become empty, not null, when nothing matched, whereas
            // medicationOrderDetail and medicationEncodingDetail are simply not set when their
            // group is absent.
            this.clinicalTrialIdentification = tmp_cti.ToArray();
			this.medicationAdministrationDetail = tmp_MEDICATION_ADMINISTRATION_DETAIL.ToArray();
		}
	
		/// <summary>
		/// returns true if the segment id belongs to this structure
		/// </summary>
		public static bool Contains(string str)
		{
			// For IDs other than ORC and CTI, this defers to the three group checks, so a parent
			// can tell whether any segment ID can belong somewhere inside this structure.
			if (str == "ORC")
				return true;
			if (str == "CTI")
				return true;
			if (CCU_I20_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure.Contains(str))
				return true;
			if (CCU_I20_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure.Contains(str))
				return true;
			if (CCU_I20_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure.Contains(str))
				return true;
			return false;
		}
	
		public static bool StartOfStructure(string str)
		{
			if (str == "ORC")
				return true;
			return false;
		}
	
		/// <summary>
		/// returns the structure as a HL7 string, using the supplied delimiters 
		/// </summary>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			var sb = new System.Text.StringBuilder();
			var tmp = new System.Text.StringBuilder();
			char cr = (char)HL7Constants.ASCII_CR;
	
			// Writes the parts in the same order Parser reads them: ORC, order detail, encoding
			// detail, administration details, then CTI.
			if (this.commonOrder != null)
			{
				sb.Append(cr + this.commonOrder.ToString(fieldSeperator, encodingChars));
			}
			if (this.medicationOrderDetail != null)
			{
				// No CR is added here before group output, unlike the single segments, which each
				// get one in front.
				sb.Append(this.medicationOrderDetail.ToString(fieldSeperator, encodingChars));
			}
			if (this.medicationEncodingDetail != null)
			{
				sb.Append(this.medicationEncodingDetail.ToString(fieldSeperator, encodingChars));
			}
			if (this.medicationAdministrationDetail != null && this.medicationAdministrationDetail.Count() > 0)
			{
				var dataset = this.medicationAdministrationDetail;
				foreach (CCU_I20_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure data in dataset)
				{
					tmp.Append(data.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(tmp);
				tmp = new System.Text.StringBuilder();
			}
			// Null and empty CTI arrays are skipped, and each CTI gets a leading CR.
			if (this.clinicalTrialIdentification != null && this.clinicalTrialIdentification.Count() > 0)
			{
				foreach (CTI_Segment data in this.clinicalTrialIdentification)
				{
					tmp.Append(cr);
					tmp.Append(data.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(tmp);
				tmp = new System.Text.StringBuilder();
			}
			return sb.ToString();
		}
	};
}
