/// <summary>
/// This file provides the implementation of a RSP_K32_Message.
/// </summary>

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Messages
{
    /// <summary>
    /// Represents a RSP_K32_Message object.
    /// 
    /// 1. ResponseStructure.COX - V2.7
    /// 2. ResponseStructure.COX_CSU - V2.7
    /// 3. ResponseStructure.COX_010 - V2.5.1: 
    /// Response by Order # (V2.5.1) 
    /// </summary>
    public class RSP_K32_Message
        : Message
    {
        #region Message Definition

        /// <summary>
        /// A Software application (0..*). Will repeat.
        /// </summary>
        private Segments.SFT_Segment[] sftSegments;

        /// <summary>
        /// A Message acknowledgment (1..1). Will never repeat.
        /// </summary>
        private Segments.MSA_Segment msaSegment;

        /// <summary>
        /// A Error (0..1). Will never repeat.
        /// </summary>
        private Segments.ERR_Segment errSegment;

        /// <summary>
        /// A Query acknowledgment (0..1). Will never repeat.
        /// </summary>
        private Segments.QAK_Segment qakSegment;

        /// <summary>
        /// A Query parameter definition segment (0..1). Will never repeat.
        /// </summary>
        private Segments.QPD_Segment qpdSegment;

        /// <summary>
        /// A Continuation pointer (0..1).
        /// </summary>
        private Segments.DSC_Segment dscSegment;

        /// <summary>
        /// A Query response (1..*). Will repeat.
        /// </summary>
        private Structures.RSP_K32_QUERY_RESPONSE_Structure[] queryResponses;

        /// <summary>
        /// A Software application (0..*). Will repeat.
        /// </summary>
        public Segments.SFT_Segment[] softwareSegment
        {
            get { return this.sftSegments; }
            set { this.sftSegments = value; }
        }

        /// <summary>
        /// A Message acknowledgment (1..1). Will never repeat.
        /// </summary>
        public Segments.MSA_Segment messageAcknowledgement
        {
            get { return this.msaSegment; }
            set { this.msaSegment = value; }
        }

        /// <summary>
        /// A Error (0..1). Will never repeat.
        /// </summary>
        public Segments.ERR_Segment error
        {
            get { return this.errSegment; }
            set { this.errSegment = value; }
        }

        /// <summary>
        /// A Query acknowledgment (0..1). Will never repeat.
        /// </summary>
        public Segments.QAK_Segment queryAcknowledgement
        {
            get { return this.qakSegment; }
            set { this.qakSegment = value; }
        }

        /// <summary>
        /// A Query parameter definition segment (0..1). Will never repeat.
        /// </summary>
        public Segments.QPD_Segment queryParameterDefinitionSegment
        {
            get { return this.qpdSegment; }
            set { this.qpdSegment = value; }
        }

        /// <summary>
        /// A Continuation pointer (0..1).
        /// </summary>
        public Segments.DSC_Segment _
        {
            get { return this.dscSegment; }
            set { this.dscSegment = value; }
        }

        /// <summary>
        /// A Query response (1..*). Will repeat.
        /// </summary>
        public Structures.RSP_K32_QUERY_RESPONSE_Structure[] queryResponse
        {
            get { return this.queryResponses; }
            set { this.queryResponses = value; }
        }

        #endregion


        #region Constructors

	    /// <summary>
	    /// Leaves every segment null; the ToString and ACK code skip null members, so an empty
	    /// message writes out no body segments.
	    /// </summary>
	    public RSP_K32_Message()
		    : base()
	    {

	    }

        /// <summary>
        /// Allows a new message to be built from a string.
    	/// </summary>
        /// <param name="message">A pipe delimited HL7 formated message.</param>
        public RSP_K32_Message(string message)	
	    {
            // Splitting on both '\r' and '\n' turns a "\r\n" pair into an empty entry between the
            // two segments, which MessageParser drops before they reach Parser.
            this.MessageParser(message.Split(new char[] { '\r', '\n' }));
	    }

        /// <summary>
        /// Allows a new message to be built from an array of strings.
        /// </summary>
        /// <param name="message">An array of HL7 segments.</param>
        public RSP_K32_Message(string[] message)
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
            // Reading starts at index 1, so this method never reads entry 0. Every entry read
            // needs at least three characters, or the Substring calls throw.
            int segIndex = 1;
            string segmentType = segIndex < segments.Length ? segments[segIndex].Substring(0, 3) : "";
            List<Segments.SFT_Segment> software = new List<Segments.SFT_Segment>();
            List<Structures.RSP_K32_QUERY_RESPONSE_Structure> queryResponseList = new List<Structures.RSP_K32_QUERY_RESPONSE_Structure>();

            // Segments are taken strictly in this order: SFT, MSA, ERR, QAK, QPD, query responses,
            // DSC. Once a type appears out of order, every later step fails to match, and the
            // remaining entries are left unparsed without an error.
            while (segmentType == "SFT")
            {
                software.Add(new Segments.SFT_Segment(segments[segIndex++], fieldSeperator, encodingChars));
                segmentType = (segIndex < segments.Length) ? segments[segIndex].Substring(0, 3) : "";
            }


            // MSA is documented as 1..1 but is only read when present. If it is missing,
            // messageAcknowledgement stays null rather than failing.
            if (segmentType == "MSA")
            {
                this.messageAcknowledgement = new Segments.MSA_Segment(segments[segIndex++], fieldSeperator, encodingChars);
                segmentType = (segIndex < segments.Length) ? segments[segIndex].Substring(0, 3) : "";
            }

            if (segmentType == "ERR")
            {
                this.error = new Segments.ERR_Segment(segments[segIndex++], fieldSeperator, encodingChars);
                segmentType = (segIndex < segments.Length) ? segments[segIndex].Substring(0, 3) : "";
            }

            if (segmentType == "QAK")
            {
                this.queryAcknowledgement = new Segments.QAK_Segment(segments[segIndex++], fieldSeperator, encodingChars);
                segmentType = (segIndex < segments.Length) ? segments[segIndex].Substring(0, 3) : "";
            }

            if (segmentType == "QPD")
            {
                this.queryParameterDefinitionSegment = new Segments.QPD_Segment(segments[segIndex++], fieldSeperator, encodingChars);
                segmentType = (segIndex < segments.Length) ? segments[segIndex].Substring(0, 3) : "";
            }

            // Membership in the query response group is decided by the structure itself. Any type
            // it claims is taken here, even a type that a later step would otherwise accept.
            if (Structures.RSP_K32_QUERY_RESPONSE_Structure.Contains(segmentType))
            {
                List<string> tmpSegments = new List<string>();

                while (Structures.RSP_K32_QUERY_RESPONSE_Structure.Contains(segmentType))
                {
                    // A start-of-structure type closes the group being collected and opens a new
                    // one. For example, with R as the start type, the sequence R, x, R, y gives
                    // two responses, [R, x] and [R, y]. The Count check stops an empty group being
                    // made when the first segment is itself the start type.
                    if (Structures.RSP_K32_QUERY_RESPONSE_Structure.StartOfStructure(segmentType) && tmpSegments.Count > 0)
                    {
                        queryResponseList.Add(new Structures.RSP_K32_QUERY_RESPONSE_Structure(tmpSegments.ToArray(), fieldSeperator, encodingChars));
                        tmpSegments = new List<string>();
                    }

                    tmpSegments.Add(segments[segIndex++]);
                    if (segIndex < segments.Length)
                    {
                        segmentType = segments[segIndex].Substring(0, 3);
                    }
                    else
                    {
                        // The empty type stops the DSC check below once the input is used up, so
                        // no read goes past the end of the array.
                        segmentType = "";
                        break;
                    }
                }

                // The last group has no following start segment to close it, so it is added here
                // after the loop.
                queryResponseList.Add(new Structures.RSP_K32_QUERY_RESPONSE_Structure(tmpSegments.ToArray(), fieldSeperator, encodingChars));
            }

            if (segmentType == "DSC")
            {
                this._ = new Segments.DSC_Segment(segments[segIndex++], fieldSeperator, encodingChars);
                segmentType = (segIndex < segments.Length) ? segments[segIndex].Substring(0, 3) : "";
            }


            // Both arrays are assigned even when empty, so after parsing they are never null, only
            // zero length.
            this.softwareSegment = software.ToArray();
            this.queryResponse = queryResponseList.ToArray();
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
            // Every segment written here is prefixed with '\r', so the result starts with a
            // delimiter rather than ending with one. This text is meant to follow the header.
            char segDelimiter = '\r';

            if (this.softwareSegment != null && this.softwareSegment.Count() != 0)
            {
                foreach (Segments.SFT_Segment tmp in this.softwareSegment)
                {
                    tmpSB.Append(segDelimiter);
                    tmpSB.Append(tmp.ToString(fieldSeperator, encodingChars));
                }

                sb.Append(tmpSB);

                tmpSB = new StringBuilder();
            }

            if (this.messageAcknowledgement != null)
            {
                sb.Append(segDelimiter + this.messageAcknowledgement.ToString(fieldSeperator, encodingChars));
            }

            if (this.error != null)
            {
                sb.Append(segDelimiter + this.error.ToString(fieldSeperator, encodingChars));
            }

            if (this.queryAcknowledgement != null)
            {
                sb.Append(segDelimiter + this.queryAcknowledgement.ToString(fieldSeperator, encodingChars));
            }

            if (this.queryParameterDefinitionSegment != null)
            {
                sb.Append(segDelimiter + this.queryParameterDefinitionSegment.ToString(fieldSeperator, encodingChars));
            }

            if (this.queryResponse != null && this.queryResponse.Count() != 0)
            {
                foreach (Structures.RSP_K32_QUERY_RESPONSE_Structure tmp in this.queryResponse)
                {
                    // No delimiter is added before a structure, so each structure's ToString must
                    // supply its own leading '\r' for the output to stay split correctly.
                    tmpSB.Append(tmp.ToString(fieldSeperator, encodingChars));
                }

                sb.Append(tmpSB);

                tmpSB = new StringBuilder();
            }

            if (this._ != null)
            {
                sb.Append(segDelimiter + this._.ToString(fieldSeperator, encodingChars));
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

            // The header is parsed again from its stored text, which gives a separate object.
            // Changing mshCurr.messageType below then changes this copy, not this message's own
            // header.
            Segments.MSH_Segment mshPrev = new Segments.MSH_Segment(this.messageHeader.originalSegmentText);
            Segments.MSH_Segment mshCurr = new Segments.MSH_Segment();
            Segments.MSA_Segment msa = new Segments.MSA_Segment();

            //// Set values used from previous message
            mshCurr.fieldSeparator = mshPrev.fieldSeparator;
            mshCurr.encodingCharacters = mshPrev.encodingCharacters;
            // Sender and receiver, for both application and facility, are swapped, so the ACK is
            // addressed back to whoever sent the message.
            mshCurr.sendingApplication = mshPrev.receivingApplication;
            mshCurr.receivingApplication = mshPrev.sendingApplication;
            mshCurr.sendingFacility = mshPrev.receivingFacility;
            mshCurr.receivingFacility = mshPrev.sendingFacility;
            // The timestamp comes from the local clock as 14 digits: year, month, day, hour,
            // minute, second. No time zone offset is added.
            mshCurr.dateTimeOfMessage = new DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            mshCurr.messageType = mshPrev.messageType;
            mshCurr.messageType.messageCode = new DataTypes.ID_DataType("ACK", false);
            mshCurr.messageType.messageStructure = new DataTypes.ID_DataType("ACK", false);
            // The stored original text is cleared, so the type is written out from the ACK code
            // and structure just set rather than from the incoming text.
            mshCurr.messageType.originalDataTypeText = "";
            mshCurr.messageControlId = mshPrev.messageControlId;
            mshCurr.processingId = mshPrev.processingId;
            // The version is always 2.7, whatever version the incoming header carried.
            mshCurr.versionId = new DataTypes.VID_DataType("2.7", false);

            //// Set the response parameters
            msa.acknowledgmentCode = new DataTypes.ID_DataType("AA", false);
            // The incoming control id is echoed here, and also in MSH above. This is what lets the
            // sender match the ACK to its message.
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
