/*
 * Models the patient block: a PID, an optional PD1, runs of PRT and NTE segments, any number of
 * nested patient-observation structures and at most one nested visit structure. Parser consumes
 * the segment strings front to back with one index. Fixed segments are built directly, while
 * nested parts are gathered as raw strings and passed to the child constructors. Observation
 * groups are split at the child's start ID, but all visit segments stay in one group. Contains
 * accepts the IDs of both children as well, and StructureToString emits everything in parse order.
 */
namespace HL7.Structures
{
	public class OUL_R23_PATIENT_Structure : Structure
	{
		/// <summary>
		/// id: PID
		/// name: Patient Identification
		/// type: Segment
		/// usage: R
		/// cardinality: [1..1]
		/// 
		/// </summary>
		private Segments.PID_Segment _patientIdentification { get; set; }
		/// <summary>
		/// id: PD1
		/// name: Patient Additional Demographics
		/// type: Segment
		/// usage: R
		/// cardinality: [0..1]
		/// 
		/// </summary>
		private Segments.PD1_Segment _additionalDemographics { get; set; }
		/// <summary>
		/// id: PRT
		/// sequence: 1
		/// name: Participation for Patient
		/// type: Segment
		/// usage: O
		/// cardinality: [0..n]
		/// 
		/// </summary>
		private Segments.PRT_Segment[] _participationForPatient { get; set; }
		/// <summary>
		/// id: NTE
		/// sequence: 2
		/// name: Notes and comments for Patient Identification
		/// type: Segment
		/// usage: O
		/// cardinality: [0..n]
		/// 
		/// </summary>
		private Segments.NTE_Segment[] _notesAndCommentsForPatientId { get; set; }
		/// <summary>
		/// id: PATIENT_OBSERVATION
		/// sequence: 3
		/// name: PATIENT_OBSERVATION
		/// type: Structure
		/// usage: 
		/// cardinality: [0..n]
		/// 
		/// </summary>
		private OUL_R23_PATIENT_PATIENT_OBSERVATION_Structure[] _patientObservation { get; set; }
		/// <summary>
		/// id: VISIT
		/// sequence: 4
		/// name: VISIT
		/// type: Structure
		/// usage: 
		/// cardinality: [0..1]
		/// 
		/// </summary>
		private OUL_R23_PATIENT_VISIT_Structure _visit { get; set; }
		
		/// <summary>
		/// PID: name: Patient Identification
		/// </summary>
		public Segments.PID_Segment patientIdentification
		{
			get
			{
				return _patientIdentification;
			}
			set
			{
				_patientIdentification = value;
			}
		}
		
		/// <summary>
		/// PD1: name: Patient Additional Demographics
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
		/// PRT: name: Participation for Patient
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
		/// NTE: name: Notes and comments for Patient Identification
		/// </summary>
		public Segments.NTE_Segment[] notesAndCommentsForPatientId
		{
			get
			{
				return _notesAndCommentsForPatientId;
			}
			set
			{
				_notesAndCommentsForPatientId = value;
			}
		}
		
		/// <summary>
		/// PATIENT_OBSERVATION: name: PATIENT_OBSERVATION
		/// </summary>
		public OUL_R23_PATIENT_PATIENT_OBSERVATION_Structure[] patientObservation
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
		
		/// <summary>
		/// VISIT: name: VISIT
		/// </summary>
		public OUL_R23_PATIENT_VISIT_Structure visit
		{
			get
			{
				return _visit;
			}
			set
			{
				_visit = value;
			}
		}
		
		#region Constructors
		
		public OUL_R23_PATIENT_Structure() {}
		
		public OUL_R23_PATIENT_Structure(string[] segments)
		{
			this.StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		
		public OUL_R23_PATIENT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			this.StructureParser(segments, fieldSeperator, encodingChars);
		}
		
		#endregion Constructors
		
		#region Methods
		
