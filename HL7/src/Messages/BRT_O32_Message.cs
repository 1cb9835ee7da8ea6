using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;
using HL7.Segments;
using HL7.Structures;

namespace HL7.Messages
{
    /// <summary>
    /// Representation of an BRT_O32 message structure.
    /// </summary>
	public class BRT_O32_Message : Message
	{
        private MSA_Segment _messageAcknowledgment = null;
        private ERR_Segment[] _error = null;
        private SFT_Segment[] _software = null;
        private UAC_Segment _userAuthenticationCredential = null;
        private NTE_Segment[] _notesAndCommentsForResponseHeader = null;
        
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
        
        #region Constructors

        /// <summary>
        /// Create an instance of an BRT_O32 message with no data.
        /// </summary>
		public BRT_O32_Message()
		{
		}
        
        /// <summary>
        /// Create an instance of an BRT_O32 message with all properties set according
        /// to the contents of the string parameter,
        /// which must contain 
        /// the text representation of a valid BRT_O32 message. 
        /// </summary>
        /// <param name="message">Carriage Return
        /// delimited string containing a valid BRT_O32 message.
        /// </param>
        public BRT_O32_Message(string message)
        {
            base.MessageParser(message.Split(new char[] { '\r', '\n' }));
        }
        
        /// <summary>
        /// Create an instance of an BRT_O32 message with all properties set according
        /// to the contents of the array of strings,
        /// which must contain 
        /// the lines of text representation of a valid BRT_O32 message. 
        /// </summary>
        /// <param name="message">Array of strings
        /// which contains a valid BRT_O32 message.
        /// </param>
        public BRT_O32_Message(string[] message)
        {
            MessageParser(message);
        }
        #endregion
        #region Protected Methods

        
		/// <summary>
		/// Populates all properties
		/// from an array of HL7 Version 2.7 message segments.
		/// </summary>
		/// <param name="segments">Array of HL7 Version 2.7 message segments.</param>
        /// <param name="fieldSeperator">The character that separates fields.</param>
        /// <param name="encodingChars">The encoding characters used in the message.</param>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{

    // Index 0 is left to the base parser as the header, so reading starts at index 1. Each segment
    // must be at least three characters long for its identifier to be taken.
    int segmentIndex = 1;
    string segmentId = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";

    // traverse all segments for this message type.
    
    List<ERR_Segment> errorList = new List<ERR_Segment>();    
    List<SFT_Segment> softwareList = new List<SFT_Segment>();    
    List<NTE_Segment> notesAndCommentsForResponseHeaderList = new List<NTE_Segment>();    
    
    // Only one MSA is taken. When the last segment has been read the identifier becomes empty, so
    // every later check fails.
    if (segmentId == "MSA")
    {
        messageAcknowledgment = new MSA_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
        
        if (segmentIndex < segments.Length)
            segmentId = segments[segmentIndex].Substring(0, 3);
        else
            segmentId = "";
    }
    
    while (segmentId == "ERR")
    {
        errorList.Add(new ERR_Segment(segments[segmentIndex++], fieldSeperator, encodingChars));
        
        if (segmentIndex < segments.Length)
            segmentId = segments[segmentIndex].Substring(0, 3);
        else
            segmentId = "";
    }
    
    while (segmentId == "SFT")
    {
        softwareList.Add(new SFT_Segment(segments[segmentIndex++], fieldSeperator, encodingChars));
        
        if (segmentIndex < segments.Length)
            segmentId = segments[segmentIndex].Substring(0, 3);
        else
            segmentId = "";
    }
    
    // UAC is a single segment here, not a list as in EHC_E13. A second UAC in a row stops parsing.
    if (segmentId == "UAC")
    {
        userAuthenticationCredential = new UAC_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
        
        if (segmentIndex < segments.Length)
            segmentId = segments[segmentIndex].Substring(0, 3);
        else
            segmentId = "";
    }
    
