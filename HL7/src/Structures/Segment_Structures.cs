/*
 * Each class here turns a contiguous run of HL7 segment strings into typed segment objects, and
 * writes them back out as text. The constructors pass the strings and delimiters to
 * StructureParser from the Structure base, and each class overrides Parser. Parser moves one index
 * through the array and reads the first three characters of each string as the segment ID. It
 * fills single optional members with an if and repeating members with a while, in a fixed order; a
 * segment that arrives out of that order ends its stage and is left unread. One patient class
 * collects the strings that a nested structure's Contains accepts and passes them to that
 * structure's constructor. StructureToString writes the members back in parse order, putting a
 * carriage return before each segment.
 */
namespace HL7.Structures
{

/// <summary>
/// Observation group: an optional OBX, then any number of PRT segments, then any number of NTE
/// segments, read in that order.
/// </summary>
public class RSP_K31_RESPONSE_ORDER_OBSERVATION_Structure : Structure
{
  /// <summary>
  /// Null when the first string is not an OBX, or when the object came from the parameterless
  /// constructor.
  /// </summary>
  public global::HL7.Segments.OBX_Segment results
  {
    get { return results_ ; }
    set { results_ = value ; }
  }
  global::HL7.Segments.OBX_Segment results_ ;

  /// <summary>
  /// After Parser this is never null: it is an empty array when no PRT follows. The parameterless
  /// constructor leaves it null, which is why StructureToString checks for null.
  /// </summary>
  public global::HL7.Segments.PRT_Segment[] participationForObservation
  {
    get { return participationForObservation_ ; }
    set { participationForObservation_ = value ; }
  }
  global::HL7.Segments.PRT_Segment[] participationForObservation_ ;

  public global::HL7.Segments.NTE_Segment[] notesAndCommentsForObx
  {
    get { return notesAndCommentsForObx_ ; }
    set { notesAndCommentsForObx_ = value ; }
  }
  global::HL7.Segments.NTE_Segment[] notesAndCommentsForObx_ ;

  /// <summary>
  /// Leaves every member null, so a caller can set properties one by one and then serialize;
  /// StructureToString returns an empty string if nothing is set.
  /// </summary>
  public RSP_K31_RESPONSE_ORDER_OBSERVATION_Structure ( )
  {
  }

  /// <summary>
  /// Uses the standard HL7 default delimiters: '|' for fields, and ^ ~ \ &amp; for component,
  /// repetition, escape and subcomponent. Use this only when the message declares those defaults.
  /// </summary>
  public RSP_K31_RESPONSE_ORDER_OBSERVATION_Structure(
        string[] segments )
  {
    StructureParser(
        segments ,
        '|' ,
        new char[] { '^' , '~' , '\\' , '&' }
        ) ;
  }

  /// <summary>
  /// Caller-supplied delimiters are passed unchanged to every segment constructor that Parser
  /// calls.
  /// </summary>
  public RSP_K31_RESPONSE_ORDER_OBSERVATION_Structure(
        string[] segments ,
        char fieldSeperator ,
        char[] encodingChars
        )
  {
    StructureParser(
        segments ,
        fieldSeperator ,
        encodingChars
        ) ;
  }

  /// <summary>
  /// Reads the three stages in sequence and never goes back. Example: for
  /// ["OBX|..","PRT|..","NTE|..","PRT|.."] it keeps one PRT and one NTE and leaves the last PRT
  /// unread, because no stage after NTE accepts PRT.
  /// </summary>
  protected override void Parser(
        string[] segments ,
        char fieldSeperator ,
        char[] encodingChars
        )
  {
    // The only cursor. Every segment that is consumed advances it by exactly one, and all stages
    // share it.
    int index = 0 ;

    // The ID is the first three characters whatever the field separator is. An empty array throws
    // IndexOutOfRangeException, and a first string shorter than three characters throws
    // ArgumentOutOfRangeException.
    string strSegId = segments[index].Substring(0,3) ;

    // Repeats are gathered in lists and turned into arrays only at the end.
    System.Collections.Generic.List<global::HL7.Segments.PRT_Segment>
        participationForObservationList = 
        new System.Collections.Generic.List<
            global::HL7.Segments.PRT_Segment>() ;

    System.Collections.Generic.List<global::HL7.Segments.NTE_Segment>
        notesAndCommentsForObxList = 
        new System.Collections.Generic.List<
            global::HL7.Segments.NTE_Segment>() ;

    // OBX is optional. If the first string is not OBX, results stays null and the PRT check runs
    // on that same string, so ["NTE|.."] gives a null OBX, no PRT and one NTE.
    if ( strSegId == "OBX" )
    {
      results =
          new global::HL7.Segments.OBX_Segment(
              segments[index++] , 
              fieldSeperator ,
              encodingChars ) ;

      // Past the end of the array the ID becomes "", which matches no later check. This sentinel
      // is what keeps every later stage from indexing beyond the array.
      if ( index < segments.Length )
      {
        strSegId = segments[index].Substring(0,3) ;
      }
      else
      {
        strSegId = "" ;
      }
    }

    // Consumes consecutive PRT strings; the first string with another ID ends the loop and is left
    // at index for the NTE stage.
    while ( strSegId == "PRT" )
    {
      participationForObservationList.Add(
          new global::HL7.Segments.PRT_Segment(
              segments[index++] , 
              fieldSeperator ,
              encodingChars )
          ) ;

      if ( index < segments.Length )
      {
        strSegId = segments[index].Substring(0,3) ;
      }
      else
      {
        strSegId = "" ;
      }
    }

    while ( strSegId == "NTE" )
    {
      notesAndCommentsForObxList.Add(
          new global::HL7.Segments.NTE_Segment(
              segments[index++] , 
              fieldSeperator ,
              encodingChars )
          ) ;

      if ( index < segments.Length )
      {
        strSegId = segments[index].Substring(0,3) ;
      }
      else
      {
        strSegId = "" ;
      }
    }

    // Converted after all loops, so both properties hold arrays, possibly empty, even when no
    // segment of that kind was seen.
    participationForObservation =
        participationForObservationList.ToArray() ;
    notesAndCommentsForObx =
        notesAndCommentsForObxList.ToArray() ;
  }

