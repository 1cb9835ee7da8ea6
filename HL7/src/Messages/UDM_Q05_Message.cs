/*
 * Parses and serializes the body of a UDM_Q05 message and builds an accepting acknowledgement for
 * it. Parser advances one cursor past the header through any SFT, then an optional UAC, URD and
 * URS, then any DSP, then DSC, and stops reading at the first segment out of that sequence.
 * MessageToString emits the same properties in that order with a carriage return before each.
 * BuildACK derives a reply header from the stored header's original text, swaps sender and
 * receiver, and pairs it with an AA acknowledgment segment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.DataTypes;

namespace HL7.Messages
{
    public class UDM_Q05_Message : Message
    {
        /// SFT - Segment - 00016
        public SFT_Segment[] softwareSegment { get; set; }
        /// UAC - Segment - 00019
        public UAC_Segment userAuthenticationCredential { get; set; }
        /// URD - Segment - 00024
        public URD_Segment resultsUpdateDefinition { get; set; }
        /// URS - Segment - 00028
        public URS_Segment resultsUpdateSelectionCriteria { get; set; }
        /// DSP - Segment - 00029
        public DSP_Segment[] displayData { get; set; }
        /// DSC - Segment - 00033
        public DSC_Segment continuationPointer { get; set; }

        /// <summary>
        /// Construct empty Version HL7 UDM_Q05 message
        /// </summary>
        public UDM_Q05_Message() : base() { }

        /// <summary>
        /// Construct and parse from a HL7 UDM_Q05 message string
        /// </summary>
        public UDM_Q05_Message(string message) : base() { this.MessageParser(message.Split(new char[] { '\r', '\n' })); }

        /// <summary>
        /// Construct and parse from a string array containg HL7 UDM_Q05 segments
        /// </summary>
        public UDM_Q05_Message(string[] message) : base() { this.MessageParser(message); }

        /// <summary>
        /// Presence is not checked anywhere: without URD, resultsUpdateDefinition stays null, and
        /// without DSP, displayData is an empty array. Trace for header, URD, DSP, DSP, DSC: the
        /// SFT loop and UAC are skipped, URD is taken, URS is skipped, both DSP are added, DSC is
        /// taken, and the cursor reaches the end.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Index 0 is the header. Each segment that is read needs at least three characters, or
            // Substring throws.
            int i = 1; //1 for skipping the message header segment!!!
            // An empty string past the last segment makes every remaining test fail, so a body
            // that ends early simply leaves later properties unset.
            string curSeg = i < segments.Length ? segments[i].Substring(0, 3) : "";
            // Only SFT and DSP repeat, so only they need lists; the other four properties are
            // single references.
            List<SFT_Segment> softwareSegment__list = new List<SFT_Segment>();
            List<DSP_Segment> displayData__list = new List<DSP_Segment>();
        
            while (curSeg == "SFT") { //Software segment - Table 0105
                softwareSegment__list.Add(new SFT_Segment(segments[i++], fieldSeperator, encodingChars));
                curSeg = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            if (curSeg == "UAC") { //User authentication credential segment - Optional
                userAuthenticationCredential = new UAC_Segment(segments[i++], fieldSeperator, encodingChars);
                curSeg = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            // Order decides what is read. For header, DSP, URD the URD test fails, the DSP is
            // picked up further down, and the URD after it is never reached.
            if (curSeg == "URD") { //Results/update definition segment - Required
                resultsUpdateDefinition = new URD_Segment(segments[i++], fieldSeperator, encodingChars);
                curSeg = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            // The condition in the trailing note is not tested; any URS in this position is taken.
            if (curSeg == "URS") { //Can appear only if QSC-3-quantity limited request = CH (characters) or LI (lines) - Optional
                resultsUpdateSelectionCriteria = new URS_Segment(segments[i++], fieldSeperator, encodingChars);
                curSeg = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            // Every consecutive DSP is added, and the loop ends at the first line of another type
            // or at the end of the array.
            while (curSeg == "DSP") { //Display Data segment - Required - Repeatable
                displayData__list.Add(new DSP_Segment(segments[i++], fieldSeperator, encodingChars));
                curSeg = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            // At most one DSC is read, and any segment after it is left unparsed.
            if (curSeg == "DSC") { // Continuation Pointer segment - Optional
                continuationPointer = new DSC_Segment(segments[i++], fieldSeperator, encodingChars);
                curSeg = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            // The arrays are created after all the checks, so a parsed message never has null
            // repeating properties.
            this.softwareSegment = softwareSegment__list.ToArray();
            this.displayData = displayData__list.ToArray();

        }

        /// <summary>
        /// Repeating groups pass through strFt and are flushed together, while single segments are
        /// appended directly; when any segment is set the result begins with '\r' and never ends
        /// with one.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder strFt = new StringBuilder();
            char segDelimiter = '\r';

            if (softwareSegment != null && softwareSegment.Count() != 0) { foreach (SFT_Segment sft in softwareSegment) { strFt.Append(segDelimiter); strFt.Append(sft.ToString(fieldSeperator, encodingChars)); } sb.Append(strFt); strFt = new StringBuilder(); }
            if (userAuthenticationCredential != null) {sb.Append(segDelimiter + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));}
            if (resultsUpdateDefinition != null){sb.Append(segDelimiter + resultsUpdateDefinition.ToString(fieldSeperator, encodingChars));}
            if (resultsUpdateSelectionCriteria != null){ sb.Append(segDelimiter + resultsUpdateSelectionCriteria.ToString(fieldSeperator, encodingChars));}
            // The DSP block sits between URS and DSC, mirroring the parse order, so a parsed
            // message serializes back in the same sequence.
            if (displayData != null && displayData.Count() != 0) { foreach (DSP_Segment dsp in displayData) { strFt.Append(segDelimiter); strFt.Append(dsp.ToString(fieldSeperator, encodingChars)); } sb.Append(strFt); strFt = new StringBuilder(); }
            if (continuationPointer != null){sb.Append(segDelimiter + continuationPointer.ToString(fieldSeperator, encodingChars));}

            return sb.ToString();
        }

        #region Acknowledgement
        /// <summary>
        /// Each call returns a fresh ACK with code AA, and nothing in the message body changes the
        /// reply.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message ack = new ACK_Message();
            //Get processing instructions from originating message 
            MSH_Segment messageHeader = new MSH_Segment(this.messageHeader.originalSegmentText);

            // The reply header starts empty, and only the fields copied or set below are filled.
            MSH_Segment newMessageHeader = new MSH_Segment();
            MSA_Segment ackSegment = new MSA_Segment();

            //Copy info to newly constructed messageheader
            newMessageHeader.fieldSeparator = messageHeader.fieldSeparator;
            newMessageHeader.encodingCharacters = messageHeader.encodingCharacters;
            // Application and facility roles are reversed so that the acknowledgement is addressed
            // back to the original sender.
            newMessageHeader.sendingApplication = messageHeader.receivingApplication;
            newMessageHeader.receivingApplication = messageHeader.sendingApplication;
            newMessageHeader.sendingFacility = messageHeader.receivingFacility;
            newMessageHeader.receivingFacility = messageHeader.sendingFacility;
            // The timestamp is the current local time in fourteen digits, from the year down to
            // the second.
            newMessageHeader.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
            // Because this shares the messageType object with the reparsed header, the ACK code
            // and structure written next land on that same object.
            newMessageHeader.messageType = messageHeader.messageType;
            newMessageHeader.messageType.messageCode = new ID_DataType("ACK");
            newMessageHeader.messageType.messageStructure = new ID_DataType("ACK");
            newMessageHeader.messageType.originalDataTypeText = "";
            newMessageHeader.messageControlId = messageHeader.messageControlId;
            newMessageHeader.processingId = messageHeader.processingId;
            // The version is hard-set to 2.7 regardless of what the incoming header carried.
            newMessageHeader.versionId = new VID_DataType("2.7");

            //Build an Application Acknowledgement
            ackSegment.acknowledgmentCode = new ID_DataType("AA");
            // The MSA control id matches the one copied into the reply header.
            ackSegment.messageControlId = messageHeader.messageControlId;

            //Construct the acknowledgement
            ack.messageHeader = newMessageHeader;
            ack.messageAcknowledgment = ackSegment;

            //Return the acknoledgement
            return ack;
        }
        #endregion
    }
}
