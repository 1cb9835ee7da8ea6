/*
 * Holds the 37 fields of an HL7 SCD segment as typed values and converts between them and one line
 * of delimited text. The constructors that take a string pass it to the base SegmentParser, and
 * the Parser override does the field work: it splits the text on the field separator and gives
 * each non-empty piece to the data type for its position, splitting position 32 further into
 * repeated CX values. SegmentToString walks the same 37 properties in the same order. It writes
 * "SCD", then each set field behind its separator, and holds back the separators of unset fields
 * until a later field is written. The properties are the only state the two directions share, so
 * whatever parsing or a caller stored is what gets written back.
 */
namespace HL7.Segments
{
    using System; using System.Diagnostics;   
    using HL7.DataTypes;
    using System.Text;
    using System.Linq;
    using System.Collections.Generic;

    /// <summary>
    /// Field positions in Parser and SegmentToString follow the order the fields are declared
    /// below: index 0 is cycleStartTime and index 36 is inletTemperature. A new field must go into
    /// the same slot in the field list, the parse chain and the writer, or every later value shifts
    /// into the wrong slot.
    /// </summary>
    public class SCD_Segment : Segment
    {
        /// <summary>
        /// Fields start as null, and Parser skips positions whose text is empty, so an empty slot
        /// in the input leaves its field null in a freshly built segment; the writer turns null
        /// back into an empty slot.
        /// </summary>
        TM_DataType _cycleStartTime;
        NM_DataType _cycleCount;
        CQ_DataType _tempMax;
        CQ_DataType _tempMin;
        NM_DataType _loadNumber;
        CQ_DataType _conditionTime;
        CQ_DataType _sterilizeTime;
        CQ_DataType _exhaustTime;
        CQ_DataType _totalCycleTime;
        CWE_DataType _deviceStatus;
        DTM_DataType _cycleStartDateTime;
        CQ_DataType _dryTime;
        CQ_DataType _leakRate;
        CQ_DataType _controlTemperature;
        CQ_DataType _sterilizerTemperature;
        TM_DataType _cycleCompleteTime;
        CQ_DataType _underTemperature;
        CQ_DataType _overTemperature;
        CNE_DataType _abortCycle;
        CNE_DataType _alarm;
        CNE_DataType _longInChargePhase;
        CNE_DataType _longInExhaustPhase;
        CNE_DataType _longInFastExhaustPhase;
        CNE_DataType _reset;
        XCN_DataType _operatorUnload;
        CNE_DataType _doorOpen;
        CNE_DataType _readingFailure;
        CWE_DataType _cycleType;
        CQ_DataType _thermalRinseTime;
        CQ_DataType _washTime;
        CQ_DataType _injectionRate;
        CNE_DataType _procedureCode;
        /// <summary>
        /// This is the only repeating field. Parser always replaces it with an array, which is
        /// empty when position 32 is blank or missing, so it is non-null after parsing. The default
        /// constructor leaves it null, and the writer treats null and an empty array the same way.
        /// </summary>
        CX_DataType[] _patientIdentifierList;
        XCN_DataType _attendingDoctor;
        SN_DataType _dilutionFactor;
        CQ_DataType _fillTime;
        CQ_DataType _inletTemperature;

        /// <summary>
        /// These properties are plain pass-throughs with no checks. Assigning null clears a field:
        /// SegmentToString then writes an empty slot for it, or drops it entirely when no later
        /// field is set.
        /// </summary>
        public TM_DataType cycleStartTime
        {
            get { return _cycleStartTime; }
            set { _cycleStartTime = value; }
        }

        public NM_DataType cycleCount
        {
            get { return _cycleCount; }
            set { _cycleCount = value; }
        }

        public CQ_DataType tempMax
        {
            get { return _tempMax; }
            set { _tempMax = value; }
        }

        public CQ_DataType tempMin
        {
            get { return _tempMin; }
            set { _tempMin = value; }
        }

        public NM_DataType loadNumber
        {
            get { return _loadNumber; }
            set { _loadNumber = value; }
        }

        public CQ_DataType conditionTime
        {
            get { return _conditionTime; }
            set { _conditionTime = value; }
        }

