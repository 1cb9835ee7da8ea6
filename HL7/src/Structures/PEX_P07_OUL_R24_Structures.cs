/*
 * Turns a flat array of HL7 segment strings into typed segment groups and writes them back out. It
 * covers visit data, product-experience observations, the person linked to a cause, timing and
 * quantity, and patient observations. Each Parser reads the segment id from the first three
 * characters of the current string and fills single segments or arrays in a fixed order. It hands
 * runs of segments to nested group classes, using their static Contains and StartOfStructure
 * checks to decide which segments belong to a run and where a new repeat starts. Each
 * StructureToString writes the parts back in the same order they are parsed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{

  #region PEX_P07 VISIT

  /// <summary>
  /// Holds a PV1 segment, an optional PV2 segment and any number of PRT segments, read in that
  /// order.
  /// </summary>
  public class PEX_P07_VISIT_Structure : Structure
  {
    #region Structures
    
    #endregion

    #region Constructors
    
	  public PEX_P07_VISIT_Structure()
		:base()
	  { }

	  /// <summary>
	  /// Uses '|' as the field separator and '^', '~', '\\', '&amp;' as the encoding characters
	  /// when the caller gives none.
	  /// </summary>
	  public PEX_P07_VISIT_Structure(string[] segments)
	  {
		StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
	  }

	  /// <summary>
	  /// Lets a caller pass the delimiters found in the message itself to StructureParser.
	  /// </summary>
	  public PEX_P07_VISIT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
	  {
		StructureParser(segments, fieldSeperator, encodingChars);
	  }
    #endregion

    #region Properties

    /// <summary>
    /// Stays null when the first segment is not PV1.
    /// </summary>
    private HL7.Segments.PV1_Segment _patientVisit;
	  public HL7.Segments.PV1_Segment patientVisit { get { return _patientVisit; } set { _patientVisit = value; } }

    private HL7.Segments.PV2_Segment _patientVisitAdditionalInfo;
	  /// <summary>
	  /// Optional
	  /// </summary>
	  public HL7.Segments.PV2_Segment patientVisitAdditionalInfo { get { return _patientVisitAdditionalInfo; } set { _patientVisitAdditionalInfo = value; } }

    private HL7.Segments.PRT_Segment[] _participationForPatientVisit;
	  /// <summary>
	  /// Optional
	  /// </summary>
	  public HL7.Segments.PRT_Segment[] participationForPatientVisit { get { return _participationForPatientVisit; } set { _participationForPatientVisit = value; } }
     
    #endregion

    /// <summary>
    /// Walks the segments with one cursor, segPos, and consumes them only in the order PV1, PV2,
    /// PRT. A segment out of that order stops the walk, and it and every segment after it are left
    /// unread.
    /// </summary>
    protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
    {
      int segPos = 0;
      // The array must hold at least one entry of three or more characters, or the indexing or
      // Substring throws.
      string segmentId = segments[segPos].Substring(0, 3);
      
      
	    var __participationForPatientVisit = new List<HL7.Segments.PRT_Segment>();
	  
      // Each optional step runs only if the current id matches; otherwise the cursor stays put for
      // the next step.
      if (segmentId == "PV1")
      {
        this.patientVisit = new HL7.Segments.PV1_Segment(segments[segPos++], fieldSeperator, encodingChars);
        // An empty id marks the end of input, so every later comparison fails and the remaining
        // steps are skipped.
        segmentId = segPos < segments.Length ? segments[segPos].Substring(0, 3) : "";
      }
          
      if (segmentId == "PV2")
      {
        this.patientVisitAdditionalInfo = new HL7.Segments.PV2_Segment(segments[segPos++], fieldSeperator, encodingChars);
        segmentId = segPos < segments.Length ? segments[segPos].Substring(0, 3) : "";
      }
          
	    // Collects consecutive PRT segments. For example, PV1, PRT, PRT gives two entries and ends
	    // with segPos at 3.
	    while (segmentId == "PRT")
	    {      
      __participationForPatientVisit.Add( new Segments.PRT_Segment(segments[segPos++], fieldSeperator, encodingChars));
      segmentId = segPos < segments.Length ? segments[segPos].Substring(0, 3) : "";
            
	    }
      // Always assigned after parsing, so a parsed object has an empty array, not null, when no
      // PRT follows.
      participationForPatientVisit = __participationForPatientVisit.ToArray();
      
    }

    /// <summary>
    /// Reports whether a segment id can occur anywhere in this group. An enclosing parser can use
    /// it to know how far a run of this group extends.
    /// </summary>
    public static bool Contains(string str)
    {
      if (str == "PV1")
        return true;

      if (str == "PV2")
        return true;

      if (str == "PRT")
        return true;
     
      return false;
    }

    /// <summary>
    /// Only PV1 opens a new repeat of this group, so a second PV1 inside a run marks a boundary.
    /// </summary>
    public static bool StartOfStructure(string str)
    {
      if (str == "PV1")
        return true;

      return false;
    }

    /// <summary>
    /// Writes each present segment prefixed by the ASCII_CR delimiter, so the output begins with a
    /// delimiter rather than ending with one.
    /// </summary>
    protected override string StructureToString(char fieldSeperator, char[] encodingChars)
    {
      StringBuilder temp = new StringBuilder();
      StringBuilder temp2 = new StringBuilder();
      // Segments are joined by this character; the field and encoding characters are passed
      // through to each segment's own ToString.
      char SegDelimiter = (char) HL7Constants.ASCII_CR;
      
      if(patientVisit != null)
        temp.Append(SegDelimiter + patientVisit.ToString(fieldSeperator, encodingChars));
      if(patientVisitAdditionalInfo != null)
        temp.Append(SegDelimiter + patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars));
      // Skips the PRT block when the array is null (for example on a default-constructed object)
      // or empty.
      if(participationForPatientVisit != null && participationForPatientVisit.Count() != 0)
      {
        foreach(var segemnt in participationForPatientVisit)
        {
          temp2.Append(SegDelimiter);
          temp2.Append(segemnt.ToString(fieldSeperator, encodingChars));
        }
        temp.Append(temp2);
        temp2 = new StringBuilder();
      }
      
      return temp.ToString();
    }
  }

  #endregion //PEX_P07 VISIT

  #region PEX_P07 EXPERIENCE PEX_OBSERVATION

  /// <summary>
  /// Holds an optional PEO segment followed by repeats of the PEX_CAUSE group.
  /// </summary>
  public class PEX_P07_EXPERIENCE_PEX_OBSERVATION_Structure : Structure
  {
    #region Structures
    
    #endregion

    #region Constructors
    
	  public PEX_P07_EXPERIENCE_PEX_OBSERVATION_Structure()
		:base()
	  { }

	  public PEX_P07_EXPERIENCE_PEX_OBSERVATION_Structure(string[] segments)
	  {
		StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
	  }

	  public PEX_P07_EXPERIENCE_PEX_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
	  {
		StructureParser(segments, fieldSeperator, encodingChars);
	  }
    #endregion

    #region Properties

    private HL7.Segments.PEO_Segment _productExperienceObservation;
	  public HL7.Segments.PEO_Segment productExperienceObservation { get { return _productExperienceObservation; } set { _productExperienceObservation = value; } }

    /// <summary>
    /// The backing field for pexCause1111; parsing fills it through that property.
    /// </summary>
    private PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_Structure[] _pexCause;
	  public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_Structure[] pexCause1111 { get { return _pexCause; } set { _pexCause = value; } }
     
    #endregion

    /// <summary>
    /// Reads a PEO segment if present, then splits the contiguous run of cause segments into
    /// separate cause groups.
    /// </summary>
    protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
    {
      int segPos = 0;
      string segmentId = segments[segPos].Substring(0, 3);
      
      
	    var __pexCause1111 = new List<PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_Structure>();
	  
      if (segmentId == "PEO")
      {
        this.productExperienceObservation = new HL7.Segments.PEO_Segment(segments[segPos++], fieldSeperator, encodingChars);
        segmentId = segPos < segments.Length ? segments[segPos].Substring(0, 3) : "";
      }
          
      
      // Starts grouping only when the current id belongs to the cause group, so the loop below
      // begins with at least one segment.
      if (PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_Structure.Contains(segmentId))
      {
        List<string> segs = new List<string>();
        while (PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_Structure.Contains(segmentId))
        {
          // Closes the current group when a start id appears after segments are already collected.
          // For example, if A starts a cause and A and B belong to it, the run A, B, A, B gives
          // two groups of A, B each.
          if (PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_Structure.StartOfStructure(segmentId) && segs.Count > 0)
          {
            __pexCause1111.Add( new HL7.Structures.PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_Structure(segs.ToArray(), fieldSeperator, encodingChars));
            segs = new List<string>();
          }

          // Adds the current segment to the open group and advances the shared cursor.
          segs.Add(segments[segPos++]);
          
          if (segPos < segments.Length)
          {
            segmentId = segments[segPos].Substring(0, 3);
          }
          else
          {
            // At the end of input the loop exits at once, and the pending group is still flushed
            // below.
            segmentId = "";
            break;
          }

        }

        // Flushes the last open group, which is never empty here because the loop always adds at
        // least one segment.
        __pexCause1111.Add( new HL7.Structures.PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_Structure(segs.ToArray(), fieldSeperator, encodingChars));


      }
          
	    pexCause1111 = __pexCause1111.ToArray();
      
    }

    /// <summary>
    /// Delegates to the cause group's Contains, so any id a cause accepts also counts as part of
    /// this group.
    /// </summary>
    public static bool Contains(string str)
    {
      if (str == "PEO")
        return true;

      if (PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_Structure.Contains(str))
        return true;
     
      return false;
    }

    /// <summary>
    /// Only PEO starts a new observation repeat.
    /// </summary>
    public static bool StartOfStructure(string str)
    {
      if (str == "PEO")
        return true;

      return false;
    }

    /// <summary>
    /// Writes the PEO segment with a leading delimiter, then each cause group's text in order.
    /// </summary>
    protected override string StructureToString(char fieldSeperator, char[] encodingChars)
    {
      StringBuilder temp = new StringBuilder();
      StringBuilder temp2 = new StringBuilder();
      char SegDelimiter = (char) HL7Constants.ASCII_CR;
      
      if(productExperienceObservation != null)
        temp.Append(SegDelimiter + productExperienceObservation.ToString(fieldSeperator, encodingChars));
      if(pexCause1111 != null && pexCause1111.Count() != 0)
      {
        foreach(var structure in pexCause1111)
        {
          // No delimiter is added before a nested structure's text here, unlike the segment lines.
          temp2.Append(structure.ToString(fieldSeperator, encodingChars));
        }
        temp.Append(temp2);
        temp2 = new StringBuilder();
      }
      
      return temp.ToString();
    }
  }

  #endregion //PEX_P07 EXPERIENCE PEX_OBSERVATION

  #region PEX_P07 EXPERIENCE PEX_OBSERVATION PEX_CAUSE ASSOCIATED_PERSON

  /// <summary>
  /// Holds an NK1 segment, then optional groups and segments parsed in this order: one RX order
  /// group, RX administration groups, PRB segments and observation groups.
  /// </summary>
  public class PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_Structure : Structure
  {
    #region Structures
    
    #endregion

    #region Constructors
    
	  public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_Structure()
		:base()
	  { }

	  public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_Structure(string[] segments)
	  {
		StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
	  }

	  public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
	  {
		StructureParser(segments, fieldSeperator, encodingChars);
	  }
    #endregion

    #region Properties

    private HL7.Segments.NK1_Segment _associatedPartiesSegment;
	  public HL7.Segments.NK1_Segment associatedPartiesSegment { get { return _associatedPartiesSegment; } set { _associatedPartiesSegment = value; } }

    private HL7.Segments.PRB_Segment[] _detailProblemSegment;
	  /// <summary>
	  /// Optional
	  /// </summary>
	  public HL7.Segments.PRB_Segment[] detailProblemSegment { get { return _detailProblemSegment; } set { _detailProblemSegment = value; } }

    /// <summary>
    /// A single instance, not an array: every consecutive segment the order group accepts is given
    /// to one object.
    /// </summary>
    private PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_RX_ORDER_Structure _associatedRxOrder;
	  /// <summary>
	  /// Optional
	  /// </summary>
	  public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_RX_ORDER_Structure associatedRxOrder { get { return _associatedRxOrder; } set { _associatedRxOrder = value; } }

    private PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_RX_ADMIN_Structure[] _associatedRxAdmin;
	  /// <summary>
	  /// Optional
	  /// </summary>
	  public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_RX_ADMIN_Structure[] associatedRxAdmin { get { return _associatedRxAdmin; } set { _associatedRxAdmin = value; } }

    private PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_OBSERVATION_Structure[] _associatedObservation;
	  /// <summary>
	  /// Optional
	  /// </summary>
	  public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_OBSERVATION_Structure[] associatedObservation { get { return _associatedObservation; } set { _associatedObservation = value; } }
     
    #endregion

    /// <summary>
    /// The order of the blocks below fixes which group claims a segment. An id accepted by several
    /// groups is taken by the first block that reaches it.
    /// </summary>
    protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
    {
      int segPos = 0;
      string segmentId = segments[segPos].Substring(0, 3);
      
      
	    // The lists gather repeats and are turned into arrays at the end, after every block has
	    // run.
	    var __detailProblemSegment = new List<HL7.Segments.PRB_Segment>();
	    var __associatedRxAdmin = new List<PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_RX_ADMIN_Structure>();
	    var __associatedObservation = new List<PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_OBSERVATION_Structure>();
	  
      if (segmentId == "NK1")
      {
        this.associatedPartiesSegment = new HL7.Segments.NK1_Segment(segments[segPos++], fieldSeperator, encodingChars);
        segmentId = segPos < segments.Length ? segments[segPos].Substring(0, 3) : "";
      }
          
      // Unlike the repeating groups, this loop never checks StartOfStructure, so the whole
      // contiguous run becomes one order group.
      if (PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_RX_ORDER_Structure.Contains(segmentId))
      {
        var segs = new List<string>();
        while (PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_RX_ORDER_Structure.Contains(segmentId))
        {
          segs.Add(segments[segPos++]);
          
          if (segPos < segments.Length)
          {
            segmentId = segments[segPos].Substring(0, 3);
          }
          else
          {
            segmentId = "";
            break;
          }

        }

        // Built only when at least one segment matched, so associatedRxOrder stays null otherwise.
        this.associatedRxOrder = new PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_RX_ORDER_Structure(segs.ToArray(), fieldSeperator, encodingChars);
      }
          
      // Groups RX administration repeats the same way the cause groups are split: a start id after
      // collected segments closes the current group.
      if (PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_RX_ADMIN_Structure.Contains(segmentId))
      {
        List<string> segs = new List<string>();
        while (PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_RX_ADMIN_Structure.Contains(segmentId))
        {
          if (PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_RX_ADMIN_Structure.StartOfStructure(segmentId) && segs.Count > 0)
          {
            __associatedRxAdmin.Add( new HL7.Structures.PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_RX_ADMIN_Structure(segs.ToArray(), fieldSeperator, encodingChars));
            segs = new List<string>();
          }

          segs.Add(segments[segPos++]);
          
          if (segPos < segments.Length)
          {
            segmentId = segments[segPos].Substring(0, 3);
          }
          else
          {
            segmentId = "";
            break;
          }

        }

        // Flushes the final administration group, which holds at least one segment.
        __associatedRxAdmin.Add( new HL7.Structures.PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_RX_ADMIN_Structure(segs.ToArray(), fieldSeperator, encodingChars));


      }
          
      // PRB segments are read only after the administration groups, so a PRB found earlier would
      // end those blocks instead.
      while (segmentId == "PRB")
	    {      
      __detailProblemSegment.Add( new Segments.PRB_Segment(segments[segPos++], fieldSeperator, encodingChars));
      segmentId = segPos < segments.Length ? segments[segPos].Substring(0, 3) : "";
            
	    }
      
      // Observation groups are the last part read. Segments beyond them stay unconsumed for the
      // caller.
      if (PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_OBSERVATION_Structure.Contains(segmentId))
      {
        List<string> segs = new List<string>();
        while (PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_OBSERVATION_Structure.Contains(segmentId))
        {
          if (PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_OBSERVATION_Structure.StartOfStructure(segmentId) && segs.Count > 0)
          {
            __associatedObservation.Add( new HL7.Structures.PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_OBSERVATION_Structure(segs.ToArray(), fieldSeperator, encodingChars));
            segs = new List<string>();
          }

          segs.Add(segments[segPos++]);
          
          if (segPos < segments.Length)
          {
            segmentId = segments[segPos].Substring(0, 3);
          }
          else
          {
            segmentId = "";
            break;
          }

        }

        __associatedObservation.Add( new HL7.Structures.PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_OBSERVATION_Structure(segs.ToArray(), fieldSeperator, encodingChars));


      }
          
	    // All three arrays are assigned, even when empty, so parsed objects have no null arrays
	    // here.
	    detailProblemSegment = __detailProblemSegment.ToArray();
	    associatedRxAdmin = __associatedRxAdmin.ToArray();
	    associatedObservation = __associatedObservation.ToArray();
      
    }

    /// <summary>
    /// True for NK1 and PRB, and for any id one of the three nested groups accepts.
    /// </summary>
    public static bool Contains(string str)
    {
      if (str == "NK1")
        return true;

      if (str == "PRB")
        return true;

      if (PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_RX_ORDER_Structure.Contains(str))
        return true;
      if (PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_RX_ADMIN_Structure.Contains(str))
        return true;
      if (PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_OBSERVATION_Structure.Contains(str))
        return true;
     
      return false;
    }

    /// <summary>
    /// NK1 alone marks the start of a new associated-person repeat.
    /// </summary>
    public static bool StartOfStructure(string str)
    {
      if (str == "NK1")
        return true;

      return false;
    }

    /// <summary>
    /// Output follows parse order: NK1, RX order, RX administration, PRB and observations.
    /// </summary>
    protected override string StructureToString(char fieldSeperator, char[] encodingChars)
    {
      StringBuilder temp = new StringBuilder();
      StringBuilder temp2 = new StringBuilder();
      char SegDelimiter = (char) HL7Constants.ASCII_CR;
      
      if(associatedPartiesSegment != null)
        temp.Append(SegDelimiter + associatedPartiesSegment.ToString(fieldSeperator, encodingChars));
      // The order group is appended with no delimiter in front, as with the other nested
      // structures.
      if(associatedRxOrder != null)
        temp.Append(associatedRxOrder.ToString(fieldSeperator, encodingChars));
      if(associatedRxAdmin != null && associatedRxAdmin.Count() != 0)
      {
        foreach(var structure in associatedRxAdmin)
        {
          temp2.Append(structure.ToString(fieldSeperator, encodingChars));
        }
        temp.Append(temp2);
        // temp2 is replaced after each block so the next block's text is not appended twice.
        temp2 = new StringBuilder();
      }
      
      if(detailProblemSegment != null && detailProblemSegment.Count() != 0)
      {
        foreach(var segemnt in detailProblemSegment)
        {
          temp2.Append(SegDelimiter);
          temp2.Append(segemnt.ToString(fieldSeperator, encodingChars));
        }
        temp.Append(temp2);
        temp2 = new StringBuilder();
      }
      
      if(associatedObservation != null && associatedObservation.Count() != 0)
      {
        foreach(var structure in associatedObservation)
        {
          temp2.Append(structure.ToString(fieldSeperator, encodingChars));
        }
        temp.Append(temp2);
        temp2 = new StringBuilder();
      }
      
      return temp.ToString();
    }
  }

  #endregion //PEX_P07 EXPERIENCE PEX_OBSERVATION PEX_CAUSE ASSOCIATED_PERSON

  #region PEX_P07 EXPERIENCE PEX_OBSERVATION PEX_CAUSE ASSOCIATED_PERSON ASSOCIATED_RX_ORDER NK1_TIMING_QTY

  /// <summary>
  /// Holds an optional TQ1 segment followed by any number of TQ2 segments.
  /// </summary>
  public class PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_RX_ORDER_NK1_TIMING_QTY_Structure : Structure
  {
    #region Structures
    
    #endregion

    #region Constructors
    
	  public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_RX_ORDER_NK1_TIMING_QTY_Structure()
		:base()
	  { }

	  public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_RX_ORDER_NK1_TIMING_QTY_Structure(string[] segments)
	  {
		StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
	  }

	  public PEX_P07_EXPERIENCE_PEX_OBSERVATION_PEX_CAUSE_ASSOCIATED_PERSON_ASSOCIATED_RX_ORDER_NK1_TIMING_QTY_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
	  {
		StructureParser(segments, fieldSeperator, encodingChars);
	  }
    #endregion

    #region Properties

    private HL7.Segments.TQ1_Segment _timingQuantity;
	  /// <summary>
	  /// Optional
	  /// </summary>
	  public HL7.Segments.TQ1_Segment timingQuantity { get { return _timingQuantity; } set { _timingQuantity = value; } }

    private HL7.Segments.TQ2_Segment[] _timingQuantityOrderSequence;
	  /// <summary>
	  /// Optional
	  /// </summary>
	  public HL7.Segments.TQ2_Segment[] timingQuantityOrderSequence { get { return _timingQuantityOrderSequence; } set { _timingQuantityOrderSequence = value; } }
     
    #endregion

    /// <summary>
    /// Reads TQ1 if it comes first, then every consecutive TQ2. Any other id ends parsing.
    /// </summary>
    protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
    {
      int segPos = 0;
      string segmentId = segments[segPos].Substring(0, 3);
      
      
	    var __timingQuantityOrderSequence = new List<HL7.Segments.TQ2_Segment>();
	  
      if (segmentId == "TQ1")
      {
        this.timingQuantity = new HL7.Segments.TQ1_Segment(segments[segPos++], fieldSeperator, encodingChars);
        segmentId = segPos < segments.Length ? segments[segPos].Substring(0, 3) : "";
      }
          
	    // For example, TQ1, TQ2, TQ2 leaves timingQuantity set and two TQ2 entries. TQ2, TQ2 alone
	    // gives a null timingQuantity and two entries.
	    while (segmentId == "TQ2")
	    {      
      __timingQuantityOrderSequence.Add( new Segments.TQ2_Segment(segments[segPos++], fieldSeperator, encodingChars));
      segmentId = segPos < segments.Length ? segments[segPos].Substring(0, 3) : "";
            
	    }
      timingQuantityOrderSequence = __timingQuantityOrderSequence.ToArray();
      
    }

    /// <summary>
    /// TQ1 and TQ2 are the only ids this group accepts.
    /// </summary>
    public static bool Contains(string str)
    {
      if (str == "TQ1")
        return true;

      if (str == "TQ2")
        return true;
     
      return false;
    }

    public static bool StartOfStructure(string str)
    {
      // TQ1 marks a new repeat, so a TQ2 run without a TQ1 does not open a new repeat by itself.
      if (str == "TQ1")
        return true;

      return false;
    }

    /// <summary>
    /// Writes TQ1 and then each TQ2, each prefixed by the ASCII_CR delimiter.
    /// </summary>
    protected override string StructureToString(char fieldSeperator, char[] encodingChars)
    {
      StringBuilder temp = new StringBuilder();
      StringBuilder temp2 = new StringBuilder();
      char SegDelimiter = (char) HL7Constants.ASCII_CR;
      
      if(timingQuantity != null)
        temp.Append(SegDelimiter + timingQuantity.ToString(fieldSeperator, encodingChars));
      if(timingQuantityOrderSequence != null && timingQuantityOrderSequence.Count() != 0)
      {
        foreach(var segemnt in timingQuantityOrderSequence)
        {
          temp2.Append(SegDelimiter);
          temp2.Append(segemnt.ToString(fieldSeperator, encodingChars));
        }
        temp.Append(temp2);
        temp2 = new StringBuilder();
      }
      
      return temp.ToString();
    }
  }

  #endregion //PEX_P07 EXPERIENCE PEX_OBSERVATION PEX_CAUSE ASSOCIATED_PERSON ASSOCIATED_RX_ORDER NK1_TIMING_QTY

  #region OUL_R24 PATIENT PATIENT_OBSERVATION

  /// <summary>
  /// Person-level observations are intended to supplement the segment based information contained in the message. 
  /// </summary>
 
  public class OUL_R24_PATIENT_PATIENT_OBSERVATION_Structure : Structure
  {
    #region Structures
    
    #endregion

    #region Constructors
    
	  public OUL_R24_PATIENT_PATIENT_OBSERVATION_Structure()
		:base()
	  { }

	  /// <summary>
	  /// Parses with the default '|' separator and encoding characters.
	  /// </summary>
	  public OUL_R24_PATIENT_PATIENT_OBSERVATION_Structure(string[] segments)
	  {
		StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
	  }

	  public OUL_R24_PATIENT_PATIENT_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
	  {
		StructureParser(segments, fieldSeperator, encodingChars);
	  }
    #endregion

    #region Properties

    private HL7.Segments.OBX_Segment _observationForPatientId;
	  public HL7.Segments.OBX_Segment observationForPatientId { get { return _observationForPatientId; } set { _observationForPatientId = value; } }

    private HL7.Segments.PRT_Segment[] _participationForObservation;
	  /// <summary>
	  /// Optional; Specifies the identity(ies) of the performing organizations (device or lab) and/or the individual performers
	  /// </summary>
	  public HL7.Segments.PRT_Segment[] participationForObservation { get { return _participationForObservation; } set { _participationForObservation = value; } }
     
    #endregion

    /// <summary>
    /// Reads an optional OBX segment and then every PRT segment that directly follows it.
    /// </summary>
    protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
    {
      int segPos = 0;
      string segmentId = segments[segPos].Substring(0, 3);
      
      
	    var __participationForObservation = new List<HL7.Segments.PRT_Segment>();
	  
      // If the first id is not OBX, observationForPatientId stays null and parsing moves on to the
      // PRT check.
      if (segmentId == "OBX")
      {
        this.observationForPatientId = new HL7.Segments.OBX_Segment(segments[segPos++], fieldSeperator, encodingChars);
        segmentId = segPos < segments.Length ? segments[segPos].Substring(0, 3) : "";
      }
          
	    // Collects consecutive PRT segments until another id or the end of input.
	    while (segmentId == "PRT")
	    {      
      __participationForObservation.Add( new Segments.PRT_Segment(segments[segPos++], fieldSeperator, encodingChars));
      segmentId = segPos < segments.Length ? segments[segPos].Substring(0, 3) : "";
            
	    }
      // Assigned even when no PRT is present, which leaves an empty array.
      participationForObservation = __participationForObservation.ToArray();
      
    }

    /// <summary>
    /// OBX and PRT are the ids this group accepts, so an enclosing run continues while either
    /// appears.
    /// </summary>
    public static bool Contains(string str)
    {
      if (str == "OBX")
        return true;

      if (str == "PRT")
        return true;
     
      return false;
    }

    /// <summary>
    /// Each OBX starts a new observation repeat, so a run OBX, PRT, OBX splits into two groups at
    /// the second OBX.
    /// </summary>
    public static bool StartOfStructure(string str)
    {
      if (str == "OBX")
        return true;

      return false;
    }

    /// <summary>
    /// Writes OBX and then each PRT, each preceded by the ASCII_CR delimiter, in the order they
    /// were parsed.
    /// </summary>
    protected override string StructureToString(char fieldSeperator, char[] encodingChars)
    {
      StringBuilder temp = new StringBuilder();
      StringBuilder temp2 = new StringBuilder();
      char SegDelimiter = (char) HL7Constants.ASCII_CR;
      
      if(observationForPatientId != null)
        temp.Append(SegDelimiter + observationForPatientId.ToString(fieldSeperator, encodingChars));
      if(participationForObservation != null && participationForObservation.Count() != 0)
      {
        foreach(var segemnt in participationForObservation)
        {
          temp2.Append(SegDelimiter);
          temp2.Append(segemnt.ToString(fieldSeperator, encodingChars));
        }
        temp.Append(temp2);
        temp2 = new StringBuilder();
      }
      
      return temp.ToString();
    }
  }

  #endregion //OUL_R24 PATIENT PATIENT_OBSERVATION
}
