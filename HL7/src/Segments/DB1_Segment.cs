/*
 * Holds one HL7 DB1 segment as eight typed fields and converts it to and from delimited text.
 * Parser gets the fields split by the base class and fills each property by position, splitting
 * index 2 into repeated CX values. SegmentToString writes the same properties back in the same
 * order. An absent field's separator is held back and only written when a later field has a value,
 * so trailing empty fields are left off the output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
  public class DB1_Segment:Segment
  {
    SI_DataType db1SetIdDB1;
    CWE_DataType db1DisabledPersonCode;
    /// <summary>
    /// The only repeating field: Parser always replaces it with an array, which is empty when index
    /// 2 was blank or absent.
    /// </summary>
    CX_DataType[] db1DisabledPersonIdentifier;
    ID_DataType db1DisabilityIndicator;
    DT_DataType db1DisabilityStartDate;
    DT_DataType db1DisabilityEndDate;
    DT_DataType db1DisabilityReturnToWorkDate;
    DT_DataType db1DisabilityUnableToWorkDate;

    public SI_DataType setIdDb1
    {
      get { return db1SetIdDB1; }
      set { db1SetIdDB1=value; }
    }
    public CWE_DataType disabledPersonCode
    {
      get { return db1DisabledPersonCode; }
      set { db1DisabledPersonCode=value; }
    }
    public CX_DataType[] disabledPersonIdentifier
    {
      get { return db1DisabledPersonIdentifier; }
      set { db1DisabledPersonIdentifier=value; }
    }
    public ID_DataType disabilityIndicator
    {
      get { return db1DisabilityIndicator; }
      set { db1DisabilityIndicator=value; }
    }
    public DT_DataType disabilityStartDate
    {
      get { return db1DisabilityStartDate; }
      set { db1DisabilityStartDate=value; }
    }
    public DT_DataType disabilityEndDate
    {
      get { return db1DisabilityEndDate; }
      set { db1DisabilityEndDate=value; }
    }
    public DT_DataType disabilityReturnToWorkDate
    {
      get { return db1DisabilityReturnToWorkDate; }
      set { db1DisabilityReturnToWorkDate=value; }
    }
    public DT_DataType disabilityUnableToWorkDate
    {
      get { return db1DisabilityUnableToWorkDate; }
      set { db1DisabilityUnableToWorkDate=value; }
    }

    public DB1_Segment()
    { }

    /// <summary>
    /// Uses the default '|' field separator and the encoding characters '^', '~', '\\' and '&amp;'.
    /// encodingChars[REPETITION_SEPERATOR] is used as the repeat separator when writing.
    /// </summary>
    public DB1_Segment(String str)
    {
      SegmentParser(str, '|', new char[4] { '^', '~', '\\', '&' });
    }

    /// <summary>
    /// encodingChars must be long enough to index with REPETITION_SEPERATOR, which the parser uses
    /// for index 2.
    /// </summary>
    public DB1_Segment(String str, char fieldSeperator, char[] encodingChars)
    {
      SegmentParser(str, fieldSeperator, encodingChars);
    }

    /// <summary>
    /// Index 0 is the value the writer puts right after the "DB1" header. Empty fields are skipped
    /// and leave their property as it was, and indexes past 7 are ignored.
    /// </summary>
    protected override void Parser(String str, char fieldSeperator, char[] encodingChars)
    {
      // Repeats of index 2 are gathered here and stored only after the loop.
      List<CX_DataType> tDisabledPersonIdentifier=new List<CX_DataType>();
      String[] fields=RemoveSegHeadAndSplit(str, fieldSeperator);
      for (int i=0; i<fields.Length; i++)
      {
        if (fields[i]!="")
        {
          if (i==0)
            setIdDb1=new SI_DataType(fields[i], encodingChars, false);
          else if (i==1)
            disabledPersonCode=new CWE_DataType(fields[i], encodingChars, false);
          else if (i==2)
            foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) tDisabledPersonIdentifier.Add(new CX_DataType(rep, encodingChars, false));
          else if (i==3)
            disabilityIndicator=new ID_DataType(fields[i], encodingChars, false);
          else if (i==4)
            disabilityStartDate=new DT_DataType(fields[i], encodingChars, false);
          else if (i==5)
            disabilityEndDate=new DT_DataType(fields[i], encodingChars, false);
          else if (i==6)
            disabilityReturnToWorkDate=new DT_DataType(fields[i], encodingChars, false);
          else if (i==7)
            disabilityUnableToWorkDate=new DT_DataType(fields[i], encodingChars, false);
        }
      }
      // Set after the loop, so the array is replaced even when it has no items.
      disabledPersonIdentifier=tDisabledPersonIdentifier.ToArray();
    }

    /// <summary>
    /// segStr holds the finished text and sb holds separators for absent fields until a present
    /// field flushes them. With only the indicator "Y" set, separators build up in sb and the
    /// result is "DB1||||Y".
    /// </summary>
    protected override String SegmentToString(char fieldSeperator, char[] encodingChars)
    {
      StringBuilder segStr=new StringBuilder();
      StringBuilder sb=new StringBuilder();
      char fs=fieldSeperator;

      segStr.Append("DB1"+fs);

      // The header already ends with a separator, so the first field adds none of its own, and
      // when it is null nothing is written.
      if (setIdDb1!=null)
      {
        sb.Append(setIdDb1.ToString(encodingChars, false));
        segStr.Append(sb);
        sb=new StringBuilder();
      }

      if (disabledPersonCode!=null)
      {
        sb.Append(fs);
        sb.Append(disabledPersonCode.ToString(encodingChars, false));
        segStr.Append(sb);
        sb=new StringBuilder();
      }
      else
      {
        sb.Append(fs);
      }

      // A null or empty array counts as absent; otherwise the separator and anything pending are
      // flushed first, then the repeats are joined.
      if (disabledPersonIdentifier!=null&&disabledPersonIdentifier.Count()!=0)
      {
        sb.Append(fs);
        segStr.Append(sb);
        sb=new StringBuilder();
        foreach (CX_DataType item in disabledPersonIdentifier)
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

      if (disabilityIndicator!=null)
      {
        sb.Append(fs);
        sb.Append(disabilityIndicator.ToString(encodingChars, false));
        segStr.Append(sb);
        sb=new StringBuilder();
      }
      else
      {
        sb.Append(fs);
      }

      if (disabilityStartDate!=null)
      {
        sb.Append(fs);
        sb.Append(disabilityStartDate.ToString(encodingChars, false));
        segStr.Append(sb);
        sb=new StringBuilder();
      }
      else
      {
        sb.Append(fs);
      }

      if (disabilityEndDate!=null)
      {
        sb.Append(fs);
        sb.Append(disabilityEndDate.ToString(encodingChars, false));
        segStr.Append(sb);
        sb=new StringBuilder();
      }
      else
      {
        sb.Append(fs);
      }

      if (disabilityReturnToWorkDate!=null)
      {
        sb.Append(fs);
        sb.Append(disabilityReturnToWorkDate.ToString(encodingChars, false));
        segStr.Append(sb);
        sb=new StringBuilder();
      }
      else
      {
        sb.Append(fs);
      }

      if (disabilityUnableToWorkDate!=null)
      {
        sb.Append(fs);
        sb.Append(disabilityUnableToWorkDate.ToString(encodingChars, false));
        segStr.Append(sb);
        sb=new StringBuilder();
      }
      else
      {
        // This separator is never flushed, since the method returns segStr only.
        sb.Append(fs);
      }

      return segStr.ToString();
    }
  }
}
