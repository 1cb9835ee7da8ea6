/*
 * Parses and rebuilds the patient group of an OML^O39 message from an array of raw segment
 * strings, one segment per element. The constructors pass the array and delimiters to the
 * inherited StructureParser. The Parser override walks the array once with a single index and
 * fills these members in a fixed order: PID, PD1, repeating PRT, NTE and NK1, a nested visit
 * structure, repeating nested insurance structures, GT1, then repeating AL1. StructureToString
 * writes them back in that same order, and the static Contains and StartOfStructure tell a parser
 * which names belong here and which one begins a group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Datatypes;
using HL7.Segments;

namespace HL7.Structures
{
	/// <summary>
	/// <para>Represents HL7 Structure: OML_O39_PATIENT</para>
	/// <para>Description: Patient Demographics</para>
	/// <para>Structures allowed at same level: INSURANCE, PATIENT_VISIT </para>
	/// </summary>
	public class OML_O39_PATIENT_Structure: Structure
	{
		/// <summary>
		/// Once-only segments are held singly and repeatable ones as arrays; all stay null after
		/// the default constructor, while Parser leaves every array non-null, empty when nothing
		/// matched.
		/// </summary>
		PID_Segment _patientIdentification;
		PD1_Segment _additionalDemographics;
		PRT_Segment[] _participationForPatient;
		NTE_Segment[] _notesAndCommentsForPatientId;
		NK1_Segment[] _nextOfKinAssociatedParties;
		GT1_Segment _guarantor;
		AL1_Segment[] _allergyInformation;
		OML_O39_PATIENT_PATIENT_VISIT_Structure _patientVisit;
		OML_O39_PATIENT_INSURANCE_Structure[] _insurance;

		#region Constructors.

		/// <summary>
		/// Default constructor.
		/// </summary>
		public OML_O39_PATIENT_Structure()
		{
		}

		/// <summary>
		/// Constructor with parser.
		/// </summary>
		public OML_O39_PATIENT_Structure(string[] segments)
		{
			// These are the standard HL7 default delimiters: field separator | and component,
			// repetition, escape and subcomponent characters ^ ~ \ &.
			StructureParser(segments, '|', new char[]{'^','~','\\','&'});
		}

		/// <summary>
		/// Constructor with parser.
		/// </summary>
		public OML_O39_PATIENT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}

		#endregion

		#region Public Methods.

		/// <summary>
		/// Structure Parser.
		/// </summary>
		protected override void Parser(string[] segments,char  fieldSeperator, char[] encodingChars)
		{
			int index = 0;
			// Names are the first three characters of each string, so the array must be non-empty
			// and each inspected string at least three characters long, or Substring throws.
			string segmentName = segments[index].Substring(0, 3);
			List<PRT_Segment> participationForPatientList = new List<PRT_Segment>();
			List<NTE_Segment> notesAndCommentsForPatientIdList = new List<NTE_Segment>();
			List<NK1_Segment> nextOfKinAssociatedPartiesList = new List<NK1_Segment>();
			List<AL1_Segment> allergyInformationList = new List<AL1_Segment>();
			List<OML_O39_PATIENT_INSURANCE_Structure> insuranceList = new List<OML_O39_PATIENT_INSURANCE_Structure>();

			// Each step consumes a segment only when its name matches the next expected member, so
			// a name that fits no later step ends the walk and the remaining segments are left
			// unread. Past the end of the array, segmentName becomes an empty string, which
			// matches nothing below.
			if(segmentName == "PID")
			{
				patientIdentification = new PID_Segment(segments[index++],fieldSeperator, encodingChars);
				segmentName = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			}

			if(segmentName == "PD1")
			{
				additionalDemographics = new PD1_Segment(segments[index++],fieldSeperator, encodingChars);
				segmentName = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			}

			// Collects a run of consecutive PRT segments; for example PRT, PRT, NTE yields two
			// participations and leaves NTE for the next loop.
			while(segmentName == "PRT")
			{
				participationForPatientList.Add(new PRT_Segment(segments[index++],fieldSeperator, encodingChars));
				segmentName = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			}

			while(segmentName == "NTE")
			{
				notesAndCommentsForPatientIdList.Add(new NTE_Segment(segments[index++],fieldSeperator, encodingChars));
				segmentName = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			}

			while(segmentName == "NK1")
			{
				nextOfKinAssociatedPartiesList.Add(new NK1_Segment(segments[index++],fieldSeperator, encodingChars));
				segmentName = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			}

			// Every consecutive segment the visit structure claims goes into one list and is
			// parsed as a single nested structure; the break at the end of the array stops the
			// index from running past it.
			if(OML_O39_PATIENT_PATIENT_VISIT_Structure.Contains(segmentName))
			{
				List<string> patientVisitList = new List<string>();
				while(OML_O39_PATIENT_PATIENT_VISIT_Structure.Contains(segmentName))
				{
					patientVisitList.Add(segments[index++]);
					
					if (index < segments.Length)
						segmentName = segments[index].Substring(0, 3);
					else
					{
						segmentName = "";
						break;
					}


				}
				patientVisit = new OML_O39_PATIENT_PATIENT_VISIT_Structure(patientVisitList.ToArray(), fieldSeperator, encodingChars);
			}

			if(OML_O39_PATIENT_INSURANCE_Structure.Contains(segmentName))
			{
				List<string> insuranceStructureList = new List<string>();
				while(OML_O39_PATIENT_INSURANCE_Structure.Contains(segmentName))
				{
					// Insurance groups repeat, so the run is cut whenever a head segment arrives
					// while the list already holds segments. With head name H and member name M,
					// the run H, M, H, M flushes [H, M] at the second H and adds the final [H, M]
					// after the loop, giving two structures. The Count check stops an empty group
					// being made on the first head.
					if (OML_O39_PATIENT_INSURANCE_Structure.StartOfStructure(segmentName) && insuranceStructureList.Count > 0)
					{
						insuranceList.Add(new OML_O39_PATIENT_INSURANCE_Structure(insuranceStructureList.ToArray(), fieldSeperator, encodingChars));
						insuranceStructureList = new List<string>();
					}

					insuranceStructureList.Add(segments[index++]);
					
					if (index < segments.Length)
						segmentName = segments[index].Substring(0, 3);
					else
					{
						segmentName = "";
						break;
					}


				}
				// The last group is never flushed inside the loop, so it is added here; this runs
				// only after at least one segment entered the list.
				insuranceList.Add(new OML_O39_PATIENT_INSURANCE_Structure(insuranceStructureList.ToArray(), fieldSeperator, encodingChars));
			}

			// GT1 is checked only after the nested groups, so any visit or insurance segments that
			// follow a GT1 are left unread.
			if(segmentName == "GT1")
			{
				guarantor = new GT1_Segment(segments[index++],fieldSeperator, encodingChars);
				segmentName = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			}

			while(segmentName == "AL1")
			{
				allergyInformationList.Add(new AL1_Segment(segments[index++],fieldSeperator, encodingChars));
				segmentName = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			}

			participationForPatient = participationForPatientList.ToArray();
			notesAndCommentsForPatientId = notesAndCommentsForPatientIdList.ToArray();
			nextOfKinAssociatedParties = nextOfKinAssociatedPartiesList.ToArray();
			allergyInformation = allergyInformationList.ToArray();
			insurance = insuranceList.ToArray();
		}

		/// <summary>
		/// Checks if structure contains specific segment.
		/// </summary>
		/// <param name="str">Segment name.</param>
		/// <returns>True if structure contains specific segment.</returns>
		public static new bool Contains(string str)
		{
			// True for this group's own names and for any name the nested visit or insurance
			// structures claim, so a parent can keep whole nested groups inside this one.
			if(str == "PID") return true;
			if(str == "PD1") return true;
			if(str == "PRT") return true;
			if(str == "NTE") return true;
			if(str == "NK1") return true;
			if(str == "GT1") return true;
			if(str == "AL1") return true;
			if(OML_O39_PATIENT_PATIENT_VISIT_Structure.Contains(str)) return true;
			if(OML_O39_PATIENT_INSURANCE_Structure.Contains(str)) return true;
			return false;
		}

		/// <summary>
		/// Checks if segment is the head of the structure.
		/// </summary>
		/// <param name="str">Segment name.</param>
		/// <returns>True if segment is the head of the structure.</returns>
		public static new bool StartOfStructure(string str)
		{
			// Only PID marks the head of a new patient group; every other member name continues
			// the current one.
			switch(str)
			{
				case "PID":
				{
					return true;
				}
			}
			return false;
		}
	
		/// <summary>
		/// Converts structure to string.
		/// </summary>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder sb = new StringBuilder();
			StringBuilder subSb = new StringBuilder();
			// Each plain segment is written with a leading carriage return, so the result starts
			// with a separator and has none at the end; an empty structure yields an empty string.
			char segmentSeperator = (char)HL7Constants.ASCII_CR;

			if(patientIdentification != null)
			{
				sb.Append(segmentSeperator + patientIdentification.ToString(fieldSeperator, encodingChars));
			}
			if(additionalDemographics != null)
			{
				sb.Append(segmentSeperator + additionalDemographics.ToString(fieldSeperator, encodingChars));
			}
			// Null or empty repeats are skipped; subSb gathers one run and is replaced after
			// appending, so no run is written twice.
			if(participationForPatient != null && participationForPatient.Count() != 0)
			{
				foreach(PRT_Segment segment in participationForPatient)
				{
					subSb.Append(segmentSeperator);
					subSb.Append(segment.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(subSb);
				subSb = new StringBuilder();
			}
			if(notesAndCommentsForPatientId != null && notesAndCommentsForPatientId.Count() != 0)
			{
				foreach(NTE_Segment segment in notesAndCommentsForPatientId)
				{
					subSb.Append(segmentSeperator);
					subSb.Append(segment.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(subSb);
				subSb = new StringBuilder();
			}
			if(nextOfKinAssociatedParties != null && nextOfKinAssociatedParties.Count() != 0)
			{
				foreach(NK1_Segment segment in nextOfKinAssociatedParties)
				{
					subSb.Append(segmentSeperator);
					subSb.Append(segment.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(subSb);
				subSb = new StringBuilder();
			}
			// Nested structures are appended through their own ToString with no separator added
			// here, in the same place Parser reads them.
			if(patientVisit != null)
			{
				sb.Append(patientVisit.ToString(fieldSeperator, encodingChars));
			}
			if(insurance != null && insurance.Count() != 0)
			{
				foreach(OML_O39_PATIENT_INSURANCE_Structure group in insurance)
				{
					subSb.Append(group.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(subSb);
				subSb = new StringBuilder();
			}
			if(guarantor != null)
			{
				sb.Append(segmentSeperator + guarantor.ToString(fieldSeperator, encodingChars));
			}
			if(allergyInformation != null && allergyInformation.Count() != 0)
			{
				foreach(AL1_Segment segment in allergyInformation)
				{
					subSb.Append(segmentSeperator);
					subSb.Append(segment.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(subSb);
				subSb = new StringBuilder();
			}

			return sb.ToString();
		}

		#endregion

		#region Properties

		public PID_Segment patientIdentification
		{
			get { return _patientIdentification; }
			set { _patientIdentification = value; }
		}

		public PD1_Segment additionalDemographics
		{
			get { return _additionalDemographics; }
			set { _additionalDemographics = value; }
		}

		public PRT_Segment[] participationForPatient
		{
			get { return _participationForPatient; }
			set { _participationForPatient = value; }
		}

		public NTE_Segment[] notesAndCommentsForPatientId
		{
			get { return _notesAndCommentsForPatientId; }
			set { _notesAndCommentsForPatientId = value; }
		}

		public NK1_Segment[] nextOfKinAssociatedParties
		{
			get { return _nextOfKinAssociatedParties; }
			set { _nextOfKinAssociatedParties = value; }
		}

		public GT1_Segment guarantor
		{
			get { return _guarantor; }
			set { _guarantor = value; }
		}

		public AL1_Segment[] allergyInformation
		{
			get { return _allergyInformation; }
			set { _allergyInformation = value; }
		}

		public OML_O39_PATIENT_PATIENT_VISIT_Structure patientVisit
		{
			get { return _patientVisit; }
			set { _patientVisit = value; }
		}

		public OML_O39_PATIENT_INSURANCE_Structure[] insurance
		{
			get { return _insurance; }
			set { _insurance = value; }
		}

		#endregion

	}

}
