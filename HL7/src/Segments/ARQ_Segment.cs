/*
 * Holds one ARQ segment as 25 typed fields and converts it to and from delimited text. Parser
 * reads the field strings by position and builds a data-type object for each non-empty field. It
 * splits the eight repeatable fields on the repetition character and always stores them as arrays.
 * SegmentToString walks the same fields in the same order, writes the segment name and field
 * separator, and renders each value with the shared encoding characters. In most branches, the
 * separators of empty fields are held back in a second builder and written only when a later field
 * has content.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using HL7.DataTypes;
using HL7.Codes;

namespace HL7.Segments
{
  /// <summary>
  /// Fields are kept in segment order. Scalar properties stay null when the field is absent. The
  /// repeatable properties are arrays whose order matches the order of the repetitions in the text.
  /// </summary>
  public class ARQ_Segment : Segment
  {
    /// <summary>
    /// First field. When it is null, SegmentToString adds nothing for it, because the header
    /// already ends with the separator that stands before it.
    /// </summary>
    private EI_DataType _placerAppointmentId;
    
    public EI_DataType placerAppointmentId
    {
        get { return _placerAppointmentId; }
        set { _placerAppointmentId = value; }
    }
    
    /// <summary>
    /// Second field, and the first whose separator SegmentToString holds back when it is null.
    /// </summary>
    private EI_DataType _fillerAppointmentId;
    
    public EI_DataType fillerAppointmentId
    {
        get { return _fillerAppointmentId; }
        set { _fillerAppointmentId = value; }
    }
    
    private NM_DataType _occurrenceNumber;
    
    public NM_DataType occurrenceNumber
    {
        get { return _occurrenceNumber; }
        set { _occurrenceNumber = value; }
    }
    
    private EI_DataType _placerGroupNumber;
    
    public EI_DataType placerGroupNumber
    {
        get { return _placerGroupNumber; }
        set { _placerGroupNumber = value; }
    }
    
    private CWE_DataType _scheduleId;
    
    public CWE_DataType scheduleId
    {
        get { return _scheduleId; }
        set { _scheduleId = value; }
    }
    
    private CWE_DataType _requestEventReason;
    
    public CWE_DataType requestEventReason
    {
        get { return _requestEventReason; }
        set { _requestEventReason = value; }
    }
    
    private CWE_DataType _appointmentReason;
    
    public CWE_DataType appointmentReason
    {
        get { return _appointmentReason; }
        set { _appointmentReason = value; }
    }
    
    private CWE_DataType _appointmentType;
    
    public CWE_DataType appointmentType
    {
        get { return _appointmentType; }
        set { _appointmentType = value; }
    }
    
    /// <summary>
    /// Parsed from index 8 as an NM value. Its units are kept separately in the next field as a CNE
    /// value from index 9.
    /// </summary>
    private NM_DataType _appointmentDuration;
    
    public NM_DataType appointmentDuration
    {
        get { return _appointmentDuration; }
        set { _appointmentDuration = value; }
    }
    
    private CNE_DataType _appointmentDurationUnits;
    
    public CNE_DataType appointmentDurationUnits
    {
        get { return _appointmentDurationUnits; }
        set { _appointmentDurationUnits = value; }
    }

    /// <summary>
    /// First repeatable field. Parser replaces it with a new array on every parse, empty when index
    /// 10 was blank, so it is not null after parsing. SegmentToString treats null and an empty
    /// array the same way.
    /// </summary>
    private DR_DataType[] _requestedStartDateTimeRange;
    
    public DR_DataType[] requestedStartDateTimeRange
    {
        get { return _requestedStartDateTimeRange; }
        set { _requestedStartDateTimeRange = value; }
    }
    
    /// <summary>
    /// Plain ST text taken from index 11, between the date-time ranges and the repeating interval.
    /// </summary>
    private ST_DataType _priorityArq;
    
    public ST_DataType priorityArq
    {
        get { return _priorityArq; }
        set { _priorityArq = value; }
    }
    
    /// <summary>
    /// RI value from index 12. Like every field, it is rendered by its own ToString with the shared
    /// encoding characters.
    /// </summary>
    private RI_DataType _repeatingInterval;
    
    public RI_DataType repeatingInterval
    {
        get { return _repeatingInterval; }
        set { _repeatingInterval = value; }
    }
    
    private ST_DataType _repeatingIntervalDuration;
    
    public ST_DataType repeatingIntervalDuration
    {
        get { return _repeatingIntervalDuration; }
        set { _repeatingIntervalDuration = value; }
    }

    /// <summary>
    /// Repeatable, with one XCN entry per repetition in the order the repetitions appear in the
    /// text.
    /// </summary>
    private XCN_DataType[] _placerContactPerson;
    
    public XCN_DataType[] placerContactPerson
    {
        get { return _placerContactPerson; }
        set { _placerContactPerson = value; }
    }
    
    private XTN_DataType[] _placerContactPhoneNumber;
    
    public XTN_DataType[] placerContactPhoneNumber
    {
        get { return _placerContactPhoneNumber; }
        set { _placerContactPhoneNumber = value; }
    }
    
    private XAD_DataType[] _placerContactAddress;
    
    public XAD_DataType[] placerContactAddress
    {
        get { return _placerContactAddress; }
        set { _placerContactAddress = value; }
    }
    
    /// <summary>
    /// Single location, not repeated, read from index 17 after the three repeatable placer contact
    /// fields.
    /// </summary>
    private PL_DataType _placerContactLocation;
    
    public PL_DataType placerContactLocation
    {
        get { return _placerContactLocation; }
        set { _placerContactLocation = value; }
    }

    /// <summary>
    /// Repeatable XCN list read from index 18. It is structured like placerContactPerson but filled
    /// from a different position.
    /// </summary>
    private XCN_DataType[] _enteredByPerson;
    
    public XCN_DataType[] enteredByPerson
    {
        get { return _enteredByPerson; }
        set { _enteredByPerson = value; }
    }
    
    private XTN_DataType[] _enteredByPhoneNumber;
    
    public XTN_DataType[] enteredByPhoneNumber
    {
        get { return _enteredByPhoneNumber; }
        set { _enteredByPhoneNumber = value; }
    }
    
    private PL_DataType _enteredByLocation;
    
    public PL_DataType enteredByLocation
    {
        get { return _enteredByLocation; }
        set { _enteredByLocation = value; }
    }

    /// <summary>
    /// Parent appointment identifiers share the EI type with the first two fields. Parser fills
    /// them from indexes 21 and 22.
    /// </summary>
    private EI_DataType _parentPlacerAppointmentId;
    
    public EI_DataType parentPlacerAppointmentId
    {
        get { return _parentPlacerAppointmentId; }
        set { _parentPlacerAppointmentId = value; }
    }
    
    private EI_DataType _parentFillerAppointmentId;
    
    public EI_DataType parentFillerAppointmentId
    {
        get { return _parentFillerAppointmentId; }
        set { _parentFillerAppointmentId = value; }
    }

    /// <summary>
    /// Together with fillerOrderNumber, this is one of the last two fields Parser reads. Text at
    /// index 25 or beyond matches no branch and is ignored.
    /// </summary>
    private EI_DataType[] _placerOrderNumber;
    
    public EI_DataType[] placerOrderNumber
    {
        get { return _placerOrderNumber; }
        set { _placerOrderNumber = value; }
    }
    
    private EI_DataType[] _fillerOrderNumber;
    
    public EI_DataType[] fillerOrderNumber
    {
        get { return _fillerOrderNumber; }
        set { _fillerOrderNumber = value; }
    }

    /// <summary>
    /// Leaves every property null until the caller sets it.
    /// </summary>
    public ARQ_Segment() { }
    
    /// <summary>
    /// Parses text that uses the default delimiters: the pipe as field separator and the four
    /// encoding characters in the order of the array below.
    /// </summary>
    public ARQ_Segment(string str)
    {
        SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
    }
    
    /// <summary>
    /// For text whose delimiters differ from the defaults. The same encodingChars array goes to
    /// every field constructor, and REPETITION_SEPERATOR indexes into it, so the array must be laid
    /// out like the default one.
    /// </summary>
    public ARQ_Segment(string str, char fieldSeperator, char[] encodingChars)
    {
        SegmentParser(str, fieldSeperator, encodingChars);
    }

    /// <summary>
    /// Fills the properties from raw segment text. The index order of values matches the order in
    /// which SegmentToString writes the fields, so text it produces is read back into the same
    /// properties.
    /// </summary>
    protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
    {
      // One list per repeatable field. The field text is split on the repetition separator,
      // encodingChars[REPETITION_SEPERATOR], and each repetition goes to its own constructor and list entry.
      List<DR_DataType> requestedStartDateTimeRangeList = new List<DR_DataType>();
      List<XCN_DataType> placerContactPersonList = new List<XCN_DataType>();
      List<XTN_DataType> placerContactPhoneNumberList = new List<XTN_DataType>();
      List<XAD_DataType> placerContactAddressList = new List<XAD_DataType>();
      List<XCN_DataType> enteredByPersonList = new List<XCN_DataType>();
      List<XTN_DataType> enteredByPhoneNumberList = new List<XTN_DataType>();
      List<EI_DataType> placerOrderNumberList = new List<EI_DataType>();
      List<EI_DataType> fillerOrderNumberList = new List<EI_DataType>();
      // The array is walked by position. Each index from 0 to 24 maps to exactly one property
      // below.
      string[] values = RemoveSegHeadAndSplit(str, fieldSeperator);
      for (int i = 0; i < values.Length; i++)
      {
        // An empty string skips all assignments, so a blank scalar field stays null and a blank
        // repeatable field adds nothing to its list.
        if (values[i] != "")
        {
          // Scalar fields get one object built from the whole field text. Indexes 10, 14, 15, 16,
          // 18, 19, 23 and 24 are split into repetitions instead.
          if (i == 0)
            placerAppointmentId = new EI_DataType(values[i], encodingChars, false);
          else if (i == 1)
            fillerAppointmentId = new EI_DataType(values[i], encodingChars, false);
          else if (i == 2)
            occurrenceNumber = new NM_DataType(values[i], encodingChars, false);
          else if (i == 3)
            placerGroupNumber = new EI_DataType(values[i], encodingChars, false);
          else if (i == 4)
            scheduleId = new CWE_DataType(values[i], encodingChars, false);
          else if (i == 5)
            requestEventReason = new CWE_DataType(values[i], encodingChars, false);
          else if (i == 6)
            appointmentReason = new CWE_DataType(values[i], encodingChars, false);
          else if (i == 7)
            appointmentType = new CWE_DataType(values[i], encodingChars, false);
          else if (i == 8)
            appointmentDuration = new NM_DataType(values[i], encodingChars, false);
          else if (i == 9)
            appointmentDurationUnits = new CNE_DataType(values[i], encodingChars, false);
          else if (i == 10)
            foreach (string rep in values[i].Split(encodingChars[REPETITION_SEPERATOR])) requestedStartDateTimeRangeList.Add(new DR_DataType(rep, encodingChars, false));
          else if (i == 11)
            priorityArq = new ST_DataType(values[i], encodingChars, false);
          else if (i == 12)
            repeatingInterval = new RI_DataType(values[i], encodingChars, false);
          else if (i == 13)
            repeatingIntervalDuration = new ST_DataType(values[i], encodingChars, false);
          else if (i == 14)
            foreach (string rep in values[i].Split(encodingChars[REPETITION_SEPERATOR])) placerContactPersonList.Add(new XCN_DataType(rep, encodingChars, false));
          else if (i == 15)
            foreach (string rep in values[i].Split(encodingChars[REPETITION_SEPERATOR])) placerContactPhoneNumberList.Add(new XTN_DataType(rep, encodingChars, false));
          else if (i == 16)
            foreach (string rep in values[i].Split(encodingChars[REPETITION_SEPERATOR])) placerContactAddressList.Add(new XAD_DataType(rep, encodingChars, false));
          else if (i == 17)
            placerContactLocation = new PL_DataType(values[i], encodingChars, false);
          else if (i == 18)
            foreach (string rep in values[i].Split(encodingChars[REPETITION_SEPERATOR])) enteredByPersonList.Add(new XCN_DataType(rep, encodingChars, false));
          else if (i == 19)
            foreach (string rep in values[i].Split(encodingChars[REPETITION_SEPERATOR])) enteredByPhoneNumberList.Add(new XTN_DataType(rep, encodingChars, false));
          else if (i == 20)
            enteredByLocation = new PL_DataType(values[i], encodingChars, false);
          else if (i == 21)
            parentPlacerAppointmentId = new EI_DataType(values[i], encodingChars, false);
          else if (i == 22)
            parentFillerAppointmentId = new EI_DataType(values[i], encodingChars, false);
          else if (i == 23)
            foreach (string rep in values[i].Split(encodingChars[REPETITION_SEPERATOR])) placerOrderNumberList.Add(new EI_DataType(rep, encodingChars, false));
          else if (i == 24)
            foreach (string rep in values[i].Split(encodingChars[REPETITION_SEPERATOR])) fillerOrderNumberList.Add(new EI_DataType(rep, encodingChars, false));
        }
      }
      // The lists become arrays after the loop whether or not their field appeared. So every
      // repeatable property ends as an array, empty for a blank or missing field, and any earlier
      // array is replaced.
      requestedStartDateTimeRange = requestedStartDateTimeRangeList.ToArray();
      placerContactPerson = placerContactPersonList.ToArray();
      placerContactPhoneNumber = placerContactPhoneNumberList.ToArray();
      placerContactAddress = placerContactAddressList.ToArray();
      enteredByPerson = enteredByPersonList.ToArray();
      enteredByPhoneNumber = enteredByPhoneNumberList.ToArray();
      placerOrderNumber = placerOrderNumberList.ToArray();
      fillerOrderNumber = fillerOrderNumberList.ToArray();
    }
    
    /// <summary>
    /// Rebuilds the segment text from the properties, using the separator and encoding characters
    /// passed in rather than those the segment was parsed with.
    /// </summary>
    protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
    {
      // builder holds the finished text. internalBuilder collects either one field's text or the
      // separators of empty fields that are not yet written.
      StringBuilder builder = new StringBuilder();
      StringBuilder internalBuilder = new StringBuilder();
      char fieldSep = fieldSeperator;
      // The header ends with a separator, which serves as the first field's leading separator.
      // Every later field writes its own separator before its value.
      builder.Append("ARQ" + fieldSep);
      // The first field has no else branch: when it is null it adds nothing, and the separator in
      // the header still stands for it.
      if (placerAppointmentId != null)
      {
        internalBuilder.Append(placerAppointmentId.ToString(encodingChars, false));
        builder.Append(internalBuilder);
        internalBuilder = new StringBuilder();
      }
      // Pattern for each set scalar field: the held separators, one more separator and the value
      // go to builder together, then internalBuilder is emptied.
      if (fillerAppointmentId != null)
      {
        internalBuilder.Append(fieldSep);
        internalBuilder.Append(fillerAppointmentId.ToString(encodingChars, false));
        builder.Append(internalBuilder);
        internalBuilder = new StringBuilder();
      }
      else
      {
        // When the field is null, only a separator is added to internalBuilder and left there; it
        // reaches builder only if a later field flushes it. For example, with only
        // placerAppointmentId = A and appointmentType = T set, six separators wait here through
        // appointmentReason. appointmentType then writes them plus its own, giving ARQ|A|||||||T.
        internalBuilder.Append(fieldSep);
      }
      if (occurrenceNumber != null)
      {
        internalBuilder.Append(fieldSep);
        internalBuilder.Append(occurrenceNumber.ToString(encodingChars, false));
        builder.Append(internalBuilder);
        internalBuilder = new StringBuilder();
      }
      else
      {
        internalBuilder.Append(fieldSep);
      }
      if (placerGroupNumber != null)
      {
        internalBuilder.Append(fieldSep);
        internalBuilder.Append(placerGroupNumber.ToString(encodingChars, false));
        builder.Append(internalBuilder);
        internalBuilder = new StringBuilder();
      }
      else
      {
        internalBuilder.Append(fieldSep);
      }
      if (scheduleId != null)
      {
        internalBuilder.Append(fieldSep);
        internalBuilder.Append(scheduleId.ToString(encodingChars, false));
        builder.Append(internalBuilder);
        internalBuilder = new StringBuilder();
      }
      else
      {
        internalBuilder.Append(fieldSep);
      }
      if (requestEventReason != null)
      {
        internalBuilder.Append(fieldSep);
        internalBuilder.Append(requestEventReason.ToString(encodingChars, false));
        builder.Append(internalBuilder);
        internalBuilder = new StringBuilder();
      }
      else
      {
        internalBuilder.Append(fieldSep);
      }
      if (appointmentReason != null)
      {
        internalBuilder.Append(fieldSep);
        internalBuilder.Append(appointmentReason.ToString(encodingChars, false));
        builder.Append(internalBuilder);
        internalBuilder = new StringBuilder();
      }
      else
      {
        internalBuilder.Append(fieldSep);
      }
      if (appointmentType != null)
      {
        internalBuilder.Append(fieldSep);
        internalBuilder.Append(appointmentType.ToString(encodingChars, false));
        builder.Append(internalBuilder);
        internalBuilder = new StringBuilder();
      }
      else
      {
        internalBuilder.Append(fieldSep);
      }
      if (appointmentDuration != null)
      {
        internalBuilder.Append(fieldSep);
        internalBuilder.Append(appointmentDuration.ToString(encodingChars, false));
        builder.Append(internalBuilder);
        internalBuilder = new StringBuilder();
      }
      else
      {
        internalBuilder.Append(fieldSep);
      }
      if (appointmentDurationUnits != null)
      {
        internalBuilder.Append(fieldSep);
        internalBuilder.Append(appointmentDurationUnits.ToString(encodingChars, false));
        builder.Append(internalBuilder);
        internalBuilder = new StringBuilder();
      }
      else
      {
        internalBuilder.Append(fieldSep);
      }
      // Repeatable fields are checked with LINQ Count(), so null and a zero-length array both take
      // the else branch and count as empty.
      if (requestedStartDateTimeRange != null && requestedStartDateTimeRange.Count() != 0)
      {
        // The held separators and this field's own separator are flushed first and internalBuilder
        // is emptied, so the loop below starts from zero length.
        internalBuilder.Append(fieldSep);
        builder.Append(internalBuilder);
        internalBuilder = new StringBuilder();
        foreach (DR_DataType entity in requestedStartDateTimeRange)
        {
          // A repetition separator is added only once internalBuilder holds text, so it goes
          // between entries and never before the first. Entries rendering A and B give A, the
          // repetition character, then B.
          if (internalBuilder.Length != 0)
            internalBuilder.Append(encodingChars[REPETITION_SEPERATOR]);
          internalBuilder.Append(entity.ToString(encodingChars, false));
        }
        // All repetitions are written at once, and internalBuilder is cleared for the next field.
        builder.Append(internalBuilder);
        internalBuilder = new StringBuilder();
      }
      else
      {
        // An empty list leaves one held-back separator in internalBuilder, just like an unset
        // scalar field.
        internalBuilder.Append(fieldSep);
      }
      if (priorityArq != null)
      {
        internalBuilder.Append(fieldSep);
        internalBuilder.Append(priorityArq.ToString(encodingChars, false));
        builder.Append(internalBuilder);
        internalBuilder = new StringBuilder();
      }
      else
      {
        internalBuilder.Append(fieldSep);
      }
      if (repeatingInterval != null)
      {
        internalBuilder.Append(fieldSep);
        internalBuilder.Append(repeatingInterval.ToString(encodingChars, false));
        builder.Append(internalBuilder);
        internalBuilder = new StringBuilder();
      }
      else
      {
        internalBuilder.Append(fieldSep);
      }
      if (repeatingIntervalDuration != null)
      {
        internalBuilder.Append(fieldSep);
        internalBuilder.Append(repeatingIntervalDuration.ToString(encodingChars, false));
        builder.Append(internalBuilder);
        internalBuilder = new StringBuilder();
      }
      else
      {
        internalBuilder.Append(fieldSep);
      }
      if (placerContactPerson != null && placerContactPerson.Count() != 0)
      {
        internalBuilder.Append(fieldSep);
        builder.Append(internalBuilder);
        internalBuilder = new StringBuilder();
        foreach (XCN_DataType entity in placerContactPerson)
        {
          if (internalBuilder.Length != 0)
            internalBuilder.Append(encodingChars[REPETITION_SEPERATOR]);
          internalBuilder.Append(entity.ToString(encodingChars, false));
        }
        builder.Append(internalBuilder);
        internalBuilder = new StringBuilder();
      }
      else
      {
        internalBuilder.Append(fieldSep);
        builder.Append(internalBuilder);
        internalBuilder = new StringBuilder();
      }
      // Placer contact phone numbers are joined the same way. When the array is empty, its
      // separator is held back rather than written.
      if (placerContactPhoneNumber != null && placerContactPhoneNumber.Count() != 0)
      {
        internalBuilder.Append(fieldSep);
        builder.Append(internalBuilder);
        internalBuilder = new StringBuilder();
        foreach (XTN_DataType entity in placerContactPhoneNumber)
        {
          if (internalBuilder.Length != 0)
            internalBuilder.Append(encodingChars[REPETITION_SEPERATOR]);
          internalBuilder.Append(entity.ToString(encodingChars, false));
        }
        builder.Append(internalBuilder);
        internalBuilder = new StringBuilder();
      }
      else
      {
        internalBuilder.Append(fieldSep);
      }
      // Addresses follow the same join, with the repetition character between XAD entries.
      if (placerContactAddress != null && placerContactAddress.Count() != 0)
      {
        internalBuilder.Append(fieldSep);
        builder.Append(internalBuilder);
        internalBuilder = new StringBuilder();
        foreach (XAD_DataType entity in placerContactAddress)
        {
          if (internalBuilder.Length != 0)
            internalBuilder.Append(encodingChars[REPETITION_SEPERATOR]);
          internalBuilder.Append(entity.ToString(encodingChars, false));
        }
        builder.Append(internalBuilder);
        internalBuilder = new StringBuilder();
      }
      else
      {
        internalBuilder.Append(fieldSep);
      }
      if (placerContactLocation != null)
      {
        internalBuilder.Append(fieldSep);
        internalBuilder.Append(placerContactLocation.ToString(encodingChars, false));
        builder.Append(internalBuilder);
        internalBuilder = new StringBuilder();
      }
      else
      {
        internalBuilder.Append(fieldSep);
      }
      if (enteredByPerson != null && enteredByPerson.Count() != 0)
      {
        internalBuilder.Append(fieldSep);
        builder.Append(internalBuilder);
        internalBuilder = new StringBuilder();
        foreach (XCN_DataType entity in enteredByPerson)
        {
          if (internalBuilder.Length != 0)
            internalBuilder.Append(encodingChars[REPETITION_SEPERATOR]);
          internalBuilder.Append(entity.ToString(encodingChars, false));
        }
        builder.Append(internalBuilder);
        internalBuilder = new StringBuilder();
      }
      else
      {
        internalBuilder.Append(fieldSep);
        builder.Append(internalBuilder);
        internalBuilder = new StringBuilder();
      }
      // Entered-by phone numbers repeat the join pattern. An empty array leaves only a held
      // separator.
      if (enteredByPhoneNumber != null && enteredByPhoneNumber.Count() != 0)
      {
        internalBuilder.Append(fieldSep);
        builder.Append(internalBuilder);
        internalBuilder = new StringBuilder();
        foreach (XTN_DataType entity in enteredByPhoneNumber)
        {
          if (internalBuilder.Length != 0)
            internalBuilder.Append(encodingChars[REPETITION_SEPERATOR]);
          internalBuilder.Append(entity.ToString(encodingChars, false));
        }
        builder.Append(internalBuilder);
        internalBuilder = new StringBuilder();
      }
      else
      {
        internalBuilder.Append(fieldSep);
      }
      if (enteredByLocation != null)
      {
        internalBuilder.Append(fieldSep);
        internalBuilder.Append(enteredByLocation.ToString(encodingChars, false));
        builder.Append(internalBuilder);
        internalBuilder = new StringBuilder();
      }
      else
      {
        internalBuilder.Append(fieldSep);
      }
      // The parent identifiers are scalar EI fields, written or held back like the other
      // single-valued fields.
      if (parentPlacerAppointmentId != null)
      {
        internalBuilder.Append(fieldSep);
        internalBuilder.Append(parentPlacerAppointmentId.ToString(encodingChars, false));
        builder.Append(internalBuilder);
        internalBuilder = new StringBuilder();
      }
      else
      {
        internalBuilder.Append(fieldSep);
      }
      if (parentFillerAppointmentId != null)
      {
        internalBuilder.Append(fieldSep);
        internalBuilder.Append(parentFillerAppointmentId.ToString(encodingChars, false));
        builder.Append(internalBuilder);
        internalBuilder = new StringBuilder();
      }
      else
      {
        internalBuilder.Append(fieldSep);
      }
      // The two order-number lists close the segment and use the same repetition join.
      if (placerOrderNumber != null && placerOrderNumber.Count() != 0)
      {
        internalBuilder.Append(fieldSep);
        builder.Append(internalBuilder);
        internalBuilder = new StringBuilder();
        foreach (EI_DataType entity in placerOrderNumber)
        {
          if (internalBuilder.Length != 0)
            internalBuilder.Append(encodingChars[REPETITION_SEPERATOR]);
          internalBuilder.Append(entity.ToString(encodingChars, false));
        }
        builder.Append(internalBuilder);
        internalBuilder = new StringBuilder();
      }
      else
      {
        internalBuilder.Append(fieldSep);
      }
      // Last field. When it is empty, its separator stays in internalBuilder.
      if (fillerOrderNumber != null && fillerOrderNumber.Count() != 0)
      {
        internalBuilder.Append(fieldSep);
        builder.Append(internalBuilder);
        internalBuilder = new StringBuilder();
        foreach (EI_DataType entity in fillerOrderNumber)
        {
          if (internalBuilder.Length != 0)
            internalBuilder.Append(encodingChars[REPETITION_SEPERATOR]);
          internalBuilder.Append(entity.ToString(encodingChars, false));
        }
        builder.Append(internalBuilder);
        internalBuilder = new StringBuilder();
      }
      else
      {
        internalBuilder.Append(fieldSep);
      }
      // Only builder is returned. Separators still held in internalBuilder at this point, from
      // trailing empty fields, are dropped rather than written.
      return builder.ToString();
    }
  }
}
