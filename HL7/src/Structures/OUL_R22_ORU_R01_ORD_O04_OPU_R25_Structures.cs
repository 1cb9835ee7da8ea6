using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
#pragma warning disable 1591 /// Disable the warning about Missing XML comment on public members

/// <summary>
/// This representation of OUL_R22_PATIENT_Structure contains the following Segments
/// <list type="bullet">
/// <item>PID - Patient Identification</item>
/// <item>PD1 - Patient Additional Demographic</item>
/// <item>PRT - Participation</item>
/// <item>NTE - Notes and Comments</item>
/// <item>Common Segment OUL_R22_PATIENT_PATIENT_OBSERVATION_Structure contains the following :-
///  OBX, PRT</item>
/// <item>Common Segment OUL_R22_PATIENT_VISIT_Structure contains the following :-
///  PV1, PV2, OBX, PRT</item>
/// </list>
/// </summary>
public class OUL_R22_PATIENT_Structure : Structure
{
	/// <summary>
	/// PID - Patient Identification
	/// </summary>
	private PID_Segment _PatientIdentification;
	/// <summary>
	/// PD1 - Patient Additional Demographic
	/// </summary>
	private PD1_Segment _AdditionalDemographics;
	/// <summary>
	/// PRT - Participation
	/// </summary>
	private PRT_Segment[] _ParticipationForPatient;
	/// <summary>
	/// NTE - Notes and Comments
	/// </summary>
	private NTE_Segment[] _NotesAndCommentsForPatientId;
	private OUL_R22_PATIENT_PATIENT_OBSERVATION_Structure[] _PatientObservation;
	private OUL_R22_PATIENT_VISIT_Structure _Visit;

	public PID_Segment patientIdentification { get { return _PatientIdentification; } set { _PatientIdentification = value; } }
	public PD1_Segment additionalDemographics { get { return _AdditionalDemographics; } set { _AdditionalDemographics = value; } }
	public PRT_Segment[] participationForPatient { get { return _ParticipationForPatient; } set { _ParticipationForPatient = value; } }
	public NTE_Segment[] notesAndCommentsForPatientId { get { return _NotesAndCommentsForPatientId; } set { _NotesAndCommentsForPatientId = value; } }
	public OUL_R22_PATIENT_PATIENT_OBSERVATION_Structure[] patientObservation { get { return _PatientObservation; } set { _PatientObservation = value; } }
	public OUL_R22_PATIENT_VISIT_Structure visit { get { return _Visit; } set { _Visit = value; } }


