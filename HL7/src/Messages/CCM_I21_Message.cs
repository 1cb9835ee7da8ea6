#region NameSpaces

using System;
using System.Collections.Generic;
using System.Linq;            
using System.Text;
using HL7.Segments;
using HL7.DataTypes;
using HL7.Structures;
#endregion

namespace HL7.Messages
{

    /// <summary>
    ///HL7 Version 2 Message Class: CCM_I21 - This message is used between an order writer CR and an order filler CE to respond to a request for an Order Message.
    /// <para>This message is used between an order writer CR and an order filler CE to respond to a request for an Order Message.</para>
    /// </summary>
    /// <remarks>
    /// This Class, CCM_I21_Message, corresponds to the  HL7 message structure.
    /// This message is used between an order writer CR and an order filler CE to respond to a request for an Order Message.
    /// </remarks>
    public class CCM_I21_Message : Message
    {
        #region Private Fields
		
		        private Segments.SFT_Segment[] softwareSegmentField;
        private Segments.UAC_Segment userAuthenticationCredentialField;
        private Segments.PID_Segment patientIdentificationField;
        private Segments.PD1_Segment additionalDemographicsField;
        private Segments.NK1_Segment[] nextOfKinAssociatedPartiesField;
        #endregion

        #region Public Properties
		
		        public Segments.SFT_Segment[] softwareSegment {
            get {
                return this.softwareSegmentField;
            }
            set {
                this.softwareSegmentField = value;
            }
        }
        
        public Segments.UAC_Segment userAuthenticationCredential {
            get {
                return this.userAuthenticationCredentialField;
            }
            set {
                this.userAuthenticationCredentialField = value;
            }
        }
        
        public Segments.PID_Segment patientIdentification {
            get {
                return this.patientIdentificationField;
            }
            set {
                this.patientIdentificationField = value;
            }
        }
        
        public Segments.PD1_Segment additionalDemographics {
            get {
                return this.additionalDemographicsField;
            }
            set {
                this.additionalDemographicsField = value;
            }
        }
        
