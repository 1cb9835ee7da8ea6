/*
 * Holds an HL7 ADT_A06 message as typed segment properties, fills them from segment text, writes
 * them back out, and builds an acknowledgment for the message. Parsing walks the lines in the
 * fixed order of the summary, keeping one cursor and the three-character name of the line under
 * it. Each step consumes lines only while the name matches, so a name met out of place is picked
 * up only if a later step accepts it; otherwise that line and every line after it are left unread.
 * Repeating segments collect in lists that become arrays at the end, and procedure and insurance
 * groups are cut into structure objects. MessageToString emits the properties in the same order,
 * skipping null or empty ones, and BuildACK derives an ACK from the stored message header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Messages
{
	/// <summary>
	/// ADT message - ADT_A06
	///	        MSH                                   --  Message Header
	///	        [ { SFT } ]                           --  Software segment
	///	        [ UAC ]                               --  User Authentication Credential Segment
	///	        EVN               
	///	        PID               
	///	        [ PD1 ]                               --  Additional Demographics
	///	        [
	///	        { ARV }                               --  Access Restrictions
	///	        ]
	///	        [
	///	        { ROL }                               --  Role
	///	        ]
	///	        [ MRG ]                               --  Merge Information
	///	        [ { NK1 } ]                           --  Next-of-Kin / Associated Parties
	///	        PV1               
	///	        [ PV2 ]                               --  Patient Visit - Additional Information
	///	        [ { ARV } ]                           --  Access Restrictions
	///	        [ { ROL } ]                           --  Role
	///	        [ { DB1 } ]                           --  Disability information
	///	        [ { OBX } ]                           --  Observation/Result
	///	        [ { AL1 } ]                           --  Patient Allergy Information 
	///	        [ { DG1 } ]                           --  Diagnosis Information
	///	        [ DRG ]                               --  Diagnosis Related Group
	///	        [
	///	        {                                     --  PROCEDURE begin
	///	                PR1                           --  Procedures
	///	                [
	///	                {ROL}                         --  Role
	///	                ]
	///	        }                                     --  PROCEDURE end
	///	        ]
	///	        [ { GT1 } ]                           --  Guarantor
	///	        [
	///	        {		
	///	                IN1                           --  Insurance
	///	                [ IN2 ]                       --  Insurance Additional Information
	///	                [ IN3 ]                       --  Insurance Additional Information, Certification
	///	                [ ROL ]                       --  Role
	///	        }		
	///	        ]
	///	        [ ACC ]                               --  Accident Information
	///	        [ UB1 ]                               --  UB82 data (for backward compatibility)
	///	        [ UB2 ]                               --  UB92 Data (for backward compatibility)
	/// </summary>
    public class ADT_A06_Message : Message
    {
		/// <summary>
		/// Array-typed fields hold repeating segments; Parser sets every one of them to an array,
		/// empty when no lines matched, while single-segment fields stay null when their segment is
		/// absent.
		/// </summary>
		private SFT_Segment[] _softwareSegment;
		private UAC_Segment _userAuthenticationCredential;
		private EVN_Segment _eventType;
		private PID_Segment _patientIdentification;
		private PD1_Segment _additionalDemographics;
		/// <summary>
		/// ARV lines read before MRG, NK1 and PV1 land here; ARV lines read after PV2 go to
		/// _accessRestrictions1, so the same segment type is split by position.
		/// </summary>
		private ARV_Segment[] _accessRestrictions;
		/// <summary>
		/// ROL lines read right after the first ARV group; ROL lines after the second ARV group go
		/// to _role1.
		/// </summary>
		private ROL_Segment[] _role;
		private MRG_Segment _mergeInformation;
		private NK1_Segment[] _nextOfKinAssociatedParties;
		private PV1_Segment _patientVisit;
		private PV2_Segment _patientVisitAdditionalInfo;
		private ARV_Segment[] _accessRestrictions1;
		private ROL_Segment[] _role1;
		private DB1_Segment[] _disabilityInformation;
		private OBX_Segment[] _observationResult;
		private AL1_Segment[] _allergyInformation;
		private DG1_Segment[] _diagnosisInformation;
		private DRG_Segment _diagnosisRelatedGroup;
		private GT1_Segment[] _guarantor;
		private ACC_Segment _accidentInformation;
		private UB1_Segment _universalBillInformation;
		private UB2_Segment _universalBill92Information;
		/// <summary>
		/// Each element wraps one procedure group of raw lines cut by Parser; _insurance below is
		/// filled the same way for insurance groups.
		/// </summary>
		private Structures.ADT_A06_PROCEDURE_Structure[] _procedure;
		private Structures.ADT_A06_INSURANCE_Structure[] _insurance;
		
		/// <summary>
		/// Properties are plain pass-throughs with no checks; Parser assigns through them and
		/// MessageToString reads through them, so a caller may replace any segment before
		/// serializing.
		/// </summary>
		public SFT_Segment[] softwareSegment {
			get { return this._softwareSegment; }
			set { this._softwareSegment = value; }
		}
		
		public UAC_Segment userAuthenticationCredential {
			get { return this._userAuthenticationCredential; }
			set { this._userAuthenticationCredential = value; }
		}
		
		public EVN_Segment eventType {
			get { return this._eventType; }
			set { this._eventType = value; }
		}
		
		public PID_Segment patientIdentification {
			get { return this._patientIdentification; }
			set { this._patientIdentification = value; }
		}
		
		public PD1_Segment additionalDemographics {
			get { return this._additionalDemographics; }
			set { this._additionalDemographics = value; }
		}
		
		public ARV_Segment[] accessRestrictions {
			get { return this._accessRestrictions; }
			set { this._accessRestrictions = value; }
		}
		
		public ROL_Segment[] role {
			get { return this._role; }
			set { this._role = value; }
		}
		
		public MRG_Segment mergeInformation {
			get { return this._mergeInformation; }
			set { this._mergeInformation = value; }
		}
		
		public NK1_Segment[] nextOfKinAssociatedParties {
			get { return this._nextOfKinAssociatedParties; }
			set { this._nextOfKinAssociatedParties = value; }
		}
		
		public PV1_Segment patientVisit {
			get { return this._patientVisit; }
			set { this._patientVisit = value; }
		}
		
		public PV2_Segment patientVisitAdditionalInfo {
			get { return this._patientVisitAdditionalInfo; }
			set { this._patientVisitAdditionalInfo = value; }
		}
		
		public ARV_Segment[] accessRestrictions1 {
			get { return this._accessRestrictions1; }
			set { this._accessRestrictions1 = value; }
		}
		
		public ROL_Segment[] role1 {
			get { return this._role1; }
			set { this._role1 = value; }
		}
		
		public DB1_Segment[] disabilityInformation {
			get { return this._disabilityInformation; }
			set { this._disabilityInformation = value; }
		}
		
		public OBX_Segment[] observationResult {
			get { return this._observationResult; }
			set { this._observationResult = value; }
		}
		
		public AL1_Segment[] allergyInformation {
			get { return this._allergyInformation; }
			set { this._allergyInformation = value; }
		}
		
		public DG1_Segment[] diagnosisInformation {
			get { return this._diagnosisInformation; }
			set { this._diagnosisInformation = value; }
		}
		
		public DRG_Segment diagnosisRelatedGroup {
			get { return this._diagnosisRelatedGroup; }
			set { this._diagnosisRelatedGroup = value; }
		}
		
		public GT1_Segment[] guarantor {
			get { return this._guarantor; }
			set { this._guarantor = value; }
		}
		
		public ACC_Segment accidentInformation {
			get { return this._accidentInformation; }
			set { this._accidentInformation = value; }
		}
		
		public UB1_Segment universalBillInformation {
			get { return this._universalBillInformation; }
			set { this._universalBillInformation = value; }
		}
		
		public UB2_Segment universalBill92Information {
			get { return this._universalBill92Information; }
			set { this._universalBill92Information = value; }
		}
		
		public Structures.ADT_A06_PROCEDURE_Structure[] procedure {
			get { return this._procedure; }
			set { this._procedure = value; }
		}
		
		public Structures.ADT_A06_INSURANCE_Structure[] insurance {
			get { return this._insurance; }
			set { this._insurance = value; }
		}
		
        /// <summary>
        /// Leaves every segment property null; MessageToString then writes none of them, since it
        /// skips null and empty values.
        /// </summary>
        public ADT_A06_Message()
            : base()
        {}

        /// <summary>
        /// Constructor. Builds a message from a string message.
        /// </summary>
        /// <param name="message">
        /// The HL7 message as a string. The lines should be 
        /// seperated by \r or \r\n.
        /// </param>
        public ADT_A06_Message(string message)
			: this(message.Split(new char[]{(char)13,(char)10})) // Must use the escape characters as accessing static chars in these cases is not allowed
        {}

        /// <summary>
        /// Constructor. Builds a message from an array string message.
        /// </summary>
        /// <param name="message">
        /// The HL7 message as an array of strings.
        /// </param>
        public ADT_A06_Message(string[] message)
            : base()
        {
			// Lines arrive here either directly or from the string constructor, whose split on CR
			// and LF separately leaves an empty entry between the two characters of each CRLF
			// pair.
			MessageParser(message);
		}
		
		/// <summary>
        /// Create a message object from a parsed message string
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
			// Index 0 is not read by this method; parsing starts at the second line, and
			// segmentName becomes "" when the array holds only that first line.
			int currentSegment = 1;
			
			// ----- Begin parse of message segments -----
			string segmentName = currentSegment < segments.Length ? segments[currentSegment].Substring(0,3) : "";
			
			// SFT
			List<Segments.SFT_Segment> tempSoftwareSegment = new List<Segments.SFT_Segment>();
			// The same read-and-advance step repeats for every segment below: build the segment
			// from the current line, move the cursor, then take the next line's first three
			// characters, or "" past the end so no later name test can match. A line shorter than
			// three characters makes Substring throw ArgumentOutOfRangeException.
			while (segmentName == "SFT")
			{
				tempSoftwareSegment.Add(new Segments.SFT_Segment(segments[currentSegment++],fieldSeperator,encodingChars));
				// Check for next segment and correct bounds
				segmentName = currentSegment < segments.Length ? segments[currentSegment].Substring(0,3) : "";
			}
			// UAC
			if (segmentName == "UAC")
			{
				// Single segments are read at most once; for two UAC lines in a row, the second
				// stays under the cursor, matches none of EVN through UB2, and everything after it
				// is left unread.
				userAuthenticationCredential = new Segments.UAC_Segment(segments[currentSegment++],fieldSeperator,encodingChars);
				// Check for next segment and correct bounds
				segmentName = currentSegment < segments.Length ? segments[currentSegment].Substring(0,3) : "";
			}
			// EVN
			if (segmentName == "EVN")
			{
				eventType = new Segments.EVN_Segment(segments[currentSegment++],fieldSeperator,encodingChars);
				// Check for next segment and correct bounds
				segmentName = currentSegment < segments.Length ? segments[currentSegment].Substring(0,3) : "";
			}
			// PID
			if (segmentName == "PID")
			{
				patientIdentification = new Segments.PID_Segment(segments[currentSegment++],fieldSeperator,encodingChars);
				// Check for next segment and correct bounds
				segmentName = currentSegment < segments.Length ? segments[currentSegment].Substring(0,3) : "";
			}
			// PD1
			if (segmentName == "PD1")
			{
				additionalDemographics = new Segments.PD1_Segment(segments[currentSegment++],fieldSeperator,encodingChars);
				// Check for next segment and correct bounds
				segmentName = currentSegment < segments.Length ? segments[currentSegment].Substring(0,3) : "";
			}
			// ARV
			List<Segments.ARV_Segment> tempAccessRestrictions = new List<Segments.ARV_Segment>();
			// This loop takes ARV lines only when they come right after PD1 or PID; for the
			// sequence EVN, PID, ARV, ARV, PV1, ARV this list gets two entries and the second ARV
			// list gets one.
			while (segmentName == "ARV")
			{
				tempAccessRestrictions.Add(new Segments.ARV_Segment(segments[currentSegment++],fieldSeperator,encodingChars));
				// Check for next segment and correct bounds
				segmentName = currentSegment < segments.Length ? segments[currentSegment].Substring(0,3) : "";
			}
			// ROL
			List<Segments.ROL_Segment> tempRole = new List<Segments.ROL_Segment>();
			// ROL lines here must directly follow the first ARV run (or PD1 or PID if there is
			// none); ROL after PV1 or PV2 is caught by the second ROL loop instead.
			while (segmentName == "ROL")
			{
				tempRole.Add(new Segments.ROL_Segment(segments[currentSegment++],fieldSeperator,encodingChars));
				// Check for next segment and correct bounds
				segmentName = currentSegment < segments.Length ? segments[currentSegment].Substring(0,3) : "";
			}
			// MRG
			if (segmentName == "MRG")
			{
				mergeInformation = new Segments.MRG_Segment(segments[currentSegment++],fieldSeperator,encodingChars);
				// Check for next segment and correct bounds
				segmentName = currentSegment < segments.Length ? segments[currentSegment].Substring(0,3) : "";
			}
			// NK1
			List<Segments.NK1_Segment> tempNextOfKinAssociatedParties = new List<Segments.NK1_Segment>();
			while (segmentName == "NK1")
			{
				tempNextOfKinAssociatedParties.Add(new Segments.NK1_Segment(segments[currentSegment++],fieldSeperator,encodingChars));
				// Check for next segment and correct bounds
				segmentName = currentSegment < segments.Length ? segments[currentSegment].Substring(0,3) : "";
			}
			// PV1
			if (segmentName == "PV1")
			{
				// Parsing does not stop if PV1 is missing; the cursor simply stays put, and an ARV
				// or ROL in its place is then taken by the second ARV or ROL loop.
				patientVisit = new Segments.PV1_Segment(segments[currentSegment++],fieldSeperator,encodingChars);
				// Check for next segment and correct bounds
				segmentName = currentSegment < segments.Length ? segments[currentSegment].Substring(0,3) : "";
			}
			// PV2
			if (segmentName == "PV2")
			{
				patientVisitAdditionalInfo = new Segments.PV2_Segment(segments[currentSegment++],fieldSeperator,encodingChars);
				// Check for next segment and correct bounds
				segmentName = currentSegment < segments.Length ? segments[currentSegment].Substring(0,3) : "";
			}
			// ARV
			List<Segments.ARV_Segment> tempAccessRestrictions1 = new List<Segments.ARV_Segment>();
			// Reached with "ARV" only after the first ARV and ROL loops and the MRG, NK1, PV1 and
			// PV2 steps have let the name pass, so these entries form the second
			// access-restriction run.
			while (segmentName == "ARV")
			{
				tempAccessRestrictions1.Add(new Segments.ARV_Segment(segments[currentSegment++],fieldSeperator,encodingChars));
				// Check for next segment and correct bounds
				segmentName = currentSegment < segments.Length ? segments[currentSegment].Substring(0,3) : "";
			}
			// ROL
			List<Segments.ROL_Segment> tempRole1 = new List<Segments.ROL_Segment>();
			while (segmentName == "ROL")
			{
				tempRole1.Add(new Segments.ROL_Segment(segments[currentSegment++],fieldSeperator,encodingChars));
				// Check for next segment and correct bounds
				segmentName = currentSegment < segments.Length ? segments[currentSegment].Substring(0,3) : "";
			}
			// DB1
			List<Segments.DB1_Segment> tempDisabilityInformation = new List<Segments.DB1_Segment>();
			while (segmentName == "DB1")
			{
				tempDisabilityInformation.Add(new Segments.DB1_Segment(segments[currentSegment++],fieldSeperator,encodingChars));
				// Check for next segment and correct bounds
				segmentName = currentSegment < segments.Length ? segments[currentSegment].Substring(0,3) : "";
			}
			// OBX
			List<Segments.OBX_Segment> tempObservationResult = new List<Segments.OBX_Segment>();
			while (segmentName == "OBX")
			{
				tempObservationResult.Add(new Segments.OBX_Segment(segments[currentSegment++],fieldSeperator,encodingChars));
				// Check for next segment and correct bounds
				segmentName = currentSegment < segments.Length ? segments[currentSegment].Substring(0,3) : "";
			}
			// AL1
			List<Segments.AL1_Segment> tempAllergyInformation = new List<Segments.AL1_Segment>();
			while (segmentName == "AL1")
			{
				tempAllergyInformation.Add(new Segments.AL1_Segment(segments[currentSegment++],fieldSeperator,encodingChars));
				// Check for next segment and correct bounds
				segmentName = currentSegment < segments.Length ? segments[currentSegment].Substring(0,3) : "";
			}
			// DG1
			List<Segments.DG1_Segment> tempDiagnosisInformation = new List<Segments.DG1_Segment>();
			while (segmentName == "DG1")
			{
				tempDiagnosisInformation.Add(new Segments.DG1_Segment(segments[currentSegment++],fieldSeperator,encodingChars));
				// Check for next segment and correct bounds
				segmentName = currentSegment < segments.Length ? segments[currentSegment].Substring(0,3) : "";
			}
			// DRG
			if (segmentName == "DRG")
			{
				diagnosisRelatedGroup = new Segments.DRG_Segment(segments[currentSegment++],fieldSeperator,encodingChars);
				// Check for next segment and correct bounds
				segmentName = currentSegment < segments.Length ? segments[currentSegment].Substring(0,3) : "";
			}
				
			// PROCEDURE
			List<Structures.ADT_A06_PROCEDURE_Structure> tempProcedure = new List<Structures.ADT_A06_PROCEDURE_Structure>();
			// The structure class decides which segment names belong to a procedure group and
			// which name opens a new one; lines are gathered as raw strings and handed to the
			// structure to parse.
			if (Structures.ADT_A06_PROCEDURE_Structure.Contains(segmentName))
			{
				var tempSegments = new List<string>();
				while (Structures.ADT_A06_PROCEDURE_Structure.Contains(segmentName))
				{
					// A start name closes the group in progress only when that group already has
					// lines, so the first start name opens the first group without an empty flush.
					// For PR1, ROL, PR1 the second PR1 flushes [PR1, ROL] and begins a new list
					// holding just PR1.
					if (Structures.ADT_A06_PROCEDURE_Structure.StartOfStructure(segmentName) && tempSegments.Count > 0)
					{
						tempProcedure.Add(new Structures.ADT_A06_PROCEDURE_Structure(tempSegments.ToArray(),fieldSeperator,encodingChars));
						tempSegments = new List<string>();
					}
					// The current line is added before the name check, so a group always holds at
					// least the line that opened it.
					tempSegments.Add(segments[currentSegment++]);
					if (currentSegment < segments.Length)
						segmentName = segments[currentSegment].Substring(0,3);
					else
					{
						// Clearing the name at end of input keeps every later step from matching
						// and avoids indexing past the array.
						segmentName = "";
						break;
					}
				}
				// Flushes the last open group, whether the loop ended on end of input or on a name
				// outside the group; the outer if ensures at least one line was gathered.
				tempProcedure.Add(new Structures.ADT_A06_PROCEDURE_Structure(tempSegments.ToArray(),fieldSeperator,encodingChars));
			}
			
			// GT1
			List<Segments.GT1_Segment> tempGuarantor = new List<Segments.GT1_Segment>();
			while (segmentName == "GT1")
			{
				tempGuarantor.Add(new Segments.GT1_Segment(segments[currentSegment++],fieldSeperator,encodingChars));
				// Check for next segment and correct bounds
				segmentName = currentSegment < segments.Length ? segments[currentSegment].Substring(0,3) : "";
			}
			
			// INSURANCE
			List<Structures.ADT_A06_INSURANCE_Structure> tempInsurance = new List<Structures.ADT_A06_INSURANCE_Structure>();
			// Same grouping as the procedure block: for IN1, IN2, ROL, IN1, IN3 this yields two
			// insurance structures, [IN1, IN2, ROL] and [IN1, IN3], assuming IN1 is the name
			// reported as the start.
			if (Structures.ADT_A06_INSURANCE_Structure.Contains(segmentName))
			{
				var tempSegments = new List<string>();
				while (Structures.ADT_A06_INSURANCE_Structure.Contains(segmentName))
				{
					if (Structures.ADT_A06_INSURANCE_Structure.StartOfStructure(segmentName) && tempSegments.Count > 0)
					{
						tempInsurance.Add(new Structures.ADT_A06_INSURANCE_Structure(tempSegments.ToArray(),fieldSeperator,encodingChars));
						tempSegments = new List<string>();
					}
					tempSegments.Add(segments[currentSegment++]);
					if (currentSegment < segments.Length)
						segmentName = segments[currentSegment].Substring(0,3);
					else
					{
						segmentName = "";
						break;
					}
				}
				tempInsurance.Add(new Structures.ADT_A06_INSURANCE_Structure(tempSegments.ToArray(),fieldSeperator,encodingChars));
			}
			
			// ACC
			if (segmentName == "ACC")
			{
				// The final three single segments are taken in order ACC, UB1, UB2; any line after
				// UB2, or any unmatched name here, is left unread without error.
				accidentInformation = new Segments.ACC_Segment(segments[currentSegment++],fieldSeperator,encodingChars);
				// Check for next segment and correct bounds
				segmentName = currentSegment < segments.Length ? segments[currentSegment].Substring(0,3) : "";
			}
			// UB1
			if (segmentName == "UB1")
			{
				universalBillInformation = new Segments.UB1_Segment(segments[currentSegment++],fieldSeperator,encodingChars);
				// Check for next segment and correct bounds
				segmentName = currentSegment < segments.Length ? segments[currentSegment].Substring(0,3) : "";
			}
			// UB2
			if (segmentName == "UB2")
			{
				universalBill92Information = new Segments.UB2_Segment(segments[currentSegment++],fieldSeperator,encodingChars);
				// Check for next segment and correct bounds
				segmentName = currentSegment < segments.Length ? segments[currentSegment].Substring(0,3) : "";
			}
			
			// ----- End parse of message segments -----
			
			// ----- Convert segment lists to arrays -----
			softwareSegment = tempSoftwareSegment.ToArray();
			// Converting only after the walk keeps each property an array even when nothing
			// matched, so callers can enumerate these without a null check after parsing.
			accessRestrictions = tempAccessRestrictions.ToArray();
			role = tempRole.ToArray();
			nextOfKinAssociatedParties = tempNextOfKinAssociatedParties.ToArray();
			accessRestrictions1 = tempAccessRestrictions1.ToArray();
			role1 = tempRole1.ToArray();
			disabilityInformation = tempDisabilityInformation.ToArray();
			observationResult = tempObservationResult.ToArray();
			allergyInformation = tempAllergyInformation.ToArray();
			diagnosisInformation = tempDiagnosisInformation.ToArray();
			guarantor = tempGuarantor.ToArray();
			procedure = tempProcedure.ToArray();
			insurance = tempInsurance.ToArray();
		}
		
		/// <summary>
		/// Every segment is preceded by a carriage return, so the returned text begins with one and
		/// is meant to follow a segment written before it. Null properties and empty arrays add
		/// nothing, and the order matches the order Parser reads, so parsing this output rebuilds
		/// the same groupings.
		/// </summary>
		protected override string MessageToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder msg = new StringBuilder();
			var reps = new StringBuilder();
			// Only '\r' separates segments here, regardless of the CR or CRLF form the input had
			// when parsed.
			char Delimiter = '\r'; // Standard delimiter of segments.
			
			// reps gathers one repeating group, is appended to msg, and is then replaced with a
			// new builder so the next group starts empty.
			if (softwareSegment != null && softwareSegment.Count() != 0)
			{
				foreach (Segments.SFT_Segment segment in softwareSegment)
				{
					reps.Append(Delimiter);
					reps.Append(segment.ToString(fieldSeperator,encodingChars));
				}
				msg.Append(reps);
				reps = new StringBuilder();
			}
			
			// Single segments are joined as one string of delimiter plus segment text before
			// appending.
			if (userAuthenticationCredential != null)
				msg.Append(Delimiter + userAuthenticationCredential.ToString(fieldSeperator,encodingChars));
			
			if (eventType != null)
				msg.Append(Delimiter + eventType.ToString(fieldSeperator,encodingChars));
			
			if (patientIdentification != null)
				msg.Append(Delimiter + patientIdentification.ToString(fieldSeperator,encodingChars));
			
			if (additionalDemographics != null)
				msg.Append(Delimiter + additionalDemographics.ToString(fieldSeperator,encodingChars));
			
			if (accessRestrictions != null && accessRestrictions.Count() != 0)
			{
				foreach (Segments.ARV_Segment segment in accessRestrictions)
				{
					reps.Append(Delimiter);
					reps.Append(segment.ToString(fieldSeperator,encodingChars));
				}
				msg.Append(reps);
				reps = new StringBuilder();
			}
			
			if (role != null && role.Count() != 0)
			{
				foreach (Segments.ROL_Segment segment in role)
				{
					reps.Append(Delimiter);
					reps.Append(segment.ToString(fieldSeperator,encodingChars));
				}
				msg.Append(reps);
				reps = new StringBuilder();
			}
			
			if (mergeInformation != null)
				msg.Append(Delimiter + mergeInformation.ToString(fieldSeperator,encodingChars));
			
			if (nextOfKinAssociatedParties != null && nextOfKinAssociatedParties.Count() != 0)
			{
				foreach (Segments.NK1_Segment segment in nextOfKinAssociatedParties)
				{
					reps.Append(Delimiter);
					reps.Append(segment.ToString(fieldSeperator,encodingChars));
				}
				msg.Append(reps);
				reps = new StringBuilder();
			}
			
			if (patientVisit != null)
				msg.Append(Delimiter + patientVisit.ToString(fieldSeperator,encodingChars));
			
			if (patientVisitAdditionalInfo != null)
				msg.Append(Delimiter + patientVisitAdditionalInfo.ToString(fieldSeperator,encodingChars));
			
			if (accessRestrictions1 != null && accessRestrictions1.Count() != 0)
			{
				foreach (Segments.ARV_Segment segment in accessRestrictions1)
				{
					reps.Append(Delimiter);
					reps.Append(segment.ToString(fieldSeperator,encodingChars));
				}
				msg.Append(reps);
				reps = new StringBuilder();
			}
			
			if (role1 != null && role1.Count() != 0)
			{
				foreach (Segments.ROL_Segment segment in role1)
				{
					reps.Append(Delimiter);
					reps.Append(segment.ToString(fieldSeperator,encodingChars));
				}
				msg.Append(reps);
				reps = new StringBuilder();
			}
			
			if (disabilityInformation != null && disabilityInformation.Count() != 0)
			{
				foreach (Segments.DB1_Segment segment in disabilityInformation)
				{
					reps.Append(Delimiter);
					reps.Append(segment.ToString(fieldSeperator,encodingChars));
				}
				msg.Append(reps);
				reps = new StringBuilder();
			}
			
			if (observationResult != null && observationResult.Count() != 0)
			{
				foreach (Segments.OBX_Segment segment in observationResult)
				{
					reps.Append(Delimiter);
					reps.Append(segment.ToString(fieldSeperator,encodingChars));
				}
				msg.Append(reps);
				reps = new StringBuilder();
			}
			
			if (allergyInformation != null && allergyInformation.Count() != 0)
			{
				foreach (Segments.AL1_Segment segment in allergyInformation)
				{
					reps.Append(Delimiter);
					reps.Append(segment.ToString(fieldSeperator,encodingChars));
				}
				msg.Append(reps);
				reps = new StringBuilder();
			}
			
			if (diagnosisInformation != null && diagnosisInformation.Count() != 0)
			{
				foreach (Segments.DG1_Segment segment in diagnosisInformation)
				{
					reps.Append(Delimiter);
					reps.Append(segment.ToString(fieldSeperator,encodingChars));
				}
				msg.Append(reps);
				reps = new StringBuilder();
			}
			
			if (diagnosisRelatedGroup != null)
				msg.Append(Delimiter + diagnosisRelatedGroup.ToString(fieldSeperator,encodingChars));
			
            // Stitch in structure procedure
			if (procedure != null && procedure.Count() != 0)
			{
				// No delimiter is added before structures here, so any separation before and
				// between them comes from the structure's own ToString output.
				foreach (Structures.ADT_A06_PROCEDURE_Structure segment in procedure)
				{
					reps.Append(segment.ToString(fieldSeperator,encodingChars));
				}
				msg.Append(reps);
				reps = new StringBuilder();
			}
			
			if (guarantor != null && guarantor.Count() != 0)
			{
				foreach (Segments.GT1_Segment segment in guarantor)
				{
					reps.Append(Delimiter);
					reps.Append(segment.ToString(fieldSeperator,encodingChars));
				}
				msg.Append(reps);
				reps = new StringBuilder();
			}
			
            // Stitch in structure insurance
			if (insurance != null && insurance.Count() != 0)
			{
				foreach (Structures.ADT_A06_INSURANCE_Structure segment in insurance)
				{
					reps.Append(segment.ToString(fieldSeperator,encodingChars));
				}
				msg.Append(reps);
				reps = new StringBuilder();
			}
			
			if (accidentInformation != null)
				msg.Append(Delimiter + accidentInformation.ToString(fieldSeperator,encodingChars));
			
			if (universalBillInformation != null)
				msg.Append(Delimiter + universalBillInformation.ToString(fieldSeperator,encodingChars));
			
			if (universalBill92Information != null)
				msg.Append(Delimiter + universalBill92Information.ToString(fieldSeperator,encodingChars));
			
			// Holds only the segments after the header; the header itself is not written by this
			// method.
			return msg.ToString();
		}
		
		/// <summary>
		/// Builds the acknowledgment from a fresh parse of the stored header text rather than from
		/// the live header object, then fills an outgoing header and an MSA segment.
		/// </summary>
		protected override ACK_Message BuildACK()
        {
            var ret = new ACK_Message();
			
			// Reparsing originalSegmentText means the reply reflects the header as it was
			// received, not any later edits to messageHeader properties.
			var messageHeadderIncomming = new Segments.MSH_Segment(messageHeader.originalSegmentText);
			var messageHeadderOutgoing = new Segments.MSH_Segment();
			var messageAcknowledgment = new Segments.MSA_Segment();
			
			messageHeadderOutgoing.fieldSeparator = messageHeadderIncomming.fieldSeparator;
			messageHeadderOutgoing.encodingCharacters = messageHeadderIncomming.encodingCharacters;
			// Sender and receiver application and facility are swapped so the ACK is addressed
			// back to the system that sent the message.
			messageHeadderOutgoing.sendingApplication = messageHeadderIncomming.receivingApplication;
			messageHeadderOutgoing.receivingApplication = messageHeadderIncomming.sendingApplication;
			messageHeadderOutgoing.sendingFacility = messageHeadderIncomming.receivingFacility;
			messageHeadderOutgoing.receivingFacility = messageHeadderIncomming.sendingFacility;
			// Local time formatted to the second, for example 20240102030405 style digits with no
			// zone offset.
			messageHeadderOutgoing.dateTimeOfMessage = new DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
			// messageType refers to the object held by the freshly parsed incoming header, so the
			// edits below act on that object rather than a new one.
			messageHeadderOutgoing.messageType = messageHeadderIncomming.messageType;
			messageHeadderOutgoing.messageType.messageCode = new DataTypes.ID_DataType("ACK", false);
			messageHeadderOutgoing.messageType.messageStructure = new DataTypes.ID_DataType("ACK", false);
			// Cleared after the code and structure are changed to ACK, so only the edited
			// components describe the type.
			messageHeadderOutgoing.messageType.originalDataTypeText = string.Empty;
			// The outgoing header reuses the incoming control ID, and the MSA segment carries it
			// too, letting the sender match the ACK to its message.
			messageHeadderOutgoing.messageControlId = messageHeadderIncomming.messageControlId;
			messageHeadderOutgoing.processingId = messageHeadderIncomming.processingId;
			// The reply version is set to 2.7 whatever version the incoming header carried.
			messageHeadderOutgoing.versionId = new DataTypes.VID_DataType("2.7", false);
			
			// AA is the HL7 application-accept code; this method sets no other code, so the ACK
			// reports acceptance whenever it is built.
			messageAcknowledgment.acknowledgmentCode = new DataTypes.ID_DataType("AA", false);
			messageAcknowledgment.messageControlId = messageHeadderIncomming.messageControlId;
			
            ret.messageHeader = messageHeadderOutgoing;
			ret.messageAcknowledgment = messageAcknowledgment;
			
			return ret;
		}
	}
}
