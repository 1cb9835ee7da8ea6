/*
 * Parses an HL7 message with the OMI O23 layout into a few header-level segments and one patient
 * structure, writes them back as text, and builds an acknowledgment. Parser reads optional SFT,
 * UAC and NTE segments in order and then passes every following segment the patient structure
 * accepts into that structure. MessageToString writes the same fields in the same order. BuildACK
 * uses only the stored header, not the parsed body.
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
    public class OMI_O23_Message : Message
    {
        private                    SFT_Segment[]                  _software;
        private                    UAC_Segment                    _userAuthenticationCredential;
        private                    NTE_Segment[]                  _notesAndCommentsForHeader;
        /// <summary>
        /// A single structure, not an array. Every accepted segment after the header notes goes
        /// into this one instance.
        /// </summary>
        private OMI_O23_PATIENT_Structure _patient1;

        public SFT_Segment[] software
        {
            get { return this._software; }
            set { this._software = value; }
        }
        public UAC_Segment userAuthenticationCredential
        {
            get { return this._userAuthenticationCredential; }
            set { this._userAuthenticationCredential = value; }
        }
        public NTE_Segment[] notesAndCommentsForHeader
        {
            get { return this._notesAndCommentsForHeader; }
            set { this._notesAndCommentsForHeader = value; }
        }
        public OMI_O23_PATIENT_Structure patient1
        {
            get { return this._patient1; }
            set { this._patient1 = value; }
        }
        
        public OMI_O23_Message()
        {
        }
        
        public OMI_O23_Message(string message)
        {
            // Splitting on both CR and LF turns a CRLF line ending into an empty entry, which
            // MessageParser drops. The parser takes the first three characters of each entry, so a
            // short line throws there.
            MessageParser(message.Split('\r', '\n'));
        }

        /// <summary>
        /// Each entry must hold one segment. Index 0 is not read as a body segment.
        /// </summary>
        public OMI_O23_Message(string[] message)
        {
            MessageParser(message);
        }
        
        /// <summary>
        /// Index 0 holds the header segment, so parsing starts at 1. The segments must come in the
        /// order listed above; a segment that is out of order ends the parse, and it and everything
        /// after it are ignored without an error. A message with only a header reads nothing.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
             // The cursor is shared by every step below, and each step only looks at the code
             // under it.
             int    activeSegment     = 1;
             // With only a header the empty string matches nothing, and Parser only sets the two
             // arrays, both empty.
             string nextSegment       = activeSegment < segments.Length ? segments[activeSegment].Substring(0, 3) : "";

            List<SFT_Segment>   tempsoftware                    = new List<SFT_Segment>();

            if (nextSegment == "SFT")
            {
                while (nextSegment == "SFT")
                {
                    tempsoftware.Add(new SFT_Segment(segments[activeSegment++], fieldSeperator, encodingChars));
                    nextSegment = activeSegment<segments.Length ? segments[activeSegment].Substring(0, 3) : "";
                }
            }
            if (nextSegment == "UAC")
            {
                userAuthenticationCredential = new UAC_Segment(segments[activeSegment++], fieldSeperator, encodingChars);
                nextSegment = activeSegment<segments.Length ? segments[activeSegment].Substring(0, 3) : "";
            }
            List<NTE_Segment>   tempnotesAndCommentsForHeader   = new List<NTE_Segment>();

            if (nextSegment == "NTE")
            {
                while (nextSegment == "NTE")
                {
                    tempnotesAndCommentsForHeader.Add(new NTE_Segment(segments[activeSegment++], fieldSeperator, encodingChars));
                    nextSegment = activeSegment<segments.Length ? segments[activeSegment].Substring(0, 3) : "";
                }
            }
            // Unlike the grouped runs elsewhere, this run is never split at a start segment.
            // Example: if the structure accepts the codes of three consecutive segments, all three
            // go into one patient structure.
            if (OMI_O23_PATIENT_Structure.Contains(nextSegment))
            {
                List<string>                temppatient1          = new List<string>();

                while (OMI_O23_PATIENT_Structure.Contains(nextSegment))
                {
                    temppatient1.Add(segments[activeSegment++]);
                    if ( activeSegment<segments.Length)
                    {
                        nextSegment = segments[activeSegment].Substring(0, 3);
                    }
                    else
                    {
                        // At the end of the array the empty code ends the loop, and the break
                        // keeps the cursor from indexing past the last entry.
                        nextSegment = "";
                        break;
                    }
                }
                // Built only when at least one segment matched, so patient1 stays null on a new
                // instance that has no patient segments.
                patient1 = new OMI_O23_PATIENT_Structure(temppatient1.ToArray(), fieldSeperator, encodingChars);
            }
            // Only the repeating fields are assigned here, always as arrays that may be empty. UAC
            // and the patient structure were set when they were read.
            this.software = tempsoftware.ToArray();
            this.notesAndCommentsForHeader = tempnotesAndCommentsForHeader.ToArray();
        }
        
        /// <summary>
        /// Each segment gets a leading '\r' and no trailing one. The patient structure is appended
        /// without an added separator, so its own text must carry one.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder outMessage        = new StringBuilder();
            StringBuilder outSegment        = new StringBuilder();
            char          segmentSeperator  = '\r';

            if (software != null && software.Count() != 0)
            {
                foreach (SFT_Segment          seg in software)
                {
                    outSegment.Append(segmentSeperator);
                    outSegment.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                outMessage.Append(outSegment);
                outSegment = new StringBuilder();
            }

            if (userAuthenticationCredential != null)
            {
                outMessage.Append(segmentSeperator + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            }

            if (notesAndCommentsForHeader != null && notesAndCommentsForHeader.Count() != 0)
            {
                foreach (NTE_Segment          seg in notesAndCommentsForHeader)
                {
                    outSegment.Append(segmentSeperator);
                    outSegment.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                outMessage.Append(outSegment);
                outSegment = new StringBuilder();
            }

            if (patient1 != null)
            {
                outMessage.Append(patient1.ToString(fieldSeperator, encodingChars));
            }
            return outMessage.ToString();
        }
        
        /// <summary>
        /// The acknowledgment code is constant, so the reply is the same kind of acknowledgment
        /// whatever the body held.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message result = new ACK_Message();

            // Rebuilds a header from its original text. Sending and receiving application and
            // facility are swapped below so the reply returns to the sender.
            MSH_Segment messageHeaderSeg      = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment MessageHeaderSegment  = new MSH_Segment();
            MSA_Segment MessageAckgement      = new MSA_Segment();

            MessageHeaderSegment.fieldSeparator = messageHeaderSeg.fieldSeparator;
            MessageHeaderSegment.encodingCharacters = messageHeaderSeg.encodingCharacters;
            MessageHeaderSegment.sendingApplication = messageHeaderSeg.receivingApplication;
            MessageHeaderSegment.receivingApplication = messageHeaderSeg.sendingApplication;
            MessageHeaderSegment.sendingFacility = messageHeaderSeg.receivingFacility;
            MessageHeaderSegment.receivingFacility = messageHeaderSeg.sendingFacility;
            MessageHeaderSegment.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            // The reply shares this messageType object with the rebuilt header, so the lines after
            // it also change that copy. This.messageHeader is not changed.
            MessageHeaderSegment.messageType = messageHeaderSeg.messageType;
            MessageHeaderSegment.messageType.messageCode = new ID_DataType("ACK", false);
            MessageHeaderSegment.messageType.messageStructure = new ID_DataType("ACK", false);
            MessageHeaderSegment.messageType.originalDataTypeText = "";
            MessageHeaderSegment.messageControlId = messageHeaderSeg.messageControlId;
            MessageHeaderSegment.processingId = messageHeaderSeg.processingId;
            // The version is fixed, and the control ID is echoed in both the header and MSA.
            MessageHeaderSegment.versionId = new VID_DataType("2.7", false);

            MessageAckgement.acknowledgmentCode = new ID_DataType("AA", false);
            MessageAckgement.messageControlId = messageHeaderSeg.messageControlId;

            result.messageHeader = MessageHeaderSegment;
            result.messageAcknowledgment = MessageAckgement;

            return result;
        }
    }
}
