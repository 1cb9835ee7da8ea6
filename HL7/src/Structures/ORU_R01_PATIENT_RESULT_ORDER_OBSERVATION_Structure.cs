/*
 * Parses a flat list of HL7 segment strings into one order-observation group and writes it back
 * out as text. Parser walks the segments once with a single cursor, in a fixed order: ORC, OBR,
 * repeated NTE and PRT, timing/quantity groups, CTD, observation groups, repeated FT1 and CTI,
 * then specimen groups. Single segments become objects, and runs belonging to a nested group are
 * split into child structures by those classes' static Contains and StartOfStructure tests.
 * Contains and StartOfStructure on this class give the same tests one level up. StructureToString
 * emits the parts in the same order as Parser reads them.
 */
namespace HL7.Structures {
    using System;
    using System.Text;
    using System.Collections.Generic;
    using System.Linq;
    using HL7.Segments;

    ///<summary>
    ///Structure: ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION(HL7_Structure):
    ///  SegmentGroup: ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION
    ///    defines_class_for_segment(orderCommon): ORC (CommonOrder)
    ///    defines_class_for_segment(observationsRequest): OBR (ObservationRequest)
    ///    defines_class_for_atleast_0_or_more(notesAndComments): NTE (NotesAndComments)
    ///    defines_class_for_atleast_0_or_more(participationForObservation): PRT (ParticipationInformation)
    ///    defines_class_for_atleast_0_or_more(timingQty): ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_TIMING_QTY(ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_TIMING_QTY_Structure)
    ///    defines_class_for_segment(contactData): CTD (ContactData)
    ///    defines_class_for_atleast_0_or_more(observation): ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_OBSERVATION(ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_OBSERVATION_Structure)
    ///    defines_class_for_atleast_0_or_more(financialTransaction): FT1 (FinancialTransaction)
    ///    defines_class_for_atleast_0_or_more(clinicalTrialIdentification): CTI (ClinicalTrialIdentification)
    ///    defines_class_for_atleast_0_or_more(specimen1): ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_SPECIMEN(ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_SPECIMEN_Structure)
    ///  SegmentGroupEnd
    ///;Structure
    ///</summary>
    public class ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_Structure: Structure {

        /// <summary>
        /// StructureSegmentProperty for orderCommon
        /// </summary>
        public ORC_Segment orderCommon { get; set; }

        /// <summary>
        /// StructureSegmentProperty for observationsRequest
        /// </summary>
        public OBR_Segment observationsRequest { get; set; }

        /// <summary>
        /// StructureListSegmentProperty for notesAndComments
        /// </summary>
        public NTE_Segment[] notesAndComments { get; set; }

        /// <summary>
        /// StructureListSegmentProperty for participationForObservation
        /// </summary>
        public PRT_Segment[] participationForObservation { get; set; }

        /// <summary>
        /// StructureSegmentProperty for contactData
        /// </summary>
        public CTD_Segment contactData { get; set; }

        /// <summary>
        /// StructureListSegmentProperty for financialTransaction
        /// </summary>
        public FT1_Segment[] financialTransaction { get; set; }

        /// <summary>
        /// StructureListSegmentProperty for clinicalTrialIdentification
        /// </summary>
        public CTI_Segment[] clinicalTrialIdentification { get; set; }

        /// <summary>
        /// StructureListStructureProperty for timingQty
        /// </summary>
        public ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_TIMING_QTY_Structure[] timingQty { get; set; }

        /// <summary>
        /// StructureListStructureProperty for observation
        /// </summary>
        public ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_OBSERVATION_Structure[] observation { get; set; }

        /// <summary>
        /// StructureListStructureProperty for specimen1
        /// </summary>
        public ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_SPECIMEN_Structure[] specimen1 { get; set; }

        /// <summary>
        /// Empty Constructor
        /// </summary>
        public ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_Structure(): base() {}

        /// <summary>
        /// Constructor With Params Which Parses Segment Array
        /// </summary>
        public ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_Structure(string[] segments): base() {
            // Uses the standard HL7 default delimiters: '|' separates fields, and the array holds
            // the component '^', repetition '~', escape '\\' and subcomponent '&' characters, in
            // that order.
            this.StructureParser(segments,'|',new char[] {'^','~','\\','&'});
        }

