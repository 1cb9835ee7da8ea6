/*
 * Holds a parsed message of this kind as typed segments and repeating groups, and converts it
 * between segment lines and text. Parser receives the segment lines with the field separator and
 * encoding characters. It walks them in one fixed order, stores single segments in their
 * properties, and collects repeating segments and multi-segment groups into arrays.
 * MessageToString writes the same properties back in that same order. BuildACK makes an acceptance
 * reply from the stored header text.
 */
using System;
using System.Text;
using System.Linq;
using HL7.Segments;
using HL7.Structures;
using System.Collections.Generic;

namespace HL7.Messages
{
  /// <summary>
  /// Every property is a plain wrapper over its field. After the default constructor all of them
  /// are null; after Parser the array properties are never null, though they may be empty.
  /// </summary>
  public class CCI_I22_Message : Message
	{

		/// <summary>
		/// Filled from the run of SFT lines directly after the header. It is an empty array when
		/// there are none.
		/// </summary>
		SFT_Segment[] _softwareSegment;
		public SFT_Segment[] softwareSegment { get { return this._softwareSegment; } set { this._softwareSegment = value; } }

		UAC_Segment _userAuthenticationCredential;
		public UAC_Segment userAuthenticationCredential { get { return this._userAuthenticationCredential; } set { this._userAuthenticationCredential = value; } }

		MSA_Segment _messageAcknowledgment;
		public MSA_Segment messageAcknowledgment { get { return this._messageAcknowledgment; } set { this._messageAcknowledgment = value; } }

		ERR_Segment[] _error;
		public ERR_Segment[] error { get { return this._error; } set { this._error = value; } }

		PID_Segment _patientIdentification;
		public PID_Segment patientIdentification { get { return this._patientIdentification; } set { this._patientIdentification = value; } }

		PD1_Segment _additionalDemographics;
		public PD1_Segment additionalDemographics { get { return this._additionalDemographics; } set { this._additionalDemographics = value; } }

		NK1_Segment[] _nextOfKinAssociatedParties;
		public NK1_Segment[] nextOfKinAssociatedParties { get { return this._nextOfKinAssociatedParties; } set { this._nextOfKinAssociatedParties = value; } }
		
		REL_Segment[] _relationship;
		public REL_Segment[] relationship { get { return this._relationship; } set { this._relationship = value; } }
		
		/// <summary>
		/// Each element is one group of consecutive lines. A new element begins whenever the
		/// group's start segment reappears; see the grouping loop in Parser.
		/// </summary>
		CCI_I22_INSURANCE_Structure[] _insurance;
		public CCI_I22_INSURANCE_Structure[] insurance { get { return this._insurance; } set { this._insurance = value; } }
		
		CCI_I22_APPOINTMENT_HISTORY_Structure[] _appointmentHistory;
		public CCI_I22_APPOINTMENT_HISTORY_Structure[] appointmentHistory { get { return this._appointmentHistory; } set { this._appointmentHistory = value; } }
		
		CCI_I22_CLINICAL_HISTORY_Structure[] _clinicalHistory1;
		public CCI_I22_CLINICAL_HISTORY_Structure[] clinicalHistory1 { get { return this._clinicalHistory1; } set { this._clinicalHistory1 = value; } }
		
		CCI_I22_PATIENT_VISITS_Structure[] _patientVisits;
		public CCI_I22_PATIENT_VISITS_Structure[] patientVisits { get { return this._patientVisits; } set { this._patientVisits = value; } }
		
		CCI_I22_MEDICATION_HISTORY_Structure[] _medicationHistory11;
		public CCI_I22_MEDICATION_HISTORY_Structure[] medicationHistory11 { get { return this._medicationHistory11; } set { this._medicationHistory11 = value; } }
		
		CCI_I22_PROBLEM_Structure[] _problem1;
		public CCI_I22_PROBLEM_Structure[] problem1 { get { return this._problem1; } set { this._problem1 = value; } }
		
		CCI_I22_GOAL_Structure[] _goal1;
		public CCI_I22_GOAL_Structure[] goal1 { get { return this._goal1; } set { this._goal1 = value; } }
		
		CCI_I22_PATHWAY_Structure[] _pathway1;
		public CCI_I22_PATHWAY_Structure[] pathway1 { get { return this._pathway1; } set { this._pathway1 = value; } }
		
