/*
 * Maps an ORI_O24 message between its segment lines and typed properties, and builds an
 * acknowledgment for it. Parser reads the lines after the header in a fixed order: MSA, repeated
 * ERR, repeated SFT, UAC, then repeated NTE. It stores each one in the matching property.
 * MessageToString writes the set properties back out in that same order, so the body keeps its
 * segment sequence. BuildACK works only from the stored header's original text: it swaps sender
 * and receiver and echoes the control ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.Structures;
using HL7.DataTypes;

namespace HL7.Messages
{
    /// <summary>
    /// Represents a HL7 ORI_O24 Message
    /// </summary>
    public class ORI_O24_Message : Message
    {
        /// <summary>
        /// After parsing, a single optional segment stays null when it is absent. The array fields
        /// below become empty arrays rather than null.
        /// </summary>
        private MSA_Segment _messageAcknowledgment;
        private ERR_Segment[] _error;
        private SFT_Segment[] _software;
        private UAC_Segment _userAuthenticationCredential;
        private NTE_Segment[] _notesAndCommentsForHeader;

        public MSA_Segment messageAcknowledgment { get { return _messageAcknowledgment; } set { _messageAcknowledgment = value; } }
        public ERR_Segment[] error { get { return _error; } set { _error = value; } }
        public SFT_Segment[] software { get { return _software; } set { _software = value; } }
        public UAC_Segment userAuthenticationCredential { get { return _userAuthenticationCredential; } set { _userAuthenticationCredential = value; } }
        public NTE_Segment[] notesAndCommentsForHeader { get { return _notesAndCommentsForHeader; } set { _notesAndCommentsForHeader = value; } }

        #region Constructors
        public ORI_O24_Message() { }

        /// <summary>
        /// Parse a ORI_O24 Message from its text.
        /// </summary>
        /// <param name="message">The ORI_O24 Message</param>
        public ORI_O24_Message(string message) { this.MessageParser(message.Split(new char[] { '\r', '\n' })); }

        /// <summary>
        /// Parse a ORI_O24 Message from its segments.
        /// </summary>
        /// <param name="message">The ORI_O24 Message</param>
        public ORI_O24_Message(String[] message) { this.MessageParser(message); }
        #endregion

        /// <summary>
        /// Index 0 is taken to be the MSH header, so parsing starts at index 1.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Each step looks at the three-letter header of segments[i] and takes the line only
            // when it matches the expected segment. A line out of order therefore ends parsing.
            // For MSA, NTE, SFT, the NTE is read, but the SFT and every line after it are dropped
            // without any error.
            int i = 1;
            // Substring(0, 3) throws on any line shorter than three characters. MessageParser
            // first drops the empty entries that splitting a CR LF pair produces.
            string segmentHeader = i < segments.Length ? segments[i].Substring(0, 3) : "";

			// Repeating segments are gathered in these lists and turned into arrays only after the
			// last step, so the properties are assigned once.
			List<ERR_Segment> _errorList = new List<ERR_Segment>();
			List<SFT_Segment> _softwareList = new List<SFT_Segment>();
			List<NTE_Segment> _notesAndCommentsForHeaderList = new List<NTE_Segment>();

        	if (segmentHeader == "MSA")
        	{
				messageAcknowledgment = new MSA_Segment(segments[i++], fieldSeperator, encodingChars);
				// Past the last line the header becomes an empty string, which no later test
				// matches, so every remaining step is skipped.
				segmentHeader = (i < segments.Length ? segments[i].Substring(0, 3) : "");
        	}
        	while (segmentHeader == "ERR")
        	{
				_errorList.Add(new ERR_Segment(segments[i++], fieldSeperator, encodingChars));
				segmentHeader = (i < segments.Length ? segments[i].Substring(0, 3) : "");
        	}
        	while (segmentHeader == "SFT")
        	{
				_softwareList.Add(new SFT_Segment(segments[i++], fieldSeperator, encodingChars));
				segmentHeader = (i < segments.Length ? segments[i].Substring(0, 3) : "");
        	}
        	if (segmentHeader == "UAC")
        	{
				userAuthenticationCredential = new UAC_Segment(segments[i++], fieldSeperator, encodingChars);
				segmentHeader = (i < segments.Length ? segments[i].Substring(0, 3) : "");
        	}
        	while (segmentHeader == "NTE")
        	{
				_notesAndCommentsForHeaderList.Add(new NTE_Segment(segments[i++], fieldSeperator, encodingChars));
				segmentHeader = (i < segments.Length ? segments[i].Substring(0, 3) : "");
        	}


					//Assign values to properties
			error = _errorList.ToArray();
			software = _softwareList.ToArray();
			notesAndCommentsForHeader = _notesAndCommentsForHeaderList.ToArray();
        }//end Parser

        /// <summary>
        /// Each present segment is written with a leading '\r'. The result therefore starts with
        /// '\r' when anything is set and is an empty string when nothing is. Null and empty arrays
        /// are both skipped.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder sSegment = new StringBuilder();

            char segDelimiter = '\r';


			if (this.messageAcknowledgment != null)
				sb.Append(segDelimiter + this.messageAcknowledgment.ToString(fieldSeperator, encodingChars));
			
			if (this.error != null && this.error.Count() != 0)
			{
				foreach (ERR_Segment el in this.error)
				{
					sSegment.Append(segDelimiter);
					sSegment.Append(el.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(sSegment);
				// The builder is replaced after each group because its contents stay in it after
				// sb.Append. Reusing it would write the earlier group again along with the next
				// one.
				sSegment = new StringBuilder();
			}
			if (this.software != null && this.software.Count() != 0)
			{
				foreach (SFT_Segment el in this.software)
				{
					sSegment.Append(segDelimiter);
					sSegment.Append(el.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(sSegment);
				sSegment = new StringBuilder();
			}
			if (this.userAuthenticationCredential != null)
				sb.Append(segDelimiter + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
			
			if (this.notesAndCommentsForHeader != null && this.notesAndCommentsForHeader.Count() != 0)
			{
				foreach (NTE_Segment el in this.notesAndCommentsForHeader)
				{
					sSegment.Append(segDelimiter);
					sSegment.Append(el.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(sSegment);
				sSegment = new StringBuilder();
			}
			return sb.ToString();
        }//end __MessageToString()

        /// <summary>
        /// The reply takes its values from a new MSH_Segment parsed from
        /// messageHeader.originalSegmentText, not from messageHeader's properties.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message msg = new ACK_Message();

            MSH_Segment msh = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment msh2 = new MSH_Segment();
            MSA_Segment msa = new MSA_Segment();

            msh2.fieldSeparator = msh.fieldSeparator;
            msh2.encodingCharacters = msh.encodingCharacters;
            // Sending and receiving application and facility are swapped so the reply is addressed
            // back to whoever sent the message.
            msh2.sendingApplication = msh.receivingApplication;
            msh2.receivingApplication = msh.sendingApplication;
            msh2.sendingFacility = msh.receivingFacility;
            msh2.receivingFacility = msh.sendingFacility;
            // The timestamp is the local time at which the reply is built, written as fourteen
            // digits from year down to seconds.
            msh2.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
            // The message type parsed from the incoming header is reused, with its code and its
            // structure both set to ACK.
            msh2.messageType = msh.messageType;
            msh2.messageType.messageCode = new ID_DataType("ACK");
            msh2.messageType.messageStructure = new ID_DataType("ACK");
            msh2.messageType.originalDataTypeText = ""; //must reset this value to string.empty
            // The incoming control ID is echoed here and again in MSA below, which ties this
            // acknowledgment to the message it answers.
            msh2.messageControlId = msh.messageControlId;
            msh2.processingId = msh.processingId;
            // The version is fixed at 2.7, whatever version the incoming header carries.
            msh2.versionId = new VID_DataType("2.7");

            // The acknowledgment code is always AA; nothing in the parsed body changes it.
            msa.acknowledgmentCode = new ID_DataType("AA");
            msa.messageControlId = msh.messageControlId;

            msg.messageHeader = msh2;
            msg.messageAcknowledgment = msa;

            return msg;
        }//end BuildACK()
    
    }//end ZZZ
}//end Namespace
