using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using HL7.Segments;
using HL7.Structures;

namespace HL7.Messages
{
    public class RQP_I04_Message : Message
    {
        #region Properties

        /// <summary>
        /// Gets and Sets the SoftwareSegment of the Message.
        /// </summary>
        public SFT_Segment[] softwareSegment { get; set; }

        /// <summary>
        /// Gets and Sets the UserAuthenticationCredential of the Message.
        /// </summary>
        public UAC_Segment userAuthenticationCredential { get; set; }

        /// <summary>
        /// Gets and Sets the PatientIdentification of the Message.
        /// </summary>
        public PID_Segment patientIdentification { get; set; }

        /// <summary>
        /// Gets and Sets the NextOfKinAssociatedParties of the Message.
        /// </summary>
        public NK1_Segment[] nextOfKinAssociatedParties { get; set; }

        /// <summary>
        /// Gets and Sets the Guarantor of the Message.
        /// </summary>
        public GT1_Segment[] guarantor { get; set; }

        /// <summary>
        /// Gets and Sets the NotesAndComments of the Message.
        /// </summary>
        public NTE_Segment[] notesAndComments { get; set; }

        /// <summary>
        /// Gets and Sets the Provider of the Message.
        /// </summary>
        public RQP_I04_PROVIDER_Structure[] provider { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor for RQP - Request Patient Demographic Data
        /// </summary>
        public RQP_I04_Message() : base() { }

        /// <summary>
        /// Constructor for RQP - Request Patient Demographic Data
        /// </summary>
        public RQP_I04_Message(string message)
            : base()
        {
            // Splitting on both CR and LF turns a CRLF pair into an empty entry between them. That
            // empty string is dropped by MessageParser before the parser's Substring(0, 3).
            MessageParser(message.Split(new char[2] { '\r', '\n' }));
        }

        /// <summary>
        /// Constructor for RQP - Request Patient Demographic Data
        /// </summary>
        public RQP_I04_Message(string[] message)
            : base()
        {
            MessageParser(message);
        }
        #endregion

        #region Parsing Functions

        /// <summary>
        /// Methode to Parse the Message Information
        /// </summary>
        /// <param name="segments">String Array of the HL7 Message Segments</param>
        /// <param name="fieldSeperator">Used Message Segment Field Seperator</param>
        /// <param name="encodingChars">Array of 4 chars, which are used to encode</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Index 0 is assumed to hold the header, so reading starts at 1. A message with only a
            // header line reads nothing, and any segment line shorter than three characters makes
            // Substring throw.
            int segmentCounter = 1; string theseSegments = segmentCounter < segments.Length ? (segments[segmentCounter]).Substring(0, 3) : "";
            List<SFT_Segment> _softwareSegment = new List<SFT_Segment>();
            List<NK1_Segment> _nextOfKinAssociatedParties = new List<NK1_Segment>();
            List<GT1_Segment> _guarantor = new List<GT1_Segment>();
            List<NTE_Segment> _notesAndComments = new List<NTE_Segment>();
            List<RQP_I04_PROVIDER_Structure> _provider = new List<RQP_I04_PROVIDER_Structure>();

            while (theseSegments == "SFT")
            {
                _softwareSegment.Add(new SFT_Segment(segments[segmentCounter++], fieldSeperator, encodingChars));
                theseSegments = segmentCounter < segments.Length ? (segments[segmentCounter]).Substring(0, 3) : "";
            }

            if (theseSegments == "UAC")
            {
                userAuthenticationCredential = new UAC_Segment(segments[segmentCounter++], fieldSeperator, encodingChars);
                theseSegments = segmentCounter < segments.Length ? (segments[segmentCounter]).Substring(0, 3) : "";
            }

            // The provider group is read before PID, though MessageToString also writes it before
            // PID. Segments are taken strictly in this order, so a segment that arrives out of
            // order ends parsing early and it and everything after it are silently dropped.
            if (RQP_I04_PROVIDER_Structure.Contains(theseSegments))
            {
                List<string> subSegments = new List<string>();
                while (RQP_I04_PROVIDER_Structure.Contains(theseSegments))
                {
                    // A segment that can open a group closes the group collected so far. With S as
                    // the start segment and X a member, S X S X yields two structures. Membership
                    // and start come from the structure's static tables.
                    if (RQP_I04_PROVIDER_Structure.StartOfStructure(theseSegments) && subSegments.Count > 0)
                    {
                        _provider.Add(new RQP_I04_PROVIDER_Structure(subSegments.ToArray(),
                            fieldSeperator, encodingChars));
                        subSegments = new List<string>();
                    }
                    // segmentCounter always advances before the lookahead, so every segment
                    // accepted by Contains is consumed exactly once.
                    subSegments.Add(segments[segmentCounter++]);
                    if (segmentCounter < segments.Length)
                        theseSegments = (segments[segmentCounter]).Substring(0, 3);
                    else
                    {
                        theseSegments = "";
                        // At end of input the loop breaks with the tag cleared, so the PID and
                        // later checks below see "" and are skipped.
                        break;
                    }
                }
                // This adds the last, still open group. It runs only when at least one segment
                // matched, so subSegments is never empty here.
                _provider.Add(new RQP_I04_PROVIDER_Structure(subSegments.ToArray(),
                    fieldSeperator, encodingChars));
            }

            if (theseSegments == "PID")
            {
                patientIdentification = new PID_Segment(segments[segmentCounter++], fieldSeperator, encodingChars);
                theseSegments = segmentCounter < segments.Length ? (segments[segmentCounter]).Substring(0, 3) : "";
            }

            while (theseSegments == "NK1")
            {
                _nextOfKinAssociatedParties.Add(new NK1_Segment(segments[segmentCounter++], fieldSeperator, encodingChars));
                theseSegments = segmentCounter < segments.Length ? (segments[segmentCounter]).Substring(0, 3) : "";
            }

            while (theseSegments == "GT1")
            {
                _guarantor.Add(new GT1_Segment(segments[segmentCounter++], fieldSeperator, encodingChars));
                theseSegments = segmentCounter < segments.Length ? (segments[segmentCounter]).Substring(0, 3) : "";
            }

            while (theseSegments == "NTE")
            {
                _notesAndComments.Add(new NTE_Segment(segments[segmentCounter++], fieldSeperator, encodingChars));
                theseSegments = segmentCounter < segments.Length ? (segments[segmentCounter]).Substring(0, 3) : "";
            }

            // Lists are always turned into arrays, so after parsing a repeating field is empty,
            // never null. A message built by the default constructor may still hold null, and
            // MessageToString allows for that.
            this.softwareSegment = _softwareSegment.ToArray();
            this.nextOfKinAssociatedParties = _nextOfKinAssociatedParties.ToArray();
            this.guarantor = _guarantor.ToArray();
            this.notesAndComments = _notesAndComments.ToArray();
            this.provider = _provider.ToArray();

            return;
        }

