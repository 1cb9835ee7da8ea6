/*
 * Converts one PRB segment between delimited text and 28 typed properties, each holding an HL7
 * data type object. The string constructors pass the text and separators to SegmentParser. The
 * Parser override splits the text with RemoveSegHeadAndSplit, walks the resulting fields by index
 * and builds each property from its text, collecting two repeating positions into arrays.
 * SegmentToString goes the other way, writing the properties in the same index order and joining
 * repetitions with encodingChars[REPETITION_SEPERATOR]. Parser's index tests and SegmentToString's
 * block order share one layout, so they must change together.
 */
namespace HL7.Segments {
    
    
    /// <summary>
    /// Typed model of one PRB segment: 28 fields in the order the parser reads them, two of which
    /// (problemManagementDiscipline and probabilityOfProblem01) are arrays. Unset fields stay null
    /// and are written back as empty positions.
    /// </summary>
    public class PRB_Segment : Segment {
        
        /// <summary>
        /// Position 0. It is the only value SegmentToString writes with no separator of its own in
        /// front, because the separator after "PRB" is already in place.
        /// </summary>
        private global::HL7.DataTypes.ID_DataType actionCodeValue;
        
        /// <summary>
        /// Position 1. SegmentToString writes its separator even when this is null.
        /// </summary>
        private global::HL7.DataTypes.DTM_DataType actionDateTimeValue;
        
        /// <summary>
        /// Position 2. Its separator is also written even when this is null.
        /// </summary>
        private global::HL7.DataTypes.CWE_DataType problemIdValue;
        
        /// <summary>
        /// Position 3. This is the last position whose separator is written at once when the value
        /// is null.
        /// </summary>
        private global::HL7.DataTypes.EI_DataType problemInstanceIdValue;
        
        /// <summary>
        /// Position 4. This is the first position whose separator SegmentToString holds back when
        /// null and writes only if a later position has a value.
        /// </summary>
        private global::HL7.DataTypes.EI_DataType episodeOfCareIdValue;
        
        /// <summary>
        /// Position 5. This is the only single NM_DataType value; probabilityOfProblem01 uses the
        /// same type as an array.
        /// </summary>
        private global::HL7.DataTypes.NM_DataType problemListPriorityValue;
        
        /// <summary>
        /// Position 6.
        /// </summary>
        private global::HL7.DataTypes.DTM_DataType problemEstablishedDateTimeValue;
        
        /// <summary>
        /// Position 7.
        /// </summary>
        private global::HL7.DataTypes.DTM_DataType anticipatedProblemResolutionDateTimeValue;
        
        /// <summary>
        /// Position 8.
        /// </summary>
        private global::HL7.DataTypes.DTM_DataType actualProblemResolutionDateTimeValue;
        
        /// <summary>
        /// Position 9. This is the last single value before the first repeating position, 10.
        /// </summary>
        private global::HL7.DataTypes.CWE_DataType problemClassificationValue;
        
        /// <summary>
        /// After Parser runs, this holds an array (possibly empty) rather than null, because Parser
        /// always assigns it from a list.
        /// </summary>
        private global::HL7.DataTypes.CWE_DataType[] problemManagementDisciplineValue;
        
        /// <summary>
        /// Position 11. When problemManagementDiscipline is absent, its held-back separator comes
        /// before this field's own separator.
        /// </summary>
        private global::HL7.DataTypes.CWE_DataType problemPersistenceValue;
        
        /// <summary>
        /// Position 12.
        /// </summary>
        private global::HL7.DataTypes.CWE_DataType problemConfirmationStatusValue;
        
        /// <summary>
        /// Position 13.
        /// </summary>
        private global::HL7.DataTypes.CWE_DataType problemLifeCycleStatusValue;
        
        /// <summary>
        /// Position 14.
        /// </summary>
        private global::HL7.DataTypes.DTM_DataType problemLifeCycleStatusDateTimeValue;
        
        /// <summary>
        /// Position 15.
        /// </summary>
        private global::HL7.DataTypes.DTM_DataType problemDateOfOnsetValue;
        
        /// <summary>
        /// Position 16. This is one of the two ST_DataType values; the other is at position 23.
        /// </summary>
        private global::HL7.DataTypes.ST_DataType problemOnsetTextValue;
        
        /// <summary>
        /// Position 17.
        /// </summary>
        private global::HL7.DataTypes.CWE_DataType problemRankingValue;
        
        /// <summary>
        /// Position 18. This is the last single value before the second repeating position, 19.
        /// </summary>
        private global::HL7.DataTypes.CWE_DataType certaintyOfProblemValue;
        
        /// <summary>
        /// Like problemManagementDiscipline, Parser always replaces this with an array, so it is
        /// empty rather than null when the field is absent.
        /// </summary>
        private global::HL7.DataTypes.NM_DataType[] probabilityOfProblem01Value;
        
        /// <summary>
        /// Position 20.
        /// </summary>
        private global::HL7.DataTypes.CWE_DataType individualAwarenessOfProblemValue;
        
