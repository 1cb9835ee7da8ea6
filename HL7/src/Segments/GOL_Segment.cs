/*
 * Holds the twenty-two fields of a GOL segment and converts between them and delimited text.
 * Parser reads the array from RemoveSegHeadAndSplit by position, with index 0 as GOL-1. Each
 * non-empty position becomes one typed object. GOL-15 is kept as raw text, and GOL-17, GOL-20 and
 * GOL-21 are split at the repetition character into arrays. SegmentToString writes "GOL" and the
 * fields in the same order. The separators for GOL-2 to GOL-4 are always written. From GOL-5 on, a
 * null field's separator is held in a pending builder until a later field has a value, so trailing
 * empty fields are dropped. The constructors that take text pass it to SegmentParser with the
 * given or default separators.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    /// <summary>
    /// A field left empty is null, and the repeating fields become empty arrays after parsing. The
    /// writer treats null and empty arrays alike but treats an empty goalReviewInterval string as a
    /// value.
    /// </summary>
    public class GOL_Segment : Segment
    {
        /// <summary>
        /// GOL-1: actionCode (ID)
        /// </summary>
        private ID_DataType _actionCode;
        /// <summary>
        /// GOL-2: actionDateTime (DTM)
        /// </summary>
        private DTM_DataType _actionDateTime;
        /// <summary>
        /// GOL-3: goalId (CWE)
        /// </summary>
        private CWE_DataType _goalId;
        /// <summary>
        /// GOL-4: goalInstanceId (EI)
        /// </summary>
        private EI_DataType _goalInstanceId;
        /// <summary>
        /// GOL-5: episodeOfCareId (EI)
        /// </summary>
        private EI_DataType _episodeOfCareId;
        /// <summary>
        /// GOL-6: goalListPriority (NM)
        /// </summary>
        private NM_DataType _goalListPriority;
        /// <summary>
        /// GOL-7: goalEstablishedDateTime (DTM)
        /// </summary>
        private DTM_DataType _goalEstablishedDateTime;
        /// <summary>
        /// GOL-8: expectedGoalAchieveDateTime (DTM)
        /// </summary>
        private DTM_DataType _expectedGoalAchieveDateTime;
        /// <summary>
        /// GOL-9: goalClassification (CWE)
        /// </summary>
        private CWE_DataType _goalClassification;
        /// <summary>
        /// GOL-10: goalManagementDiscipline (CWE)
        /// </summary>
        private CWE_DataType _goalManagementDiscipline;
        /// <summary>
        /// GOL-11: currentGoalReviewStatus (CWE)
        /// </summary>
        private CWE_DataType _currentGoalReviewStatus;
        /// <summary>
        /// GOL-12: currentGoalReviewDateTime (DTM)
        /// </summary>
        private DTM_DataType _currentGoalReviewDateTime;
        /// <summary>
        /// GOL-13: nextGoalReviewDateTime (DTM)
        /// </summary>
        private DTM_DataType _nextGoalReviewDateTime;
        /// <summary>
        /// GOL-14: previousGoalReviewDateTime (DTM)
        /// </summary>
        private DTM_DataType _previousGoalReviewDateTime;
        /// <summary>
        /// GOL-15: goalReviewInterval (simple_datatype)
        /// </summary>
        private string _goalReviewInterval;
        /// <summary>
        /// GOL-16: goalEvaluation (CWE)
        /// </summary>
        private CWE_DataType _goalEvaluation;
        /// <summary>
        /// GOL-17: goalEvaluationComment (ST)
        /// </summary>
        private ST_DataType[] _goalEvaluationComment;
        /// <summary>
        /// GOL-18: goalLifeCycleStatus (CWE)
        /// </summary>
        private CWE_DataType _goalLifeCycleStatus;
        /// <summary>
        /// GOL-19: goalLifeCycleStatusDateTime (DTM)
        /// </summary>
        private DTM_DataType _goalLifeCycleStatusDateTime;
        /// <summary>
        /// GOL-20: goalTargetType (CWE)
        /// </summary>
        private CWE_DataType[] _goalTargetType;
        /// <summary>
        /// GOL-21: goalTargetName (XPN)
        /// </summary>
        private XPN_DataType[] _goalTargetName;
        /// <summary>
        /// GOL-22: moodCode (CNE)
        /// </summary>
        private CNE_DataType _moodCode;

        #region Accessors

        /// <summary>
        /// The properties store and return what they are given with no checks. Parser sets fields
        /// and SegmentToString reads them through these properties, so any logic added to an
        /// accessor also runs during parsing and writing.
        /// </summary>
        public ID_DataType actionCode
        {
            get
            {
                return _actionCode;
            }
            set
            {
                _actionCode = value;
            }
        }


        public DTM_DataType actionDateTime
        {
            get
            {
                return _actionDateTime;
            }
            set
            {
                _actionDateTime = value;
            }
        }


        public CWE_DataType goalId
        {
            get
            {
                return _goalId;
            }
            set
            {
                _goalId = value;
            }
        }


        public EI_DataType goalInstanceId
        {
            get
            {
                return _goalInstanceId;
            }
            set
            {
                _goalInstanceId = value;
            }
        }


        public EI_DataType episodeOfCareId
        {
            get
            {
                return _episodeOfCareId;
            }
            set
            {
                _episodeOfCareId = value;
            }
        }


        public NM_DataType goalListPriority
        {
            get
            {
                return _goalListPriority;
            }
            set
            {
                _goalListPriority = value;
            }
        }


        public DTM_DataType goalEstablishedDateTime
        {
            get
            {
                return _goalEstablishedDateTime;
            }
            set
            {
                _goalEstablishedDateTime = value;
            }
        }


        public DTM_DataType expectedGoalAchieveDateTime
        {
            get
            {
                return _expectedGoalAchieveDateTime;
            }
            set
            {
                _expectedGoalAchieveDateTime = value;
            }
        }


        public CWE_DataType goalClassification
        {
            get
            {
                return _goalClassification;
            }
            set
            {
                _goalClassification = value;
            }
        }


        public CWE_DataType goalManagementDiscipline
        {
            get
            {
                return _goalManagementDiscipline;
            }
            set
            {
                _goalManagementDiscipline = value;
            }
        }


        public CWE_DataType currentGoalReviewStatus
        {
            get
            {
                return _currentGoalReviewStatus;
            }
            set
            {
                _currentGoalReviewStatus = value;
            }
        }


        public DTM_DataType currentGoalReviewDateTime
        {
            get
            {
                return _currentGoalReviewDateTime;
            }
            set
            {
                _currentGoalReviewDateTime = value;
            }
        }


        public DTM_DataType nextGoalReviewDateTime
        {
            get
            {
                return _nextGoalReviewDateTime;
            }
            set
            {
                _nextGoalReviewDateTime = value;
            }
        }


        public DTM_DataType previousGoalReviewDateTime
        {
            get
            {
                return _previousGoalReviewDateTime;
            }
            set
            {
                _previousGoalReviewDateTime = value;
            }
        }


        /// <summary>
        /// GOL-15 has no data-type object: Parser stores the field text as it is, and the writer
        /// appends it as it is without using encodingChars. Any component or escape characters in
        /// it therefore pass through unchanged. An empty string counts as present, so assigning ""
        /// instead of null makes the writer write GOL-15's separator and every separator waiting in
        /// pending.
        /// </summary>
        public string goalReviewInterval
        {
            get
            {
                return _goalReviewInterval;
            }
            set
            {
                _goalReviewInterval = value;
            }
        }


        public CWE_DataType goalEvaluation
        {
            get
            {
                return _goalEvaluation;
            }
            set
            {
                _goalEvaluation = value;
            }
        }


        /// <summary>
        /// The setter keeps the caller's array reference, so later changes to its elements appear
        /// in the output. Null and an empty array both leave GOL-17 empty when written.
        /// </summary>
        public ST_DataType[] goalEvaluationComment
        {
            get
            {
                return _goalEvaluationComment;
            }
            set
            {
                _goalEvaluationComment = value;
            }
        }


        public CWE_DataType goalLifeCycleStatus
        {
            get
            {
                return _goalLifeCycleStatus;
            }
            set
            {
                _goalLifeCycleStatus = value;
            }
        }


        public DTM_DataType goalLifeCycleStatusDateTime
        {
            get
            {
                return _goalLifeCycleStatusDateTime;
            }
            set
            {
                _goalLifeCycleStatusDateTime = value;
            }
        }


        /// <summary>
        /// Works the same way as goalEvaluationComment: the array is shared with the caller, and
        /// null or empty means GOL-20 is written as empty.
        /// </summary>
        public CWE_DataType[] goalTargetType
        {
            get
            {
                return _goalTargetType;
            }
            set
            {
                _goalTargetType = value;
            }
        }


        /// <summary>
        /// Works the same way as the other array properties: GOL-21 items are written in array
        /// order, joined by the repetition character.
        /// </summary>
        public XPN_DataType[] goalTargetName
        {
            get
            {
                return _goalTargetName;
            }
            set
            {
                _goalTargetName = value;
            }
        }


        public CNE_DataType moodCode
        {
            get
            {
                return _moodCode;
            }
            set
            {
                _moodCode = value;
            }
        }

        #endregion
        
        #region Constructors
        
        /// <summary>
        /// Constructor wtih no value initilization
        /// </summary>
        public GOL_Segment()
        : base()
        {
        
        }

        /// <summary>
        /// Constructor using default HL7 encode chars ("|", "^", "~", "\", "&amp;") from string
        /// str: "GOL^GOL|field1|field2^component12|field3..."
        /// </summary>
        /// <param name="str"></param>
        public GOL_Segment(string str) : base()
        {
            // The default separators are '|' for fields, then '^', '~', '\' and '&' in that order.
            // encodingChars[REPETITION_SEPERATOR] ('~') is what the writer puts between repeated values.
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Constructor using given field seperator and encodgin chars from given string
        /// </summary>
        public GOL_Segment(string str, char fieldSeperator, char[] encodingChars)
            : base()
        {
            // The given separators are used unchanged. Parser indexes encodingChars at
            // REPETITION_SEPERATOR whenever GOL-17, GOL-20 or GOL-21 has text, so the array must
            // reach that index.
            SegmentParser(str, fieldSeperator, encodingChars);
        }
        #endregion

        /// <summary>
        /// Position i is read as GOL-(i+1): index 14 is GOL-15 and index 21 is GOL-22. Positions
        /// after 21 match no branch and are ignored.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // These lists gather repetitions during the loop. They become the three array fields
            // only after every position has been read.
            List<ST_DataType> goalEvaluationCommentList = new List<ST_DataType>();
            List<CWE_DataType> goalTargetTypeList = new List<CWE_DataType>();
            List<XPN_DataType> goalTargetNameList = new List<XPN_DataType>();

            string[] strArr = RemoveSegHeadAndSplit(str, fieldSeperator);

            for (int i = 0; i < strArr.Length; i++)
            {
                // Skipping empty positions leaves those fields null on a new segment. It also
                // means a whole field is never built from "", and GOL-15 is never set to "" by
                // parsing.
                if (strArr[i] != "")
                {
                    // Each field text is given to its type's constructor whole. For a repeating
                    // field, the text is split at encodingChars[REPETITION_SEPERATOR] and each repetition becomes its
                    // own list element.
                    if (i == 0)
                        actionCode = new ID_DataType(strArr[i], encodingChars);
                    else if (i == 1)
                        actionDateTime = new DTM_DataType(strArr[i], encodingChars);
                    else if (i == 2)
                        goalId = new CWE_DataType(strArr[i], encodingChars);
                    else if (i == 3)
                        goalInstanceId = new EI_DataType(strArr[i], encodingChars);
                    else if (i == 4)
                        episodeOfCareId = new EI_DataType(strArr[i], encodingChars);
                    else if (i == 5)
                        goalListPriority = new NM_DataType(strArr[i], encodingChars);
                    else if (i == 6)
                        goalEstablishedDateTime = new DTM_DataType(strArr[i], encodingChars);
                    else if (i == 7)
                        expectedGoalAchieveDateTime = new DTM_DataType(strArr[i], encodingChars);
                    else if (i == 8)
                        goalClassification = new CWE_DataType(strArr[i], encodingChars);
                    else if (i == 9)
                        goalManagementDiscipline = new CWE_DataType(strArr[i], encodingChars);
                    else if (i == 10)
                        currentGoalReviewStatus = new CWE_DataType(strArr[i], encodingChars);
                    else if (i == 11)
                        currentGoalReviewDateTime = new DTM_DataType(strArr[i], encodingChars);
                    else if (i == 12)
                        nextGoalReviewDateTime = new DTM_DataType(strArr[i], encodingChars);
                    else if (i == 13)
                        previousGoalReviewDateTime = new DTM_DataType(strArr[i], encodingChars);
                    else if (i == 14)
                        goalReviewInterval = strArr[i];
                    else if (i == 15)
                        goalEvaluation = new CWE_DataType(strArr[i], encodingChars);
                    else if (i == 16)
                        foreach (string rep in strArr[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            goalEvaluationCommentList.Add(new ST_DataType(rep, encodingChars));
                    else if (i == 17)
                        goalLifeCycleStatus = new CWE_DataType(strArr[i], encodingChars);
                    else if (i == 18)
                        goalLifeCycleStatusDateTime = new DTM_DataType(strArr[i], encodingChars);
                    else if (i == 19)
                        foreach (string rep in strArr[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            goalTargetTypeList.Add(new CWE_DataType(rep, encodingChars));
                    else if (i == 20)
                        foreach (string rep in strArr[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            goalTargetNameList.Add(new XPN_DataType(rep, encodingChars));
                    else if (i == 21)
                        moodCode = new CNE_DataType(strArr[i], encodingChars);
                }
            }
            // All three arrays are assigned even when their fields were empty, so after parsing
            // they are empty arrays, not null. An empty repetition such as the middle of "a~~b"
            // still becomes an element built from "".
            goalEvaluationComment = goalEvaluationCommentList.ToArray();
            goalTargetType = goalTargetTypeList.ToArray();
            goalTargetName = goalTargetNameList.ToArray();

        }

        /// <summary>
        /// Writes the segment name and then each field with a leading field separator, except
        /// GOL-1, which follows the name's separator directly. For a null field, the separator is
        /// kept in pending. It reaches the output only when a later field has a value, so trailing
        /// empty fields add nothing.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder strRtn = new StringBuilder();
            // pending collects the separators of null fields. A field with a value appends pending
            // to strRtn, and pending is then replaced by a new builder, so no separator is written
            // twice.
            StringBuilder pending = new StringBuilder();
            strRtn.Append("GOL" + fieldSeperator);
            // GOL-1 follows the separator written after "GOL" directly. When it is null, nothing
            // is written for it.
            if (actionCode != null)
            {
                pending.Append(actionCode.ToString(encodingChars));
                strRtn.Append(pending);
                pending = new StringBuilder();
            }
            if (actionDateTime != null)
            {
                pending.Append(fieldSeperator);
                pending.Append(actionDateTime.ToString(encodingChars));
                strRtn.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                // For GOL-2, GOL-3 and GOL-4, a null field's separator is written immediately
                // instead of waiting. With every field null the result is "GOL||||", and with only
                // GOL-1 set to "A" it is "GOL|A|||".
                pending.Append(fieldSeperator);
                strRtn.Append(pending);
                pending = new StringBuilder();
            }
            if (goalId != null)
            {
                pending.Append(fieldSeperator);
                pending.Append(goalId.ToString(encodingChars));
                strRtn.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                // GOL-3 is handled like GOL-2: its separator is written whether or not the field
                // has a value.
                pending.Append(fieldSeperator);
                strRtn.Append(pending);
                pending = new StringBuilder();
            }
            if (goalInstanceId != null)
            {
                pending.Append(fieldSeperator);
                pending.Append(goalInstanceId.ToString(encodingChars));
                strRtn.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                // GOL-4 is the last field whose separator is always written. Changing these three
                // else branches would change the minimum output shown above.
                pending.Append(fieldSeperator);
                strRtn.Append(pending);
                pending = new StringBuilder();
            }
            if (episodeOfCareId != null)
            {
                pending.Append(fieldSeperator);
                pending.Append(episodeOfCareId.ToString(encodingChars));
                strRtn.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                // From GOL-5 on, a null field only adds its separator to pending. If only GOL-6 is
                // set, to "3", the output is "GOL||||" plus GOL-5's waiting separator and GOL-6's
                // own separator, giving "GOL||||||3".
                pending.Append(fieldSeperator);
            }
            if (goalListPriority != null)
            {
                pending.Append(fieldSeperator);
                pending.Append(goalListPriority.ToString(encodingChars));
                strRtn.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fieldSeperator);
            }
            if (goalEstablishedDateTime != null)
            {
                pending.Append(fieldSeperator);
                pending.Append(goalEstablishedDateTime.ToString(encodingChars));
                strRtn.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fieldSeperator);
            }
            if (expectedGoalAchieveDateTime != null)
            {
                pending.Append(fieldSeperator);
                pending.Append(expectedGoalAchieveDateTime.ToString(encodingChars));
                strRtn.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fieldSeperator);
            }
            if (goalClassification != null)
            {
                pending.Append(fieldSeperator);
                pending.Append(goalClassification.ToString(encodingChars));
                strRtn.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fieldSeperator);
            }
            if (goalManagementDiscipline != null)
            {
                pending.Append(fieldSeperator);
                pending.Append(goalManagementDiscipline.ToString(encodingChars));
                strRtn.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fieldSeperator);
            }
            if (currentGoalReviewStatus != null)
            {
                pending.Append(fieldSeperator);
                pending.Append(currentGoalReviewStatus.ToString(encodingChars));
                strRtn.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fieldSeperator);
            }
            if (currentGoalReviewDateTime != null)
            {
                pending.Append(fieldSeperator);
                pending.Append(currentGoalReviewDateTime.ToString(encodingChars));
                strRtn.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fieldSeperator);
            }
            if (nextGoalReviewDateTime != null)
            {
                pending.Append(fieldSeperator);
                pending.Append(nextGoalReviewDateTime.ToString(encodingChars));
                strRtn.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fieldSeperator);
            }
            if (previousGoalReviewDateTime != null)
            {
                pending.Append(fieldSeperator);
                pending.Append(previousGoalReviewDateTime.ToString(encodingChars));
                strRtn.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fieldSeperator);
            }
            // goalReviewInterval is a string, so it is written without ToString(encodingChars). An
            // empty string passes this null test and writes its separator together with any
            // waiting in pending.
            if (goalReviewInterval != null)
            {
                pending.Append(fieldSeperator);
                pending.Append(goalReviewInterval);
                strRtn.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fieldSeperator);
            }
            if (goalEvaluation != null)
            {
                pending.Append(fieldSeperator);
                pending.Append(goalEvaluation.ToString(encodingChars));
                strRtn.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fieldSeperator);
            }
            if (goalEvaluationComment != null && goalEvaluationComment.Count() > 0)
            {
                // The field separator and any pending separators are flushed before the items.
                // This leaves pending empty, so the Length check below only puts '~' between
                // items, never before the first. Two items "a" and "b" come out as "|a~b".
                pending.Append(fieldSeperator);
                strRtn.Append(pending);
                pending = new StringBuilder();
                // pending was emptied just before this loop, so the first item gets no repetition
                // character in front of it.
                foreach (var item in this.goalEvaluationComment)
                {
                    if (pending.Length != 0)
                        pending.Append(encodingChars[REPETITION_SEPERATOR]);
                    pending.Append(item.ToString(encodingChars));
                }
                strRtn.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                // An absent GOL-17 adds its separator to pending like a null single field, so it
                // shows only if a later field has a value.
                pending.Append(fieldSeperator);
            }
            if (goalLifeCycleStatus != null)
            {
                pending.Append(fieldSeperator);
                pending.Append(goalLifeCycleStatus.ToString(encodingChars));
                strRtn.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fieldSeperator);
            }
            if (goalLifeCycleStatusDateTime != null)
            {
                pending.Append(fieldSeperator);
                pending.Append(goalLifeCycleStatusDateTime.ToString(encodingChars));
                strRtn.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fieldSeperator);
            }
            // Same scheme as GOL-17. Items are joined with encodingChars[REPETITION_SEPERATOR].
            if (goalTargetType != null && goalTargetType.Count() > 0)
            {
                pending.Append(fieldSeperator);
                strRtn.Append(pending);
                pending = new StringBuilder();
                foreach (var item in this.goalTargetType)
                {
                    if (pending.Length != 0)
                        pending.Append(encodingChars[REPETITION_SEPERATOR]);
                    pending.Append(item.ToString(encodingChars));
                }
                strRtn.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fieldSeperator);
            }
            // Same as GOL-17 and GOL-20: the separators are written first, then the items are
            // joined by encodingChars[REPETITION_SEPERATOR].
            if (goalTargetName != null && goalTargetName.Count() > 0)
            {
                pending.Append(fieldSeperator);
                strRtn.Append(pending);
                pending = new StringBuilder();
                foreach (var item in this.goalTargetName)
                {
                    if (pending.Length != 0)
                        pending.Append(encodingChars[REPETITION_SEPERATOR]);
                    pending.Append(item.ToString(encodingChars));
                }
                strRtn.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fieldSeperator);
            }
            // GOL-22 is the last field. If it has a value, every separator still in pending is
            // written before it.
            if (moodCode != null)
            {
                pending.Append(fieldSeperator);
                pending.Append(moodCode.ToString(encodingChars));
                strRtn.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                // Nothing follows GOL-22, so this separator and any others in pending are dropped,
                // which is how trailing empty fields are left out.
                pending.Append(fieldSeperator);
            }
            // The text ends with the last field that has a value, or with GOL-4's separator when
            // no field after GOL-4 has one.
            return strRtn.ToString();
        }


    }

}
