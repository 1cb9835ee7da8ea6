/*
 * Holds one HL7 NK1 segment as 41 typed fields and converts it between delimited text and objects.
 * Parser takes the field list from the base type's RemoveSegHeadAndSplit and walks it by index,
 * building one data-type object per non-empty field. Repeating fields are split on the repetition
 * character and collected into arrays. The public properties are plain get/set pairs over the
 * private fields, and both methods share that state: Parser writes through the setters and
 * SegmentToString reads the getters. SegmentToString writes the fields back in the same order
 * Parser reads them and leaves out trailing absent fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Segments
{
    /// <summary>Segment
    /// </summary>
    public class NK1_Segment : Segment
    {
        /// <summary>
        /// Filled from index 0 of the split fields. SegmentToString writes it straight after "NK1"
        /// and the field separator with no separator of its own, so it comes out as the first
        /// field. Parser leaves it untouched when index 0 is empty.
        /// </summary>
        private DataTypes.SI_DataType _setIdNk1;
        /// <summary>
        /// First repeating field, read from index 1 with one XPN entry per repetition. Once Parser
        /// completes it is an array, empty when the text had nothing there. It is null only on an
        /// instance that was never parsed, or when a caller assigns null.
        /// </summary>
        private DataTypes.XPN_DataType[] _name;
        /// <summary>
        /// Read from index 2 as one CWE value with no repetition split. A blank index 2 does not
        /// clear it, because Parser skips empty items instead of resetting single-value fields.
        /// </summary>
        private DataTypes.CWE_DataType _relationship;
        /// <summary>
        /// Index 3, repeating, with one XAD entry per repetition.
        /// </summary>
        private DataTypes.XAD_DataType[] _address;
        /// <summary>
        /// Index 4 and the next field, index 5, are both XTN arrays, parsed and written by
        /// identical code. Only their position in the segment tells them apart.
        /// </summary>
        private DataTypes.XTN_DataType[] _phoneNumber;
        private DataTypes.XTN_DataType[] _businessPhoneNumber;
        /// <summary>
        /// Index 6, single CWE value.
        /// </summary>
        private DataTypes.CWE_DataType _contactRole;
        /// <summary>
        /// Indices 7 and 8 both hold DT values. Start comes before end in both the parse and the
        /// output order, and nothing in this class compares the two.
        /// </summary>
        private DataTypes.DT_DataType _startDate;
        private DataTypes.DT_DataType _endDate;
        /// <summary>
        /// Indices 9, 10 and 11 are single values of three different types, each built from the
        /// whole field text without a repetition split.
        /// </summary>
        private DataTypes.ST_DataType _nextOfKinAssociatedPartiesJobTitle;
        private DataTypes.JCC_DataType _nextOfKinAssociatedPartiesJobCodeClass;
        private DataTypes.CX_DataType _nextOfKinAssociatedPartiesEmployeeNumber;
        /// <summary>
        /// Index 12, repeating, with one XON entry per repetition.
        /// </summary>
        private DataTypes.XON_DataType[] _organizationNameNk1;
        /// <summary>
        /// Indices 13, 14 and 15 are single values. Index 15 is the only DTM-typed field in the
        /// segment.
        /// </summary>
        private DataTypes.CWE_DataType _maritalStatus;
        private DataTypes.CWE_DataType _administrativeSex;
        private DataTypes.DTM_DataType _dateTimeOfBirth;
        /// <summary>
        /// Indices 16, 17 and 18 are consecutive repeating CWE fields. The loop over each one in
        /// SegmentToString joins its entries with the repetition character.
        /// </summary>
        private DataTypes.CWE_DataType[] _livingDependency;
        private DataTypes.CWE_DataType[] _ambulatoryStatus;
        private DataTypes.CWE_DataType[] _citizenship;
        /// <summary>
        /// Indices 19 to 24 are single values. Index 22 is the only ID-typed field.
        /// </summary>
        private DataTypes.CWE_DataType _primaryLanguage;
        private DataTypes.CWE_DataType _livingArrangement;
        private DataTypes.CWE_DataType _publicityCode;
        private DataTypes.ID_DataType _protectionIndicator;
        private DataTypes.CWE_DataType _studentIndicator;
        private DataTypes.CWE_DataType _religion;
        /// <summary>
        /// Index 25, repeating XPN, parsed the same way as the name at index 1.
        /// </summary>
        private DataTypes.XPN_DataType[] _motherSMaidenName;
        /// <summary>
        /// Index 26, a single CWE value, while the neighbouring index 27 is read as a repeating CWE
        /// array.
        /// </summary>
        private DataTypes.CWE_DataType _nationality;
        private DataTypes.CWE_DataType[] _ethnicGroup;
        /// <summary>
        /// Indices 28 to 32 are five consecutive repeating fields (CWE, XPN, XTN, XAD and CX).
        /// </summary>
        private DataTypes.CWE_DataType[] _contactReason;
        private DataTypes.XPN_DataType[] _contactPersonSName;
        private DataTypes.XTN_DataType[] _contactPersonSTelephoneNumber;
        private DataTypes.XAD_DataType[] _contactPersonSAddress;
        private DataTypes.CX_DataType[] _nextOfKinAssociatedPartySIdentifiers;
        /// <summary>
        /// Index 33, single CWE value.
        /// </summary>
        private DataTypes.CWE_DataType _jobStatus;
        /// <summary>
        /// Index 34 is the last repeating field. Every field after it is read as a single value.
        /// </summary>
        private DataTypes.CWE_DataType[] _race;
        private DataTypes.CWE_DataType _handicap;
        /// <summary>
        /// Indices 36 and 37 are the two ST fields near the end, stored as single values without a
        /// repetition split.
        /// </summary>
        private DataTypes.ST_DataType _contactPersonSocialSecurityNumber;
        private DataTypes.ST_DataType _nextOfKinBirthPlace;
        private DataTypes.CWE_DataType _vipIndicator;
        private DataTypes.XTN_DataType _nextOfKinTelecommunicationInformation;
        /// <summary>
        /// Index 40, the highest index Parser maps. Text fields beyond it match no branch and are
        /// dropped, so they never reach SegmentToString.
        /// </summary>
        private DataTypes.XTN_DataType _contactPersonSTelecommunicationInformation;

        /// <summary>
        /// SI 
        ///Set ID - NK
        /// </summary>
        public DataTypes.SI_DataType setIdNk1
        {
            get
            {
                // Returns null until a caller sets it or Parser meets a non-empty index 0.
                return _setIdNk1;
            }
            set
            {
                _setIdNk1 = value;
            }
        }

        /// <summary>
        /// XPN 
        ///(公司)名称
        /// </summary>
        public DataTypes.XPN_DataType[] name
        {
            get
            {
                // Returns the stored array itself; assignment of an array in C# stores a
                // reference. Changes a caller makes to its elements therefore show up in the next
                // SegmentToString.
                return _name;
            }
            set
            {
                // Assigning null or an empty array makes SegmentToString treat the name field as
                // absent. Both cases go down the same branch there.
                _name = value;
            }
        }

        /// <summary>
        /// CWE 
        ///关系
        /// </summary>
        public DataTypes.CWE_DataType relationship
        {
            get
            {
                return _relationship;
            }
            set
            {
                // Setting null removes the relationship from the output. An empty separator is
                // kept in its place only if some later field is present.
                _relationship = value;
            }
        }

        /// <summary>
        /// XAD 
        ///地址
        /// </summary>
        public DataTypes.XAD_DataType[] address
        {
            get
            {
                return _address;
            }
            set
            {
                _address = value;
            }
        }

        /// <summary>
        /// XTN 
        ///电话号码
        /// </summary>
        public DataTypes.XTN_DataType[] phoneNumber
        {
            get
            {
                return _phoneNumber;
            }
            set
            {
                // The parse path assigns the array built from the list at the end of Parser. A
                // direct assignment here is written out unchanged by SegmentToString.
                _phoneNumber = value;
            }
        }

        /// <summary>
        /// XTN 
        ///业务电话号码
        /// </summary>
        public DataTypes.XTN_DataType[] businessPhoneNumber
        {
            get
            {
                return _businessPhoneNumber;
            }
            set
            {
                _businessPhoneNumber = value;
            }
        }

        /// <summary>
        /// CWE 
        ///联系人角色
        /// </summary>
        public DataTypes.CWE_DataType contactRole
        {
            get
            {
                return _contactRole;
            }
            set
            {
                _contactRole = value;
            }
        }

        /// <summary>
        /// DT 
        ///开始日期
        /// </summary>
        public DataTypes.DT_DataType startDate
        {
            get
            {
                return _startDate;
            }
            set
            {
                _startDate = value;
            }
        }

        /// <summary>
        /// DT 
        ///结束日期
        /// </summary>
        public DataTypes.DT_DataType endDate
        {
            get
            {
                return _endDate;
            }
            set
            {
                _endDate = value;
            }
        }

        /// <summary>
        /// ST 
        ///Next of Kin / Associated Parties Job Title
        /// </summary>
        public DataTypes.ST_DataType nextOfKinAssociatedPartiesJobTitle
        {
            get
            {
                return _nextOfKinAssociatedPartiesJobTitle;
            }
            set
            {
                _nextOfKinAssociatedPartiesJobTitle = value;
            }
        }

        /// <summary>
        /// JCC 
        ///Next of Kin / Associated Parties Job Code/Class
        /// </summary>
        public DataTypes.JCC_DataType nextOfKinAssociatedPartiesJobCodeClass
        {
            get
            {
                return _nextOfKinAssociatedPartiesJobCodeClass;
            }
            set
            {
                _nextOfKinAssociatedPartiesJobCodeClass = value;
            }
        }

        /// <summary>
        /// CX 
        ///Next of Kin / Associated Parties Employee Number
        /// </summary>
        public DataTypes.CX_DataType nextOfKinAssociatedPartiesEmployeeNumber
        {
            get
            {
                return _nextOfKinAssociatedPartiesEmployeeNumber;
            }
            set
            {
                _nextOfKinAssociatedPartiesEmployeeNumber = value;
            }
        }

        /// <summary>
        /// XON 
        ///Organization Name - NK
        /// </summary>
        public DataTypes.XON_DataType[] organizationNameNk1
        {
            get
            {
                return _organizationNameNk1;
            }
            set
            {
                _organizationNameNk1 = value;
            }
        }

        /// <summary>
        /// CWE 
        ///Marital Status
        /// </summary>
        public DataTypes.CWE_DataType maritalStatus
        {
            get
            {
                return _maritalStatus;
            }
            set
            {
                _maritalStatus = value;
            }
        }

        /// <summary>
        /// CWE 
        ///Sex
        /// </summary>
        public DataTypes.CWE_DataType administrativeSex
        {
            get
            {
                return _administrativeSex;
            }
            set
            {
                _administrativeSex = value;
            }
        }

        /// <summary>
        /// DTM 
        ///Date/Time of Birth
        /// </summary>
        public DataTypes.DTM_DataType dateTimeOfBirth
        {
            get
            {
                return _dateTimeOfBirth;
            }
            set
            {
                _dateTimeOfBirth = value;
            }
        }

        /// <summary>
        /// CWE 
        ///Living Dependency
        /// </summary>
        public DataTypes.CWE_DataType[] livingDependency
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
        /// CWE 
        ///Ambulatory Status
        /// </summary>
        public DataTypes.CWE_DataType[] ambulatoryStatus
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
        /// CWE 
        ///Citizenship
        /// </summary>
        public DataTypes.CWE_DataType[] citizenship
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
        /// CWE 
        ///Primary Language
        /// </summary>
        public DataTypes.CWE_DataType primaryLanguage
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
        /// CWE 
        ///Living Arrangement
        /// </summary>
        public DataTypes.CWE_DataType livingArrangement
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
        /// CWE 
        ///Publicity Code
        /// </summary>
        public DataTypes.CWE_DataType publicityCode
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
        /// ID 
        ///Protection Indicator
        /// </summary>
        public DataTypes.ID_DataType protectionIndicator
        {
            get
            {
                return _protectionIndicator;
            }
            set
            {
                // Holds the only ID-typed value. SegmentToString writes it through its
                // ToString(encodingChars) like every other single field.
                _protectionIndicator = value;
            }
        }

        /// <summary>
        /// CWE 
        ///Student Indicator
        /// </summary>
        public DataTypes.CWE_DataType studentIndicator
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
        /// CWE 
        ///Religion
        /// </summary>
        public DataTypes.CWE_DataType religion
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
        /// XPN 
        ///Mother's Maiden Name
        /// </summary>
        public DataTypes.XPN_DataType[] motherSMaidenName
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
        /// CWE 
        ///民族
        /// </summary>
        public DataTypes.CWE_DataType nationality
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
        /// CWE 
        ///种族
        /// </summary>
        public DataTypes.CWE_DataType[] ethnicGroup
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
        /// CWE 
        ///Contact Reason
        /// </summary>
        public DataTypes.CWE_DataType[] contactReason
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
        /// XPN 
        ///Contact Person's Name
        /// </summary>
        public DataTypes.XPN_DataType[] contactPersonSName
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
        /// XTN 
        ///Contact Person's Telephone Number
        /// </summary>
        public DataTypes.XTN_DataType[] contactPersonSTelephoneNumber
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
        /// XAD 
        ///Contact Person's Address
        /// </summary>
        public DataTypes.XAD_DataType[] contactPersonSAddress
        {
            get
            {
                return _contactPersonSAddress;
            }
            set
            {
                _contactPersonSAddress = value;
            }
        }

        /// <summary>
        /// CX 
        ///Next of Kin/Associated Parties'Identifiers
        /// </summary>
        public DataTypes.CX_DataType[] nextOfKinAssociatedPartySIdentifiers
        {
            get
            {
                return _nextOfKinAssociatedPartySIdentifiers;
            }
            set
            {
                _nextOfKinAssociatedPartySIdentifiers = value;
            }
        }

        /// <summary>
        /// CWE 
        ///Job Status
        /// </summary>
        public DataTypes.CWE_DataType jobStatus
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
        /// CWE 
        ///Race
        /// </summary>
        public DataTypes.CWE_DataType[] race
        {
            get
            {
                return _race;
            }
            set
            {
                // Parser replaces this with a fresh array on every run, so an earlier race array
                // is discarded even when the new text has no races.
                _race = value;
            }
        }

        /// <summary>
        /// CWE 
        ///Handicap
        /// </summary>
        public DataTypes.CWE_DataType handicap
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
        /// ST 
        ///Contact Person's Social Security Number
        /// </summary>
        public DataTypes.ST_DataType contactPersonSocialSecurityNumber
        {
            get
            {
                return _contactPersonSocialSecurityNumber;
            }
            set
            {
                _contactPersonSocialSecurityNumber = value;
            }
        }

        /// <summary>
        /// ST 
        ///Next of Kin Birth Place
        /// </summary>
        public DataTypes.ST_DataType nextOfKinBirthPlace
        {
            get
            {
                return _nextOfKinBirthPlace;
            }
            set
            {
                _nextOfKinBirthPlace = value;
            }
        }

        /// <summary>
        /// CWE 
        ///VIP Indicator
        /// </summary>
        public DataTypes.CWE_DataType vipIndicator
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
        /// XTN 
        ///Next of Kin Telecommunication Information
        /// </summary>
        public DataTypes.XTN_DataType nextOfKinTelecommunicationInformation
        {
            get
            {
                return _nextOfKinTelecommunicationInformation;
            }
            set
            {
                _nextOfKinTelecommunicationInformation = value;
            }
        }

        /// <summary>
        /// XTN 
        ///Contact Person's Telecommunication Information
        /// </summary>
        public DataTypes.XTN_DataType contactPersonSTelecommunicationInformation
        {
            get
            {
                return _contactPersonSTelecommunicationInformation;
            }
            set
            {
                // The last field SegmentToString considers. If this is null, the separators held
                // for any absent fields before it are dropped.
                _contactPersonSTelecommunicationInformation = value;
            }
        }


        /// <summary>
        /// Leaves every field null. SegmentToString on such an instance returns just "NK1" followed
        /// by the field separator.
        /// </summary>
        public NK1_Segment()
        {
        }

        /// <summary>
        /// Uses '|' as the field separator and the four characters ^ ~ \ &amp; as encoding
        /// characters. The same array is handed to every data-type constructor during parsing.
        /// </summary>
        public NK1_Segment(string str)
        {
            // SegmentParser belongs to the base Segment type and receives the text with these
            // default characters.
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// For text that uses other separators. The encodingChars array must be long enough for the
        /// REPETITION_SEPERATOR index used in Parser, or the split there throws.
        /// </summary>
        public NK1_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            // Same call as the default constructor, but with the caller's separators.
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Maps field index i to the (i+1)th NK1 field, so index 0 is the set ID. Single fields are
        /// built from the whole text; repeating ones are split first. Separators are arguments
        /// rather than fixed, so the text is read with whatever set the caller passes in.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // New, empty lists on every call, one for each of the 16 repeating fields. A repeating
            // field missing from the text therefore ends up as an empty array and overwrites any
            // earlier value.
            List<DataTypes.XPN_DataType> name = new List<DataTypes.XPN_DataType>();
            List<DataTypes.XAD_DataType> address = new List<DataTypes.XAD_DataType>();
            List<DataTypes.XTN_DataType> phoneNumber = new List<DataTypes.XTN_DataType>();
            List<DataTypes.XTN_DataType> businessPhoneNumber = new List<DataTypes.XTN_DataType>();
            List<DataTypes.XON_DataType> organizationNameNk1 = new List<DataTypes.XON_DataType>();
            List<DataTypes.CWE_DataType> livingDependency = new List<DataTypes.CWE_DataType>();
            List<DataTypes.CWE_DataType> ambulatoryStatus = new List<DataTypes.CWE_DataType>();
            List<DataTypes.CWE_DataType> citizenship = new List<DataTypes.CWE_DataType>();
            List<DataTypes.XPN_DataType> motherSMaidenName = new List<DataTypes.XPN_DataType>();
            List<DataTypes.CWE_DataType> ethnicGroup = new List<DataTypes.CWE_DataType>();
            List<DataTypes.CWE_DataType> contactReason = new List<DataTypes.CWE_DataType>();
            List<DataTypes.XPN_DataType> contactPersonSName = new List<DataTypes.XPN_DataType>();
            List<DataTypes.XTN_DataType> contactPersonSTelephoneNumber = new List<DataTypes.XTN_DataType>();
            List<DataTypes.XAD_DataType> contactPersonSAddress = new List<DataTypes.XAD_DataType>();
            List<DataTypes.CX_DataType> nextOfKinAssociatedPartySIdentifiers = new List<DataTypes.CX_DataType>();
            List<DataTypes.CWE_DataType> race = new List<DataTypes.CWE_DataType>();
            // The repeating fields collect into these lists and are copied into arrays at the end.
            // Each index is visited once, and its text is split on the repetition character, so
            // each repetition becomes its own entry in the list.
            string[] items = RemoveSegHeadAndSplit(str, fieldSeperator);
            // Goes through every split field. A segment with fewer than 41 fields simply ends the
            // loop early, leaving the missing single fields as they were.
            for (int i = 0; i < items.Length; i++)
            {
                // An empty string means the field is absent. Skipping it leaves single-value
                // properties at their current value and adds nothing to the repeating lists.
                if (items[i] != "")
                {
                    // String.Split keeps empty entries, so a name field "a~~b" with the default
                    // characters yields three XPN entries, the middle one built from "". A field
                    // of just "~" yields two entries, both from "".
                    if (i == 0)
                        setIdNk1 = new DataTypes.SI_DataType(items[i], encodingChars);
                    else if (i == 1)
                        foreach (string rep in items[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            name.Add(new DataTypes.XPN_DataType(rep, encodingChars));
                    else if (i == 2)
                        relationship = new DataTypes.CWE_DataType(items[i], encodingChars);
                    else if (i == 3)
                        foreach (string rep in items[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            address.Add(new DataTypes.XAD_DataType(rep, encodingChars));
                    else if (i == 4)
                        foreach (string rep in items[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            phoneNumber.Add(new DataTypes.XTN_DataType(rep, encodingChars));
                    else if (i == 5)
                        foreach (string rep in items[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            businessPhoneNumber.Add(new DataTypes.XTN_DataType(rep, encodingChars));
                    else if (i == 6)
                        contactRole = new DataTypes.CWE_DataType(items[i], encodingChars);
                    else if (i == 7)
                        startDate = new DataTypes.DT_DataType(items[i], encodingChars);
                    else if (i == 8)
                        endDate = new DataTypes.DT_DataType(items[i], encodingChars);
                    else if (i == 9)
                        nextOfKinAssociatedPartiesJobTitle = new DataTypes.ST_DataType(items[i], encodingChars);
                    else if (i == 10)
                        nextOfKinAssociatedPartiesJobCodeClass = new DataTypes.JCC_DataType(items[i], encodingChars);
                    else if (i == 11)
                        nextOfKinAssociatedPartiesEmployeeNumber = new DataTypes.CX_DataType(items[i], encodingChars);
                    else if (i == 12)
                        foreach (string rep in items[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            organizationNameNk1.Add(new DataTypes.XON_DataType(rep, encodingChars));
                    else if (i == 13)
                        maritalStatus = new DataTypes.CWE_DataType(items[i], encodingChars);
                    else if (i == 14)
                        administrativeSex = new DataTypes.CWE_DataType(items[i], encodingChars);
                    else if (i == 15)
                        dateTimeOfBirth = new DataTypes.DTM_DataType(items[i], encodingChars);
                    else if (i == 16)
                        foreach (string rep in items[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            livingDependency.Add(new DataTypes.CWE_DataType(rep, encodingChars));
                    else if (i == 17)
                        foreach (string rep in items[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            ambulatoryStatus.Add(new DataTypes.CWE_DataType(rep, encodingChars));
                    else if (i == 18)
                        foreach (string rep in items[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            citizenship.Add(new DataTypes.CWE_DataType(rep, encodingChars));
                    else if (i == 19)
                        primaryLanguage = new DataTypes.CWE_DataType(items[i], encodingChars);
                    else if (i == 20)
                        livingArrangement = new DataTypes.CWE_DataType(items[i], encodingChars);
                    else if (i == 21)
                        publicityCode = new DataTypes.CWE_DataType(items[i], encodingChars);
                    else if (i == 22)
                        protectionIndicator = new DataTypes.ID_DataType(items[i], encodingChars);
                    else if (i == 23)
                        studentIndicator = new DataTypes.CWE_DataType(items[i], encodingChars);
                    else if (i == 24)
                        religion = new DataTypes.CWE_DataType(items[i], encodingChars);
                    else if (i == 25)
                        foreach (string rep in items[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            motherSMaidenName.Add(new DataTypes.XPN_DataType(rep, encodingChars));
                    else if (i == 26)
                        nationality = new DataTypes.CWE_DataType(items[i], encodingChars);
                    else if (i == 27)
                        foreach (string rep in items[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            ethnicGroup.Add(new DataTypes.CWE_DataType(rep, encodingChars));
                    else if (i == 28)
                        foreach (string rep in items[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            contactReason.Add(new DataTypes.CWE_DataType(rep, encodingChars));
                    else if (i == 29)
                        foreach (string rep in items[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            contactPersonSName.Add(new DataTypes.XPN_DataType(rep, encodingChars));
                    else if (i == 30)
                        foreach (string rep in items[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            contactPersonSTelephoneNumber.Add(new DataTypes.XTN_DataType(rep, encodingChars));
                    else if (i == 31)
                        foreach (string rep in items[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            contactPersonSAddress.Add(new DataTypes.XAD_DataType(rep, encodingChars));
                    else if (i == 32)
                        foreach (string rep in items[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            nextOfKinAssociatedPartySIdentifiers.Add(new DataTypes.CX_DataType(rep, encodingChars));
                    else if (i == 33)
                        jobStatus = new DataTypes.CWE_DataType(items[i], encodingChars);
                    else if (i == 34)
                        foreach (string rep in items[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            race.Add(new DataTypes.CWE_DataType(rep, encodingChars));
                    else if (i == 35)
                        handicap = new DataTypes.CWE_DataType(items[i], encodingChars);
                    else if (i == 36)
                        contactPersonSocialSecurityNumber = new DataTypes.ST_DataType(items[i], encodingChars);
                    else if (i == 37)
                        nextOfKinBirthPlace = new DataTypes.ST_DataType(items[i], encodingChars);
                    else if (i == 38)
                        vipIndicator = new DataTypes.CWE_DataType(items[i], encodingChars);
                    else if (i == 39)
                        nextOfKinTelecommunicationInformation = new DataTypes.XTN_DataType(items[i], encodingChars);
                    else if (i == 40)
                        contactPersonSTelecommunicationInformation = new DataTypes.XTN_DataType(items[i], encodingChars);
                }
            }
            // These run after the loop and go through the property setters. After Parser
            // completes, all 16 repeating properties are non-null arrays, possibly empty.
            this.name = name.ToArray();
            this.address = address.ToArray();
            this.phoneNumber = phoneNumber.ToArray();
            this.businessPhoneNumber = businessPhoneNumber.ToArray();
            this.organizationNameNk1 = organizationNameNk1.ToArray();
            this.livingDependency = livingDependency.ToArray();
            this.ambulatoryStatus = ambulatoryStatus.ToArray();
            this.citizenship = citizenship.ToArray();
            this.motherSMaidenName = motherSMaidenName.ToArray();
            this.ethnicGroup = ethnicGroup.ToArray();
            this.contactReason = contactReason.ToArray();
            this.contactPersonSName = contactPersonSName.ToArray();
            this.contactPersonSTelephoneNumber = contactPersonSTelephoneNumber.ToArray();
            this.contactPersonSAddress = contactPersonSAddress.ToArray();
            this.nextOfKinAssociatedPartySIdentifiers = nextOfKinAssociatedPartySIdentifiers.ToArray();
            // Race is the last array copied. Single-value fields were already assigned inside the
            // loop and need no copying.
            this.race = race.ToArray();
        }

        /// <summary>
        /// retStr is the output. eachItemStr holds the separators owed for absent fields and is
        /// appended to retStr only when a later field is present. For example, with only the set ID
        /// "1" and a relationship rendered as R, the name is absent, so one "|" waits. The
        /// relationship block then adds its own "|" and R, giving "NK1|1||R". Separators held for
        /// fields after the last present one are never appended.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // Only this builder is returned. Anything still in eachItemStr at the end is
            // discarded.
            StringBuilder retStr = new StringBuilder();
            // Starts empty because the separator before field 1 is already part of the segment
            // name written to retStr.
            StringBuilder eachItemStr = new StringBuilder();
            char f = fieldSeperator;
            // Writing the separator here is why the set ID block appends no separator, and why a
            // null set ID needs nothing held in eachItemStr.
            retStr.Append("NK1" + f);
            // If this is null, nothing is added. The next present field then starts right after
            // "NK1|", for example "NK1||" when the name is the first present field.
            if (setIdNk1 != null)
            {
                eachItemStr.Append(setIdNk1.ToString(encodingChars));
                retStr.Append(eachItemStr);
                // Reset after every flush so the held separators are not written twice.
                eachItemStr = new StringBuilder();
            }

            // Count() is the LINQ extension over the array. An empty array and null both fall to
            // the else branch, which only holds one separator.
            if (name != null && name.Count() != 0)
            {
                // Adds this field's own separator to any held ones, then flushes them all before
                // the repetitions are written.
                eachItemStr.Append(f);
                retStr.Append(eachItemStr);
                // Reset here so the loop below can use an empty builder to mark that no repetition
                // has been written yet.
                eachItemStr = new StringBuilder();
                foreach (var item in name)
                {
                    // Items of a repeating field are joined with encodingChars[REPETITION_SEPERATOR], which is '~' in
                    // the default encoding characters. eachItemStr was reset just before the loop,
                    // so its length is zero only before the first item. No joiner goes before the
                    // first item. This needs encodingChars to have at least two entries.
                    if (eachItemStr.Length != 0) eachItemStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    eachItemStr.Append(item.ToString(encodingChars));
                }
                // Writes the joined repetitions. With two items rendering as A and B and the
                // default characters, this appends "A~B".
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
            }
            else eachItemStr.Append(f);

            // Single-value pattern: separator, then the value's text, flushed together with any
            // held separators. The value's ToString gets the same encodingChars for its
            // components.
            if (relationship != null)
            {
                eachItemStr.Append(f);
                eachItemStr.Append(relationship.ToString(encodingChars));
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
            }
            else eachItemStr.Append(f);

            // Address repeats, so it follows the same flush-then-join sequence as the name. When a
            // present address comes directly after a present relationship, it adds exactly one
            // separator.
            if (address != null && address.Count() != 0)
            {
                eachItemStr.Append(f);
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
                foreach (var item in address)
                {
                    if (eachItemStr.Length != 0) eachItemStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    eachItemStr.Append(item.ToString(encodingChars));
                }
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
            }
            else eachItemStr.Append(f);

            // Phone numbers at position 5. If both this and the next field are absent, two
            // separators are held until a later field appears.
            if (phoneNumber != null && phoneNumber.Count() != 0)
            {
                eachItemStr.Append(f);
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
                foreach (var item in phoneNumber)
                {
                    if (eachItemStr.Length != 0) eachItemStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    eachItemStr.Append(item.ToString(encodingChars));
                }
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
            }
            else eachItemStr.Append(f);

            // Business phone numbers, position 6, joined with the repetition character like the
            // other XTN array.
            if (businessPhoneNumber != null && businessPhoneNumber.Count() != 0)
            {
                eachItemStr.Append(f);
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
                foreach (var item in businessPhoneNumber)
                {
                    if (eachItemStr.Length != 0) eachItemStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    eachItemStr.Append(item.ToString(encodingChars));
                }
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
            }
            else eachItemStr.Append(f);

            // Position 7. If only the set ID "1" and the contact role C are present, five
            // separators build up and the output is "NK1|1|||||C".
            if (contactRole != null)
            {
                eachItemStr.Append(f);
                eachItemStr.Append(contactRole.ToString(encodingChars));
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
            }
            else eachItemStr.Append(f);

            // Start and end dates, positions 8 and 9, are each written with the DT value's own
            // ToString.
            if (startDate != null)
            {
                eachItemStr.Append(f);
                eachItemStr.Append(startDate.ToString(encodingChars));
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
            }
            else eachItemStr.Append(f);

            if (endDate != null)
            {
                eachItemStr.Append(f);
                eachItemStr.Append(endDate.ToString(encodingChars));
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
            }
            else eachItemStr.Append(f);

            // Positions 10 to 12 are single values written one after another. A null job title
            // followed by a present job code adds two separators in one flush.
            if (nextOfKinAssociatedPartiesJobTitle != null)
            {
                eachItemStr.Append(f);
                eachItemStr.Append(nextOfKinAssociatedPartiesJobTitle.ToString(encodingChars));
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
            }
            else eachItemStr.Append(f);

            if (nextOfKinAssociatedPartiesJobCodeClass != null)
            {
                eachItemStr.Append(f);
                eachItemStr.Append(nextOfKinAssociatedPartiesJobCodeClass.ToString(encodingChars));
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
            }
            else eachItemStr.Append(f);

            if (nextOfKinAssociatedPartiesEmployeeNumber != null)
            {
                eachItemStr.Append(f);
                eachItemStr.Append(nextOfKinAssociatedPartiesEmployeeNumber.ToString(encodingChars));
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
            }
            else eachItemStr.Append(f);

            // Organization names, position 13, the only XON array. It is written only when the
            // array holds at least one entry.
            if (organizationNameNk1 != null && organizationNameNk1.Count() != 0)
            {
                eachItemStr.Append(f);
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
                foreach (var item in organizationNameNk1)
                {
                    if (eachItemStr.Length != 0) eachItemStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    eachItemStr.Append(item.ToString(encodingChars));
                }
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
            }
            else eachItemStr.Append(f);

            // Positions 14 to 16 are single values. A null value here costs one held separator and
            // nothing else.
            if (maritalStatus != null)
            {
                eachItemStr.Append(f);
                eachItemStr.Append(maritalStatus.ToString(encodingChars));
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
            }
            else eachItemStr.Append(f);

            if (administrativeSex != null)
            {
                eachItemStr.Append(f);
                eachItemStr.Append(administrativeSex.ToString(encodingChars));
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
            }
            else eachItemStr.Append(f);

            if (dateTimeOfBirth != null)
            {
                eachItemStr.Append(f);
                eachItemStr.Append(dateTimeOfBirth.ToString(encodingChars));
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
            }
            else eachItemStr.Append(f);

            // Positions 17 to 19 are three repeating CWE fields, each joined separately.
            // Repetitions never cross from one field into the next, because eachItemStr is reset
            // between them.
            if (livingDependency != null && livingDependency.Count() != 0)
            {
                eachItemStr.Append(f);
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
                foreach (var item in livingDependency)
                {
                    if (eachItemStr.Length != 0) eachItemStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    eachItemStr.Append(item.ToString(encodingChars));
                }
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
            }
            else eachItemStr.Append(f);

            if (ambulatoryStatus != null && ambulatoryStatus.Count() != 0)
            {
                eachItemStr.Append(f);
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
                foreach (var item in ambulatoryStatus)
                {
                    if (eachItemStr.Length != 0) eachItemStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    eachItemStr.Append(item.ToString(encodingChars));
                }
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
            }
            else eachItemStr.Append(f);

            if (citizenship != null && citizenship.Count() != 0)
            {
                eachItemStr.Append(f);
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
                foreach (var item in citizenship)
                {
                    if (eachItemStr.Length != 0) eachItemStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    eachItemStr.Append(item.ToString(encodingChars));
                }
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
            }
            else eachItemStr.Append(f);

            // Positions 20 to 25 are six single values written in the order Parser reads indices
            // 19 to 24.
            if (primaryLanguage != null)
            {
                eachItemStr.Append(f);
                eachItemStr.Append(primaryLanguage.ToString(encodingChars));
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
            }
            else eachItemStr.Append(f);

            if (livingArrangement != null)
            {
                eachItemStr.Append(f);
                eachItemStr.Append(livingArrangement.ToString(encodingChars));
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
            }
            else eachItemStr.Append(f);

            if (publicityCode != null)
            {
                eachItemStr.Append(f);
                eachItemStr.Append(publicityCode.ToString(encodingChars));
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
            }
            else eachItemStr.Append(f);

            // The ID-typed value at position 23 follows the same null test and pattern as the CWE
            // values around it.
            if (protectionIndicator != null)
            {
                eachItemStr.Append(f);
                eachItemStr.Append(protectionIndicator.ToString(encodingChars));
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
            }
            else eachItemStr.Append(f);

            if (studentIndicator != null)
            {
                eachItemStr.Append(f);
                eachItemStr.Append(studentIndicator.ToString(encodingChars));
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
            }
            else eachItemStr.Append(f);

            if (religion != null)
            {
                eachItemStr.Append(f);
                eachItemStr.Append(religion.ToString(encodingChars));
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
            }
            else eachItemStr.Append(f);

            // Mother's maiden name, position 26, repeating XPN.
            if (motherSMaidenName != null && motherSMaidenName.Count() != 0)
            {
                eachItemStr.Append(f);
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
                foreach (var item in motherSMaidenName)
                {
                    if (eachItemStr.Length != 0) eachItemStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    eachItemStr.Append(item.ToString(encodingChars));
                }
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
            }
            else eachItemStr.Append(f);

            // Position 27, single value. It comes before the repeating field at position 28,
            // matching Parser's index order.
            if (nationality != null)
            {
                eachItemStr.Append(f);
                eachItemStr.Append(nationality.ToString(encodingChars));
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
            }
            else eachItemStr.Append(f);

            // From here to position 33, six repeating fields appear with only one single field, at
            // position 34, in between. Each present one flushes the held separators first.
            if (ethnicGroup != null && ethnicGroup.Count() != 0)
            {
                eachItemStr.Append(f);
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
                foreach (var item in ethnicGroup)
                {
                    if (eachItemStr.Length != 0) eachItemStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    eachItemStr.Append(item.ToString(encodingChars));
                }
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
            }
            else eachItemStr.Append(f);

            if (contactReason != null && contactReason.Count() != 0)
            {
                eachItemStr.Append(f);
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
                foreach (var item in contactReason)
                {
                    if (eachItemStr.Length != 0) eachItemStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    eachItemStr.Append(item.ToString(encodingChars));
                }
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
            }
            else eachItemStr.Append(f);

            // Contact person names, position 30. Its repetitions are joined independently of the
            // name field at position 2.
            if (contactPersonSName != null && contactPersonSName.Count() != 0)
            {
                eachItemStr.Append(f);
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
                foreach (var item in contactPersonSName)
                {
                    if (eachItemStr.Length != 0) eachItemStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    eachItemStr.Append(item.ToString(encodingChars));
                }
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
            }
            else eachItemStr.Append(f);

            if (contactPersonSTelephoneNumber != null && contactPersonSTelephoneNumber.Count() != 0)
            {
                eachItemStr.Append(f);
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
                foreach (var item in contactPersonSTelephoneNumber)
                {
                    if (eachItemStr.Length != 0) eachItemStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    eachItemStr.Append(item.ToString(encodingChars));
                }
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
            }
            else eachItemStr.Append(f);

            if (contactPersonSAddress != null && contactPersonSAddress.Count() != 0)
            {
                eachItemStr.Append(f);
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
                foreach (var item in contactPersonSAddress)
                {
                    if (eachItemStr.Length != 0) eachItemStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    eachItemStr.Append(item.ToString(encodingChars));
                }
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
            }
            else eachItemStr.Append(f);

            // Identifiers at position 33, one CX text per entry, joined with the repetition
            // character.
            if (nextOfKinAssociatedPartySIdentifiers != null && nextOfKinAssociatedPartySIdentifiers.Count() != 0)
            {
                eachItemStr.Append(f);
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
                foreach (var item in nextOfKinAssociatedPartySIdentifiers)
                {
                    if (eachItemStr.Length != 0) eachItemStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    eachItemStr.Append(item.ToString(encodingChars));
                }
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
            }
            else eachItemStr.Append(f);

            // Position 34, a single value between two repeating fields.
            if (jobStatus != null)
            {
                eachItemStr.Append(f);
                eachItemStr.Append(jobStatus.ToString(encodingChars));
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
            }
            else eachItemStr.Append(f);

            // Race, position 35, the last repeating field written.
            if (race != null && race.Count() != 0)
            {
                eachItemStr.Append(f);
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
                foreach (var item in race)
                {
                    if (eachItemStr.Length != 0) eachItemStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    eachItemStr.Append(item.ToString(encodingChars));
                }
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
            }
            else eachItemStr.Append(f);

            // Positions 36 to 41 are all single values. From here on, each absent field only adds
            // to the held separators.
            if (handicap != null)
            {
                eachItemStr.Append(f);
                eachItemStr.Append(handicap.ToString(encodingChars));
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
            }
            else eachItemStr.Append(f);

            if (contactPersonSocialSecurityNumber != null)
            {
                eachItemStr.Append(f);
                eachItemStr.Append(contactPersonSocialSecurityNumber.ToString(encodingChars));
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
            }
            else eachItemStr.Append(f);

            if (nextOfKinBirthPlace != null)
            {
                eachItemStr.Append(f);
                eachItemStr.Append(nextOfKinBirthPlace.ToString(encodingChars));
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
            }
            else eachItemStr.Append(f);

            if (vipIndicator != null)
            {
                eachItemStr.Append(f);
                eachItemStr.Append(vipIndicator.ToString(encodingChars));
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
            }
            else eachItemStr.Append(f);

            // Position 40. If this and the next field are null, the output ends at the last
            // present field before them.
            if (nextOfKinTelecommunicationInformation != null)
            {
                eachItemStr.Append(f);
                eachItemStr.Append(nextOfKinTelecommunicationInformation.ToString(encodingChars));
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
            }
            else eachItemStr.Append(f);

            // Position 41, the last field. If it is present, every held separator is flushed and
            // the output has all 41 field positions.
            if (contactPersonSTelecommunicationInformation != null)
            {
                eachItemStr.Append(f);
                eachItemStr.Append(contactPersonSTelecommunicationInformation.ToString(encodingChars));
                retStr.Append(eachItemStr);
                eachItemStr = new StringBuilder();
            }
            else eachItemStr.Append(f);

            // Returns the text without any segment terminator. Separators still held in
            // eachItemStr are dropped here, which is what trims trailing empty fields.
            return retStr.ToString();
        }
    }
}
