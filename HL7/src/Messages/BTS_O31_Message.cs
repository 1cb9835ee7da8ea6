/*
 * Reads and writes a message made of software segments, an optional user authentication
 * credential, header notes and a patient group, and builds its acknowledgment. Parser walks the
 * segment lines in fixed order from index 1. It reads each line's three-letter name to choose the
 * part it feeds, and stops at the first name no remaining part accepts. MessageToString writes the
 * parts back in the same order. BuildACK derives an accept reply from the received header's
 * original text.
 */
using HL7.Segments;
using HL7.Structures;
using HL7.DataTypes;
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
namespace HL7.Messages {
    public class BTS_O31_Message: Message {
        public SFT_Segment[] software {
            get;
            set;
        }
        public UAC_Segment userAuthenticationCredential {
            get;
            set;
        }
        public NTE_Segment[] notesAndCommentsForHeader {
            get;
            set;
        }
        public BTS_O31_PATIENT_Structure patient {
            get;
            set;
        }
        public BTS_O31_Message() : base() {
        }
        /// <summary>
        /// Splitting on both carriage return and line feed lets either ending separate segments.
        /// </summary>
        public BTS_O31_Message(string message): this() {
            MessageParser(message.Split(new char[]{
                '\r',
                '\n'
            }));
        }
        public BTS_O31_Message(string[] message): this() {
            MessageParser(message);
        }
        /// <summary>
        /// Index 0 is skipped here. Segments must come in the order SFT, UAC, NTE, patient group,
        /// and a line out of that order ends parsing, so later parts stay unset.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
            int i = 1;
            // name holds the next line's three-letter code, or an empty string once the lines run
            // out, which no SFT, UAC or NTE check matches.
            string name = i < segments.Length ? segments[i].Substring(0, 3) : "";
            List<SFT_Segment> sFTs = new List<SFT_Segment>();
            List<NTE_Segment> NTEs = new List<NTE_Segment>();
            while (name == "SFT") {
                sFTs.Add(new SFT_Segment(segments[i++], fieldSeperator, encodingChars));
                name = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            if (name == "UAC") {
                userAuthenticationCredential = new UAC_Segment(segments[i++], fieldSeperator, encodingChars);
                name = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            while (name == "NTE") {
                NTEs.Add(new NTE_Segment(segments[i++], fieldSeperator, encodingChars));
                name = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            // Consecutive lines the patient structure accepts are gathered and passed to it as one
            // block, so the group is built only if at least one such line follows.
            if (BTS_O31_PATIENT_Structure.Contains(name)) {
                List<string> lines = new List<string>();
                while (BTS_O31_PATIENT_Structure.Contains(name)) {
                    lines.Add(segments[i++]);
                    if (i < segments.Length)
                        name = segments[i].Substring(0, 3);
                    else {
                        name = "";
                        break;
                    }
                }
                patient = new BTS_O31_PATIENT_Structure(lines.ToArray(), fieldSeperator, encodingChars);
            }
            // Both lists become arrays even when empty, so after parsing these two properties are
            // never null.
            software = sFTs.ToArray();
            notesAndCommentsForHeader = NTEs.ToArray();
        }
        protected override string MessageToString(char fieldSeperator, char[] encodingChars) {
            StringBuilder message = new StringBuilder();
            StringBuilder temp = new StringBuilder();
            // Each segment written directly here is prefixed with the carriage return rather than
            // followed by it.
            char segTerm = '\r';
            // Null and empty arrays are both skipped and write nothing.
            if (software != null && software.Count() != 0) {
                foreach (var item in software) {
                    temp.Append(segTerm);
                    temp.Append(item.ToString(fieldSeperator, encodingChars));
                }
                message.Append(temp);
                temp = new StringBuilder();
            }
            if (userAuthenticationCredential != null)
                message.Append(segTerm + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            if (notesAndCommentsForHeader != null && notesAndCommentsForHeader.Count() != 0) {
                foreach (var item in notesAndCommentsForHeader) {
                    temp.Append(segTerm);
                    temp.Append(item.ToString(fieldSeperator, encodingChars));
                }
                message.Append(temp);
                temp = new StringBuilder();
            }
            // The patient group is appended exactly as its own ToString returns it, with no
            // terminator added here.
            if (patient != null)
                message.Append(patient.ToString(fieldSeperator, encodingChars));
            return message.ToString();
        }
        /// <summary>
        /// Reparsing the received header from its original text gives a separate object, so
        /// messageType can be taken over and rewritten below without altering this message's own
        /// header.
        /// </summary>
        protected override ACK_Message BuildACK() {
            ACK_Message ack = new ACK_Message();
            MSH_Segment header = new MSH_Segment(messageHeader.originalSegmentText);
            MSH_Segment AckHead = new MSH_Segment();
            MSA_Segment msa = new MSA_Segment();
            AckHead.fieldSeparator = header.fieldSeparator;
            AckHead.encodingCharacters = header.encodingCharacters;
            // Sending and receiving application and facility are swapped so the reply is addressed
            // back to the sender.
            AckHead.sendingApplication = header.receivingApplication;
            AckHead.receivingApplication = header.sendingApplication;
            AckHead.sendingFacility = header.receivingFacility;
            AckHead.receivingFacility = header.sendingFacility;
            // The timestamp is the local time at which the reply is built, in yyyyMMddHHmmss form.
            AckHead.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            AckHead.messageType = header.messageType;
            AckHead.messageType.messageCode = new ID_DataType("ACK", false);
            AckHead.messageType.messageStructure = new ID_DataType("ACK", false);
            AckHead.messageType.originalDataTypeText = "";
            // The control id is echoed in both the header and MSA to tie the reply to the received
            // message. Code AA and version 2.7 are fixed, whatever the input.
            AckHead.messageControlId = header.messageControlId;
            AckHead.processingId = header.processingId;
            AckHead.versionId = new VID_DataType("2.7", false);
            msa.acknowledgmentCode = new ID_DataType("AA", false);
            msa.messageControlId = header.messageControlId;
            ack.messageHeader = AckHead;
            ack.messageAcknowledgment = msa;
            return ack;
        }
    }
}
