/*
 * Reads and writes the body of a QCN_J01 message and builds an accept acknowledgment for it. The
 * body holds any number of SFT segments, then at most one UAC and at most one QID. The base
 * MessageParser passes the segment lines to Parser with the separator and encoding characters, and
 * Parser fills the three members in that order. MessageToString emits them in the same order.
 * BuildACK answers with a header reparsed from the stored text.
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
    /// A new instance has all members null. After parsing, softwareSegment is a non-null array that
    /// may be empty, and the UAC and QID members stay null when those lines are missing.
    /// </summary>
    public class QCN_J01_Message : Message
    {   
                
	/// <summary>
	///SoftwareSegment [ { SFT } ] 
	/// </summary>
        public SFT_Segment[] softwareSegment { get; set; }
                
	/// <summary>
	///UserAuthenticationCredential [ UAC ] 
	/// </summary>
        public UAC_Segment userAuthenticationCredential { get; set; }
                
	/// <summary>
	///QueryIdentificationSegment [ QID ] 
	/// </summary>
        public QID_Segment queryIdentificationSegment { get; set; }
        

        /// <summary>
        /// Leaves every member null, so the message can be built in code and then written.
        /// </summary>
        public QCN_J01_Message(){}
        public QCN_J01_Message(string message)
        {
            // CRLF input yields empty entries, which MessageParser drops before Substring(0, 3)
            // is reached during parsing.
            this.MessageParser(message.Split(new char[] { '\r', '\n' }));
        }
        /// <summary>
        /// Each element must be one full segment line, with the header at index 0.
        /// </summary>
        public QCN_J01_Message(string[] message)
        {
            this.MessageParser(message);
        }


        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Position 0 is the header; a header-only message gets an empty name here.
            int position = 1;
                        // Only the first three characters name a segment, so a shorter line after
                        // the header makes Substring throw ArgumentOutOfRangeException.
                        string segmentName = position < segments.Length ? segments[position].Substring(0, 3) : "";
            
            List<SFT_Segment> tempSoftwareSegment = new List<SFT_Segment>();

            // Collects every consecutive SFT line. Because the checks only move forward, SFT, QID,
            // UAC reads the software entry and the QID, and leaves the UAC unread without error.
            while (segmentName == "SFT")
            {
                tempSoftwareSegment.Add(new SFT_Segment(segments[position++], fieldSeperator, encodingChars));
                segmentName = position < segments.Length ? segments[position].Substring(0, 3) : "";
            }
            if (segmentName == "UAC") {
                this.userAuthenticationCredential = new UAC_Segment(segments[position++], fieldSeperator, encodingChars);
                segmentName = position < segments.Length ? segments[position].Substring(0, 3) : "";
            }
            // Whatever follows the QID is never examined, so any extra lines are ignored.
            if (segmentName == "QID") {
                this.queryIdentificationSegment = new QID_Segment(segments[position++], fieldSeperator, encodingChars);
                segmentName = position < segments.Length ? segments[position].Substring(0, 3) : "";
            }
            
            // The array is set only after reading, so an empty list becomes an empty array rather
            // than null.
            this.softwareSegment = tempSoftwareSegment.ToArray();
        }

        /// <summary>
        /// Each segment written is preceded by '\r', so the text begins with the delimiter whenever
        /// something is written, and is empty when every member is null or empty.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            
            StringBuilder arraystringBuilder = new StringBuilder();
            char SegmentDelimiter = '\r';
            
            if (this.softwareSegment != null && this.softwareSegment.Count() > 0)
            {
                foreach (SFT_Segment _loop in this.softwareSegment)
                {
                    arraystringBuilder.Append(SegmentDelimiter);
                    arraystringBuilder.Append(_loop.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(arraystringBuilder);
                // The builder is replaced after its group is appended, so a later repeated group
                // would start from empty text.
                arraystringBuilder = new StringBuilder();
            }
            if (this.userAuthenticationCredential != null)
            {
                sb.Append(SegmentDelimiter + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars));

            }
            if (this.queryIdentificationSegment != null)
            {
                sb.Append(SegmentDelimiter + this.queryIdentificationSegment.ToString(fieldSeperator, encodingChars));

            }
            return sb.ToString();
        }

        protected override ACK_Message BuildACK()
        {
            ACK_Message returnMessage = new ACK_Message();
            // Parsing the stored header text again yields a separate MSH_Segment object, so the
            // reply is built from it and not from this.messageHeader.
            MSH_Segment msh = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment mshACK = new MSH_Segment();
            MSA_Segment msa = new MSA_Segment();

            mshACK.fieldSeparator = msh.fieldSeparator;
            mshACK.encodingCharacters = msh.encodingCharacters;

            // Application and facility are exchanged so the reply is addressed to the sender of
            // the original.
            mshACK.sendingApplication = msh.receivingApplication;
            mshACK.receivingApplication = msh.sendingApplication;
            mshACK.sendingFacility = msh.receivingFacility;
            mshACK.receivingFacility = msh.sendingFacility;
            // The timestamp uses the local clock in fourteen digits with no offset.
            mshACK.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            mshACK.messageType = msh.messageType;
            // The reparsed type object is reused with its code and structure both set to ACK, and
            // its original text cleared so the stale type is not written out.
            mshACK.messageType.messageCode = new ID_DataType("ACK", false);
            mshACK.messageType.messageStructure = new ID_DataType("ACK", false);
            mshACK.messageType.originalDataTypeText = "";
            mshACK.messageControlId = msh.messageControlId;
            mshACK.processingId = msh.processingId;
            // The version is always 2.7, not copied from the received header.
            mshACK.versionId = new VID_DataType("2.7", false);

            // Always accepts with AA. The received control id is echoed so the two messages can be
            // paired.
            msa.acknowledgmentCode = new ID_DataType("AA", false);
            msa.messageControlId = msh.messageControlId;
            

            returnMessage.messageHeader = mshACK;
            returnMessage.messageAcknowledgment = msa;
            return returnMessage;
        }
    }
}
