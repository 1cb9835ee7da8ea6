/*
 * Holds one LOC segment as typed fields and converts between that object and its delimited text.
 * Parsing splits the text on the field separator, assigns positions 0 to 8 to properties, and
 * splits the six repeating positions on the repetition separator into arrays. Writing emits the
 * properties in the same order, holding back separators for unset fields until a later field has a
 * value. Both directions index the encoding-character array through base-class constants, so the
 * same array layout must be used for text to round-trip.
 */
using System;
using System.Linq;
using System.Text;
using HL7.DataTypes;
namespace HL7.Segments
{

    public class LOC_Segment : Segment
    {



        /// <summary>
        /// The number after each field is its zero-based position in the split text, the same index
        /// Parser compares with i.
        /// </summary>
        private PL_DataType _primaryKeyValueLoc;//0
        private ST_DataType _locationDescription;//1
        /// <summary>
        /// Array fields hold repetitions. After Parser runs they are empty arrays rather than null
        /// when the position is blank; the default constructor leaves them null.
        /// </summary>
        private CWE_DataType[] _locationTypeLoc;//2
        private XON_DataType[] _organizationNameLoc;//3
        private XAD_DataType[] _locationAddress;//4
        private XTN_DataType[] _locationPhone;//5
        private CWE_DataType[] _licenseNumber;//6
        private CWE_DataType[] _locationEquipment;//7
        private CWE_DataType _locationServiceCode;//8

        public PL_DataType primaryKeyValueLoc
        {
            get { return _primaryKeyValueLoc; }
            set { _primaryKeyValueLoc = value; }
        }


        public ST_DataType locationDescription
        {
            get { return _locationDescription; }
            set { _locationDescription = value; }
        }


        public CWE_DataType[] locationTypeLoc
        {
            get { return _locationTypeLoc; }
            set { _locationTypeLoc = value; }
        }


        public XON_DataType[] organizationNameLoc
        {
            get { return _organizationNameLoc; }
            set { _organizationNameLoc = value; }
        }


        public XAD_DataType[] locationAddress
        {
            get { return _locationAddress; }
            set { _locationAddress = value; }
        }


        public XTN_DataType[] locationPhone
        {
            get { return _locationPhone; }
            set { _locationPhone = value; }
        }


        public CWE_DataType[] licenseNumber
        {
            get { return _licenseNumber; }
            set { _licenseNumber = value; }
        }


        public CWE_DataType[] locationEquipment
        {
            get { return _locationEquipment; }
            set { _locationEquipment = value; }
        }


        public CWE_DataType locationServiceCode
        {
            get { return _locationServiceCode; }
            set { _locationServiceCode = value; }
        }



        /// <summary>
        /// Leaves every property null. SegmentToString then returns "LOC" followed by three field
        /// separators, because the empty-location-type branch flushes what is owed.
        /// </summary>
        public LOC_Segment()
        {

        }

