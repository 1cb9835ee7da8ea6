/*
 * Holds one HL7 EVN segment as seven fields and converts it to and from delimited text. The first
 * field is kept as a plain string, copied in and out unchanged, and the rest are typed values
 * built by position, with index 4 split into repeated XCN values. SegmentToString writes the
 * properties back in the order the parser reads them. An absent field's separator is held back
 * until a later field has a value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
  public class EVN_Segment:Segment
  {
    /// <summary>
    /// Stored and written as raw text, without the data-type conversion the other fields go
    /// through.
    /// </summary>
    string evEventTypeCode;
    DTM_DataType evRecordedDateTime;
    DTM_DataType evDateTimePlannedEvent;
    CWE_DataType evEventReasonCode;
    /// <summary>
    /// Repeating field: after Parser runs it is always a non-null array, which is empty when index
    /// 4 was blank or absent.
    /// </summary>
    XCN_DataType[] evOperatorId;
    DTM_DataType evEventOccurred;
    HD_DataType evEventFacility;

    public String eventTypeCode
    {
      get { return evEventTypeCode; }
      set { evEventTypeCode=value; }
    }
    public DTM_DataType recordedDateTime
    {
      get { return evRecordedDateTime; }
      set { evRecordedDateTime=value; }
    }
    public DTM_DataType dateTimePlannedEvent
    {
      get { return evDateTimePlannedEvent; }
      set { evDateTimePlannedEvent=value; }
    }
    public CWE_DataType eventReasonCode
    {
      get { return evEventReasonCode; }
      set { evEventReasonCode=value; }
    }
    public XCN_DataType[] operatorId
    {
      get { return evOperatorId; }
      set { evOperatorId=value; }
    }
    public DTM_DataType eventOccurred
    {
      get { return evEventOccurred; }
      set { evEventOccurred=value; }
    }
    public HD_DataType eventFacility
    {
      get { return evEventFacility; }
      set { evEventFacility=value; }
    }

    public EVN_Segment()
    { }

    public EVN_Segment(String str)
    {
      // Default delimiters: '|' between fields and '^', '~', a backslash and '&' as the encoding
      // characters.
      SegmentParser(str, '|', new char[4] { '^', '~', '\\', '&' });
    }

    public EVN_Segment(String str, char fieldSeperator, char[] encodingChars)
    {
      SegmentParser(str, fieldSeperator, encodingChars);
    }

    /// <summary>
    /// Index 0 is the text the writer puts right after the "EVN" header. Empty fields are skipped
    /// and leave their property as it was, and indexes past 6 are ignored.
    /// </summary>
    protected override void Parser(String str, char fieldSeperator, char[] encodingChars)
    {
      List<XCN_DataType> tOperatorId=new List<XCN_DataType>();
      String[] fields=RemoveSegHeadAndSplit(str, fieldSeperator);
      for (int i=0; i<fields.Length; i++)
      {
        if (fields[i]!="")
        {
          if (i==0)
            eventTypeCode=fields[i];
          else if (i==1)
            recordedDateTime=new DTM_DataType(fields[i], encodingChars, false);
          else if (i==2)
            dateTimePlannedEvent=new DTM_DataType(fields[i], encodingChars, false);
          else if (i==3)
            eventReasonCode=new CWE_DataType(fields[i], encodingChars, false);
          else if (i==4)
            foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) tOperatorId.Add(new XCN_DataType(rep, encodingChars, false));
          else if (i==5)
            eventOccurred=new DTM_DataType(fields[i], encodingChars, false);
          else if (i==6)
            eventFacility=new HD_DataType(fields[i], encodingChars, false);
        }
      }
      // Set after the loop, so any earlier array is replaced even by an empty one.
      operatorId=tOperatorId.ToArray();
    }

    /// <summary>
    /// sb holds separators for absent fields until a present field flushes them along with its
    /// value; separators still pending at the end are dropped.
    /// </summary>
    protected override String SegmentToString(char fieldSeperator, char[] encodingChars)
    {
      StringBuilder segStr=new StringBuilder();
      StringBuilder sb=new StringBuilder();
      char fs=fieldSeperator;

      segStr.Append("EVN"+fs);

      // The header already ends with a separator, so the type code is appended bare; when it is
      // null, the next field's separator keeps the positions right.
      if (eventTypeCode!=null)
      {
        sb.Append(eventTypeCode);
        segStr.Append(sb);
        sb=new StringBuilder();
      }

      // An absent recorded time flushes its separator at once, so with only the type code "A01"
      // set the text is "EVN|A01|".
      if (recordedDateTime!=null)
      {
        sb.Append(fs);
        sb.Append(recordedDateTime.ToString(encodingChars, false));
        segStr.Append(sb);
        sb=new StringBuilder();
      }
      else
      {
        sb.Append(fs);
        segStr.Append(sb);
        sb=new StringBuilder();
      }

      if (dateTimePlannedEvent!=null)
      {
        sb.Append(fs);
        sb.Append(dateTimePlannedEvent.ToString(encodingChars, false));
        segStr.Append(sb);
        sb=new StringBuilder();
      }
      else
      {
        sb.Append(fs);
      }

      if (eventReasonCode!=null)
      {
        sb.Append(fs);
        sb.Append(eventReasonCode.ToString(encodingChars, false));
        segStr.Append(sb);
        sb=new StringBuilder();
      }
      else
      {
        sb.Append(fs);
      }

      // A null or empty array counts as absent; otherwise its separator and anything pending are
      // flushed before the repeats are written.
      if (operatorId!=null&&operatorId.Count()!=0)
      {
        sb.Append(fs);
        segStr.Append(sb);
        sb=new StringBuilder();
        // sb was just emptied, so its length shows whether a repeat has already been written.
        // Repeats are joined with encodingChars[REPETITION_SEPERATOR], for example "a~b".
        foreach (XCN_DataType item in operatorId)
        {
          if (sb.Length!=0)
            sb.Append(encodingChars[REPETITION_SEPERATOR]);
          sb.Append(item.ToString(encodingChars, false));
        }
        segStr.Append(sb);
        sb=new StringBuilder();
      }
      else
      {
        sb.Append(fs);
      }

      if (eventOccurred!=null)
      {
        sb.Append(fs);
        sb.Append(eventOccurred.ToString(encodingChars, false));
        segStr.Append(sb);
        sb=new StringBuilder();
      }
      else
      {
        sb.Append(fs);
      }

      if (eventFacility!=null)
      {
        sb.Append(fs);
        sb.Append(eventFacility.ToString(encodingChars, false));
        segStr.Append(sb);
        sb=new StringBuilder();
      }
      else
      {
        sb.Append(fs);
      }

      return segStr.ToString();
    }
  }
}
