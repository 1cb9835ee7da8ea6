using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using HL7.Segments;
using HL7.DataTypes;
using HL7.Structures;
namespace HL7.Messages
{
	
	/// <summary>
	/// Represents a concrete and parseable EHC_E10 message
	/// </summary>
	/// <version>
	/// 2.7
	/// </version>
	public class EHC_E10_Message : Message
	{
		
		// =====================================================
		// Private data structures for supporting message schema
		// =====================================================
		
		private SFT_Segment[] 		 m_software;       			// Optional SFT segment in a repeating group.
		/// <summary>
		/// Unlike the other messages, UAC repeats here and is stored as an array.
		/// </summary>
		private UAC_Segment[] 		 m_userAuthenticationCredential;// Optional segment in a repeating group.
		private MSA_Segment 		 m_messageAcknowledgement;	// Optional segment
		private ERR_Segment[] 		 m_error;          			// Optional segment in a repeating group.
		private EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_Structure[] m_invoiceProcessingResultsInfo; // Optional structure in a repeating group.
		
		// =====================================================
		// Public interface to data structures
		// =====================================================
		
		/// <summary>
		/// SFT
		/// Optional SFT segment in a repeating group.
		/// </summary>
		public SFT_Segment[] software
		{
			get { return this.m_software; } 
			set { this.m_software = value; }
		}
		
		/// <summary>
		/// UAC
		/// Optional segment in a repeating group.
		/// </summary>
		public UAC_Segment[] userAuthenticationCredential
		{
			get { return this.m_userAuthenticationCredential; } 
			set { this.m_userAuthenticationCredential = value; }
		}
		
		/// <summary>
		/// MSA
		/// Optional segment
		/// </summary>
		public MSA_Segment messageAcknowledgement
		{
			get { return this.m_messageAcknowledgement; } 
			set { this.m_messageAcknowledgement = value;}
		}
		
		/// <summary>
		/// ERR
		/// Optional segment in a repeating group.
		/// </summary>
		public ERR_Segment[] error
		{
			get { return this.m_error; } 
			set { this.m_error = value; }
		}
		
		/// <summary>
		/// INVOICE_PROCESSING_RESULTS_INFO
		/// Optional structure in a repeating group.
		/// </summary>
		public EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_Structure[] invoiceProcessingResultsInfo
		{
			get { return this.m_invoiceProcessingResultsInfo; } 
			set { this.m_invoiceProcessingResultsInfo = value; }
		}
		
		/// <summary>
		/// Default constructor
		/// </summary> 
		public EHC_E10_Message()
		{
		}
		
		/// <summary>
		/// Takes a message as a string and constructs it's message object model
		/// </summary>
		/// <param name="message">HL7 Message</param>
		public EHC_E10_Message(String message)
		{
			// Splits on both carriage return and line feed. A CR LF pair leaves an empty entry,
			// which MessageParser drops before the parser reaches it.
			this.MessageParser(message.Split(new char[]{'\r','\n'}));
		}
		
		/// <summary>
		/// Takes a message as an array of segments and constructs it's message object model
		/// </summary>
		/// <param name="message">HL7 Message Segments</param>
		public EHC_E10_Message(String[] message)
		{
			this.MessageParser(message);
		}
		
		// =====================================================
		// Parser and Builder Methods
		// =====================================================
		/// <summary>
		/// Parser
		/// </summary>
		/// <param name="segments">HL7 Message Segments</param>
		/// <param name="fieldSeperator">OBR1/MSH||empty|1|</param>
		/// <param name="encodingChars">MSH||</param>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			// Index 0 is not read. With fewer than two entries the next line gives an empty id.
			int seg = 1;
			// Each entry reached needs at least three characters, or Substring throws.
			string segmentId = seg < segments.Length ? segments[seg].Substring(0,3) : "";
			// SOFTWARE = Optional SFT_Segment structures
			var software_list = new List<SFT_Segment>();
			// Fixed order: SFT, UAC, MSA, ERR, then the invoice groups. A segment out of order
			// ends consumption, and later entries are silently ignored.
			while (segmentId == "SFT")
			{
				software_list.Add(new SFT_Segment(segments[seg++], fieldSeperator, encodingChars));
				segmentId = seg < segments.Length ? segments[seg].Substring(0,3) : "";
			}
			
			// USER_AUTHENTICATION_CREDENTIAL = Optional UAC_Segment structures
			var uac_list = new List<UAC_Segment>();
			// Consecutive UAC segments are all kept. This differs from the other message types,
			// which take only one.
			while (segmentId == "UAC")
			{
				uac_list.Add(new UAC_Segment(segments[seg++], fieldSeperator, encodingChars));
				segmentId = seg < segments.Length ? segments[seg].Substring(0,3) : "";
			}
			
			// MESSAGE_ACKNOWLEDGEMENT = MSA_Segment
			if (segmentId == "MSA")
			{
				// The MSA read here is part of the received content and is separate from the MSA
				// built for the reply in BuildACK.
				this.messageAcknowledgement = new MSA_Segment(segments[seg++], fieldSeperator, encodingChars);
				segmentId = seg < segments.Length ? segments[seg].Substring(0,3) : "";
			}
			
			// ERROR = Optional ERR_Segment structures
			var error_list = new List<ERR_Segment>();
			// Any number of ERR segments is accepted; none gives an empty array.
			while (segmentId == "ERR")
			{
				error_list.Add(new ERR_Segment(segments[seg++], fieldSeperator, encodingChars));
				segmentId = seg < segments.Length ? segments[seg].Substring(0,3) : "";
			}
			
