/*
 * Parses and re-serializes one specimen group of an OSM R26 shipment package. The group is an
 * optional SPM and its PRT participations, repeated specimen-observation and container groups, and
 * at most one person-or-animal and one population-or-location subject group. Parser advances one
 * cursor through the segment array, buffers each run of segments a nested structure accepts, and
 * passes the buffer to that structure's constructor. Repeating groups are split where the nested
 * StartOfStructure test reports a new start, while each subject run becomes a single instance.
 * StructureToString emits the members back in parse order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Structures
{
	public class OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_Structure : Structure
	{
		//Internal class members, these are the sequences
private Segments.SPM_Segment localSpecimenInformation = null;
private Segments.PRT_Segment[] localParticipationForSpecimen = null;
private OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SPECIMEN_OBSERVATION_Structure[] localSpecimenObservation = null;
private OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_CONTAINER_Structure[] localContainer = null;
/// <summary>
/// Both subject members are single instances rather than arrays: each is built from the whole
/// consecutive run that its Contains accepts.
/// </summary>
private OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_PERSONANIMAL_IDENTIFICATION_Structure localSubjectPersonAnimalIdentification = null;
private OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_POPULATIONLOCATION_IDENTIFICATION_Structure localSubjectPopulationLocationIdentification = null;
		//The properties give access to the sequences
public Segments.SPM_Segment specimenInformation { get { return localSpecimenInformation; } set { localSpecimenInformation = value; } } 
public Segments.PRT_Segment[] participationForSpecimen { get { return localParticipationForSpecimen; } set { localParticipationForSpecimen = value; } } 
public OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SPECIMEN_OBSERVATION_Structure[] specimenObservation { get { return localSpecimenObservation; } set { localSpecimenObservation = value; } } 
public OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_CONTAINER_Structure[] container { get { return localContainer; } set { localContainer = value; } } 
public OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_PERSONANIMAL_IDENTIFICATION_Structure subjectPersonAnimalIdentification { get { return localSubjectPersonAnimalIdentification; } set { localSubjectPersonAnimalIdentification = value; } } 
public OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_POPULATIONLOCATION_IDENTIFICATION_Structure subjectPopulationLocationIdentification { get { return localSubjectPopulationLocationIdentification; } set { localSubjectPopulationLocationIdentification = value; } } 

		public OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_Structure()
			: base()
		{ 

		}

		public OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_Structure(string[] segments)
			: base()
		{ 
			// Falls back to the HL7 default delimiters: '|' as field separator and '^', '~', '\',
			// '&' as encoding characters.
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}

		public OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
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
			// The array must contain at least one segment, and each segment read must be at least
			// three characters long, since indexing and Substring(0, 3) throw otherwise.
			string curSeg = segments[iter].Substring(0, 3);

			// These local lists shadow the array fields with the same names and are copied into
			// them at the end; SPM and the two subject groups are written straight to their
			// fields.
			List<Segments.PRT_Segment> localParticipationForSpecimen = new List<Segments.PRT_Segment>();
List<OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SPECIMEN_OBSERVATION_Structure> localSpecimenObservation = new List<OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SPECIMEN_OBSERVATION_Structure>();
List<OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_CONTAINER_Structure> localContainer = new List<OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_CONTAINER_Structure>();
// SPM is optional: without it the cursor does not move, and the PRT loop tests the same first
// segment.
if(curSeg.Equals("SPM"))
				{ 
				localSpecimenInformation = new Segments.SPM_Segment(segments[iter++], fieldSeperator, encodingChars);
				curSeg = iter < segments.Length ? segments[iter].Substring(0,3) : "";
				}
 
// Only PRT segments that follow SPM directly are collected here.
while(curSeg.Equals("PRT"))
				{ 
				localParticipationForSpecimen.Add(new Segments.PRT_Segment(segments[iter++], fieldSeperator, encodingChars));
				curSeg = iter < segments.Length ? segments[iter].Substring(0,3) : "";
				}
 
// Example: for a run of five accepted segments where the 1st and 3rd pass StartOfStructure, the
// 3rd segment flushes a buffer of two, and the final flush adds the remaining three, giving two
// observation groups of sizes 2 and 3.
if(OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SPECIMEN_OBSERVATION_Structure.Contains(curSeg))
				{ 
				List<string> tempOSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SPECIMEN_OBSERVATION = new List<string>();
				while(OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SPECIMEN_OBSERVATION_Structure.Contains(curSeg))
						{ 
						
					// Requiring a non-empty buffer stops the run's first segment from producing an
					// empty group.
					if(OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SPECIMEN_OBSERVATION_Structure.StartOfStructure(curSeg) && tempOSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SPECIMEN_OBSERVATION.Count > 0)
							{ 
							localSpecimenObservation.Add(new OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SPECIMEN_OBSERVATION_Structure(tempOSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SPECIMEN_OBSERVATION.ToArray(), fieldSeperator, encodingChars));
							tempOSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SPECIMEN_OBSERVATION = new List<string>();
							};
						
					tempOSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SPECIMEN_OBSERVATION.Add(segments[iter++]);
					if(iter < segments.Length) 
							{ 
							curSeg = segments[iter].Substring(0,3);
							} 
						else
							{ 
							// At end of input the empty tag makes every later Contains test fail,
							// so no further step reads the array.
							curSeg = "";
							break;
							};
					};
				// The buffer holds at least one segment here, because entering the if meant the
				// loop body ran at least once.
				localSpecimenObservation.Add(new OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SPECIMEN_OBSERVATION_Structure(tempOSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SPECIMEN_OBSERVATION.ToArray(), fieldSeperator, encodingChars));
				}
 
// Container groups are tried only after the observation run ends, so a tag both structures accept
// is consumed by the observation run while that run lasts.
if(OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_CONTAINER_Structure.Contains(curSeg))
				{ 
				List<string> tempOSM_R26_SHIPMENT_PACKAGE_SPECIMEN_CONTAINER = new List<string>();
				while(OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_CONTAINER_Structure.Contains(curSeg))
						{ 
						
					if(OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_CONTAINER_Structure.StartOfStructure(curSeg) && tempOSM_R26_SHIPMENT_PACKAGE_SPECIMEN_CONTAINER.Count > 0)
							{ 
							localContainer.Add(new OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_CONTAINER_Structure(tempOSM_R26_SHIPMENT_PACKAGE_SPECIMEN_CONTAINER.ToArray(), fieldSeperator, encodingChars));
							tempOSM_R26_SHIPMENT_PACKAGE_SPECIMEN_CONTAINER = new List<string>();
							};
						
					tempOSM_R26_SHIPMENT_PACKAGE_SPECIMEN_CONTAINER.Add(segments[iter++]);
					if(iter < segments.Length) 
							{ 
							curSeg = segments[iter].Substring(0,3);
							} 
						else
							{ 
							curSeg = "";
							break;
							};
					};
				localContainer.Add(new OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_CONTAINER_Structure(tempOSM_R26_SHIPMENT_PACKAGE_SPECIMEN_CONTAINER.ToArray(), fieldSeperator, encodingChars));
				}
 
// Unlike the repeating groups, this loop never splits on StartOfStructure: every consecutive
// segment the structure accepts goes into one buffer, and a single instance is built from it.
if(OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_PERSONANIMAL_IDENTIFICATION_Structure.Contains(curSeg))
				{ 
				List<string> tempOSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_PERSONANIMAL_IDENTIFICATION = new List<string>();
				while(OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_PERSONANIMAL_IDENTIFICATION_Structure.Contains(curSeg))
						{ 
						tempOSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_PERSONANIMAL_IDENTIFICATION.Add(segments[iter++]);
					if(iter < segments.Length) 
							{ 
							curSeg = segments[iter].Substring(0,3);
							} 
						else
							{ 
							curSeg = "";
							break;
							};
					};
				localSubjectPersonAnimalIdentification = new OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_PERSONANIMAL_IDENTIFICATION_Structure(tempOSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_PERSONANIMAL_IDENTIFICATION.ToArray(), fieldSeperator, encodingChars);
				}
 
// Tried after the person-or-animal run, so a segment type both subject structures accept is
// claimed by the earlier one as long as its run continues; only what follows reaches this
// structure.
if(OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_POPULATIONLOCATION_IDENTIFICATION_Structure.Contains(curSeg))
				{ 
				List<string> tempOSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_POPULATIONLOCATION_IDENTIFICATION = new List<string>();
				while(OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_POPULATIONLOCATION_IDENTIFICATION_Structure.Contains(curSeg))
						{ 
						tempOSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_POPULATIONLOCATION_IDENTIFICATION.Add(segments[iter++]);
					if(iter < segments.Length) 
							{ 
							curSeg = segments[iter].Substring(0,3);
							} 
						else
							{ 
							curSeg = "";
							break;
							};
					};
				localSubjectPopulationLocationIdentification = new OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_POPULATIONLOCATION_IDENTIFICATION_Structure(tempOSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_POPULATIONLOCATION_IDENTIFICATION.ToArray(), fieldSeperator, encodingChars);
				}
 
		// Assembly ends parsing: any segments after the last matched step are ignored without
		// error, and the lists become arrays that are empty when nothing matched.
		specimenInformation = localSpecimenInformation;
participationForSpecimen = localParticipationForSpecimen.ToArray();
specimenObservation = localSpecimenObservation.ToArray();
container = localContainer.ToArray();
subjectPersonAnimalIdentification = localSubjectPersonAnimalIdentification;
subjectPopulationLocationIdentification = localSubjectPopulationLocationIdentification;
		}

		/// <summary>
		/// Determines if the string is accepted by the structure
		/// </summary>
		/// <param name="str">String to test</param>
		/// <returns>true if part of the structure</returns>
		public static bool Contains(string str)
		{ 
if(str == "SPM")
				return true;
 
if(str == "PRT")
				return true;
 
// Contains delegates to every nested structure, so a tag belonging to any nested group counts as
// part of a specimen group for an enclosing parser.
if(OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SPECIMEN_OBSERVATION_Structure.Contains(str))
				return true;
 
if(OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_CONTAINER_Structure.Contains(str))
				return true;
 
if(OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_PERSONANIMAL_IDENTIFICATION_Structure.Contains(str))
				return true;
 
if(OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_SUBJECT_POPULATIONLOCATION_IDENTIFICATION_Structure.Contains(str))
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
			
			// Only SPM signals the start of a new specimen group.
			if(str == "SPM")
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
// Plain segments get a leading carriage return, so output starts with a separator; null members
// and empty arrays add nothing.
if (specimenInformation != null)
				returnMessage.Append((char)HL7Constants.ASCII_CR + specimenInformation.ToString(fieldSeperator, encodingChars));
			if ((participationForSpecimen != null) && (participationForSpecimen.Count() != 0))
			{
				foreach (Segments.PRT_Segment temp in participationForSpecimen)
				{
					tempSegs.Append(eCH);
					tempSegs.Append(temp.ToString(fieldSeperator, encodingChars));
				}
				returnMessage.Append(tempSegs);
				tempSegs = new StringBuilder();
			}
			// Nested groups are appended without an added carriage return, so their separators
			// must come from their own ToString output.
			if ((specimenObservation != null) && (specimenObservation.Count() != 0))
			{
				foreach (var temp in specimenObservation)
				{
					tempSegs.Append(temp.ToString(fieldSeperator, encodingChars));
				}
				returnMessage.Append(tempSegs);
				tempSegs = new StringBuilder();
			}
			if ((container != null) && (container.Count() != 0))
			{
				foreach (var temp in container)
				{
					tempSegs.Append(temp.ToString(fieldSeperator, encodingChars));
				}
				returnMessage.Append(tempSegs);
				tempSegs = new StringBuilder();
			}
			// Subject groups are written after containers, matching the order in which Parser
			// reads them.
			if (subjectPersonAnimalIdentification != null)
				returnMessage.Append(subjectPersonAnimalIdentification.ToString(fieldSeperator, encodingChars));
			if (subjectPopulationLocationIdentification != null)
				returnMessage.Append(subjectPopulationLocationIdentification.ToString(fieldSeperator, encodingChars));
			return returnMessage.ToString();
		}
	}
}
