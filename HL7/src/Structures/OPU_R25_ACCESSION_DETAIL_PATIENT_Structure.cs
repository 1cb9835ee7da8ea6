/*
 * Models the patient part of an accession detail: one PID, an optional PD1, any number of PRT
 * segments and any number of nested patient-observation structures. Parser walks the segment
 * strings once with a single index. It builds the fixed segments directly and collects raw strings
 * for nested groups, handing each group to the child constructor whenever the child's
 * StartOfStructure reports a new one. Contains also accepts every ID the child accepts, so the
 * observation segments are classed with the patient. StructureToString writes the parts back in
 * parse order.
 */
namespace HL7.Structures
{
	public class OPU_R25_ACCESSION_DETAIL_PATIENT_Structure : Structure
	{
		/// <summary>
		/// id: PID
		/// name: Patient Identification Segment
		/// type: Segment
		/// usage: R
		/// cardinality: [1..1]
		/// 
		/// </summary>
		private Segments.PID_Segment _patient { get; set; }
		/// <summary>
		/// id: PD1
		/// name: Patient Additional Demographic
		/// type: Segment
		/// usage: O
		/// cardinality: [0..1]
		/// 
		/// </summary>
		private Segments.PD1_Segment _additionalDemographics { get; set; }
		/// <summary>
		/// id: PRT
		/// sequence: 1
		/// name: Participation for Patient segment
		/// type: Segment
		/// usage: O
		/// cardinality: [0..n]
		/// 
		/// </summary>
		private Segments.PRT_Segment[] _participationForPatient { get; set; }
		/// <summary>
		/// id: PATIENT_OBSERVATION
		/// sequence: 2
		/// name: PATIENT_OBSERVATION
		/// type: Structure
		/// usage: 
		/// cardinality: [0..n]
		/// 
		/// </summary>
		private OPU_R25_ACCESSION_DETAIL_PATIENT_PATIENT_OBSERVATION_Structure[] _patientObservation { get; set; }
		
		/// <summary>
		/// PID: name: Patient Identification Segment
		/// </summary>
		public Segments.PID_Segment patient
		{
			get
			{
				return _patient;
			}
			set
			{
				_patient = value;
			}
		}
		
		/// <summary>
		/// PD1: name: Patient Additional Demographic
		/// </summary>
		public Segments.PD1_Segment additionalDemographics
		{
			get
			{
				return _additionalDemographics;
			}
			set
			{
				_additionalDemographics = value;
			}
		}
		
		/// <summary>
		/// PRT: name: Participation for Patient segment
		/// </summary>
		public Segments.PRT_Segment[] participationForPatient
		{
			get
			{
				return _participationForPatient;
			}
			set
			{
				_participationForPatient = value;
			}
		}
		
		/// <summary>
		/// PATIENT_OBSERVATION: name: PATIENT_OBSERVATION
		/// </summary>
		public OPU_R25_ACCESSION_DETAIL_PATIENT_PATIENT_OBSERVATION_Structure[] patientObservation
		{
			get
			{
				return _patientObservation;
			}
			set
			{
				_patientObservation = value;
			}
		}
		
		#region Constructors
		
		public OPU_R25_ACCESSION_DETAIL_PATIENT_Structure() {}
		
		public OPU_R25_ACCESSION_DETAIL_PATIENT_Structure(string[] segments)
		{
			this.StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		
		public OPU_R25_ACCESSION_DETAIL_PATIENT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			this.StructureParser(segments, fieldSeperator, encodingChars);
		}
		
		#endregion Constructors
		
		#region Methods
		