        /// <summary>
        /// Constructor With Params which parses Segment Array with custom field and encoding characters.
        /// </summary>
        public ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_Structure(string[] segments,char fieldSeperator,char[] encodingChars): base() {
            // Lets the caller supply the delimiters, for example those declared in the message
            // header, and passes them to every segment and child structure built below.
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Structure Parser
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
            // currentPosition is the only cursor, and segmentName always holds the first three
            // characters of the segment under it. An empty array, or a first segment shorter than
            // three characters, throws here before anything is parsed.
            int currentPosition = 0;
            string segmentName = segments[currentPosition].Substring(0,3);
            
            // Repeating parts are gathered in lists and turned into arrays at the end, so every
            // array property is non-null after parsing, even when it is empty.
            List<NTE_Segment> notesAndCommentsList = new List<NTE_Segment>();
            List<PRT_Segment> participationForObservationList = new List<PRT_Segment>();
            List<FT1_Segment> financialTransactionList = new List<FT1_Segment>();
            List<CTI_Segment> clinicalTrialIdentificationList = new List<CTI_Segment>();
            List<ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_TIMING_QTY_Structure> timingQtyList = new List<ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_TIMING_QTY_Structure>();
            List<ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_OBSERVATION_Structure> observationList = new List<ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_OBSERVATION_Structure>();
            List<ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_SPECIMEN_Structure> specimen1List = new List<ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_SPECIMEN_Structure>();

            // An optional single segment is consumed only if it is next. Consuming it advances the
            // cursor and reads the next name, or "" once past the last segment, so later tests
            // fail rather than index out of range.
            if (segmentName == "ORC") 
            {
                orderCommon = new ORC_Segment(segments[currentPosition], fieldSeperator, encodingChars);
                currentPosition++;
                segmentName = (currentPosition < segments.Length) ? segments[currentPosition].Substring(0,3) : "";
            }

            if (segmentName == "OBR") 
            {
                observationsRequest = new OBR_Segment(segments[currentPosition], fieldSeperator, encodingChars);
                currentPosition++;
                segmentName = (currentPosition < segments.Length) ? segments[currentPosition].Substring(0,3) : "";
            }

            // A repeating segment is consumed for as long as consecutive segments carry that name,
            // and zero matches leave its list empty.
            while (segmentName == "NTE") 
            {
                notesAndCommentsList.Add(new NTE_Segment(segments[currentPosition], fieldSeperator, encodingChars));
                currentPosition++;
                segmentName = (currentPosition < segments.Length) ? segments[currentPosition].Substring(0,3) : "";
            }

            while (segmentName == "PRT") 
            {
                participationForObservationList.Add(new PRT_Segment(segments[currentPosition], fieldSeperator, encodingChars));
                currentPosition++;
                segmentName = (currentPosition < segments.Length) ? segments[currentPosition].Substring(0,3) : "";
            }

            // One buffer variable is reused by all three group loops, and each loop gives it a
            // fresh list before use.
            List<string> structureSegments;
            // Gathers every consecutive segment that the child group recognises and cuts the run
            // into child structures. For example, with a start segment S and a member M, the run
            // S, M, S is cut into the children [S, M] and [S].
            if (ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_TIMING_QTY_Structure.Contains(segmentName)) {
                structureSegments = new List<string>();
                while (ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_TIMING_QTY_Structure.Contains(segmentName)) {
                    // A start segment closes the group being built, but only if that group already
                    // holds segments, so the first start segment just opens the first group.
                    if ((ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_TIMING_QTY_Structure.StartOfStructure(segmentName)) && (structureSegments.Count > 0)) {
                        timingQtyList.Add(new ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_TIMING_QTY_Structure(structureSegments.ToArray(), fieldSeperator, encodingChars));
                        structureSegments = new List<string>();
                    }
                    structureSegments.Add(segments[currentPosition]);
                    currentPosition++;
					// At the end of the array the name is cleared and the loop stops, so the check
					// on the loop condition never reads past the last index.
					if (currentPosition < segments.Length) {
                        segmentName = segments[currentPosition].Substring(0,3);
					} else {
						segmentName = "";
						break;
					}
                };

                // Flushes the last group. It is never empty, because the loop ran at least once
                // after the Contains test above.
                timingQtyList.Add(new ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_TIMING_QTY_Structure(structureSegments.ToArray(), fieldSeperator, encodingChars));
            }

            // CTD is looked for only after the timing groups. A CTD placed earlier is not consumed
            // by any step, and neither is anything after it.
            if (segmentName == "CTD") 
            {
                contactData = new CTD_Segment(segments[currentPosition], fieldSeperator, encodingChars);
                currentPosition++;
                segmentName = (currentPosition < segments.Length) ? segments[currentPosition].Substring(0,3) : "";
            }

            // Observation groups are cut the same way as the timing groups, each starting at a
            // segment for which that child's StartOfStructure is true.
            if (ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_OBSERVATION_Structure.Contains(segmentName)) {
                structureSegments = new List<string>();
                while (ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_OBSERVATION_Structure.Contains(segmentName)) {
                    if ((ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_OBSERVATION_Structure.StartOfStructure(segmentName)) && (structureSegments.Count > 0)) {
                        observationList.Add(new ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_OBSERVATION_Structure(structureSegments.ToArray(), fieldSeperator, encodingChars));
                        structureSegments = new List<string>();
                    }
                    structureSegments.Add(segments[currentPosition]);
                    currentPosition++;
					if (currentPosition < segments.Length) {
                        segmentName = segments[currentPosition].Substring(0,3);
					} else {
						segmentName = "";
						break;
					}
                };

                observationList.Add(new ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_OBSERVATION_Structure(structureSegments.ToArray(), fieldSeperator, encodingChars));
            }

            // FT1 segments are read only after the observation groups, so their place in the input
            // must follow that order.
            while (segmentName == "FT1") 
            {
                financialTransactionList.Add(new FT1_Segment(segments[currentPosition], fieldSeperator, encodingChars));
                currentPosition++;
                segmentName = (currentPosition < segments.Length) ? segments[currentPosition].Substring(0,3) : "";
            }

            // CTI segments repeat in the same way and must come after any FT1 segments.
            while (segmentName == "CTI") 
            {
                clinicalTrialIdentificationList.Add(new CTI_Segment(segments[currentPosition], fieldSeperator, encodingChars));
                currentPosition++;
                segmentName = (currentPosition < segments.Length) ? segments[currentPosition].Substring(0,3) : "";
            }

            // Specimen groups are the last part read. Any segment left after them, or any segment
            // found out of the expected order, stays unread, and nothing reports it.
            if (ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_SPECIMEN_Structure.Contains(segmentName)) {
                structureSegments = new List<string>();
                while (ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_SPECIMEN_Structure.Contains(segmentName)) {
                    if ((ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_SPECIMEN_Structure.StartOfStructure(segmentName)) && (structureSegments.Count > 0)) {
                        specimen1List.Add(new ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_SPECIMEN_Structure(structureSegments.ToArray(), fieldSeperator, encodingChars));
                        structureSegments = new List<string>();
                    }
                    structureSegments.Add(segments[currentPosition]);
                    currentPosition++;
					if (currentPosition < segments.Length) {
                        segmentName = segments[currentPosition].Substring(0,3);
					} else {
						segmentName = "";
						break;
					}
                };

                specimen1List.Add(new ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_SPECIMEN_Structure(structureSegments.ToArray(), fieldSeperator, encodingChars));
            }

            // Single-segment properties that were not found are not assigned here, while every
            // list property is replaced by an array, which may be empty.
            this.notesAndComments = notesAndCommentsList.ToArray();
            this.participationForObservation = participationForObservationList.ToArray();
            this.financialTransaction = financialTransactionList.ToArray();
            this.clinicalTrialIdentification = clinicalTrialIdentificationList.ToArray();
            this.timingQty = timingQtyList.ToArray();
            this.observation = observationList.ToArray();
            this.specimen1 = specimen1List.ToArray();
        }