        public Segments.NK1_Segment[] nextOfKinAssociatedParties {
            get {
                return this.nextOfKinAssociatedPartiesField;
            }
            set {
                this.nextOfKinAssociatedPartiesField = value;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructs a new empty CCM_I21_Message class with a default MSH segment.
        /// </summary>
        public CCM_I21_Message()
            : base()
        {

        }
        /// <summary>
        /// Constructs a CCM_I21_Message from a string.  This will also parse all fields into its
        /// respective data types.
        /// </summary>
        /// <param name="message">String containing the wohle HL7 message.</param>
        public CCM_I21_Message(string message)
        {
            // The split treats \r and \n as separate separators, so CRLF input produces empty
            // strings between segments, which MessageParser drops before Substring(0, 3).
            this.MessageParser(message.Split(new char[] { '\r', '\n' }));
        }
        /// <summary>
        /// Constructs a CCM_I21_Message from an array of strings, each element consists of a whole HL7 segment.
        /// </summary>
        /// <param name="message">Array containing the wohle HL7 message.</param>
        public CCM_I21_Message(string[] message) : base()
        {
            this.MessageParser(message);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Method called to parse an array of strings containing an entire HL7 message.
        /// </summary>
        /// <param name="segments">String array containing each HL7 segment in the message.</param>
        /// <param name="fieldSeperator">Field seperator character for this message.</param>
        /// <param name="encodingChars">Array containing the 4 encoding characters for this message in the order:
        ///component, repetition, escape, subcomponent.
        ///eg.: for "^~\&amp;", encodingChars[COMPONENT_SEPERATOR] = '^', encodingChars[REPETITION_SEPERATOR] = '~', encodingChars[ESCAPE_CHAR] = '\' 
        ///and encodingChars[SUBCOMPONENT_SEPERATOR] = '&amp;'
        /// </param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Index 0 is the MSH header, which the base class handles. A message with only a
            // header reads no further segment.
            int count = 1;
            string segmentName = count < segments.Length ? segments[count].Substring(0, 3) : "";
            List<Segments.SFT_Segment> softwareSegmentList = new List<SFT_Segment>();
            List<Segments.NK1_Segment> nextOfKinAssociatedPartiesList = new List<NK1_Segment>();

            // Segments are consumed in the fixed order SFT, UAC, PID, PD1, NK1. The first name
            // that does not match ends parsing, and any remaining lines are ignored.
            while (segmentName == "SFT")
            {
                softwareSegmentList.Add(new SFT_Segment(segments[count++], fieldSeperator, encodingChars));
                segmentName = ((count < segments.Length) ? segments[count].Substring(0, 3) : "");
            }
            if (segmentName == "UAC")
            {
                this.userAuthenticationCredential = new UAC_Segment(segments[count++], fieldSeperator, encodingChars);
                segmentName = ((count < segments.Length) ? segments[count].Substring(0, 3) : "");
            }
            if (segmentName == "PID")
            {
                this.patientIdentification = new PID_Segment(segments[count++], fieldSeperator, encodingChars);
                segmentName = ((count < segments.Length) ? segments[count].Substring(0, 3) : "");
            }
            if (segmentName == "PD1")
            {
                this.additionalDemographics = new PD1_Segment(segments[count++], fieldSeperator, encodingChars);
                segmentName = ((count < segments.Length) ? segments[count].Substring(0, 3) : "");
            }
            // Any number of NK1 segments are collected here, including none.
            while (segmentName == "NK1")
            {
                nextOfKinAssociatedPartiesList.Add(new NK1_Segment(segments[count++], fieldSeperator, encodingChars));
                segmentName = ((count < segments.Length) ? segments[count].Substring(0, 3) : "");
            }
            // Both arrays are assigned even when empty, so after parsing they are never null.
            this.softwareSegment = softwareSegmentList.ToArray();
            this.nextOfKinAssociatedParties = nextOfKinAssociatedPartiesList.ToArray();
        }
        /// <summary>
        /// This method returns a string containing the HL7 message.
        /// </summary>
        /// <param name="fieldSeperator">Field seperator character for this message.</param>
        /// <param name="encodingChars">Array containing the 4 encoding characters for this message in the order:
        ///component, repetition, escape, subcomponent.
        ///eg.: for "^~\&amp;", encodingChars[COMPONENT_SEPERATOR] = '^', encodingChars[REPETITION_SEPERATOR] = '~', encodingChars[ESCAPE_CHAR] = '\' 
        ///and encodingChars[SUBCOMPONENT_SEPERATOR] = '&amp;'
        /// </param>
        /// <returns>string containing an entire HL7 message.</returns>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder message = new StringBuilder();
            StringBuilder tempMessage = new StringBuilder();
            char cr = '\r';
            // Every segment is written with a leading carriage return, so the result starts with a
            // separator placed right after the header.
            if(softwareSegment != null && softwareSegment.Count() > 0) {
                foreach(SFT_Segment segment in softwareSegment) {
                    tempMessage.Append(cr);
                    tempMessage.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                message.Append(tempMessage);
                tempMessage = new StringBuilder();
            }
            if(userAuthenticationCredential != null) {
                message.Append(cr + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            }
            if(patientIdentification != null) {
                message.Append(cr + this.patientIdentification.ToString(fieldSeperator, encodingChars));
            }
            if(additionalDemographics != null) {
                message.Append(cr + this.additionalDemographics.ToString(fieldSeperator, encodingChars));
            }
            if(nextOfKinAssociatedParties != null && nextOfKinAssociatedParties.Count() > 0) {
                foreach(NK1_Segment segment in nextOfKinAssociatedParties) {
                    tempMessage.Append(cr);
                    tempMessage.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                message.Append(tempMessage);
                tempMessage = new StringBuilder();
            }
            return message.ToString();
        }
        /// <summary>
        /// This method builds an ACK message for this message.
        /// </summary>
        /// <returns>ACK_Message containing a valid ACK for this message.</returns>
        protected override ACK_Message BuildACK()
        {
            ACK_Message ack = new ACK_Message();
            // The reparsed copy of the header supplies the reply values without touching the
            // stored header.
            MSH_Segment original = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment mshSegment = new MSH_Segment();
            MSA_Segment msaSegment = new MSA_Segment();

            mshSegment.fieldSeparator = original.fieldSeparator;
            mshSegment.encodingCharacters = original.encodingCharacters;
            // The application and facility are swapped so the acknowledgment goes back to the
            // sender.
            mshSegment.sendingApplication = original.receivingApplication;
            mshSegment.receivingApplication = original.sendingApplication;
            mshSegment.sendingFacility = original.receivingFacility;
            mshSegment.receivingFacility = original.sendingFacility;
            mshSegment.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            // The messageType object from the reparsed copy is reused and then overwritten with
            // the ACK code and structure.
            mshSegment.messageType = original.messageType;
            mshSegment.messageType.messageCode = new ID_DataType("ACK", false);
            mshSegment.messageType.messageStructure = new ID_DataType("ACK", false);
            mshSegment.messageType.originalDataTypeText = "";
            mshSegment.messageControlId = original.messageControlId;
            mshSegment.processingId = original.processingId;
            // The version is always 2.7, and the acknowledgment code is always accept, regardless
            // of the message content.
            mshSegment.versionId = new VID_DataType("2.7", false);
            msaSegment.acknowledgmentCode = new ID_DataType("AA", false);
            // The control id is echoed so the sender can correlate this reply with its request.
            msaSegment.messageControlId = original.messageControlId;
            ack.messageHeader = mshSegment;
            ack.messageAcknowledgment = msaSegment;
            return ack;
        }
        #endregion


    }
}
