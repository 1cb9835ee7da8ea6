/*
 * Holds one Clinical Order Object group: at most one each of an OBR, RXO, ODS and PR1 segment.
 * Parser reads them with a single cursor in that fixed order, and each one is optional.
 * StructureToString writes the present segments back in the same order. Contains reports the four
 * names that belong here, and StartOfStructure marks OBR as the segment that opens a new repeat.
 */
namespace HL7.Structures
{
	#region Using Directives

	using System;
	using System.Text;
	using System.Linq;
	using System.Text.RegularExpressions;
	using HL7;
	using HL7.DataTypes;
	using HL7.Segments;

	#endregion

	/// <summary>
	/// <p>Group Name: Clinical Order Object Group</p> 	 
	/// <p>Parent Structure: Clinical Order.Clinical Order Detail</p> 	
	/// </summary> 	
	public class CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_DETAIL_CLINICAL_ORDER_OBJECT_Structure : Structure
	{
		/// <summary>
		/// Each field stays null unless its segment was found at its place in the order; this group
		/// has no repeats.
		/// </summary>
		private OBR_Segment _observation;
		private RXO_Segment _pharmacyTreatmentOrder;
		private ODS_Segment _dietaryOrderSupplPrefer;
		private PR1_Segment _procedure;

		public OBR_Segment observation
		{
			get { return _observation; }
			set { _observation = value; }
		}

		public RXO_Segment pharmacyTreatmentOrder
		{
			get { return _pharmacyTreatmentOrder; }
			set { _pharmacyTreatmentOrder = value; }
		}

		public ODS_Segment dietaryOrderSupplPrefer
		{
			get { return _dietaryOrderSupplPrefer; }
			set { _dietaryOrderSupplPrefer = value; }
		}

		public PR1_Segment procedure
		{
			get { return _procedure; }
			set { _procedure = value; }
		}
		
	
		#region Constructors

		public CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_DETAIL_CLINICAL_ORDER_OBJECT_Structure()
		{ }
		
		public CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_DETAIL_CLINICAL_ORDER_OBJECT_Structure(string[] segments)
		{
			this.StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		
		public CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_DETAIL_CLINICAL_ORDER_OBJECT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			this.StructureParser(segments, fieldSeperator, encodingChars);
		}
		#endregion
		
		/// <summary>
		/// Read a string to populate the class object structure.
		/// </summary>
		/// <param name="segments">String of the segments for parsing.</param>
		/// <param name="fieldSeperator">Field seperator.</param>
		/// <param name="encodingChars">Encoding chars array.</param>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int segmentPosition = 0;
			// segments must be non-empty, and its first string must be at least three characters
			// long, or this line throws.
			string segmentName = segments[segmentPosition].Substring(0,3);
			// Each check reads at most one segment, and only when it comes after the earlier ones
			// in OBR, RXO, ODS, PR1 order. The names PR1 then OBR set only procedure and leave the
			// OBR unread. The names RXO then PR1 set pharmacyTreatmentOrder and procedure and
			// leave observation null.
			if (segmentName == "OBR")
			{
				this.observation = new OBR_Segment(segments[segmentPosition++], fieldSeperator, encodingChars);
				segmentName = (segmentPosition < segments.Length) ? segments[segmentPosition].Substring(0,3) : "";
			}
			if (segmentName == "RXO")
			{
				this.pharmacyTreatmentOrder = new RXO_Segment(segments[segmentPosition++], fieldSeperator, encodingChars);
				segmentName = (segmentPosition < segments.Length) ? segments[segmentPosition].Substring(0,3) : "";
			}
			if (segmentName == "ODS")
			{
				this.dietaryOrderSupplPrefer = new ODS_Segment(segments[segmentPosition++], fieldSeperator, encodingChars);
				segmentName = (segmentPosition < segments.Length) ? segments[segmentPosition].Substring(0,3) : "";
			}
			if (segmentName == "PR1")
			{
				this.procedure = new PR1_Segment(segments[segmentPosition++], fieldSeperator, encodingChars);
				segmentName = (segmentPosition < segments.Length) ? segments[segmentPosition].Substring(0,3) : "";
			}
		}
		
		/// <summary>
		/// Confirms if a segment is contained in this structure.
		/// </summary>
		/// <param name="str">Segment name.</param>
		public static bool Contains(string str)
		{
			// Accepts the four names regardless of their order; only Parser applies the order.
			if (str == "OBR")
				return true;
			if (str == "RXO")
				return true;
			if (str == "ODS")
				return true;
			if (str == "PR1")
				return true;
			return false;
		}

		/// <summary>
		/// Confirms if a segment is the first segment of the current structure.
		/// </summary>
		/// <param name="str">Segment name.</param>
		public static bool StartOfStructure(string str)
		{
			// Only OBR counts as a start. RXO, ODS or PR1 can still begin a group when it comes
			// first in the segments given to Parser, since every step there is optional.
			if (str == "OBR")
				return true;
			return false;
		}
		
		/// <summary>
		/// Converts the structure to string.
		/// </summary>
		/// <param name="fieldSeperator">FiledSeperator.</param>
		/// <param name="encodingChars">Encoding chars.</param>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder structureFinalString = new StringBuilder();
			StringBuilder sbRepeats = new StringBuilder();
			// A '\r' precedes each present segment, so the text begins with a carriage return and
			// absent segments add nothing.
			char lineEnd = '\r';
			if (this.observation != null)
			{
				structureFinalString.Append(lineEnd + this.observation.ToString(fieldSeperator, encodingChars));
			}
			if (this.pharmacyTreatmentOrder != null)
			{
				structureFinalString.Append(lineEnd + this.pharmacyTreatmentOrder.ToString(fieldSeperator, encodingChars));
			}
			if (this.dietaryOrderSupplPrefer != null)
			{
				structureFinalString.Append(lineEnd + this.dietaryOrderSupplPrefer.ToString(fieldSeperator, encodingChars));
			}
			if (this.procedure != null)
			{
				structureFinalString.Append(lineEnd + this.procedure.ToString(fieldSeperator, encodingChars));
			}
			return structureFinalString.ToString();
		}
	}
}
