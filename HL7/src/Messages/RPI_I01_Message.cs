/*
 * Holds a message with leading SFT, UAC and MSA segments, followed by repeating provider groups,
 * one optional PID with NK1 lines, one guarantor and insurance group, and closing NTE lines. It
 * converts raw segment lines into typed objects and back. The constructors pass the lines to the
 * inherited MessageParser. The Parser override reads them once, in a fixed order; MessageToString
 * writes the parts in that same order. BuildACK builds an AA reply from a fresh parse of the
 * stored header text.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using HL7.DataTypes;
using HL7.Segments;
using HL7.Structures;

namespace HL7.Messages
{
    public class RPI_I01_Message : Message
    {
        //Message Segments/Structures
        private SFT_Segment[] _softwareSegment;
        private UAC_Segment _userAuthenticationCredential;
        private MSA_Segment _messageAcknowledgment;
        /// <summary>
        /// Set only when a PID line appears at its place after any provider groups; otherwise it
        /// stays null.
        /// </summary>
        private PID_Segment _patientIdentification;
        private NK1_Segment[] _nextOfKinAssociatedParties;
        private NTE_Segment[] _notesAndComments;
        /// <summary>
        /// One entry per provider group as split by Parser. After Parser runs, this array is empty
        /// rather than null.
        /// </summary>
        private RPI_I01_PROVIDER_Structure[] _provider;
        /// <summary>
        /// A single object, not an array. Parser puts every consecutive line this structure
        /// contains into it, with no splitting into repeats.
        /// </summary>
        private RPI_I01_GUARANTOR_INSURANCE_Structure _guarantorInsurance;

        //Message Properties
        public SFT_Segment[] softwareSegment
        {
            get { return _softwareSegment; }
            set { _softwareSegment = value; }
        }

        public UAC_Segment userAuthenticationCredential
        {
            get { return _userAuthenticationCredential; }
            set { _userAuthenticationCredential = value; }
        }

        public MSA_Segment messageAcknowledgment
        {
            get { return _messageAcknowledgment; }
            set { _messageAcknowledgment = value; }
        }

        public PID_Segment patientIdentification
        {
            get { return _patientIdentification; }
            set { _patientIdentification = value; }
        }

        public NK1_Segment[] nextOfKinAssociatedParties
        {
            get { return _nextOfKinAssociatedParties; }
            set { _nextOfKinAssociatedParties = value; }
        }

        public NTE_Segment[] notesAndComments
        {
            get { return _notesAndComments; }
            set { _notesAndComments = value; }
        }

        public RPI_I01_PROVIDER_Structure[] provider
        {
            get { return _provider; }
            set { _provider = value; }
        }

        public RPI_I01_GUARANTOR_INSURANCE_Structure guarantorInsurance
        {
            get { return _guarantorInsurance; }
            set { _guarantorInsurance = value; }
        }



        public RPI_I01_Message()
        {
        }
        public RPI_I01_Message(string message)
            //the raw message is split into segments by carriage 
            //return and new line characters
        {
            // Either separator alone yields one array entry per segment, so text joined by '\r' or
            // by '\n' parses the same way.
            MessageParser(message.Split(new char[] { '\r', '\n' }));
        }
        public RPI_I01_Message(string[] message)
        {
            // Parser skips element 0 and reads from element 1 onward, one segment per element.
            MessageParser(message);
        }
        protected override void Parser(string[] segments,
        char fieldSeperator, char[] encodingChars)
        {
            // The index only moves forward. Each step takes lines while their three-character type
            // fits, then leaves the next type for the following step.
            int segmentIndex = 1;
            // Every line read must have at least three characters.
            string currentSegmentType = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            List<SFT_Segment> tempSoftwareSegment = new List<SFT_Segment>();
            List<NK1_Segment> tempNextOfKinAssociatedParties = new List<NK1_Segment>();
            List<NTE_Segment> tempNotesAndComments = new List<NTE_Segment>();
            List<RPI_I01_PROVIDER_Structure> tempProvider = new List<RPI_I01_PROVIDER_Structure>();

            // Zero or more SFT lines; reaching the end of the array sets the type to the empty
            // string, which no later step matches.
            while (currentSegmentType == "SFT")
            {
                tempSoftwareSegment.Add(new SFT_Segment(segments[segmentIndex++], fieldSeperator, encodingChars));
                currentSegmentType = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            }
            if (currentSegmentType == "UAC")
            {
                userAuthenticationCredential = new UAC_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
                currentSegmentType = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            }
            // At most one MSA is read, and only at this point in the order, after any SFT and UAC
            // lines.
            if (currentSegmentType == "MSA")
            {
                messageAcknowledgment = new MSA_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
                currentSegmentType = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            }
            if (RPI_I01_PROVIDER_Structure.Contains(currentSegmentType))
            {
                List<string> tempSegments = new List<string>();
                while (RPI_I01_PROVIDER_Structure.Contains(currentSegmentType))
                {
                    // A start type closes the gathered lines only when some exist. Worked case:
                    // with types start, A, start, B, where A and B are contained types that do not
                    // start a group, the first start just begins the list. The second start closes
                    // [start, A], and the flush below adds [start, B], giving two structures.
                    if (RPI_I01_PROVIDER_Structure.StartOfStructure(currentSegmentType) &&
                    tempSegments.Count > 0)
                    {
                        tempProvider.Add(new RPI_I01_PROVIDER_Structure(tempSegments.ToArray(), fieldSeperator, encodingChars));
                        tempSegments = new List<string>();
                    }
                    tempSegments.Add(segments[segmentIndex++]);
                    if (segmentIndex < segments.Length)
                    { currentSegmentType = segments[segmentIndex].Substring(0, 3); }
                    else
                    { currentSegmentType = ""; break; }
                }
                // Flushes the final group; it holds at least one line because the outer check let
                // the loop run once.
                tempProvider.Add(new RPI_I01_PROVIDER_Structure(tempSegments.ToArray(), fieldSeperator, encodingChars));
            }
            // If the provider structure reports PID as one of its types, the loop above takes the
            // PID line and this step does not match.
            if (currentSegmentType == "PID")
            {
                patientIdentification = new PID_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
                currentSegmentType = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            }
            // NK1 lines are read only directly after the PID position. Any number are accepted,
            // including none.
            while (currentSegmentType == "NK1")
            {
                tempNextOfKinAssociatedParties.Add(new NK1_Segment(segments[segmentIndex++], fieldSeperator, encodingChars));
                currentSegmentType = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            }
            // Unlike the provider groups, no start type is checked, so one consecutive run of
            // matching lines becomes a single structure. Such lines appearing after the NTE lines
            // are never read.
            if (RPI_I01_GUARANTOR_INSURANCE_Structure.Contains(currentSegmentType))
            {
                List<string> tempSegments = new List<string>();
                while (RPI_I01_GUARANTOR_INSURANCE_Structure.Contains(currentSegmentType))
                {
                    tempSegments.Add(segments[segmentIndex++]);
                    if (segmentIndex < segments.Length)
                    { currentSegmentType = segments[segmentIndex].Substring(0, 3); }
                    else
                    { currentSegmentType = ""; break; }
                }
                // Assigned only when at least one line matched, so this property stays null
                // otherwise, unlike the array properties set at the end.
                guarantorInsurance = new RPI_I01_GUARANTOR_INSURANCE_Structure(tempSegments.ToArray(), fieldSeperator, encodingChars);
            }
            // Notes are the last step. A line after them, or any line whose type fits no earlier
            // step, ends parsing without an error.
            while (currentSegmentType == "NTE")
            {
                tempNotesAndComments.Add(new NTE_Segment(segments[segmentIndex++], fieldSeperator, encodingChars));
                currentSegmentType = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            }

            // Every array property is assigned, so after Parser they are empty rather than null
            // when nothing matched.
            softwareSegment = tempSoftwareSegment.ToArray();
            nextOfKinAssociatedParties = tempNextOfKinAssociatedParties.ToArray();
            notesAndComments = tempNotesAndComments.ToArray();
            provider = tempProvider.ToArray();
        }
        /// <summary>
        /// Writes the parts in the order Parser reads them. Single segments and each element of a
        /// segment array get a leading '\r', while provider and guarantor structures get none, so
        /// their ToString must supply any separators.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder msg = new StringBuilder();
            StringBuilder tempBuilder = new StringBuilder();
            char endSegment = '\r';

            // Null and empty arrays are treated alike and skip the block.
            if (softwareSegment != null && softwareSegment.Count() != 0)
            {
                foreach (var item in softwareSegment)
                {
                    tempBuilder.Append(endSegment);
                    tempBuilder.Append(item.ToString(fieldSeperator, encodingChars));
                }
                msg.Append(tempBuilder);
                // A new builder for each block keeps the SFT text from being appended again by the
                // next block that reuses it.
                tempBuilder = new StringBuilder();
            }

            if (userAuthenticationCredential != null)
            {
                msg.Append(endSegment + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            }

            // The MSA held by the message is written back as parsed. It is separate from the MSA
            // that BuildACK creates for the reply.
            if (messageAcknowledgment != null)
            {
                msg.Append(endSegment + messageAcknowledgment.ToString(fieldSeperator, encodingChars));
            }

            if (provider != null && provider.Count() != 0)
            {
                foreach (var item in provider)
                {
                    // Structures are appended directly, with no '\r' before each one.
                    tempBuilder.Append(item.ToString(fieldSeperator, encodingChars));
                }
                msg.Append(tempBuilder);
                tempBuilder = new StringBuilder();
            }

            if (patientIdentification != null)
            {
                // The PID goes after the provider groups, matching the place where Parser accepts
                // it.
                msg.Append(endSegment + patientIdentification.ToString(fieldSeperator, encodingChars));
            }

            if (nextOfKinAssociatedParties != null && nextOfKinAssociatedParties.Count() != 0)
            {
                foreach (var item in nextOfKinAssociatedParties)
                {
                    // Each NK1 gets its own leading '\r', so two next-of-kin lines produce two
                    // separators.
                    tempBuilder.Append(endSegment);
                    tempBuilder.Append(item.ToString(fieldSeperator, encodingChars));
                }
                msg.Append(tempBuilder);
                tempBuilder = new StringBuilder();
            }

            if (guarantorInsurance != null)
            {
                // Written without a '\r' in front, the same way as the provider groups.
                msg.Append(guarantorInsurance.ToString(fieldSeperator, encodingChars));
            }

            if (notesAndComments != null && notesAndComments.Count() != 0)
            {
                foreach (var item in notesAndComments)
                {
                    tempBuilder.Append(endSegment);
                    tempBuilder.Append(item.ToString(fieldSeperator, encodingChars));
                }
                msg.Append(tempBuilder);
                tempBuilder = new StringBuilder();
            }

            return msg.ToString();
        }
        /// <summary>
        /// Needs messageHeader to be set, because the reply is built from a new parse of its
        /// original segment text. Edits to the message type below therefore do not touch this
        /// message's header.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message acknowledgment = new ACK_Message();
            MSH_Segment receivedHeader = new MSH_Segment(messageHeader.originalSegmentText);
            MSH_Segment ackHeader = new MSH_Segment();
            MSA_Segment messageAcknowledgement = new MSA_Segment();
            ackHeader.fieldSeparator = receivedHeader.fieldSeparator;
            ackHeader.encodingCharacters = receivedHeader.encodingCharacters;
            // Sending and receiving application and facility trade places so the reply is
            // addressed back to the sender.
            ackHeader.sendingApplication = receivedHeader.receivingApplication;
            ackHeader.receivingApplication = receivedHeader.sendingApplication;
            ackHeader.sendingFacility = receivedHeader.receivingFacility;
            ackHeader.receivingFacility = receivedHeader.sendingFacility;
            // The timestamp is the local clock at the time of the call, formatted as year, month,
            // day, hour, minute and second with no separators.
            ackHeader.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            ackHeader.messageType = receivedHeader.messageType;
            // Both the message code and the structure become ACK on the reused message-type
            // object, and its original text is emptied.
            ackHeader.messageType.messageCode = new ID_DataType("ACK", false);
            ackHeader.messageType.messageStructure = new ID_DataType("ACK", false);
            ackHeader.messageType.originalDataTypeText = "";
            //set to recieved header's message control id
            ackHeader.messageControlId = receivedHeader.messageControlId;
            ackHeader.processingId = receivedHeader.processingId;
            // The reply always states version 2.7, whatever version the received header carried.
            ackHeader.versionId = new VID_DataType("2.7", false);

            // The acceptance code AA is fixed. The received control ID is placed in the MSA and in
            // the header, so both point back to the original message.
            messageAcknowledgement.acknowledgmentCode = new ID_DataType("AA", false);
            messageAcknowledgement.messageControlId = receivedHeader.messageControlId;

            acknowledgment.messageHeader = ackHeader;
            acknowledgment.messageAcknowledgment = messageAcknowledgement;


            return acknowledgment;
        }
    }
}