        public CQ_DataType sterilizeTime
        {
            get { return _sterilizeTime; }
            set { _sterilizeTime = value; }
        }

        public CQ_DataType exhaustTime
        {
            get { return _exhaustTime; }
            set { _exhaustTime = value; }
        }

        public CQ_DataType totalCycleTime
        {
            get { return _totalCycleTime; }
            set { _totalCycleTime = value; }
        }

        public CWE_DataType deviceStatus
        {
            get { return _deviceStatus; }
            set { _deviceStatus = value; }
        }

        public DTM_DataType cycleStartDateTime
        {
            get { return _cycleStartDateTime; }
            set { _cycleStartDateTime = value; }
        }

        public CQ_DataType dryTime
        {
            get { return _dryTime; }
            set { _dryTime = value; }
        }

        public CQ_DataType leakRate
        {
            get { return _leakRate; }
            set { _leakRate = value; }
        }

        public CQ_DataType controlTemperature
        {
            get { return _controlTemperature; }
            set { _controlTemperature = value; }
        }

        public CQ_DataType sterilizerTemperature
        {
            get { return _sterilizerTemperature; }
            set { _sterilizerTemperature = value; }
        }

        public TM_DataType cycleCompleteTime
        {
            get { return _cycleCompleteTime; }
            set { _cycleCompleteTime = value; }
        }

        public CQ_DataType underTemperature
        {
            get { return _underTemperature; }
            set { _underTemperature = value; }
        }

        public CQ_DataType overTemperature
        {
            get { return _overTemperature; }
            set { _overTemperature = value; }
        }

        public CNE_DataType abortCycle
        {
            get { return _abortCycle; }
            set { _abortCycle = value; }
        }

        public CNE_DataType alarm
        {
            get { return _alarm; }
            set { _alarm = value; }
        }

        public CNE_DataType longInChargePhase
        {
            get { return _longInChargePhase; }
            set { _longInChargePhase = value; }
        }

        public CNE_DataType longInExhaustPhase
        {
            get { return _longInExhaustPhase; }
            set { _longInExhaustPhase = value; }
        }

        public CNE_DataType longInFastExhaustPhase
        {
            get { return _longInFastExhaustPhase; }
            set { _longInFastExhaustPhase = value; }
        }

        public CNE_DataType reset
        {
            get { return _reset; }
            set { _reset = value; }
        }

        public XCN_DataType operatorUnload
        {
            get { return _operatorUnload; }
            set { _operatorUnload = value; }
        }

        public CNE_DataType doorOpen
        {
            get { return _doorOpen; }
            set { _doorOpen = value; }
        }

        public CNE_DataType readingFailure
        {
            get { return _readingFailure; }
            set { _readingFailure = value; }
        }

        public CWE_DataType cycleType
        {
            get { return _cycleType; }
            set { _cycleType = value; }
        }

        public CQ_DataType thermalRinseTime
        {
            get { return _thermalRinseTime; }
            set { _thermalRinseTime = value; }
        }

        public CQ_DataType washTime
        {
            get { return _washTime; }
            set { _washTime = value; }
        }

        public CQ_DataType injectionRate
        {
            get { return _injectionRate; }
            set { _injectionRate = value; }
        }

        public CNE_DataType procedureCode
        {
            get { return _procedureCode; }
            set { _procedureCode = value; }
        }

        /// <summary>
        /// The array is stored by reference, so later changes a caller makes to the array or its
        /// elements show up in the next SegmentToString output.
        /// </summary>
        public CX_DataType[] patientIdentifierList
        {
            get { return _patientIdentifierList; }
            set { _patientIdentifierList = value; }
        }

        public XCN_DataType attendingDoctor
        {
            get { return _attendingDoctor; }
            set { _attendingDoctor = value; }
        }

        public SN_DataType dilutionFactor
        {
            get { return _dilutionFactor; }
            set { _dilutionFactor = value; }
        }

        public CQ_DataType fillTime
        {
            get { return _fillTime; }
            set { _fillTime = value; }
        }