  /// <summary>
  /// True for any ID this group can hold, so a parent can collect this group's run by testing each
  /// ID in turn.
  /// </summary>
  public static bool Contains(
        string str
        )
  {
    if ( str == "OBX" ) {
      return true ;
    }

    if ( str == "PRT" ) {
      return true ;
    }

    if ( str == "NTE" ) {
      return true ;
    }

    return false ;
  }

  /// <summary>
  /// Only OBX marks the start, although Parser also accepts a run that begins with PRT or NTE.
  /// </summary>
  public static bool StartOfStructure(
        string str
        )
  {
    if ( str == "OBX" ) {
      return true ;
    }

    return false ;
  }

  /// <summary>
  /// Rebuilds the text in parse order, so a parsed instance writes its consumed segments back in
  /// their original order.
  /// </summary>
  protected override string StructureToString(
        char fieldSeperator ,
        char[] encodingChars
        )
  {
    System.Text.StringBuilder retVal = new System.Text.StringBuilder() ;

    System.Text.StringBuilder sb = new System.Text.StringBuilder() ;

    // Character 13 is the carriage return that separates HL7 segments. It is written before each
    // segment, so the result starts with a CR and has none at the end: OBX plus two NTE gives
    // "\rOBX…\rNTE…\rNTE…".
    char cr = System.Convert.ToChar( 13 ) ;

    // Each member is optional, so a partly filled instance serializes without null errors.
    if ( results != null )
    {
      retVal.Append(
          cr + results.ToString(
              fieldSeperator , encodingChars )
              ) ;
    }

    // A null or empty array writes nothing; the Count check skips the loop and the append.
    if ( participationForObservation != null
        && System.Linq.Enumerable.Count(
            participationForObservation
            )
            != 0 )
    {
      foreach (
          global::HL7.Segments.PRT_Segment PRT in
          participationForObservation )
      {
        sb.Append(cr) ;
        sb.Append(
            PRT.ToString(
                fieldSeperator , encodingChars ) ) ;
      }

      retVal.Append(sb) ;
      // The builder is replaced after its text is copied. Without this, the NTE loop would add to
      // the same builder, and retVal.Append(sb) would write the PRT segments a second time.
      sb = new System.Text.StringBuilder() ;
    }

    if ( notesAndCommentsForObx != null
        && System.Linq.Enumerable.Count(
            notesAndCommentsForObx
            )
            != 0 )
    {
      foreach (
          global::HL7.Segments.NTE_Segment NTE in
          notesAndCommentsForObx )
      {
        sb.Append(cr) ;
        sb.Append(
            NTE.ToString(
                fieldSeperator ,
                encodingChars ) ) ;
      }

      retVal.Append(sb) ;
      sb = new System.Text.StringBuilder() ;
    }

    return retVal.ToString() ;
  }
}

/// <summary>
/// Query response group: optional PID, optional PD1, repeating ARV, repeating NK1, then an optional
/// QRI, read in that order.
/// </summary>
public class RSP_K21_QUERY_RESPONSE_Structure : Structure
{
  public global::HL7.Segments.PID_Segment patientIdentification
  {
    get { return patientIdentification_ ; }
    set { patientIdentification_ = value ; }
  }
  global::HL7.Segments.PID_Segment patientIdentification_ ;

  public global::HL7.Segments.PD1_Segment additionalDemographics
  {
    get { return additionalDemographics_ ; }
    set { additionalDemographics_ = value ; }
  }
  global::HL7.Segments.PD1_Segment additionalDemographics_ ;

  public global::HL7.Segments.ARV_Segment[] accessRestrictions
  {
    get { return accessRestrictions_ ; }
    set { accessRestrictions_ = value ; }
  }
  global::HL7.Segments.ARV_Segment[] accessRestrictions_ ;

  public global::HL7.Segments.NK1_Segment[] nextOfKin
  {
    get { return nextOfKin_ ; }
    set { nextOfKin_ = value ; }
  }
  global::HL7.Segments.NK1_Segment[] nextOfKin_ ;

  /// <summary>
  /// Single QRI, the last stage Parser reads; a second QRI, or anything after it, is left unread.
  /// </summary>
  public global::HL7.Segments.QRI_Segment queryResponseInstances
  {
    get { return queryResponseInstances_ ; }
    set { queryResponseInstances_ = value ; }
  }
  global::HL7.Segments.QRI_Segment queryResponseInstances_ ;

  public RSP_K21_QUERY_RESPONSE_Structure ( )
  {
  }

