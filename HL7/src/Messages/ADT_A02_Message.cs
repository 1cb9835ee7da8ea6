/*
 * Models an ADT^A02 message body as named segment properties and arrays, read from and written to
 * HL7 text in one fixed segment order. The constructors pass the split lines to MessageParser.
 * Parser reads the segments with the given field separator and encoding characters, and
 * MessageToString writes them back in the same order. BuildACK builds an acknowledgment reply from
 * the stored header text. Single segments are optional properties and repeatable ones are arrays;
 * the ARV and ROL groups appear twice, once before PV1 and once after PV2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Messages
{
    public class ADT_A02_Message : Message
    {
        #region properties
        
        /// <summary>
        /// SFT segments in received order. After Parser runs, this and every other array property
        /// is non-null, though possibly empty.
        /// </summary>
        public SFT_Segment[] softwareSegment { get; set; }
        
        public UAC_Segment userAuthenticationCredential { get; set; }
        
        public EVN_Segment eventType { get; set; }
        
        public PID_Segment patientIdentification { get; set; }
        
        public PD1_Segment additionalDemographics { get; set; }
        
        /// <summary>
        /// ARV segments read before PV1; those that come after PV2 go to accessRestrictions1.
        /// </summary>
        public ARV_Segment[] accessRestrictions { get; set; }
        
        /// <summary>
        /// ROL segments read before PV1; those that come after PV2 go to role1.
        /// </summary>
        public ROL_Segment[] role { get; set; }
        
        public PV1_Segment patientVisit { get; set; }
        
        public PV2_Segment patientVisitAdditionalInfo { get; set; }
        
        /// <summary>
        /// Second ARV group, filled from ARV segments that follow PV1/PV2, or that come after the
        /// first ARV and ROL groups have ended.
        /// </summary>
        public ARV_Segment[] accessRestrictions1 { get; set; }
        
        public ROL_Segment[] role1 { get; set; }
        
        public DB1_Segment[] disabilityInformation { get; set; }
        
        public OBX_Segment[] observationResult { get; set; }
        
        public PDA_Segment patientDeathAndAutopsy { get; set; }
        #endregion

        #region constructors
        public ADT_A02_Message()
        {
            
        }

        /// <summary>
        /// Splitting on both CR and LF means a CRLF line break leaves an empty entry between
        /// segments; MessageParser drops such empty entries before parsing.
        /// </summary>
        public ADT_A02_Message(string message)
        {
            string[] messageDataArray = message.Split(new [] { '\r', '\n' });

            MessageParser(messageDataArray);
        }

        public ADT_A02_Message(string[] message)
        {
            MessageParser(message);
        }
        #endregion

        #region methods

        /// <summary>
        /// Segment 0 is taken to be the header, so the scan starts at index 1. With only the
        /// header, no segment is read.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Index 0 is skipped. segmentCount always points at the next unread segment, and
            // segmentType holds its first three characters, or "" once the array is exhausted.
            int segmentCount = 1;
            // Every segment must be at least three characters long; a shorter line makes
            // Substring throw.
            string segmentType = segmentCount < segments.Length ? segments[segmentCount].Substring(0, 3) : "";

            // Repeating segments gather in lists and become the array properties only at the end
            // of Parser.
            var softwareSegmenttemp = new List<SFT_Segment>();
            var accessRestrictions1temp = new List<ARV_Segment>();
            var role1temp = new List<ROL_Segment>();
            var accessRestrictionstemp = new List<ARV_Segment>();
            var roletemp = new List<ROL_Segment>();
            var disabilityInformationtemp = new List<DB1_Segment>();
            var observationResulttemp = new List<OBX_Segment>();

            
            // Each step takes a segment only if it is the expected type at this point. Otherwise
            // segmentType stays put and every later check sees the same segment, so the first
            // out-of-order segment ends reading. Example: header, EVN, PV1, PID reads EVN and PV1,
            // and PID is left unread without an error.
            while(segmentType == "SFT")
            {
                // The post-increment consumes the segment, then the next type is peeked with a
                // bounds check, so reading past the last segment yields "" and ends every loop.
                softwareSegmenttemp.Add(new SFT_Segment(segments[segmentCount++], fieldSeperator, encodingChars));
                segmentType = segmentCount < segments.Length ? segments[segmentCount].Substring(0, 3) : "";
            }
            
            if (segmentType == "UAC")
            {
                // Single-occurrence segments use if, not while. A second UAC would not be read
                // here and would stop every later check.
                userAuthenticationCredential = new UAC_Segment(segments[segmentCount++], fieldSeperator, encodingChars);
                segmentType = segmentCount < segments.Length ? segments[segmentCount].Substring(0, 3) : "";
            }
            
            if (segmentType == "EVN")
            {
                eventType = new EVN_Segment(segments[segmentCount++], fieldSeperator, encodingChars);
                segmentType = segmentCount < segments.Length ? segments[segmentCount].Substring(0, 3) : "";
            }
            
            if (segmentType == "PID")
            {
                patientIdentification = new PID_Segment(segments[segmentCount++], fieldSeperator, encodingChars);
                segmentType = segmentCount < segments.Length ? segments[segmentCount].Substring(0, 3) : "";
            }
            
            if (segmentType == "PD1")
            {
                additionalDemographics = new PD1_Segment(segments[segmentCount++], fieldSeperator, encodingChars);
                segmentType = segmentCount < segments.Length ? segments[segmentCount].Substring(0, 3) : "";
            }

            // When PV1 and PV2 are absent, which loop takes an ARV or ROL depends on interleaving.
            // For example, ARV, ROL, ARV puts the first ARV and the ROL into accessRestrictions
            // and role, and the second ARV into accessRestrictions1.
            while(segmentType == "ARV")
            {
                accessRestrictionstemp.Add(new ARV_Segment(segments[segmentCount++], fieldSeperator, encodingChars));
                segmentType = segmentCount < segments.Length ? segments[segmentCount].Substring(0, 3) : "";
            }
            while(segmentType == "ROL")
            {
                roletemp.Add(new ROL_Segment(segments[segmentCount++], fieldSeperator, encodingChars));
                segmentType = segmentCount < segments.Length ? segments[segmentCount].Substring(0, 3) : "";
            }
            
            if (segmentType == "PV1")
            {
                patientVisit = new PV1_Segment(segments[segmentCount++], fieldSeperator, encodingChars);
                segmentType = segmentCount < segments.Length ? segments[segmentCount].Substring(0, 3) : "";
            }
            
            if (segmentType == "PV2")
            {
                patientVisitAdditionalInfo = new PV2_Segment(segments[segmentCount++], fieldSeperator, encodingChars);
                segmentType = segmentCount < segments.Length ? segments[segmentCount].Substring(0, 3) : "";
            }

            while (segmentType == "ARV")
            {
                accessRestrictions1temp.Add(new ARV_Segment(segments[segmentCount++], fieldSeperator, encodingChars));
                segmentType = segmentCount < segments.Length ? segments[segmentCount].Substring(0, 3) : "";
            }
            
            while (segmentType == "ROL")
            {
                role1temp.Add(new ROL_Segment(segments[segmentCount++], fieldSeperator, encodingChars));
                segmentType = segmentCount < segments.Length ? segments[segmentCount].Substring(0, 3) : "";
            }

            while(segmentType == "DB1")
            {
                disabilityInformationtemp.Add(new DB1_Segment(segments[segmentCount++], fieldSeperator, encodingChars));
                segmentType = segmentCount < segments.Length ? segments[segmentCount].Substring(0, 3) : "";
            }

            while(segmentType == "OBX")
            {
                observationResulttemp.Add(new OBX_Segment(segments[segmentCount++], fieldSeperator, encodingChars));
                segmentType = segmentCount < segments.Length ? segments[segmentCount].Substring(0, 3) : "";
            }
            
            // PDA is the last expected segment; any segments after it are not read.
            if (segmentType == "PDA")
            {
                patientDeathAndAutopsy = new PDA_Segment(segments[segmentCount++], fieldSeperator, encodingChars);
                segmentType = segmentCount < segments.Length ? segments[segmentCount].Substring(0, 3) : "";
            }
            
            // Assigned even when empty, so code reading these properties after parsing gets arrays
            // rather than null.
            softwareSegment = softwareSegmenttemp.ToArray();
            accessRestrictions = accessRestrictionstemp.ToArray();
            role = roletemp.ToArray();
            accessRestrictions1 = accessRestrictions1temp.ToArray();
            role1 = role1temp.ToArray();
            disabilityInformation = disabilityInformationtemp.ToArray();
            observationResult = observationResulttemp.ToArray();
        }

        /// <summary>
        /// Writes the present segments in the same order Parser reads them, each preceded by a
        /// carriage return, so non-empty output starts with '\r'. The header segment is not written
        /// here.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder messageString = new StringBuilder();
            StringBuilder segmentString = new StringBuilder();
            // Segments are separated by a bare carriage return, not CRLF.
            char segmentSeperator = '\r';
            
            // Null and empty arrays are both skipped, so a message built with the parameterless
            // constructor, whose arrays are null, serializes without throwing.
            if (softwareSegment != null && softwareSegment.Count() != 0)
            {
                // A group's segments are collected in segmentString and appended in one go;
                // segmentString is then reset for the next group.
                foreach(var value in softwareSegment)
                {
                    segmentString.Append(segmentSeperator);
                    segmentString.Append(value.ToString(fieldSeperator, encodingChars));
                }
                messageString.Append(segmentString);
                segmentString = new StringBuilder();
            }
            
            if (userAuthenticationCredential != null)
            {
                messageString.Append(segmentSeperator + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            }
            
            if (eventType != null)
            {
                messageString.Append(segmentSeperator + eventType.ToString(fieldSeperator, encodingChars));
            }
            
            if (patientIdentification != null)
            {
                messageString.Append(segmentSeperator + patientIdentification.ToString(fieldSeperator, encodingChars));
            }
            
            if (additionalDemographics != null)
            {
                messageString.Append(segmentSeperator + additionalDemographics.ToString(fieldSeperator, encodingChars));
            }
            
            if (accessRestrictions != null && accessRestrictions.Count() != 0)
            {
                foreach(var value in accessRestrictions)
                {
                    segmentString.Append(segmentSeperator);
                    segmentString.Append(value.ToString(fieldSeperator, encodingChars));
                }
                messageString.Append(segmentString);
                segmentString = new StringBuilder();
            }
            
            if (role != null && role.Count() != 0)
            {
                foreach(var value in role)
                {
                    segmentString.Append(segmentSeperator);
                    segmentString.Append(value.ToString(fieldSeperator, encodingChars));
                }
                messageString.Append(segmentString);
                segmentString = new StringBuilder();
            }
            
            if (patientVisit != null)
            {
                messageString.Append(segmentSeperator + patientVisit.ToString(fieldSeperator, encodingChars));
            }
            
            if (patientVisitAdditionalInfo != null)
            {
                messageString.Append(segmentSeperator + patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars));
            }
            
            if (accessRestrictions1 != null && accessRestrictions1.Count() != 0)
            {
                foreach(var value in accessRestrictions1)
                {
                    segmentString.Append(segmentSeperator);
                    segmentString.Append(value.ToString(fieldSeperator, encodingChars));
                }
                messageString.Append(segmentString);
                segmentString = new StringBuilder();
            }
            
            if (role1 != null && role1.Count() != 0)
            {
                foreach(var value in role1)
                {
                    segmentString.Append(segmentSeperator);
                    segmentString.Append(value.ToString(fieldSeperator, encodingChars));
                }
                messageString.Append(segmentString);
                segmentString = new StringBuilder();
            }
            
            if (disabilityInformation != null && disabilityInformation.Count() != 0)
            {
                foreach(var value in disabilityInformation)
                {
                    segmentString.Append(segmentSeperator);
                    segmentString.Append(value.ToString(fieldSeperator, encodingChars));
                }
                messageString.Append(segmentString);
                segmentString = new StringBuilder();
            }
            
            if (observationResult != null && observationResult.Count() != 0)
            {
                foreach(var value in observationResult)
                {
                    segmentString.Append(segmentSeperator);
                    segmentString.Append(value.ToString(fieldSeperator, encodingChars));
                }
                messageString.Append(segmentString);
                segmentString = new StringBuilder();
            }
            
            if (patientDeathAndAutopsy != null)
            {
                messageString.Append(segmentSeperator + patientDeathAndAutopsy.ToString(fieldSeperator, encodingChars));
            }
            // Empty when no segment property is set.
            return messageString.ToString();
        }

        /// <summary>
        /// Builds an accept acknowledgment from this message's header: sender and receiver swapped,
        /// control ID echoed, and a fresh timestamp.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message message = new ACK_Message();

            //building the MSH
            MSH_Segment oldMHS = new MSH_Segment(messageHeader.originalSegmentText);
            MSH_Segment newMSH = new MSH_Segment();
            MSA_Segment newMSA = new MSA_Segment();

            newMSH.fieldSeparator = oldMHS.fieldSeparator;
            // Separators are carried over so the ACK uses the same delimiters as the received
            // header.
            newMSH.encodingCharacters = oldMHS.encodingCharacters;
            // Application and facility fields are swapped so the ACK is addressed back to whoever
            // sent the original.
            newMSH.sendingApplication = oldMHS.receivingApplication;
            newMSH.receivingApplication = oldMHS.sendingApplication;
            newMSH.sendingFacility = oldMHS.receivingFacility;
            newMSH.receivingFacility = oldMHS.sendingFacility;
            // Local time as 14 digits, year to second, with no time zone offset.
            newMSH.dateTimeOfMessage = new DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            // The ACK shares oldMHS's messageType object, and the two lines below overwrite its
            // code and structure with ACK. oldMHS was built from the stored header text, not taken
            // from messageHeader.
            newMSH.messageType = oldMHS.messageType;
            newMSH.messageType.messageCode = new DataTypes.ID_DataType("ACK", false);
            newMSH.messageType.messageStructure = new DataTypes.ID_DataType("ACK", false);
            // Cleared because otherwise it would still hold the received message type text, which
            // no longer matches the ACK code and structure.
            newMSH.messageType.originalDataTypeText = "";
            // The control ID is echoed in both MSH and MSA, letting the sender pair this ACK with
            // its message.
            newMSH.messageControlId = oldMHS.messageControlId;
            newMSH.processingId = oldMHS.processingId;
            // Version is fixed at 2.7, whatever version the incoming header carried.
            newMSH.versionId = new DataTypes.VID_DataType("2.7", false);

            //building the Ack
            newMSA.acknowledgmentCode = new DataTypes.ID_DataType("AA", false);
            // AA (application accept) is set in every case; nothing in BuildACK depends on how
            // parsing went.
            newMSA.messageControlId = oldMHS.messageControlId;

            message.messageHeader = newMSH;
            message.messageAcknowledgment = newMSA;

            return message;
        }
        #endregion

    }
}
