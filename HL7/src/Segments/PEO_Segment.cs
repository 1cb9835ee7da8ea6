/*
 * Reads and writes a PEO segment as 25 typed properties. The Parser override maps split field text
 * to those properties by position, and SegmentToString turns them back into one delimited line.
 * Fields that may repeat are held as arrays of data-type objects, and the rest as single objects.
 * The string constructors hand parsing to the inherited SegmentParser, while the parameterless one
 * leaves every property null for a caller to fill. On output, null properties and empty arrays are
 * treated alike, and separators for empty fields from the fourth field onward are held back until
 * a later field has a value.
 */
using HL7.DataTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Segments
{
    /// <summary>
    /// Properties are declared in field order, and both the index checked in Parser and the order
    /// of blocks in SegmentToString follow that same order. A new field must therefore go at the
    /// same position in all three places, or values shift into the wrong properties.
    /// </summary>
    public class PEO_Segment : Segment
    {
        /// <summary>
        /// Repeatable fields are arrays. After Parser runs they are never null: a blank field gives
        /// an empty array. An instance built by the parameterless constructor leaves them null
        /// until a caller sets them.
        /// </summary>
        public CWE_DataType[] eventIdentifiersUsed { get; set; }
        public CWE_DataType[] eventSymptomDiagnosisCode { get; set; }
        /// <summary>
        /// Single-valued fields such as this one are assigned only when their text is non-empty, so
        /// a blank field leaves the property null in a freshly built segment.
        /// </summary>
        public DTM_DataType eventOnsetDateTime { get; set; }
        public DTM_DataType eventExacerbationDateTime { get; set; }
        public DTM_DataType eventImprovedDateTime { get; set; }
        public DTM_DataType eventEndedDataTime { get; set; }
        public XAD_DataType[] eventLocationOccurredAddress { get; set; }
        public ID_DataType[] eventQualification { get; set; }
        /// <summary>
        /// These ID fields are read and written as one value each, unlike the eventQualification
        /// and eventOutcome arrays beside them.
        /// </summary>
        public ID_DataType eventSerious { get; set; }
        public ID_DataType eventExpected { get; set; }
        public ID_DataType[] eventOutcome { get; set; }
        public ID_DataType patientOutcome { get; set; }
        public FT_DataType[] eventDescriptionFromOthers { get; set; }
        public FT_DataType[] eventDescriptionFromOriginalReporter { get; set; }
        public FT_DataType[] eventDescriptionFromPatient { get; set; }
        public FT_DataType[] eventDescriptionFromPractitioner { get; set; }
        public FT_DataType[] eventDescriptionFromAutopsy { get; set; }
        public CWE_DataType[] causeOfDeath { get; set; }
        public XPN_DataType[] primaryObserverName { get; set; }
        public XAD_DataType[] primaryObserverAddress { get; set; }
        public XTN_DataType[] primaryObserverTelephone { get; set; }
        public ID_DataType primaryObserverSQualification { get; set; }
        public ID_DataType confirmationProvidedBy { get; set; }
        public DTM_DataType primaryObserverAwareDateTime { get; set; }
        /// <summary>
        /// This is the last property, read from index 24; split text at any higher index is not
        /// stored anywhere.
        /// </summary>
        public ID_DataType primaryObserverSIdentityMayBeDivulged { get; set; }

        /// <summary>
        /// Every property stays null here, and SegmentToString accepts that, writing only the
        /// segment name and separators.
        /// </summary>
        public PEO_Segment()
            : base()
        {

        }

        /// <summary>
        /// Uses '|' as the field separator and the encoding characters in the order component,
        /// repetition, escape, subcomponent. SegmentToString joins repeated values with
        /// encodingChars[REPETITION_SEPERATOR], so a caller passing its own array must keep this order.
        /// </summary>
        public PEO_Segment(string str)
            : this(str, '|', new char[] { '^', '~', '\\', '&' })
        {
        }

        /// <summary>
        /// The separator and encoding characters are used exactly as given. encodingChars must hold
        /// the repetition character at index REPETITION_SEPERATOR, because Parser splits repeatable
        /// fields on it.
        /// </summary>
        public PEO_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            // SegmentParser is inherited; the PEO-specific mapping from field position to property
            // lives in the Parser override below.
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Parser only sets properties and throws nothing of its own. A field index that matches no
        /// branch is ignored, and a field that is an empty string is skipped before any branch is
        /// tried.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Each repeatable field collects into a list that becomes an array after the loop.
            // The field text is split on the repetition character, and each repetition goes to its
            // own data-type constructor.
            List<CWE_DataType> eventIdentifiersUsedList = new List<CWE_DataType>();
            List<CWE_DataType> eventSymptomDiagnosisCodeList = new List<CWE_DataType>();
            List<XAD_DataType> eventLocationOccurredAddressList = new List<XAD_DataType>();
            List<ID_DataType> eventQualificationList = new List<ID_DataType>();
            List<ID_DataType> eventOutcomeList = new List<ID_DataType>();
            List<FT_DataType> eventDescriptionFromOthersList = new List<FT_DataType>();
            List<FT_DataType> eventDescriptionFromOriginalReporterList = new List<FT_DataType>();
            List<FT_DataType> eventDescriptionFromPatientList = new List<FT_DataType>();
            List<FT_DataType> eventDescriptionFromPractitionerList = new List<FT_DataType>();
            List<FT_DataType> eventDescriptionFromAutopsyList = new List<FT_DataType>();
            List<CWE_DataType> causeOfDeathList = new List<CWE_DataType>();
            List<XPN_DataType> primaryObserverNameList = new List<XPN_DataType>();
            List<XAD_DataType> primaryObserverAddressList = new List<XAD_DataType>();
            List<XTN_DataType> primaryObserverTelephoneList = new List<XTN_DataType>();
            // The code treats index 0 of this array as eventIdentifiersUsed. This matches
            // SegmentToString, which writes the field at index i after i + 1 separators following
            // the segment name.
            string[] strFldAry = RemoveSegHeadAndSplit(str, fieldSeperator);
            // An if-else chain on the index picks the target property. Each iteration matches at
            // most one branch, and indices 25 and above fall through with no effect.
            for (int i = 0; i < strFldAry.Length; i++)
            {
                // Blank fields are skipped. An empty scalar therefore stays unassigned, and an
                // empty repeatable field adds nothing to its list, giving an empty array rather
                // than one holding an empty value.
                if (strFldAry[i] != "")
                {
                    // A repeatable field is split on the repetition character and every piece
                    // becomes one element, empty pieces included. With '~' as that character, the
                    // text a~~b yields three elements, the middle one built from an empty string.
                    // Scalar branches pass the whole text to one constructor without splitting.
                    if (i == 0) { foreach (string rep in strFldAry[i].Split(encodingChars[REPETITION_SEPERATOR])) eventIdentifiersUsedList.Add(new CWE_DataType(rep, encodingChars, false)); }
                    else if (i == 1) { foreach (string rep in strFldAry[i].Split(encodingChars[REPETITION_SEPERATOR])) eventSymptomDiagnosisCodeList.Add(new CWE_DataType(rep, encodingChars, false)); }
                    else if (i == 2) { eventOnsetDateTime = new DTM_DataType(strFldAry[i], encodingChars, false); }
                    else if (i == 3) { eventExacerbationDateTime = new DTM_DataType(strFldAry[i], encodingChars, false); }
                    else if (i == 4) { eventImprovedDateTime = new DTM_DataType(strFldAry[i], encodingChars, false); }
                    else if (i == 5) { eventEndedDataTime = new DTM_DataType(strFldAry[i], encodingChars, false); }
                    else if (i == 6) { foreach (string rep in strFldAry[i].Split(encodingChars[REPETITION_SEPERATOR])) eventLocationOccurredAddressList.Add(new XAD_DataType(rep, encodingChars, false)); }
                    else if (i == 7) { foreach (string rep in strFldAry[i].Split(encodingChars[REPETITION_SEPERATOR])) eventQualificationList.Add(new ID_DataType(rep, encodingChars, false)); }
                    else if (i == 8) { eventSerious = new ID_DataType(strFldAry[i], encodingChars, false); }
                    else if (i == 9) { eventExpected = new ID_DataType(strFldAry[i], encodingChars, false); }
                    else if (i == 10) { foreach (string rep in strFldAry[i].Split(encodingChars[REPETITION_SEPERATOR])) eventOutcomeList.Add(new ID_DataType(rep, encodingChars, false)); }
                    else if (i == 11) { patientOutcome = new ID_DataType(strFldAry[i], encodingChars, false); }
                    else if (i == 12) { foreach (string rep in strFldAry[i].Split(encodingChars[REPETITION_SEPERATOR])) eventDescriptionFromOthersList.Add(new FT_DataType(rep, encodingChars, false)); }
                    else if (i == 13) { foreach (string rep in strFldAry[i].Split(encodingChars[REPETITION_SEPERATOR])) eventDescriptionFromOriginalReporterList.Add(new FT_DataType(rep, encodingChars, false)); }
                    else if (i == 14) { foreach (string rep in strFldAry[i].Split(encodingChars[REPETITION_SEPERATOR])) eventDescriptionFromPatientList.Add(new FT_DataType(rep, encodingChars, false)); }
                    else if (i == 15) { foreach (string rep in strFldAry[i].Split(encodingChars[REPETITION_SEPERATOR])) eventDescriptionFromPractitionerList.Add(new FT_DataType(rep, encodingChars, false)); }
                    else if (i == 16) { foreach (string rep in strFldAry[i].Split(encodingChars[REPETITION_SEPERATOR])) eventDescriptionFromAutopsyList.Add(new FT_DataType(rep, encodingChars, false)); }
                    else if (i == 17) { foreach (string rep in strFldAry[i].Split(encodingChars[REPETITION_SEPERATOR])) causeOfDeathList.Add(new CWE_DataType(rep, encodingChars, false)); }
                    else if (i == 18) { foreach (string rep in strFldAry[i].Split(encodingChars[REPETITION_SEPERATOR])) primaryObserverNameList.Add(new XPN_DataType(rep, encodingChars, false)); }
                    else if (i == 19) { foreach (string rep in strFldAry[i].Split(encodingChars[REPETITION_SEPERATOR])) primaryObserverAddressList.Add(new XAD_DataType(rep, encodingChars, false)); }
                    else if (i == 20) { foreach (string rep in strFldAry[i].Split(encodingChars[REPETITION_SEPERATOR])) primaryObserverTelephoneList.Add(new XTN_DataType(rep, encodingChars, false)); }
                    else if (i == 21) { primaryObserverSQualification = new ID_DataType(strFldAry[i], encodingChars, false); }
                    else if (i == 22) { confirmationProvidedBy = new ID_DataType(strFldAry[i], encodingChars, false); }
                    else if (i == 23) { primaryObserverAwareDateTime = new DTM_DataType(strFldAry[i], encodingChars, false); }
                    else if (i == 24) { primaryObserverSIdentityMayBeDivulged = new ID_DataType(strFldAry[i], encodingChars, false); }
                }
            }
            // These conversions run after the loop, unconditionally, so each repeatable property
            // is replaced even when its field was absent, ending up as an empty array.
            eventIdentifiersUsed = eventIdentifiersUsedList.ToArray();
            eventSymptomDiagnosisCode = eventSymptomDiagnosisCodeList.ToArray();
            eventLocationOccurredAddress = eventLocationOccurredAddressList.ToArray();
            eventQualification = eventQualificationList.ToArray();
            eventOutcome = eventOutcomeList.ToArray();
            eventDescriptionFromOthers = eventDescriptionFromOthersList.ToArray();
            eventDescriptionFromOriginalReporter = eventDescriptionFromOriginalReporterList.ToArray();
            eventDescriptionFromPatient = eventDescriptionFromPatientList.ToArray();
            eventDescriptionFromPractitioner = eventDescriptionFromPractitionerList.ToArray();
            eventDescriptionFromAutopsy = eventDescriptionFromAutopsyList.ToArray();
            causeOfDeath = causeOfDeathList.ToArray();
            primaryObserverName = primaryObserverNameList.ToArray();
            primaryObserverAddress = primaryObserverAddressList.ToArray();
            primaryObserverTelephone = primaryObserverTelephoneList.ToArray();
        }

        /// <summary>
        /// Produces the segment text from the properties in field order, with fS between fields and
        /// the repetition character between values of a repeatable field. Each value is rendered by
        /// its own ToString(encodingChars, false). Two builders are used so that separators for
        /// empty fields can wait in eachFld while finished text goes to rtnSeg.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // This is the result; text enters it only when a branch flushes eachFld or appends a
            // joined field.
            StringBuilder rtnSeg = new StringBuilder();
            // eachFld collects the separators of empty fields. In branches that only append, those
            // separators reach rtnSeg when a later branch flushes eachFld, which keeps trailing
            // empty fields from adding separators.
            StringBuilder eachFld = new StringBuilder();
            char fS = fieldSeperator;
            // The separator after the name doubles as the one before field 0; every later field
            // supplies its own leading separator.
            rtnSeg.Append("PEO" + fS);
            // A null array and a zero-length array both count as an empty field. Count() is the
            // LINQ extension, which for an array gives its length.
            if (eventIdentifiersUsed != null && eventIdentifiersUsed.Count() != 0)
            {
                rtnSeg.Append(eachFld);
                eachFld = new StringBuilder();
                // Values are built in the freshly reset eachFld and written to rtnSeg as a whole
                // after the loop.
                foreach (CWE_DataType dataType in eventIdentifiersUsed)
                {
                    // Because eachFld was just reset, its length shows whether a value has been
                    // written yet, so no separator precedes the first value. For two values a and
                    // b with '~' as the repetition character, the field reads a~b.
                    if(eachFld.Length != 0) { eachFld.Append(encodingChars[REPETITION_SEPERATOR]); }
                    eachFld.Append(dataType.ToString(encodingChars, false));
                }
                rtnSeg.Append(eachFld);
                eachFld = new StringBuilder();
            }
            else
            {
                // For an empty field 0 nothing is recorded. The separator after the name already
                // marks it, and the next field adds its own leading separator.
            }
            // From field 1 on, a present repeatable field first adds its own separator to whatever
            // is pending, then flushes them together. That way, skipped empty fields get their
            // separators ahead of this field's values.
            if (eventSymptomDiagnosisCode != null && eventSymptomDiagnosisCode.Count() != 0)
            {
                eachFld.Append(fS);
                rtnSeg.Append(eachFld);
                eachFld = new StringBuilder();
                foreach (CWE_DataType dataType in eventSymptomDiagnosisCode)
                {
                    if (eachFld.Length != 0) { eachFld.Append(encodingChars[REPETITION_SEPERATOR]); }
                    eachFld.Append(dataType.ToString(encodingChars, false));
                }
                rtnSeg.Append(eachFld);
                eachFld = new StringBuilder();
            }
            else
            {
                // This branch only records the separator; it is written out when a later branch
                // flushes eachFld.
                eachFld.Append(fS);
            }
            // Scalar fields write their separator and value together and flush. For these fields,
            // a null property is the only thing that makes the field empty.
            if (eventOnsetDateTime != null)
            {
                // Example: with eventSymptomDiagnosisCode empty and this value rendering as v,
                // eachFld holds one pending separator and gains a second here. rtnSeg then goes
                // from PEO| to PEO|||v, placing v after three separators, as index 2 requires.
                eachFld.Append(fS);
                eachFld.Append(eventOnsetDateTime.ToString(encodingChars, false));
                rtnSeg.Append(eachFld);
                eachFld = new StringBuilder();
            }
            else
            {
                eachFld.Append(fS);
                rtnSeg.Append(eachFld);
                eachFld = new StringBuilder();
            }
            // From this field onward every empty branch only appends to eachFld. Separators for
            // empty fields at the end of the segment are therefore never flushed, and the output
            // ends at the last field that has a value.
            if (eventExacerbationDateTime != null)
            {
                eachFld.Append(fS);
                eachFld.Append(eventExacerbationDateTime.ToString(encodingChars, false));
                rtnSeg.Append(eachFld);
                eachFld = new StringBuilder();
            }
            else
            {
                // Example: with only fields 3 and 8 set, the separators for fields 4 to 7 wait
                // here and in the next branches. They then go out together with field 8's own
                // separator, five in total before its value.
                eachFld.Append(fS);
            }
            if (eventImprovedDateTime != null)
            {
                eachFld.Append(fS);
                eachFld.Append(eventImprovedDateTime.ToString(encodingChars, false));
                rtnSeg.Append(eachFld);
                eachFld = new StringBuilder();
            }
            else
            {
                eachFld.Append(fS);
            }
            if (eventEndedDataTime != null)
            {
                eachFld.Append(fS);
                eachFld.Append(eventEndedDataTime.ToString(encodingChars, false));
                rtnSeg.Append(eachFld);
                eachFld = new StringBuilder();
            }
            else
            {
                eachFld.Append(fS);
            }
            // Repeatable fields follow the pattern of field 1: flush the pending separators, then
            // join the values with encodingChars[REPETITION_SEPERATOR].
            if (eventLocationOccurredAddress != null && eventLocationOccurredAddress.Count() != 0)
            {
                // The pending separators and this field's own separator are flushed before the
                // loop. eachFld is then empty when the first address is written, so the length
                // check below starts a fresh join.
                eachFld.Append(fS);
                rtnSeg.Append(eachFld);
                eachFld = new StringBuilder();
                foreach (XAD_DataType dataType in eventLocationOccurredAddress)
                {
                    // This is the same join as in field 0: the repetition character goes in only
                    // once eachFld already holds text.
                    if (eachFld.Length != 0) { eachFld.Append(encodingChars[REPETITION_SEPERATOR]); }
                    eachFld.Append(dataType.ToString(encodingChars, false));
                }
                rtnSeg.Append(eachFld);
                eachFld = new StringBuilder();
            }
            else
            {
                eachFld.Append(fS);
            }
            if (eventQualification != null && eventQualification.Count() != 0)
            {
                eachFld.Append(fS);
                rtnSeg.Append(eachFld);
                eachFld = new StringBuilder();
                foreach (ID_DataType dataType in eventQualification)
                {
                    if (eachFld.Length != 0) { eachFld.Append(encodingChars[REPETITION_SEPERATOR]); }
                    eachFld.Append(dataType.ToString(encodingChars, false));
                }
                rtnSeg.Append(eachFld);
                eachFld = new StringBuilder();
            }
            else
            {
                eachFld.Append(fS);
            }
            // eventSerious and eventExpected are single ID values, each written by one ToString
            // call with no repetition join.
            if (eventSerious != null)
            {
                eachFld.Append(fS);
                eachFld.Append(eventSerious.ToString(encodingChars, false));
                rtnSeg.Append(eachFld);
                eachFld = new StringBuilder();
            }
            else
            {
                eachFld.Append(fS);
            }
            if (eventExpected != null)
            {
                eachFld.Append(fS);
                eachFld.Append(eventExpected.ToString(encodingChars, false));
                rtnSeg.Append(eachFld);
                eachFld = new StringBuilder();
            }
            else
            {
                eachFld.Append(fS);
            }
            // eventOutcome is repeatable, unlike eventSerious and eventExpected above and
            // patientOutcome below, so it is the only block of these four that joins values.
            if (eventOutcome != null && eventOutcome.Count() != 0)
            {
                eachFld.Append(fS);
                rtnSeg.Append(eachFld);
                eachFld = new StringBuilder();
                foreach (ID_DataType dataType in eventOutcome)
                {
                    if (eachFld.Length != 0) { eachFld.Append(encodingChars[REPETITION_SEPERATOR]); }
                    eachFld.Append(dataType.ToString(encodingChars, false));
                }
                rtnSeg.Append(eachFld);
                eachFld = new StringBuilder();
            }
            else
            {
                eachFld.Append(fS);
            }
            // patientOutcome is field 11, a single value written whole; a null here only adds a
            // pending separator.
            if (patientOutcome != null)
            {
                eachFld.Append(fS);
                eachFld.Append(patientOutcome.ToString(encodingChars, false));
                rtnSeg.Append(eachFld);
                eachFld = new StringBuilder();
            }
            else
            {
                eachFld.Append(fS);
            }
            // The five description blocks that follow, fields 12 to 16, repeat the repeatable
            // pattern over FT_DataType arrays. Their order must match indices 12 to 16 in Parser.
            if (eventDescriptionFromOthers != null && eventDescriptionFromOthers.Count() != 0)
            {
                eachFld.Append(fS);
                rtnSeg.Append(eachFld);
                eachFld = new StringBuilder();
                foreach (FT_DataType dataType in eventDescriptionFromOthers)
                {
                    if (eachFld.Length != 0) { eachFld.Append(encodingChars[REPETITION_SEPERATOR]); }
                    eachFld.Append(dataType.ToString(encodingChars, false));
                }
                rtnSeg.Append(eachFld);
                eachFld = new StringBuilder();
            }
            else
            {
                eachFld.Append(fS);
            }
            if (eventDescriptionFromOriginalReporter != null && eventDescriptionFromOriginalReporter.Count() != 0)
            {
                eachFld.Append(fS);
                rtnSeg.Append(eachFld);
                eachFld = new StringBuilder();
                foreach (FT_DataType dataType in eventDescriptionFromOriginalReporter)
                {
                    if (eachFld.Length != 0) { eachFld.Append(encodingChars[REPETITION_SEPERATOR]); }
                    eachFld.Append(dataType.ToString(encodingChars, false));
                }
                rtnSeg.Append(eachFld);
                eachFld = new StringBuilder();
            }
            else
            {
                eachFld.Append(fS);
            }
            if (eventDescriptionFromPatient != null && eventDescriptionFromPatient.Count() != 0)
            {
                eachFld.Append(fS);
                rtnSeg.Append(eachFld);
                eachFld = new StringBuilder();
                foreach (FT_DataType dataType in eventDescriptionFromPatient)
                {
                    if (eachFld.Length != 0) { eachFld.Append(encodingChars[REPETITION_SEPERATOR]); }
                    eachFld.Append(dataType.ToString(encodingChars, false));
                }
                rtnSeg.Append(eachFld);
                eachFld = new StringBuilder();
            }
            else
            {
                eachFld.Append(fS);
            }
            if (eventDescriptionFromPractitioner != null && eventDescriptionFromPractitioner.Count() != 0)
            {
                eachFld.Append(fS);
                rtnSeg.Append(eachFld);
                eachFld = new StringBuilder();
                foreach (FT_DataType dataType in eventDescriptionFromPractitioner)
                {
                    if (eachFld.Length != 0) { eachFld.Append(encodingChars[REPETITION_SEPERATOR]); }
                    eachFld.Append(dataType.ToString(encodingChars, false));
                }
                rtnSeg.Append(eachFld);
                eachFld = new StringBuilder();
            }
            else
            {
                eachFld.Append(fS);
            }
            if (eventDescriptionFromAutopsy != null && eventDescriptionFromAutopsy.Count() != 0)
            {
                eachFld.Append(fS);
                rtnSeg.Append(eachFld);
                eachFld = new StringBuilder();
                foreach (FT_DataType dataType in eventDescriptionFromAutopsy)
                {
                    if (eachFld.Length != 0) { eachFld.Append(encodingChars[REPETITION_SEPERATOR]); }
                    eachFld.Append(dataType.ToString(encodingChars, false));
                }
                rtnSeg.Append(eachFld);
                eachFld = new StringBuilder();
            }
            else
            {
                eachFld.Append(fS);
            }
            // causeOfDeath is field 17, and its CWE values are joined the same way as field 0's.
            if (causeOfDeath != null && causeOfDeath.Count() != 0)
            {
                eachFld.Append(fS);
                rtnSeg.Append(eachFld);
                eachFld = new StringBuilder();
                foreach (CWE_DataType dataType in causeOfDeath)
                {
                    if (eachFld.Length != 0) { eachFld.Append(encodingChars[REPETITION_SEPERATOR]); }
                    eachFld.Append(dataType.ToString(encodingChars, false));
                }
                rtnSeg.Append(eachFld);
                eachFld = new StringBuilder();
            }
            else
            {
                eachFld.Append(fS);
            }
            // Fields 18 to 20 are the primary observer name, address and telephone arrays. Their
            // order here must match indices 18, 19 and 20 in Parser.
            if (primaryObserverName != null && primaryObserverName.Count() != 0)
            {
                eachFld.Append(fS);
                rtnSeg.Append(eachFld);
                eachFld = new StringBuilder();
                foreach (XPN_DataType dataType in primaryObserverName)
                {
                    if (eachFld.Length != 0) { eachFld.Append(encodingChars[REPETITION_SEPERATOR]); }
                    eachFld.Append(dataType.ToString(encodingChars, false));
                }
                rtnSeg.Append(eachFld);
                eachFld = new StringBuilder();
            }
            else
            {
                eachFld.Append(fS);
            }
            if (primaryObserverAddress != null && primaryObserverAddress.Count() != 0)
            {
                eachFld.Append(fS);
                rtnSeg.Append(eachFld);
                eachFld = new StringBuilder();
                foreach (XAD_DataType dataType in primaryObserverAddress)
                {
                    if (eachFld.Length != 0) { eachFld.Append(encodingChars[REPETITION_SEPERATOR]); }
                    eachFld.Append(dataType.ToString(encodingChars, false));
                }
                rtnSeg.Append(eachFld);
                eachFld = new StringBuilder();
            }
            else
            {
                eachFld.Append(fS);
            }
            if (primaryObserverTelephone != null && primaryObserverTelephone.Count() != 0)
            {
                eachFld.Append(fS);
                rtnSeg.Append(eachFld);
                eachFld = new StringBuilder();
                foreach (XTN_DataType dataType in primaryObserverTelephone)
                {
                    if (eachFld.Length != 0) { eachFld.Append(encodingChars[REPETITION_SEPERATOR]); }
                    eachFld.Append(dataType.ToString(encodingChars, false));
                }
                rtnSeg.Append(eachFld);
                eachFld = new StringBuilder();
            }
            else
            {
                eachFld.Append(fS);
            }
            // The remaining fields, 21 to 24, are single values and follow the scalar pattern,
            // each flushing any separators still pending from fields 18 to 20.
            if (primaryObserverSQualification != null)
            {
                eachFld.Append(fS);
                eachFld.Append(primaryObserverSQualification.ToString(encodingChars, false));
                rtnSeg.Append(eachFld);
                eachFld = new StringBuilder();
            }
            else
            {
                eachFld.Append(fS);
            }
            if (confirmationProvidedBy != null)
            {
                eachFld.Append(fS);
                eachFld.Append(confirmationProvidedBy.ToString(encodingChars, false));
                rtnSeg.Append(eachFld);
                eachFld = new StringBuilder();
            }
            else
            {
                eachFld.Append(fS);
            }
            if (primaryObserverAwareDateTime != null)
            {
                eachFld.Append(fS);
                eachFld.Append(primaryObserverAwareDateTime.ToString(encodingChars, false));
                rtnSeg.Append(eachFld);
                eachFld = new StringBuilder();
            }
            else
            {
                eachFld.Append(fS);
            }
            // This is the last field. If it is null, its separator and any others still pending
            // stay in eachFld and never reach rtnSeg.
            if (primaryObserverSIdentityMayBeDivulged != null)
            {
                eachFld.Append(fS);
                eachFld.Append(primaryObserverSIdentityMayBeDivulged.ToString(encodingChars, false));
                rtnSeg.Append(eachFld);
                eachFld = new StringBuilder();
            }
            else
            {
                eachFld.Append(fS);
            }
            // Only rtnSeg is returned, so separators left in eachFld are dropped. For example, a
            // segment whose last set field is eventSerious ends right after that value, with no
            // separators for fields 9 to 24.
            return rtnSeg.ToString();
        }
    }
}
