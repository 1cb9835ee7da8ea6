/*
 * Models an ADT A39 message as header-level segments plus a list of patient groups, and converts
 * it to and from segment text. Parser reads SFT, UAC and EVN directly, then hands each run of
 * patient lines to ADT_A39_PATIENT_Structure, whose Contains and StartOfStructure decide which
 * lines belong to a group and where a new group begins. MessageToString writes the parts back in
 * that order. BuildACK answers with an accepting acknowledgment built from the stored header.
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
  public class ADT_A39_Message: Message
  {
    private SFT_Segment[] _softwareSegment;
    private UAC_Segment _userAuthenticationCredential;
    private EVN_Segment _eventType;
    /// <summary>
    /// Each element holds the segment lines of one patient group in the order they arrived.
    /// </summary>
    private ADT_A39_PATIENT_Structure[] _patient;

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
    public ADT_A39_PATIENT_Structure[] patient
    {
      get { return this._patient; }
      set { this._patient = value; }
    }
    #endregion

    #region Constructors
    /// <summary>
    /// Leaves every field null, so a message can be assembled through the properties before it is
    /// written out.
    /// </summary>
    public ADT_A39_Message ()
      : base ()
    { /* No Work to do */
    }

    /// <summary>
    /// Splitting on both CR and LF turns a CRLF pair into an empty entry. That entry has no
    /// three-letter name, so MessageParser drops it before parsing.
    /// </summary>
    public ADT_A39_Message (string message)
    {
      this.MessageParser(message.Split(new char[] { '\r', '\n' }));
    }

    /// <summary>
    /// Expects one segment per entry with the header first, because Parser starts reading at index
    /// 1.
    /// </summary>
    public ADT_A39_Message (string[] message)
    {
      this.MessageParser(message);
    }
    #endregion

		#region Parser and Message Creator methods
		/// <summary>
		/// Segments must arrive in the fixed order SFT, UAC, EVN, patient groups. An out-of-order
		/// segment stops the matching, and everything after it is ignored without an error. With
		/// only a header, no segment is read.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int i = 1;	// start after message header
      string segmentName = i < segments.Length ? segments[i].Substring(0,3) : "";
      List<SFT_Segment> SoftwareSegment_list = new List<SFT_Segment>();
      List<ADT_A39_PATIENT_Structure> Patient_list = new List<ADT_A39_PATIENT_Structure>();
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
			// The patient loop is entered only when the next segment belongs to the structure, so
			// pat_segs holds at least one line when the last group is added below.
			if (ADT_A39_PATIENT_Structure.Contains(segmentName))
			{
        List<string> pat_segs = new List<string>();
        while (ADT_A39_PATIENT_Structure.Contains(segmentName))
        {
          // A start segment closes the group being built unless nothing has been collected yet.
          // For example, if Contains accepts PID and MRG and StartOfStructure accepts only PID,
          // the run PID, MRG, PID, MRG becomes two groups of two lines each.
          if (ADT_A39_PATIENT_Structure.StartOfStructure(segmentName) && pat_segs.Count > 0)
          {
            Patient_list.Add(new ADT_A39_PATIENT_Structure(pat_segs.ToArray(), fieldSeperator, encodingChars));
            pat_segs = new List<string>();
          }
          pat_segs.Add(segments[i++]);
          // Reaching the end sets an empty name and leaves the loop. The open group is then added
          // just after the loop.
          if (i < segments.Length)
            { segmentName = segments[i].Substring(0,3); }
          else
            { segmentName = ""; break; }
        }
        // The group still open when the loop stops is added here, because the check above closes a
        // group only when the next one starts.
        Patient_list.Add(new ADT_A39_PATIENT_Structure(pat_segs.ToArray(), fieldSeperator, encodingChars));
      }

      // Both lists become arrays even when empty, so after a parse these properties are not null.
      this.softwareSegment = SoftwareSegment_list.ToArray();
      this.patient = Patient_list.ToArray();
    }

		protected override string MessageToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder msg = new StringBuilder();
      StringBuilder tmp_buffer = new StringBuilder();
      // Despite its name, this holds only a carriage return, and each SFT, UAC and EVN segment is
      // written with one in front of it.
      char crLF = '\r';
      if ((this.softwareSegment != null) && (this.softwareSegment.Count() > 0))
      {
        foreach(SFT_Segment sfts in this.softwareSegment)
        {
          tmp_buffer.Append(crLF);
          tmp_buffer.Append(sfts.ToString(fieldSeperator, encodingChars));
        }
        msg.Append(tmp_buffer);
        tmp_buffer = new StringBuilder();
      }
			if (this.userAuthenticationCredential != null)
				{ msg.Append(crLF + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars)); }
			if (this.eventType != null)
				{ msg.Append(crLF + this.eventType.ToString(fieldSeperator, encodingChars)); }
      // No CR is added before patient groups here, so any separators before and between their
      // segments come from the structure's own ToString.
      if ((this.patient != null) && (this.patient.Count() > 0))
      {
        foreach(ADT_A39_PATIENT_Structure pat in this.patient)
        {
          tmp_buffer.Append(pat.ToString(fieldSeperator, encodingChars));
        }
        msg.Append(tmp_buffer);
      }

			return msg.ToString();
    }
		#endregion

		#region ACK Message Builder
		/// <summary>
		/// Builds an acceptance reply from the original header text. The application and facility
		/// fields are swapped, the control ID is echoed in both the header and the MSA segment, the
		/// code is AA and the version is fixed at 2.7.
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
			mshAck.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
			mshAck.messageType = msh.messageType;
			mshAck.messageType.messageCode = new ID_DataType("ACK");
			mshAck.messageType.messageStructure = new ID_DataType("ACK");
      mshAck.messageType.originalDataTypeText = "";
			mshAck.messageControlId = msh.messageControlId;
			mshAck.processingId = msh.processingId;
			mshAck.versionId = new VID_DataType("2.7");

			msa.acknowledgmentCode = new ID_DataType("AA");
			msa.messageControlId = msh.messageControlId;

			acknowledge.messageHeader = mshAck;
			acknowledge.messageAcknowledgment = msa;

			return acknowledge;
		}
		#endregion
	}
}
