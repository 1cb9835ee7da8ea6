/*
 * Represents one HL7 RCL^I06 message as typed segment fields. It can be filled from raw segment
 * text, written back to text, or used to build a default acknowledgment. Both string constructors
 * pass segment lines to the inherited MessageParser. The Parser override walks those lines from
 * index 1 in one fixed order and fills the fields. MessageToString writes the fields back in that
 * same order. BuildACK reads the stored header's original text, so the header must be populated
 * first, as parsing does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using HL7.Segments;
using HL7.Structures;
using HL7.DataTypes;

namespace HL7.Messages
{
    /// <summary>
    /// HL7 2.7 Definition.
    /// </summary>
    public class RCL_I06_Message : Message
    {
        /// <summary>
        /// The array fields stay null until Parser runs or a setter assigns them. After a parse,
        /// every array field holds an array, empty when no matching segment was found. The
        /// single-segment fields stay null when their segment is absent.
        /// </summary>
        SFT_Segment[] _softwareSegment;						// Software Segment
        UAC_Segment _userAuthenticationCredential;			// User Authentication Credential
        MSA_Segment _messageAcknowledgment;					// Message Acknowledgment
        QRD_Segment _queryDefinition;						// Query Definition
        QRF_Segment _queryFilter;							// Query Filter
        PID_Segment _patientIdentification;					// Patient Identification
        DG1_Segment[] _diagnosis;							// Diagnosis
        DRG_Segment[] _diagnosisRelatedGroup;				// Diagnosis Related Group
        AL1_Segment[] _allergyInformation;					// Allergy Information
        NTE_Segment[] _notesAndComments;					// Notes and Comments
        DSP_Segment[] _displayData;							// Display Data
        DSC_Segment _continuationPointer;					// Continuation Pointer
        /// <summary>
        /// Each element wraps the segment lines of one provider group, as split off by Parser.
        /// </summary>
        RCL_I06_PROVIDER_Structure[] _provider;				// Sequence Repetition: ORC and related Sequence Repetition

        /// <summary>
        /// HL7 Software Segment.
        /// </summary>
        public SFT_Segment[] softwareSegment
        {
            get { return _softwareSegment; }
            set { _softwareSegment = value; }
        }

        /// <summary>
        /// HL7 User Authentication Credential.
        /// </summary>
        public UAC_Segment userAuthenticationCredential
        {
            get { return _userAuthenticationCredential; }
            set { _userAuthenticationCredential = value; }
        }

        /// <summary>
        /// HL7 Message Acknowledgment.
        /// </summary>
        public MSA_Segment messageAcknowledgment
        {
            get { return _messageAcknowledgment; }
            set { _messageAcknowledgment = value; }
        }

        /// <summary>
        /// HL7 Query Definition.
        /// </summary>
        public QRD_Segment queryDefinition
        {
            get { return _queryDefinition; }
            set { _queryDefinition = value; }
        }

        /// <summary>
        /// HL7 Query Filter.
        /// </summary>
        public QRF_Segment queryFilter
        {
            get { return _queryFilter; }
            set { _queryFilter = value; }
        }

        /// <summary>
        /// HL7 Patient Identification.
        /// </summary>
        public PID_Segment patientIdentification
        {
            get { return _patientIdentification; }
            set { _patientIdentification = value; }
        }

        /// <summary>
        /// HL7 Diagnosis.
        /// </summary>
        public DG1_Segment[] diagnosis
        {
            get { return _diagnosis; }
            set { _diagnosis = value; }
        }

        /// <summary>
        /// HL7 Diagnosis Related Group.
        /// </summary>
        public DRG_Segment[] diagnosisRelatedGroup
        {
            get { return _diagnosisRelatedGroup; }
            set { _diagnosisRelatedGroup = value; }
        }

        /// <summary>
        /// HL7 Allergy Information.
        /// </summary>
        public AL1_Segment[] allergyInformation
        {
            get { return _allergyInformation; }
            set { _allergyInformation = value; }
        }

        /// <summary>
        /// HL7 Notes and Comments.
        /// </summary>
        public NTE_Segment[] notesAndComments
        {
            get { return _notesAndComments; }
            set { _notesAndComments = value; }
        }

        /// <summary>
        /// HL7 Display Data.
        /// </summary>
        public DSP_Segment[] displayData
        {
            get { return _displayData; }
            set { _displayData = value; }
        }

        /// <summary>
        /// HL7 Continuation Pointer.
        /// </summary>
        public DSC_Segment continuationPointer
        {
            get { return _continuationPointer; }
            set { _continuationPointer = value; }
        }

        /// <summary>
        /// HL7 Provider.
        /// Sequence Repetition: ORC and related Sequence Repetition.
        /// </summary>
        public RCL_I06_PROVIDER_Structure[] provider
        {
            get { return _provider; }
            set { _provider = value; }
        }

        /// <summary>
        /// All fields start null here, and MessageToString skips null fields, so an unfilled
        /// message serializes to an empty string.
        /// </summary>
        public RCL_I06_Message() : base() { }

        /// <summary>
        /// Double-delimited string
        /// </summary>
        /// <param name="message">Double-delimited string that when split returns multiple strings</param>
        public RCL_I06_Message(string message)
        {
            // Splits on either '\r' or '\n', so segments separated by either character become
            // separate array entries before parsing.
            MessageParser(message.Split(new [] { '\r', '\n' }));
        }

        /// <summary>
        /// Array of strings. One string per segment.
        /// </summary>
        /// <param name="message">String[] of message segments where the index equals the segment sequence (0 based)</param>
        public RCL_I06_Message(string[] message)
        {
            // Parser starts reading at index 1, so index 0 is expected to hold the header segment
            // and is never read as a body segment.
            MessageParser(message);
        }

        /// <summary>
        /// Custom message parser
        /// </summary>
        /// <param name="segments">Array of segments (lines delimited by \r)</param>
        /// <param name="fieldSeperator">Character that denotes a field within a segment</param>
        /// <param name="encodingChars">Character array that encapsulates the various delimiters used to define additional segment fields, repeats, components and sub-components</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Set Starting Position
            int position = 1;
			
			// Peek at segment name at the current position to test characteristics
            string segment = position < segments.Length ? segments[position].Substring(0, 3) : "";

            // Create Collection Objects
            List<SFT_Segment> _SFT_SoftwareSegmentList = new List<SFT_Segment>();
            // These lists gather repeating segments in the order they appear. Lists that never
            // receive an item still become empty arrays at the end of Parser, rather than null.
            List<DG1_Segment> _DG1_Collection = new List<DG1_Segment>();
            List<DRG_Segment> _DRG_Collection = new List<DRG_Segment>();
            List<AL1_Segment> _AL1_Collection = new List<AL1_Segment>();
            List<NTE_Segment> _NTE_Collection = new List<NTE_Segment>();
            List<DSP_Segment> _DSP_Collection = new List<DSP_Segment>();
            List<RCL_I06_PROVIDER_Structure> _RCLI06PROVIDERList = new List<RCL_I06_PROVIDER_Structure>();
			
			// Parse through segments in order parsing segments that are supposed to be present then dropping into loops
			// to pick up any repeats of that segment type.
            while (segment == "SFT")
            {
                // The post-increment consumes the current line. The next line's first three
                // characters then become the new lookahead, or an empty string past the end. An
                // empty string matches no later test, so every remaining block is skipped.
                _SFT_SoftwareSegmentList.Add(new SFT_Segment(segments[position++], fieldSeperator, encodingChars));
                segment = position < segments.Length ? segments[position].Substring(0, 3) : "";
            }
            
            // Each block below is tried only once, in sequence, and position only moves forward. A
            // segment that appears earlier than its expected place is therefore never stored. For
            // example, a PID line before QRD stops the QRD and QRF tests from matching. Any line
            // left after the last matched block is not stored in any field.
            if (segment == "UAC")
            {
                userAuthenticationCredential = new UAC_Segment(segments[position++], fieldSeperator, encodingChars);
                segment = position < segments.Length ? segments[position].Substring(0, 3) : "";
            }
                
            if (segment == "MSA")
            {
                messageAcknowledgment = new MSA_Segment(segments[position++], fieldSeperator, encodingChars);
                segment = position < segments.Length ? segments[position].Substring(0, 3) : "";
            }
                
            if (segment == "QRD")
            {
                queryDefinition = new QRD_Segment(segments[position++], fieldSeperator, encodingChars);
                segment = position < segments.Length ? segments[position].Substring(0, 3) : "";
            }
                
            if (segment == "QRF")
            {
                queryFilter = new QRF_Segment(segments[position++], fieldSeperator, encodingChars);
                segment = position < segments.Length ? segments[position].Substring(0, 3) : "";
            }

            // Entered only when the lookahead belongs to the provider structure, which guarantees
            // at least one line is collected. This keeps the final add below from building a
            // structure from an empty group.
            if (RCL_I06_PROVIDER_Structure.Contains(segment))
            {
                List<string> structureGroup = new List<string>();
                // Lines are grouped by start markers. Suppose S starts a structure and T does not.
                // Then the sequence S, T, S, U produces two groups, [S, T] and [S, U]. The first S
                // does not flush, because the group is still empty.
                while (RCL_I06_PROVIDER_Structure.Contains(segment))
                {
                    // If start of new structure, move current values to Collection then clear values
                    if (RCL_I06_PROVIDER_Structure.StartOfStructure(segment) && structureGroup.Count > 0)
                    {
                        // Flushes the lines gathered so far as one finished structure. A fresh
                        // list is then started, so the next group shares no lines with this one.
                        _RCLI06PROVIDERList.Add(new RCL_I06_PROVIDER_Structure(structureGroup.ToArray(), fieldSeperator, encodingChars));
                        structureGroup = new List<string>();
                    }

                    // Add segment to the structure
                    structureGroup.Add(segments[position++]);

                    // Find next segment name or blank if last segment
                    if (position < segments.Length)
                        segment = segments[position].Substring(0, 3);
                    else
                    {
                        // Reaching the end clears the lookahead and leaves the loop. Every later
                        // test sees an empty string and falls through.
                        segment = "";
                        break;
                    }
                }

                // Add final occurence of the structure
                _RCLI06PROVIDERList.Add(new RCL_I06_PROVIDER_Structure(structureGroup.ToArray(), fieldSeperator, encodingChars));
            }
                
                
            // PID is looked for only after the provider groups. A PID line that sits before them
            // would have ended the earlier matching.
            if (segment == "PID")
            {
                patientIdentification = new PID_Segment(segments[position++], fieldSeperator, encodingChars);
                segment = position < segments.Length ? segments[position].Substring(0, 3) : "";
            }

			// Collect repeating segments
            while (segment == "DG1")
            {
            	// DG1, DRG, AL1, NTE and DSP are each collected as one contiguous run. Once a
            	// different segment name appears, that type is not collected again. A second run
            	// of the same type later in the message is left unparsed.
            	_DG1_Collection.Add(new DG1_Segment(segments[position++], fieldSeperator, encodingChars));
                segment = position < segments.Length ? segments[position].Substring(0, 3) : "";
            }

            while (segment == "DRG")
            {
            	_DRG_Collection.Add(new DRG_Segment(segments[position++], fieldSeperator, encodingChars));
                segment = position < segments.Length ? segments[position].Substring(0, 3) : "";
            }

            while (segment == "AL1")
            {
            	_AL1_Collection.Add(new AL1_Segment(segments[position++], fieldSeperator, encodingChars));
                segment = position < segments.Length ? segments[position].Substring(0, 3) : "";
            }

            while (segment == "NTE")
            {
            	_NTE_Collection.Add(new NTE_Segment(segments[position++], fieldSeperator, encodingChars));
                segment = position < segments.Length ? segments[position].Substring(0, 3) : "";
            }

            while (segment == "DSP")
            {
            	_DSP_Collection.Add(new DSP_Segment(segments[position++], fieldSeperator, encodingChars));
                segment = position < segments.Length ? segments[position].Substring(0, 3) : "";
            }

            // DSC is the last segment this parser recognizes.
            if (segment == "DSC")
            {
                continuationPointer = new DSC_Segment(segments[position++], fieldSeperator, encodingChars);
                segment = position < segments.Length ? segments[position].Substring(0, 3) : "";
            }
                
			// Convert collections to arrays
            softwareSegment = _SFT_SoftwareSegmentList.ToArray();
            diagnosis = _DG1_Collection.ToArray();
            diagnosisRelatedGroup = _DRG_Collection.ToArray();
            allergyInformation = _AL1_Collection.ToArray();
            notesAndComments = _NTE_Collection.ToArray();
            displayData = _DSP_Collection.ToArray();
            provider = _RCLI06PROVIDERList.ToArray();
        }

        /// <summary>
        /// Convert the RCL_I06_Message object to a string.
        /// </summary>
        /// <param name="fieldSeperator">Character that denotes a field within a segment</param>
        /// <param name="encodingChars">Character array that encapsulates the various delimiters used to define additional segment fields, repeats, components and sub-components</param>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            // sb accumulates the whole output. tempsb holds one repeating group at a time and is
            // replaced after each group, so no group's text carries into the next.
            StringBuilder sb = new StringBuilder();
            StringBuilder tempsb = new StringBuilder();

            // Every segment written below is prefixed with a carriage return rather than followed
            // by one. The result therefore starts with '\r' when any segment is present, and it
            // has no trailing separator.
            char hl7SegmentSeparator = '\r';

            // The order of these blocks matches the order Parser reads in. Text produced here
            // lists segments in the sequence Parser expects.
            if (softwareSegment != null && softwareSegment.Count() > 0)
            {
                foreach (SFT_Segment seg in softwareSegment)
                {
                    tempsb.Append(hl7SegmentSeparator);
                    tempsb.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(tempsb);
                tempsb = new StringBuilder();
            }
                
            if (userAuthenticationCredential != null)
                sb.Append(hl7SegmentSeparator + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
                
            if (messageAcknowledgment != null)
                sb.Append(hl7SegmentSeparator + messageAcknowledgment.ToString(fieldSeperator, encodingChars));
                
            if (queryDefinition != null)
                sb.Append(hl7SegmentSeparator + queryDefinition.ToString(fieldSeperator, encodingChars));
                
            if (queryFilter != null)
                sb.Append(hl7SegmentSeparator + queryFilter.ToString(fieldSeperator, encodingChars));
            
            // No separator is added before each provider structure here. Any break between
            // provider segments and the preceding text comes only from that structure's own
            // ToString.
            if (provider != null && provider.Count() > 0)
            {
                foreach (RCL_I06_PROVIDER_Structure seg in provider)
                {
                    tempsb.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(tempsb);
                tempsb = new StringBuilder();
            }
                
            if (patientIdentification != null)
                sb.Append(hl7SegmentSeparator + patientIdentification.ToString(fieldSeperator, encodingChars));
                
            // Count() is the LINQ extension on the array. The null check must come first, or
            // Count() would be called on null.
            if (diagnosis != null && diagnosis.Count() > 0)
            {
                foreach (DG1_Segment seg in diagnosis)
                {
                    tempsb.Append(hl7SegmentSeparator);
                    tempsb.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(tempsb);
                tempsb = new StringBuilder();
            }
                
            if (diagnosisRelatedGroup != null && diagnosisRelatedGroup.Count() > 0)
            {
                foreach (DRG_Segment seg in diagnosisRelatedGroup)
                {
                    tempsb.Append(hl7SegmentSeparator);
                    tempsb.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(tempsb);
                tempsb = new StringBuilder();
            }
                
            if (allergyInformation != null && allergyInformation.Count() > 0)
            {
                foreach (AL1_Segment seg in allergyInformation)
                {
                    tempsb.Append(hl7SegmentSeparator);
                    tempsb.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(tempsb);
                tempsb = new StringBuilder();
            }
                
            if (notesAndComments != null && notesAndComments.Count() > 0)
            {
                foreach (NTE_Segment seg in notesAndComments)
                {
                    tempsb.Append(hl7SegmentSeparator);
                    tempsb.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(tempsb);
                tempsb = new StringBuilder();
            }
                
            if (displayData != null && displayData.Count() > 0)
            {
                foreach (DSP_Segment seg in displayData)
                {
                    tempsb.Append(hl7SegmentSeparator);
                    tempsb.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(tempsb);
                tempsb = new StringBuilder();
            }
                
            // DSC goes last, matching its position in Parser.
            if (continuationPointer != null)
                sb.Append(hl7SegmentSeparator + continuationPointer.ToString(fieldSeperator, encodingChars));
            
            return sb.ToString();
        }

        /// <summary>
        /// Build default ACK for this message.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            // The acknowledgment contains only a header and an MSA segment. None of this message's
            // body segments are copied into it.
            ACK_Message returnMsg = new ACK_Message();

            // Reverse MSH data for return ACK
            MSH_Segment srcMsh = new MSH_Segment(messageHeader.originalSegmentText);
            MSH_Segment tgtMsh = new MSH_Segment();
            MSA_Segment msa = new MSA_Segment();
            
            tgtMsh.fieldSeparator = srcMsh.fieldSeparator;
            tgtMsh.encodingCharacters = srcMsh.encodingCharacters;
            // Sending and receiving application and facility are swapped, so the acknowledgment is
            // addressed back to the original sender.
            tgtMsh.sendingApplication = srcMsh.receivingApplication;
            tgtMsh.receivingApplication = srcMsh.sendingApplication;
            tgtMsh.sendingFacility = srcMsh.receivingFacility;
            tgtMsh.receivingFacility = srcMsh.sendingFacility;
            // Uses local time formatted as fourteen digits, year through second, with no time zone
            // offset.
            tgtMsh.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            // The source message type object is reused, and its code and structure are then
            // overwritten with ACK. Since srcMsh is local to this method, the change does not
            // reach this message's own header object through srcMsh.
            tgtMsh.messageType = srcMsh.messageType;
            tgtMsh.messageType.messageCode = new ID_DataType("ACK", false);
            tgtMsh.messageType.messageStructure = new ID_DataType("ACK", false);
            tgtMsh.messageType.originalDataTypeText = string.Empty;
            // The original control id is kept in both the header and the MSA segment. The receiver
            // can use the MSA copy to match this acknowledgment to the message it answers.
            tgtMsh.messageControlId = srcMsh.messageControlId;
            tgtMsh.processingId = srcMsh.processingId;
            // The version is fixed at 2.7, whatever version the incoming header declared.
            tgtMsh.versionId = new VID_DataType("2.7", false);

            // The code is always AA, the HL7 "application accept" code. Nothing in this method
            // inspects the message content before choosing it.
            msa.acknowledgmentCode = new ID_DataType("AA", false);
            msa.messageControlId = srcMsh.messageControlId;

            returnMsg.messageHeader = tgtMsh;
            // Only the header and MSA are set. Every other ACK field keeps whatever default the
            // ACK_Message constructor gives it.
            returnMsg.messageAcknowledgment = msa;

            return returnMsg;
        }
    }
}
