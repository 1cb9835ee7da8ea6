/*
 * Reads and writes the OBX segment's twenty-five fields. The text constructors hand the segment
 * string and separators to SegmentParser, and the Parser override turns each non-empty field into
 * a typed value by its index. The eight repeating fields are collected into arrays with one entry
 * per repetition. SegmentToString rebuilds the text in the same order, keeping separators for null
 * fields in a pending buffer. Because of that buffer, empty fields after the last populated one,
 * from the third field on, are left off the output. The fifth field stays raw text in both
 * directions.
 */
using HL7.DataTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Segments
{
    /// <summary>
    /// OBX segment.
    /// </summary>
    public class OBX_Segment : Segment
    {
        public SI_DataType setIdObx { get; set; }
        public ID_DataType valueType { get; set; }
        public CWE_DataType observationIdentifier { get; set; }
        public ST_DataType observationSubId { get; set; }
        /// <summary>
        /// Held as the field's raw text. Parser stores it without splitting on components or
        /// repetitions, and SegmentToString writes it back unchanged. Any separators inside it must
        /// already match the ones used for output.
        /// </summary>
        public String observationValue { get; set; }
        public CWE_DataType units { get; set; }
        public ST_DataType referencesRange { get; set; }
        /// <summary>
        /// Repeating fields are held as arrays. Parser leaves them empty rather than null when the
        /// field is blank, and gives them one element per repetition.
        /// </summary>
        public CWE_DataType[] interpretationCodes { get; set; }
        public NM_DataType probability { get; set; }
        public ID_DataType natureOfAbnormalTest { get; set; }
        public ID_DataType observationResultStatus { get; set; }
        public DTM_DataType effectiveDateOfReferenceRange { get; set; }
        public ST_DataType userDefinedAccessChecks { get; set; }
        public DTM_DataType dateTimeOfTheObservation { get; set; }
        public CWE_DataType producerSId { get; set; }
        public XCN_DataType[] responsibleObserver { get; set; }
        public CWE_DataType[] observationMethod { get; set; }
        public EI_DataType[] equipmentInstanceIdentifier { get; set; }
        public DTM_DataType dateTimeOfTheAnalysis { get; set; }
        public CWE_DataType[] observationSite { get; set; }
        public EI_DataType observationInstanceIdentifier { get; set; }
        public CNE_DataType moodCode { get; set; }
        public XON_DataType[] performingOrganizationName { get; set; }
        public XAD_DataType[] performingOrganizationAddress { get; set; }
        public XCN_DataType[] performingOrganizationMedicalDirector { get; set; }

        /// <summary>
        /// Leaves every property null, including the eight arrays. SegmentToString checks each one
        /// for null, so it can run on an instance that was never parsed.
        /// </summary>
        public OBX_Segment()
            : base()
        {
        }

        /// <summary>
        /// Parses with '|' as the field separator and '^', '~', backslash, '&amp;' as encoding
        /// characters, in that order.
        /// </summary>
        public OBX_Segment(String str)
            : base()
        {
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// encodingChars is indexed by REPETITION_SEPERATOR in both parsing and output, so it has
        /// to follow the same order as the default array.
        /// </summary>
        public OBX_Segment(String str, char fieldSeperator, char[] encodingChars)
            : base()
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Fields past index 24 are dropped. Empty fields are skipped, so a single-value property
        /// keeps whatever it held before.
        /// </summary>
        protected override void Parser(String str, char fieldSeperator, char[] encodingChars)
        {
            // Each repeating field gets a list. Every index is visited once, and its text is split
            // on the repetition character, so a list gets one entry per repetition.
            List<CWE_DataType> interpretationCodesList = new List<CWE_DataType>();
            List<XCN_DataType> responsibleObserverList = new List<XCN_DataType>();
            List<CWE_DataType> observationMethodList = new List<CWE_DataType>();
            List<EI_DataType> equipmentInstanceIdentifierList = new List<EI_DataType>();
            List<CWE_DataType> observationSiteList = new List<CWE_DataType>();
            List<XON_DataType> performingOrganizationNameList = new List<XON_DataType>();
            List<XAD_DataType> performingOrganizationAddressList = new List<XAD_DataType>();
            List<XCN_DataType> performingOrganizationMedicalDirectorList = new List<XCN_DataType>();

            // Index 0 here is the value that SegmentToString writes straight after "OBX" and the
            // separator, so the indexes below match the output order.
            String[] fields = RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < fields.Length; i++)
            {
                if (!fields[i].Equals(""))
                {
                    // The chain is keyed on the zero-based index, so index 4 is the fifth field
                    // (observationValue) and index 7 is the eighth (interpretationCodes). For a
                    // repeating field, the text "A~B" with '~' as the repetition character yields
                    // two entries. An empty repetition between two separators still yields an
                    // entry built from an empty string.
                    if (i == 0)
                        setIdObx = new SI_DataType(fields[i], encodingChars);
                    else if (i == 1)
                        valueType = new ID_DataType(fields[i], encodingChars);
                    else if (i == 2)
                        observationIdentifier = new CWE_DataType(fields[i], encodingChars);
                    else if (i == 3)
                        observationSubId = new ST_DataType(fields[i], encodingChars);
                    else if (i == 4)
                        observationValue = fields[i];
                    else if (i == 5)
                        units = new CWE_DataType(fields[i], encodingChars);
                    else if (i == 6)
                        referencesRange = new ST_DataType(fields[i], encodingChars);
                    else if (i == 7)
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            interpretationCodesList.Add(new CWE_DataType(rep, encodingChars));
                    else if (i == 8)
                        probability = new NM_DataType(fields[i], encodingChars);
                    else if (i == 9)
                        natureOfAbnormalTest = new ID_DataType(fields[i], encodingChars);
                    else if (i == 10)
                        observationResultStatus = new ID_DataType(fields[i], encodingChars);
                    else if (i == 11)
                        effectiveDateOfReferenceRange = new DTM_DataType(fields[i], encodingChars);
                    else if (i == 12)
                        userDefinedAccessChecks = new ST_DataType(fields[i], encodingChars);
                    else if (i == 13)
                        dateTimeOfTheObservation = new DTM_DataType(fields[i], encodingChars);
                    else if (i == 14)
                        producerSId = new CWE_DataType(fields[i], encodingChars);
                    else if (i == 15)
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            responsibleObserverList.Add(new XCN_DataType(rep, encodingChars));
                    else if (i == 16)
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            observationMethodList.Add(new CWE_DataType(rep, encodingChars));
                    else if (i == 17)
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            equipmentInstanceIdentifierList.Add(new EI_DataType(rep, encodingChars));
                    else if (i == 18)
                        dateTimeOfTheAnalysis = new DTM_DataType(fields[i], encodingChars);
                    else if (i == 19)
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            observationSiteList.Add(new CWE_DataType(rep, encodingChars));
                    else if (i == 20)
                        observationInstanceIdentifier = new EI_DataType(fields[i], encodingChars);
                    else if (i == 21)
                        moodCode = new CNE_DataType(fields[i], encodingChars);
                    else if (i == 22)
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            performingOrganizationNameList.Add(new XON_DataType(rep, encodingChars));
                    else if (i == 23)
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            performingOrganizationAddressList.Add(new XAD_DataType(rep, encodingChars));
                    else if (i == 24)
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            performingOrganizationMedicalDirectorList.Add(new XCN_DataType(rep, encodingChars));
                }
            }

            // The arrays are replaced on every parse, even when their field was absent. This
            // differs from the single-value properties, which are only set when their field has
            // text.
            interpretationCodes = interpretationCodesList.ToArray();
            responsibleObserver = responsibleObserverList.ToArray();
            observationMethod = observationMethodList.ToArray();
            equipmentInstanceIdentifier = equipmentInstanceIdentifierList.ToArray();
            observationSite = observationSiteList.ToArray();
            performingOrganizationName = performingOrganizationNameList.ToArray();
            performingOrganizationAddress = performingOrganizationAddressList.ToArray();
            performingOrganizationMedicalDirector = performingOrganizationMedicalDirectorList.ToArray();
        }

        /// <summary>
        /// Writes the fields in the order Parser reads them, using tmpBuilder as a buffer of
        /// separators for fields not yet written. A non-null field flushes that buffer, plus its
        /// own separator and value, into strb. From the third field on, a null field only adds to
        /// the buffer, so separators for trailing nulls are never flushed. Example: setIdObx 1,
        /// valueType NM and observationValue 5, with all else null, gives OBX|1|NM|||5, and the
        /// separators for the twenty later fields are dropped.
        /// </summary>
        protected override String SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder strb = new StringBuilder();
            StringBuilder tmpBuilder = new StringBuilder();
            char delim = fieldSeperator;

            strb.Append("OBX" + delim);
            // strb already ends with a separator, so the first field is written without one. A
            // null value writes nothing.
            if (setIdObx != null)
            {
                tmpBuilder.Append(setIdObx.ToString(encodingChars));
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            else
            {
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            // Unlike the later fields, the second field flushes its separator even when null. An
            // all-null segment therefore comes out as OBX||.
            if (valueType != null)
            {
                tmpBuilder.Append(delim);
                tmpBuilder.Append(valueType.ToString(encodingChars));
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            else
            {
                tmpBuilder.Append(delim);
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            if (observationIdentifier != null)
            {
                tmpBuilder.Append(delim);
                tmpBuilder.Append(observationIdentifier.ToString(encodingChars));
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            else
            {
                tmpBuilder.Append(delim);
            }
            if (observationSubId != null)
            {
                tmpBuilder.Append(delim);
                tmpBuilder.Append(observationSubId.ToString(encodingChars));
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            else
            {
                tmpBuilder.Append(delim);
            }
            // observationValue is a plain string, so it is appended as is, without encodingChars.
            if (observationValue != null)
            {
                tmpBuilder.Append(delim);
                tmpBuilder.Append(observationValue);
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            else
            {
                tmpBuilder.Append(delim);
            }
            if (units != null)
            {
                tmpBuilder.Append(delim);
                tmpBuilder.Append(units.ToString(encodingChars));
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            else
            {
                tmpBuilder.Append(delim);
            }
            if (referencesRange != null)
            {
                tmpBuilder.Append(delim);
                tmpBuilder.Append(referencesRange.ToString(encodingChars));
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            else
            {
                tmpBuilder.Append(delim);
            }
            // A repeating field first flushes the buffered separators and its own one, then writes
            // its entries into the emptied tmpBuilder. A null or zero-length array is treated like
            // a null single field and only buffers a separator.
            if (interpretationCodes != null && interpretationCodes.Count() != 0)
            {
                tmpBuilder.Append(delim);
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
                foreach (CWE_DataType data in interpretationCodes)
                {
                    // tmpBuilder was just emptied, so its length stays zero until an entry has
                    // written text. That length decides whether a repetition separator goes before
                    // the next entry.
                    if (tmpBuilder.Length != 0)
                        tmpBuilder.Append(encodingChars[REPETITION_SEPERATOR]);
                    tmpBuilder.Append(data.ToString(encodingChars));
                }
                // Flushing and resetting here matters. If entry text stayed in tmpBuilder, the
                // next field would flush it again as if it were pending separators.
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            else
            {
                tmpBuilder.Append(delim);
            }
            if (probability != null)
            {
                tmpBuilder.Append(delim);
                tmpBuilder.Append(probability.ToString(encodingChars));
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            else
            {
                tmpBuilder.Append(delim);
            }
            if (natureOfAbnormalTest != null)
            {
                tmpBuilder.Append(delim);
                tmpBuilder.Append(natureOfAbnormalTest.ToString(encodingChars));
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            else
            {
                tmpBuilder.Append(delim);
            }
            if (observationResultStatus != null)
            {
                tmpBuilder.Append(delim);
                tmpBuilder.Append(observationResultStatus.ToString(encodingChars));
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            else
            {
                tmpBuilder.Append(delim);
            }
            if (effectiveDateOfReferenceRange != null)
            {
                tmpBuilder.Append(delim);
                tmpBuilder.Append(effectiveDateOfReferenceRange.ToString(encodingChars));
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            else
            {
                tmpBuilder.Append(delim);
            }
            if (userDefinedAccessChecks != null)
            {
                tmpBuilder.Append(delim);
                tmpBuilder.Append(userDefinedAccessChecks.ToString(encodingChars));
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            else
            {
                tmpBuilder.Append(delim);
            }
            if (dateTimeOfTheObservation != null)
            {
                tmpBuilder.Append(delim);
                tmpBuilder.Append(dateTimeOfTheObservation.ToString(encodingChars));
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            else
            {
                tmpBuilder.Append(delim);
            }
            if (producerSId != null)
            {
                tmpBuilder.Append(delim);
                tmpBuilder.Append(producerSId.ToString(encodingChars));
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            else
            {
                tmpBuilder.Append(delim);
            }
            // Example: if producerSId is null and this array holds two entries whose text is A and
            // B, the output gets two separators followed by A~B, with '~' as the repetition
            // character and nothing pending before producerSId.
            if (responsibleObserver != null && responsibleObserver.Count() != 0)
            {
                tmpBuilder.Append(delim);
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
                foreach (XCN_DataType data in responsibleObserver)
                {
                    if (tmpBuilder.Length != 0)
                        tmpBuilder.Append(encodingChars[REPETITION_SEPERATOR]);
                    tmpBuilder.Append(data.ToString(encodingChars));
                }
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            else
            {
                tmpBuilder.Append(delim);
            }
            if (observationMethod != null && observationMethod.Count() != 0)
            {
                tmpBuilder.Append(delim);
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
                foreach (CWE_DataType data in observationMethod)
                {
                    if (tmpBuilder.Length != 0)
                        tmpBuilder.Append(encodingChars[REPETITION_SEPERATOR]);
                    tmpBuilder.Append(data.ToString(encodingChars));
                }
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            else
            {
                tmpBuilder.Append(delim);
            }
            if (equipmentInstanceIdentifier != null && equipmentInstanceIdentifier.Count() != 0)
            {
                tmpBuilder.Append(delim);
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
                foreach (EI_DataType data in equipmentInstanceIdentifier)
                {
                    if (tmpBuilder.Length != 0)
                        tmpBuilder.Append(encodingChars[REPETITION_SEPERATOR]);
                    tmpBuilder.Append(data.ToString(encodingChars));
                }
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            else
            {
                tmpBuilder.Append(delim);
            }
            if (dateTimeOfTheAnalysis != null)
            {
                tmpBuilder.Append(delim);
                tmpBuilder.Append(dateTimeOfTheAnalysis.ToString(encodingChars));
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            else
            {
                tmpBuilder.Append(delim);
            }
            if (observationSite != null && observationSite.Count() != 0)
            {
                tmpBuilder.Append(delim);
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
                foreach (CWE_DataType data in observationSite)
                {
                    if (tmpBuilder.Length != 0)
                        tmpBuilder.Append(encodingChars[REPETITION_SEPERATOR]);
                    tmpBuilder.Append(data.ToString(encodingChars));
                }
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            else
            {
                tmpBuilder.Append(delim);
            }
            // A single-value field that follows an empty repeating field takes that field's
            // buffered separator. With nothing pending before observationSite, an empty
            // observationSite and this field's text X, the flush adds two separators and then X.
            if (observationInstanceIdentifier != null)
            {
                tmpBuilder.Append(delim);
                tmpBuilder.Append(observationInstanceIdentifier.ToString(encodingChars));
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            else
            {
                tmpBuilder.Append(delim);
            }
            if (moodCode != null)
            {
                tmpBuilder.Append(delim);
                tmpBuilder.Append(moodCode.ToString(encodingChars));
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            else
            {
                tmpBuilder.Append(delim);
            }
            if (performingOrganizationName != null && performingOrganizationName.Count() != 0)
            {
                tmpBuilder.Append(delim);
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
                foreach (XON_DataType data in performingOrganizationName)
                {
                    if (tmpBuilder.Length != 0) tmpBuilder.Append(encodingChars[REPETITION_SEPERATOR]);
                    tmpBuilder.Append(data.ToString(encodingChars));
                }
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            else
            {
                tmpBuilder.Append(delim);
            }
            if (performingOrganizationAddress != null && performingOrganizationAddress.Count() != 0)
            {
                tmpBuilder.Append(delim);
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
                foreach (XAD_DataType data in performingOrganizationAddress)
                {
                    if (tmpBuilder.Length != 0) tmpBuilder.Append(encodingChars[REPETITION_SEPERATOR]);
                    tmpBuilder.Append(data.ToString(encodingChars));
                }
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            else
            {
                tmpBuilder.Append(delim);
            }
            // When this last field is null, the separator it buffers is never flushed. A segment
            // whose final populated field is the twenty-fourth therefore ends with that field's
            // value and no trailing separator.
            if (performingOrganizationMedicalDirector != null && performingOrganizationMedicalDirector.Count() != 0)
            {
                tmpBuilder.Append(delim);
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
                foreach (XCN_DataType data in performingOrganizationMedicalDirector)
                {
                    if (tmpBuilder.Length != 0) tmpBuilder.Append(encodingChars[REPETITION_SEPERATOR]);
                    tmpBuilder.Append(data.ToString(encodingChars));
                }
                strb.Append(tmpBuilder);
                tmpBuilder = new StringBuilder();
            }
            else
            {
                tmpBuilder.Append(delim);
            }
            // Only strb is returned. Anything still in tmpBuilder at this point is the separators
            // of trailing null fields.
            return strb.ToString();
        }

    }
}
