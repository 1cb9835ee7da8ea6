/*
 * Four HL7 segment classes (EDU, CM2, APR, ADD) and the SDR_S31 message convert between delimited
 * text and typed field objects. Each segment's Parser takes the array from RemoveSegHeadAndSplit,
 * maps positions to properties, skips empty positions and splits repeating fields on
 * encodingChars[REPETITION_SEPERATOR]. Each SegmentToString rebuilds the text, using a pending
 * buffer to hold separators for absent fields. The message's Parser reads segments with one moving
 * index in a fixed order: repeated SFT, an optional UAC, then a run of antimicrobial device data
 * segments. MessageToString writes them back in that order, and BuildACK makes an "AA"
 * acknowledgment header from the received one.
 */
using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;

using HL7.Segments;
using HL7.Messages;
using HL7.DataTypes;
using HL7.Structures;

#pragma warning disable 1591 // Produces warnings for missing xml documentation - ignore
namespace HL7.Segments
{
    /// <summary>
    /// Holds nine fields, one of them repeating; it is filled from text by Parser and written back
    /// by SegmentToString.
    /// </summary>
    public class EDU_Segment : Segment
    {
        private SI_DataType _setIdEdu;
        private CWE_DataType _academicDegree;
        private DR_DataType _academicDegreeProgramDateRange;
        private DR_DataType _academicDegreeProgramParticipationDateRange;
        private DT_DataType _academicDegreeGrantedDate;
        private XON_DataType _school;
        private CWE_DataType _schoolTypeCode;
        private XAD_DataType _schoolAddress;
        /// <summary>
        /// The only repeating field; after parsing it is an array with one CWE_DataType per
        /// repetition.
        /// </summary>
        private CWE_DataType[] _majorFieldOfStudy;

        public SI_DataType setIdEdu
        {
            get { return _setIdEdu; }
            set { _setIdEdu = value; }
        }

        public CWE_DataType academicDegree
        {
            get { return _academicDegree; }
            set { _academicDegree = value; }
        }

        public DR_DataType academicDegreeProgramDateRange
        {
            get { return _academicDegreeProgramDateRange; }
            set { _academicDegreeProgramDateRange = value; }
        }

        public DR_DataType academicDegreeProgramParticipationDateRange
        {
            get { return _academicDegreeProgramParticipationDateRange; }
            set { _academicDegreeProgramParticipationDateRange = value; }
        }

        public DT_DataType academicDegreeGrantedDate
        {
            get { return _academicDegreeGrantedDate; }
            set { _academicDegreeGrantedDate = value; }
        }

        public XON_DataType school
        {
            get { return _school; }
            set { _school = value; }
        }

        public CWE_DataType schoolTypeCode
        {
            get { return _schoolTypeCode; }
            set { _schoolTypeCode = value; }
        }

        public XAD_DataType schoolAddress
        {
            get { return _schoolAddress; }
            set { _schoolAddress = value; }
        }

        public CWE_DataType[] majorFieldOfStudy
        {
            get { return _majorFieldOfStudy; }
            set { _majorFieldOfStudy = value; }
        }

        /// <summary>
        /// Leaves every field null, so SegmentToString then returns just "EDU" plus the field
        /// separator.
        /// </summary>
        public EDU_Segment()
        {
        }

        /// <summary>
        /// '|' is the field separator, and the defaults are '^' component, '~' repetition, '\\'
        /// escape, '&amp;' subcomponent. The array order matters, because encodingChars[REPETITION_SEPERATOR] is used
        /// as the repetition separator when writing.
        /// </summary>
        public EDU_Segment(string str)
        {
            SegmentParser(str, '|', new char[] {'^', '~', '\\', '&'});
        }

