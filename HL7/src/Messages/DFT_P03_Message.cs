/*
 * Holds a DFT_P03 message as typed segment objects and repeating groups, and converts between that
 * form and HL7 text. The constructors pass segment lines to MessageParser. The Parser override
 * then walks the lines after the header in one fixed order, using each line's first three
 * characters as a lookahead. A single slot takes one matching line, a repeating slot takes a run
 * of them, and a group slot asks its structure class which names belong to it and which names open
 * a new group. MessageToString writes the same slots back in that order. BuildACK builds an AA
 * acknowledgment from the header as it was received.
 */
#region NameSpaces

using System;
using System.Collections.Generic;
using System.Linq;            
using System.Text;
using HL7.Segments;
using HL7.DataTypes;
using HL7.Structures;
#endregion

namespace HL7.Messages
{

    /// <summary>
    ///HL7 Version 2 Message Class: DFT_P03 - Post Detail Financial Transaction.
    /// <para>This message is sent to post a financial transaction to link to a guarantor/insurance,
    ///such as that done when the patient or other designated guarantor is being charged.</para>
    /// </summary>
    /// <remarks>
    /// This Class, DFT_P03_Message, corresponds to the Post Detail Financial Transaction HL7 message structure.
    /// This message is sent to post a financial transaction to link to a guarantor/insurance,
    ///such as that done when the patient or other designated guarantor is being charged.
    /// </remarks>
    public class DFT_P03_Message : Message
    {
        #region Private Fields
		
		        private Segments.SFT_Segment[] softwareSegmentField;
        private Segments.UAC_Segment userAuthenticationCredentialField;
        private Segments.EVN_Segment eventTypeField;
        private Segments.PID_Segment patientIdentificationField;
        private Segments.PD1_Segment additionalDemographicsField;
        /// <summary>
        /// First run of ROL lines, read between PD1 and PV1. Kept apart from role1 so that writing
        /// the message back puts each run in its own place.
        /// </summary>
        private Segments.ROL_Segment[] roleField;
        private Segments.PV1_Segment patientVisitField;
        private Segments.PV2_Segment patientVisitAdditionalInfoField;
        /// <summary>
        /// Second run of ROL lines, read after PV2. If PV1 and PV2 are both absent, a single ROL
        /// run is read wholly into role and this stays empty.
        /// </summary>
        private Segments.ROL_Segment[] role1Field;
        private Segments.DB1_Segment[] disabilityInformationField;
        private Segments.DG1_Segment[] diagnosisGlobalAcrossAllFt1sField;
        private Segments.DRG_Segment diagnosisRelatedGroupField;
        private Segments.GT1_Segment[] guarantorGlobalAcrossAllFt1sField;
        private Segments.ACC_Segment accidentInformationField;
        /// <summary>
        /// One entry per group of lines. A new group begins whenever
        /// DFT_P03_COMMON_ORDER_Structure.StartOfStructure reports a start segment after the
        /// current group already holds a line.
        /// </summary>
        private Structures.DFT_P03_COMMON_ORDER_Structure[] commonOrder11Field;
        private Structures.DFT_P03_FINANCIAL_Structure[] financial1Field;
        private Structures.DFT_P03_INSURANCE_Structure[] insuranceField;
        #endregion

        #region Public Properties
		
		        /// <summary>
		        /// Null on a message built with the parameterless constructor until it is set.
		        /// Parser assigns an array to every repeating slot, empty when nothing matched, so
		        /// MessageToString's null checks matter mainly for hand-built messages.
		        /// </summary>
		        public Segments.SFT_Segment[] softwareSegment {
            get {
                return this.softwareSegmentField;
            }
            set {
                this.softwareSegmentField = value;
            }
        }
        
        public Segments.UAC_Segment userAuthenticationCredential {
            get {
                return this.userAuthenticationCredentialField;
            }
            set {
                this.userAuthenticationCredentialField = value;
            }
        }
        
        public Segments.EVN_Segment eventType {
            get {
                return this.eventTypeField;
            }
            set {
                this.eventTypeField = value;
            }
        }
        
        public Segments.PID_Segment patientIdentification {
            get {
                return this.patientIdentificationField;
            }
            set {
                this.patientIdentificationField = value;
            }
        }
        
        public Segments.PD1_Segment additionalDemographics {
            get {
                return this.additionalDemographicsField;
            }
            set {
                this.additionalDemographicsField = value;
            }
        }
        
        public Segments.ROL_Segment[] role {
            get {
                return this.roleField;
            }
            set {
                this.roleField = value;
            }
        }
        
