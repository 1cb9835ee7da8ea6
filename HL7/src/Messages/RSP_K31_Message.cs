/*
 * Models an RSP^K31 response message. Parser reads the segments after MSH in a fixed order:
 * optional MSA, repeating ERR and SFT, optional UAC, QAK, QPD and RCP, then any number of
 * RSP_K31_RESPONSE groups, then an optional DSC. Groups are split at the segment names that the
 * structure class reports as group starts. MessageToString writes the set properties back in the
 * same order. BuildACK derives an ACK_Message from the received header's original text.
 */
namespace HL7.Messages
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    public class RSP_K31_Message : Message
    {
        private HL7.Segments.MSA_Segment _messageAcknowledgement;
        /// <summary>
        /// error, software and response1 are null after the default constructor and non-null
        /// arrays, possibly empty, after Parser runs.
        /// </summary>
        private HL7.Segments.ERR_Segment[] _error;
        private HL7.Segments.SFT_Segment[] _software;
        private HL7.Segments.UAC_Segment _userAuthenticationCredential;
        private HL7.Segments.QAK_Segment _queryAcknowledgement;
        private HL7.Segments.QPD_Segment _queryParameterDefinition;
        private HL7.Segments.RCP_Segment _responseControlParameter;
        private HL7.Segments.DSC_Segment _continuationPointer;
        /// <summary>
        /// Each element is built from one contiguous run of segments that belong to a single
        /// response group.
        /// </summary>
        private HL7.Structures.RSP_K31_RESPONSE_Structure[] _response1;

        ///<summary>
        /// Get/Set for messageAcknowledgement: MSA-Segment
        ///</summary>
        public HL7.Segments.MSA_Segment messageAcknowledgement {
            get { return this._messageAcknowledgement; }
            set { this._messageAcknowledgement = value; }
        }
        
        ///<summary>
        /// Get/Set for error: ERR-Segment
        ///</summary>
        public HL7.Segments.ERR_Segment[] error {
            get { return this._error; }
            set { this._error = value; }
        }
        
        ///<summary>
        /// Get/Set for software: SFT-Segment
        ///</summary>
        public HL7.Segments.SFT_Segment[] software {
            get { return this._software; }
            set { this._software = value; }
        }
        
        ///<summary>
        /// Get/Set for userAuthenticationCredential: UAC-Segment
        ///</summary>
        public HL7.Segments.UAC_Segment userAuthenticationCredential {
            get { return this._userAuthenticationCredential; }
            set { this._userAuthenticationCredential = value; }
        }
        
        ///<summary>
        /// Get/Set for queryAcknowledgement: QAK-Segment
        ///</summary>
        public HL7.Segments.QAK_Segment queryAcknowledgement {
            get { return this._queryAcknowledgement; }
            set { this._queryAcknowledgement = value; }
        }
        
        ///<summary>
        /// Get/Set for queryParameterDefinition: QPD-Segment
        ///</summary>
        public HL7.Segments.QPD_Segment queryParameterDefinition {
            get { return this._queryParameterDefinition; }
            set { this._queryParameterDefinition = value; }
        }
        
        ///<summary>
        /// Get/Set for responseControlParameter: RCP-Segment
        ///</summary>
        public HL7.Segments.RCP_Segment responseControlParameter {
            get { return this._responseControlParameter; }
            set { this._responseControlParameter = value; }
        }
        
        ///<summary>
        /// Get/Set for continuationPointer: DSC-Segment
        ///</summary>
        public HL7.Segments.DSC_Segment continuationPointer {
            get { return this._continuationPointer; }
            set { this._continuationPointer = value; }
        }
        
        ///<summary>
        /// Get/Set for response1: RSP_K31_RESPONSE
        ///</summary>
        public HL7.Structures.RSP_K31_RESPONSE_Structure[] response1 {
            get { return this._response1; }
            set { this._response1 = value; }
        }
        
        ///<summary>
        /// Constructor for RSP_K31_Message class
        ///</summary>
        public RSP_K31_Message() : 
                base() {
        }

        public RSP_K31_Message(string message) 
        { 
            // One array entry per CR- or LF-separated line; entry 0 is taken as MSH.
            MessageParser(message.Split(new char[]{'\r','\n'}));
        }
        
        public RSP_K31_Message(string[] message) 
        { 
            MessageParser(message);
        }
        
        /// <summary>
        /// Parser method for RSP_K31_Message class
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars){
            // Each segment the parser reads after MSH needs at least three characters for the
            // name.
            int pos = 1; // Starting at #1 because 0 has already been validated.
            // The name is the first three characters, so every entry read here must have at least
            // three; past the end of the array the name becomes "" and no test matches.
            string currentSegName = pos < segments.Length ? segments[pos].Substring(0, 3) : "";
                        
            List<HL7.Segments.ERR_Segment> errorList = new List<HL7.Segments.ERR_Segment>();
            List<HL7.Segments.SFT_Segment> softwareList = new List<HL7.Segments.SFT_Segment>();
            
            List<HL7.Structures.RSP_K31_RESPONSE_Structure> responseList = new List<HL7.Structures.RSP_K31_RESPONSE_Structure>();
                        
            // Every step is tried once in this order and consumes a segment only on a match. A
            // segment that appears later than its slot is never revisited: for MSH, QAK, MSA the
            // MSA is not read, and whatever follows is left unparsed.
            if(currentSegName == "MSA") {
                this.messageAcknowledgement = new HL7.Segments.MSA_Segment(segments[pos++], fieldSeperator, encodingChars);
                
                currentSegName = (pos < segments.Length) ? segments[pos].Substring(0, 3) : "";
            }
            
            // ERR and SFT repeat, so each is consumed in a loop until a different name appears;
            // every ERR must come before the first SFT.
            while(currentSegName == "ERR"){
                errorList.Add(new HL7.Segments.ERR_Segment(segments[pos++], fieldSeperator, encodingChars));
                currentSegName = (pos < segments.Length) ? segments[pos].Substring(0, 3) : "";
            }
            
            while(currentSegName == "SFT"){
                softwareList.Add(new HL7.Segments.SFT_Segment(segments[pos++], fieldSeperator, encodingChars));
                currentSegName = (pos < segments.Length) ? segments[pos].Substring(0, 3) : "";
            }
                        
            if(currentSegName == "UAC") {
                this.userAuthenticationCredential = new HL7.Segments.UAC_Segment(segments[pos++], fieldSeperator, encodingChars);
                
                currentSegName = (pos < segments.Length) ? segments[pos].Substring(0, 3) : "";
            }
                        
            if(currentSegName == "QAK") {
                this.queryAcknowledgement = new HL7.Segments.QAK_Segment(segments[pos++], fieldSeperator, encodingChars);
                
                currentSegName = (pos < segments.Length) ? segments[pos].Substring(0, 3) : "";
            }
                        
            if(currentSegName == "QPD") {
                this.queryParameterDefinition = new HL7.Segments.QPD_Segment(segments[pos++], fieldSeperator, encodingChars);
                
                currentSegName = (pos < segments.Length) ? segments[pos].Substring(0, 3) : "";
            }
                        
            if(currentSegName == "RCP") {
                this.responseControlParameter = new HL7.Segments.RCP_Segment(segments[pos++], fieldSeperator, encodingChars);
                
                currentSegName = (pos < segments.Length) ? segments[pos].Substring(0, 3) : "";
            }
                                    
            // The group is entered only if the current segment belongs to RSP_K31_RESPONSE. It
            // then keeps consuming segments while their names belong to that structure, so the
            // first non-member name, such as DSC, ends the run.
            if(HL7.Structures.RSP_K31_RESPONSE_Structure.Contains(currentSegName)){
                List<string> groupSegments = new List<string>();
                while(HL7.Structures.RSP_K31_RESPONSE_Structure.Contains(currentSegName)){
                    // A start segment closes the group collected so far and opens a new one. The
                    // Count check stops an empty group at the very first segment. For member names
                    // A (a start), B, A, B, the second A triggers one structure for A, B and a
                    // second one is added after the loop.
                    if(HL7.Structures.RSP_K31_RESPONSE_Structure.StartOfStructure(currentSegName) && groupSegments.Count > 0){
                       responseList.Add(new HL7.Structures.RSP_K31_RESPONSE_Structure(groupSegments.ToArray(), fieldSeperator, encodingChars)); 
                       groupSegments = new List<string>();
                    }
                    // The segment goes into the current group before the name is advanced, so
                    // every consumed line lands in exactly one group.
                    groupSegments.Add(segments[pos++]);
                    if(pos < segments.Length){
                        currentSegName = segments[pos].Substring(0, 3);
                    }
                    else
                    {
                        // At the end of the array the name is cleared and the loop exits, so the
                        // DSC test below cannot match.
                        currentSegName = "";
                        break;
                    }
                }
                // The last open group always has at least one segment here, because the loop body
                // ran at least once.
                responseList.Add(new HL7.Structures.RSP_K31_RESPONSE_Structure(groupSegments.ToArray(), fieldSeperator, encodingChars));  
            }
                        
            if(currentSegName == "DSC") {
                this.continuationPointer = new HL7.Segments.DSC_Segment(segments[pos++], fieldSeperator, encodingChars);
                
                currentSegName = (pos < segments.Length) ? segments[pos].Substring(0, 3) : "";
            }
                        
            // Lists become arrays only after all reads, so absent repeating segments give empty
            // arrays instead of null.
            this.error = errorList.ToArray();
            this.software = softwareList.ToArray();
            
            this.response1 = responseList.ToArray();
        }

        /// <summary>
        /// Retrieves a RSP_K31_Message message instance and all of it's children message objects as a string
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars){
        
           StringBuilder sb = new StringBuilder();
            StringBuilder segFields = new StringBuilder();
            
            // Each segment is written with a CR before it, so the output starts with CR and has no
            // trailing terminator; null or empty properties emit nothing.
            char cr = HL7Constants.SEGMENT_TERMINATOR_CR;
            if(messageAcknowledgement != null) {
                sb.Append(cr + messageAcknowledgement.ToString(fieldSeperator, encodingChars));
            }
            
            if(error != null && error.Count() > 0){
                foreach(HL7.Segments.ERR_Segment err in error){
                    segFields.Append(cr);
                        segFields.Append(err.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(segFields);
                segFields = new StringBuilder();
            }
            
            if(software != null && software.Count() > 0){
                foreach(HL7.Segments.SFT_Segment sft in software){
                    segFields.Append(cr);
                        segFields.Append(sft.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(segFields);
                segFields = new StringBuilder();
            }
            
            if(userAuthenticationCredential != null) {
                sb.Append(cr + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            }
            
            if(queryAcknowledgement != null) {
                sb.Append(cr + queryAcknowledgement.ToString(fieldSeperator, encodingChars));
            }
            
            if(queryParameterDefinition != null) {
                sb.Append(cr + queryParameterDefinition.ToString(fieldSeperator, encodingChars));
            }
            
            if(responseControlParameter != null) {
                sb.Append(cr + responseControlParameter.ToString(fieldSeperator, encodingChars));
            }
            
            // No CR is added before response structures; each structure's ToString text is
            // appended as returned.
            if(response1 != null && response1.Count() > 0){
                foreach(HL7.Structures.RSP_K31_RESPONSE_Structure rk31rs in response1){
                    segFields.Append(rk31rs.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(segFields);
                segFields = new StringBuilder();
            }
            
            // DSC is written after all response groups, matching the position Parser reads it
            // from.
            if(continuationPointer != null) {
                sb.Append(cr + continuationPointer.ToString(fieldSeperator, encodingChars));
            }
            
            return sb.ToString();
        }
        
        /// <summary>
        /// Build an acknowledgment message for the current message.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message ackMessage = new ACK_Message();
            // The received header is parsed again into a separate object, and the reply is built
            // from that copy rather than from this.messageHeader.
            Segments.MSH_Segment mshSegment = new Segments.MSH_Segment(this.messageHeader.originalSegmentText);
            Segments.MSH_Segment respMSH = new Segments.MSH_Segment();
            Segments.MSA_Segment respMSA = new Segments.MSA_Segment();
            //Build the response header (MSH) segment based on the incoming value 
            respMSH.fieldSeparator = mshSegment.fieldSeparator; 
            respMSH.encodingCharacters = mshSegment.encodingCharacters; 
            // Application and facility roles are swapped so the ACK goes back to whoever sent the
            // response.
            respMSH.sendingApplication = mshSegment.receivingApplication; 
            respMSH.receivingApplication = mshSegment.sendingApplication; 
            respMSH.sendingFacility = mshSegment.receivingFacility; 
            respMSH.receivingFacility = mshSegment.sendingFacility; 
            // Local time, 14 digits from year to second in 24-hour form.
            respMSH.dateTimeOfMessage = new DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            // The copy's messageType object is reused, so the following lines change its code and
            // structure to ACK on that shared object.
            respMSH.messageType = mshSegment.messageType;
            respMSH.messageType.messageCode = new DataTypes.ID_DataType("ACK", false); 
            respMSH.messageType.messageStructure = new DataTypes.ID_DataType("ACK", false); 
            //blank-out the firing event from the response message type
            respMSH.messageType.originalDataTypeText = "";
            // The received control ID is reused both in this header and in the MSA.
            respMSH.messageControlId = mshSegment.messageControlId;
            respMSH.processingId = mshSegment.processingId;
            // The version is fixed at 2.7.
            respMSH.versionId = new DataTypes.VID_DataType("2.7", false);
            //Build the response message acknowledgement (MSA) segment based on the original message's MSH
            respMSA.acknowledgmentCode = new DataTypes.ID_DataType("AA", false);
            // The acknowledgement is always AA and carries the received control ID.
            respMSA.messageControlId = mshSegment.messageControlId;
            ackMessage.messageHeader = respMSH;
            ackMessage.messageAcknowledgment = respMSA;
            return ackMessage;
        }
    }
}
