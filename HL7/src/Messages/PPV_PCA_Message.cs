/*
 * Reads the lines after a message header into optional SFT, UAC, MSA, ERR, QAK and QRD segments
 * and a list of PPV_PCA_PATIENT_Structure groups, writes them back as text, and builds an
 * acknowledgment reply. Parser takes one forward pass with a cursor. For the group it asks the
 * structure class which names belong to it and which name opens a new instance, and hands each
 * collected block of lines to its constructor. MessageToString writes the properties back in the
 * order Parser reads them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.DataTypes;
using HL7.Structures;

namespace HL7.Messages 
{
	public class PPV_PCA_Message : Message
	{
		#region Properties
		public SFT_Segment[] software { get; set; }
		public UAC_Segment userAuthenticationCredential { get; set; }
		public MSA_Segment messageAcknowledgment { get; set; }
		public ERR_Segment[] error { get; set; }
		public QAK_Segment queryAcknowledgement { get; set; }
		public QRD_Segment queryDefinition { get; set; }
		/// <summary>
		/// One entry per group of lines; an empty array, not null, after a parse with no matching
		/// lines.
		/// </summary>
		public PPV_PCA_PATIENT_Structure[] patient1 { get; set; }
		#endregion

		#region Constructors
		public PPV_PCA_Message() { }
        public PPV_PCA_Message(string message)
            : this(message.Split(new char[] { '\x0D', '\x0A' })) { }
		public PPV_PCA_Message(string[] message)
		{
			this.MessageParser(message);
		}
		#endregion
	
		/// <summary>
		/// Converts a string array representation into the expected message structure
		/// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int messageCursor = 1; //Cursor to track what segment we're looking at
			// Parsing starts at index 1 because index 0 is taken to be the MSH header.
			// Substring(0,3) throws on any line shorter than three characters. MessageParser first
			// drops the empty strings that a CR LF split leaves behind.
			string currentSegment = messageCursor < segments.Length ? segments[messageCursor].Substring(0,3) : "";

            List<SFT_Segment> software = new List<SFT_Segment>();
            List<ERR_Segment> error = new List<ERR_Segment>();
            List<PPV_PCA_PATIENT_Structure> patient1 = new List<PPV_PCA_PATIENT_Structure>();
			
			while (currentSegment == "SFT") 
			{
				 software.Add(new SFT_Segment(segments[messageCursor++], fieldSeperator, encodingChars));
				 currentSegment = messageCursor < segments.Length ? segments[messageCursor].Substring(0, 3) : "";
			}
			if (currentSegment == "UAC")
			{
				userAuthenticationCredential = new UAC_Segment(segments[messageCursor++], fieldSeperator, encodingChars);
				currentSegment = messageCursor < segments.Length ? segments[messageCursor].Substring(0,3) : "";
			}
			// MSA is tested only after the SFT run and UAC, so an SFT line that follows an MSA is
			// not read into software.
			if (currentSegment == "MSA")
			{
				messageAcknowledgment = new MSA_Segment(segments[messageCursor++], fieldSeperator, encodingChars);
				currentSegment = messageCursor < segments.Length ? segments[messageCursor].Substring(0, 3) : "";
			}
			while (currentSegment == "ERR") 
			{
				 error.Add(new ERR_Segment(segments[messageCursor++], fieldSeperator, encodingChars));
				 currentSegment = messageCursor < segments.Length ? segments[messageCursor].Substring(0, 3) : "";
			}
			if (currentSegment == "QAK")
			{
				queryAcknowledgement = new QAK_Segment(segments[messageCursor++], fieldSeperator, encodingChars);
				currentSegment = messageCursor < segments.Length ? segments[messageCursor].Substring(0,3) : "";
			}
			if (currentSegment == "QRD")
			{
				queryDefinition = new QRD_Segment(segments[messageCursor++], fieldSeperator, encodingChars);
				currentSegment = messageCursor < segments.Length ? segments[messageCursor].Substring(0,3) : "";
			}
            // Lines are gathered until a name the structure does not contain. Each time a start
            // name appears while some lines are held, those lines become one structure. With S as
            // a start name and X a member, S, X, S, X gives two structures, [S, X] and [S, X].
            if (PPV_PCA_PATIENT_Structure.Contains(currentSegment))
            {
                List<string> structLines = new List<string>();
                while (PPV_PCA_PATIENT_Structure.Contains(currentSegment))
				{
                    // The count check keeps the first block from being flushed empty, so a group
                    // that opens on a non-start member still lands in the first structure.
                    if (PPV_PCA_PATIENT_Structure.StartOfStructure(currentSegment) && structLines.Count > 0)
                    {
                        patient1.Add(new PPV_PCA_PATIENT_Structure(structLines.ToArray(), fieldSeperator, encodingChars));
                        structLines = new List<string>();
                    }
                    structLines.Add(segments[messageCursor++]);
                    if (messageCursor < segments.Length) 
                    { 
                        currentSegment = segments[messageCursor].Substring(0, 3);
                    }
                    else
                    {
                        currentSegment = "";
                        break;
                    }
				}
                // The outer check ensures at least one line was held, so this always builds the
                // last, or only, structure.
                patient1.Add(new PPV_PCA_PATIENT_Structure(structLines.ToArray(), fieldSeperator, encodingChars));
            }


            // All repeating properties become arrays, possibly empty; single segments stay null
            // when absent.
            this.software = software.ToArray();
            this.error = error.ToArray();
            this.patient1 = patient1.ToArray();
		}

		#region convert message to string
		protected override string MessageToString(char fieldSeperator, char[] encodingChars) 
		{
			StringBuilder sb = new StringBuilder();
			StringBuilder groups = new StringBuilder();
			char cr = '\r';
			if (software != null && software.Count() != 0)
			{
                foreach (SFT_Segment segment in software)
				{
					groups.Append(cr).Append(segment.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(groups);
				groups = new StringBuilder();
			}
			if (userAuthenticationCredential != null) 
				sb.Append(cr + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
			if (messageAcknowledgment != null) 
				sb.Append(cr + messageAcknowledgment.ToString(fieldSeperator, encodingChars));
			if (error != null && error.Count() != 0)
			{
                foreach (ERR_Segment segment in error)
				{
					groups.Append(cr).Append(segment.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(groups);
				groups = new StringBuilder();
			}
			if (queryAcknowledgement != null) 
				sb.Append(cr + queryAcknowledgement.ToString(fieldSeperator, encodingChars));
			if (queryDefinition != null) 
				sb.Append(cr + queryDefinition.ToString(fieldSeperator, encodingChars));
			// No CR is added before a structure here, so any separation from the previous segment
			// must come from the structure's own text.
			if (patient1 != null && patient1.Count() != 0)
			{
                foreach (PPV_PCA_PATIENT_Structure segment in patient1)
				{
					groups.Append(segment.ToString(fieldSeperator, encodingChars));
				}
                sb.Append(groups);
                groups = new StringBuilder();
			}
			return sb.ToString();
		}
		#endregion

		#region Segment Methods
		#endregion
	
		#region Group Methods
		#endregion

		#region Abstract methods
		/// <summary>
		/// Create a new ACK_Message with the required data populated
		/// </summary>
		protected override ACK_Message BuildACK()
		{
			ACK_Message ack = new ACK_Message();
			//Dissect the original msh and compose a new message for the ack
			MSH_Segment originalMSH = new MSH_Segment(this.messageHeader.originalSegmentText);
			MSH_Segment ackMSH = new MSH_Segment();
			MSA_Segment ackMSA = new MSA_Segment();
			ackMSH.fieldSeparator = originalMSH.fieldSeparator;
			ackMSH.encodingCharacters = originalMSH.encodingCharacters;
			ackMSH.sendingApplication = originalMSH.receivingApplication;
			ackMSH.receivingApplication = originalMSH.sendingApplication;
			ackMSH.sendingFacility = originalMSH.receivingFacility;
			ackMSH.receivingFacility = originalMSH.sendingFacility;
			// Local time as 14 digits: year, month, day, 24-hour hour, minute, second.
			ackMSH.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
			// Same object as originalMSH.messageType, so the next three lines edit it in place.
			ackMSH.messageType = originalMSH.messageType;
			ackMSH.messageType.messageCode = new ID_DataType("ACK", false);
			ackMSH.messageType.messageStructure = new ID_DataType("ACK", false);
			ackMSH.messageType.originalDataTypeText = "";
			ackMSH.messageControlId = originalMSH.messageControlId;
			ackMSH.processingId = originalMSH.processingId;
			ackMSH.versionId = new VID_DataType("2.7", false);
			// Always AA, with the request's control id in both MSH and MSA, so the reply accepts
			// the request and can be matched to it.
			ackMSA.acknowledgmentCode = new ID_DataType("AA", false);
			ackMSA.messageControlId = originalMSH.messageControlId;

			ack.messageHeader = ackMSH;
			ack.messageAcknowledgment = ackMSA;
			return ack;
		}
		#endregion
	}
}
