/*
 * Reads an optional PRD segment and then every consecutive CTD segment, and writes them back with
 * a CR before each. Only PRD starts the group, while CTD is also accepted as a member by Contains.
 */
using System;

using System.Collections.Generic;

using System.Linq;

using System.Text;

using HL7.Segments;



namespace HL7.Structures

{

public class CCR_I16_PROVIDER_CONTACT_Structure : Structure

{

private PRD_Segment providerData1;

/// <summary>
/// Becomes an empty array, not null, after parsing input with no CTD lines.
/// </summary>
private CTD_Segment[] contactData1;

public PRD_Segment providerData { get => providerData1; set => providerData1 = value; }
public CTD_Segment[] contactData { get => contactData1; set => contactData1 = value; }
public CCR_I16_PROVIDER_CONTACT_Structure()

{

}



public CCR_I16_PROVIDER_CONTACT_Structure(string[] segments)

{

StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });

}



public CCR_I16_PROVIDER_CONTACT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)

{

StructureParser(segments, fieldSeperator, encodingChars);

}



protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)

{

int count = 0;

// An empty array or a line shorter than three characters throws here, because the ID is the line's
// first three characters.
string firstSegment = segments[count].Substring(0, 3);

// This local list hides the field of the same name until it is copied through the property at the
// end of Parser.
List<CTD_Segment> contactData1 = new List<CTD_Segment>();



// providerData (PRD)

if (firstSegment == "PRD")

{

providerData = new PRD_Segment(segments[count++], fieldSeperator, encodingChars);

firstSegment = count < segments.Length ? segments[count].Substring(0, 3) : "";

}



// contactData (CTD)

while (firstSegment == "CTD")

{

// Repeats until a non-CTD ID or the end of input. For [PRD, CTD, CTD], count moves 1, 2, 3, and
// the loop stops on the empty ID.
contactData1.Add(new CTD_Segment(segments[count++], fieldSeperator, encodingChars));

firstSegment = count < segments.Length ? segments[count].Substring(0, 3) : "";

}

this.contactData = contactData1.ToArray();

}



public static bool Contains(string str)

{

if (str == "PRD")

return true;



if (str == "CTD")

return true;

return false;

}



public static bool StartOfStructure(string str)

{

if (str == "PRD")

return true;

return false;

}



protected override String StructureToString(char fieldSeperator, char[] encodingChars)

{

StringBuilder output = new StringBuilder();

StringBuilder temp = new StringBuilder();

char cr = (char)HL7Constants.ASCII_CR;





// providerData (PRD)

if (providerData != null)

output.Append(cr + providerData.ToString(fieldSeperator, encodingChars));



// contactData (CTD)

if (contactData != null && contactData.Count() != 0)

{

// Each CTD gets its own CR, like the PRD above, giving CR PRD CR CTD CR CTD for two contacts.
foreach (CTD_Segment segment in contactData)

temp.Append(cr + segment.ToString(fieldSeperator, encodingChars));

output.Append(temp);

temp = new StringBuilder();

}

return output.ToString();

}

}

}
