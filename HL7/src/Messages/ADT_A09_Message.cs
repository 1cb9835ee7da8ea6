/*
 * Models an ADT A09 message as typed segment fields and converts it to and from segment text.
 * Parser reads the lines after the header at index 0 into the properties in a fixed order.
 * MessageToString writes those properties back in the same order. BuildACK parses the stored
 * header's raw text to produce an accepting acknowledgment addressed back to the sender.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using HL7.Messages;
using HL7.DataTypes;
using HL7.Segments;
using HL7.Structures;

namespace HL7.Messages
{
  public class ADT_A09_Message: Message
  {
    /// <summary>
    /// Repeating segments are held as arrays, which Parser always replaces, possibly with empty
    /// ones; single segments it does not find keep their previous value, which is null on a new
    /// instance.
    /// </summary>
    private SFT_Segment[] _softwareSegment;
    private UAC_Segment _userAuthenticationCredential;
    private EVN_Segment _eventType;
    private PID_Segment _patientIdentification;
    private PD1_Segment _additionalDemographics;
    private PV1_Segment _patientVisit;
    private PV2_Segment _patientVisitAdditionalInfo;
    private DB1_Segment[] _disabilityInformation;
    private OBX_Segment[] _observationResult;

    #region Segments / Structures
    public SFT_Segment[] softwareSegment
    {
      get { return this._softwareSegment; }
      set { this._softwareSegment = value; }
    }
    public UAC_Segment userAuthenticationCredential
    {
      get { return this._userAuthenticationCredential; }
      set { this._userAuthenticationCredential = value; }
    }
    public EVN_Segment eventType
    {
      get { return this._eventType; }
      set { this._eventType = value; }
    }
    public PID_Segment patientIdentification
    {
      get { return this._patientIdentification; }
      set { this._patientIdentification = value; }
    }
    public PD1_Segment additionalDemographics
    {
      get { return this._additionalDemographics; }
      set { this._additionalDemographics = value; }
    }
    public PV1_Segment patientVisit
    {
      get { return this._patientVisit; }
      set { this._patientVisit = value; }
    }
    public PV2_Segment patientVisitAdditionalInfo
    {
      get { return this._patientVisitAdditionalInfo; }
      set { this._patientVisitAdditionalInfo = value; }
    }
    public DB1_Segment[] disabilityInformation
    {
      get { return this._disabilityInformation; }
      set { this._disabilityInformation = value; }
    }
    public OBX_Segment[] observationResult
    {
      get { return this._observationResult; }
      set { this._observationResult = value; }
    }
    #endregion

    #region Constructors
    /// <summary>
    /// Leaves every segment field null, so a message can be assembled through the properties before
    /// it is written out.
    /// </summary>
    public ADT_A09_Message ()
      : base ()
    { /* No Work to do */
    }

    /// <summary>
    /// Splitting on both CR and LF turns a CRLF pair into an empty entry. That entry has no
    /// three-letter name, so MessageParser drops it before parsing.
    /// </summary>
    public ADT_A09_Message (string message)
    {
      this.MessageParser(message.Split(new char[] { '\r', '\n' }));
    }

    /// <summary>
    /// Expects one segment per entry with the header first, because Parser starts reading at index
    /// 1.
    /// </summary>
    public ADT_A09_Message (string[] message)
    {
      this.MessageParser(message);
    }
    #endregion

		#region Parser and Message Creator methods
		/// <summary>
		/// Each segment is checked once, in order, and matched only if it appears exactly where
		/// expected. A second PID, or a PV1 placed before PD1, ends the parse, and the remaining
		/// segments are dropped without an error. With only a header, no segment is read.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int i = 1;	// start after message header
      // Each step takes the name from the first three characters of the next line; past the end
      // the name is empty, which matches no check and stops every loop.
      string segmentName = i < segments.Length ? segments[i].Substring(0,3) : "";
      List<SFT_Segment> SoftwareSegment_list = new List<SFT_Segment>();
      List<DB1_Segment> DisabilityInformation_list = new List<DB1_Segment>();
      List<OBX_Segment> ObservationResult_list = new List<OBX_Segment>();
			// For example, the lines MSH, EVN, PID, PV1, OBX, OBX set eventType,
			// patientIdentification and patientVisit and collect two OBX segments, while i runs
			// from 1 to 6 and SFT, UAC, PD1, PV2 and DB1 are never matched.
			while (segmentName == "SFT")
			{
				SoftwareSegment_list.Add(new SFT_Segment(segments[i++], fieldSeperator, encodingChars));
        segmentName = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			if (segmentName == "UAC")
			{
				userAuthenticationCredential = new UAC_Segment(segments[i++], fieldSeperator, encodingChars);
        segmentName = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			if (segmentName == "EVN")
			{
				eventType = new EVN_Segment(segments[i++], fieldSeperator, encodingChars);
        segmentName = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			if (segmentName == "PID")
			{
				patientIdentification = new PID_Segment(segments[i++], fieldSeperator, encodingChars);
        segmentName = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			if (segmentName == "PD1")
			{
				additionalDemographics = new PD1_Segment(segments[i++], fieldSeperator, encodingChars);
        segmentName = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			if (segmentName == "PV1")
			{
				patientVisit = new PV1_Segment(segments[i++], fieldSeperator, encodingChars);
        segmentName = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			if (segmentName == "PV2")
			{
				patientVisitAdditionalInfo = new PV2_Segment(segments[i++], fieldSeperator, encodingChars);
        segmentName = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			// DB1 and OBX may repeat, and every consecutive match is collected before moving on,
			// so a DB1 that follows an OBX is not read.
			while (segmentName == "DB1")
			{
				DisabilityInformation_list.Add(new DB1_Segment(segments[i++], fieldSeperator, encodingChars));
        segmentName = i < segments.Length ? segments[i].Substring(0,3) : "";
			}
			while (segmentName == "OBX")
			{
				ObservationResult_list.Add(new OBX_Segment(segments[i++], fieldSeperator, encodingChars));
        segmentName = i < segments.Length ? segments[i].Substring(0,3) : "";
			}

      // The lists become arrays even when empty, so after a parse these three properties are not
      // null.
      this.softwareSegment = SoftwareSegment_list.ToArray();
      this.disabilityInformation = DisabilityInformation_list.ToArray();
      this.observationResult = ObservationResult_list.ToArray();
    }

		/// <summary>
		/// Each segment is written with a CR before it, so the text begins with a CR and has none
		/// after the last segment. Null fields and empty arrays are skipped.
		/// </summary>
		protected override string MessageToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder msg = new StringBuilder();
      StringBuilder tmp_buffer = new StringBuilder();
      // Despite its name, this holds only a carriage return, which is the only separator written
      // between segments.
      char crLF = '\r';
      if ((this.softwareSegment != null) && (this.softwareSegment.Count() > 0))
      {
        foreach(SFT_Segment sfts in this.softwareSegment)
        {
          tmp_buffer.Append(crLF);
          tmp_buffer.Append(sfts.ToString(fieldSeperator, encodingChars));
        }
        msg.Append(tmp_buffer);
        // A new buffer is started so the next repeating group does not append the SFT text a
        // second time.
        tmp_buffer = new StringBuilder();
      }
			if (this.userAuthenticationCredential != null)
				{ msg.Append(crLF + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars)); }
			if (this.eventType != null)
				{ msg.Append(crLF + this.eventType.ToString(fieldSeperator, encodingChars)); }
			if (this.patientIdentification != null)
				{ msg.Append(crLF + this.patientIdentification.ToString(fieldSeperator, encodingChars)); }
			if (this.additionalDemographics != null)
				{ msg.Append(crLF + this.additionalDemographics.ToString(fieldSeperator, encodingChars)); }
			if (this.patientVisit != null)
				{ msg.Append(crLF + this.patientVisit.ToString(fieldSeperator, encodingChars)); }
			if (this.patientVisitAdditionalInfo != null)
				{ msg.Append(crLF + this.patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars)); }
      if ((this.disabilityInformation != null) && (this.disabilityInformation.Count() > 0))
      {
        foreach(DB1_Segment db1 in this.disabilityInformation)
        {
          tmp_buffer.Append(crLF);
          tmp_buffer.Append(db1.ToString(fieldSeperator, encodingChars));
        }
        msg.Append(tmp_buffer);
        tmp_buffer = new StringBuilder();
      }
      if ((this.observationResult != null) && (this.observationResult.Count() > 0))
      {
        foreach(OBX_Segment obx in this.observationResult)
        {
          tmp_buffer.Append(crLF);
          tmp_buffer.Append(obx.ToString(fieldSeperator, encodingChars));
        }
        msg.Append(tmp_buffer);
        tmp_buffer = new StringBuilder();
      }

			return msg.ToString();
    }
		#endregion

		#region ACK Message Builder
		/// <summary>
		/// Builds an acceptance reply from the original header text. The sending and receiving
		/// application and facility are swapped so the reply goes back to the sender.
		/// </summary>
		protected override ACK_Message BuildACK()
		{
			ACK_Message acknowledge = new ACK_Message();
			MSH_Segment msh = new MSH_Segment(this.messageHeader.originalSegmentText);
			MSH_Segment mshAck = new MSH_Segment();
			MSA_Segment msa = new MSA_Segment();

			mshAck.fieldSeparator = msh.fieldSeparator;
			mshAck.encodingCharacters = msh.encodingCharacters;

			mshAck.sendingApplication = msh.receivingApplication;
			mshAck.receivingApplication = msh.sendingApplication;
			mshAck.sendingFacility = msh.receivingFacility;
			mshAck.receivingFacility = msh.sendingFacility;
			// The timestamp is the local time as 14 digits, from year down to second.
			mshAck.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
			mshAck.messageType = msh.messageType;
			// The incoming message type is reused with both its code and its structure replaced by
			// ACK.
			mshAck.messageType.messageCode = new ID_DataType("ACK");
			mshAck.messageType.messageStructure = new ID_DataType("ACK");
      mshAck.messageType.originalDataTypeText = "";
			// The control ID is echoed in both the header and the MSA segment so the sender can
			// match the reply to its own message.
			mshAck.messageControlId = msh.messageControlId;
			mshAck.processingId = msh.processingId;
			// The version is fixed at 2.7 whatever the incoming header declared.
			mshAck.versionId = new VID_DataType("2.7");

			// AA is the HL7 application-accept code. This builder never produces a reject or error
			// code.
			msa.acknowledgmentCode = new ID_DataType("AA");
			msa.messageControlId = msh.messageControlId;

			acknowledge.messageHeader = mshAck;
			acknowledge.messageAcknowledgment = msa;

			return acknowledge;
		}
		#endregion
	}
}
