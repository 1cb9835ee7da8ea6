/*
 * Holds an OMG O19 message as SFT segments, an optional UAC, header NTE notes and a single patient
 * structure, and converts between that model and segment text. Parser advances one cursor from
 * index 1 through those slots in fixed order, matching each entry by its first three characters.
 * It gives every following line the patient structure accepts to one structure instance.
 * MessageToString writes the slots back in order. BuildACK returns an accept acknowledgment built
 * from the inherited messageHeader.
 */
namespace HL7.Messages
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    
    using HL7.Extensions;
    using HL7.Segments;

    using DT = HL7.DataTypes;
    using SEG = HL7.Segments;
    using TAB = HL7.Tables;
    using STRU = HL7.Structures;

    // <summary> Represents a OMG_O19 Message object model. </summary> 
    // <doc:summary status="Version 2.7, messagestructure OMG_O19, eventCode O19"> This IS message is used to send the 
    // results associated with the requested order or the result of having placed the order. </doc:summary> 
    public class OMG_O19_Message : Message
    {
        #region Segment Groups

        // <doc:segment name="SFT" usage="O" min="0" max="*" description="Software Segment"> </doc:segment> 
        #pragma warning disable 1591
        private global::HL7.Segments.SFT_Segment[] _software;
        #pragma warning restore 1591        // <doc:segment name="SFT" usage="O" min="0" max="*" description="Software Segment"> </doc:segment> 
        /// <summary>
        /// Parser always assigns an array here, empty when no SFT follows MSH.
        /// </summary>
        public global::HL7.Segments.SFT_Segment[] software
        {
            get { return _software ; }
            set
            {
                // Null or empty is accepted, and MessageToString then skips the SFT block.
                _software = value;
            }
        }
        // <doc:segment name="UAC" usage="O" min="0" max="1" description="User Authentication Credential Segment"> 
        // </doc:segment> 
        #pragma warning disable 1591
        private global::HL7.Segments.UAC_Segment _userAuthenticationCredential;
        #pragma warning restore 1591        // <doc:segment name="UAC" usage="O" min="0" max="1" description="User Authentication Credential Segment"> 
        // </doc:segment> 
        public global::HL7.Segments.UAC_Segment userAuthenticationCredential
        {
            // Null unless a UAC follows the SFT run directly.
            get { return _userAuthenticationCredential ; }
            set
            {
                _userAuthenticationCredential = value;
            }
        }
        // <doc:segment name="NTE" usage="O" min="0" max="*" description="Notes and Comments (for header)"> </doc:segment> 
        #pragma warning disable 1591
        private global::HL7.Segments.NTE_Segment[] _notesAndCommentsForHeader;
        #pragma warning restore 1591        // <doc:segment name="NTE" usage="O" min="0" max="*" description="Notes and Comments (for header)"> 
        // </doc:segment> 
        public global::HL7.Segments.NTE_Segment[] notesAndCommentsForHeader
        {
            // Every consecutive NTE after SFT and UAC; Parser sets an empty array when there are
            // none.
            get { return _notesAndCommentsForHeader ; }
            set
            {
                // A null or empty array writes no note lines.
                _notesAndCommentsForHeader = value;
            }
        }
        // <doc:structure usage="REQUIRED" min="1" max="1" description="OMG_O19_PATIENT"> </doc:structure> 
        #pragma warning disable 1591
        private global::HL7.Structures.OMG_O19_PATIENT_Structure _patient1;
        #pragma warning restore 1591        // <doc:structure usage="REQUIRED" min="1" max="1" description="OMG_O19_PATIENT"> </doc:structure> 
        public global::HL7.Structures.OMG_O19_PATIENT_Structure patient1
        {
            // A single structure built from every consecutive line the patient structure accepts;
            // null when none follows the notes.
            get { return _patient1 ; }
            set
            {
                // Null is accepted and removes the patient part from MessageToString output.
                _patient1 = value;
            }
        }
        #endregion
        #region Constructors
        /// <summary> Constructor. </summary> 
        public OMG_O19_Message()
        {
        }
        /// <summary> Constructor. </summary> 
        /// <param name="message"> Valid HL7 v2.7 pipe-delimited message string. </param> 
        public OMG_O19_Message( string message ) 
            { MessageParser(message.Split(new Char[]{(Char)0x0d, (Char)0x0a})); }
        /// <summary> Constructor. </summary> 
        /// <param name="message"> Message as an array of strings; each array entry represents a single message 
        /// segment. </param> 
        public OMG_O19_Message( string[] message )
            { MessageParser(message) ; }
        #endregion

        /// <summary>
        /// Reads SFT repeats, UAC, NTE repeats and one patient structure. Trace for MSH, NTE, X, Y,
        /// where X and Y are types the patient structure accepts: the NTE is read at i=1, then X
        /// and Y are gathered at 2 and 3, and at i=4 the loop ends, giving one note and patient1
        /// built from [X, Y].
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // i is the one cursor that each step below advances in turn.
            int i = 1; // Skip the first one (MSH_Segment).
            // This throws when the second entry is shorter
            // than three characters; a CR LF split in the string constructor leaves empty entries
            // that MessageParser drops before this line.
            string segmentType = i < segments.Length ? segments[i].Substring(0,3) : "";
            // Collects SFT segments; it is copied into software at the end.
            List<SFT_Segment> login_Item = new List<SFT_Segment>();
            // Collects header NTE segments; it is copied into notesAndCommentsForHeader at the
            // end.
            List<NTE_Segment> notesAndComments_Item3 = new List<NTE_Segment>();
            // Each pass reads one SFT and refreshes segmentType, which is "" past the end so later
            // checks fail.
            while (segmentType == "SFT")
            {
                login_Item.Add(new SFT_Segment(segments[i], fieldSeperator, encodingChars));
                i++;
                segmentType = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            // At most one UAC, taken only right after the SFT run.
            if (segmentType == "UAC")
            {
                userAuthenticationCredential = new UAC_Segment(segments[i], fieldSeperator, encodingChars);
                i++;
                segmentType = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            // NTE lines are read only here, before the patient part; an NTE after that point is
            // not read by these steps.
            while (segmentType == "NTE")
            {
                notesAndComments_Item3.Add(new NTE_Segment(segments[i], fieldSeperator, encodingChars));
                i++;
                segmentType = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            // The patient structure's Contains decides which types belong to it.
            if (STRU.OMG_O19_PATIENT_Structure.Contains(segmentType))
            {
                List<String> patient_Group = new List<string>();
                // Unlike the repeating groups in other messages, there is no start-segment split:
                // every accepted line in the run goes into one buffer.
                while (STRU.OMG_O19_PATIENT_Structure.Contains(segmentType))
                {
                    // Stores the current line and advances i in one step.
                    patient_Group.Add(segments[i++]);
                    // At the end of the array there is no next type, so the loop leaves through
                    // break.
                    if (i < segments.Length)
                        segmentType = segments[i].Substring(0, 3);
                    else
                    {
                        segmentType = "";
                        break;
                    }
                }
                // patient1 is assigned only when at least one accepted line was found, so the
                // buffer is never empty here.
                patient1 = new STRU.OMG_O19_PATIENT_Structure(patient_Group.ToArray(), fieldSeperator, encodingChars);
            }
            // Arrays are set after all steps, so both reflect this parse only.
            this.software = login_Item.ToArray();
            this.notesAndCommentsForHeader = notesAndComments_Item3.ToArray();
        }

        /// <summary>
        /// Writes SFT, UAC, notes and the patient part in Parser's order.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            var sb = new StringBuilder();
            StringBuilder temp = new StringBuilder();
            var cr = HL7Constants.SEGMENT_TERMINATOR_CR;
            // temp holds one repeated block and is reset after copying, so the SFT text is not
            // written again when temp gathers the notes.
            if (software != null && software.Count() > 0)
            { foreach(var s in software) { temp.Append(cr); temp.Append(s.ToString(fieldSeperator, encodingChars)); } sb.Append(temp); temp = new StringBuilder(); }
            // Single segments get cr in front, so the output begins with cr whenever any segment
            // is present.
            if (userAuthenticationCredential != null)
                sb.Append(cr + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            // Note lines are each prefixed by cr like the SFT lines.
            if (notesAndCommentsForHeader != null && notesAndCommentsForHeader.Count() > 0)
            { foreach(var s in notesAndCommentsForHeader) { temp.Append(cr); temp.Append(s.ToString(fieldSeperator, encodingChars)); } sb.Append(temp); temp = new StringBuilder(); }
            // No cr is added before the patient part, so its line breaks come only from the
            // structure's ToString.
            if (patient1 != null)
                sb.Append(patient1.ToString(fieldSeperator, encodingChars));
            // Empty string when every field is null or empty.
            return sb.ToString();
        }

        /// <summary>
        /// Builds an acknowledgment that always carries AA for the stored header.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            var ack = new ACK_Message();
            // The header values copied below come from a new MSH parsed from the original text,
            // not from messageHeader's own fields.
            var oldHeader = new MSH_Segment(messageHeader.originalSegmentText);
            var ackHeader = new MSH_Segment();
            var messageAck = new MSA_Segment();
            ackHeader.fieldSeparator = oldHeader.fieldSeparator;
            ackHeader.encodingCharacters = oldHeader.encodingCharacters;
            // Application and facility are swapped so the ACK is addressed back to the sender.
            ackHeader.sendingApplication = oldHeader.receivingApplication;
            ackHeader.receivingApplication = oldHeader.sendingApplication;
            ackHeader.sendingFacility = oldHeader.receivingFacility;
            ackHeader.receivingFacility = oldHeader.sendingFacility;
            // Local time from DateTime.Now as 14 digits from year to second.
            ackHeader.dateTimeOfMessage = new DT.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            // The message type from the new parse is reused, and its code and structure are then
            // set to ACK.
            ackHeader.messageType = oldHeader.messageType;
            ackHeader.messageType.messageCode = new DT.ID_DataType("ACK", false);
            ackHeader.messageType.messageStructure = new DT.ID_DataType("ACK", false);
            ackHeader.messageType.originalDataTypeText = "";
            // The incoming control id appears in the header and in MSA, letting the sender match
            // this reply.
            ackHeader.messageControlId = oldHeader.messageControlId;
            ackHeader.processingId = oldHeader.processingId;
            // Version is fixed at 2.7 whatever version arrived.
            ackHeader.versionId = new DT.VID_DataType("2.7", false);
            // Acceptance is set without checking the parsed content.
            messageAck.acknowledgmentCode = new DT.ID_DataType("AA", false);
            messageAck.messageControlId = oldHeader.messageControlId;
            ack.messageHeader = ackHeader;
            ack.messageAcknowledgment = messageAck;
            return ack;
        }
    }
}