        /// <summary>
        /// Returns true if any segment of structure found
        /// </summary>
        public static bool Contains(string str) {
            // True for a direct segment of this group or for a segment of any nested group. A
            // caller can therefore keep feeding segments into this group for as long as this
            // returns true.
            if (str == "ORC") {
                return true;
            } else if (str == "OBR") {
                return true;
            } else if (str == "NTE") {
                return true;
            } else if (str == "PRT") {
                return true;
            } else if (str == "CTD") {
                return true;
            } else if (str == "FT1") {
                return true;
            } else if (str == "CTI") {
                return true;
            } else if (ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_TIMING_QTY_Structure.Contains(str)) {
                return true;
            } else if (ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_OBSERVATION_Structure.Contains(str)) {
                return true;
            } else if (ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_SPECIMEN_Structure.Contains(str)) {
                return true;
            } else {
                return false;
            }
        }

        /// <summary>
        /// Returns true if start segment of structure found
        /// </summary>
        public static bool StartOfStructure(string str) {
            // Either ORC or OBR counts as the start of a new order-observation group. Both are
            // optional in Parser, so a group may begin with either one.
            if (str == "ORC") {
                return true;
            } else if (str == "OBR") {
                return true;
            } else {
                return false;
            }
        }
        
        /// <summary>
        /// Structure Parser Structure >> String
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars) {
            
			// retVal collects the whole output, and structList collects one repeating block at a
			// time before that block is appended to retVal.
			StringBuilder retVal = new StringBuilder();
			StringBuilder structList = new StringBuilder();
			
			// HL7 separates segments with a carriage return. Each direct segment is written with
			// the separator in front of it, so a non-empty result starts with '\r' and has no
			// trailing one.
			char segmentSeperator = '\r';

            // A null single segment is skipped entirely, and no separator is written for it.
            if (this.orderCommon != null) 
            {
                retVal.Append(segmentSeperator + orderCommon.ToString(fieldSeperator, encodingChars));
            }

            if (this.observationsRequest != null) 
            {
                retVal.Append(segmentSeperator + observationsRequest.ToString(fieldSeperator, encodingChars));
            }

            // Null and empty arrays are both skipped. The loop variable reuses the property's
            // name, so inside the loop the bare name means the current element, and this. is
            // needed to reach the array.
            if (notesAndComments != null && notesAndComments.Count() != 0) {
                foreach(NTE_Segment notesAndComments in this.notesAndComments) {
                    structList.Append(segmentSeperator);
                    structList.Append(notesAndComments.ToString(fieldSeperator, encodingChars));
                }
			    // structList is replaced after it is appended, because otherwise the next block
			    // would append the earlier segments to retVal a second time.
			    retVal.Append(structList);
			    structList = new StringBuilder();
            }

            if (participationForObservation != null && participationForObservation.Count() != 0) {
                foreach(PRT_Segment participationForObservation in this.participationForObservation) {
                    structList.Append(segmentSeperator);
                    structList.Append(participationForObservation.ToString(fieldSeperator, encodingChars));
                }
			    retVal.Append(structList);
			    structList = new StringBuilder();
            }

            // Child structures are appended as their own ToString returns them, and no separator
            // is added here.
            if (timingQty != null && timingQty.Count() != 0) {
                foreach(ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_TIMING_QTY_Structure timingQty in this.timingQty) {
                    structList.Append(timingQty.ToString(fieldSeperator, encodingChars));
                }
			    retVal.Append(structList);
			    structList = new StringBuilder();
            }

            if (this.contactData != null) 
            {
                retVal.Append(segmentSeperator + contactData.ToString(fieldSeperator, encodingChars));
            }

            if (observation != null && observation.Count() != 0) {
                foreach(ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_OBSERVATION_Structure observation in this.observation) {
                    structList.Append(observation.ToString(fieldSeperator, encodingChars));
                }
			    retVal.Append(structList);
			    structList = new StringBuilder();
            }

            if (financialTransaction != null && financialTransaction.Count() != 0) {
                foreach(FT1_Segment financialTransaction in this.financialTransaction) {
                    structList.Append(segmentSeperator);
                    structList.Append(financialTransaction.ToString(fieldSeperator, encodingChars));
                }
			    retVal.Append(structList);
			    structList = new StringBuilder();
            }

            if (clinicalTrialIdentification != null && clinicalTrialIdentification.Count() != 0) {
                foreach(CTI_Segment clinicalTrialIdentification in this.clinicalTrialIdentification) {
                    structList.Append(segmentSeperator);
                    structList.Append(clinicalTrialIdentification.ToString(fieldSeperator, encodingChars));
                }
			    retVal.Append(structList);
			    structList = new StringBuilder();
            }

            if (specimen1 != null && specimen1.Count() != 0) {
                foreach(ORU_R01_PATIENT_RESULT_ORDER_OBSERVATION_SPECIMEN_Structure specimen1 in this.specimen1) {
                    structList.Append(specimen1.ToString(fieldSeperator, encodingChars));
                }
			    retVal.Append(structList);
			    structList = new StringBuilder();
            }
            // A structure with every part null or empty yields "".
            return retVal.ToString();
        }
    }
}