		/// <summary>
		/// Segments must come in the order PID, PD1, PRT…, observation. Parsing stops at the first
		/// ID that fits no later slot, and the rest of the array is ignored. A missing PID does not
		/// stop parsing; the PD1 check then runs against the first segment.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int i = 0;
			string segment = segments[i].Substring(0, 3);
			System.Collections.Generic.List<Segments.PRT_Segment> segmentListPRT = new System.Collections.Generic.List<Segments.PRT_Segment>();
			System.Collections.Generic.List<OPU_R25_ACCESSION_DETAIL_PATIENT_PATIENT_OBSERVATION_Structure> structureListPATIENT_OBSERVATION = new System.Collections.Generic.List<OPU_R25_ACCESSION_DETAIL_PATIENT_PATIENT_OBSERVATION_Structure>();
			if(segment == "PID")
				{
					patient = new Segments.PID_Segment(segments[i++], fieldSeperator, encodingChars);
					segment = i < segments.Length ? segments[i].Substring(0, 3) : "";
				}
			if(segment == "PD1")
				{
					additionalDemographics = new Segments.PD1_Segment(segments[i++], fieldSeperator, encodingChars);
					segment = i < segments.Length ? segments[i].Substring(0, 3) : "";
				}
			// Consumes every consecutive PRT. With no matches the list stays empty and the
			// property becomes an empty array, not null.
			while(segment == "PRT")
				{
					segmentListPRT.Add(new Segments.PRT_Segment(segments[i++], fieldSeperator, encodingChars));
					segment = i < segments.Length ? segments[i].Substring(0, 3) : "";
				}
			// Groups the run of segments the child accepts. A segment for which StartOfStructure
			// is true closes the current group, if it has any strings, and opens a new one. With
			// accepted IDs at positions 3 to 7 and start IDs at 3 and 6, the children receive
			// segments 3–5 and 6–7. If the run's first segment is not a start ID, it still forms
			// the first group because the list is empty at that point.
			if(OPU_R25_ACCESSION_DETAIL_PATIENT_PATIENT_OBSERVATION_Structure.Contains(segment))
				{
					System.Collections.Generic.List<string> segmentList = new System.Collections.Generic.List<string>();
					while(OPU_R25_ACCESSION_DETAIL_PATIENT_PATIENT_OBSERVATION_Structure.Contains(segment))
						{
							if(OPU_R25_ACCESSION_DETAIL_PATIENT_PATIENT_OBSERVATION_Structure.StartOfStructure(segment))
								{
									if(segmentList.Count > 0)
										{
											structureListPATIENT_OBSERVATION.Add(new OPU_R25_ACCESSION_DETAIL_PATIENT_PATIENT_OBSERVATION_Structure(segmentList.ToArray(), fieldSeperator, encodingChars));
											segmentList = new System.Collections.Generic.List<string>();
										}
								}
							segmentList.Add(segments[i++]);
							if(i < segments.Length)
								{
									segment = segments[i].Substring(0, 3);
								}
							else
								{
									segment = "";
									// Leaving at once stops the loop from reading segments[i] past
									// the end; the pending group is still built after the loop.
									break;
								}
						}
					// Builds the final group, which the loop never closes itself because only a
					// following start ID triggers a flush.
					structureListPATIENT_OBSERVATION.Add(new OPU_R25_ACCESSION_DETAIL_PATIENT_PATIENT_OBSERVATION_Structure(segmentList.ToArray(), fieldSeperator, encodingChars));
				}
			// Both arrays are assigned even when empty, so after Parser runs they are not null.
			participationForPatient = segmentListPRT.ToArray();
			patientObservation = structureListPATIENT_OBSERVATION.ToArray();
		}
		
		public static bool Contains(string str)
		{
			if(str == "PID")
				{
					return true;
				}
			else if(str == "PD1")
				{
					return true;
				}
			else if(str == "PRT")
				{
					return true;
				}
			else if(OPU_R25_ACCESSION_DETAIL_PATIENT_PATIENT_OBSERVATION_Structure.Contains(str))
				{
					return true;
				}
			else
				{
					return false;
				}
		}
		
		/// <summary>
		/// Only PID opens this structure; PD1, PRT and the observation IDs pass Contains but never
		/// start one.
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			if(str == "PID")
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
			if(patient != null)
				{
					returnStr.Append(segmentEnd + patient.ToString(fieldSeperator, encodingChars));
				}
			if(additionalDemographics != null)
				{
					returnStr.Append(segmentEnd + additionalDemographics.ToString(fieldSeperator, encodingChars));
				}
			if(participationForPatient != null)
				{
					// A null array and an empty array both add nothing.
					if(System.Linq.Enumerable.Count(participationForPatient) != 0)
						{
							foreach(var item in participationForPatient)
								{
									tempStr.Append(segmentEnd);
									tempStr.Append(item.ToString(fieldSeperator, encodingChars));
								}
							returnStr.Append(tempStr);
							tempStr = new System.Text.StringBuilder();
						}
				}
			// No carriage return is added before nested structures; each child's text is appended
			// as its ToString returns it, after the PRT segments.
			if(patientObservation != null)
				{
					if(System.Linq.Enumerable.Count(patientObservation) != 0)
						{
							foreach(var item in patientObservation)
								{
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