        public CQ_DataType inletTemperature
        {
            get { return _inletTemperature; }
            set { _inletTemperature = value; }
        }


        /// <summary>
        /// Leaves every field null. SegmentToString on such a segment returns just the header and
        /// one separator, for example "SCD|" when '|' is passed as the separator.
        /// </summary>
        public SCD_Segment()
            : base()
        {


        }

        /// <summary>
        /// Uses '|' as the field separator and the encoding characters '^', '~', backslash, '&amp;'
        /// in that order. The order matters because the characters are looked up by index, as in
        /// encodingChars[REPETITION_SEPERATOR] in Parser.
        /// </summary>
        public SCD_Segment(string str)
            : base()
        {
            // SegmentParser belongs to the base class; the Parser override below supplies the
            // SCD-specific mapping from positions to properties.
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Handles text written with other delimiters. encodingChars must be laid out in the same
        /// order as the default array, because Parser and the data types index into it. An array
        /// too short to reach REPETITION_SEPERATOR throws when position 32 holds text.
        /// </summary>
        public SCD_Segment(string str, char fieldSeperator, char[] encodingChars)
            : base()
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Maps split pieces to properties by position. For example, if val comes back as
        /// ["1200","3","",""], cycleStartTime is built from "1200" and cycleCount from "3". The two
        /// empty entries are skipped, so tempMax and tempMin stay null.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Collects the repetitions of position 32 during the loop; it is turned into the
            // property's array only after the loop ends.
            List<CX_DataType> tmppatientIdentifierList = new List<CX_DataType>();
            // val[0] is taken as the first data field, cycleStartTime, so the returned array must
            // not still begin with the segment name; otherwise every value lands one slot late.
            string[] val = RemoveSegHeadAndSplit(str, fieldSeperator);
            // Entries past index 36 match no branch and are dropped without error, so extra
            // trailing fields in the input do not stop the parse but are missing when the segment
            // is written again.
            for (int i = 0; i < val.Length; i++)
                if (val[i] != "")
                {
                    // Each constructor gets the same encodingChars, so components inside a field
                    // are split on the caller's delimiters. The false flag matches the one
                    // SegmentToString later passes to ToString.
                    if (i == 0)
                        cycleStartTime = new TM_DataType(val[i], encodingChars, false);
                    else if (i == 1)
                        cycleCount = new NM_DataType(val[i], encodingChars, false);
                    else if (i == 2)
                        tempMax = new CQ_DataType(val[i], encodingChars, false);
                    else if (i == 3)
                        tempMin = new CQ_DataType(val[i], encodingChars, false);
                    else if (i == 4)
                        loadNumber = new NM_DataType(val[i], encodingChars, false);
                    else if (i == 5)
                        conditionTime = new CQ_DataType(val[i], encodingChars, false);
                    else if (i == 6)
                        sterilizeTime = new CQ_DataType(val[i], encodingChars, false);
                    else if (i == 7)
                        exhaustTime = new CQ_DataType(val[i], encodingChars, false);
                    else if (i == 8)
                        totalCycleTime = new CQ_DataType(val[i], encodingChars, false);
                    else if (i == 9)
                        deviceStatus = new CWE_DataType(val[i], encodingChars, false);
                    else if (i == 10)
                        cycleStartDateTime = new DTM_DataType(val[i], encodingChars, false);
                    else if (i == 11)
                        dryTime = new CQ_DataType(val[i], encodingChars, false);
                    else if (i == 12)
                        leakRate = new CQ_DataType(val[i], encodingChars, false);
                    else if (i == 13)
                        controlTemperature = new CQ_DataType(val[i], encodingChars, false);
                    else if (i == 14)
                        sterilizerTemperature = new CQ_DataType(val[i], encodingChars, false);
                    else if (i == 15)
                        cycleCompleteTime = new TM_DataType(val[i], encodingChars, false);
                    else if (i == 16)
                        underTemperature = new CQ_DataType(val[i], encodingChars, false);
                    else if (i == 17)
                        overTemperature = new CQ_DataType(val[i], encodingChars, false);
                    else if (i == 18)
                        abortCycle = new CNE_DataType(val[i], encodingChars, false);
                    else if (i == 19)
                        alarm = new CNE_DataType(val[i], encodingChars, false);
                    else if (i == 20)
                        longInChargePhase = new CNE_DataType(val[i], encodingChars, false);
                    else if (i == 21)
                        longInExhaustPhase = new CNE_DataType(val[i], encodingChars, false);
                    else if (i == 22)
                        longInFastExhaustPhase = new CNE_DataType(val[i], encodingChars, false);
                    else if (i == 23)
                        reset = new CNE_DataType(val[i], encodingChars, false);
                    else if (i == 24)
                        operatorUnload = new XCN_DataType(val[i], encodingChars, false);
                    else if (i == 25)
                        doorOpen = new CNE_DataType(val[i], encodingChars, false);
                    else if (i == 26)
                        readingFailure = new CNE_DataType(val[i], encodingChars, false);
                    else if (i == 27)
                        cycleType = new CWE_DataType(val[i], encodingChars, false);
                    else if (i == 28)
                        thermalRinseTime = new CQ_DataType(val[i], encodingChars, false);
                    else if (i == 29)
                        washTime = new CQ_DataType(val[i], encodingChars, false);
                    else if (i == 30)
                        injectionRate = new CQ_DataType(val[i], encodingChars, false);
                    else if (i == 31)
                        procedureCode = new CNE_DataType(val[i], encodingChars, false);
                    else if (i == 32)
                        foreach (string rep in val[i].Split(encodingChars[REPETITION_SEPERATOR])) tmppatientIdentifierList.Add(new CX_DataType(rep, encodingChars, false));
                    else if (i == 33)
                        attendingDoctor = new XCN_DataType(val[i], encodingChars, false);
                    else if (i == 34)
                        dilutionFactor = new SN_DataType(val[i], encodingChars, false);
                    else if (i == 35)
                        fillTime = new CQ_DataType(val[i], encodingChars, false);
                    else if (i == 36)
                        inletTemperature = new CQ_DataType(val[i], encodingChars, false);

                }
            // Runs whatever the input held. If '~' is the repetition character, "a~~b" yields
            // three CX values, the middle one built from an empty string. No text at position 32
            // yields an empty array rather than null, and this assignment replaces any earlier
            // list.
            patientIdentifierList = tmppatientIdentifierList.ToArray();
        }