		/// <summary>
		/// Leaves every field null. MessageToString skips null members, so an empty instance
		/// serialises to an empty string.
		/// </summary>
		public CCI_I22_Message() { }

		/// <summary>
		/// Splits on either carriage return or line feed, so each element is treated as one segment
		/// line. The array then goes through the same path as the string-array constructor.
		/// </summary>
		public CCI_I22_Message(string message) { MessageParser(message.Split('\r', '\n')); }

		public CCI_I22_Message(string[] message) { MessageParser(message); }

		/// <summary>
		/// Each line is identified by its first three characters. Lines are consumed strictly in
		/// this order: SFT*, UAC?, MSA?, ERR*, PID?, PD1?, NK1*, the eight groups, then REL*. A
		/// line that does not fit the current position is left unread, and each later check is
		/// tried against it. If none accepts it, parsing stops and that line and everything after
		/// it are ignored.
		/// </summary>
		protected  override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			// Starts at index 1, so element 0 is never read by this method.
			int i = 1;
			// The empty string stands for "no more lines". It matches no segment name, so once the
			// input is exhausted every remaining check falls through.
			string currentSegment = i < segments.Length ? segments[i].Substring(0, 3) : "";	
			
			List<SFT_Segment>  softwareSegmentList = new List<SFT_Segment> ();

			List<ERR_Segment>  errorList = new List<ERR_Segment> ();

			List<NK1_Segment>  nextOfKinAssociatedPartiesList = new List<NK1_Segment> ();

			List<REL_Segment>  relationshipList = new List<REL_Segment> ();

			List<CCI_I22_INSURANCE_Structure>  insuranceList = new List<CCI_I22_INSURANCE_Structure>();

			List<CCI_I22_APPOINTMENT_HISTORY_Structure>  appointmentHistoryList = new List<CCI_I22_APPOINTMENT_HISTORY_Structure>();

			List<CCI_I22_CLINICAL_HISTORY_Structure>  clinicalHistory1List = new List<CCI_I22_CLINICAL_HISTORY_Structure>();

			List<CCI_I22_PATIENT_VISITS_Structure>  patientVisitsList = new List<CCI_I22_PATIENT_VISITS_Structure>();

			List<CCI_I22_MEDICATION_HISTORY_Structure>  medicationHistory11List = new List<CCI_I22_MEDICATION_HISTORY_Structure>();

			List<CCI_I22_PROBLEM_Structure>  problem1List = new List<CCI_I22_PROBLEM_Structure>();

			List<CCI_I22_GOAL_Structure>  goal1List = new List<CCI_I22_GOAL_Structure>();

			List<CCI_I22_PATHWAY_Structure>  pathway1List = new List<CCI_I22_PATHWAY_Structure>();
			// A while loop takes any number of consecutive SFT lines, including none. The
			// single-segment checks below use if and take at most one.
			while(currentSegment == "SFT")
			{
				softwareSegmentList.Add(new SFT_Segment(segments[i++], fieldSeperator, encodingChars));
				currentSegment = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
			}
			// Only assigned when present. On an instance parsed once, an absent UAC therefore
			// leaves the property at its previous value, which is null.
			if(currentSegment == "UAC")
			{
				userAuthenticationCredential = new UAC_Segment(segments[i++], fieldSeperator, encodingChars);
				currentSegment = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
			}
			if(currentSegment == "MSA")
			{
				messageAcknowledgment = new MSA_Segment(segments[i++], fieldSeperator, encodingChars);
				currentSegment = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
			}
			while(currentSegment == "ERR")
			{
				errorList.Add(new ERR_Segment(segments[i++], fieldSeperator, encodingChars));
				currentSegment = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
			}
			if(currentSegment == "PID")
			{
				patientIdentification = new PID_Segment(segments[i++], fieldSeperator, encodingChars);
				currentSegment = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
			}
			if(currentSegment == "PD1")
			{
				additionalDemographics = new PD1_Segment(segments[i++], fieldSeperator, encodingChars);
				currentSegment = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
			}
			while(currentSegment == "NK1")
			{
				nextOfKinAssociatedPartiesList.Add(new NK1_Segment(segments[i++], fieldSeperator, encodingChars));
				currentSegment = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
			}
			// Groups lines into structures. The outer if guarantees that the first line belongs to
			// the group, so tempList is never empty at the final Add. Example: suppose Contains
			// accepts A and B and StartOfStructure is true only for A. Then lines A, B, A, B, X
			// flush [A, B] when the second A arrives, stop at X, and add [A, B] again after the
			// loop, giving two elements.
			if(CCI_I22_INSURANCE_Structure.Contains(currentSegment))
			{
				List<string> tempList = new List<string>();
				while(CCI_I22_INSURANCE_Structure.Contains(currentSegment))
				{
					// The count check stops the first start segment from flushing an empty group.
					if(CCI_I22_INSURANCE_Structure.StartOfStructure(currentSegment) && tempList.Count > 0)
					{
						insuranceList.Add(new CCI_I22_INSURANCE_Structure(tempList.ToArray(), fieldSeperator, encodingChars));
						tempList = new List<string>();
					}
					// Added after any flush, so the start segment becomes the first line of the
					// new group.
					tempList.Add(segments[i++]);
					if(i < segments.Length)
					{
						currentSegment = segments[i].Substring(0, 3);
					}
					else
					{
						// Clears the current name and leaves the loop at the end of input. The Add
						// after the loop still emits the group collected so far, and the following
						// groups and REL see the empty name and are skipped.
						currentSegment = "";
						break;						
					}				
				}
				// Flushes the last or only group. Without this line the final group in each run
				// would be lost.
				insuranceList.Add(new CCI_I22_INSURANCE_Structure(tempList.ToArray(), fieldSeperator, encodingChars));
			}

