using System;

namespace HL7.Structures
{
  /// <summary>
  /// Holds one insurance group of a lab order: at most one IN1, IN2 and IN3 each, any of which may
  /// stay null when its segment is absent from the input.
  /// </summary>
  public class OML_O39_PATIENT_INSURANCE_Structure : Structure
  {
    private global::HL7.Segments.IN1_Segment _insurance;
    private global::HL7.Segments.IN2_Segment _insuranceAdditionalInformation;
    private global::HL7.Segments.IN3_Segment _insuranceAdditionalInformationCertification;

    public global::HL7.Segments.IN1_Segment insurance
    {
      get { return _insurance; }
      set { _insurance = value; }
    }
    public global::HL7.Segments.IN2_Segment insuranceAdditionalInformation
    {
      get { return _insuranceAdditionalInformation; }
      set { _insuranceAdditionalInformation = value; }
    }
    public global::HL7.Segments.IN3_Segment insuranceAdditionalInformationCertification
    {
      get { return _insuranceAdditionalInformationCertification; }
      set { _insuranceAdditionalInformationCertification = value; }
    }

    #region Constructors
    public OML_O39_PATIENT_INSURANCE_Structure()
      : base()
    {
    }

    /// <summary>
    /// Uses the default separators: '|' between fields and ^ ~ \ &amp; as component, repetition,
    /// escape and subcomponent characters, in that order.
    /// </summary>
    public OML_O39_PATIENT_INSURANCE_Structure(string[] segments)
    {
      StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
    }

    public OML_O39_PATIENT_INSURANCE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
    {
      StructureParser(segments, fieldSeperator, encodingChars);
    }
    #endregion

    #region Parser
    /// <summary>
    /// The parser for the OML_O39_PATIENT_INSURANCE_Structure structure.
    /// </summary>
    /// <param name="segments">The string array containing the OML_O39_PATIENT_INSURANCE_Structure structure.</param>
    /// <param name="fieldSeperator">The character used to separate the fields.
    ///     The field separator by default is <c>|</c></param>
    /// <param name="encodingChars">What characters should be used to separate the other fields.
    ///     Normally the order is <c>Component</c> (^), <c>Repetition</c> (~), <c>Escape</c> (\), <c>Subcomponent</c> (&amp;).</param>
    protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
    {
      int index = 0;
      // The first three characters of a segment line are its type; a line shorter than three
      // characters throws here, and an empty array throws on the index.
      string segmentHeader = segments[index].Substring(0, 3);

      // Insurance
      if (segmentHeader == "IN1")
      {
        insurance = new global::HL7.Segments.IN1_Segment(segments[index++], fieldSeperator, encodingChars);
        // Past the last line the header becomes empty so that no later check can match and no read
        // runs off the end of the array.
        segmentHeader = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
      }
      // Insurance Additional Information
      if (segmentHeader == "IN2")
      {
        insuranceAdditionalInformation = new global::HL7.Segments.IN2_Segment(segments[index++], fieldSeperator, encodingChars);
        segmentHeader = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
      }
      // Insurance Additional Information, Certification
      if (segmentHeader == "IN3")
      {
        insuranceAdditionalInformationCertification = new global::HL7.Segments.IN3_Segment(segments[index++], fieldSeperator, encodingChars);
        segmentHeader = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
      }
    }
    #endregion

    #region Join the parts as string
    /// <summary>
    /// Tells a parent parser whether a segment type belongs to this group, so the parent knows
    /// where the group's lines stop.
    /// </summary>
    public static bool Contains(string str)
    {
      if (str == "IN1") { return true; }
      if (str == "IN2") { return true; }
      if (str == "IN3") { return true; }
      return false;
    }

    /// <summary>
    /// Indicates the first segment of a structure. Will be used to determine (iteratively) the cut off point in a structure,
    /// so that it can be passed to the constructor of another structure.
    /// </summary>
    public static bool StartOfStructure(string str)
    {
      // Only IN1 opens a new insurance group; the parent uses this to cut a run of IN1, IN2, IN3
      // lines into separate groups.
      if (str == "IN1") { return true; } else { return false; }
    }

    /// <summary>
    /// Formats the structure OML_O39_PATIENT_INSURANCE_Structure into a string.
    /// </summary>
    /// <returns>Formatted string (to be sent typically.</returns>
    /// <param name="fieldSeperator">The character used to separate the fields.
    ///     The field separator by default is |.</param>
    /// <param name="encodingChars">What characters should be used to separate the other fields.
    ///     Normally the order is <c>Component</c> (^), <c>Repetition</c> (~), <c>Escape</c> (\), <c>Subcomponent</c> (&amp;).</param>
    protected override string StructureToString(char fieldSeperator, char[] encodingChars)
    {
      System.Text.StringBuilder sb = new System.Text.StringBuilder();
      System.Text.StringBuilder tmp = new System.Text.StringBuilder();
      // Carriage return (13) is the segment terminator; each segment is written with it in front,
      // so the result starts with a CR and has none at the end.
      char CR = Convert.ToChar(HL7Constants.ASCII_CR);

      if (insurance != null)
        sb.Append(CR + insurance.ToString(fieldSeperator, encodingChars));
      if (insuranceAdditionalInformation != null)
        sb.Append(CR + insuranceAdditionalInformation.ToString(fieldSeperator, encodingChars));
      if (insuranceAdditionalInformationCertification != null)
        sb.Append(CR + insuranceAdditionalInformationCertification.ToString(fieldSeperator, encodingChars));


      return sb.ToString();
    }
    #endregion
  }
}
