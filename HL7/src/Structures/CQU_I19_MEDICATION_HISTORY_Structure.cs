/*
 * Parses, in a fixed order, a group made of an optional ORC segment, an order-detail sub-group, an
 * encoding-detail sub-group, repeated administration-detail sub-groups and any number of CTI
 * segments, and writes them back in the same order. One index moves through the lines. Each
 * sub-group block gathers the consecutive lines its structure's Contains accepts and builds that
 * structure from them. Only the repeated administration block splits its run at starting IDs.
 * Contains accepts ORC, CTI and every sub-group ID, while only ORC starts this group.
 */
using System;

using System.Collections.Generic;

using System.Linq;

using System.Text;

using HL7.Segments;



namespace HL7.Structures

{

public class CQU_I19_MEDICATION_HISTORY_Structure : Structure

{

private ORC_Segment commonOrder1;

/// <summary>
/// Becomes an empty array after parsing when no CTI lines are found, whereas the single sub-groups
/// stay null when absent.
/// </summary>
private CTI_Segment[] clinicalTrialIdentification1;

private CQU_I19_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure medicationOrderDetail1;

private CQU_I19_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure medicationEncodingDetail1;

/// <summary>
/// Holds one entry per administration sub-group; it is an empty array, not null, after parsing
/// input without one.
/// </summary>
private CQU_I19_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure[] medicationAdministrationDetail1;

public ORC_Segment commonOrder { get => commonOrder1; set => commonOrder1 = value; }
public CTI_Segment[] clinicalTrialIdentification { get => clinicalTrialIdentification1; set => clinicalTrialIdentification1 = value; }
public CQU_I19_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure medicationOrderDetail { get => medicationOrderDetail1; set => medicationOrderDetail1 = value; }
public CQU_I19_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure medicationEncodingDetail { get => medicationEncodingDetail1; set => medicationEncodingDetail1 = value; }
public CQU_I19_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure[] medicationAdministrationDetail { get => medicationAdministrationDetail1; set => medicationAdministrationDetail1 = value; }
public CQU_I19_MEDICATION_HISTORY_Structure()

{

}



public CQU_I19_MEDICATION_HISTORY_Structure(string[] segments)

{

StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });

}



public CQU_I19_MEDICATION_HISTORY_Structure(string[] segments, char fieldSeperator, char[] encodingChars)

{

StructureParser(segments, fieldSeperator, encodingChars);

}



protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)

{

int count = 0;

// The ID is the first three characters of the line, so an empty array or a line shorter than three
// characters throws here.
string firstSegment = segments[count].Substring(0, 3);

// These locals hide the fields of the same names; their contents reach the fields through the
// property assignments at the end of Parser.
List<CTI_Segment> clinicalTrialIdentification1 = new List<CTI_Segment>();

List<CQU_I19_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure> medicationAdministrationDetail1 = new List<CQU_I19_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure>();



// commonOrder (ORC)

if (firstSegment == "ORC")

{

commonOrder = new ORC_Segment(segments[count++], fieldSeperator, encodingChars);

firstSegment = count < segments.Length ? segments[count].Substring(0, 3) : "";

}



// A shared buffer for the sub-group blocks. Each block starts it afresh, so lines never carry over
// from one group to the next.
List<string> currentSegments;



// medicationOrderDetail

if (CQU_I19_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure.Contains(firstSegment))

{

// Each block takes every line its Contains accepts, so the order of these blocks decides which
// sub-group claims an ID that several of them accept.
currentSegments = new List<string>();

while (CQU_I19_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure.Contains(firstSegment))

{

// All consecutive matching lines go into the one order-detail instance, with no split at starting
// IDs.
currentSegments.Add(segments[count++]);

if (count < segments.Length)

firstSegment = segments[count].Substring(0, 3);

else

{

firstSegment = "";

break;

}

}

medicationOrderDetail = new CQU_I19_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure(currentSegments.ToArray(), fieldSeperator, encodingChars);

}



// medicationEncodingDetail

if (CQU_I19_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure.Contains(firstSegment))

{

currentSegments = new List<string>();

while (CQU_I19_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure.Contains(firstSegment))

{

currentSegments.Add(segments[count++]);

if (count < segments.Length)

firstSegment = segments[count].Substring(0, 3);

else

{

// An empty ID at the end matches nothing, so the later blocks and the CTI loop are skipped.
firstSegment = "";

break;

}

}

medicationEncodingDetail = new CQU_I19_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure(currentSegments.ToArray(), fieldSeperator, encodingChars);

}



// medicationAdministrationDetail

if (CQU_I19_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure.Contains(firstSegment))

{

currentSegments = new List<string>();

while (CQU_I19_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure.Contains(firstSegment))

{

// A starting ID closes the current run. For sub-group IDs A B A B, where A starts the sub-group,
// two instances are built from [A, B] and [A, B].
if (CQU_I19_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure.StartOfStructure(firstSegment) && currentSegments.Count > 0)

{

medicationAdministrationDetail1.Add(new CQU_I19_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure(currentSegments.ToArray(), fieldSeperator, encodingChars));

currentSegments = new List<string>();

}



currentSegments.Add(segments[count++]);

if (count < segments.Length)

firstSegment = segments[count].Substring(0, 3);

else

{

firstSegment = "";

break;

}

}

// Adds the final run, which no later starter closed.
medicationAdministrationDetail1.Add(new CQU_I19_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure(currentSegments.ToArray(), fieldSeperator, encodingChars));

}



// clinicalTrialIdentification (CTI)

while (firstSegment == "CTI")

{

// The sub-group blocks have already run here, so sub-group lines that come after a CTI line are
// not read.
clinicalTrialIdentification1.Add(new CTI_Segment(segments[count++], fieldSeperator, encodingChars));

firstSegment = count < segments.Length ? segments[count].Substring(0, 3) : "";

}

this.clinicalTrialIdentification = clinicalTrialIdentification1.ToArray();

// Both arrays are assigned even when empty, so after parsing, callers see zero-length arrays
// rather than null.
this.medicationAdministrationDetail = medicationAdministrationDetail1.ToArray();

}



