using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using HL7;
using HL7.Segments;
using HL7.Structures;
using HL7.DataTypes;

////////////////////////////////////////////////////////////
//
// Table: 0003 - Message type
// ID: ADT_A43 - not rendered in message - for message content tracking
// Structure:     "[{ SFT }] [ UAC ] EVN [{ ADT_A43_PATIENT }]".
// Description:Move Patient Information - Patient Identifier List
//
////////////////////////////////////////////////////////////
namespace HL7.Messages
{
	///<summary>
	/// ADT_A43 Move Patient Information - Patient Identifier List
	/// 1 EVN
	/// 2 PID
	/// 3 MRG
	/// </summary>
	public class ADT_A43_Message : Message
	{
		private SFT_Segment[] SFT;
		private UAC_Segment UAC;
		private EVN_Segment EVN;
		private ADT_A43_PATIENT_Structure[] _patient;

		///<summary>
		/// SFT - Software Segment Repeating
		/// Min:0 Max:*
		///</summary>
		public SFT_Segment[] softwareSegment { get { return SFT; } set { SFT = value; } }
		/// <summary>
		/// UAC - User Authentication Credential
		/// Min:0 Max:1
		/// </summary>
		public UAC_Segment userAuthenticationCredential {get { return UAC; }set { UAC = value; }}
		/// <summary>
		/// EVN - Event Type
		/// Min:1 Max:1
		/// </summary>
		public EVN_Segment eventType {get { return EVN; }set { EVN = value; }}
		/// <summary>
		/// ADT_A43_PATIENT - ADT_A43_PATIENT_Structure Repeating Group
		/// Min:0 Max:*
		/// </summary>
		public ADT_A43_PATIENT_Structure[] patient { get { return _patient; } set { _patient = value; } }
		  
		#region Constructors
        /// <summary>
        /// Empty Constructor
        /// </summary>
		public ADT_A43_Message() { }
		
        /// <summary>
        /// Initilization Constructor
        /// message accepts a string conforming to the HL7 standard defintion
        /// </summary>
        /// <param name="message"></param>
		public ADT_A43_Message(string message)
		{
			// Splitting on both CR and LF handles either line ending. A CR LF pair leaves an empty
			// entry between the two characters, which MessageParser drops before parsing.
			this.MessageParser(message.Split(new char[] { '\r', '\n' }));
		}
        /// <summary>
        /// Initilization Constructor
        /// message accepts an array of string conforming to the HL7 standard defintion
        /// </summary>
        /// <param name="message"></param>
		public ADT_A43_Message(string[] message)
		{
			MessageParser(message);
		}
		#endregion
		#region Methods
		/// <summary>
		/// Parser
		/// Parses the array of individual HL7 segments into a strongly typed message
		/// </summary>
		/// <param name="segments">array of HL7 segments, first element must be MSH</param>
        /// <param name="fieldSeperator">the character to used to seperate fields</param>
        /// <param name="encodingChars">Encoding components array ('^', '~', '\n', '&')</param>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			// Index 0 is taken to be the MSH segment, so scanning starts at the second line. Every
			// line read here must be at least three characters long, because its segment name is
			// taken with Substring(0, 3).
			int iCurrSegment = 1;
            string sSegment = iCurrSegment < segments.Length ? segments[iCurrSegment].Substring(0, 3) : "";

            // SFT may repeat any number of times. Its segments are gathered in the order they
            // appear and stored as an array only when parsing ends.
            List<SFT_Segment> SFTTmp = new List<SFT_Segment>();
			while (sSegment == "SFT")
			{
                SFTTmp.Add(new SFT_Segment(segments[iCurrSegment++], fieldSeperator, encodingChars));
                // Once the input runs out, the segment name becomes the empty string. That value
                // matches none of the later checks, so every remaining optional part is left
                // unset.
                sSegment = iCurrSegment < segments.Length ? segments[iCurrSegment].Substring(0, 3) : "";
			}

			// UAC appears at most once and only after any SFT lines. A UAC that comes later in the
			// message is not recognised here.
			if (sSegment == "UAC")
			{
				userAuthenticationCredential = new UAC_Segment(segments[iCurrSegment++], fieldSeperator, encodingChars);
                sSegment = iCurrSegment < segments.Length ? segments[iCurrSegment].Substring(0, 3) : "";
			}

			// EVN is required by the structure, but nothing fails if it is absent. In that case
			// eventType stays null and parsing goes on to the patient group.
			if (sSegment == "EVN")
			{
				eventType = new EVN_Segment(segments[iCurrSegment++], fieldSeperator, encodingChars);
                sSegment = iCurrSegment < segments.Length ? segments[iCurrSegment].Substring(0, 3) : "";
			}

