/*
 * Reads and writes the body of an RRE_O12 message and builds an accept acknowledgment for it. The
 * body order here begins with the acknowledgment: optional MSA, repeated ERR, repeated SFT,
 * optional UAC, then repeated NTE. The base MessageParser gives Parser the segment lines and
 * separators, and Parser consumes them strictly in that order. MessageToString emits the members
 * in the same sequence, prefixing each segment with a carriage return. BuildACK builds its reply
 * from the stored header text, not from the parsed body.
 */
using HL7.Segments;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;
using HL7.Structures;

namespace HL7.Messages
{
    /// <summary>
    /// A new instance has every member null. After Parser runs, error, software and
    /// notesAndCommentsForHeader are non-null arrays that may be empty, while messageAcknowledgment
    /// and userAuthenticationCredential stay null when their lines are absent.
    /// </summary>
    public class RRE_O12_Message : Message
    {   
                
	/// <summary>
	///MessageAcknowledgment [ MSA ] 
	/// </summary>
        public MSA_Segment messageAcknowledgment { get; set; }
                
	/// <summary>
	///Error [ { ERR } ] 
	/// </summary>
        public ERR_Segment[] error { get; set; }
                
	/// <summary>
	///Software [ { SFT } ] 
	/// </summary>
        public SFT_Segment[] software { get; set; }
                
	/// <summary>
	///UserAuthenticationCredential [ UAC ] 
	/// </summary>
        public UAC_Segment userAuthenticationCredential { get; set; }
                
	/// <summary>
	///NotesAndCommentsForHeader [ { NTE } ] 
	/// </summary>
        public NTE_Segment[] notesAndCommentsForHeader { get; set; }
        

        /// <summary>
        /// Leaves all members null, so the message can be filled in code and serialized later.
        /// </summary>
        public RRE_O12_Message(){}
        public RRE_O12_Message(string message)
        {
            // Splitting on both CR and LF means a CRLF pair leaves an empty string between
            // segments, which MessageParser drops before the parser reaches it.
            this.MessageParser(message.Split(new char[] { '\r', '\n' }));
        }
        /// <summary>
        /// Each element must already be one complete segment line, with the header first.
        /// </summary>
        public RRE_O12_Message(string[] message)
        {
            this.MessageParser(message);
        }


        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Index 0 is the MSH header, so the body starts at 1; a message with only a header
            // line gets an empty name here, so every group stays empty.
            int position = 1;
                        // The segment name is the first three characters, so any later line
                        // shorter than that makes Substring throw ArgumentOutOfRangeException.
                        string segmentName = position < segments.Length ? segments[position].Substring(0, 3) : "";
            
            List<ERR_Segment> tempError = new List<ERR_Segment>();
            List<SFT_Segment> tempSoftware = new List<SFT_Segment>();
            List<NTE_Segment> tempNotesAndCommentsForHeader = new List<NTE_Segment>();

            // Here MSA is expected before SFT and UAC, unlike the other messages. An SFT line
            // placed ahead of the MSA therefore stops every later match.
            if (segmentName == "MSA") {
                this.messageAcknowledgment = new MSA_Segment(segments[position++], fieldSeperator, encodingChars);
                segmentName = position < segments.Length ? segments[position].Substring(0, 3) : "";
            }
            // Each repeated group takes every consecutive line with its name. For example, MSA,
            // ERR, ERR, NTE yields one acknowledgment, two errors, no software, no credential and
            // one note.
            while (segmentName == "ERR")
            {
                tempError.Add(new ERR_Segment(segments[position++], fieldSeperator, encodingChars));
                segmentName = position < segments.Length ? segments[position].Substring(0, 3) : "";
            }
            while (segmentName == "SFT")
            {
                tempSoftware.Add(new SFT_Segment(segments[position++], fieldSeperator, encodingChars));
                segmentName = position < segments.Length ? segments[position].Substring(0, 3) : "";
            }
            // The checks only move forward, so MSA, UAC, SFT reads the MSA and the UAC and leaves
            // the SFT line unread, with no error raised.
            if (segmentName == "UAC") {
                this.userAuthenticationCredential = new UAC_Segment(segments[position++], fieldSeperator, encodingChars);
                segmentName = position < segments.Length ? segments[position].Substring(0, 3) : "";
            }
            // Any lines after the last NTE are never examined and are ignored.
            while (segmentName == "NTE")
            {
                tempNotesAndCommentsForHeader.Add(new NTE_Segment(segments[position++], fieldSeperator, encodingChars));
                segmentName = position < segments.Length ? segments[position].Substring(0, 3) : "";
            }

