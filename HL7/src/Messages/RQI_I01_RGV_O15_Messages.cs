/*
 * Two HL7 message classes that turn a list of segment lines into typed segment and group objects,
 * and turn those objects back into text. Each constructor passes its lines to the inherited
 * MessageParser, which reads the header and then calls the overridden Parser with the separators
 * it found. Parser moves through the lines once with a single index and takes segments by their
 * three-letter id in a fixed order. Once a segment fits no remaining slot, it and every line after
 * it are ignored. MessageToString writes the body back in the same order, and BuildACK builds an
 * accept reply from the stored header text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;
using HL7.Segments;
using HL7.Structures;
namespace HL7.Messages
{
/// <summary>
/// The body is read in this order: repeated SFT, optional UAC, provider groups, optional PID,
/// repeated NK1, one guarantor/insurance group, then repeated NTE.
/// </summary>
public class RQI_I01_Message:Message
{
private SFT_Segment[] _softwareSegment;

public SFT_Segment[] softwareSegment 
{
get { return _softwareSegment; }
set { _softwareSegment = value; }
}

private UAC_Segment _userAuthenticationCredential;

public UAC_Segment userAuthenticationCredential 
{
get { return _userAuthenticationCredential; }
set { _userAuthenticationCredential = value; }
}

private PID_Segment _patientIdentification;

public PID_Segment patientIdentification 
{
get { return _patientIdentification; }
set { _patientIdentification = value; }
}

private NK1_Segment[] _nextOfKinAssociatedParties;

public NK1_Segment[] nextOfKinAssociatedParties 
{
get { return _nextOfKinAssociatedParties; }
set { _nextOfKinAssociatedParties = value; }
}

private NTE_Segment[] _notesAndComments;

public NTE_Segment[] notesAndComments 
{
get { return _notesAndComments; }
set { _notesAndComments = value; }
}

/// <summary>
/// Holds one structure per provider group, split wherever StartOfStructure reports a start id.
/// </summary>
private RQI_I01_PROVIDER_Structure[] _provider;

public RQI_I01_PROVIDER_Structure[] provider 
{
get { return _provider; }
set { _provider = value; }
}

private RQI_I01_GUARANTOR_INSURANCE_Structure _guarantorInsurance;

public RQI_I01_GUARANTOR_INSURANCE_Structure guarantorInsurance 
{
get { return _guarantorInsurance; }
set { _guarantorInsurance = value; }
}

public RQI_I01_Message() { }
public RQI_I01_Message(string message)
{
// Splitting on both CR and LF turns a CRLF pair into an empty entry between segments, which
// MessageParser drops. Substring(0, 3) on any line shorter than three characters throws inside Parser.
MessageParser(message.Split(new char[] {'\r','\n'}));
}


/// <summary>
/// The lines are used as given, with no splitting, so each entry must already hold exactly one
/// segment.
/// </summary>
public RQI_I01_Message(string[] message)
{
MessageParser(message);
}

protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
{
// Segment 0 is the header, which the base parser reads before calling this method, so body parsing
// starts at 1. If only the header is present, this line gives an empty id because index 1 is out of range.
int index = 1;
string segmentId = index < segments.Length ? segments[index].Substring(0, 3) : "";
var softwareList = new List<SFT_Segment>();
var nextOfKinList = new List<NK1_Segment>();
var notesList = new List<NTE_Segment>();
var providerList = new List<RQI_I01_PROVIDER_Structure>();
// Repeated segments are read by a loop that moves on after each match. Optional ones are read by
// an if that takes at most one.
while (segmentId == "SFT")
{softwareList.Add(new SFT_Segment(segments[index++], fieldSeperator, encodingChars));
segmentId = index < segments.Length ? segments[index].Substring(0, 3) : "";
}
if (segmentId == "UAC")
{this.userAuthenticationCredential = new UAC_Segment(segments[index++], fieldSeperator, encodingChars);
segmentId = index < segments.Length ? segments[index].Substring(0, 3) : "";
}
// Contains accepts any id belonging to the provider group, so the group begins at whichever member
// appears first, even if that member is not a start id.
if (RQI_I01_PROVIDER_Structure.Contains(segmentId))
{var temp = new List<string>();
while (RQI_I01_PROVIDER_Structure.Contains(segmentId))
{
// The temp.Count check stops a leading start id from adding an empty group. With a start id S and
// another member M, the ids S M S M give two structures, [S,M] and [S,M].
if (RQI_I01_PROVIDER_Structure.StartOfStructure(segmentId) && temp.Count > 0)
{providerList.Add(new RQI_I01_PROVIDER_Structure(temp.ToArray(), fieldSeperator, encodingChars));
temp=new List<string>();
}temp.Add(segments[index++]);
if (index < segments.Length)
{
segmentId = segments[index].Substring(0, 3);
}
else { segmentId = ""; break; }
}
// The loop always adds at least one line, so the last group is never empty when it is added here.
providerList.Add(new RQI_I01_PROVIDER_Structure(temp.ToArray(), fieldSeperator, encodingChars));
}
if (segmentId == "PID")
{this.patientIdentification = new PID_Segment(segments[index++], fieldSeperator, encodingChars);
segmentId = index < segments.Length ? segments[index].Substring(0, 3) : "";
}
while (segmentId == "NK1")
{nextOfKinList.Add(new NK1_Segment(segments[index++], fieldSeperator, encodingChars));
segmentId = index < segments.Length ? segments[index].Substring(0, 3) : "";
}
// Unlike providers, all consecutive member segments go into a single guarantor/insurance
// structure, with no split on start ids.
if (RQI_I01_GUARANTOR_INSURANCE_Structure.Contains(segmentId))
{var temp = new List<string>();
while (RQI_I01_GUARANTOR_INSURANCE_Structure.Contains(segmentId))
{temp.Add(segments[index++]);
if (index < segments.Length)
{
segmentId = segments[index].Substring(0, 3);
}
else { segmentId = ""; break; }
}
guarantorInsurance = new RQI_I01_GUARANTOR_INSURANCE_Structure(temp.ToArray(), fieldSeperator, encodingChars);
}
while (segmentId == "NTE")
{notesList.Add(new NTE_Segment(segments[index++], fieldSeperator, encodingChars));
segmentId = index < segments.Length ? segments[index].Substring(0, 3) : "";
}
// Repeating parts are turned into arrays only here, so they are empty arrays, not null, when
// absent. Single segments and the guarantor group stay unset when absent.
this.softwareSegment = softwareList.ToArray();
this.nextOfKinAssociatedParties = nextOfKinList.ToArray();
this.notesAndComments = notesList.ToArray();
this.provider = providerList.ToArray();
}

/// <summary>
/// Every segment is written with a carriage return before it. The result therefore begins with a
/// separator and has no trailing one, so it can follow a header directly.
/// </summary>
protected override string MessageToString(char fieldSeperator, char[] encodingChars)
{
var result = new StringBuilder();
var buffer = new StringBuilder();
char separator = '\r';
// The null check must come first because Count() on a null array throws.
if (softwareSegment != null && softwareSegment.Count() != 0)
{
foreach (var item in softwareSegment)
{
buffer.Append(separator);
buffer.Append(item.ToString(fieldSeperator, encodingChars));
}
result.Append(buffer);
// The buffer is replaced after each repeating part so the next part does not write its segments
// again.
buffer = new StringBuilder();
}
if (userAuthenticationCredential != null)
{
result.Append(separator + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
}
// No separator is added for group structures. Their ToString output is appended as it is, so any
// separators must come from the structures themselves.
if (provider != null && provider.Count() != 0)
{
foreach (var item in provider)
{
buffer.Append(item.ToString(fieldSeperator, encodingChars));
}
result.Append(buffer);
buffer = new StringBuilder();
}
if (patientIdentification != null)
{
result.Append(separator + patientIdentification.ToString(fieldSeperator, encodingChars));
}
if (nextOfKinAssociatedParties != null && nextOfKinAssociatedParties.Count() != 0)
{
foreach (var item in nextOfKinAssociatedParties)
{
buffer.Append(separator);
buffer.Append(item.ToString(fieldSeperator, encodingChars));
}
result.Append(buffer);
buffer = new StringBuilder();
}
if (guarantorInsurance != null)
{
result.Append(guarantorInsurance.ToString(fieldSeperator, encodingChars));
}
if (notesAndComments != null && notesAndComments.Count() != 0)
{
foreach (var item in notesAndComments)
{
buffer.Append(separator);
buffer.Append(item.ToString(fieldSeperator, encodingChars));
}
result.Append(buffer);
buffer = new StringBuilder();
}
return result.ToString();
}

/// <summary>
/// The stored header text is parsed again, and the sending and receiving application and facility
/// are swapped so the reply is addressed back to the sender.
/// </summary>
protected override ACK_Message BuildACK()
{
var ack = new ACK_Message();
var mshsegEnum = new MSH_Segment(this.messageHeader.originalSegmentText);
var mshseg = new MSH_Segment();
var msaseg = new MSA_Segment();
mshseg.fieldSeparator = mshsegEnum.fieldSeparator;
mshseg.encodingCharacters = mshsegEnum.encodingCharacters;
mshseg.sendingApplication = mshsegEnum.receivingApplication;
mshseg.receivingApplication = mshsegEnum.sendingApplication;
mshseg.sendingFacility = mshsegEnum.receivingFacility;
mshseg.receivingFacility = mshsegEnum.sendingFacility;
// The timestamp uses the local clock, to whole seconds, with no time zone offset.
mshseg.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
mshseg.messageType = mshsegEnum.messageType;
// The message type is taken from the parsed header, then its code and structure are set to ACK and
// its stored original text is cleared.
mshseg.messageType.messageCode = new ID_DataType("ACK", false);
mshseg.messageType.messageStructure = new ID_DataType("ACK", false);
mshseg.messageType.originalDataTypeText = "";
// Both the header and the acknowledgment carry the incoming control id, so the sender can match
// the reply to its message.
mshseg.messageControlId = mshsegEnum.messageControlId;
mshseg.processingId = mshsegEnum.processingId;
// The version is always 2.7, whatever version the incoming header gave.
mshseg.versionId = new VID_DataType("2.7", false);
// The code is always AA. Nothing in this method checks what Parser accepted or skipped.
msaseg.acknowledgmentCode = new ID_DataType("AA", false);
msaseg.messageControlId = mshsegEnum.messageControlId;
ack.messageHeader = mshseg;
ack.messageAcknowledgment = msaseg;
return ack;
}
}
/// <summary>
/// The body is read in this order: repeated SFT, optional UAC, repeated header NTE, then one
/// patient group.
/// </summary>
public class RGV_O15_Message:Message
{
private SFT_Segment[] _software;

public SFT_Segment[] software 
{
get { return _software; }
set { _software = value; }
}

private UAC_Segment _userAuthenticationCredential;

public UAC_Segment userAuthenticationCredential 
{
get { return _userAuthenticationCredential; }
set { _userAuthenticationCredential = value; }
}

private NTE_Segment[] _notesAndCommentsForHeader;

public NTE_Segment[] notesAndCommentsForHeader 
{
get { return _notesAndCommentsForHeader; }
set { _notesAndCommentsForHeader = value; }
}

private RGV_O15_PATIENT_Structure _patient;

public RGV_O15_PATIENT_Structure patient 
{
get { return _patient; }
set { _patient = value; }
}

public RGV_O15_Message() { }
public RGV_O15_Message(string message)
{
MessageParser(message.Split(new char[] {'\r','\n'}));
}


public RGV_O15_Message(string[] message)
{
MessageParser(message);
}

protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
{
int index = 1;
string segmentId = index < segments.Length ? segments[index].Substring(0, 3) : "";
var softwareList = new List<SFT_Segment>();
var notesList = new List<NTE_Segment>();
while (segmentId == "SFT")
{softwareList.Add(new SFT_Segment(segments[index++], fieldSeperator, encodingChars));
segmentId = index < segments.Length ? segments[index].Substring(0, 3) : "";
}
if (segmentId == "UAC")
{this.userAuthenticationCredential = new UAC_Segment(segments[index++], fieldSeperator, encodingChars);
segmentId = index < segments.Length ? segments[index].Substring(0, 3) : "";
}
// These NTE segments are read before the patient group, so they can only be notes for the header.
// Any NTE lines after patient members are taken by the group only if it counts NTE as a member.
while (segmentId == "NTE")
{notesList.Add(new NTE_Segment(segments[index++], fieldSeperator, encodingChars));
segmentId = index < segments.Length ? segments[index].Substring(0, 3) : "";
}
// All consecutive patient member segments go into a single structure, with no split on start ids.
// A second patient run after other segments is never reached.
if (RGV_O15_PATIENT_Structure.Contains(segmentId))
{var temp = new List<string>();
while (RGV_O15_PATIENT_Structure.Contains(segmentId))
{temp.Add(segments[index++]);
if (index < segments.Length)
{
segmentId = segments[index].Substring(0, 3);
}
else { segmentId = ""; break; }
}
patient = new RGV_O15_PATIENT_Structure(temp.ToArray(), fieldSeperator, encodingChars);
}
// Software and header notes become empty arrays when absent. The credential and the patient stay
// unset.
this.software = softwareList.ToArray();
this.notesAndCommentsForHeader = notesList.ToArray();
}

/// <summary>
/// Output order matches Parser: software, credential, header notes, then the patient structure,
/// which adds its own text with no separator from this method.
/// </summary>
protected override string MessageToString(char fieldSeperator, char[] encodingChars)
{
var result = new StringBuilder();
var buffer = new StringBuilder();
char separator = '\r';
if (software != null && software.Count() != 0)
{
foreach (var item in software)
{
buffer.Append(separator);
buffer.Append(item.ToString(fieldSeperator, encodingChars));
}
result.Append(buffer);
buffer = new StringBuilder();
}
if (userAuthenticationCredential != null)
{
result.Append(separator + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
}
if (notesAndCommentsForHeader != null && notesAndCommentsForHeader.Count() != 0)
{
foreach (var item in notesAndCommentsForHeader)
{
buffer.Append(separator);
buffer.Append(item.ToString(fieldSeperator, encodingChars));
}
result.Append(buffer);
buffer = new StringBuilder();
}
if (patient != null)
{
result.Append(patient.ToString(fieldSeperator, encodingChars));
}
return result.ToString();
}

/// <summary>
/// Builds the same AA reply as the other class: endpoints swapped, control id echoed, version 2.7
/// and the local time.
/// </summary>
protected override ACK_Message BuildACK()
{
var ack = new ACK_Message();
var mshsegEnum = new MSH_Segment(this.messageHeader.originalSegmentText);
var mshseg = new MSH_Segment();
var msaseg = new MSA_Segment();
mshseg.fieldSeparator = mshsegEnum.fieldSeparator;
mshseg.encodingCharacters = mshsegEnum.encodingCharacters;
mshseg.sendingApplication = mshsegEnum.receivingApplication;
mshseg.receivingApplication = mshsegEnum.sendingApplication;
mshseg.sendingFacility = mshsegEnum.receivingFacility;
mshseg.receivingFacility = mshsegEnum.sendingFacility;
mshseg.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
mshseg.messageType = mshsegEnum.messageType;
mshseg.messageType.messageCode = new ID_DataType("ACK", false);
mshseg.messageType.messageStructure = new ID_DataType("ACK", false);
mshseg.messageType.originalDataTypeText = "";
mshseg.messageControlId = mshsegEnum.messageControlId;
mshseg.processingId = mshsegEnum.processingId;
mshseg.versionId = new VID_DataType("2.7", false);
msaseg.acknowledgmentCode = new ID_DataType("AA", false);
msaseg.messageControlId = mshsegEnum.messageControlId;
ack.messageHeader = mshseg;
ack.messageAcknowledgment = msaseg;
return ack;
}
}
}
