/*
 * Reads one staff group of a master file notification from an array of segment strings, and writes
 * it back out. Parser walks the array once, from front to back. It fills an optional MFE and STF
 * segment, then runs of PRA, ORG, AFF, LAN, EDU, CER and NTE segments, in that fixed order. Each
 * run stops at the first header that does not match, and a header that appears after its run has
 * passed is never revisited, so everything from that point on is left unread. StructureToString
 * writes the fields back in the same order. Contains and StartOfStructure let an enclosing
 * structure decide which segments belong to this group and where one repetition of it begins.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace HL7.Structures
{
  public class MFN_M02_MF_STAFF_Structure : Structure
  {
    /// <summary>
    /// The two single-segment fields stay null when their segment is absent. Each Parser run
    /// replaces all seven array fields with arrays, which may be empty. On an instance built with
    /// the parameterless constructor, the arrays stay null until they are set.
    /// </summary>
    private global::HL7.Segments.MFE_Segment _masterFileEntry;
    private global::HL7.Segments.STF_Segment _staffIdentification;
    /// <summary>
    /// Arrays keep segments in the order they arrived. Parser builds each one in a List and copies
    /// it out with ToArray, so a second parse replaces the array rather than adding to it.
    /// </summary>
    private global::HL7.Segments.PRA_Segment[] _practitionerDetail;
    private global::HL7.Segments.ORG_Segment[] _practitionerOrganizationUnitSegment;
    private global::HL7.Segments.AFF_Segment[] _professionalAffiliation;
    private global::HL7.Segments.LAN_Segment[] _languageDetail;
    private global::HL7.Segments.EDU_Segment[] _educationalDetail;
    private global::HL7.Segments.CER_Segment[] _certificateDetail;
    private global::HL7.Segments.NTE_Segment[] _notesAndCommentsForTheStf;

    public global::HL7.Segments.MFE_Segment masterFileEntry
    {
      get { return _masterFileEntry; }
      set { _masterFileEntry = value; }
    }
    public global::HL7.Segments.STF_Segment staffIdentification
    {
      get { return _staffIdentification; }
      set { _staffIdentification = value; }
    }
    public global::HL7.Segments.PRA_Segment[] practitionerDetail
    {
      get { return _practitionerDetail; }
      set { _practitionerDetail = value; }
    }
    public global::HL7.Segments.ORG_Segment[] practitionerOrganizationUnitSegment
    {
      get { return _practitionerOrganizationUnitSegment; }
      set { _practitionerOrganizationUnitSegment = value; }
    }
    public global::HL7.Segments.AFF_Segment[] professionalAffiliation
    {
      get { return _professionalAffiliation; }
      set { _professionalAffiliation = value; }
    }
    public global::HL7.Segments.LAN_Segment[] languageDetail
    {
      get { return _languageDetail; }
      set { _languageDetail = value; }
    }
    public global::HL7.Segments.EDU_Segment[] educationalDetail
    {
      get { return _educationalDetail; }
      set { _educationalDetail = value; }
    }
    public global::HL7.Segments.CER_Segment[] certificateDetail
    {
      get { return _certificateDetail; }
      set { _certificateDetail = value; }
    }
    public global::HL7.Segments.NTE_Segment[] notesAndCommentsForTheStf
    {
      get { return _notesAndCommentsForTheStf; }
      set { _notesAndCommentsForTheStf = value; }
    }

    #region Constructors
    /// <summary>
    /// Leaves every field null, so a group can be built by hand through the properties before it is
    /// formatted.
    /// </summary>
    public MFN_M02_MF_STAFF_Structure()
      : base()
    {
    }

    /// <summary>
    /// Uses the default delimiters: '|' between fields, and '^', '~', backslash and '&amp;' as the
    /// encoding characters, in component, repetition, escape and subcomponent order.
    /// </summary>
    public MFN_M02_MF_STAFF_Structure(string[] segments)
    {
      StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
    }

    /// <summary>
    /// Takes the delimiters declared by the message itself, so a message with a non-default
    /// delimiter set can still be read. The segment strings and delimiters go to the inherited
    /// StructureParser.
    /// </summary>
    public MFN_M02_MF_STAFF_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
    {
      StructureParser(segments, fieldSeperator, encodingChars);
    }
    #endregion

    #region Parser
    /// <summary>
    /// The parser for the MFN_M02_MF_STAFF_Structure structure.
    /// </summary>
    /// <param name="segments">The string array containing the MFN_M02_MF_STAFF_Structure structure.</param>
    /// <param name="fieldSeperator">The character used to separate the fields.
    ///     The field separator by default is <c>|</c></param>
    /// <param name="encodingChars">What characters should be used to separate the other fields.
    ///     Normally the order is <c>Component</c> (^), <c>Repetition</c> (~), <c>Escape</c> (\), <c>Subcomponent</c> (&amp;).</param>
    protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
    {
      // index always points at the next unread segment. Every step reads segments[index++] and
      // then refreshes segmentHeader from the new position.
      int index = 0;
      // The header is the first three characters of a segment. An empty array, or a first string
      // shorter than three characters, throws here before anything is parsed.
      string segmentHeader = segments[index].Substring(0, 3);

      // MFE
      if (segmentHeader == "MFE")
      {
        masterFileEntry = new global::HL7.Segments.MFE_Segment(segments[index++], fieldSeperator, encodingChars);
        // Past the last segment the header becomes the empty string, which matches no later test.
        // Every remaining step then falls through without reading out of range. For example, with
        // only an MFE and an STF, index reaches 2 after STF and all loops are skipped.
        segmentHeader = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
      }
      // Staff Identification
      if (segmentHeader == "STF")
      {
        staffIdentification = new global::HL7.Segments.STF_Segment(segments[index++], fieldSeperator, encodingChars);
        segmentHeader = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
      }
      // Each repeating group collects into a local list and reaches its property only at the end,
      // so all array properties are assigned together after the walk.
      List<global::HL7.Segments.PRA_Segment> practitionerList = new List<global::HL7.Segments.PRA_Segment>();
      // practitionerDetail
      while (segmentHeader == "PRA")
      {
        // Takes zero or more PRA segments in a row. For example, PRA, PRA, ORG adds two here and
        // leaves the header at ORG for the next loop.
        practitionerList.Add(new global::HL7.Segments.PRA_Segment(segments[index++], fieldSeperator, encodingChars));
        segmentHeader = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
      }
      List<global::HL7.Segments.ORG_Segment> organizationList = new List<global::HL7.Segments.ORG_Segment>();
      // practitionerOrganizationUnitSegment
      while (segmentHeader == "ORG")
      {
        organizationList.Add(new global::HL7.Segments.ORG_Segment(segments[index++], fieldSeperator, encodingChars));
        segmentHeader = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
      }
      List<global::HL7.Segments.AFF_Segment> affiliationList = new List<global::HL7.Segments.AFF_Segment>();
      // professionalAffiliation
      while (segmentHeader == "AFF")
      {
        affiliationList.Add(new global::HL7.Segments.AFF_Segment(segments[index++], fieldSeperator, encodingChars));
        segmentHeader = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
      }
      List<global::HL7.Segments.LAN_Segment> languageList = new List<global::HL7.Segments.LAN_Segment>();
      // languageDetail
      while (segmentHeader == "LAN")
      {
        languageList.Add(new global::HL7.Segments.LAN_Segment(segments[index++], fieldSeperator, encodingChars));
        segmentHeader = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
      }
      List<global::HL7.Segments.EDU_Segment> educationList = new List<global::HL7.Segments.EDU_Segment>();
      // educationalDetail
      while (segmentHeader == "EDU")
      {
        educationList.Add(new global::HL7.Segments.EDU_Segment(segments[index++], fieldSeperator, encodingChars));
        segmentHeader = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
      }
      List<global::HL7.Segments.CER_Segment> certificateList = new List<global::HL7.Segments.CER_Segment>();
      // certificateDetail
      while (segmentHeader == "CER")
      {
        certificateList.Add(new global::HL7.Segments.CER_Segment(segments[index++], fieldSeperator, encodingChars));
        segmentHeader = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
      }
      List<global::HL7.Segments.NTE_Segment> notesList = new List<global::HL7.Segments.NTE_Segment>();
      // notesAndCommentsForTheStf
      while (segmentHeader == "NTE")
      {
        // NTE is the last group read. A header still pending after this loop is an unlisted or
        // out-of-order segment, and it and everything after it are ignored without error.
        notesList.Add(new global::HL7.Segments.NTE_Segment(segments[index++], fieldSeperator, encodingChars));
        segmentHeader = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
      }

      // A list with no matches becomes an empty array rather than null, so after parsing each
      // array property can be enumerated without a null check.
      practitionerDetail = practitionerList.ToArray();
      practitionerOrganizationUnitSegment = organizationList.ToArray();
      professionalAffiliation = affiliationList.ToArray();
      languageDetail = languageList.ToArray();
      educationalDetail = educationList.ToArray();
      certificateDetail = certificateList.ToArray();
      notesAndCommentsForTheStf = notesList.ToArray();
    }
    #endregion

    #region Join the parts as string
    /// <summary>
    /// Accepts exactly the nine headers Parser reads. A parent can keep passing segments to this
    /// group for as long as the header is accepted.
    /// </summary>
    public static bool Contains(string str)
    {
      if (str == "MFE") { return true; }
      if (str == "STF") { return true; }
      if (str == "PRA") { return true; }
      if (str == "ORG") { return true; }
      if (str == "AFF") { return true; }
      if (str == "LAN") { return true; }
      if (str == "EDU") { return true; }
      if (str == "CER") { return true; }
      if (str == "NTE") { return true; }
      return false;
    }

    /// <summary>
    /// Indicates the first segment of a structure. Will be used to determine (iteratively) the cut off point in a structure,
    /// so that it can be passed to the constructor of another structure.
    /// </summary>
    public static bool StartOfStructure(string str)
    {
      // Only MFE opens a new repetition. A parent splitting repeated groups cuts before each MFE,
      // as the OML_O33 insurance loop does with its own StartOfStructure, so a group lacking MFE
      // merges into the one before it.
      if (str == "MFE") { return true; } else { return false; }
    }

    /// <summary>
    /// Formats the structure MFN_M02_MF_STAFF_Structure into a string.
    /// </summary>
    /// <returns>Formatted string (to be sent typically.</returns>
    /// <param name="fieldSeperator">The character used to separate the fields.
    ///     The field separator by default is |.</param>
    /// <param name="encodingChars">What characters should be used to separate the other fields.
    ///     Normally the order is <c>Component</c> (^), <c>Repetition</c> (~), <c>Escape</c> (\), <c>Subcomponent</c> (&amp;).</param>
    protected override string StructureToString(char fieldSeperator, char[] encodingChars)
    {
      // sb gathers the whole output, and tmp gathers one repeating group at a time. tmp is
      // replaced with a fresh builder after each append, so no group's text is written twice.
      System.Text.StringBuilder sb = new System.Text.StringBuilder();
      System.Text.StringBuilder tmp = new System.Text.StringBuilder();
      // Each segment is written with this separator in front of it, never after it. The result
      // therefore begins with the separator and has none at the end: one MFE and two PRA give CR
      // MFE CR PRA CR PRA.
      char CR = Convert.ToChar(HL7Constants.ASCII_CR);

      // A null single segment is skipped entirely, so a missing segment leaves no empty line.
      if (masterFileEntry != null)
        sb.Append(CR + masterFileEntry.ToString(fieldSeperator, encodingChars));
      if (staffIdentification != null)
        sb.Append(CR + staffIdentification.ToString(fieldSeperator, encodingChars));
      // Null and empty arrays both write nothing. The null test is needed because arrays on a
      // hand-built instance stay null until set. Count() is the LINQ extension method, which is
      // why System.Linq is imported.
      if (practitionerDetail != null && practitionerDetail.Count() != 0)
      {
        foreach (global::HL7.Segments.PRA_Segment item in practitionerDetail)
        {
          tmp.Append(CR);
          tmp.Append(item.ToString(fieldSeperator, encodingChars));
        }
        sb.Append(tmp);
        tmp = new System.Text.StringBuilder();
      }
      if (practitionerOrganizationUnitSegment != null && practitionerOrganizationUnitSegment.Count() != 0)
      {
        foreach (global::HL7.Segments.ORG_Segment item in practitionerOrganizationUnitSegment)
        {
          tmp.Append(CR);
          tmp.Append(item.ToString(fieldSeperator, encodingChars));
        }
        sb.Append(tmp);
        tmp = new System.Text.StringBuilder();
      }
      if (professionalAffiliation != null && professionalAffiliation.Count() != 0)
      {
        foreach (global::HL7.Segments.AFF_Segment item in professionalAffiliation)
        {
          tmp.Append(CR);
          tmp.Append(item.ToString(fieldSeperator, encodingChars));
        }
        sb.Append(tmp);
        tmp = new System.Text.StringBuilder();
      }
      if (languageDetail != null && languageDetail.Count() != 0)
      {
        foreach (global::HL7.Segments.LAN_Segment item in languageDetail)
        {
          tmp.Append(CR);
          tmp.Append(item.ToString(fieldSeperator, encodingChars));
        }
        sb.Append(tmp);
        tmp = new System.Text.StringBuilder();
      }
      if (educationalDetail != null && educationalDetail.Count() != 0)
      {
        foreach (global::HL7.Segments.EDU_Segment item in educationalDetail)
        {
          tmp.Append(CR);
          tmp.Append(item.ToString(fieldSeperator, encodingChars));
        }
        sb.Append(tmp);
        tmp = new System.Text.StringBuilder();
      }
      if (certificateDetail != null && certificateDetail.Count() != 0)
      {
        foreach (global::HL7.Segments.CER_Segment item in certificateDetail)
        {
          tmp.Append(CR);
          tmp.Append(item.ToString(fieldSeperator, encodingChars));
        }
        sb.Append(tmp);
        tmp = new System.Text.StringBuilder();
      }
      if (notesAndCommentsForTheStf != null && notesAndCommentsForTheStf.Count() != 0)
      {
        foreach (global::HL7.Segments.NTE_Segment item in notesAndCommentsForTheStf)
        {
          tmp.Append(CR);
          tmp.Append(item.ToString(fieldSeperator, encodingChars));
        }
        sb.Append(tmp);
        tmp = new System.Text.StringBuilder();
      }


      // The output order is fixed by these blocks, not by the order in which properties were set.
      // An instance with nothing set yields the empty string.
      return sb.ToString();
    }
    #endregion
  }
}
