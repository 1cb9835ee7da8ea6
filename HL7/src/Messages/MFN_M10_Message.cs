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
	/// Represents a concrete and parseable MFN_M10 message
	/// </summary>
	/// <version>
	/// 2.7
	/// </version>
	public class MFN_M10_Message : Message
	{
		
		// =====================================================
		// Private data structures for supporting message schema
		// =====================================================
		
		private SFT_Segment[] 		 m_software;       			// Optional SFT segment in a repeating group.
		private UAC_Segment 		 m_userAuthenticationCredential;// Optional segment
		private MFI_Segment			 m_masterFileIdentification;
		private MFN_M10_MF_TEST_BATTERIES_Structure[] m_mfTestBatteries; // Optional structure in a repeating group.
		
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
		/// Optional segment
		/// </summary>
		public UAC_Segment userAuthenticationCredential
		{
			get { return this.m_userAuthenticationCredential; } 
			set { this.m_userAuthenticationCredential = value;}
		}

        public MFI_Segment masterFileIdentification
        {
            get { return this.m_masterFileIdentification; }
            set { this.m_masterFileIdentification = value; }
        }
		/// <summary>
		/// MF_TEST_BATTERIES
		/// Optional structure in a repeating group.
		/// </summary>
		public MFN_M10_MF_TEST_BATTERIES_Structure[] mfTestBatteries
		{
			get { return this.m_mfTestBatteries; } 
			set { this.m_mfTestBatteries = value; }
		}
		
		/// <summary>
		/// Default constructor
		/// </summary> 
		public MFN_M10_Message()
		{
		}
		
		/// <summary>
		/// Takes a message as a string and constructs it's message object model
		/// </summary>
		/// <param name="message">HL7 Message</param>
		public MFN_M10_Message(String message)
		{
			// Splits on both carriage return and line feed, so a CR LF pair leaves an empty entry
			// between them, which MessageParser drops before any three-character id is read.
			this.MessageParser(message.Split(new char[]{'\r','\n'}));
		}
		
		/// <summary>
		/// Takes a message as an array of segments and constructs it's message object model
		/// </summary>
		/// <param name="message">HL7 Message Segments</param>
		public MFN_M10_Message(String[] message)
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
			// Index 0 is not read here; parsing starts at the second entry. A message with only
			// one entry gets an empty id here, because segments[1] does not exist.
			int seg = 1;
			// Every entry the parser reaches must be at least three characters long, or Substring
			// throws ArgumentOutOfRangeException.
			string segmentId = seg < segments.Length ? segments[seg].Substring(0,3) : "";
			// SOFTWARE = Optional SFT_Segment structures
			var software_list = new List<SFT_Segment>();
			// Segments are matched in a fixed order: SFT, UAC, MFI, then the test battery groups.
			// A segment that arrives out of that order is not consumed, and the later blocks see
			// an id they don't expect. Any trailing entries are then left unparsed, with no error.
			while (segmentId == "SFT")
			{
				software_list.Add(new SFT_Segment(segments[seg++], fieldSeperator, encodingChars));
				// Past the last entry the id becomes an empty string. That ends every following
				// loop and test without indexing beyond the array.
				segmentId = seg < segments.Length ? segments[seg].Substring(0,3) : "";
			}
			
			// USER_AUTHENTICATION_CREDENTIAL = Optional UAC_Segment structures
			if (segmentId == "UAC")
			{
				// Only one UAC is taken. A second consecutive UAC stops the parse of everything
				// after it.
				this.userAuthenticationCredential = new UAC_Segment(segments[seg++], fieldSeperator, encodingChars);
				segmentId = seg < segments.Length ? segments[seg].Substring(0,3) : "";
			}

            // MFI is treated as optional here. If it is absent the property stays null and nothing
            // is written for it on output.
            if (segmentId == "MFI")
            {
                this.masterFileIdentification = new MFI_Segment(segments[seg++], fieldSeperator, encodingChars);
                segmentId = seg < segments.Length ? segments[seg].Substring(0, 3) : "";
            }
			// MF_TEST_BATTERIES = Optional MFN_M10_MF_TEST_BATTERIES_Structure structures
			var mf_test_batteries_list = new List<MFN_M10_MF_TEST_BATTERIES_Structure>();
			if (MFN_M10_MF_TEST_BATTERIES_Structure.Contains(segmentId))
			{
				var mf_test_batteries_struct = new List<string>();
				
				while (MFN_M10_MF_TEST_BATTERIES_Structure.Contains(segmentId))
				{
					// A new group begins only when the current segment starts a structure and
					// segments are already collected. For example, the ids start, x, start, x, x
					// give two structures of two and three lines. The first collected line is kept
					// even if it is not a start id.
					if (MFN_M10_MF_TEST_BATTERIES_Structure.StartOfStructure(segmentId) && mf_test_batteries_struct.Count > 0)
					{
						mf_test_batteries_list.Add(new MFN_M10_MF_TEST_BATTERIES_Structure(mf_test_batteries_struct.ToArray(), fieldSeperator, encodingChars));
						mf_test_batteries_struct = new List<string>();
					}
					
					// Raw segment text is handed to the structure; that constructor parses it.
					mf_test_batteries_struct.Add(segments[seg++]);
					// The break avoids reading past the end. The group collected so far is still
					// added below.
					if (seg >= segments.Length) { segmentId = ""; break; } else segmentId = segments[seg].Substring(0,3);
				}
				
				// Add final struct
				mf_test_batteries_list.Add(new MFN_M10_MF_TEST_BATTERIES_Structure(mf_test_batteries_struct.ToArray(), fieldSeperator, encodingChars));
			}
			
			// Repeating members are always non-null arrays after parsing, and empty when nothing
			// matched. Single segments stay null when absent.
			this.software = software_list.ToArray();
			this.mfTestBatteries = mf_test_batteries_list.ToArray();
		}
		
		/// <summary>
		/// Converts the Message to the appropriate string format.
		/// </summary>
		/// <returns>string version of the parsable message</returns>
		protected override string MessageToString(char fieldSeperator, char[] encodingChars)
		{
			// b accumulates the whole body. s is a scratch buffer, reset after each repeating
			// block so one block's text is not appended twice.
			StringBuilder b = new StringBuilder();
			StringBuilder s = new StringBuilder();
			char cr = '\r';
			
			// Build SOFTWARE
			if (this.software != null && this.software.Count() != 0)
			{
				foreach(SFT_Segment seg in this.software)
				{ 
					// Each plain segment is preceded by a carriage return, so the result starts
					// with one. No header segment is written by this method.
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

            // The write order must match the parse order, or rebuilt text will not parse back into
            // the same model.
            if (this.masterFileIdentification != null)
            {
                b.Append(cr + this.masterFileIdentification.ToString(fieldSeperator, encodingChars));
            }

			// Build MF_TEST_BATTERIES
            if (this.mfTestBatteries != null && this.mfTestBatteries.Count() != 0)
			{
				foreach(MFN_M10_MF_TEST_BATTERIES_Structure seg in this.mfTestBatteries)
				{ 
					// No carriage return is added for structures, so their own ToString must begin
					// each segment with its separator.
					s.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				
				b.Append(s);
				s = new StringBuilder();
			}
			
			return b.ToString();
		}
		
		/// <summary>
		/// Build an ACK to return as an ACK from the received MFN_M10 message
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
			// Sending and receiving application and facility are swapped so the acknowledgment is
			// addressed back to the originator.
			mshAck.sendingApplication = msh.receivingApplication;
			mshAck.receivingApplication = msh.sendingApplication;
			mshAck.sendingFacility = msh.receivingFacility;
			mshAck.receivingFacility = msh.sendingFacility;
			// Local time, formatted as 14 digits running from the four-digit year to the seconds.
			mshAck.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
			mshAck.messageType = msh.messageType;
			mshAck.messageType.messageCode = new ID_DataType("ACK");
			mshAck.messageType.messageStructure = new ID_DataType("ACK");
			// The original text of the type is cleared, so none of the received type text is
			// carried over after the code and structure are changed to ACK.
			mshAck.messageType.originalDataTypeText = "";
			mshAck.messageControlId = msh.messageControlId;
			mshAck.processingId = msh.processingId;
			// The version is always written as 2.7, whatever the received header declared.
			mshAck.versionId = new VID_DataType("2.7");
			
			MSA_Segment msa = new MSA_Segment();
			// AA is the positive acknowledgment. It is returned unconditionally; nothing in the
			// parsed content is checked first.
			msa.acknowledgmentCode = new ID_DataType("AA");
			// Echoing the received control id lets the sender match this acknowledgment to its
			// message.
			msa.messageControlId = msh.messageControlId;
			
			ack.messageHeader = mshAck;
			ack.messageAcknowledgment = msa;
			
			return ack;
		}
	}

}