			// Uses the same pattern as the insurance block. The order of these eight blocks is the
			// only order of groups the parser accepts. A group that appears after a later one has
			// already been read is not consumed.
			if(CCI_I22_APPOINTMENT_HISTORY_Structure.Contains(currentSegment))
			{
				List<string> tempList = new List<string>();
				while(CCI_I22_APPOINTMENT_HISTORY_Structure.Contains(currentSegment))
				{
					if(CCI_I22_APPOINTMENT_HISTORY_Structure.StartOfStructure(currentSegment) && tempList.Count > 0)
					{
						appointmentHistoryList.Add(new CCI_I22_APPOINTMENT_HISTORY_Structure(tempList.ToArray(), fieldSeperator, encodingChars));
						tempList = new List<string>();
					}
					tempList.Add(segments[i++]);
					if(i < segments.Length)
					{
						currentSegment = segments[i].Substring(0, 3);
					}
					else
					{
						currentSegment = "";
						break;						
					}				
				}
				appointmentHistoryList.Add(new CCI_I22_APPOINTMENT_HISTORY_Structure(tempList.ToArray(), fieldSeperator, encodingChars));
			}

			if(CCI_I22_CLINICAL_HISTORY_Structure.Contains(currentSegment))
			{
				List<string> tempList = new List<string>();
				while(CCI_I22_CLINICAL_HISTORY_Structure.Contains(currentSegment))
				{
					if(CCI_I22_CLINICAL_HISTORY_Structure.StartOfStructure(currentSegment) && tempList.Count > 0)
					{
						clinicalHistory1List.Add(new CCI_I22_CLINICAL_HISTORY_Structure(tempList.ToArray(), fieldSeperator, encodingChars));
						tempList = new List<string>();
					}
					tempList.Add(segments[i++]);
					if(i < segments.Length)
					{
						currentSegment = segments[i].Substring(0, 3);
					}
					else
					{
						currentSegment = "";
						break;						
					}				
				}
				clinicalHistory1List.Add(new CCI_I22_CLINICAL_HISTORY_Structure(tempList.ToArray(), fieldSeperator, encodingChars));
			}

			if(CCI_I22_PATIENT_VISITS_Structure.Contains(currentSegment))
			{
				List<string> tempList = new List<string>();
				while(CCI_I22_PATIENT_VISITS_Structure.Contains(currentSegment))
				{
					if(CCI_I22_PATIENT_VISITS_Structure.StartOfStructure(currentSegment) && tempList.Count > 0)
					{
						patientVisitsList.Add(new CCI_I22_PATIENT_VISITS_Structure(tempList.ToArray(), fieldSeperator, encodingChars));
						tempList = new List<string>();
					}
					tempList.Add(segments[i++]);
					if(i < segments.Length)
					{
						currentSegment = segments[i].Substring(0, 3);
					}
					else
					{
						currentSegment = "";
						break;						
					}				
				}
				patientVisitsList.Add(new CCI_I22_PATIENT_VISITS_Structure(tempList.ToArray(), fieldSeperator, encodingChars));
			}

