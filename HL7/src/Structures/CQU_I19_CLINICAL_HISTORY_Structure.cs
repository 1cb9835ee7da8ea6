/*
 * Splits an ordered array of HL7 segment strings into one clinical history group of a query and
 * writes it back out. Parser walks the array once with a shared index. It reads an optional ORC,
 * then repeating clinical history detail groups, then repeating role clinical history groups, and
 * finally CTI segments, with each step taking only the contiguous segments it accepts. A repeating
 * group is cut wherever the child's StartOfStructure accepts the current name. Contains and
 * StartOfStructure tell an enclosing parser which segments belong here and that an ORC opens a new
 * group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
  ///<summary>
  ///Represents the Query CLINICAL_HISTORY Structure (a Group Object).
  ///This structure contains these fields:
  ///<list type="bullet">
  ///<item><description>commonOrder: <see cref="HL7.Segments.ORC_Segment"/> (Segment)</description></item>
  ///<item><description>clinicalTrialIdentification: <see cref="HL7.Segments.CTI_Segment"/> (Segment)</description></item>
  ///<item><description>clinicalHistoryDetail: <see cref="CQU_I19_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure"/> (Group Object)</description></item>
  ///<item><description>roleClinicalHistory: <see cref="CQU_I19_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure"/> (Group Object)</description></item>
  ///</list>
  ///</summary>
  public class CQU_I19_CLINICAL_HISTORY_Structure : Structure
  {

    /// <summary>
    /// Null when the first segment is not ORC, since Parser treats ORC as optional.
    /// </summary>
    private ORC_Segment _commonOrder;
    private CTI_Segment[] _clinicalTrialIdentification;
    /// <summary>
    /// Repeating: each run of detail segments that begins at a detail start segment becomes a
    /// separate element.
    /// </summary>
    private CQU_I19_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure[] _clinicalHistoryDetail;
    /// <summary>
    /// Each element pairs a role object group's segments with the VAR segments after them, because
    /// the role group's Contains accepts VAR and its StartOfStructure is true only where the object
    /// group starts.
    /// </summary>
    private CQU_I19_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure[] _roleClinicalHistory;
    public ORC_Segment commonOrder
    {
      get { return _commonOrder; }
      set { _commonOrder = value; }
    }

    public CTI_Segment[] clinicalTrialIdentification
    {
      get { return _clinicalTrialIdentification; }
      set { _clinicalTrialIdentification = value; }
    }

    public CQU_I19_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure[] clinicalHistoryDetail
    {
      get { return _clinicalHistoryDetail; }
      set { _clinicalHistoryDetail = value; }
    }

    public CQU_I19_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure[] roleClinicalHistory
    {
      get { return _roleClinicalHistory; }
      set { _roleClinicalHistory = value; }
    }

    public CQU_I19_CLINICAL_HISTORY_Structure()
    {
    }

    public CQU_I19_CLINICAL_HISTORY_Structure(string[] segments)
    {
      StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
    }

    public CQU_I19_CLINICAL_HISTORY_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
    {
      StructureParser(segments, fieldSeperator, encodingChars);
    }


    /// <summary>
    /// Parsing stops at the first name that no remaining step accepts, and that segment and all
    /// later ones are not read. An empty array, or a segment shorter than three characters, makes
    /// the indexing or Substring call throw.
    /// </summary>
    protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
    {
      int i = 0;
      string segmentName = segments[i].Substring(0, 3);
      List<CQU_I19_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure> clinicalHistoryDetail__List = new List<CQU_I19_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure>();
      List<CQU_I19_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure> roleClinicalHistory__List = new List<CQU_I19_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure>();
      List<CTI_Segment> clinicalTrialIdentification__List = new List<CTI_Segment>();

      if(segmentName== "ORC")
      {
        this.commonOrder = new ORC_Segment(segments[i++], fieldSeperator, encodingChars);
        // An empty name marks the end of the array, so the following steps stop instead of
        // indexing past the end.
        segmentName = i < segments.Length ? segments[i].Substring(0, 3) : "";
      }

    List<string> encLst;
    if(CQU_I19_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure.Contains(segmentName))
      {
        encLst = new List<string>();
        while(CQU_I19_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure.Contains(segmentName))
        {
          // Closes the buffered detail group when the current name starts a new one; the Count
          // check prevents an empty group at the first segment. Example: start segments at indexes
          // 1 and 3, with one accepted segment after each, yield two elements covering indexes 1
          // to 2 and 3 to 4.
          if(CQU_I19_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure.StartOfStructure(segmentName) && encLst.Count > 0)
          {
            clinicalHistoryDetail__List.Add(new CQU_I19_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure(encLst.ToArray(), fieldSeperator, encodingChars));
            encLst = new List<string>();
          }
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
        // Adds the final buffered group, which the loop leaves unflushed when it ends.
        clinicalHistoryDetail__List.Add(new CQU_I19_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure(encLst.ToArray(), fieldSeperator, encodingChars));
      }

    if(CQU_I19_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure.Contains(segmentName))
      {
        encLst = new List<string>();
        while(CQU_I19_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure.Contains(segmentName))
        {
          // A VAR segment never starts a role group. In the sequence object start, VAR, VAR,
          // object start, both VARs stay with the first role group and the second object start
          // opens another.
          if(CQU_I19_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure.StartOfStructure(segmentName) && encLst.Count > 0)
          {
            roleClinicalHistory__List.Add(new CQU_I19_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure(encLst.ToArray(), fieldSeperator, encodingChars));
            encLst = new List<string>();
          }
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
        roleClinicalHistory__List.Add(new CQU_I19_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure(encLst.ToArray(), fieldSeperator, encodingChars));
      }

      // CTI is read only after both repeating groups, and each consecutive CTI becomes its own
      // segment object.
      while( segmentName== "CTI")
      {
        clinicalTrialIdentification__List.Add(new CTI_Segment(segments[i++], fieldSeperator, encodingChars));
        segmentName = i < segments.Length ? segments[i].Substring(0, 3) : "";
      }

      // ToArray on an empty list gives an empty array, so all three repeating properties are
      // non-null after parsing.
      this.clinicalTrialIdentification = clinicalTrialIdentification__List.ToArray();
      this.clinicalHistoryDetail = clinicalHistoryDetail__List.ToArray();
      this.roleClinicalHistory = roleClinicalHistory__List.ToArray();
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
      // True for ORC, CTI, or anything either child group accepts, including VAR through the role
      // group.
      if(str == "ORC")
      {
        return true;
      }
      else if(str == "CTI")
      {
        return true;
      }
      else if(CQU_I19_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure.Contains(str))
      {
        return true;
      }
      else if(CQU_I19_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure.Contains(str))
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
      // Only ORC opens this group, so an enclosing parser splits consecutive clinical history
      // groups at each ORC.
      if(str == "ORC")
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

      if (this.commonOrder != null)
      {
        // ORC gets a leading carriage return; child groups are appended as their ToString returns
        // them, with nothing added between.
        structure.Append(cr + this.commonOrder.ToString(fieldSeperator, encodingChars));
      }

      if (this.clinicalHistoryDetail != null && this.clinicalHistoryDetail.Count() != 0)
      {
        foreach (CQU_I19_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_Structure sngCQU_I19_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL in this.clinicalHistoryDetail)
        {
          tmp.Append(sngCQU_I19_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL.ToString(fieldSeperator, encodingChars));
        }
        structure.Append(tmp);
        tmp = new StringBuilder();
      }
      if (this.roleClinicalHistory != null && this.roleClinicalHistory.Count() != 0)
      {
        foreach (CQU_I19_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure sngCQU_I19_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY in this.roleClinicalHistory)
        {
          tmp.Append(sngCQU_I19_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY.ToString(fieldSeperator, encodingChars));
        }
        structure.Append(tmp);
        tmp = new StringBuilder();
      }
      // CTI segments are written last, each preceded by a carriage return, matching the order
      // Parser reads them.
      if (this.clinicalTrialIdentification != null && this.clinicalTrialIdentification.Count() != 0)
      {
        foreach (CTI_Segment sngCTI in this.clinicalTrialIdentification)
        {
          tmp.Append(cr);
          tmp.Append(sngCTI.ToString(fieldSeperator, encodingChars));
        }
        structure.Append(tmp);
        tmp = new StringBuilder();
      }

      return structure.ToString();
    }
  }
}
