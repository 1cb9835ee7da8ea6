/*
 * Parses and rebuilds four HL7 message types: OMS^O05, MFN^M15, EHC^E15 and EAR^U08. Each is a
 * subclass of Message that overrides Parser, MessageToString and BuildACK. Parsing walks a segment
 * array from index 1 with a cursor. It matches the first three characters of each line against the
 * names expected in a fixed order, fills single segments, repeated segments and groups, and stops
 * at the first name that does not fit. Serialising writes the filled members in that same order,
 * prefixing each single segment with a carriage return and appending groups exactly as their own
 * ToString returns them. BuildACK answers with an AA acknowledgment that mirrors the original
 * header.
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
	 
	/// <summary>
	/// Holds the body of an OMS^O05 message in parse order: repeated SFT, an optional UAC, repeated
	/// NTE notes, then at most one patient group. Each member is null until Parser or a caller sets
	/// it.
	/// </summary>
	public class OMS_O05_Message : Message 
	{
		
		/// <summary>
		/// After Parser runs this is an empty array when no SFT lines were present, not null. A
		/// default-constructed instance leaves it null, which MessageToString treats the same as
		/// empty.
		/// </summary>
		private SFT_Segment[] _software;

		public SFT_Segment[] software
		{
			get { return _software; }
			set { _software = value; }
		}
		
		
		private UAC_Segment _userAuthenticationCredential;

		public UAC_Segment userAuthenticationCredential
		{
			get { return _userAuthenticationCredential; }
			set { _userAuthenticationCredential = value; }
		}

		private NTE_Segment[] _notesAndCommentsForHeader;

		public NTE_Segment[] notesAndCommentsForHeader
		{
			get { return _notesAndCommentsForHeader; }
			set { _notesAndCommentsForHeader = value; }
		}
			
		
		/// <summary>
		/// Only one patient group is kept. All consecutive segments accepted by
		/// OMS_O05_PATIENT_Structure.Contains go into this single structure, and it stays null when
		/// the first name after the notes is not accepted.
		/// </summary>
		private OMS_O05_PATIENT_Structure _patient1;

		public OMS_O05_PATIENT_Structure patient1
		{
			get { return _patient1; }
			set { _patient1 = value; }
		}
	

		public OMS_O05_Message() { }


        /// <summary>
        /// Either a carriage return or a line feed ends a segment before MessageParser sees the
        /// array.
        /// </summary>
        public OMS_O05_Message(string message)
        {
            this.MessageParser(message.Split('\r', '\n'));
        }

        public OMS_O05_Message(string[] message)
        {
            this.MessageParser(message);
        }

        /// <summary>
        /// Consumes segments in the order SFT*, UAC?, NTE*, patient group. x is the index of the
        /// next unread line, and SegmentName holds the first three characters of segments[x], or ""
        /// once x passes the end. Index 0 is never read here. Each line from index 1 onward must be
        /// at least three characters long, since Substring(0, 3) throws on a shorter one. A name
        /// that appears out of this order ends parsing, and the remaining lines are left unread
        /// without error.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int x = 1;
            string SegmentName = x < segments.Length ? segments[x].Substring(0, 3) : "";

            List<SFT_Segment> lsoftware = new List<SFT_Segment>();
            List<NTE_Segment> lsnotesAndCommentsForHeader = new List<NTE_Segment>();


            // Example: lines MSH, SFT, SFT, NTE give two SFT entries with x at 3, skip UAC, then
            // read one note, leaving x at 4 and SegmentName "" because 4 equals the length.
            while (SegmentName == "SFT")
            {

                lsoftware.Add(new SFT_Segment(segments[x++], fieldSeperator, encodingChars));
                SegmentName = ((x) < segments.Length ? segments[x].Substring(0, 3) : "");

            }//while
            
            // At most one UAC is read, and the cursor moves only when the name matches.
            if (SegmentName == "UAC")
            {
                this.userAuthenticationCredential = new UAC_Segment(segments[x++], fieldSeperator, encodingChars);
                SegmentName = ((x) < segments.Length ? segments[x].Substring(0, 3) : "");
            }//if
            
			while (SegmentName == "NTE")
            {

                lsnotesAndCommentsForHeader.Add(new NTE_Segment(segments[x++], fieldSeperator, encodingChars));
                SegmentName = ((x) < segments.Length ? segments[x].Substring(0, 3) : "");

            }//while
             
           
            // The outer test keeps an empty structure from being built when no group line follows
            // the notes.
            if (OMS_O05_PATIENT_Structure.Contains(SegmentName))
            {
                List<string> str = new List<string>();
                while (OMS_O05_PATIENT_Structure.Contains(SegmentName))
                {
                    str.Add(segments[x++]);
                    if ((x) < segments.Length)
                    {
                        SegmentName = segments[x].Substring(0, 3);
                    }
                    else
                    {
                        // Past the last line the name is cleared and the loop left, so segments[x]
                        // is never read out of range.
                        SegmentName = ""; break;
                    }
                }
                this.patient1 = new OMS_O05_PATIENT_Structure(str.ToArray(), fieldSeperator, encodingChars);
            }
             
            // The list-backed members are set only after all lines are read, while UAC and the
            // patient group are assigned as soon as they are found. An exception from a segment
            // constructor therefore leaves the earlier single members set and these arrays
            // unchanged.
            this.software = lsoftware.ToArray();
            this.notesAndCommentsForHeader = lsnotesAndCommentsForHeader.ToArray();
            
        }//


        /// <summary>
        /// Builds only the body text; the header is not written here. Every single segment is
        /// preceded by '\r', so the result starts with a separator and does not end with one. For
        /// example, one SFT and one UAC yield "\rSFT...\rUAC...".
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder fullMessageString = new StringBuilder();
            StringBuilder currentSegment = new StringBuilder();
            char delemiter = '\r';

			if (this.software != null && this.software.Count() != 0)
			{

				foreach (SFT_Segment item in this.software)
				{
					currentSegment.Append(delemiter);
					currentSegment.Append(item.ToString(fieldSeperator, encodingChars));

				}//foreach

				//if anything on the Group, append
				fullMessageString.Append(currentSegment);
				// Reset so the notes loop below starts from an empty builder. Without it the SFT
				// lines would be appended a second time together with the notes.
				currentSegment = new StringBuilder();

			}//if

			//if anything on the Group, append
			if (this.userAuthenticationCredential != null)
			{
				fullMessageString.Append(delemiter + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
			}//if

			if (this.notesAndCommentsForHeader != null && this.notesAndCommentsForHeader.Count() != 0)
			{

				foreach (NTE_Segment item in this.notesAndCommentsForHeader)
				{
					currentSegment.Append(delemiter);
					currentSegment.Append(item.ToString(fieldSeperator, encodingChars));

				}//foreach

				//if anything on the Group, append
				fullMessageString.Append(currentSegment);
				currentSegment = new StringBuilder();

			}//if

			//if anything on the Group, append
			if (this.patient1 != null)
			{
				// No '\r' is added before a group. Any separator between it and the preceding
				// segment comes only from the text its ToString returns.
				fullMessageString.Append(this.patient1.ToString(fieldSeperator, encodingChars));
			}//if

			// return the fully built message.
			return fullMessageString.ToString();
		}

        /// <summary>
        /// Re-parses the stored original header text into a new MSH_Segment and builds a fresh
        /// header from its fields, then pairs that header with an MSA carrying code AA (application
        /// accept).
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message ackmsg = new ACK_Message();
            MSH_Segment oldHeader = new MSH_Segment(this.messageHeader.originalSegmentText);

            MSH_Segment newHeader = new MSH_Segment();
            MSA_Segment ackSegment = new MSA_Segment();


            newHeader.fieldSeparator = oldHeader.fieldSeparator;
            newHeader.encodingCharacters = oldHeader.encodingCharacters;
            // Application and facility are both swapped, so the reply is addressed back to whoever
            // sent the original.
            newHeader.sendingApplication = oldHeader.receivingApplication;
            newHeader.receivingApplication = oldHeader.sendingApplication;
            newHeader.sendingFacility = oldHeader.receivingFacility;
            newHeader.receivingFacility = oldHeader.sendingFacility;
            // Local time written as 14 digits: four-digit year, month, day, 24-hour hour, minute
            // and second.
            newHeader.dateTimeOfMessage = new DTM_DataType(System.DateTime.Now.ToString("yyyyMMddHHmmss"));
            // The type object is taken from the re-parsed header and edited in place. Its code and
            // structure both become ACK, and its stored original text is emptied.
            newHeader.messageType = oldHeader.messageType;
            newHeader.messageType.messageCode = new ID_DataType("ACK");
            newHeader.messageType.messageStructure = new ID_DataType("ACK");
            newHeader.messageType.originalDataTypeText = "";
            // The same control id goes into MSH here and into MSA below, so the receiver can match
            // this reply to the message it sent.
            newHeader.messageControlId = oldHeader.messageControlId;
            newHeader.processingId = oldHeader.processingId;
            // Always 2.7, whatever version the incoming header carried.
            newHeader.versionId = new VID_DataType("2.7");

            ackSegment.acknowledgmentCode = new ID_DataType("AA");
            ackSegment.messageControlId = oldHeader.messageControlId;

            
            ackmsg.messageHeader = newHeader;
            ackmsg.messageAcknowledgment = ackSegment;

            return ackmsg;

        }	
	
	
	}
	 
	 
	/// <summary>
	/// Holds an MFN^M15 body in parse order: repeated SFT, an optional UAC, an optional MFI, then
	/// any number of inventory item groups.
	/// </summary>
	public class MFN_M15_Message : Message 
	{
		
		private SFT_Segment[] _software;

		public SFT_Segment[] software
		{
			get { return _software; }
			set { _software = value; }
		}
		
		
		private UAC_Segment _userAuthenticationCredential;

		public UAC_Segment userAuthenticationCredential
		{
			get { return _userAuthenticationCredential; }
			set { _userAuthenticationCredential = value; }
		}

		private MFI_Segment _masterFileIdentification;

		public MFI_Segment masterFileIdentification
		{
			get { return _masterFileIdentification; }
			set { _masterFileIdentification = value; }
		}
			
		
		/// <summary>
		/// Empty after parsing when no group line follows MFI. Otherwise it holds one structure for
		/// each group start found.
		/// </summary>
		private MFN_M15_MF_INV_ITEM_Structure[] _mfInvItem;

		public MFN_M15_MF_INV_ITEM_Structure[] mfInvItem
		{
			get { return _mfInvItem; }
			set { _mfInvItem = value; }
		}
	

		public MFN_M15_Message() { }


        public MFN_M15_Message(string message)
        {
            this.MessageParser(message.Split('\r', '\n'));
        }

        public MFN_M15_Message(string[] message)
        {
            this.MessageParser(message);
        }

        /// <summary>
        /// Uses the same cursor scheme as the OMS parser, in the order SFT*, UAC?, MFI?, then
        /// repeated item groups. Anything after the last group is left unread.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int x = 1;
            string SegmentName = x < segments.Length ? segments[x].Substring(0, 3) : "";

            List<SFT_Segment> lsoftware = new List<SFT_Segment>();
            List<MFN_M15_MF_INV_ITEM_Structure> lsmfInvItem = new List<MFN_M15_MF_INV_ITEM_Structure>();


            while (SegmentName == "SFT")
            {

                lsoftware.Add(new SFT_Segment(segments[x++], fieldSeperator, encodingChars));
                SegmentName = ((x) < segments.Length ? segments[x].Substring(0, 3) : "");

            }//while
            
            if (SegmentName == "UAC")
            {
                this.userAuthenticationCredential = new UAC_Segment(segments[x++], fieldSeperator, encodingChars);
                SegmentName = ((x) < segments.Length ? segments[x].Substring(0, 3) : "");
            }//if
            
			if (SegmentName == "MFI")
            {
                this.masterFileIdentification = new MFI_Segment(segments[x++], fieldSeperator, encodingChars);
                SegmentName = ((x) < segments.Length ? segments[x].Substring(0, 3) : "");
            }//if
            
           
            if (MFN_M15_MF_INV_ITEM_Structure.Contains(SegmentName))
            {
                List<string> str = new List<string>();
                while (MFN_M15_MF_INV_ITEM_Structure.Contains(SegmentName))
                {
                    // A name for which StartOfStructure is true closes the group gathered so far
                    // and opens a new one. The str.Count check keeps the very first line from
                    // flushing an empty group. Example: names A, B, A, B, with A starting a group,
                    // give two structures of two lines each. The first is flushed when the second
                    // A arrives, and the second is added after the loop.
                    if (MFN_M15_MF_INV_ITEM_Structure.StartOfStructure(SegmentName) && str.Count > 0)//if we need a new loop
                    {
                        lsmfInvItem.Add(new MFN_M15_MF_INV_ITEM_Structure(str.ToArray(), fieldSeperator, encodingChars));
                        str = new List<string>();
                    }//if
                    str.Add(segments[x++]);
                    if ((x) < segments.Length)
                    {
                        SegmentName = segments[x].Substring(0, 3);
                    }
                    else
                    {
                        SegmentName = ""; break;
                    }
                }
				// The last group is added here. str holds at least one line, because the outer if
				// guarantees the loop body ran once.
				lsmfInvItem.Add(new MFN_M15_MF_INV_ITEM_Structure(str.ToArray(), fieldSeperator, encodingChars));
            }
             
            this.software = lsoftware.ToArray();
            this.mfInvItem = lsmfInvItem.ToArray();
            
        }//


        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder fullMessageString = new StringBuilder();
            StringBuilder currentSegment = new StringBuilder();
            char delemiter = '\r';

			// Null and empty arrays are both skipped, so no stray separator is written for an
			// absent SFT list.
			if (this.software != null && this.software.Count() != 0)
			{

				foreach (SFT_Segment item in this.software)
				{
					currentSegment.Append(delemiter);
					currentSegment.Append(item.ToString(fieldSeperator, encodingChars));

				}//foreach

				//if anything on the Group, append
				fullMessageString.Append(currentSegment);
				currentSegment = new StringBuilder();

			}//if

			//if anything on the Group, append
			if (this.userAuthenticationCredential != null)
			{
				fullMessageString.Append(delemiter + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
			}//if

			//if anything on the Group, append
			if (this.masterFileIdentification != null)
			{
				fullMessageString.Append(delemiter + this.masterFileIdentification.ToString(fieldSeperator, encodingChars));
			}//if

			if (this.mfInvItem != null && this.mfInvItem.Count() != 0)
			{

				// Groups follow one another directly. A separator at a group boundary can only
				// come from the group's own text.
				foreach (MFN_M15_MF_INV_ITEM_Structure item in this.mfInvItem)
				{
					currentSegment.Append(item.ToString(fieldSeperator, encodingChars));

				}//foreach

				//if anything on the Group, append
				fullMessageString.Append(currentSegment);
				currentSegment = new StringBuilder();

			}//if

			// return the fully built message.
			return fullMessageString.ToString();
		}

        /// <summary>
        /// Builds the same acknowledgment as the other types in this file: swapped routing, a fresh
        /// timestamp, type ACK, the control id echoed in MSA, and version 2.7.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message ackmsg = new ACK_Message();
            MSH_Segment oldHeader = new MSH_Segment(this.messageHeader.originalSegmentText);

            MSH_Segment newHeader = new MSH_Segment();
            MSA_Segment ackSegment = new MSA_Segment();


            newHeader.fieldSeparator = oldHeader.fieldSeparator;
            newHeader.encodingCharacters = oldHeader.encodingCharacters;
            newHeader.sendingApplication = oldHeader.receivingApplication;
            newHeader.receivingApplication = oldHeader.sendingApplication;
            newHeader.sendingFacility = oldHeader.receivingFacility;
            newHeader.receivingFacility = oldHeader.sendingFacility;
            newHeader.dateTimeOfMessage = new DTM_DataType(System.DateTime.Now.ToString("yyyyMMddHHmmss"));
            newHeader.messageType = oldHeader.messageType;
            newHeader.messageType.messageCode = new ID_DataType("ACK");
            newHeader.messageType.messageStructure = new ID_DataType("ACK");
            newHeader.messageType.originalDataTypeText = "";
            newHeader.messageControlId = oldHeader.messageControlId;
            newHeader.processingId = oldHeader.processingId;
            newHeader.versionId = new VID_DataType("2.7");

            ackSegment.acknowledgmentCode = new ID_DataType("AA");
            ackSegment.messageControlId = oldHeader.messageControlId;

            
            ackmsg.messageHeader = newHeader;
            ackmsg.messageAcknowledgment = ackSegment;

            return ackmsg;

        }	
	
	
	}
	 
	 
	/// <summary>
	/// Holds an EHC^E15 body made only of repeated SFT and repeated UAC segments. Unlike the other
	/// messages in this file, UAC may appear more than once.
	/// </summary>
	public class EHC_E15_Message : Message 
	{
		
		private SFT_Segment[] _software;

		public SFT_Segment[] software
		{
			get { return _software; }
			set { _software = value; }
		}
		
		/// <summary>
		/// An array here, not a single segment, so code shared with the other message classes
		/// cannot treat this member as one UAC.
		/// </summary>
		private UAC_Segment[] _userAuthenticationCredential;

		public UAC_Segment[] userAuthenticationCredential
		{
			get { return _userAuthenticationCredential; }
			set { _userAuthenticationCredential = value; }
		}

	

		public EHC_E15_Message() { }


        public EHC_E15_Message(string message)
        {
            this.MessageParser(message.Split('\r', '\n'));
        }

        public EHC_E15_Message(string[] message)
        {
            this.MessageParser(message);
        }

        /// <summary>
        /// Reads SFT lines, then UAC lines. The first line with any other name ends the parse.
        /// Example: MSH, SFT, UAC, UAC gives one software entry and two credentials, with x ending
        /// at 4.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int x = 1;
            string SegmentName = x < segments.Length ? segments[x].Substring(0, 3) : "";

            List<SFT_Segment> lsoftware = new List<SFT_Segment>();
            List<UAC_Segment> lsuserAuthenticationCredential = new List<UAC_Segment>();


            while (SegmentName == "SFT")
            {

                lsoftware.Add(new SFT_Segment(segments[x++], fieldSeperator, encodingChars));
                SegmentName = ((x) < segments.Length ? segments[x].Substring(0, 3) : "");

            }//while
            
            while (SegmentName == "UAC")
            {

                lsuserAuthenticationCredential.Add(new UAC_Segment(segments[x++], fieldSeperator, encodingChars));
                SegmentName = ((x) < segments.Length ? segments[x].Substring(0, 3) : "");

            }//while
            
             
           
             
            // Both arrays are empty rather than null after a parse that found no matching lines.
            this.software = lsoftware.ToArray();
            this.userAuthenticationCredential = lsuserAuthenticationCredential.ToArray();
            
        }//


        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder fullMessageString = new StringBuilder();
            StringBuilder currentSegment = new StringBuilder();
            char delemiter = '\r';

			if (this.software != null && this.software.Count() != 0)
			{

				foreach (SFT_Segment item in this.software)
				{
					currentSegment.Append(delemiter);
					currentSegment.Append(item.ToString(fieldSeperator, encodingChars));

				}//foreach

				//if anything on the Group, append
				fullMessageString.Append(currentSegment);
				currentSegment = new StringBuilder();

			}//if

			// Each credential gets its own leading '\r', the same way the SFT lines are written.
			if (this.userAuthenticationCredential != null && this.userAuthenticationCredential.Count() != 0)
			{

				foreach (UAC_Segment item in this.userAuthenticationCredential)
				{
					currentSegment.Append(delemiter);
					currentSegment.Append(item.ToString(fieldSeperator, encodingChars));

				}//foreach

				//if anything on the Group, append
				fullMessageString.Append(currentSegment);
				currentSegment = new StringBuilder();

			}//if

			// return the fully built message.
			return fullMessageString.ToString();
		}

        /// <summary>
        /// Builds the same acknowledgment as the other types in this file, so any change to the
        /// reply header has to be repeated in each class.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message ackmsg = new ACK_Message();
            MSH_Segment oldHeader = new MSH_Segment(this.messageHeader.originalSegmentText);

            MSH_Segment newHeader = new MSH_Segment();
            MSA_Segment ackSegment = new MSA_Segment();


            newHeader.fieldSeparator = oldHeader.fieldSeparator;
            newHeader.encodingCharacters = oldHeader.encodingCharacters;
            newHeader.sendingApplication = oldHeader.receivingApplication;
            newHeader.receivingApplication = oldHeader.sendingApplication;
            newHeader.sendingFacility = oldHeader.receivingFacility;
            newHeader.receivingFacility = oldHeader.sendingFacility;
            newHeader.dateTimeOfMessage = new DTM_DataType(System.DateTime.Now.ToString("yyyyMMddHHmmss"));
            newHeader.messageType = oldHeader.messageType;
            newHeader.messageType.messageCode = new ID_DataType("ACK");
            newHeader.messageType.messageStructure = new ID_DataType("ACK");
            newHeader.messageType.originalDataTypeText = "";
            newHeader.messageControlId = oldHeader.messageControlId;
            newHeader.processingId = oldHeader.processingId;
            newHeader.versionId = new VID_DataType("2.7");

            ackSegment.acknowledgmentCode = new ID_DataType("AA");
            ackSegment.messageControlId = oldHeader.messageControlId;

            
            ackmsg.messageHeader = newHeader;
            ackmsg.messageAcknowledgment = ackSegment;

            return ackmsg;

        }	
	
	
	}
	 
	 
	/// <summary>
	/// Holds an EAR^U08 body in parse order: repeated SFT, an optional UAC, an optional EQU,
	/// repeated command/response groups, and an optional ROL after them.
	/// </summary>
	public class EAR_U08_Message : Message 
	{
		
		/// <summary>
		/// Named softwareSegment here, rather than software as in the other classes in this file.
		/// </summary>
		private SFT_Segment[] _softwareSegment;

		public SFT_Segment[] softwareSegment
		{
			get { return _softwareSegment; }
			set { _softwareSegment = value; }
		}
		
		private UAC_Segment _userAuthenticationCredential;

		public UAC_Segment userAuthenticationCredential
		{
			get { return _userAuthenticationCredential; }
			set { _userAuthenticationCredential = value; }
		}
		
		private EQU_Segment _equipmentDetail;

		public EQU_Segment equipmentDetail
		{
			get { return _equipmentDetail; }
			set { _equipmentDetail = value; }
		}
			
		/// <summary>
		/// Declared before the groups but parsed and written after them.
		/// </summary>
		private ROL_Segment _roleDetail;

		public ROL_Segment roleDetail
		{
			get { return _roleDetail; }
			set { _roleDetail = value; }
		}
		
		private EAR_U08_COMMAND_RESPONSE_Structure[] _commandResponse;

		public EAR_U08_COMMAND_RESPONSE_Structure[] commandResponse
		{
			get { return _commandResponse; }
			set { _commandResponse = value; }
		}
	

		public EAR_U08_Message() { }


        public EAR_U08_Message(string message)
        {
            this.MessageParser(message.Split('\r', '\n'));
        }

        public EAR_U08_Message(string[] message)
        {
            this.MessageParser(message);
        }

        /// <summary>
        /// Reads SFT*, UAC?, EQU?, then the command/response groups, then ROL?. This uses the same
        /// cursor and three-character name rule as the other parsers in this file.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int x = 1;
            string SegmentName = x < segments.Length ? segments[x].Substring(0, 3) : "";

            List<SFT_Segment> lssoftwareSegment = new List<SFT_Segment>();
            List<EAR_U08_COMMAND_RESPONSE_Structure> lscommandResponse = new List<EAR_U08_COMMAND_RESPONSE_Structure>();


            while (SegmentName == "SFT")
            {

                lssoftwareSegment.Add(new SFT_Segment(segments[x++], fieldSeperator, encodingChars));
                SegmentName = ((x) < segments.Length ? segments[x].Substring(0, 3) : "");

            }//while
            
            if (SegmentName == "UAC")
            {
                this.userAuthenticationCredential = new UAC_Segment(segments[x++], fieldSeperator, encodingChars);
                SegmentName = ((x) < segments.Length ? segments[x].Substring(0, 3) : "");
            }//if
            
			if (SegmentName == "EQU")
            {
                this.equipmentDetail = new EQU_Segment(segments[x++], fieldSeperator, encodingChars);
                SegmentName = ((x) < segments.Length ? segments[x].Substring(0, 3) : "");
            }//if
            
           
            if (EAR_U08_COMMAND_RESPONSE_Structure.Contains(SegmentName))
            {
                List<string> str = new List<string>();
                while (EAR_U08_COMMAND_RESPONSE_Structure.Contains(SegmentName))
                {
                    // As in the MFN parser, StartOfStructure splits consecutive groups, and a
                    // split happens only once at least one line has been collected.
                    if (EAR_U08_COMMAND_RESPONSE_Structure.StartOfStructure(SegmentName) && str.Count > 0)//if we need a new loop
                    {
                        lscommandResponse.Add(new EAR_U08_COMMAND_RESPONSE_Structure(str.ToArray(), fieldSeperator, encodingChars));
                        str = new List<string>();
                    }//if
                    str.Add(segments[x++]);
                    if ((x) < segments.Length)
                    {
                        SegmentName = segments[x].Substring(0, 3);
                    }
                    else
                    {
                        SegmentName = ""; break;
                    }
                }
				// The final group is flushed here; str is never empty at this point.
				lscommandResponse.Add(new EAR_U08_COMMAND_RESPONSE_Structure(str.ToArray(), fieldSeperator, encodingChars));
            }
             
			// ROL is checked only after the command/response loop has stopped, so it is read only
			// when it is the next line at that point.
			if (SegmentName == "ROL")
            {
                this.roleDetail = new ROL_Segment(segments[x++], fieldSeperator, encodingChars);
                SegmentName = ((x) < segments.Length ? segments[x].Substring(0, 3) : "");
            }//if
            
			// The SFT and group arrays are assigned last, after UAC, EQU and ROL have already been
			// set during the walk.
			this.softwareSegment = lssoftwareSegment.ToArray();
            this.commandResponse = lscommandResponse.ToArray();
            
        }//


        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder fullMessageString = new StringBuilder();
            StringBuilder currentSegment = new StringBuilder();
            char delemiter = '\r';

			if (this.softwareSegment != null && this.softwareSegment.Count() != 0)
			{

				foreach (SFT_Segment item in this.softwareSegment)
				{
					currentSegment.Append(delemiter);
					currentSegment.Append(item.ToString(fieldSeperator, encodingChars));

				}//foreach

				//if anything on the Group, append
				fullMessageString.Append(currentSegment);
				currentSegment = new StringBuilder();

			}//if

			//if anything on the Group, append
			if (this.userAuthenticationCredential != null)
			{
				fullMessageString.Append(delemiter + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
			}//if

			//if anything on the Group, append
			if (this.equipmentDetail != null)
			{
				fullMessageString.Append(delemiter + this.equipmentDetail.ToString(fieldSeperator, encodingChars));
			}//if

			// Groups are written after EQU and before ROL, mirroring the order Parser reads them.
			if (this.commandResponse != null && this.commandResponse.Count() != 0)
			{

				foreach (EAR_U08_COMMAND_RESPONSE_Structure item in this.commandResponse)
				{
					currentSegment.Append(item.ToString(fieldSeperator, encodingChars));

				}//foreach

				//if anything on the Group, append
				fullMessageString.Append(currentSegment);
				currentSegment = new StringBuilder();

			}//if

			//if anything on the Group, append
			if (this.roleDetail != null)
			{
				// Written last, so the members come out in the same order Parser reads them.
				fullMessageString.Append(delemiter + this.roleDetail.ToString(fieldSeperator, encodingChars));
			}//if

			// return the fully built message.
			return fullMessageString.ToString();
		}

        /// <summary>
        /// Builds the same acknowledgment as the other types in this file, answering with AA and
        /// echoing the control id of the header being acknowledged.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message ackmsg = new ACK_Message();
            MSH_Segment oldHeader = new MSH_Segment(this.messageHeader.originalSegmentText);

            MSH_Segment newHeader = new MSH_Segment();
            MSA_Segment ackSegment = new MSA_Segment();


            newHeader.fieldSeparator = oldHeader.fieldSeparator;
            newHeader.encodingCharacters = oldHeader.encodingCharacters;
            newHeader.sendingApplication = oldHeader.receivingApplication;
            newHeader.receivingApplication = oldHeader.sendingApplication;
            newHeader.sendingFacility = oldHeader.receivingFacility;
            newHeader.receivingFacility = oldHeader.sendingFacility;
            newHeader.dateTimeOfMessage = new DTM_DataType(System.DateTime.Now.ToString("yyyyMMddHHmmss"));
            newHeader.messageType = oldHeader.messageType;
            newHeader.messageType.messageCode = new ID_DataType("ACK");
            newHeader.messageType.messageStructure = new ID_DataType("ACK");
            newHeader.messageType.originalDataTypeText = "";
            newHeader.messageControlId = oldHeader.messageControlId;
            newHeader.processingId = oldHeader.processingId;
            newHeader.versionId = new VID_DataType("2.7");

            ackSegment.acknowledgmentCode = new ID_DataType("AA");
            ackSegment.messageControlId = oldHeader.messageControlId;

            
            ackmsg.messageHeader = newHeader;
            ackmsg.messageAcknowledgment = ackSegment;

            return ackmsg;

        }	
	
	
	}
	 
}
