/*
 * Holds one LDP segment as typed fields and converts between that object and its delimited text.
 * Parsing splits the text on the field separator, maps each position to one property, and splits
 * repeating positions on the repetition separator into arrays. Writing walks the same twelve
 * properties in the same order, putting the field separator between positions and the repetition
 * separator between array items. Both directions index the shared encoding-character array through
 * base-class constants, so it must be ordered the same way for text to round-trip. Unset fields
 * after the second position add nothing to the output unless a later field has a value.
 */
using System;
using System.Linq;
using System.Text;
using HL7.DataTypes;
namespace HL7.Segments
{

    public class LDP_Segment : Segment
    {



        /// <summary>
        /// The number after each field is its zero-based position in the split text, the same index
        /// Parser compares with i.
        /// </summary>
        private PL_DataType _primaryKeyValueLdp;//0
        private CWE_DataType _locationDepartment;//1
        /// <summary>
        /// Array fields hold repetitions. After Parser runs they are empty arrays rather than null
        /// when the position is blank or absent; a new object from the default constructor leaves
        /// them null.
        /// </summary>
        private CWE_DataType[] _locationService;//2
        private CWE_DataType[] _specialtyType;//3
        private CWE_DataType[] _validPatientClasses;//4
        private ID_DataType _activeInactiveFlag;//5
        private DTM_DataType _activationDateLdp;//6
        private DTM_DataType _inactivationDateLdp;//7
        private ST_DataType _inactivatedReason;//8
        private VH_DataType[] _visitingHours;//9
        private XTN_DataType _contactPhone;//10
        private CWE_DataType _locationCostCenter;//11

        public PL_DataType primaryKeyValueLdp
        {
            get { return _primaryKeyValueLdp; }
            set { _primaryKeyValueLdp = value; }
        }


        public CWE_DataType locationDepartment
        {
            get { return _locationDepartment; }
            set { _locationDepartment = value; }
        }


        public CWE_DataType[] locationService
        {
            get { return _locationService; }
            set { _locationService = value; }
        }


        public CWE_DataType[] specialtyType
        {
            get { return _specialtyType; }
            set { _specialtyType = value; }
        }


        public CWE_DataType[] validPatientClasses
        {
            get { return _validPatientClasses; }
            set { _validPatientClasses = value; }
        }


        public ID_DataType activeInactiveFlag
        {
            get { return _activeInactiveFlag; }
            set { _activeInactiveFlag = value; }
        }


        public DTM_DataType activationDateLdp
        {
            get { return _activationDateLdp; }
            set { _activationDateLdp = value; }
        }


        public DTM_DataType inactivationDateLdp
        {
            get { return _inactivationDateLdp; }
            set { _inactivationDateLdp = value; }
        }


        public ST_DataType inactivatedReason
        {
            get { return _inactivatedReason; }
            set { _inactivatedReason = value; }
        }


        public VH_DataType[] visitingHours
        {
            get { return _visitingHours; }
            set { _visitingHours = value; }
        }


        public XTN_DataType contactPhone
        {
            get { return _contactPhone; }
            set { _contactPhone = value; }
        }


        public CWE_DataType locationCostCenter
        {
            get { return _locationCostCenter; }
            set { _locationCostCenter = value; }
        }



        /// <summary>
        /// Leaves every property null. SegmentToString accepts that and returns "LDP" followed by
        /// two field separators, since it always writes the first two positions.
        /// </summary>
        public LDP_Segment()
        {

        }

