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
    /// Specimen-related order message. Segments are read in the order SFT, UAC, NTE, then a patient
    /// group, and written back in that order.
    /// </summary>
    public class OML_O21_Message : Message
    {
        #region Properties
        private SFT_Segment[] _software;
        private UAC_Segment _userAuthenticationCredential;
        private NTE_Segment[] _notesAndCommentsForHeader;
        private OML_O21_PATIENT_Structure _patient1;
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
        public OML_O21_PATIENT_Structure patient1
        {
            get { return _patient1; }
            set { _patient1 = value; }
        }
        #endregion Properties
        /// <summary>
        /// Constructor. Builds an empty HL7 message.
        /// </summary>
        public OML_O21_Message()
        {
        }
        /// <summary>
        /// Constructor. Accepts the message string to be parsed
        /// </summary>
        /// <param name="message">The message body</param>
        public OML_O21_Message(string message)
        {
            // Splitting on CR and LF means a CRLF line ending leaves empty elements between
            // segments.
            MessageParser(message.Split('\r', '\n'));
        }
        /// <summary>
        /// Constructor. Accepts a string array as the message.  The individual elements of the array contains the segment and the entire array makes up the message.
        /// </summary>
        /// <param name="message">The string array containing the message segments.</param>
        public OML_O21_Message(string[] message)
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
            // Index 0 is the header, which the base class handles, so reading starts at 1. A
            // message with only a header reads nothing.
            int _i = 1;
            // Segments shorter than three characters make Substring throw.
            string _seg = _i < segments.Length ? segments[_i].Substring(0, 3) : "";
            List<SFT_Segment> _software = new List<SFT_Segment>();
            List<NTE_Segment> _notes = new List<NTE_Segment>();
            // Only consecutive segments with the same tag are gathered. A repeat that comes after
            // a later group has started is skipped.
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
            // The patient group exists only if the next tag belongs to the structure. Otherwise
            // patient1 stays null.
            if (OML_O21_PATIENT_Structure.Contains(_seg))//start of structure
            {
                List<string> _structure = new List<string>();
                // Segments are consumed for as long as their tags belong to the structure. The
                // structure then divides them into its parts.
                while (OML_O21_PATIENT_Structure.Contains(_seg))//structure definition
                {
                    _structure.Add(segments[_i++]);
                    // At the end of the array, _seg is cleared and the loop stops, so the index
                    // never goes past the last element.
                    if (_i < segments.Length) { _seg = segments[_i].Substring(0, 3); }
                    else { _seg = ""; break; }
                }
                patient1 = new OML_O21_PATIENT_Structure(_structure.ToArray(), fieldSeperator, encodingChars);
            }

            // These properties are always arrays after parsing, empty when no such segments were
            // present.
            this.software = _software.ToArray();
            this.notesAndCommentsForHeader = _notes.ToArray();
        }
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
            // The patient group's text is appended as is, so that structure writes its own leading
            // separators.
            if (patient1 != null) _return.Append(patient1.ToString(fieldSeperator, encodingChars));
            return _return.ToString();
        }
        /// <summary>
        /// Creates an acknowledgement method for the message.  The acknowledgement "Ack" is a standard HL7 acknowledgement message that indicates some typical response information, like success/failure and errors that occurred during message processing.
        /// </summary>
        /// <returns></returns>
        protected override ACK_Message BuildACK()
        {
            ACK_Message _result = new ACK_Message();
            // The reply header comes from a fresh parse of the original text, not from the live
            // messageHeader.
            MSH_Segment _orig = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment _msh = new MSH_Segment();
            MSA_Segment _msa = new MSA_Segment();
            _msh.fieldSeparator = _orig.fieldSeparator;
            _msh.encodingCharacters = _orig.encodingCharacters;
            // Sender and receiver are swapped so that the acknowledgement returns to the original
            // sender.
            _msh.sendingApplication = _orig.receivingApplication;
            _msh.receivingApplication = _orig.sendingApplication;
            _msh.sendingFacility = _orig.receivingFacility;
            _msh.receivingFacility = _orig.sendingFacility;
            _msh.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            // This is the same object as _orig's messageType, changed in place to "ACK". _orig is
            // a local copy.
            _msh.messageType = _orig.messageType;
            _msh.messageType.messageCode = new ID_DataType("ACK", false);
            _msh.messageType.messageStructure = new ID_DataType("ACK", false);
            // Clearing the stored text makes the type be written from its updated components.
            _msh.messageType.originalDataTypeText = "";
            _msh.messageControlId = _orig.messageControlId;
            _msh.processingId = _orig.processingId;
            _msh.versionId = new VID_DataType("2.7", false);
            // The acknowledgement code is always "AA", accepted, and the control id is copied so
            // the sender can match the reply.
            _msa.acknowledgmentCode = new ID_DataType("AA", false);
            _msa.messageControlId = _orig.messageControlId;
            _result.messageHeader = _msh;
            _result.messageAcknowledgment = _msa;
            return _result;
        }
    }
}
