/*
 * Models one OM1 segment as 47 typed properties, reads segment text into them and writes them back
 * out. The two string constructors hand the text and delimiters to the base class's SegmentParser.
 * The Parser override splits the text and maps each split index to one property, collecting
 * repeating fields in lists that become arrays after its loop. SegmentToString walks the same
 * properties in the same order, joins repetitions with the repetition character, and holds
 * separators for absent fields in a pending buffer. The two methods share nothing but the
 * properties, so their field order must stay identical. The properties do no checks, so any value,
 * null included, can be set from outside.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace HL7.Segments
{
    /// <summary>
    /// One master-file segment for a test or observation. It holds up to 47 fields after the
    /// segment name. Repeating fields are held as arrays, and all other fields as single values
    /// that are null when absent.
    /// </summary>
    public class OM1_Segment : Segment
    {
        /// <summary>
        /// Backing fields, one per segment field, declared in the order that the parser indices and
        /// the writer both use. A single-valued field is null when absent. An array field is null
        /// on a new instance and a zero-length array once Parser has run.
        /// </summary>
        private HL7.DataTypes.NM_DataType _sequenceNumberTestObservationMasterFile;
        private HL7.DataTypes.CWE_DataType _producerSServiceTestObservationId;
        /// <summary>
        /// First of the array fields. Each array is held by reference, so the caller that set it,
        /// or any caller that read it through the property, can change its elements and so change
        /// what SegmentToString writes next.
        /// </summary>
        private HL7.DataTypes.ID_DataType[] _permittedDataTypes;
        private HL7.DataTypes.ID_DataType _specimenRequired;
        private HL7.DataTypes.CWE_DataType _producerId;
        private HL7.DataTypes.TX_DataType _observationDescription;
        private HL7.DataTypes.CWE_DataType _otherServiceTestObservationIdsForTheObservation;
        private HL7.DataTypes.ST_DataType[] _otherNames;
        private HL7.DataTypes.ST_DataType _preferredReportNameForTheObservation;
        private HL7.DataTypes.ST_DataType _preferredShortNameOrMnemonicForTheObservation;
        private HL7.DataTypes.ST_DataType _preferredLongNameForTheObservation;
        private HL7.DataTypes.ID_DataType _orderability;
        private HL7.DataTypes.CWE_DataType[] _identityOfInstrumentUsedToPerformThisStudy;
        private HL7.DataTypes.CWE_DataType[] _codedRepresentationOfMethod;
        private HL7.DataTypes.ID_DataType _portableDeviceIndicator;
        private HL7.DataTypes.CWE_DataType[] _observationProducingDepartmentSection;
        private HL7.DataTypes.XTN_DataType _telephoneNumberOfSection;
        private HL7.DataTypes.CWE_DataType _natureOfServiceTestObservation;
        private HL7.DataTypes.CWE_DataType _reportSubheader;
        private HL7.DataTypes.ST_DataType _reportDisplayOrder;
        private HL7.DataTypes.DTM_DataType _dateTimeStampForAnyChangeInDefinitionForTheObservation;
        private HL7.DataTypes.DTM_DataType _effectiveDateTimeOfChange;
        private HL7.DataTypes.NM_DataType _typicalTurnAroundTime;
        private HL7.DataTypes.NM_DataType _processingTime;
        private HL7.DataTypes.ID_DataType[] _processingPriority;
        private HL7.DataTypes.ID_DataType _reportingPriority;
        private HL7.DataTypes.CWE_DataType[] _outsideSiteSWhereObservationMayBePerformed;
        private HL7.DataTypes.XAD_DataType[] _addressOfOutsideSiteS;
        private HL7.DataTypes.XTN_DataType _phoneNumberOfOutsideSite;
        private HL7.DataTypes.CWE_DataType _confidentialityCode;
        private HL7.DataTypes.CWE_DataType _observationsRequiredToInterpretThisObservation;
        private HL7.DataTypes.TX_DataType _interpretationOfObservations;
        private HL7.DataTypes.CWE_DataType _contraindicationsToObservations;
        private HL7.DataTypes.CWE_DataType[] _reflexTestsObservations;
        private HL7.DataTypes.TX_DataType _rulesThatTriggerReflexTesting;
        private HL7.DataTypes.CWE_DataType _fixedCannedMessage;
        private HL7.DataTypes.TX_DataType _patientPreparation;
        private HL7.DataTypes.CWE_DataType _procedureMedication;
        private HL7.DataTypes.TX_DataType _factorsThatMayAffectTheObservation;
        private HL7.DataTypes.ST_DataType[] _serviceTestObservationPerformanceSchedule;
        private HL7.DataTypes.TX_DataType _descriptionOfTestMethods;
        private HL7.DataTypes.CWE_DataType _kindOfQuantityObserved;
        private HL7.DataTypes.CWE_DataType _pointVersusInterval;
        private HL7.DataTypes.TX_DataType _challengeInformation;
        private HL7.DataTypes.CWE_DataType _relationshipModifier;
        private HL7.DataTypes.CWE_DataType _targetAnatomicSiteOfTest;
        private HL7.DataTypes.CWE_DataType _modalityOfImagingMeasurement;
        /// <summary>
        /// Field 1, read from split index 0 and written first after "OM1". A null value adds
        /// nothing to the output, because the separator after the segment name already marks its
        /// place.
        /// </summary>
        public HL7.DataTypes.NM_DataType sequenceNumberTestObservationMasterFile
        {
            get
            {
                return this._sequenceNumberTestObservationMasterFile;
            }
            set
            {
                this._sequenceNumberTestObservationMasterFile = value;
            }
        }
        /// <summary>
        /// Field 2, split index 1. Its writer block commits a separator even when this is null, so
        /// the output of any instance reaches at least "OM1||".
        /// </summary>
        public HL7.DataTypes.CWE_DataType producerSServiceTestObservationId
        {
            get
            {
                return this._producerSServiceTestObservationId;
            }
            set
            {
                this._producerSServiceTestObservationId = value;
            }
        }
        /// <summary>
        /// Field 3, split index 2, held as an array because the field repeats. Null and zero-length
        /// are written the same way. Elements are not checked for null, so a null element makes
        /// SegmentToString throw at obj.ToString.
        /// </summary>
        public HL7.DataTypes.ID_DataType[] permittedDataTypes
        {
            get
            {
                return this._permittedDataTypes;
            }
            set
            {
                this._permittedDataTypes = value;
            }
        }
        /// <summary>
        /// Field 4, split index 3. Both branches of its writer block commit, so a separator left
        /// pending by field 3 is written here whether or not this value is set.
        /// </summary>
        public HL7.DataTypes.ID_DataType specimenRequired
        {
            get
            {
                return this._specimenRequired;
            }
            set
            {
                this._specimenRequired = value;
            }
        }
        /// <summary>
        /// Field 5, split index 4. A null value still commits its separator, so once field 5 is
        /// written the committed text always holds at least five separators after "OM1".
        /// </summary>
        public HL7.DataTypes.CWE_DataType producerId
        {
            get
            {
                return this._producerId;
            }
            set
            {
                this._producerId = value;
            }
        }
        /// <summary>
        /// Field 6, split index 5. When null, its separator only waits in subSegStr. It reaches the
        /// output when field 7 or field 8 is written, and field 8's block writes it even when field
        /// 8 is absent.
        /// </summary>
        public HL7.DataTypes.TX_DataType observationDescription
        {
            get
            {
                return this._observationDescription;
            }
            set
            {
                this._observationDescription = value;
            }
        }
        /// <summary>
        /// Field 7, split index 6, stored as one object rather than an array. The parser passes the
        /// whole field text, repetition characters included, to a single constructor call instead
        /// of splitting it.
        /// </summary>
        public HL7.DataTypes.CWE_DataType otherServiceTestObservationIdsForTheObservation
        {
            get
            {
                return this._otherServiceTestObservationIdsForTheObservation;
            }
            set
            {
                this._otherServiceTestObservationIdsForTheObservation = value;
            }
        }
        /// <summary>
        /// Field 8, split index 7, repeating. When null or empty its block commits at once and
        /// carries any separators left by fields 6 and 7, so "|||" can be written here with no
        /// value at all.
        /// </summary>
        public HL7.DataTypes.ST_DataType[] otherNames
        {
            get
            {
                return this._otherNames;
            }
            set
            {
                this._otherNames = value;
            }
        }
        /// <summary>
        /// Field 9, split index 8. A null value leaves a pending separator. Every null from here
        /// through field 17 does the same, and field 18's block is the next one that commits in
        /// both branches.
        /// </summary>
        public HL7.DataTypes.ST_DataType preferredReportNameForTheObservation
        {
            get
            {
                return this._preferredReportNameForTheObservation;
            }
            set
            {
                this._preferredReportNameForTheObservation = value;
            }
        }
        /// <summary>
        /// Field 10, split index 9. A set value is written through its own ToString with the
        /// encoding characters passed to SegmentToString, so its inner delimiters follow whatever
        /// set the caller supplies there.
        /// </summary>
        public HL7.DataTypes.ST_DataType preferredShortNameOrMnemonicForTheObservation
        {
            get
            {
                return this._preferredShortNameOrMnemonicForTheObservation;
            }
            set
            {
                this._preferredShortNameOrMnemonicForTheObservation = value;
            }
        }
        /// <summary>
        /// Field 11, split index 10. Setting it to null after a parse drops it from the next write.
        /// If a later field is set, only an empty slot remains at this position, so later fields
        /// keep their places.
        /// </summary>
        public HL7.DataTypes.ST_DataType preferredLongNameForTheObservation
        {
            get
            {
                return this._preferredLongNameForTheObservation;
            }
            set
            {
                this._preferredLongNameForTheObservation = value;
            }
        }
        /// <summary>
        /// Field 12, split index 11. Parsing an empty field does not touch this property, so
        /// parsing into an instance used before keeps its earlier value here unless it is cleared
        /// first.
        /// </summary>
        public HL7.DataTypes.ID_DataType orderability
        {
            get
            {
                return this._orderability;
            }
            set
            {
                this._orderability = value;
            }
        }
        /// <summary>
        /// Field 13, split index 12, repeating. Once Parser has run this is a non-null array,
        /// zero-length when the field was empty, and the writer handles zero-length the same as
        /// null.
        /// </summary>
        public HL7.DataTypes.CWE_DataType[] identityOfInstrumentUsedToPerformThisStudy
        {
            get
            {
                return this._identityOfInstrumentUsedToPerformThisStudy;
            }
            set
            {
                this._identityOfInstrumentUsedToPerformThisStudy = value;
            }
        }
        /// <summary>
        /// Field 14, split index 13, repeating. Repetitions are written in array order, and the
        /// parser fills the array in text order, so their order survives a round trip.
        /// </summary>
        public HL7.DataTypes.CWE_DataType[] codedRepresentationOfMethod
        {
            get
            {
                return this._codedRepresentationOfMethod;
            }
            set
            {
                this._codedRepresentationOfMethod = value;
            }
        }
        /// <summary>
        /// Field 15, split index 14. A null value leaves a pending separator, like the other
        /// single-valued fields between 9 and 17.
        /// </summary>
        public HL7.DataTypes.ID_DataType portableDeviceIndicator
        {
            get
            {
                return this._portableDeviceIndicator;
            }
            set
            {
                this._portableDeviceIndicator = value;
            }
        }
        /// <summary>
        /// Field 16, split index 15, repeating. Each repetition becomes its own element: with '~'
        /// as the repetition character, "A~B" parses to two elements and is written back as "A~B".
        /// </summary>
        public HL7.DataTypes.CWE_DataType[] observationProducingDepartmentSection
        {
            get
            {
                return this._observationProducingDepartmentSection;
            }
            set
            {
                this._observationProducingDepartmentSection = value;
            }
        }
        /// <summary>
        /// Field 17, split index 16. When null, its separator joins a run of up to nine, one each
        /// for fields 9 to 17, that waits for field 18's block.
        /// </summary>
        public HL7.DataTypes.XTN_DataType telephoneNumberOfSection
        {
            get
            {
                return this._telephoneNumberOfSection;
            }
            set
            {
                this._telephoneNumberOfSection = value;
            }
        }
        /// <summary>
        /// Field 18, split index 17. Its block commits pending separators even when this is null,
        /// which makes it the last field whose null value is written when nothing after it is set.
        /// </summary>
        public HL7.DataTypes.CWE_DataType natureOfServiceTestObservation
        {
            get
            {
                return this._natureOfServiceTestObservation;
            }
            set
            {
                this._natureOfServiceTestObservation = value;
            }
        }
        /// <summary>
        /// Field 19, split index 18. From this field through field 47, a null value only lengthens
        /// the pending run, so absent fields at the end from here on leave no separators behind.
        /// </summary>
        public HL7.DataTypes.CWE_DataType reportSubheader
        {
            get
            {
                return this._reportSubheader;
            }
            set
            {
                this._reportSubheader = value;
            }
        }
        /// <summary>
        /// Field 20, split index 19. With field 19 set, this field null and field 21 set, field
        /// 21's block commits "||" followed by field 21's text, so field 21 keeps its position.
        /// </summary>
        public HL7.DataTypes.ST_DataType reportDisplayOrder
        {
            get
            {
                return this._reportDisplayOrder;
            }
            set
            {
                this._reportDisplayOrder = value;
            }
        }
        /// <summary>
        /// Field 21, split index 20. It is built from the raw field text with the segment's
        /// encoding characters and written back through its own ToString, so any format rules live
        /// in its data type rather than in this class.
        /// </summary>
        public HL7.DataTypes.DTM_DataType dateTimeStampForAnyChangeInDefinitionForTheObservation
        {
            get
            {
                return this._dateTimeStampForAnyChangeInDefinitionForTheObservation;
            }
            set
            {
                this._dateTimeStampForAnyChangeInDefinitionForTheObservation = value;
            }
        }
        /// <summary>
        /// Field 22, split index 21. The class keeps no link between this and field 21. Each is
        /// set, parsed and written on its own.
        /// </summary>
        public HL7.DataTypes.DTM_DataType effectiveDateTimeOfChange
        {
            get
            {
                return this._effectiveDateTimeOfChange;
            }
            set
            {
                this._effectiveDateTimeOfChange = value;
            }
        }
        /// <summary>
        /// Field 23, split index 22. It is stored and returned as the data type object. This class
        /// never turns it into a number.
        /// </summary>
        public HL7.DataTypes.NM_DataType typicalTurnAroundTime
        {
            get
            {
                return this._typicalTurnAroundTime;
            }
            set
            {
                this._typicalTurnAroundTime = value;
            }
        }
        /// <summary>
        /// Field 24, split index 23. A null value leaves a pending separator that field 25's block
        /// commits only if that array has elements.
        /// </summary>
        public HL7.DataTypes.NM_DataType processingTime
        {
            get
            {
                return this._processingTime;
            }
            set
            {
                this._processingTime = value;
            }
        }
        /// <summary>
        /// Field 25, split index 24, repeating. An empty array here lengthens the pending run just
        /// as a null does.
        /// </summary>
        public HL7.DataTypes.ID_DataType[] processingPriority
        {
            get
            {
                return this._processingPriority;
            }
            set
            {
                this._processingPriority = value;
            }
        }
        /// <summary>
        /// Field 26, split index 25. Set or null, its position is kept only if some later field
        /// commits, since its null branch leaves the separator pending.
        /// </summary>
        public HL7.DataTypes.ID_DataType reportingPriority
        {
            get
            {
                return this._reportingPriority;
            }
            set
            {
                this._reportingPriority = value;
            }
        }
        /// <summary>
        /// Field 27, split index 26, repeating. It is written independently of field 28, so the two
        /// arrays need not have the same length.
        /// </summary>
        public HL7.DataTypes.CWE_DataType[] outsideSiteSWhereObservationMayBePerformed
        {
            get
            {
                return this._outsideSiteSWhereObservationMayBePerformed;
            }
            set
            {
                this._outsideSiteSWhereObservationMayBePerformed = value;
            }
        }
        /// <summary>
        /// Field 28, split index 27, repeating. It is filled from its own list during parsing, and
        /// nothing pairs element n here with element n of field 27.
        /// </summary>
        public HL7.DataTypes.XAD_DataType[] addressOfOutsideSiteS
        {
            get
            {
                return this._addressOfOutsideSiteS;
            }
            set
            {
                this._addressOfOutsideSiteS = value;
            }
        }
        /// <summary>
        /// Field 29, split index 28. It is a single value, so the parser hands the whole field text
        /// to one constructor call.
        /// </summary>
        public HL7.DataTypes.XTN_DataType phoneNumberOfOutsideSite
        {
            get
            {
                return this._phoneNumberOfOutsideSite;
            }
            set
            {
                this._phoneNumberOfOutsideSite = value;
            }
        }
        /// <summary>
        /// Field 30, split index 29. A null value leaves a pending separator that is committed only
        /// if a later field from 31 to 47 is written.
        /// </summary>
        public HL7.DataTypes.CWE_DataType confidentialityCode
        {
            get
            {
                return this._confidentialityCode;
            }
            set
            {
                this._confidentialityCode = value;
            }
        }
        /// <summary>
        /// Field 31, split index 30, held as one object. The parser does not split this field on
        /// the repetition character.
        /// </summary>
        public HL7.DataTypes.CWE_DataType observationsRequiredToInterpretThisObservation
        {
            get
            {
                return this._observationsRequiredToInterpretThisObservation;
            }
            set
            {
                this._observationsRequiredToInterpretThisObservation = value;
            }
        }
        /// <summary>
        /// Field 32, split index 31. A set value is committed at once, together with any separators
        /// still waiting for earlier null fields.
        /// </summary>
        public HL7.DataTypes.TX_DataType interpretationOfObservations
        {
            get
            {
                return this._interpretationOfObservations;
            }
            set
            {
                this._interpretationOfObservations = value;
            }
        }
        /// <summary>
        /// Field 33, split index 32. Empty text in the parsed segment leaves the current value
        /// untouched instead of clearing it.
        /// </summary>
        public HL7.DataTypes.CWE_DataType contraindicationsToObservations
        {
            get
            {
                return this._contraindicationsToObservations;
            }
            set
            {
                this._contraindicationsToObservations = value;
            }
        }
        /// <summary>
        /// Field 34, split index 33, repeating. After a parse it is a non-null array, possibly
        /// zero-length, so it can be counted without a null check.
        /// </summary>
        public HL7.DataTypes.CWE_DataType[] reflexTestsObservations
        {
            get
            {
                return this._reflexTestsObservations;
            }
            set
            {
                this._reflexTestsObservations = value;
            }
        }
        /// <summary>
        /// Field 35, split index 34. A null value only lengthens the pending run.
        /// </summary>
        public HL7.DataTypes.TX_DataType rulesThatTriggerReflexTesting
        {
            get
            {
                return this._rulesThatTriggerReflexTesting;
            }
            set
            {
                this._rulesThatTriggerReflexTesting = value;
            }
        }
        /// <summary>
        /// Field 36, split index 35. It is written through its own ToString with the segment's
        /// encoding characters, like every other single-valued field.
        /// </summary>
        public HL7.DataTypes.CWE_DataType fixedCannedMessage
        {
            get
            {
                return this._fixedCannedMessage;
            }
            set
            {
                this._fixedCannedMessage = value;
            }
        }
        /// <summary>
        /// Field 37, split index 36. A null value leaves a pending separator.
        /// </summary>
        public HL7.DataTypes.TX_DataType patientPreparation
        {
            get
            {
                return this._patientPreparation;
            }
            set
            {
                this._patientPreparation = value;
            }
        }
        /// <summary>
        /// Field 38, split index 37. Setting it while later fields stay null makes it the last text
        /// in the output, with nothing after it.
        /// </summary>
        public HL7.DataTypes.CWE_DataType procedureMedication
        {
            get
            {
                return this._procedureMedication;
            }
            set
            {
                this._procedureMedication = value;
            }
        }
        /// <summary>
        /// Field 39, split index 38. A null value leaves a pending separator that field 40's block
        /// commits only when that array has elements.
        /// </summary>
        public HL7.DataTypes.TX_DataType factorsThatMayAffectTheObservation
        {
            get
            {
                return this._factorsThatMayAffectTheObservation;
            }
            set
            {
                this._factorsThatMayAffectTheObservation = value;
            }
        }
        /// <summary>
        /// Field 40, split index 39, repeating. String.Split keeps empty entries, so a field such
        /// as "A~~B" gives three elements, the middle one built from an empty string, and that
        /// element's output is then written between the other two.
        /// </summary>
        public HL7.DataTypes.ST_DataType[] serviceTestObservationPerformanceSchedule
        {
            get
            {
                return this._serviceTestObservationPerformanceSchedule;
            }
            set
            {
                this._serviceTestObservationPerformanceSchedule = value;
            }
        }
        /// <summary>
        /// Field 41, split index 40. A null value only lengthens the pending run.
        /// </summary>
        public HL7.DataTypes.TX_DataType descriptionOfTestMethods
        {
            get
            {
                return this._descriptionOfTestMethods;
            }
            set
            {
                this._descriptionOfTestMethods = value;
            }
        }
        /// <summary>
        /// Field 42, split index 41. A set value commits every separator pending since the last
        /// written field.
        /// </summary>
        public HL7.DataTypes.CWE_DataType kindOfQuantityObserved
        {
            get
            {
                return this._kindOfQuantityObserved;
            }
            set
            {
                this._kindOfQuantityObserved = value;
            }
        }
        /// <summary>
        /// Field 43, split index 42. Parsing an empty field leaves this property as it was.
        /// </summary>
        public HL7.DataTypes.CWE_DataType pointVersusInterval
        {
            get
            {
                return this._pointVersusInterval;
            }
            set
            {
                this._pointVersusInterval = value;
            }
        }
        /// <summary>
        /// Field 44, split index 43. A null value leaves a pending separator.
        /// </summary>
        public HL7.DataTypes.TX_DataType challengeInformation
        {
            get
            {
                return this._challengeInformation;
            }
            set
            {
                this._challengeInformation = value;
            }
        }
        /// <summary>
        /// Field 45, split index 44. A null value leaves a pending separator, discarded unless
        /// field 46 or 47 is set.
        /// </summary>
        public HL7.DataTypes.CWE_DataType relationshipModifier
        {
            get
            {
                return this._relationshipModifier;
            }
            set
            {
                this._relationshipModifier = value;
            }
        }
        /// <summary>
        /// Field 46, split index 45. If this and field 47 are both null, neither adds anything to
        /// the output.
        /// </summary>
        public HL7.DataTypes.CWE_DataType targetAnatomicSiteOfTest
        {
            get
            {
                return this._targetAnatomicSiteOfTest;
            }
            set
            {
                this._targetAnatomicSiteOfTest = value;
            }
        }
        /// <summary>
        /// Field 47, split index 46, the last index the parser maps. Split entries past it are
        /// stored nowhere, so extra fields in the input do not survive a round trip.
        /// </summary>
        public HL7.DataTypes.CWE_DataType modalityOfImagingMeasurement
        {
            get
            {
                return this._modalityOfImagingMeasurement;
            }
            set
            {
                this._modalityOfImagingMeasurement = value;
            }
        }
        /// <summary>
        /// Leaves every property null, including the repeating arrays, until they are set or a
        /// parse fills them.
        /// </summary>
        public OM1_Segment()
        {
        }
        /// <summary>
        /// Uses the default delimiters. The order of the encoding characters matters: index 1 is
        /// read as the repetition separator when writing repeating fields.
        /// </summary>
        public OM1_Segment(String str)
        {
            // Parsing happens inside the constructor, so the instance comes back already filled
            // from str.
            this.SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }
        /// <summary>
        /// The caller's delimiters are passed through unchanged. encodingChars must have at least
        /// two entries, because the writer indexes [1] for repetitions.
        /// </summary>
        public OM1_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            // Same path as the one-argument constructor, except that the caller's field separator
            // and encoding characters are used instead of the defaults.
            this.SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Fills the properties from one segment's text. Index 0 of the split array is the first
        /// field after the segment name, so index i holds field i + 1; the writer relies on the
        /// same order when it emits "OM1" followed by the fields. An empty field is skipped, so its
        /// property keeps whatever value it already had (null on a new instance). Entries past
        /// index 46 are ignored.
        /// </summary>
        protected override void Parser(String str, char fieldSeperator, char[] encodingChars)
        {
            // One list per repeating field. Each list is turned into an array after the loop, so
            // every repeating property is non-null once parsing finishes, even when its field is
            // empty.
            List<HL7.DataTypes.ID_DataType> permittedDataTypesList = new List<HL7.DataTypes.ID_DataType>();
            // Each list gathers the repetitions of one field. Each split index is visited once per
            // parse, so only one branch ever fills a given list.
            List<HL7.DataTypes.ST_DataType> otherNamesList = new List<HL7.DataTypes.ST_DataType>();
            List<HL7.DataTypes.CWE_DataType> instrumentList = new List<HL7.DataTypes.CWE_DataType>();
            List<HL7.DataTypes.CWE_DataType> methodList = new List<HL7.DataTypes.CWE_DataType>();
            List<HL7.DataTypes.CWE_DataType> departmentList = new List<HL7.DataTypes.CWE_DataType>();
            List<HL7.DataTypes.ID_DataType> processingPriorityList = new List<HL7.DataTypes.ID_DataType>();
            List<HL7.DataTypes.CWE_DataType> outsideSiteList = new List<HL7.DataTypes.CWE_DataType>();
            // Addresses for field 28 are collected apart from the sites of field 27, and no step
            // matches their entries to each other.
            List<HL7.DataTypes.XAD_DataType> outsideSiteAddressList = new List<HL7.DataTypes.XAD_DataType>();
            List<HL7.DataTypes.CWE_DataType> reflexTestsList = new List<HL7.DataTypes.CWE_DataType>();
            List<HL7.DataTypes.ST_DataType> performanceScheduleList = new List<HL7.DataTypes.ST_DataType>();
            // Split on the field separator here. A repeating field's text is then split on the
            // repetition character, so each repetition reaches its list as its own entry.
            String[] fields = RemoveSegHeadAndSplit(str, fieldSeperator);
            // Entries are visited in order, and each index matches at most one branch of the chain
            // below. Single-valued properties are assigned inside the loop, while repeating ones
            // only fill their lists here. A repeating field is split on one character with
            // String.Split, which keeps empty entries, so a field holding a single value gives a
            // one-element list.
            for (int i = 0; i < fields.Length; i++)
            {
                // An empty field creates no object, so null stays the marker for "absent". The
                // writer checks for null, not for empty text.
                if (fields[i] != "")
                {
                    // Each index maps to one property, and the mapping must stay in step with the
                    // write order in SegmentToString. Moving a branch here without moving its
                    // block there shifts every later field on a round trip.
                    if (i == 0)
                        this.sequenceNumberTestObservationMasterFile = new HL7.DataTypes.NM_DataType(fields[i], encodingChars, false);
                    else if (i == 1)
                        this.producerSServiceTestObservationId = new HL7.DataTypes.CWE_DataType(fields[i], encodingChars, false);
                    else if (i == 2)
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            permittedDataTypesList.Add(new HL7.DataTypes.ID_DataType(rep, encodingChars, false));
                    else if (i == 3)
                        this.specimenRequired = new HL7.DataTypes.ID_DataType(fields[i], encodingChars, false);
                    else if (i == 4)
                        this.producerId = new HL7.DataTypes.CWE_DataType(fields[i], encodingChars, false);
                    else if (i == 5)
                        this.observationDescription = new HL7.DataTypes.TX_DataType(fields[i], encodingChars, false);
                    else if (i == 6)
                        this.otherServiceTestObservationIdsForTheObservation = new HL7.DataTypes.CWE_DataType(fields[i], encodingChars, false);
                    else if (i == 7)
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            otherNamesList.Add(new HL7.DataTypes.ST_DataType(rep, encodingChars, false));
                    else if (i == 8)
                        this.preferredReportNameForTheObservation = new HL7.DataTypes.ST_DataType(fields[i], encodingChars, false);
                    else if (i == 9)
                        this.preferredShortNameOrMnemonicForTheObservation = new HL7.DataTypes.ST_DataType(fields[i], encodingChars, false);
                    else if (i == 10)
                        this.preferredLongNameForTheObservation = new HL7.DataTypes.ST_DataType(fields[i], encodingChars, false);
                    else if (i == 11)
                        this.orderability = new HL7.DataTypes.ID_DataType(fields[i], encodingChars, false);
                    else if (i == 12)
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            instrumentList.Add(new HL7.DataTypes.CWE_DataType(rep, encodingChars, false));
                    else if (i == 13)
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            methodList.Add(new HL7.DataTypes.CWE_DataType(rep, encodingChars, false));
                    else if (i == 14)
                        this.portableDeviceIndicator = new HL7.DataTypes.ID_DataType(fields[i], encodingChars, false);
                    else if (i == 15)
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            departmentList.Add(new HL7.DataTypes.CWE_DataType(rep, encodingChars, false));
                    else if (i == 16)
                        this.telephoneNumberOfSection = new HL7.DataTypes.XTN_DataType(fields[i], encodingChars, false);
                    else if (i == 17)
                        this.natureOfServiceTestObservation = new HL7.DataTypes.CWE_DataType(fields[i], encodingChars, false);
                    else if (i == 18)
                        this.reportSubheader = new HL7.DataTypes.CWE_DataType(fields[i], encodingChars, false);
                    else if (i == 19)
                        this.reportDisplayOrder = new HL7.DataTypes.ST_DataType(fields[i], encodingChars, false);
                    else if (i == 20)
                        this.dateTimeStampForAnyChangeInDefinitionForTheObservation = new HL7.DataTypes.DTM_DataType(fields[i], encodingChars, false);
                    else if (i == 21)
                        this.effectiveDateTimeOfChange = new HL7.DataTypes.DTM_DataType(fields[i], encodingChars, false);
                    else if (i == 22)
                        this.typicalTurnAroundTime = new HL7.DataTypes.NM_DataType(fields[i], encodingChars, false);
                    else if (i == 23)
                        this.processingTime = new HL7.DataTypes.NM_DataType(fields[i], encodingChars, false);
                    else if (i == 24)
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            processingPriorityList.Add(new HL7.DataTypes.ID_DataType(rep, encodingChars, false));
                    else if (i == 25)
                        this.reportingPriority = new HL7.DataTypes.ID_DataType(fields[i], encodingChars, false);
                    else if (i == 26)
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            outsideSiteList.Add(new HL7.DataTypes.CWE_DataType(rep, encodingChars, false));
                    else if (i == 27)
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            outsideSiteAddressList.Add(new HL7.DataTypes.XAD_DataType(rep, encodingChars, false));
                    else if (i == 28)
                        this.phoneNumberOfOutsideSite = new HL7.DataTypes.XTN_DataType(fields[i], encodingChars, false);
                    else if (i == 29)
                        this.confidentialityCode = new HL7.DataTypes.CWE_DataType(fields[i], encodingChars, false);
                    else if (i == 30)
                        this.observationsRequiredToInterpretThisObservation = new HL7.DataTypes.CWE_DataType(fields[i], encodingChars, false);
                    else if (i == 31)
                        this.interpretationOfObservations = new HL7.DataTypes.TX_DataType(fields[i], encodingChars, false);
                    else if (i == 32)
                        this.contraindicationsToObservations = new HL7.DataTypes.CWE_DataType(fields[i], encodingChars, false);
                    else if (i == 33)
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            reflexTestsList.Add(new HL7.DataTypes.CWE_DataType(rep, encodingChars, false));
                    else if (i == 34)
                        this.rulesThatTriggerReflexTesting = new HL7.DataTypes.TX_DataType(fields[i], encodingChars, false);
                    else if (i == 35)
                        this.fixedCannedMessage = new HL7.DataTypes.CWE_DataType(fields[i], encodingChars, false);
                    else if (i == 36)
                        this.patientPreparation = new HL7.DataTypes.TX_DataType(fields[i], encodingChars, false);
                    else if (i == 37)
                        this.procedureMedication = new HL7.DataTypes.CWE_DataType(fields[i], encodingChars, false);
                    else if (i == 38)
                        this.factorsThatMayAffectTheObservation = new HL7.DataTypes.TX_DataType(fields[i], encodingChars, false);
                    else if (i == 39)
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            performanceScheduleList.Add(new HL7.DataTypes.ST_DataType(rep, encodingChars, false));
                    else if (i == 40)
                        this.descriptionOfTestMethods = new HL7.DataTypes.TX_DataType(fields[i], encodingChars, false);
                    else if (i == 41)
                        this.kindOfQuantityObserved = new HL7.DataTypes.CWE_DataType(fields[i], encodingChars, false);
                    else if (i == 42)
                        this.pointVersusInterval = new HL7.DataTypes.CWE_DataType(fields[i], encodingChars, false);
                    else if (i == 43)
                        this.challengeInformation = new HL7.DataTypes.TX_DataType(fields[i], encodingChars, false);
                    else if (i == 44)
                        this.relationshipModifier = new HL7.DataTypes.CWE_DataType(fields[i], encodingChars, false);
                    else if (i == 45)
                        this.targetAnatomicSiteOfTest = new HL7.DataTypes.CWE_DataType(fields[i], encodingChars, false);
                    else if (i == 46)
                        this.modalityOfImagingMeasurement = new HL7.DataTypes.CWE_DataType(fields[i], encodingChars, false);
                }
            }
            // The arrays are assigned only after the loop. A field that never appears still gets a
            // zero-length array rather than null.
            permittedDataTypes = permittedDataTypesList.ToArray();
            // These assignments run whether or not the field appeared. Parsing into an instance
            // whose repeating property was already set therefore replaces that array, while
            // single-valued properties keep their old value when their field is empty.
            otherNames = otherNamesList.ToArray();
            identityOfInstrumentUsedToPerformThisStudy = instrumentList.ToArray();
            codedRepresentationOfMethod = methodList.ToArray();
            observationProducingDepartmentSection = departmentList.ToArray();
            processingPriority = processingPriorityList.ToArray();
            outsideSiteSWhereObservationMayBePerformed = outsideSiteList.ToArray();
            addressOfOutsideSiteS = outsideSiteAddressList.ToArray();
            reflexTestsObservations = reflexTestsList.ToArray();
            // After this line all ten repeating properties hold arrays, none of them null.
            serviceTestObservationPerformanceSchedule = performanceScheduleList.ToArray();
        }
        
        /// <summary>
        /// Builds the segment text in field order. Fields that are set are written at once. A null
        /// or empty field usually leaves only its separator waiting in subSegStr, and that
        /// separator is emitted when a later field is written. Separators still waiting at the end
        /// are dropped, so trailing empty fields are left off the output. For example, with only
        /// fields 2 and 4 set the result is "OM1||X||Y", with nothing after Y.
        /// </summary>
        protected override String SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // Holds the segment name and every committed field in order. Text is only ever
            // appended to it, so a commit cannot be undone later in the method.
            System.Text.StringBuilder segAsString = new System.Text.StringBuilder();
            // Holds text not yet committed to segAsString. It is either a run of pending
            // separators for skipped fields, or the text of the field being built. Each block that
            // commits it must replace it with a new builder so the next field starts clean.
            System.Text.StringBuilder subSegStr = new System.Text.StringBuilder();
            // Short alias for the field separator. The repetition character and the characters
            // inside fields come from encodingChars instead.
            char c = fieldSeperator;

            // The separator written after the segment name comes before field 1, so field 1 itself
            // is written with no leading separator, unlike every later field.
            segAsString.Append("OM1" + c);
            // Field 1 is written with no separator of its own. Adding one here would place its
            // value at split index 1 when the text is parsed again, and shift every later field by
            // one.
            if(this.sequenceNumberTestObservationMasterFile!=null)
            {
                subSegStr.Append(this.sequenceNumberTestObservationMasterFile.ToString(encodingChars, false));
                segAsString.Append(subSegStr);
                // Without this reset, field 1's text would still be in subSegStr and be appended
                // again by the next commit: a value "5" in field 1 and "X" in field 2 would
                // produce "OM1|55|X" instead of "OM1|5|X".
                subSegStr = new System.Text.StringBuilder();
            } else {
                // subSegStr is still empty here, so this append and reset change nothing, and a
                // null field 1 leaves the output at "OM1|".
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            }
            if(this.producerSServiceTestObservationId!=null)
            {
                subSegStr.Append(c);
                subSegStr.Append(this.producerSServiceTestObservationId.ToString(encodingChars, false));
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                // Committed even though the value is null. With fields 1 and 2 both null the
                // output is already "OM1||", and that stays even if nothing later is set.
                subSegStr.Append(c);
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            }

            // Count() != 0 treats an empty array the same as null. Parsing always leaves an empty
            // array rather than null for a missing repeating field.
            if (this.permittedDataTypes != null && this.permittedDataTypes.Count() != 0)
            {
                // The leading field separator and any pending ones are committed before the loop.
                // Clearing subSegStr here lets the Length check below tell the first repetition
                // from later ones.
                subSegStr.Append(c);
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
                // Elements are written in array order. Only the array itself is checked for null,
                // so a null element throws at obj.ToString.
                foreach (var obj in this.permittedDataTypes)
                {
                    // A repetition separator goes only between elements. With the default encoding
                    // characters, encodingChars[REPETITION_SEPERATOR] is '~', so two elements "A" and "B" become
                    // "A~B".
                    if (subSegStr.Length != 0)
                        subSegStr.Append(encodingChars[REPETITION_SEPERATOR]);

                    // Each element is written with the same encoding characters, so its own
                    // components are delimited consistently with the rest of the segment.
                    subSegStr.Append(obj.ToString(encodingChars, false));
                }
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                // Absent: the separator waits in subSegStr for field 4's block, which commits it
                // whether or not field 4 is set.
                subSegStr.Append(c);
            }
            if(this.specimenRequired!=null)
            {
                subSegStr.Append(c);
                subSegStr.Append(this.specimenRequired.ToString(encodingChars, false));
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                // Commits at once and carries any separator left by field 3. With fields 3 and 4
                // both absent, "||" is committed here.
                subSegStr.Append(c);
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            }
            if(this.producerId!=null)
            {
                subSegStr.Append(c);
                subSegStr.Append(this.producerId.ToString(encodingChars, false));
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                // Field 5 also commits when null, so by this point the committed text always holds
                // at least five separators after "OM1".
                subSegStr.Append(c);
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            }
            if(this.observationDescription!=null)
            {
                subSegStr.Append(c);
                subSegStr.Append(this.observationDescription.ToString(encodingChars, false));
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                // A pending separator. Several null fields in a row pile up here, for example
                // "|||" for three, and are written together before the next field that has a
                // value.
                subSegStr.Append(c);
            }
            if(this.otherServiceTestObservationIdsForTheObservation!=null)
            {
                // Any separator pending from field 6 goes out ahead of this one, so a set field 7
                // after a null field 6 commits "||" followed by its text.
                subSegStr.Append(c);
                subSegStr.Append(this.otherServiceTestObservationIdsForTheObservation.ToString(encodingChars, false));
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                // Pending only. Fields 6 and 7 both null leave "||" waiting for field 8's block.
                subSegStr.Append(c);
            }

            // Same handling as the other repeating fields. The difference is that the empty case
            // commits its separator at once rather than leaving it pending.
            if (this.otherNames != null && this.otherNames.Count() != 0)
            {
                subSegStr.Append(c);
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
                foreach (var obj in this.otherNames)
                {
                    if (subSegStr.Length != 0)
                        subSegStr.Append(encodingChars[REPETITION_SEPERATOR]);

                    subSegStr.Append(obj.ToString(encodingChars, false));
                }
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                // With fields 6, 7 and 8 all absent, this commits "|||" in one step.
                subSegStr.Append(c);
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            }
            if(this.preferredReportNameForTheObservation!=null)
            {
                subSegStr.Append(c);
                subSegStr.Append(this.preferredReportNameForTheObservation.ToString(encodingChars, false));
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                subSegStr.Append(c);
            }
            if(this.preferredShortNameOrMnemonicForTheObservation!=null)
            {
                subSegStr.Append(c);
                subSegStr.Append(this.preferredShortNameOrMnemonicForTheObservation.ToString(encodingChars, false));
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                subSegStr.Append(c);
            }
            if(this.preferredLongNameForTheObservation!=null)
            {
                subSegStr.Append(c);
                subSegStr.Append(this.preferredLongNameForTheObservation.ToString(encodingChars, false));
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                subSegStr.Append(c);
            }
            if(this.orderability!=null)
            {
                subSegStr.Append(c);
                subSegStr.Append(this.orderability.ToString(encodingChars, false));
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                // After field 12, up to four separators can be waiting here, for fields 9 to 12.
                // Fields 13 to 17 can add five more before field 18's block.
                subSegStr.Append(c);
            }

            if (this.identityOfInstrumentUsedToPerformThisStudy != null && this.identityOfInstrumentUsedToPerformThisStudy.Count() != 0)
            {
                // Any separators left pending by the null fields before this one are committed
                // here together with this field's own separator, so the field keeps its position.
                subSegStr.Append(c);
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
                foreach (var obj in this.identityOfInstrumentUsedToPerformThisStudy)
                {
                    if (subSegStr.Length != 0)
                        subSegStr.Append(encodingChars[REPETITION_SEPERATOR]);

                    subSegStr.Append(obj.ToString(encodingChars, false));
                }
                // The joined repetitions go out together. subSegStr is then reset so field 14
                // starts empty, which the Length check in field 14's own loop relies on to put no
                // repetition character before its first element.
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                subSegStr.Append(c);
            }

            if (this.codedRepresentationOfMethod != null && this.codedRepresentationOfMethod.Count() != 0)
            {
                subSegStr.Append(c);
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
                foreach (var obj in this.codedRepresentationOfMethod)
                {
                    if (subSegStr.Length != 0)
                        subSegStr.Append(encodingChars[REPETITION_SEPERATOR]);

                    subSegStr.Append(obj.ToString(encodingChars, false));
                }
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                // An empty method array lengthens the pending run just as a null single value
                // does.
                subSegStr.Append(c);
            }
            if(this.portableDeviceIndicator!=null)
            {
                subSegStr.Append(c);
                subSegStr.Append(this.portableDeviceIndicator.ToString(encodingChars, false));
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                subSegStr.Append(c);
            }

            if (this.observationProducingDepartmentSection != null && this.observationProducingDepartmentSection.Count() != 0)
            {
                subSegStr.Append(c);
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
                foreach (var obj in this.observationProducingDepartmentSection)
                {
                    if (subSegStr.Length != 0)
                        subSegStr.Append(encodingChars[REPETITION_SEPERATOR]);

                    subSegStr.Append(obj.ToString(encodingChars, false));
                }
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                subSegStr.Append(c);
            }
            if(this.telephoneNumberOfSection!=null)
            {
                subSegStr.Append(c);
                subSegStr.Append(this.telephoneNumberOfSection.ToString(encodingChars, false));
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                subSegStr.Append(c);
            }
            if(this.natureOfServiceTestObservation!=null)
            {
                subSegStr.Append(c);
                subSegStr.Append(this.natureOfServiceTestObservation.ToString(encodingChars, false));
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                // Commits every pending separator. With fields 9 to 18 all null, ten separators
                // are written here at once. An instance with every property null therefore gives
                // "OM1" followed by 18 separators: 1 after the name, 1 for field 2, 2 at field 4,
                // 1 at field 5, 3 at field 8 and 10 here.
                subSegStr.Append(c);
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            }
            if(this.reportSubheader!=null)
            {
                subSegStr.Append(c);
                subSegStr.Append(this.reportSubheader.ToString(encodingChars, false));
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                // From here on each null branch only appends to subSegStr. For example, fields 19
                // and 20 null and field 21 set give "|||" followed by field 21's text in a single
                // commit.
                subSegStr.Append(c);
            }
            if(this.reportDisplayOrder!=null)
            {
                subSegStr.Append(c);
                subSegStr.Append(this.reportDisplayOrder.ToString(encodingChars, false));
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                subSegStr.Append(c);
            }
            if(this.dateTimeStampForAnyChangeInDefinitionForTheObservation!=null)
            {
                subSegStr.Append(c);
                subSegStr.Append(this.dateTimeStampForAnyChangeInDefinitionForTheObservation.ToString(encodingChars, false));
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                subSegStr.Append(c);
            }
            if(this.effectiveDateTimeOfChange!=null)
            {
                subSegStr.Append(c);
                subSegStr.Append(this.effectiveDateTimeOfChange.ToString(encodingChars, false));
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                subSegStr.Append(c);
            }
            if(this.typicalTurnAroundTime!=null)
            {
                subSegStr.Append(c);
                subSegStr.Append(this.typicalTurnAroundTime.ToString(encodingChars, false));
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                subSegStr.Append(c);
            }
            if(this.processingTime!=null)
            {
                subSegStr.Append(c);
                subSegStr.Append(this.processingTime.ToString(encodingChars, false));
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                subSegStr.Append(c);
            }

            // Same joining as the other repeating fields. Separators pending from fields 19 to 24
            // are committed ahead of this field's own separator and its first repetition.
            if (this.processingPriority != null && this.processingPriority.Count() != 0)
            {
                subSegStr.Append(c);
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
                foreach (var obj in this.processingPriority)
                {
                    if (subSegStr.Length != 0)
                        subSegStr.Append(encodingChars[REPETITION_SEPERATOR]);

                    subSegStr.Append(obj.ToString(encodingChars, false));
                }
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                // An empty or null array here leaves one more separator pending, for field 26's
                // block or a later one to commit.
                subSegStr.Append(c);
            }
            if(this.reportingPriority!=null)
            {
                subSegStr.Append(c);
                subSegStr.Append(this.reportingPriority.ToString(encodingChars, false));
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                subSegStr.Append(c);
            }

            // Written on its own. The length of this array is never compared with field 28's.
            if (this.outsideSiteSWhereObservationMayBePerformed != null && this.outsideSiteSWhereObservationMayBePerformed.Count() != 0)
            {
                subSegStr.Append(c);
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
                foreach (var obj in this.outsideSiteSWhereObservationMayBePerformed)
                {
                    if (subSegStr.Length != 0)
                        subSegStr.Append(encodingChars[REPETITION_SEPERATOR]);

                    subSegStr.Append(obj.ToString(encodingChars, false));
                }
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                subSegStr.Append(c);
            }

            if (this.addressOfOutsideSiteS != null && this.addressOfOutsideSiteS.Count() != 0)
            {
                subSegStr.Append(c);
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
                foreach (var obj in this.addressOfOutsideSiteS)
                {
                    if (subSegStr.Length != 0)
                        subSegStr.Append(encodingChars[REPETITION_SEPERATOR]);

                    subSegStr.Append(obj.ToString(encodingChars, false));
                }
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                // No addresses: the separator stays pending like the others in this run.
                subSegStr.Append(c);
            }
            if(this.phoneNumberOfOutsideSite!=null)
            {
                subSegStr.Append(c);
                subSegStr.Append(this.phoneNumberOfOutsideSite.ToString(encodingChars, false));
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                subSegStr.Append(c);
            }
            if(this.confidentialityCode!=null)
            {
                subSegStr.Append(c);
                subSegStr.Append(this.confidentialityCode.ToString(encodingChars, false));
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                subSegStr.Append(c);
            }
            if(this.observationsRequiredToInterpretThisObservation!=null)
            {
                subSegStr.Append(c);
                subSegStr.Append(this.observationsRequiredToInterpretThisObservation.ToString(encodingChars, false));
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                subSegStr.Append(c);
            }
            if(this.interpretationOfObservations!=null)
            {
                subSegStr.Append(c);
                subSegStr.Append(this.interpretationOfObservations.ToString(encodingChars, false));
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                subSegStr.Append(c);
            }
            if(this.contraindicationsToObservations!=null)
            {
                subSegStr.Append(c);
                subSegStr.Append(this.contraindicationsToObservations.ToString(encodingChars, false));
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                subSegStr.Append(c);
            }

            // The repetitions of field 34 are joined in array order, after any separators still
            // pending from fields 19 to 33.
            if (this.reflexTestsObservations != null && this.reflexTestsObservations.Count() != 0)
            {
                subSegStr.Append(c);
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
                foreach (var obj in this.reflexTestsObservations)
                {
                    if (subSegStr.Length != 0)
                        subSegStr.Append(encodingChars[REPETITION_SEPERATOR]);

                    subSegStr.Append(obj.ToString(encodingChars, false));
                }
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                subSegStr.Append(c);
            }
            if(this.rulesThatTriggerReflexTesting!=null)
            {
                subSegStr.Append(c);
                subSegStr.Append(this.rulesThatTriggerReflexTesting.ToString(encodingChars, false));
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                subSegStr.Append(c);
            }
            if(this.fixedCannedMessage!=null)
            {
                subSegStr.Append(c);
                subSegStr.Append(this.fixedCannedMessage.ToString(encodingChars, false));
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                subSegStr.Append(c);
            }
            if(this.patientPreparation!=null)
            {
                subSegStr.Append(c);
                subSegStr.Append(this.patientPreparation.ToString(encodingChars, false));
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                subSegStr.Append(c);
            }
            if(this.procedureMedication!=null)
            {
                subSegStr.Append(c);
                subSegStr.Append(this.procedureMedication.ToString(encodingChars, false));
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                subSegStr.Append(c);
            }
            if(this.factorsThatMayAffectTheObservation!=null)
            {
                subSegStr.Append(c);
                subSegStr.Append(this.factorsThatMayAffectTheObservation.ToString(encodingChars, false));
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                subSegStr.Append(c);
            }

            // Elements produced by empty repetitions during parsing are written too, each adding
            // its own output between repetition characters.
            if (this.serviceTestObservationPerformanceSchedule != null && this.serviceTestObservationPerformanceSchedule.Count() != 0)
            {
                subSegStr.Append(c);
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
                foreach (var obj in this.serviceTestObservationPerformanceSchedule)
                {
                    if (subSegStr.Length != 0)
                        subSegStr.Append(encodingChars[REPETITION_SEPERATOR]);

                    subSegStr.Append(obj.ToString(encodingChars, false));
                }
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                // An empty schedule array lengthens the pending run just as a null does.
                subSegStr.Append(c);
            }
            if(this.descriptionOfTestMethods!=null)
            {
                subSegStr.Append(c);
                subSegStr.Append(this.descriptionOfTestMethods.ToString(encodingChars, false));
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                subSegStr.Append(c);
            }
            if(this.kindOfQuantityObserved!=null)
            {
                subSegStr.Append(c);
                subSegStr.Append(this.kindOfQuantityObserved.ToString(encodingChars, false));
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                subSegStr.Append(c);
            }
            if(this.pointVersusInterval!=null)
            {
                subSegStr.Append(c);
                subSegStr.Append(this.pointVersusInterval.ToString(encodingChars, false));
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                subSegStr.Append(c);
            }
            if(this.challengeInformation!=null)
            {
                subSegStr.Append(c);
                subSegStr.Append(this.challengeInformation.ToString(encodingChars, false));
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                subSegStr.Append(c);
            }
            if(this.relationshipModifier!=null)
            {
                subSegStr.Append(c);
                subSegStr.Append(this.relationshipModifier.ToString(encodingChars, false));
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                subSegStr.Append(c);
            }
            if(this.targetAnatomicSiteOfTest!=null)
            {
                subSegStr.Append(c);
                subSegStr.Append(this.targetAnatomicSiteOfTest.ToString(encodingChars, false));
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                subSegStr.Append(c);
            }
            // Last field. A null value here, and any pending separators before it, never reach
            // segAsString, so the output ends at the last field that has a value (or at a
            // separator committed at once).
            if(this.modalityOfImagingMeasurement!=null)
            {
                // A set field 47 commits every separator still pending, so it keeps its position.
                // With fields 19 to 46 all null, subSegStr holds 29 separators, one for each of
                // fields 19 to 47, ahead of the text.
                subSegStr.Append(c);
                subSegStr.Append(this.modalityOfImagingMeasurement.ToString(encodingChars, false));
                segAsString.Append(subSegStr);
                subSegStr = new System.Text.StringBuilder();
            } else {
                subSegStr.Append(c);
            }
            // Only committed text is returned. Whatever is still in subSegStr at this point is
            // discarded on purpose.
            return segAsString.ToString();
        }
    }
}
