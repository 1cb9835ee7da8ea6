/*
 * Holds one CM0 segment as typed fields and converts it between segment text and those fields. A
 * constructor given a string passes it, with the field separator and encoding characters, to the
 * base class's SegmentParser. The Parser override fills the properties by field position.
 * SegmentToString rebuilds the text from the same properties, writing "CM0" and the separator
 * first and then each field in the order Parser reads them. Parsing and printing both take the
 * repetition character from encodingChars[REPETITION_SEPERATOR] to split and join the four
 * repeating fields.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    /// <summary>
    /// Each property is a plain get/set wrapper over the matching field below, with no checks. A
    /// null scalar, or a null or zero-length array, counts as an absent field and prints as an
    /// empty field slot.
    /// </summary>
    public class CM0_Segment : Segment
    {
        /// <summary>
        /// The fields follow the segment's positions in declaration order: Parser assigns split
        /// position 0 to _setIdCm0 and position 10 to _contactSAddress.
        /// </summary>
        private SI_DataType _setIdCm0;
        private EI_DataType _sponsorStudyId;
        /// <summary>
        /// The array fields hold repeating fields. After parsing they are zero-length rather than
        /// null when the field was blank, while the parameterless constructor leaves them null.
        /// </summary>
        private EI_DataType[] _alternateStudyId;
        private ST_DataType _titleOfStudy;
        private XCN_DataType[] _chairmanOfStudy;
        private DT_DataType _lastIrbApprovalDate;
        private NM_DataType _totalAccrualToDate;
        private DT_DataType _lastAccrualDate;
        private XCN_DataType[] _contactForStudy;
        private XTN_DataType _contactSTelephoneNumber;
        private XAD_DataType[] _contactSAddress;


        public SI_DataType setIdCm0
        {
            get
            {
                return _setIdCm0;
            }
            set
            {
                _setIdCm0 = value;
            }
        }

        public EI_DataType sponsorStudyId
        {
            get
            {
                return _sponsorStudyId;
            }
            set
            {
                _sponsorStudyId = value;
            }
        }

        public EI_DataType[] alternateStudyId
        {
            get
            {
                return _alternateStudyId;
            }
            set
            {
                _alternateStudyId = value;
            }
        }

        public ST_DataType titleOfStudy
        {
            get
            {
                return _titleOfStudy;
            }
            set
            {
                _titleOfStudy = value;
            }
        }

        public XCN_DataType[] chairmanOfStudy
        {
            get
            {
                return _chairmanOfStudy;
            }
            set
            {
                _chairmanOfStudy = value;
            }
        }

        public DT_DataType lastIrbApprovalDate
        {
            get
            {
                return _lastIrbApprovalDate;
            }
            set
            {
                _lastIrbApprovalDate = value;
            }
        }

        public NM_DataType totalAccrualToDate
        {
            get
            {
                return _totalAccrualToDate;
            }
            set
            {
                _totalAccrualToDate = value;
            }
        }

        public DT_DataType lastAccrualDate
        {
            get
            {
                return _lastAccrualDate;
            }
            set
            {
                _lastAccrualDate = value;
            }
        }

        public XCN_DataType[] contactForStudy
        {
            get
            {
                return _contactForStudy;
            }
            set
            {
                _contactForStudy = value;
            }
        }

        public XTN_DataType contactSTelephoneNumber
        {
            get
            {
                return _contactSTelephoneNumber;
            }
            set
            {
                _contactSTelephoneNumber = value;
            }
        }

        public XAD_DataType[] contactSAddress
        {
            get
            {
                return _contactSAddress;
            }
            set
            {
                _contactSAddress = value;
            }
        }


        /// <summary>
        /// Leaves every field null, so a segment can be built up through the property setters
        /// before it is printed.
        /// </summary>
        public CM0_Segment()
        {
        }

        /// <summary>
        /// Uses '|' as the field separator and the encoding characters in the order '^', '~', '\\',
        /// '&amp;'. Indexes into encodingChars in this class, such as REPETITION_SEPERATOR, select
        /// from this order.
        /// </summary>
        public CM0_Segment(string str)
        {
            this.SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Lets the caller supply the delimiters. encodingChars must be long enough for
        /// REPETITION_SEPERATOR to index into it.
        /// </summary>
        public CM0_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            this.SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Walks the split fields by index, mapping position 0 to setIdCm0 through position 10 to
        /// contactSAddress. Empty strings are skipped, so their scalar properties keep their
        /// current value, which is null on a new object. Positions beyond 10 are ignored.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Repetitions are gathered in lists during the loop and become arrays only after it,
            // so each array property is replaced even when its field is missing.
            List<EI_DataType> _alternateStudyIdList = new List<EI_DataType>();
            List<XCN_DataType> _chairmanOfStudyList = new List<XCN_DataType>();
            List<XCN_DataType> _contactForStudyList = new List<XCN_DataType>();
            List<XAD_DataType> _contactSAddressList = new List<XAD_DataType>();
            // RemoveSegHeadAndSplit comes from the base class. The loop treats element 0 of its
            // result as the first data field after the segment name.
            string[] arrData = this.RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < arrData.Length; i++)
            {
                if (arrData[i] != "")
                {
                    // Positions 2, 4, 8 and 10 are split on the repetition character, with one
                    // object per piece. For example, "A~B" at position 2 gives two EI_DataType
                    // entries when '~' is the repetition character. An empty piece, as in "A~~B",
                    // still becomes an object built from an empty string.
                    if (i == 0)
                        this.setIdCm0 = new SI_DataType(arrData[i], encodingChars, false);
                    else if (i == 1)
                        this.sponsorStudyId = new EI_DataType(arrData[i], encodingChars, false);
                    else if (i == 2)
                        foreach (string rep in arrData[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            _alternateStudyIdList.Add(new EI_DataType(rep, encodingChars, false));
                    else if (i == 3)
                        this.titleOfStudy = new ST_DataType(arrData[i], encodingChars, false);
                    else if (i == 4)
                        foreach (string rep in arrData[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            _chairmanOfStudyList.Add(new XCN_DataType(rep, encodingChars, false));
                    else if (i == 5)
                        this.lastIrbApprovalDate = new DT_DataType(arrData[i], encodingChars, false);
                    else if (i == 6)
                        this.totalAccrualToDate = new NM_DataType(arrData[i], encodingChars, false);
                    else if (i == 7)
                        this.lastAccrualDate = new DT_DataType(arrData[i], encodingChars, false);
                    else if (i == 8)
                        foreach (string rep in arrData[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            _contactForStudyList.Add(new XCN_DataType(rep, encodingChars, false));
                    else if (i == 9)
                        this.contactSTelephoneNumber = new XTN_DataType(arrData[i], encodingChars, false);
                    else if (i == 10)
                        foreach (string rep in arrData[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            _contactSAddressList.Add(new XAD_DataType(rep, encodingChars, false));
                }
            }

            // These assignments run after the loop, so each array holds only this parse's
            // repetitions. A blank or absent field yields a zero-length array.
            this.alternateStudyId = _alternateStudyIdList.ToArray();
            this.chairmanOfStudy = _chairmanOfStudyList.ToArray();
            this.contactForStudy = _contactForStudyList.ToArray();
            this.contactSAddress = _contactSAddressList.ToArray();
        }

        /// <summary>
        /// Uses two buffers: sbResult holds committed output, and sb holds separators for absent
        /// fields that are not yet written. An absent field usually just adds its separator to sb.
        /// The next present field adds its own separator and flushes sb, which writes out the
        /// earlier gaps. Separators still pending after the last field are dropped, which trims
        /// trailing empty fields.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sbResult = new StringBuilder();
            StringBuilder sb = new StringBuilder();

            char f = fieldSeperator;

            // The segment name and first separator are always written, so the first field needs no
            // leading separator of its own.
            sbResult.Append("CM0" + f);

            // When setIdCm0 is null nothing is written here, and the next field's separator lands
            // directly after "CM0|".
            if (this.setIdCm0 != null)
            {
                sb.Append(this.setIdCm0.ToString(encodingChars, false));
                sbResult.Append(sb);
                sb = new StringBuilder();
            }

            if (this.sponsorStudyId != null)
            {
                sb.Append(f);

                sb.Append(this.sponsorStudyId.ToString(encodingChars, false));
                sbResult.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                // Unlike most absent fields, a missing sponsorStudyId is committed at once, so the
                // separator before the second field is always present.
                sb.Append(f);
                sbResult.Append(sb);
                sb = new StringBuilder();
            }

            // A repeating field counts as absent when it is null or has zero items, and both cases
            // leave one pending separator.
            if (this.alternateStudyId != null && this.alternateStudyId.Count() != 0)
            {
                sb.Append(f);
                sbResult.Append(sb);
                sb = new StringBuilder();
                // sb was just reset, so the length test skips the repetition character before the
                // first item and adds one before each later item.
                foreach (EI_DataType item in this.alternateStudyId)
                {
                    if (sb.Length != 0)
                        sb.Append(encodingChars[REPETITION_SEPERATOR]);//重复符
                    sb.Append(item.ToString(encodingChars, false));
                }

                sbResult.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(f);
            }

            if (this.titleOfStudy != null)
            {
                sb.Append(f);

                sb.Append(this.titleOfStudy.ToString(encodingChars, false));
                sbResult.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                // A missing titleOfStudy is also committed at once, together with any separator
                // pending from alternateStudyId, so the output always reaches the fourth field.
                // For example, with only setIdCm0 set to "1" the result is "CM0|1|||".
                sb.Append(f);
                sbResult.Append(sb);
                sb = new StringBuilder();
            }

            if (this.chairmanOfStudy != null && this.chairmanOfStudy.Count() != 0)
            {
                sb.Append(f);
                sbResult.Append(sb);
                sb = new StringBuilder();
                foreach (XCN_DataType item in this.chairmanOfStudy)
                {
                    if (sb.Length != 0)
                        sb.Append(encodingChars[REPETITION_SEPERATOR]);//重复符
                    sb.Append(item.ToString(encodingChars, false));
                }

                sbResult.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                // From chairmanOfStudy onward, an absent field only leaves its separator pending,
                // so it appears only if some later field is present.
                sb.Append(f);
            }

            if (this.lastIrbApprovalDate != null)
            {
                sb.Append(f);

                sb.Append(this.lastIrbApprovalDate.ToString(encodingChars, false));
                sbResult.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(f);
            }

            if (this.totalAccrualToDate != null)
            {
                sb.Append(f);

                sb.Append(this.totalAccrualToDate.ToString(encodingChars, false));
                sbResult.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                // If totalAccrualToDate is null and lastAccrualDate is set, this pending separator
                // is written ahead of lastAccrualDate's own separator, leaving an empty field
                // between them.
                sb.Append(f);
            }

            if (this.lastAccrualDate != null)
            {
                sb.Append(f);

                sb.Append(this.lastAccrualDate.ToString(encodingChars, false));
                sbResult.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(f);
            }

            if (this.contactForStudy != null && this.contactForStudy.Count() != 0)
            {
                sb.Append(f);
                sbResult.Append(sb);
                sb = new StringBuilder();
                foreach (XCN_DataType item in this.contactForStudy)
                {
                    if (sb.Length != 0)
                        sb.Append(encodingChars[REPETITION_SEPERATOR]);//重复符
                    sb.Append(item.ToString(encodingChars, false));
                }

                sbResult.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(f);
            }

            if (this.contactSTelephoneNumber != null)
            {
                sb.Append(f);

                sb.Append(this.contactSTelephoneNumber.ToString(encodingChars, false));
                sbResult.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(f);
            }

            // contactSAddress is the last field. When it is absent, any separators still in sb are
            // discarded rather than written.
            if (this.contactSAddress != null && this.contactSAddress.Count() != 0)
            {
                sb.Append(f);
                sbResult.Append(sb);
                sb = new StringBuilder();
                foreach (XAD_DataType item in this.contactSAddress)
                {
                    if (sb.Length != 0)
                        sb.Append(encodingChars[REPETITION_SEPERATOR]);//重复符
                    sb.Append(item.ToString(encodingChars, false));
                }

                sbResult.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(f);
            }

            // Only sbResult is returned, and sb may still hold pending separators at this point.
            return sbResult.ToString();

        }

    }
}
