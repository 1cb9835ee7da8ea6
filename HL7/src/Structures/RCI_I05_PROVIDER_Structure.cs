/*
 * Groups one PRD segment with the CTD segments that follow it, and parses and serializes them.
 * Parser reads forward once, taking a leading PRD and then each consecutive CTD. It stops at the
 * first other code, and later segments are left unread. Contains and StartOfStructure let an
 * enclosing parser collect these codes and start a new group at each PRD.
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
  public class RCI_I05_PROVIDER_Structure : Structure
  {
private global::HL7.Segments.PRD_Segment _providerData;
public global::HL7.Segments.PRD_Segment providerData
{
 get { return _providerData; }
 set { _providerData = value; }
}
private global::HL7.Segments.CTD_Segment[] _contactData;
public global::HL7.Segments.CTD_Segment[] contactData
{
 get { return _contactData; }
 set { _contactData = value; }
}
public RCI_I05_PROVIDER_Structure() { }

public RCI_I05_PROVIDER_Structure(string[] segments)
{
StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
}
public RCI_I05_PROVIDER_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
{
StructureParser(segments, fieldSeperator, encodingChars);
}
protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
{
int index = 0;
// At least one segment of three or more characters is required, or this throws.
string seg = segments[index].Substring(0, 3);
// CTD segments gather in this list and become an array afterwards, so contactData is an empty
// array, not null, when there are none.
List<global::HL7.Segments.CTD_Segment> CTD = new List<global::HL7.Segments.CTD_Segment>();
if (seg == "PRD")
{
providerData = new global::HL7.Segments.PRD_Segment(segments[index++], fieldSeperator, encodingChars);
seg = index < segments.Length ? segments[index].Substring(0, 3) : "";
}
// For example, PRD, CTD, CTD, PRD yields providerData and two contacts. The loop stops at the
// second PRD with index 3, which this method never reads.
while (seg == "CTD")
{
CTD.Add(new global::HL7.Segments.CTD_Segment(segments[index++], fieldSeperator, encodingChars));
seg = index < segments.Length ? segments[index].Substring(0, 3) : "";
}
contactData = CTD.ToArray();
}
public static bool Contains(string str)
{
if (str == "PRD") return true;
if (str == "CTD") return true;
return false;
}
public static bool StartOfStructure(string str)
{
if (str == "PRD") return true;
return false;
}
protected override string StructureToString(char fieldSeperator, char[] encodingChars)
{
StringBuilder cachedString = new StringBuilder();
StringBuilder emmittedstring = new StringBuilder();
char cr = (char)HL7Constants.ASCII_CR;
// A null providerData is skipped and nothing is written for it.
if (providerData != null)
{
cachedString.Append(cr + providerData.ToString(fieldSeperator, encodingChars));
}
// Each contact is written on its own line behind a carriage return. A null or empty array adds
// nothing.
if (contactData != null && contactData.Count() != 0)
{
foreach(var item in contactData)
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
