/*
 * Splits an ordered array of HL7 segment strings into one medication history group and writes that
 * group back out as text. Parser walks the array once with a single shared index. It reads an
 * optional ORC, then the order detail, encoding detail and repeating administration detail groups,
 * and last any CTI segments. Each child group is built from the contiguous segments its own
 * Contains accepts. Contains and StartOfStructure tell an enclosing parser which segments belong
 * here and where a new group begins. StructureToString emits the parts in the same order Parser
 * reads them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
  ///<summary>
  ///Represents the MEDICATION_HISTORY Structure (a Group Object).
  ///This structure contains these fields:
  ///<list type="bullet">
  ///<item><description>commonOrder: <see cref="HL7.Segments.ORC_Segment"/> (Segment)</description></item>
  ///<item><description>clinicalTrialIdentification: <see cref="HL7.Segments.CTI_Segment"/> (Segment)</description></item>
  ///<item><description>medicationOrderDetail: <see cref="CCI_I22_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure"/> (Group Object)</description></item>
  ///<item><description>medicationEncodingDetail: <see cref="CCI_I22_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure"/> (Group Object)</description></item>
  ///<item><description>medicationAdministrationDetail: <see cref="CCI_I22_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure"/> (Group Object)</description></item>
  ///</list>
  ///</summary>
  public class CCI_I22_MEDICATION_HISTORY_Structure : Structure
  {

    /// <summary>
    /// Holds the single ORC segment; it stays null when the first segment is not ORC, because
    /// Parser does not require one.
    /// </summary>
    private ORC_Segment _commonOrder;
    /// <summary>
    /// Filled from the trailing CTI run; after parsing it is an empty array, not null, when no CTI
    /// segment follows.
    /// </summary>
    private CTI_Segment[] _clinicalTrialIdentification;
    private CCI_I22_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure _medicationOrderDetail;
    private CCI_I22_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure _medicationEncodingDetail;
    /// <summary>
    /// One element per administration detail group; a new element begins each time that group's
    /// StartOfStructure accepts the current segment name.
    /// </summary>
    private CCI_I22_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure[] _medicationAdministrationDetail;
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

    public CCI_I22_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure medicationOrderDetail
    {
      get { return _medicationOrderDetail; }
      set { _medicationOrderDetail = value; }
    }

    public CCI_I22_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure medicationEncodingDetail
    {
      get { return _medicationEncodingDetail; }
      set { _medicationEncodingDetail = value; }
    }

    public CCI_I22_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure[] medicationAdministrationDetail
    {
      get { return _medicationAdministrationDetail; }
      set { _medicationAdministrationDetail = value; }
    }

    public CCI_I22_MEDICATION_HISTORY_Structure()
    {
    }

    /// <summary>
    /// Uses the standard HL7 delimiters: '|' between fields and '^', '~', '\', '&amp;' as the
    /// encoding characters.
    /// </summary>
    public CCI_I22_MEDICATION_HISTORY_Structure(string[] segments)
    {
      StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
    }

    public CCI_I22_MEDICATION_HISTORY_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
    {
      StructureParser(segments, fieldSeperator, encodingChars);
    }


    /// <summary>
    /// Each step reads the three-letter name at index i and consumes segments only while it accepts
    /// that name, so segments must come in the order ORC, order detail, encoding detail,
    /// administration detail, CTI. The first name that no remaining step accepts ends parsing, and
    /// that segment and every later one are left unread. An empty array, or a segment shorter than
    /// three characters, makes the indexing or Substring call throw.
    /// </summary>
    protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
    {
      int i = 0;
      string segmentName = segments[i].Substring(0, 3);
      List<CTI_Segment> clinicalTrialIdentification__List = new List<CTI_Segment>();
      List<CCI_I22_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure> medicationAdministrationDetail__List = new List<CCI_I22_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure>();

      if(segmentName== "ORC")
      {
        this.commonOrder = new ORC_Segment(segments[i++], fieldSeperator, encodingChars);
        // An empty name marks the end of the array, so the following steps see no further segment
        // instead of indexing past the end.
        segmentName = i < segments.Length ? segments[i].Substring(0, 3) : "";
      }

    List<string> encLst;
    // Only one order detail object is kept, and every contiguous segment its Contains accepts goes
    // into the same buffer, with no split at a repeated start segment.
    if(CCI_I22_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure.Contains(segmentName))
      {
        encLst = new List<string>();
        while(CCI_I22_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure.Contains(segmentName))
        {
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
        this.medicationOrderDetail = new CCI_I22_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure(encLst.ToArray(), fieldSeperator, encodingChars);
      }

    if(CCI_I22_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure.Contains(segmentName))
      {
        encLst = new List<string>();
        while(CCI_I22_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure.Contains(segmentName))
        {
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
        this.medicationEncodingDetail = new CCI_I22_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure(encLst.ToArray(), fieldSeperator, encodingChars);
      }

    if(CCI_I22_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure.Contains(segmentName))
      {
        encLst = new List<string>();
        while(CCI_I22_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure.Contains(segmentName))
        {
          // Flushes the buffer as a finished group when the current segment starts a new one; the
          // Count check stops the first segment from producing an empty group. Example: if the
          // start segment sits at indexes 4 and 7 and three more accepted segments follow index 7,
          // indexes 4 to 6 form the first element and 7 to 10 the second.
          if(CCI_I22_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure.StartOfStructure(segmentName) && encLst.Count > 0)
          {
            medicationAdministrationDetail__List.Add(new CCI_I22_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure(encLst.ToArray(), fieldSeperator, encodingChars));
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
        // Adds the last buffered group, which the loop never flushes because it stops on a name it
        // does not accept or at the end of the array.
        medicationAdministrationDetail__List.Add(new CCI_I22_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure(encLst.ToArray(), fieldSeperator, encodingChars));
      }

      // Collects every consecutive CTI segment, each as its own CTI_Segment; CTI is read only
      // after all child groups.
      while( segmentName== "CTI")
      {
        clinicalTrialIdentification__List.Add(new CTI_Segment(segments[i++], fieldSeperator, encodingChars));
        segmentName = i < segments.Length ? segments[i].Substring(0, 3) : "";
      }

      // ToArray turns an empty list into an empty array, so both repeating properties are non-null
      // after parsing even when nothing matched.
      this.clinicalTrialIdentification = clinicalTrialIdentification__List.ToArray();
      this.medicationAdministrationDetail = medicationAdministrationDetail__List.ToArray();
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
      // Accepts ORC, CTI, or any name that one of the three child groups accepts. This lets an
      // enclosing parser keep feeding this group every segment it can hold. Because it is declared
      // static new, it hides the base member and is chosen by compile-time type, not by override.
      if(str == "ORC")
      {
        return true;
      }
      else if(str == "CTI")
      {
        return true;
      }
      else if(CCI_I22_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure.Contains(str))
      {
        return true;
      }
      else if(CCI_I22_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure.Contains(str))
      {
        return true;
      }
      else if(CCI_I22_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure.Contains(str))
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
      // Only ORC begins a medication history group, so an enclosing parser that splits on
      // StartOfStructure opens a new group at each ORC.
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
      // ORC and each CTI segment are prefixed with a carriage return, the segment terminator used
      // here; child groups are appended exactly as their own ToString returns them, with no
      // separator added here.
      char cr = '\r';

      // A null part is skipped, so a partly filled group writes only what it holds; the appends
      // follow the parse order, which puts CTI last.
      if (this.commonOrder != null)
      {
        structure.Append(cr + this.commonOrder.ToString(fieldSeperator, encodingChars));
      }

      if (this.medicationOrderDetail != null)
      {
        structure.Append(this.medicationOrderDetail.ToString(fieldSeperator, encodingChars));
      }
      if (this.medicationEncodingDetail != null)
      {
        structure.Append(this.medicationEncodingDetail.ToString(fieldSeperator, encodingChars));
      }
      // tmp gathers all administration groups before one append to structure and is then replaced
      // with a fresh builder for the CTI loop.
      if (this.medicationAdministrationDetail != null && this.medicationAdministrationDetail.Count() != 0)
      {
        foreach (CCI_I22_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure sngCCI_I22_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL in this.medicationAdministrationDetail)
        {
          tmp.Append(sngCCI_I22_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL.ToString(fieldSeperator, encodingChars));
        }
        structure.Append(tmp);
        tmp = new StringBuilder();
      }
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
