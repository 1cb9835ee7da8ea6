using HL7.DataTypes;
using HL7.Segments;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Messages
{
    /// <summary>
    /// Order response message. Segments after the header are read in a fixed order: MSA, ERR, SFT,
    /// UAC, NTE. They are written back in that same order.
    /// </summary>
    public class ORB_O28_Message : Message
    {
        #region Properties
        private MSA_Segment _messageAcknowledgment;
        private ERR_Segment[] _error;
        private SFT_Segment[] _software;
        private UAC_Segment _userAuthenticationCredential;
        private NTE_Segment[] _notesAndCommentsForResponseHeader;
        public MSA_Segment messageAcknowledgment
        {
            get { return _messageAcknowledgment; }
            set { _messageAcknowledgment = value; }
        }
        public ERR_Segment[] error
        {
            get { return _error; }
            set { _error = value; }
        }
        public SFT_Segment[] software
        {
            get { return _software; }
            set { _software = value; }
        }
        public UAC_Segment userAuthenticationCredential
        {
            get { return _userAuthenticationCredential; }
            set { _userAuthenticationCredential = value; }
        }
        public NTE_Segment[] notesAndCommentsForResponseHeader
        {
            get { return _notesAndCommentsForResponseHeader; }
            set { _notesAndCommentsForResponseHeader = value; }
        }
        #endregion Properties
        /// <summary>
        /// Constructor. Builds an empty HL7 message.
        /// </summary>
        public ORB_O28_Message()
        {
        }
        /// <summary>
        /// Constructor. Accepts the message string to be parsed
        /// </summary>
        /// <param name="message">The message body</param>
        public ORB_O28_Message(string message)
        {
            // Splitting on both CR and LF means a CRLF line ending leaves an empty element between
            // segments.
            MessageParser(message.Split('\r', '\n'));
        }
        /// <summary>
        /// Constructor. Accepts a string array as the message.  The individual elements of the array contains the segment and the entire array makes up the message.
        /// </summary>
        /// <param name="message">The string array containing the message segments.</param>
        public ORB_O28_Message(string[] message)
        {
            MessageParser(message);
        }
        /// <summary>
        /// Implementation of the parsing method for the message.  This is the unique part of each HL7 message construction.
        /// </summary>
        /// <param name="segments">The array of individual segments of the message.</param>
        /// <param name="fieldSeperator">The character that sepates the individual fields in message.</param>
        /// <param name="encodingChars">The array of characters that provide reference for how the other meta characters are encoded within the message.</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Index 0 is the header segment, handled by the base parser, so reading starts at 1. A
            // message with only a header reads nothing.
            int _i = 1;
            // Every segment is assumed to be at least three characters long; a shorter one makes
            // Substring throw.
            string _seg = _i < segments.Length ? segments[_i].Substring(0, 3) : "";
            List<ERR_Segment> _errors = new List<ERR_Segment>();
            List<SFT_Segment> _software = new List<SFT_Segment>();
            List<NTE_Segment> _notes = new List<NTE_Segment>();
            // MSA is optional and read at most once. If the first segment after the header is not
            // MSA, nothing is set and parsing moves on to the ERR check.
            if (_seg == "MSA")
            {
                messageAcknowledgment = new MSA_Segment(segments[_i++], fieldSeperator, encodingChars);
                // Past the last segment, _seg becomes an empty string, which matches no tag, so
                // every later block is skipped.
                _seg = _i < segments.Length ? segments[_i].Substring(0, 3) : "";
            }
            // Each repeating group consumes consecutive segments with the same tag. A matching
            // segment that appears after a later group has started is not read and is silently
            // left out.
            while (_seg == "ERR")
            {
                _errors.Add(new ERR_Segment(segments[_i++], fieldSeperator, encodingChars));
                _seg = _i < segments.Length ? segments[_i].Substring(0, 3) : "";
            }
            while (_seg == "SFT")
            {
                _software.Add(new SFT_Segment(segments[_i++], fieldSeperator, encodingChars));
                _seg = _i < segments.Length ? segments[_i].Substring(0, 3) : "";
            }
            if (_seg == "UAC")
            {
                userAuthenticationCredential = new UAC_Segment(segments[_i++], fieldSeperator, encodingChars);
                _seg = _i < segments.Length ? segments[_i].Substring(0, 3) : "";
            }
            while (_seg == "NTE")
            {
                _notes.Add(new NTE_Segment(segments[_i++], fieldSeperator, encodingChars));
                _seg = _i < segments.Length ? segments[_i].Substring(0, 3) : "";
            }

            // Lists always become arrays, so after parsing these properties are empty rather than
            // null when their segments are absent.
            this.error = _errors.ToArray();
            this.software = _software.ToArray();
            this.notesAndCommentsForResponseHeader = _notes.ToArray();
        }
        /// <summary>
        /// Each segment is prefixed with a carriage return rather than followed by one, so the
        /// result begins with '\r' whenever any segment is present. An empty string means there was
        /// nothing to write.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder _return = new StringBuilder();
            StringBuilder _sb = new StringBuilder();
            char _l = '\r';
            if (messageAcknowledgment != null) _return.Append(_l + messageAcknowledgment.ToString(fieldSeperator, encodingChars));
            if (error != null && error.Count() != 0) 
            { 
                foreach (ERR_Segment _i in error) 
                {
                    _sb.Append(_l);
                    _sb.Append(_i.ToString(fieldSeperator, encodingChars));
                }
                _return.Append(_sb);
                // The buffer is reset after each group so that the next group's segments are not
                // appended a second time.
                _sb = new StringBuilder();
            } 
            if (software != null && software.Count() != 0) 
            { 
                foreach (SFT_Segment _i in software) 
                {
                    _sb.Append(_l);
                    _sb.Append(_i.ToString(fieldSeperator, encodingChars));
                }
                _return.Append(_sb);
                _sb = new StringBuilder();
            } 
            if (userAuthenticationCredential != null) _return.Append(_l + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            if (notesAndCommentsForResponseHeader != null && notesAndCommentsForResponseHeader.Count() != 0) 
            { 
                foreach (NTE_Segment _i in notesAndCommentsForResponseHeader) 
                {
                    _sb.Append(_l);
                    _sb.Append(_i.ToString(fieldSeperator, encodingChars));
                }
                _return.Append(_sb);
                _sb = new StringBuilder();
            } 
            return _return.ToString();
        }
        /// <summary>
        /// Creates an acknowledgement method for the message.  The acknowledgement "Ack" is a standard HL7 acknowledgement message that indicates some typical response information, like success/failure and errors that occurred during message processing.
        /// </summary>
        /// <returns></returns>
        protected override ACK_Message BuildACK()
        {
            ACK_Message _result = new ACK_Message();
            // The reply header is built from a fresh parse of the original header text, so changes
            // made to messageHeader after parsing are not reflected in the acknowledgement.
            MSH_Segment _orig = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment _msh = new MSH_Segment();
            MSA_Segment _msa = new MSA_Segment();
            _msh.fieldSeparator = _orig.fieldSeparator;
            _msh.encodingCharacters = _orig.encodingCharacters;
            // Sender and receiver, both application and facility, are swapped so that the
            // acknowledgement goes back to whoever sent the message.
            _msh.sendingApplication = _orig.receivingApplication;
            _msh.receivingApplication = _orig.sendingApplication;
            _msh.sendingFacility = _orig.receivingFacility;
            _msh.receivingFacility = _orig.sendingFacility;
            // The timestamp uses local time to the second, for example 20240131235959, with no
            // time zone offset.
            _msh.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            // This is the same messageType object as on _orig, so the next lines change it in
            // place. _orig is a local parse, so the message's own header is not affected.
            _msh.messageType = _orig.messageType;
            _msh.messageType.messageCode = new ID_DataType("ACK", false);
            _msh.messageType.messageStructure = new ID_DataType("ACK", false);
            // Clearing the original text makes the type be rebuilt from its changed components
            // instead of reusing the text that was parsed.
            _msh.messageType.originalDataTypeText = "";
            // The control id is echoed in both MSH and MSA so the sender can match this reply to
            // its message.
            _msh.messageControlId = _orig.messageControlId;
            _msh.processingId = _orig.processingId;
            _msh.versionId = new VID_DataType("2.7", false);
            // The acknowledgement code is always "AA", accepted, whatever the content of the
            // parsed message.
            _msa.acknowledgmentCode = new ID_DataType("AA", false);
            _msa.messageControlId = _orig.messageControlId;
            _result.messageHeader = _msh;
            _result.messageAcknowledgment = _msa;
            return _result;
        }
    }
}
