/*
 * Models an RQA^I08-type message and converts between that model and segment text. The model is an
 * ordered series of optional segments, segment runs and segment structures. The string constructor
 * splits the text into lines and hands them to the inherited MessageParser. The Parser override
 * fills the properties from the body lines in a fixed order, and MessageToString writes them back
 * in that same order. After a parse, absent single items keep their current value while every
 * repeating property is set to an array, empty when nothing matched. BuildACK builds the reply
 * from the stored header alone, independent of the body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HL7.DataTypes;
using HL7.Segments;
using HL7.Structures;

namespace HL7.Messages
{
  public class RQA_I08_Message : Message
  {	
    /// <summary>
    /// Repeating properties are arrays that Parser fills. Single ones hold at most one item because
    /// Parser reads each single tag with if, not while.
    /// </summary>
    public SFT_Segment[] softwareSegment { get; set; }
    public UAC_Segment userAuthenticationCredential { get; set; }
    public RF1_Segment referralInformation { get; set; }
    public RQA_I08_AUTHORIZATION_Structure authorization { get; set; }
    /// <summary>
    /// Each element is one provider group. Parser decides where one group ends and the next begins.
    /// </summary>
    public RQA_I08_PROVIDER_Structure[] provider { get; set; }
    public PID_Segment patientIdentification { get; set; }
    public NK1_Segment[] nextOfKinAssociatedParties { get; set; }
    public RQA_I08_GUARANTOR_INSURANCE_Structure guarantorInsurance { get; set; }
    public ACC_Segment accidentInformation { get; set; }
    public DG1_Segment[] diagnosis { get; set; }
    public DRG_Segment[] diagnosisRelatedGroup { get; set; }
    public AL1_Segment[] allergyInformation { get; set; }
    public RQA_I08_PROCEDURE_Structure[] procedure1 { get; set; }
    public RQA_I08_OBSERVATION_Structure[] observation { get; set; }
    public RQA_I08_VISIT_Structure visit { get; set; }
    public NTE_Segment[] notesAndComments { get; set; }

    #region constructors
    public RQA_I08_Message()
      : base()
    {
    }

		/// <summary>
		/// Splitting on either character gives one entry per segment line whether the text uses CR
		/// or LF line ends.
		/// </summary>
		public RQA_I08_Message(string message) : this (message.Split(new char[] { '\r', '\n' }))
		{
		}
		
		public RQA_I08_Message(string[] message) : this()
		{
			MessageParser(message);
		}
    #endregion

    #region overrides
    /// <summary>
    /// The parse starts at index 1 because segments[0] is the header, which the base class is
    /// assumed to read. Each step only consumes segments matching its own tag, so a segment in the
    /// wrong place ends parsing silently. A segment shorter than three characters makes Substring
    /// throw.
    /// </summary>
    protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
    {
      
      int i = 1;
      // This gives an empty tag when the message has only a header line, since index 1 is then out of range.
      string s = i < segments.Length ? segments[i].Substring(0,3) : "";

      // These lists collect the repeating items as the index advances, and become the array
      // properties only at the end of the parse.
      List<SFT_Segment> _listSoftwareSegment = new List<SFT_Segment>();
      List<NK1_Segment> _listNextOfKinAssociatedParties = new List<NK1_Segment>();
      List<DG1_Segment> _listDiagnosis = new List<DG1_Segment>();
      List<DRG_Segment> _listDiagnosisRelatedGroup = new List<DRG_Segment>();
      List<AL1_Segment> _listAllergyInformation = new List<AL1_Segment>();
      List<NTE_Segment> _listNotesAndComments = new List<NTE_Segment>();
      List<RQA_I08_PROVIDER_Structure> _listProvider = new List<RQA_I08_PROVIDER_Structure>();
      List<RQA_I08_PROCEDURE_Structure> _listProcedure = new List<RQA_I08_PROCEDURE_Structure>();
      List<RQA_I08_OBSERVATION_Structure> _listObservation = new List<RQA_I08_OBSERVATION_Structure>();
      
      // Every step reads the tag of the line at i and advances i only on a match, so one shared
      // index carries the position from step to step.
      while (s.Equals("SFT"))
      {
        _listSoftwareSegment.Add(new SFT_Segment(segments[i++], fieldSeperator, encodingChars));
        s = (i < segments.Length) ? segments[i].Substring(0,3) : "";
      }

      // UAC and RF1 are read with if, so only the first line of each is taken here.
      if (s.Equals("UAC"))
      {
        userAuthenticationCredential = new UAC_Segment(segments[i++], fieldSeperator, encodingChars);
        s = (i < segments.Length) ? segments[i].Substring(0,3) : "";
      }

      if (s.Equals("RF1"))
      {
        referralInformation = new RF1_Segment(segments[i++], fieldSeperator, encodingChars);
        s = (i < segments.Length) ? segments[i].Substring(0,3) : "";
      }

      // This is a non-repeating group. Every consecutive line whose tag the structure accepts goes
      // into one authorization, and the break after the last line leaves s empty.
      if (RQA_I08_AUTHORIZATION_Structure.Contains(s))
      {
        List<string> sList = new List<string>();
        while (RQA_I08_AUTHORIZATION_Structure.Contains(s))
        {
          sList.Add(segments[i++]);
          if (i < segments.Length)
          {
            s = segments[i].Substring(0,3);
          }
          else
          {
            s = "";
            break;
          }
        }
        authorization = new RQA_I08_AUTHORIZATION_Structure(sList.ToArray(), fieldSeperator, encodingChars);
      }

      // In this repeating group, a tag for which StartOfStructure is true closes the lines
      // gathered so far into one provider and starts a new one. For example, if A starts the
      // structure and B only continues it, the tags A B B A B yield two providers, [A B B] and [A
      // B]. The sList.Count check stops an empty provider being made when the run opens with a
      // start tag.
      if (RQA_I08_PROVIDER_Structure.Contains(s))
      {
        List<string> sList = new List<string>();
        while (RQA_I08_PROVIDER_Structure.Contains(s))
        {
          if (RQA_I08_PROVIDER_Structure.StartOfStructure(s) && (sList.Count > 0))
          {
            _listProvider.Add(new RQA_I08_PROVIDER_Structure(sList.ToArray(), fieldSeperator, encodingChars));
            sList = new List<string>();
          }
          sList.Add(segments[i++]);
          if (i < segments.Length)
          {
            s = segments[i].Substring(0,3);
          }
          else
          {
            s = "";
            break;
          }
        }
        // The last group is never closed inside the loop, so it is added here. This also covers a
        // run that forms a single group.
        _listProvider.Add(new RQA_I08_PROVIDER_Structure(sList.ToArray(), fieldSeperator, encodingChars));
      }

      // PID is optional. When it is missing, parsing goes on to NK1 with the same tag still in s.
      if (s.Equals("PID"))
      {
        patientIdentification = new PID_Segment(segments[i++], fieldSeperator, encodingChars);
        s = (i < segments.Length) ? segments[i].Substring(0,3) : "";
      }

      while (s.Equals("NK1"))
      {
        _listNextOfKinAssociatedParties.Add(new NK1_Segment(segments[i++], fieldSeperator, encodingChars));
        s = (i < segments.Length) ? segments[i].Substring(0,3) : "";
      }

      // This follows the same single-group pattern as authorization: the whole accepted run
      // becomes one guarantorInsurance.
      if (RQA_I08_GUARANTOR_INSURANCE_Structure.Contains(s))
      {
        List<string> sList = new List<string>();
        while (RQA_I08_GUARANTOR_INSURANCE_Structure.Contains(s))
        {
          sList.Add(segments[i++]);
          if (i < segments.Length)
          {
            s = segments[i].Substring(0,3);
          }
          else
          {
            s = "";
            break;
          }
        }
        guarantorInsurance = new RQA_I08_GUARANTOR_INSURANCE_Structure(sList.ToArray(), fieldSeperator, encodingChars);
      }

      if (s.Equals("ACC"))
      {
        accidentInformation = new ACC_Segment(segments[i++], fieldSeperator, encodingChars);
        s = (i < segments.Length) ? segments[i].Substring(0,3) : "";
      }

      // DG1, DRG and AL1 runs must come in this order. For example, a DG1 line that follows a DRG
      // line is not read by these loops.
      while (s.Equals("DG1"))
      {
        _listDiagnosis.Add(new DG1_Segment(segments[i++], fieldSeperator, encodingChars));
        s = (i < segments.Length) ? segments[i].Substring(0,3) : "";
      }

      while (s.Equals("DRG"))
      {
        _listDiagnosisRelatedGroup.Add(new DRG_Segment(segments[i++], fieldSeperator, encodingChars));
        s = (i < segments.Length) ? segments[i].Substring(0,3) : "";
      }

      while (s.Equals("AL1"))
      {
        _listAllergyInformation.Add(new AL1_Segment(segments[i++], fieldSeperator, encodingChars));
        s = (i < segments.Length) ? segments[i].Substring(0,3) : "";
      }

      // Procedures are split into elements by the same StartOfStructure rule as providers.
      if (RQA_I08_PROCEDURE_Structure.Contains(s))
      {
        List<string> sList = new List<string>();
        while (RQA_I08_PROCEDURE_Structure.Contains(s))
        {
          if (RQA_I08_PROCEDURE_Structure.StartOfStructure(s) && (sList.Count > 0))
          {
            _listProcedure.Add(new RQA_I08_PROCEDURE_Structure(sList.ToArray(), fieldSeperator, encodingChars));
            sList = new List<string>();
          }
          sList.Add(segments[i++]);
          if (i < segments.Length)
          {
            s = segments[i].Substring(0,3);
          }
          else
          {
            s = "";
            break;
          }
        }
        // Adds the final procedure group, which is still open when the loop ends.
        _listProcedure.Add(new RQA_I08_PROCEDURE_Structure(sList.ToArray(), fieldSeperator, encodingChars));
      }

      // Observations use the same start-tag grouping, so each StartOfStructure tag after the first
      // begins a new element.
      if (RQA_I08_OBSERVATION_Structure.Contains(s))
      {
        List<string> sList = new List<string>();
        while (RQA_I08_OBSERVATION_Structure.Contains(s))
        {
          if (RQA_I08_OBSERVATION_Structure.StartOfStructure(s) && (sList.Count > 0))
          {
            _listObservation.Add(new RQA_I08_OBSERVATION_Structure(sList.ToArray(), fieldSeperator, encodingChars));
            sList = new List<string>();
          }
          sList.Add(segments[i++]);
          if (i < segments.Length)
          {
            s = segments[i].Substring(0,3);
          }
          else
          {
            s = "";
            break;
          }
        }
        // Adds the final observation group, which is still open when the loop ends.
        _listObservation.Add(new RQA_I08_OBSERVATION_Structure(sList.ToArray(), fieldSeperator, encodingChars));
      }

      // The visit is one structure built from the whole accepted run, like authorization.
      if (RQA_I08_VISIT_Structure.Contains(s))
      {
        List<string> sList = new List<string>();
        while (RQA_I08_VISIT_Structure.Contains(s))
        {
          sList.Add(segments[i++]);
          if (i < segments.Length)
          {
            s = segments[i].Substring(0,3);
          }
          else
          {
            s = "";
            break;
          }
        }
        visit = new RQA_I08_VISIT_Structure(sList.ToArray(), fieldSeperator, encodingChars);
      }

      // NTE lines are read only at this last step. NTE lines that appear earlier are not read by
      // this loop.
      while (s.Equals("NTE"))
      {
        _listNotesAndComments.Add(new NTE_Segment(segments[i++], fieldSeperator, encodingChars));
        s = (i < segments.Length) ? segments[i].Substring(0,3) : "";
      }

      // Every array property is assigned even when its list is empty, so these are never null
      // after a parse. The single properties instead keep their current value when their tag is
      // absent.
      softwareSegment = _listSoftwareSegment.ToArray();
      nextOfKinAssociatedParties = _listNextOfKinAssociatedParties.ToArray();
      diagnosis = _listDiagnosis.ToArray();
      diagnosisRelatedGroup = _listDiagnosisRelatedGroup.ToArray();
      allergyInformation = _listAllergyInformation.ToArray();
      notesAndComments = _listNotesAndComments.ToArray();
      provider = _listProvider.ToArray();
      procedure1 = _listProcedure.ToArray();
      observation = _listObservation.ToArray();
    }

    protected override string MessageToString(char fieldSeperator, char[] encodingChars)
    {
      // Single segments and each segment in a run get a leading carriage return. Structures are
      // appended as their own ToString returns them, with nothing added here. The header is not
      // written, so when the first item written is a segment, the result starts with a carriage
      // return.
      System.Text.StringBuilder _str = new System.Text.StringBuilder();
      // _strLine collects one run and is replaced with a new builder once appended, so no run is
      // written twice.
      System.Text.StringBuilder _strLine = new System.Text.StringBuilder();
      char nextLineChar = '\r';
      
      // The null checks let a message whose properties were never set still serialize. Empty
      // arrays write nothing.
      if ((softwareSegment != null) && (softwareSegment.Count() > 0))
      {
        foreach (SFT_Segment softwareSegmentItem in softwareSegment)
        {
          _strLine.Append(nextLineChar);
          _strLine.Append(softwareSegmentItem.ToString(fieldSeperator, encodingChars));
        }
        _str.Append(_strLine);
        _strLine = new System.Text.StringBuilder();
      }

      if (userAuthenticationCredential != null)
      {
        _str.Append(nextLineChar + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
      }

      if (referralInformation != null)
      {
        _str.Append(nextLineChar + referralInformation.ToString(fieldSeperator, encodingChars));
      }

      if (authorization != null)
      {
        _str.Append(authorization.ToString(fieldSeperator, encodingChars));
      }

      // Provider elements are concatenated with no separator between them. The same holds for
      // procedures and observations below.
      if ((provider != null) && (provider.Count() > 0))
      {
        foreach (RQA_I08_PROVIDER_Structure providerItem in provider)
        {
          _strLine.Append(providerItem.ToString(fieldSeperator, encodingChars));
        }
        _str.Append(_strLine);
        _strLine = new System.Text.StringBuilder();
      }

      if (patientIdentification != null)
      {
        _str.Append(nextLineChar + patientIdentification.ToString(fieldSeperator, encodingChars));
      }

      if ((nextOfKinAssociatedParties != null) && (nextOfKinAssociatedParties.Count() > 0))
      {
        foreach (NK1_Segment nextOfKinAssociatedPartiesItem in nextOfKinAssociatedParties)
        {
          _strLine.Append(nextLineChar);
          _strLine.Append(nextOfKinAssociatedPartiesItem.ToString(fieldSeperator, encodingChars));
        }
        _str.Append(_strLine);
        _strLine = new System.Text.StringBuilder();
      }

      if (guarantorInsurance != null)
      {
        _str.Append(guarantorInsurance.ToString(fieldSeperator, encodingChars));
      }

      if (accidentInformation != null)
      {
        _str.Append(nextLineChar + accidentInformation.ToString(fieldSeperator, encodingChars));
      }

      if ((diagnosis != null) && (diagnosis.Count() > 0))
      {
        foreach (DG1_Segment diagnosisItem in diagnosis)
        {
          _strLine.Append(nextLineChar);
          _strLine.Append(diagnosisItem.ToString(fieldSeperator, encodingChars));
        }
        _str.Append(_strLine);
        _strLine = new System.Text.StringBuilder();
      }

      if ((diagnosisRelatedGroup != null) && (diagnosisRelatedGroup.Count() > 0))
      {
        foreach (DRG_Segment diagnosisRelatedGroupItem in diagnosisRelatedGroup)
        {
          _strLine.Append(nextLineChar);
          _strLine.Append(diagnosisRelatedGroupItem.ToString(fieldSeperator, encodingChars));
        }
        _str.Append(_strLine);
        _strLine = new System.Text.StringBuilder();
      }

      if ((allergyInformation != null) && (allergyInformation.Count() > 0))
      {
        foreach (AL1_Segment allergyInformationItem in allergyInformation)
        {
          _strLine.Append(nextLineChar);
          _strLine.Append(allergyInformationItem.ToString(fieldSeperator, encodingChars));
        }
        _str.Append(_strLine);
        _strLine = new System.Text.StringBuilder();
      }

      if ((procedure1 != null) && (procedure1.Count() > 0))
      {
        foreach (RQA_I08_PROCEDURE_Structure procedure1Item in procedure1)
        {
          _strLine.Append(procedure1Item.ToString(fieldSeperator, encodingChars));
        }
        _str.Append(_strLine);
        _strLine = new System.Text.StringBuilder();
      }

      if ((observation != null) && (observation.Count() > 0))
      {
        foreach (RQA_I08_OBSERVATION_Structure observationItem in observation)
        {
          _strLine.Append(observationItem.ToString(fieldSeperator, encodingChars));
        }
        _str.Append(_strLine);
        _strLine = new System.Text.StringBuilder();
      }

      if (visit != null)
      {
        _str.Append(visit.ToString(fieldSeperator, encodingChars));
      }

      // Notes come last, matching the order Parser expects.
      if ((notesAndComments != null) && (notesAndComments.Count() > 0))
      {
        foreach (NTE_Segment notesAndCommentsItem in notesAndComments)
        {
          _strLine.Append(nextLineChar);
          _strLine.Append(notesAndCommentsItem.ToString(fieldSeperator, encodingChars));
        }
        _str.Append(_strLine);
        _strLine = new System.Text.StringBuilder();
      }
      
      return _str.ToString();
    }

    protected override ACK_Message BuildACK()
    {
      ACK_Message _msg = new ACK_Message();

      // msgIn is parsed anew from originalSegmentText, so the messageType changes below alter this
      // parsed copy rather than messageHeader.
      MSH_Segment msgIn = new MSH_Segment(messageHeader.originalSegmentText);
      MSH_Segment msgHeader = new MSH_Segment();
      MSA_Segment msgAck = new MSA_Segment();

      msgHeader.fieldSeparator = msgIn.fieldSeparator;
      msgHeader.encodingCharacters = msgIn.encodingCharacters;
      // Sending and receiving application and facility are swapped, so the reply is addressed back
      // to the sender.
      msgHeader.sendingApplication = msgIn.receivingApplication;
      msgHeader.receivingApplication = msgIn.sendingApplication;
      msgHeader.sendingFacility = msgIn.receivingFacility;
      msgHeader.receivingFacility = msgIn.sendingFacility;
      // The timestamp is local time written as 14 digits, from year down to seconds.
      msgHeader.dateTimeOfMessage = new DTM_DataType(System.DateTime.Now.ToString("yyyyMMddHHmmss"), false);
      msgHeader.messageType = msgIn.messageType;
      msgHeader.messageType.messageCode = new ID_DataType("ACK", false);
      msgHeader.messageType.messageStructure = new ID_DataType("ACK", false);
      msgHeader.messageType.originalDataTypeText = "";
      msgHeader.messageControlId = msgIn.messageControlId;
      msgHeader.processingId = msgIn.processingId;
      // The reply always carries version 2.7, whatever version the incoming header had.
      msgHeader.versionId = new VID_DataType("2.7", false);

      // AA is set unconditionally, and the echoed control id ties the reply to the incoming
      // message.
      msgAck.acknowledgmentCode = new ID_DataType("AA", false);
      msgAck.messageControlId = msgIn.messageControlId;

      _msg.messageHeader = msgHeader;
      _msg.messageAcknowledgment = msgAck;

      return _msg;
    }
    #endregion
  }
}