	/// <summary>
	/// Default Constructor
	/// </summary>
	public OUL_R22_PATIENT_Structure() { }
	/// <summary>
	/// Default Parser Constructor
	/// </summary>
	/// <param name="segments">An array of HL7 string values that contains all the segments for the structure in the correct order.</param>
    public OUL_R22_PATIENT_Structure(string[] segments)
    {
        // These are the default separators used when none are supplied: '|' for fields and '^',
        // '~', '\\', '&' as the encoding characters.
        StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
    }
	/// <summary>
	/// Default Parser Constructor
	/// </summary>
	/// <param name="segments">An array of HL7 string values that contains all the segments for the structure in the correct order.</param>
	/// <param name="fieldSeperator">The character that will be used when parsing the data into sub strings.</param>
	/// <param name="encodingChars">An arrary of characters that will be used for denoting the encoding characters.</param>
    public OUL_R22_PATIENT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
    {
        StructureParser(segments, fieldSeperator, encodingChars);
    }
	/// <summary>
	/// Overriden parser method that does the parsing for this instance of the structure.
	/// </summary>
	/// <param name="segments">An array of HL7 string values that contains all the segments for the structure in the correct order.</param>
	/// <param name="fieldSeperator">The character that will be used when parsing the data into sub strings.</param>
	/// <param name="encodingChars">An arrary of characters that will be used for denoting the encoding characters.</param>
    protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
    {
		int pos = 0;
		// Each segment must be at least three characters long. A first segment that is not PID
		// leaves patientIdentification null, and parsing moves on to the later checks.
		string segmentName = segments[pos].Substring(0,3);
		var participationForPatient = new List<PRT_Segment>();
		var notesAndCommentsForPatientId = new List<NTE_Segment>();
		var tempPatientObservation = new List<OUL_R22_PATIENT_PATIENT_OBSERVATION_Structure>();

		if( segmentName == "PID" )
		{
			patientIdentification = new PID_Segment(segments[pos++], fieldSeperator, encodingChars);
			segmentName = (pos < segments.Length) ? segments[pos].Substring(0,3) : "";
		}
		if( segmentName == "PD1" )
		{
			additionalDemographics = new PD1_Segment(segments[pos++], fieldSeperator, encodingChars);
			segmentName = (pos < segments.Length) ? segments[pos].Substring(0,3) : "";
		}
		// PRT and NTE repeat and are gathered until a different name appears. The order PID, PD1,
		// PRT, NTE is required, so an NTE before a PRT ends the PRT run.
		while( segmentName == "PRT" )
		{
			participationForPatient.Add(new PRT_Segment(segments[pos++], fieldSeperator, encodingChars));
			segmentName = (pos < segments.Length) ? segments[pos].Substring(0,3) : "";
		}

		while( segmentName == "NTE" )
		{
			notesAndCommentsForPatientId.Add(new NTE_Segment(segments[pos++], fieldSeperator, encodingChars));
			segmentName = (pos < segments.Length) ? segments[pos].Substring(0,3) : "";
		}
		// The observation group accepts only OBX and PRT. A PV1 therefore ends it and hands the
		// rest of the segments to the visit block below.
		if( OUL_R22_PATIENT_PATIENT_OBSERVATION_Structure.Contains(segmentName) )
		{
			List<string> structList = new List<string>();
			while( OUL_R22_PATIENT_PATIENT_OBSERVATION_Structure.Contains(segmentName) )
			{
				// A new observation group starts at every OBX after the first. OBX, PRT, OBX gives
				// [OBX, PRT] and [OBX].
				if( OUL_R22_PATIENT_PATIENT_OBSERVATION_Structure.StartOfStructure(segmentName) && structList.Count > 0 )
				{
					tempPatientObservation.Add(new OUL_R22_PATIENT_PATIENT_OBSERVATION_Structure(structList.ToArray(), fieldSeperator, encodingChars));
					structList = new List<string>();
				}
				structList.Add(segments[pos++]);
				if( pos < segments.Length )
				{
					segmentName = segments[pos].Substring(0,3);
				}
				else
				{
					segmentName = "";
					break;
				}
			}
			tempPatientObservation.Add(new OUL_R22_PATIENT_PATIENT_OBSERVATION_Structure(structList.ToArray(), fieldSeperator, encodingChars));
		}
		// The visit group can also accept OBX and PRT, but any that come before PV1 have already
		// been taken by the observation groups.
		if( OUL_R22_PATIENT_VISIT_Structure.Contains(segmentName) )
		{
			List<string> structList = new List<string>();
			// The visit is a single group, not a repeat: every accepted segment goes into one list
			// with no splitting, and a second PV1 would land in the same group.
			while( OUL_R22_PATIENT_VISIT_Structure.Contains(segmentName) )
			{
				structList.Add(segments[pos++]);
				if( pos < segments.Length )
				{
					segmentName = segments[pos].Substring(0,3);
				}
				else
				{
					segmentName = "";
					break;
				}
			}
			visit = new OUL_R22_PATIENT_VISIT_Structure(structList.ToArray(), fieldSeperator, encodingChars);
		}

		// Repeating fields are always assigned arrays, empty when nothing matched, while visit
		// stays null when no visit segments followed.
		this.participationForPatient = participationForPatient.ToArray();
		this.notesAndCommentsForPatientId = notesAndCommentsForPatientId.ToArray();
		this.patientObservation = tempPatientObservation.ToArray();

    }

	/// <summary>
	/// Helper method that determines if a given segment is part of the structure.
	/// </summary>
	/// <param name="str">A String representation of the segment's unique ID.</param>
	/// <returns>True if this structure contains the segment, otherwise False.</returns>
	public static bool Contains(string str)
	{
		// This covers the names of the nested groups too, so a parent treats every segment of the
		// whole patient group as belonging to it.
		if( str == "PID" )
			return true;
		else if( str == "PD1" )
			return true;
		else if( str == "PRT" )
			return true;
		else if( str == "NTE" )
			return true;
		else if( OUL_R22_PATIENT_PATIENT_OBSERVATION_Structure.Contains(str) )
			return true;
		else if( OUL_R22_PATIENT_VISIT_Structure.Contains(str) )
			return true;
		else
			return false;

	}
	
	/// <summary>
	/// Helper method that determines if a given segment is the starting point of the structure.
	/// </summary>
	/// <param name="str">A String representation of the segment's unique ID.</param>
	/// <returns>True if the given segment is a starting point for this structure, otherwise False.</returns>
	public static bool StartOfStructure(string str)
	{
		// Only PID marks a new patient group, so a parent splitting repeats starts a new one at
		// each PID.
		if( str == "PID" )
			return true;
		else
			return false;
	}

