using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    /// <summary>
    /// Patient Identification Segment
    /// This segment is used by Systems to exchange patient information. Usually segment 
    /// immediately follows MSH in a message. It contains permanent patient information that 
    /// is not likely to change frequently. 
    /// 
    /// This segment is required within HL7 messages.
    /// </summary>
    public class PID_Segment : Segment
    {
        #region Local Variables
        // Local Variables:
        private SI_DataType  _setIdPid;
        /// <summary>
        /// Raw-text fields (patient ID, alternate ID, alias, county code, SSN, driver's license,
        /// nationality) are held as plain strings. Parser copies their whole field text here,
        /// components and repeats included, so SegmentToString writes them back unchanged.
        /// </summary>
        private string       _patientId;
        /// <summary>
        /// Repeatable fields are arrays. After Parser runs they are never null, but they may be
        /// empty. Parser adds one element per repetition, splitting each field on encodingChars[REPETITION_SEPERATOR].
        /// </summary>
        private CX_DataType[] _patientIdentifierList;
        private string       _alternatePatientIdPid;
        private XPN_DataType[] _patientName;
        private XPN_DataType[] _motherSMaidenName;
        private DTM_DataType _dateTimeOfBirth;
        private CWE_DataType _administrativeSex;
        private string       _patientAlias;
        private CWE_DataType[] _race;
        private XAD_DataType[] _patientAddress;
        private string       _countyCode;
        private XTN_DataType[] _phoneNumberHome;
        private XTN_DataType[] _phoneNumberBusiness;
        private CWE_DataType _primaryLanguage;
        private CWE_DataType _maritalStatus;
        private CWE_DataType _religion;
        private CX_DataType _patientAccountNumber;
        private string       _ssnNumberPatient;
        private string       _driverSLicenseNumberPatient;
        private CX_DataType[] _motherSIdentifier;
        private CWE_DataType[] _ethnicGroup;
        private ST_DataType _birthPlace;
        private ID_DataType _multipleBirthIndicator;
        private NM_DataType _birthOrder;
        private CWE_DataType[] _citizenship;
        private CWE_DataType _veteransMilitaryStatus;
        private string       _nationality;
        private DTM_DataType _patientDeathDateAndTime;
        private ID_DataType  _patientDeathIndicator;
        private ID_DataType  _identityUnknownIndicator;
        private CWE_DataType[] _identityReliabilityCode;
        private DTM_DataType _lastUpdateDateTime;
        private HD_DataType  _lastUpdateFacility;
        private CWE_DataType _speciesCode;
        private CWE_DataType _breedCode;
        private ST_DataType  _strain;
        private CWE_DataType[] _productionClassCode;
        private CWE_DataType[] _tribalCitizenship;
        private XTN_DataType[] _patientTelecommunicationInformation;

        /// <summary>
        /// Set Id - PID
        /// </summary>
        public SI_DataType setIdPid
        {
            get { return this._setIdPid; }
            set { this._setIdPid = value; }
        }

        /// <summary>
        /// Patient ID (External ID)
        /// </summary>
        public string patientId
        {
            get { return this._patientId; }
            set { this._patientId = value; }
        }

        /// <summary>
        /// Patient Identifier List
        /// </summary>
        public CX_DataType[] patientIdentifierList
        {
            get { return this._patientIdentifierList; }
            set { this._patientIdentifierList = value; }
        }

        /// <summary>
        /// Alternate Patient ID - PID
        /// </summary>
        public string alternatePatientIdPid
        {
            get { return this._alternatePatientIdPid; }
            set { this._alternatePatientIdPid = value; }
        }

        /// <summary>
        /// Patient Name
        /// </summary>
        public XPN_DataType[] patientName
        {
            get { return this._patientName; }
            set { this._patientName = value; }
        }

        /// <summary>
        /// Mother's Maiden Name
        /// </summary>
        public XPN_DataType[] motherSMaidenName
        {
            get { return this._motherSMaidenName; }
            set { this._motherSMaidenName = value; }
        }

        /// <summary>
        /// Date/Time of Birth
        /// </summary>
        public DTM_DataType dateTimeOfBirth
        {
            get { return this._dateTimeOfBirth; }
            set { this._dateTimeOfBirth = value; }
        }

        /// <summary>
        /// Administrative Sex
        /// </summary>
        public CWE_DataType administrativeSex
        {
            get { return this._administrativeSex; }
            set { this._administrativeSex = value; }
        }

        /// <summary>
        /// Patient Alias
        /// </summary>
        public string patientAlias
        {
            get { return this._patientAlias; }
            set { this._patientAlias = value; }
        }

        /// <summary>
        /// Race
        /// </summary>
        public CWE_DataType[] race
        {
            get { return this._race; }
            set { this._race = value; }
        }

        /// <summary>
        /// Patient Address
        /// </summary>
        public XAD_DataType[] patientAddress
        {
            get { return this._patientAddress; }
            set { this._patientAddress = value; }
        }

        /// <summary>
        /// County Code
        /// </summary>
        public string countyCode
        {
            get { return this._countyCode; }
            set { this._countyCode = value; }
        }

        /// <summary>
        /// Phone Number - Home
        /// </summary>
        public XTN_DataType[] phoneNumberHome
        {
            get { return this._phoneNumberHome; }
            set { this._phoneNumberHome = value; }
        }

        /// <summary>
        /// Phone Number - Business
        /// </summary>
        public XTN_DataType[] phoneNumberBusiness
        {
            get { return this._phoneNumberBusiness; }
            set { this._phoneNumberBusiness = value; }
        }

        /// <summary>
        /// Primary Language
        /// </summary>
        public CWE_DataType primaryLanguage
        {
            get { return this._primaryLanguage; }
            set { this._primaryLanguage = value; }
        }

        /// <summary>
        /// Marital Status
        /// </summary>
        public CWE_DataType maritalStatus
        {
            get { return this._maritalStatus; }
            set { this._maritalStatus = value; }
        }

        /// <summary>
        /// Religion
        /// </summary>
        public CWE_DataType religion
        {
            get { return this._religion; }
            set { this._religion = value; }
        }

        /// <summary>
        /// Patient Account Number
        /// </summary>
        public CX_DataType patientAccountNumber
        {
            get { return this._patientAccountNumber; }
            set { this._patientAccountNumber = value; }
        }

        /// <summary>
        /// SSN Number - Patient
        /// </summary>
        public string ssnNumberPatient
        {
            get { return this._ssnNumberPatient; }
            set { this._ssnNumberPatient = value; }
        }

        /// <summary>
        /// Driver's License Number - Patient
        /// </summary>
        public string driverSLicenseNumberPatient
        {
            get { return this._driverSLicenseNumberPatient; }
            set { this._driverSLicenseNumberPatient = value; }
        }

        /// <summary>
        /// Mother's Identifier
        /// </summary>
        public CX_DataType[] motherSIdentifier
        {
            get { return this._motherSIdentifier; }
            set { this._motherSIdentifier = value; }
        }

        /// <summary>
        /// Ethnic Group
        /// </summary>
        public CWE_DataType[] ethnicGroup
        {
            get { return this._ethnicGroup; }
            set { this._ethnicGroup = value; }
        }

        /// <summary>
        /// Birth Place
        /// </summary>
        public ST_DataType birthPlace
        {
            get { return this._birthPlace; }
            set { this._birthPlace = value; }
        }

        /// <summary>
        /// Multiple Birth Indicator
        /// </summary>
        public ID_DataType multipleBirthIndicator
        {
            get { return this._multipleBirthIndicator; }
            set { this._multipleBirthIndicator = value; }
        }

        /// <summary>
        /// Birth Order
        /// </summary>
        public NM_DataType birthOrder
        {
            get { return this._birthOrder; }
            set { this._birthOrder = value; }
        }

        /// <summary>
        /// Citizenship
        /// </summary>
        public CWE_DataType[] citizenship
        {
            get { return this._citizenship; }
            set { this._citizenship = value; }
        }

        /// <summary>
        /// Veterans Military Status
        /// </summary>
        public CWE_DataType veteransMilitaryStatus
        {
            get { return this._veteransMilitaryStatus; }
            set { this._veteransMilitaryStatus = value; }
        }

        /// <summary>
        /// Nationality
        /// </summary>
        public string nationality
        {
            get { return this._nationality; }
            set { this._nationality = value; }
        }

        /// <summary>
        /// Patient Death Date and Time
        /// </summary>
        public DTM_DataType patientDeathDateAndTime
        {
            get { return this._patientDeathDateAndTime; }
            set { this._patientDeathDateAndTime = value; }
        }

        /// <summary>
        /// Patient Death Indicator
        /// </summary>
        public ID_DataType patientDeathIndicator
        {
            get { return this._patientDeathIndicator; }
            set { this._patientDeathIndicator = value; }
        }

        /// <summary>
        /// Identity Unknown Indicator
        /// </summary>
        public ID_DataType identityUnknownIndicator
        {
            get { return this._identityUnknownIndicator; }
            set { this._identityUnknownIndicator = value; }
        }

        /// <summary>
        /// Identity Reliability Code
        /// </summary>
        public CWE_DataType[] identityReliabilityCode
        {
            get { return this._identityReliabilityCode; }
            set { this._identityReliabilityCode = value; }
        }

        /// <summary>
        /// Last Update Date/Time
        /// </summary>
        public DTM_DataType lastUpdateDateTime
        {
            get { return this._lastUpdateDateTime; }
            set { this._lastUpdateDateTime = value; }
        }

        /// <summary>
        /// Last Update Facility
        /// </summary>
        public HD_DataType lastUpdateFacility
        {
            get { return this._lastUpdateFacility; }
            set { this._lastUpdateFacility = value; }
        }

        /// <summary>
        /// Species Code
        /// </summary>
        public CWE_DataType speciesCode
        {
            get { return this._speciesCode; }
            set { this._speciesCode = value; }
        }

        /// <summary>
        /// Breed Code
        /// </summary>
        public CWE_DataType breedCode
        {
            get { return this._breedCode; }
            set { this._breedCode = value; }
        }

        /// <summary>
        /// Strain
        /// </summary>
        public ST_DataType strain
        {
            get { return this._strain; }
            set { this._strain = value; }
        }

        /// <summary>
        /// Production Class Code
        /// </summary>
        public CWE_DataType[] productionClassCode
        {
            get { return this._productionClassCode; }
            set { this._productionClassCode = value; }
        }

        /// <summary>
        /// Tribal Citizenship
        /// </summary>
        public CWE_DataType[] tribalCitizenship
        {
            get { return this._tribalCitizenship; }
            set { this._tribalCitizenship = value; }
        }

        /// <summary>
        /// Patient Telecommunication Information
        /// </summary>
        public XTN_DataType[] patientTelecommunicationInformation
        {
            get { return this._patientTelecommunicationInformation; }
            set { this._patientTelecommunicationInformation = value; }
        }

        #endregion Local Variables

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="PID_Segment"/> class.
        /// This segment is used by Systems to exchange patient information. Usually segment 
        /// immediately follows MSH in a message. It contains permanent patient information that 
        /// is not likely to change frequently. 
        /// 
        /// This segment is required within HL7 messages.
        /// </summary>
        public PID_Segment()
          :
            base()
        {
        }


        /// <summary>
        /// Uses the default delimiters: '|' between fields, and the encoding characters in the
        /// order component, repetition, escape, subcomponent. SegmentToString relies on that order,
        /// because it reads the repetition character from index 1.
        /// </summary>
        public PID_Segment(string str)
        {
            // Parsing is routed through SegmentParser rather than calling Parser directly, so any
            // work SegmentParser does around Parser also happens here.
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PID_Segment"/> class.
        /// This segment is used by Systems to exchange patient information. Usually segment 
        /// immediately follows MSH in a message. It contains permanent patient information that 
        /// is not likely to change frequently. 
        /// 
        /// This segment is required within HL7 messages.
        /// </summary>
        /// <param name="str"></param>
        /// <param name="fieldSeperator"></param>
        /// <param name="encodingChars">The encoding chars.</param>
        public PID_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            // The encodingChars array must follow the same order as the default. SegmentToString
            // indexes it at position 1 for the repetition separator, so an array shorter than two
            // characters fails on output of any non-empty repeatable field.
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        #endregion Constructors

        /// <summary>
        /// Parsers the specified STR.
        /// </summary>
        /// <param name="str">The STR.</param>
        /// <param name="fieldSeperator">The field seperator.</param>
        /// <param name="encodingChars">The encoding chars.</param>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // The lists collect values for repeatable fields during the loop. They are turned into
            // arrays only after the loop, so those properties are replaced even when the input
            // leaves the fields empty.
            List<CX_DataType> patientIdentifierListTemp = new List<CX_DataType>();
            List<XPN_DataType> patientNameTemp = new List<XPN_DataType>();
            List<XPN_DataType> motherSMaidenNameTemp = new List<XPN_DataType>();
            List<CWE_DataType> raceTemp = new List<CWE_DataType>();
            List<XAD_DataType> patientAddressTemp = new List<XAD_DataType>();
            List<XTN_DataType> phoneNumberHomeTemp = new List<XTN_DataType>();
            List<XTN_DataType> phoneNumberBusinessTemp = new List<XTN_DataType>();
            List<CX_DataType> motherSIdentifierTemp = new List<CX_DataType>();
            List<CWE_DataType> ethnicGroupTemp = new List<CWE_DataType>();
            List<CWE_DataType> citizenshipTemp = new List<CWE_DataType>();
            List<CWE_DataType> identityReliabilityCodeTemp = new List<CWE_DataType>();
            List<CWE_DataType> productionClassCodeTemp = new List<CWE_DataType>();
            List<CWE_DataType> tribalCitizenshipTemp = new List<CWE_DataType>();
            List<XTN_DataType> patientTelecommunicationInformationTemp = new List<XTN_DataType>();
						

            // Remove the Header part
            string[] tmp = RemoveSegHeadAndSplit(str, fieldSeperator);

            // The index i counts fields after the segment name. Index 0 is field 1, the Set ID, so
            // each field number is i + 1. Fields past index 39 match no branch and are dropped
            // without error.
            for (int i = 0; i < tmp.Length; i++)
            {
                // An empty field is skipped, so a scalar property keeps whatever value it had
                // before the parse. A reused instance can therefore carry an old value across into
                // a message where that field is blank. Repeatable properties are not affected this
                // way, because they are overwritten after the loop.
                if (tmp[i] != "")
                {
                    // 1st Value: Set Id - PID (SI)
                    if (i == 0)
                        this.setIdPid = new SI_DataType(tmp[i], encodingChars, false); 
                    // 2nd Value: Patient ID (External ID) (CX)
                    else if (i == 1)
                        this.patientId = tmp[i]; // Andere Vorgaben ignorieren.
                    // 3rd Value: Patient Identifier List (CX)
                    else if (i == 2)
                        foreach (string rep in tmp[i].Split(encodingChars[REPETITION_SEPERATOR])) patientIdentifierListTemp.Add(new CX_DataType(rep, encodingChars, false)); 
                    // 4th Value: Alternate Patient ID - PID (CX)
                    else if (i == 3)
                        this.alternatePatientIdPid = tmp[i]; // Andere Vorgaben ignorieren.
                    // 5th Value: Patient Name (XPN)
                    else if (i == 4)
                        foreach (string rep in tmp[i].Split(encodingChars[REPETITION_SEPERATOR])) patientNameTemp.Add(new XPN_DataType(rep, encodingChars, false)); 
                    // 6th Value: Mother's Maiden Name (XPN)
                    else if (i == 5)
                        foreach (string rep in tmp[i].Split(encodingChars[REPETITION_SEPERATOR])) motherSMaidenNameTemp.Add(new XPN_DataType(rep, encodingChars, false)); 
                    // 7th Value: Date/Time of Birth (DTM)
                    else if (i == 6)
                        this.dateTimeOfBirth = new DTM_DataType(tmp[i], encodingChars, false); 
                    // 8th Value: Administrative Sex (CWE)
                    else if (i == 7)
                        this.administrativeSex = new CWE_DataType(tmp[i], encodingChars, false); 
                    // 9th Value: Patient Alias (XPN)
                    else if (i == 8)
                        this.patientAlias = tmp[i]; // Andere Vorgaben ignorieren.
                    // 10th Value: Race (CWE)
                    else if (i == 9)
                        foreach (string rep in tmp[i].Split(encodingChars[REPETITION_SEPERATOR])) raceTemp.Add(new CWE_DataType(rep, encodingChars, false)); 
                    // 11th Value: Patient Address (XAD)
                    else if (i == 10)
                        foreach (string rep in tmp[i].Split(encodingChars[REPETITION_SEPERATOR])) patientAddressTemp.Add(new XAD_DataType(rep, encodingChars, false)); 
                    // 12th Value: County Code (IS)
                    else if (i == 11)
                        this.countyCode = tmp[i]; // Andere Vorgaben ignorieren.
                    // 13th Value: Phone Number - Home (XTN)
                    else if (i == 12)
                        foreach (string rep in tmp[i].Split(encodingChars[REPETITION_SEPERATOR])) phoneNumberHomeTemp.Add(new XTN_DataType(rep, encodingChars, false)); 
                    // 14th Value: Phone Number - Business (XTN)
                    else if (i == 13)
                        foreach (string rep in tmp[i].Split(encodingChars[REPETITION_SEPERATOR])) phoneNumberBusinessTemp.Add(new XTN_DataType(rep, encodingChars, false)); 
                    // 15th Value: Primary Language (CWE)
                    else if (i == 14)
                        this.primaryLanguage = new CWE_DataType(tmp[i], encodingChars, false); 
                    // 16th Value: Marital Status (CWE)
                    else if (i == 15)
                        this.maritalStatus = new CWE_DataType(tmp[i], encodingChars, false); 
                    // 17th Value: Religion (CWE)
                    else if (i == 16)
                        this.religion = new CWE_DataType(tmp[i], encodingChars, false); 
                    // 18th Value: Patient Account Number (CX)
                    else if (i == 17)
                        this.patientAccountNumber = new CX_DataType(tmp[i], encodingChars, false); 
                    // 19th Value: SSN Number - Patient (ST)
                    else if (i == 18)
                        this.ssnNumberPatient = tmp[i]; // Andere Vorgaben ignorieren.
                    // 20th Value: Driver's License Number - Patient (DLN)
                    else if (i == 19)
                        this.driverSLicenseNumberPatient = tmp[i]; // Andere Vorgaben ignorieren.
                    // 21st Value: Mother's Identifier (CX)
                    else if (i == 20)
                        foreach (string rep in tmp[i].Split(encodingChars[REPETITION_SEPERATOR])) motherSIdentifierTemp.Add(new CX_DataType(rep, encodingChars, false)); 
                    // 22nd Value: Ethnic Group (CWE)
                    else if (i == 21)
                        foreach (string rep in tmp[i].Split(encodingChars[REPETITION_SEPERATOR])) ethnicGroupTemp.Add(new CWE_DataType(rep, encodingChars, false)); 
                    // 23rd Value: Birth Place (ST)
                    else if (i == 22)
                        this.birthPlace = new ST_DataType(tmp[i], encodingChars, false); 
                    // 24th Value: Multiple Birth Indicator (ID)
                    else if (i == 23)
                        this.multipleBirthIndicator = new ID_DataType(tmp[i], encodingChars, false); 
                    // 25th Value: Birth Order (NM)
                    else if (i == 24)
                        this.birthOrder = new NM_DataType(tmp[i], encodingChars, false); 
                    // 26th Value: Citizenship (CWE)
                    else if (i == 25)
                        foreach (string rep in tmp[i].Split(encodingChars[REPETITION_SEPERATOR])) citizenshipTemp.Add(new CWE_DataType(rep, encodingChars, false)); 
                    // 27th Value: Veterans Military Status (CWE)
                    else if (i == 26)
                        this.veteransMilitaryStatus = new CWE_DataType(tmp[i], encodingChars, false); 
                    // 28th Value: Nationality (ID)
                    else if (i == 27)
                        this.nationality = tmp[i]; // Andere Vorgaben ignorieren.
                    // 29th Value: Patient Death Date and Time (DTM)
                    else if (i == 28)
                        this.patientDeathDateAndTime = new DTM_DataType(tmp[i], encodingChars, false); 
                    // 30th Value: Patient Death Indicator (ID)
                    else if (i == 29)
                        this.patientDeathIndicator = new ID_DataType(tmp[i], encodingChars, false); 
                    // 31st Value: Identity Unknown Indicator (ID)
                    else if (i == 30)
                        this.identityUnknownIndicator = new ID_DataType(tmp[i], encodingChars, false); 
                    // 32nd Value: Identity Reliability Code (CWE)
                    else if (i == 31)
                        foreach (string rep in tmp[i].Split(encodingChars[REPETITION_SEPERATOR])) identityReliabilityCodeTemp.Add(new CWE_DataType(rep, encodingChars, false)); 
                    // 33rd Value: Last Update Date/Time (DTM)
                    else if (i == 32)
                        this.lastUpdateDateTime = new DTM_DataType(tmp[i], encodingChars, false); 
                    // 34th Value: Last Update Facility (HD)
                    else if (i == 33)
                        this.lastUpdateFacility = new HD_DataType(tmp[i], encodingChars, false); 
                    // 35th Value: Species Code (CWE)
                    else if (i == 34)
                        this.speciesCode = new CWE_DataType(tmp[i], encodingChars, false); 
                    // 36th Value: Breed Code (CWE)
                    else if (i == 35)
                        this.breedCode = new CWE_DataType(tmp[i], encodingChars, false); 
                    // 37th Value: Strain (ST)
                    else if (i == 36)
                        this.strain = new ST_DataType(tmp[i], encodingChars, false); 
                    // 38th Value: Production Class Code (CWE)
                    else if (i == 37)
                        foreach (string rep in tmp[i].Split(encodingChars[REPETITION_SEPERATOR])) productionClassCodeTemp.Add(new CWE_DataType(rep, encodingChars, false)); 
                    // 39th Value: Tribal Citizenship (CWE)
                    else if (i == 38)
                        foreach (string rep in tmp[i].Split(encodingChars[REPETITION_SEPERATOR])) tribalCitizenshipTemp.Add(new CWE_DataType(rep, encodingChars, false)); 
                    // 40th Value: Patient Telecommunication Information (XTN)
                    else if (i == 39)
                        foreach (string rep in tmp[i].Split(encodingChars[REPETITION_SEPERATOR])) patientTelecommunicationInformationTemp.Add(new XTN_DataType(rep, encodingChars, false)); 
                    
                }

            }
            /*-----------------------------------------------------------*/
            /* Add the List with Repeats as separeted Fields to the List */
            /*-----------------------------------------------------------*/
            this.patientIdentifierList              = patientIdentifierListTemp.ToArray();
            // Each repetition, split on encodingChars[REPETITION_SEPERATOR] in the loop, became its own element.
            // Splitting into components is left to the data type constructor.
            this.patientName                        = patientNameTemp.ToArray();
            this.motherSMaidenName                  = motherSMaidenNameTemp.ToArray();
            this.race                               = raceTemp.ToArray();
            this.patientAddress                     = patientAddressTemp.ToArray();
            this.phoneNumberHome                    = phoneNumberHomeTemp.ToArray();
            this.phoneNumberBusiness                = phoneNumberBusinessTemp.ToArray();
            this.motherSIdentifier                  = motherSIdentifierTemp.ToArray();
            this.ethnicGroup                        = ethnicGroupTemp.ToArray();
            this.citizenship                        = citizenshipTemp.ToArray();
            this.identityReliabilityCode            = identityReliabilityCodeTemp.ToArray();
            this.productionClassCode                = productionClassCodeTemp.ToArray();
            this.tribalCitizenship                  = tribalCitizenshipTemp.ToArray();
            this.patientTelecommunicationInformation= patientTelecommunicationInformationTemp.ToArray();
        }

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <param name="fieldSeperator">The field seperator.</param>
        /// <param name="encodingChars">The encoding chars.</param>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // str holds the finished output. field is a scratch buffer. When a field is null, its
            // separator is left waiting in field rather than written to str. The next field that
            // has a value appends its own separator to the same buffer and then flushes
            // everything, so gaps keep their positions. Separators still waiting at the end are
            // never written, which trims empty trailing fields.
            StringBuilder str = new StringBuilder();
            StringBuilder field = new StringBuilder();
            
            char c = fieldSeperator;

            // The output always starts with the segment name and one separator, even when every
            // field is null.
            str.Append("PID" + c);

            // There is no leading separator here, because the one after "PID" already opens field
            // 1. When the Set ID is null, nothing is added, and field 2's own separator leaves
            // field 1 empty: "PID||x".
            if (this.setIdPid != null)
            {
    			field.Append(this.setIdPid.ToString(encodingChars, false));
                str.Append(field);
                field = new StringBuilder();
            }
    
		
            // Null means the field is absent. An empty string is not null, so it still writes its
            // separator immediately and does not wait in the buffer.
            if (this.patientId != null)
            {
                field.Append(c);
		        field.Append(this.patientId);
                str.Append(field);
                field = new StringBuilder();
            }
            else
	            field.Append(c);

				
            // A null array and an empty array are written the same way: as an empty field.
            if (this.patientIdentifierList != null && this.patientIdentifierList.Count() != 0)
            {
                field.Append(c);
                str.Append(field);
                field = new StringBuilder();

                // Repeat Values as array of Strings
                foreach (var dataType in patientIdentifierList)
                {
					// field was just reset, so the first repeat gets no separator. Each later
					// repeat is preceded by encodingChars[REPETITION_SEPERATOR]. For example, two entries "A" and "B"
					// with the default characters give "A~B". This test looks at the buffer
					// length, so it stops adding separators while every repeat written so far has
					// been empty.
					if (field.Length != 0) 
						field.Append(encodingChars[REPETITION_SEPERATOR]); 
					field.Append(dataType.ToString(encodingChars, false));
				}
                str.Append(field);
                field = new StringBuilder();
            }
            else
            {
                // Unlike most null branches, this one writes its separator straight to str,
                // together with any separators still waiting. Output therefore always reaches at
                // least field 3. Example: Set ID "1", one identifier "123", everything else null
                // gives "PID|1||123||".
                field.Append(c);
                str.Append(field);
                field = new StringBuilder();
            }

				
            if (this.alternatePatientIdPid != null)
            {
                field.Append(c);
		        field.Append(this.alternatePatientIdPid);
                str.Append(field);
                field = new StringBuilder();
            }
            else
	            field.Append(c);
					
			
            if (this.patientName != null && this.patientName.Count() != 0)
            {
                field.Append(c);
                str.Append(field);
                field = new StringBuilder();

                // Repeat Values as array of Strings
                foreach (var dataType in patientName)
                {
					if (field.Length != 0) 
						field.Append(encodingChars[REPETITION_SEPERATOR]); 
					field.Append(dataType.ToString(encodingChars, false));
				}
                str.Append(field);
                field = new StringBuilder();
            }
            else
            {
                // This branch also writes immediately, so field 5 is always present in the output.
                // Trailing trimming can only drop fields 6 through 40.
                field.Append(c);
                str.Append(field);
                field = new StringBuilder();
            }

				
            // From this field on, every null or empty value only leaves its separator waiting. If
            // nothing after it has a value, the separators are discarded at the end.
            if (this.motherSMaidenName != null && this.motherSMaidenName.Count() != 0)
            {
                field.Append(c);
                str.Append(field);
                field = new StringBuilder();

                // Repeat Values as array of Strings
                foreach (var dataType in motherSMaidenName)
                {
					if (field.Length != 0) 
						field.Append(encodingChars[REPETITION_SEPERATOR]); 
					field.Append(dataType.ToString(encodingChars, false));
				}
                str.Append(field);
                field = new StringBuilder();
            }
            else
	            field.Append(c);

				
            // Date and coded fields are written through their data type's ToString with the same
            // encoding characters. The output therefore uses the caller's delimiters, not
            // necessarily the ones the segment was parsed with.
            if (this.dateTimeOfBirth != null)
            {
                field.Append(c);
				field.Append(this.dateTimeOfBirth.ToString(encodingChars, false));
                str.Append(field);
                field = new StringBuilder();
            }
            else
	            field.Append(c);

				
            if (this.administrativeSex != null)
            {
                field.Append(c);
				field.Append(this.administrativeSex.ToString(encodingChars, false));
                str.Append(field);
                field = new StringBuilder();
            }
            else
	            field.Append(c);

				
            if (this.patientAlias != null)
            {
                field.Append(c);
		        field.Append(this.patientAlias);
                str.Append(field);
                field = new StringBuilder();
            }
            else
	            field.Append(c);


            // Same pattern as the other repeatable fields. The repeats are joined with the
            // repetition character, and a null or empty array only leaves its separator waiting.
            if (this.race != null && this.race.Count() != 0)
            {
                field.Append(c);
                str.Append(field);
                field = new StringBuilder();

                // Repeat Values as array of Strings
                foreach (var dataType in race)
                {
					if (field.Length != 0) 
						field.Append(encodingChars[REPETITION_SEPERATOR]); 
					field.Append(dataType.ToString(encodingChars, false));
				}
                str.Append(field);
                field = new StringBuilder();
            }
            else
	            field.Append(c);

				
            if (this.patientAddress != null && this.patientAddress.Count() != 0)
            {
                field.Append(c);
                str.Append(field);
                field = new StringBuilder();

                // Repeat Values as array of Strings
                foreach (var dataType in patientAddress)
                {
					if (field.Length != 0) 
						field.Append(encodingChars[REPETITION_SEPERATOR]); 
					field.Append(dataType.ToString(encodingChars, false));
				}
                str.Append(field);
                field = new StringBuilder();
            }
            else
	            field.Append(c);

				
            if (this.countyCode != null)
            {
                field.Append(c);
		        field.Append(this.countyCode);
                str.Append(field);
                field = new StringBuilder();
            }
            else
	            field.Append(c);

				
            if (this.phoneNumberHome != null && this.phoneNumberHome.Count() != 0)
            {
                field.Append(c);
                str.Append(field);
                field = new StringBuilder();

                // Repeat Values as array of Strings
                foreach (var dataType in phoneNumberHome)
                {
					if (field.Length != 0) 
						field.Append(encodingChars[REPETITION_SEPERATOR]); 
					field.Append(dataType.ToString(encodingChars, false));
				}
                str.Append(field);
                field = new StringBuilder();
            }
            else
	            field.Append(c);

				
            if (this.phoneNumberBusiness != null && this.phoneNumberBusiness.Count() != 0)
            {
                field.Append(c);
                str.Append(field);
                field = new StringBuilder();

                // Repeat Values as array of Strings
                foreach (var dataType in phoneNumberBusiness)
                {
					if (field.Length != 0) 
						field.Append(encodingChars[REPETITION_SEPERATOR]); 
					field.Append(dataType.ToString(encodingChars, false));
				}
                str.Append(field);
                field = new StringBuilder();
            }
            else
	            field.Append(c);

				
            if (this.primaryLanguage != null)
            {
                field.Append(c);
				field.Append(this.primaryLanguage.ToString(encodingChars, false));
                str.Append(field);
                field = new StringBuilder();
            }
            else
	            field.Append(c);

				
            if (this.maritalStatus != null)
            {
                field.Append(c);
				field.Append(this.maritalStatus.ToString(encodingChars, false));
                str.Append(field);
                field = new StringBuilder();
            }
            else
	            field.Append(c);

				
            if (this.religion != null)
            {
                field.Append(c);
				field.Append(this.religion.ToString(encodingChars, false));
                str.Append(field);
                field = new StringBuilder();
            }
            else
	            field.Append(c);

				
            if (this.patientAccountNumber != null)
            {
                field.Append(c);
				field.Append(this.patientAccountNumber.ToString(encodingChars, false));
                str.Append(field);
                field = new StringBuilder();
            }
            else
	            field.Append(c);

				
            if (this.ssnNumberPatient != null)
            {
                field.Append(c);
		        field.Append(this.ssnNumberPatient);
                str.Append(field);
                field = new StringBuilder();
            }
            else
	            field.Append(c);

				
            if (this.driverSLicenseNumberPatient != null)
            {
                field.Append(c);
		        field.Append(this.driverSLicenseNumberPatient);
                str.Append(field);
                field = new StringBuilder();
            }
            else
	            field.Append(c);

				
            if (this.motherSIdentifier != null && this.motherSIdentifier.Count() != 0)
            {
                field.Append(c);
                str.Append(field);
                field = new StringBuilder();

                // Repeat Values as array of Strings
                foreach (var dataType in motherSIdentifier)
                {
					if (field.Length != 0) 
						field.Append(encodingChars[REPETITION_SEPERATOR]); 
					field.Append(dataType.ToString(encodingChars, false));
				}
                str.Append(field);
                field = new StringBuilder();
            }
            else
	            field.Append(c);

				
            if (this.ethnicGroup != null && this.ethnicGroup.Count() != 0)
            {
                field.Append(c);
                str.Append(field);
                field = new StringBuilder();

                // Repeat Values as array of Strings
                foreach (var dataType in ethnicGroup)
                {
					if (field.Length != 0) 
						field.Append(encodingChars[REPETITION_SEPERATOR]); 
					field.Append(dataType.ToString(encodingChars, false));
				}
                str.Append(field);
                field = new StringBuilder();
            }
            else
	            field.Append(c);

				
            if (this.birthPlace != null)
            {
                field.Append(c);
				field.Append(this.birthPlace.ToString(encodingChars, false));
                str.Append(field);
                field = new StringBuilder();
            }
            else
	            field.Append(c);

				
            if (this.multipleBirthIndicator != null)
            {
                field.Append(c);
				field.Append(this.multipleBirthIndicator.ToString(encodingChars, false));
                str.Append(field);
                field = new StringBuilder();
            }
            else
	            field.Append(c);

				
            if (this.birthOrder != null)
            {
                field.Append(c);
				field.Append(this.birthOrder.ToString(encodingChars, false));
                str.Append(field);
                field = new StringBuilder();
            }
            else
	            field.Append(c);

				
            if (this.citizenship != null && this.citizenship.Count() != 0)
            {
                field.Append(c);
                str.Append(field);
                field = new StringBuilder();

                // Repeat Values as array of Strings
                foreach (var dataType in citizenship)
                {
					if (field.Length != 0) 
						field.Append(encodingChars[REPETITION_SEPERATOR]); 
					field.Append(dataType.ToString(encodingChars, false));
				}
                str.Append(field);
                field = new StringBuilder();
            }
            else
	            field.Append(c);

				
            if (this.veteransMilitaryStatus != null)
            {
                field.Append(c);
				field.Append(this.veteransMilitaryStatus.ToString(encodingChars, false));
                str.Append(field);
                field = new StringBuilder();
            }
            else
	            field.Append(c);

				
            if (this.nationality != null)
            {
                field.Append(c);
		        field.Append(this.nationality);
                str.Append(field);
                field = new StringBuilder();
            }
            else
	            field.Append(c);

				
            if (this.patientDeathDateAndTime != null)
            {
                field.Append(c);
				field.Append(this.patientDeathDateAndTime.ToString(encodingChars, false));
                str.Append(field);
                field = new StringBuilder();
            }
            else
	            field.Append(c);

				
            if (this.patientDeathIndicator != null)
            {
                field.Append(c);
				field.Append(this.patientDeathIndicator.ToString(encodingChars, false));
                str.Append(field);
                field = new StringBuilder();
            }
            else
	            field.Append(c);

				
            if (this.identityUnknownIndicator != null)
            {
                field.Append(c);
				field.Append(this.identityUnknownIndicator.ToString(encodingChars, false));
                str.Append(field);
                field = new StringBuilder();
            }
            else
	            field.Append(c);

				
            if (this.identityReliabilityCode != null && this.identityReliabilityCode.Count() != 0)
            {
                field.Append(c);
                str.Append(field);
                field = new StringBuilder();

                // Repeat Values as array of Strings
                foreach (var dataType in identityReliabilityCode)
                {
					if (field.Length != 0) 
						field.Append(encodingChars[REPETITION_SEPERATOR]); 
					field.Append(dataType.ToString(encodingChars, false));
				}
                str.Append(field);
                field = new StringBuilder();
            }
            else
	            field.Append(c);

				
            if (this.lastUpdateDateTime != null)
            {
                field.Append(c);
				field.Append(this.lastUpdateDateTime.ToString(encodingChars, false));
                str.Append(field);
                field = new StringBuilder();
            }
            else
	            field.Append(c);

				
            if (this.lastUpdateFacility != null)
            {
                field.Append(c);
				field.Append(this.lastUpdateFacility.ToString(encodingChars, false));
                str.Append(field);
                field = new StringBuilder();
            }
            else
	            field.Append(c);

				
            if (this.speciesCode != null)
            {
                field.Append(c);
				field.Append(this.speciesCode.ToString(encodingChars, false));
                str.Append(field);
                field = new StringBuilder();
            }
            else
	            field.Append(c);

				
            if (this.breedCode != null)
            {
                field.Append(c);
				field.Append(this.breedCode.ToString(encodingChars, false));
                str.Append(field);
                field = new StringBuilder();
            }
            else
	            field.Append(c);

				
            if (this.strain != null)
            {
                field.Append(c);
				field.Append(this.strain.ToString(encodingChars, false));
                str.Append(field);
                field = new StringBuilder();
            }
            else
	            field.Append(c);

				
            if (this.productionClassCode != null && this.productionClassCode.Count() != 0)
            {
                field.Append(c);
                str.Append(field);
                field = new StringBuilder();

                // Repeat Values as array of Strings
                foreach (var dataType in productionClassCode)
                {
					if (field.Length != 0) 
						field.Append(encodingChars[REPETITION_SEPERATOR]); 
					field.Append(dataType.ToString(encodingChars, false));
				}
                str.Append(field);
                field = new StringBuilder();
            }
            else
	            field.Append(c);

				
            if (this.tribalCitizenship != null && this.tribalCitizenship.Count() != 0)
            {
                field.Append(c);
                str.Append(field);
                field = new StringBuilder();

                // Repeat Values as array of Strings
                foreach (var dataType in tribalCitizenship)
                {
					if (field.Length != 0) 
						field.Append(encodingChars[REPETITION_SEPERATOR]); 
					field.Append(dataType.ToString(encodingChars, false));
				}
                str.Append(field);
                field = new StringBuilder();
            }
            else
	            field.Append(c);

				
            // This is the last field written (field 40). Any separators still waiting in field
            // after this point are left out of the result.
            if (this.patientTelecommunicationInformation != null && this.patientTelecommunicationInformation.Count() != 0)
            {
                field.Append(c);
                str.Append(field);
                field = new StringBuilder();

                // Repeat Values as array of Strings
                foreach (var dataType in patientTelecommunicationInformation)
                {
					if (field.Length != 0) 
						field.Append(encodingChars[REPETITION_SEPERATOR]); 
					field.Append(dataType.ToString(encodingChars, false));
				}
                str.Append(field);
                field = new StringBuilder();
            }
            else
	            field.Append(c);

            // Only str is returned. Anything still held in field is the separators of empty
            // trailing fields, which are dropped on purpose.
            return str.ToString();
        }
    }
}
