/*
 * Parses a run of HL7 segment strings into a list of RXA segments, an optional RXR segment and a
 * list of OBX segments, and writes them back out in that same order. Parser reads strictly in the
 * order RXA run, RXR, OBX run, and it stops at the first segment ID that does not fit the next
 * step, so anything after that ID is left unread. The static Contains and StartOfStructure checks
 * let an enclosing structure gather the segment strings it hands to the constructors and split
 * them into groups.
 */
using HL7.DataTypes;
using HL7.Segments;
using System.Linq;

namespace HL7.Structures
{
	/* Medication Administration Detail */
    public class CCU_I20_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure : Structure
	{
		/// <summary>
		/// Holds the RXA segments read by Parser, which sets it to an empty array rather than null
		/// when no RXA comes first.
		/// </summary>
		private RXA_Segment[] rxa;
		private RXR_Segment rxr;
		private OBX_Segment[] obx;

		/// <summary>
		/// RXA - [1..*] pharmacyTreatmentAdministration
		/// </summary>
		public RXA_Segment[] pharmacyTreatmentAdministration { get { return rxa; } set { rxa = value; } }
		/// <summary>
		/// RXR - [0..1] pharmacyTreatmentRoute
		/// </summary>
		public RXR_Segment pharmacyTreatmentRoute { get { return rxr; } set { rxr = value; } }
		/// <summary>
		/// OBX - [0..*] observationResult
		/// </summary>
		public OBX_Segment[] observationResult { get { return obx; } set { obx = value; } }
	
		/// <summary>
		/// for new messages
		/// </summary>
		public CCU_I20_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure()
		{
		}

		/// <summary>
		/// for parsing message... with default delimeter set
		/// </summary>
		public CCU_I20_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure(string[] segments)
		{
			// Uses the usual HL7 delimiters: '|' between fields, and ^, ~, \\ and & as the
			// component, repetition, escape and subcomponent characters.
			this.StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}

		/// <summary>
		/// for parsing message...
		/// </summary>
		public CCU_I20_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			this.StructureParser(segments, fieldSeperator, encodingChars);
		}
	
		/// <summary>
		/// Called by Structure Constructors to parse a string array into seperate strings 
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int i = 0;
			// The first three characters are taken as the segment ID, so the array needs at least
			// one element and each segment string needs at least three characters, or Substring or
			// the indexer throws.
			string SegId = segments[i].Substring(0,3);
		
			var tmp_rxa = new System.Collections.Generic.List<RXA_Segment>();
			var tmp_obx = new System.Collections.Generic.List<OBX_Segment>();
		
			while (SegId == "RXA")
			{
				tmp_rxa.Add(new RXA_Segment(segments[i++], fieldSeperator, encodingChars));
				// Reads the next segment's ID, or uses an empty string at the end of the array, so
				// every later check fails and parsing stops.
				SegId = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			// RXR is read only if it directly follows the RXA run, so an RXR placed after an OBX
			// is never read.
			if (SegId == "RXR")
			{
				this.pharmacyTreatmentRoute = new RXR_Segment(segments[i++], fieldSeperator, encodingChars);
				SegId = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			while (SegId == "OBX")
			{
				tmp_obx.Add(new OBX_Segment(segments[i++], fieldSeperator, encodingChars));
				SegId = i < segments.Length ? segments[i].Substring(0,3) : "";
			}

            // Converting the lists leaves both arrays empty, not null, when no matching segment
            // was found.
            this.pharmacyTreatmentAdministration = tmp_rxa.ToArray();
			this.observationResult = tmp_obx.ToArray();
		}
	
		/// <summary>
		/// returns true if the segment id belongs to this structure
		/// </summary>
		public static bool Contains(string str)
		{
			if (str == "RXA")
				return true;
			if (str == "RXR")
				return true;
			if (str == "OBX")
				return true;
			return false;
		}
	
		public static bool StartOfStructure(string str)
		{
			if (str == "RXA")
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
	
			// Null and empty arrays are both skipped. Each segment gets a carriage return in front
			// of it, so two RXA and one OBX give CR RXA CR RXA CR OBX, with a leading CR and none
			// at the end.
			if (this.pharmacyTreatmentAdministration != null && this.pharmacyTreatmentAdministration.Count() > 0)
			{
				foreach (RXA_Segment data in this.pharmacyTreatmentAdministration)
				{
					tmp.Append(cr);
					tmp.Append(data.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(tmp);
				tmp = new System.Text.StringBuilder();
			}
			if (this.pharmacyTreatmentRoute != null)
			{
				sb.Append(cr + this.pharmacyTreatmentRoute.ToString(fieldSeperator, encodingChars));
			}
			if (this.observationResult != null && this.observationResult.Count() > 0)
			{
				foreach (OBX_Segment data in this.observationResult)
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
