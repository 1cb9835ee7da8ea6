/*
 * Holds a message with leading SFT, UAC and MSA segments, repeating provider groups, then NTE
 * lines, DSP lines and an optional closing DSC. It converts raw segment lines into typed objects
 * and back. The constructors pass the lines to the inherited MessageParser. The Parser override
 * reads them once, in a fixed order; MessageToString writes the parts in that same order. BuildACK
 * answers with an AA reply built from a fresh parse of the stored header text. The properties are
 * plain wrappers over the private fields.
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
    public class RPL_I02_Message : Message
    {
        //Message Segments/Structures
        private SFT_Segment[] _softwareSegment;
        private UAC_Segment _userAuthenticationCredential;
        private MSA_Segment _messageAcknowledgment;
        private NTE_Segment[] _notesAndComments;
        /// <summary>
        /// Display lines in the order they appeared. After Parser runs, this array is empty rather
        /// than null.
        /// </summary>
        private DSP_Segment[] _displayData;
        /// <summary>
        /// Set only when a DSC line follows the display lines; otherwise it stays null.
        /// </summary>
        private DSC_Segment _continuationPointer;
        /// <summary>
        /// One element per provider group as split by Parser at each start type.
        /// </summary>
        private RPL_I02_PROVIDER_Structure[] _provider;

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

        public NTE_Segment[] notesAndComments
        {
            get { return _notesAndComments; }
            set { _notesAndComments = value; }
        }

        public DSP_Segment[] displayData
        {
            get { return _displayData; }
            set { _displayData = value; }
        }

        public DSC_Segment continuationPointer
        {
            get { return _continuationPointer; }
            set { _continuationPointer = value; }
        }

        public RPL_I02_PROVIDER_Structure[] provider
        {
            get { return _provider; }
            set { _provider = value; }
        }



        public RPL_I02_Message()
        {
        }
        public RPL_I02_Message(string message)
            //the raw message is split into segments by carriage 
            //return and new line characters
        {
            // Splitting on '\r' and on '\n' lets either line ending give one array entry per
            // segment.
            MessageParser(message.Split(new char[] { '\r', '\n' }));
        }
        public RPL_I02_Message(string[] message)
        {
            // Parser begins at element 1, so element 0 is not read by it.
            MessageParser(message);
        }
        protected override void Parser(string[] segments,
        char fieldSeperator, char[] encodingChars)
        {
            int segmentIndex = 1;
            // Assumes that every line read has three or more characters; a shorter line throws
            // here or in the later Substring calls.
            string currentSegmentType = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            List<SFT_Segment> tempSoftwareSegment = new List<SFT_Segment>();
            List<NTE_Segment> tempNotesAndComments = new List<NTE_Segment>();
            List<DSP_Segment> tempDisplayData = new List<DSP_Segment>();
            List<RPL_I02_PROVIDER_Structure> tempProvider = new List<RPL_I02_PROVIDER_Structure>();

            // Zero or more SFT lines come first. When the array runs out, the type is set to the
            // empty string and no later step matches.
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
            // Only one MSA is consumed, and only after any SFT and UAC lines.
            if (currentSegmentType == "MSA")
            {
                messageAcknowledgment = new MSA_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
                currentSegmentType = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            }
            if (RPL_I02_PROVIDER_Structure.Contains(currentSegmentType))
            {
                List<string> tempSegments = new List<string>();
                while (RPL_I02_PROVIDER_Structure.Contains(currentSegmentType))
                {
                    // A new group begins at each start type once lines are gathered. For example,
                    // types start, A, start yield [start, A] and then a second group opened by the
                    // next start. A start arriving with nothing gathered only opens the first
                    // group.
                    if (RPL_I02_PROVIDER_Structure.StartOfStructure(currentSegmentType) &&
                    tempSegments.Count > 0)
                    {
                        tempProvider.Add(new RPL_I02_PROVIDER_Structure(tempSegments.ToArray(), fieldSeperator, encodingChars));
                        tempSegments = new List<string>();
                    }
                    // The line is taken before the next type is read; at the end of the array the
                    // loop breaks with an empty type.
                    tempSegments.Add(segments[segmentIndex++]);
                    if (segmentIndex < segments.Length)
                    { currentSegmentType = segments[segmentIndex].Substring(0, 3); }
                    else
                    { currentSegmentType = ""; break; }
                }
                // Flushes the last group, which always holds one line or more because the outer
                // check let the loop run at least once.
                tempProvider.Add(new RPL_I02_PROVIDER_Structure(tempSegments.ToArray(), fieldSeperator, encodingChars));
            }
            // If the provider structure reports NTE as one of its types, the loop above takes
            // these lines and this step does not match them.
            while (currentSegmentType == "NTE")
            {
                tempNotesAndComments.Add(new NTE_Segment(segments[segmentIndex++], fieldSeperator, encodingChars));
                currentSegmentType = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            }
            // DSP lines are accepted only after the NTE lines. A DSP placed before an NTE means
            // that NTE is not read.
            while (currentSegmentType == "DSP")
            {
                tempDisplayData.Add(new DSP_Segment(segments[segmentIndex++], fieldSeperator, encodingChars));
                currentSegmentType = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            }
            // DSC is the last step; no line after it is read by this method.
            if (currentSegmentType == "DSC")
            {
                continuationPointer = new DSC_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
                currentSegmentType = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            }

            // All four arrays are assigned, so they are empty rather than null after Parser. UAC,
            // MSA and DSC stay unset when absent.
            softwareSegment = tempSoftwareSegment.ToArray();
            notesAndComments = tempNotesAndComments.ToArray();
            displayData = tempDisplayData.ToArray();
            provider = tempProvider.ToArray();
        }
        /// <summary>
        /// Writes the parts in parse order. Each single segment and each array element gets a
        /// leading '\r', so the text begins with a separator and ends without one. Provider
        /// structures are appended with no '\r', so they must supply their own separators.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder msg = new StringBuilder();
            StringBuilder tempBuilder = new StringBuilder();
            char endSegment = '\r';

            // Null and empty arrays both skip the block.
            if (softwareSegment != null && softwareSegment.Count() != 0)
            {
                foreach (var item in softwareSegment)
                {
                    tempBuilder.Append(endSegment);
                    tempBuilder.Append(item.ToString(fieldSeperator, encodingChars));
                }
                msg.Append(tempBuilder);
                // Replacing the builder after each block stops the next block from writing the SFT
                // text again.
                tempBuilder = new StringBuilder();
            }

            if (userAuthenticationCredential != null)
            {
                msg.Append(endSegment + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            }

            if (messageAcknowledgment != null)
            {
                msg.Append(endSegment + messageAcknowledgment.ToString(fieldSeperator, encodingChars));
            }

            if (provider != null && provider.Count() != 0)
            {
                foreach (var item in provider)
                {
                    // Appended directly; no '\r' is placed before each provider structure.
                    tempBuilder.Append(item.ToString(fieldSeperator, encodingChars));
                }
                msg.Append(tempBuilder);
                tempBuilder = new StringBuilder();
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

            if (displayData != null && displayData.Count() != 0)
            {
                foreach (var item in displayData)
                {
                    // Each display line gets its own '\r', so three DSP entries produce three
                    // separators.
                    tempBuilder.Append(endSegment);
                    tempBuilder.Append(item.ToString(fieldSeperator, encodingChars));
                }
                msg.Append(tempBuilder);
                tempBuilder = new StringBuilder();
            }

            if (continuationPointer != null)
            {
                // The DSC is written last, matching the last step in Parser.
                msg.Append(endSegment + continuationPointer.ToString(fieldSeperator, encodingChars));
            }

            return msg.ToString();
        }
        /// <summary>
        /// Builds the reply from a new parse of messageHeader.originalSegmentText, so messageHeader
        /// must already be set. The message-type edits below change that copy and not this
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
            // Applications and facilities are swapped so the reply goes back to the sender of the
            // received message.
            ackHeader.sendingApplication = receivedHeader.receivingApplication;
            ackHeader.receivingApplication = receivedHeader.sendingApplication;
            ackHeader.sendingFacility = receivedHeader.receivingFacility;
            ackHeader.receivingFacility = receivedHeader.sendingFacility;
            // Local clock time written as fourteen digits: four for the year, then two each for
            // month, day, hour, minute and second.
            ackHeader.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            // The received message-type object is reused; its code and structure are both set to
            // ACK and its original text is emptied.
            ackHeader.messageType = receivedHeader.messageType;
            ackHeader.messageType.messageCode = new ID_DataType("ACK", false);
            ackHeader.messageType.messageStructure = new ID_DataType("ACK", false);
            ackHeader.messageType.originalDataTypeText = "";
            //set to recieved header's message control id
            ackHeader.messageControlId = receivedHeader.messageControlId;
            ackHeader.processingId = receivedHeader.processingId;
            // The version stays fixed at 2.7 regardless of the received header.
            ackHeader.versionId = new VID_DataType("2.7", false);

            // The code AA is fixed and does not depend on what was parsed. The MSA carries the
            // received control ID so the reply can be matched to the message it answers.
            messageAcknowledgement.acknowledgmentCode = new ID_DataType("AA", false);
            messageAcknowledgement.messageControlId = receivedHeader.messageControlId;

            acknowledgment.messageHeader = ackHeader;
            acknowledgment.messageAcknowledgment = messageAcknowledgement;


            return acknowledgment;
        }
    }
}
