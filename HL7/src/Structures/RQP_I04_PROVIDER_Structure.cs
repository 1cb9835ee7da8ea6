/*
 * Parses and encodes a provider group: an optional PRD, then zero or more CTD contact segments.
 * Parser steps an offset through the segment strings by their first three characters and stops at
 * the first ID out of place. StructureToString writes PRD, then each CTD, every one prefixed with
 * the carriage-return delimiter. StartOfStructure recognises PRD, and Contains recognises both PRD
 * and CTD.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures{
public class RQP_I04_PROVIDER_Structure :  Structure
{
#region Fields
private  HL7.Segments.PRD_Segment _providerData;
public HL7.Segments.PRD_Segment providerData
{ 
get { return _providerData; } 
set { _providerData = value; } 
}
private  HL7.Segments.CTD_Segment[] _contactData;
public HL7.Segments.CTD_Segment[] contactData
{ 
get { return _contactData; } 
set { _contactData = value; } 
}

#endregion

#region constructures 
public RQP_I04_PROVIDER_Structure() { }
public RQP_I04_PROVIDER_Structure(string[] segments)
{
StructureParser(segments,'|',new char[]{'^', '~', '\\', '&'});
}
public RQP_I04_PROVIDER_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
{
StructureParser(segments,fieldSeperator,encodingChars);
}
#endregion

#region parser
protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) 
{ 
int segmentOffset = 0; 
// Requires a first string of at least three characters; shorter input or an empty array throws.
string next = segments[segmentOffset].Substring(0,3);
List<CTD_Segment> contactData1 = new List<CTD_Segment>();
if( next == "PRD" ) 
{ 
providerData = new PRD_Segment(segments[segmentOffset++],fieldSeperator,encodingChars); 
next = segmentOffset<segments.Length?segments[segmentOffset].Substring(0,3):""; 
}
// Takes CTDs until the ID changes or the offset passes the end, where next becomes ""; a PRD after
// a CTD is left unread.
while( next == "CTD" ) 
{ 
contactData1.Add(new CTD_Segment(segments[segmentOffset++],fieldSeperator,encodingChars)); 
next = segmentOffset<segments.Length?segments[segmentOffset].Substring(0,3):""; 
}
// Stores an empty array, not null, when no CTD follows.
contactData = contactData1.ToArray();
}
#endregion

#region contains
public static bool Contains(string str)
{
switch(str)
{
case "PRD" :
	;
	return true;
case "CTD" :
	;
	return true;
default :
	return false;}
}
#endregion

#region start of struct
public static bool StartOfStructure(string str)
{
switch(str)
{
case "PRD" :
	;
	return true;
default :
	return false;}
}
#endregion

#region encoder
protected override string StructureToString(char fieldSeperator, char[] encodingChars)
{
StringBuilder result = new StringBuilder();
StringBuilder segment = new StringBuilder();
char segmentDelimiter = (char)HL7Constants.ASCII_CR;

if( providerData!=null)
{
result.Append(segmentDelimiter+providerData.ToString(fieldSeperator,encodingChars));
}
// Both a null and an empty contact array are skipped, so a PRD-only group encodes as "\rPRD...".
if( contactData!=null && contactData.Count()!=0)
{
foreach(var item in contactData)
{
segment.Append(segmentDelimiter);
segment.Append(item.ToString(fieldSeperator,encodingChars));
}
result.Append(segment);
segment = new StringBuilder();
}
return result.ToString();
}
#endregion
}}