    /// <summary>
    /// Overriden ToString method that turns this instance of the structure back into a proper HL7 string.
    /// </summary>
    /// <param name="fieldSeperator">The character that will be used when parsing the data into sub strings.</param>
    /// <param name="encodingChars">An arrary of characters that will be used for denoting the encoding characters.</param>
    protected override string StructureToString(char fieldSeperator, char[] encodingChars)
    {
        StringBuilder val = new StringBuilder();
        StringBuilder tmp = new StringBuilder();
        char cr = '\r';

		if( patientIdentification != null )
		{
			// Output order is PID, PD1, PRT, NTE, then observations and visit. PID with two NTE
			// gives "\rPID...\rNTE...\rNTE...".
			val.Append(cr + patientIdentification.ToString(fieldSeperator, encodingChars));
		}
		if( additionalDemographics != null )
		{
			val.Append(cr + additionalDemographics.ToString(fieldSeperator, encodingChars));
		}
		if( participationForPatient != null && participationForPatient.Count() != 0 )
		{
			foreach( var segment in participationForPatient )
			{
				tmp.Append(cr);
				tmp.Append(segment.ToString(fieldSeperator, encodingChars));
			}
			val.Append(tmp);
			tmp = new StringBuilder();
		}
		if( notesAndCommentsForPatientId != null && notesAndCommentsForPatientId.Count() != 0 )
		{
			foreach( var segment in notesAndCommentsForPatientId )
			{
				tmp.Append(cr);
				tmp.Append(segment.ToString(fieldSeperator, encodingChars));
			}
			val.Append(tmp);
			tmp = new StringBuilder();
		}
		if( patientObservation != null && patientObservation.Count() != 0 )
		{
			foreach( var segment in patientObservation )
			{
				// Child groups supply their own leading carriage returns, so none is added here.
				tmp.Append(segment.ToString(fieldSeperator, encodingChars));
			}
			val.Append(tmp);
			tmp = new StringBuilder();
		}
		if( visit != null )
		{
			val.Append(visit.ToString(fieldSeperator, encodingChars));
		}

        return val.ToString();
    }
}



/// <summary>
/// This representation of ORU_R01_PATIENT_RESULT_PATIENT_PATIENT_OBSERVATION_Structure contains the following Segments
/// <list type="bullet">
/// <item>OBX - Observation/Result</item>
/// <item>PRT - Participation</item>
/// </list>
/// </summary>
public class ORU_R01_PATIENT_RESULT_PATIENT_PATIENT_OBSERVATION_Structure : Structure
{
	/// <summary>
	/// OBX - Observation/Result
	/// </summary>
	private OBX_Segment _ObservationForPatientId;
	/// <summary>
	/// PRT - Participation
	/// </summary>
	private PRT_Segment[] _ParticipationObservationParticipation;

	public OBX_Segment observationForPatientId { get { return _ObservationForPatientId; } set { _ObservationForPatientId = value; } }
	public PRT_Segment[] participationObservationParticipation { get { return _ParticipationObservationParticipation; } set { _ParticipationObservationParticipation = value; } }


	/// <summary>
	/// Default Constructor
	/// </summary>
	public ORU_R01_PATIENT_RESULT_PATIENT_PATIENT_OBSERVATION_Structure() { }
	/// <summary>
	/// Default Parser Constructor
	/// </summary>
	/// <param name="segments">An array of HL7 string values that contains all the segments for the structure in the correct order.</param>
    public ORU_R01_PATIENT_RESULT_PATIENT_PATIENT_OBSERVATION_Structure(string[] segments)
    {
        StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
    }
	/// <summary>
	/// Default Parser Constructor
	/// </summary>
	/// <param name="segments">An array of HL7 string values that contains all the segments for the structure in the correct order.</param>
	/// <param name="fieldSeperator">The character that will be used when parsing the data into sub strings.</param>
	/// <param name="encodingChars">An arrary of characters that will be used for denoting the encoding characters.</param>
    public ORU_R01_PATIENT_RESULT_PATIENT_PATIENT_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
    {
        StructureParser(segments, fieldSeperator, encodingChars);
    }
	/// <summary>
	/// Overriden parser method that does the parsing for this instance of the structure.
	/// </summary>
	/// <param name="segments">An array of HL7 string values that contains all the segments for the structure in the correct order.</param>
	/// <param name="fieldSeperator">The character that will be used when parsing the data into sub strings.</param>
	/// <param name="encodingChars">An arrary of characters that will be used for denoting the encoding characters.</param>
    protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
    {
		int pos = 0;
		// The segment name is the first three characters. An array without a first element, or a
		// first segment shorter than three characters, fails here.
		string segmentName = segments[pos].Substring(0,3);
		var participationObservationParticipation = new List<PRT_Segment>();

		// The group holds at most one OBX at its head. A parent splits groups at each OBX, so any
		// PRT segments belong to the OBX before them.
		if( segmentName == "OBX" )
		{
			observationForPatientId = new OBX_Segment(segments[pos++], fieldSeperator, encodingChars);
			segmentName = (pos < segments.Length) ? segments[pos].Substring(0,3) : "";
		}
		// PRT repeats until another name or the end of the array. Other names left over are
		// ignored, not rejected.
		while( segmentName == "PRT" )
		{
			participationObservationParticipation.Add(new PRT_Segment(segments[pos++], fieldSeperator, encodingChars));
			segmentName = (pos < segments.Length) ? segments[pos].Substring(0,3) : "";
		}

		// The PRT array is always assigned, empty when there are none, and the OBX stays null if
		// the group did not start with OBX.
		this.participationObservationParticipation = participationObservationParticipation.ToArray();

    }

