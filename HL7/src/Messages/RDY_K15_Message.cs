/*
 * Holds a display response message as typed segment properties and converts it to and from segment
 * text. Parser walks the segment list in one fixed order: repeated SFT, UAC, MSA, ERR, QAK, QPD,
 * repeated DSP, then DSC. It stores each segment that fits the next slot, and nothing is stored
 * from the first tag that does not fit onward. MessageToString writes the same properties back in
 * that order. BuildACK derives an accepting acknowledgement from the stored message header,
 * swapping sender and receiver.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System;
using HL7.Segments;

namespace HL7.Messages { 
	/// <summary>
	/// RDY_K15_Message - RDY_K15 - Display Response (event K15)
    /// RDY_K15 - Message
	/// </summary>
	public class RDY_K15_Message : Message {
		/// <summary>
		/// Stays null after the default constructor, but Parser always replaces it with an array,
		/// empty when no SFT segment was read, so MessageToString checks for both cases.
		/// </summary>
		private SFT_Segment[] _softwareSegment;
		private UAC_Segment _userAuthenticationCredential;
		private MSA_Segment _messageAcknowledgement;
        private ERR_Segment _error;
        private QAK_Segment _queryAcknowledgement;
        private QPD_Segment _queryParameterDefinitionSegment;
        /// <summary>
        /// Filled the same way as the SFT array: null until Parser runs, then an array in reading
        /// order, possibly of length 0.
        /// </summary>
        private DSP_Segment[] _displayData;
        private DSC_Segment _continuationPointer;
        /// <summary>
        /// SFT occurs 0 or more times
        /// </summary>
		public SFT_Segment[] softwareSegment { 
            get { return this._softwareSegment; }
			set { this._softwareSegment = value; }
		}

		/// <summary>
		/// UAC occurs 0-1 times
		/// </summary>
		public UAC_Segment userAuthenticationCredential  { 
            get { return this._userAuthenticationCredential; }
			set { this._userAuthenticationCredential = value; }
		}

		/// <summary>
		/// MSA occurs 1-1 times
		/// </summary>
		public MSA_Segment messageAcknowledgement  { 
            get { return this._messageAcknowledgement; }
			set { this._messageAcknowledgement = value; }
		}

		/// <summary>
		/// ERR occurs 0-1 times
		/// </summary>
		public ERR_Segment error  { 
            get { return this._error; }
			set { this._error = value; }
		}

		/// <summary>
		/// QAK occurs 0-1 times
		/// </summary>
		public QAK_Segment queryAcknowledgement  { 
            get { return this._queryAcknowledgement; }
			set { this._queryAcknowledgement = value; }
		}

		/// <summary>
		/// QPD occurs 0-1 times
		/// </summary>
		public QPD_Segment queryParameterDefinitionSegment  { 
            get { return this._queryParameterDefinitionSegment; }
			set { this._queryParameterDefinitionSegment = value; }
		}

		/// <summary>
		/// DSP occurs 0 or more times
		/// </summary>
		public DSP_Segment[] displayData { 
            get { return this._displayData; }
			set { this._displayData = value; }
		}

		/// <summary>
		/// DSC occurs 0-1 times
		/// </summary>
		public DSC_Segment continuationPointer  { 
            get { return this._continuationPointer; }
			set { this._continuationPointer = value; }
		}


		/// <summary>
		/// Default constructor
		/// </summary>
		public RDY_K15_Message() : base() {
		}

		/// <summary>
		/// Message Constructor with a valid HL7 Message string, split on
		/// carriage returns and line feeds to break the string up by segments.
		/// </summary>
		/// <param name="message">string - Valid HL7 Message</param>
		public RDY_K15_Message(string message) {
			// Splits on either carriage return or line feed, then follows the same path as the
			// string[] constructor.
			MessageParser(message.Split('\r','\n'));
		}

		/// <summary>
		/// Message Constructor with a HL7 Message that has been broken up by segments
		/// </summary>
		/// <param name="message">string[] - Valid HL7 Message split by segment</param>
		public RDY_K15_Message(string[] message) {
			MessageParser(message);
		}
        /// <summary>
        /// A single cursor i only moves forward, and val holds the tag at i, or an empty string
        /// once i passes the end, which matches none of the tags and ends every later check.
        /// Example: [MSH, MSA, DSP, DSP, DSC] fills messageAcknowledgement, two displayData entries
        /// and continuationPointer, and leaves the other single slots null.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
// The first three characters are taken as the segment tag.
int i = 1; string val = i < segments.Length ? segments[i].Substring(0, 3) : "";
List<SFT_Segment> tempsoftwareSegment = new List<SFT_Segment>();
List<DSP_Segment> tempdisplayData = new List<DSP_Segment>();
// The refresh of val after each consumed segment is what moves matching on to the next slot;
// without it the loop would keep seeing the same tag.
while(val=="SFT") { tempsoftwareSegment.Add(new SFT_Segment(segments[i++], fieldSeperator, encodingChars)); val = i < segments.Length ? segments[i].Substring(0, 3) : "";}
if (val == "UAC") { this.userAuthenticationCredential = new UAC_Segment(segments[i++], fieldSeperator, encodingChars); val = i < segments.Length ? segments[i].Substring(0, 3) : "";}
// MSA is documented as required, but a missing one is not an error: the property stays null and
// matching goes on with ERR.
if (val == "MSA") { this.messageAcknowledgement = new MSA_Segment(segments[i++], fieldSeperator, encodingChars); val = i < segments.Length ? segments[i].Substring(0, 3) : "";}
if (val == "ERR") { this.error = new ERR_Segment(segments[i++], fieldSeperator, encodingChars); val = i < segments.Length ? segments[i].Substring(0, 3) : "";}
if (val == "QAK") { this.queryAcknowledgement = new QAK_Segment(segments[i++], fieldSeperator, encodingChars); val = i < segments.Length ? segments[i].Substring(0, 3) : "";}
if (val == "QPD") { this.queryParameterDefinitionSegment = new QPD_Segment(segments[i++], fieldSeperator, encodingChars); val = i < segments.Length ? segments[i].Substring(0, 3) : "";}
while(val=="DSP") { tempdisplayData.Add(new DSP_Segment(segments[i++], fieldSeperator, encodingChars)); val = i < segments.Length ? segments[i].Substring(0, 3) : "";}
if (val == "DSC") { this.continuationPointer = new DSC_Segment(segments[i++], fieldSeperator, encodingChars); val = i < segments.Length ? segments[i].Substring(0, 3) : "";}
// The lists are turned into arrays only after all matching ends, so the repeating properties keep
// their old values if a constructor above throws.
this.softwareSegment = tempsoftwareSegment.ToArray();
this.displayData = tempdisplayData.ToArray();
}

        protected override string MessageToString(char fieldSeperator, char[] encodingChars) { 
			StringBuilder str = new StringBuilder();
			StringBuilder arr = new StringBuilder();
			char cr = '\r';
// Every segment, repeating or single, is written with a leading carriage return, so the result
// starts with CR and ends without one; two SFT segments give CR SFT text CR SFT text.
if (this.softwareSegment != null && this.softwareSegment.Count() != 0) {
foreach (SFT_Segment seg in this.softwareSegment) {
arr.Append(cr);
arr.Append(seg.ToString(fieldSeperator, encodingChars));
}
str.Append(arr);
arr = new StringBuilder();
} 
// Single segments are written only when non-null and in Parser's order, so a parsed message writes
// its stored segments back in the order they were read.
if (this.userAuthenticationCredential != null) str.Append(cr + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
if (this.messageAcknowledgement != null) str.Append(cr + this.messageAcknowledgement.ToString(fieldSeperator, encodingChars));
if (this.error != null) str.Append(cr + this.error.ToString(fieldSeperator, encodingChars));
if (this.queryAcknowledgement != null) str.Append(cr + this.queryAcknowledgement.ToString(fieldSeperator, encodingChars));
if (this.queryParameterDefinitionSegment != null) str.Append(cr + this.queryParameterDefinitionSegment.ToString(fieldSeperator, encodingChars));
if (this.displayData != null && this.displayData.Count() != 0) {
foreach (DSP_Segment seg in this.displayData) {
arr.Append(cr);
arr.Append(seg.ToString(fieldSeperator, encodingChars));
}
str.Append(arr);
arr = new StringBuilder();
} 
if (this.continuationPointer != null) str.Append(cr + this.continuationPointer.ToString(fieldSeperator, encodingChars));
			return str.ToString();
		}

        /// <summary>
        /// The ACK reuses the delimiters, message type object, control ID and processing ID of the
        /// incoming header, and swaps the application and facility fields so the reply is addressed
        /// back to the sender.
        /// </summary>
        protected override ACK_Message BuildACK() {
        	ACK_Message ack = new ACK_Message();
			// hMsh is a separate object parsed from the stored header text, so the edits below are
			// made on it and not on the properties of messageHeader.
			MSH_Segment hMsh = new MSH_Segment(this.messageHeader.originalSegmentText);
			MSH_Segment bMsh = new MSH_Segment();
			MSA_Segment bMsa = new MSA_Segment();
			bMsh.fieldSeparator = hMsh.fieldSeparator;
			bMsh.encodingCharacters = hMsh.encodingCharacters;
			bMsh.sendingApplication = hMsh.receivingApplication;
			bMsh.receivingApplication = hMsh.sendingApplication;
			bMsh.sendingFacility = hMsh.receivingFacility;
			bMsh.receivingFacility = hMsh.sendingFacility;
			// Uses local time formatted as yyyyMMddHHmmss, a 14-digit value with no separators or
			// time zone.
			bMsh.dateTimeOfMessage = new global::HL7.DataTypes.DTM_DataType(System.DateTime.Now.ToString("yyyyMMddHHmmss"), false); 
			// The message type object is taken from hMsh and edited in place, so its code and its
			// structure both become ACK.
			bMsh.messageType = hMsh.messageType;
			bMsh.messageType.messageCode = new global::HL7.DataTypes.ID_DataType("ACK", false);
			bMsh.messageType.messageStructure = new global::HL7.DataTypes.ID_DataType("ACK", false);
			bMsh.messageType.originalDataTypeText = "";
			bMsh.messageControlId = hMsh.messageControlId;
			bMsh.processingId = hMsh.processingId;
			// The version is fixed at 2.7 whatever the incoming header carries.
			bMsh.versionId = new global::HL7.DataTypes.VID_DataType("2.7", false);
			bMsa.acknowledgmentCode = new global::HL7.DataTypes.ID_DataType("AA", false);
			// The acknowledgement code is always AA, and MSA repeats the incoming control ID so
			// the sender can match the reply to its message.
			bMsa.messageControlId = hMsh.messageControlId;
			
			ack.messageHeader = bMsh;			
			ack.messageAcknowledgment = bMsa;		
        	
        	return ack;
        }

	}
} 
