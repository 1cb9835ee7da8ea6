using HL7.Tables;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
	/// <summary>
	/// Object representation for the HL7 structure RDR_RDR_DEFINITION_ORDER_DISPENSE with the data type Group with a cardinality of [1..*].
	/// <para>
	/// Refer to HL7 v2.6 Component Table: RDR_RDR_DEFINITION_ORDER_DISPENSE documentation for more details.
	/// </para>
	/// </summary>
	public class RDR_RDR_DEFINITION_ORDER_DISPENSE_Structure : Structure
	{
		private RXD_Segment _pharmacyTreatmentDispense = null;
		private RXR_Segment[] _pharmacyTreatmentRoute = null;
		private RXC_Segment[] _pharmacyTreatmentComponent = null;
	
		/// <summary>
		/// Gets or sets the pharmacy/treatment dispense.
		/// <para>
		/// RXD : Pharmacy/Treatment Dispense is a element with cardinality [1..1].
		/// </para>
		/// <para>
		/// Refer to your HL7 v2.6 documentation for RXD for relevant documentation around  its use.
		/// </para>
		/// </summary>
		public RXD_Segment pharmacyTreatmentDispense
		{
			get { return _pharmacyTreatmentDispense; }
			set { _pharmacyTreatmentDispense = value; }
		}

		/// <summary>
		/// Gets or sets the pharmacy/treatment route.
		/// <para>
		/// RXR : Pharmacy/Treatment Route is a element with cardinality [0..*].
		/// </para>
		/// <para>
		/// Refer to your HL7 v2.6 documentation for RXR for relevant documentation around  its use.
		/// </para>
		/// </summary>
		public RXR_Segment[] pharmacyTreatmentRoute
		{
			get { return _pharmacyTreatmentRoute; }
			set { _pharmacyTreatmentRoute = value; }
		}

		/// <summary>
		/// Gets or sets the pharmacy/treatment component.
		/// <para>
		/// RXC : Pharmacy/Treatment Component is a element with cardinality [0..*].
		/// </para>
		/// <para>
		/// Refer to your HL7 v2.6 documentation for RXC for relevant documentation around  its use.
		/// </para>
		/// </summary>
		public RXC_Segment[] pharmacyTreatmentComponent
		{
			get { return _pharmacyTreatmentComponent; }
			set { _pharmacyTreatmentComponent = value; }
		}

	  
		/// <summary>
		/// Initializes a new instance of the RDR_RDR_DEFINITION_ORDER_DISPENSE_Structure class.
		/// </summary>
		public RDR_RDR_DEFINITION_ORDER_DISPENSE_Structure()
			:base()
		{ 
		
		}

		/// <summary>
		/// Initializes a new instance of the RDR_RDR_DEFINITION_ORDER_DISPENSE_Structure class.
		/// </summary>
		/// <param name="segments">HL7 Encoded string array.</param>
		public RDR_RDR_DEFINITION_ORDER_DISPENSE_Structure(string[] segments)
			: base()
		{ 
			StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'});
		}

		/// <summary>
		/// Initializes a new instance of the RDR_RDR_DEFINITION_ORDER_DISPENSE_Structure class.
		/// </summary>
		/// <param name="segments">HL7 Encoded string array.</param>
		/// <param name="fieldSeperator">Field seperator character.</param>
		/// <param name="encodingChars">Encoding characters to use.</param>
		public RDR_RDR_DEFINITION_ORDER_DISPENSE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
			: base()
		{ 
			StructureParser(segments, fieldSeperator, encodingChars);
		}

		/// <exclude />
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int offset = 0;
			
			// Order is fixed: optional RXD, then RXR lines, then RXC lines. An RXR after any RXC
			// ends the parse and is dropped.
			string identifier = segments[offset].Substring(0,3);

			List<RXR_Segment> _temp_pharmacyTreatmentRoute = new List<RXR_Segment>();
			List<RXC_Segment> _temp_pharmacyTreatmentComponent = new List<RXC_Segment>();

			if (identifier == "RXD")
			{
				pharmacyTreatmentDispense = new RXD_Segment(segments[offset++], fieldSeperator, encodingChars);
				identifier = offset<segments.Length ? segments[offset].Substring(0,3) : "";
			}

			// Zero or more route lines; the loop stops at the first non-RXR identifier or at the
			// end of the array.
			while (identifier == "RXR")
			{
				_temp_pharmacyTreatmentRoute.Add(new RXR_Segment(segments[offset++], fieldSeperator, encodingChars));
				identifier = offset<segments.Length ? segments[offset].Substring(0,3) : "";
			}

			while (identifier == "RXC")
			{
				_temp_pharmacyTreatmentComponent.Add(new RXC_Segment(segments[offset++], fieldSeperator, encodingChars));
				identifier = offset<segments.Length ? segments[offset].Substring(0,3) : "";
			}

			// Empty lists become empty arrays, so both repeating members are non-null after
			// parsing even with only an RXD.
			this.pharmacyTreatmentRoute = _temp_pharmacyTreatmentRoute.ToArray();
			this.pharmacyTreatmentComponent = _temp_pharmacyTreatmentComponent.ToArray();
		}
		
		/// <summary>
		/// Determines whether the specified string is a valid segment for RDR_RDR_DEFINITION_ORDER_DISPENSE.
		/// </summary>
		/// <param name="str">String containing HL7 segment type string code e.g. "MSH".</param>
		/// <returns>true if matched; otherwise false.</returns>
		public static bool Contains(string str)
		{
			if (str == "RXD") return true;
			else if (str == "RXR") return true;
			else if (str == "RXC") return true;
            else return false;
		    
		}

		/// <summary>
		/// Determines whether the specified string is the starting segment for RDR_RDR_DEFINITION_ORDER_DISPENSE.
		/// </summary>
		/// <param name="str">String containing HL7 segment type string code e.g. "MSH".</param>
		/// <returns>true if matched; otherwise false.</returns>
		public static bool StartOfStructure(string str)
		{
			if (str == "RXD") return true;
			else return false;
		    
		}

		/// <exclude />
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder result = new StringBuilder();
			StringBuilder sb = new StringBuilder();
			char terChar = '\r';
	
			if (pharmacyTreatmentDispense != null)
			{
				// Writes RXD, routes, then components in that order, each prefixed by a carriage
				// return, so reparsing the output sees the same order.
				result.Append(terChar + pharmacyTreatmentDispense.ToString(fieldSeperator, encodingChars));
			}

			if (pharmacyTreatmentRoute != null && pharmacyTreatmentRoute.Count() != 0)
			{
				foreach( RXR_Segment rxr in pharmacyTreatmentRoute)
				{
					sb.Append(terChar);
					sb.Append(rxr.ToString(fieldSeperator, encodingChars));
				}
				result.Append(sb);
				sb = new StringBuilder();
			}

			if (pharmacyTreatmentComponent != null && pharmacyTreatmentComponent.Count() != 0)
			{
				foreach( RXC_Segment rxc in pharmacyTreatmentComponent)
				{
					sb.Append(terChar);
					sb.Append(rxc.ToString(fieldSeperator, encodingChars));
				}
				result.Append(sb);
				sb = new StringBuilder();
			}

			return result.ToString();
		}
	}
	
}