	/// <summary>
	/// Helper method that determines if a given segment is part of the structure.
	/// </summary>
	/// <param name="str">A String representation of the segment's unique ID.</param>
	/// <returns>True if this structure contains the segment, otherwise False.</returns>
	public static bool Contains(string str)
	{
		// Parent parsers use this to decide how far a group extends, so adding a name here widens
		// the run of segments the group claims.
		if( str == "OBX" )
			return true;
		else if( str == "PRT" )
			return true;
		else
			return false;

	}
	
	/// <summary>
	/// Helper method that determines if a given segment is the starting point of the structure.
	/// </summary>
	/// <param name="str">A String representation of the segment's unique ID.</param>
	/// <returns>True if the given segment is a starting point for this structure, otherwise False.</returns>
	public static bool StartOfStructure(string str)
	{
		// Parents start a new group at each name this returns true for, so changing it changes how
		// repeats are split.
		if( str == "OBX" )
			return true;
		else
			return false;
	}

    /// <summary>
    /// Overriden ToString method that turns this instance of the structure back into a proper HL7 string.
    /// </summary>
    /// <param name="fieldSeperator">The character that will be used when parsing the data into sub strings.</param>
    /// <param name="encodingChars">An arrary of characters that will be used for denoting the encoding characters.</param>
    protected override string StructureToString(char fieldSeperator, char[] encodingChars)
    {
        StringBuilder val = new StringBuilder();
        StringBuilder tmp = new StringBuilder();
        char cr = '\r';

		if( observationForPatientId != null )
		{
			// Each segment is written with a leading carriage return. [OBX, PRT] gives
			// "\rOBX...\rPRT...".
			val.Append(cr + observationForPatientId.ToString(fieldSeperator, encodingChars));
		}
		if( participationObservationParticipation != null && participationObservationParticipation.Count() != 0 )
		{
			foreach( var segment in participationObservationParticipation )
			{
				tmp.Append(cr);
				tmp.Append(segment.ToString(fieldSeperator, encodingChars));
			}
			val.Append(tmp);
			tmp = new StringBuilder();
		}

        return val.ToString();
    }
}



/// <summary>
/// This representation of ORD_O04_RESPONSE_ORDER_TRAY_Structure contains the following Segments
/// <list type="bullet">
/// <item>ORC - Common Order</item>
/// <item>ODT - Diet Tray Instructions</item>
/// <item>NTE - Notes and Comments</item>
/// <item>Common Segment ORD_O04_RESPONSE_ORDER_TRAY_TIMING_TRAY_Structure contains the following :-
///  TQ1, TQ2</item>
/// </list>
/// </summary>
public class ORD_O04_RESPONSE_ORDER_TRAY_Structure : Structure
{
	/// <summary>
	/// ORC - Common Order
	/// </summary>
	private ORC_Segment _CommonOrder;
	/// <summary>
	/// ODT - Diet Tray Instructions
	/// </summary>
	private ODT_Segment[] _DietTrayInstructions;
	/// <summary>
	/// NTE - Notes and Comments
	/// </summary>
	private NTE_Segment[] _NotesAndCommentsForOdt;
	private ORD_O04_RESPONSE_ORDER_TRAY_TIMING_TRAY_Structure[] _TimingTray;

	public ORC_Segment commonOrder { get { return _CommonOrder; } set { _CommonOrder = value; } }
	public ODT_Segment[] dietTrayInstructions { get { return _DietTrayInstructions; } set { _DietTrayInstructions = value; } }
	public NTE_Segment[] notesAndCommentsForOdt { get { return _NotesAndCommentsForOdt; } set { _NotesAndCommentsForOdt = value; } }
	public ORD_O04_RESPONSE_ORDER_TRAY_TIMING_TRAY_Structure[] timingTray { get { return _TimingTray; } set { _TimingTray = value; } }