  public RSP_K21_QUERY_RESPONSE_Structure(
        string[] segments )
  {
    StructureParser(
        segments ,
        '|' ,
        new char[] { '^' , '~' , '\\' , '&' }
        ) ;
  }

  /// <summary>
  /// Caller-supplied delimiters are passed unchanged to each segment constructor.
  /// </summary>
  public RSP_K21_QUERY_RESPONSE_Structure(
        string[] segments ,
        char fieldSeperator ,
        char[] encodingChars
        )
  {
    StructureParser(
        segments ,
        fieldSeperator ,
        encodingChars
        ) ;
  }

  /// <summary>
  /// Runs five stages in fixed order with one shared index, using "" as the end-of-array sentinel.
  /// For ["PID|..","NK1|..","NK1|..","QRI|.."] it sets PID and QRI, gives no PD1, an empty ARV
  /// array and two NK1 entries.
  /// </summary>
  protected override void Parser(
        string[] segments ,
        char fieldSeperator ,
        char[] encodingChars
        )
  {
    int index = 0 ;

    // Throws if the array is empty or the first string has fewer than three characters.
    string strSegId = segments[index].Substring(0,3) ;

    System.Collections.Generic.List<global::HL7.Segments.ARV_Segment>
        accessRestrictionsList = 
        new System.Collections.Generic.List<
            global::HL7.Segments.ARV_Segment>() ;

    System.Collections.Generic.List<global::HL7.Segments.NK1_Segment>
        nextOfKinList = 
        new System.Collections.Generic.List<
            global::HL7.Segments.NK1_Segment>() ;

    // If the first string is not PID, the member stays null and the same string is tested as PD1.
    if ( strSegId == "PID" )
    {
      patientIdentification =
          new global::HL7.Segments.PID_Segment(
              segments[index++] , 
              fieldSeperator ,
              encodingChars ) ;

      if ( index < segments.Length )
      {
        strSegId = segments[index].Substring(0,3) ;
      }
      else
      {
        strSegId = "" ;
      }
    }

    // PD1 is checked whether or not a PID was read, so a run that begins with PD1 is still parsed.
    if ( strSegId == "PD1" )
    {
      additionalDemographics =
          new global::HL7.Segments.PD1_Segment(
              segments[index++] , 
              fieldSeperator ,
              encodingChars ) ;

      if ( index < segments.Length )
      {
        strSegId = segments[index].Substring(0,3) ;
      }
      else
      {
        strSegId = "" ;
      }
    }

    // Consecutive ARV strings only; an ARV that appears after the NK1 stage is not read.
    while ( strSegId == "ARV" )
    {
      accessRestrictionsList.Add(
          new global::HL7.Segments.ARV_Segment(
              segments[index++] , 
              fieldSeperator ,
              encodingChars )
          ) ;

      if ( index < segments.Length )
      {
        strSegId = segments[index].Substring(0,3) ;
      }
      else
      {
        strSegId = "" ;
      }
    }

    // Consecutive NK1 strings; the loop ends at the first other ID, which then goes to the QRI
    // check.
    while ( strSegId == "NK1" )
    {
      nextOfKinList.Add(
          new global::HL7.Segments.NK1_Segment(
              segments[index++] , 
              fieldSeperator ,
              encodingChars )
          ) ;

      if ( index < segments.Length )
      {
        strSegId = segments[index].Substring(0,3) ;
      }
      else
      {
        strSegId = "" ;
      }
    }

    // QRI is read at most once. Parser does not report strings left after this stage.
    if ( strSegId == "QRI" )
    {
      queryResponseInstances =
          new global::HL7.Segments.QRI_Segment(
              segments[index++] , 
              fieldSeperator ,
              encodingChars ) ;

      if ( index < segments.Length )
      {
        strSegId = segments[index].Substring(0,3) ;
      }
      else
      {
        strSegId = "" ;
      }
    }

    // Set after all stages so both arrays are non-null even when empty.
    accessRestrictions =
        accessRestrictionsList.ToArray() ;
    nextOfKin =
        nextOfKinList.ToArray() ;
  }

  /// <summary>
  /// Lists all five IDs this group may hold, for a parent that gathers this group's run.
  /// </summary>
  public static bool Contains(
        string str
        )
  {
    if ( str == "PID" ) {
      return true ;
    }

    if ( str == "PD1" ) {
      return true ;
    }

    if ( str == "ARV" ) {
      return true ;
    }

    if ( str == "NK1" ) {
      return true ;
    }

    if ( str == "QRI" ) {
      return true ;
    }

    return false ;
  }

  /// <summary>
  /// Only PID marks the start of this group.
  /// </summary>
  public static bool StartOfStructure(
        string str
        )
  {
    if ( str == "PID" ) {
      return true ;
    }

    return false ;
  }

