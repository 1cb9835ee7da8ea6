/// <summary>
/// This file provides the implementation of a RRA_O18_Message.
/// </summary>

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Messages
{
    /// <summary>
    /// Represents a RRA_O18_Message object.
    /// 
    /// 1. ResponseStructure.RRA_O18
    /// 
    /// Pharmacy/treatment administration (V2.5.1) 
    /// </summary>
    public class RRA_O18_Message
        : Message
    {
        #region Message Definition

        /// <summary>
        /// A Message acknowledgment (1..1). Will never repeat.
        /// </summary>
        private Segments.MSA_Segment msaSegment;

        /// <summary>
        /// A Error (0..*). Will repeat.
        /// </summary>
        private Segments.ERR_Segment[] errSegments;

        /// <summary>
        /// A Software (0..*). Will repeat.
        /// </summary>
        private Segments.SFT_Segment[] sftSegments;

        /// <summary>
        /// A User authentication credential (0..1). Will never repeat.
        /// </summary>
        private Segments.UAC_Segment uacSegment;

        /// <summary>
        /// A Notes and comments for header (0..*). Will repeat.
        /// </summary>
        private Segments.NTE_Segment[] nteSegments;
 
        /// <summary>
        /// A Message acknowledgment (1..1). Will never repeat.
        /// </summary>
        public Segments.MSA_Segment messageAcknowledgment
        {
            get { return this.msaSegment; }
            set { this.msaSegment = value; }
        }

        /// <summary>
        /// A Error (0..*). Will repeat.
        /// </summary>
        public Segments.ERR_Segment[] error
        {
            get { return this.errSegments; }
            set { this.errSegments = value; }
        }

        /// <summary>
        /// A Software (0..*). Will repeat.
        /// </summary>
        public Segments.SFT_Segment[] software
        {
            get { return this.sftSegments; }
            set { this.sftSegments = value; }
        }

        /// <summary>
        /// A User authentication credential (0..1). Will never repeat.
        /// </summary>
        public Segments.UAC_Segment userAuthenticationCredential
        {
            get { return this.uacSegment; }
            set { this.uacSegment = value; }
        }

        /// <summary>
        /// A Notes and comments for header (0..*). Will repeat.
        /// </summary>
        public Segments.NTE_Segment[] notesAndCommentsForHeader
        {
            get { return this.nteSegments; }
            set { this.nteSegments = value; }
        }

        #endregion


        #region Constructors

	    /// <summary>
	    /// All members start null and are skipped when serializing.
	    /// </summary>
	    public RRA_O18_Message()
		    : base()
	    {

	    }

        /// <summary>
        /// Allows a new message to be built from a string.
    	/// </summary>
        /// <param name="message">A pipe delimited HL7 formated message.</param>
        public RRA_O18_Message(string message)	
	    {
            // A "\r\n" line ending yields empty entries from this split, and Parser needs each
            // entry it reads to be three or more characters long.
            this.MessageParser(message.Split(new char[] { '\r', '\n' }));
	    }

        /// <summary>
        /// Allows a new message to be built from an array of strings.
        /// </summary>
        /// <param name="message">An array of HL7 segments.</param>
        public RRA_O18_Message(string[] message)
        {
            this.MessageParser(message);
        }

        #endregion


        #region Methods

        #region Parser

        /// <summary>
        /// Provides the message specific parsing of the message.
        /// </summary>
        /// <param name="segments">The message segments.</param>
        /// <param name="fieldSeperator">The fields seperator.</param>
        /// <param name="encodingChars">The encoding characters.</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Reading starts at entry 1, after the header. This message expects
            // MSA first and ERR before SFT, an order that differs from the query response
            // messages.
            int segIndex = 1;
            string segmentType = segIndex < segments.Length ? segments[segIndex].Substring(0, 3) : "";
            List<Segments.ERR_Segment> err = new List<Segments.ERR_Segment>();
            List<Segments.SFT_Segment> software = new List<Segments.SFT_Segment>();
            List<Segments.NTE_Segment> nte = new List<Segments.NTE_Segment>();


            // A missing MSA leaves messageAcknowledgment null. Since every later step then fails
            // to match too, nothing else is parsed.
            if (segmentType == "MSA")
            {
                this.messageAcknowledgment = new Segments.MSA_Segment(segments[segIndex++], fieldSeperator, encodingChars);
                segmentType = (segIndex < segments.Length) ? segments[segIndex].Substring(0, 3) : "";
            }

            while (segmentType == "ERR")
            {
                err.Add(new Segments.ERR_Segment(segments[segIndex++], fieldSeperator, encodingChars));
                segmentType = (segIndex < segments.Length) ? segments[segIndex].Substring(0, 3) : "";
            }

            // SFT is only recognised after MSA and any ERR. An SFT placed before MSA stops parsing
            // at that point.
            while (segmentType == "SFT")
            {
                software.Add(new Segments.SFT_Segment(segments[segIndex++], fieldSeperator, encodingChars));
                segmentType = (segIndex < segments.Length) ? segments[segIndex].Substring(0, 3) : "";
            }

            // UAC is single here (0..1). A second UAC in a row stops parsing, and it and
            // everything after it are left unread.
            if (segmentType == "UAC")
            {
                this.userAuthenticationCredential = new Segments.UAC_Segment(segments[segIndex++], fieldSeperator, encodingChars);
                segmentType = (segIndex < segments.Length) ? segments[segIndex].Substring(0, 3) : "";
            }

            // NTE is the last step, so any segment type after the notes is ignored without an
            // error.
            while (segmentType == "NTE")
            {
                nte.Add(new Segments.NTE_Segment(segments[segIndex++], fieldSeperator, encodingChars));
                segmentType = (segIndex < segments.Length) ? segments[segIndex].Substring(0, 3) : "";
            }


            // The repeating members are always assigned arrays, possibly empty, so they are never
            // null after parsing. The single UAC may still be null.
            this.error = err.ToArray();
            this.software = software.ToArray();
            this.notesAndCommentsForHeader = nte.ToArray();
        }

        #endregion


        #region MessageToString

        /// <summary>
        /// Converts the message to a string.
        /// </summary>
        /// <param name="fieldSeperator">The field seperator.</param>
        /// <param name="encodingChars">The encoding chacters.</param>
        /// <returns>The message as a string.</returns>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder tmpSB = new StringBuilder();
            // Segments are written in the same MSA, ERR, SFT, UAC, NTE order the parser expects,
            // each with a leading '\r', so the output can be parsed again.
            char segDelimiter = '\r';

            if (this.messageAcknowledgment != null)
            {
                sb.Append(segDelimiter + this.messageAcknowledgment.ToString(fieldSeperator, encodingChars));
            }

            if (this.error != null && this.error.Count() != 0)
            {
                foreach (Segments.ERR_Segment tmp in this.error)
                {
                    tmpSB.Append(segDelimiter);
                    tmpSB.Append(tmp.ToString(fieldSeperator, encodingChars));
                }

                sb.Append(tmpSB);

                tmpSB = new StringBuilder();
            }

            if (this.software != null && this.software.Count() != 0)
            {
                foreach (Segments.SFT_Segment tmp in this.software)
                {
                    tmpSB.Append(segDelimiter);
                    tmpSB.Append(tmp.ToString(fieldSeperator, encodingChars));
                }

                sb.Append(tmpSB);

                tmpSB = new StringBuilder();
            }

            if (this.userAuthenticationCredential != null)
            {
                sb.Append(segDelimiter + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            }

            if (this.notesAndCommentsForHeader != null && this.notesAndCommentsForHeader.Count() != 0)
            {
                foreach (Segments.NTE_Segment tmp in this.notesAndCommentsForHeader)
                {
                    tmpSB.Append(segDelimiter);
                    tmpSB.Append(tmp.ToString(fieldSeperator, encodingChars));
                }

                sb.Append(tmpSB);

                tmpSB = new StringBuilder();
            }


            return sb.ToString();
        }

        #endregion


        #region BuildACK

        /// <summary>
        /// Builds an ACK for this message.
        /// </summary>
        /// <returns>An ACK_Message object.</returns>
        protected override ACK_Message BuildACK()
        {
            ACK_Message retVal = new ACK_Message();

            // Re-parsing the stored header text gives an independent object, so setting the ACK
            // message type does not alter this message's header.
            Segments.MSH_Segment mshPrev = new Segments.MSH_Segment(this.messageHeader.originalSegmentText);
            Segments.MSH_Segment mshCurr = new Segments.MSH_Segment();
            Segments.MSA_Segment msa = new Segments.MSA_Segment();

            //// Set values used from previous message
            mshCurr.fieldSeparator = mshPrev.fieldSeparator;
            mshCurr.encodingCharacters = mshPrev.encodingCharacters;
            // Sender and receiver are swapped for both application and facility.
            mshCurr.sendingApplication = mshPrev.receivingApplication;
            mshCurr.receivingApplication = mshPrev.sendingApplication;
            mshCurr.sendingFacility = mshPrev.receivingFacility;
            mshCurr.receivingFacility = mshPrev.sendingFacility;
            // This is a 14-digit local timestamp with no zone.
            mshCurr.dateTimeOfMessage = new DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            mshCurr.messageType = mshPrev.messageType;
            mshCurr.messageType.messageCode = new DataTypes.ID_DataType("ACK", false);
            mshCurr.messageType.messageStructure = new DataTypes.ID_DataType("ACK", false);
            // The original text is cleared so the new ACK code and structure are what gets
            // written.
            mshCurr.messageType.originalDataTypeText = "";
            mshCurr.messageControlId = mshPrev.messageControlId;
            mshCurr.processingId = mshPrev.processingId;
            // The version is fixed at 2.7 regardless of the incoming message.
            mshCurr.versionId = new DataTypes.VID_DataType("2.7", false);


            //// Set the response parameters
            msa.acknowledgmentCode = new DataTypes.ID_DataType("AA", false);
            msa.messageControlId = mshPrev.messageControlId;


            //// Build the ACK message
            retVal.messageHeader = mshCurr;
            retVal.messageAcknowledgment = msa;


            return retVal;
        }

        #endregion

        #endregion
    }
}
