/*
 * Holds one patient visit group parsed from HL7 segment lines: a PV1 segment followed by an
 * optional PV2. Parser walks the segment array by each line's three-character tag and takes the
 * segments only in that order. StructureToString writes the present segments back out. The static
 * Contains and StartOfStructure let a containing parser tell which tags belong to this group and
 * which one opens it.
 */
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
	public class PPP_PCB_PATIENT_VISIT_Structure : Structure
	{
		private HL7.Segments.PV1_Segment _patientVisit;
		private HL7.Segments.PV2_Segment _patientVisit1;
		
		public HL7.Segments.PV1_Segment patientVisit { get { return _patientVisit;} set{ _patientVisit=value; } }
		public HL7.Segments.PV2_Segment patientVisit1 { get { return _patientVisit1;} set{ _patientVisit1=value; } }
		

		public PPP_PCB_PATIENT_VISIT_Structure() : base(){}
		
		/// <summary>
		/// Supplies the standard HL7 delimiters: '|' between fields and '^', '~', '\\', '&amp;' as
		/// encoding characters.
		/// </summary>
		public PPP_PCB_PATIENT_VISIT_Structure(string[] segments) : this(segments, '|', new char[]{'^','~','\\','&'}) {}
		public PPP_PCB_PATIENT_VISIT_Structure(string[] segments, char fieldSeperator, char[] encodingChars) : base() { StructureParser(segments, fieldSeperator, encodingChars); 
		}
		
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) 
		{
			int currentSegment = 0;
			// An empty array throws here, and so does a first segment shorter than three
			// characters, because of Substring.
			string nextLine = segments[currentSegment].Substring(0,3);
			// Start at Position 0
			if (nextLine == "PV1") 
			{
				patientVisit = new HL7.Segments.PV1_Segment(segments[currentSegment++], fieldSeperator, encodingChars);
				// The empty string marks the end of the array, so no later tag test can match past
				// it.
				nextLine = currentSegment < segments.Length ? segments[currentSegment].Substring(0,3) : "";
			}
			// Parse Optional Structures
			if (nextLine == "PV2") 
			{
				// This is reached after a PV1 or directly when the first segment is PV2; any
				// segments after this one are left unconsumed.
				patientVisit1 = new HL7.Segments.PV2_Segment(segments[currentSegment++], fieldSeperator, encodingChars);
				nextLine = currentSegment < segments.Length ? segments[currentSegment].Substring(0,3) : "";
			}
		}
		
		public static bool Contains(string str)
		{
			if (str == "PV1") 
			{
				return true;
			}
			else if (str == "PV2") 
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Only PV1 opens a group, so a lone PV2 can continue one but never starts a new one.
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			if (str == "PV1") 
			{
				return true;
			}
			return false;
		}
		
		protected override string StructureToString(char fieldSeperator, char[] encodingChars) 
		{
			StringBuilder out1 = new StringBuilder();
			StringBuilder line = new StringBuilder();
			// Every present segment gets a leading '\r', so with both set the result is
			// "\rPV1...\rPV2...": a leading terminator and none at the end.
			char lastTerminater = '\r';
			if (patientVisit != null) 
			{
				out1.Append(lastTerminater + patientVisit.ToString(fieldSeperator, encodingChars));
			}
			if (patientVisit1 != null) 
			{
				out1.Append(lastTerminater + patientVisit1.ToString(fieldSeperator, encodingChars));
			}
			return out1.ToString();
		}
	}
}
