/*
 * Turns the lines of a PPR_PC1 message into typed parts, writes those parts back out as text, and
 * builds an acceptance acknowledgment for the message. Parser moves one cursor forward through the
 * lines in a fixed order: a run of SFT lines, an optional UAC, an optional PID, one patient-visit
 * group, then a list of problem groups. Parsing stops at the first line that fits none of the
 * slots still ahead, and the lines after it are ignored. MessageToString writes the stored parts
 * in that same order. BuildACK reads the stored header's original text to address the reply.
 */
using System;
using System.Collections.Generic;
using System.Text;
using HL7.Segments;
using HL7.Structures;
using HL7.DataTypes;
using System.Linq;

// Auto-generated HL7 Message Class
namespace HL7.Messages
{
    /// <summary>
    /// Encapsulates a PPR_PC1 message
    /// </summary>
    public class PPR_PC1_Message : Message
    {
        private SFT_Segment[] _software;
        private UAC_Segment _userAuthenticationCredential;
        private PID_Segment _patientIdentification;
        private PPR_PC1_PATIENT_VISIT_Structure _patientVisit;
        /// <summary>
        /// Exposed through the problem1111 property; after Parser runs it holds an array that may
        /// be empty but is not null.
        /// </summary>
        private PPR_PC1_PROBLEM_Structure[] _problem;

        /// <summary>
        /// Software Segment
        /// </summary>
        public SFT_Segment[] software { get => _software; set => _software = value; }
        /// <summary>
        /// User Authentication Credential Segment
        /// </summary>
        public UAC_Segment userAuthenticationCredential { get => _userAuthenticationCredential; set => _userAuthenticationCredential = value; }
        /// <summary>
        /// Patient Identification Segment
        /// </summary>
        public PID_Segment patientIdentification { get => _patientIdentification; set => _patientIdentification = value; }
        /// <summary>
        /// Patient Visit Segments
        /// </summary>
        public PPR_PC1_PATIENT_VISIT_Structure patientVisit { get => _patientVisit; set => _patientVisit = value; }
        /// <summary>
        /// Problem Segments
        /// </summary>
        public PPR_PC1_PROBLEM_Structure[] problem1111 { get => _problem; set => _problem = value; }

        /// <summary>
        /// Initializes a new PPR_PC1_Message class.
        /// </summary>
        public PPR_PC1_Message() { }

        /// <summary>
        /// Initialize a new PPR_PC1_Message class with a message string
        /// </summary>
        /// <param name="message">Message string to parse</param>
        public PPR_PC1_Message(string message)
        {
            MessageParser(message.Split('\r','\n'));
        }

        /// <summary>
        /// Initialize a new PPR_PC1_Message class with a message string that have been previously split by line
        /// </summary>
        /// <param name="message">Message string that have been split by line</param>
        public PPR_PC1_Message(string[] message)
        {
            MessageParser(message);
        }

        /// <summary>
        /// Parse a message string
        /// </summary>
        /// <param name="segments">Message segments as string data</param>
        /// <param name="fieldSeperator">Field Seperator character used to parse the message</param>
        /// <param name="encodingChars">Encoding Characters used to parse the message</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Index 0 is taken to be the header and is skipped. A line shorter than three
            // characters throws here or in a later Substring.
            int segCnt = 1;
            // segType holds the three-character id of the line at segCnt, or "" once the cursor is
            // past the end; "" matches no check below, so every later step is skipped.
            string segType = segCnt < segments.Length ? segments[segCnt].Substring(0, 3) : "";
            List<SFT_Segment> sFTSegmentTmp = new List<SFT_Segment>();
            // Any number of SFT lines is accepted, including none, and each becomes its own
            // segment.
            while (segType == "SFT")
            {
                sFTSegmentTmp.Add(new SFT_Segment(segments[segCnt++], fieldSeperator, encodingChars));
                segType = segCnt < segments.Length ? segments[segCnt].Substring(0, 3) : "";
            }
                
            // UAC and PID are each taken at most once; if a second UAC follows the first, it is
            // not matched by any later slot and parsing stops there.
            if (segType == "UAC")
            {
                userAuthenticationCredential = new UAC_Segment(segments[segCnt++], fieldSeperator, encodingChars);
                segType = segCnt < segments.Length ? segments[segCnt].Substring(0, 3) : "";
            }
                
            if (segType == "PID")
            {
                patientIdentification = new PID_Segment(segments[segCnt++], fieldSeperator, encodingChars);
                segType = segCnt < segments.Length ? segments[segCnt].Substring(0, 3) : "";
            }
                
            List<string> tmpStructList;

            // Every consecutive line whose type the visit structure's Contains accepts goes into a
            // single structure, so at most one patient visit is kept.
            if (PPR_PC1_PATIENT_VISIT_Structure.Contains(segType))
            {
                tmpStructList = new List<string>();
                while (PPR_PC1_PATIENT_VISIT_Structure.Contains(segType))
                {
                    tmpStructList.Add(segments[segCnt++]);
                    if (segCnt < segments.Length)
                        segType = segments[segCnt].Substring(0, 3);
                    else
                    {
                        segType = "";
                        // Breaking with segType set to "" stops the problem step below from
                        // reading past the last line.
                        break;
                    }
                }
            
                patientVisit = new PPR_PC1_PATIENT_VISIT_Structure(tmpStructList.ToArray(), fieldSeperator, encodingChars);
            }