  /// <summary>
  /// Writes PID, PD1, ARV, NK1 and QRI in parse order, with a CR before each segment and none at
  /// the end.
  /// </summary>
  protected override string StructureToString(
        char fieldSeperator ,
        char[] encodingChars
        )
  {
    System.Text.StringBuilder retVal = new System.Text.StringBuilder() ;

    System.Text.StringBuilder sb = new System.Text.StringBuilder() ;

    char cr = System.Convert.ToChar( 13 ) ;

    if ( patientIdentification != null )
    {
      retVal.Append(
          cr + patientIdentification.ToString(
              fieldSeperator , encodingChars )
              ) ;
    }

    if ( additionalDemographics != null )
    {
      retVal.Append(
          cr + additionalDemographics.ToString(
              fieldSeperator , encodingChars )
              ) ;
    }

    if ( accessRestrictions != null
        && System.Linq.Enumerable.Count(
            accessRestrictions
            )
            != 0 )
    {
      foreach ( global::HL7.Segments.ARV_Segment ARV in accessRestrictions )
      {
        sb.Append(cr) ;
        sb.Append(
            ARV.ToString(
                fieldSeperator , encodingChars ) ) ;
      }

      retVal.Append(sb) ;
      // Replaced so the NK1 loop starts with an empty builder; otherwise the ARV text would be
      // appended twice.
      sb = new System.Text.StringBuilder() ;
    }

    if ( nextOfKin != null
        && System.Linq.Enumerable.Count(
            nextOfKin
            )
            != 0 )
    {
      foreach ( global::HL7.Segments.NK1_Segment NK1 in nextOfKin )
      {
        sb.Append(cr) ;
        sb.Append(
            NK1.ToString(
                fieldSeperator ,
                encodingChars ) ) ;
      }

      retVal.Append(sb) ;
      sb = new System.Text.StringBuilder() ;
    }

    if ( queryResponseInstances != null )
    {
      retVal.Append(
          cr + queryResponseInstances.ToString(
              fieldSeperator , encodingChars )
              ) ;
    }

    return retVal.ToString() ;
  }
}

/// <summary>
/// Authorization group: an optional AUT followed by an optional CTD, each at most once, so no lists
/// are needed.
/// </summary>
public class RPA_I08_PROCEDURE_AUTHORIZATION_Structure : Structure
{
  public global::HL7.Segments.AUT_Segment authorizationInformation
  {
    get { return authorizationInformation_ ; }
    set { authorizationInformation_ = value ; }
  }
  global::HL7.Segments.AUT_Segment authorizationInformation_ ;

  public global::HL7.Segments.CTD_Segment contactData
  {
    get { return contactData_ ; }
    set { contactData_ = value ; }
  }
  global::HL7.Segments.CTD_Segment contactData_ ;

  public RPA_I08_PROCEDURE_AUTHORIZATION_Structure ( )
  {
  }

  public RPA_I08_PROCEDURE_AUTHORIZATION_Structure(
        string[] segments )
  {
    StructureParser(
        segments ,
        '|' ,
        new char[] { '^' , '~' , '\\' , '&' }
        ) ;
  }

  public RPA_I08_PROCEDURE_AUTHORIZATION_Structure(
        string[] segments ,
        char fieldSeperator ,
        char[] encodingChars
        )
  {
    StructureParser(
        segments ,
        fieldSeperator ,
        encodingChars
        ) ;
  }

  /// <summary>
  /// Reads at most two strings. Everything after the CTD stage, including a second AUT or CTD, is
  /// left unread.
  /// </summary>
  protected override void Parser(
        string[] segments ,
        char fieldSeperator ,
        char[] encodingChars
        )
  {
    int index = 0 ;

    // Throws if the array is empty or the first string has fewer than three characters.
    string strSegId = segments[index].Substring(0,3) ;

    if ( strSegId == "AUT" )
    {
      authorizationInformation =
          new global::HL7.Segments.AUT_Segment(
              segments[index++] , 
              fieldSeperator ,
              encodingChars ) ;

      if ( index < segments.Length )
      {
        strSegId = segments[index].Substring(0,3) ;
      }
      else
      {
        strSegId = "" ;
      }
    }

    // CTD is accepted even when the run did not begin with AUT.
    if ( strSegId == "CTD" )
    {
      contactData =
          new global::HL7.Segments.CTD_Segment(
              segments[index++] , 
              fieldSeperator ,
              encodingChars ) ;

      if ( index < segments.Length )
      {
        strSegId = segments[index].Substring(0,3) ;
      }
      else
      {
        strSegId = "" ;
      }
    }
  }

  /// <summary>
  /// True only for AUT and CTD.
  /// </summary>
  public static bool Contains(
        string str
        )
  {
    if ( str == "AUT" ) {
      return true ;
    }

    if ( str == "CTD" ) {
      return true ;
    }

    return false ;
  }

  /// <summary>
  /// Only AUT marks the start of this group.
  /// </summary>
  public static bool StartOfStructure(
        string str
        )
  {
    if ( str == "AUT" ) {
      return true ;
    }

    return false ;
  }

  /// <summary>
  /// Writes AUT and then CTD, each preceded by a CR; missing members are skipped, so an empty
  /// instance gives "".
  /// </summary>
  protected override string StructureToString(
        char fieldSeperator ,
        char[] encodingChars
        )
  {
    System.Text.StringBuilder retVal = new System.Text.StringBuilder() ;

    System.Text.StringBuilder sb = new System.Text.StringBuilder() ;

    char cr = System.Convert.ToChar( 13 ) ;

    if ( authorizationInformation != null )
    {
      retVal.Append(
          cr + authorizationInformation.ToString(
              fieldSeperator , encodingChars )
              ) ;
    }

    if ( contactData != null )
    {
      retVal.Append(
          cr + contactData.ToString(
              fieldSeperator , encodingChars )
              ) ;
    }

    return retVal.ToString() ;
  }
}

/// <summary>
/// Patient group that mixes plain segments with two nested structures. Order: PID, an
/// additional-demographics group, repeating NTE, repeating AL1, then a patient-visit group.
/// </summary>
public class RDS_O13_PATIENT_Structure : Structure
{
  public global::HL7.Segments.PID_Segment patientIdentification
  {
    get { return patientIdentification_ ; }
    set { patientIdentification_ = value ; }
  }
  global::HL7.Segments.PID_Segment patientIdentification_ ;