        /// <summary>
        /// encodingChars must be long enough to index REPETITION_SEPERATOR, because both Parser and
        /// SegmentToString read that entry.
        /// </summary>
        public EDU_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Position i of the split array fills the i-th property in declaration order, for i from 0
        /// to 8. Any later positions are ignored.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            var majorFieldOfStudyList = new List<CWE_DataType>();
            var arrstr = RemoveSegHeadAndSplit(str, fieldSeperator);
            for (var i = 0; i < arrstr.Length; i++)
            {
                // An empty position leaves its property untouched, so on a newly constructed
                // segment that property stays null and SegmentToString writes nothing for it.
                if (!(arrstr[i] != ""))
                    continue;
                if (i == 0)
                    setIdEdu = new SI_DataType(arrstr[i], encodingChars, false);
                else if (i == 1)
                    academicDegree = new CWE_DataType(arrstr[i], encodingChars, false);
                else if (i == 2)
                    academicDegreeProgramDateRange = new DR_DataType(arrstr[i], encodingChars, false);
                else if (i == 3)
                    academicDegreeProgramParticipationDateRange = new DR_DataType(arrstr[i], encodingChars, false);
                else if (i == 4)
                    academicDegreeGrantedDate = new DT_DataType(arrstr[i], encodingChars, false);
                else if (i == 5)
                    school = new XON_DataType(arrstr[i], encodingChars, false);
                else if (i == 6)
                    schoolTypeCode = new CWE_DataType(arrstr[i], encodingChars, false);
                else if (i == 7)
                    schoolAddress = new XAD_DataType(arrstr[i], encodingChars, false);
                else if (i == 8)
                    foreach (string rep in arrstr[i].Split(encodingChars[REPETITION_SEPERATOR]))
                        majorFieldOfStudyList.Add(new CWE_DataType(rep, encodingChars, false));
            }
            // This runs even when position 8 is missing or empty, so majorFieldOfStudy becomes an
            // empty array rather than null; "A~B" with the default separators gives two entries.
            majorFieldOfStudy = majorFieldOfStudyList.ToArray();
        }

        /// <summary>
        /// Separators for absent fields are held in pending and only written out when a
        /// later field is present. As a result, trailing empty fields are dropped. For example,
        /// with only academicDegree set the output is "EDU||" followed by the degree.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            var builder = new StringBuilder();
            // Anything still held in pending when the method returns is discarded. That is how
            // trailing empty fields are dropped.
            var pending = new StringBuilder();
            builder.Append("EDU" + fieldSeperator);
            // setIdEdu needs no leading separator, because the header written just above already
            // ends with one.
            if (setIdEdu != null)
            {
                pending.Append(setIdEdu.ToString(encodingChars, false));
                builder.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                // pending is still empty at this point, so the else branch adds nothing; an absent
                // set ID leaves field 1 empty ahead of the next separator.
                builder.Append(pending);
                pending = new StringBuilder();
            }

            if (academicDegree != null)
            {
                // Each present field flushes every held separator and then its own, so the field
                // lands at its correct position however many fields before it were absent.
                pending.Append(fieldSeperator);
                pending.Append(academicDegree.ToString(encodingChars, false));
                builder.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                // Holds the separator in place of the missing field without writing it yet.
                pending.Append(fieldSeperator);
            }

