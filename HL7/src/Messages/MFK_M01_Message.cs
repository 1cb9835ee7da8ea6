/*
 * Holds a message as typed segments: software, user credential, acknowledgment, error, master-file
 * identification and master-file acknowledgement. Parser reads an array of segment lines with one
 * shared cursor, taking each kind only at its fixed position; repeating kinds are read in a loop
 * and single kinds at most once. MessageToString reads the same properties and writes them back in
 * Parser's order, so values set by hand serialize the same way as parsed ones. BuildACK uses only
 * the header's stored original text and never looks at the body segments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;
using HL7.Segments;
using HL7.Structures;

namespace HL7.Messages
{
    public class MFK_M01_Message : Message
    {

        //Segments
        private SFT_Segment[] _software;
        /// <summary>
        /// Single-segment fields stay null when their segment is not in the parsed input. Parser
        /// always replaces the three array fields, using an empty array when no lines of that kind
        /// were found.
        /// </summary>
        private UAC_Segment _userAuthenticationCredential;
        private HL7.Segments.MSA_Segment _acknowledgment;
        private ERR_Segment[] _error;
        private MFI_Segment _masterFileIdentification;
        private MFA_Segment[] _masterFileAckSegment;


        /// <summary>
        /// software Segment
        /// </summary>
        public SFT_Segment[] software
        {
            get
            {
                return _software;
            }
            set
            {
                _software = value;
            }
        }
        /// <summary>
        /// User Authentication Credential Segment
        /// </summary>
        public UAC_Segment userAuthenticationCredential
        {
            get
            {
                return _userAuthenticationCredential;
            }
            set
            {
                _userAuthenticationCredential = value;
            }
        }
        /// <summary>
        /// Message Acknowledgment Segment
        /// </summary>
        public MSA_Segment acknowledgment
        {
            get
            {
                return _acknowledgment;
            }
            set
            {
                _acknowledgment = value;
            }
        }
        /// <summary>
        /// Error Segment
        /// </summary>
        public ERR_Segment[] error
        {
            get
            {
                return _error;
            }
            set
            {
                _error = value;
            }
        }
        /// <summary>
        /// Master File Identification Segment
        /// </summary>
        public MFI_Segment masterFileIdentification
        {
            get
            {
                return _masterFileIdentification;
            }
            set
            {
                _masterFileIdentification = value;
            }
        }
        /// <summary>
        /// Master File Acknowledgement Segment
        /// </summary>
        public MFA_Segment[] masterFileAckSegment
        {
            get
            {
                return _masterFileAckSegment;
            }
            set
            {
                _masterFileAckSegment = value;
            }
        }
        /// <summary>
        /// constructor - empty
        /// </summary>
        public MFK_M01_Message()
        {
        }
        /// <summary>
        /// constructor - loads message
        /// </summary>
        /// <param name="message">messages seperated by new line (\r\n or \n) characters</parameter></param>
        public MFK_M01_Message(string message)
        {
            // The raw text is split on both carriage return and line feed, and the pieces are
            // handed to the inherited MessageParser.
            MessageParser(message.Split(new char[] { '\r', '\n' }));
        }
        /// <summary>
        /// constructor - loads message
        /// </summary>
        /// <param name="message">array of messages</parameter></param>
        public MFK_M01_Message(string[] message)
        {
            // The caller's array is taken as already split, one segment per element, and is passed
            // straight on.
            MessageParser(message);
        }

        /// <summary>
        /// Starts at index 1 after the header; a line shorter than three characters throws.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // lineCount is the one cursor shared by every step below. Each step reads
            // segments[lineCount], moves the cursor only when it consumes a line, and then
            // recomputes segmentName, which becomes empty once the cursor passes the end.
            int lineCount = 1;
            // Names are matched in a fixed order: SFT, UAC, MSA, ERR, MFI, MFA. A line that fits
            // neither the current step nor any later one stops all matching, and that line and
            // everything after it are ignored without an error. Example: MSH, SFT, SFT, MSA, MFA
            // gives two software entries, an acknowledgment, an empty error array, no MFI and one
            // MFA.
            string segmentName = lineCount < segments.Length ? segments[lineCount].Substring(0, 3) : "";
            //SFT
            List<SFT_Segment> listsoftware = new List<SFT_Segment>();
            // Zero or more SFT lines; the loop ends at the first other name or at the end of
            // input.
            while (segmentName == "SFT")
            {
                listsoftware.Add(new SFT_Segment(segments[lineCount++], fieldSeperator, encodingChars));
                segmentName = lineCount < segments.Length ? segments[lineCount].Substring(0, 3) : "";
            }

            //UAC
            if (segmentName == "UAC")
            {
                // Taken at most once. A second UAC line matches no later step, so it ends parsing.
                userAuthenticationCredential = new UAC_Segment(segments[lineCount++], fieldSeperator, encodingChars);
                segmentName = lineCount < segments.Length ? segments[lineCount].Substring(0, 3) : "";
            }

            //MSA
            if (segmentName == "MSA")
            {
                // An absent MSA is allowed: matching just moves on to ERR, and acknowledgment
                // keeps whatever value it already had.
                acknowledgment = new MSA_Segment(segments[lineCount++], fieldSeperator, encodingChars);
                segmentName = lineCount < segments.Length ? segments[lineCount].Substring(0, 3) : "";
            }

            //ERR
            List<ERR_Segment> listerror = new List<ERR_Segment>();
            while (segmentName == "ERR")
            {
                // Each ERR line becomes its own entry, and repeats are kept in input order.
                listerror.Add(new ERR_Segment(segments[lineCount++], fieldSeperator, encodingChars));
                segmentName = lineCount < segments.Length ? segments[lineCount].Substring(0, 3) : "";
            }

            //MFI
            if (segmentName == "MFI")
            {
                masterFileIdentification = new MFI_Segment(segments[lineCount++], fieldSeperator, encodingChars);
                segmentName = lineCount < segments.Length ? segments[lineCount].Substring(0, 3) : "";
            }

            //MFA
            List<MFA_Segment> listmasterFileAckSegment = new List<MFA_Segment>();
            while (segmentName == "MFA")
            {
                // MFA is the last step, so any line after the final MFA is never examined.
                listmasterFileAckSegment.Add(new MFA_Segment(segments[lineCount++], fieldSeperator, encodingChars));
                segmentName = lineCount < segments.Length ? segments[lineCount].Substring(0, 3) : "";
            }

            //assign the lists to public lists
            software = listsoftware.ToArray();
            // The arrays are built only after the cursor stops, so they are non-null after parsing
            // even when empty. Single segments were assigned directly inside their steps.
            error = listerror.ToArray();
            masterFileAckSegment = listmasterFileAckSegment.ToArray();

        }

        /// <summary>
        /// Each present segment is written in Parser's order with a carriage return in front of it.
        /// The result therefore begins with a terminator and has none at the end. Null or empty
        /// arrays and null single segments are skipped.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            // segmentBuilder holds one repeating group at a time and is replaced once that group
            // is appended. Without the reset, the next group would append the earlier group's text
            // a second time.
            StringBuilder segmentBuilder = new StringBuilder();

            char cr = HL7Constants.SEGMENT_TERMINATOR_CR;
            #region software Segment
            if (software != null
                && software.Count() > 0
                )
            {
                foreach (SFT_Segment ssf in software)
                {
                    segmentBuilder.Append(cr);
                    segmentBuilder.Append(ssf.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(segmentBuilder);
                segmentBuilder = new StringBuilder();
            }
            #endregion
            #region User Authentication Credential Segment
            if (userAuthenticationCredential != null)
            {
                // Single segments are appended directly, each with its own leading carriage
                // return.
                sb.Append(cr + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            }
            #endregion
            #region Message Acknowledgment Segment
            if (acknowledgment != null)
            {
                sb.Append(cr + acknowledgment.ToString(fieldSeperator, encodingChars));
            }
            #endregion
            #region Error Segment
            if (error != null
                && error.Count() > 0
                )
            {
                foreach (ERR_Segment err in error)
                {
                    segmentBuilder.Append(cr);
                    segmentBuilder.Append(err.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(segmentBuilder);
                segmentBuilder = new StringBuilder();
            }
            #endregion
            #region Master File Identification Segment
            if (masterFileIdentification != null)
            {
                sb.Append(cr + masterFileIdentification.ToString(fieldSeperator, encodingChars));
            }
            #endregion
            #region Master File Acknowledgement Segment
            // MFA entries go last, matching their position in Parser, so the output can be read
            // back in the same sequence.
            if (masterFileAckSegment != null
                && masterFileAckSegment.Count() > 0
                )
            {
                foreach (MFA_Segment mfa in masterFileAckSegment)
                {
                    segmentBuilder.Append(cr);
                    segmentBuilder.Append(mfa.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(segmentBuilder);
                segmentBuilder = new StringBuilder();
            }
            #endregion
            return sb.ToString();
        }

        /// <summary>
        /// Builds an accept reply addressed back to this message's sender. messageHeader must be
        /// non-null and carry its original segment text.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message acknowledgementMessage = new ACK_Message();

            // The header is re-parsed from its stored original text. The reply's fields are taken
            // from this parsed copy, not from messageHeader's own properties.
            MSH_Segment wayBackMSH = new MSH_Segment(this.messageHeader.originalSegmentText);

            MSH_Segment msh = new MSH_Segment();
            msh.fieldSeparator = wayBackMSH.fieldSeparator;
            msh.encodingCharacters = wayBackMSH.encodingCharacters;
            // Sending and receiving application and facility are swapped, so the reply goes back
            // to the side that sent this message.
            msh.sendingApplication = wayBackMSH.receivingApplication;
            msh.receivingApplication = wayBackMSH.sendingApplication;
            msh.sendingFacility = wayBackMSH.receivingFacility;
            msh.receivingFacility = wayBackMSH.sendingFacility;
            // Local time as 14 digits: a four-digit year, then two digits each for month, day,
            // 24-hour hour, minute and second.
            msh.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
            msh.messageType = wayBackMSH.messageType;
            // The parsed message type object is reused. Code and structure are both set to ACK,
            // and its stored original text is cleared.
            msh.messageType.messageCode = new ID_DataType("ACK");
            msh.messageType.messageStructure = new ID_DataType("ACK");
            msh.messageType.originalDataTypeText = "";
            // The control id is copied into both the reply header and MSA, so the sender can match
            // the reply to its message.
            msh.messageControlId = wayBackMSH.messageControlId;
            msh.processingId = wayBackMSH.processingId;
            // The version is fixed at 2.7, whatever the incoming header carried.
            msh.versionId = new VID_DataType("2.7");

            MSA_Segment msa = new MSA_Segment();
            // The reply is always AA (application accept); the body content is never checked.
            msa.acknowledgmentCode = new ID_DataType("AA");
            msa.messageControlId = wayBackMSH.messageControlId;

            acknowledgementMessage.messageHeader = msh;
            acknowledgementMessage.messageAcknowledgment = msa;

            return acknowledgementMessage;
        }
    }
}
