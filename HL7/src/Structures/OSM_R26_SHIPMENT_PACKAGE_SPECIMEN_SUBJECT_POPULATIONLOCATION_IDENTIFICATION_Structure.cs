/*
 * Parses and re-serializes one population-or-location subject group of an OSM R26 specimen. The
 * group is an optional PV1 and its PRT participations, then a run of nested patient-visit
 * observation groups, then an optional PID, its PRT participations and any NK1 segments. Parser
 * walks the segment array once with a single cursor and claims segments in that fixed order. It
 * hands each observation run to the nested structure's constructor. The static Contains and
 * StartOfStructure tests let an enclosing parser decide which segments belong here and where an
 * instance begins. StructureToString writes the members back in the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Structures
{
	public class OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_POPULATIONLOCATION_IDENTIFICATION_Structure : Structure
	{
		//Internal class members, these are the sequences
private Segments.PV1_Segment localPatientVisitForPopulationLocation = null;
/// <summary>
/// After Parser runs, the repeating members are arrays that are empty rather than null when nothing
/// matched, while the single PV1 and PID stay null when absent.
/// </summary>
private Segments.PRT_Segment[] localParticipationForPatientVisit = null;
private Segments.PID_Segment localPatientIdentificationForPopulation = null;
private Segments.PRT_Segment[] localParticipationForPatient = null;
private Segments.NK1_Segment[] localNextOfKinAssociatedPartiesForPopulationLocation = null;
/// <summary>
/// Each element is built from one consecutive run of segments, cut where the nested structure's
/// StartOfStructure test reports a new start.
/// </summary>
private OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_POPULATIONLOCATION_IDENTIFICATION_PATIENT_VISIT_OBSERVATION_Structure[] localPatientVisitObservation = null;
		//The properties give access to the sequences
public Segments.PV1_Segment patientVisitForPopulationLocation { get { return localPatientVisitForPopulationLocation; } set { localPatientVisitForPopulationLocation = value; } } 
public Segments.PRT_Segment[] participationForPatientVisit { get { return localParticipationForPatientVisit; } set { localParticipationForPatientVisit = value; } } 
public Segments.PID_Segment patientIdentificationForPopulation { get { return localPatientIdentificationForPopulation; } set { localPatientIdentificationForPopulation = value; } } 
public Segments.PRT_Segment[] participationForPatient { get { return localParticipationForPatient; } set { localParticipationForPatient = value; } } 
public Segments.NK1_Segment[] nextOfKinAssociatedPartiesForPopulationLocation { get { return localNextOfKinAssociatedPartiesForPopulationLocation; } set { localNextOfKinAssociatedPartiesForPopulationLocation = value; } } 
public OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_POPULATIONLOCATION_IDENTIFICATION_PATIENT_VISIT_OBSERVATION_Structure[] patientVisitObservation { get { return localPatientVisitObservation; } set { localPatientVisitObservation = value; } } 

		public OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_POPULATIONLOCATION_IDENTIFICATION_Structure()
			: base()
		{ 

		}

		/// <summary>
		/// Uses the standard HL7 delimiters: '|' between fields and '^', '~', '\', '&amp;' as
		/// component, repetition, escape and subcomponent characters.
		/// </summary>
		public OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_POPULATIONLOCATION_IDENTIFICATION_Structure(string[] segments)
			: base()
		{ 
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}

		public OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_POPULATIONLOCATION_IDENTIFICATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
			: base()
		{ 
			StructureParser(segments, fieldSeperator, encodingChars);
		}

		/// <summary>
		/// Will contain the parsing logic, it cannot be publicly accessible
		/// </summary>
		/// <param name="segments">Segments to parse</param>
		/// <param name="fieldSeperator">Delimiters to use while parsing</param>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			
			int iter = 0;
			// The array must hold at least one segment, and every segment read must be at least
			// three characters long, or the indexing and Substring calls throw.
			string curSeg = segments[iter].Substring(0, 3);

			// These lists shadow the array fields of the same names: they collect repeats during
			// the walk and are copied into the fields at the end, whereas the PV1 and PID
			// assignments below write straight to their fields.
			List<Segments.PRT_Segment> localParticipationForPatientVisit = new List<Segments.PRT_Segment>();
List<Segments.PRT_Segment> localParticipationForPatient = new List<Segments.PRT_Segment>();
List<Segments.NK1_Segment> localNextOfKinAssociatedPartiesForPopulationLocation = new List<Segments.NK1_Segment>();
List<OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_POPULATIONLOCATION_IDENTIFICATION_PATIENT_VISIT_OBSERVATION_Structure> localPatientVisitObservation = new List<OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_POPULATIONLOCATION_IDENTIFICATION_PATIENT_VISIT_OBSERVATION_Structure>();
// Every step is optional: on a tag mismatch the cursor stays put and the next step tests the same
// segment, so a missing PV1 leaves that field null on a new object.
if(curSeg.Equals("PV1"))
				{ 
				localPatientVisitForPopulationLocation = new Segments.PV1_Segment(segments[iter++], fieldSeperator, encodingChars);
				// Past the end of the array curSeg becomes an empty string, which matches no tag,
				// so every later test fails without reading out of range.
				curSeg = iter < segments.Length ? segments[iter].Substring(0,3) : "";
				}
 
// Only PRT segments directly after PV1 land here; PRT segments after PID are taken by the later
// loop, so position rather than tag decides the target array.
while(curSeg.Equals("PRT"))
				{ 
				localParticipationForPatientVisit.Add(new Segments.PRT_Segment(segments[iter++], fieldSeperator, encodingChars));
				curSeg = iter < segments.Length ? segments[iter].Substring(0,3) : "";
				}
 
// The accepted run is split into groups: for a run A, b, A, c where only A passes
// StartOfStructure, the second A meets two buffered segments, so [A, b] is flushed as one group
// and [A, c] is flushed after the loop.
if(OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_POPULATIONLOCATION_IDENTIFICATION_PATIENT_VISIT_OBSERVATION_Structure.Contains(curSeg))
				{ 
				List<string> tempOSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_POPULATIONLOCATION_IDENTIFICATION_PATIENT_VISIT_OBSERVATION = new List<string>();
				while(OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_POPULATIONLOCATION_IDENTIFICATION_PATIENT_VISIT_OBSERVATION_Structure.Contains(curSeg))
						{ 
						
					// The Count check keeps the first segment of the run from flushing an empty
					// buffer.
					if(OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_POPULATIONLOCATION_IDENTIFICATION_PATIENT_VISIT_OBSERVATION_Structure.StartOfStructure(curSeg) && tempOSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_POPULATIONLOCATION_IDENTIFICATION_PATIENT_VISIT_OBSERVATION.Count > 0)
							{ 
							localPatientVisitObservation.Add(new OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_POPULATIONLOCATION_IDENTIFICATION_PATIENT_VISIT_OBSERVATION_Structure(tempOSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_POPULATIONLOCATION_IDENTIFICATION_PATIENT_VISIT_OBSERVATION.ToArray(), fieldSeperator, encodingChars));
							tempOSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_POPULATIONLOCATION_IDENTIFICATION_PATIENT_VISIT_OBSERVATION = new List<string>();
							};
						
					tempOSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_POPULATIONLOCATION_IDENTIFICATION_PATIENT_VISIT_OBSERVATION.Add(segments[iter++]);
					if(iter < segments.Length) 
							{ 
							curSeg = segments[iter].Substring(0,3);
							} 
						else
							{ 
							// Breaking here at end of input skips the Contains test on an empty
							// tag; the final flush below still runs.
							curSeg = "";
							break;
							};
					};
				// The buffer is never empty here, because the enclosing if guarantees that the
				// loop body ran at least once.
				localPatientVisitObservation.Add(new OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_POPULATIONLOCATION_IDENTIFICATION_PATIENT_VISIT_OBSERVATION_Structure(tempOSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_POPULATIONLOCATION_IDENTIFICATION_PATIENT_VISIT_OBSERVATION.ToArray(), fieldSeperator, encodingChars));
				}
 
if(curSeg.Equals("PID"))
				{ 
				localPatientIdentificationForPopulation = new Segments.PID_Segment(segments[iter++], fieldSeperator, encodingChars);
				curSeg = iter < segments.Length ? segments[iter].Substring(0,3) : "";
				}
 
while(curSeg.Equals("PRT"))
				{ 
				localParticipationForPatient.Add(new Segments.PRT_Segment(segments[iter++], fieldSeperator, encodingChars));
				curSeg = iter < segments.Length ? segments[iter].Substring(0,3) : "";
				}
 
// When this loop ends, any remaining segments are left unread and raise no error.
while(curSeg.Equals("NK1"))
				{ 
				localNextOfKinAssociatedPartiesForPopulationLocation.Add(new Segments.NK1_Segment(segments[iter++], fieldSeperator, encodingChars));
				curSeg = iter < segments.Length ? segments[iter].Substring(0,3) : "";
				}
 
		// The single segments are reassigned through their properties, and the lists become the
		// public arrays.
		patientVisitForPopulationLocation = localPatientVisitForPopulationLocation;
participationForPatientVisit = localParticipationForPatientVisit.ToArray();
patientIdentificationForPopulation = localPatientIdentificationForPopulation;
participationForPatient = localParticipationForPatient.ToArray();
nextOfKinAssociatedPartiesForPopulationLocation = localNextOfKinAssociatedPartiesForPopulationLocation.ToArray();
patientVisitObservation = localPatientVisitObservation.ToArray();
		}

		/// <summary>
		/// Determines if the string is accepted by the structure
		/// </summary>
		/// <param name="str">String to test</param>
		/// <returns>true if part of the structure</returns>
		public static bool Contains(string str)
		{ 
if(str == "PV1")
				return true;
 
if(str == "PRT")
				return true;
 
if(str == "PID")
				return true;
 
if(str == "PRT")
				return true;
 
if(str == "NK1")
				return true;
 
// Tags accepted by the nested observation structure also count as part of this group, so an
// enclosing parser keeps passing them here.
if(OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_POPULATIONLOCATION_IDENTIFICATION_PATIENT_VISIT_OBSERVATION_Structure.Contains(str))
				return true;
 
 			return false;
		}

		/// <summary>
		/// If the string is the start of this structure
		/// </summary>
		/// <param name="str">string to test</param>
		/// <returns>true if the string is the start of this structure</returns>
		public static bool StartOfStructure(string str)
		{
			
			// Only PV1 marks a start; a group opening with PID or PRT is still accepted by
			// Contains, but it is not recognised as a new instance.
			if(str == "PV1")
				return true;
 
			return false;
		}

		/// <summary>
		/// Turns the structure into an encoded message string
		/// </summary>
		/// <param name="fieldSeperator">Field delimiter</param>
		/// <param name="encodingChars">Subcomponent delimiter</param>
		/// <returns>Encoded message string</returns>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{ 
System.Text.StringBuilder returnMessage = new System.Text.StringBuilder();
char eCH = (char)HL7Constants.ASCII_CR;
StringBuilder tempSegs = new StringBuilder();
// Each plain segment is written with a leading carriage return, so the result begins with a
// separator rather than ending with one, and null or empty members add nothing.
if (patientVisitForPopulationLocation != null)
				returnMessage.Append((char)HL7Constants.ASCII_CR + patientVisitForPopulationLocation.ToString(fieldSeperator, encodingChars));
			if ((participationForPatientVisit != null) && (participationForPatientVisit.Count() != 0))
			{
				foreach (Segments.PRT_Segment temp in participationForPatientVisit)
				{
					tempSegs.Append(eCH);
					tempSegs.Append(temp.ToString(fieldSeperator, encodingChars));
				}
				returnMessage.Append(tempSegs);
				tempSegs = new StringBuilder();
			}
			// Nested observation groups are appended without an added carriage return, so any
			// separator must come from their own ToString output.
			if ((patientVisitObservation != null) && (patientVisitObservation.Count() != 0))
			{
				foreach (var temp in patientVisitObservation)
				{
					tempSegs.Append(temp.ToString(fieldSeperator, encodingChars));
				}
				returnMessage.Append(tempSegs);
				tempSegs = new StringBuilder();
			}
			if (patientIdentificationForPopulation != null)
				returnMessage.Append((char)HL7Constants.ASCII_CR + patientIdentificationForPopulation.ToString(fieldSeperator, encodingChars));
			if ((participationForPatient != null) && (participationForPatient.Count() != 0))
			{
				foreach (Segments.PRT_Segment temp in participationForPatient)
				{
					tempSegs.Append(eCH);
					tempSegs.Append(temp.ToString(fieldSeperator, encodingChars));
				}
				returnMessage.Append(tempSegs);
				tempSegs = new StringBuilder();
			}
			if ((nextOfKinAssociatedPartiesForPopulationLocation != null) && (nextOfKinAssociatedPartiesForPopulationLocation.Count() != 0))
			{
				foreach (Segments.NK1_Segment temp in nextOfKinAssociatedPartiesForPopulationLocation)
				{
					tempSegs.Append(eCH);
					tempSegs.Append(temp.ToString(fieldSeperator, encodingChars));
				}
				returnMessage.Append(tempSegs);
				tempSegs = new StringBuilder();
			}
			return returnMessage.ToString();
		}
	}
}
