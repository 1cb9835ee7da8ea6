/*
 * Turns the lines of a patient goal message into typed fields, writes those fields back out as
 * segment text, and builds an accept acknowledgment for it. Both text constructors hand segment
 * lines to MessageParser. The overridden Parser then walks the lines after the header in one fixed
 * order: single segments are read directly, and runs of lines go to the patient visit and goal
 * structure classes. MessageToString emits the fields in that same order. BuildACK reads
 * messageHeader, so it needs that header set first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HL7.DataTypes;
using HL7.Segments;
using HL7.Structures;

namespace HL7.Messages
{
    /// <summary>
    /// HL7 v2.7 PGL_PC6(event - ) , Patient goal message message
    /// </summary>
    public class PGL_PC6_Message : Message // PGL_PC6(event - ) , Patient goal message message
    {
        /// <summary>
        /// After Parser runs this is an array, empty when no SFT lines follow the header, never
        /// null; absent single segments instead leave their field untouched.
        /// </summary>
        private SFT_Segment[] _software;
        public SFT_Segment[] software // SFT   segment  - (0..*)
        {
            get
            {
                return this._software;
            }
            set
            {
                this._software = value;
            }
        }
        private UAC_Segment _userAuthenticationCredential;
        public UAC_Segment userAuthenticationCredential // UAC   segment  - (0..1)
        {
            get
            {
                return this._userAuthenticationCredential;
            }
            set
            {
                this._userAuthenticationCredential = value;
            }
        }
        private PID_Segment _patientIdentification;
        public PID_Segment patientIdentification // PID   segment  - (1..1)
        {
            get
            {
                return this._patientIdentification;
            }
            set
            {
                this._patientIdentification = value;
            }
        }
        private PGL_PC6_PATIENT_VISIT_Structure _patientVisit;
        public PGL_PC6_PATIENT_VISIT_Structure patientVisit // PATIENT_VISIT   Structure Binding  - (0..1)
        {
            get
            {
                return _patientVisit;
            }
            set
            {
                _patientVisit = value;
            }
        }
        /// <summary>
        /// One entry per goal group that Parser splits out; like software, it is set to an empty
        /// array rather than null when no goal lines appear.
        /// </summary>
        private PGL_PC6_GOAL_Structure[] _goal;
        public PGL_PC6_GOAL_Structure[] goal1111 // GOAL   Structure Binding  - (0..*)
        {
            get
            {
                return _goal;
            }
            set
            {
                _goal = value;
            }
        }
        public PGL_PC6_Message() : base() { }
        public PGL_PC6_Message(string message) : this()
        {
            MessageParser(message.Split(new char[] { '\r', '\n' }));
        }
        public PGL_PC6_Message(string[] message) : this()
        {
            this.MessageParser(message);
        }

        /// <summary>
        /// Each step checks only the current code and never looks back, so a line that no remaining
        /// step accepts is left unread, and so is every line after it. For example, PID followed by
        /// SFT fills patientIdentification but leaves software empty, because the SFT loop has
        /// already passed. A missing PID is not reported.
        /// </summary>
        override protected void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Index 0 is taken to be the header; a message with only a header gets an empty code
            // on the next line.
            int i = 1;
            // Substring(0, 3) throws on any line shorter than three characters, including an empty
            // one.
            string segmentCode = i < segments.Length ? segments[i].Substring(0, 3) : "";
            List<SFT_Segment> softwareList = new List<SFT_Segment>();
            List<PGL_PC6_GOAL_Structure> goal1111List = new List<PGL_PC6_GOAL_Structure>();
            //  SFT   segment  - (0..*)
            while (segmentCode == "SFT") { softwareList.Add(new SFT_Segment(segments[i++], fieldSeperator, encodingChars)); segmentCode = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            //  UAC   segment  - (0..1)
            if (segmentCode == "UAC") { this.userAuthenticationCredential = new UAC_Segment(segments[i++], fieldSeperator, encodingChars); segmentCode = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            //  PID   segment  - (1..1)
            if (segmentCode == "PID") { this.patientIdentification = new PID_Segment(segments[i++], fieldSeperator, encodingChars); segmentCode = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            //  PATIENT_VISIT   Structure - (0..1) Structure
            if (PGL_PC6_PATIENT_VISIT_Structure.Contains(segmentCode))
            {
                // Every consecutive line the structure class accepts goes into this one list, so a
                // run of such lines becomes a single patient visit.
                List<string> PATIENT_VISITList = new List<string>();
                // On the last line the code is set to empty and the loop breaks, so segments[i] is
                // never read past the end.
                while (PGL_PC6_PATIENT_VISIT_Structure.Contains(segmentCode)) { PATIENT_VISITList.Add(segments[i++]); if (i < segments.Length) { segmentCode = segments[i].Substring(0, 3); } else { segmentCode = ""; break; } }
                this.patientVisit = new PGL_PC6_PATIENT_VISIT_Structure(PATIENT_VISITList.ToArray(), fieldSeperator, encodingChars);
            }
            //  GOAL   Structure - (0..*) Structure
            if (PGL_PC6_GOAL_Structure.Contains(segmentCode))
            {
                List<string> GOALList = new List<string>();
                // Splits one run of goal lines into groups: a code that StartOfStructure accepts
                // closes the pending group. Take codes A B A C, where A starts a structure and B
                // and C only belong to one. The first A opens a group, the second A flushes [A,
                // B], and the loop ends still holding [A, C]. The Count check stops the first
                // start code from flushing an empty group.
                while (PGL_PC6_GOAL_Structure.Contains(segmentCode))
                {
                    if (PGL_PC6_GOAL_Structure.StartOfStructure(segmentCode) && GOALList.Count > 0)
                    {
                        goal1111List.Add(new PGL_PC6_GOAL_Structure(GOALList.ToArray(), fieldSeperator, encodingChars));
                        GOALList = new List<string>();
                    }
                    GOALList.Add(segments[i++]);
                    if (i < segments.Length) { segmentCode = segments[i].Substring(0, 3); } else { segmentCode = ""; break; }
                }
                // Adds the last pending group, which the loop never adds itself. The enclosing if
                // means at least one line was collected, so this group is never empty.
                goal1111List.Add(new PGL_PC6_GOAL_Structure(GOALList.ToArray(), fieldSeperator, encodingChars));
            }

            // The lists become arrays only here, so an exception partway through the walk leaves
            // software and goal1111 as they were.
            this.software = softwareList.ToArray();
            this.goal1111 = goal1111List.ToArray();
        }
        
        /// <summary>
        /// Writes only the segments after the header. Each single segment is preceded by a carriage
        /// return, so the result starts with one whenever any of them is written. Null fields, and
        /// null or empty arrays, are skipped, including a null PID.
        /// </summary>
        override protected string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            System.Text.StringBuilder messageString = new System.Text.StringBuilder();
            System.Text.StringBuilder tempString = new System.Text.StringBuilder();
            char SegmentDelimiter = '\r';

            //  SFT OPTIONAL RPT  -  software segment group header  
            if (this.software != null && this.software.Count() != 0)
            {
                foreach (var thisSegment in this.software)
                {
                    tempString.Append(SegmentDelimiter);
                    tempString.Append(thisSegment.ToString(fieldSeperator, encodingChars));
                }
                messageString.Append(tempString);
                tempString = new System.Text.StringBuilder();
            }
            
            //  UAC OPTIONAL  -  user authentication credential segment  
            if (this.userAuthenticationCredential != null)
            {
                messageString.Append(SegmentDelimiter + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            }
            
            //  PID REQUIRED  -  patient identification segment  
            if (this.patientIdentification != null)
            {
                messageString.Append(SegmentDelimiter + this.patientIdentification.ToString(fieldSeperator, encodingChars));
            }
            
            // PATIENT_VISIT STRUCTURE
            if (this.patientVisit != null)
            {
                // Unlike single segments, no carriage return is added before a structure here; any
                // separator comes from the structure's own ToString.
                messageString.Append(this.patientVisit.ToString(fieldSeperator, encodingChars));
            }
            
            // GOAL STRUCTURE
            if (this.goal1111 != null && this.goal1111.Count() != 0)
            { 
                foreach (var thisStructure in this.goal1111) 
                { 
                    tempString.Append(thisStructure.ToString(fieldSeperator, encodingChars)); 
                } 
                messageString.Append(tempString);
                tempString = new System.Text.StringBuilder();
            }
            
            return messageString.ToString();
        }
        
        /// <summary>
        /// Works from a fresh parse of the original header text, so the edits below change that
        /// copy and not messageHeader. Application and facility are swapped so the reply is
        /// addressed back to the sender.
        /// </summary>
        override protected ACK_Message BuildACK()
        {
            ACK_Message ACK = new ACK_Message();
            MSH_Segment orginalMsh = new MSH_Segment(this.messageHeader.originalSegmentText);
            
            MSH_Segment msh = new MSH_Segment();
            msh.fieldSeparator = orginalMsh.fieldSeparator;
            msh.encodingCharacters = orginalMsh.encodingCharacters;
            msh.sendingApplication = orginalMsh.receivingApplication;
            msh.receivingApplication = orginalMsh.sendingApplication;
            msh.sendingFacility = orginalMsh.receivingFacility;
            msh.receivingFacility = orginalMsh.sendingFacility;
            // Local clock time with no zone; 14:05:09 ends the value as 140509.
            msh.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            msh.messageType = orginalMsh.messageType;
            msh.messageType.messageCode = new ID_DataType("ACK", false);
            msh.messageType.messageStructure = new ID_DataType("ACK", false);
            msh.messageType.originalDataTypeText = string.Empty;
            // The same control ID goes into MSA below, letting the sender pair this reply with its
            // message.
            msh.messageControlId = orginalMsh.messageControlId;
            msh.processingId = orginalMsh.processingId;
            // Fixed at 2.7 whatever the incoming header said, and the code below is always AA,
            // regardless of what was parsed.
            msh.versionId = new VID_DataType("2.7", false);

            MSA_Segment msa = new MSA_Segment();
            msa.acknowledgmentCode = new ID_DataType("AA", false);
            msa.messageControlId = orginalMsh.messageControlId;

            ACK.messageHeader = msh;
            ACK.messageAcknowledgment = msa;

            return ACK;
        }
    }
}
