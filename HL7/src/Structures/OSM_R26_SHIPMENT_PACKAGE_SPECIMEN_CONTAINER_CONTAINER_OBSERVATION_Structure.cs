using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Structures
{
	/// <summary>
	/// One container observation: an optional OBX followed by any number of PRT segments.
	/// </summary>
	public class OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_CONTAINER_CONTAINER_OBSERVATION_Structure : Structure
	{
		//Internal class members, these are the sequences
private Segments.OBX_Segment localObservationResultSegmentForContainer = null;
private Segments.PRT_Segment[] localParticipationForObservationResult = null;
		//The properties give access to the sequences
public Segments.OBX_Segment observationResultSegmentForContainer { get { return localObservationResultSegmentForContainer; } set { localObservationResultSegmentForContainer = value; } } 
public Segments.PRT_Segment[] participationForObservationResult { get { return localParticipationForObservationResult; } set { localParticipationForObservationResult = value; } } 

		public OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_CONTAINER_CONTAINER_OBSERVATION_Structure()
			: base()
		{ 

		}

		public OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_CONTAINER_CONTAINER_OBSERVATION_Structure(string[] segments)
			: base()
		{ 
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}

		public OSM_R26_SHIPMENT_PACKAGE_SPECIMEN_CONTAINER_CONTAINER_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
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
			// Throws on an empty array or on a first segment shorter than three characters.
			string curSeg = segments[iter].Substring(0, 3);

			List<Segments.PRT_Segment> localParticipationForObservationResult = new List<Segments.PRT_Segment>();
// If the first line is not OBX, the observation segment stays null and only leading PRT lines are
// read.
if(curSeg.Equals("OBX"))
				{ 
				localObservationResultSegmentForContainer = new Segments.OBX_Segment(segments[iter++], fieldSeperator, encodingChars);
				curSeg = iter < segments.Length ? segments[iter].Substring(0,3) : "";
				}
 
// Every PRT up to the next non-PRT belongs to this observation; any later segment is ignored here.
while(curSeg.Equals("PRT"))
				{ 
				localParticipationForObservationResult.Add(new Segments.PRT_Segment(segments[iter++], fieldSeperator, encodingChars));
				curSeg = iter < segments.Length ? segments[iter].Substring(0,3) : "";
				}
 
		observationResultSegmentForContainer = localObservationResultSegmentForContainer;
// The PRT array is empty, not null, when there are no participants.
participationForObservationResult = localParticipationForObservationResult.ToArray();
		}

		/// <summary>
		/// Determines if the string is accepted by the structure
		/// </summary>
		/// <param name="str">String to test</param>
		/// <returns>true if part of the structure</returns>
		public static bool Contains(string str)
		{ 
if(str == "OBX")
				return true;
 
// PRT is accepted so that a parent keeps a participant inside the current observation group.
if(str == "PRT")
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
			
			// Only OBX begins a group, so each OBX in a run starts a new observation. For example,
			// OBX, PRT, PRT, OBX yields groups of three lines and one line.
			if(str == "OBX")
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
if (observationResultSegmentForContainer != null)
				returnMessage.Append((char)HL7Constants.ASCII_CR + observationResultSegmentForContainer.ToString(fieldSeperator, encodingChars));
			if ((participationForObservationResult != null) && (participationForObservationResult.Count() != 0))
			{
				foreach (Segments.PRT_Segment temp in participationForObservationResult)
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
