/*
 * Holds a message made of leading SFT lines, an optional UAC, repeating patient result groups and
 * an optional closing DSC. It converts raw segment lines into typed objects and back. The
 * constructors pass the lines to the inherited MessageParser. The Parser override reads the lines
 * once, in a fixed order, and fills the properties; MessageToString writes those properties out in
 * the same order. BuildACK answers the message with an AA acknowledgment built from a fresh parse
 * of the stored header text. The properties are plain wrappers over the private fields, so a
 * caller can replace any part before the message is written.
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
    public class ORU_R01_Message : Message
    {
        //Message Segments/Structures
        private SFT_Segment[] _softwareSegment;
        private UAC_Segment _userAuthenticationCredential;
        private DSC_Segment _continuationPointer;
        /// <summary>
        /// Each element is one patient result group as split by Parser. After Parser runs, this
        /// array is empty rather than null when no group matched.
        /// </summary>
        private ORU_R01_PATIENT_RESULT_Structure[] _patientResult1;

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

        public DSC_Segment continuationPointer
        {
            get { return _continuationPointer; }
            set { _continuationPointer = value; }
        }

        public ORU_R01_PATIENT_RESULT_Structure[] patientResult1
        {
            get { return _patientResult1; }
            set { _patientResult1 = value; }
        }



        public ORU_R01_Message()
        {
        }
        public ORU_R01_Message(string message)
            //the raw message is split into segments by carriage 
            //return and new line characters
        {
            // Splitting on either character gives one entry per segment whether lines are
            // separated by '\r' alone or by '\n' alone.
            MessageParser(message.Split(new char[] { '\r', '\n' }));
        }
        /// <summary>
        /// Expects one segment per element; Parser starts reading at element 1, so element 0 is
        /// never read by it.
        /// </summary>
        public ORU_R01_Message(string[] message)
        {
            MessageParser(message);
        }
        protected override void Parser(string[] segments,
        char fieldSeperator, char[] encodingChars)
        {
            // Every step below reads the next line's type from its first three characters. It
            // consumes the line only when that type fits the part expected at this point in the
            // order.
            int segmentIndex = 1;
            // Needs every line read to have at least three characters.
            string currentSegmentType = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            // Repeating parts are collected in lists and turned into arrays at the end, so each
            // array property is set once with its full content.
            List<SFT_Segment> tempSoftwareSegment = new List<SFT_Segment>();
            List<ORU_R01_PATIENT_RESULT_Structure> tempPatientResult1 = new List<ORU_R01_PATIENT_RESULT_Structure>();

            // Any number of SFT lines, including none, may lead the body. Past the last element
            // the type becomes the empty string, which matches no later step.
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
            // This check guarantees that the loop below runs at least once, so the final flush
            // never builds a structure from an empty list.
            if (ORU_R01_PATIENT_RESULT_Structure.Contains(currentSegmentType))
            {
                List<string> tempSegments = new List<string>();
                while (ORU_R01_PATIENT_RESULT_Structure.Contains(currentSegmentType))
                {
                    // A start segment after lines already gathered closes the current patient
                    // result and begins a new one; an order start (ORC or OBR) does so only once
                    // an order's OBR is gathered, so it stays with the patient group or the ORC
                    // before it.
                    if (ORU_R01_PATIENT_RESULT_Structure.StartOfStructure(currentSegmentType) &&
                    tempSegments.Count > 0 && (ORU_R01_PATIENT_RESULT_PATIENT_Structure.StartOfStructure(currentSegmentType) ||
                    tempSegments.Exists(s => s.StartsWith("OBR"))))
                    {
                        // Worked case: if lines of types PID, OBR and OBX have been gathered, a
                        // start type arriving next closes them into one structure even when it
                        // begins no patient group, because an OBR line is present. If only PID and
                        // ORC are gathered, such a start type joins them instead.
                        tempPatientResult1.Add(new ORU_R01_PATIENT_RESULT_Structure(tempSegments.ToArray(), fieldSeperator, encodingChars));
                        tempSegments = new List<string>();
                    }
                    // The line is consumed before the next type is read. When the array runs out,
                    // the loop breaks with an empty type, so the DSC check below cannot match.
                    tempSegments.Add(segments[segmentIndex++]);
                    if (segmentIndex < segments.Length)
                    { currentSegmentType = segments[segmentIndex].Substring(0, 3); }
                    else
                    { currentSegmentType = ""; break; }
                }
                // Flushes the last group, whether the loop ended on a type the structure does not
                // contain or at the end of the array.
                tempPatientResult1.Add(new ORU_R01_PATIENT_RESULT_Structure(tempSegments.ToArray(), fieldSeperator, encodingChars));
            }
            if (currentSegmentType == "DSC")
            {
                continuationPointer = new DSC_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
                currentSegmentType = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            }

            // Both arrays are assigned even when nothing matched. UAC and DSC are only set when
            // present. Any line from the first type that fits no step onward is left unread, with
            // no error raised.
            softwareSegment = tempSoftwareSegment.ToArray();
            patientResult1 = tempPatientResult1.ToArray();
        }
        /// <summary>
        /// Rebuilds the body text. Each single segment is written with a leading '\r', so the
        /// result begins with a separator and has none at the end. For example, one SFT and one DSC
        /// give '\r', the SFT text, '\r', the DSC text.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder msg = new StringBuilder();
            StringBuilder tempBuilder = new StringBuilder();
            char endSegment = '\r';

            // A null array and an empty array both skip this block. A message made with the
            // parameterless constructor therefore writes nothing here until the property is set.
            if (softwareSegment != null && softwareSegment.Count() != 0)
            {
                foreach (var item in softwareSegment)
                {
                    tempBuilder.Append(endSegment);
                    tempBuilder.Append(item.ToString(fieldSeperator, encodingChars));
                }
                msg.Append(tempBuilder);
                // The builder is replaced after each block; if it were kept, the next block would
                // append the SFT text a second time.
                tempBuilder = new StringBuilder();
            }

            if (userAuthenticationCredential != null)
            {
                msg.Append(endSegment + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            }

            if (patientResult1 != null && patientResult1.Count() != 0)
            {
                foreach (var item in patientResult1)
                {
                    // No '\r' is added before a group here, so any separator in front of it has to
                    // come from the structure's own ToString.
                    tempBuilder.Append(item.ToString(fieldSeperator, encodingChars));
                }
                msg.Append(tempBuilder);
                tempBuilder = new StringBuilder();
            }

            if (continuationPointer != null)
            {
                msg.Append(endSegment + continuationPointer.ToString(fieldSeperator, encodingChars));
            }

            return msg.ToString();
        }
        protected override ACK_Message BuildACK()
        {
            ACK_Message acknowledgment = new ACK_Message();
            // A new header is parsed from messageHeader.originalSegmentText, so messageHeader must
            // be set before this runs. The message-type edits below then change this copy and not
            // the message's own header.
            MSH_Segment receivedHeader = new MSH_Segment(messageHeader.originalSegmentText);
            MSH_Segment ackHeader = new MSH_Segment();
            MSA_Segment messageAcknowledgement = new MSA_Segment();
            ackHeader.fieldSeparator = receivedHeader.fieldSeparator;
            ackHeader.encodingCharacters = receivedHeader.encodingCharacters;
            // Application and facility are swapped both ways, so the reply names the original
            // sender as its receiver.
            ackHeader.sendingApplication = receivedHeader.receivingApplication;
            ackHeader.receivingApplication = receivedHeader.sendingApplication;
            ackHeader.sendingFacility = receivedHeader.receivingFacility;
            ackHeader.receivingFacility = receivedHeader.sendingFacility;
            // Current local time, written as fourteen digits from year down to seconds.
            ackHeader.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            // The received message-type object is reused with code and structure both set to ACK
            // and its original text cleared.
            ackHeader.messageType = receivedHeader.messageType;
            ackHeader.messageType.messageCode = new ID_DataType("ACK", false);
            ackHeader.messageType.messageStructure = new ID_DataType("ACK", false);
            ackHeader.messageType.originalDataTypeText = "";
            //set to recieved header's message control id
            ackHeader.messageControlId = receivedHeader.messageControlId;
            ackHeader.processingId = receivedHeader.processingId;
            // The version is fixed at 2.7 rather than copied from the received header.
            ackHeader.versionId = new VID_DataType("2.7", false);

            // AA is the HL7 application-accept code, and it is set without looking at the parsed
            // content. The MSA repeats the received control ID so the reply can be matched to the
            // message it answers.
            messageAcknowledgement.acknowledgmentCode = new ID_DataType("AA", false);
            messageAcknowledgement.messageControlId = receivedHeader.messageControlId;

            acknowledgment.messageHeader = ackHeader;
            acknowledgment.messageAcknowledgment = messageAcknowledgement;


            return acknowledgment;
        }
    }
}
