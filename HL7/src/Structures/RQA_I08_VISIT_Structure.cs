/*
 * Reads and writes a visit group of at most one PV1 followed by at most one PV2. Parser matches
 * each segment string's first three characters in that order and stops at the first one that does
 * not fit. StructureToString writes the present segments back in the same order, each preceded by
 * the carriage-return delimiter. Contains accepts PV1 and PV2, and StartOfStructure only PV1.
 */
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures{
public class RQA_I08_VISIT_Structure :  Structure
{
#region Fields
private  HL7.Segments.PV1_Segment _patientVisit;
public HL7.Segments.PV1_Segment patientVisit
{ 
get { return _patientVisit; } 
set { _patientVisit = value; } 
}
private  HL7.Segments.PV2_Segment _patientVisitAdditionalInfo;
public HL7.Segments.PV2_Segment patientVisitAdditionalInfo
{ 
get { return _patientVisitAdditionalInfo; } 
set { _patientVisitAdditionalInfo = value; } 
}

#endregion

#region constructures 
public RQA_I08_VISIT_Structure() { }
public RQA_I08_VISIT_Structure(string[] segments)
{
StructureParser(segments,'|',new char[]{'^', '~', '\\', '&'});
}
public RQA_I08_VISIT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
{
StructureParser(segments,fieldSeperator,encodingChars);
}
#endregion

#region parser
protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) 
{ 
int segmentOffset = 0; 
// An empty array, or a first string under three characters, throws here.
string next = segments[segmentOffset].Substring(0,3);
if( next == "PV1" ) 
{ 
patientVisit = new PV1_Segment(segments[segmentOffset++],fieldSeperator,encodingChars); 
next = segmentOffset<segments.Length?segments[segmentOffset].Substring(0,3):""; 
}
// PV2 is accepted even with no PV1 before it; a second PV1 or PV2 is not consumed.
if( next == "PV2" ) 
{ 
patientVisitAdditionalInfo = new PV2_Segment(segments[segmentOffset++],fieldSeperator,encodingChars); 
next = segmentOffset<segments.Length?segments[segmentOffset].Substring(0,3):""; 
}
}
#endregion

#region contains
public static bool Contains(string str)
{
switch(str)
{
case "PV1" :
	;
	return true;
case "PV2" :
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
case "PV1" :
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

if( patientVisit!=null)
{
// The delimiter precedes each segment, so PV1 alone gives "\rPV1..." and nothing set gives "".
result.Append(segmentDelimiter+patientVisit.ToString(fieldSeperator,encodingChars));
}
if( patientVisitAdditionalInfo!=null)
{
result.Append(segmentDelimiter+patientVisitAdditionalInfo.ToString(fieldSeperator,encodingChars));
}
return result.ToString();
}
#endregion
}}