        public Segments.PV1_Segment patientVisit {
            get {
                return this.patientVisitField;
            }
            set {
                this.patientVisitField = value;
            }
        }
        
        public Segments.PV2_Segment patientVisitAdditionalInfo {
            get {
                return this.patientVisitAdditionalInfoField;
            }
            set {
                this.patientVisitAdditionalInfoField = value;
            }
        }
        
        public Segments.ROL_Segment[] role1 {
            get {
                return this.role1Field;
            }
            set {
                this.role1Field = value;
            }
        }
        
        public Segments.DB1_Segment[] disabilityInformation {
            get {
                return this.disabilityInformationField;
            }
            set {
                this.disabilityInformationField = value;
            }
        }
        
        public Segments.DG1_Segment[] diagnosisGlobalAcrossAllFt1s {
            get {
                return this.diagnosisGlobalAcrossAllFt1sField;
            }
            set {
                this.diagnosisGlobalAcrossAllFt1sField = value;
            }
        }
        
        public Segments.DRG_Segment diagnosisRelatedGroup {
            get {
                return this.diagnosisRelatedGroupField;
            }
            set {
                this.diagnosisRelatedGroupField = value;
            }
        }
        
        public Segments.GT1_Segment[] guarantorGlobalAcrossAllFt1s {
            get {
                return this.guarantorGlobalAcrossAllFt1sField;
            }
            set {
                this.guarantorGlobalAcrossAllFt1sField = value;
            }
        }
        
        public Segments.ACC_Segment accidentInformation {
            get {
                return this.accidentInformationField;
            }
            set {
                this.accidentInformationField = value;
            }
        }
        
        public Structures.DFT_P03_COMMON_ORDER_Structure[] commonOrder11 {
            get {
                return this.commonOrder11Field;
            }
            set {
                this.commonOrder11Field = value;
            }
        }
        
        public Structures.DFT_P03_FINANCIAL_Structure[] financial1 {
            get {
                return this.financial1Field;
            }
            set {
                this.financial1Field = value;
            }
        }
        