  public global::HL7.Segments.NTE_Segment[] notesAndCommentsForPid
  {
    get { return notesAndCommentsForPid_ ; }
    set { notesAndCommentsForPid_ = value ; }
  }
  global::HL7.Segments.NTE_Segment[] notesAndCommentsForPid_ ;

  public global::HL7.Segments.AL1_Segment[] allergyInformation
  {
    get { return allergyInformation_ ; }
    set { allergyInformation_ = value ; }
  }
  global::HL7.Segments.AL1_Segment[] allergyInformation_ ;

  /// <summary>
  /// Built from its own slice of the input, not from single segment strings; null when no string in
  /// that position passes its Contains.
  /// </summary>
  public RDS_O13_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure
      additionalDemographics
  {
    get { return additionalDemographics_ ; }
    set { additionalDemographics_ = value ; }
  }
  RDS_O13_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure
      additionalDemographics_ ;

  /// <summary>
  /// Nested visit structure, built from the strings that its Contains accepts after the AL1 stage.
  /// </summary>
  public RDS_O13_PATIENT_PATIENT_VISIT_Structure patientVisit
  {
    get { return patientVisit_ ; }
    set { patientVisit_ = value ; }
  }
  RDS_O13_PATIENT_PATIENT_VISIT_Structure
      patientVisit_ ;

  public RDS_O13_PATIENT_Structure ( )
  {
  }

  public RDS_O13_PATIENT_Structure(
        string[] segments )
  {
    StructureParser(
        segments ,
        '|' ,
        new char[] { '^' , '~' , '\\' , '&' }
        ) ;
  }

  public RDS_O13_PATIENT_Structure(
        string[] segments ,
        char fieldSeperator ,
        char[] encodingChars
        )
  {
    StructureParser(
        segments ,
        fieldSeperator ,
        encodingChars
        ) ;
  }

  /// <summary>
  /// One index runs through every stage. For nested groups the raw strings are gathered and handed
  /// on, not parsed here, and the nested constructor gets the same delimiters.
  /// </summary>
  protected override void Parser(
        string[] segments ,
        char fieldSeperator ,
        char[] encodingChars
        )
  {
    int index = 0 ;

    // Throws if the array is empty or the first string is shorter than three characters.
    string strSegId = segments[index].Substring(0,3) ;

    System.Collections.Generic.List<global::HL7.Segments.NTE_Segment>
        notesAndCommentsForPidList = 
        new System.Collections.Generic.List<
            global::HL7.Segments.NTE_Segment>() ;

    System.Collections.Generic.List<global::HL7.Segments.AL1_Segment>
        allergyInformationList = 
        new System.Collections.Generic.List<
            global::HL7.Segments.AL1_Segment>() ;

    // If the first string is not PID, the member stays null and that same string is offered to the
    // nested demographics group.
    if ( strSegId == "PID" )
    {
      patientIdentification =
          new global::HL7.Segments.PID_Segment(
              segments[index++] , 
              fieldSeperator ,
              encodingChars ) ;

      if ( index < segments.Length )
      {
        strSegId = segments[index].Substring(0,3) ;
      }
      else
      {
        strSegId = "" ;
      }
    }

    // The nested structure's Contains decides whether the current ID belongs to it, so that
    // class's ID list sets how much input it takes.
    if ( RDS_O13_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure.Contains(
        strSegId ) )
    {
      System.Collections.Generic.List<string>
          RDS_O13_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure_Segments = 
          new System.Collections.Generic.List<string>() ;

      // Takes every consecutive string the nested Contains accepts, so the slice ends at the first
      // ID outside its set.
      while (
          RDS_O13_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure.Contains(
              strSegId ) )
      {
        RDS_O13_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure_Segments.Add(
            segments[index++] ) ;

        if ( index < segments.Length )
        {
          strSegId = segments[index].Substring(0,3) ;
        }
        else
        {
          // At the end of the array the sentinel is set and the loop is left at once, so index is
          // never used past the array.
          strSegId = "" ;
          break ;
        }
      }

      // The list holds at least one string, because the outer if already matched one, so the
      // nested parser's read of its first element has something to read.
      additionalDemographics =
          new RDS_O13_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure(
              RDS_O13_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure_Segments.
                  ToArray() ,
              fieldSeperator ,
              encodingChars ) ;
    }

    // NTE strings are taken only after the demographics group. An NTE that the nested Contains
    // accepts would already have gone into that group.
    while ( strSegId == "NTE" )
    {
      notesAndCommentsForPidList.Add(
          new global::HL7.Segments.NTE_Segment(
              segments[index++] , 
              fieldSeperator ,
              encodingChars )
          ) ;

      if ( index < segments.Length )
      {
        strSegId = segments[index].Substring(0,3) ;
      }
      else
      {
        strSegId = "" ;
      }
    }

    // Consecutive AL1 strings; the first other ID ends the loop and is offered to the visit group.
    while ( strSegId == "AL1" )
    {
      allergyInformationList.Add(
          new global::HL7.Segments.AL1_Segment(
              segments[index++] , 
              fieldSeperator ,
              encodingChars )
          ) ;

      if ( index < segments.Length )
      {
        strSegId = segments[index].Substring(0,3) ;
      }
      else
      {
        strSegId = "" ;
      }
    }

    // Gathered the same way as the demographics group. The visit group's Contains sets where its
    // slice ends, and nothing after it is read.
    if ( RDS_O13_PATIENT_PATIENT_VISIT_Structure.Contains( strSegId ) )
    {
      System.Collections.Generic.List<string>
          RDS_O13_PATIENT_PATIENT_VISIT_Structure_Segments = 
          new System.Collections.Generic.List<string>() ;

      while ( RDS_O13_PATIENT_PATIENT_VISIT_Structure.Contains( strSegId ) )
      {
        RDS_O13_PATIENT_PATIENT_VISIT_Structure_Segments.Add(
            segments[index++] ) ;

        if ( index < segments.Length )
        {
          strSegId = segments[index].Substring(0,3) ;
        }
        else
        {
          strSegId = "" ;
          break ;
        }
      }

      patientVisit =
          new RDS_O13_PATIENT_PATIENT_VISIT_Structure(
              RDS_O13_PATIENT_PATIENT_VISIT_Structure_Segments.ToArray() ,
              fieldSeperator ,
              encodingChars ) ;
    }

    // Set after all stages, so both arrays exist even when empty.
    notesAndCommentsForPid =
        notesAndCommentsForPidList.ToArray() ;
    allergyInformation =
        allergyInformationList.ToArray() ;
  }

