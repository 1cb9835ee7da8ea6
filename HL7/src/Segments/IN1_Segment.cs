/*
 * Holds one IN1 insurance segment of an HL7 message as typed properties and converts it between
 * delimited text and those properties. The two string constructors pass the text and delimiters to
 * the base class's SegmentParser. Parser, an override, takes the field strings from
 * RemoveSegHeadAndSplit and maps each one to a property by its position alone. Non-repeating
 * fields become one data-type object; repeating fields are split on the repetition separator,
 * gathered in lists and stored as arrays once the loop ends. SegmentToString writes "IN1" and then
 * every field back in the same positional order, so adding, removing or moving a field means
 * changing both index chains together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    /// <summary>
    /// Each property wraps a private backing field with no checks of its own. A null property means
    /// the field is absent, and SegmentToString then writes at most its separator. Fourteen fields
    /// are arrays of repetitions. Three fields are plain strings kept verbatim: policyLimitAmount,
    /// roomRateSemiPrivate and roomRatePrivate. Every other field holds a single data-type object.
    /// </summary>
    public class IN1_Segment : Segment
    {
        //field instance specification
        #region instance specification

        private SI_DataType fSetIdIn1;

        /// <summary>
        /// setIdIn1 : Patient.PatientAccount[].Insurance[].Sequence ID
        /// CR/C6/RP/2.10
        /// </summary>
        public SI_DataType setIdIn1
        {
            // Parser fills this from index 0 of the split fields. SegmentToString writes it
            // directly after "IN1" and the field separator, so it has no separator of its own.
            get { return fSetIdIn1; }
            set { fSetIdIn1 = value; }
        }

        /// <summary>
        /// Index 1 in Parser. SegmentToString always writes the separator for this field, whether
        /// or not it holds a value.
        /// </summary>
        private CWE_DataType fHealthPlanId;

        /// <summary>
        /// healthPlanId : Health Plan ID
        /// </summary>
        public CWE_DataType healthPlanId
        {
            get { return fHealthPlanId; }
            set { fHealthPlanId = value; }
        }

        /// <summary>
        /// Index 2. Parser splits the field text on the repetition separator and always assigns an
        /// array here, zero-length when the field was empty. SegmentToString joins the elements
        /// back with the same separator.
        /// </summary>
        private CX_DataType[] fInsuranceCompanyId;

        /// <summary>
        /// insuranceCompanyId : Insurance Company ID
        /// </summary>
        public CX_DataType[] insuranceCompanyId
        {
            // The getter returns the stored array itself, not a copy. Replacing one of its
            // elements therefore changes what SegmentToString writes without any call to the
            // setter.
            get { return fInsuranceCompanyId; }
            set { fInsuranceCompanyId = value; }
        }

        /// <summary>
        /// Index 3, repeating like insuranceCompanyId. It is the first field whose separator
        /// SegmentToString holds back when the array is null or empty, instead of writing it at
        /// once.
        /// </summary>
        private XON_DataType[] fInsuranceCompanyName;

        /// <summary>
        /// insuranceCompanyName : Insurance Company Name
        /// </summary>
        public XON_DataType[] insuranceCompanyName
        {
            get { return fInsuranceCompanyName; }
            set { fInsuranceCompanyName = value; }
        }

        /// <summary>
        /// Index 4, split on the repetition separator into one XAD_DataType per piece.
        /// </summary>
        private XAD_DataType[] fInsuranceCompanyAddress;

        /// <summary>
        /// insuranceCompanyAddress : Insurance Company Address
        /// </summary>
        public XAD_DataType[] insuranceCompanyAddress
        {
            get { return fInsuranceCompanyAddress; }
            set { fInsuranceCompanyAddress = value; }
        }

        /// <summary>
        /// Index 5, one XPN_DataType per repetition.
        /// </summary>
        private XPN_DataType[] fInsuranceCoContactPerson;

        /// <summary>
        /// insuranceCoContactPerson : Insurance Co Contact Person
        /// </summary>
        public XPN_DataType[] insuranceCoContactPerson
        {
            get { return fInsuranceCoContactPerson; }
            set { fInsuranceCoContactPerson = value; }
        }

        /// <summary>
        /// Index 6, one XTN_DataType per repetition.
        /// </summary>
        private XTN_DataType[] fInsuranceCoPhoneNumber;

        /// <summary>
        /// insuranceCoPhoneNumber : Insurance Co Phone Number
        /// </summary>
        public XTN_DataType[] insuranceCoPhoneNumber
        {
            get { return fInsuranceCoPhoneNumber; }
            set { fInsuranceCoPhoneNumber = value; }
        }

        /// <summary>
        /// Index 7. Parser hands the whole field text to a single ST_DataType and does not split it
        /// on the repetition separator first.
        /// </summary>
        private ST_DataType fGroupNumber;

        /// <summary>
        /// groupNumber : Group Number
        /// CR/C14/RP/2.29
        /// </summary>
        public ST_DataType groupNumber
        {
            get { return fGroupNumber; }
            set { fGroupNumber = value; }
        }

        /// <summary>
        /// Index 8, one XON_DataType per repetition, the same element type as insuranceCompanyName
        /// at index 3.
        /// </summary>
        private XON_DataType[] fGroupName;

        /// <summary>
        /// groupName : Group Name
        /// </summary>
        public XON_DataType[] groupName
        {
            get { return fGroupName; }
            set { fGroupName = value; }
        }

        /// <summary>
        /// Index 9, one CX_DataType per repetition.
        /// </summary>
        private CX_DataType[] fInsuredSGroupEmpId;

        /// <summary>
        /// insuredSGroupEmpId : Insured's Group Emp ID
        /// </summary>
        public CX_DataType[] insuredSGroupEmpId
        {
            get { return fInsuredSGroupEmpId; }
            set { fInsuredSGroupEmpId = value; }
        }

        /// <summary>
        /// Index 10, one XON_DataType per repetition.
        /// </summary>
        private XON_DataType[] fInsuredSGroupEmpName;

        /// <summary>
        /// insuredSGroupEmpName : Insured's Group Emp Name
        /// </summary>
        public XON_DataType[] insuredSGroupEmpName
        {
            get { return fInsuredSGroupEmpName; }
            set { fInsuredSGroupEmpName = value; }
        }

        /// <summary>
        /// Index 11, a single DT_DataType built from the whole field text.
        /// </summary>
        private DT_DataType fPlanEffectiveDate;

        /// <summary>
        /// planEffectiveDate : Plan Effective Date
        /// CO/R/RP/2.40
        /// </summary>
        public DT_DataType planEffectiveDate
        {
            get { return fPlanEffectiveDate; }
            set { fPlanEffectiveDate = value; }
        }

        /// <summary>
        /// Index 12, handled the same way as planEffectiveDate.
        /// </summary>
        private DT_DataType fPlanExpirationDate;

        /// <summary>
        /// planExpirationDate : Plan Expiration Date
        /// CO/R/RP/2.41
        /// </summary>
        public DT_DataType planExpirationDate
        {
            get { return fPlanExpirationDate; }
            set { fPlanExpirationDate = value; }
        }

        /// <summary>
        /// Index 13, parsed whole into one AUI_DataType.
        /// </summary>
        private AUI_DataType fAuthorizationInformation;

        /// <summary>
        /// authorizationInformation : Authorization Information
        /// CO/O/NH/2.42
        /// </summary>
        public AUI_DataType authorizationInformation
        {
            get { return fAuthorizationInformation; }
            set { fAuthorizationInformation = value; }
        }

        /// <summary>
        /// Index 14, parsed whole into one CWE_DataType.
        /// </summary>
        private CWE_DataType fPlanType;

        /// <summary>
        /// planType : Plan Type
        /// CO/R/IS/2.43
        /// </summary>
        public CWE_DataType planType
        {
            get { return fPlanType; }
            set { fPlanType = value; }
        }

        /// <summary>
        /// Index 15, one XPN_DataType per repetition.
        /// </summary>
        private XPN_DataType[] fNameOfInsured;

        /// <summary>
        /// nameOfInsured : Name of Insured
        /// </summary>
        public XPN_DataType[] nameOfInsured
        {
            get { return fNameOfInsured; }
            set { fNameOfInsured = value; }
        }

        /// <summary>
        /// Index 16, one CWE_DataType.
        /// </summary>
        private CWE_DataType fInsuredSRelationshipToPatient;

        /// <summary>
        /// insuredSRelationshipToPatient : Insured's Relationship to Patient
        /// R/R/IS/2.45
        /// </summary>
        public CWE_DataType insuredSRelationshipToPatient
        {
            get { return fInsuredSRelationshipToPatient; }
            set { fInsuredSRelationshipToPatient = value; }
        }

        /// <summary>
        /// Index 17. It is parsed into DTM_DataType, whereas the date fields at indexes 11, 12, 23,
        /// 25 and 50 use DT_DataType.
        /// </summary>
        private DTM_DataType fInsuredSDateOfBirth;

        /// <summary>
        /// insuredSDateOfBirth : Insured's Date of Birth
        /// R/O/TS/2.46
        /// </summary>
        public DTM_DataType insuredSDateOfBirth
        {
            get { return fInsuredSDateOfBirth; }
            set { fInsuredSDateOfBirth = value; }
        }

        /// <summary>
        /// Index 18, one XAD_DataType per repetition.
        /// </summary>
        private XAD_DataType[] fInsuredSAddress;

        /// <summary>
        /// insuredSAddress : Insured's Address
        /// </summary>
        public XAD_DataType[] insuredSAddress
        {
            get { return fInsuredSAddress; }
            set { fInsuredSAddress = value; }
        }

        /// <summary>
        /// Index 19. Indexes 19 and 20 both hold a single CWE_DataType and are parsed and written
        /// independently of each other.
        /// </summary>
        private CWE_DataType fAssignmentOfBenefits;

        /// <summary>
        /// assignmentOfBenefits : Assignment of Benefits
        /// RE/O/IS/2.48
        /// </summary>
        public CWE_DataType assignmentOfBenefits
        {
            get { return fAssignmentOfBenefits; }
            set { fAssignmentOfBenefits = value; }
        }

        private CWE_DataType fCoordinationOfBenefits;

        /// <summary>
        /// coordinationOfBenefits : Coordination of Benefits
        /// RE/O/IS/2.49
        /// </summary>
        public CWE_DataType coordinationOfBenefits
        {
            get { return fCoordinationOfBenefits; }
            set { fCoordinationOfBenefits = value; }
        }

        /// <summary>
        /// Index 21, one ST_DataType built from the whole field text.
        /// </summary>
        private ST_DataType fCoordOfBenPriority;

        /// <summary>
        /// coordOfBenPriority : Coordination of Benefits Priority
        /// RE/O/ST/2.50
        /// </summary>
        public ST_DataType coordOfBenPriority
        {
            get { return fCoordOfBenPriority; }
            set { fCoordOfBenPriority = value; }
        }

        /// <summary>
        /// Index 22. The ID_DataType flags at indexes 22 and 24 each come just before a DT_DataType
        /// date at 23 and 25. Each member of these pairs is parsed and written on its own, so a
        /// flag can be set without its date and the other way round.
        /// </summary>
        private ID_DataType fNoticeOfAdmissionFlag;

        /// <summary>
        /// noticeOfAdmissionFlag : Notice of Admission Flag
        /// RE/O/ID/2.51
        /// </summary>
        public ID_DataType noticeOfAdmissionFlag
        {
            get { return fNoticeOfAdmissionFlag; }
            set { fNoticeOfAdmissionFlag = value; }
        }

        /// <summary>
        /// Index 23, a DT_DataType.
        /// </summary>
        private DT_DataType fNoticeOfAdmissionDate;

        /// <summary>
        /// noticeOfAdmissionDate : Notice of Admission Date
        /// CE/O/DT/2.52
        /// </summary>
        public DT_DataType noticeOfAdmissionDate
        {
            get { return fNoticeOfAdmissionDate; }
            set { fNoticeOfAdmissionDate = value; }
        }

        private ID_DataType fReportOfEligibilityFlag;

        /// <summary>
        /// reportOfEligibilityFlag : Report of Eligibility Flag
        /// RE/O/ID/2.53
        /// </summary>
        public ID_DataType reportOfEligibilityFlag
        {
            get { return fReportOfEligibilityFlag; }
            set { fReportOfEligibilityFlag = value; }
        }

        /// <summary>
        /// Index 25, a DT_DataType.
        /// </summary>
        private DT_DataType fReportOfEligibilityDate;

        /// <summary>
        /// reportOfEligibilityDate : Report of Eligibility Date
        /// CE/O/DT/2.54
        /// </summary>
        public DT_DataType reportOfEligibilityDate
        {
            get { return fReportOfEligibilityDate; }
            set { fReportOfEligibilityDate = value; }
        }

        /// <summary>
        /// Index 26, one CWE_DataType.
        /// </summary>
        private CWE_DataType fReleaseInformationCode;

        /// <summary>
        /// releaseInformationCode : Release Information Code
        /// RE/O/IS/2.55
        /// </summary>
        public CWE_DataType releaseInformationCode
        {
            get { return fReleaseInformationCode; }
            set { fReleaseInformationCode = value; }
        }

        /// <summary>
        /// Index 27, one ST_DataType.
        /// </summary>
        private ST_DataType fPreAdmitCertPac;

        /// <summary>
        /// preAdmitCertPac : Pre-Admit Cert (PAC)
        /// RE/O/ST/2.56
        /// </summary>
        public ST_DataType preAdmitCertPac
        {
            get { return fPreAdmitCertPac; }
            set { fPreAdmitCertPac = value; }
        }

        /// <summary>
        /// Index 28, the second DTM_DataType field after insuredSDateOfBirth.
        /// </summary>
        private DTM_DataType fVerificationDateTime;

        /// <summary>
        /// verificationDateTime : Verification Date/Time
        /// RE/O/DTM/2.57
        /// </summary>
        public DTM_DataType verificationDateTime
        {
            get { return fVerificationDateTime; }
            set { fVerificationDateTime = value; }
        }

        /// <summary>
        /// Index 29, one XCN_DataType per repetition.
        /// </summary>
        private XCN_DataType[] fVerificationBy;

        /// <summary>
        /// verificationBy : Verification By
        /// CR/C17/RE/2.58
        /// </summary>
        public XCN_DataType[] verificationBy
        {
            get { return fVerificationBy; }
            set { fVerificationBy = value; }
        }

        /// <summary>
        /// Index 30, one CWE_DataType.
        /// </summary>
        private CWE_DataType fTypeOfAgreementCode;

        /// <summary>
        /// typeOfAgreementCode : Type of Agreement Code
        /// R/R/IS/2.59
        /// </summary>
        public CWE_DataType typeOfAgreementCode
        {
            get { return fTypeOfAgreementCode; }
            set { fTypeOfAgreementCode = value; }
        }

        private CWE_DataType fBillingStatus;

        /// <summary>
        /// billingStatus : Billing Status
        /// CO/O/IS/2.60
        /// </summary>
        public CWE_DataType billingStatus
        {
            get { return fBillingStatus; }
            set { fBillingStatus = value; }
        }

        /// <summary>
        /// Index 32, an NM_DataType. delayBeforeLRDay at index 33 and policyLimitDays at index 38
        /// use the same type.
        /// </summary>
        private NM_DataType fLifetimeReserveDays;

        /// <summary>
        /// lifetimeReserveDays : Lifetime Reserve Days
        /// CO/O/NM/2.61
        /// </summary>
        public NM_DataType lifetimeReserveDays
        {
            get { return fLifetimeReserveDays; }
            set { fLifetimeReserveDays = value; }
        }

        private NM_DataType fDelayBeforeLRDay;

        /// <summary>
        /// delayBeforeLRDay : Delay Before L.R. Day
        /// CO/O/NM/2.62
        /// </summary>
        public NM_DataType delayBeforeLRDay
        {
            get { return fDelayBeforeLRDay; }
            set { fDelayBeforeLRDay = value; }
        }

        /// <summary>
        /// Index 34, one CWE_DataType.
        /// </summary>
        private CWE_DataType fCompanyPlanCode;

        /// <summary>
        /// companyPlanCode : Company Plan Code
        /// X/O/IS/2.63
        /// </summary>
        public CWE_DataType companyPlanCode
        {
            get { return fCompanyPlanCode; }
            set { fCompanyPlanCode = value; }
        }

        /// <summary>
        /// Index 35, one ST_DataType.
        /// </summary>
        private ST_DataType fPolicyNumber;

        /// <summary>
        /// policyNumber : Policy Number
        /// CR/C19/RE/2.64
        /// </summary>
        public ST_DataType policyNumber
        {
            get { return fPolicyNumber; }
            set { fPolicyNumber = value; }
        }

        /// <summary>
        /// Index 36, one CP_DataType built from the whole field text.
        /// </summary>
        private CP_DataType fPolicyDeductible;

        /// <summary>
        /// policyDeductible : Policy Deductible
        /// RE/O/CP/2.65
        /// </summary>
        public CP_DataType policyDeductible
        {
            get { return fPolicyDeductible; }
            set { fPolicyDeductible = value; }
        }

        /// <summary>
        /// Index 37, kept as a plain string. Parser stores the field text exactly as it arrives,
        /// and SegmentToString appends it unchanged without using encodingChars.
        /// </summary>
        private string  fPolicyLimitAmount;

        /// <summary>
        /// policyLimitAmount : Policy Limit - Amount
        /// RE/O/无/2.66
        /// </summary>
        public string  policyLimitAmount
        {
            get { return fPolicyLimitAmount; }
            set { fPolicyLimitAmount = value; }
        }

        /// <summary>
        /// Index 38, an NM_DataType that sits between the two verbatim strings at 37 and 39.
        /// </summary>
        private NM_DataType fPolicyLimitDays;

        /// <summary>
        /// policyLimitDays : Policy Limit - Days
        /// RE/O/NM/2.67
        /// </summary>
        public NM_DataType policyLimitDays
        {
            get { return fPolicyLimitDays; }
            set { fPolicyLimitDays = value; }
        }

        /// <summary>
        /// Index 39, a verbatim string stored and written the same way as policyLimitAmount.
        /// </summary>
        private string  fRoomRateSemiPrivate;

        /// <summary>
        /// roomRateSemiPrivate : Room Rate - Semi-Private
        /// RE/O/无/2.68
        /// </summary>
        public string  roomRateSemiPrivate
        {
            get { return fRoomRateSemiPrivate; }
            set { fRoomRateSemiPrivate = value; }
        }

        /// <summary>
        /// Index 40, also a verbatim string.
        /// </summary>
        private string  fRoomRatePrivate;

        /// <summary>
        /// roomRatePrivate : Room Rate - Private
        /// RE/O/无/2.69
        /// </summary>
        public string  roomRatePrivate
        {
            get { return fRoomRatePrivate; }
            set { fRoomRatePrivate = value; }
        }

        /// <summary>
        /// Index 41, one CWE_DataType.
        /// </summary>
        private CWE_DataType fInsuredSEmploymentStatus;

        /// <summary>
        /// insuredSEmploymentStatus : Insured's Employment Status
        /// RE/O/CWE(IS)/2.70
        /// </summary>
        public CWE_DataType insuredSEmploymentStatus
        {
            get { return fInsuredSEmploymentStatus; }
            set { fInsuredSEmploymentStatus = value; }
        }

        /// <summary>
        /// Index 42, one CWE_DataType.
        /// </summary>
        private CWE_DataType fInsuredSAdministrativeSex;

        /// <summary>
        /// insuredSAdministrativeSex : Insured's Administrative Sex
        /// RE/O/CWE(IS)/2.71
        /// </summary>
        public CWE_DataType insuredSAdministrativeSex
        {
            get { return fInsuredSAdministrativeSex; }
            set { fInsuredSAdministrativeSex = value; }
        }

        /// <summary>
        /// Index 43, one XAD_DataType per repetition.
        /// </summary>
        private XAD_DataType[] fInsuredSEmployerSAddress;

        /// <summary>
        /// insuredSEmployerSAddress : Insured's Employer's Address
        /// </summary>
        public XAD_DataType[] insuredSEmployerSAddress
        {
            get { return fInsuredSEmployerSAddress; }
            set { fInsuredSEmployerSAddress = value; }
        }

        /// <summary>
        /// Index 44, one ST_DataType.
        /// </summary>
        private ST_DataType fVerificationStatus;

        /// <summary>
        /// verificationStatus : Verification Status
        /// X/O/ST/2.73
        /// </summary>
        public ST_DataType verificationStatus
        {
            get { return fVerificationStatus; }
            set { fVerificationStatus = value; }
        }

        /// <summary>
        /// Index 45. Indexes 45, 46 and 47 each hold a single CWE_DataType.
        /// </summary>
        private CWE_DataType fPriorInsurancePlanId;

        /// <summary>
        /// priorInsurancePlanId : Prior Insurance Plan ID
        /// X/O/IS/2.74
        /// </summary>
        public CWE_DataType priorInsurancePlanId
        {
            get { return fPriorInsurancePlanId; }
            set { fPriorInsurancePlanId = value; }
        }

        private CWE_DataType fCoverageType;

        /// <summary>
        /// coverageType : Coverage Type
        /// X/O/IS/2.75
        /// </summary>
        public CWE_DataType coverageType
        {
            get { return fCoverageType; }
            set { fCoverageType = value; }
        }

        private CWE_DataType fHandicap;

        /// <summary>
        /// handicap : Handicap
        /// X/O/IS/2.76
        /// </summary>
        public CWE_DataType handicap
        {
            get { return fHandicap; }
            set { fHandicap = value; }
        }

        /// <summary>
        /// Index 48. Parser and SegmentToString both place it between handicap at 47 and
        /// signatureCode at 49. If it moves in only one of them, every later field is read or
        /// written one position off.
        /// </summary>
        private CX_DataType[] fInsuredSIdNumber;

        /// <summary>
        /// insuredSIdNumber : Insured's ID Number
        /// </summary>
        public CX_DataType[] insuredSIdNumber
        {
            get { return fInsuredSIdNumber; }
            set { fInsuredSIdNumber = value; }
        }

        /// <summary>
        /// Index 49, one CWE_DataType.
        /// </summary>
        private CWE_DataType fSignatureCode;

        /// <summary>
        /// signatureCode : Signature Code
        /// R/R/IS/2.77
        /// </summary>
        public CWE_DataType signatureCode
        {
            get { return fSignatureCode; }
            set { fSignatureCode = value; }
        }

        /// <summary>
        /// Index 50, a DT_DataType.
        /// </summary>
        private DT_DataType fSignatureCodeDate;

        /// <summary>
        /// signatureCodeDate : Signature Code Date
        /// X/X/DT/2.78
        /// </summary>
        public DT_DataType signatureCodeDate
        {
            get { return fSignatureCodeDate; }
            set { fSignatureCodeDate = value; }
        }

        /// <summary>
        /// Index 51, one ST_DataType.
        /// </summary>
        private ST_DataType fInsuredSBirthPlace;

        /// <summary>
        /// insuredSBirthPlace : Insured's Birth Place
        /// RE/X/ST/2.79
        /// </summary>
        public ST_DataType insuredSBirthPlace
        {
            get { return fInsuredSBirthPlace; }
            set { fInsuredSBirthPlace = value; }
        }

        /// <summary>
        /// Index 52, one CWE_DataType.
        /// </summary>
        private CWE_DataType fVipIndicator;

        /// <summary>
        /// vipIndicator : VIP Indicator
        /// RE/X/IS/2.80
        /// </summary>
        public CWE_DataType vipIndicator
        {
            get { return fVipIndicator; }
            set { fVipIndicator = value; }
        }

        /// <summary>
        /// Index 53, the last position Parser reads. Any field strings beyond it match no branch
        /// and are dropped.
        /// </summary>
        private CX_DataType[] fExternalHealthPlanIdentifiers;

        /// <summary>
        /// externalHealthPlanIdentifiers : External Health Plan Identifiers
        /// RE/X/CX/2.81
        /// </summary>
        public CX_DataType[] externalHealthPlanIdentifiers
        {
            get { return fExternalHealthPlanIdentifiers; }
            set { fExternalHealthPlanIdentifiers = value; }
        }

        #endregion
        
        ///<summary>
        ///default class constructor
        ///</summary>
        public IN1_Segment()
        {
        }

        ///<summary>
        ///This constructor parses an input string and initializes the object's fields.
        ///str -> input string in HL7 pipe-delimited format
        ///</summary>
        public IN1_Segment(string str)
        {
            // Uses '|' between fields and the encoding array '^', '~', '\\', '&'. Both Parser and
            // SegmentToString take the repetition character from this array by index.
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });

        }

        ///<summary>
        ///This constructor parses an input string and initializes the object's fields. The user inputs the encodingChars.
        ///str -> input string in HL7 pipe delimited format
        ///encodingChars -> customized Encoding Chars.
        ///</summary>
        public IN1_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            // Parser and SegmentToString read the repetition character as
            // encodingChars[REPETITION_SEPERATOR]. A caller-supplied array must therefore put its
            // repetition character at the same position the default array uses.
            SegmentParser(str, fieldSeperator, encodingChars);
        }
        ///<summary>
        ///Parser will split the input string into the individual fields.
        ///str -> input string in HL7 pipe delimited format
        ///fieldSeparator -> filed separator, which is by default '|'
        ///encodingChars -> HL7 encoding chars, which by default is'^~\&'
        ///</summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Each repeating field gets its own list, which collects repetitions while the loop
            // runs. The lists become arrays only after the loop, so every array property is
            // replaced, even when its field was absent.
            List<CX_DataType> lInsuranceCompanyId = new List<CX_DataType>();
            List<XON_DataType> lInsuranceCompanyName = new List<XON_DataType>();
            List<XAD_DataType> lInsuranceCompanyAddress = new List<XAD_DataType>();
            List<XPN_DataType> lInsuranceCoContactPerson = new List<XPN_DataType>();
            List<XTN_DataType> lInsuranceCoPhoneNumber = new List<XTN_DataType>();
            List<XON_DataType> lGroupName = new List<XON_DataType>();
            List<CX_DataType> lInsuredSGroupEmpId = new List<CX_DataType>();
            List<XON_DataType> lInsuredSGroupEmpName = new List<XON_DataType>();
            List<XPN_DataType> lNameOfInsured = new List<XPN_DataType>();
            List<XAD_DataType> lInsuredSAddress = new List<XAD_DataType>();
            List<XCN_DataType> lVerificationBy = new List<XCN_DataType>();
            List<XAD_DataType> lInsuredSEmployerSAddress = new List<XAD_DataType>();
            List<CX_DataType> lInsuredSIdNumber = new List<CX_DataType>();
            List<CX_DataType> lExternalHealthPlanIdentifiers = new List<CX_DataType>();

            // grab each field out of the input string and initialize the fields.
            string[] strFields = RemoveSegHeadAndSplit(str, fieldSeperator);
            // The position i alone decides which property strFields[i] fills. A short input leaves
            // the later properties unchanged, and any position above 53 is ignored.
            for (int i = 0; i < strFields.Length; ++i)
            {
                // An empty field is skipped, so its property keeps whatever it held before. On a
                // freshly built segment that means null for a non-repeating field, while a
                // repeating field still gets an empty array after the loop.
                if ("" != strFields[i])
                {
                    // Each branch either builds one object from the whole field text or splits the
                    // text on the repetition separator and builds one object per piece. For
                    // example, index 2 holding "A~B" with the default encoding adds two
                    // CX_DataType objects, from "A" and "B", in that order. String.Split keeps
                    // empty pieces, so "A~~B" yields three objects, the middle one built from "".
                    if (0 == i)
                        setIdIn1 = new SI_DataType(strFields[i], encodingChars, false);
                    else if (1 == i)
                        healthPlanId = new CWE_DataType(strFields[i], encodingChars, false);
                    else if (2 == i)
                        foreach (string rep in strFields[i].Split(encodingChars[REPETITION_SEPERATOR])) lInsuranceCompanyId.Add( new CX_DataType(rep, encodingChars, false));
                    else if (3 == i)
                        foreach (string rep in strFields[i].Split(encodingChars[REPETITION_SEPERATOR])) lInsuranceCompanyName.Add( new XON_DataType(rep, encodingChars, false));
                    else if (4 == i)
                        foreach (string rep in strFields[i].Split(encodingChars[REPETITION_SEPERATOR])) lInsuranceCompanyAddress.Add( new XAD_DataType(rep, encodingChars, false));
                    else if (5 == i)
                        foreach (string rep in strFields[i].Split(encodingChars[REPETITION_SEPERATOR])) lInsuranceCoContactPerson.Add( new XPN_DataType(rep, encodingChars, false));
                    else if (6 == i)
                        foreach (string rep in strFields[i].Split(encodingChars[REPETITION_SEPERATOR])) lInsuranceCoPhoneNumber.Add( new XTN_DataType(rep, encodingChars, false));
                    else if (7 == i)
                        groupNumber = new ST_DataType(strFields[i], encodingChars, false);
                    else if (8 == i)
                        foreach (string rep in strFields[i].Split(encodingChars[REPETITION_SEPERATOR])) lGroupName.Add( new XON_DataType(rep, encodingChars, false));
                    else if (9 == i)
                        foreach (string rep in strFields[i].Split(encodingChars[REPETITION_SEPERATOR])) lInsuredSGroupEmpId.Add( new CX_DataType(rep, encodingChars, false));
                    else if (10 == i)
                        foreach (string rep in strFields[i].Split(encodingChars[REPETITION_SEPERATOR])) lInsuredSGroupEmpName.Add( new XON_DataType(rep, encodingChars, false));
                    else if (11 == i)
                        planEffectiveDate = new DT_DataType(strFields[i], encodingChars, false);
                    else if (12 == i)
                        planExpirationDate = new DT_DataType(strFields[i], encodingChars, false);
                    else if (13 == i)
                        authorizationInformation = new AUI_DataType(strFields[i], encodingChars, false);
                    else if (14 == i)
                        planType = new CWE_DataType(strFields[i], encodingChars, false);
                    else if (15 == i)
                        foreach (string rep in strFields[i].Split(encodingChars[REPETITION_SEPERATOR])) lNameOfInsured.Add( new XPN_DataType(rep, encodingChars, false));
                    else if (16 == i)
                        insuredSRelationshipToPatient = new CWE_DataType(strFields[i], encodingChars, false);
                    else if (17 == i)
                        insuredSDateOfBirth = new DTM_DataType(strFields[i], encodingChars, false);
                    else if (18 == i)
                        foreach (string rep in strFields[i].Split(encodingChars[REPETITION_SEPERATOR])) lInsuredSAddress.Add( new XAD_DataType(rep, encodingChars, false));
                    else if (19 == i)
                        assignmentOfBenefits = new CWE_DataType(strFields[i], encodingChars, false);
                    else if (20 == i)
                        coordinationOfBenefits = new CWE_DataType(strFields[i], encodingChars, false);
                    else if (21 == i)
                        coordOfBenPriority = new ST_DataType(strFields[i], encodingChars, false);
                    else if (22 == i)
                        noticeOfAdmissionFlag = new ID_DataType(strFields[i], encodingChars, false);
                    else if (23 == i)
                        noticeOfAdmissionDate = new DT_DataType(strFields[i], encodingChars, false);
                    else if (24 == i)
                        reportOfEligibilityFlag = new ID_DataType(strFields[i], encodingChars, false);
                    else if (25 == i)
                        reportOfEligibilityDate = new DT_DataType(strFields[i], encodingChars, false);
                    else if (26 == i)
                        releaseInformationCode = new CWE_DataType(strFields[i], encodingChars, false);
                    else if (27 == i)
                        preAdmitCertPac = new ST_DataType(strFields[i], encodingChars, false);
                    else if (28 == i)
                        verificationDateTime = new DTM_DataType(strFields[i], encodingChars, false);
                    else if (29 == i)
                        foreach (string rep in strFields[i].Split(encodingChars[REPETITION_SEPERATOR])) lVerificationBy.Add( new XCN_DataType(rep, encodingChars, false));
                    else if (30 == i)
                        typeOfAgreementCode = new CWE_DataType(strFields[i], encodingChars, false);
                    else if (31 == i)
                        billingStatus = new CWE_DataType(strFields[i], encodingChars, false);
                    else if (32 == i)
                        lifetimeReserveDays = new NM_DataType(strFields[i], encodingChars, false);
                    else if (33 == i)
                        delayBeforeLRDay = new NM_DataType(strFields[i], encodingChars, false);
                    else if (34 == i)
                        companyPlanCode = new CWE_DataType(strFields[i], encodingChars, false);
                    else if (35 == i)
                        policyNumber = new ST_DataType(strFields[i], encodingChars, false);
                    else if (36 == i)
                        policyDeductible = new CP_DataType(strFields[i], encodingChars, false);
                    else if (37 == i)
                        policyLimitAmount = strFields[i];
                    else if (38 == i)
                        policyLimitDays = new NM_DataType(strFields[i], encodingChars, false);
                    else if (39 == i)
                        roomRateSemiPrivate = strFields[i];
                    else if (40 == i)
                        roomRatePrivate = strFields[i];
                    else if (41 == i)
                        insuredSEmploymentStatus = new CWE_DataType(strFields[i], encodingChars, false);
                    else if (42 == i)
                        insuredSAdministrativeSex = new CWE_DataType(strFields[i], encodingChars, false);
                    else if (43 == i)
                        foreach (string rep in strFields[i].Split(encodingChars[REPETITION_SEPERATOR])) lInsuredSEmployerSAddress.Add( new XAD_DataType(rep, encodingChars, false));
                    else if (44 == i)
                        verificationStatus = new ST_DataType(strFields[i], encodingChars, false);
                    else if (45 == i)
                        priorInsurancePlanId = new CWE_DataType(strFields[i], encodingChars, false);
                    else if (46 == i)
                        coverageType = new CWE_DataType(strFields[i], encodingChars, false);
                    else if (47 == i)
                        handicap = new CWE_DataType(strFields[i], encodingChars, false);
                    else if (48 == i)
                        foreach (string rep in strFields[i].Split(encodingChars[REPETITION_SEPERATOR])) lInsuredSIdNumber.Add( new CX_DataType(rep, encodingChars, false));
                    else if (49 == i)
                        signatureCode = new CWE_DataType(strFields[i], encodingChars, false);
                    else if (50 == i)
                        signatureCodeDate = new DT_DataType(strFields[i], encodingChars, false);
                    else if (51 == i)
                        insuredSBirthPlace = new ST_DataType(strFields[i], encodingChars, false);
                    else if (52 == i)
                        vipIndicator = new CWE_DataType(strFields[i], encodingChars, false);
                    else if (53 == i)
                        foreach (string rep in strFields[i].Split(encodingChars[REPETITION_SEPERATOR])) lExternalHealthPlanIdentifiers.Add( new CX_DataType(rep, encodingChars, false));
                }
            }

            // The fourteen arrays replace any earlier values wholesale. A repeating field missing
            // from the input ends up as a zero-length array, which SegmentToString treats the same
            // as null.
            insuranceCompanyId = lInsuranceCompanyId.ToArray();
            insuranceCompanyName = lInsuranceCompanyName.ToArray();
            insuranceCompanyAddress = lInsuranceCompanyAddress.ToArray();
            insuranceCoContactPerson = lInsuranceCoContactPerson.ToArray();
            insuranceCoPhoneNumber = lInsuranceCoPhoneNumber.ToArray();
            groupName = lGroupName.ToArray();
            insuredSGroupEmpId = lInsuredSGroupEmpId.ToArray();
            insuredSGroupEmpName = lInsuredSGroupEmpName.ToArray();
            nameOfInsured = lNameOfInsured.ToArray();
            insuredSAddress = lInsuredSAddress.ToArray();
            verificationBy = lVerificationBy.ToArray();
            insuredSEmployerSAddress = lInsuredSEmployerSAddress.ToArray();
            insuredSIdNumber = lInsuredSIdNumber.ToArray();
            externalHealthPlanIdentifiers = lExternalHealthPlanIdentifiers.ToArray();
        }

        ///<summary>
        ///Overriden ToString method. This method will reconstruct the segment with the field values and their delimiters.
        ///If the field values have been altered, they will be reflected in the reconstructed segment.
        ///fieldSeparator -> filed separator, which is by default '|'
        ///encodingChars -> HL7 encoding chars, which by default is'^~\&'
        ///</summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // builder collects the finished text, and sb is a scratch buffer. From field 3 on, sb
            // also carries the separators of absent fields until a later field with content
            // flushes them into builder. Nothing flushes sb at the end, so absent fields after the
            // last present one leave no trailing separators.
            StringBuilder builder = new StringBuilder();
            StringBuilder sb = new StringBuilder();
            char c = fieldSeperator;

            //assemble the segment
            builder.Append("IN1" + c);
			// The separator after "IN1" is already in builder, so field 0 adds none of its own.
			// When field 0 is null the else branch appends the empty sb, which writes nothing.
			if(setIdIn1 != null)
			{
				sb.Append(setIdIn1.ToString(encodingChars, false));
				builder.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				builder.Append(sb);
				sb = new StringBuilder();
			}

            // Field 1 writes its separator straight into builder in both branches, so that
            // separator appears even when the value is null.
            if (healthPlanId != null)
            {
                sb.Append(c);
                sb.Append(healthPlanId.ToString(encodingChars, false));
                builder.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(c);
                builder.Append(sb);
                sb = new StringBuilder();
            }

            // Count() from System.Linq makes an empty array behave like null. In the present
            // branch the separator, together with any held ones, goes to builder first. sb is then
            // reset, so inside the loop an empty sb marks the first repetition.
            if (insuranceCompanyId != null && insuranceCompanyId.Count() != 0)
            {
                sb.Append(c);
                builder.Append(sb);
                sb = new StringBuilder();
                foreach (CX_DataType field in insuranceCompanyId)
                {
                    // The first element gets no prefix. Each later element is preceded by
                    // encodingChars[REPETITION_SEPERATOR], the repetition separator, which is '~' by default. For
                    // example, two IDs "A" and "B" give "A~B".
                    if (sb.Length != 0)
                        sb.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb.Append(field.ToString(encodingChars, false));
                }
                builder.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                // Like field 1, this absent field flushes its separator at once. With every
                // property null the result is therefore "IN1|||": the separator after the name,
                // then those of fields 1 and 2.
                sb.Append(c);
                builder.Append(sb);
                sb = new StringBuilder();
            }

            // Every field from here on follows one pattern. A present field appends its separator
            // to sb, after any separators already held, and then flushes sb into builder.
            if (insuranceCompanyName != null && insuranceCompanyName.Count() != 0)
            {
                sb.Append(c);
                builder.Append(sb);
                sb = new StringBuilder();
                foreach (XON_DataType field in insuranceCompanyName)
                {
                    // sb was reset just before this loop, so it joins the elements exactly as the
                    // insuranceCompanyId loop does.
                    if (sb.Length != 0)
                        sb.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb.Append(field.ToString(encodingChars, false));
                }
                builder.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                // The separator stays in sb instead of going to builder. It reaches the output
                // only if some later field has content.
                sb.Append(c);
            }

            if (insuranceCompanyAddress != null && insuranceCompanyAddress.Count() != 0)
            {
                sb.Append(c);
                builder.Append(sb);
                sb = new StringBuilder();
                foreach (XAD_DataType field in insuranceCompanyAddress)
                {
                    if (sb.Length != 0)
                        sb.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb.Append(field.ToString(encodingChars, false));
                }
                builder.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                // Held like the one for insuranceCompanyName, so consecutive absent fields pile up
                // separators in sb.
                sb.Append(c);
            }

            if (insuranceCoContactPerson != null && insuranceCoContactPerson.Count() != 0)
            {
                sb.Append(c);
                builder.Append(sb);
                sb = new StringBuilder();
                foreach (XPN_DataType field in insuranceCoContactPerson)
                {
                    if (sb.Length != 0)
                        sb.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb.Append(field.ToString(encodingChars, false));
                }
                builder.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(c);
            }

            // If fields 3 to 5 were absent, sb already holds "|||" here. The "|" appended next
            // lands after them, and the flush writes all four at once.
            if (insuranceCoPhoneNumber != null && insuranceCoPhoneNumber.Count() != 0)
            {
                sb.Append(c);
                builder.Append(sb);
                sb = new StringBuilder();
                foreach (XTN_DataType field in insuranceCoPhoneNumber)
                {
                    if (sb.Length != 0)
                        sb.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb.Append(field.ToString(encodingChars, false));
                }
                builder.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(c);
            }
			
			// Suppose only setIdIn1 and groupNumber are set, and they render as "1" and "G".
			// Fields 1 and 2 write "||" at once, fields 3 to 6 hold "||||" in sb, and here "|G" is
			// appended and flushed, giving "IN1|1|||||||G". All later fields are null, so nothing
			// more is written.
			if(groupNumber != null)
			{
				sb.Append(c);
				sb.Append(groupNumber.ToString(encodingChars, false));
				builder.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				// As with every absent field from index 3 on, only the separator is kept, waiting
				// in sb.
				sb.Append(c);
			}

            if (groupName != null && groupName.Count() != 0)
            {
                sb.Append(c);
                builder.Append(sb);
                sb = new StringBuilder();
                foreach (XON_DataType field in groupName)
                {
                    if (sb.Length != 0)
                        sb.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb.Append(field.ToString(encodingChars, false));
                }
                builder.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(c);
            }

            // Index 9 uses the same repeating pattern: flush the separators, reset sb, then join
            // the elements.
            if (insuredSGroupEmpId != null && insuredSGroupEmpId.Count() != 0)
            {
                sb.Append(c);
                builder.Append(sb);
                sb = new StringBuilder();
                foreach (CX_DataType field in insuredSGroupEmpId)
                {
                    if (sb.Length != 0)
                        sb.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb.Append(field.ToString(encodingChars, false));
                }
                builder.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(c);
            }

            if (insuredSGroupEmpName != null && insuredSGroupEmpName.Count() != 0)
            {
                sb.Append(c);
                builder.Append(sb);
                sb = new StringBuilder();
                foreach (XON_DataType field in insuredSGroupEmpName)
                {
                    if (sb.Length != 0)
                        sb.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb.Append(field.ToString(encodingChars, false));
                }
                builder.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(c);
            }
			
			// A date written through DT_DataType.ToString with the same encodingChars passed to
			// every typed field.
			if(planEffectiveDate != null)
			{
				sb.Append(c);
				sb.Append(planEffectiveDate.ToString(encodingChars, false));
				builder.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(c);
			}
			
			if(planExpirationDate != null)
			{
				sb.Append(c);
				sb.Append(planExpirationDate.ToString(encodingChars, false));
				builder.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(c);
			}
			
			if(authorizationInformation != null)
			{
				sb.Append(c);
				sb.Append(authorizationInformation.ToString(encodingChars, false));
				builder.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(c);
			}
			
			if(planType != null)
			{
				sb.Append(c);
				sb.Append(planType.ToString(encodingChars, false));
				builder.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(c);
			}

            // Index 15, the insured's names joined by the repetition separator.
            if (nameOfInsured != null && nameOfInsured.Count() != 0)
            {
                sb.Append(c);
                builder.Append(sb);
                sb = new StringBuilder();
                foreach (XPN_DataType field in nameOfInsured)
                {
                    if (sb.Length != 0)
                        sb.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb.Append(field.ToString(encodingChars, false));
                }
                builder.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(c);
            }
			
			if(insuredSRelationshipToPatient != null)
			{
				sb.Append(c);
				sb.Append(insuredSRelationshipToPatient.ToString(encodingChars, false));
				builder.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(c);
			}
			
			// Index 17 is written through DTM_DataType, unlike the DT_DataType dates around it.
			if(insuredSDateOfBirth != null)
			{
				sb.Append(c);
				sb.Append(insuredSDateOfBirth.ToString(encodingChars, false));
				builder.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(c);
			}

            if (insuredSAddress != null && insuredSAddress.Count() != 0)
            {
                sb.Append(c);
                builder.Append(sb);
                sb = new StringBuilder();
                foreach (XAD_DataType field in insuredSAddress)
                {
                    if (sb.Length != 0)
                        sb.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb.Append(field.ToString(encodingChars, false));
                }
                builder.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(c);
            }
			
			// From here to index 28 every field is a single value, and each absent one adds one
			// held separator.
			if(assignmentOfBenefits != null)
			{
				sb.Append(c);
				sb.Append(assignmentOfBenefits.ToString(encodingChars, false));
				builder.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(c);
			}
			
			if(coordinationOfBenefits != null)
			{
				sb.Append(c);
				sb.Append(coordinationOfBenefits.ToString(encodingChars, false));
				builder.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(c);
			}
			
			if(coordOfBenPriority != null)
			{
				sb.Append(c);
				sb.Append(coordOfBenPriority.ToString(encodingChars, false));
				builder.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(c);
			}
			
			// The flag at index 22 and the date at index 23 just below are written on their own.
			// Either one can be present without the other.
			if(noticeOfAdmissionFlag != null)
			{
				sb.Append(c);
				sb.Append(noticeOfAdmissionFlag.ToString(encodingChars, false));
				builder.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(c);
			}
			
			if(noticeOfAdmissionDate != null)
			{
				sb.Append(c);
				sb.Append(noticeOfAdmissionDate.ToString(encodingChars, false));
				builder.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(c);
			}
			
			if(reportOfEligibilityFlag != null)
			{
				sb.Append(c);
				sb.Append(reportOfEligibilityFlag.ToString(encodingChars, false));
				builder.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(c);
			}
			
			if(reportOfEligibilityDate != null)
			{
				sb.Append(c);
				sb.Append(reportOfEligibilityDate.ToString(encodingChars, false));
				builder.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(c);
			}
			
			if(releaseInformationCode != null)
			{
				sb.Append(c);
				sb.Append(releaseInformationCode.ToString(encodingChars, false));
				builder.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(c);
			}
			
			if(preAdmitCertPac != null)
			{
				sb.Append(c);
				sb.Append(preAdmitCertPac.ToString(encodingChars, false));
				builder.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(c);
			}
			
			if(verificationDateTime != null)
			{
				sb.Append(c);
				sb.Append(verificationDateTime.ToString(encodingChars, false));
				builder.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(c);
			}

            // Index 29, repeating. Any separators held since the last present field are written
            // before these repetitions.
            if (verificationBy != null && verificationBy.Count() != 0)
            {
                sb.Append(c);
                builder.Append(sb);
                sb = new StringBuilder();
                foreach (XCN_DataType field in verificationBy)
                {
                    if (sb.Length != 0)
                        sb.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb.Append(field.ToString(encodingChars, false));
                }
                builder.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(c);
            }
			
			if(typeOfAgreementCode != null)
			{
				sb.Append(c);
				sb.Append(typeOfAgreementCode.ToString(encodingChars, false));
				builder.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(c);
			}
			
			if(billingStatus != null)
			{
				sb.Append(c);
				sb.Append(billingStatus.ToString(encodingChars, false));
				builder.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(c);
			}
			
			// Indexes 32 and 33 are NM_DataType values, each written through its own ToString.
			if(lifetimeReserveDays != null)
			{
				sb.Append(c);
				sb.Append(lifetimeReserveDays.ToString(encodingChars, false));
				builder.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(c);
			}
			
			if(delayBeforeLRDay != null)
			{
				sb.Append(c);
				sb.Append(delayBeforeLRDay.ToString(encodingChars, false));
				builder.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(c);
			}
			
			if(companyPlanCode != null)
			{
				sb.Append(c);
				sb.Append(companyPlanCode.ToString(encodingChars, false));
				builder.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(c);
			}
			
			// Index 35, the policy number, written as a single ST value.
			if(policyNumber != null)
			{
				sb.Append(c);
				sb.Append(policyNumber.ToString(encodingChars, false));
				builder.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(c);
			}
			
			if(policyDeductible != null)
			{
				sb.Append(c);
				sb.Append(policyDeductible.ToString(encodingChars, false));
				builder.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(c);
			}
			
			// Index 37 is written exactly as stored, with no call that takes encodingChars. This
			// mirrors Parser, which stores index 37 as raw text.
			if(policyLimitAmount != null)
			{
				sb.Append(c);
				sb.Append(policyLimitAmount);
				builder.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(c);
			}
			
			if(policyLimitDays != null)
			{
				sb.Append(c);
				sb.Append(policyLimitDays.ToString(encodingChars, false));
				builder.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(c);
			}
			
			// Index 39, a verbatim string written the same way as policyLimitAmount.
			if(roomRateSemiPrivate != null)
			{
				sb.Append(c);
				sb.Append(roomRateSemiPrivate);
				builder.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(c);
			}
			
			// Index 40, also written verbatim.
			if(roomRatePrivate != null)
			{
				sb.Append(c);
				sb.Append(roomRatePrivate);
				builder.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(c);
			}
			
			if(insuredSEmploymentStatus != null)
			{
				sb.Append(c);
				sb.Append(insuredSEmploymentStatus.ToString(encodingChars, false));
				builder.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(c);
			}
			
			if(insuredSAdministrativeSex != null)
			{
				sb.Append(c);
				sb.Append(insuredSAdministrativeSex.ToString(encodingChars, false));
				builder.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(c);
			}

            // Index 43, repeating, written with the same flush-then-join pattern.
            if (insuredSEmployerSAddress != null && insuredSEmployerSAddress.Count() != 0)
            {
                sb.Append(c);
                builder.Append(sb);
                sb = new StringBuilder();
                foreach (XAD_DataType field in insuredSEmployerSAddress)
                {
                    if (sb.Length != 0)
                        sb.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb.Append(field.ToString(encodingChars, false));
                }
                builder.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(c);
            }
			
			// Index 44, a single ST_DataType.
			if(verificationStatus != null)
			{
				sb.Append(c);
				sb.Append(verificationStatus.ToString(encodingChars, false));
				builder.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(c);
			}
			
			if(priorInsurancePlanId != null)
			{
				sb.Append(c);
				sb.Append(priorInsurancePlanId.ToString(encodingChars, false));
				builder.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(c);
			}
			
			if(coverageType != null)
			{
				sb.Append(c);
				sb.Append(coverageType.ToString(encodingChars, false));
				builder.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(c);
			}
			
			if(handicap != null)
			{
				sb.Append(c);
				sb.Append(handicap.ToString(encodingChars, false));
				builder.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(c);
			}

            // Index 48 keeps its position between handicap and signatureCode, matching the order
            // Parser reads.
            if (insuredSIdNumber != null && insuredSIdNumber.Count() != 0)
            {
                sb.Append(c);
                builder.Append(sb);
                sb = new StringBuilder();
                foreach (CX_DataType field in insuredSIdNumber)
                {
                    if (sb.Length != 0)
                        sb.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb.Append(field.ToString(encodingChars, false));
                }
                builder.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(c);
            }
			
			// Indexes 49 to 52 are single values, each holding back its separator when absent.
			if(signatureCode != null)
			{
				sb.Append(c);
				sb.Append(signatureCode.ToString(encodingChars, false));
				builder.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(c);
			}
			
			if(signatureCodeDate != null)
			{
				sb.Append(c);
				sb.Append(signatureCodeDate.ToString(encodingChars, false));
				builder.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(c);
			}
			
			if(insuredSBirthPlace != null)
			{
				sb.Append(c);
				sb.Append(insuredSBirthPlace.ToString(encodingChars, false));
				builder.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(c);
			}
			
			// Index 52. Only index 53 follows, so separators held from here onward are written
			// only if externalHealthPlanIdentifiers has elements.
			if(vipIndicator != null)
			{
				sb.Append(c);
				sb.Append(vipIndicator.ToString(encodingChars, false));
				builder.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(c);
			}

            // Index 53, the last field. When it has elements, every separator still held is
            // flushed in front of it.
            if (externalHealthPlanIdentifiers != null && externalHealthPlanIdentifiers.Count() != 0)
            {
                sb.Append(c);
                builder.Append(sb);
                sb = new StringBuilder();
                foreach (CX_DataType field in externalHealthPlanIdentifiers)
                {
                    if (sb.Length != 0)
                        sb.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb.Append(field.ToString(encodingChars, false));
                }
                builder.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                // This separator, and any held before it, are never written, because sb is
                // discarded when the method returns.
                sb.Append(c);
            }

            // Only builder is returned. The text ends at the last field with content, or after the
            // separator of field 2 if no field past it had content.
            return builder.ToString();
        }

    }
}
