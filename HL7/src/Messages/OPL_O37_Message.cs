using HL7.DataTypes;
using HL7.Segments;
using HL7.Structures;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Messages
{
    /// <summary>
    /// Laboratory order message. Segments are read in the order SFT, UAC, NTE, PRT, then a
    /// guarantor group, and written back in the same order.
    /// </summary>
    public class OPL_O37_Message : Message
    {
        #region Properties
        private SFT_Segment[] _software;
        private UAC_Segment _userAuthenticationCredential;
        private NTE_Segment[] _notesAndCommentsForHeader;
        private PRT_Segment[] _participation;
        private OPL_O37_GUARANTOR_Structure _guarantor;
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
        public NTE_Segment[] notesAndCommentsForHeader
        {
            get { return _notesAndCommentsForHeader; }
            set { _notesAndCommentsForHeader = value; }
        }
        public PRT_Segment[] participation
        {
            get { return _participation; }
            set { _participation = value; }
        }
        public OPL_O37_GUARANTOR_Structure guarantor
        {
            get { return _guarantor; }
            set { _guarantor = value; }
        }
        #endregion Properties
        /// <summary>
        /// Constructor. Builds an empty HL7 message.
        /// </summary>
        public OPL_O37_Message()
        {
        }
        /// <summary>
        /// Constructor. Accepts the message string to be parsed
        /// </summary>
        /// <param name="message">The message body</param>
        public OPL_O37_Message(string message)
        {
            // Splitting on both CR and LF means a CRLF line ending leaves an empty element between
            // segments.
            MessageParser(message.Split('\r', '\n'));
        }
        /// <summary>
        /// Constructor. Accepts a string array as the message.  The individual elements of the array contains the segment and the entire array makes up the message.
        /// </summary>
        /// <param name="message">The string array containing the message segments.</param>
        public OPL_O37_Message(string[] message)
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
            // Index 0 is the header segment, parsed by the base class, so reading starts at 1. A
            // message made of only a header reads nothing.
            int _i = 1;
            // Every segment must be at least three characters long. MessageParser drops empty
            // elements before Substring runs.
            string _seg = _i < segments.Length ? segments[_i].Substring(0, 3) : "";
            List<SFT_Segment> _software = new List<SFT_Segment>();
            List<NTE_Segment> _notes = new List<NTE_Segment>();
            List<PRT_Segment> _participations = new List<PRT_Segment>();
            // Each repeating group takes only consecutive segments with its tag. A matching
            // segment found after a later group has begun is not read.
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
            // PRT segments that appear here are participations at the header level. Any found
            // later belong to the guarantor group only if that structure claims the tag.
            while (_seg == "PRT")
            {
                _participations.Add(new PRT_Segment(segments[_i++], fieldSeperator, encodingChars));
                _seg = _i < segments.Length ? segments[_i].Substring(0, 3) : "";
            }
            // The guarantor group is built only when the current tag is one that the structure
            // accepts. If it is absent, guarantor stays null.
            if (OPL_O37_GUARANTOR_Structure.Contains(_seg))//start of structure
            {
                List<string> _structure = new List<string>();
                // All following segments are gathered for as long as their tags belong to the
                // structure. The structure itself is then responsible for splitting them into its
                // own parts.
                while (OPL_O37_GUARANTOR_Structure.Contains(_seg))//structure definition
                {
                    _structure.Add(segments[_i++]);
                    // When the last segment is reached, _seg is cleared and the loop ends, so
                    // nothing indexes past the end of the array.
                    if (_i < segments.Length) { _seg = segments[_i].Substring(0, 3); }
                    else { _seg = ""; break; }
                }
                guarantor = new OPL_O37_GUARANTOR_Structure(_structure.ToArray(), fieldSeperator, encodingChars);
            }

            // Lists always become arrays, so these properties are empty rather than null after
            // parsing.
            this.software = _software.ToArray();
            this.notesAndCommentsForHeader = _notes.ToArray();
            this.participation = _participations.ToArray();
        }
        /// <summary>
        /// Each segment is written with a leading carriage return. The guarantor's output is
        /// appended as is, so it must supply its own separators.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder _return = new StringBuilder();
            StringBuilder _sb = new StringBuilder();
            char _l = '\r';
            if (software != null && software.Count() != 0) 
            { 
                foreach (SFT_Segment _i in software) 
                {
                    _sb.Append(_l);
                    _sb.Append(_i.ToString(fieldSeperator, encodingChars));
                }
                _return.Append(_sb);
                // The buffer is reset after each group so that the next group does not repeat
                // earlier segments.
                _sb = new StringBuilder();
            } 
            if (userAuthenticationCredential != null) _return.Append(_l + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            if (notesAndCommentsForHeader != null && notesAndCommentsForHeader.Count() != 0) 
            { 
                foreach (NTE_Segment _i in notesAndCommentsForHeader) 
                {
                    _sb.Append(_l);
                    _sb.Append(_i.ToString(fieldSeperator, encodingChars));
                }
                _return.Append(_sb);
                _sb = new StringBuilder();
            } 
            if (participation != null && participation.Count() != 0) 
            { 
                foreach (PRT_Segment _i in participation) 
                {
                    _sb.Append(_l);
                    _sb.Append(_i.ToString(fieldSeperator, encodingChars));
                }
                _return.Append(_sb);
                _sb = new StringBuilder();
            } 
            if (guarantor != null) _return.Append(guarantor.ToString(fieldSeperator, encodingChars));
            return _return.ToString();
        }
        /// <summary>
        /// Creates an acknowledgement method for the message.  The acknowledgement "Ack" is a standard HL7 acknowledgement message that indicates some typical response information, like success/failure and errors that occurred during message processing.
        /// </summary>
        /// <returns></returns>
        protected override ACK_Message BuildACK()
        {
            ACK_Message _result = new ACK_Message();
            // The header is parsed again from its original text, so changes made to messageHeader
            // after parsing do not reach the reply.
            MSH_Segment _orig = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment _msh = new MSH_Segment();
            MSA_Segment _msa = new MSA_Segment();
            _msh.fieldSeparator = _orig.fieldSeparator;
            _msh.encodingCharacters = _orig.encodingCharacters;
            // Application and facility are swapped so that the acknowledgement is addressed to the
            // original sender.
            _msh.sendingApplication = _orig.receivingApplication;
            _msh.receivingApplication = _orig.sendingApplication;
            _msh.sendingFacility = _orig.receivingFacility;
            _msh.receivingFacility = _orig.sendingFacility;
            // The timestamp uses local time to the second, for example 20240131235959, with no
            // offset.
            _msh.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            // This is a shared reference to _orig's messageType, which is modified in place on the
            // next lines. _orig is a local copy, so the message's own header stays unchanged.
            _msh.messageType = _orig.messageType;
            _msh.messageType.messageCode = new ID_DataType("ACK", false);
            _msh.messageType.messageStructure = new ID_DataType("ACK", false);
            // Clearing the stored text makes the type be written from its new components.
            _msh.messageType.originalDataTypeText = "";
            _msh.messageControlId = _orig.messageControlId;
            _msh.processingId = _orig.processingId;
            _msh.versionId = new VID_DataType("2.7", false);
            // The acknowledgement code is always "AA", accepted, and the control id is echoed for
            // matching.
            _msa.acknowledgmentCode = new ID_DataType("AA", false);
            _msa.messageControlId = _orig.messageControlId;
            _result.messageHeader = _msh;
            _result.messageAcknowledgment = _msa;
            return _result;
        }
    }
}
