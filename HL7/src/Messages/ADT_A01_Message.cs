/*
 * Models an HL7 ADT^A01 message as typed segments and repeating segment groups. Parser walks an
 * array of segment strings with a single forward cursor, in the fixed order this message allows.
 * Single segments go to their properties; repeatable runs go into lists that become arrays once
 * the walk ends. MessageToString writes the same members back in the same order, each segment led
 * by a carriage return. BuildACK answers the message with an acknowledgment whose header is built
 * from a fresh parse of the stored header text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.Structures;
using HL7.DataTypes;

namespace HL7.Messages
{
    /// <summary>
    /// Every member after the header is optional. A parsed instance has empty, not null, arrays for
    /// each repeating member. Single segments the input did not contain stay null.
    /// </summary>
    public class ADT_A01_Message : Message
    {
        /// <summary>
        /// Filled from the run of SFT segments that directly follows the first line of input.
        /// Written first by MessageToString.
        /// </summary>
        private SFT_Segment[] _softwareSegment;
        public SFT_Segment[] softwareSegment
        {
            get
            {
                return this._softwareSegment;
            }
            set
            {
                this._softwareSegment = value;
            }
        }
        private UAC_Segment _userAuthenticationCredential;
        public UAC_Segment userAuthenticationCredential
        {
            get
            {
                return this._userAuthenticationCredential;
            }
            set
            {
                this._userAuthenticationCredential = value;
            }
        }
        private EVN_Segment _eventType;
        public EVN_Segment eventType
        {
            get
            {
                return this._eventType;
            }
            set
            {
                this._eventType = value;
            }
        }
        private PID_Segment _patientIdentification;
        public PID_Segment patientIdentification
        {
            get
            {
                return this._patientIdentification;
            }
            set
            {
                this._patientIdentification = value;
            }
        }
        private PD1_Segment _additionalDemographics;
        public PD1_Segment additionalDemographics
        {
            get
            {
                return this._additionalDemographics;
            }
            set
            {
                this._additionalDemographics = value;
            }
        }
        /// <summary>
        /// ARV segments read before the visit segments. ARV segments found after PV1 and PV2 go to
        /// _accessRestrictions1 instead.
        /// </summary>
        private ARV_Segment[] _accessRestrictions;
        public ARV_Segment[] accessRestrictions
        {
            get
            {
                return this._accessRestrictions;
            }
            set
            {
                this._accessRestrictions = value;
            }
        }
        /// <summary>
        /// ROL segments read right after the first ARV run, before NK1 and the visit segments. A
        /// second ROL run after the visit segments goes to _role1.
        /// </summary>
        private ROL_Segment[] _role;
        public ROL_Segment[] role
        {
            get
            {
                return this._role;
            }
            set
            {
                this._role = value;
            }
        }
        private NK1_Segment[] _nextOfKinAssociatedParties;
        public NK1_Segment[] nextOfKinAssociatedParties
        {
            get
            {
                return this._nextOfKinAssociatedParties;
            }
            set
            {
                this._nextOfKinAssociatedParties = value;
            }
        }
        private PV1_Segment _patientVisit;
        public PV1_Segment patientVisit
        {
            get
            {
                return this._patientVisit;
            }
            set
            {
                this._patientVisit = value;
            }
        }
        private PV2_Segment _patientVisitAdditionalInfo;
        public PV2_Segment patientVisitAdditionalInfo
        {
            get
            {
                return this._patientVisitAdditionalInfo;
            }
            set
            {
                this._patientVisitAdditionalInfo = value;
            }
        }
        /// <summary>
        /// Second ARV run, read only after the PV1 and PV2 checks. MessageToString writes it back
        /// in that same place so the position survives a round trip.
        /// </summary>
        private ARV_Segment[] _accessRestrictions1;
        public ARV_Segment[] accessRestrictions1
        {
            get
            {
                return this._accessRestrictions1;
            }
            set
            {
                this._accessRestrictions1 = value;
            }
        }
        /// <summary>
        /// Second ROL run, read after the second ARV run and before any DB1 segments.
        /// </summary>
        private ROL_Segment[] _role1;
        public ROL_Segment[] role1
        {
            get
            {
                return this._role1;
            }
            set
            {
                this._role1 = value;
            }
        }
        private DB1_Segment[] _disabilityInformation;
        public DB1_Segment[] disabilityInformation
        {
            get
            {
                return this._disabilityInformation;
            }
            set
            {
                this._disabilityInformation = value;
            }
        }
        private OBX_Segment[] _observationResult;
        public OBX_Segment[] observationResult
        {
            get
            {
                return this._observationResult;
            }
            set
            {
                this._observationResult = value;
            }
        }
        private AL1_Segment[] _allergyInformation;
        public AL1_Segment[] allergyInformation
        {
            get
            {
                return this._allergyInformation;
            }
            set
            {
                this._allergyInformation = value;
            }
        }
        private DG1_Segment[] _diagnosisInformation;
        public DG1_Segment[] diagnosisInformation
        {
            get
            {
                return this._diagnosisInformation;
            }
            set
            {
                this._diagnosisInformation = value;
            }
        }
        private DRG_Segment _diagnosisRelatedGroup;
        public DRG_Segment diagnosisRelatedGroup
        {
            get
            {
                return this._diagnosisRelatedGroup;
            }
            set
            {
                this._diagnosisRelatedGroup = value;
            }
        }
        private GT1_Segment[] _guarantor;
        public GT1_Segment[] guarantor
        {
            get
            {
                return this._guarantor;
            }
            set
            {
                this._guarantor = value;
            }
        }
        private ACC_Segment _accidentInformation;
        public ACC_Segment accidentInformation
        {
            get
            {
                return this._accidentInformation;
            }
            set
            {
                this._accidentInformation = value;
            }
        }
        private UB1_Segment _universalBillInformation;
        public UB1_Segment universalBillInformation
        {
            get
            {
                return this._universalBillInformation;
            }
            set
            {
                this._universalBillInformation = value;
            }
        }
        private UB2_Segment _universalBill92Information;
        public UB2_Segment universalBill92Information
        {
            get
            {
                return this._universalBill92Information;
            }
            set
            {
                this._universalBill92Information = value;
            }
        }
        private PDA_Segment _patientDeathAndAutopsy;
        public PDA_Segment patientDeathAndAutopsy
        {
            get
            {
                return this._patientDeathAndAutopsy;
            }
            set
            {
                this._patientDeathAndAutopsy = value;
            }
        }
        /// <summary>
        /// Each element wraps a contiguous block of raw segment lines that Parser split into
        /// groups. It covers the lines that ADT_A01_PROCEDURE_Structure.Contains accepted, from one
        /// group start to the next.
        /// </summary>
        private ADT_A01_PROCEDURE_Structure[] _procedure;
        public ADT_A01_PROCEDURE_Structure[] procedure
        {
            get
            {
                return this._procedure;
            }
            set
            {
                this._procedure = value;
            }
        }
        /// <summary>
        /// Built the same way as _procedure, from lines accepted by ADT_A01_INSURANCE_Structure.
        /// They are read after any GT1 run.
        /// </summary>
        private ADT_A01_INSURANCE_Structure[] _insurance;
        public ADT_A01_INSURANCE_Structure[] insurance
        {
            get
            {
                return this._insurance;
            }
            set
            {
                this._insurance = value;
            }
        }
        /// <summary>
        /// Leaves every member null, for building a message in code before serializing it.
        /// </summary>
        public ADT_A01_Message()
        {
            
        }
        /// <summary>
        /// Any carriage return or line feed separates entries, so both CR and CRLF line endings
        /// break the text into segment strings. The array is then handed to the same path as the
        /// array constructor.
        /// </summary>
        public ADT_A01_Message(string message)
        {
            this.MessageParser(message.Split(new char[] { '\r', '\n' }));
        }
        public ADT_A01_Message(string[] message)
        {
            this.MessageParser(message);
        }
        /// <summary>
        /// Index 0 is skipped and the cursor starts at 1. Each step checks the three-letter type at
        /// the cursor, consumes the segment if it matches, and re-reads the type, or "" once the
        /// cursor passes the end. Example: [MSH, EVN, PID, NK1, NK1, PV1] sets eventType and
        /// patientIdentification, adds two entries to nextOfKinAssociatedParties, and sets
        /// patientVisit. The cursor never moves back. A segment out of order, such as EVN after
        /// PID, matches no later step, and it and everything after it stay unread.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int intSegCount = 1;
            // A message with only its first line gives "" here, so no step matches and every array
            // ends up empty.
            string strSegType = intSegCount < segments.Length ? segments[intSegCount].Substring(0, 3) : "";

		    //Create lists for segments that may have multiple instances
		    List<SFT_Segment> segSFT = new List<SFT_Segment>();
		    List<ARV_Segment> segARV = new List<ARV_Segment>();
		    List<ROL_Segment> segROL = new List<ROL_Segment>();
		    List<NK1_Segment> segNK1 = new List<NK1_Segment>();
		    List<ARV_Segment> segARV1 = new List<ARV_Segment>();
		    List<ROL_Segment> segROL1 = new List<ROL_Segment>();
		    List<DB1_Segment> segDB1 = new List<DB1_Segment>();
		    List<OBX_Segment> segOBX = new List<OBX_Segment>();
		    List<AL1_Segment> segAL1 = new List<AL1_Segment>();
		    List<DG1_Segment> segDG1 = new List<DG1_Segment>();
		    List<GT1_Segment> segGT1 = new List<GT1_Segment>();

		    //Create lists for structures that may have multiple instances
		    List<ADT_A01_PROCEDURE_Structure> strADT_A01_PROCEDURE = new List<ADT_A01_PROCEDURE_Structure>();
		    List<ADT_A01_INSURANCE_Structure> strADT_A01_INSURANCE = new List<ADT_A01_INSURANCE_Structure>();

            //Read segments
			while (strSegType == "SFT")
			{
				// The post-increment consumes this entry and moves the cursor in one step. The
				// next line then peeks at the new position.
				segSFT.Add(new SFT_Segment(segments[intSegCount++], fieldSeperator, encodingChars));
				strSegType = intSegCount < segments.Length ? segments[intSegCount].Substring(0, 3) : "";
			}
			// A single optional segment uses "if" rather than "while". Only the first UAC is
			// taken, and a second one stops the walk, because no later step accepts UAC.
			if (strSegType == "UAC")
			{
				userAuthenticationCredential = new UAC_Segment(segments[intSegCount++], fieldSeperator, encodingChars);
				strSegType = intSegCount < segments.Length ? segments[intSegCount].Substring(0, 3) : "";
			}
			if (strSegType == "EVN")
			{
				eventType = new EVN_Segment(segments[intSegCount++], fieldSeperator, encodingChars);
				strSegType = intSegCount < segments.Length ? segments[intSegCount].Substring(0, 3) : "";
			}
			if (strSegType == "PID")
			{
				patientIdentification = new PID_Segment(segments[intSegCount++], fieldSeperator, encodingChars);
				strSegType = intSegCount < segments.Length ? segments[intSegCount].Substring(0, 3) : "";
			}
			if (strSegType == "PD1")
			{
				additionalDemographics = new PD1_Segment(segments[intSegCount++], fieldSeperator, encodingChars);
				strSegType = intSegCount < segments.Length ? segments[intSegCount].Substring(0, 3) : "";
			}
			// This ARV run and the ROL run below fill the first pair of lists. The same segment
			// types met again after PV1 and PV2 fill segARV1 and segROL1.
			while (strSegType == "ARV")
			{
				segARV.Add(new ARV_Segment(segments[intSegCount++], fieldSeperator, encodingChars));
				strSegType = intSegCount < segments.Length ? segments[intSegCount].Substring(0, 3) : "";
			}
			while (strSegType == "ROL")
			{
				segROL.Add(new ROL_Segment(segments[intSegCount++], fieldSeperator, encodingChars));
				strSegType = intSegCount < segments.Length ? segments[intSegCount].Substring(0, 3) : "";
			}
			while (strSegType == "NK1")
			{
				segNK1.Add(new NK1_Segment(segments[intSegCount++], fieldSeperator, encodingChars));
				strSegType = intSegCount < segments.Length ? segments[intSegCount].Substring(0, 3) : "";
			}
			// PV1 and PV2 each take at most one segment. Their position splits the two ARV/ROL
			// runs.
			if (strSegType == "PV1")
			{
				patientVisit = new PV1_Segment(segments[intSegCount++], fieldSeperator, encodingChars);
				strSegType = intSegCount < segments.Length ? segments[intSegCount].Substring(0, 3) : "";
			}
			if (strSegType == "PV2")
			{
				patientVisitAdditionalInfo = new PV2_Segment(segments[intSegCount++], fieldSeperator, encodingChars);
				strSegType = intSegCount < segments.Length ? segments[intSegCount].Substring(0, 3) : "";
			}
			// Only reached with an ARV type when such segments come after the visit segments or
			// directly after NK1. Without PV1 and PV2, a later ARV run after ROL or NK1 lands
			// here.
			while (strSegType == "ARV")
			{
				segARV1.Add(new ARV_Segment(segments[intSegCount++], fieldSeperator, encodingChars));
				strSegType = intSegCount < segments.Length ? segments[intSegCount].Substring(0, 3) : "";
			}
			while (strSegType == "ROL")
			{
				segROL1.Add(new ROL_Segment(segments[intSegCount++], fieldSeperator, encodingChars));
				strSegType = intSegCount < segments.Length ? segments[intSegCount].Substring(0, 3) : "";
			}
			while (strSegType == "DB1")
			{
				segDB1.Add(new DB1_Segment(segments[intSegCount++], fieldSeperator, encodingChars));
				strSegType = intSegCount < segments.Length ? segments[intSegCount].Substring(0, 3) : "";
			}
			while (strSegType == "OBX")
			{
				segOBX.Add(new OBX_Segment(segments[intSegCount++], fieldSeperator, encodingChars));
				strSegType = intSegCount < segments.Length ? segments[intSegCount].Substring(0, 3) : "";
			}
			while (strSegType == "AL1")
			{
				segAL1.Add(new AL1_Segment(segments[intSegCount++], fieldSeperator, encodingChars));
				strSegType = intSegCount < segments.Length ? segments[intSegCount].Substring(0, 3) : "";
			}
			while (strSegType == "DG1")
			{
				segDG1.Add(new DG1_Segment(segments[intSegCount++], fieldSeperator, encodingChars));
				strSegType = intSegCount < segments.Length ? segments[intSegCount].Substring(0, 3) : "";
			}
			// DRG must come before any procedure group. Reading it here keeps its slot between the
			// DG1 run and the procedure groups.
			if (strSegType == "DRG")
			{
				diagnosisRelatedGroup = new DRG_Segment(segments[intSegCount++], fieldSeperator, encodingChars);
				strSegType = intSegCount < segments.Length ? segments[intSegCount].Substring(0, 3) : "";
			}
			// Raw lines are collected and grouped before being parsed. A group ends only where
			// StartOfStructure reports a new start, not at each segment. For example, if A starts
			// a group and B only belongs to one, the run A B A B B yields two structures: [A, B]
			// and [A, B, B].
			if (ADT_A01_PROCEDURE_Structure.Contains(strSegType))
			{
				List<string> tempSegGrp_ADT_A01_PROCEDURE = new List<string>();
				while (ADT_A01_PROCEDURE_Structure.Contains(strSegType))
				{
					if (ADT_A01_PROCEDURE_Structure.StartOfStructure(strSegType))
				    {
					    // The first start segment finds an empty buffer and adds nothing. Later
					    // starts flush the finished group, and the buffer is then replaced rather
					    // than cleared, because ToArray already copied its contents.
					    if (tempSegGrp_ADT_A01_PROCEDURE.Count > 0)
				        {
						    strADT_A01_PROCEDURE.Add(new ADT_A01_PROCEDURE_Structure(tempSegGrp_ADT_A01_PROCEDURE.ToArray(), fieldSeperator, encodingChars));
						    tempSegGrp_ADT_A01_PROCEDURE = new List<string>();
					    }
				    }
					tempSegGrp_ADT_A01_PROCEDURE.Add(segments[intSegCount++]);
					// At the end of input the type is set to "" and the loop is left at once. No
					// further segment is read, and the last group is flushed below.
					if (intSegCount < segments.Length)
					{
						strSegType = segments[intSegCount].Substring(0, 3);
					}
					else
					{
						strSegType = "";
						break;
					}
				}
				// Flushes the final group, which has no following start segment to trigger it. The
				// outer "if" ensures the buffer holds at least one line here.
				strADT_A01_PROCEDURE.Add(new ADT_A01_PROCEDURE_Structure(tempSegGrp_ADT_A01_PROCEDURE.ToArray(), fieldSeperator, encodingChars));
			}
			// GT1 is read between the two group sections, so a GT1 placed after insurance lines is
			// not taken.
			while (strSegType == "GT1")
			{
				segGT1.Add(new GT1_Segment(segments[intSegCount++], fieldSeperator, encodingChars));
				strSegType = intSegCount < segments.Length ? segments[intSegCount].Substring(0, 3) : "";
			}
			// Same grouping as the procedure section, with membership and group starts decided by
			// ADT_A01_INSURANCE_Structure.
			if (ADT_A01_INSURANCE_Structure.Contains(strSegType))
			{
				List<string> tempSegGrp_ADT_A01_INSURANCE = new List<string>();
				while (ADT_A01_INSURANCE_Structure.Contains(strSegType))
				{
					if (ADT_A01_INSURANCE_Structure.StartOfStructure(strSegType))
				    {
					    if (tempSegGrp_ADT_A01_INSURANCE.Count > 0)
				        {
						    strADT_A01_INSURANCE.Add(new ADT_A01_INSURANCE_Structure(tempSegGrp_ADT_A01_INSURANCE.ToArray(), fieldSeperator, encodingChars));
						    tempSegGrp_ADT_A01_INSURANCE = new List<string>();
					    }
				    }
					tempSegGrp_ADT_A01_INSURANCE.Add(segments[intSegCount++]);
					if (intSegCount < segments.Length)
					{
						strSegType = segments[intSegCount].Substring(0, 3);
					}
					else
					{
						strSegType = "";
						break;
					}
				}
				strADT_A01_INSURANCE.Add(new ADT_A01_INSURANCE_Structure(tempSegGrp_ADT_A01_INSURANCE.ToArray(), fieldSeperator, encodingChars));
			}
			// The four trailing single segments must appear in the order ACC, UB1, UB2, PDA. Any
			// entries left after PDA, or after the first segment that fits no step, are not
			// stored.
			if (strSegType == "ACC")
			{
				accidentInformation = new ACC_Segment(segments[intSegCount++], fieldSeperator, encodingChars);
				strSegType = intSegCount < segments.Length ? segments[intSegCount].Substring(0, 3) : "";
			}
			if (strSegType == "UB1")
			{
				universalBillInformation = new UB1_Segment(segments[intSegCount++], fieldSeperator, encodingChars);
				strSegType = intSegCount < segments.Length ? segments[intSegCount].Substring(0, 3) : "";
			}
			if (strSegType == "UB2")
			{
				universalBill92Information = new UB2_Segment(segments[intSegCount++], fieldSeperator, encodingChars);
				strSegType = intSegCount < segments.Length ? segments[intSegCount].Substring(0, 3) : "";
			}
			if (strSegType == "PDA")
			{
				patientDeathAndAutopsy = new PDA_Segment(segments[intSegCount++], fieldSeperator, encodingChars);
				strSegType = intSegCount < segments.Length ? segments[intSegCount].Substring(0, 3) : "";
			}

            //Load lists into arrays
		    this.softwareSegment = segSFT.ToArray();
		    this.accessRestrictions = segARV.ToArray();
		    this.role = segROL.ToArray();
		    this.nextOfKinAssociatedParties = segNK1.ToArray();
		    this.accessRestrictions1 = segARV1.ToArray();
		    this.role1 = segROL1.ToArray();
		    this.disabilityInformation = segDB1.ToArray();
		    this.observationResult = segOBX.ToArray();
		    this.allergyInformation = segAL1.ToArray();
		    this.diagnosisInformation = segDG1.ToArray();
		    this.guarantor = segGT1.ToArray();

		    this.procedure = strADT_A01_PROCEDURE.ToArray();
		    this.insurance = strADT_A01_INSURANCE.ToArray();
        }
        /// <summary>
        /// Emits only the members after the header, in the same order Parser reads them. That order
        /// includes both ARV/ROL pairs and the procedure groups before GT1 and the insurance
        /// groups. Each segment is written as a terminator followed by its text. The result starts
        /// with "\r" whenever anything is written and has no trailing terminator. With no members
        /// set it returns "".
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder msgText = new StringBuilder();
            StringBuilder grpText = new StringBuilder();
            // Fixed to a carriage return whatever line ending the message was parsed from. That is
            // why a message read with CRLF comes back with lone CRs.
            char segTerminator = '\r';
            
		    // Null and empty arrays are both skipped, so hand-built messages may leave repeating
		    // members unset.
		    if (softwareSegment != null && softwareSegment.Count() != 0)
		    {
			    foreach (SFT_Segment seg in softwareSegment)
			    {
				    grpText.Append(segTerminator);
				    grpText.Append(seg.ToString(fieldSeperator, encodingChars));
			    }
			    // Each repeating run is built in grpText and appended in one piece. grpText is
			    // then replaced, so the next run does not repeat this one.
			    msgText.Append(grpText);
			    grpText = new StringBuilder();
		    }
		    if (userAuthenticationCredential != null)
		    {
			    msgText.Append(segTerminator);
			    msgText.Append(userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
		    }
		    if (eventType != null)
		    {
			    msgText.Append(segTerminator);
			    msgText.Append(eventType.ToString(fieldSeperator, encodingChars));
		    }
		    if (patientIdentification != null)
		    {
			    msgText.Append(segTerminator);
			    msgText.Append(patientIdentification.ToString(fieldSeperator, encodingChars));
		    }
		    if (additionalDemographics != null)
		    {
			    msgText.Append(segTerminator);
			    msgText.Append(additionalDemographics.ToString(fieldSeperator, encodingChars));
		    }
		    if (accessRestrictions != null && accessRestrictions.Count() != 0)
		    {
			    foreach (ARV_Segment seg in accessRestrictions)
			    {
				    grpText.Append(segTerminator);
				    grpText.Append(seg.ToString(fieldSeperator, encodingChars));
			    }
			    msgText.Append(grpText);
			    grpText = new StringBuilder();
		    }
		    if (role != null && role.Count() != 0)
		    {
			    foreach (ROL_Segment seg in role)
			    {
				    grpText.Append(segTerminator);
				    grpText.Append(seg.ToString(fieldSeperator, encodingChars));
			    }
			    msgText.Append(grpText);
			    grpText = new StringBuilder();
		    }
		    if (nextOfKinAssociatedParties != null && nextOfKinAssociatedParties.Count() != 0)
		    {
			    foreach (NK1_Segment seg in nextOfKinAssociatedParties)
			    {
				    grpText.Append(segTerminator);
				    grpText.Append(seg.ToString(fieldSeperator, encodingChars));
			    }
			    msgText.Append(grpText);
			    grpText = new StringBuilder();
		    }
		    if (patientVisit != null)
		    {
			    msgText.Append(segTerminator);
			    msgText.Append(patientVisit.ToString(fieldSeperator, encodingChars));
		    }
		    if (patientVisitAdditionalInfo != null)
		    {
			    msgText.Append(segTerminator);
			    msgText.Append(patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars));
		    }
		    if (accessRestrictions1 != null && accessRestrictions1.Count() != 0)
		    {
			    foreach (ARV_Segment seg in accessRestrictions1)
			    {
				    grpText.Append(segTerminator);
				    grpText.Append(seg.ToString(fieldSeperator, encodingChars));
			    }
			    msgText.Append(grpText);
			    grpText = new StringBuilder();
		    }
		    if (role1 != null && role1.Count() != 0)
		    {
			    foreach (ROL_Segment seg in role1)
			    {
				    grpText.Append(segTerminator);
				    grpText.Append(seg.ToString(fieldSeperator, encodingChars));
			    }
			    msgText.Append(grpText);
			    grpText = new StringBuilder();
		    }
		    if (disabilityInformation != null && disabilityInformation.Count() != 0)
		    {
			    foreach (DB1_Segment seg in disabilityInformation)
			    {
				    grpText.Append(segTerminator);
				    grpText.Append(seg.ToString(fieldSeperator, encodingChars));
			    }
			    msgText.Append(grpText);
			    grpText = new StringBuilder();
		    }
		    if (observationResult != null && observationResult.Count() != 0)
		    {
			    foreach (OBX_Segment seg in observationResult)
			    {
				    grpText.Append(segTerminator);
				    grpText.Append(seg.ToString(fieldSeperator, encodingChars));
			    }
			    msgText.Append(grpText);
			    grpText = new StringBuilder();
		    }
		    if (allergyInformation != null && allergyInformation.Count() != 0)
		    {
			    foreach (AL1_Segment seg in allergyInformation)
			    {
				    grpText.Append(segTerminator);
				    grpText.Append(seg.ToString(fieldSeperator, encodingChars));
			    }
			    msgText.Append(grpText);
			    grpText = new StringBuilder();
		    }
		    if (diagnosisInformation != null && diagnosisInformation.Count() != 0)
		    {
			    foreach (DG1_Segment seg in diagnosisInformation)
			    {
				    grpText.Append(segTerminator);
				    grpText.Append(seg.ToString(fieldSeperator, encodingChars));
			    }
			    msgText.Append(grpText);
			    grpText = new StringBuilder();
		    }
		    if (diagnosisRelatedGroup != null)
		    {
			    msgText.Append(segTerminator);
			    msgText.Append(diagnosisRelatedGroup.ToString(fieldSeperator, encodingChars));
		    }
		    // No terminator is added before a structure. Any separator before or between its
		    // segments has to come from the structure's own ToString.
		    if (procedure != null && procedure.Count() != 0)
		    {
			    foreach (ADT_A01_PROCEDURE_Structure struc in procedure)
			    {
				    grpText.Append(struc.ToString(fieldSeperator, encodingChars));
			    }
			    msgText.Append(grpText);
			    grpText = new StringBuilder();
		    }
		    if (guarantor != null && guarantor.Count() != 0)
		    {
			    foreach (GT1_Segment seg in guarantor)
			    {
				    grpText.Append(segTerminator);
				    grpText.Append(seg.ToString(fieldSeperator, encodingChars));
			    }
			    msgText.Append(grpText);
			    grpText = new StringBuilder();
		    }
		    if (insurance != null && insurance.Count() != 0)
		    {
			    foreach (ADT_A01_INSURANCE_Structure struc in insurance)
			    {
				    grpText.Append(struc.ToString(fieldSeperator, encodingChars));
			    }
			    msgText.Append(grpText);
			    grpText = new StringBuilder();
		    }
		    if (accidentInformation != null)
		    {
			    msgText.Append(segTerminator);
			    msgText.Append(accidentInformation.ToString(fieldSeperator, encodingChars));
		    }
		    if (universalBillInformation != null)
		    {
			    msgText.Append(segTerminator);
			    msgText.Append(universalBillInformation.ToString(fieldSeperator, encodingChars));
		    }
		    if (universalBill92Information != null)
		    {
			    msgText.Append(segTerminator);
			    msgText.Append(universalBill92Information.ToString(fieldSeperator, encodingChars));
		    }
		    if (patientDeathAndAutopsy != null)
		    {
			    msgText.Append(segTerminator);
			    msgText.Append(patientDeathAndAutopsy.ToString(fieldSeperator, encodingChars));
		    }

            return msgText.ToString();
        }
        /// <summary>
        /// Builds a positive acknowledgment for this message. The result copies routing and control
        /// data from the header and is returned without being sent.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message msg = new ACK_Message();
            // A new MSH_Segment is parsed from the stored header text. Later changes to
            // parentHeader's message type therefore leave this.messageHeader alone.
            MSH_Segment parentHeader = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment msgHeader = new MSH_Segment();
            MSA_Segment msgAcknowleedgment = new MSA_Segment();

            msgHeader.fieldSeparator = parentHeader.fieldSeparator;
            msgHeader.encodingCharacters = parentHeader.encodingCharacters;
            // The sending and receiving application and facility are swapped, so the reply is
            // addressed back to the sender of the original message.
            msgHeader.sendingApplication = parentHeader.receivingApplication;
            msgHeader.receivingApplication = parentHeader.sendingApplication;
            msgHeader.sendingFacility = parentHeader.receivingFacility;
            msgHeader.receivingFacility = parentHeader.sendingFacility;
            // Local time as fourteen digits: year, month, day, hour, minute, second, with no zone
            // offset.
            msgHeader.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
            // The parsed message type object is reused, and its code and structure are overwritten
            // with ACK. Its original text is cleared in the same step.
            msgHeader.messageType = parentHeader.messageType;
            msgHeader.messageType.messageCode = new ID_DataType("ACK");
            msgHeader.messageType.messageStructure = new ID_DataType("ACK");
            msgHeader.messageType.originalDataTypeText = "";
            // The same control ID goes into both the new header and MSA. This ties the
            // acknowledgment to the message it answers.
            msgHeader.messageControlId = parentHeader.messageControlId;
            msgHeader.processingId = parentHeader.processingId;
            // The version is always 2.7, whatever version the incoming header carried.
            msgHeader.versionId = new VID_DataType("2.7");
            // The code is always AA. Nothing in this method inspects the message content before
            // accepting it.
            msgAcknowleedgment.acknowledgmentCode = new ID_DataType("AA");
            msgAcknowleedgment.messageControlId = parentHeader.messageControlId;

            msg.messageHeader = msgHeader;
            msg.messageAcknowledgment = msgAcknowleedgment;

            return msg;
        }
    }
}