        /// <summary>
        /// Builds the segment line field by field. stringBuilder only ever receives text up to the
        /// last set field. fieldString collects the separators of unset fields and is flushed in
        /// front of the next set one, so trailing empty fields leave no trailing separators. For
        /// example, with '|' and only cycleStartTime = A and tempMax = B set: "SCD|A" is written, a
        /// "|" is held for cycleCount, then "||B" is flushed, giving "SCD|A||B".
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder stringBuilder = new StringBuilder();   //最终结果存储
            // Between set fields this holds only separators; its contents reach stringBuilder only
            // when a later non-null field is appended.
            StringBuilder fieldString = new StringBuilder();  //中间存储
            // Every separator written below comes from this parameter and none from the segment
            // itself, so the same segment can be written with different delimiters.
            char _seperator = fieldSeperator;

            // The separator after "SCD" also opens the cycleStartTime slot, which is why that
            // field alone is written without its own separator and has no else branch.
            stringBuilder.Append("SCD" + _seperator);   //添加头

            // When cycleStartTime is null, nothing is held back because the header separator
            // already marks its empty slot. For example, setting only cycleCount = 5 gives "SCD|"
            // plus "|5", i.e. "SCD||5".
            if (cycleStartTime != null)
            {
                fieldString.Append(cycleStartTime.ToString(encodingChars, false));
                stringBuilder.Append(fieldString);
                // Replaced with a new builder after each flush so the same separators are never
                // appended to stringBuilder twice.
                fieldString = new StringBuilder();
            }