			if(CCI_I22_MEDICATION_HISTORY_Structure.Contains(currentSegment))
			{
				List<string> tempList = new List<string>();
				while(CCI_I22_MEDICATION_HISTORY_Structure.Contains(currentSegment))
				{
					if(CCI_I22_MEDICATION_HISTORY_Structure.StartOfStructure(currentSegment) && tempList.Count > 0)
					{
						medicationHistory11List.Add(new CCI_I22_MEDICATION_HISTORY_Structure(tempList.ToArray(), fieldSeperator, encodingChars));
						tempList = new List<string>();
					}
					tempList.Add(segments[i++]);
					if(i < segments.Length)
					{
						currentSegment = segments[i].Substring(0, 3);
					}
					else
					{
						currentSegment = "";
						break;						
					}				
				}
				medicationHistory11List.Add(new CCI_I22_MEDICATION_HISTORY_Structure(tempList.ToArray(), fieldSeperator, encodingChars));
			}

			if(CCI_I22_PROBLEM_Structure.Contains(currentSegment))
			{
				List<string> tempList = new List<string>();
				while(CCI_I22_PROBLEM_Structure.Contains(currentSegment))
				{
					if(CCI_I22_PROBLEM_Structure.StartOfStructure(currentSegment) && tempList.Count > 0)
					{
						problem1List.Add(new CCI_I22_PROBLEM_Structure(tempList.ToArray(), fieldSeperator, encodingChars));
						tempList = new List<string>();
					}
					tempList.Add(segments[i++]);
					if(i < segments.Length)
					{
						currentSegment = segments[i].Substring(0, 3);
					}
					else
					{
						currentSegment = "";
						break;						
					}				
				}
				problem1List.Add(new CCI_I22_PROBLEM_Structure(tempList.ToArray(), fieldSeperator, encodingChars));
			}

			if(CCI_I22_GOAL_Structure.Contains(currentSegment))
			{
				List<string> tempList = new List<string>();
				while(CCI_I22_GOAL_Structure.Contains(currentSegment))
				{
					if(CCI_I22_GOAL_Structure.StartOfStructure(currentSegment) && tempList.Count > 0)
					{
						goal1List.Add(new CCI_I22_GOAL_Structure(tempList.ToArray(), fieldSeperator, encodingChars));
						tempList = new List<string>();
					}
					tempList.Add(segments[i++]);
					if(i < segments.Length)
					{
						currentSegment = segments[i].Substring(0, 3);
					}
					else
					{
						currentSegment = "";
						break;						
					}				
				}
				goal1List.Add(new CCI_I22_GOAL_Structure(tempList.ToArray(), fieldSeperator, encodingChars));
			}

			if(CCI_I22_PATHWAY_Structure.Contains(currentSegment))
			{
				List<string> tempList = new List<string>();
				while(CCI_I22_PATHWAY_Structure.Contains(currentSegment))
				{
					if(CCI_I22_PATHWAY_Structure.StartOfStructure(currentSegment) && tempList.Count > 0)
					{
						pathway1List.Add(new CCI_I22_PATHWAY_Structure(tempList.ToArray(), fieldSeperator, encodingChars));
						tempList = new List<string>();
					}
					tempList.Add(segments[i++]);
					if(i < segments.Length)
					{
						currentSegment = segments[i].Substring(0, 3);
					}
					else
					{
						currentSegment = "";
						break;						
					}				
				}
				pathway1List.Add(new CCI_I22_PATHWAY_Structure(tempList.ToArray(), fieldSeperator, encodingChars));
			}
			// REL lines are only taken after all groups. An REL line that appears before or
			// between groups stops the group checks and is never read.
			while(currentSegment == "REL")
			{
				relationshipList.Add(new REL_Segment(segments[i++], fieldSeperator, encodingChars));
				currentSegment = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
			}
			// Every collection property is replaced with a new array here. Each is empty rather
			// than null when nothing matched, so callers can iterate without a null check.
			softwareSegment = softwareSegmentList.ToArray();
			error = errorList.ToArray();
			nextOfKinAssociatedParties = nextOfKinAssociatedPartiesList.ToArray();
			relationship = relationshipList.ToArray();
			insurance = insuranceList.ToArray();
			appointmentHistory = appointmentHistoryList.ToArray();
			clinicalHistory1 = clinicalHistory1List.ToArray();
			patientVisits = patientVisitsList.ToArray();
			medicationHistory11 = medicationHistory11List.ToArray();
			problem1 = problem1List.ToArray();
			goal1 = goal1List.ToArray();
			pathway1 = pathway1List.ToArray();
		}

