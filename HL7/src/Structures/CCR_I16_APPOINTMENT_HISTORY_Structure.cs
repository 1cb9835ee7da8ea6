/*
 * Parses a group made of an optional SCH segment followed by any number of resource sub-groups,
 * and rebuilds its text. One index walks the segment lines: SCH is read first, then consecutive
 * lines that the resource structure's Contains accepts are gathered. A new resource instance
 * starts at each line its StartOfStructure accepts. Contains covers SCH plus every resource ID,
 * and only SCH starts this group.
 */
using System;

using System.Collections.Generic;

using System.Linq;

using System.Text;

using HL7.Segments;



namespace HL7.Structures

{

public class CCR_I16_APPOINTMENT_HISTORY_Structure : Structure

{

private SCH_Segment scheduleActivityInformation1;

/// <summary>
/// Set to an empty array, not null, when the input has no resource lines; it stays null after the
/// parameterless constructor.
/// </summary>
private CCR_I16_APPOINTMENT_HISTORY_RESOURCES_Structure[] resources1;

public SCH_Segment scheduleActivityInformation { get => scheduleActivityInformation1; set => scheduleActivityInformation1 = value; }
public CCR_I16_APPOINTMENT_HISTORY_RESOURCES_Structure[] resources { get => resources1; set => resources1 = value; }
public CCR_I16_APPOINTMENT_HISTORY_Structure()

{

}



public CCR_I16_APPOINTMENT_HISTORY_Structure(string[] segments)

{

StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });

}



public CCR_I16_APPOINTMENT_HISTORY_Structure(string[] segments, char fieldSeperator, char[] encodingChars)

{

StructureParser(segments, fieldSeperator, encodingChars);

}



protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)

{

int count = 0;

string firstSegment = segments[count].Substring(0, 3);

// This local list hides the field of the same name inside Parser; the result reaches the field
// only through the property assignment at the end.
List<CCR_I16_APPOINTMENT_HISTORY_RESOURCES_Structure> resources1 = new List<CCR_I16_APPOINTMENT_HISTORY_RESOURCES_Structure>();



// scheduleActivityInformation (SCH)

if (firstSegment == "SCH")

{

scheduleActivityInformation = new SCH_Segment(segments[count++], fieldSeperator, encodingChars);

firstSegment = count < segments.Length ? segments[count].Substring(0, 3) : "";

}



// resources

if (CCR_I16_APPOINTMENT_HISTORY_RESOURCES_Structure.Contains(firstSegment))

{

List<string> currentSegments = new List<string>();

while (CCR_I16_APPOINTMENT_HISTORY_RESOURCES_Structure.Contains(firstSegment))

{

// A starting ID closes the lines gathered so far as one instance. For IDs A B A where only A
// starts a group, the loop yields [A, B] here and later [A].
if (CCR_I16_APPOINTMENT_HISTORY_RESOURCES_Structure.StartOfStructure(firstSegment) && currentSegments.Count > 0)

{

resources1.Add(new CCR_I16_APPOINTMENT_HISTORY_RESOURCES_Structure(currentSegments.ToArray(), fieldSeperator, encodingChars));

currentSegments = new List<string>();

}



currentSegments.Add(segments[count++]);

if (count < segments.Length)

firstSegment = segments[count].Substring(0, 3);

else

{

// Stopping at the end keeps the loop from reading an index past the array.
firstSegment = "";

break;

}

}

// The last gathered run has no following starter to close it, so it is added here.
resources1.Add(new CCR_I16_APPOINTMENT_HISTORY_RESOURCES_Structure(currentSegments.ToArray(), fieldSeperator, encodingChars));

}

this.resources = resources1.ToArray();

}



public static bool Contains(string str)

{

if (str == "SCH")

return true;



// Delegates so that every resource ID also counts as part of this group for an enclosing parser.
if (CCR_I16_APPOINTMENT_HISTORY_RESOURCES_Structure.Contains(str))

return true;

return false;

}



public static bool StartOfStructure(string str)

{

if (str == "SCH")

return true;

return false;

}



protected override String StructureToString(char fieldSeperator, char[] encodingChars)

{

StringBuilder output = new StringBuilder();

StringBuilder temp = new StringBuilder();

char cr = (char)HL7Constants.ASCII_CR;





// scheduleActivityInformation (SCH)

if (scheduleActivityInformation != null)

output.Append(cr + scheduleActivityInformation.ToString(fieldSeperator, encodingChars));



// resources

if (resources != null && resources.Count() != 0)

{

// No CR is added here; each resource's text is appended as its ToString returns it.
foreach (CCR_I16_APPOINTMENT_HISTORY_RESOURCES_Structure segment in resources)

temp.Append(segment.ToString(fieldSeperator, encodingChars));

output.Append(temp);

temp = new StringBuilder();

}

return output.ToString();

}

}

}
