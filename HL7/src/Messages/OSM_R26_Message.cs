/*
 * Reads and writes a specimen shipment message. After MSH it holds zero or more SFT, an optional
 * UAC, then zero or more shipment groups. Parser moves an index along the segment array with a
 * three-character lookahead tag and consumes each part in that fixed order. A segment that does
 * not fit the next expected part ends reading, and it and all later segments are left unread.
 * MessageToString writes the parts back in the same order, and BuildACK answers with an accept
 * acknowledgment built from the original header.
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
    //                                        OSM_R26                                            //
    //                                      SPECIMEN SHIPMENT                                    //
    //--------------------------------------------------------------------v----------------------//
    public class OSM_R26_Message : Message
    {
        /// <summary>
        /// Null until Parser runs or a caller sets it. Parser always replaces it with an array,
        /// which is empty when no SFT follows MSH.
        /// </summary>
        SFT_Segment[]softwareSegmentField; public SFT_Segment[] softwareSegment { get { return softwareSegmentField; } set{softwareSegmentField=value;}}
        /// <summary>
        /// Parser assigns this only when a UAC is found, so it stays null, or keeps an earlier
        /// value, when none is present.
        /// </summary>
        UAC_Segment userAuthenticationCredentialField; public UAC_Segment userAuthenticationCredential { get { return userAuthenticationCredentialField; } set{userAuthenticationCredentialField=value;}}
        /// <summary>
        /// Holds one element per shipment group found by Parser, and is empty rather than null
        /// after parsing.
        /// </summary>
        OSM_R26_SHIPMENT_Structure[]shipmentField; public OSM_R26_SHIPMENT_Structure[] shipment1 { get { return shipmentField; } set{shipmentField=value;}}

        /// <summary>
        /// Leaves every part null, so a message can be filled in by setting properties before it is
        /// serialized.
        /// </summary>
        public OSM_R26_Message() { }
        /// <summary>
        /// Splitting on either character accepts segments ended by CR, LF or CRLF.
        /// </summary>
        public OSM_R26_Message(string message) { this.MessageParser(message.Split(new[] { '\r', '\n' })); }
        public OSM_R26_Message(string[] message) { MessageParser(message); }
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 1;
            // Index 0 is assumed to be MSH. Every later element must have at least three
            // characters; MessageParser first drops empty lines from CRLF splitting.
            string next = i < segments.Length ? segments[i].Substring(0, 3) : "";

            // SFT - Software
            List<SFT_Segment> mySoftwareSegmentList = new List<SFT_Segment>();
            // Repeats while the lookahead is SFT. After each segment the lookahead is refreshed,
            // or set to an empty string at the end of the array so that no later test matches.
            while (next == "SFT") { mySoftwareSegmentList.Add(new SFT_Segment(segments[i++], fieldSeperator, encodingChars)); next = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            // [UAC - User Authentication Credential
            if (next == "UAC") { this.userAuthenticationCredential = new UAC_Segment(segments[i++], fieldSeperator, encodingChars); next = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            // {SHIPMENT - shipment1 = OSM_R26_SHIPMENT_Structure
            List<OSM_R26_SHIPMENT_Structure> myshipment1 = new List<OSM_R26_SHIPMENT_Structure>();
            // Skipped when the next tag does not belong to a shipment group, so no empty structure
            // is created.
            if (OSM_R26_SHIPMENT_Structure.Contains(next))
            {
                List<string> myShipmentList = new List<string>();
                // Collects consecutive segments whose tags the shipment structure accepts. A tag
                // that starts a new group flushes the segments gathered so far as one structure.
                // For example, tags S, T, S, T, where S starts a group, give two structures of two
                // segments each.
                while (OSM_R26_SHIPMENT_Structure.Contains(next))
                {
                    // The count check keeps the first starting tag from flushing an empty list.
                    if (OSM_R26_SHIPMENT_Structure.StartOfStructure(next) && myShipmentList.Count > 0)
                    {
                        myshipment1.Add(new OSM_R26_SHIPMENT_Structure(myShipmentList.ToArray(), fieldSeperator, encodingChars)); myShipmentList = new List<string>();
                    }
                    myShipmentList.Add(segments[i++]);
                    // At the end of the array the loop exits, and the pending segments are still
                    // added below.
                    if (i < segments.Length) next = segments[i].Substring(0, 3); else { next = ""; break; }
                }
                // Flushes the last group, which the loop never adds itself.
                myshipment1.Add(new OSM_R26_SHIPMENT_Structure(myShipmentList.ToArray(), fieldSeperator, encodingChars));
            }

            // Assigned at the end, so neither array is null after parsing.
            this.softwareSegment=mySoftwareSegmentList.ToArray();
            this.shipment1=myshipment1.ToArray();
        }

        /// <summary>
        /// Returns only the segments after MSH. Each plain segment begins with a carriage return,
        /// so non-empty output starts with one. Structure text is appended as its own ToString
        /// returns it, and no terminator is added here.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder returnMessage = new StringBuilder();
            StringBuilder segmentBuilder = new StringBuilder();
            char endOfLine = HL7Constants.SEGMENT_TERMINATOR_CR;
            // A null array and an empty array both write nothing.
            if (this.softwareSegment!=null&&this.softwareSegment.Count() > 0) // SFT - Software
            {
                foreach (SFT_Segment mySFT_Segment in this.softwareSegment)
                {
                    segmentBuilder.Append(endOfLine);
                    segmentBuilder.Append(mySFT_Segment.ToString(fieldSeperator, encodingChars));
                }
                returnMessage.Append(segmentBuilder);
                segmentBuilder = new StringBuilder();
            }
            if (userAuthenticationCredential != null)
            { returnMessage.Append(endOfLine + userAuthenticationCredential.ToString(fieldSeperator, encodingChars)); } // [UAC - User Authentication Credential
            if (this.shipment1!=null&&this.shipment1.Count() > 0) // {SHIPMENT - shipment1 = OSM_R26_SHIPMENT_Structure
            {
                foreach (OSM_R26_SHIPMENT_Structure myOSM_R26_SHIPMENT_Structure in this.shipment1)
                {
                    segmentBuilder.Append(myOSM_R26_SHIPMENT_Structure.ToString(fieldSeperator, encodingChars));
                }
                returnMessage.Append(segmentBuilder);
                segmentBuilder = new StringBuilder();
            }

            return returnMessage.ToString();
        }

        /// <summary>
        /// Builds an accept acknowledgment that swaps sender and receiver and echoes the message
        /// control id.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message myACK_Message = new ACK_Message();
            // Reparses the header from its original text. The edits to messageType below change
            // the object held by this reparsed segment.
            MSH_Segment myMSH_Segment = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment myAckMSH_Segment = new MSH_Segment();
            MSA_Segment myAckMSA_Segment = new MSA_Segment();
            myAckMSH_Segment.fieldSeparator = myMSH_Segment.fieldSeparator;
            myAckMSH_Segment.encodingCharacters = myMSH_Segment.encodingCharacters;
            myAckMSH_Segment.sendingApplication = myMSH_Segment.receivingApplication;
            myAckMSH_Segment.receivingApplication = myMSH_Segment.sendingApplication;
            myAckMSH_Segment.sendingFacility = myMSH_Segment.receivingFacility;
            myAckMSH_Segment.receivingFacility = myMSH_Segment.sendingFacility;
            // Local time is formatted with 24-hour HH, so 2:05:09 PM gives a value ending in
            // 140509.
            myAckMSH_Segment.dateTimeOfMessage = new HL7.DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            myAckMSH_Segment.messageType = myMSH_Segment.messageType;
            // messageType is shared with myMSH_Segment rather than copied, so both code and
            // structure are set to ACK on that one object.
            myAckMSH_Segment.messageType.messageCode = new HL7.DataTypes.ID_DataType("ACK", false);
            myAckMSH_Segment.messageType.messageStructure = new HL7.DataTypes.ID_DataType("ACK", false);
            // Cleared so the raw text of the incoming type is not kept alongside the new codes.
            myAckMSH_Segment.messageType.originalDataTypeText = "";
            myAckMSH_Segment.messageControlId = myMSH_Segment.messageControlId;
            myAckMSH_Segment.processingId = myMSH_Segment.processingId;
            // The version is fixed at 2.7 whatever the incoming message declares.
            myAckMSH_Segment.versionId = new HL7.DataTypes.VID_DataType("2.7", false);
            // AA is written for every message; this method has no path that reports an error.
            myAckMSA_Segment.acknowledgmentCode = new HL7.DataTypes.ID_DataType("AA", false);
            // The incoming control id appears both in the ACK header and in MSA.
            myAckMSA_Segment.messageControlId = myMSH_Segment.messageControlId;

            myACK_Message.messageHeader = myAckMSH_Segment;
            myACK_Message.messageAcknowledgment = myAckMSA_Segment;
            return myACK_Message;
        }

    }
}