		/// <summary>
		/// Builds the body only, in the same order Parser reads it. Each single or repeating
		/// segment is prefixed with a carriage return, so non-empty output begins with one. The
		/// header line is not written here.
		/// </summary>
		protected override string MessageToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder message = new StringBuilder();
			StringBuilder tempString = new StringBuilder();
			// Carriage return is used whatever was split on when parsing.
			char segmentSeperator = '\r';
		 	
			// Null and empty arrays are skipped alike, so an instance built with the default
			// constructor writes nothing for this position.
			if(softwareSegment != null && softwareSegment.Count() != 0)
			{
				foreach(SFT_Segment currentSoftwareSegment in softwareSegment)
				{
					tempString.Append(segmentSeperator);
					tempString.Append(currentSoftwareSegment.ToString(fieldSeperator, encodingChars));
				}
				// The buffer is replaced after each block. The next repeating block therefore
				// starts empty instead of re-appending this block's text.
				message.Append(tempString); 
				tempString = new StringBuilder();
			}

			// Single segments are written only when set. A null property leaves no blank line
			// behind.
			if(userAuthenticationCredential != null)
			{
				message.Append(segmentSeperator + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
			}

			if(messageAcknowledgment != null)
			{
				message.Append(segmentSeperator + messageAcknowledgment.ToString(fieldSeperator, encodingChars));
			}

			if(error != null && error.Count() != 0)
			{
				foreach(ERR_Segment currentError in error)
				{
					tempString.Append(segmentSeperator);
					tempString.Append(currentError.ToString(fieldSeperator, encodingChars));
				}
				message.Append(tempString); 
				tempString = new StringBuilder();
			}

			if(patientIdentification != null)
			{
				message.Append(segmentSeperator + patientIdentification.ToString(fieldSeperator, encodingChars));
			}

			if(additionalDemographics != null)
			{
				message.Append(segmentSeperator + additionalDemographics.ToString(fieldSeperator, encodingChars));
			}

			if(nextOfKinAssociatedParties != null && nextOfKinAssociatedParties.Count() != 0)
			{
				foreach(NK1_Segment currentNextOfKinAssociatedParty in nextOfKinAssociatedParties)
				{
					tempString.Append(segmentSeperator);
					tempString.Append(currentNextOfKinAssociatedParty.ToString(fieldSeperator, encodingChars));
				}
				message.Append(tempString); 
				tempString = new StringBuilder();
			}
			// No carriage return is added before structures here, so any separation inside or
			// before a group's text comes from that structure's own ToString.
			if(insurance != null && insurance.Count() != 0)
			{
				foreach(CCI_I22_INSURANCE_Structure currentInsurance in insurance)
				{
					tempString.Append(currentInsurance.ToString(fieldSeperator, encodingChars));
				}
				message.Append(tempString); 
				tempString = new StringBuilder();
			}
			if(appointmentHistory != null && appointmentHistory.Count() != 0)
			{
				foreach(CCI_I22_APPOINTMENT_HISTORY_Structure currentAppointmentHistory in appointmentHistory)
				{
					tempString.Append(currentAppointmentHistory.ToString(fieldSeperator, encodingChars));
				}
				message.Append(tempString); 
				tempString = new StringBuilder();
			}
			if(clinicalHistory1 != null && clinicalHistory1.Count() != 0)
			{
				foreach(CCI_I22_CLINICAL_HISTORY_Structure currentClinicalHistory1 in clinicalHistory1)
				{
					tempString.Append(currentClinicalHistory1.ToString(fieldSeperator, encodingChars));
				}
				message.Append(tempString); 
				tempString = new StringBuilder();
			}
			if(patientVisits != null && patientVisits.Count() != 0)
			{
				foreach(CCI_I22_PATIENT_VISITS_Structure currentPatientVisits in patientVisits)
				{
					tempString.Append(currentPatientVisits.ToString(fieldSeperator, encodingChars));
				}
				message.Append(tempString); 
				tempString = new StringBuilder();
			}
			if(medicationHistory11 != null && medicationHistory11.Count() != 0)
			{
				foreach(CCI_I22_MEDICATION_HISTORY_Structure currentMedicationHistory11 in medicationHistory11)
				{
					tempString.Append(currentMedicationHistory11.ToString(fieldSeperator, encodingChars));
				}
				message.Append(tempString); 
				tempString = new StringBuilder();
			}
			if(problem1 != null && problem1.Count() != 0)
			{
				foreach(CCI_I22_PROBLEM_Structure currentProblem1 in problem1)
				{
					tempString.Append(currentProblem1.ToString(fieldSeperator, encodingChars));
				}
				message.Append(tempString); 
				tempString = new StringBuilder();
			}
			if(goal1 != null && goal1.Count() != 0)
			{
				foreach(CCI_I22_GOAL_Structure currentGoal1 in goal1)
				{
					tempString.Append(currentGoal1.ToString(fieldSeperator, encodingChars));
				}
				message.Append(tempString); 
				tempString = new StringBuilder();
			}
			if(pathway1 != null && pathway1.Count() != 0)
			{
				foreach(CCI_I22_PATHWAY_Structure currentPathway1 in pathway1)
				{
					tempString.Append(currentPathway1.ToString(fieldSeperator, encodingChars));
				}
				message.Append(tempString); 
				tempString = new StringBuilder();
			}

			// REL is written after all groups, which matches the only position where Parser
			// accepts it.
			if(relationship != null && relationship.Count() != 0)
			{
				foreach(REL_Segment currentRelationship in relationship)
				{
					tempString.Append(segmentSeperator);
					tempString.Append(currentRelationship.ToString(fieldSeperator, encodingChars));
				}
				message.Append(tempString); 
				tempString = new StringBuilder();
			}
			return message.ToString();
		}
        /// <summary>
        /// Always produces an acceptance, with code AA, whatever the message contained.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
			ACK_Message ackMessage = new ACK_Message();	
			// Builds a fresh header from the stored raw header text. Reading fields from this copy
			// means the changes below never touch this message's own header object.
			MSH_Segment originalMessageHeader = new MSH_Segment(this.messageHeader.originalSegmentText);
			MSH_Segment messageHeader = new MSH_Segment();
			MSA_Segment messageAcknowledgment = new MSA_Segment();
			