            if (academicDegreeProgramDateRange != null)
            {
                pending.Append(fieldSeperator);
                pending.Append(academicDegreeProgramDateRange.ToString(encodingChars, false));
                builder.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fieldSeperator);
            }

            if (academicDegreeProgramParticipationDateRange != null)
            {
                pending.Append(fieldSeperator);
                pending.Append(academicDegreeProgramParticipationDateRange.ToString(encodingChars, false));
                builder.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fieldSeperator);
            }

            if (academicDegreeGrantedDate != null)
            {
                pending.Append(fieldSeperator);
                pending.Append(academicDegreeGrantedDate.ToString(encodingChars, false));
                builder.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fieldSeperator);
            }

            if (school != null)
            {
                pending.Append(fieldSeperator);
                pending.Append(school.ToString(encodingChars, false));
                builder.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fieldSeperator);
            }

            // Worked case: setIdEdu "1" and schoolTypeCode "X" only. Five absent fields leave
            // "|||||" pending, this branch adds "|X", and the result is "EDU|1||||||X" with X in
            // the seventh field.
            if (schoolTypeCode != null)
            {
                pending.Append(fieldSeperator);
                pending.Append(schoolTypeCode.ToString(encodingChars, false));
                builder.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fieldSeperator);
            }

            if (schoolAddress != null)
            {
                pending.Append(fieldSeperator);
                pending.Append(schoolAddress.ToString(encodingChars, false));
                builder.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fieldSeperator);
            }

            // Repetitions are joined with encodingChars[REPETITION_SEPERATOR], the repetition character ('~' by
            // default). A null array and an empty array produce the same output.
            if (majorFieldOfStudy != null && majorFieldOfStudy.Count() != 0)
            {
                // The held separators and this field's own separator are flushed first, so pending
                // is empty when the loop starts and the first repetition gets no leading
                // repetition character.
                pending.Append(fieldSeperator);
                builder.Append(pending);
                pending = new StringBuilder();
                foreach (var item in majorFieldOfStudy)
                {
                    // Inserts the repetition character between items by checking whether pending
                    // already holds text.
                    if (pending.Length != 0)
                        pending.Append(encodingChars[REPETITION_SEPERATOR]);
                    pending.Append(item.ToString(encodingChars, false));
                }

                builder.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                // This separator is never flushed, because no field follows.
                pending.Append(fieldSeperator);
            }

            return builder.ToString();
        }
    }


    /// <summary>
    /// Holds four fields, the last one repeating, and converts them to and from text in the same
    /// way as the other segments here.
    /// </summary>
    public class CM2_Segment : Segment
    {
        private SI_DataType _setIdCm2;
        private CWE_DataType _scheduledTimePoint;
        private ST_DataType _descriptionOfTimePoint;
        private CWE_DataType[] _eventsScheduledThisTimePoint;

        public SI_DataType setIdCm2
        {
            get { return _setIdCm2; }
            set { _setIdCm2 = value; }
        }

        public CWE_DataType scheduledTimePoint
        {
            get { return _scheduledTimePoint; }
            set { _scheduledTimePoint = value; }
        }

        public ST_DataType descriptionOfTimePoint
        {
            get { return _descriptionOfTimePoint; }
            set { _descriptionOfTimePoint = value; }
        }

        public CWE_DataType[] eventsScheduledThisTimePoint
        {
            get { return _eventsScheduledThisTimePoint; }
            set { _eventsScheduledThisTimePoint = value; }
        }

        public CM2_Segment()
        {
        }

        public CM2_Segment(string str)
        {
            SegmentParser(str, '|', new char[] {'^', '~', '\\', '&'});
        }

        /// <summary>
        /// As with the other segments, encodingChars must be long enough to index
        /// REPETITION_SEPERATOR.
        /// </summary>
        public CM2_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Fields map to 1 through 4. Field 4 is split on the repetition separator, so
        /// eventsScheduledThisTimePoint gets one entry per repetition, never null.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            var eventsScheduledThisTimePointList = new List<CWE_DataType>();
            var arrstr = RemoveSegHeadAndSplit(str, fieldSeperator);
            for (var i = 0; i < arrstr.Length; i++)
            {
                // Empty positions are skipped and leave their property null. Positions after 3 are
                // ignored.
                if (!(arrstr[i] != ""))
                    continue;
                if (i == 0)
                    setIdCm2 = new SI_DataType(arrstr[i], encodingChars, false);
                else if (i == 1)
                    scheduledTimePoint = new CWE_DataType(arrstr[i], encodingChars, false);
                else if (i == 2)
                    descriptionOfTimePoint = new ST_DataType(arrstr[i], encodingChars, false);
                else if (i == 3)
                    foreach (string rep in arrstr[i].Split(encodingChars[REPETITION_SEPERATOR]))
                        eventsScheduledThisTimePointList.Add(new CWE_DataType(rep, encodingChars, false));
            }
            eventsScheduledThisTimePoint = eventsScheduledThisTimePointList.ToArray();
        }

        /// <summary>
        /// Unlike the EDU and APR writers, an absent scheduledTimePoint and an empty event list
        /// write their separators straight into builder. The output therefore always has separators
        /// for all four fields: all-null gives "CM2||||", and a set ID of "1" alone gives
        /// "CM2|1|||".
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            var builder = new StringBuilder();
            var pending = new StringBuilder();
            builder.Append("CM2" + fieldSeperator);
            // There is no else branch; an absent set ID simply leaves field 1 empty.
            if (setIdCm2 != null)
            {
                pending.Append(setIdCm2.ToString(encodingChars, false));
                builder.Append(pending);
                pending = new StringBuilder();
            }

            if (scheduledTimePoint != null)
            {
                pending.Append(fieldSeperator);
                pending.Append(scheduledTimePoint.ToString(encodingChars, false));
                builder.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                // Flushed at once, not held, so this separator appears even when every later field
                // is absent.
                pending.Append(fieldSeperator);
                builder.Append(pending);
                pending = new StringBuilder();
            }

            if (descriptionOfTimePoint != null)
            {
                pending.Append(fieldSeperator);
                pending.Append(descriptionOfTimePoint.ToString(encodingChars, false));
                builder.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                // Whichever events branch runs next flushes this held separator, so it is never
                // lost.
                pending.Append(fieldSeperator);
            }

            // Repeats are separated by encodingChars[REPETITION_SEPERATOR].
            if (eventsScheduledThisTimePoint != null && eventsScheduledThisTimePoint.Count() != 0)
            {
                // Flushes the held separator and this field's own separator before the repetitions
                // are written.
                pending.Append(fieldSeperator);
                builder.Append(pending);
                pending = new StringBuilder();
                foreach (var item in eventsScheduledThisTimePoint)
                {
                    // The repetition character goes only between items, never before the first.
                    if (pending.Length != 0)
                        pending.Append(encodingChars[REPETITION_SEPERATOR]);
                    pending.Append(item.ToString(encodingChars, false));
                }

                builder.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                // An absent or empty list still writes its separator and any held one, which keeps
                // the four field positions.
                pending.Append(fieldSeperator);
                builder.Append(pending);
                pending = new StringBuilder();
            }

            return builder.ToString();
        }
    }


    /// <summary>
    /// Holds five scheduling criteria fields. Four of them repeat, and the one numeric spacing
    /// value does not.
    /// </summary>
    public class APR_Segment : Segment
    {
        public const string TypeCode = "APR";
        private SCV_DataType[] _timeSelectionCriteria;
        private SCV_DataType[] _resourceSelectionCriteria;
        private SCV_DataType[] _locationSelectionCriteria;
        private NM_DataType _slotSpacingCriteria;
        private SCV_DataType[] _fillerOverrideCriteria;

        public SCV_DataType[] timeSelectionCriteria
        {
            get { return _timeSelectionCriteria; }
            set { _timeSelectionCriteria = value; }
        }

        public SCV_DataType[] resourceSelectionCriteria
        {
            get { return _resourceSelectionCriteria; }
            set { _resourceSelectionCriteria = value; }
        }

        public SCV_DataType[] locationSelectionCriteria
        {
            get { return _locationSelectionCriteria; }
            set { _locationSelectionCriteria = value; }
        }

        public NM_DataType slotSpacingCriteria
        {
            get { return _slotSpacingCriteria; }
            set { _slotSpacingCriteria = value; }
        }

        public SCV_DataType[] fillerOverrideCriteria
        {
            get { return _fillerOverrideCriteria; }
            set { _fillerOverrideCriteria = value; }
        }

        public APR_Segment()
        {
        }

        /// <summary>
        /// Uses the default separators, the same ones the other segment constructors use.
        /// </summary>
        public APR_Segment(string str)
        {
            SegmentParser(str, '|', new char[] {'^', '~', '\\', '&'});
        }

        public APR_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Fields 1, 2, 3 and 5 each produce a list holding one SCV_DataType per repetition,
        /// because the field text is split on the repetition separator. Field 4 is the single
        /// numeric spacing value. All four arrays are assigned even when their fields are empty.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            var timeSelectionCriteriaList = new List<SCV_DataType>();
            var resourceSelectionCriteriaList = new List<SCV_DataType>();
            var locationSelectionCriteriaList = new List<SCV_DataType>();
            var fillerOverrideCriteriaList = new List<SCV_DataType>();
            var arrstr = RemoveSegHeadAndSplit(str, fieldSeperator);
            for (var i = 0; i < arrstr.Length; i++)
            {
                // An empty position adds nothing to its list, so the matching property becomes an
                // empty array, or stays null for slotSpacingCriteria. Positions after 4 are
                // ignored.
                if (!(arrstr[i] != ""))
                    continue;
                if (i == 0)
                    foreach (string rep in arrstr[i].Split(encodingChars[REPETITION_SEPERATOR]))
                        timeSelectionCriteriaList.Add(new SCV_DataType(rep, encodingChars, false));
                else if (i == 1)
                    foreach (string rep in arrstr[i].Split(encodingChars[REPETITION_SEPERATOR]))
                        resourceSelectionCriteriaList.Add(new SCV_DataType(rep, encodingChars, false));
                else if (i == 2)
                    foreach (string rep in arrstr[i].Split(encodingChars[REPETITION_SEPERATOR]))
                        locationSelectionCriteriaList.Add(new SCV_DataType(rep, encodingChars, false));
                else if (i == 3)
                    slotSpacingCriteria = new NM_DataType(arrstr[i], encodingChars, false);
                else if (i == 4)
                    foreach (string rep in arrstr[i].Split(encodingChars[REPETITION_SEPERATOR]))
                        fillerOverrideCriteriaList.Add(new SCV_DataType(rep, encodingChars, false));
            }
            timeSelectionCriteria = timeSelectionCriteriaList.ToArray();
            resourceSelectionCriteria = resourceSelectionCriteriaList.ToArray();
            locationSelectionCriteria = locationSelectionCriteriaList.ToArray();
            fillerOverrideCriteria = fillerOverrideCriteriaList.ToArray();
        }

        /// <summary>
        /// The first field follows the header directly, absent fields are held in pending, and
        /// trailing absent fields are dropped. Worked case: only slotSpacingCriteria "5" gives
        /// "APR|", then "||" held for the two absent lists, then "|5", so the result is "APR||||5".
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            var builder = new StringBuilder();
            var pending = new StringBuilder();
            builder.Append("APR" + fieldSeperator);
            // pending is always empty here, so the append before the loop writes nothing. An
            // absent first field writes nothing either and has no else branch.
            if (timeSelectionCriteria != null && timeSelectionCriteria.Count() != 0)
            {
                builder.Append(pending);
                pending = new StringBuilder();
                foreach (var item in timeSelectionCriteria)
                {
                    // The repetition character goes between items, so three criteria produce two
                    // of them.
                    if (pending.Length != 0)
                        pending.Append(encodingChars[REPETITION_SEPERATOR]);
                    pending.Append(item.ToString(encodingChars, false));
                }

                builder.Append(pending);
                pending = new StringBuilder();
            }

            // The separator for this field, and any held ones, are flushed before its repetitions
            // are written.
            if (resourceSelectionCriteria != null && resourceSelectionCriteria.Count() != 0)
            {
                pending.Append(fieldSeperator);
                builder.Append(pending);
                pending = new StringBuilder();
                foreach (var item in resourceSelectionCriteria)
                {
                    if (pending.Length != 0)
                        pending.Append(encodingChars[REPETITION_SEPERATOR]);
                    pending.Append(item.ToString(encodingChars, false));
                }

                builder.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                // Held, and written only if a later field is present.
                pending.Append(fieldSeperator);
            }

            if (locationSelectionCriteria != null && locationSelectionCriteria.Count() != 0)
            {
                pending.Append(fieldSeperator);
                builder.Append(pending);
                pending = new StringBuilder();
                foreach (var item in locationSelectionCriteria)
                {
                    if (pending.Length != 0)
                        pending.Append(encodingChars[REPETITION_SEPERATOR]);
                    pending.Append(item.ToString(encodingChars, false));
                }

                builder.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fieldSeperator);
            }

            // A single value, not a repetition list, so it is written with one ToString call.
            if (slotSpacingCriteria != null)
            {
                pending.Append(fieldSeperator);
                pending.Append(slotSpacingCriteria.ToString(encodingChars, false));
                builder.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fieldSeperator);
            }

            // The last field. If it is present, it flushes every separator held for absent fields
            // before it.
            if (fillerOverrideCriteria != null && fillerOverrideCriteria.Count() != 0)
            {
                pending.Append(fieldSeperator);
                builder.Append(pending);
                pending = new StringBuilder();
                foreach (var item in fillerOverrideCriteria)
                {
                    if (pending.Length != 0)
                        pending.Append(encodingChars[REPETITION_SEPERATOR]);
                    pending.Append(item.ToString(encodingChars, false));
                }

                builder.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                // Never flushed, so an absent last field adds nothing to the output.
                pending.Append(fieldSeperator);
            }

            return builder.ToString();
        }
    }


    /// <summary>
    /// Carries a single text field. Parser and SegmentToString handle only that field.
    /// </summary>
    public class ADD_Segment : Segment
    {
        private ST_DataType _addendumContinuationPointer;

        public ST_DataType addendumContinuationPointer
        {
            get { return _addendumContinuationPointer; }
            set { _addendumContinuationPointer = value; }
        }

        public ADD_Segment()
        {
        }

        public ADD_Segment(string str)
        {
            SegmentParser(str, '|', new char[] {'^', '~', '\\', '&'});
        }

        public ADD_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Only position 0 is read, and only when it is non-empty. Every other position is ignored.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            var arrstr = RemoveSegHeadAndSplit(str, fieldSeperator);
            for (var i = 0; i < arrstr.Length; i++)
            {
                if (arrstr[i] != "" && i == 0)
                    addendumContinuationPointer = new ST_DataType(arrstr[i], encodingChars, false);
            }
        }

        /// <summary>
        /// The separator held in the else branch is never appended, so an absent pointer yields
        /// only "ADD" plus the field separator.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            var builder = new StringBuilder();
            var pending = new StringBuilder();
            builder.Append("ADD" + fieldSeperator);
            if (addendumContinuationPointer != null)
            {
                pending.Append(addendumContinuationPointer.ToString(encodingChars, false));
                builder.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fieldSeperator);
            }

            return builder.ToString();
        }
    }
}

