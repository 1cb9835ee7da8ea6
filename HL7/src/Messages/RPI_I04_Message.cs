/*
 * Reads and writes an insurance information acknowledgement message. After MSH, Parser consumes
 * the parts in a fixed order: zero or more SFT, an optional UAC and MSA, zero or more provider
 * groups, an optional PID, zero or more NK1, one guarantor and insurance group, and zero or more
 * NTE. It moves an index along the segment array with a three-character lookahead tag. When the
 * lookahead fits no remaining step, reading stops and later segments are ignored. MessageToString
 * writes the parts back in that order, and BuildACK builds an accept acknowledgment from the
 * original header.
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
    //                                        RPI_I04                                            //
    //                     Request For Insurance Information Acknowledgement                     //
    //--------------------------------------------------------------------v----------------------//
    public class RPI_I04_Message : Message
    {
        /// <summary>
        /// Replaced on every parse with an array, which is empty when no SFT follows MSH.
        /// </summary>
        SFT_Segment[]softwareSegmentField; public SFT_Segment[] softwareSegment { get { return softwareSegmentField; } set{softwareSegmentField=value;}}
        /// <summary>
        /// Assigned only when a UAC follows the SFT block, so it can stay null.
        /// </summary>
        UAC_Segment userAuthenticationCredentialField; public UAC_Segment userAuthenticationCredential { get { return userAuthenticationCredentialField; } set{userAuthenticationCredentialField=value;}}
        /// <summary>
        /// The message's own MSA, read from the segments. It is separate from the MSA that BuildACK
        /// creates.
        /// </summary>
        MSA_Segment messageAcknowledgmentField; public MSA_Segment messageAcknowledgment { get { return messageAcknowledgmentField; } set{messageAcknowledgmentField=value;}}
        /// <summary>
        /// Only one PID is read, and only after the provider groups.
        /// </summary>
        PID_Segment patientIdentificationField; public PID_Segment patientIdentification { get { return patientIdentificationField; } set{patientIdentificationField=value;}}
        /// <summary>
        /// Replaced on each parse. Holds the NK1 segments directly after PID, or directly after the
        /// provider groups when no PID is present.
        /// </summary>
        NK1_Segment[]nextOfKinAssociatedPartiesField; public NK1_Segment[] nextOfKinAssociatedParties { get { return nextOfKinAssociatedPartiesField; } set{nextOfKinAssociatedPartiesField=value;}}
        /// <summary>
        /// Filled from the NTE segments reached after the guarantor and insurance step.
        /// </summary>
        NTE_Segment[]notesAndCommentsField; public NTE_Segment[] notesAndComments { get { return notesAndCommentsField; } set{notesAndCommentsField=value;}}
        /// <summary>
        /// Holds one element per provider group and is never null after parsing.
        /// </summary>
        RPI_I04_PROVIDER_Structure[]providerField; public RPI_I04_PROVIDER_Structure[] provider { get { return providerField; } set{providerField=value;}}
        /// <summary>
        /// A single structure for all consecutive segments the guarantor and insurance structure
        /// accepts, or null when none are found.
        /// </summary>
        RPI_I04_GUARANTOR_INSURANCE_Structure guarantorInsuranceField; public RPI_I04_GUARANTOR_INSURANCE_Structure guarantorInsurance { get { return guarantorInsuranceField; } set{guarantorInsuranceField=value;}}

        /// <summary>
        /// Leaves every part null so a message can be built in code.
        /// </summary>
        public RPI_I04_Message() { }
        /// <summary>
        /// The text is split on both carriage return and line feed, so a CRLF message yields an
        /// empty element between segments, which MessageParser drops before Substring(0, 3).
        /// </summary>
        public RPI_I04_Message(string message) { this.MessageParser(message.Split(new[] { '\r', '\n' })); }
        /// <summary>
        /// Takes segments already split, one per element, with MSH first.
        /// </summary>
        public RPI_I04_Message(string[] message) { MessageParser(message); }
        /// <summary>
        /// Segment 0 is taken to be MSH and is skipped, so reading starts at index 1. Each segment
        /// is identified only by its first three characters, so every segment read must be at least
        /// three characters long. A message holding only MSH reads nothing.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 1;
            string next = i < segments.Length ? segments[i].Substring(0, 3) : "";

            // SFT - Software
            List<SFT_Segment> mySoftwareSegmentList = new List<SFT_Segment>();
            // The lookahead is refreshed after each SFT and set empty at the end of the array, so
            // later tag checks fail.
            while (next == "SFT") { mySoftwareSegmentList.Add(new SFT_Segment(segments[i++], fieldSeperator, encodingChars)); next = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            // UAC - User Authentication Credential
            if (next == "UAC") { this.userAuthenticationCredential = new UAC_Segment(segments[i++], fieldSeperator, encodingChars); next = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            // MSA - Message Acknowledgment 
            if (next == "MSA") { this.messageAcknowledgment = new MSA_Segment(segments[i++], fieldSeperator, encodingChars); next = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            // {[PROVIDER] - provider = RPI_I04_PROVIDER_Structure
            List<RPI_I04_PROVIDER_Structure> myprovider = new List<RPI_I04_PROVIDER_Structure>();
            // Skipped when no provider segment follows, so no empty provider structure is made.
            if (RPI_I04_PROVIDER_Structure.Contains(next))
            {
                List<string> myProviderList = new List<string>();
                while (RPI_I04_PROVIDER_Structure.Contains(next))
                {
                    // A starting tag closes the group gathered so far, and the count check stops
                    // the first one from closing an empty list. For instance, tags P, X, P, where
                    // P starts a group, yield one group of two segments and one of one.
                    if (RPI_I04_PROVIDER_Structure.StartOfStructure(next) && myProviderList.Count > 0)
                    {
                        myprovider.Add(new RPI_I04_PROVIDER_Structure(myProviderList.ToArray(), fieldSeperator, encodingChars)); myProviderList = new List<string>();
                    }
                    myProviderList.Add(segments[i++]);
                    // At the end of the array the loop exits, and the pending group is still added
                    // below.
                    if (i < segments.Length) next = segments[i].Substring(0, 3); else { next = ""; break; }
                }
                // Adds the final provider group, which the loop leaves open.
                myprovider.Add(new RPI_I04_PROVIDER_Structure(myProviderList.ToArray(), fieldSeperator, encodingChars));
            }
            // PID - Patient Identification 
            if ((next == "PID")) { this.patientIdentification = new PID_Segment(segments[i++], fieldSeperator, encodingChars); next = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            // NK1]
            List<NK1_Segment> myNextOfKinAssociatedPartiesList = new List<NK1_Segment>();
            // Consumes every consecutive NK1.
            while (next == "NK1") { myNextOfKinAssociatedPartiesList.Add(new NK1_Segment(segments[i++], fieldSeperator, encodingChars)); next = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            // {GUARANTOR_INSURANCE - guarantorInsurance = RPI_I04_GUARANTOR_INSURANCE_Structure
            if (RPI_I04_GUARANTOR_INSURANCE_Structure.Contains(next))
            {
                List<string> myGuarantorInsuranceList = new List<string>();
                // There is no start-of-group split here, so all accepted consecutive segments go
                // into a single structure.
                while (RPI_I04_GUARANTOR_INSURANCE_Structure.Contains(next))
                {
                    myGuarantorInsuranceList.Add(segments[i++]);
                    if (i < segments.Length) next = segments[i].Substring(0, 3); else { next = ""; break; }
                }
                // Built only when at least one segment was collected.
                this.guarantorInsurance = new RPI_I04_GUARANTOR_INSURANCE_Structure(myGuarantorInsuranceList.ToArray(), fieldSeperator, encodingChars);
            }
            // [NTE - notesAndComments
            List<NTE_Segment> myNotesAndCommentsList = new List<NTE_Segment>();
            // This is the last step, so segments after the NTE run are not read.
            while (next == "NTE") { myNotesAndCommentsList.Add(new NTE_Segment(segments[i++], fieldSeperator, encodingChars)); next = i < segments.Length ? segments[i].Substring(0, 3) : ""; }

            // Assigned at the end, so none of these four arrays is null after parsing.
            this.softwareSegment=mySoftwareSegmentList.ToArray();
            this.nextOfKinAssociatedParties=myNextOfKinAssociatedPartiesList.ToArray();
            this.notesAndComments=myNotesAndCommentsList.ToArray();
            this.provider=myprovider.ToArray();
        }

        /// <summary>
        /// Writes only what follows MSH. Each plain segment is prefixed with a carriage return,
        /// while provider and guarantor structures are appended as returned by their own ToString.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder returnMessage = new StringBuilder();
            StringBuilder segmentBuilder = new StringBuilder();
            char endOfLine = HL7Constants.SEGMENT_TERMINATOR_CR;
            // Both null and empty arrays write nothing.
            if (this.softwareSegment!=null&&this.softwareSegment.Count() > 0) // SFT - Software
            {
                foreach (SFT_Segment mySFT_Segment in this.softwareSegment)
                {
                    segmentBuilder.Append(endOfLine);
                    segmentBuilder.Append(mySFT_Segment.ToString(fieldSeperator, encodingChars));
                }
                returnMessage.Append(segmentBuilder);
                // A new builder keeps text already appended from being written again by the next
                // block.
                segmentBuilder = new StringBuilder();
            }
            if (userAuthenticationCredential != null)
            { returnMessage.Append(endOfLine + userAuthenticationCredential.ToString(fieldSeperator, encodingChars)); } // UAC - User Authentication Credential
            // MSA is written right after UAC and before the providers, matching the read order.
            if (messageAcknowledgment != null)
            { returnMessage.Append(endOfLine + messageAcknowledgment.ToString(fieldSeperator, encodingChars)); } // MSA - Message Acknowledgment 
            if (this.provider!=null&&this.provider.Count() > 0) // {[PROVIDER] - provider = RPI_I04_PROVIDER_Structure
            {
                foreach (RPI_I04_PROVIDER_Structure myRPI_I04_PROVIDER_Structure in this.provider)
                {
                    segmentBuilder.Append(myRPI_I04_PROVIDER_Structure.ToString(fieldSeperator, encodingChars));
                }
                returnMessage.Append(segmentBuilder);
                segmentBuilder = new StringBuilder();
            }
            if (patientIdentification != null)
            { returnMessage.Append(endOfLine + patientIdentification.ToString(fieldSeperator, encodingChars)); } // PID - Patient Identification 
            if (this.nextOfKinAssociatedParties!=null&&this.nextOfKinAssociatedParties.Count() > 0) // NK1]
            {
                foreach (NK1_Segment myNK1_Segment in this.nextOfKinAssociatedParties)
                {
                    segmentBuilder.Append(endOfLine);
                    segmentBuilder.Append(myNK1_Segment.ToString(fieldSeperator, encodingChars));
                }
                returnMessage.Append(segmentBuilder);
                segmentBuilder = new StringBuilder();
            }
            // Null when no such group was read, in which case nothing is written.
            if (guarantorInsurance != null)
            { returnMessage.Append(guarantorInsurance.ToString(fieldSeperator, encodingChars)); } // {GUARANTOR_INSURANCE - guarantorInsurance = RPI_I04_GUARANTOR_INSURANCE_Structure
            if (this.notesAndComments!=null&&this.notesAndComments.Count() > 0) // [NTE - notesAndComments
            {
                foreach (NTE_Segment myNTE_Segment in this.notesAndComments)
                {
                    segmentBuilder.Append(endOfLine);
                    segmentBuilder.Append(myNTE_Segment.ToString(fieldSeperator, encodingChars));
                }
                returnMessage.Append(segmentBuilder);
                segmentBuilder = new StringBuilder();
            }

            return returnMessage.ToString();
        }

        /// <summary>
        /// Builds an acknowledgment that accepts this message, with the sending and receiving sides
        /// swapped relative to the incoming header.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message myACK_Message = new ACK_Message();
            // Uses a fresh parse of the original header text as the source of the fields copied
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
            // Local time with 24-hour HH, so 9:03:07 PM ends the value in 210307.
            myAckMSH_Segment.dateTimeOfMessage = new HL7.DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            // The object from the reparsed header is reused, so setting its codes below also
            // changes myMSH_Segment.
            myAckMSH_Segment.messageType = myMSH_Segment.messageType;
            myAckMSH_Segment.messageType.messageCode = new HL7.DataTypes.ID_DataType("ACK", false);
            myAckMSH_Segment.messageType.messageStructure = new HL7.DataTypes.ID_DataType("ACK", false);
            // Cleared so the raw text of the incoming type is not kept with the new codes.
            myAckMSH_Segment.messageType.originalDataTypeText = "";
            myAckMSH_Segment.messageControlId = myMSH_Segment.messageControlId;
            myAckMSH_Segment.processingId = myMSH_Segment.processingId;
            // Fixed at 2.7 regardless of the incoming version.
            myAckMSH_Segment.versionId = new HL7.DataTypes.VID_DataType("2.7", false);
            // AA is set unconditionally; no other code is produced here.
            myAckMSA_Segment.acknowledgmentCode = new HL7.DataTypes.ID_DataType("AA", false);
            // Echoing the incoming control id in MSA ties this reply to the message it answers.
            myAckMSA_Segment.messageControlId = myMSH_Segment.messageControlId;

            myACK_Message.messageHeader = myAckMSH_Segment;
            myACK_Message.messageAcknowledgment = myAckMSA_Segment;
            return myACK_Message;
        }

    }
}