    while (segmentId == "NTE")
    {
        notesAndCommentsForResponseHeaderList.Add(new NTE_Segment(segments[segmentIndex++], fieldSeperator, encodingChars));
        
        if (segmentIndex < segments.Length)
            segmentId = segments[segmentIndex].Substring(0, 3);
        else
            segmentId = "";
    }
    
        
            // These are assigned only after all segments are read, so a parse that throws partway
            // leaves these properties unchanged.
            error = errorList.ToArray();
            software = softwareList.ToArray();
            notesAndCommentsForResponseHeader = notesAndCommentsForResponseHeaderList.ToArray();
        }
		
        /// <summary>
        /// Returns the string representation of all properties.
        /// Returns an empty string if there are no child properties set.
        /// </summary>
        /// <param name="fieldSeperator">The character that separates fields.</param>
        /// <param name="encodingChars">The encoding characters used in the message.</param>
        /// <returns>String</returns>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
		{
        // Each segment is written with a carriage return before it, in the same order the parser
        // reads them, so the text can be parsed back. When any segment is present the result
        // begins with a carriage return.
        StringBuilder sb = new StringBuilder();
        StringBuilder sbChild = new StringBuilder();
		char cr = '\r';

            if (messageAcknowledgment != null)
                sb.Append(cr + messageAcknowledgment.ToString(fieldSeperator, encodingChars));
            if (error != null && error.Count() > 0)
            {
            foreach (ERR_Segment segment in error)
            {
                sbChild.Append(cr);
                sbChild.Append(segment.ToString(fieldSeperator, encodingChars));
            }
            sb.Append(sbChild);
            sbChild = new StringBuilder();
            }
            if (software != null && software.Count() > 0)
            {
            foreach (SFT_Segment segment in software)
            {
                sbChild.Append(cr);
                sbChild.Append(segment.ToString(fieldSeperator, encodingChars));
            }
            sb.Append(sbChild);
            sbChild = new StringBuilder();
            }
            if (userAuthenticationCredential != null)
                sb.Append(cr + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            if (notesAndCommentsForResponseHeader != null && notesAndCommentsForResponseHeader.Count() > 0)
            {
            foreach (NTE_Segment segment in notesAndCommentsForResponseHeader)
            {
                sbChild.Append(cr);
                sbChild.Append(segment.ToString(fieldSeperator, encodingChars));
            }
            sb.Append(sbChild);
            sbChild = new StringBuilder();
            }
            return sb.ToString();
		}

        
		/// <summary>
		/// Build an HL7 ACK message.
		/// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message ack = new ACK_Message();
            // The header is parsed again from its original text. Fields changed below therefore
            // belong to this separate copy and do not alter messageHeader.
            MSH_Segment inbound = new MSH_Segment(messageHeader.originalSegmentText);
            MSH_Segment msh = new MSH_Segment();
            MSA_Segment msa=new MSA_Segment();
            
            msh.fieldSeparator = inbound.fieldSeparator;
            msh.encodingCharacters = inbound.encodingCharacters;
            // Sender and receiver are swapped so the reply goes back to the system that sent the
            // message.
            msh.sendingApplication = inbound.receivingApplication;
            msh.receivingApplication = inbound.sendingApplication;
            msh.sendingFacility = inbound.receivingFacility;
            msh.receivingFacility = inbound.sendingFacility;
            msh.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"),false);
            // The inbound message type object is reused and then changed. Its code and structure
            // are both overwritten with ACK, and its original text is cleared.
            msh.messageType = inbound.messageType;
            msh.messageType.messageCode = new ID_DataType("ACK",false);
            msh.messageType.messageStructure = new ID_DataType("ACK",false);
            msh.messageType.originalDataTypeText = "";
            // The inbound control id is echoed in both MSH and MSA so the sender can match this
            // reply to its message.
            msh.messageControlId = inbound.messageControlId;
            msh.processingId = inbound.processingId;
            // The version is always set to 2.7, whatever version the inbound header declared.
            msh.versionId = new VID_DataType("2.7",false);
            
            msa.acknowledgmentCode = new ID_DataType("AA",false);
            msa.messageControlId = inbound.messageControlId;
                
            ack.messageHeader = msh;
            ack.messageAcknowledgment = msa;
            return ack;
        }
		#endregion
	}

}