        public LDP_Segment(string str)
        {
            // Uses '|' as the field separator. encodingChars[REPETITION_SEPERATOR] ('~') joins repetitions of a field
            // when the segment is written.
            this.SegmentParser(str, '|', new[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Lets the caller supply the delimiters of a message that does not use the defaults.
        /// encodingChars is indexed by base-class constants such as REPETITION_SEPERATOR, so its
        /// order must match the default array's order.
        /// </summary>
        public LDP_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            this.SegmentParser(str, fieldSeperator, encodingChars);
        }

        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Repetitions are collected in lists and only turned into arrays after the loop, so
            // every array property is replaced on each parse, even when its position is missing.
            var _locationServiceList = new System.Collections.Generic.List<CWE_DataType>();
            var _specialtyTypeList = new System.Collections.Generic.List<CWE_DataType>();
            var _validPatientClassesList = new System.Collections.Generic.List<CWE_DataType>();
            var _visitingHoursList = new System.Collections.Generic.List<VH_DataType>();
            // thisSplit[0] is treated as the first data field, primaryKeyValueLdp; the segment
            // name is not among the positions the loop maps.
            string[] thisSplit = this.RemoveSegHeadAndSplit(str, fieldSeperator);

            for (int i = 0; i < thisSplit.Length; i++)
            {
                var s = thisSplit[i];
                // Blank positions are skipped, so a scalar property keeps the value it had before
                // parsing (null on a new object). Positions past 11 match no branch and are
                // dropped.
                if (s != "")
                {
                    if (i == 0)
                    {
                        primaryKeyValueLdp = new PL_DataType(s, encodingChars, false);

                    }
                    else if (i == 1)
                    {
                        locationDepartment = new CWE_DataType(s, encodingChars, false);

                    }
                    else if (i == 2)
                    {
                        // For example "a~b" becomes two CWE items. A lone "~" gives two empty
                        // strings, and each still becomes a CWE item.
                        foreach (string rep in s.Split(encodingChars[REPETITION_SEPERATOR]))
                            _locationServiceList.Add(new CWE_DataType(rep, encodingChars, false));

                    }
                    else if (i == 3)
                    {
                        foreach (string rep in s.Split(encodingChars[REPETITION_SEPERATOR]))
                            _specialtyTypeList.Add(new CWE_DataType(rep, encodingChars, false));

                    }
                    else if (i == 4)
                    {
                        foreach (string rep in s.Split(encodingChars[REPETITION_SEPERATOR]))
                            _validPatientClassesList.Add(new CWE_DataType(rep, encodingChars, false));

                    }
                    else if (i == 5)
                    {
                        activeInactiveFlag = new ID_DataType(s, encodingChars, false);

                    }
                    else if (i == 6)
                    {
                        activationDateLdp = new DTM_DataType(s, encodingChars, false);

                    }
                    else if (i == 7)
                    {
                        inactivationDateLdp = new DTM_DataType(s, encodingChars, false);

                    }
                    else if (i == 8)
                    {
                        inactivatedReason = new ST_DataType(s, encodingChars, false);

                    }
                    else if (i == 9)
                    {
                        foreach (string rep in s.Split(encodingChars[REPETITION_SEPERATOR]))
                            _visitingHoursList.Add(new VH_DataType(rep, encodingChars, false));

                    }
                    else if (i == 10)
                    {
                        contactPhone = new XTN_DataType(s, encodingChars, false);

                    }
                    else if (i == 11)
                    {
                        locationCostCenter = new CWE_DataType(s, encodingChars, false);

                    }
                }
            }
            // The arrays are assigned here, after every position has been read, so repetitions
            // reach their properties only once the whole segment has been scanned.
            locationService = _locationServiceList.ToArray();
            specialtyType = _specialtyTypeList.ToArray();
            validPatientClasses = _validPatientClassesList.ToArray();
            visitingHours = _visitingHoursList.ToArray();
        }

        /// <summary>
        /// Builds the text in sb, while sb1 carries separators owed for unset fields. Owed
        /// separators are written only when a later field has a value, which keeps positions
        /// aligned without trailing empties.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            var sb = new StringBuilder();
            StringBuilder sb1 = new StringBuilder();
            char FS = fieldSeperator;

            sb.Append("LDP" + FS);
            if (this.primaryKeyValueLdp != null)
            {
                sb1.Append(this.primaryKeyValueLdp.ToString(encodingChars, false));
                sb.Append(sb1);
                sb1 = new StringBuilder();
            }
            else
            {
                // sb1 is empty at this point, so a null primary key leaves just "LDP" and one
                // separator in sb.
                sb.Append(sb1);
                sb1 = new StringBuilder();
            }
            if (this.locationDepartment != null)
            {
                sb1.Append(FS);
                sb1.Append(this.locationDepartment.ToString(encodingChars, false));
                sb.Append(sb1);
                sb1 = new StringBuilder();
            }
            else
            {
                // The department separator is flushed at once even when the value is null, so the
                // output always holds at least two separators after "LDP".
                sb1.Append(FS);
                sb.Append(sb1);
                sb1 = new StringBuilder();
            }

            // A non-null but empty array is handled like null: it only adds an owed separator.
            if (this.locationService != null && this.locationService.Count() != 0)
            {
                sb1.Append(FS);
                // Owed separators and this field's own separator are flushed before the loop. That
                // frees sb1 to build the repetitions, where an empty sb1 means no item has been
                // written yet.
                sb.Append(sb1);
                sb1 = new StringBuilder();
                foreach (var item in this.locationService)
                {
                    // The repetition separator goes before every item except the first, so "a" and
                    // "b" give "a~b" with the default delimiters.
                    if (sb1.Length != 0) sb1.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb1.Append(item.ToString(encodingChars, false));
                }
                sb.Append(sb1);
                sb1 = new StringBuilder();
            }
            else
            {
                // The separator stays pending in sb1 and reaches sb only if some later field is
                // written.
                sb1.Append(FS);
            }

            if (this.specialtyType != null && this.specialtyType.Count() != 0)
            {
                sb1.Append(FS);
                sb.Append(sb1);
                sb1 = new StringBuilder();
                foreach (var item in this.specialtyType)
                {
                    if (sb1.Length != 0) sb1.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb1.Append(item.ToString(encodingChars, false));
                }
                sb.Append(sb1);
                sb1 = new StringBuilder();
            }
            else
            {
                sb1.Append(FS);
            }

            if (this.validPatientClasses != null && this.validPatientClasses.Count() != 0)
            {
                sb1.Append(FS);
                sb.Append(sb1);
                sb1 = new StringBuilder();
                foreach (var item in this.validPatientClasses)
                {
                    if (sb1.Length != 0) sb1.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb1.Append(item.ToString(encodingChars, false));
                }
                sb.Append(sb1);
                sb1 = new StringBuilder();
            }
            else
            {
                sb1.Append(FS);
            }
            if (this.activeInactiveFlag != null)
            {
                // Pending separators from earlier unset fields go out in front of this one, so the
                // value lands at position 5.
                sb1.Append(FS);
                sb1.Append(this.activeInactiveFlag.ToString(encodingChars, false));
                sb.Append(sb1);
                sb1 = new StringBuilder();
            }
            else
            {
                sb1.Append(FS);
            }
            if (this.activationDateLdp != null)
            {
                sb1.Append(FS);
                sb1.Append(this.activationDateLdp.ToString(encodingChars, false));
                sb.Append(sb1);
                sb1 = new StringBuilder();
            }
            else
            {
                sb1.Append(FS);
            }
            if (this.inactivationDateLdp != null)
            {
                sb1.Append(FS);
                sb1.Append(this.inactivationDateLdp.ToString(encodingChars, false));
                sb.Append(sb1);
                sb1 = new StringBuilder();
            }
            else
            {
                sb1.Append(FS);
            }
            if (this.inactivatedReason != null)
            {
                sb1.Append(FS);
                sb1.Append(this.inactivatedReason.ToString(encodingChars, false));
                sb.Append(sb1);
                sb1 = new StringBuilder();
            }
            else
            {
                sb1.Append(FS);
            }

            // Visiting hours repeat, and their items are joined with encodingChars[REPETITION_SEPERATOR] like the
            // other repeating fields.
            if (this.visitingHours != null && this.visitingHours.Count() != 0)
            {
                sb1.Append(FS);
                sb.Append(sb1);
                sb1 = new StringBuilder();
                foreach (var item in this.visitingHours)
                {
                    if (sb1.Length != 0) sb1.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb1.Append(item.ToString(encodingChars, false));
                }
                sb.Append(sb1);
                sb1 = new StringBuilder();
            }
            else
            {
                sb1.Append(FS);
            }
            // Worked case: with only the primary key and contactPhone set, sb gets "LDP|key|" from
            // the first two positions. Positions 2 to 9 then owe eight separators, and this field
            // adds one more, giving "LDP|key" plus ten separators and then the phone at position
            // 10.
            if (this.contactPhone != null)
            {
                sb1.Append(FS);
                sb1.Append(this.contactPhone.ToString(encodingChars, false));
                sb.Append(sb1);
                sb1 = new StringBuilder();
            }
            else
            {
                sb1.Append(FS);
            }
            // Same pattern for the last position, 11: its own separator plus any owed ones precede
            // the value.
            if (this.locationCostCenter != null)
            {
                sb1.Append(FS);
                sb1.Append(this.locationCostCenter.ToString(encodingChars, false));
                sb.Append(sb1);
                sb1 = new StringBuilder();
            }
            else
            {
                sb1.Append(FS);
            }
            // Separators still pending in sb1 are dropped here, so unset fields at the end add
            // nothing.
            return sb.ToString();
        }
    }
}