            // This is the pattern for every later field: any held separators, this field's own
            // separator and its value are flushed together, then fieldString starts over.
            if (cycleCount != null)
            {
                fieldString.Append(_seperator);
                fieldString.Append(cycleCount.ToString(encodingChars, false));
                stringBuilder.Append(fieldString);
                fieldString = new StringBuilder();
            }
            else
            {
                // The field is unset, so only its separator is held; it reaches the output only if
                // some later field is set.
                fieldString.Append(_seperator);
            }

            if (tempMax != null)
            {
                fieldString.Append(_seperator);
                fieldString.Append(tempMax.ToString(encodingChars, false));
                stringBuilder.Append(fieldString);
                fieldString = new StringBuilder();
            }
            else
            {
                fieldString.Append(_seperator);
            }

            if (tempMin != null)
            {
                fieldString.Append(_seperator);
                fieldString.Append(tempMin.ToString(encodingChars, false));
                stringBuilder.Append(fieldString);
                fieldString = new StringBuilder();
            }
            else
            {
                fieldString.Append(_seperator);
            }

            if (loadNumber != null)
            {
                fieldString.Append(_seperator);
                fieldString.Append(loadNumber.ToString(encodingChars, false));
                stringBuilder.Append(fieldString);
                fieldString = new StringBuilder();
            }
            else
            {
                fieldString.Append(_seperator);
            }

            if (conditionTime != null)
            {
                fieldString.Append(_seperator);
                fieldString.Append(conditionTime.ToString(encodingChars, false));
                stringBuilder.Append(fieldString);
                fieldString = new StringBuilder();
            }
            else
            {
                fieldString.Append(_seperator);
            }

            if (sterilizeTime != null)
            {
                fieldString.Append(_seperator);
                fieldString.Append(sterilizeTime.ToString(encodingChars, false));
                stringBuilder.Append(fieldString);
                fieldString = new StringBuilder();
            }
            else
            {
                fieldString.Append(_seperator);
            }

            if (exhaustTime != null)
            {
                fieldString.Append(_seperator);
                fieldString.Append(exhaustTime.ToString(encodingChars, false));
                stringBuilder.Append(fieldString);
                fieldString = new StringBuilder();
            }
            else
            {
                fieldString.Append(_seperator);
            }

            if (totalCycleTime != null)
            {
                fieldString.Append(_seperator);
                fieldString.Append(totalCycleTime.ToString(encodingChars, false));
                stringBuilder.Append(fieldString);
                fieldString = new StringBuilder();
            }
            else
            {
                fieldString.Append(_seperator);
            }

            if (deviceStatus != null)
            {
                fieldString.Append(_seperator);
                fieldString.Append(deviceStatus.ToString(encodingChars, false));
                stringBuilder.Append(fieldString);
                fieldString = new StringBuilder();
            }
            else
            {
                fieldString.Append(_seperator);
            }

            if (cycleStartDateTime != null)
            {
                fieldString.Append(_seperator);
                fieldString.Append(cycleStartDateTime.ToString(encodingChars, false));
                stringBuilder.Append(fieldString);
                fieldString = new StringBuilder();
            }
            else
            {
                fieldString.Append(_seperator);
            }
            // Positions 11 to 14 follow the same flush-or-hold pattern; their order here must
            // match indices 11 to 14 in Parser.
            if (dryTime != null)
            {
                fieldString.Append(_seperator);
                fieldString.Append(dryTime.ToString(encodingChars, false));
                stringBuilder.Append(fieldString);
                fieldString = new StringBuilder();
            }
            else
            {
                fieldString.Append(_seperator);
            }

            if (leakRate != null)
            {
                fieldString.Append(_seperator);
                fieldString.Append(leakRate.ToString(encodingChars, false));
                stringBuilder.Append(fieldString);
                fieldString = new StringBuilder();
            }
            else
            {
                fieldString.Append(_seperator);
            }

            if (controlTemperature != null)
            {
                fieldString.Append(_seperator);
                fieldString.Append(controlTemperature.ToString(encodingChars, false));
                stringBuilder.Append(fieldString);
                fieldString = new StringBuilder();
            }
            else
            {
                fieldString.Append(_seperator);
            }