        /// <summary>
        /// Position 21.
        /// </summary>
        private global::HL7.DataTypes.CWE_DataType problemPrognosisValue;
        
        /// <summary>
        /// Position 22.
        /// </summary>
        private global::HL7.DataTypes.CWE_DataType individualAwarenessOfPrognosisValue;
        
        /// <summary>
        /// Position 23. This is the second ST_DataType value.
        /// </summary>
        private global::HL7.DataTypes.ST_DataType familySignificantOtherAwarenessOfProblemPrognosisValue;
        
        /// <summary>
        /// Position 24.
        /// </summary>
        private global::HL7.DataTypes.CWE_DataType securitySensitivityValue;
        
        /// <summary>
        /// Position 25.
        /// </summary>
        private global::HL7.DataTypes.CWE_DataType problemSeverityValue;
        
        /// <summary>
        /// Position 26.
        /// </summary>
        private global::HL7.DataTypes.CWE_DataType problemPerspectiveValue;
        
        /// <summary>
        /// Position 27. This is the highest index Parser tests and the last block SegmentToString
        /// writes.
        /// </summary>
        private global::HL7.DataTypes.CNE_DataType moodCodeValue;
        
        /// <summary>
        /// Every setter stores the reference it is given, with no copy or check. A value set here
        /// is what SegmentToString writes, and a later parse of a non-empty position 0 replaces it.
        /// </summary>
        public global::HL7.DataTypes.ID_DataType actionCode {
            get {
                return this.actionCodeValue;
            }
            set {
                this.actionCodeValue = value;
            }
        }
        
        public global::HL7.DataTypes.DTM_DataType actionDateTime {
            get {
                return this.actionDateTimeValue;
            }
            set {
                this.actionDateTimeValue = value;
            }
        }
        
        public global::HL7.DataTypes.CWE_DataType problemId {
            get {
                return this.problemIdValue;
            }
            set {
                this.problemIdValue = value;
            }
        }
        
        public global::HL7.DataTypes.EI_DataType problemInstanceId {
            get {
                return this.problemInstanceIdValue;
            }
            set {
                this.problemInstanceIdValue = value;
            }
        }
        
        public global::HL7.DataTypes.EI_DataType episodeOfCareId {
            get {
                return this.episodeOfCareIdValue;
            }
            set {
                this.episodeOfCareIdValue = value;
            }
        }
        
        public global::HL7.DataTypes.NM_DataType problemListPriority {
            get {
                return this.problemListPriorityValue;
            }
            set {
                this.problemListPriorityValue = value;
            }
        }
        
        public global::HL7.DataTypes.DTM_DataType problemEstablishedDateTime {
            get {
                return this.problemEstablishedDateTimeValue;
            }
            set {
                this.problemEstablishedDateTimeValue = value;
            }
        }
        
        public global::HL7.DataTypes.DTM_DataType anticipatedProblemResolutionDateTime {
            get {
                return this.anticipatedProblemResolutionDateTimeValue;
            }
            set {
                this.anticipatedProblemResolutionDateTimeValue = value;
            }
        }
        
        public global::HL7.DataTypes.DTM_DataType actualProblemResolutionDateTime {
            get {
                return this.actualProblemResolutionDateTimeValue;
            }
            set {
                this.actualProblemResolutionDateTimeValue = value;
            }
        }
        
        public global::HL7.DataTypes.CWE_DataType problemClassification {
            get {
                return this.problemClassificationValue;
            }
            set {
                this.problemClassificationValue = value;
            }
        }
        
        /// <summary>
        /// Elements are not checked when the array is set. Setting null or a zero-length array
        /// makes SegmentToString treat position 10 as absent.
        /// </summary>
        public global::HL7.DataTypes.CWE_DataType[] problemManagementDiscipline {
            get {
                return this.problemManagementDisciplineValue;
            }
            set {
                this.problemManagementDisciplineValue = value;
            }
        }
        
        public global::HL7.DataTypes.CWE_DataType problemPersistence {
            get {
                return this.problemPersistenceValue;
            }
            set {
                this.problemPersistenceValue = value;
            }
        }
        
        public global::HL7.DataTypes.CWE_DataType problemConfirmationStatus {
            get {
                return this.problemConfirmationStatusValue;
            }
            set {
                this.problemConfirmationStatusValue = value;
            }
        }
        
        public global::HL7.DataTypes.CWE_DataType problemLifeCycleStatus {
            get {
                return this.problemLifeCycleStatusValue;
            }
            set {
                this.problemLifeCycleStatusValue = value;
            }
        }
        
        public global::HL7.DataTypes.DTM_DataType problemLifeCycleStatusDateTime {
            get {
                return this.problemLifeCycleStatusDateTimeValue;
            }
            set {
                this.problemLifeCycleStatusDateTimeValue = value;
            }
        }
        
