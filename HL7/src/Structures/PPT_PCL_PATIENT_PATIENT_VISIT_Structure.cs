/*
 * Holds a patient-visit group made of an optional PV1 segment and an optional PV2 segment. It
 * parses the group from raw segment strings and writes it back out. Parser reads forward from
 * index 0 and fills a field only when the next three-character code matches. Contains and
 * StartOfStructure let an enclosing structure tell which codes belong here and that PV1 opens a
 * group.
 */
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
  public class PPT_PCL_PATIENT_PATIENT_VISIT_Structure : Structure
  {
private global::HL7.Segments.PV1_Segment _patientVisit;
public global::HL7.Segments.PV1_Segment patientVisit
{
 get { return _patientVisit; }
 set { _patientVisit = value; }
}
private global::HL7.Segments.PV2_Segment _patientVisit1;
public global::HL7.Segments.PV2_Segment patientVisit1
{
 get { return _patientVisit1; }
 set { _patientVisit1 = value; }
}
public PPT_PCL_PATIENT_PATIENT_VISIT_Structure() { }

public PPT_PCL_PATIENT_PATIENT_VISIT_Structure(string[] segments)
{
// Uses the standard HL7 defaults: '|' between fields, and ^ ~ \ & as the component, repetition,
// escape and subcomponent characters.
StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
}
public PPT_PCL_PATIENT_PATIENT_VISIT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
{
StructureParser(segments, fieldSeperator, encodingChars);
}
protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
{
int index = 0;
// The array must hold at least one segment of three or more characters, or this indexing throws.
// Order matters. If the input is PV2 then PV1, the PV2 is taken, the method ends, and the PV1 is
// never read.
string seg = segments[index].Substring(0, 3);
if (seg == "PV1")
{
patientVisit = new global::HL7.Segments.PV1_Segment(segments[index++], fieldSeperator, encodingChars);
// At the end of the array the code becomes empty, so the PV2 test fails without reading past the
// last element.
seg = index < segments.Length ? segments[index].Substring(0, 3) : "";
}
if (seg == "PV2")
{
patientVisit1 = new global::HL7.Segments.PV2_Segment(segments[index++], fieldSeperator, encodingChars);
seg = index < segments.Length ? segments[index].Substring(0, 3) : "";
}
}
public static bool Contains(string str)
{
if (str == "PV1") return true;
if (str == "PV2") return true;
return false;
}
public static bool StartOfStructure(string str)
{
if (str == "PV1") return true;
return false;
}
protected override string StructureToString(char fieldSeperator, char[] encodingChars)
{
StringBuilder cachedString = new StringBuilder();
StringBuilder emmittedstring = new StringBuilder();
char cr = (char)HL7Constants.ASCII_CR;
// A field left null by Parser is skipped. Each segment written is prefixed by a carriage return,
// so non-empty output starts with CR and has no trailing one.
if (patientVisit != null)
{
cachedString.Append(cr + patientVisit.ToString(fieldSeperator, encodingChars));
}
if (patientVisit1 != null)
{
cachedString.Append(cr + patientVisit1.ToString(fieldSeperator, encodingChars));
}
return cachedString.ToString();
}
}
}
}