namespace HL7.Messages
{
    /// <summary>
    /// Holds the parsed parts of the message apart from the header: software segments, an optional
    /// credential segment and the device data group.
    /// </summary>
    public class SDR_S31_Message : Message
    {
        private SFT_Segment[] _software;
        private UAC_Segment _userAuthenticationCredentialSegment;
        private SDR_S31_ANTIMICROBIAL_DEVICE_DATA_Structure _antiMicrobialDeviceData;

        public SFT_Segment[] software
        {
            get { return _software; }
            set { _software = value; }
        }


        public UAC_Segment userAuthenticationCredentialSegment
        {
            get { return _userAuthenticationCredentialSegment; }
            set { _userAuthenticationCredentialSegment = value; }
        }

        public SDR_S31_ANTIMICROBIAL_DEVICE_DATA_Structure antiMicrobialDeviceData
        {
            get { return _antiMicrobialDeviceData; }
            set { _antiMicrobialDeviceData = value; }
        }


        public SDR_S31_Message()
        {
        }

        /// <summary>
        /// Splits on both '\r' and '\n', so a "\r\n" line ending leaves an empty element between
        /// the two segments it separates.
        /// </summary>
        public SDR_S31_Message(string message)
        {
            var msg = this;
            var str = message;
            var newLineAry = new char[] {'\r', '\n'};
            msg.MessageParser(str.Split(newLineAry));
        }


