/*
 * Reads and writes a patient-visit group: an optional PV1, then an optional PV2, then any number
 * of PRT segments. Parser advances one offset through the segment strings, matching each string's
 * first three characters against these IDs in that fixed order. StructureToString emits whatever
 * is present in the same order, each segment preceded by the carriage-return delimiter. Contains
 * accepts all three IDs, while StartOfStructure accepts only PV1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures{
public class RGV_O15_PATIENT_PATIENT_VISIT_Structure :  Structure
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
private  HL7.Segments.PRT_Segment[] _participationForPatientVisit;
public HL7.Segments.PRT_Segment[] participationForPatientVisit
{ 
get { return _participationForPatientVisit; } 
set { _participationForPatientVisit = value; } 
}

#endregion

#region constructures 
public RGV_O15_PATIENT_PATIENT_VISIT_Structure() { }
public RGV_O15_PATIENT_PATIENT_VISIT_Structure(string[] segments)
{
StructureParser(segments,'|',new char[]{'^', '~', '\\', '&'});
}
public RGV_O15_PATIENT_PATIENT_VISIT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
{
StructureParser(segments,fieldSeperator,encodingChars);
}
#endregion

#region parser
protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) 
{ 
int segmentOffset = 0; 
// Reading index 0 without a length check means an empty array, or a first string under three
// characters, throws.
string next = segments[segmentOffset].Substring(0,3);
List<PRT_Segment> participationForPatientVisit1 = new List<PRT_Segment>();
if( next == "PV1" ) 
{ 
patientVisit = new PV1_Segment(segments[segmentOffset++],fieldSeperator,encodingChars); 
next = segmentOffset<segments.Length?segments[segmentOffset].Substring(0,3):""; 
}
// PV2 is taken even when no PV1 preceded it, because each check only looks at next.
if( next == "PV2" ) 
{ 
patientVisitAdditionalInfo = new PV2_Segment(segments[segmentOffset++],fieldSeperator,encodingChars); 
next = segmentOffset<segments.Length?segments[segmentOffset].Substring(0,3):""; 
}
// Collects consecutive PRTs until the ID changes or the array ends, when next becomes "". A PV1 or
// PV2 after a PRT is not read back.
while( next == "PRT" ) 
{ 
participationForPatientVisit1.Add(new PRT_Segment(segments[segmentOffset++],fieldSeperator,encodingChars)); 
next = segmentOffset<segments.Length?segments[segmentOffset].Substring(0,3):""; 
}
// Leaves an empty array rather than null when no PRT was found; the singular fields stay null when
// absent.
participationForPatientVisit = participationForPatientVisit1.ToArray();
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
case "PRT" :
	;
	return true;
default :
	return false;}
}
#endregion

#region start of struct
/// <summary>
/// Only PV1 opens this group, although Parser itself tolerates a group that starts at PV2 or PRT.
/// </summary>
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
// Each segment is prefixed, not suffixed, by the delimiter, so the result begins with a carriage
// return unless nothing is set.
result.Append(segmentDelimiter+patientVisit.ToString(fieldSeperator,encodingChars));
}
if( patientVisitAdditionalInfo!=null)
{
result.Append(segmentDelimiter+patientVisitAdditionalInfo.ToString(fieldSeperator,encodingChars));
}
// A null or empty participation array contributes nothing.
if( participationForPatientVisit!=null && participationForPatientVisit.Count()!=0)
{
foreach(var item in participationForPatientVisit)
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
