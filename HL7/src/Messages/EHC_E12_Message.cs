/*
 * Reads an EHC_E12 message from its segment lines into typed properties, writes those properties
 * back out as text, and builds an acknowledgment for it. Parser walks the lines after the header
 * in a fixed order, with one index shared by all steps: repeating SFT and UAC, optional RFI,
 * repeating CTD, then optional IVC, PSS, PSG and PID, repeating PSL, and finally the request
 * groups. A segment out of that order ends the walk, and any later lines are not read.
 * MessageToString writes the properties in the same order, and BuildACK answers from a fresh parse
 * of the original header text.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;

using HL7.Segments;
using HL7.DataTypes;
using HL7.Structures;

namespace HL7.Messages
{
	/// <summary>
	/// EHC_E12 Message
	/// </summary>
    public class EHC_E12_Message : Message
    {
        /// <summary>
        /// Software Segment
        /// </summary>
        public SFT_Segment[] software { get; set; }
        
		/// <summary>
        /// User Authentication Credential Segment
        /// </summary>
        public UAC_Segment[] userAuthenticationCredential { get; set; }
        
		/// <summary>
        /// Request for Information Segment
        /// </summary>
        public RFI_Segment requestForInformation { get; set; }
        
		/// <summary>
        /// Contact Data Segment
        /// </summary>
        public CTD_Segment[] contactData { get; set; }
        
		/// <summary>
        /// Invoice Segment
        /// </summary>
        public IVC_Segment invoice { get; set; }
        
		/// <summary>
        /// Product/Service Section Segment
        /// </summary>
        public PSS_Segment productServiceSection { get; set; }
        
		/// <summary>
        /// Product/Service Group Segment
        /// </summary>
        public PSG_Segment productServiceGroup { get; set; }
        
		/// <summary>
        /// Person Identification Segment
        /// </summary>
        public PID_Segment personIdentification { get; set; }
        
		/// <summary>
        /// Product/Service Line Item Segment
        /// </summary>
        public PSL_Segment[] productServiceLineItem { get; set; }
        
		/// <summary>
        /// Request Structure
        /// </summary>
        public EHC_E12_REQUEST_Structure[] request { get; set; }
        
        #region Constructors
        
        /// <summary>
        /// Constructor
        /// </summary>
        public EHC_E12_Message()
        {
        }

        /// <summary>
        /// Constructor - From String
        /// </summary>
        /// <param name="message">EHC_E12_Message as a string</param>
        public EHC_E12_Message(string message)
        {
			// Split on both CR and LF so that CR, LF and CRLF line ends all yield one segment per
			// entry. A CRLF pair leaves an empty entry between segments, which MessageParser drops
			// before any three-character name is read.
			MessageParser(message.Split(new char[2] { '\r', '\n' }));
        }

        /// <summary>
        /// Constructor - From String[]
        /// </summary>
        /// <param name="message">EHC_E12_Message as an Array of Strings</param>
        public EHC_E12_Message(string[] message)
        {
            // The lines are used as given, so each entry must be one segment, and reading starts
            // from entry 1.
            MessageParser(message);
        }
	
		#endregion

        /// <summary>
        /// EHC_E12_Message Parser
        /// </summary>
        /// <param name="segments">Array of message segments</param>
        /// <param name="fieldSeperator">Field Separator</param>
        /// <param name="encodingChars">Encoding Characters</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
			// Parsing starts at index 1 because entry 0 is taken to be the MSH header handled by
			// the base class. With only the header, the name is empty and nothing is read.
			int i = 1;
            // Every segment read here must have at least three characters, because Substring(0, 3)
            // throws ArgumentOutOfRangeException on a shorter line.
            string segmentName = i < segments.Length ? segments[i].Substring(0, 3) : "";
            
            // Repeating segments are gathered in lists and turned into arrays only at the end;
            // single segments are assigned directly.
            List<SFT_Segment> t_software = new List<SFT_Segment>();
            List<UAC_Segment> t_userAuthenticationCredential = new List<UAC_Segment>();
            
            List<CTD_Segment> t_contactData = new List<CTD_Segment>();
            
            List<PSL_Segment> t_productServiceLineItem = new List<PSL_Segment>();
            
            List<EHC_E12_REQUEST_Structure> t_request = new List<EHC_E12_REQUEST_Structure>();
            
            #region Read Segments
            
            // Each block below reads only while the name matches, then reads the next name or
            // empty at the end of the array. An empty name matches no block, so all later steps
            // are skipped without going past the end.
            while (segmentName == "SFT")
            {
                t_software.Add(new SFT_Segment(segments[i++], fieldSeperator, encodingChars));
                segmentName = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            
            while (segmentName == "UAC")
            {
                t_userAuthenticationCredential.Add(new UAC_Segment(segments[i++], fieldSeperator, encodingChars));
                segmentName = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            
            // An optional segment is read at most once. A second RFI falls through every later
            // check, so it and everything after it are left unread.
            if (segmentName == "RFI")
            {
                requestForInformation = new RFI_Segment(segments[i++], fieldSeperator, encodingChars);
                segmentName = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            
            while (segmentName == "CTD")
            {
                t_contactData.Add(new CTD_Segment(segments[i++], fieldSeperator, encodingChars));
                segmentName = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            
            if (segmentName == "IVC")
            {
                invoice = new IVC_Segment(segments[i++], fieldSeperator, encodingChars);
                segmentName = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            
            if (segmentName == "PSS")
            {
                productServiceSection = new PSS_Segment(segments[i++], fieldSeperator, encodingChars);
                segmentName = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            
            if (segmentName == "PSG")
            {
                productServiceGroup = new PSG_Segment(segments[i++], fieldSeperator, encodingChars);
                segmentName = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            
            if (segmentName == "PID")
            {
                personIdentification = new PID_Segment(segments[i++], fieldSeperator, encodingChars);
                segmentName = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            
            // After the PSL segments, whatever remains is read as request groups for as long as
            // the names belong to that structure.
            while (segmentName == "PSL")
            {
                t_productServiceLineItem.Add(new PSL_Segment(segments[i++], fieldSeperator, encodingChars));
                segmentName = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            
            if (EHC_E12_REQUEST_Structure.Contains(segmentName))
            {
                // Raw segment strings are gathered into t, and each group is parsed later by the
                // EHC_E12_REQUEST_Structure constructor.
                List<string> t = new List<string>();
                while (EHC_E12_REQUEST_Structure.Contains(segmentName))
                {
                    // A start segment closes the group gathered so far, except an OBR straight
                    // after a CTD, which belongs to that CTD's request. The t.Count check keeps
                    // the first start segment from producing an empty structure.
                    if (EHC_E12_REQUEST_Structure.StartOfStructure(segmentName) && t.Count > 0
                        && !(segmentName == "OBR" && t[t.Count - 1].StartsWith("CTD")))
                    {
                        // Example, if OBR counts as a start segment: reading CTD, OBR, OBR keeps
                        // the first OBR with the CTD, so t is [CTD, OBR]. The second OBR then
                        // closes that group and starts a new one.
                        t_request.Add(new EHC_E12_REQUEST_Structure(t.ToArray(), fieldSeperator, encodingChars));
                        t = new List<string>();
                    }

                    // Increment the index here and nowhere else in this loop, so each segment goes
                    // into exactly one group.
                    t.Add(segments[i++]);

                    if (i < segments.Length)
                    {
                        segmentName = segments[i].Substring(0, 3);
                    }
                    else
                    {
                        // Clearing the name and breaking stops the loop at the end of the array,
                        // so the index never goes past the last segment.
                        segmentName = "";
                        break;
                    }
                }

                // The last group is added here because only a following start segment closes a
                // group inside the loop. The outer check ensures t holds at least one segment.
                t_request.Add(new EHC_E12_REQUEST_Structure(t.ToArray(), fieldSeperator, encodingChars));
            }
            
            #endregion
            
            // The repeating properties always get an array, which is empty when no such segment
            // was read. Single segments are assigned only when found, so an absent one keeps its
            // earlier value, which is null for a new instance.
            software = t_software.ToArray();
            userAuthenticationCredential = t_userAuthenticationCredential.ToArray();
            contactData = t_contactData.ToArray();
            productServiceLineItem = t_productServiceLineItem.ToArray();
            request = t_request.ToArray();
        }
        
        /// <summary>
        /// EHC_E12_Message to String
        /// </summary>
        /// <param name="fieldSeperator">Field Separator</param>
        /// <param name="encodingChars">Encoding Characters</param>
        /// <returns>EHC_E12_Message as a string</returns>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            // sb holds the whole result. sb_loop builds one repeating group, which is appended to
            // sb and then replaced by a new builder.
            StringBuilder sb = new StringBuilder();
            StringBuilder sb_loop = new StringBuilder();
            // Every segment is preceded, not followed, by this delimiter. The output therefore
            // starts with '\r', has none at the end, and contains no MSH text.
            char segmentDelimiter = '\r';
            
            // A null or empty array writes nothing. Count() here is the LINQ call and gives the
            // array length.
            if(software != null && software.Count() != 0) 
            {
                foreach (SFT_Segment segment in software)
                {
                    sb_loop.Append(segmentDelimiter);
                    sb_loop.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sb_loop);
                sb_loop = new StringBuilder();
            }
            
            if(userAuthenticationCredential != null && userAuthenticationCredential.Count() != 0) 
            {
                foreach (UAC_Segment segment in userAuthenticationCredential)
                {
                    sb_loop.Append(segmentDelimiter);
                    sb_loop.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sb_loop);
                sb_loop = new StringBuilder();
            }
            
            // Single segments are written only when set, in the same order Parser reads them, so a
            // parsed message is written back in its read order.
            if (requestForInformation != null)
            {
                sb.Append(segmentDelimiter + requestForInformation.ToString(fieldSeperator, encodingChars));
                
            }
            
            if(contactData != null && contactData.Count() != 0) 
            {
                foreach (CTD_Segment segment in contactData)
                {
                    sb_loop.Append(segmentDelimiter);
                    sb_loop.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sb_loop);
                sb_loop = new StringBuilder();
            }
            
            if (invoice != null)
            {
                sb.Append(segmentDelimiter + invoice.ToString(fieldSeperator, encodingChars));
                
            }
            
            if (productServiceSection != null)
            {
                sb.Append(segmentDelimiter + productServiceSection.ToString(fieldSeperator, encodingChars));
                
            }
            
            if (productServiceGroup != null)
            {
                sb.Append(segmentDelimiter + productServiceGroup.ToString(fieldSeperator, encodingChars));
                
            }
            
            if (personIdentification != null)
            {
                sb.Append(segmentDelimiter + personIdentification.ToString(fieldSeperator, encodingChars));
                
            }
            
            if(productServiceLineItem != null && productServiceLineItem.Count() != 0) 
            {
                foreach (PSL_Segment segment in productServiceLineItem)
                {
                    sb_loop.Append(segmentDelimiter);
                    sb_loop.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sb_loop);
                sb_loop = new StringBuilder();
            }
            
            if(request != null && request.Count() != 0)
            {
                foreach (EHC_E12_REQUEST_Structure structure in request)
                {
                    // No delimiter is added before a structure, so any separation between
                    // structures comes from their own ToString output.
                    sb_loop.Append(structure.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sb_loop);
                sb_loop = new StringBuilder();
            }
            
            // With no properties set, the result is an empty string.
            return sb.ToString();
        }
        
        
        #region Acknowledgment
        
        /// <summary>
        /// Generate an ACK
        /// </summary>
        /// <returns></returns>
        protected override ACK_Message BuildACK()
        {
            ACK_Message ackMessage = new ACK_Message();

            // The header is parsed again from its original text. The messageType object changed
            // below then belongs to this new parse, not to this message's messageHeader.
            MSH_Segment _mshSegment = new MSH_Segment(messageHeader.originalSegmentText);
            MSH_Segment mshSegment = new MSH_Segment();
            MSA_Segment msaAcknowledgment = new MSA_Segment();

            // The ACK keeps the incoming separators and encoding characters, so it is encoded the
            // same way as the message it answers.
            mshSegment.fieldSeparator = _mshSegment.fieldSeparator;
            mshSegment.encodingCharacters = _mshSegment.encodingCharacters;
            // Sending and receiving application and facility are swapped so the reply is addressed
            // back to the sender.
            mshSegment.sendingApplication = _mshSegment.receivingApplication;
            mshSegment.receivingApplication = _mshSegment.sendingApplication;
            mshSegment.sendingFacility = _mshSegment.receivingFacility;
            mshSegment.receivingFacility = _mshSegment.sendingFacility;
            // Local time is written as fourteen digits: year, month, day, hour, minute and second.
            mshSegment.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            // The incoming message type object is reused, and its code and structure are both
            // overwritten with ACK.
            mshSegment.messageType = _mshSegment.messageType;
            mshSegment.messageType.messageCode = new ID_DataType("ACK", false);
            mshSegment.messageType.messageStructure = new ID_DataType("ACK", false);
            // This is cleared because it still holds the incoming message's type text after the
            // codes above are changed.
            mshSegment.messageType.originalDataTypeText = "";
            // The header keeps the incoming control id and processing id rather than creating new
            // ones.
            mshSegment.messageControlId = _mshSegment.messageControlId;
            mshSegment.processingId = _mshSegment.processingId;
            // The version is fixed at 2.7, whatever version the incoming header carried.
            mshSegment.versionId = new VID_DataType("2.7", false);

            // The code is always AA. This method has no path that gives any other acknowledgment
            // code.
            msaAcknowledgment.acknowledgmentCode = new ID_DataType("AA", false);
            // The MSA echoes the incoming control id so the receiver can match this ACK to the
            // message it answers.
            msaAcknowledgment.messageControlId = _mshSegment.messageControlId;

            ackMessage.messageHeader = mshSegment;
            ackMessage.messageAcknowledgment = msaAcknowledgment;

            return ackMessage;
        }
        
        #endregion
    }
}