	/// <summary>
	/// Default Constructor
	/// </summary>
	public ORD_O04_RESPONSE_ORDER_TRAY_Structure() { }
	/// <summary>
	/// Default Parser Constructor
	/// </summary>
	/// <param name="segments">An array of HL7 string values that contains all the segments for the structure in the correct order.</param>
    public ORD_O04_RESPONSE_ORDER_TRAY_Structure(string[] segments)
    {
        StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
    }
	/// <summary>
	/// Default Parser Constructor
	/// </summary>
	/// <param name="segments">An array of HL7 string values that contains all the segments for the structure in the correct order.</param>
	/// <param name="fieldSeperator">The character that will be used when parsing the data into sub strings.</param>
	/// <param name="encodingChars">An arrary of characters that will be used for denoting the encoding characters.</param>
    public ORD_O04_RESPONSE_ORDER_TRAY_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
    {
        StructureParser(segments, fieldSeperator, encodingChars);
    }
	/// <summary>
	/// Overriden parser method that does the parsing for this instance of the structure.
	/// </summary>
	/// <param name="segments">An array of HL7 string values that contains all the segments for the structure in the correct order.</param>
	/// <param name="fieldSeperator">The character that will be used when parsing the data into sub strings.</param>
	/// <param name="encodingChars">An arrary of characters that will be used for denoting the encoding characters.</param>
    protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
    {
		int pos = 0;
		// As in the other parsers, each segment string needs at least three characters for the
		// name check.
		string segmentName = segments[pos].Substring(0,3);
		var dietTrayInstructions = new List<ODT_Segment>();
		var notesAndCommentsForOdt = new List<NTE_Segment>();
		var tempTimingTray = new List<ORD_O04_RESPONSE_ORDER_TRAY_TIMING_TRAY_Structure>();

		if( segmentName == "ORC" )
		{
			commonOrder = new ORC_Segment(segments[pos++], fieldSeperator, encodingChars);
			segmentName = (pos < segments.Length) ? segments[pos].Substring(0,3) : "";
		}
		// Timing groups (TQ1, TQ2) are read straight after ORC and before ODT and NTE. Output
		// follows the same order, so a parsed message rebuilds with its segments in this sequence.
		if( ORD_O04_RESPONSE_ORDER_TRAY_TIMING_TRAY_Structure.Contains(segmentName) )
		{
			List<string> structList = new List<string>();
			// TQ1 and TQ2 are the only names accepted here, so the first ODT or NTE ends the
			// timing section.
			while( ORD_O04_RESPONSE_ORDER_TRAY_TIMING_TRAY_Structure.Contains(segmentName) )
			{
				// Each start segment after the first closes the previous timing group. TQ1, TQ2,
				// TQ1 gives two groups, [TQ1, TQ2] and [TQ1].
				if( ORD_O04_RESPONSE_ORDER_TRAY_TIMING_TRAY_Structure.StartOfStructure(segmentName) && structList.Count > 0 )
				{
					tempTimingTray.Add(new ORD_O04_RESPONSE_ORDER_TRAY_TIMING_TRAY_Structure(structList.ToArray(), fieldSeperator, encodingChars));
					structList = new List<string>();
				}
				structList.Add(segments[pos++]);
				if( pos < segments.Length )
				{
					segmentName = segments[pos].Substring(0,3);
				}
				else
				{
					segmentName = "";
					break;
				}
			}
			tempTimingTray.Add(new ORD_O04_RESPONSE_ORDER_TRAY_TIMING_TRAY_Structure(structList.ToArray(), fieldSeperator, encodingChars));
		}
		// ODT and NTE are read only after timing. Once ODT or NTE has been reached, any later TQ1
		// is not consumed by this parser.
		while( segmentName == "ODT" )
		{
			dietTrayInstructions.Add(new ODT_Segment(segments[pos++], fieldSeperator, encodingChars));
			segmentName = (pos < segments.Length) ? segments[pos].Substring(0,3) : "";
		}

		while( segmentName == "NTE" )
		{
			notesAndCommentsForOdt.Add(new NTE_Segment(segments[pos++], fieldSeperator, encodingChars));
			segmentName = (pos < segments.Length) ? segments[pos].Substring(0,3) : "";
		}

		// Arrays are always set, possibly empty, and commonOrder stays null when the first segment
		// is not ORC.
		this.dietTrayInstructions = dietTrayInstructions.ToArray();
		this.notesAndCommentsForOdt = notesAndCommentsForOdt.ToArray();
		this.timingTray = tempTimingTray.ToArray();

    }