		/// <summary>
		/// Each slot is tried once, in the order PID, PD1, PRT, NTE, observation, visit. Parsing
		/// ends at the first ID that fits none of the remaining slots, and the rest of the array is
		/// ignored. A segment for an earlier slot that appears after a later slot's segments is not
		/// gone back to. It is read only if a later child's Contains happens to accept it.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int i = 0;
			string segment = segments[i].Substring(0, 3);
			System.Collections.Generic.List<Segments.PRT_Segment> segmentListPRT = new System.Collections.Generic.List<Segments.PRT_Segment>();
			System.Collections.Generic.List<Segments.NTE_Segment> segmentListNTE = new System.Collections.Generic.List<Segments.NTE_Segment>();
			System.Collections.Generic.List<OUL_R23_PATIENT_PATIENT_OBSERVATION_Structure> structureListPATIENT_OBSERVATION = new System.Collections.Generic.List<OUL_R23_PATIENT_PATIENT_OBSERVATION_Structure>();
			if(segment == "PID")
				{
					patientIdentification = new Segments.PID_Segment(segments[i++], fieldSeperator, encodingChars);
					segment = i < segments.Length ? segments[i].Substring(0, 3) : "";
				}
			if(segment == "PD1")
				{
					additionalDemographics = new Segments.PD1_Segment(segments[i++], fieldSeperator, encodingChars);
					segment = i < segments.Length ? segments[i].Substring(0, 3) : "";
				}
			while(segment == "PRT")
				{
					segmentListPRT.Add(new Segments.PRT_Segment(segments[i++], fieldSeperator, encodingChars));
					segment = i < segments.Length ? segments[i].Substring(0, 3) : "";
				}
			// The NTE run must come directly after the PRT run; if there are none, the list stays
			// empty.
			while(segment == "NTE")
				{
					segmentListNTE.Add(new Segments.NTE_Segment(segments[i++], fieldSeperator, encodingChars));
					segment = i < segments.Length ? segments[i].Substring(0, 3) : "";
				}
			// One list variable serves both nested groups. It is replaced with a new list before
			// each use, so observation strings never reach the visit constructor.
			System.Collections.Generic.List<string> segmentList;
			// Starts a new observation group at each start ID that is not the first string of the
			// group. If the run's IDs are S, a, S, a, a, where S is a start ID, two children
			// receive two and three strings.
			if(OUL_R23_PATIENT_PATIENT_OBSERVATION_Structure.Contains(segment))
				{
					segmentList = new System.Collections.Generic.List<string>();
					while(OUL_R23_PATIENT_PATIENT_OBSERVATION_Structure.Contains(segment))
						{
							if(OUL_R23_PATIENT_PATIENT_OBSERVATION_Structure.StartOfStructure(segment))
								{
									if(segmentList.Count > 0)
										{
											structureListPATIENT_OBSERVATION.Add(new OUL_R23_PATIENT_PATIENT_OBSERVATION_Structure(segmentList.ToArray(), fieldSeperator, encodingChars));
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
									// Leaves the loop at the end of the array; the group built
									// below still receives this last string.
									break;
								}
						}
					// Flushes the last open group; without this line the final observation would
					// be lost.
					structureListPATIENT_OBSERVATION.Add(new OUL_R23_PATIENT_PATIENT_OBSERVATION_Structure(segmentList.ToArray(), fieldSeperator, encodingChars));
				}
			// Runs only after observation grouping, so an ID accepted by both children goes to an
			// observation. The visit sees only the segments that follow.
			if(OUL_R23_PATIENT_VISIT_Structure.Contains(segment))
				{
					segmentList = new System.Collections.Generic.List<string>();
					// Unlike observations, visit segments are never split: every consecutive
					// accepted string goes into one visit, matching its single slot. If none is
					// present, visit stays null.
					while(OUL_R23_PATIENT_VISIT_Structure.Contains(segment))
						{
							segmentList.Add(segments[i++]);
							if(i < segments.Length)
								{
									segment = segments[i].Substring(0, 3);
								}
							else
								{
									segment = "";
									break;
								}
						}
					visit = new OUL_R23_PATIENT_VISIT_Structure(segmentList.ToArray(), fieldSeperator, encodingChars);
				}
			// The three arrays are set even when empty, while visit and the two single segments
			// may remain null.
			participationForPatient = segmentListPRT.ToArray();
			notesAndCommentsForPatientId = segmentListNTE.ToArray();
			patientObservation = structureListPATIENT_OBSERVATION.ToArray();
		}
		
		/// <summary>
		/// Delegates to both children, so any ID either of them accepts counts as part of the
		/// patient block.
		/// </summary>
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
			else if(str == "NTE")
				{
					return true;
				}
			else if(OUL_R23_PATIENT_PATIENT_OBSERVATION_Structure.Contains(str))
				{
					return true;
				}
			else if(OUL_R23_PATIENT_VISIT_Structure.Contains(str))
				{
					return true;
				}
			else
				{
					return false;
				}
		}
		
		/// <summary>
		/// Only PID marks the start; the other IDs accepted by Contains never do.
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
			// The block's own segments each get a leading '\r'. Nested observations and the visit
			// are appended as their ToString returns them. The output order is therefore always
			// PID, PD1, PRT, NTE, observations, visit, however the properties were set.
			char segmentEnd = '\r';
			if(patientIdentification != null)
				{
					returnStr.Append(segmentEnd + patientIdentification.ToString(fieldSeperator, encodingChars));
				}
			if(additionalDemographics != null)
				{
					returnStr.Append(segmentEnd + additionalDemographics.ToString(fieldSeperator, encodingChars));
				}
			if(participationForPatient != null)
				{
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
			if(notesAndCommentsForPatientId != null)
				{
					if(System.Linq.Enumerable.Count(notesAndCommentsForPatientId) != 0)
						{
							foreach(var item in notesAndCommentsForPatientId)
								{
									tempStr.Append(segmentEnd);
									tempStr.Append(item.ToString(fieldSeperator, encodingChars));
								}
							returnStr.Append(tempStr);
							tempStr = new System.Text.StringBuilder();
						}
				}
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
			// A null visit adds nothing to the output.
			if(visit != null)
				{
					returnStr.Append(visit.ToString(fieldSeperator, encodingChars));
				}
			return returnStr.ToString();
		}
		
		#endregion Methods
	}
}
