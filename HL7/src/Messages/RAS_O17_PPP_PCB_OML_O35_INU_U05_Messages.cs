/*
 * Four HL7 message classes that each turn a list of segment lines into typed fields and back into
 * text, and build an accept reply. Each constructor that takes text passes the lines to the
 * inherited MessageParser, which in turn invokes the Parser override here. Parser walks the lines
 * once, left to right, matching each three-character segment id against the order in its Structure
 * comment. It fills single segments, arrays of repeating segments, or group structures that parse
 * their own lines. MessageToString writes the same fields back in that same order. BuildACK
 * derives an ACK_Message from the stored MSH header.
 */
using System;
using System.Collections.Generic;
using System.Text;
using HL7.Segments;
using System.Linq;
using HL7.Structures;

//HL7 Implementation
namespace HL7.Messages
{
    /// <summary>
    /// RAS_O17 Message Object
    /// </summary>
    public class RAS_O17_Message : Message
    {
        /// <summary>
        /// Repeating SFT segments. After Parser runs this is an empty array when there were none,
        /// and null only on an instance built with the parameterless constructor; MessageToString
        /// skips both cases alike.
        /// </summary>
        public SFT_Segment[] software {get; set;}
        /// <summary>
        /// Message Segment UAC.
        /// </summary>
        public UAC_Segment userAuthenticationCredential { get; set; }
        /// <summary>
        /// Repeating NTE segments read after the optional UAC, with the same empty-versus-null rule
        /// as software.
        /// </summary>
        public NTE_Segment[] notesAndCommentsForHeader { get; set; }
        /// <summary>
        /// Left null when no line after the NTE run belongs to the patient group.
        /// </summary>
        public RAS_O17_PATIENT_Structure patient1 { get; set; }

        /// <summary>
        /// Instantiates a new HL7 - RAS_O17 Message Object.
        /// </summary>
        public RAS_O17_Message()
        {
        }
        /// <summary>
        /// Instantiates a new HL7 - RAS_O17 object and parses the string.
        /// </summary>
        /// <param name="message">Valid HL7 Message String</param>
        public RAS_O17_Message(string message)
        {
            // Splits on each CR and each LF separately, so every resulting piece is treated as one
            // segment line.
            MessageParser(message.Split(new char[] { '\r', '\n' }));
        }

        /// <summary>
        /// Instantiates a new HL7 - RAS_O17 object and parses the string.
        /// </summary>
        /// <param name="message">Valid HL7 Message String broken by line</param>
        public RAS_O17_Message(string[] message)
        {
            // The lines are used exactly as given, with no further splitting.
            MessageParser(message);
        }
        
        /// <summary>
        /// Structure: [ { SFT } ] [ UAC ] [ { NTE } ] [ PATIENT ]
        /// </summary>
        /// <param name="segments">split message lines</param>
        /// <param name="fieldSeperator">field separator character</param>
        /// <param name="encodingChars">encoding characters</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
			// Reading starts at index 1, so the first line is never read by this method. segment
			// always holds the id of the line at index, or "" once index is past the end; ""
			// matches no test, so every loop and check below stops at the end of input.
			int index = 1;
			String segment = index < segments.Length ? segments[index].Substring(0, 3) : "";
			List<SFT_Segment> tempsoftware = new List<SFT_Segment>();
			List<NTE_Segment> tempnotesAndCommentsForHeader = new List<NTE_Segment>();

			// Each loop or check consumes a line only if its id matches, then looks ahead one
			// line. A line whose id does not fit the next expected position ends parsing: that
			// line and all later ones are left unread, and no error is raised.
			while (segment == "SFT")
			{
				tempsoftware.Add(new SFT_Segment(segments[index++], fieldSeperator, encodingChars));
				segment = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			};
        	if (segment == "UAC")
        	{
        	    userAuthenticationCredential = new UAC_Segment(segments[index++], fieldSeperator, encodingChars);
        	    segment = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
        	}

			// NTE is only read after SFT and the optional UAC have been passed, so a note placed
			// before them stops parsing.
			while (segment == "NTE")
			{
								tempnotesAndCommentsForHeader.Add(new NTE_Segment(segments[index++], fieldSeperator, encodingChars));
				segment = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			};

