/*
 * Parses and rebuilds an HL7 STC^S33 message made of optional software lines, one optional
 * authentication segment and repeating SCP segments. Parser reads the lines after the first in
 * that fixed order, claiming each while its three-letter name matches. MessageToString writes them
 * back in the same order, each after a carriage return. BuildACK creates an acceptance reply from
 * the reparsed original header, with sender and receiver swapped.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using HL7.DataTypes;
using HL7.EnumeratedTypes;
using HL7.Segments;

namespace HL7.Messages
{
    /// <summary>
    /// Repeating segments are held as arrays and the single UAC as a reference that stays null when
    /// absent.
    /// </summary>
    public class STC_S33_Message : Message
    {
        /// <summary>
        /// SFT segments
        /// </summary>
        private SFT_Segment[] _Software;

        public SFT_Segment[] software
        {
            get { return _Software; }
            set { _Software = value; }
        }

        /// <summary>
        /// UAC segment
        /// </summary>
        private UAC_Segment _UAC;

        public UAC_Segment userAuthenticationCredentialSegment
        {
            get { return _UAC; }
            set { _UAC = value; }
        }

        /// <summary>
        /// SCP segments
        /// </summary>
        private SCP_Segment[] _SterilizationConfiguration;

        public SCP_Segment[] sterilizationConfiguration
        {
            get { return _SterilizationConfiguration; }
            set { _SterilizationConfiguration = value; }
        }

        /// <summary>
        /// Default STC_S33_Message constructor
        /// </summary>
        public STC_S33_Message()
        {
        }

        /// <summary>
        /// STC_S33_Message constructor
        /// </summary>
        /// <param name="message"></param>
        public STC_S33_Message(string message)
        {
            // Splitting on both '\r' and '\n' gives one entry per segment for either line ending.
            MessageParser(message.Split(new char[] { '\r', '\n' }));
        }

        /// <summary>
        /// STC_S33_Message constructor
        /// </summary>
        /// <param name="message"></param>
        public STC_S33_Message(string[] message)
        {
            MessageParser(message);
        }

        /// <summary>
        /// Parser
        /// </summary>
        /// <param name="segments"></param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Index 0 is skipped, and every entry reached must be at least three characters long
            // for Substring(0, 3).
            int seg = 1;
            string segStr = seg < segments.Length ? segments[seg].Substring(0, 3) : "";

            // SFT segments
            List<SFT_Segment> _software = new List<SFT_Segment>();
            // Each loop consumes matching lines and then reads the next name, or "" at the end; ""
            // matches no later check.
            while (segStr == "SFT")
            {
                _software.Add(new SFT_Segment(segments[seg++], fieldSeperator, encodingChars));
                if (seg < segments.Length)
                {
                    segStr = segments[seg].Substring(0, 3);
                }
                else
                {
                    segStr = "";
                }
            }

            // UAC segment
            if (segStr == "UAC")
            {
                // Only one UAC is taken; a second one matches no later check, and parsing stops
                // there.
                userAuthenticationCredentialSegment = new UAC_Segment(segments[seg++], fieldSeperator, encodingChars);
                if (seg < segments.Length)
                {
                    segStr = segments[seg].Substring(0, 3);
                }
                else
                {
                    segStr = "";
                }
            }

            // SCP segments
            List<SCP_Segment> _scp = new List<SCP_Segment>();
            // SCP lines must follow SFT and UAC; an SCP placed earlier ends parsing before this
            // loop gets to it.
            while (segStr == "SCP")
            {
                _scp.Add(new SCP_Segment(segments[seg++], fieldSeperator, encodingChars));
                if (seg < segments.Length)
                {
                    segStr = segments[seg].Substring(0, 3);
                }
                else
                {
                    segStr = "";
                }
            }

            // Both arrays are always assigned, empty when no matching lines were found.
            software = _software.ToArray();
            sterilizationConfiguration = _scp.ToArray();
        }

        /// <summary>
        /// Output begins with a carriage return before the first segment and does not end with one.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder msgStr = new StringBuilder();
            StringBuilder strBdr = new StringBuilder();
            char CARRIAGE_RETURN = '\x0D';

            // A null or empty array adds nothing to the output.
            if (software != null && software.Count() != 0)
            {
                foreach (SFT_Segment obj in software)
                {
                    strBdr.Append(CARRIAGE_RETURN);
                    strBdr.Append(obj.ToString(fieldSeperator, encodingChars));
                }
                msgStr.Append(strBdr);
                strBdr = new StringBuilder();
            }

            if (userAuthenticationCredentialSegment != null)
            {
                msgStr.Append(CARRIAGE_RETURN + userAuthenticationCredentialSegment.ToString(fieldSeperator, encodingChars));
            }

            // Each SCP segment gets its own leading carriage return, in array order.
            if (sterilizationConfiguration != null && sterilizationConfiguration.Count() != 0)
            {
                foreach (SCP_Segment obj in sterilizationConfiguration)
                {
                    strBdr.Append(CARRIAGE_RETURN);
                    strBdr.Append(obj.ToString(fieldSeperator, encodingChars));
                }
                msgStr.Append(strBdr);
                strBdr = new StringBuilder();
            }

            // Only the parts held by this object are returned.
            return msgStr.ToString();
        }

        /// <summary>
        /// BuildACK
        /// </summary>
        /// <returns></returns>
        protected override ACK_Message BuildACK()
        {
            // The reply is always an acceptance; nothing in this message changes the code.
            ACK_Message ack = new ACK_Message();

            // Reparsing the stored header text gives a separate segment to copy from and edit.
            MSH_Segment origmshSegment = new MSH_Segment(messageHeader.originalSegmentText);

            MSH_Segment mshSegment = new MSH_Segment();
            MSA_Segment msaSegment = new MSA_Segment();

            // build MSH

            mshSegment.fieldSeparator = origmshSegment.fieldSeparator;
            mshSegment.encodingCharacters = origmshSegment.encodingCharacters;
            // Application and facility are swapped so the reply is addressed back to the sender.
            mshSegment.sendingApplication = origmshSegment.receivingApplication;
            mshSegment.receivingApplication = origmshSegment.sendingApplication;
            mshSegment.sendingFacility = origmshSegment.receivingFacility;
            mshSegment.receivingFacility = origmshSegment.sendingFacility;
            // Local time formatted as yyyyMMddHHmmss.
            mshSegment.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
            mshSegment.messageType = origmshSegment.messageType;
            // Code and structure on the reparsed type object are both replaced with ACK.
            mshSegment.messageType.messageCode = new ID_DataType("ACK");
            mshSegment.messageType.messageStructure = new ID_DataType("ACK");
            mshSegment.messageType.originalDataTypeText = "";
            mshSegment.messageControlId = origmshSegment.messageControlId;
            mshSegment.processingId = origmshSegment.processingId;
            // The reply always claims version 2.7.
            mshSegment.versionId = new VID_DataType("2.7");

            // build MSA

            msaSegment.acknowledgmentCode = new ID_DataType("AA");
            // The original control id goes into both the MSA and the reply header, which ties the
            // reply to the message.
            msaSegment.messageControlId = origmshSegment.messageControlId;

            ack.messageHeader = mshSegment;
            ack.messageAcknowledgment = msaSegment;

            return ack;
        }
    }
}
