/*
 * Reads and writes an unsolicited laboratory observation message. After MSH, Parser consumes the
 * parts in a fixed order: zero or more SFT, an optional UAC, an optional single NTE, one patient
 * group, zero or more NK1, zero or more specimen groups and an optional DSC. It tracks its place
 * with an index and a three-character lookahead. A segment that fits none of the remaining steps
 * stops reading, and it and every later segment stay unread. MessageToString emits the parts in
 * the same order, and BuildACK returns an accept acknowledgment derived from the original header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.Structures;

namespace HL7.Messages
{
    //-------------------------------------------------------------------------------------------//
    //                                        OUL_R22                                            //
    //                                Unsolicited Laboratory Observation                         //
    //--------------------------------------------------------------------v----------------------//
    public class OUL_R22_Message : Message
    {
        /// <summary>
        /// Parser replaces this with an array on every run, which is empty when no SFT follows MSH.
        /// </summary>
        SFT_Segment[]softwareSegmentField; public SFT_Segment[] softwareSegment { get { return softwareSegmentField; } set{softwareSegmentField=value;}}
        /// <summary>
        /// Set only when a UAC directly follows the SFT block; otherwise it is left as it was.
        /// </summary>
        UAC_Segment userAuthenticationCredentialField; public UAC_Segment userAuthenticationCredential { get { return userAuthenticationCredentialField; } set{userAuthenticationCredentialField=value;}}
        /// <summary>
        /// Holds a single segment. Only the first NTE at this position is read, and a second one is
        /// left for the later steps.
        /// </summary>
        NTE_Segment notesAndCommentsField; public NTE_Segment notesAndComments { get { return notesAndCommentsField; } set{notesAndCommentsField=value;}}
        /// <summary>
        /// Replaced by Parser with an array, which is empty when no NK1 follows the patient group.
        /// </summary>
        NK1_Segment[]nextOfKinField; public NK1_Segment[] nextOfKin { get { return nextOfKinField; } set{nextOfKinField=value;}}
        /// <summary>
        /// Read only as the last step, so a DSC is recognised only after all specimen groups.
        /// </summary>
        DSC_Segment continuationPointerField; public DSC_Segment continuationPointer { get { return continuationPointerField; } set{continuationPointerField=value;}}
        /// <summary>
        /// One structure holding every consecutive segment the patient structure accepts, or null
        /// if none is found.
        /// </summary>
        OUL_R22_PATIENT_Structure patientField; public OUL_R22_PATIENT_Structure patient1 { get { return patientField; } set{patientField=value;}}
        /// <summary>
        /// Holds one element per specimen group; Parser never leaves it null.
        /// </summary>
        OUL_R22_SPECIMEN_Structure[]specimenField; public OUL_R22_SPECIMEN_Structure[] specimen11 { get { return specimenField; } set{specimenField=value;}}

        public OUL_R22_Message() { }
        /// <summary>
        /// Text ended by CR, LF or CRLF is split into one segment per element here.
        /// </summary>
        public OUL_R22_Message(string message) { this.MessageParser(message.Split(new[] { '\r', '\n' })); }
        public OUL_R22_Message(string[] message) { MessageParser(message); }
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 1;
            // Parsing starts after MSH at index 1, and each segment needs at least three
            // characters for its tag. Empty elements from CRLF splitting are dropped by
            // MessageParser first.
            string next = i < segments.Length ? segments[i].Substring(0, 3) : "";

            // SFT - Software
            List<SFT_Segment> mySoftwareSegmentList = new List<SFT_Segment>();
            // Reads every consecutive SFT. The lookahead is refreshed after each one and set empty
            // past the end, so later tag tests fail.
            while (next == "SFT") { mySoftwareSegmentList.Add(new SFT_Segment(segments[i++], fieldSeperator, encodingChars)); next = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            // [UAC - User Authentication Credential
            if (next == "UAC") { this.userAuthenticationCredential = new UAC_Segment(segments[i++], fieldSeperator, encodingChars); next = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            // NTE] - Notes And Comments
            if (next == "NTE") { this.notesAndComments = new NTE_Segment(segments[i++], fieldSeperator, encodingChars); next = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            // {PATIENT - patient = OUL_R22_PATIENT_Structure
            if (OUL_R22_PATIENT_Structure.Contains(next))
            {
                List<string> myPatientList = new List<string>();
                // Unlike the specimen loop, this one never splits, so all accepted consecutive
                // segments form one patient structure.
                while (OUL_R22_PATIENT_Structure.Contains(next))
                {
                    myPatientList.Add(segments[i++]);
                    // Past the last segment the loop exits with an empty lookahead, and the
                    // collected segments are still used below.
                    if (i < segments.Length) next = segments[i].Substring(0, 3); else { next = ""; break; }
                }
                this.patient1 = new OUL_R22_PATIENT_Structure(myPatientList.ToArray(), fieldSeperator, encodingChars);
            }
            // [NK1] - nextOfKin
            List<NK1_Segment> myNextOfKinList = new List<NK1_Segment>();
            // NK1 segments are read only at this point, after the patient group and before the
            // specimens.
            while (next == "NK1") { myNextOfKinList.Add(new NK1_Segment(segments[i++], fieldSeperator, encodingChars)); next = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            // {SPECIMEN - specimen1 = OUL_R22_SPECIMEN_Structure
            List<OUL_R22_SPECIMEN_Structure> myspecimen1 = new List<OUL_R22_SPECIMEN_Structure>();
            // Guards against building an empty structure when no specimen segment follows.
            if (OUL_R22_SPECIMEN_Structure.Contains(next))
            {
                List<string> mySpecimenList = new List<string>();
                while (OUL_R22_SPECIMEN_Structure.Contains(next))
                {
                    // A starting tag closes the group gathered so far. For example, tags S, O, O,
                    // S, O, with S as the start, give one group of three segments and one of two.
                    // The count check stops the first S from closing an empty group.
                    if (OUL_R22_SPECIMEN_Structure.StartOfStructure(next) && mySpecimenList.Count > 0)
                    {
                        myspecimen1.Add(new OUL_R22_SPECIMEN_Structure(mySpecimenList.ToArray(), fieldSeperator, encodingChars)); mySpecimenList = new List<string>();
                    }
                    mySpecimenList.Add(segments[i++]);
                    if (i < segments.Length) next = segments[i].Substring(0, 3); else { next = ""; break; }
                }
                // Adds the last group, which the loop leaves pending.
                myspecimen1.Add(new OUL_R22_SPECIMEN_Structure(mySpecimenList.ToArray(), fieldSeperator, encodingChars));
            }
            // DSC] - Continuation Pointer
            if ((next == "DSC")) { this.continuationPointer = new DSC_Segment(segments[i++], fieldSeperator, encodingChars); next = i < segments.Length ? segments[i].Substring(0, 3) : ""; }

            // Assigned at the end, so after parsing these three arrays are never null, even when
            // empty.
            this.softwareSegment=mySoftwareSegmentList.ToArray();
            this.nextOfKin=myNextOfKinList.ToArray();
            this.specimen11=myspecimen1.ToArray();
        }

        /// <summary>
        /// Output holds only the parts after MSH. Plain segments are each prefixed with a carriage
        /// return, while patient and specimen structures are appended exactly as their ToString
        /// returns them.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder returnMessage = new StringBuilder();
            StringBuilder segmentBuilder = new StringBuilder();
            char endOfLine = HL7Constants.SEGMENT_TERMINATOR_CR;
            // Skips both null and empty arrays.
            if (this.softwareSegment!=null&&this.softwareSegment.Count() > 0) // SFT - Software
            {
                foreach (SFT_Segment mySFT_Segment in this.softwareSegment)
                {
                    segmentBuilder.Append(endOfLine);
                    segmentBuilder.Append(mySFT_Segment.ToString(fieldSeperator, encodingChars));
                }
                returnMessage.Append(segmentBuilder);
                // A fresh builder keeps the SFT text from being appended again with the next
                // block.
                segmentBuilder = new StringBuilder();
            }
            if (userAuthenticationCredential != null)
            { returnMessage.Append(endOfLine + userAuthenticationCredential.ToString(fieldSeperator, encodingChars)); } // [UAC - User Authentication Credential
            if (notesAndComments != null)
            { returnMessage.Append(endOfLine + notesAndComments.ToString(fieldSeperator, encodingChars)); } // NTE] - Notes And Comments
            // A null patient writes nothing, so a message built in code may omit it.
            if (patient1 != null)
            { returnMessage.Append(patient1.ToString(fieldSeperator, encodingChars)); } // {PATIENT - patient = OUL_R22_PATIENT_Structure
            if (this.nextOfKin!=null&&this.nextOfKin.Count() > 0) // [NK1] - nextOfKin
            {
                foreach (NK1_Segment myNK1_Segment in this.nextOfKin)
                {
                    segmentBuilder.Append(endOfLine);
                    segmentBuilder.Append(myNK1_Segment.ToString(fieldSeperator, encodingChars));
                }
                returnMessage.Append(segmentBuilder);
                segmentBuilder = new StringBuilder();
            }
            // Text from every specimen structure is joined in array order.
            if (this.specimen11!=null&&this.specimen11.Count() > 0) // {SPECIMEN - specimen1 = OUL_R22_SPECIMEN_Structure
            {
                foreach (OUL_R22_SPECIMEN_Structure myOUL_R22_SPECIMEN_Structure in this.specimen11)
                {
                    segmentBuilder.Append(myOUL_R22_SPECIMEN_Structure.ToString(fieldSeperator, encodingChars));
                }
                returnMessage.Append(segmentBuilder);
                segmentBuilder = new StringBuilder();
            }
            if (continuationPointer != null)
            { returnMessage.Append(endOfLine + continuationPointer.ToString(fieldSeperator, encodingChars)); } // DSC] - Continuation Pointer

            return returnMessage.ToString();
        }

        /// <summary>
        /// Answers with an accept acknowledgment that swaps the sending and receiving application
        /// and facility.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message myACK_Message = new ACK_Message();
            // Parsing the original header text yields a separate segment whose fields are reused
            // below.
            MSH_Segment myMSH_Segment = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment myAckMSH_Segment = new MSH_Segment();
            MSA_Segment myAckMSA_Segment = new MSA_Segment();
            myAckMSH_Segment.fieldSeparator = myMSH_Segment.fieldSeparator;
            myAckMSH_Segment.encodingCharacters = myMSH_Segment.encodingCharacters;
            myAckMSH_Segment.sendingApplication = myMSH_Segment.receivingApplication;
            myAckMSH_Segment.receivingApplication = myMSH_Segment.sendingApplication;
            myAckMSH_Segment.sendingFacility = myMSH_Segment.receivingFacility;
            myAckMSH_Segment.receivingFacility = myMSH_Segment.sendingFacility;
            // Local time with 24-hour hours and seconds, fourteen digits in all.
            myAckMSH_Segment.dateTimeOfMessage = new HL7.DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            // The reparsed header's message type object is reused and its fields overwritten,
            // rather than a new object being built.
            myAckMSH_Segment.messageType = myMSH_Segment.messageType;
            myAckMSH_Segment.messageType.messageCode = new HL7.DataTypes.ID_DataType("ACK", false);
            myAckMSH_Segment.messageType.messageStructure = new HL7.DataTypes.ID_DataType("ACK", false);
            // Cleared so the raw text of the incoming type is not carried into the ACK.
            myAckMSH_Segment.messageType.originalDataTypeText = "";
            myAckMSH_Segment.messageControlId = myMSH_Segment.messageControlId;
            myAckMSH_Segment.processingId = myMSH_Segment.processingId;
            // The version and the acknowledgment code below are fixed values, not read from the
            // incoming header.
            myAckMSH_Segment.versionId = new HL7.DataTypes.VID_DataType("2.7", false);
            myAckMSA_Segment.acknowledgmentCode = new HL7.DataTypes.ID_DataType("AA", false);
            // The same control id goes into both the ACK header and MSA, so the reply can be
            // matched to the message it answers.
            myAckMSA_Segment.messageControlId = myMSH_Segment.messageControlId;

            myACK_Message.messageHeader = myAckMSH_Segment;
            myACK_Message.messageAcknowledgment = myAckMSA_Segment;
            return myACK_Message;
        }

    }
}
