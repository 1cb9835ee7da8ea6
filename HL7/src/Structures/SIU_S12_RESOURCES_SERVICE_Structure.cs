/*
 * Reads and writes a scheduling-service group: an optional AIS segment followed by any number of
 * NTE notes. Parser matches each segment string's first three characters, takes AIS once, then
 * NTEs until another ID or the end appears. StructureToString writes AIS and then each note, each
 * preceded by the carriage-return delimiter. Contains accepts AIS and NTE, while StartOfStructure
 * accepts only AIS.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures{
public class SIU_S12_RESOURCES_SERVICE_Structure :  Structure
{
#region Fields
private  HL7.Segments.AIS_Segment _appointmentInformationService;
public HL7.Segments.AIS_Segment appointmentInformationService
{ 
get { return _appointmentInformationService; } 
set { _appointmentInformationService = value; } 
}
private  HL7.Segments.NTE_Segment[] _notesAndCommentsForTheAis;
public HL7.Segments.NTE_Segment[] notesAndCommentsForTheAis
{ 
get { return _notesAndCommentsForTheAis; } 
set { _notesAndCommentsForTheAis = value; } 
}

#endregion

#region constructures 
public SIU_S12_RESOURCES_SERVICE_Structure() { }
public SIU_S12_RESOURCES_SERVICE_Structure(string[] segments)
{
StructureParser(segments,'|',new char[]{'^', '~', '\\', '&'});
}
public SIU_S12_RESOURCES_SERVICE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
{
StructureParser(segments,fieldSeperator,encodingChars);
}
#endregion

#region parser
protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) 
{ 
int segmentOffset = 0; 
// Throws when the array is empty or its first string is shorter than three characters.
string next = segments[segmentOffset].Substring(0,3);
List<NTE_Segment> notesAndCom1 = new List<NTE_Segment>();
if( next == "AIS" ) 
{ 
appointmentInformationService = new AIS_Segment(segments[segmentOffset++],fieldSeperator,encodingChars); 
next = segmentOffset<segments.Length?segments[segmentOffset].Substring(0,3):""; 
}
// NTEs are gathered even if no AIS came first; scanning halts at the first other ID and leaves it
// and later strings unread.
while( next == "NTE" ) 
{ 
notesAndCom1.Add(new NTE_Segment(segments[segmentOffset++],fieldSeperator,encodingChars)); 
next = segmentOffset<segments.Length?segments[segmentOffset].Substring(0,3):""; 
}
// Always sets an array, empty when there were no notes, while appointmentInformationService stays
// null without an AIS.
notesAndCommentsForTheAis = notesAndCom1.ToArray();
}
#endregion

#region contains
public static bool Contains(string str)
{
switch(str)
{
case "AIS" :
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
case "AIS" :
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

if( appointmentInformationService!=null)
{
result.Append(segmentDelimiter+appointmentInformationService.ToString(fieldSeperator,encodingChars));
}
// Skips null or empty note arrays; AIS with one NTE encodes as "\rAIS...\rNTE...".
if( notesAndCommentsForTheAis!=null && notesAndCommentsForTheAis.Count()!=0)
{
foreach(var item in notesAndCommentsForTheAis)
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
