/*
 * Converts a guarantor segment between text and 57 typed values, positions 0 to 56, one property
 * per position. Parser takes the field array from RemoveSegHeadAndSplit and uses each element's
 * index as its position. It builds a data-type object from every non-blank field, and for the 20
 * repeatable positions it first splits the text on the repetition character and collects the
 * pieces in lists that become arrays at the end. SegmentToString walks the same 57 positions in
 * the same order and writes each present value with ToString(encodingChars, false). In most of its
 * branches it parks an absent field's separator in a second buffer until a later present field
 * flushes it, so the parse and write index orders must always be changed together.
 */
using System;
using HL7.DataTypes;
using System.Text;
using System.Linq;
using System.Collections.Generic;
namespace HL7.Segments
{
    /// <summary>
    /// Guarantor segment with 56 fields held as typed properties. Fields that may repeat are
    /// arrays, and the rest are single values. Parsing and writing use the same zero-based field
    /// order.
    /// </summary>
    public class GT1_Segment : Segment
    {
        /// <summary>
        /// Position 0. It is null until a non-blank field 0 is parsed or a caller sets it, and it
        /// is the only value the writer emits without a separator of its own.
        /// </summary>
        private HL7.DataTypes.SI_DataType _setIdGt1;
        /// <summary>
        /// Array fields like this one hold one object per repetition. A new instance from the
        /// no-argument constructor leaves them null. Each completed Parser call replaces them, with
        /// a zero-length array when the field was blank.
        /// </summary>
        private HL7.DataTypes.CX_DataType[] _guarantorNumber;
        private HL7.DataTypes.XPN_DataType[] _guarantorName;
        private HL7.DataTypes.XPN_DataType[] _guarantorSpouseName;
        private HL7.DataTypes.XAD_DataType[] _guarantorAddress;
        private HL7.DataTypes.XTN_DataType[] _guarantorPhNumHome;
        private HL7.DataTypes.XTN_DataType[] _guarantorPhNumBusiness;
        /// <summary>
        /// Scalar fields like this one, position 7, are built from the whole field text with no
        /// repetition split. Any repetition character inside that text therefore reaches the
        /// data-type constructor unchanged.
        /// </summary>
        private HL7.DataTypes.DTM_DataType _guarantorDateTimeOfBirth;
        private HL7.DataTypes.CWE_DataType _guarantorAdministrativeSex;
        private HL7.DataTypes.CWE_DataType _guarantorType;
        private HL7.DataTypes.CWE_DataType _guarantorRelationship;
        private HL7.DataTypes.ST_DataType _guarantorSsn;
        private HL7.DataTypes.DT_DataType _guarantorDateBegin;
        private HL7.DataTypes.DT_DataType _guarantorDateEnd;
        private HL7.DataTypes.NM_DataType _guarantorPriority;
        private HL7.DataTypes.XPN_DataType[] _guarantorEmployerName;
        private HL7.DataTypes.XAD_DataType[] _guarantorEmployerAddress;
        private HL7.DataTypes.XTN_DataType[] _guarantorEmployerPhoneNumber;
        private HL7.DataTypes.CX_DataType[] _guarantorEmployeeIdNumber;
        private HL7.DataTypes.CWE_DataType _guarantorEmploymentStatus;
        private HL7.DataTypes.XON_DataType[] _guarantorOrganizationName;
        private HL7.DataTypes.ID_DataType _guarantorBillingHoldFlag;
        private HL7.DataTypes.CWE_DataType _guarantorCreditRatingCode;
        private HL7.DataTypes.DTM_DataType _guarantorDeathDateAndTime;
        private HL7.DataTypes.ID_DataType _guarantorDeathFlag;
        private HL7.DataTypes.CWE_DataType _guarantorChargeAdjustmentCode;
        private HL7.DataTypes.CP_DataType _guarantorHouseholdAnnualIncome;
        private HL7.DataTypes.NM_DataType _guarantorHouseholdSize;
        private HL7.DataTypes.CX_DataType[] _guarantorEmployerIdNumber;
        private HL7.DataTypes.CWE_DataType _guarantorMaritalStatusCode;
        private HL7.DataTypes.DT_DataType _guarantorHireEffectiveDate;
        private HL7.DataTypes.DT_DataType _employmentStopDate;
        private HL7.DataTypes.CWE_DataType _livingDependency;
        private HL7.DataTypes.CWE_DataType[] _ambulatoryStatus;
        private HL7.DataTypes.CWE_DataType[] _citizenship;
        private HL7.DataTypes.CWE_DataType _primaryLanguage;
        private HL7.DataTypes.CWE_DataType _livingArrangement;
        private HL7.DataTypes.CWE_DataType _publicityCode;
        private HL7.DataTypes.ID_DataType _protectionIndicator;
        private HL7.DataTypes.CWE_DataType _studentIndicator;
        private HL7.DataTypes.CWE_DataType _religion;
        private HL7.DataTypes.XPN_DataType[] _motherSMaidenName;
        private HL7.DataTypes.CWE_DataType _nationality;
        private HL7.DataTypes.CWE_DataType[] _ethnicGroup;
        private HL7.DataTypes.XPN_DataType[] _contactPersonSName;
        private HL7.DataTypes.XTN_DataType[] _contactPersonSTelephoneNumber;
        private HL7.DataTypes.CWE_DataType _contactReason;
        private HL7.DataTypes.CWE_DataType _contactRelationship;
        private HL7.DataTypes.ST_DataType _jobTitle;
        private HL7.DataTypes.JCC_DataType _jobCodeClass;
        private HL7.DataTypes.XON_DataType[] _guarantorEmployerSOrganizationName;
        private HL7.DataTypes.CWE_DataType _handicap;
        private HL7.DataTypes.CWE_DataType _jobStatus;
        private HL7.DataTypes.FC_DataType _guarantorFinancialClass;
        private HL7.DataTypes.CWE_DataType[] _guarantorRace;
        private HL7.DataTypes.ST_DataType _guarantorBirthPlace;
        private HL7.DataTypes.CWE_DataType _vipIndicator;
        /// <summary>
        /// Position 0, parsed as SI. 'GT1' and the separator are always written before it, so a
        /// value whose text is 1 makes the output begin GT1|1 with the default separator. The
        /// setter only assigns, so null is accepted and simply means absent.
        /// </summary>
        public HL7.DataTypes.SI_DataType setIdGt1
        {
            get
            {
                return _setIdGt1;
            }
            set
            {
                _setIdGt1 = value;
            }
        }
        /// <summary>
        /// Position 1, repeatable CX. The setter stores the array reference itself, so elements
        /// changed through the caller's array after assignment are what the next write sees. Every
        /// element must be non-null, because the writer calls ToString on each one directly.
        /// </summary>
        public HL7.DataTypes.CX_DataType[] guarantorNumber
        {
            get
            {
                return _guarantorNumber;
            }
            set
            {
                _guarantorNumber = value;
            }
        }
        /// <summary>
        /// Position 2, repeatable XPN. Elements are written in array order. Two names whose text is
        /// A and B come out as A, the repetition character, then B, with no repetition character
        /// before A or after B.
        /// </summary>
        public HL7.DataTypes.XPN_DataType[] guarantorName
        {
            get
            {
                return _guarantorName;
            }
            set
            {
                _guarantorName = value;
            }
        }
        /// <summary>
        /// Position 3, repeatable XPN. Null and a zero-length array give the same output. After a
        /// completed parse this property is never null, so code reading it right after Parser can
        /// check Length without a null test.
        /// </summary>
        public HL7.DataTypes.XPN_DataType[] guarantorSpouseName
        {
            get
            {
                return _guarantorSpouseName;
            }
            set
            {
                _guarantorSpouseName = value;
            }
        }
        /// <summary>
        /// Position 4, repeatable XAD. Every repetition in the parsed text becomes one element.
        /// String.Split keeps empty entries, so two adjacent repetition characters still produce an
        /// element built from an empty string.
        /// </summary>
        public HL7.DataTypes.XAD_DataType[] guarantorAddress
        {
            get
            {
                return _guarantorAddress;
            }
            set
            {
                _guarantorAddress = value;
            }
        }
        /// <summary>
        /// Position 5, repeatable XTN. With set ID 1 and only this array holding one number whose
        /// text is T, the writer puts five separators between 1 and T, one for each position from 1
        /// to 5.
        /// </summary>
        public HL7.DataTypes.XTN_DataType[] guarantorPhNumHome
        {
            get
            {
                return _guarantorPhNumHome;
            }
            set
            {
                _guarantorPhNumHome = value;
            }
        }
        /// <summary>
        /// Position 6, repeatable XTN. Assigning replaces the whole array. Arrays cannot grow, so
        /// adding a repetition means assigning a longer array.
        /// </summary>
        public HL7.DataTypes.XTN_DataType[] guarantorPhNumBusiness
        {
            get
            {
                return _guarantorPhNumBusiness;
            }
            set
            {
                _guarantorPhNumBusiness = value;
            }
        }
        /// <summary>
        /// Position 7, a single DTM. A later Parser call whose field 7 is blank leaves the earlier
        /// value in place, unlike the array properties, which that call resets.
        /// </summary>
        public HL7.DataTypes.DTM_DataType guarantorDateTimeOfBirth
        {
            get
            {
                return _guarantorDateTimeOfBirth;
            }
            set
            {
                _guarantorDateTimeOfBirth = value;
            }
        }
        /// <summary>
        /// Position 8, a single CWE. Setting it to null is how a caller removes the value. The
        /// writer then contributes only this position's separator, held until a later present field
        /// needs it.
        /// </summary>
        public HL7.DataTypes.CWE_DataType guarantorAdministrativeSex
        {
            get
            {
                return _guarantorAdministrativeSex;
            }
            set
            {
                _guarantorAdministrativeSex = value;
            }
        }
        /// <summary>
        /// Position 9, a single CWE. CWE_DataType backs many positions in this class, so the
        /// property, not the type, decides where a value lands. Moving an object from one CWE
        /// property to another moves it to a different position without any type error.
        /// </summary>
        public HL7.DataTypes.CWE_DataType guarantorType
        {
            get
            {
                return _guarantorType;
            }
            set
            {
                _guarantorType = value;
            }
        }
        /// <summary>
        /// Position 10, a single CWE. With set ID 1 and only this value set to text R, the output
        /// is GT1|1, then ten separators, then R.
        /// </summary>
        public HL7.DataTypes.CWE_DataType guarantorRelationship
        {
            get
            {
                return _guarantorRelationship;
            }
            set
            {
                _guarantorRelationship = value;
            }
        }
        /// <summary>
        /// Position 11, a single ST. It is built from the raw field text with the same
        /// encodingChars and flag as every other position, and this class makes no format check on
        /// it.
        /// </summary>
        public HL7.DataTypes.ST_DataType guarantorSsn
        {
            get
            {
                return _guarantorSsn;
            }
            set
            {
                _guarantorSsn = value;
            }
        }
        /// <summary>
        /// Position 12, a single DT. This class keeps it independent of position 13 and never
        /// compares or orders the two dates.
        /// </summary>
        public HL7.DataTypes.DT_DataType guarantorDateBegin
        {
            get
            {
                return _guarantorDateBegin;
            }
            set
            {
                _guarantorDateBegin = value;
            }
        }
        /// <summary>
        /// Position 13, a single DT. Either date of the pair may be null without moving the other
        /// in the output, because each position adds its own separator.
        /// </summary>
        public HL7.DataTypes.DT_DataType guarantorDateEnd
        {
            get
            {
                return _guarantorDateEnd;
            }
            set
            {
                _guarantorDateEnd = value;
            }
        }
        /// <summary>
        /// Position 14, a single NM. The text goes to the NM_DataType constructor as it is, and
        /// this class does no numeric check of its own.
        /// </summary>
        public HL7.DataTypes.NM_DataType guarantorPriority
        {
            get
            {
                return _guarantorPriority;
            }
            set
            {
                _guarantorPriority = value;
            }
        }
        /// <summary>
        /// Position 15, repeatable XPN. It is the first of four repeatable positions in a row, 15
        /// to 18, and Parser fills each of them from its own list.
        /// </summary>
        public HL7.DataTypes.XPN_DataType[] guarantorEmployerName
        {
            get
            {
                return _guarantorEmployerName;
            }
            set
            {
                _guarantorEmployerName = value;
            }
        }
        /// <summary>
        /// Position 16, repeatable XAD. A parsed field with three repetitions gives a three-element
        /// array, and writing it back joins the three with two repetition characters.
        /// </summary>
        public HL7.DataTypes.XAD_DataType[] guarantorEmployerAddress
        {
            get
            {
                return _guarantorEmployerAddress;
            }
            set
            {
                _guarantorEmployerAddress = value;
            }
        }
        /// <summary>
        /// Position 17, repeatable XTN. Elements are not deduplicated, so two equal repetitions in
        /// the input give two elements and are written twice.
        /// </summary>
        public HL7.DataTypes.XTN_DataType[] guarantorEmployerPhoneNumber
        {
            get
            {
                return _guarantorEmployerPhoneNumber;
            }
            set
            {
                _guarantorEmployerPhoneNumber = value;
            }
        }
        /// <summary>
        /// Position 18, repeatable CX. It shares its element type with positions 1 and 28, so the
        /// compiler allows an array meant for one of them to be assigned to another.
        /// </summary>
        public HL7.DataTypes.CX_DataType[] guarantorEmployeeIdNumber
        {
            get
            {
                return _guarantorEmployeeIdNumber;
            }
            set
            {
                _guarantorEmployeeIdNumber = value;
            }
        }
        /// <summary>
        /// Position 19, a single CWE. It is the only scalar between the repeatable run at 15 to 18
        /// and the repeatable position 20.
        /// </summary>
        public HL7.DataTypes.CWE_DataType guarantorEmploymentStatus
        {
            get
            {
                return _guarantorEmploymentStatus;
            }
            set
            {
                _guarantorEmploymentStatus = value;
            }
        }
        /// <summary>
        /// Position 20, repeatable XON. With set ID 1 and only this array holding one element whose
        /// text is O, twenty separators come between 1 and O.
        /// </summary>
        public HL7.DataTypes.XON_DataType[] guarantorOrganizationName
        {
            get
            {
                return _guarantorOrganizationName;
            }
            set
            {
                _guarantorOrganizationName = value;
            }
        }
        /// <summary>
        /// Position 21, a single ID. Like the other ID positions, 24 and 38, it is built from the
        /// raw field text, and this class checks it against no list of allowed codes.
        /// </summary>
        public HL7.DataTypes.ID_DataType guarantorBillingHoldFlag
        {
            get
            {
                return _guarantorBillingHoldFlag;
            }
            set
            {
                _guarantorBillingHoldFlag = value;
            }
        }
        /// <summary>
        /// Position 22, a single CWE. Its value survives a later parse whose field 22 is blank, so
        /// reusing an instance for a second segment can carry this value over.
        /// </summary>
        public HL7.DataTypes.CWE_DataType guarantorCreditRatingCode
        {
            get
            {
                return _guarantorCreditRatingCode;
            }
            set
            {
                _guarantorCreditRatingCode = value;
            }
        }
        /// <summary>
        /// Position 23, a single DTM. Position 24 is not set or cleared when this one changes.
        /// </summary>
        public HL7.DataTypes.DTM_DataType guarantorDeathDateAndTime
        {
            get
            {
                return _guarantorDeathDateAndTime;
            }
            set
            {
                _guarantorDeathDateAndTime = value;
            }
        }
        /// <summary>
        /// Position 24, a single ID. Its position comes only from its place in Parser's branch
        /// chain and in SegmentToString's sequence of blocks, so both must be edited together if
        /// positions ever change.
        /// </summary>
        public HL7.DataTypes.ID_DataType guarantorDeathFlag
        {
            get
            {
                return _guarantorDeathFlag;
            }
            set
            {
                _guarantorDeathFlag = value;
            }
        }
        /// <summary>
        /// Position 25, a single CWE. With the set ID null and only this value present as text V,
        /// the output is GT1 followed by twenty-six separators and then V: one after the name and
        /// one for each position from 1 to 25.
        /// </summary>
        public HL7.DataTypes.CWE_DataType guarantorChargeAdjustmentCode
        {
            get
            {
                return _guarantorChargeAdjustmentCode;
            }
            set
            {
                _guarantorChargeAdjustmentCode = value;
            }
        }
        /// <summary>
        /// Position 26, a single CP. It is parsed from the full field text, so splitting the text
        /// into components is left to CP_DataType.
        /// </summary>
        public HL7.DataTypes.CP_DataType guarantorHouseholdAnnualIncome
        {
            get
            {
                return _guarantorHouseholdAnnualIncome;
            }
            set
            {
                _guarantorHouseholdAnnualIncome = value;
            }
        }
        /// <summary>
        /// Position 27, a single NM. It is held as a data-type object, not as a number, so callers
        /// read it through NM_DataType rather than as an int.
        /// </summary>
        public HL7.DataTypes.NM_DataType guarantorHouseholdSize
        {
            get
            {
                return _guarantorHouseholdSize;
            }
            set
            {
                _guarantorHouseholdSize = value;
            }
        }
        /// <summary>
        /// Position 28, repeatable CX. It is the only repeatable position from 21 to 32.
        /// </summary>
        public HL7.DataTypes.CX_DataType[] guarantorEmployerIdNumber
        {
            get
            {
                return _guarantorEmployerIdNumber;
            }
            set
            {
                _guarantorEmployerIdNumber = value;
            }
        }
        /// <summary>
        /// Position 29, a single CWE. It is null on a new instance and stays null after any parse
        /// whose field 29 is blank, unless a caller set it before.
        /// </summary>
        public HL7.DataTypes.CWE_DataType guarantorMaritalStatusCode
        {
            get
            {
                return _guarantorMaritalStatusCode;
            }
            set
            {
                _guarantorMaritalStatusCode = value;
            }
        }
        /// <summary>
        /// Position 30, a single DT. It relates to employmentStopDate at 31 only by order, and the
        /// class does not check that one precedes the other.
        /// </summary>
        public HL7.DataTypes.DT_DataType guarantorHireEffectiveDate
        {
            get
            {
                return _guarantorHireEffectiveDate;
            }
            set
            {
                _guarantorHireEffectiveDate = value;
            }
        }
        /// <summary>
        /// Position 31, a single DT. When both 30 and 31 are present, exactly one separator lies
        /// between their texts.
        /// </summary>
        public HL7.DataTypes.DT_DataType employmentStopDate
        {
            get
            {
                return _employmentStopDate;
            }
            set
            {
                _employmentStopDate = value;
            }
        }
        /// <summary>
        /// Position 32, a single CWE. If 31 and 32 are both null and 33 has a value, the two
        /// separators owed by 31 and 32 are flushed together with 33's own.
        /// </summary>
        public HL7.DataTypes.CWE_DataType livingDependency
        {
            get
            {
                return _livingDependency;
            }
            set
            {
                _livingDependency = value;
            }
        }
        /// <summary>
        /// Position 33, repeatable CWE. It shares its element type with the single CWE at 32, so
        /// only array versus scalar separates their handling in Parser and SegmentToString.
        /// </summary>
        public HL7.DataTypes.CWE_DataType[] ambulatoryStatus
        {
            get
            {
                return _ambulatoryStatus;
            }
            set
            {
                _ambulatoryStatus = value;
            }
        }
        /// <summary>
        /// Position 34, repeatable CWE. For output, assigning an empty array is the same as
        /// assigning null, and Parser gives an empty array when field 34 is blank.
        /// </summary>
        public HL7.DataTypes.CWE_DataType[] citizenship
        {
            get
            {
                return _citizenship;
            }
            set
            {
                _citizenship = value;
            }
        }
        /// <summary>
        /// Position 35, a single CWE. With set ID 1 and only this value present, thirty-five
        /// separators come before it.
        /// </summary>
        public HL7.DataTypes.CWE_DataType primaryLanguage
        {
            get
            {
                return _primaryLanguage;
            }
            set
            {
                _primaryLanguage = value;
            }
        }
        /// <summary>
        /// Position 36, a single CWE. It sits in the middle of a run of scalars from 35 to 40, so
        /// none of these is split on the repetition character when parsed.
        /// </summary>
        public HL7.DataTypes.CWE_DataType livingArrangement
        {
            get
            {
                return _livingArrangement;
            }
            set
            {
                _livingArrangement = value;
            }
        }
        /// <summary>
        /// Position 37, a single CWE. Between present neighbours at 36 and 38, a null here leaves
        /// two separators between their texts.
        /// </summary>
        public HL7.DataTypes.CWE_DataType publicityCode
        {
            get
            {
                return _publicityCode;
            }
            set
            {
                _publicityCode = value;
            }
        }
        /// <summary>
        /// Position 38, a single ID. It is built from the raw field text and stored as given, with
        /// no check against allowed codes.
        /// </summary>
        public HL7.DataTypes.ID_DataType protectionIndicator
        {
            get
            {
                return _protectionIndicator;
            }
            set
            {
                _protectionIndicator = value;
            }
        }
        /// <summary>
        /// Position 39, a single CWE. A blank field 39 in a later parse does not clear an earlier
        /// value here.
        /// </summary>
        public HL7.DataTypes.CWE_DataType studentIndicator
        {
            get
            {
                return _studentIndicator;
            }
            set
            {
                _studentIndicator = value;
            }
        }
        /// <summary>
        /// Position 40, a single CWE. It is the last scalar before the repeatable position 41.
        /// </summary>
        public HL7.DataTypes.CWE_DataType religion
        {
            get
            {
                return _religion;
            }
            set
            {
                _religion = value;
            }
        }
        /// <summary>
        /// Position 41, repeatable XPN. It uses the same XPN element type as positions 2, 3, 15 and
        /// 44, and Parser fills it from maidenNameList.
        /// </summary>
        public HL7.DataTypes.XPN_DataType[] motherSMaidenName
        {
            get
            {
                return _motherSMaidenName;
            }
            set
            {
                _motherSMaidenName = value;
            }
        }
        /// <summary>
        /// Position 42, a single CWE. If 41 and 42 are both null and 43 is present, three
        /// separators come before 43's text: two pending and one of its own.
        /// </summary>
        public HL7.DataTypes.CWE_DataType nationality
        {
            get
            {
                return _nationality;
            }
            set
            {
                _nationality = value;
            }
        }
        /// <summary>
        /// Position 43, repeatable CWE, the first of three repeatable positions in a row, 43 to 45.
        /// </summary>
        public HL7.DataTypes.CWE_DataType[] ethnicGroup
        {
            get
            {
                return _ethnicGroup;
            }
            set
            {
                _ethnicGroup = value;
            }
        }
        /// <summary>
        /// Position 44, repeatable XPN. Parser fills it from contactNameList, which starts empty on
        /// every call.
        /// </summary>
        public HL7.DataTypes.XPN_DataType[] contactPersonSName
        {
            get
            {
                return _contactPersonSName;
            }
            set
            {
                _contactPersonSName = value;
            }
        }
        /// <summary>
        /// Position 45, repeatable XTN. Each repetition is written with ToString(encodingChars,
        /// false), and any component text inside it is produced by XTN_DataType.
        /// </summary>
        public HL7.DataTypes.XTN_DataType[] contactPersonSTelephoneNumber
        {
            get
            {
                return _contactPersonSTelephoneNumber;
            }
            set
            {
                _contactPersonSTelephoneNumber = value;
            }
        }
        /// <summary>
        /// Position 46, a single CWE. It is the first of a run of scalars from 46 to 49.
        /// </summary>
        public HL7.DataTypes.CWE_DataType contactReason
        {
            get
            {
                return _contactReason;
            }
            set
            {
                _contactReason = value;
            }
        }
        /// <summary>
        /// Position 47, a single CWE. A value here is written right after position 46's separator
        /// chain, one separator apart when 46 is present.
        /// </summary>
        public HL7.DataTypes.CWE_DataType contactRelationship
        {
            get
            {
                return _contactRelationship;
            }
            set
            {
                _contactRelationship = value;
            }
        }
        /// <summary>
        /// Position 48, a single ST, built from the raw field text with no length or format check
        /// in this class.
        /// </summary>
        public HL7.DataTypes.ST_DataType jobTitle
        {
            get
            {
                return _jobTitle;
            }
            set
            {
                _jobTitle = value;
            }
        }
        /// <summary>
        /// Position 49, a single JCC. This is the only JCC_DataType in the segment, so this type
        /// appears at no other index.
        /// </summary>
        public HL7.DataTypes.JCC_DataType jobCodeClass
        {
            get
            {
                return _jobCodeClass;
            }
            set
            {
                _jobCodeClass = value;
            }
        }
        /// <summary>
        /// Position 50, repeatable XON. Parser fills it from employerOrganizationNameList, a
        /// separate list from the one behind position 20.
        /// </summary>
        public HL7.DataTypes.XON_DataType[] guarantorEmployerSOrganizationName
        {
            get
            {
                return _guarantorEmployerSOrganizationName;
            }
            set
            {
                _guarantorEmployerSOrganizationName = value;
            }
        }
        /// <summary>
        /// Position 51, a single CWE. With set ID 1 and only this value present, fifty-one
        /// separators come before it.
        /// </summary>
        public HL7.DataTypes.CWE_DataType handicap
        {
            get
            {
                return _handicap;
            }
            set
            {
                _handicap = value;
            }
        }
        /// <summary>
        /// Position 52, a single CWE. If 51 and 52 are both null and 53 is present, the two
        /// separators waiting in the pending buffer are written just before 53's own separator.
        /// </summary>
        public HL7.DataTypes.CWE_DataType jobStatus
        {
            get
            {
                return _jobStatus;
            }
            set
            {
                _jobStatus = value;
            }
        }
        /// <summary>
        /// Position 53, a single FC. FC_DataType appears at no other index in this segment.
        /// </summary>
        public HL7.DataTypes.FC_DataType guarantorFinancialClass
        {
            get
            {
                return _guarantorFinancialClass;
            }
            set
            {
                _guarantorFinancialClass = value;
            }
        }
        /// <summary>
        /// Position 54, repeatable CWE. It is the last repeatable position, and Parser fills it
        /// from raceList.
        /// </summary>
        public HL7.DataTypes.CWE_DataType[] guarantorRace
        {
            get
            {
                return _guarantorRace;
            }
            set
            {
                _guarantorRace = value;
            }
        }
        /// <summary>
        /// Position 55, a single ST, built from the raw field text.
        /// </summary>
        public HL7.DataTypes.ST_DataType guarantorBirthPlace
        {
            get
            {
                return _guarantorBirthPlace;
            }
            set
            {
                _guarantorBirthPlace = value;
            }
        }
        /// <summary>
        /// Position 56, the last position Parser reads. Any field at index 57 or later is dropped,
        /// so it never reaches a property and is never written back.
        /// </summary>
        public HL7.DataTypes.CWE_DataType vipIndicator
        {
            get
            {
                return _vipIndicator;
            }
            set
            {
                _vipIndicator = value;
            }
        }
        /// <summary>
        /// Leaves every property null. A segment built this way and written straight away comes out
        /// as just "GT1" and the separator.
        /// </summary>
        public GT1_Segment()
        {
        }
        /// <summary>
        /// Uses '|' as the field separator and the default encoding characters in this order:
        /// component '^', repetition '~', escape '\\', subcomponent '&amp;'. The index positions
        /// used elsewhere depend on this order, since the writer reads encodingChars[REPETITION_SEPERATOR] as the
        /// repetition delimiter.
        /// </summary>
        public GT1_Segment(string str)
        {
            // The array literal is created fresh on each call, in the order component, repetition,
            // escape, subcomponent.
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }
        /// <summary>
        /// The caller supplies the delimiters, and encodingChars must keep the component,
        /// repetition, escape, subcomponent order that the default constructor uses.
        /// </summary>
        public GT1_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            // encodingChars is passed on as given. This constructor makes no check of its own for
            // null, length or contents.
            SegmentParser(str, fieldSeperator, encodingChars);
        }
        /// <summary>
        /// Maps each split field to its property by zero-based position: index 0 is the set ID,
        /// index 56 the VIP indicator, and any index above 56 is ignored. An empty field is
        /// skipped, so its scalar property keeps the value it held before the call, which is null
        /// on a new instance. Repeatable properties are collected in lists first and stored as
        /// arrays at the end. After a parse they are never null, only empty when their field was
        /// blank.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // There is one list per repeatable property. Each gets one element per repetition,
            // because a repeatable field's text is split on encodingChars[REPETITION_SEPERATOR] and each repetition
            // goes to its own data-type constructor.
            List<HL7.DataTypes.CX_DataType> numberList = new List<HL7.DataTypes.CX_DataType>();
            // The element type of each list matches its target array property, so ToArray at the
            // end produces exactly the array type the setter expects.
            List<HL7.DataTypes.XPN_DataType> nameList = new List<HL7.DataTypes.XPN_DataType>();
            List<HL7.DataTypes.XPN_DataType> spouseNameList = new List<HL7.DataTypes.XPN_DataType>();
            List<HL7.DataTypes.XAD_DataType> addressList = new List<HL7.DataTypes.XAD_DataType>();
            List<HL7.DataTypes.XTN_DataType> phoneHomeList = new List<HL7.DataTypes.XTN_DataType>();
            List<HL7.DataTypes.XTN_DataType> phoneBusinessList = new List<HL7.DataTypes.XTN_DataType>();
            List<HL7.DataTypes.XPN_DataType> employerNameList = new List<HL7.DataTypes.XPN_DataType>();
            List<HL7.DataTypes.XAD_DataType> employerAddressList = new List<HL7.DataTypes.XAD_DataType>();
            List<HL7.DataTypes.XTN_DataType> employerPhoneList = new List<HL7.DataTypes.XTN_DataType>();
            List<HL7.DataTypes.CX_DataType> employeeIdList = new List<HL7.DataTypes.CX_DataType>();
            List<HL7.DataTypes.XON_DataType> organizationNameList = new List<HL7.DataTypes.XON_DataType>();
            List<HL7.DataTypes.CX_DataType> employerIdList = new List<HL7.DataTypes.CX_DataType>();
            List<HL7.DataTypes.CWE_DataType> ambulatoryStatusList = new List<HL7.DataTypes.CWE_DataType>();
            List<HL7.DataTypes.CWE_DataType> citizenshipList = new List<HL7.DataTypes.CWE_DataType>();
            List<HL7.DataTypes.XPN_DataType> maidenNameList = new List<HL7.DataTypes.XPN_DataType>();
            List<HL7.DataTypes.CWE_DataType> ethnicGroupList = new List<HL7.DataTypes.CWE_DataType>();
            List<HL7.DataTypes.XPN_DataType> contactNameList = new List<HL7.DataTypes.XPN_DataType>();
            List<HL7.DataTypes.XTN_DataType> contactPhoneList = new List<HL7.DataTypes.XTN_DataType>();
            List<HL7.DataTypes.XON_DataType> employerOrganizationNameList = new List<HL7.DataTypes.XON_DataType>();
            // raceList is the last of the 20 lists. Every list is created empty on each call, so
            // repetitions from an earlier parse never mix into the new arrays.
            List<HL7.DataTypes.CWE_DataType> raceList = new List<HL7.DataTypes.CWE_DataType>();
            // The loop index is used as the field number, so it must line up with the constructor
            // call order below. If the split included the segment name, every property would shift
            // by one.
            string[] fields = RemoveSegHeadAndSplit(str, fieldSeperator);
            // The position is found through an if-else chain on i. A field past index 56 matches
            // no branch and is skipped without error. With fewer than 57 fields, the missing
            // scalar positions keep their values and the missing array positions end up as empty
            // arrays.
            for (int i = 0; i < fields.Length; i++)
            {
                // A blank field creates no object, which keeps absent values null or empty rather
                // than building empty instances. SegmentToString relies on that null or empty
                // state to decide what to leave out.
                if (fields[i] != "")
                {
                    // Every constructor gets the same encodingChars and false, matching the
                    // ToString(encodingChars, false) calls used when writing. Keeping both sides
                    // the same keeps a parse followed by a write consistent.
                    if (i == 0)
                        this.setIdGt1 = new HL7.DataTypes.SI_DataType(fields[i], encodingChars, false);
                    else
                        if (i == 1)
                            foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) numberList.Add(new HL7.DataTypes.CX_DataType(rep, encodingChars, false));
                        else
                            if (i == 2)
                                foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) nameList.Add(new HL7.DataTypes.XPN_DataType(rep, encodingChars, false));
                            else
                                if (i == 3)
                                    foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) spouseNameList.Add(new HL7.DataTypes.XPN_DataType(rep, encodingChars, false));
                                else
                                    if (i == 4)
                                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) addressList.Add(new HL7.DataTypes.XAD_DataType(rep, encodingChars, false));
                                    else
                                        if (i == 5)
                                            foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) phoneHomeList.Add(new HL7.DataTypes.XTN_DataType(rep, encodingChars, false));
                                        else
                                            if (i == 6)
                                                foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) phoneBusinessList.Add(new HL7.DataTypes.XTN_DataType(rep, encodingChars, false));
                                            else
                                                if (i == 7)
                                                    this.guarantorDateTimeOfBirth = new HL7.DataTypes.DTM_DataType(fields[i], encodingChars, false);
                                                else
                                                    if (i == 8)
                                                        this.guarantorAdministrativeSex = new HL7.DataTypes.CWE_DataType(fields[i], encodingChars, false);
                                                    else
                                                        if (i == 9)
                                                            this.guarantorType = new HL7.DataTypes.CWE_DataType(fields[i], encodingChars, false);
                                                        else
                                                            if (i == 10)
                                                                this.guarantorRelationship = new HL7.DataTypes.CWE_DataType(fields[i], encodingChars, false);
                                                            else
                                                                if (i == 11)
                                                                    this.guarantorSsn = new HL7.DataTypes.ST_DataType(fields[i], encodingChars, false);
                                                                else
                                                                    if (i == 12)
                                                                        this.guarantorDateBegin = new HL7.DataTypes.DT_DataType(fields[i], encodingChars, false);
                                                                    else
                                                                        if (i == 13)
                                                                            this.guarantorDateEnd = new HL7.DataTypes.DT_DataType(fields[i], encodingChars, false);
                                                                        else
                                                                            if (i == 14)
                                                                                this.guarantorPriority = new HL7.DataTypes.NM_DataType(fields[i], encodingChars, false);
                                                                            else
                                                                                if (i == 15)
                                                                                    foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) employerNameList.Add(new HL7.DataTypes.XPN_DataType(rep, encodingChars, false));
                                                                                else
                                                                                    if (i == 16)
                                                                                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) employerAddressList.Add(new HL7.DataTypes.XAD_DataType(rep, encodingChars, false));
                                                                                    else
                                                                                        if (i == 17)
                                                                                            foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) employerPhoneList.Add(new HL7.DataTypes.XTN_DataType(rep, encodingChars, false));
                                                                                        else
                                                                                            if (i == 18)
                                                                                                foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) employeeIdList.Add(new HL7.DataTypes.CX_DataType(rep, encodingChars, false));
                                                                                            else
                                                                                                if (i == 19)
                                                                                                    this.guarantorEmploymentStatus = new HL7.DataTypes.CWE_DataType(fields[i], encodingChars, false);
                                                                                                else
                                                                                                    if (i == 20)
                                                                                                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) organizationNameList.Add(new HL7.DataTypes.XON_DataType(rep, encodingChars, false));
                                                                                                    else
                                                                                                        if (i == 21)
                                                                                                            this.guarantorBillingHoldFlag = new HL7.DataTypes.ID_DataType(fields[i], encodingChars, false);
                                                                                                        else
                                                                                                            if (i == 22)
                                                                                                                this.guarantorCreditRatingCode = new HL7.DataTypes.CWE_DataType(fields[i], encodingChars, false);
                                                                                                            else
                                                                                                                if (i == 23)
                                                                                                                    this.guarantorDeathDateAndTime = new HL7.DataTypes.DTM_DataType(fields[i], encodingChars, false);
                                                                                                                else
                                                                                                                    if (i == 24)
                                                                                                                        this.guarantorDeathFlag = new HL7.DataTypes.ID_DataType(fields[i], encodingChars, false);
                                                                                                                    else
                                                                                                                        if (i == 25)
                                                                                                                            this.guarantorChargeAdjustmentCode = new HL7.DataTypes.CWE_DataType(fields[i], encodingChars, false);
                                                                                                                        else
                                                                                                                            if (i == 26)
                                                                                                                                this.guarantorHouseholdAnnualIncome = new HL7.DataTypes.CP_DataType(fields[i], encodingChars, false);
                                                                                                                            else
                                                                                                                                if (i == 27)
                                                                                                                                    this.guarantorHouseholdSize = new HL7.DataTypes.NM_DataType(fields[i], encodingChars, false);
                                                                                                                                else
                                                                                                                                    if (i == 28)
                                                                                                                                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) employerIdList.Add(new HL7.DataTypes.CX_DataType(rep, encodingChars, false));
                                                                                                                                    else
                                                                                                                                        if (i == 29)
                                                                                                                                            this.guarantorMaritalStatusCode = new HL7.DataTypes.CWE_DataType(fields[i], encodingChars, false);
                                                                                                                                        else
                                                                                                                                            if (i == 30)
                                                                                                                                                this.guarantorHireEffectiveDate = new HL7.DataTypes.DT_DataType(fields[i], encodingChars, false);
                                                                                                                                            else
                                                                                                                                                if (i == 31)
                                                                                                                                                    this.employmentStopDate = new HL7.DataTypes.DT_DataType(fields[i], encodingChars, false);
                                                                                                                                                else
                                                                                                                                                    if (i == 32)
                                                                                                                                                        this.livingDependency = new HL7.DataTypes.CWE_DataType(fields[i], encodingChars, false);
                                                                                                                                                    else
                                                                                                                                                        if (i == 33)
                                                                                                                                                            foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) ambulatoryStatusList.Add(new HL7.DataTypes.CWE_DataType(rep, encodingChars, false));
                                                                                                                                                        else
                                                                                                                                                            if (i == 34)
                                                                                                                                                                foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) citizenshipList.Add(new HL7.DataTypes.CWE_DataType(rep, encodingChars, false));
                                                                                                                                                            else
                                                                                                                                                                if (i == 35)
                                                                                                                                                                    this.primaryLanguage = new HL7.DataTypes.CWE_DataType(fields[i], encodingChars, false);
                                                                                                                                                                else
                                                                                                                                                                    if (i == 36)
                                                                                                                                                                        this.livingArrangement = new HL7.DataTypes.CWE_DataType(fields[i], encodingChars, false);
                                                                                                                                                                    else
                                                                                                                                                                        if (i == 37)
                                                                                                                                                                            this.publicityCode = new HL7.DataTypes.CWE_DataType(fields[i], encodingChars, false);
                                                                                                                                                                        else
                                                                                                                                                                            if (i == 38)
                                                                                                                                                                                this.protectionIndicator = new HL7.DataTypes.ID_DataType(fields[i], encodingChars, false);
                                                                                                                                                                            else
                                                                                                                                                                                if (i == 39)
                                                                                                                                                                                    this.studentIndicator = new HL7.DataTypes.CWE_DataType(fields[i], encodingChars, false);
                                                                                                                                                                                else
                                                                                                                                                                                    if (i == 40)
                                                                                                                                                                                        this.religion = new HL7.DataTypes.CWE_DataType(fields[i], encodingChars, false);
                                                                                                                                                                                    else
                                                                                                                                                                                        if (i == 41)
                                                                                                                                                                                            foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) maidenNameList.Add(new HL7.DataTypes.XPN_DataType(rep, encodingChars, false));
                                                                                                                                                                                        else
                                                                                                                                                                                            if (i == 42)
                                                                                                                                                                                                this.nationality = new HL7.DataTypes.CWE_DataType(fields[i], encodingChars, false);
                                                                                                                                                                                            else
                                                                                                                                                                                                if (i == 43)
                                                                                                                                                                                                    foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) ethnicGroupList.Add(new HL7.DataTypes.CWE_DataType(rep, encodingChars, false));
                                                                                                                                                                                                else
                                                                                                                                                                                                    if (i == 44)
                                                                                                                                                                                                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) contactNameList.Add(new HL7.DataTypes.XPN_DataType(rep, encodingChars, false));
                                                                                                                                                                                                    else
                                                                                                                                                                                                        if (i == 45)
                                                                                                                                                                                                            foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) contactPhoneList.Add(new HL7.DataTypes.XTN_DataType(rep, encodingChars, false));
                                                                                                                                                                                                        else
                                                                                                                                                                                                            if (i == 46)
                                                                                                                                                                                                                this.contactReason = new HL7.DataTypes.CWE_DataType(fields[i], encodingChars, false);
                                                                                                                                                                                                            else
                                                                                                                                                                                                                if (i == 47)
                                                                                                                                                                                                                    this.contactRelationship = new HL7.DataTypes.CWE_DataType(fields[i], encodingChars, false);
                                                                                                                                                                                                                else
                                                                                                                                                                                                                    if (i == 48)
                                                                                                                                                                                                                        this.jobTitle = new HL7.DataTypes.ST_DataType(fields[i], encodingChars, false);
                                                                                                                                                                                                                    else
                                                                                                                                                                                                                        if (i == 49)
                                                                                                                                                                                                                            this.jobCodeClass = new HL7.DataTypes.JCC_DataType(fields[i], encodingChars, false);
                                                                                                                                                                                                                        else
                                                                                                                                                                                                                            if (i == 50)
                                                                                                                                                                                                                                foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) employerOrganizationNameList.Add(new HL7.DataTypes.XON_DataType(rep, encodingChars, false));
                                                                                                                                                                                                                            else
                                                                                                                                                                                                                                if (i == 51)
                                                                                                                                                                                                                                    this.handicap = new HL7.DataTypes.CWE_DataType(fields[i], encodingChars, false);
                                                                                                                                                                                                                                else
                                                                                                                                                                                                                                    if (i == 52)
                                                                                                                                                                                                                                        this.jobStatus = new HL7.DataTypes.CWE_DataType(fields[i], encodingChars, false);
                                                                                                                                                                                                                                    else
                                                                                                                                                                                                                                        if (i == 53)
                                                                                                                                                                                                                                            this.guarantorFinancialClass = new HL7.DataTypes.FC_DataType(fields[i], encodingChars, false);
                                                                                                                                                                                                                                        else
                                                                                                                                                                                                                                            if (i == 54)
                                                                                                                                                                                                                                                foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) raceList.Add(new HL7.DataTypes.CWE_DataType(rep, encodingChars, false));
                                                                                                                                                                                                                                            else
                                                                                                                                                                                                                                                if (i == 55)
                                                                                                                                                                                                                                                    this.guarantorBirthPlace = new HL7.DataTypes.ST_DataType(fields[i], encodingChars, false);
                                                                                                                                                                                                                                                else
                                                                                                                                                                                                                                                    if (i == 56)
                                                                                                                                                                                                                                                        this.vipIndicator = new HL7.DataTypes.CWE_DataType(fields[i], encodingChars, false);
                }
            }
            // These assignments run even when the segment had no repeatable data. Each array
            // property is then replaced with a zero-length array, and that writes the same as
            // null.
            this.guarantorNumber = numberList.ToArray();
            // Each of these lines builds a new array from its list. Array references a caller held
            // from before the parse are therefore no longer the ones the properties return.
            this.guarantorName = nameList.ToArray();
            this.guarantorSpouseName = spouseNameList.ToArray();
            this.guarantorAddress = addressList.ToArray();
            this.guarantorPhNumHome = phoneHomeList.ToArray();
            this.guarantorPhNumBusiness = phoneBusinessList.ToArray();
            this.guarantorEmployerName = employerNameList.ToArray();
            this.guarantorEmployerAddress = employerAddressList.ToArray();
            this.guarantorEmployerPhoneNumber = employerPhoneList.ToArray();
            this.guarantorEmployeeIdNumber = employeeIdList.ToArray();
            this.guarantorOrganizationName = organizationNameList.ToArray();
            this.guarantorEmployerIdNumber = employerIdList.ToArray();
            this.ambulatoryStatus = ambulatoryStatusList.ToArray();
            this.citizenship = citizenshipList.ToArray();
            this.motherSMaidenName = maidenNameList.ToArray();
            this.ethnicGroup = ethnicGroupList.ToArray();
            this.contactPersonSName = contactNameList.ToArray();
            this.contactPersonSTelephoneNumber = contactPhoneList.ToArray();
            this.guarantorEmployerSOrganizationName = employerOrganizationNameList.ToArray();
            // This is the last of the 20 array assignments; scalars were already set inside the
            // loop, one per non-blank field.
            this.guarantorRace = raceList.ToArray();
        }
        /// <summary>
        /// Builds the segment text in the same field order the parser reads. The segment always
        /// starts with "GT1" and one separator, and the set ID follows with no separator before it.
        /// Every later field is preceded by exactly one separator. For an absent field, that
        /// separator is held in the pending builder `field` and is written only once a later field
        /// has a value. Trailing empty fields are therefore never written. For example, set ID "1",
        /// a guarantor number "N", and everything after it null gives "GT1|1|N".
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // `segment` is the finished output. `field` is a scratch buffer that, between steps,
            // holds the separators still owed by absent fields before the next present one.
            StringBuilder segment = new StringBuilder();
            // In every branch below, this buffer is either flushed into segment and replaced with
            // a new builder, or given one more separator to carry forward.
            StringBuilder field = new StringBuilder();
            // One local copy serves all 57 positions. The encoding characters go to each data type
            // unchanged.
            char separator = fieldSeperator;
            // Only this literal name and the separator are written up front. The set ID, or
            // nothing if it is null, follows directly.
            segment.Append("GT1" + separator);
            // When the set ID is null nothing is written here. The next present field still adds
            // its own separator, so its position is kept. For example, a null set ID with a
            // guarantor number "N" gives "GT1||N".
            if (this.setIdGt1 != null)
            {
                // The set ID goes through field like the other blocks. field is empty at this
                // point, so only the set ID text is added.
                field.Append(this.setIdGt1.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                segment.Append(field);
                field = new StringBuilder();
            }
            // A repeatable field counts as absent when it is null or has zero elements. In both
            // cases only its separator is deferred.
            if (this.guarantorNumber != null && this.guarantorNumber.Count() != 0)
            {
                // This field's separator joins any pending ones, and all of them are flushed
                // together. For example, set ID "1", a null number and a name "X" give "GT1|1||X".
                field.Append(separator);
                // This flush writes the pending separators and this field's own separator before
                // any repetition text, so the repetitions are then built in a freshly emptied
                // buffer.
                segment.Append(field);
                field = new StringBuilder();
                // Iterating in index order keeps the repetition order Parser produced from the
                // text.
                foreach (DataTypes.CX_DataType item in this.guarantorNumber)
                {
                    // Repetitions are joined with encodingChars[REPETITION_SEPERATOR], which is '~' for the default
                    // characters passed by the one-argument constructor. No delimiter comes before
                    // the first item. This is why encodingChars must have at least two elements
                    // whenever an array field has items.
                    if (field.Length != 0)
                        field.Append(encodingChars[REPETITION_SEPERATOR]);
                    // Each repetition is written with the same flag the parser used. Any component
                    // or escape handling is left to the data type.
                    field.Append(item.ToString(encodingChars, false));
                }
                // After the loop, field holds only repetition text, which goes straight out, and
                // the next position starts with nothing pending.
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                // The separator is only held, not written, so a run of absent fields at the end
                // adds nothing to the output.
                field.Append(separator);
            }
            // Position 2 takes the same present-value path as position 1: flush the pending
            // separators plus its own, then write the joined repetitions.
            if (this.guarantorName != null && this.guarantorName.Count() != 0)
            {
                field.Append(separator);
                segment.Append(field);
                field = new StringBuilder();
                foreach (DataTypes.XPN_DataType item in this.guarantorName)
                {
                    if (field.Length != 0)
                        field.Append(encodingChars[REPETITION_SEPERATOR]);
                    field.Append(item.ToString(encodingChars, false));
                }
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
                segment.Append(field);
                field = new StringBuilder();
            }
            // Position 3. On arrival field is empty whichever branch position 2 took, so a present
            // spouse name gets exactly one separator before it.
            if (this.guarantorSpouseName != null && this.guarantorSpouseName.Count() != 0)
            {
                field.Append(separator);
                segment.Append(field);
                field = new StringBuilder();
                foreach (DataTypes.XPN_DataType item in this.guarantorSpouseName)
                {
                    if (field.Length != 0)
                        field.Append(encodingChars[REPETITION_SEPERATOR]);
                    field.Append(item.ToString(encodingChars, false));
                }
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 4. If 3 was null, its separator is waiting in field, and a present address
            // then brings two separators before its repetitions.
            if (this.guarantorAddress != null && this.guarantorAddress.Count() != 0)
            {
                field.Append(separator);
                segment.Append(field);
                field = new StringBuilder();
                foreach (DataTypes.XAD_DataType item in this.guarantorAddress)
                {
                    if (field.Length != 0)
                        field.Append(encodingChars[REPETITION_SEPERATOR]);
                    field.Append(item.ToString(encodingChars, false));
                }
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 5. Any separators owed by 3 and 4 go out in the same Append as this field's
            // own.
            if (this.guarantorPhNumHome != null && this.guarantorPhNumHome.Count() != 0)
            {
                field.Append(separator);
                segment.Append(field);
                field = new StringBuilder();
                foreach (DataTypes.XTN_DataType item in this.guarantorPhNumHome)
                {
                    if (field.Length != 0)
                        field.Append(encodingChars[REPETITION_SEPERATOR]);
                    field.Append(item.ToString(encodingChars, false));
                }
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 6. If 3, 4 and 5 are all null, field holds three separators on arrival, and
            // a present value adds a fourth before its text.
            if (this.guarantorPhNumBusiness != null && this.guarantorPhNumBusiness.Count() != 0)
            {
                field.Append(separator);
                segment.Append(field);
                field = new StringBuilder();
                foreach (DataTypes.XTN_DataType item in this.guarantorPhNumBusiness)
                {
                    if (field.Length != 0)
                        field.Append(encodingChars[REPETITION_SEPERATOR]);
                    field.Append(item.ToString(encodingChars, false));
                }
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // A scalar field's separator and value go into the pending buffer together. Earlier
            // deferred separators come first, so the value lands at its original position.
            if (this.guarantorDateTimeOfBirth != null)
            {
                // Separator first and value second, both in field, then one flush. Reversing the
                // two appends would put the value before its own separator and move it one
                // position left.
                field.Append(separator);
                field.Append(this.guarantorDateTimeOfBirth.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                // The separator is held the same way as for an absent repeatable field.
                field.Append(separator);
            }
            // Position 8. If 7 and 8 are both null and 9 is present, field reaches position 9's
            // block with two separators waiting, then adds a third and the value.
            if (this.guarantorAdministrativeSex != null)
            {
                field.Append(separator);
                field.Append(this.guarantorAdministrativeSex.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 9. A present value empties the pending buffer, so the count of waiting
            // separators restarts at zero after every present field.
            if (this.guarantorType != null)
            {
                field.Append(separator);
                field.Append(this.guarantorType.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 10. With set ID 1 and only this value present, the separators flushed here
            // are ten, counting this field's own.
            if (this.guarantorRelationship != null)
            {
                field.Append(separator);
                field.Append(this.guarantorRelationship.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 11 is written through its ST_DataType ToString, with the same arguments
            // used by every position.
            if (this.guarantorSsn != null)
            {
                field.Append(separator);
                field.Append(this.guarantorSsn.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 12. A null here leaves one separator pending for position 13 or a later
            // present field to carry.
            if (this.guarantorDateBegin != null)
            {
                field.Append(separator);
                field.Append(this.guarantorDateBegin.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 13. When 12 is present and 13 is null, 13's separator stays pending, so it
            // is written only if some later position is present.
            if (this.guarantorDateEnd != null)
            {
                field.Append(separator);
                field.Append(this.guarantorDateEnd.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 14, the last of the scalar run from 7 to 14 before the repeatable positions
            // 15 to 18.
            if (this.guarantorPriority != null)
            {
                field.Append(separator);
                field.Append(this.guarantorPriority.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 15. Pending separators from any null scalars from 7 to 14 are flushed here
            // together with this field's own.
            if (this.guarantorEmployerName != null && this.guarantorEmployerName.Count() != 0)
            {
                field.Append(separator);
                segment.Append(field);
                field = new StringBuilder();
                foreach (DataTypes.XPN_DataType item in this.guarantorEmployerName)
                {
                    if (field.Length != 0)
                        field.Append(encodingChars[REPETITION_SEPERATOR]);
                    field.Append(item.ToString(encodingChars, false));
                }
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 16. Its repetition loop starts from an empty field, so no repetition
            // character comes before the first address.
            if (this.guarantorEmployerAddress != null && this.guarantorEmployerAddress.Count() != 0)
            {
                field.Append(separator);
                segment.Append(field);
                field = new StringBuilder();
                foreach (DataTypes.XAD_DataType item in this.guarantorEmployerAddress)
                {
                    if (field.Length != 0)
                        field.Append(encodingChars[REPETITION_SEPERATOR]);
                    field.Append(item.ToString(encodingChars, false));
                }
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 17. Each element's text is added in turn, with the repetition character
            // between elements.
            if (this.guarantorEmployerPhoneNumber != null && this.guarantorEmployerPhoneNumber.Count() != 0)
            {
                field.Append(separator);
                segment.Append(field);
                field = new StringBuilder();
                foreach (DataTypes.XTN_DataType item in this.guarantorEmployerPhoneNumber)
                {
                    if (field.Length != 0)
                        field.Append(encodingChars[REPETITION_SEPERATOR]);
                    field.Append(item.ToString(encodingChars, false));
                }
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 18, the last of the repeatable run from 15 to 18.
            if (this.guarantorEmployeeIdNumber != null && this.guarantorEmployeeIdNumber.Count() != 0)
            {
                field.Append(separator);
                segment.Append(field);
                field = new StringBuilder();
                foreach (DataTypes.CX_DataType item in this.guarantorEmployeeIdNumber)
                {
                    if (field.Length != 0)
                        field.Append(encodingChars[REPETITION_SEPERATOR]);
                    field.Append(item.ToString(encodingChars, false));
                }
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 19. A present status right after a present position 18 gets exactly one
            // separator between them.
            if (this.guarantorEmploymentStatus != null)
            {
                field.Append(separator);
                field.Append(this.guarantorEmploymentStatus.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 20. With set ID 1 and only this array present, twenty separators go out in
            // this block's flush.
            if (this.guarantorOrganizationName != null && this.guarantorOrganizationName.Count() != 0)
            {
                field.Append(separator);
                segment.Append(field);
                field = new StringBuilder();
                foreach (DataTypes.XON_DataType item in this.guarantorOrganizationName)
                {
                    if (field.Length != 0)
                        field.Append(encodingChars[REPETITION_SEPERATOR]);
                    field.Append(item.ToString(encodingChars, false));
                }
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 21 is written from its ID_DataType ToString.
            if (this.guarantorBillingHoldFlag != null)
            {
                field.Append(separator);
                field.Append(this.guarantorBillingHoldFlag.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 22. A null here adds one separator to whatever is already pending.
            if (this.guarantorCreditRatingCode != null)
            {
                field.Append(separator);
                field.Append(this.guarantorCreditRatingCode.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 23. If 22 and 23 are both null, position 24's block starts with two
            // separators pending.
            if (this.guarantorDeathDateAndTime != null)
            {
                field.Append(separator);
                field.Append(this.guarantorDeathDateAndTime.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 24. A present flag flushes every separator pending since the last present
            // field, then writes its text.
            if (this.guarantorDeathFlag != null)
            {
                field.Append(separator);
                field.Append(this.guarantorDeathFlag.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 25. With the set ID null and only this value present, the flush here
            // carries twenty-five separators after the GT1 header and its own separator.
            if (this.guarantorChargeAdjustmentCode != null)
            {
                field.Append(separator);
                field.Append(this.guarantorChargeAdjustmentCode.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 26 is written through CP_DataType ToString with the shared arguments.
            if (this.guarantorHouseholdAnnualIncome != null)
            {
                field.Append(separator);
                field.Append(this.guarantorHouseholdAnnualIncome.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 27. A null here adds one separator to the pending run for the next present
            // field.
            if (this.guarantorHouseholdSize != null)
            {
                field.Append(separator);
                field.Append(this.guarantorHouseholdSize.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 28, the only repeatable block from 21 to 32, using the same join loop as
            // the other array positions.
            if (this.guarantorEmployerIdNumber != null && this.guarantorEmployerIdNumber.Count() != 0)
            {
                field.Append(separator);
                segment.Append(field);
                field = new StringBuilder();
                foreach (DataTypes.CX_DataType item in this.guarantorEmployerIdNumber)
                {
                    if (field.Length != 0)
                        field.Append(encodingChars[REPETITION_SEPERATOR]);
                    field.Append(item.ToString(encodingChars, false));
                }
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 29. If 28 was null or empty, its separator is in field ahead of this one.
            if (this.guarantorMaritalStatusCode != null)
            {
                field.Append(separator);
                field.Append(this.guarantorMaritalStatusCode.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 30. A present value here after a present 29 is one separator apart from it.
            if (this.guarantorHireEffectiveDate != null)
            {
                field.Append(separator);
                field.Append(this.guarantorHireEffectiveDate.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 31. Both branches leave field holding either nothing or a run of owed
            // separators.
            if (this.employmentStopDate != null)
            {
                field.Append(separator);
                field.Append(this.employmentStopDate.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 32. If 31 and 32 are both null, field arrives at position 33 with two
            // separators.
            if (this.livingDependency != null)
            {
                field.Append(separator);
                field.Append(this.livingDependency.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 33. An empty array counts as absent, the same as null, so a parsed blank
            // field 33 writes no repetitions.
            if (this.ambulatoryStatus != null && this.ambulatoryStatus.Count() != 0)
            {
                field.Append(separator);
                segment.Append(field);
                field = new StringBuilder();
                foreach (DataTypes.CWE_DataType item in this.ambulatoryStatus)
                {
                    if (field.Length != 0)
                        field.Append(encodingChars[REPETITION_SEPERATOR]);
                    field.Append(item.ToString(encodingChars, false));
                }
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 34. The join loop here is the same as for every other array position, so
            // repetition order follows array order.
            if (this.citizenship != null && this.citizenship.Count() != 0)
            {
                field.Append(separator);
                segment.Append(field);
                field = new StringBuilder();
                foreach (DataTypes.CWE_DataType item in this.citizenship)
                {
                    if (field.Length != 0)
                        field.Append(encodingChars[REPETITION_SEPERATOR]);
                    field.Append(item.ToString(encodingChars, false));
                }
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 35. With set ID 1 and only this value present, thirty-five separators are
            // flushed here.
            if (this.primaryLanguage != null)
            {
                field.Append(separator);
                field.Append(this.primaryLanguage.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 36. Separators owed by null positions 33 to 35 would all go out in this one
            // flush.
            if (this.livingArrangement != null)
            {
                field.Append(separator);
                field.Append(this.livingArrangement.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 37. A null here adds one separator to the pending run.
            if (this.publicityCode != null)
            {
                field.Append(separator);
                field.Append(this.publicityCode.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 38 is written with ID_DataType ToString.
            if (this.protectionIndicator != null)
            {
                field.Append(separator);
                field.Append(this.protectionIndicator.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 39. After a present value here the pending buffer is empty again.
            if (this.studentIndicator != null)
            {
                field.Append(separator);
                field.Append(this.studentIndicator.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 40, the last scalar before the repeatable position 41.
            if (this.religion != null)
            {
                field.Append(separator);
                field.Append(this.religion.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 41. Its repetitions are joined only after the pending separators have been
            // flushed, so they never sit ahead of them.
            if (this.motherSMaidenName != null && this.motherSMaidenName.Count() != 0)
            {
                field.Append(separator);
                segment.Append(field);
                field = new StringBuilder();
                foreach (DataTypes.XPN_DataType item in this.motherSMaidenName)
                {
                    if (field.Length != 0)
                        field.Append(encodingChars[REPETITION_SEPERATOR]);
                    field.Append(item.ToString(encodingChars, false));
                }
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 42. A null here with 41 also null leaves two separators pending for 43.
            if (this.nationality != null)
            {
                field.Append(separator);
                field.Append(this.nationality.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 43, the first of the three repeatable blocks from 43 to 45.
            if (this.ethnicGroup != null && this.ethnicGroup.Count() != 0)
            {
                field.Append(separator);
                segment.Append(field);
                field = new StringBuilder();
                foreach (DataTypes.CWE_DataType item in this.ethnicGroup)
                {
                    if (field.Length != 0)
                        field.Append(encodingChars[REPETITION_SEPERATOR]);
                    field.Append(item.ToString(encodingChars, false));
                }
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 44. An empty contact-name array adds only its separator to field, just as
            // null does.
            if (this.contactPersonSName != null && this.contactPersonSName.Count() != 0)
            {
                field.Append(separator);
                segment.Append(field);
                field = new StringBuilder();
                foreach (DataTypes.XPN_DataType item in this.contactPersonSName)
                {
                    if (field.Length != 0)
                        field.Append(encodingChars[REPETITION_SEPERATOR]);
                    field.Append(item.ToString(encodingChars, false));
                }
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 45, the last of the repeatable run from 43 to 45.
            if (this.contactPersonSTelephoneNumber != null && this.contactPersonSTelephoneNumber.Count() != 0)
            {
                field.Append(separator);
                segment.Append(field);
                field = new StringBuilder();
                foreach (DataTypes.XTN_DataType item in this.contactPersonSTelephoneNumber)
                {
                    if (field.Length != 0)
                        field.Append(encodingChars[REPETITION_SEPERATOR]);
                    field.Append(item.ToString(encodingChars, false));
                }
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 46. Separators owed by any absent positions from 43 to 45 go out together
            // here when this value is present.
            if (this.contactReason != null)
            {
                field.Append(separator);
                field.Append(this.contactReason.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 47 follows 46 with one separator when both are present.
            if (this.contactRelationship != null)
            {
                field.Append(separator);
                field.Append(this.contactRelationship.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 48 is written with ST_DataType ToString.
            if (this.jobTitle != null)
            {
                field.Append(separator);
                field.Append(this.jobTitle.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 49 is written with JCC_DataType ToString, the only block for that type.
            if (this.jobCodeClass != null)
            {
                field.Append(separator);
                field.Append(this.jobCodeClass.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 50. With set ID 1 and only this array present, fifty separators are flushed
            // here before its repetitions.
            if (this.guarantorEmployerSOrganizationName != null && this.guarantorEmployerSOrganizationName.Count() != 0)
            {
                field.Append(separator);
                segment.Append(field);
                field = new StringBuilder();
                foreach (DataTypes.XON_DataType item in this.guarantorEmployerSOrganizationName)
                {
                    if (field.Length != 0)
                        field.Append(encodingChars[REPETITION_SEPERATOR]);
                    field.Append(item.ToString(encodingChars, false));
                }
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 51. A null here adds one separator to the pending run.
            if (this.handicap != null)
            {
                field.Append(separator);
                field.Append(this.handicap.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 52. If 51 and 52 are both null, position 53's block starts with two
            // separators in field.
            if (this.jobStatus != null)
            {
                field.Append(separator);
                field.Append(this.jobStatus.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 53 is written with FC_DataType ToString.
            if (this.guarantorFinancialClass != null)
            {
                field.Append(separator);
                field.Append(this.guarantorFinancialClass.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 54, the last repeatable block, using the same flush-then-join steps as the
            // others.
            if (this.guarantorRace != null && this.guarantorRace.Count() != 0)
            {
                field.Append(separator);
                segment.Append(field);
                field = new StringBuilder();
                foreach (DataTypes.CWE_DataType item in this.guarantorRace)
                {
                    if (field.Length != 0)
                        field.Append(encodingChars[REPETITION_SEPERATOR]);
                    field.Append(item.ToString(encodingChars, false));
                }
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 55. A present birth place flushes any separator left pending by position
            // 54.
            if (this.guarantorBirthPlace != null)
            {
                field.Append(separator);
                field.Append(this.guarantorBirthPlace.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Position 56, the last block. A present value here is the only way the separators
            // still owed by null positions just before it reach the output.
            if (this.vipIndicator != null)
            {
                field.Append(separator);
                field.Append(this.vipIndicator.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // Separators still pending here belong to trailing absent fields and are dropped on
            // purpose. If a caller expects a fixed field count, it has to pad the result itself.
            return segment.ToString();
        }
    }
}