        /// <summary>
        /// Methode to Parse the Message Object back to a string
        /// </summary>
        /// <param name="fieldSeperator">Used Message Segment Field Seperator</param>
        /// <param name="encodingChars">Array of 4 chars, which are used to encode</param>
        /// <returns>Message as String</returns>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sbMessage = new StringBuilder();
            StringBuilder sbField = new StringBuilder();
            char cr = '\r';

            if (softwareSegment != null && softwareSegment.Count() > 0)
            {
                foreach (SFT_Segment _softwareSegment in softwareSegment)
                {
                    // Every segment is prefixed with CR rather than suffixed, so the output begins
                    // with CR. The base class appears to join this after the header text.
                    sbField.Append(cr);
                    sbField.Append(_softwareSegment.ToString(fieldSeperator, encodingChars));
                }
                sbMessage.Append(sbField);
                sbField = new StringBuilder();
            }

            if (userAuthenticationCredential != null)
                sbMessage.Append(cr + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));

            if (provider != null && provider.Count() > 0)
            {
                foreach (RQP_I04_PROVIDER_Structure _provider in provider)
                {
                    // No CR is added here because the structure's ToString is expected to supply
                    // its own leading separators, as the segment loops do inline.
                    sbField.Append(_provider.ToString(fieldSeperator, encodingChars));
                }
                sbMessage.Append(sbField);
                sbField = new StringBuilder();
            }