	/// <summary>
	/// Helper method that determines if a given segment is part of the structure.
	/// </summary>
	/// <param name="str">A String representation of the segment's unique ID.</param>
	/// <returns>True if this structure contains the segment, otherwise False.</returns>
	public static bool Contains(string str)
	{
		// ODT and NTE are included here, along with the timing names, so a parent keeps the whole
		// tray group together as one run.
		if( str == "ORC" )
			return true;
		else if( str == "ODT" )
			return true;
		else if( str == "NTE" )
			return true;
		else if( ORD_O04_RESPONSE_ORDER_TRAY_TIMING_TRAY_Structure.Contains(str) )
			return true;
		else
			return false;

	}
	
	/// <summary>
	/// Helper method that determines if a given segment is the starting point of the structure.
	/// </summary>
	/// <param name="str">A String representation of the segment's unique ID.</param>
	/// <returns>True if the given segment is a starting point for this structure, otherwise False.</returns>
	public static bool StartOfStructure(string str)
	{
		// Only ORC begins a new tray group, so each ORC after the first closes the previous one in
		// a parent's list.
		if( str == "ORC" )
			return true;
		else
			return false;
	}

    /// <summary>
    /// Overriden ToString method that turns this instance of the structure back into a proper HL7 string.
    /// </summary>
    /// <param name="fieldSeperator">The character that will be used when parsing the data into sub strings.</param>
    /// <param name="encodingChars">An arrary of characters that will be used for denoting the encoding characters.</param>
    protected override string StructureToString(char fieldSeperator, char[] encodingChars)
    {
        StringBuilder val = new StringBuilder();
        StringBuilder tmp = new StringBuilder();
        char cr = '\r';

		if( commonOrder != null )
		{
			val.Append(cr + commonOrder.ToString(fieldSeperator, encodingChars));
		}
		// Timing text is emitted between ORC and ODT, to match the parse order above.
		if( timingTray != null && timingTray.Count() != 0 )
		{
			foreach( var segment in timingTray )
			{
				tmp.Append(segment.ToString(fieldSeperator, encodingChars));
			}
			val.Append(tmp);
			tmp = new StringBuilder();
		}
		if( dietTrayInstructions != null && dietTrayInstructions.Count() != 0 )
		{
			foreach( var segment in dietTrayInstructions )
			{
				tmp.Append(cr);
				tmp.Append(segment.ToString(fieldSeperator, encodingChars));
			}
			val.Append(tmp);
			tmp = new StringBuilder();
		}
		if( notesAndCommentsForOdt != null && notesAndCommentsForOdt.Count() != 0 )
		{
			foreach( var segment in notesAndCommentsForOdt )
			{
				tmp.Append(cr);
				tmp.Append(segment.ToString(fieldSeperator, encodingChars));
			}
			val.Append(tmp);
			tmp = new StringBuilder();
		}

        return val.ToString();
    }
}



/// <summary>
/// This representation of OPU_R25_ACCESSION_DETAIL_SPECIMEN_Structure contains the following Segments
/// <list type="bullet">
/// <item>SPM - Specimen</item>
/// <item>Common Segment OPU_R25_ACCESSION_DETAIL_SPECIMEN_SPECIMEN_OBSERVATION_Structure contains the following :-
///  OBX, PRT</item>
/// <item>Common Segment OPU_R25_ACCESSION_DETAIL_SPECIMEN_CONTAINER_Structure contains the following :-
///  SAC, OBX, NTE, ADD, PRT</item>
/// <item>Common Segment OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_Structure contains the following :-
///  ORC, PRT, TQ1, OBR, NTE, CTD, OBX, ADD, PRT, ROL</item>
/// </list>
/// </summary>
public class OPU_R25_ACCESSION_DETAIL_SPECIMEN_Structure : Structure
{
	/// <summary>
	/// SPM - Specimen
	/// </summary>
	private SPM_Segment _Specimen;
	private OPU_R25_ACCESSION_DETAIL_SPECIMEN_SPECIMEN_OBSERVATION_Structure[] _SpecimenObservation;
	private OPU_R25_ACCESSION_DETAIL_SPECIMEN_CONTAINER_Structure[] _Container;
	private OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_Structure[] _Order1;

	public SPM_Segment specimen { get { return _Specimen; } set { _Specimen = value; } }
	public OPU_R25_ACCESSION_DETAIL_SPECIMEN_SPECIMEN_OBSERVATION_Structure[] specimenObservation { get { return _SpecimenObservation; } set { _SpecimenObservation = value; } }
	public OPU_R25_ACCESSION_DETAIL_SPECIMEN_CONTAINER_Structure[] container { get { return _Container; } set { _Container = value; } }
	public OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_Structure[] order1 { get { return _Order1; } set { _Order1 = value; } }


