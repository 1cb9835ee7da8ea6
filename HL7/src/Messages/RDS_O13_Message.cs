/*
 * Parses the body of an RDS^O13 message after its first entry into fixed groups in a fixed order:
 * repeated SFT segments, an optional UAC, repeated NTE segments, then a run of segments that
 * RDS_O13_PATIENT_Structure.Contains accepts, which is handed to that structure as raw text.
 * MessageToString writes the same groups back in the same order, each segment preceded by a
 * carriage return. BuildACK parses the stored header text again and builds an ACK reply addressed
 * back to the sender.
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
    public class RDS_O13_Message : Message
    {
        /// <summary>
        /// Filled by Parser with the SFT segments in order. After a parse this array and
        /// notesAndCommentsForHeader are empty arrays, not null, when no such segments appear,
        /// while the UAC and patient fields stay null.
        /// </summary>
        private SFT_Segment[] _software;
        private UAC_Segment _userAuthenticationCredential;
        private NTE_Segment[] _notesAndCommentsForHeader;
        /// <summary>
        /// Holds the whole run of patient-group segments as one structure. Parser builds it only
        /// when the segment after the header groups has a name that
        /// RDS_O13_PATIENT_Structure.Contains accepts.
        /// </summary>
        private RDS_O13_PATIENT_Structure _patient1;
        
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
        
        public RDS_O13_PATIENT_Structure patient1
        {
            get { return this._patient1; }
            set { this._patient1 = value; }
        }
        
        /// <summary>
        /// Leaves every group null; MessageToString skips null groups, so an empty instance
        /// serializes to an empty string.
        /// </summary>
        public RDS_O13_Message()
        {
        }
        
        /// <summary>
        /// Splits on either '\r' or '\n', so text with CR-only, LF-only or CRLF endings is cut into
        /// one entry per segment.
        /// </summary>
        public RDS_O13_Message(string message) :
            this()
        {
            RDS_O13_Message self = this;
            string text = message;
            char[] lineBreaks = new char[2];
            lineBreaks[0] = '\r';
            lineBreaks[1] = '\n';
            self.MessageParser(text.Split(lineBreaks));
        }
        
        /// <summary>
        /// Takes segments that are already split, one per entry, and passes them to MessageParser
        /// as they are.
        /// </summary>
        public RDS_O13_Message(string[] message)
        {
            this.MessageParser(message);
        }
        
        /// <summary>
        /// Reading starts at index 1, because index 0 is not read here. Every segment that is
        /// examined must be at least 3 characters long, or Substring throws. MessageParser drops
        /// the empty entries left by splitting "\r\n" before this method runs.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int count = 1;
            // If segments holds only one entry, the name is empty and no segment is read.
            string segment = count < segments.Length ? segments[count].Substring(0, 3) : "";
            List<SFT_Segment> softwareList = new List<SFT_Segment>();
            List<NTE_Segment> notesList = new List<NTE_Segment>();
            // Groups are read in a fixed order, and count advances only past segments a step
            // takes. A segment out of that order, such as an SFT after an NTE, stops reading, and
            // it and everything after it stay unread. Example: MSH, SFT, SFT, NTE, PID gives two
            // software entries, no UAC and one note, and PID then starts the patient group if
            // Contains accepts it.
            while ((segment == "SFT"))
            {
                softwareList.Add(new SFT_Segment(segments[count++], fieldSeperator, encodingChars));
                segment = ((count < segments.Length) ? segments[count].Substring(0, 3) : "");
            }
            if ((segment == "UAC"))
            {
                this.userAuthenticationCredential = new UAC_Segment(segments[count++], fieldSeperator, encodingChars);
                segment = ((count < segments.Length) ? segments[count].Substring(0, 3) : "");
            }
            while ((segment == "NTE"))
            {
                notesList.Add(new NTE_Segment(segments[count++], fieldSeperator, encodingChars));
                segment = ((count < segments.Length) ? segments[count].Substring(0, 3) : "");
            }
            // Collects every following segment while Contains accepts its three-letter name. The
            // raw texts go to the structure's constructor, which does the field parsing, and
            // nothing after this run is read.
            if (RDS_O13_PATIENT_Structure.Contains(segment))
            {
                List<string> patientSegments = new List<string>();
                while (RDS_O13_PATIENT_Structure.Contains(segment))
                {
                    patientSegments.Add(segments[count++]);
                    if ((count < segments.Length))
                    {
                        segment = segments[count].Substring(0, 3);
                    }
                    else
                    {
                        segment = "";
                        break;
                    }
                }
                this.patient1 = new RDS_O13_PATIENT_Structure(patientSegments.ToArray(), fieldSeperator, encodingChars);
            }
            this.software = softwareList.ToArray();
            this.notesAndCommentsForHeader = notesList.ToArray();
        }
        
        /// <summary>
        /// Null or empty groups are skipped, so the result starts with a separator and ends without
        /// one. The header segment is not written here, and no separator is added before the
        /// patient structure's own text.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder result = new StringBuilder();
            StringBuilder buffer = new StringBuilder();
            char segmentSeparator = '\r';
            if (((this.software != null) 
                        && (Enumerable.Count(this.software) != 0)))
            {
                foreach (SFT_Segment tempField in this.software)
                {
                    buffer.Append(segmentSeparator);
                    buffer.Append(tempField.ToString(fieldSeperator, encodingChars));
                }
                result.Append(buffer);
                buffer = new StringBuilder();
            }
            if ((this.userAuthenticationCredential != null))
            {
                result.Append((segmentSeparator + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars)));
            }
            if (((this.notesAndCommentsForHeader != null) 
                        && (Enumerable.Count(this.notesAndCommentsForHeader) != 0)))
            {
                foreach (NTE_Segment tempField in this.notesAndCommentsForHeader)
                {
                    buffer.Append(segmentSeparator);
                    buffer.Append(tempField.ToString(fieldSeperator, encodingChars));
                }
                result.Append(buffer);
                buffer = new StringBuilder();
            }
            if ((this.patient1 != null))
            {
                result.Append(this.patient1.ToString(fieldSeperator, encodingChars));
            }
            return result.ToString();
        }
        
        /// <summary>
        /// Parses the original header text again and copies it with application and facility
        /// swapped, so the reply goes back to the sender. The control ID is echoed in both MSH and
        /// MSA so the sender can match the reply, and the acknowledgment code is always AA.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            //local variables
            ACK_Message message = new ACK_Message();
            MSH_Segment oldheader = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment header = new MSH_Segment();
            MSA_Segment messageAcknowledgment = new MSA_Segment();
            header.fieldSeparator = oldheader.fieldSeparator;
            header.encodingCharacters = oldheader.encodingCharacters;
            header.sendingApplication = oldheader.receivingApplication;
            header.receivingApplication = oldheader.sendingApplication;
            header.sendingFacility = oldheader.receivingFacility;
            header.receivingFacility = oldheader.sendingFacility;
            // Current local time as 14 digits, from year through seconds, on a 24-hour clock.
            header.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            // The message type object taken from oldheader is edited in place: code and structure
            // both become ACK and its stored original text is cleared.
            header.messageType = oldheader.messageType;
            header.messageType.messageCode = new ID_DataType("ACK", false);
            header.messageType.messageStructure = new ID_DataType("ACK", false);
            header.messageType.originalDataTypeText = "";
            header.messageControlId = oldheader.messageControlId;
            header.processingId = oldheader.processingId;
            // The version is fixed at 2.7, whatever the incoming header says.
            header.versionId = new VID_DataType("2.7", false);
            messageAcknowledgment.acknowledgmentCode = new ID_DataType("AA", false);
            messageAcknowledgment.messageControlId = oldheader.messageControlId;
            message.messageHeader = header;
            message.messageAcknowledgment = messageAcknowledgment;
            return message;
        }
    }
}