        public global::HL7.DataTypes.DTM_DataType problemDateOfOnset {
            get {
                return this.problemDateOfOnsetValue;
            }
            set {
                this.problemDateOfOnsetValue = value;
            }
        }
        
        public global::HL7.DataTypes.ST_DataType problemOnsetText {
            get {
                return this.problemOnsetTextValue;
            }
            set {
                this.problemOnsetTextValue = value;
            }
        }
        
        public global::HL7.DataTypes.CWE_DataType problemRanking {
            get {
                return this.problemRankingValue;
            }
            set {
                this.problemRankingValue = value;
            }
        }
        
        public global::HL7.DataTypes.CWE_DataType certaintyOfProblem {
            get {
                return this.certaintyOfProblemValue;
            }
            set {
                this.certaintyOfProblemValue = value;
            }
        }
        
        /// <summary>
        /// The array is stored as given. SegmentToString calls ToString on each element, so a null
        /// element makes it throw a NullReferenceException when it reaches this array.
        /// </summary>
        public global::HL7.DataTypes.NM_DataType[] probabilityOfProblem01 {
            get {
                return this.probabilityOfProblem01Value;
            }
            set {
                this.probabilityOfProblem01Value = value;
            }
        }
        
        public global::HL7.DataTypes.CWE_DataType individualAwarenessOfProblem {
            get {
                return this.individualAwarenessOfProblemValue;
            }
            set {
                this.individualAwarenessOfProblemValue = value;
            }
        }
        
        public global::HL7.DataTypes.CWE_DataType problemPrognosis {
            get {
                return this.problemPrognosisValue;
            }
            set {
                this.problemPrognosisValue = value;
            }
        }
        
        public global::HL7.DataTypes.CWE_DataType individualAwarenessOfPrognosis {
            get {
                return this.individualAwarenessOfPrognosisValue;
            }
            set {
                this.individualAwarenessOfPrognosisValue = value;
            }
        }
        
        public global::HL7.DataTypes.ST_DataType familySignificantOtherAwarenessOfProblemPrognosis {
            get {
                return this.familySignificantOtherAwarenessOfProblemPrognosisValue;
            }
            set {
                this.familySignificantOtherAwarenessOfProblemPrognosisValue = value;
            }
        }
        
        public global::HL7.DataTypes.CWE_DataType securitySensitivity {
            get {
                return this.securitySensitivityValue;
            }
            set {
                this.securitySensitivityValue = value;
            }
        }
        
        public global::HL7.DataTypes.CWE_DataType problemSeverity {
            get {
                return this.problemSeverityValue;
            }
            set {
                this.problemSeverityValue = value;
            }
        }
        
        public global::HL7.DataTypes.CWE_DataType problemPerspective {
            get {
                return this.problemPerspectiveValue;
            }
            set {
                this.problemPerspectiveValue = value;
            }
        }
        
        public global::HL7.DataTypes.CNE_DataType moodCode {
            get {
                return this.moodCodeValue;
            }
            set {
                this.moodCodeValue = value;
            }
        }
        
        /// <summary>
        /// Leaves every field null. Serializing such an instance yields "PRB||||", because the
        /// first four separators are always written (see SegmentToString).
        /// </summary>
        public PRB_Segment() {
        }
        
        /// <summary>
        /// Uses '|' as the field separator. The encoding characters go in the order '^', '~', '\\',
        /// '&amp;', so index 1 is '~', the repetition separator used by SegmentToString.
        /// </summary>
        public PRB_Segment(string str) {
            // This gives the same result as calling the three-argument constructor with '|' and
            // this array; a new array is built on each call.
            this.SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }
        
        /// <summary>
        /// The order of encodingChars must match the default: SegmentToString reads index 1 as the
        /// repetition separator.
        /// </summary>
        public PRB_Segment(string str, char fieldSeperator, char[] encodingChars) {
            // The separator and encoding characters are passed on to SegmentParser unchecked.
            this.SegmentParser(str, fieldSeperator, encodingChars);
        }
        
        /// <summary>
        /// Maps each split field to a property by its position: fields[0] goes to actionCode and
        /// fields[27] to moodCode. Positions past 27 are ignored.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars) {
            // These collect fields 10 and 19, which are stored as arrays. Each list gets one entry
            // here per repetition, split on encodingChars[REPETITION_SEPERATOR].
            System.Collections.Generic.List<global::HL7.DataTypes.CWE_DataType> disciplineList = new System.Collections.Generic.List<global::HL7.DataTypes.CWE_DataType>();
            System.Collections.Generic.List<global::HL7.DataTypes.NM_DataType> probabilityList = new System.Collections.Generic.List<global::HL7.DataTypes.NM_DataType>();
            // Only fieldSeperator is used for this split. The text of each field, including any
            // repetition characters, is handed on whole, except at positions 10 and 19.
            string[] fields = base.RemoveSegHeadAndSplit(str, fieldSeperator);

