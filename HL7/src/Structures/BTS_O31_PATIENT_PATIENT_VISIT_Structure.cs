/*
 * Holds an optional PV1 segment and an optional PV2 segment, reads them in that fixed order from
 * an array of segment lines, and writes the non-null ones back as text with a CR before each.
 * Contains lists the segment IDs that belong to this group. StartOfStructure names the one ID that
 * opens it, so an enclosing parser can cut its input into groups.
 */
using System;


using System.Linq;

using System.Text;

using HL7.Segments;



namespace HL7.Structures

{
public class BTS_O31_PATIENT_PATIENT_VISIT_Structure : Structure

{

private PV1_Segment patientVisit1;

private PV2_Segment patientVisitAdditionalInfo1;

public PV1_Segment patientVisit { get => patientVisit1; set => patientVisit1 = value; }
public PV2_Segment patientVisitAdditionalInfo { get => patientVisitAdditionalInfo1; set => patientVisitAdditionalInfo1 = value; }
public BTS_O31_PATIENT_PATIENT_VISIT_Structure()

{

}



public BTS_O31_PATIENT_PATIENT_VISIT_Structure(string[] segments)

{

// Defaults to the usual HL7 delimiters: '|' between fields, then the component, repetition, escape
// and subcomponent characters, in that order.
StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });

}



public BTS_O31_PATIENT_PATIENT_VISIT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)

{

StructureParser(segments, fieldSeperator, encodingChars);

}



protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)

{

int count = 0;

// The first three characters are the segment ID. The array must hold at least one line, and each
// line read must be at least three characters long, or the indexing or Substring throws.
string firstSegment = segments[count].Substring(0, 3);



// patientVisit (PV1)

if (firstSegment == "PV1")

{

patientVisit = new PV1_Segment(segments[count++], fieldSeperator, encodingChars);

firstSegment = count < segments.Length ? segments[count].Substring(0, 3) : "";

}



// patientVisitAdditionalInfo (PV2)

if (firstSegment == "PV2")

{

// Segments out of order are left unread. For [PV2, PV1], the PV1 check fails, PV2 fills this
// member, and the trailing PV1 is ignored.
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

if (str == "PV1")

return true;

return false;

}



protected override String StructureToString(char fieldSeperator, char[] encodingChars)

{

StringBuilder output = new StringBuilder();

StringBuilder temp = new StringBuilder();

// Each segment is preceded by CR, so the result looks like CR PV1 CR PV2; it is empty when both
// members are null.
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
