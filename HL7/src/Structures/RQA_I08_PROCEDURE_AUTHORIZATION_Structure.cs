/*
 * Reads and writes an authorization group of at most one AUT segment and one CTD segment, in that
 * order. Parser checks the first three characters of each segment string, takes each ID at most
 * once and stops at the first mismatch. StructureToString writes the present segments back in the
 * same order, each preceded by the carriage-return delimiter. StartOfStructure accepts only AUT,
 * while Contains accepts both IDs.
 */
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures{
public class RQA_I08_PROCEDURE_AUTHORIZATION_Structure :  Structure
{
#region Fields
private  HL7.Segments.AUT_Segment _authorizationInformation;
public HL7.Segments.AUT_Segment authorizationInformation
{ 
get { return _authorizationInformation; } 
set { _authorizationInformation = value; } 
}
private  HL7.Segments.CTD_Segment _contactData;
public HL7.Segments.CTD_Segment contactData
{ 
get { return _contactData; } 
set { _contactData = value; } 
}

#endregion

#region constructures 
public RQA_I08_PROCEDURE_AUTHORIZATION_Structure() { }
public RQA_I08_PROCEDURE_AUTHORIZATION_Structure(string[] segments)
{
StructureParser(segments,'|',new char[]{'^', '~', '\\', '&'});
}
public RQA_I08_PROCEDURE_AUTHORIZATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
{
StructureParser(segments,fieldSeperator,encodingChars);
}
#endregion

#region parser
protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) 
{ 
int segmentOffset = 0; 
// Throws if the array is empty or its first string is under three characters.
string next = segments[segmentOffset].Substring(0,3);
if( next == "AUT" ) 
{ 
authorizationInformation = new AUT_Segment(segments[segmentOffset++],fieldSeperator,encodingChars); 
next = segmentOffset<segments.Length?segments[segmentOffset].Substring(0,3):""; 
}
// Only a single CTD is taken here; a second CTD, or anything else, is left unread.
if( next == "CTD" ) 
{ 
contactData = new CTD_Segment(segments[segmentOffset++],fieldSeperator,encodingChars); 
next = segmentOffset<segments.Length?segments[segmentOffset].Substring(0,3):""; 
}
}
#endregion

#region contains
public static bool Contains(string str)
{
switch(str)
{
case "AUT" :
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
case "AUT" :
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

if( authorizationInformation!=null)
{
// Each present segment is written with the delimiter in front, so AUT and CTD give
// "\rAUT...\rCTD...", and an empty group gives "".
result.Append(segmentDelimiter+authorizationInformation.ToString(fieldSeperator,encodingChars));
}
if( contactData!=null)
{
result.Append(segmentDelimiter+contactData.ToString(fieldSeperator,encodingChars));
}
return result.ToString();
}
#endregion
}}
