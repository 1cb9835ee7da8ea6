/*
 * Represents an observation carrying extra shipping information: one OBX segment followed by any
 * number of PRT segments. Parser reads them in that order with one running index. Contains and
 * StartOfStructure classify a three-letter segment ID as belonging to this group or opening it.
 * StructureToString writes the segments back, each preceded by a carriage return.
 */
namespace HL7.Structures
{
	public class OSM_R26_SHIPMENT_SHIPPING_OBSERVATION_Structure : Structure
	{
		/// <summary>
		/// id: OBX
		/// name: Observation Result Segment -
		///     Additional Shipping Information
		/// type: Segment
		/// usage: R
		/// cardinality: [1..1]
		/// 
		/// </summary>
		private Segments.OBX_Segment _observationResultSegmentAdditionalShippingInformation { get; set; }
		/// <summary>
		/// id: PRT
		/// sequence: 1
		/// name: Participation for Shipping
		/// type: Segment
		/// usage: O
		/// cardinality: [0..n]
		/// 
		/// </summary>
		private Segments.PRT_Segment[] _participationForShippingObservation { get; set; }
		
		/// <summary>
		/// OBX: name: Observation Result Segment -
		///     Additional Shipping Information
		/// </summary>
		public Segments.OBX_Segment observationResultSegmentAdditionalShippingInformation
		{
			get
			{
				return _observationResultSegmentAdditionalShippingInformation;
			}
			set
			{
				_observationResultSegmentAdditionalShippingInformation = value;
			}
		}
		
		/// <summary>
		/// PRT: name: Participation for Shipping
		/// </summary>
		public Segments.PRT_Segment[] participationForShippingObservation
		{
			get
			{
				return _participationForShippingObservation;
			}
			set
			{
				_participationForShippingObservation = value;
			}
		}
		
		#region Constructors
		
		public OSM_R26_SHIPMENT_SHIPPING_OBSERVATION_Structure() {}
		
		public OSM_R26_SHIPMENT_SHIPPING_OBSERVATION_Structure(string[] segments)
		{
			this.StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		
		public OSM_R26_SHIPMENT_SHIPPING_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			this.StructureParser(segments, fieldSeperator, encodingChars);
		}
		
		#endregion Constructors
		
		#region Methods
		
		/// <summary>
		/// An OBX after the PRT run is not read. For ["OBX…", "PRT…", "OBX…"] the first two are
		/// taken and the last is ignored. If the first segment is not an OBX, that property stays
		/// null, but PRT segments are still collected. An empty array or a first string shorter
		/// than three characters throws.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int i = 0;
			string segment = segments[i].Substring(0, 3);
			System.Collections.Generic.List<Segments.PRT_Segment> segmentListPRT = new System.Collections.Generic.List<Segments.PRT_Segment>();
			if(segment == "OBX")
				{
					observationResultSegmentAdditionalShippingInformation = new Segments.OBX_Segment(segments[i++], fieldSeperator, encodingChars);
					// Becomes "" when no segment is left, so the PRT loop ends without indexing
					// past the end.
					segment = i < segments.Length ? segments[i].Substring(0, 3) : "";
				}
			while(segment == "PRT")
				{
					segmentListPRT.Add(new Segments.PRT_Segment(segments[i++], fieldSeperator, encodingChars));
					segment = i < segments.Length ? segments[i].Substring(0, 3) : "";
				}
			// Set to an array even when no PRT follows, in which case it is empty.
			participationForShippingObservation = segmentListPRT.ToArray();
		}
		
		public static bool Contains(string str)
		{
			if(str == "OBX")
				{
					return true;
				}
			else if(str == "PRT")
				{
					return true;
				}
			else
				{
					return false;
				}
		}
		
		/// <summary>
		/// Only OBX opens a group; PRT passes Contains but cannot begin one.
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			if(str == "OBX")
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
			System.Text.StringBuilder returnStr = new System.Text.StringBuilder();
			System.Text.StringBuilder tempStr = new System.Text.StringBuilder();
			char segmentEnd = '\r';
			if(observationResultSegmentAdditionalShippingInformation != null)
				{
					returnStr.Append(segmentEnd + observationResultSegmentAdditionalShippingInformation.ToString(fieldSeperator, encodingChars));
				}
			// A null or empty array adds nothing. Otherwise each PRT follows the OBX with its own
			// leading '\r', as in "\rOBX…\rPRT…\rPRT…".
			if(participationForShippingObservation != null)
				{
					if(System.Linq.Enumerable.Count(participationForShippingObservation) != 0)
						{
							foreach(var item in participationForShippingObservation)
								{
									tempStr.Append(segmentEnd);
									tempStr.Append(item.ToString(fieldSeperator, encodingChars));
								}
							returnStr.Append(tempStr);
							tempStr = new System.Text.StringBuilder();
						}
				}
			return returnStr.ToString();
		}
		
		#endregion Methods
	}
}
