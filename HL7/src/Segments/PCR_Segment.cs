/*
 * Holds the 23 fields of a PCR segment and converts them between delimited text and typed values.
 * Parser maps each field of the split text by its index onto a property, building arrays for the
 * four repeating fields (indices 11, 20, 21 and 22) and single values for the rest.
 * SegmentToString walks the same properties in the same order, writing the PCR header and then
 * each field behind a separator. Separators for empty fields are held back in a builder and
 * written only when a later field has a value, so the output ends at its last filled field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7;
using HL7.Segments;
using HL7.DataTypes;

namespace HL7.Segments
{
    public class PCR_Segment : Segment
    {
        /// <summary>
        /// Parser index 0 and the first field written after the header; the field order of these
        /// declarations matches both Parser and SegmentToString.
        /// </summary>
        private CWE_DataType _implicatedProduct;
        private IS_DataType _genericProduct;
        private CWE_DataType _productClass;
        private CQ_DataType _totalDurationOfTherapy;
        private DTM_DataType _productManufactureDate;
        private DTM_DataType _productExpirationDate;
        private DTM_DataType _productImplantationDate;
        private DTM_DataType _productExplantationDate;
        private CWE_DataType _singleUseDevice;
        private CWE_DataType _indicationForProductUse;
        private CWE_DataType _productProblem;
        /// <summary>
        /// One of the four repeating fields; Parser fills it from index 11 with one ST entry per
        /// repetition.
        /// </summary>
        private ST_DataType[] _productSerialLotNumber;
        private CWE_DataType _productAvailableForInspection;
        private CWE_DataType _productEvaluationPerformed;
        private CWE_DataType _productEvaluationStatus;
        private CWE_DataType _productEvaluationResults;
        private ID_DataType _evaluatedProductSource;
        private DTM_DataType _dateProductReturnedToManufacturer;
        private ID_DataType _deviceOperatorQualifications;
        private ID_DataType _relatednessAssessment;
        /// <summary>
        /// Indices 20 to 22 repeat, and each is kept as an array of ID values with one entry per
        /// repetition.
        /// </summary>
        private ID_DataType[] _actionTakenInResponseToTheEvent;
        private ID_DataType[] _eventCausalityObservations;
        private ID_DataType[] _indirectExposureMechanism;

        public CWE_DataType implicatedProduct
        {
            get { return _implicatedProduct; }
            set { _implicatedProduct = value; }
        }

        public IS_DataType genericProduct
        {
            get { return _genericProduct; }
            set { _genericProduct = value; }
        }

        public CWE_DataType productClass
        {
            get { return _productClass; }
            set { _productClass = value; }
        }

        public CQ_DataType totalDurationOfTherapy
        {
            get { return _totalDurationOfTherapy; }
            set { _totalDurationOfTherapy = value; }
        }

        public DTM_DataType productManufactureDate
        {
            get { return _productManufactureDate; }
            set { _productManufactureDate = value; }
        }

        public DTM_DataType productExpirationDate
        {
            get { return _productExpirationDate; }
            set { _productExpirationDate = value; }
        }

        public DTM_DataType productImplantationDate
        {
            get { return _productImplantationDate; }
            set { _productImplantationDate = value; }
        }

        public DTM_DataType productExplantationDate
        {
            get { return _productExplantationDate; }
            set { _productExplantationDate = value; }
        }

        public CWE_DataType singleUseDevice
        {
            get { return _singleUseDevice; }
            set { _singleUseDevice = value; }
        }

        public CWE_DataType indicationForProductUse
        {
            get { return _indicationForProductUse; }
            set { _indicationForProductUse = value; }
        }

        public CWE_DataType productProblem
        {
            get { return _productProblem; }
            set { _productProblem = value; }
        }

        /// <summary>
        /// Replaces the whole array; SegmentToString writes its entries in array order, joined by
        /// the repetition character.
        /// </summary>
        public ST_DataType[] productSerialLotNumber
        {
            get { return _productSerialLotNumber; }
            set { _productSerialLotNumber = value; }
        }

        public CWE_DataType productAvailableForInspection
        {
            get { return _productAvailableForInspection; }
            set { _productAvailableForInspection = value; }
        }

        public CWE_DataType productEvaluationPerformed
        {
            get { return _productEvaluationPerformed; }
            set { _productEvaluationPerformed = value; }
        }

        public CWE_DataType productEvaluationStatus
        {
            get { return _productEvaluationStatus; }
            set { _productEvaluationStatus = value; }
        }

        public CWE_DataType productEvaluationResults
        {
            get { return _productEvaluationResults; }
            set { _productEvaluationResults = value; }
        }

        public ID_DataType evaluatedProductSource
        {
            get { return _evaluatedProductSource; }
            set { _evaluatedProductSource = value; }
        }

        public DTM_DataType dateProductReturnedToManufacturer
        {
            get { return _dateProductReturnedToManufacturer; }
            set { _dateProductReturnedToManufacturer = value; }
        }

        public ID_DataType deviceOperatorQualifications
        {
            get { return _deviceOperatorQualifications; }
            set { _deviceOperatorQualifications = value; }
        }

        public ID_DataType relatednessAssessment
        {
            get { return _relatednessAssessment; }
            set { _relatednessAssessment = value; }
        }

        /// <summary>
        /// A null array and an empty array are written the same way, as a blank field.
        /// </summary>
        public ID_DataType[] actionTakenInResponseToTheEvent
        {
            get { return _actionTakenInResponseToTheEvent; }
            set { _actionTakenInResponseToTheEvent = value; }
        }

        public ID_DataType[] eventCausalityObservations
        {
            get { return _eventCausalityObservations; }
            set { _eventCausalityObservations = value; }
        }

        public ID_DataType[] indirectExposureMechanism
        {
            get { return _indirectExposureMechanism; }
            set { _indirectExposureMechanism = value; }
        }


        /// <summary>
        /// Leaves every field null, so the segment is built up through the setters.
        /// </summary>
        public PCR_Segment()
            : base()
        {

        }

        /// <summary>
        /// Uses a vertical bar as field separator and the encoding characters in the order ^, ~,
        /// backslash, &amp;.
        /// </summary>
        public PCR_Segment(string str)
            : base()
        {
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// For text that uses other delimiters; the same characters should be passed when writing
        /// the segment back out.
        /// </summary>
        public PCR_Segment(string str, char fieldSeperator, char[] encodingChars)
            : base()
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }


        /// <summary>
        /// Reads the split fields by index, 0 to 22, each into the property with the same position
        /// in the declarations; indices past 22 are ignored. A change to this mapping has to be
        /// made in SegmentToString as well, or text will not survive a read and write unchanged.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {

            // One list per repeating field collects the repetitions during the loop; they become
            // arrays only after all fields are read.
            List<ST_DataType> productSerialLotNumber_l = new List<ST_DataType>();
            List<ID_DataType> actionTakenInResponseToTheEvent_l = new List<ID_DataType>();
            List<ID_DataType> eventCausalityObservations_l = new List<ID_DataType>();
            List<ID_DataType> indirectExposureMechanism_l = new List<ID_DataType>();
            String[] strFields = RemoveSegHeadAndSplit(str, fieldSeperator);

            for (int i = 0; i < strFields.Length; ++i)
            {
                // Blank fields are skipped, so their single-valued properties keep the value they
                // had before the call, which is null on a new segment.
                if (strFields[i] != "")
                {
                    if (i == 0)
                    {
                        implicatedProduct = new CWE_DataType(strFields[i], encodingChars, false);
                    }
                    if (i == 1)
                    {
                        genericProduct = new IS_DataType(strFields[i], encodingChars, false);
                    }
                    if (i == 2)
                    {
                        productClass = new CWE_DataType(strFields[i], encodingChars, false);
                    }
                    if (i == 3)
                    {
                        // A CQ value; it is parsed from the whole field text, with its components
                        // left to the CQ_DataType constructor.
                        totalDurationOfTherapy = new CQ_DataType(strFields[i], encodingChars, false);
                    }
                    if (i == 4)
                    {
                        // Indices 4 to 7 are all DTM values, and SegmentToString writes them in
                        // the same order as output fields 5 to 8.
                        productManufactureDate = new DTM_DataType(strFields[i], encodingChars, false);
                    }
                    if (i == 5)
                    {
                        productExpirationDate = new DTM_DataType(strFields[i], encodingChars, false);
                    }
                    if (i == 6)
                    {
                        productImplantationDate = new DTM_DataType(strFields[i], encodingChars, false);
                    }
                    if (i == 7)
                    {
                        productExplantationDate = new DTM_DataType(strFields[i], encodingChars, false);
                    }
                    if (i == 8)
                    {
                        singleUseDevice = new CWE_DataType(strFields[i], encodingChars, false);
                    }
                    if (i == 9)
                    {
                        indicationForProductUse = new CWE_DataType(strFields[i], encodingChars, false);
                    }
                    if (i == 10)
                    {
                        productProblem = new CWE_DataType(strFields[i], encodingChars, false);
                    }
                    if (i == 11)
                    {
                        // The field text is split on the repetition character, and each
                        // repetition becomes its own list entry.
                        foreach (string rep in strFields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            productSerialLotNumber_l.Add(new ST_DataType(rep, encodingChars, false));
                    }
                    // Indices 12 to 15 are single CWE values, read one field each, with no
                    // repetition split.
                    if (i == 12)
                    {
                        productAvailableForInspection = new CWE_DataType(strFields[i], encodingChars, false);
                    }
                    if (i == 13)
                    {
                        productEvaluationPerformed = new CWE_DataType(strFields[i], encodingChars, false);
                    }
                    if (i == 14)
                    {
                        productEvaluationStatus = new CWE_DataType(strFields[i], encodingChars, false);
                    }
                    if (i == 15)
                    {
                        productEvaluationResults = new CWE_DataType(strFields[i], encodingChars, false);
                    }
                    if (i == 16)
                    {
                        // Indices 16, 18 and 19 hold single ID values; only the later ID fields at
                        // 20 to 22 are split into repetitions.
                        evaluatedProductSource = new ID_DataType(strFields[i], encodingChars, false);
                    }
                    if (i == 17)
                    {
                        dateProductReturnedToManufacturer = new DTM_DataType(strFields[i], encodingChars, false);
                    }
                    if (i == 18)
                    {
                        deviceOperatorQualifications = new ID_DataType(strFields[i], encodingChars, false);
                    }
                    if (i == 19)
                    {
                        relatednessAssessment = new ID_DataType(strFields[i], encodingChars, false);
                    }
                    if (i == 20)
                    {
                        // Like index 11, each repetition is added as its own entry of this
                        // repeating field.
                        foreach (string rep in strFields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            actionTakenInResponseToTheEvent_l.Add(new ID_DataType(rep, encodingChars, false));
                    }
                    if (i == 21)
                    {
                        // Split keeps empty pieces, so two adjacent repetition characters give an
                        // entry built from an empty string.
                        foreach (string rep in strFields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            eventCausalityObservations_l.Add(new ID_DataType(rep, encodingChars, false));
                    }
                    if (i == 22)
                    {
                        foreach (string rep in strFields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            indirectExposureMechanism_l.Add(new ID_DataType(rep, encodingChars, false));
                    }
                }
            }
            // The four arrays are always assigned, so after parsing a blank repeating field reads
            // as an empty array, not null.
            this.productSerialLotNumber = productSerialLotNumber_l.ToArray();
            this.actionTakenInResponseToTheEvent = actionTakenInResponseToTheEvent_l.ToArray();
            this.eventCausalityObservations = eventCausalityObservations_l.ToArray();
            this.indirectExposureMechanism = indirectExposureMechanism_l.ToArray();
        }

        /// <summary>
        /// Builds the text from the header PCR plus separator, then each field in index order. sb
        /// holds separators for empty fields until a later field with a value appends them to
        /// segment. Example with '|' as separator, implicatedProduct A and productManufactureDate M
        /// only: A gives PCR|A, the next three empty fields leave ||| pending, and the date adds
        /// ||||M, giving PCR|A||||M.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder segment = new StringBuilder();
            StringBuilder sb = new StringBuilder();
            char fieldSeperatorTemp = fieldSeperator;

            segment.Append("PCR" + fieldSeperator);

            // The first field follows the separator written with the header, so its value is
            // appended without one.
            if (implicatedProduct != null)
            {
                sb.Append(implicatedProduct.ToString(encodingChars, false));
                segment.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                // Appends an empty builder, so an absent first field writes nothing and leaves
                // nothing pending.
                segment.Append(sb);
                sb = new StringBuilder();
            }
            if (genericProduct != null)
            {
                // From the second field on, each present value is preceded by its own separator,
                // added after any pending ones already in sb.
                sb.Append(fieldSeperatorTemp);
                sb.Append(genericProduct.ToString(encodingChars, false));
                segment.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                // A pending separator for an empty field; it reaches the output only if some later
                // field has a value.
                sb.Append(fieldSeperatorTemp);
            }
            if (productClass != null)
            {
                sb.Append(fieldSeperatorTemp);
                sb.Append(productClass.ToString(encodingChars, false));
                segment.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fieldSeperatorTemp);
            }
            if (totalDurationOfTherapy != null)
            {
                sb.Append(fieldSeperatorTemp);
                sb.Append(totalDurationOfTherapy.ToString(encodingChars, false));
                segment.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fieldSeperatorTemp);
            }
            // Output fields 5 to 8 are the four DTM dates, matching parser indices 4 to 7.
            if (productManufactureDate != null)
            {
                sb.Append(fieldSeperatorTemp);
                sb.Append(productManufactureDate.ToString(encodingChars, false));
                segment.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fieldSeperatorTemp);
            }
            if (productExpirationDate != null)
            {
                sb.Append(fieldSeperatorTemp);
                sb.Append(productExpirationDate.ToString(encodingChars, false));
                segment.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fieldSeperatorTemp);
            }
            if (productImplantationDate != null)
            {
                sb.Append(fieldSeperatorTemp);
                sb.Append(productImplantationDate.ToString(encodingChars, false));
                segment.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fieldSeperatorTemp);
            }
            if (productExplantationDate != null)
            {
                sb.Append(fieldSeperatorTemp);
                sb.Append(productExplantationDate.ToString(encodingChars, false));
                segment.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fieldSeperatorTemp);
            }
            if (singleUseDevice != null)
            {
                sb.Append(fieldSeperatorTemp);
                sb.Append(singleUseDevice.ToString(encodingChars, false));
                segment.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fieldSeperatorTemp);
            }
            if (indicationForProductUse != null)
            {
                sb.Append(fieldSeperatorTemp);
                sb.Append(indicationForProductUse.ToString(encodingChars, false));
                segment.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fieldSeperatorTemp);
            }
            if (productProblem != null)
            {
                sb.Append(fieldSeperatorTemp);
                sb.Append(productProblem.ToString(encodingChars, false));
                segment.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fieldSeperatorTemp);
            }
            // Written only when the array has entries; a null or empty array counts as a blank
            // field and only adds a pending separator.
            if (productSerialLotNumber != null && productSerialLotNumber.Count() != 0)
            {
                // The pending separators and this field's own separator are appended first, which
                // frees sb to collect the repetitions.
                sb.Append(fieldSeperatorTemp);
                segment.Append(sb);
                sb = new StringBuilder();
                foreach (ST_DataType dt in productSerialLotNumber)
                {
                    // The repetition character goes between entries but not before the first one,
                    // which is found by sb still being empty.
                    if (sb.Length != 0)
                        sb.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb.Append(dt.ToString(encodingChars, false));
                }
                // All repetitions go out as one field; sb is then reset so the next field starts
                // with no pending separators.
                segment.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fieldSeperatorTemp);
            }
            // Output fields 13 to 16 are the single CWE evaluation values, matching parser indices
            // 12 to 15.
            if (productAvailableForInspection != null)
            {
                sb.Append(fieldSeperatorTemp);
                sb.Append(productAvailableForInspection.ToString(encodingChars, false));
                segment.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fieldSeperatorTemp);
            }
            if (productEvaluationPerformed != null)
            {
                sb.Append(fieldSeperatorTemp);
                sb.Append(productEvaluationPerformed.ToString(encodingChars, false));
                segment.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fieldSeperatorTemp);
            }
            if (productEvaluationStatus != null)
            {
                sb.Append(fieldSeperatorTemp);
                sb.Append(productEvaluationStatus.ToString(encodingChars, false));
                segment.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fieldSeperatorTemp);
            }
            if (productEvaluationResults != null)
            {
                sb.Append(fieldSeperatorTemp);
                sb.Append(productEvaluationResults.ToString(encodingChars, false));
                segment.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fieldSeperatorTemp);
            }
            if (evaluatedProductSource != null)
            {
                sb.Append(fieldSeperatorTemp);
                sb.Append(evaluatedProductSource.ToString(encodingChars, false));
                segment.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fieldSeperatorTemp);
            }
            // Output field 18, matching parser index 17, the last of the DTM values.
            if (dateProductReturnedToManufacturer != null)
            {
                sb.Append(fieldSeperatorTemp);
                sb.Append(dateProductReturnedToManufacturer.ToString(encodingChars, false));
                segment.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fieldSeperatorTemp);
            }
            if (deviceOperatorQualifications != null)
            {
                sb.Append(fieldSeperatorTemp);
                sb.Append(deviceOperatorQualifications.ToString(encodingChars, false));
                segment.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fieldSeperatorTemp);
            }
            if (relatednessAssessment != null)
            {
                sb.Append(fieldSeperatorTemp);
                sb.Append(relatednessAssessment.ToString(encodingChars, false));
                segment.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fieldSeperatorTemp);
            }
            // Same pattern as the serial and lot numbers: output field 21 is written only with at
            // least one entry, joined by the repetition character.
            if (actionTakenInResponseToTheEvent != null && actionTakenInResponseToTheEvent.Count() != 0)
            {
                sb.Append(fieldSeperatorTemp);
                segment.Append(sb);
                sb = new StringBuilder();
                foreach (ID_DataType dt in actionTakenInResponseToTheEvent)
                {
                    if (sb.Length != 0)
                        sb.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb.Append(dt.ToString(encodingChars, false));
                }
                segment.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fieldSeperatorTemp);
            }
            // Output field 22, from parser index 21, written in the same way.
            if (eventCausalityObservations != null && eventCausalityObservations.Count() != 0)
            {
                sb.Append(fieldSeperatorTemp);
                segment.Append(sb);
                sb = new StringBuilder();
                foreach (ID_DataType dt in eventCausalityObservations)
                {
                    if (sb.Length != 0)
                        sb.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb.Append(dt.ToString(encodingChars, false));
                }
                segment.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(fieldSeperatorTemp);
            }
            // Output field 23, the last one, from parser index 22.
            if (indirectExposureMechanism != null && indirectExposureMechanism.Count() != 0)
            {
                sb.Append(fieldSeperatorTemp);
                segment.Append(sb);
                sb = new StringBuilder();
                foreach (ID_DataType dt in indirectExposureMechanism)
                {
                    if (sb.Length != 0)
                        sb.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb.Append(dt.ToString(encodingChars, false));
                }
                segment.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                // After the last field nothing appends sb to segment, so blank trailing fields
                // produce no separators at all.
                sb.Append(fieldSeperatorTemp);
            }

            // A segment with every field empty comes out as the header and one separator, PCR plus
            // the field separator.
            return segment.ToString();
        }
    }
}
