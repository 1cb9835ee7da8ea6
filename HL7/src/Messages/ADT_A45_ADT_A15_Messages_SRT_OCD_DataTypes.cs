/*
 * Two message classes turn an array of segment lines into typed segment properties and back again,
 * and each builds an acknowledgement from its stored header; two composite data types do the same
 * for the parts of one value. Each message Parser walks the lines from index 1, takes the first
 * three characters of the current line as its id, and fills properties in one fixed order. A line
 * whose id does not fit the next expected slot ends the walk, and the lines after it are not read.
 * MessageToString writes the filled properties back in that same order, putting '\r' before each
 * segment it writes. BuildACK reads only the stored header text, not the parsed body. The data
 * types split a string on every encoding character and read only the first two pieces, leaving a
 * property null when its piece is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.Structures;
using HL7.DataTypes;


namespace HL7.Messages
{
    /// <summary>
    /// Holds a leading SFT run, then at most one UAC, EVN, PID and PD1 segment, then a trailing run
    /// of merge structures; Parser and MessageToString both rely on this order.
    /// </summary>
    public class ADT_A45_Message : Message
    { 
        public SFT_Segment[] softwareSegment{get;set;}
        public UAC_Segment userAuthenticationCredential{get;set;}
        public EVN_Segment eventType{get;set;}
        public PID_Segment patientIdentification{get;set;}
        public PD1_Segment additionalDemographics{get;set;}
        /// <summary>
        /// After Parser runs, this array and softwareSegment are non-null and are empty when no
        /// matching lines were found. The single-segment properties are left as they were when
        /// their line is missing.
        /// </summary>
        public ADT_A45_MERGE_INFO_Structure[] mergeInfo{get;set;}


        public ADT_A45_Message()
        {

        }
        public ADT_A45_Message(string message)
        {
            // Each '\r' or '\n' ends an entry, so a "\r\n" pair leaves an empty entry between the
            // two segments around it.
            MessageParser(message.Split(new[] {'\r','\n'} ));
        }
        public ADT_A45_Message(string[] message)
        {
            MessageParser(message);
        }
        /// <summary>
        /// Parsing starts at index 1, so segments[0] is never read here. With only one entry,
        /// nothing is read; every entry read must be at least three characters for Substring(0,3).
        /// </summary>
        protected override void Parser(string[] segments ,char fieldSeperator ,char[] encodingChars)
        { 
            int i = 1;
            string segId;
            // The bounds check keeps a one-line array from being indexed past its end. The "" it
            // yields matches none of the literal ids checked below.
            segId = i < segments.Length ? segments[i].Substring(0,3) : "";
            List<SFT_Segment>
                listsoftwareSegment = new List<
                    SFT_Segment>();
            List<ADT_A45_MERGE_INFO_Structure> listmergeInfo = new List<ADT_A45_MERGE_INFO_Structure>();
            // Any number of SFT lines, including none, are taken in a row. After each one, segId
            // is refreshed from the next line, or set to "" once the array is used up.
            while (segId == "SFT")
            {
                listsoftwareSegment.Add(new SFT_Segment(segments[i++], fieldSeperator, encodingChars));
                segId = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            // Each of the next four ids is taken at most once and only in this order; once a check
            // has passed, a later line with that id is not read by it.
            if (segId == "UAC")
            {
                userAuthenticationCredential = new UAC_Segment(segments[i++], fieldSeperator, encodingChars);
                segId = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            if (segId == "EVN")
            {
                eventType = new EVN_Segment(segments[i++], fieldSeperator, encodingChars);
                segId = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            if (segId == "PID")
            {
                patientIdentification = new PID_Segment(segments[i++], fieldSeperator, encodingChars);
                segId = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            if (segId == "PD1")
            {
                additionalDemographics = new PD1_Segment(segments[i++], fieldSeperator, encodingChars);
                segId = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            // The trailing lines are grouped into merge structures. A line whose id the structure
            // reports as a start closes the group built so far, so each structure holds the lines
            // up to the next start.
            if(ADT_A45_MERGE_INFO_Structure.Contains(segId))
            {
                List<string> _buffer = new List<string>();
                while (ADT_A45_MERGE_INFO_Structure.Contains(segId))
                {
                    // The _buffer.Count check keeps the first line from flushing an empty group,
                    // so that line joins the buffer even if it is not a start id. With ids A (a
                    // start) and B (not a start), lines A, B, A give two structures, [A, B] and
                    // [A].
                    if (ADT_A45_MERGE_INFO_Structure.StartOfStructure(segId) && _buffer.Count > 0)
                    {
                        listmergeInfo.Add(new ADT_A45_MERGE_INFO_Structure(_buffer.ToArray(), fieldSeperator, encodingChars));
                        _buffer = new List<string>();
                    }

                    _buffer.Add(segments[i++]);
                    // The break leaves the loop as soon as the lines run out, so Contains is not
                    // asked about "" at the end.
                    if (i < segments.Length)
                        segId = segments[i].Substring(0, 3);
                    else
                    {
                        segId = "";
                        break;
                    }

                }
                // The last group has no following start line to close it, so it is added here.
                // Because the loop body runs at least once, the buffer holds one or more lines at
                // this point.
                listmergeInfo.Add(new ADT_A45_MERGE_INFO_Structure(_buffer.ToArray(), fieldSeperator ,encodingChars));
            }
            // The lists become arrays only at the end. If a segment constructor throws midway,
            // these two properties keep their earlier values, while single segments already read
            // stay assigned.
            softwareSegment = listsoftwareSegment.ToArray();
            mergeInfo = listmergeInfo.ToArray();
        }
        protected override string MessageToString(char fieldSeperator ,char[] encodingChars)
        {
            StringBuilder mesg = new StringBuilder();
            StringBuilder tmemsg = new StringBuilder();
            char lineSeperator = '\r';
            // Every segment is written after a '\r'. A message with only EVN and PID set yields
            // "\r", the EVN text, "\r", the PID text: a leading '\r' and none at the end. With
            // nothing set, the result is "".
            if(softwareSegment != null && softwareSegment.Count() != 0 )
            {
                foreach (var item in softwareSegment)
                {
                    tmemsg.Append(lineSeperator);
                    tmemsg.Append(item.ToString(fieldSeperator, encodingChars));
                }
                mesg.Append(tmemsg);
                // tmemsg is reset after each group; otherwise the next group appending tmemsg
                // would write this group's text a second time.
                tmemsg = new StringBuilder();
            }
            if(userAuthenticationCredential != null )
                mesg.Append(lineSeperator + userAuthenticationCredential.ToString(fieldSeperator ,encodingChars));
            if(eventType != null )
                mesg.Append(lineSeperator + eventType.ToString(fieldSeperator ,encodingChars));
            if(patientIdentification != null )
                mesg.Append(lineSeperator + patientIdentification.ToString(fieldSeperator ,encodingChars));
            if(additionalDemographics != null )
                mesg.Append(lineSeperator + additionalDemographics.ToString(fieldSeperator ,encodingChars));
            if(mergeInfo != null && mergeInfo.Count() != 0 )
            {
                foreach (var item in mergeInfo)
                {
                    // Unlike the segment runs, no '\r' is put in front of each structure here; the
                    // text from each structure's ToString is appended as it comes.
                    tmemsg.Append(item.ToString(fieldSeperator, encodingChars));
                }
                mesg.Append(tmemsg);
                tmemsg = new StringBuilder();
            }
            return mesg.ToString();
        }
        /// <summary>
        /// Builds the acknowledgement only from the stored header text. Sender and receiver
        /// application and facility are swapped so the reply is addressed back the other way, while
        /// separators, message control id and processing id are copied over.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message ack = new ACK_Message();
            // Rebuilding the header from originalSegmentText gives a separate MSH_Segment, whose
            // fields are taken and changed below without writing to messageHeader itself.
            MSH_Segment mshSegmentMessage = new MSH_Segment(messageHeader.originalSegmentText);
            MSH_Segment mshSegmentACK = new MSH_Segment();
            MSA_Segment msaSegmentACK = new MSA_Segment();

            mshSegmentACK.fieldSeparator = mshSegmentMessage.fieldSeparator;
            mshSegmentACK.encodingCharacters = mshSegmentMessage.encodingCharacters;
            mshSegmentACK.sendingApplication = mshSegmentMessage.receivingApplication;
            mshSegmentACK.receivingApplication = mshSegmentMessage.sendingApplication;
            mshSegmentACK.sendingFacility = mshSegmentMessage.receivingFacility;
            mshSegmentACK.receivingFacility = mshSegmentMessage.sendingFacility;
            // Uses local time from the machine clock, written as 14 digits, year first, with a
            // 24-hour hour; a time of 14:05:09 ends the string in "140509".
            mshSegmentACK.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            // This assigns the same object, so the three lines after it also change
            // mshSegmentMessage.messageType. The code and structure both become "ACK", and
            // originalDataTypeText is cleared.
            mshSegmentACK.messageType = mshSegmentMessage.messageType;
            mshSegmentACK.messageType.messageCode = new ID_DataType("ACK", false);
            mshSegmentACK.messageType.messageStructure = new ID_DataType("ACK", false);
            mshSegmentACK.messageType.originalDataTypeText = "";
            // Both the ACK header and the MSA segment carry the incoming control id, which ties
            // the reply to the message it answers.
            mshSegmentACK.messageControlId = mshSegmentMessage.messageControlId;
            mshSegmentACK.processingId = mshSegmentMessage.processingId;
            // The version is fixed at "2.7", whatever version the incoming header carried.
            mshSegmentACK.versionId = new VID_DataType("2.7", false);

            // The code is always "AA", the HL7 accept code; nothing in the parsed body is checked
            // before it is set.
            msaSegmentACK.acknowledgmentCode =new ID_DataType("AA", false);
            msaSegmentACK.messageControlId = mshSegmentMessage.messageControlId;
            

            ack.messageHeader = mshSegmentACK;
            ack.messageAcknowledgment =msaSegmentACK;
            return ack;
           
        }

    }

    /// <summary>
    /// Holds the same leading segments as the merge message, then ARV and ROL runs, then PV1 and
    /// PV2, then second ARV and ROL runs, then DB1 and OBX runs; Parser and MessageToString follow
    /// this order.
    /// </summary>
    public class ADT_A15_Message: Message
    {
       public SFT_Segment[] softwareSegment {get;set;}
       public UAC_Segment userAuthenticationCredential {get;set;}
       public EVN_Segment eventType {get;set;}
       public PID_Segment patientIdentification {get;set;}
       public PD1_Segment additionalDemographics {get;set;}
       /// <summary>
       /// Receives ARV lines met before the PV1 and PV2 checks, while accessRestrictions1 receives
       /// those met after them; role and role1 split the same way.
       /// </summary>
       public ARV_Segment[] accessRestrictions {get;set;}
       public ROL_Segment[] role {get;set;}
       public PV1_Segment patientVisit {get;set;}
       public PV2_Segment patientVisitAdditionalInfo {get;set;}
       public ARV_Segment[] accessRestrictions1 {get;set;}
       public ROL_Segment[] role1 {get;set;}
       public DB1_Segment[] disabilityInformation {get;set;}
       public OBX_Segment[] observationResult {get;set;}
         
        public ADT_A15_Message()
        {

        }
        public ADT_A15_Message(string message)
        {
            MessageParser(message.Split(new[] {'\r','\n'} ));
        }
        public ADT_A15_Message(string[] message)
        {
            MessageParser(message);
        }
        /// <summary>
        /// The same preconditions as the merge parser apply: each line read must have at least
        /// three characters.
        /// </summary>
        protected override void Parser(string[] segments ,char fieldSeperator, char[] encodingChars)
        { 
            int i = 1;
            string segId;
            segId = i < segments.Length ? segments[i].Substring(0, 3) : "";
            List<SFT_Segment>
                listsoftwareSegment = new List<SFT_Segment>();
            List<ARV_Segment>
                listaccessRestrictions = new List<ARV_Segment>();
            List<ROL_Segment>
                listrole = new List<ROL_Segment>();
            List<ARV_Segment>
                listaccessRestrictions1 = new List<ARV_Segment>();
            List<ROL_Segment>
                listrole1 = new List<ROL_Segment>();
            List<DB1_Segment>
                listdisabilityInformation = new List<DB1_Segment>();
            List<OBX_Segment>
                listobservationResult = new List<OBX_Segment>();
             while (segId == "SFT")
            {
                listsoftwareSegment.Add(new SFT_Segment(segments[i++], fieldSeperator, encodingChars));
                segId = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
             if (segId == "UAC")
             {
                 userAuthenticationCredential = new UAC_Segment(segments[i++], fieldSeperator, encodingChars);
                 segId = i < segments.Length ? segments[i].Substring(0, 3) : "";
             }
             if (segId == "EVN")
             {
                 eventType = new EVN_Segment(segments[i++], fieldSeperator, encodingChars);
                 segId = i < segments.Length ? segments[i].Substring(0, 3) : "";
             }
             // With lines SFT, PID, EVN, only softwareSegment and patientIdentification are
             // filled. Once PID is taken, the EVN check is behind, no later check matches EVN, and
             // the walk ends.
             if (segId == "PID")
             {
                 patientIdentification = new PID_Segment(segments[i++], fieldSeperator, encodingChars);
                 segId = i < segments.Length ? segments[i].Substring(0, 3) : "";
             }
             if (segId == "PD1")
             {
                 additionalDemographics = new PD1_Segment(segments[i++], fieldSeperator, encodingChars);
                 segId = i < segments.Length ? segments[i].Substring(0, 3) : "";
             }
             // The ARV and ROL runs appear twice, and which array a line lands in depends on where
             // the walk is. Lines ARV, ROL, ARV with no PV1 or PV2 put the first ARV in
             // accessRestrictions, the ROL in role and the second ARV in accessRestrictions1,
             // since both PV checks fall through.
             while (segId=="ARV")
            {
                listaccessRestrictions.Add(new ARV_Segment(segments[i++], fieldSeperator, encodingChars));
                segId = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
             while (segId=="ROL")
            {
                listrole.Add(new ROL_Segment(segments[i++], fieldSeperator, encodingChars));
                segId = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
             if (segId == "PV1")
             {
                 patientVisit = new PV1_Segment(segments[i++], fieldSeperator, encodingChars);
                 segId = i < segments.Length ? segments[i].Substring(0, 3) : "";
             }
             if (segId == "PV2")
             {
                 patientVisitAdditionalInfo = new PV2_Segment(segments[i++], fieldSeperator, encodingChars);
                 segId = i < segments.Length ? segments[i].Substring(0, 3) : "";
             }
             while (segId=="ARV")
            {
                listaccessRestrictions1.Add(new ARV_Segment(segments[i++], fieldSeperator, encodingChars));
                segId = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
             while (segId=="ROL")
            {
                listrole1.Add(new ROL_Segment(segments[i++], fieldSeperator, encodingChars));
                segId = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
             // DB1 and then OBX close the walk. A line after the last OBX, or an id met here out
             // of order, is not read.
             while (segId=="DB1")
            {
                listdisabilityInformation.Add(new DB1_Segment(segments[i++], fieldSeperator, encodingChars));
                segId = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
             while (segId=="OBX")
            {
                listobservationResult.Add(new OBX_Segment(segments[i++], fieldSeperator, encodingChars));
                segId = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
             // Every list is stored, so each array property is non-null, and possibly empty, after
             // parsing.
             softwareSegment = listsoftwareSegment.ToArray();
             accessRestrictions = listaccessRestrictions.ToArray();
             role = listrole.ToArray();
             accessRestrictions1 = listaccessRestrictions1.ToArray();
             role1 = listrole1.ToArray();
             disabilityInformation = listdisabilityInformation.ToArray();
             observationResult = listobservationResult.ToArray();
        }
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder mesg = new StringBuilder();
            StringBuilder tmemsg = new StringBuilder();
            char lineSeperator = '\r';
             // Groups are written in the order Parser reads them, each segment after a '\r', so
             // lines read as ARV, ROL, ARV come back as ARV, ROL, ARV.
             if(softwareSegment != null && softwareSegment.Count() != 0 )
             {
                 foreach (var item in softwareSegment)
                 {
                        tmemsg.Append(lineSeperator);
                        tmemsg.Append(item.ToString(fieldSeperator, encodingChars));
                 }
                 mesg.Append(tmemsg);
                 tmemsg = new StringBuilder();
             }
             if(userAuthenticationCredential != null )
                mesg.Append(lineSeperator + userAuthenticationCredential.ToString(fieldSeperator ,encodingChars));
             if(eventType != null )
                mesg.Append(lineSeperator + eventType.ToString(fieldSeperator ,encodingChars));
             if(patientIdentification != null )
                mesg.Append(lineSeperator + patientIdentification.ToString(fieldSeperator ,encodingChars));
             if(additionalDemographics != null )
                mesg.Append(lineSeperator + additionalDemographics.ToString(fieldSeperator ,encodingChars));
             if(accessRestrictions != null && accessRestrictions.Count() != 0 )
             {
                 foreach (var item in accessRestrictions)
                 {
                        tmemsg.Append(lineSeperator);
                        tmemsg.Append(item.ToString(fieldSeperator, encodingChars));
                 }
                 mesg.Append(tmemsg);
                 tmemsg = new StringBuilder();
             }
             if(role != null && role.Count() != 0 )
             {
                 foreach (var item in role)
                 {
                        tmemsg.Append(lineSeperator);
                        tmemsg.Append(item.ToString(fieldSeperator, encodingChars));
                 }
                 mesg.Append(tmemsg);
                 tmemsg = new StringBuilder();
             }
             if(patientVisit != null )
                mesg.Append(lineSeperator + patientVisit.ToString(fieldSeperator ,encodingChars));
             if(patientVisitAdditionalInfo != null )
                mesg.Append(lineSeperator + patientVisitAdditionalInfo.ToString(fieldSeperator ,encodingChars));
             if(accessRestrictions1 != null && accessRestrictions1.Count() != 0 )
             {
                 foreach (var item in accessRestrictions1)
                 {
                        tmemsg.Append(lineSeperator);
                        tmemsg.Append(item.ToString(fieldSeperator, encodingChars));
                 }
                 mesg.Append(tmemsg);
                 tmemsg = new StringBuilder();
             }
             if(role1 != null && role1.Count() != 0 )
             {
                 foreach (var item in role1)
                 {
                        tmemsg.Append(lineSeperator);
                        tmemsg.Append(item.ToString(fieldSeperator, encodingChars));
                 }
                 mesg.Append(tmemsg);
                 tmemsg = new StringBuilder();
             }
             if(disabilityInformation != null && disabilityInformation.Count() != 0 )
             {
                 foreach (var item in disabilityInformation)
                 {
                        tmemsg.Append(lineSeperator);
                        tmemsg.Append(item.ToString(fieldSeperator, encodingChars));
                 }
                 mesg.Append(tmemsg);
                 tmemsg = new StringBuilder();
             }
             if(observationResult != null && observationResult.Count() != 0 )
             {
                 foreach (var item in observationResult)
                 {
                        tmemsg.Append(lineSeperator);
                        tmemsg.Append(item.ToString(fieldSeperator, encodingChars));
                 }
                 mesg.Append(tmemsg);
                 tmemsg = new StringBuilder();
             }
            return mesg.ToString();
        }
        /// <summary>
        /// Uses the same header swap, timestamp, fixed version and accept code as the merge
        /// message's BuildACK.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message ack = new ACK_Message();
            MSH_Segment mshSegmentMessage = new MSH_Segment(messageHeader.originalSegmentText);
            MSH_Segment mshSegmentACK = new MSH_Segment();
            MSA_Segment msaSegmentACK = new MSA_Segment();

            mshSegmentACK.fieldSeparator = mshSegmentMessage.fieldSeparator;
            mshSegmentACK.encodingCharacters = mshSegmentMessage.encodingCharacters;
            mshSegmentACK.sendingApplication = mshSegmentMessage.receivingApplication;
            mshSegmentACK.receivingApplication = mshSegmentMessage.sendingApplication;
            mshSegmentACK.sendingFacility = mshSegmentMessage.receivingFacility;
            mshSegmentACK.receivingFacility = mshSegmentMessage.sendingFacility;
            mshSegmentACK.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            mshSegmentACK.messageType = mshSegmentMessage.messageType;
            mshSegmentACK.messageType.messageCode = new ID_DataType("ACK", false);
            mshSegmentACK.messageType.messageStructure = new ID_DataType("ACK", false);
            mshSegmentACK.messageType.originalDataTypeText = "";
            mshSegmentACK.messageControlId = mshSegmentMessage.messageControlId;
            mshSegmentACK.processingId = mshSegmentMessage.processingId;
            mshSegmentACK.versionId = new VID_DataType("2.7", false);

            msaSegmentACK.acknowledgmentCode =new ID_DataType("AA", false);
            msaSegmentACK.messageControlId = mshSegmentMessage.messageControlId;
            

            ack.messageHeader = mshSegmentACK;
            ack.messageAcknowledgment =msaSegmentACK;
            return ack;
           
        }

    }
}
namespace HL7.DataTypes
{
    /// <summary>
    /// A two-part value: sortByField comes from the first piece and sequencing from the second.
    /// </summary>
    public class SRT_DataType : DataType
    { 
        public ST_DataType sortByField{get;set;}
        public ID_DataType sequencing{get;set;}


        public SRT_DataType()
        {

        }
        public SRT_DataType(string str, bool isSubcomponent)
        {
            // Without explicit characters, the defaults '^', '~', '\\' and '&' are passed in this
            // order.
            DataTypeParser(str, new char[] {'^','~','\\','&'} ,isSubcomponent);
        }
        public SRT_DataType(string str ,char[] encodingChars ,bool isSubcomponent)
        {
            DataTypeParser(str, encodingChars ,isSubcomponent);
        }
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
            // Split uses every encoding character, not only the component divider. So "A&B^C"
            // gives the pieces "A", "B", "C", and sequencing becomes "B"; pieces past the second
            // are dropped.
            string[] sp = str.Split(encodingChars);
            for (int i = 0; i < sp.Length; i++)
            {
                // An empty piece leaves its property null, so "^X" sets only sequencing.
                if (sp[i] != "")
                {
                    if (i == 0)
                        sortByField = new ST_DataType(sp[i],encodingChars, true);
                    else if (i == 1)
                        sequencing = new ID_DataType(sp[i],encodingChars, true);
                }
            }
        }
        /// <summary>
        /// The divider is encodingChars[SUBCOMPONENT_SEPERATOR] inside a subcomponent and encodingChars[COMPONENT_SEPERATOR] otherwise.
        /// Nested values are always rendered as subcomponents.
        /// </summary>
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            StringBuilder message = new StringBuilder();
            StringBuilder tempmsg = new StringBuilder();
            char divChar = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
            // A missing sortByField is written as the divider alone, so with only sequencing "X"
            // set, the output is the divider followed by "X".
            if(sortByField != null)
            {
                tempmsg.Append(sortByField.ToString(encodingChars, true));
                message.Append(tempmsg);
                tempmsg = new StringBuilder();
            }
            else
            {
                tempmsg.Append(divChar);
                message.Append(tempmsg);
                tempmsg = new StringBuilder();
            }
            if(sequencing != null)
            {
                // The divider between the two parts is added only when sortByField was written; in
                // the null case, the divider written above already stands in its place.
                if(sortByField != null)
                    tempmsg.Append(divChar);
                tempmsg.Append(sequencing.ToString(encodingChars,true));
                message.Append(tempmsg);
                tempmsg = new StringBuilder();
            }
            else
            {
                // This divider goes into tempmsg, which is never added to message. So sortByField
                // "A" with no sequencing returns "A", and with both null the result is a single
                // divider.
                tempmsg.Append(divChar);
            }
            return message.ToString();
        }
    }


    /// <summary>
    /// Uses the same two-piece layout as the sort value, with an occurrence code first and a date
    /// second.
    /// </summary>
    public class OCD_DataType : DataType
    { 
        public CNE_DataType occurrenceCode{get;set;}
        public DT_DataType occurrenceDate{get;set;}


        public OCD_DataType()
        {

        }
        public OCD_DataType(string str, bool isSubcomponent)
        {
            DataTypeParser(str, new char[] {'^','~','\\','&'} ,isSubcomponent);
        }
        public OCD_DataType(string str ,char[] encodingChars ,bool isSubcomponent)
        {
            DataTypeParser(str, encodingChars ,isSubcomponent);
        }
        /// <summary>
        /// A shortcut for a value at component level, passing false for isSubcomponent.
        /// </summary>
        public OCD_DataType(string str, char[] encodingChars) : this(str, encodingChars, false) { }
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
            // As in the sort type, every encoding character splits the string and only the first
            // two pieces are read; each piece is parsed at subcomponent level.
            string[] sp = str.Split(encodingChars);
            for (int i = 0; i < sp.Length; i++)
            {
                if (sp[i] != "")
                {
                    if (i == 0)
                        occurrenceCode = new CNE_DataType(sp[i],encodingChars, true);
                    else if (i == 1)
                        occurrenceDate = new DT_DataType(sp[i],encodingChars, true);
                }
            }
        }
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            StringBuilder message = new StringBuilder();
            StringBuilder tempmsg = new StringBuilder();
            char divChar = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
            if(occurrenceCode != null)
            {
                tempmsg.Append(occurrenceCode.ToString(encodingChars, true));
                message.Append(tempmsg);
                tempmsg = new StringBuilder();
            }
            else
            {
                tempmsg.Append(divChar);
                message.Append(tempmsg);
                tempmsg = new StringBuilder();
            }
            if(occurrenceDate != null)
            {
                if(occurrenceCode != null)
                    tempmsg.Append(divChar);
                tempmsg.Append(occurrenceDate.ToString(encodingChars,true));
                message.Append(tempmsg);
                tempmsg = new StringBuilder();
            }
            else
            {
                // Here the trailing divider does reach message. So code "C" with no date returns
                // "C" plus the divider, and both null return two dividers.
                tempmsg.Append(divChar);
                message.Append(tempmsg);
                tempmsg = new StringBuilder();
            }
            return message.ToString();
        }
    }

}