        public Structures.DFT_P03_INSURANCE_Structure[] insurance {
            get {
                return this.insuranceField;
            }
            set {
                this.insuranceField = value;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructs a new empty DFT_P03_Message class with a default MSH segment.
        /// </summary>
        public DFT_P03_Message()
            : base()
        {

        }
        /// <summary>
        /// Constructs a DFT_P03_Message from a string.  This will also parse all fields into its
        /// respective data types.
        /// </summary>
        /// <param name="message">String containing the wohle HL7 message.</param>
        public DFT_P03_Message(string message)
        {
            // Both '\r' and '\n' end a segment, so CRLF text yields an empty entry between
            // segments. An empty entry that reached Parser would make Substring(0, 3) throw unless
            // it is removed first.
            this.MessageParser(message.Split(new char[] { '\r', '\n' }));
        }
        /// <summary>
        /// Constructs a DFT_P03_Message from an array of strings, each element consists of a whole HL7 segment.
        /// </summary>
        /// <param name="message">Array containing the wohle HL7 message.</param>
        public DFT_P03_Message(string[] message) : base()
        {
            // The array is passed as given, so each element must already hold exactly one segment
            // with the header first.
            this.MessageParser(message);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Method called to parse an array of strings containing an entire HL7 message.
        /// </summary>
        /// <param name="segments">String array containing each HL7 segment in the message.</param>
        /// <param name="fieldSeperator">Field seperator character for this message.</param>
        /// <param name="encodingChars">Array containing the 4 encoding characters for this message in the order:
        ///component, repetition, escape, subcomponent.
        ///eg.: for "^~\&amp;", encodingChars[COMPONENT_SEPERATOR] = '^', encodingChars[REPETITION_SEPERATOR] = '~', encodingChars[ESCAPE_CHAR] = '\' 
        ///and encodingChars[SUBCOMPONENT_SEPERATOR] = '&amp;'
        /// </param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Parsing starts at index 1 because index 0 is taken to be the MSH header, which the
            // base class handles. A message with only a header line reads nothing, and a line
            // shorter than three characters makes Substring throw.
            int count = 1;
            // segmentName always holds the first three characters of segments[count], or "" once
            // count passes the end. Every block below tests it before consuming a line, and ""
            // matches none of the literal names.
            string segmentName = count < segments.Length ? segments[count].Substring(0, 3) : "";
            // Repeating slots collect into lists and become arrays at the end. After parsing they
            // are empty rather than null when no line matched.
            List<Segments.SFT_Segment> softwareSegmentList = new List<SFT_Segment>();
            List<Segments.ROL_Segment> roleList = new List<ROL_Segment>();
            List<Segments.ROL_Segment> role1List = new List<ROL_Segment>();
            List<Segments.DB1_Segment> disabilityInformationList = new List<DB1_Segment>();
            List<Segments.DG1_Segment> diagnosisGlobalAcrossAllFt1sList = new List<DG1_Segment>();
            List<Segments.GT1_Segment> guarantorGlobalAcrossAllFt1sList = new List<GT1_Segment>();
            List<Structures.DFT_P03_COMMON_ORDER_Structure> commonOrder11List = new List<DFT_P03_COMMON_ORDER_Structure>();
            List<Structures.DFT_P03_FINANCIAL_Structure> financial1List = new List<DFT_P03_FINANCIAL_Structure>();
            List<Structures.DFT_P03_INSURANCE_Structure> insuranceList = new List<DFT_P03_INSURANCE_Structure>();

            // Takes every consecutive SFT line. For example, with MSH, SFT, SFT, EVN the loop runs
            // twice and leaves count at 3 with segmentName "EVN".
            while (segmentName == "SFT")
            {
                softwareSegmentList.Add(new SFT_Segment(segments[count++], fieldSeperator, encodingChars));
                segmentName = ((count < segments.Length) ? segments[count].Substring(0, 3) : "");
            }
            // At most one UAC is taken. A second consecutive UAC matches none of the later tests,
            // so it and every line after it are left unread.
            if (segmentName == "UAC")
            {
                this.userAuthenticationCredential = new UAC_Segment(segments[count++], fieldSeperator, encodingChars);
                segmentName = ((count < segments.Length) ? segments[count].Substring(0, 3) : "");
            }
            // Single optional slots work like UAC: absent lines leave the property as it was,
            // which is null on a new message.
            if (segmentName == "EVN")
            {
                this.eventType = new EVN_Segment(segments[count++], fieldSeperator, encodingChars);
                segmentName = ((count < segments.Length) ? segments[count].Substring(0, 3) : "");
            }
            if (segmentName == "PID")
            {
                this.patientIdentification = new PID_Segment(segments[count++], fieldSeperator, encodingChars);
                segmentName = ((count < segments.Length) ? segments[count].Substring(0, 3) : "");
            }
            if (segmentName == "PD1")
            {
                this.additionalDemographics = new PD1_Segment(segments[count++], fieldSeperator, encodingChars);
                segmentName = ((count < segments.Length) ? segments[count].Substring(0, 3) : "");
            }
            // This loop reads ROL lines only while they directly follow PID/PD1. For example, with
            // PID, ROL, PV1, ROL the first ROL goes to role and the second reaches the loop that
            // fills role1.
            while (segmentName == "ROL")
            {
                roleList.Add(new ROL_Segment(segments[count++], fieldSeperator, encodingChars));
                segmentName = ((count < segments.Length) ? segments[count].Substring(0, 3) : "");
            }
            // PV1 and PV2 separate the two ROL runs. Without them the first loop has already
            // consumed every adjacent ROL line.
            if (segmentName == "PV1")
            {
                this.patientVisit = new PV1_Segment(segments[count++], fieldSeperator, encodingChars);
                segmentName = ((count < segments.Length) ? segments[count].Substring(0, 3) : "");
            }
            if (segmentName == "PV2")
            {
                this.patientVisitAdditionalInfo = new PV2_Segment(segments[count++], fieldSeperator, encodingChars);
                segmentName = ((count < segments.Length) ? segments[count].Substring(0, 3) : "");
            }
            // Reached only on ROL lines that follow PV1 or PV2 or both.
            while (segmentName == "ROL")
            {
                role1List.Add(new ROL_Segment(segments[count++], fieldSeperator, encodingChars));
                segmentName = ((count < segments.Length) ? segments[count].Substring(0, 3) : "");
            }
            // DB1 lines must come after the second ROL run. A DB1 placed earlier ends the earlier
            // blocks and is read here only if nothing between also matched.
            while (segmentName == "DB1")
            {
                disabilityInformationList.Add(new DB1_Segment(segments[count++], fieldSeperator, encodingChars));
                segmentName = ((count < segments.Length) ? segments[count].Substring(0, 3) : "");
            }
            // The outer test guarantees that at least one group is built once the block is
            // entered. The inner loop accumulates lines and starts a new group on each start
            // segment. For example, with names S, X, S, X, where S opens a group, the second S
            // flushes [S, X] and the final flush after the loop adds the second [S, X], giving two
            // groups.
            if (DFT_P03_COMMON_ORDER_Structure.Contains(segmentName))
            {
                List<string> tempStructureList = new List<string>();
                while (DFT_P03_COMMON_ORDER_Structure.Contains(segmentName))
                {
                    // The Count > 0 check keeps the first start segment from flushing an empty
                    // group. A first line that is not a start segment still opens the first group,
                    // because the list is empty.
                    if (DFT_P03_COMMON_ORDER_Structure.StartOfStructure(segmentName) && tempStructureList.Count > 0)
                    {
                        commonOrder11List.Add(new DFT_P03_COMMON_ORDER_Structure(tempStructureList.ToArray(), fieldSeperator, encodingChars));
                        tempStructureList = new List<string>();
                    }
                    tempStructureList.Add(segments[count++]);
                    // On running out of lines, segmentName becomes "" and the loop ends at once.
                    // Later blocks then see no match, and only the final flush below runs.
                    if (count < segments.Length)
                        segmentName = segments[count].Substring(0, 3);
                    else
                    {
                        segmentName = "";
                        break;
                    }
                }
                // Adds the last group, which the loop never flushes itself because no further
                // start segment follows it.
                commonOrder11List.Add(new DFT_P03_COMMON_ORDER_Structure(tempStructureList.ToArray(), fieldSeperator, encodingChars));
            }
            // Uses the same grouping pattern as the common-order block. A segment name that both
            // structures accept is claimed by the common-order block first, since it runs earlier.
            if (DFT_P03_FINANCIAL_Structure.Contains(segmentName))
            {
                List<string> tempStructureList = new List<string>();
                while (DFT_P03_FINANCIAL_Structure.Contains(segmentName))
                {
                    if (DFT_P03_FINANCIAL_Structure.StartOfStructure(segmentName) && tempStructureList.Count > 0)
                    {
                        financial1List.Add(new DFT_P03_FINANCIAL_Structure(tempStructureList.ToArray(), fieldSeperator, encodingChars));
                        tempStructureList = new List<string>();
                    }
                    tempStructureList.Add(segments[count++]);
                    if (count < segments.Length)
                        segmentName = segments[count].Substring(0, 3);
                    else
                    {
                        segmentName = "";
                        break;
                    }
                }
                financial1List.Add(new DFT_P03_FINANCIAL_Structure(tempStructureList.ToArray(), fieldSeperator, encodingChars));
            }
            // DG1 lines are read only after the common-order and financial groups. A DG1 that one
            // of those structures accepts is consumed inside its group instead.
            while (segmentName == "DG1")
            {
                diagnosisGlobalAcrossAllFt1sList.Add(new DG1_Segment(segments[count++], fieldSeperator, encodingChars));
                segmentName = ((count < segments.Length) ? segments[count].Substring(0, 3) : "");
            }
            // At most one DRG is taken, between the DG1 run and the GT1 run.
            if (segmentName == "DRG")
            {
                this.diagnosisRelatedGroup = new DRG_Segment(segments[count++], fieldSeperator, encodingChars);
                segmentName = ((count < segments.Length) ? segments[count].Substring(0, 3) : "");
            }
            // GT1 lines are read after DRG and before the insurance groups.
            while (segmentName == "GT1")
            {
                guarantorGlobalAcrossAllFt1sList.Add(new GT1_Segment(segments[count++], fieldSeperator, encodingChars));
                segmentName = ((count < segments.Length) ? segments[count].Substring(0, 3) : "");
            }
            // Insurance groups use the same accumulate-and-flush pattern, starting a new group on
            // each StartOfStructure name.
            if (DFT_P03_INSURANCE_Structure.Contains(segmentName))
            {
                List<string> tempStructureList = new List<string>();
                while (DFT_P03_INSURANCE_Structure.Contains(segmentName))
                {
                    if (DFT_P03_INSURANCE_Structure.StartOfStructure(segmentName) && tempStructureList.Count > 0)
                    {
                        insuranceList.Add(new DFT_P03_INSURANCE_Structure(tempStructureList.ToArray(), fieldSeperator, encodingChars));
                        tempStructureList = new List<string>();
                    }
                    tempStructureList.Add(segments[count++]);
                    if (count < segments.Length)
                        segmentName = segments[count].Substring(0, 3);
                    else
                    {
                        segmentName = "";
                        break;
                    }
                }
                insuranceList.Add(new DFT_P03_INSURANCE_Structure(tempStructureList.ToArray(), fieldSeperator, encodingChars));
            }
            // ACC is the last slot, so any lines after it, or after the first line no block
            // matched, are not read.
            if (segmentName == "ACC")
            {
                this.accidentInformation = new ACC_Segment(segments[count++], fieldSeperator, encodingChars);
                segmentName = ((count < segments.Length) ? segments[count].Substring(0, 3) : "");
            }
            // Arrays are assigned even when empty, so reparsing into the same object replaces
            // earlier repeats. Single slots that were absent keep their previous values.
            this.softwareSegment = softwareSegmentList.ToArray();
            this.role = roleList.ToArray();
            this.role1 = role1List.ToArray();
            this.disabilityInformation = disabilityInformationList.ToArray();
            this.diagnosisGlobalAcrossAllFt1s = diagnosisGlobalAcrossAllFt1sList.ToArray();
            this.guarantorGlobalAcrossAllFt1s = guarantorGlobalAcrossAllFt1sList.ToArray();
            this.commonOrder11 = commonOrder11List.ToArray();
            this.financial1 = financial1List.ToArray();
            this.insurance = insuranceList.ToArray();
        }
        /// <summary>
        /// This method returns a string containing the HL7 message.
        /// </summary>
        /// <param name="fieldSeperator">Field seperator character for this message.</param>
        /// <param name="encodingChars">Array containing the 4 encoding characters for this message in the order:
        ///component, repetition, escape, subcomponent.
        ///eg.: for "^~\&amp;", encodingChars[COMPONENT_SEPERATOR] = '^', encodingChars[REPETITION_SEPERATOR] = '~', encodingChars[ESCAPE_CHAR] = '\' 
        ///and encodingChars[SUBCOMPONENT_SEPERATOR] = '&amp;'
        /// </param>
        /// <returns>string containing an entire HL7 message.</returns>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            // message collects the body segments, leaving out the header. tempMessage gathers one
            // repeating run at a time and is replaced after each run is appended.
            StringBuilder message = new StringBuilder();
            StringBuilder tempMessage = new StringBuilder();
            // Every body segment is written with a leading '\r'. The result therefore starts with
            // '\r' and has no trailing separator, ready to follow the header text.
            char cr = '\r';
            // Count() on an array gives its length. An empty array writes nothing, just as null
            // does.
            if(softwareSegment != null && softwareSegment.Count() > 0) {
                foreach(SFT_Segment segment in softwareSegment) {
                    tempMessage.Append(cr);
                    tempMessage.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                message.Append(tempMessage);
                tempMessage = new StringBuilder();
            }
            if(userAuthenticationCredential != null) {
                message.Append(cr + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            }
            if(eventType != null) {
                message.Append(cr + this.eventType.ToString(fieldSeperator, encodingChars));
            }
            if(patientIdentification != null) {
                message.Append(cr + this.patientIdentification.ToString(fieldSeperator, encodingChars));
            }
            if(additionalDemographics != null) {
                message.Append(cr + this.additionalDemographics.ToString(fieldSeperator, encodingChars));
            }
            // role is written before PV1 and role1 after PV2, mirroring Parser. If PV1 and PV2 are
            // both null while both runs hold segments, the two runs come out adjacent, and a
            // reparse reads them all into role.
            if(role != null && role.Count() > 0) {
                foreach(ROL_Segment segment in role) {
                    tempMessage.Append(cr);
                    tempMessage.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                message.Append(tempMessage);
                tempMessage = new StringBuilder();
            }
            if(patientVisit != null) {
                message.Append(cr + this.patientVisit.ToString(fieldSeperator, encodingChars));
            }
            if(patientVisitAdditionalInfo != null) {
                message.Append(cr + this.patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars));
            }
            if(role1 != null && role1.Count() > 0) {
                foreach(ROL_Segment segment in role1) {
                    tempMessage.Append(cr);
                    tempMessage.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                message.Append(tempMessage);
                tempMessage = new StringBuilder();
            }
            if(disabilityInformation != null && disabilityInformation.Count() > 0) {
                foreach(DB1_Segment segment in disabilityInformation) {
                    tempMessage.Append(cr);
                    tempMessage.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                message.Append(tempMessage);
                tempMessage = new StringBuilder();
            }
            // No '\r' is added here for structures, so any separator before or between groups must
            // come from the structure's own ToString output.
            if(commonOrder11 != null && commonOrder11.Count() > 0) {
                foreach(DFT_P03_COMMON_ORDER_Structure structure in commonOrder11) {
                    tempMessage.Append(structure.ToString(fieldSeperator, encodingChars));
                }
                message.Append(tempMessage);
                tempMessage = new StringBuilder();
            }
            // Financial groups follow common-order groups and precede DG1, the same order in which
            // Parser reads them.
            if(financial1 != null && financial1.Count() > 0) {
                foreach(DFT_P03_FINANCIAL_Structure structure in financial1) {
                    tempMessage.Append(structure.ToString(fieldSeperator, encodingChars));
                }
                message.Append(tempMessage);
                tempMessage = new StringBuilder();
            }
            if(diagnosisGlobalAcrossAllFt1s != null && diagnosisGlobalAcrossAllFt1s.Count() > 0) {
                foreach(DG1_Segment segment in diagnosisGlobalAcrossAllFt1s) {
                    tempMessage.Append(cr);
                    tempMessage.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                message.Append(tempMessage);
                tempMessage = new StringBuilder();
            }
            if(diagnosisRelatedGroup != null) {
                message.Append(cr + this.diagnosisRelatedGroup.ToString(fieldSeperator, encodingChars));
            }
            if(guarantorGlobalAcrossAllFt1s != null && guarantorGlobalAcrossAllFt1s.Count() > 0) {
                foreach(GT1_Segment segment in guarantorGlobalAcrossAllFt1s) {
                    tempMessage.Append(cr);
                    tempMessage.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                message.Append(tempMessage);
                tempMessage = new StringBuilder();
            }
            // Insurance groups come after GT1 and before ACC, so a reparse of this output meets
            // them in the slots Parser expects.
            if(insurance != null && insurance.Count() > 0) {
                foreach(DFT_P03_INSURANCE_Structure structure in insurance) {
                    tempMessage.Append(structure.ToString(fieldSeperator, encodingChars));
                }
                message.Append(tempMessage);
                tempMessage = new StringBuilder();
            }
            if(accidentInformation != null) {
                message.Append(cr + this.accidentInformation.ToString(fieldSeperator, encodingChars));
            }
            return message.ToString();
        }
        /// <summary>
        /// This method builds an ACK message for this message.
        /// </summary>
        /// <returns>ACK_Message containing a valid ACK for this message.</returns>
        protected override ACK_Message BuildACK()
        {
            // The acknowledgment is assembled from fresh MSH and MSA segments and does not depend
            // on the body segments of this message.
            ACK_Message ack = new ACK_Message();
            // The header is reparsed from its original text, so the acknowledgment reflects the
            // header as received rather than any later changes to messageHeader.
            MSH_Segment original = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment mshSegment = new MSH_Segment();
            MSA_Segment msaSegment = new MSA_Segment();

            // The separator and encoding characters are copied so the acknowledgment uses the same
            // delimiters as the incoming message.
            mshSegment.fieldSeparator = original.fieldSeparator;
            mshSegment.encodingCharacters = original.encodingCharacters;
            // Sending and receiving application and facility are swapped, addressing the
            // acknowledgment back to the sender.
            mshSegment.sendingApplication = original.receivingApplication;
            mshSegment.receivingApplication = original.sendingApplication;
            mshSegment.sendingFacility = original.receivingFacility;
            mshSegment.receivingFacility = original.sendingFacility;
            // Uses local time at seconds precision, formatted as four-digit year, month, day,
            // hour, minute and second with no zone offset.
            mshSegment.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            mshSegment.messageType = original.messageType;
            // The incoming message type is reused with its code and structure both set to "ACK",
            // and its original text cleared.
            mshSegment.messageType.messageCode = new ID_DataType("ACK", false);
            mshSegment.messageType.messageStructure = new ID_DataType("ACK", false);
            mshSegment.messageType.originalDataTypeText = "";
            // The incoming control id is echoed here and again in the MSA segment below.
            mshSegment.messageControlId = original.messageControlId;
            mshSegment.processingId = original.processingId;
            // The version is set to "2.7" whatever version the incoming header carried.
            mshSegment.versionId = new VID_DataType("2.7", false);
            // The acknowledgment code is set to "AA" unconditionally. Nothing in this method
            // inspects the parsed content.
            msaSegment.acknowledgmentCode = new ID_DataType("AA", false);
            msaSegment.messageControlId = original.messageControlId;
            ack.messageHeader = mshSegment;
            ack.messageAcknowledgment = msaSegment;
            return ack;
        }
        #endregion


    }
}