            if (sterilizerTemperature != null)
            {
                fieldString.Append(_seperator);
                fieldString.Append(sterilizerTemperature.ToString(encodingChars, false));
                stringBuilder.Append(fieldString);
                fieldString = new StringBuilder();
            }
            else
            {
                fieldString.Append(_seperator);
            }

            if (cycleCompleteTime != null)
            {
                fieldString.Append(_seperator);
                fieldString.Append(cycleCompleteTime.ToString(encodingChars, false));
                stringBuilder.Append(fieldString);
                fieldString = new StringBuilder();
            }
            else
            {
                fieldString.Append(_seperator);
            }

            if (underTemperature != null)
            {
                fieldString.Append(_seperator);
                fieldString.Append(underTemperature.ToString(encodingChars, false));
                stringBuilder.Append(fieldString);
                fieldString = new StringBuilder();
            }
            else
            {
                fieldString.Append(_seperator);
            }

            if (overTemperature != null)
            {
                fieldString.Append(_seperator);
                fieldString.Append(overTemperature.ToString(encodingChars, false));
                stringBuilder.Append(fieldString);
                fieldString = new StringBuilder();
            }
            else
            {
                fieldString.Append(_seperator);
            }

            if (abortCycle != null)
            {
                fieldString.Append(_seperator);
                fieldString.Append(abortCycle.ToString(encodingChars, false));
                stringBuilder.Append(fieldString);
                fieldString = new StringBuilder();
            }
            else
            {
                fieldString.Append(_seperator);
            }

            if (alarm != null)
            {
                fieldString.Append(_seperator);
                fieldString.Append(alarm.ToString(encodingChars, false));
                stringBuilder.Append(fieldString);
                fieldString = new StringBuilder();
            }
            else
            {
                fieldString.Append(_seperator);
            }

            if (longInChargePhase != null)
            {
                fieldString.Append(_seperator);
                fieldString.Append(longInChargePhase.ToString(encodingChars, false));
                stringBuilder.Append(fieldString);
                fieldString = new StringBuilder();
            }
            else
            {
                fieldString.Append(_seperator);
            }

            if (longInExhaustPhase != null)
            {
                fieldString.Append(_seperator);
                fieldString.Append(longInExhaustPhase.ToString(encodingChars, false));
                stringBuilder.Append(fieldString);
                fieldString = new StringBuilder();
            }
            else
            {
                fieldString.Append(_seperator);
            }

            if (longInFastExhaustPhase != null)
            {
                fieldString.Append(_seperator);
                fieldString.Append(longInFastExhaustPhase.ToString(encodingChars, false));
                stringBuilder.Append(fieldString);
                fieldString = new StringBuilder();
            }
            else
            {
                fieldString.Append(_seperator);
            }

            if (reset != null)
            {
                fieldString.Append(_seperator);
                fieldString.Append(reset.ToString(encodingChars, false));
                stringBuilder.Append(fieldString);
                fieldString = new StringBuilder();
            }
            else
            {
                fieldString.Append(_seperator);
            }  

            // The whole XCN value is written through its own ToString with encodingChars, so only
            // field separators are handled at this level.
            if (operatorUnload != null)
            {
                fieldString.Append(_seperator);
                fieldString.Append(operatorUnload.ToString(encodingChars, false));
                stringBuilder.Append(fieldString);
                fieldString = new StringBuilder();
            }
            else
            {
                fieldString.Append(_seperator);
            }    

            if (doorOpen != null)
            {
                fieldString.Append(_seperator);
                fieldString.Append(doorOpen.ToString(encodingChars, false));
                stringBuilder.Append(fieldString);
                fieldString = new StringBuilder();
            }
            else
            {
                fieldString.Append(_seperator);
            } 

            if (readingFailure != null)
            {
                fieldString.Append(_seperator);
                fieldString.Append(readingFailure.ToString(encodingChars, false));
                stringBuilder.Append(fieldString);
                fieldString = new StringBuilder();
            }
            else
            {
                fieldString.Append(_seperator);
            } 

            if (cycleType != null)
            {
                fieldString.Append(_seperator);
                fieldString.Append(cycleType.ToString(encodingChars, false));
                stringBuilder.Append(fieldString);
                fieldString = new StringBuilder();
            }
            else
            {
                fieldString.Append(_seperator);
            } 

