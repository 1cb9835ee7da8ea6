/// <summary>
/// This file provides the implementation of a RSP_E03_Message.
/// </summary>

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Messages
{
    /// <summary>
    /// Represents a RSP_E03_Message object.
    /// 
    /// 1. ResponseStructure.RPI_I01 - V2.3.1
    /// 2. ResponseStructure.RPI_I04 - V2.3.1
    /// 3. ResponseStructure.RPI_I05 - V2.3.1
    /// 4. ResponseStructure.RPI_I06 - V2.3.1
    /// 5. ResponseStructure.RSP_K32 - V2.5
    /// 6. ResponseStructure.QRY_R02 - V2.7
    /// 
    /// Query Response: Query (V2.3.1) 
    /// </summary>
    public class RSP_E03_Message
        : Message
    {
        #region Message Definition

        /// <summary>
        /// A Software (0..*). Will repeat.
        /// </summary>
        private Segments.SFT_Segment[] sftSegments;

        /// <summary>
        /// A User Authentication ID (0..*). Will repeat.
        /// </summary>
        private Segments.UAC_Segment[] uacSegments;

        /// <summary>
        /// A Message Acknlowledgement (1..1). Will never repeat.
        /// </summary>
        private Segments.MSA_Segment msaSegment;

        /// <summary>
        /// A Error (0..*). Will repeat.
        /// </summary>
        private Segments.ERR_Segment[] errSegments;

        /// <summary>
        /// A Query Acknowledgement (0..1). Will never repeat.
        /// </summary>
        private Structures.RSP_E03_QUERY_ACK_Structure queryAckStructure;

        /// <summary>
        /// A Software (0..*). Will repeat.
        /// </summary>
        public Segments.SFT_Segment[] software
        {
            get { return this.sftSegments; }
            set { this.sftSegments = value; }
        }

        /// <summary>
        /// A User Authentication ID (0..*). Will repeat.
        /// </summary>
        public Segments.UAC_Segment[] userAuthenticationCredential
        {
            get { return this.uacSegments; }
            set { this.uacSegments = value; }
        }

        /// <summary>
        /// A Message Acknlowledgement (1..1). Will never repeat.
        /// </summary>
        public Segments.MSA_Segment messageAcknowledgement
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
        /// A Query Acknowledgement (0..1). Will never repeat.
        /// </summary>
        public Structures.RSP_E03_QUERY_ACK_Structure queryAck
        {
            get { return this.queryAckStructure; }
            set { this.queryAckStructure = value; }
        }

        #endregion


        #region Constructors

	    /// <summary>
	    /// Leaves every segment null; the serializer and ACK builder only emit members that are
	    /// set.
	    /// </summary>
	    public RSP_E03_Message()
		    : base()
	    {

	    }

        /// <summary>
        /// Allows a new message to be built from a string.
    	/// </summary>
        /// <param name="message">A pipe delimited HL7 formated message.</param>
        public RSP_E03_Message(string message)	
	    {
            // A "\r\n" pair splits into an empty entry, which MessageParser drops; other entries
            // must still be at least three characters long when they reach Parser.
            this.MessageParser(message.Split(new char[] { '\r', '\n' }));
	    }

        /// <summary>
        /// Allows a new message to be built from an array of strings.
        /// </summary>
        /// <param name="message">An array of HL7 segments.</param>
        public RSP_E03_Message(string[] message)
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
            // Entry 0 is not read here. Each entry read needs three or more characters for
            // Substring(0, 3).
            int segIndex = 1;
            string segmentType = segIndex < segments.Length ? segments[segIndex].Substring(0, 3) : "";
            List<Segments.SFT_Segment> software = new List<Segments.SFT_Segment>();
            List<Segments.UAC_Segment> uac = new List<Segments.UAC_Segment>();
            List<Segments.ERR_Segment> err = new List<Segments.ERR_Segment>();

            // The fixed order is SFT, UAC, MSA, ERR, then the query acknowledgement group. Any
            // segment out of this order ends matching, and the rest of the input is ignored
            // without an error.
            while (segmentType == "SFT")
            {
                software.Add(new Segments.SFT_Segment(segments[segIndex++], fieldSeperator, encodingChars));
                segmentType = (segIndex < segments.Length) ? segments[segIndex].Substring(0, 3) : "";
            }

            while (segmentType == "UAC")
            {
                uac.Add(new Segments.UAC_Segment(segments[segIndex++], fieldSeperator, encodingChars));
                segmentType = (segIndex < segments.Length) ? segments[segIndex].Substring(0, 3) : "";
            }

            // If MSA is absent, messageAcknowledgement remains null even though it is documented
            // as required.
            if (segmentType == "MSA")
            {
                this.messageAcknowledgement = new Segments.MSA_Segment(segments[segIndex++], fieldSeperator, encodingChars);
                segmentType = (segIndex < segments.Length) ? segments[segIndex].Substring(0, 3) : "";
            }

            while (segmentType == "ERR")
            {
                err.Add(new Segments.ERR_Segment(segments[segIndex++], fieldSeperator, encodingChars));
                segmentType = (segIndex < segments.Length) ? segments[segIndex].Substring(0, 3) : "";
            }

            // Unlike the response parser with a start-of-structure split, every consecutive member
            // segment goes into one single structure, matching its 0..1 cardinality.
            if (Structures.RSP_E03_QUERY_ACK_Structure.Contains(segmentType))
            {
                List<string> tmpSegments = new List<string>();

                while (Structures.RSP_E03_QUERY_ACK_Structure.Contains(segmentType))
                {
                    tmpSegments.Add(segments[segIndex++]);
                    if (segIndex < segments.Length)
                    {
                        segmentType = segments[segIndex].Substring(0, 3);
                    }
                    else
                    {
                        // This marks the input as used up so no further index is read.
                        segmentType = "";
                        break;
                    }
                }

                this.queryAck = new Structures.RSP_E03_QUERY_ACK_Structure(tmpSegments.ToArray(), fieldSeperator, encodingChars);
            }


            // The three lists are always assigned, so after parsing these arrays are empty rather
            // than null when their segments are absent.
            this.software = software.ToArray();
            this.userAuthenticationCredential = uac.ToArray();
            this.error = err.ToArray();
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
            // Each segment is written with a leading '\r'. The output therefore opens with a
            // delimiter and carries none at its end.
            char segDelimiter = '\r';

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

            if (this.userAuthenticationCredential != null && this.userAuthenticationCredential.Count() != 0)
            {
                foreach (Segments.UAC_Segment tmp in this.userAuthenticationCredential)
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

            if (this.queryAck != null)
            {
                // No delimiter is added here, so the structure's ToString has to begin its own
                // segments with '\r'.
                sb.Append(this.queryAck.ToString(fieldSeperator, encodingChars));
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

            // This builds a fresh header from the stored text, so the messageType edits below do
            // not reach this message's header.
            Segments.MSH_Segment mshPrev = new Segments.MSH_Segment(this.messageHeader.originalSegmentText);
            Segments.MSH_Segment mshCurr = new Segments.MSH_Segment();
            Segments.MSA_Segment msa = new Segments.MSA_Segment();


            //// Set values used from previous message
            mshCurr.fieldSeparator = mshPrev.fieldSeparator;
            mshCurr.encodingCharacters = mshPrev.encodingCharacters;
            // Application and facility are swapped so the reply goes back to the original sender.
            mshCurr.sendingApplication = mshPrev.receivingApplication;
            mshCurr.receivingApplication = mshPrev.sendingApplication;
            mshCurr.sendingFacility = mshPrev.receivingFacility;
            mshCurr.receivingFacility = mshPrev.sendingFacility;
            // The time is local and has 14 digits with no zone offset.
            mshCurr.dateTimeOfMessage = new DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            mshCurr.messageType = mshPrev.messageType;
            mshCurr.messageType.messageCode = new DataTypes.ID_DataType("ACK", false);
            mshCurr.messageType.messageStructure = new DataTypes.ID_DataType("ACK", false);
            // Clearing the original text makes the type be written from the two ACK values set
            // above.
            mshCurr.messageType.originalDataTypeText = "";
            mshCurr.messageControlId = mshPrev.messageControlId;
            mshCurr.processingId = mshPrev.processingId;
            // The ACK always states version 2.7.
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