  /// <summary>
  /// Includes the IDs of both nested groups, so a parent collecting this group's run also takes the
  /// segments of the nested demographics and visit groups.
  /// </summary>
  public static bool Contains(
        string str
        )
  {
    if ( str == "PID" ) {
      return true ;
    }

    if ( str == "NTE" ) {
      return true ;
    }

    if ( str == "AL1" ) {
      return true ;
    }

    if ( RDS_O13_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure.Contains(
        str ) ) {
      return true ;
    }

    if ( RDS_O13_PATIENT_PATIENT_VISIT_Structure.Contains(
        str ) ) {
      return true ;
    }

    return false ;
  }

  /// <summary>
  /// Only PID marks the start, although Parser accepts a run without one.
  /// </summary>
  public static bool StartOfStructure(
        string str
        )
  {
    if ( str == "PID" ) {
      return true ;
    }

    return false ;
  }

  /// <summary>
  /// Writes the members in parse order. Plain segments get a CR each; nested structures are
  /// appended as their ToString returns them.
  /// </summary>
  protected override string StructureToString(
        char fieldSeperator ,
        char[] encodingChars
        )
  {
    System.Text.StringBuilder retVal = new System.Text.StringBuilder() ;

    System.Text.StringBuilder sb = new System.Text.StringBuilder() ;

    char cr = System.Convert.ToChar( 13 ) ;

    if ( patientIdentification != null )
    {
      retVal.Append(
          cr + patientIdentification.ToString(
              fieldSeperator , encodingChars )
              ) ;
    }

    // No CR is added here: the nested structure's text is appended exactly as returned.
    if ( additionalDemographics != null )
    {
      retVal.Append(
          additionalDemographics.ToString(
              fieldSeperator , encodingChars )
              ) ;
    }

    if ( notesAndCommentsForPid != null
        && System.Linq.Enumerable.Count(
            notesAndCommentsForPid
            )
            != 0 )
    {
      foreach (
          global::HL7.Segments.NTE_Segment NTE in
          notesAndCommentsForPid )
      {
        sb.Append(cr) ;
        sb.Append(
            NTE.ToString(
                fieldSeperator ,
                encodingChars ) ) ;
      }

      retVal.Append(sb) ;
      // Replaced so the AL1 loop starts empty; otherwise the NTE text would be written again.
      sb = new System.Text.StringBuilder() ;
    }

    if ( allergyInformation != null
        && System.Linq.Enumerable.Count(
            allergyInformation
            )
            != 0 )
    {
      foreach ( global::HL7.Segments.AL1_Segment AL1 in allergyInformation )
      {
        sb.Append(cr) ;
        sb.Append(
            AL1.ToString(
                fieldSeperator , encodingChars ) ) ;
      }

      retVal.Append(sb) ;
      sb = new System.Text.StringBuilder() ;
    }

    // Appended last without a separator, matching the demographics case.
    if ( patientVisit != null )
    {
      retVal.Append(
          patientVisit.ToString(
              fieldSeperator , encodingChars )
              ) ;
    }

    return retVal.ToString() ;
  }
}

/// <summary>
/// Visit group: an optional PV1, an optional PV2, then repeating PRT, read in that order.
/// </summary>
public class RDE_O11_PATIENT_PATIENT_VISIT_Structure : Structure
{
  public global::HL7.Segments.PV1_Segment patientVisit
  {
    get { return patientVisit_ ; }
    set { patientVisit_ = value ; }
  }
  global::HL7.Segments.PV1_Segment patientVisit_ ;

  public global::HL7.Segments.PV2_Segment patientVisitAdditionalInfo
  {
    get { return patientVisitAdditionalInfo_ ; }
    set { patientVisitAdditionalInfo_ = value ; }
  }
  global::HL7.Segments.PV2_Segment patientVisitAdditionalInfo_ ;