            if (thermalRinseTime != null)
            {
                fieldString.Append(_seperator);
                fieldString.Append(thermalRinseTime.ToString(encodingChars, false));
                stringBuilder.Append(fieldString);
                fieldString = new StringBuilder();
            }
            else
            {
                fieldString.Append(_seperator);
            } 

            if (washTime != null)
            {
                fieldString.Append(_seperator);
                fieldString.Append(washTime.ToString(encodingChars, false));
                stringBuilder.Append(fieldString);
                fieldString = new StringBuilder();
            }
            else
            {
                fieldString.Append(_seperator);
            } 

            if (injectionRate != null)
            {
                fieldString.Append(_seperator);
                fieldString.Append(injectionRate.ToString(encodingChars, false));
                stringBuilder.Append(fieldString);
                fieldString = new StringBuilder();
            }
            else
            {
                fieldString.Append(_seperator);
            }  

            if (procedureCode != null)
            {
                fieldString.Append(_seperator);
                fieldString.Append(procedureCode.ToString(encodingChars, false));
                stringBuilder.Append(fieldString);
                fieldString = new StringBuilder();
            }
            else
            {
                fieldString.Append(_seperator);
            } 

            // Count() here is the LINQ extension on the array. An empty array is treated like
            // null, so a parsed segment with no patient identifiers writes this slot the same way
            // as one built by the default constructor.
            if (patientIdentifierList != null && patientIdentifierList.Count() != 0)
            {
                // Flushes this field's separator together with any held ones before the
                // repetitions, so the repetitions follow directly after it.
                fieldString.Append(_seperator);
                stringBuilder.Append(fieldString);
                // Emptied so the Length check in the loop sees only repetition text and no
                // separators.
                fieldString = new StringBuilder();
                foreach (CX_DataType li in patientIdentifierList)
                {
                    // Puts the repetition character between items but not before the first. If '~'
                    // is the repetition character, items X and Y give "X" and then "~Y", so the
                    // field reads "X~Y".
                    if(fieldString.Length  > 0)
                        fieldString.Append(encodingChars[REPETITION_SEPERATOR]);              
                    fieldString.Append(li.ToString(encodingChars, false));
                }
                // Writes the joined repetitions in one step, right after the separator flushed
                // above.
                stringBuilder.Append(fieldString);
                fieldString = new StringBuilder();  // Clear 
            }
            else
            {
                // The list is null or empty, so this slot's separator is held like any other unset
                // field.
                fieldString.Append(_seperator);
            } 

            if (attendingDoctor != null)
            {
                fieldString.Append(_seperator);
                fieldString.Append(attendingDoctor.ToString(encodingChars, false));
                stringBuilder.Append(fieldString);
                fieldString = new StringBuilder();
            }
            else
            {
                fieldString.Append(_seperator);
            } 

            if (dilutionFactor != null)
            {
                fieldString.Append(_seperator);
                fieldString.Append(dilutionFactor.ToString(encodingChars, false));
                stringBuilder.Append(fieldString);
                fieldString = new StringBuilder();
            }
            else
            {
                fieldString.Append(_seperator);
            }

            if (fillTime != null)
            {
                fieldString.Append(_seperator);
                fieldString.Append(fillTime.ToString(encodingChars, false));
                stringBuilder.Append(fieldString);
                fieldString = new StringBuilder();
            }
            else
            {
                fieldString.Append(_seperator);
            } 

            // This is the last field. If it is null, the separator held here and any held before
            // it are never appended, which is how trailing empty slots are trimmed.
            if (inletTemperature != null)
            {
                fieldString.Append(_seperator);
                fieldString.Append(inletTemperature.ToString(encodingChars, false));
                stringBuilder.Append(fieldString);
                fieldString = new StringBuilder();
            }
            else
            {
                fieldString.Append(_seperator);
            } 
            // Returns the header plus all slots up to the last set field. For a segment with
            // nothing set, this is "SCD" followed by one separator.
            return stringBuilder.ToString();
        }
    }
}
