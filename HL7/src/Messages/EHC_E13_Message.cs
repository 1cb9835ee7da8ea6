/*
 * Holds one EHC_E13 message as typed segment objects and converts between that form and delimited
 * text. The text constructors split raw input into lines and pass them to the inherited
 * MessageParser. Parser is the override that walks those lines in one fixed order, fills the
 * single-segment fields and collects repeatable segments and REQUEST groups into arrays.
 * MessageToString writes the same fields back in that same order. BuildACK reads
 * messageHeader.originalSegmentText, so the header must be set before an acknowledgement is built.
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
    /// <summary>
    /// Representation of an EHC_E13 message structure.
    /// </summary>
	public class EHC_E13_Message : Message
	{
        /// <summary>
        /// Repeatable segments are held as arrays and single ones as plain references; all stay
        /// null until parsed or assigned, and after Parser runs every array field is non-null,
        /// possibly empty.
        /// </summary>
        private SFT_Segment[] _software = null;
        private UAC_Segment[] _userAuthenticationCredential = null;
        private MSA_Segment _messageAcknowledgement = null;
        private ERR_Segment[] _error = null;
        private RFI_Segment _requestForInformation = null;
        private CTD_Segment[] _contactData = null;
        private IVC_Segment _invoice = null;
        private PSS_Segment _productServiceSection = null;
        private PSG_Segment _productServiceGroup = null;
        private PID_Segment _personIdentification = null;
        private PSL_Segment _productServiceLineItem = null;
        /// <summary>
        /// Each element is one group of consecutive segments that Parser cut out of the line
        /// sequence, starting a new element wherever a group start is seen.
        /// </summary>
        private EHC_E13_REQUEST_Structure[] _request = null;
        
        public SFT_Segment[] software
        {
            get { return _software; }
            set { _software = value; }
        }
        
        public UAC_Segment[] userAuthenticationCredential
        {
            get { return _userAuthenticationCredential; }
            set { _userAuthenticationCredential = value; }
        }
        
        public MSA_Segment messageAcknowledgement
        {
            get { return _messageAcknowledgement; }
            set { _messageAcknowledgement = value; }
        }
        
        public ERR_Segment[] error
        {
            get { return _error; }
            set { _error = value; }
        }
        
        public RFI_Segment requestForInformation
        {
            get { return _requestForInformation; }
            set { _requestForInformation = value; }
        }
        
        public CTD_Segment[] contactData
        {
            get { return _contactData; }
            set { _contactData = value; }
        }
        
        public IVC_Segment invoice
        {
            get { return _invoice; }
            set { _invoice = value; }
        }
        
        public PSS_Segment productServiceSection
        {
            get { return _productServiceSection; }
            set { _productServiceSection = value; }
        }
        
        public PSG_Segment productServiceGroup
        {
            get { return _productServiceGroup; }
            set { _productServiceGroup = value; }
        }
        
        public PID_Segment personIdentification
        {
            get { return _personIdentification; }
            set { _personIdentification = value; }
        }
        
        public PSL_Segment productServiceLineItem
        {
            get { return _productServiceLineItem; }
            set { _productServiceLineItem = value; }
        }
        
        public EHC_E13_REQUEST_Structure[] request
        {
            get { return _request; }
            set { _request = value; }
        }
        
        #region Constructors

        /// <summary>
        /// Create an instance of an EHC_E13 message with no data.
        /// </summary>
		public EHC_E13_Message()
		{
		}
        
        /// <summary>
        /// Create an instance of an EHC_E13 message with all properties set according
        /// to the contents of the string parameter,
        /// which must contain 
        /// the text representation of a valid EHC_E13 message. 
        /// </summary>
        /// <param name="message">Carriage Return
        /// delimited string containing a valid EHC_E13 message.
        /// </param>
        public EHC_E13_Message(string message)
        {
            // Splitting on both '\r' and '\n' accepts text with either line ending.
            base.MessageParser(message.Split(new char[] { '\r', '\n' }));
        }
        
        /// <summary>
        /// Create an instance of an EHC_E13 message with all properties set according
        /// to the contents of the array of strings,
        /// which must contain 
        /// the lines of text representation of a valid EHC_E13 message. 
        /// </summary>
        /// <param name="message">Array of strings
        /// which contains a valid EHC_E13 message.
        /// </param>
        public EHC_E13_Message(string[] message)
        {
            // Unlike the string overload, no splitting is done, so each array element must already
            // be exactly one segment line.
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

    // Index 0 is skipped, so reading starts at the second line.
    int segmentIndex = 1;
    // A segment is recognised only by its first three characters, for example "SFT|..." yields
    // "SFT"; an array with a single line leaves the id empty, so no step below matches and every
    // field keeps its empty result.
    string segmentId = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";

    // traverse all segments for this message type.
    
    List<SFT_Segment> softwareList = new List<SFT_Segment>();    
    // Each list gathers the repeats of one segment kind and becomes an array only at the end, so a
    // parse that finds none still produces an empty array rather than null.
    List<UAC_Segment> userAuthenticationCredentialList = new List<UAC_Segment>();    
    List<ERR_Segment> errorList = new List<ERR_Segment>();    
    List<CTD_Segment> contactDataList = new List<CTD_Segment>();    
    List<EHC_E13_REQUEST_Structure> requestList = new List<EHC_E13_REQUEST_Structure>();    
    
    // Steps run strictly in this order and never go back: a segment that turns up after its step
    // has passed is not taken by that step, and parsing stops at the first line no remaining step
    // accepts, leaving the lines after it unread.
    while (segmentId == "SFT")
    {
        softwareList.Add(new SFT_Segment(segments[segmentIndex++], fieldSeperator, encodingChars));
        
        // Every step ends with this same look-ahead, which sets the id of the next line or an
        // empty id once the array is used up, so the following checks stop cleanly at the end of
        // input.
        if (segmentIndex < segments.Length)
            segmentId = segments[segmentIndex].Substring(0, 3);
        else
            segmentId = "";
    }
    
    while (segmentId == "UAC")
    {
        userAuthenticationCredentialList.Add(new UAC_Segment(segments[segmentIndex++], fieldSeperator, encodingChars));
        
        if (segmentIndex < segments.Length)
            segmentId = segments[segmentIndex].Substring(0, 3);
        else
            segmentId = "";
    }
    
    // A single-occurrence step consumes at most one line, so a second MSA directly after the first
    // is left for the steps below.
    if (segmentId == "MSA")
    {
        messageAcknowledgement = new MSA_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
        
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
    
    if (segmentId == "RFI")
    {
        requestForInformation = new RFI_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
        
        if (segmentIndex < segments.Length)
            segmentId = segments[segmentIndex].Substring(0, 3);
        else
            segmentId = "";
    }
    
    while (segmentId == "CTD")
    {
        contactDataList.Add(new CTD_Segment(segments[segmentIndex++], fieldSeperator, encodingChars));
        
        if (segmentIndex < segments.Length)
            segmentId = segments[segmentIndex].Substring(0, 3);
        else
            segmentId = "";
    }
    
    if (segmentId == "IVC")
    {
        invoice = new IVC_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
        
        if (segmentIndex < segments.Length)
            segmentId = segments[segmentIndex].Substring(0, 3);
        else
            segmentId = "";
    }
    
    if (segmentId == "PSS")
    {
        productServiceSection = new PSS_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
        
        if (segmentIndex < segments.Length)
            segmentId = segments[segmentIndex].Substring(0, 3);
        else
            segmentId = "";
    }
    
    if (segmentId == "PSG")
    {
        productServiceGroup = new PSG_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
        
        if (segmentIndex < segments.Length)
            segmentId = segments[segmentIndex].Substring(0, 3);
        else
            segmentId = "";
    }
    
    if (segmentId == "PID")
    {
        personIdentification = new PID_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
        
        if (segmentIndex < segments.Length)
            segmentId = segments[segmentIndex].Substring(0, 3);
        else
            segmentId = "";
    }
    
    if (segmentId == "PSL")
    {
        productServiceLineItem = new PSL_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
        
        if (segmentIndex < segments.Length)
            segmentId = segments[segmentIndex].Substring(0, 3);
        else
            segmentId = "";
    }
    
    // Grouping needs both helper checks: Contains decides whether a line still belongs to the
    // REQUEST block and StartOfStructure decides where one group ends and the next begins.
    if (EHC_E13_REQUEST_Structure.Contains(segmentId))
    {
        List<string> structureSegments = new List<string>();
        while (EHC_E13_REQUEST_Structure.Contains(segmentId))
        {
            // The Count test keeps the first start line from emitting an empty group; for ids A,
            // B, A, B where only A starts a group, the lines are cut into two groups [A, B] and
            // [A, B].
            if (EHC_E13_REQUEST_Structure.StartOfStructure(segmentId) && structureSegments.Count > 0)
            {
                requestList.Add(new EHC_E13_REQUEST_Structure(structureSegments.ToArray(), fieldSeperator, encodingChars));
                structureSegments = new List<string>();
            }
            // The line is buffered after the flush check, so a start line always opens the new
            // group rather than closing the old one.
            structureSegments.Add(segments[segmentIndex++]);
            if (segmentIndex < segments.Length)
                segmentId = segments[segmentIndex].Substring(0, 3);
            else
            {
                // Breaking here ends the loop at the end of the array whatever Contains would
                // report for an empty id.
                segmentId = "";
                break;   
            }
        }
        // The last group is never flushed inside the loop, so it is added here; this runs only
        // when the block held at least one line, so the buffer is never empty.
        requestList.Add(new EHC_E13_REQUEST_Structure(structureSegments.ToArray(), fieldSeperator, encodingChars));
    }
    
        
            // The arrays replace any values the fields held before, while single-segment fields
            // not met in this parse keep their earlier values.
            software = softwareList.ToArray();
            userAuthenticationCredential = userAuthenticationCredentialList.ToArray();
            error = errorList.ToArray();
            contactData = contactDataList.ToArray();
            request = requestList.ToArray();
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
        // sb holds the finished text, and sbChild builds one repeating group at a time before it
        // is appended.
        StringBuilder sb = new StringBuilder();
        StringBuilder sbChild = new StringBuilder();
		// Every segment is written with a carriage return in front of it, so a non-empty result
		// starts with '\r' and has none at the end.
		char cr = '\r';

            // Groups are written in the same order Parser reads them, so text produced here can be
            // parsed back into the same fields.
            if (software != null && software.Count() > 0)
            {
            foreach (SFT_Segment segment in software)
            {
                sbChild.Append(cr);
                sbChild.Append(segment.ToString(fieldSeperator, encodingChars));
            }
            sb.Append(sbChild);
            // sbChild is replaced after each group is appended so that the next group does not
            // repeat the lines already written.
            sbChild = new StringBuilder();
            }
            if (userAuthenticationCredential != null && userAuthenticationCredential.Count() > 0)
            {
            foreach (UAC_Segment segment in userAuthenticationCredential)
            {
                sbChild.Append(cr);
                sbChild.Append(segment.ToString(fieldSeperator, encodingChars));
            }
            sb.Append(sbChild);
            sbChild = new StringBuilder();
            }
            // A null single segment is simply left out, and a message with nothing set gives an
            // empty string.
            if (messageAcknowledgement != null)
                sb.Append(cr + messageAcknowledgement.ToString(fieldSeperator, encodingChars));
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
            if (requestForInformation != null)
                sb.Append(cr + requestForInformation.ToString(fieldSeperator, encodingChars));
            if (contactData != null && contactData.Count() > 0)
            {
            foreach (CTD_Segment segment in contactData)
            {
                sbChild.Append(cr);
                sbChild.Append(segment.ToString(fieldSeperator, encodingChars));
            }
            sb.Append(sbChild);
            sbChild = new StringBuilder();
            }
            if (invoice != null)
                sb.Append(cr + invoice.ToString(fieldSeperator, encodingChars));
            if (productServiceSection != null)
                sb.Append(cr + productServiceSection.ToString(fieldSeperator, encodingChars));
            if (productServiceGroup != null)
                sb.Append(cr + productServiceGroup.ToString(fieldSeperator, encodingChars));
            if (personIdentification != null)
                sb.Append(cr + personIdentification.ToString(fieldSeperator, encodingChars));
            if (productServiceLineItem != null)
                sb.Append(cr + productServiceLineItem.ToString(fieldSeperator, encodingChars));
            // No carriage return is added in front of a REQUEST group; each group's own ToString
            // text is appended exactly as returned.
            if (request != null && request.Count() > 0)
            {
            foreach (EHC_E13_REQUEST_Structure child in request)
            {
                sbChild.Append(child.ToString(fieldSeperator, encodingChars));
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
            // The reply header is built from a fresh parse of the stored inbound header text
            // rather than from the parsed messageHeader fields.
            MSH_Segment inbound = new MSH_Segment(messageHeader.originalSegmentText);
            MSH_Segment msh = new MSH_Segment();
            MSA_Segment msa=new MSA_Segment();
            
            msh.fieldSeparator = inbound.fieldSeparator;
            msh.encodingCharacters = inbound.encodingCharacters;
            // Sender and receiver application and facility are swapped so the acknowledgement goes
            // back to the system that sent the message.
            msh.sendingApplication = inbound.receivingApplication;
            msh.receivingApplication = inbound.sendingApplication;
            msh.sendingFacility = inbound.receivingFacility;
            msh.receivingFacility = inbound.sendingFacility;
            // The timestamp is local time, written as fourteen digits running from year down to
            // second.
            msh.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"),false);
            // messageType is the object taken from inbound, so the changes below edit that object
            // in place, turning the type into ACK^ACK.
            msh.messageType = inbound.messageType;
            msh.messageType.messageCode = new ID_DataType("ACK",false);
            msh.messageType.messageStructure = new ID_DataType("ACK",false);
            msh.messageType.originalDataTypeText = "";
            // The inbound control ID is copied into both MSH and MSA so the sender can match this
            // reply to its message.
            msh.messageControlId = inbound.messageControlId;
            msh.processingId = inbound.processingId;
            // The version is always written as 2.7, whatever version the inbound header carried.
            msh.versionId = new VID_DataType("2.7",false);
            
            // The code is always the accept value "AA"; no field of the parsed message is checked
            // before it is set.
            msa.acknowledgmentCode = new ID_DataType("AA",false);
            msa.messageControlId = inbound.messageControlId;
                
            ack.messageHeader = msh;
            ack.messageAcknowledgment = msa;
            return ack;
        }
		#endregion
	}

}