        public LOC_Segment(string str)
        {
            // Uses '|' as the field separator and the default encoding array, whose
            // REPETITION_SEPERATOR entry splits repeated fields.
            this.SegmentParser(str, '|', new[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// For messages with other delimiters; encodingChars must follow the same index layout as
        /// the default array.
        /// </summary>
        public LOC_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            this.SegmentParser(str, fieldSeperator, encodingChars);
        }

        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Lists gather repetitions during the scan and become arrays afterwards, so each array
            // property is replaced on every parse.
            var _locationTypeLocList = new System.Collections.Generic.List<CWE_DataType>();
            var _organizationNameLocList = new System.Collections.Generic.List<XON_DataType>();
            var _locationAddressList = new System.Collections.Generic.List<XAD_DataType>();
            var _locationPhoneList = new System.Collections.Generic.List<XTN_DataType>();
            var _licenseNumberList = new System.Collections.Generic.List<CWE_DataType>();
            var _locationEquipmentList = new System.Collections.Generic.List<CWE_DataType>();
            string[] thisSplit = this.RemoveSegHeadAndSplit(str, fieldSeperator);

            for (int i = 0; i < thisSplit.Length; i++)
            {
                var s = thisSplit[i];
                // Blank positions are skipped and leave scalar properties unchanged. Positions
                // beyond 8 match no branch and are ignored.
                if (s != "")
                {
                    if (i == 0)
                    {
                        primaryKeyValueLoc = new PL_DataType(s, encodingChars, false);

                    }
                    else if (i == 1)
                    {
                        locationDescription = new ST_DataType(s, encodingChars, false);

                    }
                    else if (i == 2)
                    {
                        // "a~b" yields two items; empty pieces from adjacent separators still
                        // become items.
                        foreach (string rep in s.Split(encodingChars[REPETITION_SEPERATOR]))
                            _locationTypeLocList.Add(new CWE_DataType(rep, encodingChars, false));

                    }
                    else if (i == 3)
                    {
                        foreach (string rep in s.Split(encodingChars[REPETITION_SEPERATOR]))
                            _organizationNameLocList.Add(new XON_DataType(rep, encodingChars, false));

                    }
                    else if (i == 4)
                    {
                        foreach (string rep in s.Split(encodingChars[REPETITION_SEPERATOR]))
                            _locationAddressList.Add(new XAD_DataType(rep, encodingChars, false));

                    }
                    else if (i == 5)
                    {
                        foreach (string rep in s.Split(encodingChars[REPETITION_SEPERATOR]))
                            _locationPhoneList.Add(new XTN_DataType(rep, encodingChars, false));

                    }
                    else if (i == 6)
                    {
                        foreach (string rep in s.Split(encodingChars[REPETITION_SEPERATOR]))
                            _licenseNumberList.Add(new CWE_DataType(rep, encodingChars, false));

                    }
                    else if (i == 7)
                    {
                        foreach (string rep in s.Split(encodingChars[REPETITION_SEPERATOR]))
                            _locationEquipmentList.Add(new CWE_DataType(rep, encodingChars, false));

                    }
                    else if (i == 8)
                    {
                        locationServiceCode = new CWE_DataType(s, encodingChars, false);

                    }
                }
            }
            // Arrays are set only after the scan, so a missing position yields an empty array, not
            // null.
            locationTypeLoc = _locationTypeLocList.ToArray();
            organizationNameLoc = _organizationNameLocList.ToArray();
            locationAddress = _locationAddressList.ToArray();
            locationPhone = _locationPhoneList.ToArray();
            licenseNumber = _licenseNumberList.ToArray();
            locationEquipment = _locationEquipmentList.ToArray();
        }

        /// <summary>
        /// sb collects the finished text; sb1 holds separators owed for unset fields and doubles as
        /// the buffer for joining repetitions.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            var sb = new StringBuilder();
            StringBuilder sb1 = new StringBuilder();
            char FS = fieldSeperator;

            sb.Append("LOC" + FS);
            if (this.primaryKeyValueLoc != null)
            {
                sb1.Append(this.primaryKeyValueLoc.ToString(encodingChars, false));
                sb.Append(sb1);
                sb1 = new StringBuilder();
            }
            else
            {
                // sb1 is still empty here, so a null primary key adds nothing after "LOC" and its
                // separator.
                sb.Append(sb1);
                sb1 = new StringBuilder();
            }
            if (this.locationDescription != null)
            {
                sb1.Append(FS);
                sb1.Append(this.locationDescription.ToString(encodingChars, false));
                sb.Append(sb1);
                sb1 = new StringBuilder();
            }
            else
            {
                // An unset description only owes its separator; it is written later with the next
                // value or flush.
                sb1.Append(FS);
            }

            if (this.locationTypeLoc != null && this.locationTypeLoc.Count() != 0)
            {
                // Owed separators plus this one are written before the loop, so an empty sb1
                // inside the loop means the first item is next.
                sb1.Append(FS);
                sb.Append(sb1);
                sb1 = new StringBuilder();
                foreach (var item in this.locationTypeLoc)
                {
                    // The separator goes only between items: two items give "a~b" with the default
                    // delimiters.
                    if (sb1.Length != 0) sb1.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb1.Append(item.ToString(encodingChars, false));
                }
                sb.Append(sb1);
                sb1 = new StringBuilder();
            }
            else
            {
                // Unlike the later array fields, an empty location type flushes its separator and
                // any owed one at once, so the output always reaches position 2.
                sb1.Append(FS);
                sb.Append(sb1);
                sb1 = new StringBuilder();
            }
            if (this.organizationNameLoc != null && this.organizationNameLoc.Count() != 0)
            {
                sb1.Append(FS);
                sb.Append(sb1);
                sb1 = new StringBuilder();
                foreach (var item in this.organizationNameLoc)
                {
                    if (sb1.Length != 0) sb1.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb1.Append(item.ToString(encodingChars, false));
                }
                sb.Append(sb1);
                sb1 = new StringBuilder();
            }
            else
            {
                // Owed only; it stays in sb1 until a later field is written.
                sb1.Append(FS);
            }

            if (this.locationAddress != null && this.locationAddress.Count() != 0)
            {
                sb1.Append(FS);
                sb.Append(sb1);
                sb1 = new StringBuilder();
                foreach (var item in this.locationAddress)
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

            if (this.locationPhone != null && this.locationPhone.Count() != 0)
            {
                sb1.Append(FS);
                sb.Append(sb1);
                sb1 = new StringBuilder();
                foreach (var item in this.locationPhone)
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

            if (this.licenseNumber != null && this.licenseNumber.Count() != 0)
            {
                sb1.Append(FS);
                sb.Append(sb1);
                sb1 = new StringBuilder();
                foreach (var item in this.licenseNumber)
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

            if (this.locationEquipment != null && this.locationEquipment.Count() != 0)
            {
                sb1.Append(FS);
                sb.Append(sb1);
                sb1 = new StringBuilder();
                foreach (var item in this.locationEquipment)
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
            // Worked case: with only the primary key and service code set, sb holds "LOC|key||"
            // after position 2. Positions 3 to 7 owe five separators, and this field adds one, so
            // the code follows the key after eight separators, at position 8.
            if (this.locationServiceCode != null)
            {
                sb1.Append(FS);
                sb1.Append(this.locationServiceCode.ToString(encodingChars, false));
                sb.Append(sb1);
                sb1 = new StringBuilder();
            }
            else
            {
                sb1.Append(FS);
            }
            // Separators still pending in sb1 are discarded, so unset trailing fields add nothing.
            return sb.ToString();
        }
    }
}