            // An empty field is skipped rather than assigned. Its property keeps whatever value it
            // had before, which is null on a freshly built instance.
            for (int fieldIndex = 0; (fieldIndex < fields.Length); fieldIndex = (fieldIndex + 1)) {
                // The test is an exact match against the empty string, so a field holding only
                // spaces is not skipped and goes to its data type constructor.
                if ((fields[fieldIndex] != "")) {
                    // The tests run in ascending index order and each index matches at most one
                    // branch. Inserting or moving a position means renumbering every later test
                    // and moving the matching block in SegmentToString, so both keep the same
                    // layout.
                    if ((fieldIndex == 0)) {
                        this.actionCode = new global::HL7.DataTypes.ID_DataType(fields[fieldIndex], encodingChars, false);
                    }
                    else {
                        if ((fieldIndex == 1)) {
                            // DTM_DataType receives the raw field text; this method does no date
                            // parsing.
                            this.actionDateTime = new global::HL7.DataTypes.DTM_DataType(fields[fieldIndex], encodingChars, false);
                        }
                        else {
                            if ((fieldIndex == 2)) {
                                // Every constructor call here passes false as the last argument,
                                // and every ToString call in SegmentToString passes false as well.
                                this.problemId = new global::HL7.DataTypes.CWE_DataType(fields[fieldIndex], encodingChars, false);
                            }
                            else {
                                if ((fieldIndex == 3)) {
                                    // Positions 3 and 4 both use EI_DataType. Swapping their index
                                    // tests would still compile and would quietly exchange
                                    // problemInstanceId and episodeOfCareId.
                                    this.problemInstanceId = 
                                            new global::HL7.DataTypes.EI_DataType(fields[fieldIndex], encodingChars, false);
                                }
                                else {
                                    if ((fieldIndex == 4)) {
                                        this.episodeOfCareId = new global::HL7.DataTypes.EI_DataType(fields[fieldIndex], encodingChars, false);
                                    }
                                    else {
                                        if ((fieldIndex == 5)) {
                                            this.problemListPriority = new global::HL7.DataTypes.NM_DataType(fields[fieldIndex], encodingChars, false);
                                        }
                                        else {
                                            if ((fieldIndex == 6)) {
                                                // Positions 6, 7 and 8 all hold DTM_DataType. A
                                                // wrong index among them compiles and only shows up
                                                // as values landing in the wrong property.
                                                this.problemEstablishedDateTime = 
                                                        new global::HL7.DataTypes.DTM_DataType(fields[fieldIndex], encodingChars, false);
                                            }
                                            else {
                                                if ((fieldIndex == 7)) {
                                                    this.anticipatedProblemResolutionDateTime = 
                                                            new global::HL7.DataTypes.DTM_DataType(fields[fieldIndex], encodingChars, false);
                                                }
                                                else {
                                                    if ((fieldIndex == 8)) {
                                                        this.actualProblemResolutionDateTime = 
                                                                new global::HL7.DataTypes.DTM_DataType(fields[fieldIndex], encodingChars, false);
                                                    }
                                                    else {
                                                        if ((fieldIndex == 9)) {
                                                            this.problemClassification = 
                                                                    new global::HL7.DataTypes.CWE_DataType(fields[fieldIndex], encodingChars, false);
                                                        }
                                                        else {
                                                            // String.Split keeps empty entries. With the default
                                                            // characters, "X~~Y" adds three elements, the middle
                                                            // one built from the empty string, and a field with
                                                            // no repetition character adds exactly one.
                                                            if ((fieldIndex == 10)) {
                                                                // The text of field 10 is split on encodingChars[REPETITION_SEPERATOR],
                                                                // and each repetition becomes one element.
                                                                foreach (string rep in fields[fieldIndex].Split(encodingChars[REPETITION_SEPERATOR]))
                                                                    disciplineList.Add(new global::HL7.DataTypes.CWE_DataType(rep, encodingChars, false));
                                                            }
                                                            else {
                                                                if ((fieldIndex == 11)) {
                                                                    // The index test stays at 11 even when position 10
                                                                    // held several repetitions, because repetitions are
                                                                    // split only inside fields[10], never in the field
                                                                    // array.
                                                                    this.problemPersistence = new global::HL7.DataTypes.CWE_DataType(fields[fieldIndex], encodingChars, false);
                                                                }
                                                                else {
                                                                    if ((fieldIndex == 12)) {
                                                                        this.problemConfirmationStatus = 
                                                                                new global::HL7.DataTypes.CWE_DataType(fields[fieldIndex], encodingChars, false);
                                                                    }
                                                                    else {
                                                                        if ((fieldIndex == 13)) {
                                                                            this.problemLifeCycleStatus = 
                                                                                    new global::HL7.DataTypes.CWE_DataType(fields[fieldIndex], encodingChars, false);
                                                                        }
                                                                        else {
                                                                            if ((fieldIndex == 14)) {
                                                                                this.problemLifeCycleStatusDateTime = 
                                                                                        new global::HL7.DataTypes.DTM_DataType(fields[fieldIndex], encodingChars, false);
                                                                            }
                                                                            else {
                                                                                if ((fieldIndex == 15)) {
                                                                                    // problemDateOfOnset (15) and
                                                                                    // problemLifeCycleStatusDateTime (14) share
                                                                                    // DTM_DataType, so the compiler cannot catch a swap
                                                                                    // between them.
                                                                                    this.problemDateOfOnset = 
                                                                                            new global::HL7.DataTypes.DTM_DataType(fields[fieldIndex], encodingChars, false);
                                                                                }
                                                                                else {
                                                                                    if ((fieldIndex == 16)) {
                                                                                        this.problemOnsetText = 
                                                                                                new global::HL7.DataTypes.ST_DataType(fields[fieldIndex], encodingChars, false);
                                                                                    }
                                                                                    else {
                                                                                        if ((fieldIndex == 17)) {
                                                                                            this.problemRanking = 
                                                                                                    new global::HL7.DataTypes.CWE_DataType(fields[fieldIndex], encodingChars, false);
                                                                                        }
                                                                                        else {
                                                                                            if ((fieldIndex == 18)) {
                                                                                                this.certaintyOfProblem = 
                                                                                                        new global::HL7.DataTypes.CWE_DataType(fields[fieldIndex], encodingChars, false);
                                                                                            }
                                                                                            else {
                                                                                                // With the default characters, a value "0.2~0.7"
                                                                                                // yields two NM_DataType elements, built from "0.2"
                                                                                                // and "0.7" in that order.
                                                                                                if ((fieldIndex == 19)) {
                                                                                                    // As with field 10, each repetition becomes one
                                                                                                    // array element.
                                                                                                    foreach (string rep in fields[fieldIndex].Split(encodingChars[REPETITION_SEPERATOR]))
                                                                                                        probabilityList.Add(
                                                                                                                new global::HL7.DataTypes.NM_DataType(rep, encodingChars, false));
                                                                                                }
                                                                                                else {
                                                                                                    if ((fieldIndex == 20)) {
                                                                                                        this.individualAwarenessOfProblem = 
                                                                                                                new global::HL7.DataTypes.CWE_DataType(fields[fieldIndex], encodingChars, false);
                                                                                                    }
                                                                                                    else {
                                                                                                        if ((fieldIndex == 21)) {
                                                                                                            this.problemPrognosis = new global::HL7.DataTypes.CWE_DataType(fields[fieldIndex], encodingChars, false);
                                                                                                        }
                                                                                                        else {
                                                                                                            if ((fieldIndex == 22)) {
                                                                                                                this.individualAwarenessOfPrognosis = 
                                                                                                                        new global::HL7.DataTypes.CWE_DataType(fields[fieldIndex], encodingChars, false);
                                                                                                            }
                                                                                                            else {
                                                                                                                if ((fieldIndex == 23)) {
                                                                                                                    // This is the second ST_DataType position, alongside
                                                                                                                    // position 16.
                                                                                                                    this.familySignificantOtherAwarenessOfProblemPrognosis = 
                                                                                                                            new global::HL7.DataTypes.ST_DataType(fields[fieldIndex], encodingChars, false);
                                                                                                                }
                                                                                                                else {
                                                                                                                    if ((fieldIndex == 24)) {
                                                                                                                        this.securitySensitivity = new global::HL7.DataTypes.CWE_DataType(fields[fieldIndex], encodingChars, false);
                                                                                                                    }
                                                                                                                    else {
                                                                                                                        if ((fieldIndex == 25)) {
                                                                                                                            this.problemSeverity = new global::HL7.DataTypes.CWE_DataType(fields[fieldIndex], encodingChars, false);
                                                                                                                        }
                                                                                                                        else {
                                                                                                                            if ((fieldIndex == 26)) {
                                                                                                                                this.problemPerspective = 
                                                                                                                                        new global::HL7.DataTypes.CWE_DataType(fields[fieldIndex], encodingChars, false);
                                                                                                                            }
                                                                                                                            else {
                                                                                                                                if ((fieldIndex == 27)) {
                                                                                                                                    // moodCode is the only CNE_DataType. Adding a
                                                                                                                                    // position after it needs a new branch here and a
                                                                                                                                    // new block after moodCode in SegmentToString.
                                                                                                                                    this.moodCode = new global::HL7.DataTypes.CNE_DataType(fields[fieldIndex], encodingChars, false);
                                                                                                                                }
                                                                                                                            }
                                                                                                                        }
                                                                                                                    }
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // These run even when the fields were empty or missing, so both properties end up as
            // zero-length arrays instead of null. Any earlier array values are discarded.
            this.problemManagementDiscipline = disciplineList.ToArray();
            // Each call builds new arrays from its own local lists. An array read from the
            // property before a parse therefore keeps its old contents.
            this.probabilityOfProblem01 = probabilityList.ToArray();
        }
        
        /// <summary>
        /// Writes "PRB", then each field in parser order, preceded by its separator. From
        /// episodeOfCareId onward, the separator of a null field is held in fieldBuilder and only
        /// written out when a later field has a value, so trailing empty fields are dropped. For
        /// example, with only actionCode "A" and problemListPriority "5" set, the result is
        /// "PRB|A|||||5". With only actionCode set, it is "PRB|A|||".
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars) {
            // segmentBuilder holds only committed output. Nothing is ever removed from it, so
            // everything appended to it appears in the result.
            System.Text.StringBuilder segmentBuilder = new System.Text.StringBuilder();
            // fieldBuilder is scratch space for the current field. From episodeOfCareId on, it
            // also holds the separators of null fields that are still waiting to be committed.
            System.Text.StringBuilder fieldBuilder = new System.Text.StringBuilder();
            // fieldSeperator goes between fields. encodingChars is used only to join repetitions
            // and is passed to each value's ToString.
            char separator = fieldSeperator;
            // The separator after "PRB" is written here, so the first field below appends no
            // separator of its own.
            segmentBuilder.Append(("PRB" + separator));
            // When actionCode is written as "A", the committed text after this block is "PRB|A".
            if ((this.actionCode != null)) {
                fieldBuilder.Append(this.actionCode.ToString(encodingChars, false));
                segmentBuilder.Append(fieldBuilder);
                // The reset after every commit stops a written value from being committed a second
                // time by the next block's append.
                fieldBuilder = new System.Text.StringBuilder();
            }
            else {
                // fieldBuilder is empty at this point, so this append adds nothing; a null
                // actionCode just leaves an empty first position.
                segmentBuilder.Append(fieldBuilder);
                fieldBuilder = new System.Text.StringBuilder();
            }

            // From here on, each block writes the separator in front of its value, so every block
            // owns the separator that opens its own position.
            if ((this.actionDateTime != null)) {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.actionDateTime.ToString(encodingChars, false));
                segmentBuilder.Append(fieldBuilder);
                fieldBuilder = new System.Text.StringBuilder();
            }
            else {
                // For actionDateTime, problemId and problemInstanceId, the separator is flushed at
                // once even when the value is null. That is why at least four separators always
                // follow "PRB".
                fieldBuilder.Append(separator);
                segmentBuilder.Append(fieldBuilder);
                fieldBuilder = new System.Text.StringBuilder();
            }

            // Whether problemId is set or not, this block grows the committed text by one
            // separator plus any value.
            if ((this.problemId != null)) {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.problemId.ToString(encodingChars, false));
                segmentBuilder.Append(fieldBuilder);
                fieldBuilder = new System.Text.StringBuilder();
            }
            else {
                fieldBuilder.Append(separator);
                segmentBuilder.Append(fieldBuilder);
                fieldBuilder = new System.Text.StringBuilder();
            }

            // Each earlier block ends with fieldBuilder emptied, so nothing is pending when this
            // block runs.
            if ((this.problemInstanceId != null)) {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.problemInstanceId.ToString(encodingChars, false));
                segmentBuilder.Append(fieldBuilder);
                fieldBuilder = new System.Text.StringBuilder();
            }
            else {
                fieldBuilder.Append(separator);
                segmentBuilder.Append(fieldBuilder);
                fieldBuilder = new System.Text.StringBuilder();
            }

            // Trace with episodeOfCareId null and problemListPriority written as "5": fieldBuilder
            // holds "|" after this block and "||5" after the next, and that whole string is
            // committed at once.
            if ((this.episodeOfCareId != null)) {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.episodeOfCareId.ToString(encodingChars, false));
                segmentBuilder.Append(fieldBuilder);
                fieldBuilder = new System.Text.StringBuilder();
            }
            else {
                // From this field on, a null value leaves its separator pending in fieldBuilder.
                // The next field that has a value appends its own separator after the pending ones
                // and flushes them all. If no later field has a value, the pending separators are
                // never written.
                fieldBuilder.Append(separator);
            }

            if ((this.problemListPriority != null)) {
                // Any separators pending from earlier null fields already sit in fieldBuilder, so
                // this one comes after them and field positions stay aligned.
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.problemListPriority.ToString(encodingChars, false));
                // The pending separators and this value are committed in one append, so they
                // cannot come out of order.
                segmentBuilder.Append(fieldBuilder);
                fieldBuilder = new System.Text.StringBuilder();
            }
            else {
                fieldBuilder.Append(separator);
            }

            // If positions 4 and 5 were null, three separators come before this value in the
            // committed text.
            if ((this.problemEstablishedDateTime != null)) {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.problemEstablishedDateTime.ToString(encodingChars, false));
                segmentBuilder.Append(fieldBuilder);
                fieldBuilder = new System.Text.StringBuilder();
            }
            else {
                fieldBuilder.Append(separator);
            }

            // The pending count grows by one for each null block in a row and drops back to zero
            // after every committed value.
            if ((this.anticipatedProblemResolutionDateTime != null)) {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.anticipatedProblemResolutionDateTime.ToString(encodingChars, false));
                segmentBuilder.Append(fieldBuilder);
                fieldBuilder = new System.Text.StringBuilder();
            }
            else {
                fieldBuilder.Append(separator);
            }

            // If positions 4 to 7 are all null, four separators are pending here, so a value at
            // position 8 is committed as five separators followed by its text.
            if ((this.actualProblemResolutionDateTime != null)) {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.actualProblemResolutionDateTime.ToString(encodingChars, false));
                segmentBuilder.Append(fieldBuilder);
                fieldBuilder = new System.Text.StringBuilder();
            }
            else {
                fieldBuilder.Append(separator);
            }

            // The array block that follows differs from this one: it commits its separator before
            // the values, not together with them.
            if ((this.problemClassification != null)) {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.problemClassification.ToString(encodingChars, false));
                segmentBuilder.Append(fieldBuilder);
                fieldBuilder = new System.Text.StringBuilder();
            }
            else {
                fieldBuilder.Append(separator);
            }

            // A null array and an empty array are both treated as an absent field. Each
            // contributes only a pending separator.
            if (((this.problemManagementDiscipline != null) 
                        && (System.Linq.Enumerable.Count<global::HL7.DataTypes.CWE_DataType>(this.problemManagementDiscipline) != 0))) {
                // The pending separators and this field's own separator are flushed, and
                // fieldBuilder is reset before the loop. This is needed because the loop uses
                // fieldBuilder.Length to decide when a repetition separator goes in front.
                fieldBuilder.Append(separator);
                segmentBuilder.Append(fieldBuilder);
                fieldBuilder = new System.Text.StringBuilder();
                // Repeats are joined with encodingChars[REPETITION_SEPERATOR]. For example, two elements written as
                // "A" and "B" give "A~B" with the default characters. A null element would throw
                // here.
                foreach (global::HL7.DataTypes.CWE_DataType eachValue in this.problemManagementDiscipline) {
                    // Length stays zero until the first element is added, so the first element
                    // gets no repetition character in front. Three elements written as "A", "B"
                    // and "C" give "A~B~C" with the default characters.
                    if ((fieldBuilder.Length != 0)) {
                        fieldBuilder.Append(encodingChars[REPETITION_SEPERATOR]);
                    }

                    fieldBuilder.Append(eachValue.ToString(encodingChars, false));
                }
                // The joined repetitions are committed with no trailing separator; the next block
                // supplies its own.
                segmentBuilder.Append(fieldBuilder);
                fieldBuilder = new System.Text.StringBuilder();
            }
            else {
                // Unlike the non-empty branch, this separator stays pending, so an absent array
                // adds nothing to the end of the text.
                fieldBuilder.Append(separator);
            }

            // When the array before this was absent, its pending separator sits in front of this
            // field's own separator.
            if ((this.problemPersistence != null)) {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.problemPersistence.ToString(encodingChars, false));
                segmentBuilder.Append(fieldBuilder);
                fieldBuilder = new System.Text.StringBuilder();
            }
            else {
                fieldBuilder.Append(separator);
            }

            // Positions 12 to 18 follow the single-value pattern: a value commits every pending
            // separator plus its own, and a null adds one more pending separator.
            if ((this.problemConfirmationStatus != null)) {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.problemConfirmationStatus.ToString(encodingChars, false));
                segmentBuilder.Append(fieldBuilder);
                fieldBuilder = new System.Text.StringBuilder();
            }
            else {
                fieldBuilder.Append(separator);
            }

            if ((this.problemLifeCycleStatus != null)) {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.problemLifeCycleStatus.ToString(encodingChars, false));
                segmentBuilder.Append(fieldBuilder);
                fieldBuilder = new System.Text.StringBuilder();
            }
            else {
                fieldBuilder.Append(separator);
            }

            if ((this.problemLifeCycleStatusDateTime != null)) {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.problemLifeCycleStatusDateTime.ToString(encodingChars, false));
                segmentBuilder.Append(fieldBuilder);
                fieldBuilder = new System.Text.StringBuilder();
            }
            else {
                fieldBuilder.Append(separator);
            }

            if ((this.problemDateOfOnset != null)) {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.problemDateOfOnset.ToString(encodingChars, false));
                segmentBuilder.Append(fieldBuilder);
                fieldBuilder = new System.Text.StringBuilder();
            }
            else {
                fieldBuilder.Append(separator);
            }

            // Position 16 is written by the same pattern as the CWE and DTM positions around it;
            // the data type makes no difference to the separator handling.
            if ((this.problemOnsetText != null)) {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.problemOnsetText.ToString(encodingChars, false));
                segmentBuilder.Append(fieldBuilder);
                fieldBuilder = new System.Text.StringBuilder();
            }
            else {
                fieldBuilder.Append(separator);
            }

            if ((this.problemRanking != null)) {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.problemRanking.ToString(encodingChars, false));
                segmentBuilder.Append(fieldBuilder);
                fieldBuilder = new System.Text.StringBuilder();
            }
            else {
                fieldBuilder.Append(separator);
            }

            if ((this.certaintyOfProblem != null)) {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.certaintyOfProblem.ToString(encodingChars, false));
                segmentBuilder.Append(fieldBuilder);
                fieldBuilder = new System.Text.StringBuilder();
            }
            else {
                fieldBuilder.Append(separator);
            }

            // Same handling as problemManagementDiscipline: a null or empty array counts as
            // absent, and its separator is left pending.
            if (((this.probabilityOfProblem01 != null) 
                        && (System.Linq.Enumerable.Count<global::HL7.DataTypes.NM_DataType>(this.probabilityOfProblem01) != 0))) {
                // The pending separators are flushed first so that fieldBuilder starts empty for
                // the repetition-join check below.
                fieldBuilder.Append(separator);
                segmentBuilder.Append(fieldBuilder);
                fieldBuilder = new System.Text.StringBuilder();
                // Elements are separated by encodingChars[REPETITION_SEPERATOR], so this array must hold at least two
                // characters.
                foreach (global::HL7.DataTypes.NM_DataType eachValue in this.probabilityOfProblem01) {
                    // As in the discipline loop, the first element has no repetition character in
                    // front. A one-element array written as "0.5" gives just "0.5".
                    if ((fieldBuilder.Length != 0)) {
                        fieldBuilder.Append(encodingChars[REPETITION_SEPERATOR]);
                    }

                    fieldBuilder.Append(eachValue.ToString(encodingChars, false));
                }
                segmentBuilder.Append(fieldBuilder);
                fieldBuilder = new System.Text.StringBuilder();
            }
            else {
                // Parser produces a zero-length probabilityOfProblem01 when position 19 is empty.
                // Such an array lands here and adds only a pending separator, so parsing and
                // rewriting does not create a repetition.
                fieldBuilder.Append(separator);
            }

            // Position 20. A value here commits the separators still pending from any null
            // positions after the last written one.
            if ((this.individualAwarenessOfProblem != null)) {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.individualAwarenessOfProblem.ToString(encodingChars, false));
                segmentBuilder.Append(fieldBuilder);
                fieldBuilder = new System.Text.StringBuilder();
            }
            else {
                fieldBuilder.Append(separator);
            }

            if ((this.problemPrognosis != null)) {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.problemPrognosis.ToString(encodingChars, false));
                segmentBuilder.Append(fieldBuilder);
                fieldBuilder = new System.Text.StringBuilder();
            }
            else {
                fieldBuilder.Append(separator);
            }

            if ((this.individualAwarenessOfPrognosis != null)) {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.individualAwarenessOfPrognosis.ToString(encodingChars, false));
                segmentBuilder.Append(fieldBuilder);
                fieldBuilder = new System.Text.StringBuilder();
            }
            else {
                fieldBuilder.Append(separator);
            }

            // Position 23, the second ST_DataType value, is handled like every other single value.
            if ((this.familySignificantOtherAwarenessOfProblemPrognosis != null)) {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.familySignificantOtherAwarenessOfProblemPrognosis.ToString(encodingChars, false));
                segmentBuilder.Append(fieldBuilder);
                fieldBuilder = new System.Text.StringBuilder();
            }
            else {
                fieldBuilder.Append(separator);
            }

            if ((this.securitySensitivity != null)) {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.securitySensitivity.ToString(encodingChars, false));
                segmentBuilder.Append(fieldBuilder);
                fieldBuilder = new System.Text.StringBuilder();
            }
            else {
                fieldBuilder.Append(separator);
            }

            if ((this.problemSeverity != null)) {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.problemSeverity.ToString(encodingChars, false));
                segmentBuilder.Append(fieldBuilder);
                fieldBuilder = new System.Text.StringBuilder();
            }
            else {
                fieldBuilder.Append(separator);
            }

            // Position 26. If this and moodCode are both null, their separators are never written.
            if ((this.problemPerspective != null)) {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.problemPerspective.ToString(encodingChars, false));
                segmentBuilder.Append(fieldBuilder);
                fieldBuilder = new System.Text.StringBuilder();
            }
            else {
                fieldBuilder.Append(separator);
            }

            // moodCode is the last block. A value here commits every separator still pending,
            // however many null positions came before it.
            if ((this.moodCode != null)) {
                fieldBuilder.Append(separator);
                fieldBuilder.Append(this.moodCode.ToString(encodingChars, false));
                segmentBuilder.Append(fieldBuilder);
                fieldBuilder = new System.Text.StringBuilder();
            }
            else {
                // A null moodCode leaves its separator and any earlier pending ones unwritten, so
                // the returned text ends at the last field that has a value.
                fieldBuilder.Append(separator);
            }

            // No terminator is appended. The text ends with the last written value or, when
            // position 3 is null and nothing after it is set, with position 3's separator.
            return segmentBuilder.ToString();
        }
    }
}
