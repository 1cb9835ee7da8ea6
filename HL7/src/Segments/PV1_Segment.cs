/*
 * Converts one patient visit segment between its delimited text and a set of typed properties, one
 * for each field position from 0 to 53. The text constructors pass the text and delimiters to
 * SegmentParser. Parser then splits the text into fields, builds each value with the matching data
 * type constructor, and gathers repeating fields into lists that become arrays. SegmentToString
 * walks the same properties in the same order and writes them back with the delimiters it is
 * given. It holds back the separators of missing fields until a later field has a value. The
 * properties are plain get/set pairs, so values set by hand are written out exactly like parsed
 * ones.
 */
using HL7.DataTypes;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Segments
{
    /// <summary>
    /// Holds one patient visit segment, one property per field, and converts between the delimited
    /// text and those properties. Fields that can repeat are kept as arrays; every other field
    /// keeps a single typed value, or a raw string for bedStatus and otherHealthcareProvider.
    /// </summary>
    public class PV1_Segment : Segment
    {
        #region Variables

        #region _setIdPv1
        /// <summary>
        /// Parser fills this from fields[0]. It is written first, right after "PV1" and its
        /// separator, with no separator of its own in front.
        /// </summary>
        private SI_DataType _setIdPv1;
        #endregion

        #region _patientClass
        /// <summary>
        /// Parser fills this from fields[1]. When it is null, SegmentToString writes its separator
        /// at once instead of holding it back.
        /// </summary>
        private CWE_DataType _patientClass;
        #endregion

        #region _assignedPatientLocation
        /// <summary>
        /// Parser fills this from fields[2]. It is one of five PL locations in this segment; the
        /// others come from fields[5], [10], [41] and [42].
        /// </summary>
        private PL_DataType _assignedPatientLocation;
        #endregion

        #region _admissionType
        /// <summary>
        /// Parser fills this from fields[3] and builds it as a CWE value, like most of the coded
        /// single fields here.
        /// </summary>
        private CWE_DataType _admissionType;
        #endregion

        #region _preadmitNumber
        /// <summary>
        /// Parser fills this from fields[4]. It is one of four CX values, along with visitNumber,
        /// alternateVisitId and serviceEpisodeIdentifier.
        /// </summary>
        private CX_DataType _preadmitNumber;
        #endregion

        #region _priorPatientLocation
        /// <summary>
        /// Parser fills this from fields[5].
        /// </summary>
        private PL_DataType _priorPatientLocation;
        #endregion

        #region _attendingDoctor
        /// <summary>
        /// Parser fills this from fields[6] and stores one XCN per repetition. Each parse replaces
        /// the whole array, and the new array is empty when the field is blank or absent.
        /// </summary>
        private XCN_DataType[] _attendingDoctor;
        #endregion

        #region _referringDoctor
        /// <summary>
        /// Parser fills this from fields[7] and splits it on the repetition character, like
        /// attendingDoctor.
        /// </summary>
        private XCN_DataType[] _referringDoctor;
        #endregion

        #region _consultingDoctor
        /// <summary>
        /// Parser fills this from fields[8], with the same split into one XCN per repeat.
        /// </summary>
        private XCN_DataType[] _consultingDoctor;
        #endregion

        #region _hospitalService
        /// <summary>
        /// Parser fills this from fields[9].
        /// </summary>
        private CWE_DataType _hospitalService;
        #endregion

        #region _temporaryLocation
        /// <summary>
        /// Parser fills this from fields[10].
        /// </summary>
        private PL_DataType _temporaryLocation;
        #endregion

        #region _preadmitTestIndicator
        /// <summary>
        /// Parser fills this from fields[11].
        /// </summary>
        private CWE_DataType _preadmitTestIndicator;
        #endregion

        #region _reAdmissionIndicator
        /// <summary>
        /// Parser fills this from fields[12].
        /// </summary>
        private CWE_DataType _reAdmissionIndicator;
        #endregion

        #region _admitSource
        /// <summary>
        /// Parser fills this from fields[13].
        /// </summary>
        private CWE_DataType _admitSource;
        #endregion

        #region _ambulatoryStatus
        /// <summary>
        /// Parser fills this from fields[14]. Besides contractCode, it is the only repeating CWE
        /// field, so it gets one CWE value per repeat.
        /// </summary>
        private CWE_DataType[] _ambulatoryStatus;
        #endregion

        #region _vipIndicator
        /// <summary>
        /// Parser fills this from fields[15].
        /// </summary>
        private CWE_DataType _vipIndicator;
        #endregion

        #region _admittingDoctor
        /// <summary>
        /// Parser fills this from fields[16] and stores one XCN per repeat, like the other doctor
        /// arrays.
        /// </summary>
        private XCN_DataType[] _admittingDoctor;
        #endregion

        #region _patientType
        /// <summary>
        /// Parser fills this from fields[17].
        /// </summary>
        private CWE_DataType _patientType;
        #endregion

        #region _visitNumber
        /// <summary>
        /// Parser fills this from fields[18].
        /// </summary>
        private CX_DataType _visitNumber;
        #endregion

        #region _financialClass
        /// <summary>
        /// Parser fills this from fields[19] and stores one FC value per repeat. It is the only FC
        /// field in the segment.
        /// </summary>
        private FC_DataType[] _financialClass;
        #endregion

        #region _chargePriceIndicator
        /// <summary>
        /// Parser fills this from fields[20].
        /// </summary>
        private CWE_DataType _chargePriceIndicator;
        #endregion

        #region _courtesyCode
        /// <summary>
        /// Parser fills this from fields[21].
        /// </summary>
        private CWE_DataType _courtesyCode;
        #endregion

        #region _creditRating
        /// <summary>
        /// Parser fills this from fields[22].
        /// </summary>
        private CWE_DataType _creditRating;
        #endregion

        #region _contractCode
        /// <summary>
        /// Parser fills this from fields[23]. It is the first of four repeating contract fields, 23
        /// to 26. Each is parsed and written on its own, so their arrays can have different
        /// lengths.
        /// </summary>
        private CWE_DataType[] _contractCode;
        #endregion

        #region _contractEffectiveDate
        /// <summary>
        /// Parser fills this from fields[24] and stores one DT value per repeat.
        /// </summary>
        private DT_DataType[] _contractEffectiveDate;
        #endregion

        #region _contractAmount
        /// <summary>
        /// Parser fills this from fields[25] and stores one NM value per repeat.
        /// </summary>
        private NM_DataType[] _contractAmount;
        #endregion

        #region _contractPeriod
        /// <summary>
        /// Parser fills this from fields[26] and stores one NM value per repeat.
        /// </summary>
        private NM_DataType[] _contractPeriod;
        #endregion

        #region _interestCode
        /// <summary>
        /// Parser fills this from fields[27].
        /// </summary>
        private CWE_DataType _interestCode;
        #endregion

        #region _transferToBadDebtCode
        /// <summary>
        /// Parser fills this from fields[28].
        /// </summary>
        private CWE_DataType _transferToBadDebtCode;
        #endregion

        #region _transferToBadDebtDate
        /// <summary>
        /// Parser fills this from fields[29]. It is a single DT, whereas contractEffectiveDate
        /// holds an array of them.
        /// </summary>
        private DT_DataType _transferToBadDebtDate;
        #endregion

        #region _badDebtAgencyCode
        /// <summary>
        /// Parser fills this from fields[30].
        /// </summary>
        private CWE_DataType _badDebtAgencyCode;
        #endregion

        #region _badDebtTransferAmount
        /// <summary>
        /// Parser fills this from fields[31] as a single NM value.
        /// </summary>
        private NM_DataType _badDebtTransferAmount;
        #endregion

        #region _badDebtRecoveryAmount
        /// <summary>
        /// Parser fills this from fields[32] as a single NM value.
        /// </summary>
        private NM_DataType _badDebtRecoveryAmount;
        #endregion

        #region _deleteAccountIndicator
        /// <summary>
        /// Parser fills this from fields[33].
        /// </summary>
        private CWE_DataType _deleteAccountIndicator;
        #endregion

        #region _deleteAccountDate
        /// <summary>
        /// Parser fills this from fields[34] as a single DT value.
        /// </summary>
        private DT_DataType _deleteAccountDate;
        #endregion

        #region _dischargeDisposition
        /// <summary>
        /// Parser fills this from fields[35].
        /// </summary>
        private CWE_DataType _dischargeDisposition;
        #endregion

        #region _dischargedToLocation
        /// <summary>
        /// Parser fills this from fields[36]. It is the only DLD-typed field in the segment.
        /// </summary>
        private DLD_DataType _dischargedToLocation;
        #endregion

        #region _dietType
        /// <summary>
        /// Parser fills this from fields[37].
        /// </summary>
        private CWE_DataType _dietType;
        #endregion

        #region _servicingFacility
        /// <summary>
        /// Parser fills this from fields[38].
        /// </summary>
        private CWE_DataType _servicingFacility;
        #endregion

        #region _bedStatus
        /// <summary>
        /// Parser fills this from fields[39]. It is a plain string, so Parser copies the text
        /// unchanged and SegmentToString writes it back unchanged, with no use of encodingChars
        /// either way.
        /// </summary>
        private string _bedStatus;
        #endregion

        #region _accountStatus
        /// <summary>
        /// Parser fills this from fields[40].
        /// </summary>
        private CWE_DataType _accountStatus;
        #endregion

        #region _pendingLocation
        /// <summary>
        /// Parser fills this from fields[41].
        /// </summary>
        private PL_DataType _pendingLocation;
        #endregion

        #region _priorTemporaryLocation
        /// <summary>
        /// Parser fills this from fields[42].
        /// </summary>
        private PL_DataType _priorTemporaryLocation;
        #endregion

        #region _admitDateTime
        /// <summary>
        /// Parser fills this from fields[43] as a DTM value.
        /// </summary>
        private DTM_DataType _admitDateTime;
        #endregion

        #region _dischargeDateTime
        /// <summary>
        /// Parser fills this from fields[44] as a DTM value.
        /// </summary>
        private DTM_DataType _dischargeDateTime;
        #endregion

        #region _currentPatientBalance
        /// <summary>
        /// Parser fills this from fields[45]. It is the first of four NM amounts in a row, at
        /// positions 45 to 48.
        /// </summary>
        private NM_DataType _currentPatientBalance;
        #endregion

        #region _totalCharges
        /// <summary>
        /// Parser fills this from fields[46].
        /// </summary>
        private NM_DataType _totalCharges;
        #endregion

        #region _totalAdjustments
        /// <summary>
        /// Parser fills this from fields[47].
        /// </summary>
        private NM_DataType _totalAdjustments;
        #endregion

        #region _totalPayments
        /// <summary>
        /// Parser fills this from fields[48].
        /// </summary>
        private NM_DataType _totalPayments;
        #endregion

        #region _alternateVisitId
        /// <summary>
        /// Parser fills this from fields[49].
        /// </summary>
        private CX_DataType _alternateVisitId;
        #endregion

        #region _visitIndicator
        /// <summary>
        /// Parser fills this from fields[50].
        /// </summary>
        private CWE_DataType _visitIndicator;
        #endregion

        #region _otherHealthcareProvider
        /// <summary>
        /// Parser fills this from fields[51]. It is kept as raw text and written back verbatim, in
        /// the same way as _bedStatus.
        /// </summary>
        private string _otherHealthcareProvider;
        #endregion

        #region _serviceEpisodeDescription
        /// <summary>
        /// Parser fills this from fields[52]. It is the only ST-typed field in the segment.
        /// </summary>
        private ST_DataType _serviceEpisodeDescription;
        #endregion

        #region _serviceEpisodeIdentifier
        /// <summary>
        /// Parser fills this from fields[53], the last field it reads. Text in any later field is
        /// dropped and is never written back.
        /// </summary>
        private CX_DataType _serviceEpisodeIdentifier;
        #endregion
        #endregion

        #region Properties

        #region setIdPv1
        /// <summary>
        /// Like every property here, this has no validation and makes no copy. Assigning null makes
        /// SegmentToString treat the field as empty.
        /// </summary>
        public SI_DataType setIdPv1
        {
            get { return _setIdPv1; }
            set { _setIdPv1 = value; }
        }
        #endregion

        #region patientClass
        /// <summary>
        /// Unlike the other single fields, a null here still puts a separator into the output at
        /// once. SegmentToString shows the details.
        /// </summary>
        public CWE_DataType patientClass
        {
            get { return _patientClass; }
            set { _patientClass = value; }
        }
        #endregion

        #region assignedPatientLocation
        /// <summary>
        /// A non-null value is written even if its text turns out empty, and it still flushes the
        /// held-back separators of earlier missing fields.
        /// </summary>
        public PL_DataType assignedPatientLocation
        {
            get { return _assignedPatientLocation; }
            set { _assignedPatientLocation = value; }
        }
        #endregion

        #region admissionType
        public CWE_DataType admissionType
        {
            get { return _admissionType; }
            set { _admissionType = value; }
        }
        #endregion

        #region preadmitNumber
        public CX_DataType preadmitNumber
        {
            get { return _preadmitNumber; }
            set { _preadmitNumber = value; }
        }
        #endregion

        #region priorPatientLocation
        public PL_DataType priorPatientLocation
        {
            get { return _priorPatientLocation; }
            set { _priorPatientLocation = value; }
        }
        #endregion

        #region attendingDoctor
        /// <summary>
        /// Returns the stored array itself, so changing one of its elements changes the next
        /// SegmentToString output. Assigning null or an empty array makes the field blank.
        /// </summary>
        public XCN_DataType[] attendingDoctor
        {
            get { return _attendingDoctor; }
            set { _attendingDoctor = value; }
        }
        #endregion

        #region referringDoctor
        /// <summary>
        /// The same rules as attendingDoctor apply. Every element must be non-null, because
        /// SegmentToString calls ToString on each one.
        /// </summary>
        public XCN_DataType[] referringDoctor
        {
            get { return _referringDoctor; }
            set { _referringDoctor = value; }
        }
        #endregion

        #region consultingDoctor
        /// <summary>
        /// The same array rules as attendingDoctor apply.
        /// </summary>
        public XCN_DataType[] consultingDoctor
        {
            get { return _consultingDoctor; }
            set { _consultingDoctor = value; }
        }
        #endregion

        #region hospitalService
        public CWE_DataType hospitalService
        {
            get { return _hospitalService; }
            set { _hospitalService = value; }
        }
        #endregion

        #region temporaryLocation
        public PL_DataType temporaryLocation
        {
            get { return _temporaryLocation; }
            set { _temporaryLocation = value; }
        }
        #endregion

        #region preadmitTestIndicator
        public CWE_DataType preadmitTestIndicator
        {
            get { return _preadmitTestIndicator; }
            set { _preadmitTestIndicator = value; }
        }
        #endregion

        #region reAdmissionIndicator
        public CWE_DataType reAdmissionIndicator
        {
            get { return _reAdmissionIndicator; }
            set { _reAdmissionIndicator = value; }
        }
        #endregion

        #region admitSource
        public CWE_DataType admitSource
        {
            get { return _admitSource; }
            set { _admitSource = value; }
        }
        #endregion

        #region ambulatoryStatus
        /// <summary>
        /// The same array rules as attendingDoctor apply. The repeats are written in array order.
        /// </summary>
        public CWE_DataType[] ambulatoryStatus
        {
            get { return _ambulatoryStatus; }
            set { _ambulatoryStatus = value; }
        }
        #endregion

        #region vipIndicator
        public CWE_DataType vipIndicator
        {
            get { return _vipIndicator; }
            set { _vipIndicator = value; }
        }
        #endregion

        #region admittingDoctor
        /// <summary>
        /// The same array rules as attendingDoctor apply.
        /// </summary>
        public XCN_DataType[] admittingDoctor
        {
            get { return _admittingDoctor; }
            set { _admittingDoctor = value; }
        }
        #endregion

        #region patientType
        public CWE_DataType patientType
        {
            get { return _patientType; }
            set { _patientType = value; }
        }
        #endregion

        #region visitNumber
        public CX_DataType visitNumber
        {
            get { return _visitNumber; }
            set { _visitNumber = value; }
        }
        #endregion

        #region financialClass
        /// <summary>
        /// The same array rules as attendingDoctor apply, with FC elements.
        /// </summary>
        public FC_DataType[] financialClass
        {
            get { return _financialClass; }
            set { _financialClass = value; }
        }
        #endregion

        #region chargePriceIndicator
        public CWE_DataType chargePriceIndicator
        {
            get { return _chargePriceIndicator; }
            set { _chargePriceIndicator = value; }
        }
        #endregion

        #region courtesyCode
        public CWE_DataType courtesyCode
        {
            get { return _courtesyCode; }
            set { _courtesyCode = value; }
        }
        #endregion

        #region creditRating
        public CWE_DataType creditRating
        {
            get { return _creditRating; }
            set { _creditRating = value; }
        }
        #endregion

        #region contractCode
        /// <summary>
        /// The same array rules as attendingDoctor apply. This array is not kept in step with the
        /// other three contract arrays.
        /// </summary>
        public CWE_DataType[] contractCode
        {
            get { return _contractCode; }
            set { _contractCode = value; }
        }
        #endregion

        #region contractEffectiveDate
        /// <summary>
        /// The same array rules as attendingDoctor apply, with DT elements.
        /// </summary>
        public DT_DataType[] contractEffectiveDate
        {
            get { return _contractEffectiveDate; }
            set { _contractEffectiveDate = value; }
        }
        #endregion

        #region contractAmount
        /// <summary>
        /// The same array rules as attendingDoctor apply, with NM elements.
        /// </summary>
        public NM_DataType[] contractAmount
        {
            get { return _contractAmount; }
            set { _contractAmount = value; }
        }
        #endregion

        #region contractPeriod
        /// <summary>
        /// The same array rules as attendingDoctor apply, with NM elements.
        /// </summary>
        public NM_DataType[] contractPeriod
        {
            get { return _contractPeriod; }
            set { _contractPeriod = value; }
        }
        #endregion

        #region interestCode
        public CWE_DataType interestCode
        {
            get { return _interestCode; }
            set { _interestCode = value; }
        }
        #endregion

        #region transferToBadDebtCode
        public CWE_DataType transferToBadDebtCode
        {
            get { return _transferToBadDebtCode; }
            set { _transferToBadDebtCode = value; }
        }
        #endregion

        #region transferToBadDebtDate
        public DT_DataType transferToBadDebtDate
        {
            get { return _transferToBadDebtDate; }
            set { _transferToBadDebtDate = value; }
        }
        #endregion

        #region badDebtAgencyCode
        public CWE_DataType badDebtAgencyCode
        {
            get { return _badDebtAgencyCode; }
            set { _badDebtAgencyCode = value; }
        }
        #endregion

        #region badDebtTransferAmount
        public NM_DataType badDebtTransferAmount
        {
            get { return _badDebtTransferAmount; }
            set { _badDebtTransferAmount = value; }
        }
        #endregion

        #region badDebtRecoveryAmount
        public NM_DataType badDebtRecoveryAmount
        {
            get { return _badDebtRecoveryAmount; }
            set { _badDebtRecoveryAmount = value; }
        }
        #endregion

        #region deleteAccountIndicator
        public CWE_DataType deleteAccountIndicator
        {
            get { return _deleteAccountIndicator; }
            set { _deleteAccountIndicator = value; }
        }
        #endregion

        #region deleteAccountDate
        public DT_DataType deleteAccountDate
        {
            get { return _deleteAccountDate; }
            set { _deleteAccountDate = value; }
        }
        #endregion

        #region dischargeDisposition
        public CWE_DataType dischargeDisposition
        {
            get { return _dischargeDisposition; }
            set { _dischargeDisposition = value; }
        }
        #endregion

        #region dischargedToLocation
        public DLD_DataType dischargedToLocation
        {
            get { return _dischargedToLocation; }
            set { _dischargedToLocation = value; }
        }
        #endregion

        #region dietType
        public CWE_DataType dietType
        {
            get { return _dietType; }
            set { _dietType = value; }
        }
        #endregion

        #region servicingFacility
        public CWE_DataType servicingFacility
        {
            get { return _servicingFacility; }
            set { _servicingFacility = value; }
        }
        #endregion

        #region bedStatus
        /// <summary>
        /// Accepts any string, including one that contains delimiter characters, and
        /// SegmentToString writes it exactly as set. An empty string is not null, so it still
        /// writes its separator and flushes any held-back ones.
        /// </summary>
        public string bedStatus
        {
            get { return _bedStatus; }
            set { _bedStatus = value; }
        }
        #endregion

        #region accountStatus
        public CWE_DataType accountStatus
        {
            get { return _accountStatus; }
            set { _accountStatus = value; }
        }
        #endregion

        #region pendingLocation
        public PL_DataType pendingLocation
        {
            get { return _pendingLocation; }
            set { _pendingLocation = value; }
        }
        #endregion

        #region priorTemporaryLocation
        public PL_DataType priorTemporaryLocation
        {
            get { return _priorTemporaryLocation; }
            set { _priorTemporaryLocation = value; }
        }
        #endregion

        #region admitDateTime
        public DTM_DataType admitDateTime
        {
            get { return _admitDateTime; }
            set { _admitDateTime = value; }
        }
        #endregion

        #region dischargeDateTime
        public DTM_DataType dischargeDateTime
        {
            get { return _dischargeDateTime; }
            set { _dischargeDateTime = value; }
        }
        #endregion

        #region currentPatientBalance
        public NM_DataType currentPatientBalance
        {
            get { return _currentPatientBalance; }
            set { _currentPatientBalance = value; }
        }
        #endregion

        #region totalCharges
        public NM_DataType totalCharges
        {
            get { return _totalCharges; }
            set { _totalCharges = value; }
        }
        #endregion

        #region totalAdjustments
        public NM_DataType totalAdjustments
        {
            get { return _totalAdjustments; }
            set { _totalAdjustments = value; }
        }
        #endregion

        #region totalPayments
        public NM_DataType totalPayments
        {
            get { return _totalPayments; }
            set { _totalPayments = value; }
        }
        #endregion

        #region alternateVisitId
        public CX_DataType alternateVisitId
        {
            get { return _alternateVisitId; }
            set { _alternateVisitId = value; }
        }
        #endregion

        #region visitIndicator
        public CWE_DataType visitIndicator
        {
            get { return _visitIndicator; }
            set { _visitIndicator = value; }
        }
        #endregion

        #region otherHealthcareProvider
        /// <summary>
        /// Behaves like bedStatus: the string is written verbatim, and "" counts as present while
        /// null counts as missing.
        /// </summary>
        public string otherHealthcareProvider
        {
            get { return _otherHealthcareProvider; }
            set { _otherHealthcareProvider = value; }
        }
        #endregion

        #region serviceEpisodeDescription
        public ST_DataType serviceEpisodeDescription
        {
            get { return _serviceEpisodeDescription; }
            set { _serviceEpisodeDescription = value; }
        }
        #endregion

        #region serviceEpisodeIdentifier
        /// <summary>
        /// This is the last field that SegmentToString writes. If it is null, the output ends at
        /// the last non-null field before it.
        /// </summary>
        public CX_DataType serviceEpisodeIdentifier
        {
            get { return _serviceEpisodeIdentifier; }
            set { _serviceEpisodeIdentifier = value; }
        }
        #endregion
        #endregion

        #region Constructors
        /// <summary>
        /// Leaves every field null, so SegmentToString on a fresh instance gives only the "PV1"
        /// header and its field separator.
        /// </summary>
        public PV1_Segment() { }

        /// <summary>
        /// Uses '|' as the field separator. The encoding characters are, in order, component '^',
        /// repetition '~', escape '\' and subcomponent '&amp;'. SegmentToString depends on this
        /// order: it joins repeats with encodingChars[REPETITION_SEPERATOR], so an array passed to the other
        /// constructor must keep the repetition character at index 1.
        /// </summary>
        public PV1_Segment(string str)
        {
            // Gives SegmentParser the text and the default delimiters. This class does not store
            // the delimiters, so whoever calls SegmentToString must pass them in again.
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// For messages that declare their own delimiters. The field separator and encoding
        /// characters are passed through unchanged to SegmentParser and, from there, to every data
        /// type constructor.
        /// </summary>
        public PV1_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            // encodingChars must be long enough to index with REPETITION_SEPERATOR, because Parser
            // and SegmentToString both read the repetition character from it.
            SegmentParser(str, fieldSeperator, encodingChars);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Maps each split field to a property by position. fields[0] is stored as the set ID, so
        /// the split result must already exclude the segment name. Fields past index 53 are
        /// ignored.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // The repeating fields are collected in lists while the loop runs and are copied into
            // the array properties only at the end. Each one gets one entry per repetition,
            // because a field's text is split on the repetition character here.
            List<XCN_DataType> attendingDoctors = new List<XCN_DataType>();
            List<XCN_DataType> referringDoctors = new List<XCN_DataType>();
            List<XCN_DataType> consultingDoctors = new List<XCN_DataType>();
            List<CWE_DataType> ambulatoryStatuses = new List<CWE_DataType>();
            List<XCN_DataType> admittingDoctors = new List<XCN_DataType>();
            List<FC_DataType> financialClasses = new List<FC_DataType>();
            List<CWE_DataType> contractCodes = new List<CWE_DataType>();
            List<DT_DataType> contractEffectiveDates = new List<DT_DataType>();
            List<NM_DataType> contractAmounts = new List<NM_DataType>();
            // The lists are local, so each call starts empty and repeats from an earlier parse
            // never carry over into the new arrays.
            List<NM_DataType> contractPeriods = new List<NM_DataType>();
            // Produces one string per field. An empty field ("||") still takes a slot, so the
            // index stays aligned with the field position.
            string[] fields = RemoveSegHeadAndSplit(str, fieldSeperator);
            // fields may hold fewer than 54 entries. When the text stops early, the remaining
            // single properties keep their values and the matching lists stay empty.
            for (int i = 0; i < fields.Length; i++)
            {
                // Empty fields are skipped without assigning anything. A non-repeating property
                // that already holds a value from an earlier parse keeps that value, while the
                // array properties are always replaced below, even when the new array is empty.
                if (fields[i] != "")
                {
                    // The index is the field position minus one. For example, i == 18 is the
                    // seventh-from-twentieth field, visit number, and i == 53 is the last one
                    // read.
                    if (i == 0)
                    {
                        // Every data type constructor in this method gets the same encodingChars
                        // and the value false. What false controls is decided inside those types.
                        setIdPv1 = new SI_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 1)
                    {
                        // Only an exactly empty string is skipped. Text such as "^" or a single
                        // space is non-empty, so it is still passed to the constructor.
                        patientClass = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 2)
                    {
                        // Gets the whole field text, components included. Splitting into
                        // components is left to the PL constructor.
                        assignedPatientLocation = new PL_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 3)
                    {
                        admissionType = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 4)
                    {
                        // Gets the whole field text and is not split on the repetition character,
                        // unlike the doctor fields.
                        preadmitNumber = new CX_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 5)
                    {
                        priorPatientLocation = new PL_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 6)
                    {
                        // The field text is split on its '~' repeats, and each repeat goes into
                        // its own XCN value. The same holds for every other list field below.
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            attendingDoctors.Add(new XCN_DataType(rep, encodingChars, false));
                    }
                    else if(i == 7)
                    {
                        // Repeats are added in text order, so referringDoctor[0] is the first one.
                        // With the default characters, "A~B" gives two entries.
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            referringDoctors.Add(new XCN_DataType(rep, encodingChars, false));
                    }
                    else if(i == 8)
                    {
                        // An empty repeat, such as the middle of "A~~B", is still built from an
                        // empty string, because only the whole field is tested for emptiness.
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            consultingDoctors.Add(new XCN_DataType(rep, encodingChars, false));
                    }
                    else if(i == 9)
                    {
                        // Gets a single CWE value. Any repetition characters in the text are
                        // passed along as they are.
                        hospitalService = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 10)
                    {
                        temporaryLocation = new PL_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 11)
                    {
                        preadmitTestIndicator = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 12)
                    {
                        reAdmissionIndicator = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 13)
                    {
                        admitSource = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 14)
                    {
                        // With the default characters, "X~Y~Z" gives three CWE entries in
                        // ambulatoryStatuses.
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            ambulatoryStatuses.Add(new CWE_DataType(rep, encodingChars, false));
                    }
                    else if(i == 15)
                    {
                        vipIndicator = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 16)
                    {
                        // Same repeat split as the other doctor fields, with one XCN per repeat.
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            admittingDoctors.Add(new XCN_DataType(rep, encodingChars, false));
                    }
                    else if(i == 17)
                    {
                        patientType = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 18)
                    {
                        // When the split removes only the header, fields[18] is the text after the
                        // nineteenth field separator, counting the one right after "PV1".
                        visitNumber = new CX_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 19)
                    {
                        // Each repeat becomes one FC value. A field with no repetition character
                        // gives a single-element list.
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            financialClasses.Add(new FC_DataType(rep, encodingChars, false));
                    }
                    else if(i == 20)
                    {
                        chargePriceIndicator = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 21)
                    {
                        courtesyCode = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 22)
                    {
                        creditRating = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 23)
                    {
                        // From here to i == 26, the four contract fields each fill their own list.
                        // A count of 2 in one does not require 2 in the others.
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            contractCodes.Add(new CWE_DataType(rep, encodingChars, false));
                    }
                    else if(i == 24)
                    {
                        // Each repeat becomes a DT value built from that repeat's text.
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            contractEffectiveDates.Add(new DT_DataType(rep, encodingChars, false));
                    }
                    else if(i == 25)
                    {
                        // Each repeat becomes an NM value. No numeric check is made here.
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            contractAmounts.Add(new NM_DataType(rep, encodingChars, false));
                    }
                    else if(i == 26)
                    {
                        // Each repeat becomes an NM value, in the same way as contractAmounts.
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            contractPeriods.Add(new NM_DataType(rep, encodingChars, false));
                    }
                    else if(i == 27)
                    {
                        interestCode = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 28)
                    {
                        transferToBadDebtCode = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 29)
                    {
                        // A single DT value. The text is not split on the repetition character.
                        transferToBadDebtDate = new DT_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 30)
                    {
                        badDebtAgencyCode = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 31)
                    {
                        // A single NM value, built from the whole field text.
                        badDebtTransferAmount = new NM_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 32)
                    {
                        badDebtRecoveryAmount = new NM_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 33)
                    {
                        deleteAccountIndicator = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 34)
                    {
                        deleteAccountDate = new DT_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 35)
                    {
                        dischargeDisposition = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 36)
                    {
                        // A single DLD value, built from the whole field text.
                        dischargedToLocation = new DLD_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 37)
                    {
                        dietType = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 38)
                    {
                        servicingFacility = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 39)
                    {
                        // Stored as the raw field text, without creating a data type object, so it
                        // keeps any escape sequences exactly as received.
                        bedStatus = fields[i];
                    }
                    else if(i == 40)
                    {
                        accountStatus = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 41)
                    {
                        pendingLocation = new PL_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 42)
                    {
                        priorTemporaryLocation = new PL_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 43)
                    {
                        // A DTM value built from the whole field text.
                        admitDateTime = new DTM_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 44)
                    {
                        dischargeDateTime = new DTM_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 45)
                    {
                        currentPatientBalance = new NM_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 46)
                    {
                        totalCharges = new NM_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 47)
                    {
                        totalAdjustments = new NM_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 48)
                    {
                        totalPayments = new NM_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 49)
                    {
                        alternateVisitId = new CX_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 50)
                    {
                        visitIndicator = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 51)
                    {
                        // Stored as raw text in the same way as bedStatus.
                        otherHealthcareProvider = fields[i];
                    }
                    else if(i == 52)
                    {
                        // An ST value built from the whole field text.
                        serviceEpisodeDescription = new ST_DataType(fields[i], encodingChars, false);
                    }
                    else if(i == 53)
                    {
                        // The last matching branch. For any i above 53, every test fails and
                        // nothing is assigned.
                        serviceEpisodeIdentifier = new CX_DataType(fields[i], encodingChars, false);
                    }
                }
            }
            // Runs even when no matching field appeared, so after a parse these properties hold an
            // empty array rather than null. SegmentToString treats an empty array the same as
            // null.
            attendingDoctor = attendingDoctors.ToArray();
            // Each array is replaced even when it held values before. For example, after a parse
            // of "A~B" at fields[7], parsing text whose fields[7] is empty leaves referringDoctor
            // empty.
            referringDoctor = referringDoctors.ToArray();
            consultingDoctor = consultingDoctors.ToArray();
            ambulatoryStatus = ambulatoryStatuses.ToArray();
            admittingDoctor = admittingDoctors.ToArray();
            financialClass = financialClasses.ToArray();
            contractCode = contractCodes.ToArray();
            contractEffectiveDate = contractEffectiveDates.ToArray();
            contractAmount = contractAmounts.ToArray();
            contractPeriod = contractPeriods.ToArray();
        }

        /// <summary>
        /// Builds the segment text in field order. A missing field does not write its separator at
        /// once. The separator is held in the pending "field" buffer and written only when a later
        /// field has a value, so missing trailing fields add no separators. Example: set ID "1",
        /// patient class null, location "W" gives "PV1|1||W", with nothing after W.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // segment holds the finished output. field is a scratch buffer that also keeps the
            // separators of missing fields until a present field flushes them.
            StringBuilder segment = new StringBuilder();
            // field is replaced by a new StringBuilder after every flush, so it is never cleared
            // in place.
            StringBuilder field = new StringBuilder();
            // Copied into a local so every branch below appends the same character.
            char separator = fieldSeperator;
            // The separator that follows "PV1" is written here, so the set ID branch adds no
            // leading separator of its own.
            segment.Append("PV1" + separator);
            // When a field has a value, any separators still pending in "field" are flushed ahead
            // of it, and "field" is then reset to start collecting for the next field.
            if (setIdPv1 != null)
            {
                // ToString gets the encodingChars passed to this method, so the output uses the
                // caller's delimiters, which may differ from those used when parsing.
                field.Append(setIdPv1.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                // Nothing is held for a missing set ID. The separator after "PV1" already marks
                // it, and the next field adds its own leading separator.
            }
            // Unlike most branches, the null case here flushes its separator at once instead of
            // leaving it pending.
            if (patientClass != null)
            {
                // Its own separator goes in front of the value, and segment ends right after the
                // value, with no trailing separator.
                field.Append(separator);
                field.Append(patientClass.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                // With every property null, the result is therefore "PV1||": the header separator,
                // plus this one, and nothing more.
                field.Append(separator);
                segment.Append(field);
                field = new StringBuilder();
            }
            // From here on each branch follows the same pattern: add its own separator to field,
            // then either flush field with the value or leave it held back.
            if (assignedPatientLocation != null)
            {
                field.Append(separator);
                field.Append(assignedPatientLocation.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                // Only held back. For example, if location is null and admissionType is "E", field
                // holds "|" and then "||E" is flushed, giving "PV1|1|||E" after a set ID of 1 and
                // a null patient class.
                field.Append(separator);
            }
            if (admissionType != null)
            {
                field.Append(separator);
                field.Append(admissionType.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                // The held-back run grows by one for each missing field in a row. Three missing
                // fields leave "|||" waiting for the next value.
                field.Append(separator);
            }
            if (preadmitNumber != null)
            {
                field.Append(separator);
                field.Append(preadmitNumber.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                // Held back like the other missing single fields.
                field.Append(separator);
            }
            if (priorPatientLocation != null)
            {
                field.Append(separator);
                field.Append(priorPatientLocation.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                // Held back like the other missing single fields.
                field.Append(separator);
            }
            // The list fields are written only when they are non-null and non-empty. Otherwise
            // they add a pending separator, exactly like a null single value.
            if (attendingDoctor != null && attendingDoctor.Count() != 0)
            {
                // The pending separators plus this field's own separator are flushed first, and
                // "field" is then reset. This lets the loop below use an empty buffer to detect
                // the first repeat.
                field.Append(separator);
                // Writes the held-back separators together with this field's own separator. The
                // loop below then starts on an empty buffer.
                segment.Append(field);
                field = new StringBuilder();
                // Every element is dereferenced for ToString, so the array must not contain null
                // entries.
                foreach (XCN_DataType doctor in attendingDoctor)
                {
                    // A repetition character goes before every item except the first. For example,
                    // two doctors A and B are written as "A~B" with the default encoding
                    // characters.
                    if (field.Length != 0) field.Append(encodingChars[REPETITION_SEPERATOR]);
                    // If the first element's text is empty, field.Length stays 0 and the second
                    // element gets no repetition character in front of it. For example, ["", "B"]
                    // writes just "B".
                    field.Append(doctor.ToString(encodingChars, false));
                }
                // Flushes the joined repeats. field is then reset, so the next branch starts with
                // nothing held back.
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                // An empty array also lands here, so [] and null give the same output.
                field.Append(separator);
            }
            if (referringDoctor != null && referringDoctor.Count() != 0)
            {
                field.Append(separator);
                segment.Append(field);
                field = new StringBuilder();
                // Same flush-then-join steps as attendingDoctor, with referringDoctor's elements.
                foreach (XCN_DataType doctor in referringDoctor)
                {
                    if (field.Length != 0) field.Append(encodingChars[REPETITION_SEPERATOR]);
                    field.Append(doctor.ToString(encodingChars, false));
                }
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (consultingDoctor != null && consultingDoctor.Count() != 0)
            {
                field.Append(separator);
                segment.Append(field);
                field = new StringBuilder();
                // Same flush-then-join steps, for consultingDoctor.
                foreach (XCN_DataType doctor in consultingDoctor)
                {
                    if (field.Length != 0) field.Append(encodingChars[REPETITION_SEPERATOR]);
                    field.Append(doctor.ToString(encodingChars, false));
                }
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (hospitalService != null)
            {
                field.Append(separator);
                field.Append(hospitalService.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                // Held back like the other missing single fields.
                field.Append(separator);
            }
            if (temporaryLocation != null)
            {
                field.Append(separator);
                field.Append(temporaryLocation.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                // Held back like the other missing single fields.
                field.Append(separator);
            }
            if (preadmitTestIndicator != null)
            {
                field.Append(separator);
                field.Append(preadmitTestIndicator.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (reAdmissionIndicator != null)
            {
                field.Append(separator);
                field.Append(reAdmissionIndicator.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (admitSource != null)
            {
                field.Append(separator);
                field.Append(admitSource.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (ambulatoryStatus != null && ambulatoryStatus.Count() != 0)
            {
                field.Append(separator);
                segment.Append(field);
                field = new StringBuilder();
                // Same join as the doctor arrays. With the default characters, three codes come
                // out as "X~Y~Z".
                foreach (CWE_DataType code in ambulatoryStatus)
                {
                    if (field.Length != 0) field.Append(encodingChars[REPETITION_SEPERATOR]);
                    field.Append(code.ToString(encodingChars, false));
                }
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (vipIndicator != null)
            {
                field.Append(separator);
                field.Append(vipIndicator.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                // Held back like the other missing single fields.
                field.Append(separator);
            }
            if (admittingDoctor != null && admittingDoctor.Count() != 0)
            {
                field.Append(separator);
                segment.Append(field);
                field = new StringBuilder();
                // Same flush-then-join steps, for admittingDoctor.
                foreach (XCN_DataType doctor in admittingDoctor)
                {
                    if (field.Length != 0) field.Append(encodingChars[REPETITION_SEPERATOR]);
                    field.Append(doctor.ToString(encodingChars, false));
                }
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (patientType != null)
            {
                field.Append(separator);
                field.Append(patientType.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (visitNumber != null)
            {
                // With a set ID of 1 and every field in between null, the segment becomes "PV1|1"
                // followed by eighteen separators and then the visit number text.
                field.Append(separator);
                field.Append(visitNumber.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (financialClass != null && financialClass.Count() != 0)
            {
                field.Append(separator);
                segment.Append(field);
                field = new StringBuilder();
                // Each FC element is written through its own ToString and joined with the
                // repetition character.
                foreach (FC_DataType financial in financialClass)
                {
                    if (field.Length != 0) field.Append(encodingChars[REPETITION_SEPERATOR]);
                    field.Append(financial.ToString(encodingChars, false));
                }
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (chargePriceIndicator != null)
            {
                field.Append(separator);
                field.Append(chargePriceIndicator.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (courtesyCode != null)
            {
                field.Append(separator);
                field.Append(courtesyCode.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (creditRating != null)
            {
                field.Append(separator);
                field.Append(creditRating.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (contractCode != null && contractCode.Count() != 0)
            {
                // The contract arrays fill their own slots with no pairing. Two codes C1, C2 and
                // one amount A1, with no dates, produce "C1~C2||A1".
                field.Append(separator);
                segment.Append(field);
                field = new StringBuilder();
                foreach (CWE_DataType code in contractCode)
                {
                    if (field.Length != 0) field.Append(encodingChars[REPETITION_SEPERATOR]);
                    field.Append(code.ToString(encodingChars, false));
                }
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (contractEffectiveDate != null && contractEffectiveDate.Count() != 0)
            {
                field.Append(separator);
                segment.Append(field);
                field = new StringBuilder();
                // The dates are joined in array order, with the same empty-first-element behaviour
                // as attendingDoctor.
                foreach (DT_DataType date in contractEffectiveDate)
                {
                    if (field.Length != 0) field.Append(encodingChars[REPETITION_SEPERATOR]);
                    field.Append(date.ToString(encodingChars, false));
                }
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (contractAmount != null && contractAmount.Count() != 0)
            {
                field.Append(separator);
                segment.Append(field);
                field = new StringBuilder();
                // The amounts are joined in array order.
                foreach (NM_DataType amount in contractAmount)
                {
                    if (field.Length != 0) field.Append(encodingChars[REPETITION_SEPERATOR]);
                    field.Append(amount.ToString(encodingChars, false));
                }
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (contractPeriod != null && contractPeriod.Count() != 0)
            {
                field.Append(separator);
                segment.Append(field);
                field = new StringBuilder();
                // The periods are joined in array order.
                foreach (NM_DataType amount in contractPeriod)
                {
                    if (field.Length != 0) field.Append(encodingChars[REPETITION_SEPERATOR]);
                    field.Append(amount.ToString(encodingChars, false));
                }
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (interestCode != null)
            {
                field.Append(separator);
                field.Append(interestCode.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (transferToBadDebtCode != null)
            {
                field.Append(separator);
                field.Append(transferToBadDebtCode.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (transferToBadDebtDate != null)
            {
                field.Append(separator);
                // A single DT, written without any repetition handling.
                field.Append(transferToBadDebtDate.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (badDebtAgencyCode != null)
            {
                field.Append(separator);
                field.Append(badDebtAgencyCode.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (badDebtTransferAmount != null)
            {
                field.Append(separator);
                field.Append(badDebtTransferAmount.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (badDebtRecoveryAmount != null)
            {
                field.Append(separator);
                field.Append(badDebtRecoveryAmount.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (deleteAccountIndicator != null)
            {
                field.Append(separator);
                field.Append(deleteAccountIndicator.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (deleteAccountDate != null)
            {
                field.Append(separator);
                field.Append(deleteAccountDate.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (dischargeDisposition != null)
            {
                field.Append(separator);
                field.Append(dischargeDisposition.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (dischargedToLocation != null)
            {
                field.Append(separator);
                // The single DLD value, written through its ToString with the caller's
                // encodingChars.
                field.Append(dischargedToLocation.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (dietType != null)
            {
                field.Append(separator);
                field.Append(dietType.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (servicingFacility != null)
            {
                field.Append(separator);
                field.Append(servicingFacility.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            // This value is written as stored, without passing through encodingChars, so any
            // delimiters it contains appear in the output unchanged. The same applies to
            // otherHealthcareProvider.
            if (bedStatus != null)
            {
                field.Append(separator);
                // Written verbatim. Because "" is not null, an empty bedStatus still flushes the
                // held-back separators before it.
                field.Append(bedStatus);
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (accountStatus != null)
            {
                field.Append(separator);
                field.Append(accountStatus.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (pendingLocation != null)
            {
                field.Append(separator);
                field.Append(pendingLocation.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (priorTemporaryLocation != null)
            {
                field.Append(separator);
                field.Append(priorTemporaryLocation.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (admitDateTime != null)
            {
                field.Append(separator);
                // The DTM text comes from its ToString with the caller's encodingChars.
                field.Append(admitDateTime.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (dischargeDateTime != null)
            {
                field.Append(separator);
                field.Append(dischargeDateTime.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (currentPatientBalance != null)
            {
                field.Append(separator);
                // The four amounts from here to totalPayments are written as separate single NM
                // fields.
                field.Append(currentPatientBalance.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (totalCharges != null)
            {
                field.Append(separator);
                field.Append(totalCharges.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (totalAdjustments != null)
            {
                field.Append(separator);
                field.Append(totalAdjustments.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (totalPayments != null)
            {
                field.Append(separator);
                field.Append(totalPayments.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (alternateVisitId != null)
            {
                field.Append(separator);
                field.Append(alternateVisitId.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (visitIndicator != null)
            {
                field.Append(separator);
                field.Append(visitIndicator.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (otherHealthcareProvider != null)
            {
                field.Append(separator);
                // Written verbatim, like bedStatus. An empty string still counts as present.
                field.Append(otherHealthcareProvider);
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (serviceEpisodeDescription != null)
            {
                field.Append(separator);
                field.Append(serviceEpisodeDescription.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                field.Append(separator);
            }
            if (serviceEpisodeIdentifier != null)
            {
                field.Append(separator);
                // The last value written. Its separator and any held-back ones are flushed only
                // when this is non-null.
                field.Append(serviceEpisodeIdentifier.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                // This separator goes only into field, which is then thrown away. A segment whose
                // last set field is visitNumber ends right after the visit number text.
                field.Append(separator);
            }
            // Any separators still pending in "field" at this point belong to trailing empty
            // fields and are deliberately left out of the result.
            return segment.ToString();
        }
        #endregion
    }
}
