/*
 * Parses one SAC-led group of HL7 v2 segments from an array of segment strings and renders it back
 * to text. Parser reads an optional SAC, an optional INV, and then a run of segments that the
 * nested order structure claims, cut into one order per start segment. The static Contains and
 * StartOfStructure let an enclosing parser decide which segments belong here and where a new group
 * begins. StructureToString writes the parts in the same order that Parser reads them.
 */
namespace HL7.Structures
{
	using System;
	using System.Linq;
	
	public class OUL_R23_SPECIMEN_CONTAINER_Structure : Structure
	{
		
		private HL7.Segments.SAC_Segment containerInformationField;
		private HL7.Segments.INV_Segment detailedSubstanceInformationField;
		private OUL_R23_SPECIMEN_CONTAINER_ORDER_Structure[] order1Field;
		
		public HL7.Segments.SAC_Segment containerInformation
		{
			get { return this.containerInformationField; }
			set { this.containerInformationField = value; }
		}

		public HL7.Segments.INV_Segment detailedSubstanceInformationEGIdLotManufacturerOfQcSpecimen
		{
			get { return this.detailedSubstanceInformationField; }
			set { this.detailedSubstanceInformationField = value; }
		}

		public OUL_R23_SPECIMEN_CONTAINER_ORDER_Structure[] order1
		{
			get { return this.order1Field; }
			set { this.order1Field = value; }
		}
		
		public OUL_R23_SPECIMEN_CONTAINER_Structure()
		{
		}
		
		public OUL_R23_SPECIMEN_CONTAINER_Structure(string[] segments)
		{
			this.StructureParser(segments, '|', new char[] {
                            '^',
                            '~',
                            '\\',
                            '&'});
		}
		
		public OUL_R23_SPECIMEN_CONTAINER_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			this.StructureParser(segments, fieldSeperator, encodingChars);
		}
		
		/// <summary>
		/// A segment is identified by its first three characters, so an empty array or a segment
		/// shorter than three characters throws. Parsing stops at the first name not expected at
		/// that point and leaves any later segments unread.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int index = 0;
			string name = segments[index].Substring(0, 3);
			System.Collections.Generic.List<OUL_R23_SPECIMEN_CONTAINER_ORDER_Structure> order1List = new System.Collections.Generic.List<OUL_R23_SPECIMEN_CONTAINER_ORDER_Structure>();
			if ((name == "SAC"))
			{
				this.containerInformation = new HL7.Segments.SAC_Segment(segments[index++], fieldSeperator, encodingChars);
				name = ((index < segments.Length) ? segments[index].Substring(0, 3) : "");
			}
			if ((name == "INV"))
			{
				this.detailedSubstanceInformationEGIdLotManufacturerOfQcSpecimen = new HL7.Segments.INV_Segment(segments[index++], fieldSeperator, encodingChars);
				name = ((index < segments.Length) ? segments[index].Substring(0, 3) : "");
			}
			// A collected group is closed each time a start-of-order name arrives after at least
			// one segment has been gathered. If S starts an order, the names S, T, S give two
			// orders, [S, T] and [S].
			if (OUL_R23_SPECIMEN_CONTAINER_ORDER_Structure.Contains(name))
			{
				System.Collections.Generic.List<string> structureSegments = new System.Collections.Generic.List<string>();
				while (OUL_R23_SPECIMEN_CONTAINER_ORDER_Structure.Contains(name))
				{
					if ((OUL_R23_SPECIMEN_CONTAINER_ORDER_Structure.StartOfStructure(name) 
								&& (structureSegments.Count > 0)))
					{
						order1List.Add(new OUL_R23_SPECIMEN_CONTAINER_ORDER_Structure(structureSegments.ToArray(), fieldSeperator, encodingChars));
						structureSegments = new System.Collections.Generic.List<string>();
					}
					structureSegments.Add(segments[index++]);
					if ((index < segments.Length))
					{
						name = segments[index].Substring(0, 3);
						continue;
					}
					// Setting the name to empty at the end of input ends the loop, and the empty
					// name matches nothing afterwards.
					name = "";
					break;
				}
				// Closes the last group, which the loop never flushes itself; the group holds at
				// least the segment that let this block be entered.
				order1List.Add(new OUL_R23_SPECIMEN_CONTAINER_ORDER_Structure(structureSegments.ToArray(), fieldSeperator, encodingChars));
			}
			// order1 is always set, to an empty array when no orders matched, while an absent SAC
			// or INV leaves its property null.
			this.order1 = order1List.ToArray();
		}
		
		public static bool Contains(string str)
		{
			if ((str == "SAC"))
			{
				return true;
			}
			else if ((str == "INV"))
			{
				return true;
			}
			else if (OUL_R23_SPECIMEN_CONTAINER_ORDER_Structure.Contains(str))
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Only SAC opens a new group, although Parser also accepts a group without one.
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			if ((str == "SAC"))
			{
				return true;
			}
			return false;
		}
		
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			System.Text.StringBuilder lineSb = new System.Text.StringBuilder();
			char rStr = '\r';
			if ((this.containerInformation != null))
			{
				sb.Append(string.Concat(rStr, this.containerInformation.ToString(fieldSeperator, encodingChars)));
			}
			if ((this.detailedSubstanceInformationEGIdLotManufacturerOfQcSpecimen != null))
			{
				sb.Append(string.Concat(rStr, this.detailedSubstanceInformationEGIdLotManufacturerOfQcSpecimen.ToString(fieldSeperator, encodingChars)));
			}
			if (((this.order1 != null) 
						&& (Enumerable.Count<OUL_R23_SPECIMEN_CONTAINER_ORDER_Structure>(this.order1) != 0)))
			{
				OUL_R23_SPECIMEN_CONTAINER_ORDER_Structure[] order1KeyList = this.order1;
				int order1Index = 0;
				while ((order1Index < order1KeyList.Length))
				{
					OUL_R23_SPECIMEN_CONTAINER_ORDER_Structure segmentItem = order1KeyList[order1Index];
					// This loop adds no '\r' before an order, unlike the single segments above, so
					// separators between order segments come only from each order's own text.
					lineSb.Append(segmentItem.ToString(fieldSeperator, encodingChars));
					order1Index = (order1Index + 1);
				}
				sb.Append(lineSb);
				lineSb = new System.Text.StringBuilder();
			}
			return sb.ToString();
		}
	}
}
