/*
 * Parses a patient group made of an optional PID segment, then a nested patient-visit structure,
 * then any number of nested pathway structures, and serializes them back in that order. Parser
 * walks the segment array once with a shared index. For each nested type, it gathers the
 * consecutive segments whose code that type's Contains accepts and hands the gathered strings to
 * that type's constructor. Repeated pathways are split wherever StartOfStructure reports a new
 * start. This class's own Contains accepts PID or any code of either nested type, so an enclosing
 * parser can gather a whole patient group the same way.
 */
using System;
using System.Collections.Generic;
using HL7;
using HL7.Structures;
using System.Linq;
using System.Text;
using CDA.CDA;
using HL7.DataTypes;
using HL7.Segments;
using HL7.Tables;

namespace HL7
{
 namespace Structures
 {
  public class PTR_PCF_PATIENT_Structure : Structure
  {
private PID_Segment _patientIdentification;
public PID_Segment patientIdentification
{
 get { return _patientIdentification; }
 set { _patientIdentification = value; }
}
private PTR_PCF_PATIENT_PATIENT_VISIT_Structure _patientVisit;
public PTR_PCF_PATIENT_PATIENT_VISIT_Structure patientVisit
{
 get { return _patientVisit; }
 set { _patientVisit = value; }
}
private PTR_PCF_PATIENT_PATHWAY_Structure[] _pathway1;
public PTR_PCF_PATIENT_PATHWAY_Structure[] pathway1
{
 get { return _pathway1; }
 set { _pathway1 = value; }
}
public PTR_PCF_PATIENT_Structure() { }

public PTR_PCF_PATIENT_Structure(string[] segments)
{
StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
}
public PTR_PCF_PATIENT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
{
StructureParser(segments, fieldSeperator, encodingChars);
}
protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
{
int index = 0;
// The first segment must exist and be at least three characters long, or this throws.
string seg = segments[index].Substring(0, 3);
List<PTR_PCF_PATIENT_PATHWAY_Structure> pathway1List = new List<PTR_PCF_PATIENT_PATHWAY_Structure>();
if (seg == "PID")
{
patientIdentification = new PID_Segment(segments[index++], fieldSeperator, encodingChars);
seg = index < segments.Length ? segments[index].Substring(0, 3) : "";
}

    // Holds raw segment strings for one nested structure at a time. It is replaced before each
    // use.
    List<string> tempStructList;
if (PTR_PCF_PATIENT_PATIENT_VISIT_Structure.Contains(seg))
{
tempStructList = new List<string>();
while (PTR_PCF_PATIENT_PATIENT_VISIT_Structure.Contains(seg))
{
tempStructList.Add(segments[index++]);
// At the end of the array the code is cleared and the loop is left, so no index past the last
// segment is read.
if (index < segments.Length)
seg = segments[index].Substring(0, 3);
else
{
seg = "";
break;
}
}
patientVisit = new PTR_PCF_PATIENT_PATIENT_VISIT_Structure(tempStructList.ToArray(), fieldSeperator, encodingChars);
}
if (PTR_PCF_PATIENT_PATHWAY_Structure.Contains(seg))
{
tempStructList = new List<string>();
while (PTR_PCF_PATIENT_PATHWAY_Structure.Contains(seg))
{
// A start code closes the group gathered so far and opens a new one. The Count check stops the
// first segment from closing an empty group. It also means that if a run does not begin with a
// start code, those leading segments still form the first group.
if (PTR_PCF_PATIENT_PATHWAY_Structure.StartOfStructure(seg) && tempStructList.Count > 0)
{
pathway1List.Add(new PTR_PCF_PATIENT_PATHWAY_Structure(tempStructList.ToArray(), fieldSeperator, encodingChars));
tempStructList = new List<string>();
}
tempStructList.Add(segments[index++]);
if (index < segments.Length)
seg = segments[index].Substring(0, 3);
else
{
seg = "";
break;
}
}
// The last group is never closed inside the loop, so it is added here. For example, if
// StartOfStructure is true at the first and third of four gathered segments, the loop adds the
// first two as one pathway and this line adds the last two.
pathway1List.Add(new PTR_PCF_PATIENT_PATHWAY_Structure(tempStructList.ToArray(), fieldSeperator, encodingChars));
}
// pathway1 is an empty array, not null, when no pathway segments follow.
pathway1 = pathway1List.ToArray();
}
public static bool Contains(string str)
{
if (str == "PID") return true;
if (PTR_PCF_PATIENT_PATIENT_VISIT_Structure.Contains(str)) return true;
if (PTR_PCF_PATIENT_PATHWAY_Structure.Contains(str)) return true;
return false;
}
public static bool StartOfStructure(string str)
{
if (str == "PID") return true;
return false;
}
protected override string StructureToString(char fieldSeperator, char[] encodingChars)
{
StringBuilder cachedString = new StringBuilder();
StringBuilder emmittedstring = new StringBuilder();
char cr = (char)HL7Constants.ASCII_CR;
if (patientIdentification != null)
{
cachedString.Append(cr + patientIdentification.ToString(fieldSeperator, encodingChars));
}
if (patientVisit != null)
{
// The nested structure's text is appended as returned. Unlike the PID above, no carriage return is
// added before it here.
cachedString.Append(patientVisit.ToString(fieldSeperator, encodingChars));
}
if (pathway1 != null && pathway1.Count() != 0)
{
foreach(var item in pathway1)
{
emmittedstring.Append(item.ToString(fieldSeperator, encodingChars));
}
cachedString.Append(emmittedstring);
emmittedstring = new StringBuilder();
}
return cachedString.ToString();
}
}
}
}
