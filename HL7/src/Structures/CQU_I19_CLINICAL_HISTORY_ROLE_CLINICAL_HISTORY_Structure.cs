using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
  ///<summary>
  ///Represents the Query ROLE_CLINICAL_HISTORY Structure (a Group Object).
  ///This structure contains these fields:
  ///<list type="bullet">
  ///<item><description>varianceClinicalHistory: <see cref="HL7.Segments.VAR_Segment"/> (Segment)</description></item>
  ///<item><description>roleClinicalHistoryObject: <see cref="CQU_I19_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure"/> (Group Object)</description></item>
  ///</list>
  ///</summary>
  public class CQU_I19_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure : Structure
  {

    /// <summary>
    /// Declared first but read after the object group, because the parser and the text output both
    /// put the object group before VAR lines.
    /// </summary>
    private VAR_Segment[] _varianceClinicalHistory;
    private CQU_I19_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure _roleClinicalHistoryObject;
    public VAR_Segment[] varianceClinicalHistory
    {
      get { return _varianceClinicalHistory; }
      set { _varianceClinicalHistory = value; }
    }

    public CQU_I19_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure roleClinicalHistoryObject
    {
      get { return _roleClinicalHistoryObject; }
      set { _roleClinicalHistoryObject = value; }
    }

    public CQU_I19_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure()
    {
    }

    public CQU_I19_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure(string[] segments)
    {
      StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
    }

    public CQU_I19_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
    {
      StructureParser(segments, fieldSeperator, encodingChars);
    }


    /// <summary>
    /// Every leading line the object group contains goes into one object instance; repeats are not
    /// split. Then VAR lines are read.
    /// </summary>
    protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
    {
      int i = 0;
      string segmentName = segments[i].Substring(0, 3);
      List<VAR_Segment> varianceClinicalHistory__List = new List<VAR_Segment>();

      if(CQU_I19_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure.Contains(segmentName))
      {
        List<string> encLst = new List<string>();
        while(CQU_I19_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure.Contains(segmentName))
        {
          // Lines that the object group contains are gathered with no start check, so a second
          // start line joins the same instance.
          encLst.Add(segments[i++]);
          if(i < segments.Length)
          {
            segmentName = segments[i].Substring(0, 3);
          }
          else
          {
            segmentName = "";
            break;
          }
        }
        // Set only when at least one line matched, so it is null otherwise.
        this.roleClinicalHistoryObject = new CQU_I19_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure(encLst.ToArray(), fieldSeperator, encodingChars);
      }

      while( segmentName== "VAR")
      {
        varianceClinicalHistory__List.Add(new VAR_Segment(segments[i++], fieldSeperator, encodingChars));
        segmentName = i < segments.Length ? segments[i].Substring(0, 3) : "";
      }

      this.varianceClinicalHistory = varianceClinicalHistory__List.ToArray();
    }

    /// <summary>
    /// Checks if the structure contains the Segment string como parameter
    /// Retorn true if the segment exists in this structure and false if not
    /// </summary>
    /// <param name="str">
    /// The segment name to check
    /// </param>
    public static new bool Contains(string str)
    {
      if(str == "VAR")
      {
        return true;
      }
      else if(CQU_I19_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure.Contains(str))
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Checks if the Segment string passed as parameter starts this structure
    /// Retorn true if the segment starts this structure and false if not
    /// </summary>
    /// <param name="str">
    /// The segment name to check
    /// </param>
    public static new bool StartOfStructure(string str)
    {
      // Starts exactly where its object group starts, because that group is always read before any
      // VAR line. A parent uses this to split role groups.
      if(CQU_I19_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure.StartOfStructure(str))
      {
        return true;
      }
      return false;
    }


    protected override string StructureToString(char fieldSeperator, char[] encodingChars)
    {
      StringBuilder structure = new StringBuilder();
      StringBuilder tmp = new StringBuilder();
      char cr = '\r';

      if (this.roleClinicalHistoryObject != null)
      {
        // No carriage return is added before the nested group, since its own text starts each
        // segment with one.
        structure.Append(this.roleClinicalHistoryObject.ToString(fieldSeperator, encodingChars));
      }

      if (this.varianceClinicalHistory != null && this.varianceClinicalHistory.Count() != 0)
      {
        foreach (VAR_Segment sngVAR in this.varianceClinicalHistory)
        {
          tmp.Append(cr);
          tmp.Append(sngVAR.ToString(fieldSeperator, encodingChars));
        }
        structure.Append(tmp);
        tmp = new StringBuilder();
      }

      return structure.ToString();
    }
  }
}
