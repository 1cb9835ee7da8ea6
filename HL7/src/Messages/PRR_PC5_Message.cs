/*
 * Maps a PRR_PC5 message between its segment lines and typed properties, and builds an
 * acknowledgment for it. Parser reads the lines after the header in a fixed order: repeated SFT,
 * UAC, MSA, repeated ERR, QAK, QRD. It then splits the remaining run of lines into patient
 * structures. The static Contains and StartOfStructure checks on PRR_PC5_PATIENT_Structure decide
 * which lines belong to a patient group and where a new group begins. MessageToString writes the
 * set properties back in the same order, and BuildACK builds its reply from the original header
 * text.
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
    /// Represents a HL7 PRR_PC5 Message
    /// </summary>
    public class PRR_PC5_Message : Message
    {
        /// <summary>
        /// After parsing, a single segment stays null when it is absent. The array fields hold
        /// empty arrays rather than null when no matching lines were found.
        /// </summary>
        private SFT_Segment[] _software;
        private UAC_Segment _userAuthenticationCredential;
        private MSA_Segment _messageAcknowledgment;
        private ERR_Segment[] _error;
        private QAK_Segment _queryAcknowledgement;
        private QRD_Segment _queryDefinition;
        private PRR_PC5_PATIENT_Structure[] _patient1;

        public SFT_Segment[] software { get { return _software; } set { _software = value; } }
        public UAC_Segment userAuthenticationCredential { get { return _userAuthenticationCredential; } set { _userAuthenticationCredential = value; } }
        public MSA_Segment messageAcknowledgment { get { return _messageAcknowledgment; } set { _messageAcknowledgment = value; } }
        public ERR_Segment[] error { get { return _error; } set { _error = value; } }
        public QAK_Segment queryAcknowledgement { get { return _queryAcknowledgement; } set { _queryAcknowledgement = value; } }
        public QRD_Segment queryDefinition { get { return _queryDefinition; } set { _queryDefinition = value; } }
        public PRR_PC5_PATIENT_Structure[] patient1 { get { return _patient1; } set { _patient1 = value; } }

        #region Constructors
        public PRR_PC5_Message() { }

        /// <summary>
        /// Parse a PRR_PC5 Message from its text.
        /// </summary>
        /// <param name="message">The PRR_PC5 Message</param>
        public PRR_PC5_Message(string message) { this.MessageParser(message.Split(new char[] { '\r', '\n' })); }

        /// <summary>
        /// Parse a PRR_PC5 Message from its segments.
        /// </summary>
        /// <param name="message">The PRR_PC5 Message</param>
        public PRR_PC5_Message(String[] message) { this.MessageParser(message); }
        #endregion

        /// <summary>
        /// Index 0 is taken to be the MSH header, so parsing starts at index 1.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // The header of segments[i] decides each step, and a line is taken only when it fits
            // the next expected place. A line that fits no remaining step, including the patient
            // checks, ends parsing. That line and all later ones are dropped without any error.
            int i = 1;
            // Substring(0, 3) throws on any line shorter than three characters. MessageParser
            // first drops the empty entries that splitting a CR LF pair produces.
            string segmentHeader = i < segments.Length ? segments[i].Substring(0, 3) : "";

			List<SFT_Segment> _softwareList = new List<SFT_Segment>();
			List<ERR_Segment> _errorList = new List<ERR_Segment>();
			List<Structures.PRR_PC5_PATIENT_Structure> _patient1List = new List<Structures.PRR_PC5_PATIENT_Structure>();


        	while (segmentHeader == "SFT")
        	{
				_softwareList.Add(new SFT_Segment(segments[i++], fieldSeperator, encodingChars));
				// Past the last line the header becomes an empty string, so every later test fails
				// and no index beyond the array is read.
				segmentHeader = (i < segments.Length ? segments[i].Substring(0, 3) : "");
        	}
        	if (segmentHeader == "UAC")
        	{
				userAuthenticationCredential = new UAC_Segment(segments[i++], fieldSeperator, encodingChars);
				segmentHeader = (i < segments.Length ? segments[i].Substring(0, 3) : "");
        	}
        	if (segmentHeader == "MSA")
        	{
				messageAcknowledgment = new MSA_Segment(segments[i++], fieldSeperator, encodingChars);
				segmentHeader = (i < segments.Length ? segments[i].Substring(0, 3) : "");
        	}
        	while (segmentHeader == "ERR")
        	{
				_errorList.Add(new ERR_Segment(segments[i++], fieldSeperator, encodingChars));
				segmentHeader = (i < segments.Length ? segments[i].Substring(0, 3) : "");
        	}
        	if (segmentHeader == "QAK")
        	{
				queryAcknowledgement = new QAK_Segment(segments[i++], fieldSeperator, encodingChars);
				segmentHeader = (i < segments.Length ? segments[i].Substring(0, 3) : "");
        	}
        	if (segmentHeader == "QRD")
        	{
				queryDefinition = new QRD_Segment(segments[i++], fieldSeperator, encodingChars);
				segmentHeader = (i < segments.Length ? segments[i].Substring(0, 3) : "");
        	}

	// This check guarantees that at least one line is collected, so the add after the loop never
	// builds a structure from an empty array.
	if (PRR_PC5_PATIENT_Structure.Contains(segmentHeader))
	{
		var _patient1Segments = new List<string>();
		// The loop takes consecutive lines as long as the structure accepts their header. A first
		// accepted line that is not a start header still opens the first group.
		while (PRR_PC5_PATIENT_Structure.Contains(segmentHeader))
		{

			// A start header closes the group gathered so far and opens a new one. Take headers A,
			// B, A, C, all accepted, where only A starts a structure. The result is two
			// structures: [A, B] and [A, C].
			if (PRR_PC5_PATIENT_Structure.StartOfStructure(segmentHeader))
            {
				if (_patient1Segments.Count > 0)
				{
					_patient1List.Add(new PRR_PC5_PATIENT_Structure(_patient1Segments.ToArray(), fieldSeperator, encodingChars));
					_patient1Segments = new List<string>();
				}
			}
			_patient1Segments.Add(segments[i++]);
			// When the array runs out, the header is cleared and the loop is left at once, so
			// segments[i] is never read past the end.
			if (i < segments.Length)
				segmentHeader = segments[i].Substring(0, 3);
			else
			{
				segmentHeader = "";
				break;
			}
		}
	// Adds the last open group, which the loop itself never adds because only a following start
	// header closes a group.
	_patient1List.Add(new PRR_PC5_PATIENT_Structure(_patient1Segments.ToArray(), fieldSeperator, encodingChars));
		}


					//Assign values to properties
			software = _softwareList.ToArray();
			error = _errorList.ToArray();
			patient1 = _patient1List.ToArray();
        }//end Parser

        /// <summary>
        /// Each present segment is written with a leading '\r'. The result therefore begins with
        /// '\r' when anything is set and is empty when nothing is. Null and empty arrays are
        /// skipped alike.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder sSegment = new StringBuilder();

            char segDelimiter = '\r';


			if (this.software != null && this.software.Count() != 0)
			{
				foreach (SFT_Segment el in this.software)
				{
					sSegment.Append(segDelimiter);
					sSegment.Append(el.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(sSegment);
				// The builder is replaced after each group because its contents remain after
				// sb.Append. Reusing it would repeat the earlier group in the output.
				sSegment = new StringBuilder();
			}
			if (this.userAuthenticationCredential != null)
				sb.Append(segDelimiter + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
			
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
				sSegment = new StringBuilder();
			}
			if (this.queryAcknowledgement != null)
				sb.Append(segDelimiter + this.queryAcknowledgement.ToString(fieldSeperator, encodingChars));
			
			if (this.queryDefinition != null)
				sb.Append(segDelimiter + this.queryDefinition.ToString(fieldSeperator, encodingChars));
			
			if (this.patient1 != null && this.patient1.Count() != 0)
			{
				foreach (PRR_PC5_PATIENT_Structure el in this.patient1)
				{
					// Unlike the segments above, no '\r' is appended here before a structure; the
					// structure's ToString text is added as it is.
					sSegment.Append(el.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(sSegment);
				sSegment = new StringBuilder();
			}
			return sb.ToString();
        }//end __MessageToString()

        protected override ACK_Message BuildACK()
        {
            ACK_Message msg = new ACK_Message();

            // The reply takes its values from a new MSH_Segment parsed from
            // messageHeader.originalSegmentText, not from messageHeader's properties.
            MSH_Segment msh = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment msh2 = new MSH_Segment();
            MSA_Segment msa = new MSA_Segment();

            msh2.fieldSeparator = msh.fieldSeparator;
            msh2.encodingCharacters = msh.encodingCharacters;
            // Application and facility are swapped between sender and receiver so the reply goes
            // back to the message's origin.
            msh2.sendingApplication = msh.receivingApplication;
            msh2.receivingApplication = msh.sendingApplication;
            msh2.sendingFacility = msh.receivingFacility;
            msh2.receivingFacility = msh.sendingFacility;
            // Local time at build, written as fourteen digits from year down to seconds.
            msh2.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
            msh2.messageType = msh.messageType;
            // The reused message type has its code and its structure both set to ACK.
            msh2.messageType.messageCode = new ID_DataType("ACK");
            msh2.messageType.messageStructure = new ID_DataType("ACK");
            msh2.messageType.originalDataTypeText = ""; //must reset this value to string.empty
            // The incoming control ID is echoed in both the header and MSA, linking this
            // acknowledgment to the message it answers.
            msh2.messageControlId = msh.messageControlId;
            msh2.processingId = msh.processingId;
            // Both the version, 2.7, and the acknowledgment code AA below are fixed, whatever the
            // incoming message contains.
            msh2.versionId = new VID_DataType("2.7");

            msa.acknowledgmentCode = new ID_DataType("AA");
            msa.messageControlId = msh.messageControlId;

            msg.messageHeader = msh2;
            msg.messageAcknowledgment = msa;

            return msg;
        }//end BuildACK()
    
    }//end ZZZ
}//end Namespace
