/*
 * Holds one HL7 ADT A03 message as typed segment properties and converts it in both directions.
 * The constructors pass raw segment lines to the base MessageParser. The Parser override walks
 * those lines once with a single index, matching each three-character segment name against a fixed
 * sequence of slots. It fills arrays for repeating segments and for the PROCEDURE and INSURANCE
 * groupings. MessageToString writes the same slots back in the same order, each prefixed with a
 * carriage return, and BuildACK builds an acceptance acknowledgement from the stored header text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using HL7.Segments;
using HL7.DataTypes;
using HL7.Structures;

namespace HL7.Messages
{
    /// <summary>
    /// All properties are public with setters, so a message can also be built by assigning them
    /// after the parameterless constructor and then serialized.
    /// </summary>
    public class ADT_A03_Message : Message
    {
        /// <summary>
        /// Parser sets each array property to an empty array when no matching segment appears.
        /// Single-segment properties stay null when their segment is absent. MessageToString skips
        /// both null slots and empty arrays.
        /// </summary>
        public SFT_Segment[] softwareSegment { get; set; }
        public UAC_Segment userAuthenticationCredential { get; set; }
        public EVN_Segment eventType { get; set; }
        public PID_Segment patientIdentification { get; set; }
        public PD1_Segment additionalDemographics { get; set; }
        public ARV_Segment[] accessRestrictions { get; set; }
        public ROL_Segment[] role { get; set; }
        public NK1_Segment[] nextOfKinAssociatedParties { get; set; }
        public PV1_Segment patientVisit { get; set; }
        public PV2_Segment patientVisitAdditionalInfo { get; set; }
        /// <summary>
        /// This second ARV list takes only ARV lines read at the position after PV1 and PV2; ARV
        /// lines before that position go to accessRestrictions. role1 splits ROL lines from role in
        /// the same way.
        /// </summary>
        public ARV_Segment[] accessRestrictions1 { get; set; }
        public ROL_Segment[] role1 { get; set; }
        public DB1_Segment[] disabilityInformation { get; set; }
        public AL1_Segment[] allergyInformation { get; set; }
        public DG1_Segment[] diagnosisInformation { get; set; }
        public DRG_Segment diagnosisRelatedGroup { get; set; }
        public OBX_Segment[] observationResult { get; set; }
        public GT1_Segment[] guarantor { get; set; }
        public ACC_Segment accidentInformation { get; set; }
        public PDA_Segment patientDeathAndAutopsy { get; set; }
        /// <summary>
        /// Each element holds one PROCEDURE grouping built from a run of consecutive lines. The
        /// insurance property below does the same for the INSURANCE grouping.
        /// </summary>
        public ADT_A03_PROCEDURE_Structure[] procedure { get; set; }
        public ADT_A03_INSURANCE_Structure[] insurance { get; set; }

        /// <summary>
        /// Leaves every property null; MessageToString returns an empty string for such a message
        /// because it skips null slots.
        /// </summary>
        public ADT_A03_Message()
            : base() { }

        public ADT_A03_Message(string message)
            : base()
        {
            // Splitting on both '\r' and '\n' turns a "\r\n" pair into an empty entry, which
            // MessageParser drops before the three-character Substring in Parser.
            MessageParser(message.Split('\r', '\n'));
        }

        /// <summary>
        /// Each array entry must already be exactly one segment line, because no splitting is done
        /// on this path.
        /// </summary>
        public ADT_A03_Message(string[] message)
            : base()
        {
            MessageParser(message);
        }

        /// <summary>
        /// Reads the slots with one forward index and a one-name lookahead. segmentName holds the
        /// first three characters of segments[segmentIndex], or the empty string once the index
        /// passes the end, which no check below matches. A check consumes lines only when the
        /// lookahead matches its slot. A line whose name fits no remaining slot therefore ends
        /// consumption, and that line and every later line are left unread without an error.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // The index starts at 1, so this method never reads entry 0.
            int segmentIndex = 1;
            // Every segment line must be at least three characters long, or Substring throws.
            string segmentName = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";

            // Optional SFT segment
            List<SFT_Segment> softwareSegment = new List<SFT_Segment>();

            // Optional ARV segment                    
            List<ARV_Segment> accessRestrictions = new List<ARV_Segment>();

            // Optional ROL segment                    
            List<ROL_Segment> role = new List<ROL_Segment>();

            // Optional NK1 segment                    
            List<NK1_Segment> nextOfKinAssociatedParties = new List<NK1_Segment>();

            // Optional ARV segment                    
            List<ARV_Segment> accessRestrictions1 = new List<ARV_Segment>();

            // Optional ROL segment                    
            List<ROL_Segment> role1 = new List<ROL_Segment>();

            // Optional DB1 segment                    
            List<DB1_Segment> disabilityInformation = new List<DB1_Segment>();

            // Optional AL1 segment                    
            List<AL1_Segment> allergyInformation = new List<AL1_Segment>();

            // Optional DG1 segment                    
            List<DG1_Segment> diagnosisInformation = new List<DG1_Segment>();

            // Optional PROCEDURE grouping                    
            List<ADT_A03_PROCEDURE_Structure> procedure = new List<ADT_A03_PROCEDURE_Structure>();

            // Optional OBX segment                    
            List<OBX_Segment> observationResult = new List<OBX_Segment>();

            // Optional GT1 segment                    
            List<GT1_Segment> guarantor = new List<GT1_Segment>();

            // Optional INSURANCE grouping                    
            List<ADT_A03_INSURANCE_Structure> insurance = new List<ADT_A03_INSURANCE_Structure>();

            // Optional SFT segment
            while (segmentName == "SFT")
            {
                // The post-increment stores the current line and advances the index, and then the
                // lookahead is refreshed. The loop stops at the first name that is not SFT, so
                // three consecutive SFT lines give a three-element list.
                softwareSegment.Add(new SFT_Segment(segments[segmentIndex++], fieldSeperator, encodingChars));
                segmentName = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            }
            // Expected UAC segment                    
            if (segmentName == "UAC")
            {
                // This is a single-occurrence slot, so only one UAC line is taken. A second
                // consecutive UAC line matches no later check, and parsing stops there.
                userAuthenticationCredential = new UAC_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
                segmentName = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            }

            // Expected EVN segment                    
            if (segmentName == "EVN")
            {
                eventType = new EVN_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
                segmentName = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            }

            // Expected PID segment                    
            if (segmentName == "PID")
            {
                // A missing PID is simply left null; nothing here rejects a message that lacks a
                // segment marked as expected.
                patientIdentification = new PID_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
                segmentName = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            }

            // Expected PD1 segment                    
            if (segmentName == "PD1")
            {
                additionalDemographics = new PD1_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
                segmentName = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            }

            // Optional ARV segment                    
            while (segmentName == "ARV")
            {
                // ARV lines seen here, before the PV1 position, go to the first list. For example,
                // ARV, ROL, ARV with no PV1 or PV2 puts the first ARV in accessRestrictions, the
                // ROL in role and the second ARV in accessRestrictions1.
                accessRestrictions.Add(new ARV_Segment(segments[segmentIndex++], fieldSeperator, encodingChars));
                segmentName = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            }

            // Optional ROL segment                    
            while (segmentName == "ROL")
            {
                role.Add(new ROL_Segment(segments[segmentIndex++], fieldSeperator, encodingChars));
                segmentName = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            }

            // Optional NK1 segment                    
            while (segmentName == "NK1")
            {
                nextOfKinAssociatedParties.Add(new NK1_Segment(segments[segmentIndex++], fieldSeperator, encodingChars));
                segmentName = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            }

            // Expected PV1 segment                    
            if (segmentName == "PV1")
            {
                // PV1 separates the two ARV/ROL runs. If PV1 and PV2 are both absent, a later ARV
                // or ROL still falls into the second lists, as in the example above.
                patientVisit = new PV1_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
                segmentName = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            }

            // Optional PV2 segment                    
            if (segmentName == "PV2")
            {
                patientVisitAdditionalInfo = new PV2_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
                segmentName = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            }

            // Optional ARV segment                    
            while (segmentName == "ARV")
            {
                accessRestrictions1.Add(new ARV_Segment(segments[segmentIndex++], fieldSeperator, encodingChars));
                segmentName = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            }

            // Optional ROL segment                    
            while (segmentName == "ROL")
            {
                role1.Add(new ROL_Segment(segments[segmentIndex++], fieldSeperator, encodingChars));
                segmentName = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            }

            // Optional DB1 segment                    
            while (segmentName == "DB1")
            {
                disabilityInformation.Add(new DB1_Segment(segments[segmentIndex++], fieldSeperator, encodingChars));
                segmentName = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            }

            // Optional AL1 segment                    
            while (segmentName == "AL1")
            {
                allergyInformation.Add(new AL1_Segment(segments[segmentIndex++], fieldSeperator, encodingChars));
                segmentName = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            }

            // Optional DG1 segment                    
            while (segmentName == "DG1")
            {
                diagnosisInformation.Add(new DG1_Segment(segments[segmentIndex++], fieldSeperator, encodingChars));
                segmentName = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            }

            // Optional DRG segment                    
            if (segmentName == "DRG")
            {
                // DRG is single-occurrence like PV2, so a repeated DRG line stops parsing at that
                // point.
                diagnosisRelatedGroup = new DRG_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
                segmentName = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            }

            // Optional PROCEDURE grouping                    
            List<string> tempStructure;
            // Contains tests whether a name may appear in a PROCEDURE grouping, and
            // StartOfStructure tests whether it opens a new one. Lines are buffered in
            // tempStructure, and a starting name seen while the buffer is non-empty first flushes
            // the buffer as one structure. With start name S and member name M, the run S M M S M
            // yields two structures of three lines and two lines.
            if (ADT_A03_PROCEDURE_Structure.Contains(segmentName))
            {
                tempStructure = new List<string>();
                while (ADT_A03_PROCEDURE_Structure.Contains(segmentName))
                {
                    // The Count check stops the first starting line from flushing an empty buffer.
                    if (ADT_A03_PROCEDURE_Structure.StartOfStructure(segmentName)
                                        && tempStructure.Count > 0)
                    {
                        procedure.Add(new ADT_A03_PROCEDURE_Structure(tempStructure.ToArray(), fieldSeperator, encodingChars));
                        tempStructure = new List<string>();
                    }
                    // A line that belongs to the grouping but does not start one is added to the
                    // current buffer, even when no starting line came before it.
                    tempStructure.Add(segments[segmentIndex++]);
                    // Unlike the other slots, the lookahead is refreshed inline so the loop can
                    // break at the end of input. Setting the empty name there also makes every
                    // later check fail.
                    if (segmentIndex < segments.Length)
                    {
                        segmentName = segments[segmentIndex].Substring(0, 3);
                    }
                    else
                    {
                        segmentName = "";
                        break;
                    }
                }

                // Flushes the last buffered run. The enclosing if ensures the loop added at least
                // one line, so the buffer is never empty here.
                procedure.Add(new ADT_A03_PROCEDURE_Structure(tempStructure.ToArray(), fieldSeperator, encodingChars));
            }
            // Optional OBX segment                    
            while (segmentName == "OBX")
            {
                // OBX lines are taken only at this position, after the PROCEDURE grouping.
                observationResult.Add(new OBX_Segment(segments[segmentIndex++], fieldSeperator, encodingChars));
                segmentName = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            }

            // Optional GT1 segment                    
            while (segmentName == "GT1")
            {
                guarantor.Add(new GT1_Segment(segments[segmentIndex++], fieldSeperator, encodingChars));
                segmentName = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            }

            // Optional INSURANCE grouping                    
            if (ADT_A03_INSURANCE_Structure.Contains(segmentName))
            {
                tempStructure = new List<string>();
                while (ADT_A03_INSURANCE_Structure.Contains(segmentName))
                {
                    if (ADT_A03_INSURANCE_Structure.StartOfStructure(segmentName)
                                        && tempStructure.Count > 0)
                    {
                        insurance.Add(new ADT_A03_INSURANCE_Structure(tempStructure.ToArray(), fieldSeperator, encodingChars));
                        tempStructure = new List<string>();
                    }
                    tempStructure.Add(segments[segmentIndex++]);
                    if (segmentIndex < segments.Length)
                    {
                        segmentName = segments[segmentIndex].Substring(0, 3);
                    }
                    else
                    {
                        segmentName = "";
                        break;
                    }
                }

                // Flushes the final INSURANCE run. This buffer is also guaranteed non-empty by the
                // enclosing if.
                insurance.Add(new ADT_A03_INSURANCE_Structure(tempStructure.ToArray(), fieldSeperator, encodingChars));
            }
            // Optional ACC segment                    
            if (segmentName == "ACC")
            {
                accidentInformation = new ACC_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
                segmentName = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            }

            // Optional PDA segment                    
            if (segmentName == "PDA")
            {
                // PDA is the last slot, so any lines left after it are not read.
                patientDeathAndAutopsy = new PDA_Segment(segments[segmentIndex++], fieldSeperator, encodingChars);
                segmentName = segmentIndex < segments.Length ? segments[segmentIndex].Substring(0, 3) : "";
            }


            // Lists become arrays only at the end, so every array property is non-null after
            // parsing and is empty when its segment never appeared. Single-segment properties are
            // not reset here; when their segment is absent they keep whatever value they had
            // before the call.
            this.softwareSegment = softwareSegment.ToArray();
            this.accessRestrictions = accessRestrictions.ToArray();
            this.role = role.ToArray();
            this.nextOfKinAssociatedParties = nextOfKinAssociatedParties.ToArray();
            this.accessRestrictions1 = accessRestrictions1.ToArray();
            this.role1 = role1.ToArray();
            this.disabilityInformation = disabilityInformation.ToArray();
            this.allergyInformation = allergyInformation.ToArray();
            this.diagnosisInformation = diagnosisInformation.ToArray();
            this.observationResult = observationResult.ToArray();
            this.guarantor = guarantor.ToArray();
            this.procedure = procedure.ToArray();
            this.insurance = insurance.ToArray();
        }

        /// <summary>
        /// Writes every slot except the header, in the same order Parser reads them, so parsing a
        /// result and serializing it again keeps the segment order. Each segment is prefixed, not
        /// followed, by '\r'. A non-empty result therefore starts with a delimiter and ends with
        /// none, and a message with no segments gives an empty string.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder ret = new StringBuilder();
            // tmpRet collects one repeating list at a time and is replaced with a fresh builder
            // after it is appended to ret.
            StringBuilder tmpRet = new StringBuilder();
            char SegDelim = '\r';

            // Count() is the LINQ extension over the array. Null and empty arrays both write
            // nothing.
            if (null != softwareSegment && softwareSegment.Count() != 0)
            {
                // Inside the loop body, the name refers to the current element, which shadows the
                // property of the same name.
                foreach (SFT_Segment softwareSegment in softwareSegment)
                {
                    tmpRet.Append(SegDelim);
                    tmpRet.Append(softwareSegment.ToString(fieldSeperator, encodingChars));
                }
                ret.Append(tmpRet);
                tmpRet = new StringBuilder();
            }


            if (null != userAuthenticationCredential)
            {
                // A single segment is written as a char plus a string, which prefixes the
                // delimiter in the same way the loops do.
                ret.Append(SegDelim + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            }


            if (null != eventType)
            {
                ret.Append(SegDelim + eventType.ToString(fieldSeperator, encodingChars));
            }


            if (null != patientIdentification)
            {
                ret.Append(SegDelim + patientIdentification.ToString(fieldSeperator, encodingChars));
            }


            if (null != additionalDemographics)
            {
                ret.Append(SegDelim + additionalDemographics.ToString(fieldSeperator, encodingChars));
            }

            if (null != accessRestrictions && accessRestrictions.Count() != 0)
            {
                foreach (ARV_Segment accessRestrictions in accessRestrictions)
                {
                    tmpRet.Append(SegDelim);
                    tmpRet.Append(accessRestrictions.ToString(fieldSeperator, encodingChars));
                }
                ret.Append(tmpRet);
                tmpRet = new StringBuilder();
            }

            if (null != role && role.Count() != 0)
            {
                foreach (ROL_Segment role in role)
                {
                    tmpRet.Append(SegDelim);
                    tmpRet.Append(role.ToString(fieldSeperator, encodingChars));
                }
                ret.Append(tmpRet);
                tmpRet = new StringBuilder();
            }

            if (null != nextOfKinAssociatedParties && nextOfKinAssociatedParties.Count() != 0)
            {
                foreach (NK1_Segment nextOfKinAssociatedParties in nextOfKinAssociatedParties)
                {
                    tmpRet.Append(SegDelim);
                    tmpRet.Append(nextOfKinAssociatedParties.ToString(fieldSeperator, encodingChars));
                }
                ret.Append(tmpRet);
                tmpRet = new StringBuilder();
            }


            if (null != patientVisit)
            {
                ret.Append(SegDelim + patientVisit.ToString(fieldSeperator, encodingChars));
            }


            if (null != patientVisitAdditionalInfo)
            {
                ret.Append(SegDelim + patientVisitAdditionalInfo.ToString(fieldSeperator, encodingChars));
            }

            // The second ARV and ROL lists are written after PV2, matching where Parser places
            // them.
            if (null != accessRestrictions1 && accessRestrictions1.Count() != 0)
            {
                foreach (ARV_Segment accessRestrictions1 in accessRestrictions1)
                {
                    tmpRet.Append(SegDelim);
                    tmpRet.Append(accessRestrictions1.ToString(fieldSeperator, encodingChars));
                }
                ret.Append(tmpRet);
                tmpRet = new StringBuilder();
            }

            if (null != role1 && role1.Count() != 0)
            {
                foreach (ROL_Segment role1 in role1)
                {
                    tmpRet.Append(SegDelim);
                    tmpRet.Append(role1.ToString(fieldSeperator, encodingChars));
                }
                ret.Append(tmpRet);
                tmpRet = new StringBuilder();
            }

            if (null != disabilityInformation && disabilityInformation.Count() != 0)
            {
                foreach (DB1_Segment disabilityInformation in disabilityInformation)
                {
                    tmpRet.Append(SegDelim);
                    tmpRet.Append(disabilityInformation.ToString(fieldSeperator, encodingChars));
                }
                ret.Append(tmpRet);
                tmpRet = new StringBuilder();
            }

            if (null != allergyInformation && allergyInformation.Count() != 0)
            {
                foreach (AL1_Segment allergyInformation in allergyInformation)
                {
                    tmpRet.Append(SegDelim);
                    tmpRet.Append(allergyInformation.ToString(fieldSeperator, encodingChars));
                }
                ret.Append(tmpRet);
                tmpRet = new StringBuilder();
            }

            if (null != diagnosisInformation && diagnosisInformation.Count() != 0)
            {
                foreach (DG1_Segment diagnosisInformation in diagnosisInformation)
                {
                    tmpRet.Append(SegDelim);
                    tmpRet.Append(diagnosisInformation.ToString(fieldSeperator, encodingChars));
                }
                ret.Append(tmpRet);
                tmpRet = new StringBuilder();
            }


            if (null != diagnosisRelatedGroup)
            {
                ret.Append(SegDelim + diagnosisRelatedGroup.ToString(fieldSeperator, encodingChars));
            }

            if (null != procedure && procedure.Count() != 0)
            {
                foreach (ADT_A03_PROCEDURE_Structure procedure in procedure)
                {
                    // No delimiter is added for a grouping, so the separation before it and
                    // between its segments comes entirely from the structure's own ToString
                    // output.
                    tmpRet.Append(procedure.ToString(fieldSeperator, encodingChars));
                }
                ret.Append(tmpRet);
                tmpRet = new StringBuilder();
            }

            if (null != observationResult && observationResult.Count() != 0)
            {
                foreach (OBX_Segment observationResult in observationResult)
                {
                    tmpRet.Append(SegDelim);
                    tmpRet.Append(observationResult.ToString(fieldSeperator, encodingChars));
                }
                ret.Append(tmpRet);
                tmpRet = new StringBuilder();
            }

            if (null != guarantor && guarantor.Count() != 0)
            {
                foreach (GT1_Segment guarantor in guarantor)
                {
                    tmpRet.Append(SegDelim);
                    tmpRet.Append(guarantor.ToString(fieldSeperator, encodingChars));
                }
                ret.Append(tmpRet);
                tmpRet = new StringBuilder();
            }

            if (null != insurance && insurance.Count() != 0)
            {
                foreach (ADT_A03_INSURANCE_Structure insurance in insurance)
                {
                    // As with procedure, any delimiters for the INSURANCE groupings come only from
                    // their ToString output.
                    tmpRet.Append(insurance.ToString(fieldSeperator, encodingChars));
                }
                ret.Append(tmpRet);
                tmpRet = new StringBuilder();
            }


            if (null != accidentInformation)
            {
                ret.Append(SegDelim + accidentInformation.ToString(fieldSeperator, encodingChars));
            }


            if (null != patientDeathAndAutopsy)
            {
                ret.Append(SegDelim + patientDeathAndAutopsy.ToString(fieldSeperator, encodingChars));
            }


            return ret.ToString();
        }

        /// <summary>
        /// Swaps the sending and receiving application and facility so the reply is addressed back
        /// to the sender. The control id is copied into both the ACK header and its MSA segment, so
        /// the reply can be matched to this message. The acknowledgment code is always AA, and the
        /// version is fixed at 2.7 whatever the incoming header says.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message ackMessage = new ACK_Message();
            // messageHeader is read here only through its original text; the header used below is
            // a new object parsed from that text.
            MSH_Segment msh = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment ackMsh = new MSH_Segment();
            MSA_Segment msa = new MSA_Segment();

            ackMsh.fieldSeparator = msh.fieldSeparator;
            ackMsh.encodingCharacters = msh.encodingCharacters;
            ackMsh.sendingApplication = msh.receivingApplication;
            ackMsh.receivingApplication = msh.sendingApplication;
            ackMsh.sendingFacility = msh.receivingFacility;
            ackMsh.receivingFacility = msh.sendingFacility;
            // Uses local time, formatted as 14 digits: a four-digit year, then two digits each for
            // month, day, hour, minute and second.
            ackMsh.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
            // messageType reuses the parsed header's object. Its code and structure are then both
            // set to ACK, and its original text is emptied.
            ackMsh.messageType = msh.messageType;
            ackMsh.messageType.messageCode = new ID_DataType("ACK");
            ackMsh.messageType.messageStructure = new ID_DataType("ACK");
            ackMsh.messageType.originalDataTypeText = "";
            ackMsh.messageControlId = msh.messageControlId;
            ackMsh.processingId = msh.processingId;
            ackMsh.versionId = new VID_DataType("2.7");

            msa.acknowledgmentCode = new ID_DataType("AA");
            msa.messageControlId = msh.messageControlId;

            ackMessage.messageHeader = ackMsh;
            ackMessage.messageAcknowledgment = msa;

            return ackMessage;
        }
    }
}