			// Contains decides whether an id belongs to the patient group. Every consecutive
			// member line goes into one list, which is handed whole to a single structure instance
			// that parses it.
			if (RAS_O17_PATIENT_Structure.Contains(segment)) {
				List<String> lines = new List<string>();
				while (RAS_O17_PATIENT_Structure.Contains(segment))
				{
					lines.Add(segments[index++]);
					// At the last line the loop breaks with segment set to "", so the code after
					// the group sees the end of input.
					if (index < segments.Length) segment = segments[index].Substring(0, 3);
					else { segment = ""; break; }
				}
				patient1 = new RAS_O17_PATIENT_Structure(lines.ToArray(), fieldSeperator, encodingChars);
			}

			// The lists become arrays only at the end, which is why these properties are empty
			// arrays rather than null when nothing matched.
			software = tempsoftware.ToArray();
			notesAndCommentsForHeader = tempnotesAndCommentsForHeader.ToArray();
        }

        /// <summary>
        /// Converts the HL7 Message to string.
        /// </summary>
        /// <param name="fieldSeperator">field separator character</param>
        /// <param name="encodingChars">encoding characters</param>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
			// Every segment written here is preceded by '\r', so the result starts with '\r' and
			// has none at its end. tempBuilder gathers one repeating block and is replaced
			// afterwards, so the next block starts empty.
			StringBuilder builder = new StringBuilder();
			StringBuilder tempBuilder = new StringBuilder();
			Char msg_line_break = '\r';
			if (software != null && software.Count() != 0)
			{
				foreach (SFT_Segment seg in software)
				{
				    tempBuilder.Append(msg_line_break);
				    tempBuilder.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				builder.Append(tempBuilder);
				tempBuilder = new StringBuilder();
			}
        	// A single segment is written as '\r' plus its own text, the same shape as each
        	// repeating item.
        	if (userAuthenticationCredential != null)
        	    builder.Append(msg_line_break + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
			if (notesAndCommentsForHeader != null && notesAndCommentsForHeader.Count() != 0)
			{
				foreach (NTE_Segment seg in notesAndCommentsForHeader)
				{
				    tempBuilder.Append(msg_line_break);
				    tempBuilder.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				builder.Append(tempBuilder);
				tempBuilder = new StringBuilder();
			}
			// No '\r' is added here before the patient group's text; the group's own ToString
			// output is appended as is.
			if (patient1 != null)
			    builder.Append(patient1.ToString(fieldSeperator, encodingChars));

			return builder.ToString();
        }
	    /// <summary>
	    /// Build the acknowledgment message for this messages.
	    /// </summary>
	    protected override ACK_Message BuildACK()
		{
			// The ACK header is built field by field from a header freshly parsed out of
			// originalSegmentText. Because of this, the edits to messageType below change that
			// parsed copy, not this.messageHeader.
			ACK_Message ack = new ACK_Message();

			MSH_Segment temp = new MSH_Segment(this.messageHeader.originalSegmentText);
			MSH_Segment msh = new MSH_Segment();
			MSA_Segment msa = new MSA_Segment();

			msh.fieldSeparator = temp.fieldSeparator;
			msh.encodingCharacters = temp.encodingCharacters;
			// Sender and receiver application and facility are swapped, so the reply is addressed
			// back to the originator.
			msh.sendingApplication = temp.receivingApplication;
			msh.receivingApplication = temp.sendingApplication;
			msh.sendingFacility = temp.receivingFacility;
			msh.receivingFacility = temp.sendingFacility;
			// Local time at the moment of building, formatted as 14 digits from year down to
			// seconds.
			msh.dateTimeOfMessage = new DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
			// The parsed messageType object is reused, with code and structure both overwritten to
			// ACK and its original text emptied.
			msh.messageType = temp.messageType;
			msh.messageType.messageCode = new DataTypes.ID_DataType("ACK");
			msh.messageType.messageStructure = new DataTypes.ID_DataType("ACK");
			msh.messageType.originalDataTypeText = "";
			// The incoming control id is copied into both MSH and MSA, which lets the sender match
			// this reply to its message.
			msh.messageControlId = temp.messageControlId;
			msh.processingId = temp.processingId;
			// The version is fixed at 2.7 whatever the incoming header carried.
			msh.versionId = new DataTypes.VID_DataType("2.7");

			// The code is always AA; this method inspects none of the parsed segments before
			// accepting.
			msa.acknowledgmentCode = new DataTypes.ID_DataType("AA");
			msa.messageControlId = temp.messageControlId;

			ack.messageHeader = msh;
			ack.messageAcknowledgment = msa;
			return ack;
		}
    }

    /// <summary>
    /// PPP_PCB Message Object
    /// </summary>
    public class PPP_PCB_Message : Message
    {
        /// <summary>
        /// Repeating SFT segments; an empty array after parsing when none were present.
        /// </summary>
        public SFT_Segment[] software {get; set;}
        /// <summary>
        /// Message Segment UAC.
        /// </summary>
        public UAC_Segment userAuthenticationCredential { get; set; }
        /// <summary>
        /// Segment PID : Must not be <b>null</b>.
        /// </summary>
        public PID_Segment patientIdentification { get; set; }
        /// <summary>
        /// A single optional group; null when no line after PID belongs to it.
        /// </summary>
        public PPP_PCB_PATIENT_VISIT_Structure patientVisit { get; set; }
        /// <summary>
        /// Repeating pathway groups, one array element per group; an empty array after parsing when
        /// none matched.
        /// </summary>
        public PPP_PCB_PATHWAY_Structure[] pathway1 { get; set; }

        /// <summary>
        /// Instantiates a new HL7 - PPP_PCB Message Object.
        /// </summary>
        public PPP_PCB_Message()
        {
        }
        /// <summary>
        /// Instantiates a new HL7 - PPP_PCB object and parses the string.
        /// </summary>
        /// <param name="message">Valid HL7 Message String</param>
        public PPP_PCB_Message(string message)
        {
            // CR and LF are each separators, as in the other string constructors.
            MessageParser(message.Split(new char[] { '\r', '\n' }));
        }

        /// <summary>
        /// Instantiates a new HL7 - PPP_PCB object and parses the string.
        /// </summary>
        /// <param name="message">Valid HL7 Message String broken by line</param>
        public PPP_PCB_Message(string[] message)
        {
            MessageParser(message);
        }
        
        /// <summary>
        /// Structure: [ { SFT } ] [ UAC ] PID [ PATIENT_VISIT ] [ { PATHWAY } ]
        /// </summary>
        /// <param name="segments">split message lines</param>
        /// <param name="fieldSeperator">field separator character</param>
        /// <param name="encodingChars">encoding characters</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
			// Same lookahead scheme as RAS_O17_Message: index 1 onward, "" past the end, and
			// parsing stops at the first out-of-order id.
			int index = 1;
			String segment = index < segments.Length ? segments[index].Substring(0, 3) : "";
			List<SFT_Segment> tempsoftware = new List<SFT_Segment>();
			List<PPP_PCB_PATHWAY_Structure> temppathway1 = new List<PPP_PCB_PATHWAY_Structure>();

			while (segment == "SFT")
			{
				tempsoftware.Add(new SFT_Segment(segments[index++], fieldSeperator, encodingChars));
				segment = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			};
        	if (segment == "UAC")
        	{
        	    userAuthenticationCredential = new UAC_Segment(segments[index++], fieldSeperator, encodingChars);
        	    segment = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
        	}

        	// PID is only read if it comes right after SFT and the optional UAC. If it is absent,
        	// patientIdentification stays null and no error is raised, so its Must-not-be-null
        	// rule is not checked here.
        	if (segment == "PID")
        	{
        	    patientIdentification = new PID_Segment(segments[index++], fieldSeperator, encodingChars);
        	    segment = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
        	}

			// All consecutive lines that the visit group recognises form one structure instance.
			if (PPP_PCB_PATIENT_VISIT_Structure.Contains(segment)) {
				List<String> lines = new List<string>();
				while (PPP_PCB_PATIENT_VISIT_Structure.Contains(segment))
				{
					lines.Add(segments[index++]);
					if (index < segments.Length) segment = segments[index].Substring(0, 3);
					else { segment = ""; break; }
				}
				patientVisit = new PPP_PCB_PATIENT_VISIT_Structure(lines.ToArray(), fieldSeperator, encodingChars);
			}

			// Unlike the visit group, pathway lines are cut into several instances.
			if (PPP_PCB_PATHWAY_Structure.Contains(segment)) {
				List<String> lines = new List<string>();
				while (PPP_PCB_PATHWAY_Structure.Contains(segment))
				{
					// A new group is closed off whenever StartOfStructure reports a starting id
					// and lines already holds something. For example, ids A B A C, with A a start
					// id, give two instances: [A B] and [A C]. The check on lines.Count keeps the
					// very first start id from producing an empty group.
					if (PPP_PCB_PATHWAY_Structure.StartOfStructure(segment) && lines.Count > 0) {
						temppathway1.Add(new PPP_PCB_PATHWAY_Structure(lines.ToArray(), fieldSeperator, encodingChars));
						lines = new List<string>();
					}
					lines.Add(segments[index++]);
					if (index < segments.Length) segment = segments[index].Substring(0, 3);
					else { segment = ""; break; }
				}
				// The last group is never closed inside the loop, so it is added here; this call
				// is reached at least once whenever the group was entered.
				temppathway1.Add(new PPP_PCB_PATHWAY_Structure(lines.ToArray(), fieldSeperator, encodingChars));
			}

			software = tempsoftware.ToArray();
			pathway1 = temppathway1.ToArray();
        }

        /// <summary>
        /// Converts the HL7 Message to string.
        /// </summary>
        /// <param name="fieldSeperator">field separator character</param>
        /// <param name="encodingChars">encoding characters</param>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
			StringBuilder builder = new StringBuilder();
			StringBuilder tempBuilder = new StringBuilder();
			Char msg_line_break = '\r';
			if (software != null && software.Count() != 0)
			{
				foreach (SFT_Segment seg in software)
				{
				    tempBuilder.Append(msg_line_break);
				    tempBuilder.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				builder.Append(tempBuilder);
				tempBuilder = new StringBuilder();
			}
        	if (userAuthenticationCredential != null)
        	    builder.Append(msg_line_break + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
        	// PID is written only when set, so a message parsed without one serialises without it.
        	if (patientIdentification != null)
        	    builder.Append(msg_line_break + patientIdentification.ToString(fieldSeperator, encodingChars));
			// As with the patient group above, no '\r' is written here before the visit text.
			if (patientVisit != null)
			    builder.Append(patientVisit.ToString(fieldSeperator, encodingChars));
			// Pathway groups are appended back to back with no '\r' added between them here.
			if (pathway1 != null && pathway1.Count() != 0)
			{
				foreach (PPP_PCB_PATHWAY_Structure seg in pathway1)
				{
				    tempBuilder.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				builder.Append(tempBuilder);
				tempBuilder = new StringBuilder();
			}

			return builder.ToString();
        }
	    /// <summary>
	    /// Build the acknowledgment message for this messages.
	    /// </summary>
	    protected override ACK_Message BuildACK()
		{
			// Same reply construction as in RAS_O17_Message: a fresh MSH copy with swapped
			// parties, ACK type, a time stamp, and the control id echoed into MSA.
			ACK_Message ack = new ACK_Message();

			MSH_Segment temp = new MSH_Segment(this.messageHeader.originalSegmentText);
			MSH_Segment msh = new MSH_Segment();
			MSA_Segment msa = new MSA_Segment();

			msh.fieldSeparator = temp.fieldSeparator;
			msh.encodingCharacters = temp.encodingCharacters;
			msh.sendingApplication = temp.receivingApplication;
			msh.receivingApplication = temp.sendingApplication;
			msh.sendingFacility = temp.receivingFacility;
			msh.receivingFacility = temp.sendingFacility;
			// Time stamp from the local clock in yyyyMMddHHmmss form.
			msh.dateTimeOfMessage = new DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
			msh.messageType = temp.messageType;
			// Both message code and structure become ACK, replacing the incoming PPP type.
			msh.messageType.messageCode = new DataTypes.ID_DataType("ACK");
			msh.messageType.messageStructure = new DataTypes.ID_DataType("ACK");
			msh.messageType.originalDataTypeText = "";
			msh.messageControlId = temp.messageControlId;
			msh.processingId = temp.processingId;
			msh.versionId = new DataTypes.VID_DataType("2.7");

			// Always AA, regardless of which optional groups were found.
			msa.acknowledgmentCode = new DataTypes.ID_DataType("AA");
			msa.messageControlId = temp.messageControlId;

			ack.messageHeader = msh;
			ack.messageAcknowledgment = msa;
			return ack;
		}
    }

    /// <summary>
    /// OML_O35 Message Object
    /// </summary>
    public class OML_O35_Message : Message
    {
        /// <summary>
        /// Repeating SFT segments; after parsing, an empty array when none were present.
        /// </summary>
        public SFT_Segment[] software {get; set;}
        /// <summary>
        /// Message Segment UAC.
        /// </summary>
        public UAC_Segment userAuthenticationCredential { get; set; }
        /// <summary>
        /// Header notes read after the optional UAC; an empty array after parsing when absent.
        /// </summary>
        public NTE_Segment[] notesAndCommentsForHeader { get; set; }
        /// <summary>
        /// Null when no line after the notes belongs to the patient group.
        /// </summary>
        public OML_O35_PATIENT_Structure patient1 { get; set; }

        /// <summary>
        /// Instantiates a new HL7 - OML_O35 Message Object.
        /// </summary>
        public OML_O35_Message()
        {
        }
        /// <summary>
        /// Instantiates a new HL7 - OML_O35 object and parses the string.
        /// </summary>
        /// <param name="message">Valid HL7 Message String</param>
        public OML_O35_Message(string message)
        {
            // Each CR and each LF ends a segment line.
            MessageParser(message.Split(new char[] { '\r', '\n' }));
        }

        /// <summary>
        /// Instantiates a new HL7 - OML_O35 object and parses the string.
        /// </summary>
        /// <param name="message">Valid HL7 Message String broken by line</param>
        public OML_O35_Message(string[] message)
        {
            MessageParser(message);
        }
        
        /// <summary>
        /// Structure: [ { SFT } ] [ UAC ] [ { NTE } ] [ PATIENT ]
        /// </summary>
        /// <param name="segments">split message lines</param>
        /// <param name="fieldSeperator">field separator character</param>
        /// <param name="encodingChars">encoding characters</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
			// Starts reading at index 1 and keeps a one-line lookahead id, as in the other Parser
			// methods.
			int index = 1;
			String segment = index < segments.Length ? segments[index].Substring(0, 3) : "";
			List<SFT_Segment> tempsoftware = new List<SFT_Segment>();
			List<NTE_Segment> tempnotesAndCommentsForHeader = new List<NTE_Segment>();

			while (segment == "SFT")
			{
				tempsoftware.Add(new SFT_Segment(segments[index++], fieldSeperator, encodingChars));
				segment = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			};
        	if (segment == "UAC")
        	{
        	    userAuthenticationCredential = new UAC_Segment(segments[index++], fieldSeperator, encodingChars);
        	    segment = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
        	}

			// NTE lines are read only while they follow immediately; any other id moves on to the
			// patient check.
			while (segment == "NTE")
			{
								tempnotesAndCommentsForHeader.Add(new NTE_Segment(segments[index++], fieldSeperator, encodingChars));
				segment = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			};

			// One patient structure takes every consecutive line its Contains accepts; a second
			// run later in the message is not read.
			if (OML_O35_PATIENT_Structure.Contains(segment)) {
				List<String> lines = new List<string>();
				while (OML_O35_PATIENT_Structure.Contains(segment))
				{
					lines.Add(segments[index++]);
					if (index < segments.Length) segment = segments[index].Substring(0, 3);
					else { segment = ""; break; }
				}
				patient1 = new OML_O35_PATIENT_Structure(lines.ToArray(), fieldSeperator, encodingChars);
			}

			// Converting only at the end guarantees non-null arrays after any call to Parser.
			software = tempsoftware.ToArray();
			notesAndCommentsForHeader = tempnotesAndCommentsForHeader.ToArray();
        }

        /// <summary>
        /// Converts the HL7 Message to string.
        /// </summary>
        /// <param name="fieldSeperator">field separator character</param>
        /// <param name="encodingChars">encoding characters</param>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
			// Output order matches the parse order, so text produced here can be read back by
			// Parser.
			StringBuilder builder = new StringBuilder();
			StringBuilder tempBuilder = new StringBuilder();
			Char msg_line_break = '\r';
			if (software != null && software.Count() != 0)
			{
				foreach (SFT_Segment seg in software)
				{
				    tempBuilder.Append(msg_line_break);
				    tempBuilder.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				builder.Append(tempBuilder);
				tempBuilder = new StringBuilder();
			}
        	if (userAuthenticationCredential != null)
        	    builder.Append(msg_line_break + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
			if (notesAndCommentsForHeader != null && notesAndCommentsForHeader.Count() != 0)
			{
				foreach (NTE_Segment seg in notesAndCommentsForHeader)
				{
				    tempBuilder.Append(msg_line_break);
				    tempBuilder.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				builder.Append(tempBuilder);
				tempBuilder = new StringBuilder();
			}
			// The patient group's text follows directly, with no '\r' added here.
			if (patient1 != null)
			    builder.Append(patient1.ToString(fieldSeperator, encodingChars));

			return builder.ToString();
        }
	    /// <summary>
	    /// Build the acknowledgment message for this messages.
	    /// </summary>
	    protected override ACK_Message BuildACK()
		{
			// Builds the accept reply the same way as the classes above, from a re-parsed copy of
			// the stored header.
			ACK_Message ack = new ACK_Message();

			MSH_Segment temp = new MSH_Segment(this.messageHeader.originalSegmentText);
			MSH_Segment msh = new MSH_Segment();
			MSA_Segment msa = new MSA_Segment();

			msh.fieldSeparator = temp.fieldSeparator;
			msh.encodingCharacters = temp.encodingCharacters;
			msh.sendingApplication = temp.receivingApplication;
			msh.receivingApplication = temp.sendingApplication;
			msh.sendingFacility = temp.receivingFacility;
			msh.receivingFacility = temp.sendingFacility;
			msh.dateTimeOfMessage = new DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
			// messageType comes from the re-parsed copy, so rewriting it to ACK below leaves the
			// stored header unchanged.
			msh.messageType = temp.messageType;
			msh.messageType.messageCode = new DataTypes.ID_DataType("ACK");
			msh.messageType.messageStructure = new DataTypes.ID_DataType("ACK");
			msh.messageType.originalDataTypeText = "";
			msh.messageControlId = temp.messageControlId;
			msh.processingId = temp.processingId;
			msh.versionId = new DataTypes.VID_DataType("2.7");

			// The acknowledgment code is always AA.
			msa.acknowledgmentCode = new DataTypes.ID_DataType("AA");
			msa.messageControlId = temp.messageControlId;

			ack.messageHeader = msh;
			ack.messageAcknowledgment = msa;
			return ack;
		}
    }

    /// <summary>
    /// INU_U05 Message Object
    /// </summary>
    public class INU_U05_Message : Message
    {
        /// <summary>
        /// Repeating SFT segments under a different property name from the other classes; an empty
        /// array after parsing when none are present.
        /// </summary>
        public SFT_Segment[] softwareSegment {get; set;}
        /// <summary>
        /// Message Segment UAC.
        /// </summary>
        public UAC_Segment userAuthenticationCredential { get; set; }
        /// <summary>
        /// Segment EQU : Must not be <b>null</b>.
        /// </summary>
        public EQU_Segment equipmentDetail { get; set; }
        /// <summary>
        /// Repeating INV segments between EQU and ROL; an empty array after parsing when none are
        /// present.
        /// </summary>
        public INV_Segment[] inventoryDetail { get; set; }
        /// <summary>
        /// Segment ROL : Must not be <b>null</b>.
        /// </summary>
        public ROL_Segment roleDetail { get; set; }

        /// <summary>
        /// Instantiates a new HL7 - INU_U05 Message Object.
        /// </summary>
        public INU_U05_Message()
        {
        }
        /// <summary>
        /// Instantiates a new HL7 - INU_U05 object and parses the string.
        /// </summary>
        /// <param name="message">Valid HL7 Message String</param>
        public INU_U05_Message(string message)
        {
            // Splits on CR and on LF, one segment per piece.
            MessageParser(message.Split(new char[] { '\r', '\n' }));
        }

        /// <summary>
        /// Instantiates a new HL7 - INU_U05 object and parses the string.
        /// </summary>
        /// <param name="message">Valid HL7 Message String broken by line</param>
        public INU_U05_Message(string[] message)
        {
            MessageParser(message);
        }
        
        /// <summary>
        /// Structure: [ { SFT } ] [ UAC ] EQU [ { INV } ] ROL
        /// </summary>
        /// <param name="segments">split message lines</param>
        /// <param name="fieldSeperator">field separator character</param>
        /// <param name="encodingChars">encoding characters</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
			// Same one-line lookahead as the other parsers. Example trace, with ids after the
			// first line of SFT EQU ROL INV: SFT and EQU are consumed, the INV loop sees ROL and
			// does nothing, ROL is consumed, and the final INV is left unread.
			int index = 1;
			String segment = index < segments.Length ? segments[index].Substring(0, 3) : "";
			List<SFT_Segment> tempsoftwareSegment = new List<SFT_Segment>();
			List<INV_Segment> tempinventoryDetail = new List<INV_Segment>();

			while (segment == "SFT")
			{
				tempsoftwareSegment.Add(new SFT_Segment(segments[index++], fieldSeperator, encodingChars));
				segment = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			};
        	if (segment == "UAC")
        	{
        	    userAuthenticationCredential = new UAC_Segment(segments[index++], fieldSeperator, encodingChars);
        	    segment = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
        	}

        	// EQU and ROL are documented as required but are only read if present in their place;
        	// otherwise they stay null without any error.
        	if (segment == "EQU")
        	{
        	    equipmentDetail = new EQU_Segment(segments[index++], fieldSeperator, encodingChars);
        	    segment = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
        	}

			// INV lines are taken only directly after EQU or, if EQU is missing, directly after
			// UAC or SFT.
			while (segment == "INV")
			{
								tempinventoryDetail.Add(new INV_Segment(segments[index++], fieldSeperator, encodingChars));
				segment = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
			};

        	// ROL is the last position; any lines after it are never read.
        	if (segment == "ROL")
        	{
        	    roleDetail = new ROL_Segment(segments[index++], fieldSeperator, encodingChars);
        	    segment = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
        	}

			// Arrays are built only after every step, so they are non-null even when no SFT or INV
			// matched.
			softwareSegment = tempsoftwareSegment.ToArray();
			inventoryDetail = tempinventoryDetail.ToArray();
        }

        /// <summary>
        /// Converts the HL7 Message to string.
        /// </summary>
        /// <param name="fieldSeperator">field separator character</param>
        /// <param name="encodingChars">encoding characters</param>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
			// Every segment here, single or repeating, gets a leading '\r', since this message has
			// no group structures.
			StringBuilder builder = new StringBuilder();
			StringBuilder tempBuilder = new StringBuilder();
			Char msg_line_break = '\r';
			if (softwareSegment != null && softwareSegment.Count() != 0)
			{
				foreach (SFT_Segment seg in softwareSegment)
				{
				    tempBuilder.Append(msg_line_break);
				    tempBuilder.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				builder.Append(tempBuilder);
				tempBuilder = new StringBuilder();
			}
        	if (userAuthenticationCredential != null)
        	    builder.Append(msg_line_break + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
        	// Null single segments are skipped, so a message missing EQU or ROL serialises without
        	// them.
        	if (equipmentDetail != null)
        	    builder.Append(msg_line_break + equipmentDetail.ToString(fieldSeperator, encodingChars));
			if (inventoryDetail != null && inventoryDetail.Count() != 0)
			{
				foreach (INV_Segment seg in inventoryDetail)
				{
				    tempBuilder.Append(msg_line_break);
				    tempBuilder.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				builder.Append(tempBuilder);
				tempBuilder = new StringBuilder();
			}
        	if (roleDetail != null)
        	    builder.Append(msg_line_break + roleDetail.ToString(fieldSeperator, encodingChars));

			return builder.ToString();
        }
	    /// <summary>
	    /// Build the acknowledgment message for this messages.
	    /// </summary>
	    protected override ACK_Message BuildACK()
		{
			// Reply built as in the other classes, with sender and receiver swapped and the
			// control id echoed.
			ACK_Message ack = new ACK_Message();

			MSH_Segment temp = new MSH_Segment(this.messageHeader.originalSegmentText);
			MSH_Segment msh = new MSH_Segment();
			MSA_Segment msa = new MSA_Segment();

			msh.fieldSeparator = temp.fieldSeparator;
			msh.encodingCharacters = temp.encodingCharacters;
			msh.sendingApplication = temp.receivingApplication;
			msh.receivingApplication = temp.sendingApplication;
			msh.sendingFacility = temp.receivingFacility;
			msh.receivingFacility = temp.sendingFacility;
			msh.dateTimeOfMessage = new DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
			msh.messageType = temp.messageType;
			msh.messageType.messageCode = new DataTypes.ID_DataType("ACK");
			msh.messageType.messageStructure = new DataTypes.ID_DataType("ACK");
			msh.messageType.originalDataTypeText = "";
			msh.messageControlId = temp.messageControlId;
			msh.processingId = temp.processingId;
			// The version is always 2.7, independent of the incoming header.
			msh.versionId = new DataTypes.VID_DataType("2.7");

			// Always AA; the presence of EQU or ROL is not checked before accepting.
			msa.acknowledgmentCode = new DataTypes.ID_DataType("AA");
			msa.messageControlId = temp.messageControlId;

			ack.messageHeader = msh;
			ack.messageAcknowledgment = msa;
			return ack;
		}
    }
}