  /// <summary>
  /// After Parser this is an empty array rather than null when no PRT follows; the parameterless
  /// constructor leaves it null.
  /// </summary>
  public global::HL7.Segments.PRT_Segment[] participationForPatientVisit
  {
    get { return participationForPatientVisit_ ; }
    set { participationForPatientVisit_ = value ; }
  }
  global::HL7.Segments.PRT_Segment[] participationForPatientVisit_ ;

  public RDE_O11_PATIENT_PATIENT_VISIT_Structure ( )
  {
  }

  public RDE_O11_PATIENT_PATIENT_VISIT_Structure(
        string[] segments )
  {
    StructureParser(
        segments ,
        '|' ,
        new char[] { '^' , '~' , '\\' , '&' }
        ) ;
  }

  /// <summary>
  /// Caller-supplied delimiters are passed unchanged to each segment constructor.
  /// </summary>
  public RDE_O11_PATIENT_PATIENT_VISIT_Structure(
        string[] segments ,
        char fieldSeperator ,
        char[] encodingChars
        )
  {
    StructureParser(
        segments ,
        fieldSeperator ,
        encodingChars
        ) ;
  }

  /// <summary>
  /// Three stages in fixed order sharing one index. For ["PV1|..","PRT|..","PRT|.."] it sets PV1,
  /// leaves PV2 null and keeps two PRT entries.
  /// </summary>
  protected override void Parser(
        string[] segments ,
        char fieldSeperator ,
        char[] encodingChars
        )
  {
    int index = 0 ;

    // Throws if the array is empty or the first string is shorter than three characters.
    string strSegId = segments[index].Substring(0,3) ;

    System.Collections.Generic.List<global::HL7.Segments.PRT_Segment>
        participationForPatientVisitList = 
        new System.Collections.Generic.List<
            global::HL7.Segments.PRT_Segment>() ;

    if ( strSegId == "PV1" )
    {
      patientVisit =
          new global::HL7.Segments.PV1_Segment(
              segments[index++] , 
              fieldSeperator ,
              encodingChars ) ;

      if ( index < segments.Length )
      {
        strSegId = segments[index].Substring(0,3) ;
      }
      else
      {
        strSegId = "" ;
      }
    }

    // PV2 is accepted even without a PV1 before it.
    if ( strSegId == "PV2" )
    {
      patientVisitAdditionalInfo =
          new global::HL7.Segments.PV2_Segment(
              segments[index++] , 
              fieldSeperator ,
              encodingChars ) ;

      if ( index < segments.Length )
      {
        strSegId = segments[index].Substring(0,3) ;
      }
      else
      {
        strSegId = "" ;
      }
    }

    // Consumes consecutive PRT strings. A PV1 or PV2 after them is not read, because no stage
    // loops back.
    while ( strSegId == "PRT" )
    {
      participationForPatientVisitList.Add(
          new global::HL7.Segments.PRT_Segment(
              segments[index++] , 
              fieldSeperator ,
              encodingChars )
          ) ;

      if ( index < segments.Length )
      {
        strSegId = segments[index].Substring(0,3) ;
      }
      else
      {
        strSegId = "" ;
      }
    }

    participationForPatientVisit =
        participationForPatientVisitList.ToArray() ;
  }

  /// <summary>
  /// PRT is included, so a parent gathering by Contains also pulls any PRT strings that directly
  /// follow the visit segments into this group.
  /// </summary>
  public static bool Contains(
        string str
        )
  {
    if ( str == "PV1" ) {
      return true ;
    }

    if ( str == "PV2" ) {
      return true ;
    }

    if ( str == "PRT" ) {
      return true ;
    }

    return false ;
  }

  /// <summary>
  /// Only PV1 marks the start of this group.
  /// </summary>
  public static bool StartOfStructure(
        string str
        )
  {
    if ( str == "PV1" ) {
      return true ;
    }

    return false ;
  }

  /// <summary>
  /// Writes PV1, PV2 and each PRT, each preceded by a CR, skipping null members and empty arrays.
  /// </summary>
  protected override string StructureToString(
        char fieldSeperator ,
        char[] encodingChars
        )
  {
    System.Text.StringBuilder retVal = new System.Text.StringBuilder() ;

    System.Text.StringBuilder sb = new System.Text.StringBuilder() ;

    char cr = System.Convert.ToChar( 13 ) ;

    if ( patientVisit != null )
    {
      retVal.Append(
          cr + patientVisit.ToString(
              fieldSeperator , encodingChars )
              ) ;
    }

    if ( patientVisitAdditionalInfo != null )
    {
      retVal.Append(
          cr + patientVisitAdditionalInfo.ToString(
              fieldSeperator , encodingChars )
              ) ;
    }

    if ( participationForPatientVisit != null
        && System.Linq.Enumerable.Count(
            participationForPatientVisit
            )
            != 0 )
    {
      foreach (
          global::HL7.Segments.PRT_Segment PRT in
          participationForPatientVisit )
      {
        sb.Append(cr) ;
        sb.Append(
            PRT.ToString(
                fieldSeperator , encodingChars ) ) ;
      }

      retVal.Append(sb) ;
      sb = new System.Text.StringBuilder() ;
    }

    return retVal.ToString() ;
  }
}

/// <summary>
/// Same members, parse order, Contains set and output as the RDE_O11 visit group, declared as a
/// separate type.
/// </summary>
public class RAS_O17_PATIENT_PATIENT_VISIT_Structure : Structure
{
  public global::HL7.Segments.PV1_Segment patientVisit
  {
    get { return patientVisit_ ; }
    set { patientVisit_ = value ; }
  }
  global::HL7.Segments.PV1_Segment patientVisit_ ;

