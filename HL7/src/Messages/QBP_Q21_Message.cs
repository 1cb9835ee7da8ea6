/*
 * Holds a query message of software segments, an optional user credential, query parameter
 * definition, response control parameters and continuation pointer. Parser reads the post-header
 * lines with one cursor in that fixed order; only SFT may repeat, and every other kind is read at
 * most once. MessageToString writes them back in the same order, and BuildACK builds an accept
 * reply from the header's stored original text.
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
    public class QBP_Q21_Message : Message
    {

        //Segments
        private SFT_Segment[] _softwareSegment;
        private UAC_Segment _userAuthenticationCredential;
        private HL7.Segments.QPD_Segment _queryParameterDefinitionSegment;
        private RCP_Segment _responseControlParameters;
        /// <summary>
        /// Only softwareSegment is set by Parser as an array, empty when absent. The four single
        /// segments stay null when their line does not appear.
        /// </summary>
        private DSC_Segment _continuationPointer;


        /// <summary>
        /// Software Segment
        /// </summary>
        public SFT_Segment[] softwareSegment
        {
            get
            {
                return _softwareSegment;
            }
            set
            {
                _softwareSegment = value;
            }
        }
        /// <summary>
        /// User Authentication Credential Segment
        /// </summary>
        public UAC_Segment userAuthenticationCredential
        {
            get
            {
                return _userAuthenticationCredential;
            }
            set
            {
                _userAuthenticationCredential = value;
            }
        }
        /// <summary>
        /// Query Parameter Definition Segment
        /// </summary>
        public QPD_Segment queryParameterDefinitionSegment
        {
            get
            {
                return _queryParameterDefinitionSegment;
            }
            set
            {
                _queryParameterDefinitionSegment = value;
            }
        }
        /// <summary>
        /// Response Control Parameters Segment
        /// </summary>
        public RCP_Segment responseControlParameters
        {
            get
            {
                return _responseControlParameters;
            }
            set
            {
                _responseControlParameters = value;
            }
        }
        /// <summary>
        /// Continuation pointer Segment
        /// </summary>
        public DSC_Segment continuationPointer
        {
            get
            {
                return _continuationPointer;
            }
            set
            {
                _continuationPointer = value;
            }
        }
        /// <summary>
        /// constructor - empty
        /// </summary>
        public QBP_Q21_Message()
        {
        }
        /// <summary>
        /// constructor - loads message
        /// </summary>
        /// <param name="message">messages seperated by new line (\r\n or \n) characters</parameter></param>
        public QBP_Q21_Message(string message)
        {
            // The text is cut at every carriage return and line feed, and the pieces go to the
            // inherited MessageParser.
            MessageParser(message.Split(new char[] { '\r', '\n' }));
        }
        /// <summary>
        /// constructor - loads message
        /// </summary>
        /// <param name="message">array of messages</parameter></param>
        public QBP_Q21_Message(string[] message)
        {
            // The array is used directly as one segment line per element.
            MessageParser(message);
        }

        /// <summary>
        /// Index 0 holds the header, so parsing starts at index 1; a line shorter than three
        /// characters throws in Substring.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // lineCount is the shared cursor; each step moves it forward only when it consumes its
            // line.
            int lineCount = 1;
            // The order is SFT, UAC, QPD, RCP, DSC. A line that fits no remaining step ends
            // parsing, and the rest of the input is ignored with no error. Example: MSH, QPD, RCP
            // gives an empty software array, no credential, the query parameters, the response
            // controls and no continuation pointer.
            string segmentName = lineCount < segments.Length ? segments[lineCount].Substring(0, 3) : "";
            //SFT
            List<SFT_Segment> listsoftwareSegment = new List<SFT_Segment>();
            while (segmentName == "SFT")
            {
                // Every consecutive SFT line is kept, in input order.
                listsoftwareSegment.Add(new SFT_Segment(segments[lineCount++], fieldSeperator, encodingChars));
                segmentName = lineCount < segments.Length ? segments[lineCount].Substring(0, 3) : "";
            }

            //UAC
            if (segmentName == "UAC")
            {
                // Only one UAC is read; a repeat would match no later step.
                userAuthenticationCredential = new UAC_Segment(segments[lineCount++], fieldSeperator, encodingChars);
                segmentName = lineCount < segments.Length ? segments[lineCount].Substring(0, 3) : "";
            }

            //QPD
            if (segmentName == "QPD")
            {
                // The query definition is optional here. If it is missing, the RCP check runs on
                // the same line.
                queryParameterDefinitionSegment = new QPD_Segment(segments[lineCount++], fieldSeperator, encodingChars);
                segmentName = lineCount < segments.Length ? segments[lineCount].Substring(0, 3) : "";
            }

            //RCP
            if (segmentName == "RCP")
            {
                // RCP is read only after any QPD. An RCP placed before QPD would leave the QPD
                // line unread.
                responseControlParameters = new RCP_Segment(segments[lineCount++], fieldSeperator, encodingChars);
                segmentName = lineCount < segments.Length ? segments[lineCount].Substring(0, 3) : "";
            }

            //DSC
            if (segmentName == "DSC")
            {
                // DSC is the final step, so anything after it is never examined.
                continuationPointer = new DSC_Segment(segments[lineCount++], fieldSeperator, encodingChars);
                segmentName = lineCount < segments.Length ? segments[lineCount].Substring(0, 3) : "";
            }

            //assign the lists to public lists
            softwareSegment = listsoftwareSegment.ToArray();

        }

        /// <summary>
        /// Present segments are written in Parser's order, each preceded by a carriage return. The
        /// text starts with a terminator, has none at the end, and skips null segments and an empty
        /// or null software array.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            // This builder only ever gathers the SFT group and is replaced after appending it.
            StringBuilder segmentBuilder = new StringBuilder();

            char cr = HL7Constants.SEGMENT_TERMINATOR_CR;
            #region software Segment
            if (softwareSegment != null
                && softwareSegment.Count() > 0
                )
            {
                foreach (SFT_Segment ssf in softwareSegment)
                {
                    segmentBuilder.Append(cr);
                    segmentBuilder.Append(ssf.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(segmentBuilder);
                segmentBuilder = new StringBuilder();
            }
            #endregion
            #region User Authentication Credential Segment
            if (userAuthenticationCredential != null)
            {
                sb.Append(cr + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            }
            #endregion
            #region Query Parameter Definition Segment
            if (queryParameterDefinitionSegment != null)
            {
                // Each single segment is appended with its own leading carriage return.
                sb.Append(cr + queryParameterDefinitionSegment.ToString(fieldSeperator, encodingChars));
            }
            #endregion
            #region Response Control Parameters Segment
            if (responseControlParameters != null)
            {
                sb.Append(cr + responseControlParameters.ToString(fieldSeperator, encodingChars));
            }
            #endregion
            #region Continuation pointer Segment
            if (continuationPointer != null)
            {
                // The continuation pointer closes the output, matching its last position in
                // Parser.
                sb.Append(cr + continuationPointer.ToString(fieldSeperator, encodingChars));
            }
            #endregion
            return sb.ToString();
        }

        /// <summary>
        /// Builds an accept reply addressed to this message's sender; it requires messageHeader
        /// with its original segment text.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message acknowledgementMessage = new ACK_Message();

            // A fresh parse of the stored header text supplies the reply's values.
            MSH_Segment wayBackMSH = new MSH_Segment(this.messageHeader.originalSegmentText);

            MSH_Segment msh = new MSH_Segment();
            msh.fieldSeparator = wayBackMSH.fieldSeparator;
            msh.encodingCharacters = wayBackMSH.encodingCharacters;
            // Application and facility roles are reversed so the reply goes back to the sender.
            msh.sendingApplication = wayBackMSH.receivingApplication;
            msh.receivingApplication = wayBackMSH.sendingApplication;
            msh.sendingFacility = wayBackMSH.receivingFacility;
            msh.receivingFacility = wayBackMSH.sendingFacility;
            // The current local time is written as 14 digits, from a four-digit year down to
            // seconds.
            msh.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
            msh.messageType = wayBackMSH.messageType;
            // The original type object is reused but marked ACK for code and structure, with its
            // original text cleared.
            msh.messageType.messageCode = new ID_DataType("ACK");
            msh.messageType.messageStructure = new ID_DataType("ACK");
            msh.messageType.originalDataTypeText = "";
            // The incoming control id is echoed in both the reply header and MSA.
            msh.messageControlId = wayBackMSH.messageControlId;
            msh.processingId = wayBackMSH.processingId;
            // The reply is labelled version 2.7 regardless of the input.
            msh.versionId = new VID_DataType("2.7");

            MSA_Segment msa = new MSA_Segment();
            // The answer is always AA (application accept); the query content plays no part.
            msa.acknowledgmentCode = new ID_DataType("AA");
            msa.messageControlId = wayBackMSH.messageControlId;

            acknowledgementMessage.messageHeader = msh;
            acknowledgementMessage.messageAcknowledgment = msa;

            return acknowledgementMessage;
        }
    }
}
