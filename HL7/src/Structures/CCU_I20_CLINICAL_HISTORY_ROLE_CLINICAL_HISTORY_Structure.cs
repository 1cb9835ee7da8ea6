/*
 * Reads one nested role-object group followed by any number of VAR segments, and writes them back
 * in that order. The nested group takes every consecutive line its Contains accepts as a single
 * instance, with no split at starting IDs. The VAR loop then takes the consecutive VAR lines that
 * remain. Contains accepts VAR and all of the nested group's IDs, but only the nested group's
 * starting IDs begin this group.
 */
using System;

using System.Collections.Generic;

using System.Linq;

using System.Text;

using HL7.Segments;



namespace HL7.Structures

{

public class CCU_I20_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure : Structure

{

/// <summary>
/// Becomes an empty array after parsing when no VAR lines follow the nested group.
/// </summary>
private VAR_Segment[] varianceClinicalHistory1;

/// <summary>
/// Stays null when the input does not begin with an ID the nested group's Contains accepts.
/// </summary>
private CCU_I20_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure roleClinicalHistoryObject1;

public VAR_Segment[] varianceClinicalHistory { get => varianceClinicalHistory1; set => varianceClinicalHistory1 = value; }
public CCU_I20_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure roleClinicalHistoryObject { get => roleClinicalHistoryObject1; set => roleClinicalHistoryObject1 = value; }
public CCU_I20_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure()

{

}



public CCU_I20_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure(string[] segments)

{

StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });

}



public CCU_I20_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_Structure(string[] segments, char fieldSeperator, char[] encodingChars)

{

StructureParser(segments, fieldSeperator, encodingChars);

}



protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)

{

int count = 0;

string firstSegment = segments[count].Substring(0, 3);

// This local list hides the field of the same name; it is copied out through the property at the
// end of Parser.
List<VAR_Segment> varianceClinicalHistory1 = new List<VAR_Segment>();



// roleClinicalHistoryObject

if (CCU_I20_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure.Contains(firstSegment))

{

List<string> currentSegments = new List<string>();

while (CCU_I20_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure.Contains(firstSegment))

{

// Unlike a repeating member, this run is not split at starting IDs: all consecutive matching lines
// go into one instance.
currentSegments.Add(segments[count++]);

if (count < segments.Length)

firstSegment = segments[count].Substring(0, 3);

else

{

// An empty ID at the end matches nothing, so the VAR loop below does not run.
firstSegment = "";

break;

}

}

roleClinicalHistoryObject = new CCU_I20_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure(currentSegments.ToArray(), fieldSeperator, encodingChars);

}



// varianceClinicalHistory (VAR)

while (firstSegment == "VAR")

{

// VAR lines are taken only after the nested group. Any VAR that the nested group's Contains also
// accepted would already have been claimed by the loop above.
varianceClinicalHistory1.Add(new VAR_Segment(segments[count++], fieldSeperator, encodingChars));

firstSegment = count < segments.Length ? segments[count].Substring(0, 3) : "";

}

this.varianceClinicalHistory = varianceClinicalHistory1.ToArray();

}



public static bool Contains(string str)

{

if (str == "VAR")

return true;



if (CCU_I20_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure.Contains(str))

return true;

return false;

}



public static bool StartOfStructure(string str)

{

// Starting IDs come from the nested group alone, because it is read first; VAR never begins this
// group.
if (CCU_I20_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_ROLE_CLINICAL_HISTORY_OBJECT_Structure.StartOfStructure(str))

return true;

return false;

}



protected override String StructureToString(char fieldSeperator, char[] encodingChars)

{

StringBuilder output = new StringBuilder();

StringBuilder temp = new StringBuilder();

// The nested object's text is appended without an added CR, while each VAR below gets its own.
char cr = (char)HL7Constants.ASCII_CR;





// roleClinicalHistoryObject

if (roleClinicalHistoryObject != null)

output.Append(roleClinicalHistoryObject.ToString(fieldSeperator, encodingChars));



// varianceClinicalHistory (VAR)

if (varianceClinicalHistory != null && varianceClinicalHistory.Count() != 0)

{

foreach (VAR_Segment segment in varianceClinicalHistory)

temp.Append(cr + segment.ToString(fieldSeperator, encodingChars));

output.Append(temp);

temp = new StringBuilder();

}

return output.ToString();

}

}

}