public static bool Contains(string str)

{

if (str == "ORC")

return true;



if (str == "CTI")

return true;



// Delegating to the sub-groups makes any of their IDs count as part of this group, so an enclosing
// run keeps those lines together.
if (CQU_I19_MEDICATION_HISTORY_MEDICATION_ORDER_DETAIL_Structure.Contains(str))

return true;



if (CQU_I19_MEDICATION_HISTORY_MEDICATION_ENCODING_DETAIL_Structure.Contains(str))

return true;



if (CQU_I19_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure.Contains(str))

return true;

return false;

}



public static bool StartOfStructure(string str)

{

// Only ORC opens this group; the sub-groups' starting IDs do not.
if (str == "ORC")

return true;

return false;

}



protected override String StructureToString(char fieldSeperator, char[] encodingChars)

{

StringBuilder output = new StringBuilder();

StringBuilder temp = new StringBuilder();

char cr = (char)HL7Constants.ASCII_CR;





// commonOrder (ORC)

if (commonOrder != null)

output.Append(cr + commonOrder.ToString(fieldSeperator, encodingChars));



// medicationOrderDetail

if (medicationOrderDetail != null)

output.Append(medicationOrderDetail.ToString(fieldSeperator, encodingChars));



// medicationEncodingDetail

if (medicationEncodingDetail != null)

output.Append(medicationEncodingDetail.ToString(fieldSeperator, encodingChars));



// medicationAdministrationDetail

if (medicationAdministrationDetail != null && medicationAdministrationDetail.Count() != 0)

{

// Sub-group text is appended without an extra CR, unlike the ORC and CTI segments, which each get
// one.
foreach (CQU_I19_MEDICATION_HISTORY_MEDICATION_ADMINISTRATION_DETAIL_Structure segment in medicationAdministrationDetail)

temp.Append(segment.ToString(fieldSeperator, encodingChars));

output.Append(temp);

temp = new StringBuilder();

}



// clinicalTrialIdentification (CTI)

if (clinicalTrialIdentification != null && clinicalTrialIdentification.Count() != 0)

{

foreach (CTI_Segment segment in clinicalTrialIdentification)

temp.Append(cr + segment.ToString(fieldSeperator, encodingChars));

output.Append(temp);

temp = new StringBuilder();

}

// The output order mirrors the parsing order: ORC, order detail, encoding detail, administration
// details, then CTI. An empty group gives an empty string.
return output.ToString();

}

}

}
