/*
 * Holds one OM2 segment as ten typed field values and converts it both ways between HL7 text and
 * those objects. The two string constructors hand the text and separators to the base
 * SegmentParser. Parser splits the text into fields, builds one data-type object per non-empty
 * field by its position, and splits the four repeating positions into arrays. SegmentToString
 * walks the same ten properties in the same order to rebuild the text. A field's index in Parser
 * and its place in SegmentToString must therefore stay aligned. The properties are the only state
 * the two directions share, and callers can also set them directly.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

using HL7.Enum;
using HL7.DataTypes;

namespace HL7.Segments
{
    /// <summary>
    /// The backing fields are positional: their order matches indexes 0 through 9 in Parser and the
    /// write order in SegmentToString, so adding or moving a field means changing both methods
    /// together.
    /// </summary>
    public class OM2_Segment : Segment
    {
        DataTypes.NM_DataType _sequenceNumberTestObservationMasterFile;
        DataTypes.CWE_DataType _unitsOfMeasure;
        /// <summary>
        /// Holds every repetition of its field. Once Parser has run, this and the other three array
        /// fields hold an array, possibly empty, because Parser assigns them after its loop
        /// whatever the input.
        /// </summary>
        DataTypes.NM_DataType[] _rangeOfDecimalPrecision;
        DataTypes.CWE_DataType _correspondingSiUnitsOfMeasure;
        DataTypes.TX_DataType _siConversionFactor;
        DataTypes.RFR_DataType[] _referenceNormalRangeForOrdinalAndContinuousObservations;
        DataTypes.RFR_DataType[] _criticalRangeForOrdinalAndContinuousObservations;
        /// <summary>
        /// Unlike the two RFR arrays around it, this range is read as one value, so a repetition
        /// character inside its text is passed to the RFR constructor without being split.
        /// </summary>
        DataTypes.RFR_DataType _absoluteRangeForOrdinalAndContinuousObservations;
        DataTypes.DLT_DataType[] _deltaCheckCriteria;
        DataTypes.NM_DataType _minimumMeaningfulIncrements;

        // Properties (DataTypes)
        public DataTypes.NM_DataType sequenceNumberTestObservationMasterFile
        {
            get { return this._sequenceNumberTestObservationMasterFile; }
            set { this._sequenceNumberTestObservationMasterFile = value; }
        } // end sequenceNumberTestObservationMasterFile
        public DataTypes.CWE_DataType unitsOfMeasure
        {
            get { return this._unitsOfMeasure; }
            set { this._unitsOfMeasure = value; }
        } // end unitsOfMeasure
        public DataTypes.NM_DataType[] rangeOfDecimalPrecision
        {
            // Returns the stored array itself rather than a copy, so editing its elements through
            // this getter changes what SegmentToString later writes.
            get { return this._rangeOfDecimalPrecision; }
            set { this._rangeOfDecimalPrecision = value; }
        } // end rangeOfDecimalPrecision
        public DataTypes.CWE_DataType correspondingSiUnitsOfMeasure
        {
            get { return this._correspondingSiUnitsOfMeasure; }
            set { this._correspondingSiUnitsOfMeasure = value; }
        } // end correspondingSiUnitsOfMeasure
        public DataTypes.TX_DataType siConversionFactor
        {
            get { return this._siConversionFactor; }
            set { this._siConversionFactor = value; }
        } // end siConversionFactor
        public DataTypes.RFR_DataType[] referenceNormalRangeForOrdinalAndContinuousObservations
        {
            get { return this._referenceNormalRangeForOrdinalAndContinuousObservations; }
            set { this._referenceNormalRangeForOrdinalAndContinuousObservations = value; }
        } // end referenceNormalRangeForOrdinalAndContinuousObservations
        public DataTypes.RFR_DataType[] criticalRangeForOrdinalAndContinuousObservations
        {
            get { return this._criticalRangeForOrdinalAndContinuousObservations; }
            set { this._criticalRangeForOrdinalAndContinuousObservations = value; }
        } // end criticalRangeForOrdinalAndContinuousObservations
        public DataTypes.RFR_DataType absoluteRangeForOrdinalAndContinuousObservations
        {
            get { return this._absoluteRangeForOrdinalAndContinuousObservations; }
            set { this._absoluteRangeForOrdinalAndContinuousObservations = value; }
        } // end absoluteRangeForOrdinalAndContinuousObservations
        public DataTypes.DLT_DataType[] deltaCheckCriteria
        {
            get { return this._deltaCheckCriteria; }
            set { this._deltaCheckCriteria = value; }
        } // end deltaCheckCriteria
        public DataTypes.NM_DataType minimumMeaningfulIncrements
        {
            get { return this._minimumMeaningfulIncrements; }
            set { this._minimumMeaningfulIncrements = value; }
        } // end minimumMeaningfulIncrements


        //constructors
        public OM2_Segment()
        {

        }

        /// <summary>
        /// Uses '|' between fields and the four default encoding characters in the order '^', '~',
        /// '\\', '&amp;'. The code picks the repetition character out of this array by index, so
        /// the order of the array matters, not just its contents.
        /// </summary>
        public OM2_Segment(string str) { SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' }); }

        /// <summary>
        /// Lets a caller supply the separators declared by the message, so text built with
        /// non-default characters is split with those characters.
        /// </summary>
        public OM2_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        } // end constructor

        /// <summary>
        /// This is the string Parser method
        /// that is called if a string is passed
        /// in the constructor
        /// </summary>
        /// <param name="str">the string to parse</param>
        /// <param name="fieldSeperator">the character to seperate fields</param>
        /// <param name="encodingChars">the array of other encoding characters</param>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Repetitions are collected in lists while the fields are scanned and turned into
            // arrays only after the loop, so each repeating property is assigned once per parse.
            List<DataTypes.NM_DataType> rangeOfDecimalPrecisionList = new List<DataTypes.NM_DataType>();
            List<DataTypes.RFR_DataType> referenceNormalRangeForOrdinalAndContinuousObservationsList = new List<DataTypes.RFR_DataType>();
            List<DataTypes.RFR_DataType> criticalRangeForOrdinalAndContinuousObservationsList = new List<DataTypes.RFR_DataType>();
            List<DataTypes.DLT_DataType> deltaCheckCriteriaList = new List<DataTypes.DLT_DataType>();
            // Index 0 of this array is stored as the sequence number; any index past 9 matches no
            // branch below and its text is dropped.
            string[] fields = RemoveSegHeadAndSplit(str, fieldSeperator);

            for (int i = 0; i < fields.Length; i++)
            {
                // An empty field creates no object: a single-valued property stays as it was, and
                // a repeating field adds nothing to its list, so it ends up as an empty array.
                if (fields[i] != "")
                {
                    // Indexes 2, 5, 6 and 8 repeat: the field is split on the repetition character
                    // and each piece becomes its own object. With '~' as that character, "a~b"
                    // gives two entries and "a~~b" gives three, the middle one built from an empty
                    // string. The other indexes pass the whole field text to a single object.
                    if (i == 0)
                        this.sequenceNumberTestObservationMasterFile = new DataTypes.NM_DataType(fields[i], encodingChars, false);
                    else if (i == 1)
                        this.unitsOfMeasure = new DataTypes.CWE_DataType(fields[i], encodingChars, false);
                    else if (i == 2)
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            rangeOfDecimalPrecisionList.Add(new DataTypes.NM_DataType(rep, encodingChars, false));
                    else if (i == 3)
                        this.correspondingSiUnitsOfMeasure = new DataTypes.CWE_DataType(fields[i], encodingChars, false);
                    else if (i == 4)
                        this.siConversionFactor = new DataTypes.TX_DataType(fields[i], encodingChars, false);
                    else if (i == 5)
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            referenceNormalRangeForOrdinalAndContinuousObservationsList.Add(new DataTypes.RFR_DataType(rep, encodingChars, false));
                    else if (i == 6)
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            criticalRangeForOrdinalAndContinuousObservationsList.Add(new DataTypes.RFR_DataType(rep, encodingChars, false));
                    else if (i == 7)
                        this.absoluteRangeForOrdinalAndContinuousObservations = new DataTypes.RFR_DataType(fields[i], encodingChars, false);
                    else if (i == 8)
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            deltaCheckCriteriaList.Add(new DataTypes.DLT_DataType(rep, encodingChars, false));
                    else if (i == 9)
                        this.minimumMeaningfulIncrements = new DataTypes.NM_DataType(fields[i], encodingChars, false);
                }
            }
            // Runs even when no repetition was seen, so each repeating property gets an empty
            // array rather than null.
            this.rangeOfDecimalPrecision = rangeOfDecimalPrecisionList.ToArray();
            this.referenceNormalRangeForOrdinalAndContinuousObservations = referenceNormalRangeForOrdinalAndContinuousObservationsList.ToArray();
            this.criticalRangeForOrdinalAndContinuousObservations = criticalRangeForOrdinalAndContinuousObservationsList.ToArray();
            this.deltaCheckCriteria = deltaCheckCriteriaList.ToArray();
        } // end Parser

        /// <summary>
        /// this method will turn the current segment into an 
        /// hl7 segment string
        /// </summary>
        /// <param name="fieldSeperator">the character to seperate fields</param>
        /// <param name="encodingChars">the array of other encoding characters</param>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // hl7Msg holds the finished text. repeats is a scratch buffer that carries the
            // separators owed by skipped fields until a later field with a value flushes them into
            // hl7Msg.
            StringBuilder hl7Msg = new StringBuilder();
            //to join repeating fields
            StringBuilder repeats = new StringBuilder();
            char f = fieldSeperator;
            // The segment name and the separator that opens the first field are written up front,
            // so the first field needs no leading separator of its own.
            hl7Msg.Append("OM2" + f);
            // A null first field writes nothing and queues nothing, because the separator after
            // the name already marks its place.
            if (this.sequenceNumberTestObservationMasterFile != null)
            {
                repeats.Append(this.sequenceNumberTestObservationMasterFile.ToString(encodingChars, false));
                hl7Msg.Append(repeats);
                repeats = new StringBuilder();
            }
            // Each later single field writes its separator and value together, behind any
            // separators still pending from skipped fields. A null field only queues its
            // separator.
            if (this.unitsOfMeasure != null)
            {
                repeats.Append(f);
                repeats.Append(this.unitsOfMeasure.ToString(encodingChars, false));
                hl7Msg.Append(repeats);
                repeats = new StringBuilder();
            }
            else
            {
                // Queued, not written: if no later field has a value, these separators are never
                // appended, so the output ends at the last field that holds data.
                repeats.Append(f);
            }
            // A null array and an empty array are handled alike; both just queue one separator.
            if (this.rangeOfDecimalPrecision != null && this.rangeOfDecimalPrecision.Count() != 0)
            {
                // The pending separators, this field's included, are flushed before the loop. That
                // leaves repeats empty, so its Length check inside the loop sees only element
                // text.
                repeats.Append(f);
                hl7Msg.Append(repeats);
                repeats = new StringBuilder();
                foreach (DataTypes.NM_DataType nM_DataType in this.rangeOfDecimalPrecision)
                {
                    // Puts the repeat character only between elements. A single element is
                    // written with no repeat character.
                    if (repeats.Length != 0) repeats.Append(encodingChars[REPETITION_SEPERATOR]);
                    repeats.Append(nM_DataType.ToString(encodingChars, false));
                }
                hl7Msg.Append(repeats);
                repeats = new StringBuilder();
            }
            else
            {
                repeats.Append(f);
            }
            if (this.correspondingSiUnitsOfMeasure != null)
            {
                repeats.Append(f);
                repeats.Append(this.correspondingSiUnitsOfMeasure.ToString(encodingChars, false));
                hl7Msg.Append(repeats);
                repeats = new StringBuilder();
            }
            else
            {
                repeats.Append(f);
            }
            if (this.siConversionFactor != null)
            {
                repeats.Append(f);
                repeats.Append(this.siConversionFactor.ToString(encodingChars, false));
                hl7Msg.Append(repeats);
                repeats = new StringBuilder();
            }
            else
            {
                repeats.Append(f);
            }
            if (this.referenceNormalRangeForOrdinalAndContinuousObservations != null && this.referenceNormalRangeForOrdinalAndContinuousObservations.Count() != 0)
            {
                repeats.Append(f);
                hl7Msg.Append(repeats);
                repeats = new StringBuilder();
                foreach (DataTypes.RFR_DataType rFR_DataType in this.referenceNormalRangeForOrdinalAndContinuousObservations)
                {
                    if (repeats.Length != 0) repeats.Append(encodingChars[REPETITION_SEPERATOR]);
                    repeats.Append(rFR_DataType.ToString(encodingChars, false));
                }
                hl7Msg.Append(repeats);
                repeats = new StringBuilder();
            }
            else
            {
                repeats.Append(f);
            }
            if (this.criticalRangeForOrdinalAndContinuousObservations != null && this.criticalRangeForOrdinalAndContinuousObservations.Count() != 0)
            {
                repeats.Append(f);
                hl7Msg.Append(repeats);
                repeats = new StringBuilder();
                foreach (DataTypes.RFR_DataType rFR_DataType in this.criticalRangeForOrdinalAndContinuousObservations)
                {
                    if (repeats.Length != 0) repeats.Append(encodingChars[REPETITION_SEPERATOR]);
                    repeats.Append(rFR_DataType.ToString(encodingChars, false));
                }
                hl7Msg.Append(repeats);
                repeats = new StringBuilder();
            }
            else
            {
                repeats.Append(f);
            }
            // Written as one value with no repetition joining, matching how Parser reads index 7.
            if (this.absoluteRangeForOrdinalAndContinuousObservations != null)
            {
                repeats.Append(f);
                repeats.Append(this.absoluteRangeForOrdinalAndContinuousObservations.ToString(encodingChars, false));
                hl7Msg.Append(repeats);
                repeats = new StringBuilder();
            }
            else
            {
                repeats.Append(f);
            }
            // Same pattern as the other repeating fields: flush the separators, then join the
            // elements with the repetition character.
            if (this.deltaCheckCriteria != null && this.deltaCheckCriteria.Count() != 0)
            {
                repeats.Append(f);
                hl7Msg.Append(repeats);
                repeats = new StringBuilder();
                foreach (DataTypes.DLT_DataType dLT_DataType in this.deltaCheckCriteria)
                {
                    if (repeats.Length != 0) repeats.Append(encodingChars[REPETITION_SEPERATOR]);
                    repeats.Append(dLT_DataType.ToString(encodingChars, false));
                }
                hl7Msg.Append(repeats);
                repeats = new StringBuilder();
            }
            else
            {
                repeats.Append(f);
            }
            if (this.minimumMeaningfulIncrements != null)
            {
                repeats.Append(f);
                repeats.Append(this.minimumMeaningfulIncrements.ToString(encodingChars, false));
                hl7Msg.Append(repeats);
                repeats = new StringBuilder();
            }
            else
            {
                repeats.Append(f);
            }
            // Separators still queued in repeats are dropped here. Example with only
            // unitsOfMeasure set to U and siConversionFactor set to X: the output starts as
            // "OM2|", then "|U" is added. Indexes 2 and 3 each queue a separator and X brings its
            // own, so "|||X" is flushed, giving "OM2||U|||X". The five separators queued after X
            // are never written.
            return hl7Msg.ToString();
        } //end SegmentToString
    } // end OM2_Segment

}
