/*
 * Groups a ROL segment with the run of VAR segments that follows it, and parses and serializes
 * them. Parser reads forward once, taking a leading ROL and then each consecutive VAR. It stops at
 * the first other code, and any later segments are left unread. Contains reports which codes
 * belong to this group, and StartOfStructure reports that ROL begins one, for a parser that splits
 * repeated groups.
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
  public class PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_GOAL_ROLE_Structure : Structure
  {
private global::HL7.Segments.ROL_Segment _roleGoal;
public global::HL7.Segments.ROL_Segment roleGoal
{
 get { return _roleGoal; }
 set { _roleGoal = value; }
}
private global::HL7.Segments.VAR_Segment[] _varianceRole;
public global::HL7.Segments.VAR_Segment[] varianceRole
{
 get { return _varianceRole; }
 set { _varianceRole = value; }
}
public PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_GOAL_ROLE_Structure() { }

public PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_GOAL_ROLE_Structure(string[] segments)
{
StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
}
public PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_GOAL_ROLE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
{
StructureParser(segments, fieldSeperator, encodingChars);
}
protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
{
int index = 0;
// The array needs at least one segment of at least three characters, or this throws.
string seg = segments[index].Substring(0, 3);
// Collected VAR segments become an array afterwards, so varianceRole ends up empty rather than
// null when none are present.
List<global::HL7.Segments.VAR_Segment> varianceRoleList = new List<global::HL7.Segments.VAR_Segment>();
if (seg == "ROL")
{
roleGoal = new global::HL7.Segments.ROL_Segment(segments[index++], fieldSeperator, encodingChars);
seg = index < segments.Length ? segments[index].Substring(0, 3) : "";
}
// For example, ROL, VAR, OBX yields roleGoal and one variance. The loop stops at OBX with index 2.
while (seg == "VAR")
{
varianceRoleList.Add(new global::HL7.Segments.VAR_Segment(segments[index++], fieldSeperator, encodingChars));
seg = index < segments.Length ? segments[index].Substring(0, 3) : "";
}
varianceRole = varianceRoleList.ToArray();
}
public static bool Contains(string str)
{
if (str == "ROL") return true;
if (str == "VAR") return true;
return false;
}
public static bool StartOfStructure(string str)
{
if (str == "ROL") return true;
return false;
}
protected override string StructureToString(char fieldSeperator, char[] encodingChars)
{
StringBuilder cachedString = new StringBuilder();
StringBuilder emmittedstring = new StringBuilder();
char cr = (char)HL7Constants.ASCII_CR;
if (roleGoal != null)
{
cachedString.Append(cr + roleGoal.ToString(fieldSeperator, encodingChars));
}
// Each variance gets its own leading carriage return. A null or empty array writes nothing.
if (varianceRole != null && varianceRole.Count() != 0)
{
foreach(var item in varianceRole)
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
