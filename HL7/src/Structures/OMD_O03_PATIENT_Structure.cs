/*
 * Holds one OMD_O03 patient group: PID, PD1, repeated PRT and NTE segments, an optional nested
 * visit group, repeated insurance groups, GT1 and repeated AL1 segments. The parsing constructors
 * hand the segment strings and delimiters to the inherited StructureParser. The Parser override
 * advances one index through the array and fills the properties in a fixed order.
 * StructureToString emits the members in that same order, so a parsed group keeps its segment
 * sequence. The static Contains and StartOfStructure apply the same code checks that Parser
 * applies to the nested visit and insurance classes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Fields;
using HL7.Segments;

namespace HL7.Structures
{
	public class OMD_O03_PATIENT_Structure : Structure
	{
		private PID_Segment _PID_segment;
		private PD1_Segment _PD1_segment;
		/// <summary>
		/// Gets or sets the PRT children segments
		/// </summary>
		private PRT_Segment[] _PRT_segment;
		/// <summary>
		/// Gets or sets the NTE children segments
		/// </summary>
		private NTE_Segment[] _NTE_segment;
		private GT1_Segment _GT1_segment;
		/// <summary>
		/// Gets or sets the AL1 children segments
		/// </summary>
		private AL1_Segment[] _AL1_segment;
		/// <summary>
		/// Null when no visit group was parsed; all consecutive visit-group segments form this one
		/// structure.
		/// </summary>
		private OMD_O03_PATIENT_PATIENT_VISIT_Structure _OMD_O03_PATIENT_PATIENT_VISIT_structure;
		/// <summary>
		/// One element per insurance group, split by Parser wherever a start segment appears.
		/// </summary>
		private OMD_O03_PATIENT_INSURANCE_Structure[] _OMD_O03_PATIENT_INSURANCE_structure;
		public PID_Segment patientIdentification
		{
			get { return this._PID_segment; }
			set { this._PID_segment = value;  }
		}
		public PD1_Segment additionalDemographics
		{
			get { return this._PD1_segment; }
			set { this._PD1_segment = value;  }
		}
		/// <summary>
		/// Gets or sets the PRT children segments
		/// </summary>
		public PRT_Segment[] participationForPatient
		{
			get { return this._PRT_segment; }
			set { this._PRT_segment = value;  }
		}
		/// <summary>
		/// Gets or sets the NTE children segments
		/// </summary>
		public NTE_Segment[] notesAndCommentsForPatientId
		{
			get { return this._NTE_segment; }
			set { this._NTE_segment = value;  }
		}
		public GT1_Segment guarantor
		{
			get { return this._GT1_segment; }
			set { this._GT1_segment = value;  }
		}
		/// <summary>
		/// Gets or sets the AL1 children segments
		/// </summary>
		public AL1_Segment[] allergyInformation
		{
			get { return this._AL1_segment; }
			set { this._AL1_segment = value;  }
		}
		public OMD_O03_PATIENT_PATIENT_VISIT_Structure patientVisit
		{
			get { return this._OMD_O03_PATIENT_PATIENT_VISIT_structure; }
			set { this._OMD_O03_PATIENT_PATIENT_VISIT_structure = value;  }
		}
		public OMD_O03_PATIENT_INSURANCE_Structure[] insurance
		{
			get { return this._OMD_O03_PATIENT_INSURANCE_structure; }
			set { this._OMD_O03_PATIENT_INSURANCE_structure = value;  }
		}
		/// <summary>
		/// Every member stays null, arrays included; StructureToString checks each for null and for
		/// zero length, so serializing still works.
		/// </summary>
		public OMD_O03_PATIENT_Structure()
		{
		}
		public OMD_O03_PATIENT_Structure(string[] segments)
		{
			// Defaults to '|' as field separator and the standard HL7 component, repetition,
			// escape and subcomponent characters, in that order.
			this.StructureParser(segments, '|', new char[] { '^','~','\\','&' });
		}
		public OMD_O03_PATIENT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			this.StructureParser(segments, fieldSeperator, encodingChars);
		}
		/// <summary>
		/// Consumes segments in the fixed order PID, PD1, PRT*, NTE*, visit group, insurance
		/// groups, GT1, AL1*. A segment that breaks this order ends parsing silently, and the
		/// remaining segments are ignored.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{

			int i = 0;

			// At least one segment is required, and any segment examined must have three or more
			// characters, or the indexing or Substring throws.
			string actual = segments[i].Substring(0, 3);
			List<PRT_Segment> vPRT_segment = new List<PRT_Segment>();
			List<NTE_Segment> vNTE_segment = new List<NTE_Segment>();
			List<AL1_Segment> vAL1_segment = new List<AL1_Segment>();
			List<OMD_O03_PATIENT_INSURANCE_Structure> vOMD_O03_PATIENT_INSURANCE_Structure = new List<OMD_O03_PATIENT_INSURANCE_Structure>();
			if (actual == "PID")
			{
				patientIdentification = new PID_Segment(segments[i++], fieldSeperator, encodingChars);
				// The empty code used past the end makes every following comparison fail, so the
				// array is never read out of range.
				actual = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}
			if (actual == "PD1")
			{
				additionalDemographics = new PD1_Segment(segments[i++], fieldSeperator, encodingChars);
				actual = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}

			// Zero or more PRT segments; with PID, PD1, PRT, NTE the loop reads index 2 only and
			// stops at NTE with i = 3.
			while (actual == "PRT")
			{
				vPRT_segment.Add(new PRT_Segment(segments[i++], fieldSeperator, encodingChars));
				actual = i < segments.Length ? segments[i].Substring(0, 3) : "";

			}

			while (actual == "NTE")
			{
				vNTE_segment.Add(new NTE_Segment(segments[i++], fieldSeperator, encodingChars));
				actual = i < segments.Length ? segments[i].Substring(0, 3) : "";

			}
			// The visit class's Contains decides membership, and every accepted consecutive
			// segment goes into one structure, with no split.
			if (OMD_O03_PATIENT_PATIENT_VISIT_Structure.Contains(actual))
			{
				List<string> OMD_O03_PATIENT_PATIENT_VISIT_structureData = new List<string>();
				while (OMD_O03_PATIENT_PATIENT_VISIT_Structure.Contains(actual))
				{
					OMD_O03_PATIENT_PATIENT_VISIT_structureData.Add(segments[i++]);
					if (i < segments.Length)
						actual = segments[i].Substring(0, 3);
					else
					{
						// Setting the code to "" at the end ends this loop and makes the
						// insurance, GT1 and AL1 checks fail.
						actual = "";
						break;
					}
				}
				patientVisit = new OMD_O03_PATIENT_PATIENT_VISIT_Structure(OMD_O03_PATIENT_PATIENT_VISIT_structureData.ToArray(), fieldSeperator, encodingChars);
			}

			if (OMD_O03_PATIENT_INSURANCE_Structure.Contains(actual))
			{
				List<string> OMD_O03_PATIENT_INSURANCE_structureData = new List<string>();
				while (OMD_O03_PATIENT_INSURANCE_Structure.Contains(actual))
				{
					// The Count test stops an empty group being built when the first segment is a
					// start segment; later start segments close the current group. Codes S, A, A,
					// S give [S, A, A] and [S].
					if (OMD_O03_PATIENT_INSURANCE_Structure.StartOfStructure(actual) && OMD_O03_PATIENT_INSURANCE_structureData.Count > 0)
					{
						vOMD_O03_PATIENT_INSURANCE_Structure.Add(new OMD_O03_PATIENT_INSURANCE_Structure(OMD_O03_PATIENT_INSURANCE_structureData.ToArray(), fieldSeperator, encodingChars));
						OMD_O03_PATIENT_INSURANCE_structureData = new List<string>();
					}
					OMD_O03_PATIENT_INSURANCE_structureData.Add(segments[i++]);
					if (i < segments.Length)
						actual = segments[i].Substring(0, 3);
					else
					{
						actual = "";
						break;
					}
				}
				// The loop never closes the final group, so it is added here; at least one
				// insurance element results once this branch is entered.
				vOMD_O03_PATIENT_INSURANCE_Structure.Add(new OMD_O03_PATIENT_INSURANCE_Structure(OMD_O03_PATIENT_INSURANCE_structureData.ToArray(), fieldSeperator, encodingChars));
			}
			// If GT1 arrives before the insurance segments it is read, but any insurance segments
			// after it are not.
			if (actual == "GT1")
			{
				guarantor = new GT1_Segment(segments[i++], fieldSeperator, encodingChars);
				actual = i < segments.Length ? segments[i].Substring(0, 3) : "";
			}

			while (actual == "AL1")
			{
				vAL1_segment.Add(new AL1_Segment(segments[i++], fieldSeperator, encodingChars));
				actual = i < segments.Length ? segments[i].Substring(0, 3) : "";

			}
			// The arrays are always assigned, empty rather than null when no segments matched.
			participationForPatient = vPRT_segment.ToArray();
			notesAndCommentsForPatientId = vNTE_segment.ToArray();
			allergyInformation = vAL1_segment.ToArray();
			insurance = vOMD_O03_PATIENT_INSURANCE_Structure.ToArray();
		}
		/// <summary>
		/// Check if the segment is part of the structure
		/// </summary>
		/// <param name="str"></param>
		/// <returns>true/false</returns>
		public static bool Contains(string str)
		{
			// Matches this group's six codes exactly, then defers to the nested visit and
			// insurance classes for their codes.
			if (str == "PID")
			{
				return true;
			}
			if (str == "PD1")
			{
				return true;
			}
			if (str == "PRT")
			{
				return true;
			}
			if (str == "NTE")
			{
				return true;
			}
			if (str == "GT1")
			{
				return true;
			}
			if (str == "AL1")
			{
				return true;
			}
			if (OMD_O03_PATIENT_PATIENT_VISIT_Structure.Contains(str))
			{
				return true;
			}
			if (OMD_O03_PATIENT_INSURANCE_Structure.Contains(str))
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Check if the segment is a start segment for the structure
		/// </summary>
		/// <param name="str"></param>
		/// <returns>true/false</returns>
		public static bool StartOfStructure(string str)
		{
			// Only PID marks the start of a patient group, which is the first segment Parser
			// expects.
			if (str == "PID")
			{
				return true;
			}
			return false;
		}


		protected override String StructureToString(char fieldSeperator, char[] encodingChars)
		{
			var builder = new StringBuilder();
			var subStructureBuilder = new StringBuilder();
			// Each segment is prefixed, not followed, by a carriage return, so the result begins
			// with one.
			char SegmentDelimiter = '\x0D';
			if (patientIdentification != null)
			{
				builder.Append("" + SegmentDelimiter + patientIdentification.ToString(fieldSeperator, encodingChars));
			}
			if (additionalDemographics != null)
			{
				builder.Append("" + SegmentDelimiter + additionalDemographics.ToString(fieldSeperator, encodingChars));
			}

			// Repeated segments go into subStructureBuilder first and are then appended to
			// builder; renewing it afterwards keeps them from being written twice.
			if (participationForPatient != null && participationForPatient.Count() != 0)
			{
				{ foreach (var item_PRT_Segment in participationForPatient) 
					{ subStructureBuilder.Append(SegmentDelimiter); subStructureBuilder.Append(item_PRT_Segment.ToString(fieldSeperator, encodingChars)); }
				}

				builder.Append("" + subStructureBuilder);
				subStructureBuilder = new StringBuilder();
			}

			if (notesAndCommentsForPatientId != null && notesAndCommentsForPatientId.Count() != 0)
			{
				{ foreach (var item_NTE_Segment in notesAndCommentsForPatientId) 
					{ subStructureBuilder.Append(SegmentDelimiter); subStructureBuilder.Append(item_NTE_Segment.ToString(fieldSeperator, encodingChars)); }
				}

				builder.Append("" + subStructureBuilder);
				subStructureBuilder = new StringBuilder();
			}
			if (patientVisit != null)
			{
				// Appended as the nested structure returns it, with no delimiter added here.
				builder.Append("" + patientVisit.ToString(fieldSeperator, encodingChars));
			}
			if (insurance != null && insurance.Count() != 0)
			{
				foreach (var structure in insurance)
				{
					// Groups are written in array order, the same order in which Parser collected
					// them.
					subStructureBuilder.Append(structure.ToString(fieldSeperator, encodingChars));
				}

				builder.Append("" + subStructureBuilder);
				subStructureBuilder = new StringBuilder();
			}
			if (guarantor != null)
			{
				// Comes after the insurance groups, which is the order Parser reads.
				builder.Append("" + SegmentDelimiter + guarantor.ToString(fieldSeperator, encodingChars));
			}

			if (allergyInformation != null && allergyInformation.Count() != 0)
			{
				{ foreach (var item_AL1_Segment in allergyInformation) 
					{ subStructureBuilder.Append(SegmentDelimiter); subStructureBuilder.Append(item_AL1_Segment.ToString(fieldSeperator, encodingChars)); }
				}

				builder.Append("" + subStructureBuilder);
				subStructureBuilder = new StringBuilder();
			}

			return builder.ToString();
		}
	}
}
