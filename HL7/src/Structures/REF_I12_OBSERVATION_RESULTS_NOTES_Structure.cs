/*
 * Reads and writes one group of segments: an optional OBX observation followed by any number of
 * NTE notes. Parser walks the segment strings in order and matches each one's first three
 * characters. StructureToString writes the segments back in that same order. Contains lists the
 * IDs Parser accepts, and StartOfStructure names the one it checks first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures{
public class REF_I12_OBSERVATION_RESULTS_NOTES_Structure :  Structure
{
#region Fields
private  HL7.Segments.OBX_Segment _observationResult;
public HL7.Segments.OBX_Segment observationResult
{ 
get { return _observationResult; } 
set { _observationResult = value; } 
}
private  HL7.Segments.NTE_Segment[] _notesAndComments;
public HL7.Segments.NTE_Segment[] notesAndComments
{ 
get { return _notesAndComments; } 
set { _notesAndComments = value; } 
}

#endregion

#region constructures 
public REF_I12_OBSERVATION_RESULTS_NOTES_Structure() { }
public REF_I12_OBSERVATION_RESULTS_NOTES_Structure(string[] segments)
{
StructureParser(segments,'|',new char[]{'^', '~', '\\', '&'});
}
public REF_I12_OBSERVATION_RESULTS_NOTES_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
{
StructureParser(segments,fieldSeperator,encodingChars);
}
#endregion

#region parser
protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) 
{ 
int segmentOffset = 0; 
// A segment string shorter than three characters makes Substring throw, and an empty array fails
// at index 0.
string next = segments[segmentOffset].Substring(0,3);
List<NTE_Segment> notesAndComments1 = new List<NTE_Segment>();
if( next == "OBX" ) 
{ 
observationResult = new OBX_Segment(segments[segmentOffset++],fieldSeperator,encodingChars); 
// Past the last segment, next becomes "", which ends matching without reading out of range.
next = segmentOffset<segments.Length?segments[segmentOffset].Substring(0,3):""; 
}
// Stops at the first non-NTE segment and leaves the rest unread; NTEs are collected even when no
// OBX came first.
while( next == "NTE" ) 
{ 
notesAndComments1.Add(new NTE_Segment(segments[segmentOffset++],fieldSeperator,encodingChars)); 
next = segmentOffset<segments.Length?segments[segmentOffset].Substring(0,3):""; 
}
// Always assigns an array, empty when there are no notes, while observationResult stays null
// without an OBX.
notesAndComments = notesAndComments1.ToArray();
}
#endregion

#region contains
public static bool Contains(string str)
{
switch(str)
{
case "OBX" :
	;
	return true;
case "NTE" :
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
case "OBX" :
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

if( observationResult!=null)
{
// The delimiter goes before each segment, so OBX with two NTEs gives "\rOBX...\rNTE...\rNTE...",
// and an empty group gives "".
result.Append(segmentDelimiter+observationResult.ToString(fieldSeperator,encodingChars));
}
if( notesAndComments!=null && notesAndComments.Count()!=0)
{
foreach(var item in notesAndComments)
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