        public SDR_S31_Message(string[] message)
        {
            MessageParser(message);
        }

        /// <summary>
        /// A single index walks the segments in order, and each step consumes only the segment
        /// names it accepts. Each element read from segments must be at least three characters
        /// long, or Substring throws ArgumentOutOfRangeException.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Starts at 1, so segments[0] is never read by this method.
            var index = 1;
            // "" marks the end of the array; it matches no segment name, so it stops every step
            // below.
            var segmentName = index < segments.Length ? segments[index].Substring(0, 3) : "";
            var list = new List<SFT_Segment>();
            // Collects any number of consecutive SFT segments, including none.
            while (segmentName == "SFT")
            {
                list.Add(new SFT_Segment(segments[index++], fieldSeperator, encodingChars));
                segmentName = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }

            // At most one UAC segment is taken, and only right after the SFT run.
            if (segmentName == "UAC")
            {
                userAuthenticationCredentialSegment = new UAC_Segment(segments[index++], fieldSeperator, encodingChars);
                segmentName = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }

            // SDR_S31_ANTIMICROBIAL_DEVICE_DATA_Structure.Contains decides which segment names
            // belong to the group, so consecutive accepted segments are gathered as raw strings.
            if (SDR_S31_ANTIMICROBIAL_DEVICE_DATA_Structure.Contains(segmentName))
            {
                var deviceDataSegments = new List<string>();
                while (SDR_S31_ANTIMICROBIAL_DEVICE_DATA_Structure.Contains(segmentName))
                {
                    deviceDataSegments.Add(segments[index++]);
                    // The break at the end of the array stops the loop before segments[index] can
                    // be read out of range.
                    if (index < segments.Length)
                    {
                        segmentName = segments[index].Substring(0, 3);
                    }
                    else
                    {
                        segmentName = "";
                        break;
                    }
                }

                // The structure is given only the gathered raw lines, with the same separators,
                // and parses them itself.
                antiMicrobialDeviceData =
                    new SDR_S31_ANTIMICROBIAL_DEVICE_DATA_Structure(deviceDataSegments.ToArray(), fieldSeperator, encodingChars);
            }


