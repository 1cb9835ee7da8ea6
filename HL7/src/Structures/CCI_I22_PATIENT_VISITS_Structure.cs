/*
 * Groups an optional PV1 and an optional PV2 segment. The parser takes each one only if it sits at
 * the current position, and the writer emits the members that are set, each with a leading CR. The
 * static Contains and StartOfStructure give the IDs that belong to this group and the ID that
 * begins it.
 */
using System;


using System.Linq;

using System.Text;

using HL7.Segments;



namespace HL7.Structures

{
public class CCI_I22_PATIENT_VISITS_Structure : Structure

{

private PV1_Segment patientVisit1;

private PV2_Segment patientVisitAdditionalInfo1;

public PV1_Segment patientVisit { get => patientVisit1; set => patientVisit1 = value; }
public PV2_Segment patientVisitAdditionalInfo { get => patientVisitAdditionalInfo1; set => patientVisitAdditionalInfo1 = value; }
/// <summary>
/// Leaves both members null, so segments can be assigned through the properties before writing.
/// </summary>
public CCI_I22_PATIENT_VISITS_Structure()

{

}



public CCI_I22_PATIENT_VISITS_Structure(string[] segments)

{

StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });

}



public CCI_I22_PATIENT_VISITS_Structure(string[] segments, char fieldSeperator, char[] encodingChars)

{

StructureParser(segments, fieldSeperator, encodingChars);

}



/// <summary>
/// Members are filled strictly in PV1, PV2 order; a PV1 that follows a PV2 is never read.
/// </summary>
protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)

{

int count = 0;

// The ID is the line's first three characters, so an empty array or a line shorter than three
// characters throws here.
string firstSegment = segments[count].Substring(0, 3);



// patientVisit (PV1)

if (firstSegment == "PV1")

{

patientVisit = new PV1_Segment(segments[count++], fieldSeperator, encodingChars);

// Past the last line the ID becomes empty, and an empty ID matches no check below.
firstSegment = count < segments.Length ? segments[count].Substring(0, 3) : "";

}



// patientVisitAdditionalInfo (PV2)

if (firstSegment == "PV2")

{

patientVisitAdditionalInfo = new PV2_Segment(segments[count++], fieldSeperator, encodingChars);

firstSegment = count < segments.Length ? segments[count].Substring(0, 3) : "";

}

}



public static bool Contains(string str)

{

if (str == "PV1")

return true;



if (str == "PV2")

return true;

return false;

}



public static bool StartOfStructure(string str)

{

// PV2 is a member but not a starter, so a splitting loop like those in this code keeps a PV2 with
// the PV1 before it.
if (str == "PV1")

return true;

return false;

}



protected override String StructureToString(char fieldSeperator, char[] encodingChars)

{

StringBuilder output = new StringBuilder();

StringBuilder temp = new StringBuilder();

char cr = (char)HL7Constants.ASCII_CR;





// patientVisit (PV1)

if (patientVisit != null)

output.Append(cr + patientVisit.ToString(fieldSeperator, encodingChars));



// patientVisitAdditionalInfo (PV2)

if (patientVisitAdditionalInfo != null)

output.Append(cr + patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars));

return output.ToString();

}

}

}
