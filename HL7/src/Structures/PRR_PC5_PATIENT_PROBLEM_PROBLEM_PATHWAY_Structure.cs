/*
 * Groups one PTH segment with the run of VAR segments that follows it, and parses and serializes
 * them. Parser walks the array once. It takes a PTH if one comes first, then every consecutive
 * VAR. It stops at the first other code, and any later segments are left unread. Contains and
 * StartOfStructure tell an enclosing parser that PTH and VAR belong here and that PTH opens a new
 * group.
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
  public class PRR_PC5_PATIENT_PROBLEM_PROBLEM_PATHWAY_Structure : Structure
  {
private global::HL7.Segments.PTH_Segment _detailPathway;
public global::HL7.Segments.PTH_Segment detailPathway
{
 get { return _detailPathway; }
 set { _detailPathway = value; }
}
private global::HL7.Segments.VAR_Segment[] _variancePathway;
public global::HL7.Segments.VAR_Segment[] variancePathway
{
 get { return _variancePathway; }
 set { _variancePathway = value; }
}
public PRR_PC5_PATIENT_PROBLEM_PROBLEM_PATHWAY_Structure() { }

public PRR_PC5_PATIENT_PROBLEM_PROBLEM_PATHWAY_Structure(string[] segments)
{
StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
}
public PRR_PC5_PATIENT_PROBLEM_PROBLEM_PATHWAY_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
{
StructureParser(segments, fieldSeperator, encodingChars);
}
protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
{
int index = 0;
// At least one segment of three or more characters is required, or this throws.
string seg = segments[index].Substring(0, 3);
// VAR segments gather here and become an array afterwards. So once Parser runs, variancePathway is
// an empty array rather than null when no VAR follows.
List<global::HL7.Segments.VAR_Segment> variancePathwayList = new List<global::HL7.Segments.VAR_Segment>();
if (seg == "PTH")
{
detailPathway = new global::HL7.Segments.PTH_Segment(segments[index++], fieldSeperator, encodingChars);
seg = index < segments.Length ? segments[index].Substring(0, 3) : "";
}
// For example, PTH, VAR, VAR, PID gives detailPathway plus two variances. The loop stops at PID
// with index 3.
while (seg == "VAR")
{
variancePathwayList.Add(new global::HL7.Segments.VAR_Segment(segments[index++], fieldSeperator, encodingChars));
seg = index < segments.Length ? segments[index].Substring(0, 3) : "";
}
variancePathway = variancePathwayList.ToArray();
}
public static bool Contains(string str)
{
if (str == "PTH") return true;
if (str == "VAR") return true;
return false;
}
public static bool StartOfStructure(string str)
{
if (str == "PTH") return true;
return false;
}
protected override string StructureToString(char fieldSeperator, char[] encodingChars)
{
StringBuilder cachedString = new StringBuilder();
StringBuilder emmittedstring = new StringBuilder();
char cr = (char)HL7Constants.ASCII_CR;
if (detailPathway != null)
{
cachedString.Append(cr + detailPathway.ToString(fieldSeperator, encodingChars));
}
// Each variance is written on its own line behind a carriage return. A null or empty array adds
// nothing.
if (variancePathway != null && variancePathway.Count() != 0)
{
foreach(var item in variancePathway)
{
emmittedstring.Append(cr);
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