            // Lines accepted by the problem structure are grouped, and StartOfStructure marks
            // where a new group begins. For start type S and other member types A and B, the input
            // S, A, S, B works like this: the first S flushes nothing because the buffer is empty,
            // the second S flushes [S, A], and the flush after the loop adds [S, B], giving two
            // problems.
            List<PPR_PC1_PROBLEM_Structure> problem1111Temp = new List<PPR_PC1_PROBLEM_Structure>();
            if (PPR_PC1_PROBLEM_Structure.Contains(segType))
            {
                tmpStructList = new List<string>();
                while (PPR_PC1_PROBLEM_Structure.Contains(segType))
                {
                    if (PPR_PC1_PROBLEM_Structure.StartOfStructure(segType) && tmpStructList.Count > 0)
                    {
                        problem1111Temp.Add(new PPR_PC1_PROBLEM_Structure(tmpStructList.ToArray(), fieldSeperator, encodingChars));
                        tmpStructList = new List<string>();
                    }
                    tmpStructList.Add(segments[segCnt++]);
                    if (segCnt < segments.Length)
                        segType = segments[segCnt].Substring(0, 3);
                    else
                    {
                        segType = "";
                        break;
                    }
                }
                // The buffer is never empty here, because the loop runs at least once whenever
                // this branch is entered.
                problem1111Temp.Add(new PPR_PC1_PROBLEM_Structure(tmpStructList.ToArray(), fieldSeperator, encodingChars));


            }
                
            // Both arrays are assigned even when empty, so after parsing, MessageToString sees
            // empty arrays rather than null.
            software = sFTSegmentTmp.ToArray();
            problem1111 = problem1111Temp.ToArray();
        }

        /// <summary>
        /// Encode Message
        /// </summary>
        /// <param name="fieldSeperator">Field Seperator</param>
        /// <param name="encodingChars">Encoding Characters</param>
        /// <returns>Encoded HL7 Message</returns>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder messageText = new StringBuilder();
            StringBuilder segmentText = new StringBuilder();

            // Each single segment gets the delimiter before it, so the returned text starts with
            // '\r' when any part is present and has none at the end.
            char segmentDelimiter = '\r'; 

            if(software != null && software.Count() > 0)
            {
                foreach (var element in software)
                {
                    segmentText.Append(segmentDelimiter);
                    segmentText.Append(element.ToString(fieldSeperator, encodingChars));
                }
                messageText.Append(segmentText);
                segmentText = new StringBuilder();
            }
            if (userAuthenticationCredential != null)
                messageText.Append(segmentDelimiter + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            if (patientIdentification != null)
                messageText.Append(segmentDelimiter + patientIdentification.ToString(fieldSeperator, encodingChars));
            // This method adds no delimiter before a structure, so any separation from the
            // previous segment must come from the structure's own ToString output.
            if (patientVisit != null)
                messageText.Append(patientVisit.ToString(fieldSeperator, encodingChars));
            if (problem1111 != null && problem1111.Count() > 0)
            {
                foreach (var element in problem1111)
                {
                    segmentText.Append(element.ToString(fieldSeperator, encodingChars));
                }
                messageText.Append(segmentText);
                segmentText = new StringBuilder();
            }

            return messageText.ToString();
        }

        /// <summary>
        /// Builds an ACK Message returning a ACK_Message class

        /// </summary>
        /// <returns>ACK_Message object</returns>
        protected override ACK_Message BuildACK()
        {
            ACK_Message ackMessage = new ACK_Message();
            
            // The reply is built from a fresh parse of the header's original text, and the
            // messageType changed below is taken from this parse rather than from messageHeader.
            MSH_Segment origMSH = new MSH_Segment(messageHeader.originalSegmentText);

            MSH_Segment newMSH = new MSH_Segment();
            MSA_Segment newMSA = new MSA_Segment();

            newMSH.fieldSeparator = origMSH.fieldSeparator;
            newMSH.encodingCharacters = origMSH.encodingCharacters;
            // Sending and receiving application and facility are swapped so the acknowledgment is
            // addressed back to the sender.
            newMSH.sendingApplication = origMSH.receivingApplication;
            newMSH.receivingApplication = origMSH.sendingApplication;
            newMSH.sendingFacility = origMSH.receivingFacility;
            newMSH.receivingFacility = origMSH.sendingFacility;
            // Local time in a 14-digit form that runs from year to second.
            newMSH.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            newMSH.messageType = origMSH.messageType;

            // Message code and structure are both set to ACK; the rest of the original message
            // type is kept.
            newMSH.messageType.messageCode = new ID_DataType("ACK", false);
            newMSH.messageType.messageStructure = new ID_DataType("ACK", false);
            newMSH.messageType.originalDataTypeText = "";

            // The original control id goes into both MSH and MSA, which is what lets the sender
            // match this reply to its message.
            newMSH.messageControlId = origMSH.messageControlId;
            newMSH.processingId = origMSH.processingId;
            // The version is fixed at 2.7 whatever version the incoming message carried.
            newMSH.versionId = new VID_DataType("2.7", false);

            // The code is always AA; this method has no path that reports a rejection or an error.
            newMSA.acknowledgmentCode = new ID_DataType("AA", false);
            newMSA.messageControlId = origMSH.messageControlId;

            ackMessage.messageHeader = newMSH;
            ackMessage.messageAcknowledgment = newMSA;

            return ackMessage;
        }

    }

}