            if (patientIdentification != null)
                sbMessage.Append(cr + patientIdentification.ToString(fieldSeperator, encodingChars));

            if (nextOfKinAssociatedParties != null && nextOfKinAssociatedParties.Count() > 0)
            {
                foreach (NK1_Segment _nextOfKinAssociatedParties in nextOfKinAssociatedParties)
                {
                    sbField.Append(cr);
                    sbField.Append(_nextOfKinAssociatedParties.ToString(fieldSeperator, encodingChars));
                }
                sbMessage.Append(sbField);
                sbField = new StringBuilder();
            }

            if (guarantor != null && guarantor.Count() > 0)
            {
                foreach (GT1_Segment _guarantor in guarantor)
                {
                    sbField.Append(cr);
                    sbField.Append(_guarantor.ToString(fieldSeperator, encodingChars));
                }
                sbMessage.Append(sbField);
                sbField = new StringBuilder();
            }

            if (notesAndComments != null && notesAndComments.Count() > 0)
            {
                foreach (NTE_Segment _notesAndComments in notesAndComments)
                {
                    sbField.Append(cr);
                    sbField.Append(_notesAndComments.ToString(fieldSeperator, encodingChars));
                }
                sbMessage.Append(sbField);
                sbField = new StringBuilder();
            }

            return sbMessage.ToString();
        }

        #endregion

        #region ACK
        /// <summary>
        /// Builds a ACK Message for this RQP_I04_Message
        /// </summary>
        /// <returns>ACK_Message</returns>
        protected override ACK_Message BuildACK()
        {
            ACK_Message returnMessage = new ACK_Message();

            // The header is parsed again from its original text. This gives a separate object
            // whose fields can be copied or changed without touching messageHeader.
            MSH_Segment msh = new MSH_Segment(messageHeader.originalSegmentText);

            MSH_Segment MSH = new MSH_Segment();
            MSA_Segment MSA = new MSA_Segment();

            MSH.fieldSeparator = msh.fieldSeparator;
            MSH.encodingCharacters = msh.encodingCharacters;
            // Sender and receiver, for both application and facility, are swapped so the
            // acknowledgement goes back to the originator.
            MSH.sendingApplication = msh.receivingApplication;
            MSH.receivingApplication = msh.sendingApplication;
            MSH.sendingFacility = msh.receivingFacility;
            MSH.receivingFacility = msh.sendingFacility;
            MSH.dateTimeOfMessage = new DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
            // messageType is the reparsed object from the local msh, so overwriting its code and
            // structure below does not change this message's own header.
            MSH.messageType = msh.messageType;
            MSH.messageType.messageCode = new DataTypes.ID_DataType("ACK");
            MSH.messageType.messageStructure = new DataTypes.ID_DataType("ACK");
            // The original text is cleared so the changed components are used instead of the
            // cached source text when the type is written out.
            MSH.messageType.originalDataTypeText = "";
            // The ACK carries the same control id in MSH and MSA. The receiver matches on the MSA
            // value.
            MSH.messageControlId = msh.messageControlId;
            MSH.processingId = msh.processingId;
            // The version is fixed at 2.7 whatever the incoming version was. The timestamp uses
            // local time with second precision, for example 20240102030405.
            MSH.versionId = new DataTypes.VID_DataType("2.7");

            // The result is always an application accept. Errors found in parsing are not
            // reflected in it.
            MSA.acknowledgmentCode = new DataTypes.ID_DataType("AA");
            MSA.messageControlId = msh.messageControlId;

            returnMessage.messageHeader = MSH;
            returnMessage.messageAcknowledgment = MSA;

            return returnMessage;
        }
        #endregion
    }
}
