/*
 * Parses a flat run of HL7 pharmacy segments into one medication order detail group of a query and
 * formats it back. Parser takes an optional RXO and then consecutive runs of RXR, RXC and OBX, in
 * that order, using one index. A segment out of that order stops parsing, and the segments from it
 * on are not read. StructureToString writes the same parts back in the same order, with each
 * segment preceded by a carriage return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
  ///<summary>
  ///Represents the Query MEDICATION_ORDER_DETAIL Structure (a Group Object).
  ///This structure contains these fields:
  ///<list type="bullet">
  ///<item><description>pharmacyTreatmentOrder: <see cref="HL7.Segments.RXO_Segment"/> (Segment)</description></item>
  ///<item><description>pharmacyTreatmentRoute: <see cref="HL7.Segments.RXR_Segment"/> (Segment)</description></item>
  ///<item><description>pharmacyTreatmentComponentForRxo: <see cref="HL7.Segments.RXC_Segment"/> (Segment)</description></item>
  ///<item><description>observationResult: <see cref="HL7.Segments.OBX_Segment"/> (Segment)</description></item>
  ///</list>
  ///</summary>
  public class CQU_I19_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure : Structure
  {

    /// <summary>
    /// A single segment that stays null when the group does not open with RXO.
    /// </summary>
    private RXO_Segment _pharmacyTreatmentOrder;
    /// <summary>
    /// This array and the next two are empty rather than null after parsing when no matching
    /// segment appears.
    /// </summary>
    private RXR_Segment[] _pharmacyTreatmentRoute;
    private RXC_Segment[] _pharmacyTreatmentComponentForRxo;
    private OBX_Segment[] _observationResult;
    public RXO_Segment pharmacyTreatmentOrder
    {
      get { return _pharmacyTreatmentOrder; }
      set { _pharmacyTreatmentOrder = value; }
    }

    public RXR_Segment[] pharmacyTreatmentRoute
    {
      get { return _pharmacyTreatmentRoute; }
      set { _pharmacyTreatmentRoute = value; }
    }

    public RXC_Segment[] pharmacyTreatmentComponentForRxo
    {
      get { return _pharmacyTreatmentComponentForRxo; }
      set { _pharmacyTreatmentComponentForRxo = value; }
    }

    public OBX_Segment[] observationResult
    {
      get { return _observationResult; }
      set { _observationResult = value; }
    }

    public CQU_I19_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure()
    {
    }

    public CQU_I19_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure(string[] segments)
    {
      StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
    }

    public CQU_I19_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
    {
      StructureParser(segments, fieldSeperator, encodingChars);
    }


    /// <summary>
    /// Example: [RXO, RXR, RXR, OBX] gives one order, two routes, an empty component array and one
    /// observation. [RXO, OBX, RXC] stops at RXC, which is left unread because the RXC step has
    /// already passed. The first entry must exist and be at least three characters long, or the
    /// indexing and Substring calls throw.
    /// </summary>
    protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
    {
      int i = 0;
      string segmentName = segments[i].Substring(0, 3);
      List<RXR_Segment> pharmacyTreatmentRoute__List = new List<RXR_Segment>();
      List<RXC_Segment> pharmacyTreatmentComponentForRxo__List = new List<RXC_Segment>();
      List<OBX_Segment> observationResult__List = new List<OBX_Segment>();

      if(segmentName== "RXO")
      {
        this.pharmacyTreatmentOrder = new RXO_Segment(segments[i++], fieldSeperator, encodingChars);
        // An empty name marks the end of the array, so each later while loop exits at once.
        segmentName = i < segments.Length ? segments[i].Substring(0, 3) : "";
      }
      while( segmentName== "RXR")
      {
        pharmacyTreatmentRoute__List.Add(new RXR_Segment(segments[i++], fieldSeperator, encodingChars));
        segmentName = i < segments.Length ? segments[i].Substring(0, 3) : "";
      }
      while( segmentName== "RXC")
      {
        pharmacyTreatmentComponentForRxo__List.Add(new RXC_Segment(segments[i++], fieldSeperator, encodingChars));
        segmentName = i < segments.Length ? segments[i].Substring(0, 3) : "";
      }
      while( segmentName== "OBX")
      {
        observationResult__List.Add(new OBX_Segment(segments[i++], fieldSeperator, encodingChars));
        segmentName = i < segments.Length ? segments[i].Substring(0, 3) : "";
      }

      this.pharmacyTreatmentRoute = pharmacyTreatmentRoute__List.ToArray();
      this.pharmacyTreatmentComponentForRxo = pharmacyTreatmentComponentForRxo__List.ToArray();
      this.observationResult = observationResult__List.ToArray();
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
      // Accepts exactly the four names Parser handles, whatever their position, so a buffer built
      // from this check may still hold an order that Parser stops partway through.
      if(str == "RXO")
      {
        return true;
      }
      else if(str == "RXR")
      {
        return true;
      }
      else if(str == "RXC")
      {
        return true;
      }
      else if(str == "OBX")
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
      // Only RXO opens a new group, so in a repeating context each RXO splits the following RXR,
      // RXC and OBX segments into a fresh group.
      if(str == "RXO")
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

      // Every part is prefixed by a carriage return, so non-empty output starts with one. For
      // [RXO, RXR, OBX] the result is a carriage return, RXO, a carriage return, RXR, a carriage
      // return and OBX, with each segment's text from its own ToString.
      if (this.pharmacyTreatmentOrder != null)
      {
        structure.Append(cr + this.pharmacyTreatmentOrder.ToString(fieldSeperator, encodingChars));
      }

      // Null and empty arrays both write nothing, so a group with no routes adds no blank segment.
      if (this.pharmacyTreatmentRoute != null && this.pharmacyTreatmentRoute.Count() != 0)
      {
        foreach (RXR_Segment sngRXR in this.pharmacyTreatmentRoute)
        {
          tmp.Append(cr);
          tmp.Append(sngRXR.ToString(fieldSeperator, encodingChars));
        }
        structure.Append(tmp);
        tmp = new StringBuilder();
      }
      if (this.pharmacyTreatmentComponentForRxo != null && this.pharmacyTreatmentComponentForRxo.Count() != 0)
      {
        foreach (RXC_Segment sngRXC in this.pharmacyTreatmentComponentForRxo)
        {
          tmp.Append(cr);
          tmp.Append(sngRXC.ToString(fieldSeperator, encodingChars));
        }
        structure.Append(tmp);
        tmp = new StringBuilder();
      }
      if (this.observationResult != null && this.observationResult.Count() != 0)
      {
        foreach (OBX_Segment sngOBX in this.observationResult)
        {
          tmp.Append(cr);
          tmp.Append(sngOBX.ToString(fieldSeperator, encodingChars));
        }
        structure.Append(tmp);
        tmp = new StringBuilder();
      }

      return structure.ToString();
    }
  }
}