            // Arrays are assigned after reading completes, so an empty list becomes an empty array
            // rather than null.
            this.error = tempError.ToArray();
            this.software = tempSoftware.ToArray();
            this.notesAndCommentsForHeader = tempNotesAndCommentsForHeader.ToArray();
        }

        /// <summary>
        /// Each segment written is preceded by '\r', so output that contains anything starts with
        /// the delimiter. Output is empty when all members are null or empty.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            
            // One builder is shared by the ERR, SFT and NTE groups and replaced after each is
            // appended, so no group's text leaks into the next.
            StringBuilder arraystringBuilder = new StringBuilder();
            char SegmentDelimiter = '\r';
            // The MSA is written first, mirroring the order Parser expects, so parsing the result
            // again gives the same members back.
            if (this.messageAcknowledgment != null)
            {
                sb.Append(SegmentDelimiter + this.messageAcknowledgment.ToString(fieldSeperator, encodingChars));

            }
                        if (this.error != null && this.error.Count() > 0)
            {
                foreach (ERR_Segment _loop in this.error)
                {
                    arraystringBuilder.Append(SegmentDelimiter);
                    arraystringBuilder.Append(_loop.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(arraystringBuilder);
                arraystringBuilder = new StringBuilder();
            }
            
            if (this.software != null && this.software.Count() > 0)
            {
                foreach (SFT_Segment _loop in this.software)
                {
                    arraystringBuilder.Append(SegmentDelimiter);
                    arraystringBuilder.Append(_loop.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(arraystringBuilder);
                arraystringBuilder = new StringBuilder();
            }
            if (this.userAuthenticationCredential != null)
            {
                sb.Append(SegmentDelimiter + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars));

            }
                        // Null and empty note arrays are treated alike and produce no output.
                        if (this.notesAndCommentsForHeader != null && this.notesAndCommentsForHeader.Count() > 0)
            {
                foreach (NTE_Segment _loop in this.notesAndCommentsForHeader)
                {
                    arraystringBuilder.Append(SegmentDelimiter);
                    arraystringBuilder.Append(_loop.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(arraystringBuilder);
                arraystringBuilder = new StringBuilder();
            }
            
            return sb.ToString();
        }

        protected override ACK_Message BuildACK()
        {
            ACK_Message returnMessage = new ACK_Message();
            // The header is reparsed from its stored text, so the reply is built from a separate
            // MSH_Segment object and not from this.messageHeader.
            MSH_Segment msh = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment mshACK = new MSH_Segment();
            MSA_Segment msa = new MSA_Segment();

            mshACK.fieldSeparator = msh.fieldSeparator;
            mshACK.encodingCharacters = msh.encodingCharacters;

            // Sending and receiving application and facility are swapped so the acknowledgment is
            // addressed back to the originator.
            mshACK.sendingApplication = msh.receivingApplication;
            mshACK.receivingApplication = msh.sendingApplication;
            mshACK.sendingFacility = msh.receivingFacility;
            mshACK.receivingFacility = msh.sendingFacility;
            // The timestamp is the local clock as fourteen digits, with no time zone offset.
            mshACK.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            mshACK.messageType = msh.messageType;
            // The reparsed header's type object is edited in place to ACK for both code and
            // structure, and its original text is cleared so the received type is not written
            // instead.
            mshACK.messageType.messageCode = new ID_DataType("ACK", false);
            mshACK.messageType.messageStructure = new ID_DataType("ACK", false);
            mshACK.messageType.originalDataTypeText = "";
            mshACK.messageControlId = msh.messageControlId;
            mshACK.processingId = msh.processingId;
            // The version is fixed at 2.7 regardless of the received header.
            mshACK.versionId = new VID_DataType("2.7", false);

            // The code is always AA, even though this message may itself carry an MSA and ERR
            // segments. The received control id is echoed for matching.
            msa.acknowledgmentCode = new ID_DataType("AA", false);
            msa.messageControlId = msh.messageControlId;
            

            returnMessage.messageHeader = mshACK;
            returnMessage.messageAcknowledgment = msa;
            return returnMessage;
        }
    }
}
