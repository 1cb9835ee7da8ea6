/*
 * Models a QBP^Q11 query message as a set of segment properties. Parser walks the segments after
 * MSH in a fixed order: repeating SFT, then at most one each of UAC, QPD, RCP and DSC.
 * MessageToString writes whichever properties are set back out in that same order. BuildACK builds
 * an ACK_Message from the received header's original text rather than from this object's parsed
 * properties. Both string constructors hand their segment array to the inherited MessageParser,
 * and parsing and writing share state only through these properties.
 */
namespace HL7.Messages
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    public class QBP_Q11_Message : Message
    {
        /// <summary>
        /// Null after the default constructor; Parser replaces it with an array, which is empty
        /// when no SFT segment follows MSH.
        /// </summary>
        private HL7.Segments.SFT_Segment[] _software;
        private HL7.Segments.UAC_Segment _userAuthenticationCredential;
        private HL7.Segments.QPD_Segment _queryParameterDefinition;
        private HL7.Segments.RCP_Segment _responseControlParameter;
        private HL7.Segments.DSC_Segment _continuationPointer;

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
        /// Constructor for QBP_Q11_Message class
        ///</summary>
        public QBP_Q11_Message() : 
                base() {
        }

        public QBP_Q11_Message(string message) 
        { 
            // Splitting on either CR or LF gives one array entry per line, and entry 0 is treated
            // as the MSH header.
            MessageParser(message.Split(new char[]{'\r','\n'}));
        }
        
        public QBP_Q11_Message(string[] message) 
        { 
            MessageParser(message);
        }
        
        /// <summary>
        /// Parser method for QBP_Q11_Message class
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars){
            // Each segment the parser reads after MSH needs at least three characters for the
            // name.
            int pos = 1; // Starting at #1 because 0 has already been validated.
            // A segment's name is its first three characters, and an entry shorter than that makes
            // Substring throw. Once pos passes the end, the name becomes "" so none of the later
            // tests match.
            string currentSegName = pos < segments.Length ? segments[pos].Substring(0, 3) : "";
                        
            List<HL7.Segments.SFT_Segment> softwareList = new List<HL7.Segments.SFT_Segment>();
            
            // Only SFT may repeat, so it is read in a loop; each later segment is read at most
            // once. The order is fixed: for MSH, QPD, SFT the loop is skipped and QPD is read, but
            // the trailing SFT then matches no test and is left unparsed without any error.
            while(currentSegName == "SFT"){
                softwareList.Add(new HL7.Segments.SFT_Segment(segments[pos++], fieldSeperator, encodingChars));
                currentSegName = (pos < segments.Length) ? segments[pos].Substring(0, 3) : "";
            }
                        
            if(currentSegName == "UAC") {
                this.userAuthenticationCredential = new HL7.Segments.UAC_Segment(segments[pos++], fieldSeperator, encodingChars);
                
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
                        
            if(currentSegName == "DSC") {
                this.continuationPointer = new HL7.Segments.DSC_Segment(segments[pos++], fieldSeperator, encodingChars);
                
                currentSegName = (pos < segments.Length) ? segments[pos].Substring(0, 3) : "";
            }
                        
            // Assigned after every read, so software ends up as an empty array rather than null
            // when the message has no SFT.
            this.software = softwareList.ToArray();
        }

        /// <summary>
        /// Retrieves a QBP_Q11_Message message instance and all of it's children message objects as a string
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars){
        
           StringBuilder sb = new StringBuilder();
            StringBuilder segFields = new StringBuilder();
            
            // Each segment is written with a CR before it rather than after it, so the text begins
            // with CR and has none after the last segment. Null properties and an empty software
            // array add nothing.
            char cr = HL7Constants.SEGMENT_TERMINATOR_CR;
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
            
            if(queryParameterDefinition != null) {
                sb.Append(cr + queryParameterDefinition.ToString(fieldSeperator, encodingChars));
            }
            
            if(responseControlParameter != null) {
                sb.Append(cr + responseControlParameter.ToString(fieldSeperator, encodingChars));
            }
            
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
            // The received header text is parsed again into a separate MSH_Segment, so the edits
            // below change that copy's objects and not this.messageHeader.
            Segments.MSH_Segment mshSegment = new Segments.MSH_Segment(this.messageHeader.originalSegmentText);
            Segments.MSH_Segment respMSH = new Segments.MSH_Segment();
            Segments.MSA_Segment respMSA = new Segments.MSA_Segment();
            //Build the response header (MSH) segment based on the incoming value 
            respMSH.fieldSeparator = mshSegment.fieldSeparator; 
            respMSH.encodingCharacters = mshSegment.encodingCharacters; 
            // Sending and receiving application and facility are swapped so the acknowledgement is
            // addressed back to the sender of the query.
            respMSH.sendingApplication = mshSegment.receivingApplication; 
            respMSH.receivingApplication = mshSegment.sendingApplication; 
            respMSH.sendingFacility = mshSegment.receivingFacility; 
            respMSH.receivingFacility = mshSegment.sendingFacility; 
            // Local time as 14 digits: four-digit year, then month, day, 24-hour hour, minute and
            // second.
            respMSH.dateTimeOfMessage = new DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            // respMSH and mshSegment now share one messageType object, so the next lines overwrite
            // its code and structure with ACK in place.
            respMSH.messageType = mshSegment.messageType;
            respMSH.messageType.messageCode = new DataTypes.ID_DataType("ACK", false); 
            respMSH.messageType.messageStructure = new DataTypes.ID_DataType("ACK", false); 
            //blank-out the firing event from the response message type
            respMSH.messageType.originalDataTypeText = "";
            // The reply header keeps the received control ID, and the MSA below echoes it too,
            // which links the acknowledgement to the query.
            respMSH.messageControlId = mshSegment.messageControlId;
            respMSH.processingId = mshSegment.processingId;
            // The version is set to 2.7 whatever version the received header carried.
            respMSH.versionId = new DataTypes.VID_DataType("2.7", false);
            //Build the response message acknowledgement (MSA) segment based on the original message's MSH
            respMSA.acknowledgmentCode = new DataTypes.ID_DataType("AA", false);
            // The acknowledgement code is AA whenever this method runs.
            respMSA.messageControlId = mshSegment.messageControlId;
            ackMessage.messageHeader = respMSH;
            ackMessage.messageAcknowledgment = respMSA;
            return ackMessage;
        }
    }
}
