/*
 * Parses an HL7 message with the DFT P11 layout into typed segment fields and groups of segments,
 * writes those fields back out as text, and builds an acknowledgment for the message. Parser moves
 * a single cursor once through the segment array and checks for each expected segment code in a
 * fixed order. MessageToString then reads the same properties and writes them in that same order,
 * so a parsed message keeps its layout when written back. Parser collects repeating segments in
 * lists and stores them as arrays at its end, but sets single segments as soon as it reads them.
 * BuildACK uses only the header held by the base class and none of the parsed body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.DataTypes;
using HL7.Structures;

namespace HL7.Messages
{
    public class DFT_P11_Message : Message
    {
        private                        SFT_Segment[]                  _softwareSegment;
        private                        UAC_Segment                    _userAuthenticationCredential;
        private                        EVN_Segment                    _eventType;
        private                        PID_Segment                    _patientIdentification;
        private                        PD1_Segment                    _additionalDemographics;
        /// <summary>
        /// ROL segments that come after PD1 and before PV1. The second ROL run, after PV1 and PV2,
        /// goes to _role1.
        /// </summary>
        private                        ROL_Segment[]                  _role;
        private                        PV1_Segment                    _patientVisit;
        private                        PV2_Segment                    _patientVisitAdditionalInfo;
        private                        ROL_Segment[]                  _role1;
        private                        DB1_Segment[]                  _disabilityInformation;
        private                        DG1_Segment[]                  _diagnosisGlobalAcrossAllFt1s;
        private                        DRG_Segment                    _diagnosisRelatedGroupGlobalAcrossAllFt1s;
        private                        GT1_Segment[]                  _guarantorGlobalAcrossAllFt1s;
        private                        ACC_Segment                    _accidentInformation;
        /// <summary>
        /// Each element is built from one run of segments that DFT_P11_COMMON_ORDER_Structure
        /// accepts, cut wherever that class reports the start of a new group.
        /// </summary>
        private DFT_P11_COMMON_ORDER_Structure[] _commonOrder11;
        private DFT_P11_INSURANCE_Structure[] _insurance;

        public SFT_Segment[] softwareSegment
        {
            get { return this._softwareSegment; }
            set { this._softwareSegment = value; }
        }
        public UAC_Segment userAuthenticationCredential
        {
            get { return this._userAuthenticationCredential; }
            set { this._userAuthenticationCredential = value; }
        }
        public EVN_Segment eventType
        {
            get { return this._eventType; }
            set { this._eventType = value; }
        }
        public PID_Segment patientIdentification
        {
            get { return this._patientIdentification; }
            set { this._patientIdentification = value; }
        }
        public PD1_Segment additionalDemographics
        {
            get { return this._additionalDemographics; }
            set { this._additionalDemographics = value; }
        }
        public ROL_Segment[] role
        {
            get { return this._role; }
            set { this._role = value; }
        }
        public PV1_Segment patientVisit
        {
            get { return this._patientVisit; }
            set { this._patientVisit = value; }
        }
        public PV2_Segment patientVisitAdditionalInfo
        {
            get { return this._patientVisitAdditionalInfo; }
            set { this._patientVisitAdditionalInfo = value; }
        }
        public ROL_Segment[] role1
        {
            get { return this._role1; }
            set { this._role1 = value; }
        }
        public DB1_Segment[] disabilityInformation
        {
            get { return this._disabilityInformation; }
            set { this._disabilityInformation = value; }
        }
        public DG1_Segment[] diagnosisGlobalAcrossAllFt1s
        {
            get { return this._diagnosisGlobalAcrossAllFt1s; }
            set { this._diagnosisGlobalAcrossAllFt1s = value; }
        }
        public DRG_Segment diagnosisRelatedGroupGlobalAcrossAllFt1s
        {
            get { return this._diagnosisRelatedGroupGlobalAcrossAllFt1s; }
            set { this._diagnosisRelatedGroupGlobalAcrossAllFt1s = value; }
        }
        public GT1_Segment[] guarantorGlobalAcrossAllFt1s
        {
            get { return this._guarantorGlobalAcrossAllFt1s; }
            set { this._guarantorGlobalAcrossAllFt1s = value; }
        }
        public ACC_Segment accidentInformation
        {
            get { return this._accidentInformation; }
            set { this._accidentInformation = value; }
        }
        public DFT_P11_COMMON_ORDER_Structure[] commonOrder11
        {
            get { return this._commonOrder11; }
            set { this._commonOrder11 = value; }
        }
        public DFT_P11_INSURANCE_Structure[] insurance
        {
            get { return this._insurance; }
            set { this._insurance = value; }
        }
        
        /// <summary>
        /// Leaves every field null. MessageToString skips null fields, so an empty instance writes
        /// an empty string.
        /// </summary>
        public DFT_P11_Message()
        {
        }
        
        public DFT_P11_Message(string message)
        {
            // Splitting on both CR and LF makes an empty entry for every CRLF pair. MessageParser
            // drops such entries before the Substring(0, 3) calls in Parser.
            MessageParser(message.Split('\r', '\n'));
        }

        /// <summary>
        /// Each entry must already hold exactly one segment. Parser skips index 0 and never reads
        /// it as a body segment.
        /// </summary>
        public DFT_P11_Message(string[] message)
        {
            MessageParser(message);
        }
        
        /// <summary>
        /// Reads segments from index 1 onward, in the order the fields are declared. Every step is
        /// optional and only looks at the next code. A segment that appears out of order is
        /// therefore never matched, and it and every segment after it are ignored without an error.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
             // Index 0 is left to the header, so body parsing starts at 1.
             int    activeSegment     = 1;
             // Substring(0, 3) throws on any entry shorter than three characters. When no segments
             // are left, the empty string matches no code, so every later step is skipped.
             string nextSegment       = activeSegment < segments.Length ? segments[activeSegment].Substring(0, 3) : "";

            List<SFT_Segment>   tempsoftwareSegment             = new List<SFT_Segment>();

            if (nextSegment == "SFT")
            {
                while (nextSegment == "SFT")
                {
                    // The post-increment passes the current entry to the segment and then moves
                    // the cursor to the next one.
                    tempsoftwareSegment.Add(new SFT_Segment(segments[activeSegment++], fieldSeperator, encodingChars));
                    nextSegment = activeSegment<segments.Length ? segments[activeSegment].Substring(0, 3) : "";
                }
            }
            if (nextSegment == "UAC")
            {
                // A second UAC in a row is not read here. It would fail every later check and end
                // the parse.
                userAuthenticationCredential = new UAC_Segment(segments[activeSegment++], fieldSeperator, encodingChars);
                nextSegment = activeSegment<segments.Length ? segments[activeSegment].Substring(0, 3) : "";
            }
            if (nextSegment == "EVN")
            {
                eventType = new EVN_Segment(segments[activeSegment++], fieldSeperator, encodingChars);
                nextSegment = activeSegment<segments.Length ? segments[activeSegment].Substring(0, 3) : "";
            }
            if (nextSegment == "PID")
            {
                patientIdentification = new PID_Segment(segments[activeSegment++], fieldSeperator, encodingChars);
                nextSegment = activeSegment<segments.Length ? segments[activeSegment].Substring(0, 3) : "";
            }
            if (nextSegment == "PD1")
            {
                additionalDemographics = new PD1_Segment(segments[activeSegment++], fieldSeperator, encodingChars);
                nextSegment = activeSegment<segments.Length ? segments[activeSegment].Substring(0, 3) : "";
            }
            // Holds only the ROL run found before PV1.
            List<ROL_Segment>   temprole                        = new List<ROL_Segment>();

            if (nextSegment == "ROL")
            {
                while (nextSegment == "ROL")
                {
                    temprole.Add(new ROL_Segment(segments[activeSegment++], fieldSeperator, encodingChars));
                    nextSegment = activeSegment<segments.Length ? segments[activeSegment].Substring(0, 3) : "";
                }
            }
            if (nextSegment == "PV1")
            {
                patientVisit = new PV1_Segment(segments[activeSegment++], fieldSeperator, encodingChars);
                nextSegment = activeSegment<segments.Length ? segments[activeSegment].Substring(0, 3) : "";
            }
            if (nextSegment == "PV2")
            {
                patientVisitAdditionalInfo = new PV2_Segment(segments[activeSegment++], fieldSeperator, encodingChars);
                nextSegment = activeSegment<segments.Length ? segments[activeSegment].Substring(0, 3) : "";
            }
            // Example: PID, ROL, ROL, PV1, ROL puts two segments in role and one in role1. With no
            // PV1 or PV2 between them, consecutive ROL segments are all taken by the first loop
            // and role1 stays empty.
            List<ROL_Segment>   temprole1                       = new List<ROL_Segment>();

            if (nextSegment == "ROL")
            {
                while (nextSegment == "ROL")
                {
                    temprole1.Add(new ROL_Segment(segments[activeSegment++], fieldSeperator, encodingChars));
                    nextSegment = activeSegment<segments.Length ? segments[activeSegment].Substring(0, 3) : "";
                }
            }
            List<DB1_Segment>   tempdisabilityInformation       = new List<DB1_Segment>();

            if (nextSegment == "DB1")
            {
                while (nextSegment == "DB1")
                {
                    tempdisabilityInformation.Add(new DB1_Segment(segments[activeSegment++], fieldSeperator, encodingChars));
                    nextSegment = activeSegment<segments.Length ? segments[activeSegment].Substring(0, 3) : "";
                }
            }
            List<DFT_P11_COMMON_ORDER_Structure>        tempcommonOrder11         = new List<DFT_P11_COMMON_ORDER_Structure>();
            // The run goes on while the structure class accepts the next code. Example: if it
            // accepts A and B and A starts a group, then A, B, A, B gives two structures of two
            // segments each.
            if (DFT_P11_COMMON_ORDER_Structure.Contains(nextSegment))
            {
                List<string>                temp_set              = new List<string>();

                while (DFT_P11_COMMON_ORDER_Structure.Contains(nextSegment))
                {
                    // A new group starts only when a start segment appears and segments are
                    // already pending. A run that opens with a start segment therefore does not
                    // produce an empty structure.
                    if (DFT_P11_COMMON_ORDER_Structure.StartOfStructure(nextSegment) && temp_set.Count>0)
                    {
                        tempcommonOrder11.Add(new DFT_P11_COMMON_ORDER_Structure(temp_set.ToArray(), fieldSeperator, encodingChars));
                        temp_set = new List<string>();
                    }
                    temp_set.Add(segments[activeSegment++]);
                    if ( activeSegment<segments.Length)
                    {
                        nextSegment = segments[activeSegment].Substring(0, 3);
                    }
                    else
                    {
                        // Clearing nextSegment at the end of the array makes every later check
                        // fail. This stops the loop from indexing past the last entry.
                        nextSegment = "";
                        break;
                    }
                }
                // Flushes the last pending group, which was not closed by a following start
                // segment.
                tempcommonOrder11.Add(new DFT_P11_COMMON_ORDER_Structure(temp_set.ToArray(), fieldSeperator, encodingChars));
            }
            // DG1, DRG and GT1 are only reached after the common-order run ends. A DG1 the
            // structure class accepts would already be in that run.
            List<DG1_Segment>   tempdiagnosisGlobalAcrossAllFt1s= new List<DG1_Segment>();

            if (nextSegment == "DG1")
            {
                while (nextSegment == "DG1")
                {
                    tempdiagnosisGlobalAcrossAllFt1s.Add(new DG1_Segment(segments[activeSegment++], fieldSeperator, encodingChars));
                    nextSegment = activeSegment<segments.Length ? segments[activeSegment].Substring(0, 3) : "";
                }
            }
            if (nextSegment == "DRG")
            {
                diagnosisRelatedGroupGlobalAcrossAllFt1s = new DRG_Segment(segments[activeSegment++], fieldSeperator, encodingChars);
                nextSegment = activeSegment<segments.Length ? segments[activeSegment].Substring(0, 3) : "";
            }
            List<GT1_Segment>   tempguarantorGlobalAcrossAllFt1s= new List<GT1_Segment>();

            if (nextSegment == "GT1")
            {
                while (nextSegment == "GT1")
                {
                    tempguarantorGlobalAcrossAllFt1s.Add(new GT1_Segment(segments[activeSegment++], fieldSeperator, encodingChars));
                    nextSegment = activeSegment<segments.Length ? segments[activeSegment].Substring(0, 3) : "";
                }
            }
            List<DFT_P11_INSURANCE_Structure>        tempinsurance             = new List<DFT_P11_INSURANCE_Structure>();
            // Groups insurance segments the same way as the common-order run above, through the
            // insurance structure's own Contains and StartOfStructure checks.
            if (DFT_P11_INSURANCE_Structure.Contains(nextSegment))
            {
                List<string>                temp_set              = new List<string>();

                while (DFT_P11_INSURANCE_Structure.Contains(nextSegment))
                {
                    if (DFT_P11_INSURANCE_Structure.StartOfStructure(nextSegment) && temp_set.Count>0)
                    {
                        tempinsurance.Add(new DFT_P11_INSURANCE_Structure(temp_set.ToArray(), fieldSeperator, encodingChars));
                        temp_set = new List<string>();
                    }
                    temp_set.Add(segments[activeSegment++]);
                    if ( activeSegment<segments.Length)
                    {
                        nextSegment = segments[activeSegment].Substring(0, 3);
                    }
                    else
                    {
                        nextSegment = "";
                        break;
                    }
                }
                tempinsurance.Add(new DFT_P11_INSURANCE_Structure(temp_set.ToArray(), fieldSeperator, encodingChars));
            }
            // ACC is the last step, so any segment after it, or after the last match, is never
            // parsed.
            if (nextSegment == "ACC")
            {
                accidentInformation = new ACC_Segment(segments[activeSegment++], fieldSeperator, encodingChars);
                nextSegment = activeSegment<segments.Length ? segments[activeSegment].Substring(0, 3) : "";
            }
            // The repeating fields are always assigned, as empty arrays when nothing matched, and
            // are never left null after parsing. A single segment that is absent keeps its earlier
            // value, which is null on a new instance.
            this.softwareSegment = tempsoftwareSegment.ToArray();
            this.role = temprole.ToArray();
            this.role1 = temprole1.ToArray();
            this.disabilityInformation = tempdisabilityInformation.ToArray();
            this.diagnosisGlobalAcrossAllFt1s = tempdiagnosisGlobalAcrossAllFt1s.ToArray();
            this.guarantorGlobalAcrossAllFt1s = tempguarantorGlobalAcrossAllFt1s.ToArray();
            this.commonOrder11 = tempcommonOrder11.ToArray();
            this.insurance = tempinsurance.ToArray();
        }
        
        /// <summary>
        /// Writes a segment separator before each segment and none after, so a non-empty result
        /// starts with '\r' and has no trailing separator. Null or empty fields write nothing.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder outMessage        = new StringBuilder();
            StringBuilder outSegment        = new StringBuilder();
            char          segmentSeperator  = '\r';

            if (softwareSegment != null && softwareSegment.Count() != 0)
            {
                foreach (SFT_Segment          seg in softwareSegment)
                {
                    outSegment.Append(segmentSeperator);
                    outSegment.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                outMessage.Append(outSegment);
                // Resetting the builder after each repeating field keeps its segments from being
                // appended again along with the next field.
                outSegment = new StringBuilder();
            }

            if (userAuthenticationCredential != null)
            {
                outMessage.Append(segmentSeperator + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            }
            if (eventType != null)
            {
                outMessage.Append(segmentSeperator + eventType.ToString(fieldSeperator, encodingChars));
            }
            if (patientIdentification != null)
            {
                outMessage.Append(segmentSeperator + patientIdentification.ToString(fieldSeperator, encodingChars));
            }
            if (additionalDemographics != null)
            {
                outMessage.Append(segmentSeperator + additionalDemographics.ToString(fieldSeperator, encodingChars));
            }

            if (role != null && role.Count() != 0)
            {
                foreach (ROL_Segment          seg in role)
                {
                    outSegment.Append(segmentSeperator);
                    outSegment.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                outMessage.Append(outSegment);
                outSegment = new StringBuilder();
            }
            if (patientVisit != null)
            {
                outMessage.Append(segmentSeperator + patientVisit.ToString(fieldSeperator, encodingChars));
            }
            if (patientVisitAdditionalInfo != null)
            {
                outMessage.Append(segmentSeperator + patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars));
            }

            if (role1 != null && role1.Count() != 0)
            {
                foreach (ROL_Segment          seg in role1)
                {
                    outSegment.Append(segmentSeperator);
                    outSegment.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                outMessage.Append(outSegment);
                outSegment = new StringBuilder();
            }
            if (disabilityInformation != null && disabilityInformation.Count() != 0)
            {
                foreach (DB1_Segment          seg in disabilityInformation)
                {
                    outSegment.Append(segmentSeperator);
                    outSegment.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                outMessage.Append(outSegment);
                outSegment = new StringBuilder();
            }
            // No separator is added before a structure here, so each structure's own text must
            // carry the separators between its segments.
            if (commonOrder11 != null && commonOrder11.Count() != 0)
            {
                foreach (DFT_P11_COMMON_ORDER_Structure          seg in commonOrder11)
                {
                    outSegment.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                outMessage.Append(outSegment);
                outSegment = new StringBuilder();
            }
            if (diagnosisGlobalAcrossAllFt1s != null && diagnosisGlobalAcrossAllFt1s.Count() != 0)
            {
                foreach (DG1_Segment          seg in diagnosisGlobalAcrossAllFt1s)
                {
                    outSegment.Append(segmentSeperator);
                    outSegment.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                outMessage.Append(outSegment);
                outSegment = new StringBuilder();
            }

            // Written after the DG1 segments and before GT1, matching the order Parser reads them
            // in.
            if (diagnosisRelatedGroupGlobalAcrossAllFt1s != null)
            {
                outMessage.Append(segmentSeperator + diagnosisRelatedGroupGlobalAcrossAllFt1s.ToString(fieldSeperator, encodingChars));
            }

            if (guarantorGlobalAcrossAllFt1s != null && guarantorGlobalAcrossAllFt1s.Count() != 0)
            {
                foreach (GT1_Segment          seg in guarantorGlobalAcrossAllFt1s)
                {
                    outSegment.Append(segmentSeperator);
                    outSegment.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                outMessage.Append(outSegment);
                outSegment = new StringBuilder();
            }
            if (insurance != null && insurance.Count() != 0)
            {
                foreach (DFT_P11_INSURANCE_Structure          seg in insurance)
                {
                    // Insurance structures are written with no added separator, like the
                    // common-order structures.
                    outSegment.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                outMessage.Append(outSegment);
                outSegment = new StringBuilder();
            }
            if (accidentInformation != null)
            {
                outMessage.Append(segmentSeperator + accidentInformation.ToString(fieldSeperator, encodingChars));
            }
            // The header segment is not written here; the result holds only the body.
            return outMessage.ToString();
        }
        
        /// <summary>
        /// Builds the same kind of acknowledgment regardless of which body segments were parsed.
        /// The acknowledgment code is fixed, so no parse outcome is reported through it.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message result = new ACK_Message();

            // Rebuilds a header from the stored original text, and the reply's fields are copied
            // from that rebuilt header.
            MSH_Segment messageHeaderSeg      = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment MessageHeaderSegment  = new MSH_Segment();
            MSA_Segment MessageAckgement      = new MSA_Segment();

            MessageHeaderSegment.fieldSeparator = messageHeaderSeg.fieldSeparator;
            MessageHeaderSegment.encodingCharacters = messageHeaderSeg.encodingCharacters;
            // The sending and receiving application and facility are swapped, so the reply goes
            // back to the sender of the message.
            MessageHeaderSegment.sendingApplication = messageHeaderSeg.receivingApplication;
            MessageHeaderSegment.receivingApplication = messageHeaderSeg.sendingApplication;
            MessageHeaderSegment.sendingFacility = messageHeaderSeg.receivingFacility;
            MessageHeaderSegment.receivingFacility = messageHeaderSeg.sendingFacility;
            // Local time in a 14-digit form: four digits of year, then two each for month, day,
            // hour, minute and second.
            MessageHeaderSegment.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            // The reply shares this messageType object with the rebuilt header by reference. The
            // next three lines therefore also change the rebuilt header's copy, but not
            // this.messageHeader.
            MessageHeaderSegment.messageType = messageHeaderSeg.messageType;
            MessageHeaderSegment.messageType.messageCode = new ID_DataType("ACK", false);
            MessageHeaderSegment.messageType.messageStructure = new ID_DataType("ACK", false);
            MessageHeaderSegment.messageType.originalDataTypeText = "";
            // The same control ID appears in both the reply header and MSA, which ties the
            // acknowledgment to the message it answers.
            MessageHeaderSegment.messageControlId = messageHeaderSeg.messageControlId;
            MessageHeaderSegment.processingId = messageHeaderSeg.processingId;
            // The version is fixed and is not taken from the incoming header.
            MessageHeaderSegment.versionId = new VID_DataType("2.7", false);

            MessageAckgement.acknowledgmentCode = new ID_DataType("AA", false);
            MessageAckgement.messageControlId = messageHeaderSeg.messageControlId;

            result.messageHeader = MessageHeaderSegment;
            result.messageAcknowledgment = MessageAckgement;

            return result;
        }
    }
}
