/*
 * Holds an optional ROL segment followed by an optional PRD segment. Each is parsed only when it
 * appears at the current position, and the set ones are written back with a CR before each. ROL
 * alone starts the group; PRD is a member but does not open a new one.
 */
using System;


using System.Linq;

using System.Text;

using HL7.Segments;



namespace HL7.Structures

{
public class CQU_I19_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure : Structure

{

/// <summary>
/// Null when the input does not begin with ROL.
/// </summary>
private ROL_Segment roleClinicalHistory1;

private PRD_Segment providerDataClinicalHistory1;

public ROL_Segment roleClinicalHistory { get => roleClinicalHistory1; set => roleClinicalHistory1 = value; }
public PRD_Segment providerDataClinicalHistory { get => providerDataClinicalHistory1; set => providerDataClinicalHistory1 = value; }
public CQU_I19_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure()

{

}



public CQU_I19_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure(string[] segments)

{

StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });

}



public CQU_I19_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)

{

StructureParser(segments, fieldSeperator, encodingChars);

}



protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)

{

int count = 0;

// The line's first three characters are its ID. An empty array or a line shorter than three
// characters throws here.
string firstSegment = segments[count].Substring(0, 3);



// roleClinicalHistory (ROL)

if (firstSegment == "ROL")

{

roleClinicalHistory = new ROL_Segment(segments[count++], fieldSeperator, encodingChars);

firstSegment = count < segments.Length ? segments[count].Substring(0, 3) : "";

}



// providerDataClinicalHistory (PRD)

if (firstSegment == "PRD")

{

// PRD is read whether or not ROL was present, so input [PRD] fills only this member.
providerDataClinicalHistory = new PRD_Segment(segments[count++], fieldSeperator, encodingChars);

// Anything after ROL and PRD is left unread; for [ROL, PRD, PRD] the second PRD is ignored.
firstSegment = count < segments.Length ? segments[count].Substring(0, 3) : "";

}

}



public static bool Contains(string str)

{

if (str == "ROL")

return true;



if (str == "PRD")

return true;

return false;

}



public static bool StartOfStructure(string str)

{

if (str == "ROL")

return true;

return false;

}



protected override String StructureToString(char fieldSeperator, char[] encodingChars)

{

StringBuilder output = new StringBuilder();

StringBuilder temp = new StringBuilder();

// The output looks like CR ROL CR PRD, and an empty group gives an empty string.
char cr = (char)HL7Constants.ASCII_CR;





// roleClinicalHistory (ROL)

if (roleClinicalHistory != null)

output.Append(cr + roleClinicalHistory.ToString(fieldSeperator, encodingChars));



// providerDataClinicalHistory (PRD)

if (providerDataClinicalHistory != null)

output.Append(cr + providerDataClinicalHistory.ToString(fieldSeperator, encodingChars));

return output.ToString();

}

}

}
