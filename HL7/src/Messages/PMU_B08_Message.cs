/*
 * Holds a message made of software segments, an optional user credential, an event type, a staff
 * segment, a practitioner segment and any number of certificate segments. Parser reads the lines
 * after the header with one shared cursor, in that fixed order. Each kind is optional; SFT and CER
 * may repeat. MessageToString writes the properties back in the same order, and BuildACK builds an
 * accept reply from the header's stored original text.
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
    public class PMU_B08_Message : Message
    {

        //Segments
        private SFT_Segment[] _software;
        private UAC_Segment _userAuthenticationCredential;
        private EVN_Segment _eventType;
        private STF_Segment _staff;
        private PRA_Segment _practitioner;
        /// <summary>
        /// Parser always assigns the two arrays, empty when absent, while the four single segments
        /// stay null when their line is missing.
        /// </summary>
        private CER_Segment[] _certificate;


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
        /// Event Type Segment
        /// </summary>
        public EVN_Segment eventType
        {
            get
            {
                return _eventType;
            }
            set
            {
                _eventType = value;
            }
        }
        /// <summary>
        /// Staff Identification Segment
        /// </summary>
        public STF_Segment staff
        {
            get
            {
                return _staff;
            }
            set
            {
                _staff = value;
            }
        }
        /// <summary>
        /// Practitioner Detail Segment
        /// </summary>
        public PRA_Segment practitioner
        {
            get
            {
                return _practitioner;
            }
            set
            {
                _practitioner = value;
            }
        }
        /// <summary>
        /// Certificate Detail Segment
        /// </summary>
        public CER_Segment[] certificate
        {
            get
            {
                return _certificate;
            }
            set
            {
                _certificate = value;
            }
        }
        /// <summary>
        /// constructor - empty
        /// </summary>
        public PMU_B08_Message()
        {
        }
        /// <summary>
        /// constructor - loads message
        /// </summary>
        /// <param name="message">messages seperated by new line (\r\n or \n) characters</parameter></param>
        public PMU_B08_Message(string message)
        {
            // Line breaks of either kind split the text into segment lines for the inherited
            // MessageParser.
            MessageParser(message.Split(new char[] { '\r', '\n' }));
        }
        /// <summary>
        /// constructor - loads message
        /// </summary>
        /// <param name="message">array of messages</parameter></param>
        public PMU_B08_Message(string[] message)
        {
            // The array is assumed to hold one segment line per element and is passed through
            // directly.
            MessageParser(message);
        }

        /// <summary>
        /// Parsing begins at index 1 because index 0 is the header; any line under three characters
        /// throws in Substring.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // lineCount is advanced only by a step that consumes a line. Every later step compares
            // its name against the line under this cursor.
            int lineCount = 1;
            // The steps run in the order SFT, UAC, EVN, STF, PRA, CER. A line out of that order,
            // or a repeated single segment, matches nothing further, and it and all lines after it
            // are skipped silently. Example: MSH, EVN, STF, CER, CER gives no software, an event,
            // a staff segment, no practitioner and two certificates.
            string segmentName = lineCount < segments.Length ? segments[lineCount].Substring(0, 3) : "";
            //SFT
            List<SFT_Segment> listsoftware = new List<SFT_Segment>();
            while (segmentName == "SFT")
            {
                // Each SFT line adds one entry, in input order.
                listsoftware.Add(new SFT_Segment(segments[lineCount++], fieldSeperator, encodingChars));
                segmentName = lineCount < segments.Length ? segments[lineCount].Substring(0, 3) : "";
            }

            //UAC
            if (segmentName == "UAC")
            {
                // At most one UAC is consumed.
                userAuthenticationCredential = new UAC_Segment(segments[lineCount++], fieldSeperator, encodingChars);
                segmentName = lineCount < segments.Length ? segments[lineCount].Substring(0, 3) : "";
            }

            //EVN
            if (segmentName == "EVN")
            {
                // An event line is optional. When it is missing, the STF check runs against the
                // same line.
                eventType = new EVN_Segment(segments[lineCount++], fieldSeperator, encodingChars);
                segmentName = lineCount < segments.Length ? segments[lineCount].Substring(0, 3) : "";
            }

            //STF
            if (segmentName == "STF")
            {
                // Staff follows the event. A STF line placed before EVN would stop parsing at the
                // EVN check, since no step after STF accepts EVN.
                staff = new STF_Segment(segments[lineCount++], fieldSeperator, encodingChars);
                segmentName = lineCount < segments.Length ? segments[lineCount].Substring(0, 3) : "";
            }

            //PRA
            if (segmentName == "PRA")
            {
                // The practitioner is read only if it directly follows the earlier steps.
                practitioner = new PRA_Segment(segments[lineCount++], fieldSeperator, encodingChars);
                segmentName = lineCount < segments.Length ? segments[lineCount].Substring(0, 3) : "";
            }

            //CER
            List<CER_Segment> listcertificate = new List<CER_Segment>();
            // Certificates are last, so trailing lines of any other kind are never looked at.
            while (segmentName == "CER")
            {
                listcertificate.Add(new CER_Segment(segments[lineCount++], fieldSeperator, encodingChars));
                segmentName = lineCount < segments.Length ? segments[lineCount].Substring(0, 3) : "";
            }

            //assign the lists to public lists
            software = listsoftware.ToArray();
            // Arrays are set only after the cursor stops, so they are never null after parsing.
            certificate = listcertificate.ToArray();

        }

        /// <summary>
        /// Present segments are written in Parser's order, each with a leading carriage return.
        /// Output therefore starts with a terminator and ends without one, and null values and
        /// empty arrays are skipped.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            // A builder for one repeating group, replaced after the group is appended so its text
            // is not appended again with the next group.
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
                sb.Append(cr + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            }
            #endregion
            #region Event Type Segment
            if (eventType != null)
            {
                // The single segments from EVN to PRA are each appended with their own leading
                // carriage return.
                sb.Append(cr + eventType.ToString(fieldSeperator, encodingChars));
            }
            #endregion
            #region Staff Identification Segment
            if (staff != null)
            {
                sb.Append(cr + staff.ToString(fieldSeperator, encodingChars));
            }
            #endregion
            #region Practitioner Detail Segment
            if (practitioner != null)
            {
                sb.Append(cr + practitioner.ToString(fieldSeperator, encodingChars));
            }
            #endregion
            #region Certificate Detail Segment
            // Certificates close the output, matching their last position in Parser.
            if (certificate != null
                && certificate.Count() > 0
                )
            {
                foreach (CER_Segment cer in certificate)
                {
                    segmentBuilder.Append(cr);
                    segmentBuilder.Append(cer.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(segmentBuilder);
                segmentBuilder = new StringBuilder();
            }
            #endregion
            return sb.ToString();
        }

        /// <summary>
        /// Builds an accept reply for this message's sender. messageHeader and its original segment
        /// text must exist.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message acknowledgementMessage = new ACK_Message();

            // The reply reads its values from a re-parse of the original header text instead of
            // messageHeader's properties.
            MSH_Segment wayBackMSH = new MSH_Segment(this.messageHeader.originalSegmentText);

            MSH_Segment msh = new MSH_Segment();
            msh.fieldSeparator = wayBackMSH.fieldSeparator;
            msh.encodingCharacters = wayBackMSH.encodingCharacters;
            // Sender and receiver application and facility are exchanged so the reply is addressed
            // back.
            msh.sendingApplication = wayBackMSH.receivingApplication;
            msh.receivingApplication = wayBackMSH.sendingApplication;
            msh.sendingFacility = wayBackMSH.receivingFacility;
            msh.receivingFacility = wayBackMSH.sendingFacility;
            // Current local time in 14 digits: year (four), month, day, 24-hour hour, minute,
            // second.
            msh.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
            msh.messageType = wayBackMSH.messageType;
            // The parsed type object is kept but relabelled ACK for both code and structure, with
            // its original text emptied.
            msh.messageType.messageCode = new ID_DataType("ACK");
            msh.messageType.messageStructure = new ID_DataType("ACK");
            msh.messageType.originalDataTypeText = "";
            // The control id appears in both the reply header and MSA, linking the reply to this
            // message.
            msh.messageControlId = wayBackMSH.messageControlId;
            msh.processingId = wayBackMSH.processingId;
            // The version is hard-set to 2.7.
            msh.versionId = new VID_DataType("2.7");

            MSA_Segment msa = new MSA_Segment();
            // The acknowledgement code is always AA (application accept).
            msa.acknowledgmentCode = new ID_DataType("AA");
            msa.messageControlId = wayBackMSH.messageControlId;

            acknowledgementMessage.messageHeader = msh;
            acknowledgementMessage.messageAcknowledgment = msa;

            return acknowledgementMessage;
        }
    }
}
