/*
 * Reads one patient group from an array of segment strings, and writes it back out. Parser walks
 * the array once, taking an optional PID and PD1 and then runs of PRT, NTE and NK1. It then passes
 * one contiguous stretch of segments to a nested patient-visit structure and one or more stretches
 * to nested insurance structures, and ends with an optional GT1 and a run of AL1. The nested
 * groups are recognised through their own static Contains and split through StartOfStructure, so
 * what they accept decides where this parser's own segments resume. This type's Contains also
 * answers for the nested groups, so a parent treats their headers as part of this group.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace HL7.Structures
{
  public class OML_O33_PATIENT_Structure : Structure
  {
    /// <summary>
    /// PID, PD1, GT1 and patientVisit stay null when absent. Each parse gives the array properties,
    /// including insurance, arrays that may be empty.
    /// </summary>
    private global::HL7.Segments.PID_Segment _patientIdentification;
    private global::HL7.Segments.PD1_Segment _additionalDemographics;
    private global::HL7.Segments.PRT_Segment[] _participationForPatient;
    private global::HL7.Segments.NTE_Segment[] _notesAndCommentsForPatientId;
    private global::HL7.Segments.NK1_Segment[] _nextOfKinAssociatedParties;
    private global::HL7.Segments.GT1_Segment _guarantor;
    private global::HL7.Segments.AL1_Segment[] _allergyInformation;
    private OML_O33_PATIENT_PATIENT_VISIT_Structure _patientVisit;
    private OML_O33_PATIENT_INSURANCE_Structure[] _insurance;

    public global::HL7.Segments.PID_Segment patientIdentification
    {
      get { return _patientIdentification; }
      set { _patientIdentification = value; }
    }
    public global::HL7.Segments.PD1_Segment additionalDemographics
    {
      get { return _additionalDemographics; }
      set { _additionalDemographics = value; }
    }
    public global::HL7.Segments.PRT_Segment[] participationForPatient
    {
      get { return _participationForPatient; }
      set { _participationForPatient = value; }
    }
    public global::HL7.Segments.NTE_Segment[] notesAndCommentsForPatientId
    {
      get { return _notesAndCommentsForPatientId; }
      set { _notesAndCommentsForPatientId = value; }
    }
    public global::HL7.Segments.NK1_Segment[] nextOfKinAssociatedParties
    {
      get { return _nextOfKinAssociatedParties; }
      set { _nextOfKinAssociatedParties = value; }
    }
    public global::HL7.Segments.GT1_Segment guarantor
    {
      get { return _guarantor; }
      set { _guarantor = value; }
    }
    public global::HL7.Segments.AL1_Segment[] allergyInformation
    {
      get { return _allergyInformation; }
      set { _allergyInformation = value; }
    }
    public OML_O33_PATIENT_PATIENT_VISIT_Structure patientVisit
    {
      get { return _patientVisit; }
      set { _patientVisit = value; }
    }
    public OML_O33_PATIENT_INSURANCE_Structure[] insurance
    {
      get { return _insurance; }
      set { _insurance = value; }
    }

    #region Constructors
    /// <summary>
    /// Leaves every field null, so the group can be built through the properties before it is
    /// formatted.
    /// </summary>
    public OML_O33_PATIENT_Structure()
      : base()
    {
    }

    /// <summary>
    /// Parses with the default delimiters: '|' between fields, and '^', '~', backslash and '&amp;'
    /// as the encoding characters.
    /// </summary>
    public OML_O33_PATIENT_Structure(string[] segments)
    {
      StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
    }

    public OML_O33_PATIENT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
    {
      StructureParser(segments, fieldSeperator, encodingChars);
    }
    #endregion

    #region Parser
    /// <summary>
    /// The parser for the OML_O33_PATIENT_Structure structure.
    /// </summary>
    /// <param name="segments">The string array containing the OML_O33_PATIENT_Structure structure.</param>
    /// <param name="fieldSeperator">The character used to separate the fields.
    ///     The field separator by default is <c>|</c></param>
    /// <param name="encodingChars">What characters should be used to separate the other fields.
    ///     Normally the order is <c>Component</c> (^), <c>Repetition</c> (~), <c>Escape</c> (\), <c>Subcomponent</c> (&amp;).</param>
    protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
    {
      int index = 0;
      // An empty array, or a first string shorter than three characters, throws here before
      // anything is parsed.
      string segmentHeader = segments[index].Substring(0, 3);

      // Patient Identification
      if (segmentHeader == "PID")
      {
        patientIdentification = new global::HL7.Segments.PID_Segment(segments[index++], fieldSeperator, encodingChars);
        // Past the last segment the header becomes the empty string. Every later test then fails,
        // and no read goes out of range.
        segmentHeader = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
      }
      // Additional Demographics
      if (segmentHeader == "PD1")
      {
        additionalDemographics = new global::HL7.Segments.PD1_Segment(segments[index++], fieldSeperator, encodingChars);
        segmentHeader = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
      }
      List<global::HL7.Segments.PRT_Segment> participationList = new List<global::HL7.Segments.PRT_Segment>();
      // participationForPatient
      while (segmentHeader == "PRT")
      {
        participationList.Add(new global::HL7.Segments.PRT_Segment(segments[index++], fieldSeperator, encodingChars));
        segmentHeader = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
      }
      List<global::HL7.Segments.NTE_Segment> notesList = new List<global::HL7.Segments.NTE_Segment>();
      // notesAndCommentsForPatientId
      while (segmentHeader == "NTE")
      {
        // Only NTE segments that directly follow the PID, PD1 and PRT steps land in this list.
        notesList.Add(new global::HL7.Segments.NTE_Segment(segments[index++], fieldSeperator, encodingChars));
        segmentHeader = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
      }
      List<global::HL7.Segments.NK1_Segment> nextOfKinList = new List<global::HL7.Segments.NK1_Segment>();
      // nextOfKinAssociatedParties
      while (segmentHeader == "NK1")
      {
        nextOfKinList.Add(new global::HL7.Segments.NK1_Segment(segments[index++], fieldSeperator, encodingChars));
        segmentHeader = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
      }
      // The visit is parsed from one contiguous stretch. Every following segment the visit
      // structure accepts is copied, unparsed, into subSegments, and the whole stretch goes to a
      // single visit structure. A header accepted both by it and by a later group is taken here.
      if (OML_O33_PATIENT_PATIENT_VISIT_Structure.Contains(segmentHeader))
      {
        List<string> subSegments = new List<string>();
        while (OML_O33_PATIENT_PATIENT_VISIT_Structure.Contains(segmentHeader))
        {
          subSegments.Add(segments[index++]);
          // At the end of the array the header is set to empty and the loop is left explicitly,
          // because no further segment can be read.
          if (index < segments.Length) segmentHeader = segments[index].Substring(0, 3);
          else
          {
            segmentHeader = "";
            break;
          }
        }
        // PATIENT_VISIT
        this.patientVisit = new OML_O33_PATIENT_PATIENT_VISIT_Structure(subSegments.ToArray(), fieldSeperator, encodingChars);
      }
      // The list is created before the test, so insurance becomes an empty array when no insurance
      // segments follow.
      List<OML_O33_PATIENT_INSURANCE_Structure> insuranceList = new List<OML_O33_PATIENT_INSURANCE_Structure>();
      if (OML_O33_PATIENT_INSURANCE_Structure.Contains(segmentHeader))
      {
        List<string> subSegments = new List<string>();
        while (OML_O33_PATIENT_INSURANCE_Structure.Contains(segmentHeader))
        {
          // A finished group is flushed when a header arrives that starts an insurance structure
          // and the current stretch already holds segments. The Count test stops the first start
          // header from producing an empty group. With start header A and another accepted header
          // B, the sequence A, B, A, GT1 yields the groups [A, B] and [A], then stops at GT1.
          if (OML_O33_PATIENT_INSURANCE_Structure.StartOfStructure(segmentHeader) && subSegments.Count > 0)
          {
            insuranceList.Add(new OML_O33_PATIENT_INSURANCE_Structure(subSegments.ToArray(), fieldSeperator, encodingChars));
            subSegments = new List<string>();
          }
          subSegments.Add(segments[index++]);
          if (index < segments.Length) segmentHeader = segments[index].Substring(0, 3);
          else
          {
            segmentHeader = "";
            break;
          }
        }
        // The last stretch has no later start header to flush it, so it is added after the loop.
        // The enclosing if guarantees it holds at least one segment.
        insuranceList.Add(new OML_O33_PATIENT_INSURANCE_Structure(subSegments.ToArray(), fieldSeperator, encodingChars));
      }
      // Guarantor
      if (segmentHeader == "GT1")
      {
        // GT1 is looked for only once, after the visit and insurance stretches have been consumed.
        guarantor = new global::HL7.Segments.GT1_Segment(segments[index++], fieldSeperator, encodingChars);
        segmentHeader = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
      }
      List<global::HL7.Segments.AL1_Segment> allergyList = new List<global::HL7.Segments.AL1_Segment>();
      // allergyInformation
      while (segmentHeader == "AL1")
      {
        allergyList.Add(new global::HL7.Segments.AL1_Segment(segments[index++], fieldSeperator, encodingChars));
        segmentHeader = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
      }

      // Unmatched lists become empty arrays, so after parsing these properties are never null.
      participationForPatient = participationList.ToArray();
      notesAndCommentsForPatientId = notesList.ToArray();
      nextOfKinAssociatedParties = nextOfKinList.ToArray();
      allergyInformation = allergyList.ToArray();
      insurance = insuranceList.ToArray();
    }
    #endregion

    #region Join the parts as string
    /// <summary>
    /// Accepting the nested groups' headers here lets a parent keep a whole patient group, visit
    /// and insurance included, in one stretch before passing it to this constructor.
    /// </summary>
    public static bool Contains(string str)
    {
      if (str == "PID") { return true; }
      if (str == "PD1") { return true; }
      if (str == "PRT") { return true; }
      if (str == "NTE") { return true; }
      if (str == "NK1") { return true; }
      if (str == "GT1") { return true; }
      if (str == "AL1") { return true; }
      if (OML_O33_PATIENT_PATIENT_VISIT_Structure.Contains(str)) { return true; }
      if (OML_O33_PATIENT_INSURANCE_Structure.Contains(str)) { return true; }
      return false;
    }

    /// <summary>
    /// Indicates the first segment of a structure. Will be used to determine (iteratively) the cut off point in a structure,
    /// so that it can be passed to the constructor of another structure.
    /// </summary>
    public static bool StartOfStructure(string str)
    {
      // Only PID opens a new patient group, so a parent splitting repeated patients cuts before
      // each PID.
      if (str == "PID") { return true; } else { return false; }
    }

    /// <summary>
    /// Formats the structure OML_O33_PATIENT_Structure into a string.
    /// </summary>
    /// <returns>Formatted string (to be sent typically.</returns>
    /// <param name="fieldSeperator">The character used to separate the fields.
    ///     The field separator by default is |.</param>
    /// <param name="encodingChars">What characters should be used to separate the other fields.
    ///     Normally the order is <c>Component</c> (^), <c>Repetition</c> (~), <c>Escape</c> (\), <c>Subcomponent</c> (&amp;).</param>
    protected override string StructureToString(char fieldSeperator, char[] encodingChars)
    {
      // sb holds the full result, and tmp holds one repeating group at a time. tmp is replaced
      // after each append so its text is not written again.
      System.Text.StringBuilder sb = new System.Text.StringBuilder();
      System.Text.StringBuilder tmp = new System.Text.StringBuilder();
      // Every directly held segment is preceded by this separator, so the result starts with it
      // and does not end with it.
      char CR = Convert.ToChar(HL7Constants.ASCII_CR);

      if (patientIdentification != null)
        sb.Append(CR + patientIdentification.ToString(fieldSeperator, encodingChars));
      if (additionalDemographics != null)
        sb.Append(CR + additionalDemographics.ToString(fieldSeperator, encodingChars));
      if (participationForPatient != null && participationForPatient.Count() != 0)
      {
        foreach (global::HL7.Segments.PRT_Segment item in participationForPatient)
        {
          tmp.Append(CR);
          tmp.Append(item.ToString(fieldSeperator, encodingChars));
        }
        sb.Append(tmp);
        tmp = new System.Text.StringBuilder();
      }
      if (notesAndCommentsForPatientId != null && notesAndCommentsForPatientId.Count() != 0)
      {
        foreach (global::HL7.Segments.NTE_Segment item in notesAndCommentsForPatientId)
        {
          tmp.Append(CR);
          tmp.Append(item.ToString(fieldSeperator, encodingChars));
        }
        sb.Append(tmp);
        tmp = new System.Text.StringBuilder();
      }
      if (nextOfKinAssociatedParties != null && nextOfKinAssociatedParties.Count() != 0)
      {
        foreach (global::HL7.Segments.NK1_Segment item in nextOfKinAssociatedParties)
        {
          tmp.Append(CR);
          tmp.Append(item.ToString(fieldSeperator, encodingChars));
        }
        sb.Append(tmp);
        tmp = new System.Text.StringBuilder();
      }
      // No separator is prepended for the nested visit. Its string is appended as returned, so any
      // separators inside it come from its own formatting.
      if (patientVisit != null)
        sb.Append(patientVisit.ToString(fieldSeperator, encodingChars));
      if (insurance != null && insurance.Count() != 0)
      {
        // Each insurance structure's output is appended in array order, with nothing added between
        // them.
        foreach (OML_O33_PATIENT_INSURANCE_Structure item in insurance)
        {
          tmp.Append(item.ToString(fieldSeperator, encodingChars));
        }
        sb.Append(tmp);
        tmp = new System.Text.StringBuilder();
      }
      // GT1 follows the insurance groups here as it does in Parser, so parsing and then formatting
      // keeps segments in the order Parser accepted them.
      if (guarantor != null)
        sb.Append(CR + guarantor.ToString(fieldSeperator, encodingChars));
      if (allergyInformation != null && allergyInformation.Count() != 0)
      {
        foreach (global::HL7.Segments.AL1_Segment item in allergyInformation)
        {
          tmp.Append(CR);
          tmp.Append(item.ToString(fieldSeperator, encodingChars));
        }
        sb.Append(tmp);
        tmp = new System.Text.StringBuilder();
      }


      // An instance with nothing set yields the empty string.
      return sb.ToString();
    }
    #endregion
  }
}