			messageHeader.fieldSeparator = originalMessageHeader.fieldSeparator;
			messageHeader.encodingCharacters = originalMessageHeader.encodingCharacters;
			// Sending and receiving application and facility are swapped, so the reply is
			// addressed back to the original sender.
			messageHeader.sendingApplication = originalMessageHeader.receivingApplication;
			messageHeader.receivingApplication = originalMessageHeader.sendingApplication;
			messageHeader.sendingFacility = originalMessageHeader.receivingFacility;
			messageHeader.receivingFacility = originalMessageHeader.sendingFacility;
			// Uses local time formatted as yyyyMMddHHmmss. For example, 14:05:09 on any day ends
			// in 140509.
			messageHeader.dateTimeOfMessage = new HL7.DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
			// Reuses the copied message type object. Its code and structure are both replaced with
			// ACK.
			messageHeader.messageType = originalMessageHeader.messageType;
			messageHeader.messageType.messageCode = new HL7.DataTypes.ID_DataType("ACK", false);
			messageHeader.messageType.messageStructure = new HL7.DataTypes.ID_DataType("ACK", false);
			// Blanks the raw text the message type was parsed from, leaving only the replaced
			// components on that object.
			messageHeader.messageType.originalDataTypeText = "";
			// The original control id is copied into both the reply header and the MSA segment, so
			// the reply carries the id of the message it answers.
			messageHeader.messageControlId = originalMessageHeader.messageControlId;
			messageHeader.processingId = originalMessageHeader.processingId;
			// The version is fixed at 2.7, regardless of the version in the incoming header.
			messageHeader.versionId = new HL7.DataTypes.VID_DataType("2.7", false);
			
			messageAcknowledgment.acknowledgmentCode = new HL7.DataTypes.ID_DataType("AA", false);
			messageAcknowledgment.messageControlId = originalMessageHeader.messageControlId;
			
			ackMessage.messageHeader = messageHeader;
			ackMessage.messageAcknowledgment = messageAcknowledgment;
			return ackMessage;
        }
	}
}