            List<ADT_A43_PATIENT_Structure> _patientTmp = new List<ADT_A43_PATIENT_Structure>();
			// The patient group is a run of consecutive segments that the structure claims. The
			// first segment it does not claim ends the group, and any lines after that point are
			// ignored.
			if (ADT_A43_PATIENT_Structure.Contains(sSegment))
			{
                List<string> sTmpStructure = new List<string>();
                while (ADT_A43_PATIENT_Structure.Contains(sSegment))
                {
                    // When a segment that starts a structure appears while lines are still
                    // buffered, the buffered lines are closed off as one patient. For example, PID
                    // MRG PID MRG gives two patients of two segments each.
                    if (ADT_A43_PATIENT_Structure.StartOfStructure(sSegment) && sTmpStructure.Count > 0)
                    {
                        _patientTmp.Add(new ADT_A43_PATIENT_Structure(sTmpStructure.ToArray(), fieldSeperator, encodingChars));
                        sTmpStructure = new List<string>();
                    }
                    // A line is buffered before the next name is read. This ensures the line that
                    // opens a structure goes into the new buffer and not the one just flushed.
                    sTmpStructure.Add(segments[iCurrSegment++]);
                    if (iCurrSegment < segments.Length)
                        sSegment = segments[iCurrSegment].Substring(0, 3);
                    else
                    {
                        sSegment = "";
                        // Leaving the loop at the end of input still reaches the final Add below,
                        // so the last buffered patient is kept.
                        break;
                    }
				}
				// This flushes the group that was still open. The enclosing if ensures the buffer
				// holds at least one line, so no empty patient is ever created.
				_patientTmp.Add(new ADT_A43_PATIENT_Structure(sTmpStructure.ToArray(), fieldSeperator, encodingChars));
			}
            // Both arrays are assigned even when nothing was found. After a parse they are
            // therefore empty arrays rather than null.
            softwareSegment = SFTTmp.ToArray();
            patient = _patientTmp.ToArray();
		}
		
		/// <summary>
		/// Converts the Message to its text/string reprentation
        /// </summary>
        /// <param name="fieldSeperator">the character to used to seperate fields</param>
        /// <param name="encodingChars">Encoding components array ('^', '~', '\n', '&')</param>
        /// <returns>text/string representation of the Message</returns>
		protected override string MessageToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder strBdr = new StringBuilder();
			StringBuilder strBdrRepeatingTemp = new StringBuilder();
			const char cr = '\r';

			// Each SFT segment is written with a leading CR, so its text follows straight after
			// whatever came before it, with no trailing CR at the end.
			if ((softwareSegment != null) && (softwareSegment.Count() != 0)) { foreach (SFT_Segment seg in softwareSegment) { strBdrRepeatingTemp.Append(cr); strBdrRepeatingTemp.Append(seg.ToString(fieldSeperator, encodingChars)); } strBdr.Append(strBdrRepeatingTemp); strBdrRepeatingTemp = new StringBuilder(); }

			// Output order follows the message structure: SFT, UAC, EVN, then patients. Parts that
			// are null are skipped entirely, with no empty segment written in their place.
			if (userAuthenticationCredential != null) { strBdr.Append(cr + userAuthenticationCredential.ToString(fieldSeperator, encodingChars)); }
            
			if (eventType != null) { strBdr.Append(cr + eventType.ToString(fieldSeperator, encodingChars)); }

			// Patient structures are appended without a CR written here. Any line breaks between
			// their segments come from the structure's own ToString.
			if ((patient != null) && (patient.Count() != 0)) { foreach (ADT_A43_PATIENT_Structure structure in patient) { strBdrRepeatingTemp.Append(structure.ToString(fieldSeperator, encodingChars)); } strBdr.Append(strBdrRepeatingTemp); strBdrRepeatingTemp = new StringBuilder(); }

			return strBdr.ToString();
		}

		/// <summary>
        /// Generates an ACK segment from the current Message
        /// </summary>
		/// <returns></returns>
		protected override ACK_Message BuildACK()
		{
			ACK_Message ack = new ACK_Message();
            // The header is parsed again from its original text so that the changes below to
            // messageType act on a separate copy. The received message's header is left as it was.
            MSH_Segment msh = new MSH_Segment(messageHeader.originalSegmentText);
			// build MessageHeader Segment
            MSH_Segment newHeader = new MSH_Segment();
            // swap the sending/receiving  
			newHeader.fieldSeparator = msh.fieldSeparator;
			newHeader.encodingCharacters = msh.encodingCharacters;
            // Sending and receiving application and facility are swapped so that the
            // acknowledgement goes back to the system that sent the message.
            newHeader.sendingApplication = msh.receivingApplication;
            newHeader.receivingApplication = msh.sendingApplication;
            newHeader.sendingFacility = msh.receivingFacility;
            newHeader.receivingFacility = msh.sendingFacility;
            // new date/time
			newHeader.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            // build the message type
            newHeader.messageType = msh.messageType;
			// Code and structure are both overwritten with ACK, and the original type text is
			// cleared, so the rebuilt message type holds no trace of the incoming event.
			newHeader.messageType.messageCode = new ID_DataType("ACK", false);
			newHeader.messageType.messageStructure = new ID_DataType("ACK", false);
			newHeader.messageType.originalDataTypeText = "";
            // the rest
            newHeader.messageControlId = msh.messageControlId;
            newHeader.processingId = msh.processingId;
			// The version is always written as 2.7, whatever version the received message
			// declared.
			newHeader.versionId = new VID_DataType("2.7", false);
			// Build the Acknowledgment segment
			MSA_Segment msa = new MSA_Segment();
			// The code is always AA. No check of the parsed content is made before accepting it.
			msa.acknowledgmentCode = new ID_DataType("AA", false);
			// MSA echoes the received control ID so that the sender can match this acknowledgement
			// to the message it sent. The header reuses the same ID.
			msa.messageControlId = msh.messageControlId;

			ack.messageHeader = newHeader;
			ack.messageAcknowledgment = msa;
			return ack;
		}
		#endregion
	}
}
