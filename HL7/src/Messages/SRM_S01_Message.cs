/*
 * Reads and writes an SRM^S01 message: an optional ARQ segment, an optional APR segment, repeating
 * NTE segments, then repeating PATIENT groups and repeating RESOURCES groups. The string
 * constructor splits the text into lines, which go to the base MessageParser. Parser walks the
 * lines once, in that fixed order, starting from index 1. For each group kind it collects
 * consecutive lines the group accepts and cuts a new group wherever the group type reports a
 * starting header. MessageToString writes everything back in the same order. BuildACK builds an
 * accepting ACK that mirrors this message's header.
 */
using HL7.Segments;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Messages
{
    public class SRM_S01_Message : Message
    {
        #region Variables

        /// <summary>
        /// Single fields hold segments read at most once, and arrays hold repeating segments and
        /// groups. After construction from text, the three arrays are never null but may be empty.
        /// </summary>
        private ARQ_Segment _appointmentRequestInformation;
        private APR_Segment _appointmentPreferences;
        private NTE_Segment[] _notesAndCommentsForTheArq;
        private HL7.Structures.SRM_S01_PATIENT_Structure[] _patient;
        private HL7.Structures.SRM_S01_RESOURCES_Structure[] _resources111;
        #endregion

        #region Properties

        public ARQ_Segment appointmentRequestInformation
        {
            get { return _appointmentRequestInformation; }
            set { _appointmentRequestInformation = value; }
        }

        public APR_Segment appointmentPreferences
        {
            get { return _appointmentPreferences; }
            set { _appointmentPreferences = value; }
        }

        public NTE_Segment[] notesAndCommentsForTheArq
        {
            get { return _notesAndCommentsForTheArq; }
            set { _notesAndCommentsForTheArq = value; }
        }

        public HL7.Structures.SRM_S01_PATIENT_Structure[] patient
        {
            get { return _patient; }
            set { _patient = value; }
        }

        public HL7.Structures.SRM_S01_RESOURCES_Structure[] resources111
        {
            get { return _resources111; }
            set { _resources111 = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes an empty SRM_S01_Message object.
        /// </summary>
        public SRM_S01_Message() : base() { }

        /// <summary>
        /// Creates a new SRM_S01_Message using a carriage return delimited string.
        /// </summary>
        /// <param name="message">the carriage return delimited message</param>
        public SRM_S01_Message(string message) : this(message.Split(new char[] { '\r', '\n' })) { }

        /// <summary>
        /// Creates a new SRM_S01_Message using an array of strings.
        /// </summary>
        /// <param name="message">the array of strings</param>
        public SRM_S01_Message(string[] message) : base()
        {
            // Exceptions raised while parsing a line, such as Substring on a line under three
            // characters, come out of this constructor.
            MessageParser(message);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Parses a string into its constituant fields and components.
        /// </summary>
        /// <param name="segments">the array of strings representing class segments.</param>
        /// <param name="fieldSeperator">the character used to seperate fields in the HL7 message</param>
        /// <param name="encodingChars">the array of characters used to seperate components in the HL7 message</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Index 0 holds the MSH header, which the base class handles, so the body starts at 1.
            // Each line read needs at least three characters for Substring.
            int segmentNo = 1;
            // header is the current line's first three characters, or "" after the last line. ""
            // fails every test below and ends parsing.
            string header = segmentNo < segments.Length ? segments[segmentNo].Substring(0, 3) : "";


            List<NTE_Segment> tempNotesAndCommentsForTheArq = new List<NTE_Segment>();
            List<HL7.Structures.SRM_S01_PATIENT_Structure> tempPatient = new List<HL7.Structures.SRM_S01_PATIENT_Structure>();
            List<HL7.Structures.SRM_S01_RESOURCES_Structure> tempResources111 = new List<HL7.Structures.SRM_S01_RESOURCES_Structure>();


            // ARQ and APR are read at most once each and only in this order. A header that does
            // not match the next expected step stops parsing, and the remaining lines are ignored.
            if (header == "ARQ")
            {
                this.appointmentRequestInformation = new ARQ_Segment(segments[segmentNo++], fieldSeperator, encodingChars);
                header = segmentNo < segments.Length ? segments[segmentNo].Substring(0, 3) : "";
            }
            if (header == "APR")
            {
                this.appointmentPreferences = new APR_Segment(segments[segmentNo++], fieldSeperator, encodingChars);
                header = segmentNo < segments.Length ? segments[segmentNo].Substring(0, 3) : "";
            }
            // Every consecutive NTE line is read here. An NTE line found after the PATIENT or
            // RESOURCES groups is not reached.
            while (header == "NTE")
            {
                tempNotesAndCommentsForTheArq.Add(new NTE_Segment(segments[segmentNo++], fieldSeperator, encodingChars));
                header = segmentNo < segments.Length ? segments[segmentNo].Substring(0, 3) : "";
            }

            // PATIENT lines are gathered into groups. The static Contains decides which headers
            // belong to the group, and StartOfStructure decides where a new group begins.
            if (HL7.Structures.SRM_S01_PATIENT_Structure.Contains(header))
            {
                List<string> tempStringArray = new List<string>();
                while (HL7.Structures.SRM_S01_PATIENT_Structure.Contains(header))
                {
                    // A starting header closes the group collected so far, but only if that group
                    // already has lines. For example, with lines A B A B, where A starts a group:
                    // the first A finds an empty list and is added. B is added. The second A
                    // closes [A,B] and begins a new list. B is added, and the end of input leads
                    // to the final add after the loop, giving two groups.
                    if (HL7.Structures.SRM_S01_PATIENT_Structure.StartOfStructure(header) && tempStringArray.Count > 0)
                    {
                        tempPatient.Add(new HL7.Structures.SRM_S01_PATIENT_Structure(tempStringArray.ToArray(), fieldSeperator, encodingChars));
                        tempStringArray = new List<string>();
                    }

                    // The first line taken is always added, even if it is not a starting header.
                    // It therefore opens the first group whatever its type.
                    tempStringArray.Add(segments[segmentNo++]);
                    // At the end of input, header is set to "" and the loop breaks so nothing past
                    // the last line is read. The RESOURCES test below then fails.
                    if (segmentNo < segments.Length)
                    {
                        header = segments[segmentNo].Substring(0, 3);
                    }
                    else
                    {
                        header = "";
                        break;
                    }
                }
                // This final add always runs once, because the block is entered only when at least
                // one line matched. It stores the last group, which no following starting header
                // closed.
                tempPatient.Add(new HL7.Structures.SRM_S01_PATIENT_Structure(tempStringArray.ToArray(), fieldSeperator, encodingChars));
            }
            // RESOURCES groups are cut the same way as PATIENT groups. They are read only after
            // all PATIENT lines, so a PATIENT line that follows them stops parsing.
            if (HL7.Structures.SRM_S01_RESOURCES_Structure.Contains(header))
            {
                List<string> tempStringArray = new List<string>();
                while (HL7.Structures.SRM_S01_RESOURCES_Structure.Contains(header))
                {
                    if (HL7.Structures.SRM_S01_RESOURCES_Structure.StartOfStructure(header) && tempStringArray.Count > 0)
                    {
                        tempResources111.Add(new HL7.Structures.SRM_S01_RESOURCES_Structure(tempStringArray.ToArray(), fieldSeperator, encodingChars));
                        tempStringArray = new List<string>();
                    }

                    tempStringArray.Add(segments[segmentNo++]);
                    if (segmentNo < segments.Length)
                    {
                        header = segments[segmentNo].Substring(0, 3);
                    }
                    else
                    {
                        header = "";
                        break;
                    }
                }
                tempResources111.Add(new HL7.Structures.SRM_S01_RESOURCES_Structure(tempStringArray.ToArray(), fieldSeperator, encodingChars));
            }

            // The lists are converted even when empty, so these properties end up as zero-length
            // arrays, not null.
            this.notesAndCommentsForTheArq = tempNotesAndCommentsForTheArq.ToArray();
            this.patient = tempPatient.ToArray();
            this.resources111 = tempResources111.ToArray();

            return;
        }

        /// <summary>
        /// Reconstructs the string represented by the HL7Object.
        /// </summary>
        /// <returns>the string representing the object</returns>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            string returnString = "";
            StringBuilder sb = new StringBuilder();
            StringBuilder sb1 = new StringBuilder();
            char segDelimiter = '\r';

            // Single segments and each NTE are written with a leading '\r'. Null and empty arrays
            // write nothing.
            if (this.appointmentRequestInformation != null)
            {
                sb.Append(segDelimiter + this.appointmentRequestInformation.ToString(fieldSeperator, encodingChars));
            }

            if (this.appointmentPreferences != null)
            {
                sb.Append(segDelimiter + this.appointmentPreferences.ToString(fieldSeperator, encodingChars));
            }

            if (this.notesAndCommentsForTheArq != null && this.notesAndCommentsForTheArq.Count() != 0)
            {
                foreach (NTE_Segment item in this.notesAndCommentsForTheArq)
                {
                    sb1.Append(segDelimiter);
                    sb1.Append(item.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sb1);
                sb1 = new StringBuilder();
            }

            // Group output is appended with no delimiter added here. Each group's ToString
            // supplies its own text, and groups are written in array order.
            if (this.patient != null && this.patient.Count() != 0)
            {
                foreach (HL7.Structures.SRM_S01_PATIENT_Structure item in this.patient)
                {
                    sb1.Append(item.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sb1);
                sb1 = new StringBuilder();
            }

            if (this.resources111 != null && this.resources111.Count() != 0)
            {
                foreach (HL7.Structures.SRM_S01_RESOURCES_Structure item in this.resources111)
                {
                    sb1.Append(item.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(sb1);
                sb1 = new StringBuilder();
            }

            returnString = sb.ToString();
            return returnString;
        }

        /// <summary>
        /// Builds an ACK message response for the message.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message ack = new ACK_Message();
            // Parsing the original header text again gives a separate object, so the messageType
            // edits below leave this.messageHeader as it was.
            MSH_Segment orgMSH = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment responseMSH = new MSH_Segment();
            MSA_Segment msa = new MSA_Segment();

            responseMSH.fieldSeparator = orgMSH.fieldSeparator;
            responseMSH.encodingCharacters = orgMSH.encodingCharacters;
            // Application and facility are swapped between sender and receiver, so the reply is
            // addressed back to where this message came from.
            responseMSH.sendingApplication = orgMSH.receivingApplication;
            responseMSH.receivingApplication = orgMSH.sendingApplication;
            responseMSH.sendingFacility = orgMSH.receivingFacility;
            responseMSH.receivingFacility = orgMSH.sendingFacility;
            responseMSH.dateTimeOfMessage = new DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            // The copied messageType gets "ACK" as both code and structure, and its original text
            // is blanked. The timestamp above is local time in 14 digits, year to second.
            responseMSH.messageType = orgMSH.messageType;
            responseMSH.messageType.messageCode = new DataTypes.ID_DataType("ACK", false);
            responseMSH.messageType.messageStructure = new DataTypes.ID_DataType("ACK", false);
            responseMSH.messageType.originalDataTypeText = "";
            // The original control ID is copied into both the reply header and the MSA segment.
            // The version is always "2.7".
            responseMSH.messageControlId = orgMSH.messageControlId;
            responseMSH.processingId = orgMSH.processingId;
            responseMSH.versionId = new DataTypes.VID_DataType("2.7", false);
            // The code is always "AA". The reply reports acceptance without checking anything that
            // was parsed.
            msa.acknowledgmentCode = new DataTypes.ID_DataType("AA", false);
            msa.messageControlId = orgMSH.messageControlId;
            ack.messageHeader = responseMSH;
            ack.messageAcknowledgment = msa;

            return ack;
        }

        #endregion
    }
}