	/// <summary>
	/// Default Constructor
	/// </summary>
	public OPU_R25_ACCESSION_DETAIL_SPECIMEN_Structure() { }
	/// <summary>
	/// Default Parser Constructor
	/// </summary>
	/// <param name="segments">An array of HL7 string values that contains all the segments for the structure in the correct order.</param>
    public OPU_R25_ACCESSION_DETAIL_SPECIMEN_Structure(string[] segments)
    {
        StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
    }
	/// <summary>
	/// Default Parser Constructor
	/// </summary>
	/// <param name="segments">An array of HL7 string values that contains all the segments for the structure in the correct order.</param>
	/// <param name="fieldSeperator">The character that will be used when parsing the data into sub strings.</param>
	/// <param name="encodingChars">An arrary of characters that will be used for denoting the encoding characters.</param>
    public OPU_R25_ACCESSION_DETAIL_SPECIMEN_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
    {
        StructureParser(segments, fieldSeperator, encodingChars);
    }
	/// <summary>
	/// Overriden parser method that does the parsing for this instance of the structure.
	/// </summary>
	/// <param name="segments">An array of HL7 string values that contains all the segments for the structure in the correct order.</param>
	/// <param name="fieldSeperator">The character that will be used when parsing the data into sub strings.</param>
	/// <param name="encodingChars">An arrary of characters that will be used for denoting the encoding characters.</param>
    protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
    {
		// Each segment string must be at least three characters long, because its first three
		// characters are taken as the segment name; an empty array fails here on the first index.
		int pos = 0;
		string segmentName = segments[pos].Substring(0,3);
		var specimenObservation = new List<OPU_R25_ACCESSION_DETAIL_SPECIMEN_SPECIMEN_OBSERVATION_Structure>();
		var container = new List<OPU_R25_ACCESSION_DETAIL_SPECIMEN_CONTAINER_Structure>();
		var order1 = new List<OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_Structure>();

		if( segmentName == "SPM" )
		{
			specimen = new SPM_Segment(segments[pos++], fieldSeperator, encodingChars);
			segmentName = (pos < segments.Length) ? segments[pos].Substring(0,3) : "";
		}
		// The three nested groups are tried in a fixed order, and each takes segments only while
		// its own Contains accepts them. An OBX or PRT right after SPM therefore always goes to
		// the specimen observation group, never to the container or order group. Reordering these
		// blocks changes which group claims shared segment names.
		if( OPU_R25_ACCESSION_DETAIL_SPECIMEN_SPECIMEN_OBSERVATION_Structure.Contains(segmentName) )
		{
			List<string> structList = new List<string>();
			// The loop stops at the first name the group does not accept. For example, SPM, OBX,
			// PRT, OBX, SAC gives two observation groups, [OBX, PRT] and [OBX], and SAC then
			// starts the container section.
			while( OPU_R25_ACCESSION_DETAIL_SPECIMEN_SPECIMEN_OBSERVATION_Structure.Contains(segmentName) )
			{
				// A start segment closes the group gathered so far only when that group is
				// non-empty, so the first OBX opens a group rather than emitting an empty one.
				if( OPU_R25_ACCESSION_DETAIL_SPECIMEN_SPECIMEN_OBSERVATION_Structure.StartOfStructure(segmentName) && structList.Count > 0 )
				{
					specimenObservation.Add(new OPU_R25_ACCESSION_DETAIL_SPECIMEN_SPECIMEN_OBSERVATION_Structure(structList.ToArray(), fieldSeperator, encodingChars));
					structList = new List<string>();
				}
				structList.Add(segments[pos++]);
				if( pos < segments.Length )
				{
					segmentName = segments[pos].Substring(0,3);
				}
				else
				{
					segmentName = "";
					break;
				}
			}
			// The last open group is added after the loop. The enclosing if ensures structList
			// holds at least one segment here.
			specimenObservation.Add(new OPU_R25_ACCESSION_DETAIL_SPECIMEN_SPECIMEN_OBSERVATION_Structure(structList.ToArray(), fieldSeperator, encodingChars));
		}
		if( OPU_R25_ACCESSION_DETAIL_SPECIMEN_CONTAINER_Structure.Contains(segmentName) )
		{
			List<string> structList = new List<string>();
			// This loop also accepts OBX, NTE, ADD and PRT, but only after SAC or a
			// non-observation name has ended the observation loop above. Segments that appear
			// before the first SAC are already owned by the observation groups.
			while( OPU_R25_ACCESSION_DETAIL_SPECIMEN_CONTAINER_Structure.Contains(segmentName) )
			{
				if( OPU_R25_ACCESSION_DETAIL_SPECIMEN_CONTAINER_Structure.StartOfStructure(segmentName) && structList.Count > 0 )
				{
					container.Add(new OPU_R25_ACCESSION_DETAIL_SPECIMEN_CONTAINER_Structure(structList.ToArray(), fieldSeperator, encodingChars));
					structList = new List<string>();
				}
				structList.Add(segments[pos++]);
				if( pos < segments.Length )
				{
					segmentName = segments[pos].Substring(0,3);
				}
				else
				{
					segmentName = "";
					break;
				}
			}
			container.Add(new OPU_R25_ACCESSION_DETAIL_SPECIMEN_CONTAINER_Structure(structList.ToArray(), fieldSeperator, encodingChars));
		}
		if( OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_Structure.Contains(segmentName) )
		{
			List<string> structList = new List<string>();
			// The order group accepts ORC, OBR, TQ1, OBX and others. A new group starts at each
			// name that StartOfStructure reports, and every other accepted name stays with the
			// group before it.
			while( OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_Structure.Contains(segmentName) )
			{
				if( OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_Structure.StartOfStructure(segmentName) && structList.Count > 0 )
				{
					order1.Add(new OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_Structure(structList.ToArray(), fieldSeperator, encodingChars));
					structList = new List<string>();
				}
				structList.Add(segments[pos++]);
				if( pos < segments.Length )
				{
					segmentName = segments[pos].Substring(0,3);
				}
				else
				{
					segmentName = "";
					break;
				}
			}
			order1.Add(new OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_Structure(structList.ToArray(), fieldSeperator, encodingChars));
		}

		// All list fields are always assigned arrays, empty when nothing matched. Only specimen
		// can stay null after parsing.
		this.specimenObservation = specimenObservation.ToArray();
		this.container = container.ToArray();
		this.order1 = order1.ToArray();

    }