            // Assigned last, and always a non-null array, empty when no SFT segment came first.
            // Segments after the device data group are not read by this method.
            software = list.ToArray();
        }

        /// <summary>
        /// Writes the parts in the same order that Parser reads them.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            var builder = new StringBuilder();
            var pending = new StringBuilder();
            var cr = '\r';
            if (software != null && software.Count() != 0)
            {
                foreach (var item in software)
                {
                    // Puts '\r' before each SFT segment, so every software segment begins on a new
                    // line.
                    pending.Append(cr);
                    pending.Append(item.ToString(fieldSeperator, encodingChars));
                }

                builder.Append(pending);
                pending = new StringBuilder();
            }

            if (userAuthenticationCredentialSegment != null)
            {
                // The credential segment also gets a leading '\r'.
                builder.Append(cr + userAuthenticationCredentialSegment.ToString(fieldSeperator, encodingChars));
            }

            if (antiMicrobialDeviceData != null)
            {
                // No '\r' is added here, so the structure's own text is appended directly.
                builder.Append(antiMicrobialDeviceData.ToString(fieldSeperator, encodingChars));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Builds an acknowledgment with code "AA" from the stored header text alone. The parsed
        /// segments are never inspected, so the result is the same whatever the message body held.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            var ackMessage = new ACK_Message();
            // The received header is parsed again from messageHeader.originalSegmentText, so all
            // values below come from that new parse.
            var receivedHeader = new MSH_Segment(messageHeader.originalSegmentText);
            var ackHeader = new MSH_Segment();
            var messageAcknowledgment = new MSA_Segment();
            ackHeader.fieldSeparator = receivedHeader.fieldSeparator;
            ackHeader.encodingCharacters = receivedHeader.encodingCharacters;
            // Sending and receiving application, and sending and receiving facility, are swapped
            // so the acknowledgment is addressed back to the sender.
            ackHeader.sendingApplication = receivedHeader.receivingApplication;
            ackHeader.receivingApplication = receivedHeader.sendingApplication;
            ackHeader.sendingFacility = receivedHeader.receivingFacility;
            ackHeader.receivingFacility = receivedHeader.sendingFacility;
            // The local clock is formatted as 14 digits, running from year to second.
            ackHeader.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            ackHeader.messageType = receivedHeader.messageType;
            // messageType is shared with receivedHeader, so it is overwritten in place. Both code
            // and structure become ACK, and originalDataTypeText is cleared so the field is
            // rebuilt from these components rather than echoing the incoming type.
            ackHeader.messageType.messageCode = new ID_DataType("ACK", false);
            ackHeader.messageType.messageStructure = new ID_DataType("ACK", false);
            ackHeader.messageType.originalDataTypeText = "";
            // The same control ID goes into both the header and the acknowledgment segment, which
            // ties this reply to the received message.
            ackHeader.messageControlId = receivedHeader.messageControlId;
            ackHeader.processingId = receivedHeader.processingId;
            // The version is fixed at "2.7", whatever version the received header carried.
            ackHeader.versionId = new VID_DataType("2.7", false);
            messageAcknowledgment.acknowledgmentCode = new ID_DataType("AA", false);
            messageAcknowledgment.messageControlId = receivedHeader.messageControlId;
            ackMessage.messageHeader = ackHeader;
            ackMessage.messageAcknowledgment = messageAcknowledgment;
            return ackMessage;
        }
    }
}