			// INVOICE_PROCESSING_RESULTS_INFO = Optional EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_Structure structures
			var invoiceProcessingResultsInfo_list = new List<EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_Structure>();
			if (EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_Structure.Contains(segmentId))
			{
				var invoiceProcessingResultsInfo_struct = new List<string>();
				
				while (EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_Structure.Contains(segmentId))
				{
					// A start-of-structure id closes the current group when it is non-empty. For
					// example, start, x, x, start gives groups of three lines and one line.
					if (EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_Structure.StartOfStructure(segmentId) && invoiceProcessingResultsInfo_struct.Count > 0)
					{
						invoiceProcessingResultsInfo_list.Add(new EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_Structure(invoiceProcessingResultsInfo_struct.ToArray(), fieldSeperator, encodingChars));
						invoiceProcessingResultsInfo_struct = new List<string>();
					}
					
					invoiceProcessingResultsInfo_struct.Add(segments[seg++]);
					// Breaking at the end still adds the last collected group below.
					if (seg >= segments.Length) { segmentId = ""; break; } else segmentId = segments[seg].Substring(0,3);
				}
				
				// Add final struct
				invoiceProcessingResultsInfo_list.Add(new EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_Structure(invoiceProcessingResultsInfo_struct.ToArray(), fieldSeperator, encodingChars));
			}
			
			// Repeating members are always non-null after parsing. messageAcknowledgement stays
			// null when no MSA was present.
			this.software = software_list.ToArray();
			this.userAuthenticationCredential = uac_list.ToArray();
			this.error = error_list.ToArray();
			this.invoiceProcessingResultsInfo = invoiceProcessingResultsInfo_list.ToArray();
		}
		
		/// <summary>
		/// Converts the Message to the appropriate string format.
		/// </summary>
		/// <returns>string version of the parsable message</returns>
		protected override string MessageToString(char fieldSeperator, char[] encodingChars)
		{
			// s is reused as scratch for each repeating block and reset afterwards, so b never
			// receives the same text twice.
			StringBuilder b = new StringBuilder();
			StringBuilder s = new StringBuilder();
			char cr = '\r';
			
			// Build SOFTWARE
			if (this.software != null && this.software.Count() != 0)
			{
				foreach(SFT_Segment seg in this.software)
				{ 
					// Each plain segment is prefixed with a carriage return, so the result starts
					// with one and contains no header segment.
					s.Append(cr);
					s.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				
				b.Append(s);
				s = new StringBuilder();
			}
			
			// Build USER_AUTHENTICATION_CREDENTIAL
			if (this.userAuthenticationCredential != null && this.userAuthenticationCredential.Count() != 0)
			{
				foreach(UAC_Segment seg in this.userAuthenticationCredential)
				{ 
					s.Append(cr);
					s.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				
				b.Append(s);
				s = new StringBuilder();
			}
			
			// Build MESSAGE_ACKNOWLEDGEMENT
			if (this.messageAcknowledgement != null)
			{
				b.Append(cr + this.messageAcknowledgement.ToString(fieldSeperator, encodingChars));
			}
			
			// Build ERROR
			if (this.error != null && this.error.Count() != 0)
			{
				foreach(ERR_Segment seg in this.error)
				{ 
					s.Append(cr);
					s.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				
				b.Append(s);
				s = new StringBuilder();
			}
			
			// Build INVOICE_PROCESSING_RESULTS_INFO
			if (this.invoiceProcessingResultsInfo != null && this.invoiceProcessingResultsInfo.Count() != 0)
			{
				foreach(EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_Structure seg in this.invoiceProcessingResultsInfo)
				{ 
					// No carriage return is added before structures, so their ToString must supply
					// segment separators.
					s.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				
				b.Append(s);
				s = new StringBuilder();
			}
			
			return b.ToString();
		}
		
		/// <summary>
		/// Build an ACK to return as an ACK from the received EHC_E10 message
		/// </summary>
		/// <returns>ACK_Message</returns>
		protected override ACK_Message BuildACK()
		{
			ACK_Message ack = new ACK_Message();
			
			// Build the MSH segment
			MSH_Segment msh = new MSH_Segment(this.messageHeader.originalSegmentText);
			MSH_Segment mshAck = new MSH_Segment();
			mshAck.fieldSeparator = msh.fieldSeparator;
			mshAck.encodingCharacters = msh.encodingCharacters;
			// Sender and receiver fields are swapped to route the acknowledgment back.
			mshAck.sendingApplication = msh.receivingApplication;
			mshAck.receivingApplication = msh.sendingApplication;
			mshAck.sendingFacility = msh.receivingFacility;
			mshAck.receivingFacility = msh.sendingFacility;
			// Local time as 14 digits, from the four-digit year to the seconds.
			mshAck.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
			mshAck.messageType = msh.messageType;
			mshAck.messageType.messageCode = new ID_DataType("ACK");
			mshAck.messageType.messageStructure = new ID_DataType("ACK");
			mshAck.messageType.originalDataTypeText = "";
			mshAck.messageControlId = msh.messageControlId;
			mshAck.processingId = msh.processingId;
			// Always stamped 2.7, whatever version was received.
			mshAck.versionId = new VID_DataType("2.7");
			
			MSA_Segment msa = new MSA_Segment();
			// AA is always sent; nothing in the received ERR or MSA content changes it.
			msa.acknowledgmentCode = new ID_DataType("AA");
			// The received control id is echoed so the originator can correlate this reply.
			msa.messageControlId = msh.messageControlId;
			
			ack.messageHeader = mshAck;
			ack.messageAcknowledgment = msa;
			
			return ack;
		}
	}

}
