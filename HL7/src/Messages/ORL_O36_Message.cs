using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using HL7.Segments;
using HL7.Structures;

namespace HL7.Messages
{
    public class ORL_O36_Message : Message
    {
        #region Properties

        /// <summary>
        /// Gets and Sets the MessageAcknowledgment of the Message.
        /// </summary>
        public MSA_Segment messageAcknowledgment { get; set; }

        /// <summary>
        /// Gets and Sets the Error of the Message.
        /// </summary>
        public ERR_Segment[] error { get; set; }

        /// <summary>
        /// Gets and Sets the Software of the Message.
        /// </summary>
        public SFT_Segment[] software { get; set; }

        /// <summary>
        /// Gets and Sets the UserAuthenticationCredential of the Message.
        /// </summary>
        public UAC_Segment userAuthenticationCredential { get; set; }

        /// <summary>
        /// Gets and Sets the NotesAndCommentsForHeader of the Message.
        /// </summary>
        public NTE_Segment[] notesAndCommentsForHeader { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor for General Laboratory Order Response Message Segment
        /// </summary>
        public ORL_O36_Message() : base() { }

        /// <summary>
        /// Constructor for General Laboratory Order Response Message Segment
        /// </summary>
        public ORL_O36_Message(string message)
            : base()
        {
            // Splitting a CRLF message leaves empty strings, which MessageParser drops before any
            // tag is read.
            MessageParser(message.Split(new char[2] { '\r', '\n' }));
        }

        /// <summary>
        /// Constructor for General Laboratory Order Response Message Segment
        /// </summary>
        public ORL_O36_Message(string[] message)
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
            // Reading starts after the header at index 0. Any line shorter than three
            // characters throws.
            int segmentCounter = 1; string theseSegments = segmentCounter < segments.Length ? (segments[segmentCounter]).Substring(0, 3) : "";
            List<ERR_Segment> _error = new List<ERR_Segment>();
            List<SFT_Segment> _software = new List<SFT_Segment>();
            List<NTE_Segment> _notesAndCommentsForHeader = new List<NTE_Segment>();

            // MSA is optional here. If it is missing, messageAcknowledgment stays null and reading
            // goes on with ERR.
            if (theseSegments == "MSA")
            {
                messageAcknowledgment = new MSA_Segment(segments[segmentCounter++], fieldSeperator, encodingChars);
                theseSegments = segmentCounter < segments.Length ? (segments[segmentCounter]).Substring(0, 3) : "";
            }

            // The order MSA, ERR, SFT, UAC, NTE is fixed. A segment out of this order ends
            // parsing, and the segments after it are dropped without error.
            while (theseSegments == "ERR")
            {
                _error.Add(new ERR_Segment(segments[segmentCounter++], fieldSeperator, encodingChars));
                theseSegments = segmentCounter < segments.Length ? (segments[segmentCounter]).Substring(0, 3) : "";
            }

            while (theseSegments == "SFT")
            {
                _software.Add(new SFT_Segment(segments[segmentCounter++], fieldSeperator, encodingChars));
                theseSegments = segmentCounter < segments.Length ? (segments[segmentCounter]).Substring(0, 3) : "";
            }

            if (theseSegments == "UAC")
            {
                userAuthenticationCredential = new UAC_Segment(segments[segmentCounter++], fieldSeperator, encodingChars);
                theseSegments = segmentCounter < segments.Length ? (segments[segmentCounter]).Substring(0, 3) : "";
            }

            while (theseSegments == "NTE")
            {
                _notesAndCommentsForHeader.Add(new NTE_Segment(segments[segmentCounter++], fieldSeperator, encodingChars));
                theseSegments = segmentCounter < segments.Length ? (segments[segmentCounter]).Substring(0, 3) : "";
            }

            // Arrays are always assigned, so after parsing they are empty rather than null.
            // MessageAcknowledgment and the UAC field may still be null.
            this.error = _error.ToArray();
            this.software = _software.ToArray();
            this.notesAndCommentsForHeader = _notesAndCommentsForHeader.ToArray();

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

            // The output order matches the parse order, so a parsed message rebuilds with its
            // segments in the same sequence, each prefixed by CR.
            if (messageAcknowledgment != null)
                sbMessage.Append(cr + messageAcknowledgment.ToString(fieldSeperator, encodingChars));

            if (error != null && error.Count() > 0)
            {
                foreach (ERR_Segment _error in error)
                {
                    sbField.Append(cr);
                    sbField.Append(_error.ToString(fieldSeperator, encodingChars));
                }
                sbMessage.Append(sbField);
                sbField = new StringBuilder();
            }

            if (software != null && software.Count() > 0)
            {
                foreach (SFT_Segment _software in software)
                {
                    sbField.Append(cr);
                    sbField.Append(_software.ToString(fieldSeperator, encodingChars));
                }
                sbMessage.Append(sbField);
                sbField = new StringBuilder();
            }

            if (userAuthenticationCredential != null)
                sbMessage.Append(cr + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));

            if (notesAndCommentsForHeader != null && notesAndCommentsForHeader.Count() > 0)
            {
                foreach (NTE_Segment _notesAndCommentsForHeader in notesAndCommentsForHeader)
                {
                    sbField.Append(cr);
                    sbField.Append(_notesAndCommentsForHeader.ToString(fieldSeperator, encodingChars));
                }
                sbMessage.Append(sbField);
                sbField = new StringBuilder();
            }

            return sbMessage.ToString();
        }

        #endregion

        #region ACK
        /// <summary>
        /// Builds a ACK Message for this ORL_O36_Message
        /// </summary>
        /// <returns>ACK_Message</returns>
        protected override ACK_Message BuildACK()
        {
            ACK_Message returnMessage = new ACK_Message();

            MSH_Segment msh = new MSH_Segment(messageHeader.originalSegmentText);

            MSH_Segment MSH = new MSH_Segment();
            MSA_Segment MSA = new MSA_Segment();

            MSH.fieldSeparator = msh.fieldSeparator;
            MSH.encodingCharacters = msh.encodingCharacters;
            // Application and facility are swapped so the acknowledgement returns to the sender.
            MSH.sendingApplication = msh.receivingApplication;
            MSH.receivingApplication = msh.sendingApplication;
            MSH.sendingFacility = msh.receivingFacility;
            MSH.receivingFacility = msh.sendingFacility;
            MSH.dateTimeOfMessage = new DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
            // This is the reparsed header's type, so changing the code and structure to ACK leaves
            // this message unchanged.
            MSH.messageType = msh.messageType;
            MSH.messageType.messageCode = new DataTypes.ID_DataType("ACK");
            MSH.messageType.messageStructure = new DataTypes.ID_DataType("ACK");
            MSH.messageType.originalDataTypeText = "";
            MSH.messageControlId = msh.messageControlId;
            MSH.processingId = msh.processingId;
            // The version is forced to 2.7 and the code is always AA. The incoming control id is
            // echoed in both MSH and MSA.
            MSH.versionId = new DataTypes.VID_DataType("2.7");

            MSA.acknowledgmentCode = new DataTypes.ID_DataType("AA");
            MSA.messageControlId = msh.messageControlId;

            returnMessage.messageHeader = MSH;
            returnMessage.messageAcknowledgment = MSA;

            return returnMessage;
        }
        #endregion
    }
}