	/// <summary>
	/// Helper method that determines if a given segment is part of the structure.
	/// </summary>
	/// <param name="str">A String representation of the segment's unique ID.</param>
	/// <returns>True if this structure contains the segment, otherwise False.</returns>
	public static bool Contains(string str)
	{
		// This covers SPM and the names of all three nested groups. Any of them keeps a parent's
		// run going, but only SPM starts a new group.
		if( str == "SPM" )
			return true;
		else if( OPU_R25_ACCESSION_DETAIL_SPECIMEN_SPECIMEN_OBSERVATION_Structure.Contains(str) )
			return true;
		else if( OPU_R25_ACCESSION_DETAIL_SPECIMEN_CONTAINER_Structure.Contains(str) )
			return true;
		else if( OPU_R25_ACCESSION_DETAIL_SPECIMEN_ORDER_Structure.Contains(str) )
			return true;
		else
			return false;

	}
	
	/// <summary>
	/// Helper method that determines if a given segment is the starting point of the structure.
	/// </summary>
	/// <param name="str">A String representation of the segment's unique ID.</param>
	/// <returns>True if the given segment is a starting point for this structure, otherwise False.</returns>
	public static bool StartOfStructure(string str)
	{
		if( str == "SPM" )
			return true;
		else
			return false;
	}

    /// <summary>
    /// Overriden ToString method that turns this instance of the structure back into a proper HL7 string.
    /// </summary>
    /// <param name="fieldSeperator">The character that will be used when parsing the data into sub strings.</param>
    /// <param name="encodingChars">An arrary of characters that will be used for denoting the encoding characters.</param>
    protected override string StructureToString(char fieldSeperator, char[] encodingChars)
    {
        StringBuilder val = new StringBuilder();
        StringBuilder tmp = new StringBuilder();
        char cr = '\r';

		// The rebuilt text starts with a carriage return, because every segment is prefixed by one
		// rather than followed by one. SPM and one observation [OBX] give "\rSPM...\rOBX...".
		if( specimen != null )
		{
			val.Append(cr + specimen.ToString(fieldSeperator, encodingChars));
		}
		if( specimenObservation != null && specimenObservation.Count() != 0 )
		{
			// Nested groups are appended without a separator of their own, since each child's text
			// already starts with its own carriage return.
			foreach( var segment in specimenObservation )
			{
				tmp.Append(segment.ToString(fieldSeperator, encodingChars));
			}
			val.Append(tmp);
			tmp = new StringBuilder();
		}
		if( container != null && container.Count() != 0 )
		{
			foreach( var segment in container )
			{
				tmp.Append(segment.ToString(fieldSeperator, encodingChars));
			}
			val.Append(tmp);
			tmp = new StringBuilder();
		}
		if( order1 != null && order1.Count() != 0 )
		{
			foreach( var segment in order1 )
			{
				tmp.Append(segment.ToString(fieldSeperator, encodingChars));
			}
			val.Append(tmp);
			tmp = new StringBuilder();
		}

        return val.ToString();
    }
}
#pragma warning restore 1591
}
