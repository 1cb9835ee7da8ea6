/*
 * Converts between arrays of HL7 segment strings and typed objects for three nested message
 * groups: a cause entry inside an experience observation (PEX_P07), an order result inside a
 * specimen container (OUL_R23) and a specimen observation (OUL_R22). Each Parser walks the array
 * once with a single index, reads each entry's three-character segment id and fills fields in a
 * fixed order. Once the current segment fits none of the remaining steps, the walk ends. The
 * static Contains and StartOfStructure methods let an enclosing parser decide which consecutive
 * segments belong to a group and where a repeat of it begins. StructureToString writes the fields
 * back in the same order, putting a carriage return before each segment the class owns and
 * appending nested groups' text as they return it.
 */
using System;
using System.Collections.Generic;

using System.Linq;

using System.Text;

using HL7.Fields;

using HL7.Groups;

using HL7.Segments;

namespace HL7.Structures
{
	/// <summary>
	/// Group whose first-position segment is PCR. It holds single PCR, RX order and
	/// associated-person parts, and repeating PRB, NTE, RX administration, observation and study
	/// parts.
	/// </summary>
	public class PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_Structure : Structure
	{ 
		private PCR_Segment _potentialCausalRelationship ;
		public PCR_Segment potentialCausalRelationship { get { return _potentialCausalRelationship;} set { _potentialCausalRelationship = value; } }
		private PRB_Segment[] _detailProblemSegment ;
		public PRB_Segment[] detailProblemSegment { get { return _detailProblemSegment;} set { _detailProblemSegment = value; } }
		private NTE_Segment[] _notesAndComments ;
		public NTE_Segment[] notesAndComments { get { return _notesAndComments;} set { _notesAndComments = value; } }
		private PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ORDER_Structure _rxOrder ;
		public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ORDER_Structure rxOrder { get { return _rxOrder;} set { _rxOrder = value; } }
		private PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ADMINISTRATION_Structure[] _rxAdministration ;
		public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ADMINISTRATION_Structure[] rxAdministration { get { return _rxAdministration;} set { _rxAdministration = value; } }
		private PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_OBSERVATION_Structure[] _observation ;
		public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_OBSERVATION_Structure[] observation { get { return _observation;} set { _observation = value; } }
		private PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_Structure _associatedPerson11 ;
		public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_Structure associatedPerson11 { get { return _associatedPerson11;} set { _associatedPerson11 = value; } }
		private PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_STUDY_Structure[] _study ;
		public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_STUDY_Structure[] study { get { return _study;} set { _study = value; } }
		public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_Structure() { }
		/// <summary>
		/// Uses the standard HL7 separators: | between fields, and the encoding array in the order
		/// component ^, repetition ~, escape \ and subcomponent &amp;.
		/// </summary>
		public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_Structure(string[] segments) { StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' }); }
		public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { StructureParser(segments, fieldSeperator, encodingChars); }
		
		/// <summary>
		/// Precondition: segments has at least one entry, and every entry read has at least three
		/// characters, since segments[0] and Substring(0,3) are taken without checks. i is the
		/// cursor shared by every step, and r holds the id at segments[i], or an empty string once
		/// i passes the end. Each step consumes only the segments it accepts, so the input must
		/// follow the order of the steps below.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{ 
			int i = 0;
			List<PRB_Segment> detailProblemSegment_list = new List<PRB_Segment>();
			List<NTE_Segment> notesAndComments_list = new List<NTE_Segment>();
			List<PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ADMINISTRATION_Structure> rxAdministration_list = new List<PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ADMINISTRATION_Structure>();
			List<PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_OBSERVATION_Structure> observation_list = new List<PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_OBSERVATION_Structure>();
			List<PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_STUDY_Structure> study_list = new List<PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_STUDY_Structure>();
			string r;
			r = segments[i].Substring(0,3);
			if(r == "PCR")
			{ 
				// i++ passes the current segment and advances the cursor in one expression; r is
				// then refreshed from the next entry, or cleared at the end of input.
				potentialCausalRelationship = new PCR_Segment(segments[i++],fieldSeperator,encodingChars);
				r =  i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			// RX order is a single nested group: every consecutive segment its Contains accepts is
			// gathered into one array and parsed by that type's own constructor.
			if(PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ORDER_Structure.Contains(r))
			{ 
				List<string> v = new List<string>();
				while(PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ORDER_Structure.Contains(r)){ 
					v.Add(segments[i++]);
					if(i < segments.Length){

						r = segments[i].Substring(0,3);
					}
					else { 
						r = "";
						// Leaving the loop at the end of input keeps segments[i] from being read
						// past the last index. Clearing r means none of the literal id checks
						// below match.
						break;
					}
				}
				rxOrder = new PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ORDER_Structure(v.ToArray(),fieldSeperator,encodingChars);
			}
			if(PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ADMINISTRATION_Structure.Contains(r))
			{ 
				List<string> v = new List<string>();
				while(PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ADMINISTRATION_Structure.Contains(r)){ 
				// For repeating groups, a start id closes the collected run and opens a new one;
				// the v.Count check stops the first start id from producing an empty group. For
				// example, with ids A B A B where A starts the group, the second A flushes [A,B]
				// and the line after the loop flushes the final [A,B].
				if(PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ADMINISTRATION_Structure.StartOfStructure(r) && v.Count > 0)
				{ 
				rxAdministration_list.Add(new PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ADMINISTRATION_Structure(v.ToArray(),fieldSeperator,encodingChars));
				v = new List<string>();
				}
					v.Add(segments[i++]);
					if(i < segments.Length){

						r = segments[i].Substring(0,3);
					}
					else { 
						r = "";
						break;
					}
				}
				// Flushes the last run. The loop body ran at least once to get here, so v is never
				// empty and the list gains at least one group.
				rxAdministration_list.Add(new PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ADMINISTRATION_Structure(v.ToArray(),fieldSeperator,encodingChars));
			}
			// PRB segments are taken only at this point, after both RX groups and before the
			// observation groups.
			while(r == "PRB")
			{ 
				detailProblemSegment_list.Add(new PRB_Segment(segments[i++],fieldSeperator,encodingChars));
				r =  i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			if(PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_OBSERVATION_Structure.Contains(r))
			{ 
				List<string> v = new List<string>();
				while(PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_OBSERVATION_Structure.Contains(r)){ 
				// Same split rule as for RX administration, keyed on the observation group's own
				// start ids.
				if(PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_OBSERVATION_Structure.StartOfStructure(r) && v.Count > 0)
				{ 
				observation_list.Add(new PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_OBSERVATION_Structure(v.ToArray(),fieldSeperator,encodingChars));
				v = new List<string>();
				}
					v.Add(segments[i++]);
					if(i < segments.Length){

						r = segments[i].Substring(0,3);
					}
					else { 
						r = "";
						break;
					}
				}
				observation_list.Add(new PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_OBSERVATION_Structure(v.ToArray(),fieldSeperator,encodingChars));
			}
			// Notes are read only here, after the observation groups and before the
			// associated-person and study groups.
			while(r == "NTE")
			{ 
				notesAndComments_list.Add(new NTE_Segment(segments[i++],fieldSeperator,encodingChars));
				r =  i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			if(PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_Structure.Contains(r))
			{ 
				List<string> v = new List<string>();
				while(PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_Structure.Contains(r)){ 
					v.Add(segments[i++]);
					if(i < segments.Length){

						r = segments[i].Substring(0,3);
					}
					else { 
						r = "";
						break;
					}
				}
				// Single group, so all consecutive accepted segments go into one instance rather
				// than being split at start ids.
				associatedPerson11 = new PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_Structure(v.ToArray(),fieldSeperator,encodingChars);
			}
			if(PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_STUDY_Structure.Contains(r))
			{ 
				List<string> v = new List<string>();
				while(PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_STUDY_Structure.Contains(r)){ 
				if(PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_STUDY_Structure.StartOfStructure(r) && v.Count > 0)
				{ 
				study_list.Add(new PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_STUDY_Structure(v.ToArray(),fieldSeperator,encodingChars));
				v = new List<string>();
				}
					v.Add(segments[i++]);
					if(i < segments.Length){

						r = segments[i].Substring(0,3);
					}
					else { 
						r = "";
						break;
					}
				}
				study_list.Add(new PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_STUDY_Structure(v.ToArray(),fieldSeperator,encodingChars));
			}
			// Lists become arrays only at the end, so repeating fields are empty arrays rather
			// than null when nothing matched. Single fields are assigned only when their segment
			// is present; otherwise they keep their previous value.
			this.detailProblemSegment = detailProblemSegment_list.ToArray();
			this.notesAndComments = notesAndComments_list.ToArray();
			this.rxAdministration = rxAdministration_list.ToArray();
			this.observation = observation_list.ToArray();
			this.study = study_list.ToArray();
		}
		 
		/// <summary>
		/// Tells an enclosing parser whether an id can belong to this group: the three literal ids,
		/// plus any id accepted by the five nested groups' own Contains checks.
		/// </summary>
		public static bool Contains(string str)
		{ 
			if( str == "PCR"){ 
				return true;
			}
			if( str == "PRB"){ 
				return true;
			}
			if( str == "NTE"){ 
				return true;
			}
			if(PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ORDER_Structure.Contains(str)){ 
				return true;
			}
			if(PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_RX_ADMINISTRATION_Structure.Contains(str)){ 
				return true;
			}
			if(PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_OBSERVATION_Structure.Contains(str)){ 
				return true;
			}
			if(PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_Structure.Contains(str)){ 
				return true;
			}
			if(PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_STUDY_Structure.Contains(str)){ 
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Only PCR marks the start of a new instance, so a parent splitting repeated cause groups
		/// breaks its run at each PCR.
		/// </summary>
		public static bool StartOfStructure(string str)
		{ 
			if( str == "PCR"){ 
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Emits the parts in the same order Parser reads them, so a parsed group is written back
		/// in sequence. Own segments get a leading carriage return, while nested groups are
		/// appended exactly as their ToString returns them, with no separator added here. Null or
		/// empty parts are skipped.
		/// </summary>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{ 
			StringBuilder r = new StringBuilder();
			StringBuilder result = new StringBuilder();
			char cr = (char) HL7Constants.ASCII_CR;

			if(this.potentialCausalRelationship != null){ 
		              	r.Append(cr);
				r.Append(this.potentialCausalRelationship.ToString(fieldSeperator,encodingChars));
			}

			if(this.rxOrder != null){ 
				r.Append(this.rxOrder.ToString(fieldSeperator,encodingChars));
			}
			// result collects one repeating part and is replaced after being appended, so the next
			// block starts from an empty builder.
			if(this.rxAdministration != null && this.rxAdministration.Count() != 0){
				for(uint i=0;i<this.rxAdministration.Length;i++){ 
					result.Append(this.rxAdministration[i].ToString(fieldSeperator,encodingChars));
				}
				r.Append(result);
				result = new StringBuilder();
			}
			if(this.detailProblemSegment != null && this.detailProblemSegment.Count() != 0){
				for(uint i=0;i<this.detailProblemSegment.Length;i++){ 
		              		result.Append(cr);
					result.Append(this.detailProblemSegment[i].ToString(fieldSeperator,encodingChars));
				}
				r.Append(result);
				result = new StringBuilder();
			}
			if(this.observation != null && this.observation.Count() != 0){
				for(uint i=0;i<this.observation.Length;i++){ 
					result.Append(this.observation[i].ToString(fieldSeperator,encodingChars));
				}
				r.Append(result);
				result = new StringBuilder();
			}
			if(this.notesAndComments != null && this.notesAndComments.Count() != 0){
				for(uint i=0;i<this.notesAndComments.Length;i++){ 
		              		result.Append(cr);
					result.Append(this.notesAndComments[i].ToString(fieldSeperator,encodingChars));
				}
				r.Append(result);
				result = new StringBuilder();
			}
			if(this.associatedPerson11 != null){ 
				r.Append(this.associatedPerson11.ToString(fieldSeperator,encodingChars));
			}
			if(this.study != null && this.study.Count() != 0){
				for(uint i=0;i<this.study.Length;i++){ 
					result.Append(this.study[i].ToString(fieldSeperator,encodingChars));
				}
				r.Append(result);
				result = new StringBuilder();
			}
			return r.ToString();
		}
	} 
	/// <summary>
	/// Order-result group inside a specimen container: an optional OBX, repeated PRT, an optional
	/// TCD, repeated SID and repeated NTE. All of these are plain segments with no nested groups.
	/// </summary>
	public class OUL_R23_SPECIMEN_CONTAINER_ORDER_RESULT_Structure : Structure
	{ 
		private OBX_Segment _observationResult ;
		public OBX_Segment observationResult { get { return _observationResult;} set { _observationResult = value; } }
		private PRT_Segment[] _participation ;
		public PRT_Segment[] participation { get { return _participation;} set { _participation = value; } }
		private TCD_Segment _testCodeDetail ;
		public TCD_Segment testCodeDetail { get { return _testCodeDetail;} set { _testCodeDetail = value; } }
		private SID_Segment[] _substanceIdentifierEGReagentsUsedForTesting ;
		public SID_Segment[] substanceIdentifierEGReagentsUsedForTesting { get { return _substanceIdentifierEGReagentsUsedForTesting;} set { _substanceIdentifierEGReagentsUsedForTesting = value; } }
		private NTE_Segment[] _notesAndComments ;
		public NTE_Segment[] notesAndComments { get { return _notesAndComments;} set { _notesAndComments = value; } }
		public OUL_R23_SPECIMEN_CONTAINER_ORDER_RESULT_Structure() { }
		public OUL_R23_SPECIMEN_CONTAINER_ORDER_RESULT_Structure(string[] segments) { StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' }); }
		public OUL_R23_SPECIMEN_CONTAINER_ORDER_RESULT_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { StructureParser(segments, fieldSeperator, encodingChars); }
		
		/// <summary>
		/// Worked example: ids OBX, PRT, PRT, NTE set observationResult, give two participation
		/// entries, leave testCodeDetail unset, give an empty SID array and give one note. A
		/// further OBX after these would not be consumed, since OBX is checked only once at the
		/// start.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{ 
			int i = 0;
			List<PRT_Segment> participation_list = new List<PRT_Segment>();
			List<SID_Segment> substanceIdentifierEGReagentsUsedForTesting_list = new List<SID_Segment>();
			List<NTE_Segment> notesAndComments_list = new List<NTE_Segment>();
			string r;
			r = segments[i].Substring(0,3);
			if(r == "OBX")
			{ 
				observationResult = new OBX_Segment(segments[i++],fieldSeperator,encodingChars);
				r =  i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			while(r == "PRT")
			{ 
				participation_list.Add(new PRT_Segment(segments[i++],fieldSeperator,encodingChars));
				r =  i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			// TCD is taken at most once and only after the PRT run, so a TCD before any PRT still
			// matches because the PRT loop simply runs zero times.
			if(r == "TCD")
			{ 
				testCodeDetail = new TCD_Segment(segments[i++],fieldSeperator,encodingChars);
				r =  i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			while(r == "SID")
			{ 
				substanceIdentifierEGReagentsUsedForTesting_list.Add(new SID_Segment(segments[i++],fieldSeperator,encodingChars));
				r =  i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			while(r == "NTE")
			{ 
				notesAndComments_list.Add(new NTE_Segment(segments[i++],fieldSeperator,encodingChars));
				r =  i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			this.participation = participation_list.ToArray();
			this.substanceIdentifierEGReagentsUsedForTesting = substanceIdentifierEGReagentsUsedForTesting_list.ToArray();
			this.notesAndComments = notesAndComments_list.ToArray();
		}
		 
		/// <summary>
		/// Lists all five ids this group can hold; a parent uses this to keep feeding consecutive
		/// segments into the group.
		/// </summary>
		public static bool Contains(string str)
		{ 
			if( str == "OBX"){ 
				return true;
			}
			if( str == "PRT"){ 
				return true;
			}
			if( str == "TCD"){ 
				return true;
			}
			if( str == "SID"){ 
				return true;
			}
			if( str == "NTE"){ 
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// OBX opens a new order result, so consecutive results split at each OBX. Because Parser
		/// also reads OBX only in first position, each instance holds at most one.
		/// </summary>
		public static bool StartOfStructure(string str)
		{ 
			if( str == "OBX"){ 
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Writes each segment with a leading carriage return in Parser's order. Null fields and
		/// empty arrays produce nothing, so an empty instance yields an empty string.
		/// </summary>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{ 
			StringBuilder r = new StringBuilder();
			StringBuilder result = new StringBuilder();
			char cr = (char) HL7Constants.ASCII_CR;

			if(this.observationResult != null){ 
		              	r.Append(cr);
				r.Append(this.observationResult.ToString(fieldSeperator,encodingChars));
			}
			if(this.participation != null && this.participation.Count() != 0){
				for(uint i=0;i<this.participation.Length;i++){ 
		              		result.Append(cr);
					result.Append(this.participation[i].ToString(fieldSeperator,encodingChars));
				}
				r.Append(result);
				result = new StringBuilder();
			}
			if(this.testCodeDetail != null){ 
		              	r.Append(cr);
				r.Append(this.testCodeDetail.ToString(fieldSeperator,encodingChars));
			}
			if(this.substanceIdentifierEGReagentsUsedForTesting != null && this.substanceIdentifierEGReagentsUsedForTesting.Count() != 0){
				for(uint i=0;i<this.substanceIdentifierEGReagentsUsedForTesting.Length;i++){ 
		              		result.Append(cr);
					result.Append(this.substanceIdentifierEGReagentsUsedForTesting[i].ToString(fieldSeperator,encodingChars));
				}
				r.Append(result);
				result = new StringBuilder();
			}
			if(this.notesAndComments != null && this.notesAndComments.Count() != 0){
				for(uint i=0;i<this.notesAndComments.Length;i++){ 
		              		result.Append(cr);
					result.Append(this.notesAndComments[i].ToString(fieldSeperator,encodingChars));
				}
				r.Append(result);
				result = new StringBuilder();
			}
			return r.ToString();
		}
	} 
	/// <summary>
	/// Smallest of the three groups: one optional OBX followed by any number of PRT segments.
	/// </summary>
	public class OUL_R22_SPECIMEN_SPECIMEN_OBSERVATION_Structure : Structure
	{ 
		private OBX_Segment _observationResultForSpecimen ;
		public OBX_Segment observationResultForSpecimen { get { return _observationResultForSpecimen;} set { _observationResultForSpecimen = value; } }
		private PRT_Segment[] _participationForSpecimenObservation ;
		public PRT_Segment[] participationForSpecimenObservation { get { return _participationForSpecimenObservation;} set { _participationForSpecimenObservation = value; } }
		public OUL_R22_SPECIMEN_SPECIMEN_OBSERVATION_Structure() { }
		public OUL_R22_SPECIMEN_SPECIMEN_OBSERVATION_Structure(string[] segments) { StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' }); }
		public OUL_R22_SPECIMEN_SPECIMEN_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { StructureParser(segments, fieldSeperator, encodingChars); }
		
		/// <summary>
		/// Example: ids OBX, PRT, PRT fill both fields, with two participations. Ids PRT alone
		/// leave the OBX field unset and still give one participation, since the OBX check is
		/// optional.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{ 
			int i = 0;
			List<PRT_Segment> participationForSpecimenObservation_list = new List<PRT_Segment>();
			string r;
			r = segments[i].Substring(0,3);
			if(r == "OBX")
			{ 
				observationResultForSpecimen = new OBX_Segment(segments[i++],fieldSeperator,encodingChars);
				r =  i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			while(r == "PRT")
			{ 
				participationForSpecimenObservation_list.Add(new PRT_Segment(segments[i++],fieldSeperator,encodingChars));
				r =  i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			this.participationForSpecimenObservation = participationForSpecimenObservation_list.ToArray();
		}
		 
		/// <summary>
		/// Accepts only the two ids this group holds; any other id ends the run a parent collects
		/// for it.
		/// </summary>
		public static bool Contains(string str)
		{ 
			if( str == "OBX"){ 
				return true;
			}
			if( str == "PRT"){ 
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Like Contains, but only OBX opens a new instance; a PRT after an OBX joins the current
		/// one.
		/// </summary>
		public static bool StartOfStructure(string str)
		{ 
			if( str == "OBX"){ 
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Output is a carriage return and the OBX, then a carriage return before each PRT. Two
		/// participations therefore give three segments, each led by a carriage return.
		/// </summary>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{ 
			StringBuilder r = new StringBuilder();
			StringBuilder result = new StringBuilder();
			char cr = (char) HL7Constants.ASCII_CR;

			if(this.observationResultForSpecimen != null){ 
		              	r.Append(cr);
				r.Append(this.observationResultForSpecimen.ToString(fieldSeperator,encodingChars));
			}
			if(this.participationForSpecimenObservation != null && this.participationForSpecimenObservation.Count() != 0){
				for(uint i=0;i<this.participationForSpecimenObservation.Length;i++){ 
		              		result.Append(cr);
					result.Append(this.participationForSpecimenObservation[i].ToString(fieldSeperator,encodingChars));
				}
				r.Append(result);
				result = new StringBuilder();
			}
			return r.ToString();
		}
	} 
}
