/*
 * Models a QBP^E22-type query message and converts between that model and segment text. The model
 * is optional runs of SFT and UAC segments followed by one query structure. The string constructor
 * splits the text into lines and passes them to the inherited MessageParser. The Parser override
 * reads the body lines into the properties, and MessageToString writes them back in the same
 * order. BuildACK derives a reply from the stored header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HL7.DataTypes;
using HL7.Segments;
using HL7.Structures;

namespace HL7.Messages
{
  public class QBP_E22_Message : Message
  {	
    /// <summary>
    /// Parser fills this with the leading run of SFT lines. After a parse with none it is an empty
    /// array, not null.
    /// </summary>
    public SFT_Segment[] software { get; set; }
    public UAC_Segment[] userAuthenticationCredential { get; set; }
    /// <summary>
    /// Stays unset when no line after the SFT and UAC runs is accepted by
    /// QBP_E22_QUERY_Structure.Contains.
    /// </summary>
    public QBP_E22_QUERY_Structure query { get; set; }

    #region constructors
    public QBP_E22_Message()
      : base()
    {
    }

		/// <summary>
		/// Splitting on either character accepts CR or LF line ends.
		/// </summary>
		public QBP_E22_Message(string message) : this (message.Split(new char[] { '\r', '\n' }))
		{
		}
		
		public QBP_E22_Message(string[] message) : this()
		{
			MessageParser(message);
		}
    #endregion

    #region overrides
    /// <summary>
    /// The parse begins after the header at index 1 and stops at the first segment that is out of
    /// order. Input with a segment shorter than three characters throws in Substring.
    /// </summary>
    protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
    {
      
      int i = 1;
      string s = i < segments.Length ? segments[i].Substring(0,3) : "";

      List<SFT_Segment> _listSoftware = new List<SFT_Segment>();
      List<UAC_Segment> _listUserAuthenticationCredential = new List<UAC_Segment>();
      
      // Each loop reads a run of one tag. After every consumed line it reads the next tag, or an
      // empty tag once the array is exhausted, which no literal tag check matches.
      while (s.Equals("SFT"))
      {
        _listSoftware.Add(new SFT_Segment(segments[i++], fieldSeperator, encodingChars));
        s = (i < segments.Length) ? segments[i].Substring(0,3) : "";
      }

      while (s.Equals("UAC"))
      {
        _listUserAuthenticationCredential.Add(new UAC_Segment(segments[i++], fieldSeperator, encodingChars));
        s = (i < segments.Length) ? segments[i].Substring(0,3) : "";
      }

      if (QBP_E22_QUERY_Structure.Contains(s))
      {
        List<string> sList = new List<string>();
        // All consecutive lines the structure accepts go into one query. The break after the last
        // line leaves s empty, so nothing further is read.
        while (QBP_E22_QUERY_Structure.Contains(s))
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
        query = new QBP_E22_QUERY_Structure(sList.ToArray(), fieldSeperator, encodingChars);
      }

      // The lists become arrays only here, so both properties are empty arrays rather than null
      // when no such lines were present.
      software = _listSoftware.ToArray();
      userAuthenticationCredential = _listUserAuthenticationCredential.ToArray();
    }

    protected override string MessageToString(char fieldSeperator, char[] encodingChars)
    {
      System.Text.StringBuilder _str = new System.Text.StringBuilder();
      System.Text.StringBuilder _strLine = new System.Text.StringBuilder();
      char nextLineChar = '\r';
      
      // Each SFT and UAC line is preceded by a carriage return, so non-empty output begins with
      // one. The header line is not written here.
      if ((software != null) && (software.Count() > 0))
      {
        foreach (SFT_Segment softwareItem in software)
        {
          _strLine.Append(nextLineChar);
          _strLine.Append(softwareItem.ToString(fieldSeperator, encodingChars));
        }
        _str.Append(_strLine);
        _strLine = new System.Text.StringBuilder();
      }

      if ((userAuthenticationCredential != null) && (userAuthenticationCredential.Count() > 0))
      {
        foreach (UAC_Segment userAuthenticationCredentialItem in userAuthenticationCredential)
        {
          _strLine.Append(nextLineChar);
          _strLine.Append(userAuthenticationCredentialItem.ToString(fieldSeperator, encodingChars));
        }
        _str.Append(_strLine);
        _strLine = new System.Text.StringBuilder();
      }

      if (query != null)
      {
        // The query structure's text is appended as returned, with no separator added here.
        _str.Append(query.ToString(fieldSeperator, encodingChars));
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
      msgHeader.versionId = new VID_DataType("2.7", false);

      // The code is always AA, whatever the parsed content. The control id echoes the incoming one
      // so the sender can match the reply.
      msgAck.acknowledgmentCode = new ID_DataType("AA", false);
      msgAck.messageControlId = msgIn.messageControlId;

      _msg.messageHeader = msgHeader;
      _msg.messageAcknowledgment = msgAck;

      return _msg;
    }
    #endregion
  }
}
