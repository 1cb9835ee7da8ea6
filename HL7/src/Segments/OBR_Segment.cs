/*
 * Converts one OBR segment between its delimited text form and a set of typed properties, one
 * property per field position. The constructors pass the text and delimiters to the base class's
 * SegmentParser. The Parser override splits the fields, maps each position to its property and
 * splits repeating fields into arrays. SegmentToString reads the same properties back in the same
 * order and rebuilds the text, dropping trailing empty fields. The two overrides share only these
 * properties, so their field order must match: Parser index i becomes the (i+1)th field after the
 * segment name, and changing one order without the other shifts values on a round trip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    /// <summary>
    /// Hl7 OBR Segment
    /// </summary>
    public class OBR_Segment : Segment
    {
        /// <summary>
        /// SegmentToString writes the literal "OBR" instead of reading this constant, so if either
        /// changes, the other must be changed by hand to match.
        /// </summary>
        public const string TypeCode = "OBR";
        /// <summary>
        /// Filled from split index 0, the first field after the segment name, and written directly
        /// after the header separator.
        /// </summary>
        public SI_DataType setIdObr { get; set; }
        public EI_DataType placerOrderNumber { get; set; }
        public EI_DataType fillerOrderNumber { get; set; }
        /// <summary>
        /// Split index 3. Whether this is present or absent, SegmentToString always writes its
        /// field position, so serialized output always reaches at least the fourth field.
        /// </summary>
        public CWE_DataType universalServiceIdentifier { get; set; }
        /// <summary>
        /// Kept as the raw field text from split index 4 instead of a data type object. Parser
        /// assigns it verbatim and SegmentToString appends it verbatim, so component separators
        /// inside it are neither split nor re-encoded.
        /// </summary>
        public string priority { get; set; }
        /// <summary>
        /// Raw text from split index 5, handled like priority; unlike the DTM_DataType properties,
        /// it passes through no data type constructor or ToString.
        /// </summary>
        public string requestedDateTime { get; set; }
        /// <summary>
        /// Split index 6, parsed through DTM_DataType, unlike requestedDateTime one position
        /// earlier, which stays a raw string.
        /// </summary>
        public DTM_DataType observationDateTime { get; set; }
        public DTM_DataType observationEndDateTime { get; set; }
        public CQ_DataType collectionVolume { get; set; }
        /// <summary>
        /// Repetitions of split index 9, with one XCN_DataType per piece between repetition
        /// separators. Parser always replaces it with a non-null array; a caller may set null or an
        /// empty array, and SegmentToString treats both as an absent field.
        /// </summary>
        public XCN_DataType[] collectorIdentifier { get; set; }
        public ID_DataType specimenActionCode { get; set; }
        public CWE_DataType dangerCode { get; set; }
        public ST_DataType relevantClinicalInformation { get; set; }
        /// <summary>
        /// Raw text of split index 13, stored and written back unchanged.
        /// </summary>
        public string specimenReceivedDateTime { get; set; }
        /// <summary>
        /// Raw text of split index 14. Like the other string properties, an empty string set by a
        /// caller is still written as a present, empty field.
        /// </summary>
        public string specimenSource { get; set; }
        /// <summary>
        /// Repetitions of split index 15, each built as an XCN_DataType.
        /// </summary>
        public XCN_DataType[] orderingProvider { get; set; }

        public XTN_DataType[] orderCallbackPhoneNumber { get; set; }
        public ST_DataType placerField1 { get; set; }
        public ST_DataType placerField2 { get; set; }
        public ST_DataType fillerField1 { get; set; }
        public ST_DataType fillerField2 { get; set; }
        public DTM_DataType resultsRptStatusChngDateTime { get; set; }
        public MOC_DataType chargeToPractice { get; set; }
        public ID_DataType diagnosticServSectId { get; set; }
        public ID_DataType resultStatus { get; set; }
        public PRL_DataType parentResult { get; set; }
        /// <summary>
        /// Repetitions of split index 26 kept as plain strings: each piece between repetition
        /// separators is stored unparsed, and SegmentToString joins the pieces back with the
        /// repetition separator it is given.
        /// </summary>
        public string[] quantityTiming { get; set; }
        public XCN_DataType[] resultCopiesTo { get; set; }
        public EIP_DataType parent { get; set; }
        public ID_DataType transportationMode { get; set; }
        public CWE_DataType[] reasonForStudy { get; set; }
        /// <summary>
        /// A single value from split index 31, while the three properties that follow (split
        /// indexes 32 to 34) are arrays of the same NDL_DataType.
        /// </summary>
        public NDL_DataType principalResultInterpreter { get; set; }
        public NDL_DataType[] assistantResultInterpreter { get; set; }
        public NDL_DataType[] technician { get; set; }
        public NDL_DataType[] transcriptionist { get; set; }
        public DTM_DataType scheduledDateTime { get; set; }
        /// <summary>
        /// A single NM_DataType from split index 36, with no repetition handling.
        /// </summary>
        public NM_DataType numberOfSampleContainers { get; set; }
        public CWE_DataType[] transportLogisticsOfCollectedSample { get; set; }
        public CWE_DataType[] collectorSComment { get; set; }
        public CWE_DataType transportArrangementResponsibility { get; set; }
        public ID_DataType transportArranged { get; set; }
        public ID_DataType escortRequired { get; set; }
        public CWE_DataType[] plannedPatientTransportComment { get; set; }
        public CNE_DataType procedureCode { get; set; }
        public CNE_DataType[] procedureCodeModifier { get; set; }
        public CWE_DataType[] placerSupplementalServiceInformation { get; set; }
        public CWE_DataType[] fillerSupplementalServiceInformation { get; set; }
        public CWE_DataType medicallyNecessaryDuplicateProcedureReason { get; set; }
        public CWE_DataType resultHandling { get; set; }
        public CWE_DataType parentUniversalServiceIdentifier { get; set; }
        public EI_DataType observationGroupId { get; set; }
        public EI_DataType parentObservationGroupId { get; set; }
        /// <summary>
        /// Repetitions of split index 52, the highest index Parser handles; it is also the last
        /// field SegmentToString writes.
        /// </summary>
        public CX_DataType[] alternatePlacerOrderNumber { get; set; }

        /// <summary>
        /// Class constructor.
        /// </summary>
        public OBR_Segment()
        { }

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="str">String representation of the Hl7 Segment.</param>
        public OBR_Segment(string str)
        {
            // Uses '|' as the field separator and ^ ~ \ & as the encoding characters, so index 1
            // of the encoding array is '~', which SegmentToString uses between repetitions.
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="str">String representation of the Hl7 Segment.</param>
        /// <param name="fieldSeperator">Character used to seperate the feilds in the segment.</param>
        /// <param name="encodingChars">Character array containing the Hl7 encoding characters.</param>
        public OBR_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            // The encodingChars array must follow the same order as the default: SegmentToString
            // takes index 1 as the repetition separator, so a shorter or reordered array breaks
            // repeating fields.
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Parses the string into the Hl7 feild objects.
        /// </summary>
        /// <param name="str">String representation of the Hl7 Segment.</param>
        /// <param name="fieldSeperator">Character used to seperate the feilds in the segment.</param>
        /// <param name="encodingChars">Character array containing the Hl7 encoding characters.</param>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Each repeating field is collected in a list and turned into an array at the end, so
            // those properties are never null after parsing; a field that is absent or empty gives
            // an empty array.
            List<XCN_DataType> collectorIdentifierTemp = new List<XCN_DataType>();
            // Each list is filled only by its own branch in the loop. Adding a repeating field
            // needs a list here, a branch in the loop and a ToArray assignment after it, or Parser
            // never sets its property.
            List<XCN_DataType> orderingProviderTemp = new List<XCN_DataType>();
            List<XTN_DataType> orderCallbackPhoneNumberTemp = new List<XTN_DataType>();
            List<string> quantityTimingTemp = new List<string>();
            List<XCN_DataType> resultCopiesToTemp = new List<XCN_DataType>();
            List<CWE_DataType> reasonForStudyTemp = new List<CWE_DataType>();
            List<NDL_DataType> assistantResultInterpreterTemp = new List<NDL_DataType>();
            List<NDL_DataType> technicianTemp = new List<NDL_DataType>();
            List<NDL_DataType> transcriptionistTemp = new List<NDL_DataType>();
            List<CWE_DataType> transportLogisticsOfCollectedSampleTemp = new List<CWE_DataType>();
            List<CWE_DataType> collectorSCommentTemp = new List<CWE_DataType>();
            List<CWE_DataType> plannedPatientTransportCommentTemp = new List<CWE_DataType>();
            List<CNE_DataType> procedureCodeModifierTemp = new List<CNE_DataType>();
            List<CWE_DataType> placerSupplementalServiceInformationTemp = new List<CWE_DataType>();
            List<CWE_DataType> fillerSupplementalServiceInformationTemp = new List<CWE_DataType>();
            // Sixteen lists in all, matching the sixteen array properties and the sixteen ToArray
            // assignments after the loop.
            List<CX_DataType> alternatePlacerOrderNumberTemp = new List<CX_DataType>();

            // The split result is indexed so that 0 is Set ID - OBR; the if-chain below depends on
            // that offset, so every index shifts if the header is kept in the array.
            string[] fieldSep = RemoveSegHeadAndSplit(str, fieldSeperator);

            // Indexes past 52 match no branch and are ignored, so extra trailing fields are
            // dropped without an error.
            for (int i = 0; i < fieldSep.Length; i++)
            {
                // Empty fields are skipped, so their scalar properties keep their earlier value
                // (null on a new instance) and their lists stay empty; SegmentToString writes a
                // null as an empty field.
                if (fieldSep[i] != "")
                {
                    // Trace: if the split yields ["1", "", "X"], index 0 builds setIdObr from "1",
                    // index 1 is skipped as empty, and index 2 builds fillerOrderNumber from "X".
                    // In the repeating branches, String.Split keeps empty pieces, so "a~~b" under
                    // the default characters yields three items, and the middle one is built from
                    // an empty string.
                    if (i == 0)
                        setIdObr = new SI_DataType(fieldSep[i], encodingChars);//FIELD:  Set Id - OBR
                    else if (i == 1)
                        placerOrderNumber = new EI_DataType(fieldSep[i], encodingChars);//FIELD:  Placer Order Number
                    else if (i == 2)
                        fillerOrderNumber = new EI_DataType(fieldSep[i], encodingChars);//FIELD:  Filler Order Number
                    else if (i == 3)
                        universalServiceIdentifier = new CWE_DataType(fieldSep[i], encodingChars);//FIELD:  Universal Service Identifier
                    else if (i == 4)
                        priority = fieldSep[i];//FIELD:  Priority - OBR
                    else if (i == 5)
                        requestedDateTime = fieldSep[i];//FIELD:  Requested Date/Time
                    else if (i == 6)
                        observationDateTime = new DTM_DataType(fieldSep[i], encodingChars);//FIELD:  Observation Date/Time #
                    else if (i == 7)
                        observationEndDateTime = new DTM_DataType(fieldSep[i], encodingChars);//FIELD:  Observation End Date/Time #
                    else if (i == 8)
                        collectionVolume = new CQ_DataType(fieldSep[i], encodingChars);//FIELD:  Collection Volume
                    else if (i == 9)
                        foreach (string rep in fieldSep[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            collectorIdentifierTemp.Add(new XCN_DataType(rep, encodingChars));//FIELD:  Collector Identifier
                    else if (i == 10)
                        specimenActionCode = new ID_DataType(fieldSep[i], encodingChars);//FIELD:  Specimen Action Code
                    else if (i == 11)
                        dangerCode = new CWE_DataType(fieldSep[i], encodingChars);//FIELD:  Danger Code
                    else if (i == 12)
                        relevantClinicalInformation = new ST_DataType(fieldSep[i], encodingChars);//FIELD:  Relevant Clinical Information
                    else if (i == 13)
                        specimenReceivedDateTime = fieldSep[i];//FIELD:  Specimen Received Date/Time
                    else if (i == 14)
                        specimenSource = fieldSep[i]; //FIELD:  Specimen Source
                    else if (i == 15)
                        foreach (string rep in fieldSep[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            orderingProviderTemp.Add(new XCN_DataType(rep, encodingChars));//FIELD:  Ordering Provider
                    else if (i == 16)
                        foreach (string rep in fieldSep[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            orderCallbackPhoneNumberTemp.Add(new XTN_DataType(rep, encodingChars));//FIELD:  Order Callback Phone Number
                    else if (i == 17)
                        placerField1 = new ST_DataType(fieldSep[i], encodingChars);//FIELD:  Placer Field 1
                    else if (i == 18)
                        placerField2 = new ST_DataType(fieldSep[i], encodingChars);//FIELD:  Placer Field 2
                    else if (i == 19)
                        fillerField1 = new ST_DataType(fieldSep[i], encodingChars);//FIELD:  Filler Field 1
                    else if (i == 20)
                        fillerField2 = new ST_DataType(fieldSep[i], encodingChars);//FIELD:  Filler Field 2
                    else if (i == 21)
                        resultsRptStatusChngDateTime = new DTM_DataType(fieldSep[i], encodingChars);//FIELD:  Results Rpt/Status Chng - Date/Time 
                    else if (i == 22)
                        chargeToPractice = new MOC_DataType(fieldSep[i], encodingChars);//FIELD:  Charge to Practice
                    else if (i == 23)
                        diagnosticServSectId = new ID_DataType(fieldSep[i], encodingChars);//FIELD:  Diagnostic Serv Sect ID
                    else if (i == 24)
                        resultStatus = new ID_DataType(fieldSep[i], encodingChars);//FIELD:  Result Status 
                    else if (i == 25)
                        parentResult = new PRL_DataType(fieldSep[i], encodingChars);//FIELD:  Parent Result 
                    else if (i == 26)
                        foreach (string rep in fieldSep[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            quantityTimingTemp.Add(rep); //FIELD:  Quantity/Timing
                    else if (i == 27)
                        foreach (string rep in fieldSep[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            resultCopiesToTemp.Add(new XCN_DataType(rep, encodingChars));//FIELD:  Result Copies To 
                    else if (i == 28)
                        parent = new EIP_DataType(fieldSep[i], encodingChars);//FIELD:  Parent - Applb 
                    else if (i == 29)
                        transportationMode = new ID_DataType(fieldSep[i], encodingChars);//FIELD:  Transportation Mode 
                    else if (i == 30)
                        foreach (string rep in fieldSep[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            reasonForStudyTemp.Add(new CWE_DataType(rep, encodingChars));//FIELD:  Reason for Study 
                    else if (i == 31)
                        principalResultInterpreter = new NDL_DataType(fieldSep[i], encodingChars);//FIELD:  Principal Result Interpreter
                    else if (i == 32)
                        foreach (string rep in fieldSep[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            assistantResultInterpreterTemp.Add(new NDL_DataType(rep, encodingChars));//FIELD:  Assistant Result Interpreter
                    else if (i == 33)
                        foreach (string rep in fieldSep[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            technicianTemp.Add(new NDL_DataType(rep, encodingChars));//FIELD:  Technician
                    else if (i == 34)
                        foreach (string rep in fieldSep[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            transcriptionistTemp.Add(new NDL_DataType(rep, encodingChars));//FIELD:  Transcriptionist
                    else if (i == 35)
                        scheduledDateTime = new DTM_DataType(fieldSep[i], encodingChars);//FIELD:  Scheduled Date/Time
                    else if (i == 36)
                        numberOfSampleContainers = new NM_DataType(fieldSep[i], encodingChars);//FIELD:  Number of Sample Containers
                    else if (i == 37)
                        foreach (string rep in fieldSep[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            transportLogisticsOfCollectedSampleTemp.Add(new CWE_DataType(rep, encodingChars));//FIELD:  Transport Logistics of Collected Sample 
                    else if (i == 38)
                        foreach (string rep in fieldSep[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            collectorSCommentTemp.Add(new CWE_DataType(rep, encodingChars));//FIELD:  Collector's Comment
                    else if (i == 39)
                        transportArrangementResponsibility = new CWE_DataType(fieldSep[i], encodingChars);//FIELD:  Transport Arrangement Responsibility
                    else if (i == 40)
                        transportArranged = new ID_DataType(fieldSep[i], encodingChars);//FIELD:  Transport Arranged
                    else if (i == 41)
                        escortRequired = new ID_DataType(fieldSep[i], encodingChars);//FIELD:  Escort Required
                    else if (i == 42)
                        foreach (string rep in fieldSep[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            plannedPatientTransportCommentTemp.Add(new CWE_DataType(rep, encodingChars));//FIELD:  Planned Patient Transport Comment
                    else if (i == 43)
                        procedureCode = new CNE_DataType(fieldSep[i], encodingChars);//FIELD:  Procedure Code
                    else if (i == 44)
                        foreach (string rep in fieldSep[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            procedureCodeModifierTemp.Add(new CNE_DataType(rep, encodingChars));//FIELD:  Procedure Code Modifier
                    else if (i == 45)
                        foreach (string rep in fieldSep[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            placerSupplementalServiceInformationTemp.Add(new CWE_DataType(rep, encodingChars));//FIELD:  Placer Supplemental Service Information 
                    else if (i == 46)
                        foreach (string rep in fieldSep[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            fillerSupplementalServiceInformationTemp.Add(new CWE_DataType(rep, encodingChars));//FIELD:  Filler Supplemental Service Information
                    else if (i == 47)
                        medicallyNecessaryDuplicateProcedureReason = new CWE_DataType(fieldSep[i], encodingChars);//FIELD:  Medically Necessary Duplicate Procedure Reason 
                    else if (i == 48)
                        resultHandling = new CWE_DataType(fieldSep[i], encodingChars);//FIELD:  Result Handling
                    else if (i == 49)
                        parentUniversalServiceIdentifier = new CWE_DataType(fieldSep[i], encodingChars);//FIELD:  Parent Universal Service Identifier
                    else if (i == 50)
                        observationGroupId = new EI_DataType(fieldSep[i], encodingChars);//FIELD:  Observation Group ID
                    else if (i == 51)
                        parentObservationGroupId = new EI_DataType(fieldSep[i], encodingChars);//FIELD:  Parent Observation Group ID
                    else if (i == 52)
                        foreach (string rep in fieldSep[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            alternatePlacerOrderNumberTemp.Add(new CX_DataType(rep, encodingChars));//FIELD:  Alternate Placer Order Number 
                }
            }

            // Converting here, after the loop, replaces any arrays set before this call, even when
            // the message has no such field.
            collectorIdentifier = collectorIdentifierTemp.ToArray();
            orderingProvider = orderingProviderTemp.ToArray();
            orderCallbackPhoneNumber = orderCallbackPhoneNumberTemp.ToArray();
            quantityTiming = quantityTimingTemp.ToArray();
            resultCopiesTo = resultCopiesToTemp.ToArray();
            reasonForStudy = reasonForStudyTemp.ToArray();
            assistantResultInterpreter = assistantResultInterpreterTemp.ToArray();
            technician = technicianTemp.ToArray();
            transcriptionist = transcriptionistTemp.ToArray();
            transportLogisticsOfCollectedSample = transportLogisticsOfCollectedSampleTemp.ToArray();
            collectorSComment = collectorSCommentTemp.ToArray();
            plannedPatientTransportComment = plannedPatientTransportCommentTemp.ToArray();
            procedureCodeModifier = procedureCodeModifierTemp.ToArray();
            placerSupplementalServiceInformation = placerSupplementalServiceInformationTemp.ToArray();
            fillerSupplementalServiceInformation = fillerSupplementalServiceInformationTemp.ToArray();
            // After these assignments, a parsed segment never has a null array property, so code
            // that reads the arrays after parsing needs only a length check; scalar properties can
            // still be null.
            alternatePlacerOrderNumber = alternatePlacerOrderNumberTemp.ToArray();
        }

        /// <summary>
        /// Returns a string representation of the Hl7 Segment.
        /// </summary>
        /// <param name="fieldSeperator">Character used to seperate the feilds in the segment.</param>
        /// <param name="encodingChars">Character array containing the Hl7 encoding characters.</param>
        /// <returns></returns>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // finalStr holds output that is already committed. tempStr holds separators for empty
            // fields that are still pending; they are flushed only when a later field has a value,
            // so trailing empty fields are never written.
            StringBuilder finalStr = new StringBuilder();
            StringBuilder tempStr = new StringBuilder();
            // fs is only a shorter name for the field separator; the repetition separator comes
            // from encodingChars instead.
            char fs = fieldSeperator;

            // The header already ends with a separator, so Set ID is appended with no leading
            // separator, and a null Set ID leaves nothing pending.
            finalStr.Append("OBR" + fs);

            // For example, if only setIdObr is "1", the output is "OBR|1|||": the forced flush at
            // Universal Service Identifier keeps the fields up to it, and everything after it is
            // trimmed.
            if (setIdObr != null)
            {
                // Trace: with a null Set ID and placerOrderNumber written as "P", nothing is added
                // here and the next branch appends "|P", giving "OBR||P". The header's own
                // separator marks the empty first field.
                tempStr.Append(setIdObr.ToString(encodingChars));
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }

            // Every optional scalar below follows this pattern. When present, its separator and
            // value are added to tempStr, which may already hold queued separators, and the whole
            // buffer is committed. When absent, only its separator is queued. Dropping a queued
            // separator in an else branch would shift every later field one position left.
            if (placerOrderNumber != null)
            {
                tempStr.Append(fs);
                tempStr.Append(placerOrderNumber.ToString(encodingChars));
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            // Trace: with setIdObr "1", placerOrderNumber null and fillerOrderNumber "F", the
            // placer branch queues "|", this branch makes tempStr "||F" and commits it, and the
            // result is "OBR|1||F".
            if (fillerOrderNumber != null)
            {
                tempStr.Append(fs);
                tempStr.Append(fillerOrderNumber.ToString(encodingChars));
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            if (universalServiceIdentifier != null)
            {
                tempStr.Append(fs);
                tempStr.Append(universalServiceIdentifier.ToString(encodingChars));
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
            {
                // This is the only else branch that commits instead of queuing. With every
                // property null, the result is "OBR||||": the header separator plus the three
                // separators for positions 2 to 4.
                tempStr.Append(fs);
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }

            // This is a null check, not an emptiness check, so an empty string set by a caller
            // counts as present. With setIdObr "1" and priority "", this branch commits "|" after
            // "OBR|1|||", giving "OBR|1||||". Parser never assigns an empty string, because it
            // skips empty fields.
            if (priority != null)
            {
                tempStr.Append(fs);
                tempStr.Append(priority);
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            // Appended verbatim like priority, with no data type formatting.
            if (requestedDateTime != null)
            {
                tempStr.Append(fs);
                tempStr.Append(requestedDateTime);
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            // Presence depends only on the reference: a non-null data type object commits the
            // queued separators and is written even if its ToString returns an empty string.
            if (observationDateTime != null)
            {
                tempStr.Append(fs);
                tempStr.Append(observationDateTime.ToString(encodingChars));
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            if (observationEndDateTime != null)
            {
                tempStr.Append(fs);
                tempStr.Append(observationEndDateTime.ToString(encodingChars));
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            if (collectionVolume != null)
            {
                tempStr.Append(fs);
                tempStr.Append(collectionVolume.ToString(encodingChars));
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            // An empty array counts as absent, the same as null, so a parsed field with no
            // repetitions does not produce its own separator.
            if (collectorIdentifier != null && collectorIdentifier.Count() != 0)
            {
                // The leading separator, along with any pending ones, is flushed before the loop
                // so that tempStr starts empty; the Length check below then puts the repetition
                // separator only between items, never before the first one.
                tempStr.Append(fs);
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();

                foreach (XCN_DataType rep in collectorIdentifier)
                {
                    // encodingChars[REPETITION_SEPERATOR] is the repetition separator in the order the constructors
                    // use; with two items the output is "a~b" under the default characters.
                    if (tempStr.Length != 0)
                        tempStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    // A null element in the array would throw here, because each item's ToString
                    // is called directly.
                    tempStr.Append(rep.ToString(encodingChars));
                }

                // Commits the joined repetitions. tempStr must be reset here because the next
                // field's separators are queued in it; leftover item text would otherwise be
                // committed a second time.
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            // Position 11 after the segment name, matching split index 10 in Parser.
            if (specimenActionCode != null)
            {
                tempStr.Append(fs);
                tempStr.Append(specimenActionCode.ToString(encodingChars));
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            if (dangerCode != null)
            {
                tempStr.Append(fs);
                tempStr.Append(dangerCode.ToString(encodingChars));
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            if (relevantClinicalInformation != null)
            {
                tempStr.Append(fs);
                tempStr.Append(relevantClinicalInformation.ToString(encodingChars));
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            // Raw string at position 14, appended without encoding.
            if (specimenReceivedDateTime != null)
            {
                tempStr.Append(fs);
                tempStr.Append(specimenReceivedDateTime);
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            if (specimenSource != null)
            {
                tempStr.Append(fs);
                tempStr.Append(specimenSource);
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            // Trace: with two providers whose ToString results are "A" and "B" and nothing queued,
            // this block commits "|" and then "A~B" under the default characters, so the field
            // reads "|A~B".
            if (orderingProvider != null && orderingProvider.Count() != 0)
            {
                tempStr.Append(fs);
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();

                foreach (XCN_DataType rep in orderingProvider)
                {
                    if (tempStr.Length != 0)
                        tempStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    tempStr.Append(rep.ToString(encodingChars));
                }

                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            // Same repetition handling as collectorIdentifier, with XTN_DataType items from split
            // index 16.
            if (orderCallbackPhoneNumber != null && orderCallbackPhoneNumber.Count() != 0)
            {
                tempStr.Append(fs);
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();

                foreach (XTN_DataType rep in orderCallbackPhoneNumber)
                {
                    if (tempStr.Length != 0)
                        tempStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    tempStr.Append(rep.ToString(encodingChars));
                }

                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            // The placer and filler fields occupy split indexes 17 to 20, and each is written as
            // one ST_DataType with no repetition handling.
            if (placerField1 != null)
            {
                tempStr.Append(fs);
                tempStr.Append(placerField1.ToString(encodingChars));
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            if (placerField2 != null)
            {
                tempStr.Append(fs);
                tempStr.Append(placerField2.ToString(encodingChars));
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            if (fillerField1 != null)
            {
                tempStr.Append(fs);
                tempStr.Append(fillerField1.ToString(encodingChars));
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            if (fillerField2 != null)
            {
                tempStr.Append(fs);
                tempStr.Append(fillerField2.ToString(encodingChars));
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            // Position 22 after the segment name; how the date is rendered is left to
            // DTM_DataType's ToString.
            if (resultsRptStatusChngDateTime != null)
            {
                tempStr.Append(fs);
                tempStr.Append(resultsRptStatusChngDateTime.ToString(encodingChars));
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            if (chargeToPractice != null)
            {
                tempStr.Append(fs);
                tempStr.Append(chargeToPractice.ToString(encodingChars));
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            if (diagnosticServSectId != null)
            {
                tempStr.Append(fs);
                tempStr.Append(diagnosticServSectId.ToString(encodingChars));
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            if (resultStatus != null)
            {
                tempStr.Append(fs);
                tempStr.Append(resultStatus.ToString(encodingChars));
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            if (parentResult != null)
            {
                tempStr.Append(fs);
                tempStr.Append(parentResult.ToString(encodingChars));
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            // Round trip: a parsed field "a~b" becomes ["a", "b"] and is joined again here as
            // "a~b" with the default characters. Passing a different repetition character to this
            // method changes the joined text.
            if (quantityTiming != null && quantityTiming.Count() != 0)
            {
                tempStr.Append(fs);
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();

                // Quantity/timing items are plain strings and are appended without encoding, so
                // any separator characters inside them pass straight into the output.
                foreach (string rep in quantityTiming)
                {
                    if (tempStr.Length != 0)
                        tempStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    tempStr.Append(rep);
                }

                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            // Result copies come from split index 27 and use the same join as the other
            // XCN_DataType arrays.
            if (resultCopiesTo != null && resultCopiesTo.Count() != 0)
            {
                tempStr.Append(fs);
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();

                foreach (XCN_DataType rep in resultCopiesTo)
                {
                    if (tempStr.Length != 0)
                        tempStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    tempStr.Append(rep.ToString(encodingChars));
                }

                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            // A single EIP_DataType from split index 28, written with no repetition handling.
            if (parent != null)
            {
                tempStr.Append(fs);
                tempStr.Append(parent.ToString(encodingChars));
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            if (transportationMode != null)
            {
                tempStr.Append(fs);
                tempStr.Append(transportationMode.ToString(encodingChars));
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            if (reasonForStudy != null && reasonForStudy.Count() != 0)
            {
                tempStr.Append(fs);
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();

                foreach (CWE_DataType rep in reasonForStudy)
                {
                    if (tempStr.Length != 0)
                        tempStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    tempStr.Append(rep.ToString(encodingChars));
                }

                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            // Written as one NDL_DataType; the three branches after it join arrays of the same
            // type.
            if (principalResultInterpreter != null)
            {
                tempStr.Append(fs);
                tempStr.Append(principalResultInterpreter.ToString(encodingChars));
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            if (assistantResultInterpreter != null && assistantResultInterpreter.Count() != 0)
            {
                tempStr.Append(fs);
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();

                foreach (NDL_DataType rep in assistantResultInterpreter)
                {
                    if (tempStr.Length != 0)
                        tempStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    tempStr.Append(rep.ToString(encodingChars));
                }

                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            if (technician != null && technician.Count() != 0)
            {
                tempStr.Append(fs);
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();

                foreach (NDL_DataType rep in technician)
                {
                    if (tempStr.Length != 0)
                        tempStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    tempStr.Append(rep.ToString(encodingChars));
                }

                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            if (transcriptionist != null && transcriptionist.Count() != 0)
            {
                tempStr.Append(fs);
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();

                foreach (NDL_DataType rep in transcriptionist)
                {
                    if (tempStr.Length != 0)
                        tempStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    tempStr.Append(rep.ToString(encodingChars));
                }

                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            // From here to the end, fields map to split indexes 35 to 52. Keeping this order the
            // same as Parser's branches is what keeps the positions aligned.
            if (scheduledDateTime != null)
            {
                tempStr.Append(fs);
                tempStr.Append(scheduledDateTime.ToString(encodingChars));
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            if (numberOfSampleContainers != null)
            {
                tempStr.Append(fs);
                tempStr.Append(numberOfSampleContainers.ToString(encodingChars));
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            // Split index 37. When this field is absent, its queued separator is written only if
            // some later field is present.
            if (transportLogisticsOfCollectedSample != null && transportLogisticsOfCollectedSample.Count() != 0)
            {
                tempStr.Append(fs);
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();

                foreach (CWE_DataType rep in transportLogisticsOfCollectedSample)
                {
                    if (tempStr.Length != 0)
                        tempStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    tempStr.Append(rep.ToString(encodingChars));
                }

                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            if (collectorSComment != null && collectorSComment.Count() != 0)
            {
                tempStr.Append(fs);
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();

                foreach (CWE_DataType rep in collectorSComment)
                {
                    if (tempStr.Length != 0)
                        tempStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    tempStr.Append(rep.ToString(encodingChars));
                }

                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            // Split indexes 39 to 41 are single values written in sequence; each absent one in a
            // run queues one separator.
            if (transportArrangementResponsibility != null)
            {
                tempStr.Append(fs);
                tempStr.Append(transportArrangementResponsibility.ToString(encodingChars));
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            if (transportArranged != null)
            {
                tempStr.Append(fs);
                tempStr.Append(transportArranged.ToString(encodingChars));
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            if (escortRequired != null)
            {
                tempStr.Append(fs);
                tempStr.Append(escortRequired.ToString(encodingChars));
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            // Split index 42, joined like the other CWE_DataType arrays.
            if (plannedPatientTransportComment != null && plannedPatientTransportComment.Count() != 0)
            {
                tempStr.Append(fs);
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();

                foreach (CWE_DataType rep in plannedPatientTransportComment)
                {
                    if (tempStr.Length != 0)
                        tempStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    tempStr.Append(rep.ToString(encodingChars));
                }

                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            // procedureCode is a single CNE_DataType from split index 43, while its modifiers at
            // split index 44 are an array of the same type.
            if (procedureCode != null)
            {
                tempStr.Append(fs);
                tempStr.Append(procedureCode.ToString(encodingChars));
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            if (procedureCodeModifier != null && procedureCodeModifier.Count() != 0)
            {
                tempStr.Append(fs);
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();

                foreach (CNE_DataType rep in procedureCodeModifier)
                {
                    if (tempStr.Length != 0)
                        tempStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    tempStr.Append(rep.ToString(encodingChars));
                }

                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            if (placerSupplementalServiceInformation != null && placerSupplementalServiceInformation.Count() != 0)
            {
                tempStr.Append(fs);
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();

                foreach (CWE_DataType rep in placerSupplementalServiceInformation)
                {
                    if (tempStr.Length != 0)
                        tempStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    tempStr.Append(rep.ToString(encodingChars));
                }

                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            if (fillerSupplementalServiceInformation != null && fillerSupplementalServiceInformation.Count() != 0)
            {
                tempStr.Append(fs);
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();

                foreach (CWE_DataType rep in fillerSupplementalServiceInformation)
                {
                    if (tempStr.Length != 0)
                        tempStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    tempStr.Append(rep.ToString(encodingChars));
                }

                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            // Split indexes 47 to 51 are single values; as soon as any one of them is present, the
            // separators queued by earlier absent fields are committed.
            if (medicallyNecessaryDuplicateProcedureReason != null)
            {
                tempStr.Append(fs);
                tempStr.Append(medicallyNecessaryDuplicateProcedureReason.ToString(encodingChars));
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            if (resultHandling != null)
            {
                tempStr.Append(fs);
                tempStr.Append(resultHandling.ToString(encodingChars));
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            if (parentUniversalServiceIdentifier != null)
            {
                tempStr.Append(fs);
                tempStr.Append(parentUniversalServiceIdentifier.ToString(encodingChars));
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            if (observationGroupId != null)
            {
                tempStr.Append(fs);
                tempStr.Append(observationGroupId.ToString(encodingChars));
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            // Trace: with parentObservationGroupId present and alternatePlacerOrderNumber empty,
            // the output ends right after this value, because the separator queued for the last
            // field is discarded.
            if (parentObservationGroupId != null)
            {
                tempStr.Append(fs);
                tempStr.Append(parentObservationGroupId.ToString(encodingChars));
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            // This is the last field, so when it is absent the separator added in the else branch
            // is left unflushed and the line ends at the last field that has a value.
            if (alternatePlacerOrderNumber != null && alternatePlacerOrderNumber.Count() != 0)
            {
                // Only a non-empty array reaches this point. Its leading separator commits every
                // separator queued since the last present field, so this field lands at position
                // 53 after the segment name.
                tempStr.Append(fs);
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();

                foreach (CX_DataType rep in alternatePlacerOrderNumber)
                {
                    if (tempStr.Length != 0)
                        tempStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    tempStr.Append(rep.ToString(encodingChars));
                }

                // Commits the joined alternate placer order numbers as the final text of the
                // output.
                finalStr.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else { tempStr.Append(fs); }

            // The pending buffer is discarded here, so no trailing separators appear; the returned
            // text has no segment terminator.
            return finalStr.ToString();

        }
    }
}
