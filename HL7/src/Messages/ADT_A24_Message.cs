using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Messages
{
    /// <summary>
    /// Link two patient records together.
    /// </summary>
    public class ADT_A24_Message : Message
    {
        #region " Property Vairables "

        private SFT_Segment[] _SoftwareSegment;
	    private UAC_Segment _UserAuthenticationCredential;
	    private EVN_Segment _EventType;
	    private PID_Segment _Patient1Identification;
	    private PD1_Segment _Patient1AdditionalDemographics;
	    private PV1_Segment _Patient1Visit;
	    private DB1_Segment[] _Patient1DisabilityInformation;
	    private PID_Segment _Patient2Identification;
	    private PD1_Segment _Patient2AdditionalDemographics;
	    private PV1_Segment _Patient2Visit;
	    private DB1_Segment[] _Patient2DisabilityInformation;

        #endregion

        #region " Property Declarations "

        /// <summary>
        /// Gets or sets THe Software Segment property.
        /// </summary>
        /// <value>The Software Segment property.</value>
        public SFT_Segment[] softwareSegment{ get { return _SoftwareSegment; } set { _SoftwareSegment = value;}}
        /// <summary>
        /// Gets or sets THe User Authentication Credential property.
        /// </summary>
        /// <value>The User Authentication Credential property.</value>
        public UAC_Segment userAuthenticationCredential{ get { return _UserAuthenticationCredential; } set { _UserAuthenticationCredential = value;}}
        /// <summary>
        /// Gets or sets THe Event Type property.
        /// </summary>
        /// <value>The Event Type property.</value>
        public EVN_Segment eventType{ get { return _EventType; } set { _EventType = value;}}
        /// <summary>
        /// Gets or sets THe Patient 1 Identification property.
        /// </summary>
        /// <value>The Patient 1 Identification property.</value>
        public PID_Segment patient1Identification{ get { return _Patient1Identification; } set { _Patient1Identification = value;}}
        /// <summary>
        /// Gets or sets THe Patient 1 Additional Demographics property.
        /// </summary>
        /// <value>The Patient 1 Additional Demographics property.</value>
        public PD1_Segment patient1AdditionalDemographics{ get { return _Patient1AdditionalDemographics; } set { _Patient1AdditionalDemographics = value;}}
        /// <summary>
        /// Gets or sets THe Patient 1 Visit property.
        /// </summary>
        /// <value>The Patient 1 Visit property.</value>
        public PV1_Segment patient1Visit{ get { return _Patient1Visit; } set { _Patient1Visit = value;}}
        /// <summary>
        /// Gets or sets THe Patient 1 Disability Information property.
        /// </summary>
        /// <value>The Patient 1 Disability Information property.</value>
        public DB1_Segment[] patient1DisabilityInformation{ get { return _Patient1DisabilityInformation; } set { _Patient1DisabilityInformation = value;}}
        /// <summary>
        /// Gets or sets THe Patient 2 Identification property.
        /// </summary>
        /// <value>The Patient 2 Identification property.</value>
        public PID_Segment patient2Identification{ get { return _Patient2Identification; } set { _Patient2Identification = value;}}
        /// <summary>
        /// Gets or sets THe Patient 2 Additional Demographics property.
        /// </summary>
        /// <value>The Patient 2 Additional Demographics property.</value>
        public PD1_Segment patient2AdditionalDemographics{ get { return _Patient2AdditionalDemographics; } set { _Patient2AdditionalDemographics = value;}}
        /// <summary>
        /// Gets or sets THe Patient 2 Visit property.
        /// </summary>
        /// <value>The Patient 2 Visit property.</value>
        public PV1_Segment patient2Visit{ get { return _Patient2Visit; } set { _Patient2Visit = value;}}
        /// <summary>
        /// Gets or sets THe Patient 2 Disability Information property.
        /// </summary>
        /// <value>The Patient 2 Disability Information property.</value>
        public DB1_Segment[] patient2DisabilityInformation{ get { return _Patient2DisabilityInformation; } set { _Patient2DisabilityInformation = value;}}

        #endregion

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ADT_A24_Message()
        {
        }

        /// <summary>
        /// Constructor that takes a single string message that is made up of CRLF delimited segments.
        /// </summary>
        public ADT_A24_Message(string message) 
        {
            // Splitting on both CR and LF separately means a CRLF pair yields an empty entry
            // between segments, which MessageParser drops; Substring(0,3) on a short entry in
            // Parser would throw.
            MessageParser(message.Split(new char[]{'\r','\n'}));
        }
        /// <summary>
        /// Constructor that takes an array of segments that make up a complete message.
        /// </summary>
        public ADT_A24_Message(string[] message)
        {
            MessageParser(message);
        }

        #region " Function Specific To This Message "

        /// <summary>
        /// Parses the complete Meassge from the array passed.
        /// </summary>
        /// <param name="segments">The array of segments that are the complete message.</param>
        /// <param name="fieldSeperator">The deliminator used to seperate the Fields within a Segment</param>
        /// <param name="encodingChars">The array of encoding chars used (by default it is a ^~\\&amp; ) </param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) 
		{
			// Parsing starts at index 1 because entry 0 is taken to be the MSH header, which the
			// base message handles; segments before index 1 are never read here.
			int index = 1;
			// Substring(0,3) throws on any segment shorter than three characters, so every entry
			// reached must hold at least a segment id.
			string segId = index < segments.Length ? segments[index].Substring(0,3) : "";
			List<SFT_Segment> softwareSegment = new List<SFT_Segment>();
			List<DB1_Segment> patient1DisabilityInformation = new List<DB1_Segment>();
			List<DB1_Segment> patient2DisabilityInformation = new List<DB1_Segment>();

			// The order of checks mirrors the expected segment order; a segment appearing out of
			// this order stops parsing, and everything after it is silently left unread.
			while(segId == "SFT")
			{
				softwareSegment.Add(new SFT_Segment(segments[index++],fieldSeperator,encodingChars));
				// An empty id past the end ends every following check, so a message can stop after
				// any segment without an index error.
				segId = (index < segments.Length)?segments[index].Substring(0,3):"";
			}
			if(segId == "UAC")
			{
				this.userAuthenticationCredential = new UAC_Segment(segments[index++],fieldSeperator,encodingChars);
				segId = (index < segments.Length)?segments[index].Substring(0,3):"";
			}
			if(segId == "EVN")
			{
				this.eventType = new EVN_Segment(segments[index++],fieldSeperator,encodingChars);
				segId = (index < segments.Length)?segments[index].Substring(0,3):"";
			}
			if(segId == "PID")
			{
				this.patient1Identification = new PID_Segment(segments[index++],fieldSeperator,encodingChars);
				segId = (index < segments.Length)?segments[index].Substring(0,3):"";
			}
			if(segId == "PD1")
			{
				this.patient1AdditionalDemographics = new PD1_Segment(segments[index++],fieldSeperator,encodingChars);
				segId = (index < segments.Length)?segments[index].Substring(0,3):"";
			}
			if(segId == "PV1")
			{
				this.patient1Visit = new PV1_Segment(segments[index++],fieldSeperator,encodingChars);
				segId = (index < segments.Length)?segments[index].Substring(0,3):"";
			}
			while(segId == "DB1")
			{
				patient1DisabilityInformation.Add(new DB1_Segment(segments[index++],fieldSeperator,encodingChars));
				segId = (index < segments.Length)?segments[index].Substring(0,3):"";
			}
			// PID, PD1 and PV1 occur twice, so the first occurrence always fills patient 1 and the
			// second patient 2; the split depends entirely on position.
			if(segId == "PID")
			{
				this.patient2Identification = new PID_Segment(segments[index++],fieldSeperator,encodingChars);
				segId = (index < segments.Length)?segments[index].Substring(0,3):"";
			}
			if(segId == "PD1")
			{
				this.patient2AdditionalDemographics = new PD1_Segment(segments[index++],fieldSeperator,encodingChars);
				segId = (index < segments.Length)?segments[index].Substring(0,3):"";
			}
			if(segId == "PV1")
			{
				this.patient2Visit = new PV1_Segment(segments[index++],fieldSeperator,encodingChars);
				segId = (index < segments.Length)?segments[index].Substring(0,3):"";
			}
			while(segId == "DB1")
			{
				patient2DisabilityInformation.Add(new DB1_Segment(segments[index++],fieldSeperator,encodingChars));
				segId = (index < segments.Length)?segments[index].Substring(0,3):"";
			}

			// Repeating groups are always assigned, possibly as empty arrays, so after parsing
			// they are never null even when the message lacks them.
			this.softwareSegment = softwareSegment.ToArray();
			this.patient1DisabilityInformation = patient1DisabilityInformation.ToArray();
			this.patient2DisabilityInformation = patient2DisabilityInformation.ToArray();
		}
        
        /// <summary>
        /// Builds the complete On-The-Wire encoded string of the message from the Message class members.
        /// </summary>
        /// <param name="fieldSeperator">The deliminator used to seperate the Fields within a Segment</param>
        /// <param name="encodingChars">The array of encoding chars used (by default it is a ^~\\&amp; ) </param>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder strMessage = new StringBuilder();
            StringBuilder strSegment = new StringBuilder();
            // Each segment is prefixed with the terminator rather than followed by it, so the
            // returned text starts with a carriage return and is meant to be appended after the
            // header.
            char segTerm = '\r';

			// Null and empty arrays are both skipped, so a message built by hand need not set
			// repeating groups.
			if(this.softwareSegment != null && this.softwareSegment.Count() > 0)
			{
				foreach(SFT_Segment seg in this.softwareSegment)
				{
					strSegment.Append(segTerm);
					strSegment.Append(seg.ToString(fieldSeperator,encodingChars));
				}
				strMessage.Append(strSegment);
				// The buffer is replaced after each group so the next repeating group does not
				// re-emit these segments.
				strSegment = new StringBuilder();
			}
			if(this.userAuthenticationCredential != null)
			{
				strMessage.Append(segTerm+this.userAuthenticationCredential.ToString(fieldSeperator,encodingChars));
			}
			if(this.eventType != null)
			{
				strMessage.Append(segTerm+this.eventType.ToString(fieldSeperator,encodingChars));
			}
			if(this.patient1Identification != null)
			{
				strMessage.Append(segTerm+this.patient1Identification.ToString(fieldSeperator,encodingChars));
			}
			if(this.patient1AdditionalDemographics != null)
			{
				strMessage.Append(segTerm+this.patient1AdditionalDemographics.ToString(fieldSeperator,encodingChars));
			}
			if(this.patient1Visit != null)
			{
				strMessage.Append(segTerm+this.patient1Visit.ToString(fieldSeperator,encodingChars));
			}
			if(this.patient1DisabilityInformation != null && this.patient1DisabilityInformation.Count() > 0)
			{
				foreach(DB1_Segment seg in this.patient1DisabilityInformation)
				{
					strSegment.Append(segTerm);
					strSegment.Append(seg.ToString(fieldSeperator,encodingChars));
				}
				strMessage.Append(strSegment);
				strSegment = new StringBuilder();
			}
			if(this.patient2Identification != null)
			{
				strMessage.Append(segTerm+this.patient2Identification.ToString(fieldSeperator,encodingChars));
			}
			if(this.patient2AdditionalDemographics != null)
			{
				strMessage.Append(segTerm+this.patient2AdditionalDemographics.ToString(fieldSeperator,encodingChars));
			}
			if(this.patient2Visit != null)
			{
				strMessage.Append(segTerm+this.patient2Visit.ToString(fieldSeperator,encodingChars));
			}
			if(this.patient2DisabilityInformation != null && this.patient2DisabilityInformation.Count() > 0)
			{
				foreach(DB1_Segment seg in this.patient2DisabilityInformation)
				{
					strSegment.Append(segTerm);
					strSegment.Append(seg.ToString(fieldSeperator,encodingChars));
				}
				strMessage.Append(strSegment);
				strSegment = new StringBuilder();
			}
            return strMessage.ToString();
		}

        /// <summary>
        /// Builds the ACK from the message according to the HL7 standard.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message returnMessage = new ACK_Message();
            // The received header is re-parsed from its original text so that the changes below,
            // including to messageType, do not alter the received message's header.
            MSH_Segment rxMSH = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment txMSH = new MSH_Segment();
            MSA_Segment MSASeg = new MSA_Segment();
            
            txMSH.fieldSeparator = rxMSH.fieldSeparator;
            txMSH.encodingCharacters = rxMSH.encodingCharacters;
            // Sender and receiver application and facility are swapped so the acknowledgement goes
            // back to the originator.
            txMSH.sendingApplication = rxMSH.receivingApplication;
            txMSH.receivingApplication = rxMSH.sendingApplication;
            txMSH.sendingFacility = rxMSH.receivingFacility;
            txMSH.receivingFacility = rxMSH.sendingFacility;
            txMSH.dateTimeOfMessage = new DataTypes.DTM_DataType(System.DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            // The message type object is reused and then overwritten with ACK for both code and
            // structure; the trigger event is kept from the received message.
            txMSH.messageType = rxMSH.messageType;
            txMSH.messageType.messageCode = new DataTypes.ID_DataType("ACK", false);
            txMSH.messageType.messageStructure = new DataTypes.ID_DataType("ACK", false);
            // We only want the Message Code and Message Structure of the Message Type Object
            txMSH.messageType.originalDataTypeText = "";
            // The header control id repeats the received one, and MSA below echoes it too, which
            // is how the sender matches this acknowledgement to its message.
            txMSH.messageControlId = rxMSH.messageControlId;
            txMSH.processingId = rxMSH.processingId;
            txMSH.versionId = new DataTypes.VID_DataType("2.7", false);
            
            // AA is always sent; this builder never reports an error or rejection.
            MSASeg.acknowledgmentCode = new DataTypes.ID_DataType("AA", false);
            MSASeg.messageControlId = rxMSH.messageControlId;
         
            returnMessage.messageHeader = txMSH;
            returnMessage.messageAcknowledgment = MSASeg;

            return returnMessage;
        }
        #endregion
    }
}
