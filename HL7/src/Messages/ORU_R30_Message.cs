/*
 * Models an observation-result message whose body holds software entries, a credential, patient
 * identity and demographics, patient participation, patient-observation and visit groups, an order
 * and observation request with notes and participation, and timing and observation groups. The
 * constructors pass raw segments to the inherited MessageParser, which runs the Parser override
 * here. Parser walks the segments once in that fixed order, reading single segments, runs of one
 * type, and multi-segment groups that the structure classes recognise through Contains and
 * StartOfStructure. MessageToString writes the filled properties back in the same order, and
 * BuildACK builds an accept reply from the stored header text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.Messages;
using HL7.Structures;

namespace HL7.Messages
{
    /// <summary>
    /// Single segments and the visit group stay null when absent; Parser always sets every
    /// repeating property, to an empty array if nothing matched.
    /// </summary>
    public class ORU_R30_Message : Message
    { 

        public SFT_Segment [] softwareSegment { get; set; }
        public UAC_Segment userAuthenticationCredential { get; set; }
        public PID_Segment patientIdentification { get; set; }
        public PD1_Segment additionalDemographics { get; set; }
        /// <summary>
        /// PRT is read at two points: PRT right after PID and PD1 lands here, while PRT after OBR
        /// and its notes lands in participationForObservation, so a PRT's field depends only on
        /// where it sits.
        /// </summary>
        public PRT_Segment [] participationForPatient { get; set; }
        public ORC_Segment commonOrderInformation { get; set; }
        public OBR_Segment observationRequest { get; set; }
        public NTE_Segment [] notesOrCommentsForOrderResult { get; set; }
        public PRT_Segment [] participationForObservation { get; set; }
        /// <summary>
        /// Each group property holds structures built from consecutive segments that the group's
        /// own Contains accepts.
        /// </summary>
        public ORU_R30_PATIENT_OBSERVATION_Structure [] patientObservation { get; set; }
        public ORU_R30_VISIT_Structure visit { get; set; }
        public ORU_R30_TIMING_QTY_Structure [] timingQty { get; set; }
        public ORU_R30_OBSERVATION_Structure [] observation { get; set; }

        public ORU_R30_Message()
        {
        }

        /// <summary>
        /// Splits on both CR and LF, so a CRLF-terminated message yields empty strings between
        /// segments, which MessageParser drops before Substring(0, 3) in Parser.
        /// </summary>
        public ORU_R30_Message(string message)
        {
            this.MessageParser(message.Split(new char[] { '\r', '\n' }));
        }

        public ORU_R30_Message(string[] message)
        {
            // The array is used as given, one segment per entry, with the header first.
            MessageParser(message);
        }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Index 0 is taken to be the MSH header, which is handled by the base class, so
            // parsing starts at 1. A message with only a header gets an empty type here because
            // index 1 does not exist.
            int loc = 1;
            // Substring(0, 3) needs every inspected segment to have at least three characters;
            // once loc passes the end the type becomes empty and no later check matches.
            string segmentType = loc < segments.Length ? segments[loc].Substring(0, 3) : "";
            //  create arrays that may be filled from multiple (repeatable) blocks.  
            //    these array blocks may not be in order, so we'll need to gather the
            //    segments in the right order as we go
            List<SFT_Segment> softwareList = new List<SFT_Segment>();
            // Repeats and groups collect in lists and are turned into arrays only after the last
            // step.
            List<PRT_Segment> participationForPatientList = new List<PRT_Segment>();
            List<NTE_Segment> notesOrCommentsForOrderResultList = new List<NTE_Segment>();
            List<PRT_Segment> participationForObservationList = new List<PRT_Segment>();
            List<ORU_R30_PATIENT_OBSERVATION_Structure> patientObservationList = new List<ORU_R30_PATIENT_OBSERVATION_Structure>();
            List<ORU_R30_TIMING_QTY_Structure> timingQtyList = new List<ORU_R30_TIMING_QTY_Structure>();
            List<ORU_R30_OBSERVATION_Structure> observationList = new List<ORU_R30_OBSERVATION_Structure>();

            {
                // The steps run in a fixed order and never go back, so a type that shows up after
                // its step has passed is left unread, along with everything after it.
                while (segmentType == "SFT")
                {
                    softwareList.Add((new SFT_Segment(segments[loc++], fieldSeperator, encodingChars)));
                    segmentType = (loc < segments.Length) ? segments[loc].Substring(0, 3) : "";
                }
            }

            // At most one of each single segment is read; a repeat of it fails the next step's
            // check.
            if (segmentType == "UAC")
            {
                userAuthenticationCredential = new UAC_Segment(segments[loc++], fieldSeperator, encodingChars);
                segmentType = (loc < segments.Length) ? segments[loc].Substring(0, 3) : "";
            }

            if (segmentType == "PID")
            {
                patientIdentification = new PID_Segment(segments[loc++], fieldSeperator, encodingChars);
                segmentType = (loc < segments.Length) ? segments[loc].Substring(0, 3) : "";
            }

            if (segmentType == "PD1")
            {
                additionalDemographics = new PD1_Segment(segments[loc++], fieldSeperator, encodingChars);
                segmentType = (loc < segments.Length) ? segments[loc].Substring(0, 3) : "";
            }

            {
                // Only PRT directly following PID, PD1 or UAC is read here; this loop consumes the
                // whole run before groups are tried.
                while (segmentType == "PRT")
                {
                    participationForPatientList.Add((new PRT_Segment(segments[loc++], fieldSeperator, encodingChars)));
                    segmentType = (loc < segments.Length) ? segments[loc].Substring(0, 3) : "";
                }
            }


            {
                // Contains tells whether a type belongs to the group and StartOfStructure whether
                // it opens a new instance. The first segment is taken even if it is not a start
                // type, and each later start type closes the current instance. Example, with A a
                // start type and B a member: A B A B C gives two instances, [A, B] and [A, B], and
                // stops at C.
                if (ORU_R30_PATIENT_OBSERVATION_Structure.Contains(segmentType))
                {
                    List<string> currentGroup = new List<string>();
                    while (ORU_R30_PATIENT_OBSERVATION_Structure.Contains(segmentType))
                    {
                        // Count > 0 stops a start segment at the very beginning from closing an
                        // empty instance.
                        if (ORU_R30_PATIENT_OBSERVATION_Structure.StartOfStructure(segmentType) && currentGroup.Count > 0)
                        {
                            patientObservationList.Add(new ORU_R30_PATIENT_OBSERVATION_Structure(currentGroup.ToArray(), fieldSeperator, encodingChars));
                            currentGroup = new List<string>();
                        }
                        currentGroup.Add(segments[loc++]);
                        // At the end of input the type is set empty and the loop left, but the
                        // collected group is still closed after the loop.
                        if (loc < segments.Length)
                            segmentType = segments[loc].Substring(0, 3);
                        else
                        {
                            segmentType = "";
                            break;
                        }
                    }
                    // Closes the last instance; the outer Contains check guarantees at least one
                    // segment was added, so no empty structure is built.
                    patientObservationList.Add(new ORU_R30_PATIENT_OBSERVATION_Structure(currentGroup.ToArray(), fieldSeperator, encodingChars));
                }
            }

            {
                // The visit group has no start check, so every consecutive member segment goes
                // into one structure and at most one visit is built.
                if (ORU_R30_VISIT_Structure.Contains(segmentType))
                {
                    List<string> currentGroup = new List<string>();
                    while (ORU_R30_VISIT_Structure.Contains(segmentType))
                    {
                        currentGroup.Add(segments[loc++]);
                        if (loc < segments.Length)
                            segmentType = segments[loc].Substring(0, 3);
                        else
                        {
                            segmentType = "";
                            break;
                        }
                    }
                    // Built once from all collected segments; visit stays null if the group was
                    // absent.
                    visit = new ORU_R30_VISIT_Structure(currentGroup.ToArray(), fieldSeperator, encodingChars);
                }
            }

            // ORC and OBR follow the groups; either may be missing without stopping the steps
            // after it.
            if (segmentType == "ORC")
            {
                commonOrderInformation = new ORC_Segment(segments[loc++], fieldSeperator, encodingChars);
                segmentType = (loc < segments.Length) ? segments[loc].Substring(0, 3) : "";
            }

            if (segmentType == "OBR")
            {
                observationRequest = new OBR_Segment(segments[loc++], fieldSeperator, encodingChars);
                segmentType = (loc < segments.Length) ? segments[loc].Substring(0, 3) : "";
            }

            {
                // Notes are read only here, after OBR, so NTE elsewhere in the message is not
                // collected.
                while (segmentType == "NTE")
                {
                    notesOrCommentsForOrderResultList.Add((new NTE_Segment(segments[loc++], fieldSeperator, encodingChars)));
                    segmentType = (loc < segments.Length) ? segments[loc].Substring(0, 3) : "";
                }
            }

            {
                // The second PRT run; PRT before the groups has already been consumed by the first
                // loop.
                while (segmentType == "PRT")
                {
                    participationForObservationList.Add((new PRT_Segment(segments[loc++], fieldSeperator, encodingChars)));
                    segmentType = (loc < segments.Length) ? segments[loc].Substring(0, 3) : "";
                }
            }


            {
                // Same grouping as patientObservation: each start type after the first segment
                // closes the current instance.
                if (ORU_R30_TIMING_QTY_Structure.Contains(segmentType))
                {
                    List<string> currentGroup = new List<string>();
                    while (ORU_R30_TIMING_QTY_Structure.Contains(segmentType))
                    {
                        if (ORU_R30_TIMING_QTY_Structure.StartOfStructure(segmentType) && currentGroup.Count > 0)
                        {
                            timingQtyList.Add(new ORU_R30_TIMING_QTY_Structure(currentGroup.ToArray(), fieldSeperator, encodingChars));
                            currentGroup = new List<string>();
                        }
                        currentGroup.Add(segments[loc++]);
                        if (loc < segments.Length)
                            segmentType = segments[loc].Substring(0, 3);
                        else
                        {
                            segmentType = "";
                            break;
                        }
                    }
                    timingQtyList.Add(new ORU_R30_TIMING_QTY_Structure(currentGroup.ToArray(), fieldSeperator, encodingChars));
                }
            }

            {
                // Last step; any segment left after this group, whatever its type, is not parsed.
                if (ORU_R30_OBSERVATION_Structure.Contains(segmentType))
                {
                    List<string> currentGroup = new List<string>();
                    while (ORU_R30_OBSERVATION_Structure.Contains(segmentType))
                    {
                        if (ORU_R30_OBSERVATION_Structure.StartOfStructure(segmentType) && currentGroup.Count > 0)
                        {
                            observationList.Add(new ORU_R30_OBSERVATION_Structure(currentGroup.ToArray(), fieldSeperator, encodingChars));
                            currentGroup = new List<string>();
                        }
                        currentGroup.Add(segments[loc++]);
                        if (loc < segments.Length)
                            segmentType = segments[loc].Substring(0, 3);
                        else
                        {
                            segmentType = "";
                            break;
                        }
                    }
                    observationList.Add(new ORU_R30_OBSERVATION_Structure(currentGroup.ToArray(), fieldSeperator, encodingChars));
                }
            }

            {
                // Arrays are assigned even when empty, so after a parse these properties are
                // non-null.
                this.softwareSegment = softwareList.ToArray();
                this.participationForPatient = participationForPatientList.ToArray();
                this.notesOrCommentsForOrderResult = notesOrCommentsForOrderResultList.ToArray();
                this.participationForObservation = participationForObservationList.ToArray();
                this.patientObservation = patientObservationList.ToArray();
                this.timingQty = timingQtyList.ToArray();
                this.observation = observationList.ToArray();
            }
        }

        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            // Each single segment and each repeated segment is written with a leading CR and none
            // after it.
            StringBuilder message = new StringBuilder();
            StringBuilder cachedMessage = new StringBuilder();
            char lineTerminator = '\r';

            // We need to check the FIRST Segment so that it has its lineTerminator
            if (this.softwareSegment != null && this.softwareSegment.Count() != 0)
            {
                foreach (SFT_Segment cur_segment in this.softwareSegment)
                {
                    cachedMessage.Append(lineTerminator);
                    cachedMessage.Append(cur_segment.ToString(fieldSeperator, encodingChars));
                }
                message.Append(cachedMessage);
                cachedMessage = new StringBuilder();
            }

            if (this.userAuthenticationCredential != null)
            {
                message.Append(lineTerminator + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            }

            if (this.patientIdentification != null)
            {
                message.Append(lineTerminator + this.patientIdentification.ToString(fieldSeperator, encodingChars));
            }

            if (this.additionalDemographics != null)
            {
                message.Append(lineTerminator + this.additionalDemographics.ToString(fieldSeperator, encodingChars));
            }

            if (this.participationForPatient != null && this.participationForPatient.Count() != 0)
            {
                foreach (PRT_Segment cur_segment in this.participationForPatient)
                {
                    cachedMessage.Append(lineTerminator);
                    cachedMessage.Append(cur_segment.ToString(fieldSeperator, encodingChars));
                }
                message.Append(cachedMessage);
                cachedMessage = new StringBuilder();
            }

            // Structures are appended without a terminator here, unlike single segments, so any CR
            // before or between their segments has to come from the structure's ToString.
            if (this.patientObservation != null && this.patientObservation.Count() != 0)
            {
                foreach (ORU_R30_PATIENT_OBSERVATION_Structure cur_structure in this.patientObservation)
                {
                    cachedMessage.Append(cur_structure.ToString(fieldSeperator, encodingChars));
                }
                message.Append(cachedMessage);
                cachedMessage = new StringBuilder();
            }

            // At most one visit is written, matching the single structure Parser builds.
            if (this.visit != null)
            {
                message.Append(this.visit.ToString(fieldSeperator, encodingChars));
            }
            // Output follows Parser's read order, with ORC and OBR after the visit and before the
            // notes.
            if (this.commonOrderInformation != null)
            {
                message.Append(lineTerminator + this.commonOrderInformation.ToString(fieldSeperator, encodingChars));
            }
            if (this.observationRequest != null)
            {
                message.Append(lineTerminator + this.observationRequest.ToString(fieldSeperator, encodingChars));
            }

            if (this.notesOrCommentsForOrderResult != null && this.notesOrCommentsForOrderResult.Count() != 0)
            {
                foreach (NTE_Segment cur_segment in this.notesOrCommentsForOrderResult)
                {
                    cachedMessage.Append(lineTerminator);
                    cachedMessage.Append(cur_segment.ToString(fieldSeperator, encodingChars));
                }
                message.Append(cachedMessage);
                cachedMessage = new StringBuilder();
            }

            if (this.participationForObservation != null && this.participationForObservation.Count() != 0)
            {
                foreach (PRT_Segment cur_segment in this.participationForObservation)
                {
                    cachedMessage.Append(lineTerminator);
                    cachedMessage.Append(cur_segment.ToString(fieldSeperator, encodingChars));
                }
                message.Append(cachedMessage);
                cachedMessage = new StringBuilder();
            }

            // Timing and observation groups close the output, in the order Parser reads them.
            if (this.timingQty != null && this.timingQty.Count() != 0)
            {
                foreach (ORU_R30_TIMING_QTY_Structure cur_structure in this.timingQty)
                {
                    cachedMessage.Append(cur_structure.ToString(fieldSeperator, encodingChars));
                }
                message.Append(cachedMessage);
                cachedMessage = new StringBuilder();
            }

            if (this.observation != null && this.observation.Count() != 0)
            {
                foreach (ORU_R30_OBSERVATION_Structure cur_structure in this.observation)
                {
                    cachedMessage.Append(cur_structure.ToString(fieldSeperator, encodingChars));
                }
                message.Append(cachedMessage);
                cachedMessage = new StringBuilder();
            }

            // The result starts with CR when any field is written and ends without one; the header
            // is not part of it.
            return message.ToString();
        }

        protected override ACK_Message BuildACK()
        {
            // Builds the reply from a fresh parse of the received header's stored text, so
            // messageHeader must be set before the call.
            ACK_Message message = new ACK_Message();
            MSH_Segment message_MSH = new MSH_Segment(this.messageHeader.originalSegmentText);      // store the original segment so we may decode easier
            MSH_Segment curMsg_MSH = new MSH_Segment();
            MSA_Segment curMsg_MSA = new MSA_Segment();

            curMsg_MSH.fieldSeparator = message_MSH.fieldSeparator;
            curMsg_MSH.encodingCharacters = message_MSH.encodingCharacters;
            // Sending and receiving application and facility trade places, addressing the reply to
            // the original sender.
            curMsg_MSH.sendingApplication = message_MSH.receivingApplication;
            curMsg_MSH.receivingApplication = message_MSH.sendingApplication;
            curMsg_MSH.sendingFacility = message_MSH.receivingFacility;
            curMsg_MSH.receivingFacility = message_MSH.sendingFacility;
            // Local time when the reply is built, formatted year through seconds without
            // separators.
            curMsg_MSH.dateTimeOfMessage = new HL7.DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            curMsg_MSH.messageType = message_MSH.messageType;
            // The reparsed header's messageType object is edited in place: code and structure
            // become ACK and its source text is cleared.
            curMsg_MSH.messageType.messageCode = new HL7.DataTypes.ID_DataType("ACK", false);
            curMsg_MSH.messageType.messageStructure = new HL7.DataTypes.ID_DataType("ACK", false);
            curMsg_MSH.messageType.originalDataTypeText = "";
            // The same control id goes into MSH and MSA, tying the reply to the message it
            // acknowledges.
            curMsg_MSH.messageControlId = message_MSH.messageControlId;
            curMsg_MSH.processingId = message_MSH.processingId;
            // Fixed at 2.7 regardless of the incoming version.
            curMsg_MSH.versionId = new HL7.DataTypes.VID_DataType("2.7", false);

            // AA marks application accept; no path here produces an error or reject code.
            curMsg_MSA.acknowledgmentCode = new HL7.DataTypes.ID_DataType("AA", false);
            curMsg_MSA.messageControlId = message_MSH.messageControlId;

            message.messageHeader = curMsg_MSH;
            message.messageAcknowledgment = curMsg_MSA;

            return message;
        }
    }
}
