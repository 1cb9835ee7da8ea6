/*
 * Parses and rebuilds an HL7 RSP^K25 response message as typed segment objects. Parser reads the
 * lines after the first in a fixed order: software, authentication, acknowledgement, errors, query
 * acknowledgement and parameters, response control, staff groups and a continuation pointer. Each
 * step claims a segment only while its three-letter name matches. MessageToString writes the
 * parsed parts back in the same order, each after a carriage return. BuildACK answers the message
 * with a fresh ACK whose header swaps sender and receiver and reuses the original control id.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using HL7.DataTypes;
using HL7.EnumeratedTypes;
using HL7.Segments;
using HL7.Structures;


namespace HL7.Messages
{
    /// <summary>
    /// Repeating parts are held as arrays and single segments as plain references; a single segment
    /// absent from the parsed text stays null.
    /// </summary>
    public class RSP_K25_Message : Message
    {
        /// <summary>
        /// SFT segments
        /// </summary>
        private SFT_Segment[] _Software;

        /// <summary>
        /// After Parser runs this is always an array, empty when no SFT lines were present, so
        /// callers can iterate without a null check.
        /// </summary>
        public SFT_Segment[] software
        {
            get { return _Software; }
            set { _Software = value; }
        }

        /// <summary>
        /// UAC segment
        /// </summary>
        private UAC_Segment _UAC;

        public UAC_Segment userAuthenticationCredential
        {
            get { return _UAC; }
            set { _UAC = value; }
        }

        /// <summary>
        /// MSA segment
        /// </summary>
        private MSA_Segment _MSA;

        public MSA_Segment messageAcknowledgement
        {
            get { return _MSA; }
            set { _MSA = value; }
        }

        /// <summary>
        /// ERR segments
        /// </summary>
        private ERR_Segment[] _Error;

        public ERR_Segment[] error
        {
            get { return _Error; }
            set { _Error = value; }
        }

        /// <summary>
        /// QAK segment
        /// </summary>
        private QAK_Segment _QAK;

        public QAK_Segment queryAcknowledgement
        {
            get { return _QAK; }
            set { _QAK = value; }
        }

        /// <summary>
        /// QPD segment
        /// </summary>
        private QPD_Segment _QPD;

        public QPD_Segment queryParameterDefinition
        {
            get { return _QPD; }
            set { _QPD = value; }
        }

        /// <summary>
        /// RCP segment
        /// </summary>
        private RCP_Segment _RCP;

        public RCP_Segment responseControlParameter
        {
            get { return _RCP; }
            set { _RCP = value; }
        }

        /// <summary>
        /// DSC segment
        /// </summary>
        private DSC_Segment _DSC;

        public DSC_Segment continuationPointer
        {
            get { return _DSC; }
            set { _DSC = value; }
        }

        /// <summary>
        /// RSP_K25_STAFF_Structure structures
        /// </summary>
        private RSP_K25_STAFF_Structure[] _STAFF;

        public RSP_K25_STAFF_Structure[] staff
        {
            get { return _STAFF; }
            set { _STAFF = value; }
        }

        /// <summary>
        /// Default RSP_K25_Message constructor
        /// </summary>
        public RSP_K25_Message()
        {
        }

        /// <summary>
        /// RSP_K25_Message constructor
        /// </summary>
        /// <param name="message"></param>
        public RSP_K25_Message(string message)
        {
            // Both '\r' and '\n' count as separators, so text with either line ending yields one
            // entry per segment.
            MessageParser(message.Split(new char[] { '\r', '\n' }));
        }

        /// <summary>
        /// RSP_K25_Message constructor
        /// </summary>
        /// <param name="message"></param>
        public RSP_K25_Message(string[] message)
        {
            // Each array entry must already hold exactly one segment's text.
            MessageParser(message);
        }

        /// <summary>
        /// Parser
        /// </summary>
        /// <param name="segments"></param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Index 0 is never read here; parsing starts with the entry after it.
            int seg = 1;
            // Every entry reached must have at least three characters, since Substring(0, 3)
            // throws for shorter strings; a message with only one entry leaves segStr empty and
            // nothing is parsed.
            string segStr = seg < segments.Length ? segments[seg].Substring(0, 3) : "";

            // SFT segments
            List<SFT_Segment> _software = new List<SFT_Segment>();
            // Filled later by the grouping loop; it is created here together with the software
            // list.
            List<RSP_K25_STAFF_Structure> _staff = new List<RSP_K25_STAFF_Structure>();
            // Each step compares segStr with one fixed name, consumes the entry, then reads the
            // next name or sets "" at the end; "" matches no later check. A segment that arrives
            // after its step has passed is never picked up.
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
                // Only one UAC is taken; if a second one follows, no later check accepts it, and
                // reading stops there.
                userAuthenticationCredential = new UAC_Segment(segments[seg++], fieldSeperator, encodingChars);
                if (seg < segments.Length)
                {
                    segStr = segments[seg].Substring(0, 3);
                }
                else
                {
                    segStr = "";
                }
            }

            // MSA segment
            if (segStr == "MSA")
            {
                messageAcknowledgement = new MSA_Segment(segments[seg++], fieldSeperator, encodingChars);
                if (seg < segments.Length)
                {
                    segStr = segments[seg].Substring(0, 3);
                }
                else
                {
                    segStr = "";
                }
            }

            // ERR segments
            List<ERR_Segment> _err = new List<ERR_Segment>();
            while (segStr == "ERR")
            {
                // Consecutive ERR lines are collected in order; the loop stops at the first line
                // with another name.
                _err.Add(new ERR_Segment(segments[seg++], fieldSeperator, encodingChars));
                if (seg < segments.Length)
                {
                    segStr = segments[seg].Substring(0, 3);
                }
                else
                {
                    segStr = "";
                }
            }

            // QAK segment
            if (segStr == "QAK")
            {
                queryAcknowledgement = new QAK_Segment(segments[seg++], fieldSeperator, encodingChars);
                if (seg < segments.Length)
                {
                    segStr = segments[seg].Substring(0, 3);
                }
                else
                {
                    segStr = "";
                }
            }

            // QPD segment
            if (segStr == "QPD")
            {
                queryParameterDefinition = new QPD_Segment(segments[seg++], fieldSeperator, encodingChars);
                if (seg < segments.Length)
                {
                    segStr = segments[seg].Substring(0, 3);
                }
                else
                {
                    segStr = "";
                }
            }

            // RCP segment
            if (segStr == "RCP")
            {
                responseControlParameter = new RCP_Segment(segments[seg++], fieldSeperator, encodingChars);
                if (seg < segments.Length)
                {
                    segStr = segments[seg].Substring(0, 3);
                }
                else
                {
                    segStr = "";
                }
            }

            // RSP_K25_STAFF_Structure
            if (RSP_K25_STAFF_Structure.Contains(segStr))
            {
                // Raw segment strings are buffered so each staff group is parsed as a whole by its
                // structure class.
                List<string> staffSegments = new List<string>();
                while (RSP_K25_STAFF_Structure.Contains(segStr))
                {
                    // A segment that starts a structure closes the group built so far. The Count
                    // check keeps the first segment from producing an empty group. With A as a
                    // start name and B not, the run A B A gives groups [A B] and [A].
                    if (RSP_K25_STAFF_Structure.StartOfStructure(segStr) && staffSegments.Count > 0)
                    {
                        _staff.Add(new RSP_K25_STAFF_Structure(staffSegments.ToArray(), fieldSeperator, encodingChars));
                        staffSegments = new List<string>();
                    }
                    // Every segment accepted by Contains joins the current group, including a
                    // first one that is not a start segment.
                    staffSegments.Add(segments[seg++]);
                    if (seg < segments.Length)
                    {
                        segStr = segments[seg].Substring(0, 3);
                    }
                    else
                    {
                        segStr = "";
                        // Reaching the last entry leaves the loop, so the final group is still
                        // added by the statement after it.
                        break;
                    }
                }
                // Adds the last open group; it always holds at least one segment, because the
                // surrounding check ensured the first one was added.
                _staff.Add(new RSP_K25_STAFF_Structure(staffSegments.ToArray(), fieldSeperator, encodingChars));
            }

            // DSC segment
            if (segStr == "DSC")
            {
                continuationPointer = new DSC_Segment(segments[seg++], fieldSeperator, encodingChars);
                if (seg < segments.Length)
                {
                    segStr = segments[seg].Substring(0, 3);
                }
                else
                {
                    segStr = "";
                }
            }

            // These arrays are assigned even when empty, replacing any earlier values.
            software = _software.ToArray();
            error = _err.ToArray();
            this.staff = _staff.ToArray();
        }

        /// <summary>
        /// The output starts with a carriage return and has no trailing one; only parts that are
        /// set are written, in the same order Parser reads them.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder msgStr = new StringBuilder();
            StringBuilder strBdr = new StringBuilder();
            char CARRIAGE_RETURN = '\x0D';

            // Empty arrays are skipped like null ones, so an empty software list adds nothing.
            if (software != null && software.Count() != 0)
            {
                foreach (SFT_Segment obj in software)
                {
                    strBdr.Append(CARRIAGE_RETURN);
                    strBdr.Append(obj.ToString(fieldSeperator, encodingChars));
                }
                msgStr.Append(strBdr);
                // strBdr is reset so the next repeating group starts empty.
                strBdr = new StringBuilder();
            }

            if (userAuthenticationCredential != null)
            {
                // A single segment is written only when set.
                msgStr.Append(CARRIAGE_RETURN + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            }

            if (messageAcknowledgement != null)
            {
                msgStr.Append(CARRIAGE_RETURN + messageAcknowledgement.ToString(fieldSeperator, encodingChars));
            }

            if (error != null && error.Count() != 0)
            {
                foreach (ERR_Segment obj in error)
                {
                    strBdr.Append(CARRIAGE_RETURN);
                    strBdr.Append(obj.ToString(fieldSeperator, encodingChars));
                }
                msgStr.Append(strBdr);
                strBdr = new StringBuilder();
            }

            if (queryAcknowledgement != null)
            {
                msgStr.Append(CARRIAGE_RETURN + queryAcknowledgement.ToString(fieldSeperator, encodingChars));
            }

            if (queryParameterDefinition != null)
            {
                msgStr.Append(CARRIAGE_RETURN + queryParameterDefinition.ToString(fieldSeperator, encodingChars));
            }

            if (responseControlParameter != null)
            {
                msgStr.Append(CARRIAGE_RETURN + responseControlParameter.ToString(fieldSeperator, encodingChars));
            }

            if (staff != null && staff.Count() != 0)
            {
                foreach (RSP_K25_STAFF_Structure obj in staff)
                {
                    // No carriage return is added before each staff structure; its ToString text
                    // is appended exactly as returned.
                    strBdr.Append(obj.ToString(fieldSeperator, encodingChars));
                }
                msgStr.Append(strBdr);
                strBdr = new StringBuilder();
            }

            if (continuationPointer != null)
            {
                msgStr.Append(CARRIAGE_RETURN + continuationPointer.ToString(fieldSeperator, encodingChars));
            }

            // Trailing entries Parser did not consume were never stored, so they do not appear
            // here.
            return msgStr.ToString();
        }

        /// <summary>
        /// BuildACK
        /// </summary>
        /// <returns></returns>
        protected override ACK_Message BuildACK()
        {
            // Builds an acceptance reply; no field of this message decides the reply code.
            ACK_Message ack = new ACK_Message();

            // The header is parsed again from its stored original text, so the fields copied and
            // edited below belong to this fresh segment rather than to messageHeader.
            MSH_Segment origmshSegment = new MSH_Segment(messageHeader.originalSegmentText);

            MSH_Segment mshSegment = new MSH_Segment();
            MSA_Segment msaSegment = new MSA_Segment();

            // build MSH

            mshSegment.fieldSeparator = origmshSegment.fieldSeparator;
            mshSegment.encodingCharacters = origmshSegment.encodingCharacters;
            // Sending and receiving application and facility are swapped so the reply goes back to
            // the originator.
            mshSegment.sendingApplication = origmshSegment.receivingApplication;
            mshSegment.receivingApplication = origmshSegment.sendingApplication;
            mshSegment.sendingFacility = origmshSegment.receivingFacility;
            mshSegment.receivingFacility = origmshSegment.sendingFacility;
            // Local time in yyyyMMddHHmmss form, for example 20240131154502 for 15:45:02 on 31
            // January 2024.
            mshSegment.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
            mshSegment.messageType = origmshSegment.messageType;
            // Both the message code and the structure are overwritten with ACK on the type object
            // taken from the reparsed header.
            mshSegment.messageType.messageCode = new ID_DataType("ACK");
            mshSegment.messageType.messageStructure = new ID_DataType("ACK");
            mshSegment.messageType.originalDataTypeText = "";
            mshSegment.messageControlId = origmshSegment.messageControlId;
            mshSegment.processingId = origmshSegment.processingId;
            // The reply version is fixed at 2.7, whatever version the incoming header carried.
            mshSegment.versionId = new VID_DataType("2.7");

            // build MSA

            msaSegment.acknowledgmentCode = new ID_DataType("AA");
            // The MSA carries the original control id, and so does the reply header, so the sender
            // can match the ACK to its message.
            msaSegment.messageControlId = origmshSegment.messageControlId;

            ack.messageHeader = mshSegment;
            ack.messageAcknowledgment = msaSegment;

            return ack;
        }
    }
}