  public global::HL7.Segments.PV2_Segment patientVisitAdditionalInfo
  {
    get { return patientVisitAdditionalInfo_ ; }
    set { patientVisitAdditionalInfo_ = value ; }
  }
  global::HL7.Segments.PV2_Segment patientVisitAdditionalInfo_ ;

  public global::HL7.Segments.PRT_Segment[] participationForPatientVisit
  {
    get { return participationForPatientVisit_ ; }
    set { participationForPatientVisit_ = value ; }
  }
  global::HL7.Segments.PRT_Segment[] participationForPatientVisit_ ;

  public RAS_O17_PATIENT_PATIENT_VISIT_Structure ( )
  {
  }

  public RAS_O17_PATIENT_PATIENT_VISIT_Structure(
        string[] segments )
  {
    StructureParser(
        segments ,
        '|' ,
        new char[] { '^' , '~' , '\\' , '&' }
        ) ;
  }

  /// <summary>
  /// Caller-supplied delimiters are passed unchanged to each segment constructor.
  /// </summary>
  public RAS_O17_PATIENT_PATIENT_VISIT_Structure(
        string[] segments ,
        char fieldSeperator ,
        char[] encodingChars
        )
  {
    StructureParser(
        segments ,
        fieldSeperator ,
        encodingChars
        ) ;
  }

  /// <summary>
  /// Reads PV1, then PV2, then consecutive PRT strings, with one shared index and "" as the
  /// end-of-array sentinel.
  /// </summary>
  protected override void Parser(
        string[] segments ,
        char fieldSeperator ,
        char[] encodingChars
        )
  {
    int index = 0 ;

    // Throws if the array is empty or the first string is shorter than three characters.
    string strSegId = segments[index].Substring(0,3) ;

    System.Collections.Generic.List<global::HL7.Segments.PRT_Segment>
        participationForPatientVisitList = 
        new System.Collections.Generic.List<
            global::HL7.Segments.PRT_Segment>() ;

    if ( strSegId == "PV1" )
    {
      patientVisit =
          new global::HL7.Segments.PV1_Segment(
              segments[index++] , 
              fieldSeperator ,
              encodingChars ) ;

      if ( index < segments.Length )
      {
        strSegId = segments[index].Substring(0,3) ;
      }
      else
      {
        strSegId = "" ;
      }
    }

    if ( strSegId == "PV2" )
    {
      patientVisitAdditionalInfo =
          new global::HL7.Segments.PV2_Segment(
              segments[index++] , 
              fieldSeperator ,
              encodingChars ) ;

      if ( index < segments.Length )
      {
        strSegId = segments[index].Substring(0,3) ;
      }
      else
      {
        strSegId = "" ;
      }
    }

    // Ends at the first ID other than PRT, which is left unread for the caller.
    while ( strSegId == "PRT" )
    {
      participationForPatientVisitList.Add(
          new global::HL7.Segments.PRT_Segment(
              segments[index++] , 
              fieldSeperator ,
              encodingChars )
          ) ;

      if ( index < segments.Length )
      {
        strSegId = segments[index].Substring(0,3) ;
      }
      else
      {
        strSegId = "" ;
      }
    }

    // Always assigned, so after parsing the property is an array, possibly empty.
    participationForPatientVisit =
        participationForPatientVisitList.ToArray() ;
  }

  /// <summary>
  /// True for PV1, PV2 and PRT only.
  /// </summary>
  public static bool Contains(
        string str
        )
  {
    if ( str == "PV1" ) {
      return true ;
    }

    if ( str == "PV2" ) {
      return true ;
    }

    if ( str == "PRT" ) {
      return true ;
    }

    return false ;
  }

  public static bool StartOfStructure(
        string str
        )
  {
    if ( str == "PV1" ) {
      return true ;
    }

    return false ;
  }

  /// <summary>
  /// Output order matches parse order, so a parsed instance writes its consumed segments back in
  /// their original sequence.
  /// </summary>
  protected override string StructureToString(
        char fieldSeperator ,
        char[] encodingChars
        )
  {
    System.Text.StringBuilder retVal = new System.Text.StringBuilder() ;

    System.Text.StringBuilder sb = new System.Text.StringBuilder() ;

    char cr = System.Convert.ToChar( 13 ) ;

    if ( patientVisit != null )
    {
      retVal.Append(
          cr + patientVisit.ToString(
              fieldSeperator , encodingChars )
              ) ;
    }

    if ( patientVisitAdditionalInfo != null )
    {
      retVal.Append(
          cr + patientVisitAdditionalInfo.ToString(
              fieldSeperator , encodingChars )
              ) ;
    }

    if ( participationForPatientVisit != null
        && System.Linq.Enumerable.Count(
            participationForPatientVisit
            )
            != 0 )
    {
      foreach (
          global::HL7.Segments.PRT_Segment PRT in
          participationForPatientVisit )
      {
        sb.Append(cr) ;
        sb.Append(
            PRT.ToString(
                fieldSeperator , encodingChars ) ) ;
      }

      retVal.Append(sb) ;
      // Replaced after the append, keeping the same pattern as the other builders even though no
      // group follows.
      sb = new System.Text.StringBuilder() ;
    }

    return retVal.ToString() ;
  }
}

}
