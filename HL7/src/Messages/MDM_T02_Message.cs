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
	/// Represents a concrete and parseable MDM_T02 message
	/// </summary>
	/// <version>
	/// 2.7
	/// </version>
	public class MDM_T02_Message : Message
	{
		
		// =====================================================
		// Private data structures for supporting message schema
		// =====================================================
		
		private SFT_Segment[] 		 m_softwareSegment; // Optional SFT segment in a repeating group.
		private UAC_Segment 		 m_userAuthenticationCredential;// Optional segment
		private EVN_Segment 		 m_eventType;   
		private PID_Segment 		 m_patientIdentification;
		private PV1_Segment 		 m_patientVisit;
		private TXA_Segment 		 m_documentNotification;
		private CON_Segment[] 		 m_consentSegment;  // Optional segment in a repeating group.
		private MDM_T02_COMMON_ORDER_Structure[] m_commonOrder;	// Optional structure
		private MDM_T02_OBSERVATION_Structure[] m_observation;	// Optional structure in a repeating group.
		
		// =====================================================
		// Public interface to data structures
		// =====================================================
		
		/// <summary>
		/// SFT
		/// Optional SFT segment in a repeating group.
		/// </summary>
		public SFT_Segment[] softwareSegment
		{
			get { return this.m_softwareSegment; } 
			set { this.m_softwareSegment = value; }
		}
		
		/// <summary>
		/// UAC
		/// Optional segment
		/// </summary>
		public UAC_Segment userAuthenticationCredential
		{
			get { return this.m_userAuthenticationCredential; } 
			set { this.m_userAuthenticationCredential = value;}
		}
		
		/// <summary>
		/// EVN
		/// </summary>
		public EVN_Segment eventType
		{
			get { return this.m_eventType; } 
			set { this.m_eventType = value; }
		}
		
		/// <summary>
		/// PID
		/// </summary>
		public PID_Segment patientIdentification
		{
			get { return this.m_patientIdentification; } 
			set { this.m_patientIdentification = value; }
		}
		
		/// <summary>
		/// PV1
		/// </summary>
		public PV1_Segment patientVisit
		{
			get { return this.m_patientVisit; } 
			set { this.m_patientVisit = value; }
		}
		
		/// <summary>
		/// TXA
		/// </summary>
		public TXA_Segment documentNotification
		{
			get { return this.m_documentNotification; } 
			set { this.m_documentNotification = value; }
		}
		
		/// <summary>
		/// CON
		/// Optional segment in a repeating group.
		/// </summary>
		public CON_Segment[] consentSegment
		{
			get { return this.m_consentSegment; } 
			set { this.m_consentSegment = value; }
		}
		
		/// <summary>
		/// COMMON_ORDER
		/// Optional structure
		/// </summary>
		public MDM_T02_COMMON_ORDER_Structure[] commonOrder
		{
			get { return this.m_commonOrder; } 
			set { this.m_commonOrder = value; }
		}
		
		/// <summary>
		/// OBSERVATION
		/// Optional structure in a repeating group.
		/// </summary>
		public MDM_T02_OBSERVATION_Structure[] observation
		{
			get { return this.m_observation; } 
			set { this.m_observation = value; }
		}
		
		/// <summary>
		/// Default constructor
		/// </summary> 
		public MDM_T02_Message()
		{
		}
		
		/// <summary>
		/// Takes a message as a string and constructs it's message object model
		/// </summary>
		/// <param name="message">HL7 Message</param>
		public MDM_T02_Message(String message)
		{
			// Splits on both carriage return and line feed, so a CR LF pair leaves an empty entry
			// between them, which MessageParser drops before any three-character id is read.
			this.MessageParser(message.Split(new char[]{'\r','\n'}));
		}
		
		/// <summary>
		/// Takes a message as an array of segments and constructs it's message object model
		/// </summary>
		/// <param name="message">HL7 Message Segments</param>
		public MDM_T02_Message(String[] message)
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
			// Index 0 is not read here. A message with only one entry gets an empty id, because
			// segments[1] does not exist.
			int seg = 1;
			// Every entry reached must be at least three characters long, or Substring throws.
			string segmentId = seg < segments.Length ? segments[seg].Substring(0,3) : "";
			// SOFTWARE_SEGMENT = Optional SFT_Segment structures
			var softwareSegment_list = new List<SFT_Segment>();
			// Fixed order: SFT, UAC, EVN, PID, PV1, the common order groups, TXA, CON, then the
			// observation groups. A segment out of this order stops consumption, and all later
			// entries are left unparsed without error.
			while (segmentId == "SFT")
			{
				softwareSegment_list.Add(new SFT_Segment(segments[seg++], fieldSeperator, encodingChars));
				// Past the last entry the id becomes an empty string. That ends each later test
				// without indexing beyond the array.
				segmentId = seg < segments.Length ? segments[seg].Substring(0,3) : "";
			}
			
			// USER_AUTHENTICATION_CREDENTIAL = Optional UAC_Segment structures
			if (segmentId == "UAC")
			{
				// Only one UAC is accepted. A repeated UAC blocks everything after it.
				this.userAuthenticationCredential = new UAC_Segment(segments[seg++], fieldSeperator, encodingChars);
				segmentId = seg < segments.Length ? segments[seg].Substring(0,3) : "";
			}
			
			// EVENT_TYPE = EVN_Segment
			if (segmentId == "EVN")
			{
				// EVN, PID and PV1 are each read at most once, and stay null when absent.
				this.eventType = new EVN_Segment(segments[seg++], fieldSeperator, encodingChars);
				segmentId = seg < segments.Length ? segments[seg].Substring(0,3) : "";
			}
			
			// PATIENT_IDENTIFICATION = PID_Segment
			if (segmentId == "PID")
			{
				this.patientIdentification = new PID_Segment(segments[seg++], fieldSeperator, encodingChars);
				segmentId = seg < segments.Length ? segments[seg].Substring(0,3) : "";
			}
			
			// PATIENT_VISIT = PV1_Segment
			if (segmentId == "PV1")
			{
				this.patientVisit = new PV1_Segment(segments[seg++], fieldSeperator, encodingChars);
				segmentId = seg < segments.Length ? segments[seg].Substring(0,3) : "";
			}
			
			// COMMON_ORDER = Optional MDM_T02_COMMON_ORDER_Structure structures
			var common_order_list = new List<MDM_T02_COMMON_ORDER_Structure>();
			// Common order groups are parsed before TXA, ahead of where the field declarations
			// list them. MessageToString writes them in the same position so rebuilt text parses
			// back the same way.
			if (MDM_T02_COMMON_ORDER_Structure.Contains(segmentId))
			{
				var common_order_struct = new List<string>();
				
				while (MDM_T02_COMMON_ORDER_Structure.Contains(segmentId))
				{
					// A new group starts only on a start-of-structure id when lines are already
					// collected. For example, start, x, start gives groups of two lines and one
					// line.
					if (MDM_T02_COMMON_ORDER_Structure.StartOfStructure(segmentId) && common_order_struct.Count > 0)
					{
						common_order_list.Add(new MDM_T02_COMMON_ORDER_Structure(common_order_struct.ToArray(), fieldSeperator, encodingChars));
						common_order_struct = new List<string>();
					}
					
					common_order_struct.Add(segments[seg++]);
					// Breaking at the end still lets the partially collected group be added below.
					if (seg >= segments.Length) { segmentId = ""; break; } else segmentId = segments[seg].Substring(0,3);
				}
				
				// Add final struct
				common_order_list.Add(new MDM_T02_COMMON_ORDER_Structure(common_order_struct.ToArray(), fieldSeperator, encodingChars));
			}
			
			// DOCUMENT_NOTIFICATION = TXA_Segment
			if (segmentId == "TXA")
			{
				// TXA is read only once, after any common order groups. If a TXA line appears
				// before them, those groups are not recognised.
				this.documentNotification = new TXA_Segment(segments[seg++], fieldSeperator, encodingChars);
				segmentId = seg < segments.Length ? segments[seg].Substring(0,3) : "";
			}
			
			// CONSENT_SEGMENT = Optional CON_Segment structures
			var consentSegment_list = new List<CON_Segment>();
			// Any number of consecutive CON segments is collected. Zero gives an empty array.
			while (segmentId == "CON")
			{
				consentSegment_list.Add(new CON_Segment(segments[seg++], fieldSeperator, encodingChars));
				segmentId = seg < segments.Length ? segments[seg].Substring(0,3) : "";
			}
			
			// OBSERVATION = Optional MDM_T02_OBSERVATION_Structure structures
			var observation_list = new List<MDM_T02_OBSERVATION_Structure>();
			if (MDM_T02_OBSERVATION_Structure.Contains(segmentId))
			{
				var observation_struct = new List<string>();
				
				while (MDM_T02_OBSERVATION_Structure.Contains(segmentId))
				{
					// Same grouping rule as the common order block: a start id closes the previous
					// non-empty group.
					if (MDM_T02_OBSERVATION_Structure.StartOfStructure(segmentId) && observation_struct.Count > 0)
					{
						observation_list.Add(new MDM_T02_OBSERVATION_Structure(observation_struct.ToArray(), fieldSeperator, encodingChars));
						observation_struct = new List<string>();
					}
					
					observation_struct.Add(segments[seg++]);
					if (seg >= segments.Length) { segmentId = ""; break; } else segmentId = segments[seg].Substring(0,3);
				}
				
				// Add final struct
				observation_list.Add(new MDM_T02_OBSERVATION_Structure(observation_struct.ToArray(), fieldSeperator, encodingChars));
			}
			
			// All four repeating members are non-null after parsing, and empty when nothing
			// matched.
			this.softwareSegment = softwareSegment_list.ToArray();
			this.consentSegment = consentSegment_list.ToArray();
			this.commonOrder = common_order_list.ToArray();
			this.observation = observation_list.ToArray();
		}
		
		/// <summary>
		/// Converts the Message to the appropriate string format.
		/// </summary>
		/// <returns>string version of the parsable message</returns>
		protected override string MessageToString(char fieldSeperator, char[] encodingChars)
		{
			// s is a scratch buffer, reset after every repeating block so text is never appended
			// twice into b.
			StringBuilder b = new StringBuilder();
			StringBuilder s = new StringBuilder();
			char cr = '\r';
			
			// Build SOFTWARE_SEGMENT
			if (this.softwareSegment != null && this.softwareSegment.Count() != 0)
			{
				foreach(SFT_Segment seg in this.softwareSegment)
				{ 
					// Plain segments get a leading carriage return, so the output begins with one
					// and contains no header segment.
					s.Append(cr);
					s.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				
				b.Append(s);
				s = new StringBuilder();
			}
			
			// Build USER_AUTHENTICATION_CREDENTIAL
			if (this.userAuthenticationCredential != null)
			{
				b.Append(cr + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
			}
			
			// Build EVENT_TYPE
			if (this.eventType != null)
			{
				b.Append(cr + this.eventType.ToString(fieldSeperator, encodingChars));
			}
			
			// Build PATIENT_IDENTIFICATION
			if (this.patientIdentification != null)
			{
				// The block order here mirrors Parser exactly. Reordering either one breaks the
				// round trip.
				b.Append(cr + this.patientIdentification.ToString(fieldSeperator, encodingChars));
			}
			
			// Build PATIENT_VISIT
			if (this.patientVisit != null)
			{
				b.Append(cr + this.patientVisit.ToString(fieldSeperator, encodingChars));
			}
			
			// Build COMMON_ORDER
			if (this.commonOrder != null && this.commonOrder.Count() != 0)
			{
				foreach(MDM_T02_COMMON_ORDER_Structure seg in this.commonOrder)
				{ 
					// Structures are appended without a carriage return, so their ToString is
					// relied on to prefix each segment itself.
					s.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				
				b.Append(s);
				s = new StringBuilder();
			}
			
			// Build DOCUMENT_NOTIFICATION
			if (this.documentNotification != null)
			{
				b.Append(cr + this.documentNotification.ToString(fieldSeperator, encodingChars));
			}
			
			// Build CONSENT_SEGMENT
			if (this.consentSegment != null && this.consentSegment.Count() != 0)
			{
				foreach(CON_Segment seg in this.consentSegment)
				{ 
					s.Append(cr);
					s.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				
				b.Append(s);
				s = new StringBuilder();
			}
			
			// Build OBSERVATION
			if (this.observation != null && this.observation.Count() != 0)
			{
				foreach(MDM_T02_OBSERVATION_Structure seg in this.observation)
				{ 
					s.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				
				b.Append(s);
				s = new StringBuilder();
			}
			
			return b.ToString();
		}
		
		/// <summary>
		/// Build an ACK to return as an ACK from the received MDM_T02 message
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
			// Application and facility are swapped so the reply goes back to the sender.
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
			// Always 2.7, regardless of the received version.
			mshAck.versionId = new VID_DataType("2.7");
			
			MSA_Segment msa = new MSA_Segment();
			// AA is returned unconditionally; no parsed content is checked first.
			msa.acknowledgmentCode = new ID_DataType("AA");
			// The received control id is echoed so the sender can match the reply.
			msa.messageControlId = msh.messageControlId;
			
			ack.messageHeader = mshAck;
			ack.messageAcknowledgment = msa;
			
			return ack;
		}
	}

}
