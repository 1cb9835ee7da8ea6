/*
 * Converts a BPX segment between its delimited text and 21 typed properties, one per position,
 * from setIdBpx at index 0 to bpDispensingIndividual at index 20. The constructors hand the text
 * and delimiters to the base SegmentParser. The Parser override splits the segment and builds a
 * data-type value for each non-empty position, splitting index 11 into repetitions.
 * SegmentToString writes the properties back in the same order and lets each value render itself
 * with the encoding characters. Null properties become empty positions, and empty positions at the
 * end past index 13 are left off.
 */
using System;
using System.Text;
using System.Linq;
using HL7.Enums;
using HL7.DataTypes;

namespace HL7.Segments
{
    /// <summary>
    /// The blood product dispense status (BPX) segment is used to transmit blood or blood product dispense information
    /// </summary>
    public class BPX_Segment : Segment
    {
        private SI_DataType _setIdBpx;
        private CWE_DataType _bpDispenseStatus;
        private ID_DataType _bpStatus;
        private DTM_DataType _bpDateTimeOfStatus;
        private EI_DataType _bcDonationId;
        private CNE_DataType _bcComponent;
        private CNE_DataType _bcDonationTypeIntendedUse;
        private CWE_DataType _cpCommercialProduct;
        private XON_DataType _cpManufacturer;
        private EI_DataType _cpLotNumber;
        private CNE_DataType _bpBloodGroup;
        /// <summary>
        /// Holds the repetitions of parse index 11. After Parser runs, it is a new array that is
        /// empty rather than null when that position is missing; SegmentToString treats null and
        /// empty alike.
        /// </summary>
        private CNE_DataType[] _bcSpecialTesting;
        private DTM_DataType _bpExpirationDateTime;
        private NM_DataType _bpQuantity;
        private NM_DataType _bpAmount;
        private CWE_DataType _bpUnits;
        private EI_DataType _bpUniqueId;
        private PL_DataType _bpActualDispensedToLocation;
        private XAD_DataType _bpActualDispensedToAddress;
        private XCN_DataType _bpDispensedToReceiver;
        private XCN_DataType _bpDispensingIndividual;

        /// <summary>
        /// Set ID - BPX
        /// </summary>
        public SI_DataType setIdBpx
        {
            // These are plain get/set pairs with no checks; both Parser and SegmentToString go
            // through the properties, so logic added to a setter or getter runs on both paths.
            get { return this._setIdBpx; }
            set { this._setIdBpx = value; }
        }

        /// <summary>
        /// Blood product dispense status
        /// </summary>
        public CWE_DataType bpDispenseStatus
        {
            get { return _bpDispenseStatus; }
            set { _bpDispenseStatus = value; }
        }

        /// <summary>
        /// Blood product status
        /// </summary>
        public ID_DataType bpStatus
        {
            get { return _bpStatus; }
            set { _bpStatus = value; }
        }

        /// <summary>
        /// Blood product date/time of status
        /// </summary>
        public DTM_DataType bpDateTimeOfStatus
        {
            get { return _bpDateTimeOfStatus; }
            set { _bpDateTimeOfStatus = value; }
        }

        /// <summary>
        /// Blood container unique ID
        /// </summary>
        public EI_DataType bcDonationId
        {
            get { return _bcDonationId; }
            set { _bcDonationId = value; }
        }

        /// <summary>
        /// Blood product
        /// </summary>
        public CNE_DataType bcComponent
        {
            get { return _bcComponent; }
            set { _bcComponent = value; }
        }

        /// <summary>
        /// Blood container donation type/intended use
        /// </summary>
        public CNE_DataType bcDonationTypeIntendedUse
        {
            get { return _bcDonationTypeIntendedUse; }
            set { _bcDonationTypeIntendedUse = value; }
        }

        /// <summary>
        /// Blood product type
        /// </summary>
        public CWE_DataType cpCommercialProduct
        {
            get { return _cpCommercialProduct; }
            set { _cpCommercialProduct = value; }
        }

        /// <summary>
        /// Blood product manufacturer
        /// </summary>
        public XON_DataType cpManufacturer
        {
            get { return _cpManufacturer; }
            set { _cpManufacturer = value; }
        }

        /// <summary>
        /// Blood container lot number
        /// </summary>
        public EI_DataType cpLotNumber
        {
            get { return _cpLotNumber; }
            set { _cpLotNumber = value; }
        }

        /// <summary>
        /// Blood Group
        /// </summary>
        public CNE_DataType bpBloodGroup
        {
            get { return _bpBloodGroup; }
            set { _bpBloodGroup = value; }
        }

        /// <summary>
        /// Special testing
        /// </summary>
        public CNE_DataType[] bcSpecialTesting
        {
            // Assigning replaces the whole array, and the caller's array itself is stored, so
            // later changes to its elements show up in the output.
            get { return _bcSpecialTesting; }
            set { _bcSpecialTesting = value; }
        }

        /// <summary>
        /// Blood Product Expiration Date/Time
        /// </summary>
        public DTM_DataType bpExpirationDateTime
        {
            get { return _bpExpirationDateTime; }
            set { _bpExpirationDateTime = value; }
        }

        /// <summary>
        /// Quantity
        /// </summary>
        public NM_DataType bpQuantity
        {
            get { return _bpQuantity; }
            set { _bpQuantity = value; }
        }

        /// <summary>
        /// Amount
        /// </summary>
        public NM_DataType bpAmount
        {
            get { return _bpAmount; }
            set { _bpAmount = value; }
        }

        /// <summary>
        /// Units
        /// </summary>
        public CWE_DataType bpUnits
        {
            get { return _bpUnits; }
            set { _bpUnits = value; }
        }

        /// <summary>
        /// Actual-Dispensed Unique ID
        /// </summary>
        public EI_DataType bpUniqueId
        {
            get { return _bpUniqueId; }
            set { _bpUniqueId = value; }
        }

        /// <summary>
        /// Actual-Dispensed-To LOCATION
        /// </summary>
        public PL_DataType bpActualDispensedToLocation
        {
            get { return _bpActualDispensedToLocation; }
            set { _bpActualDispensedToLocation = value; }
        }

        /// <summary>
        /// Actual-Dispensed-To Address
        /// </summary>
        public XAD_DataType bpActualDispensedToAddress
        {
            get { return _bpActualDispensedToAddress; }
            set { _bpActualDispensedToAddress = value; }
        }

        /// <summary>
        /// Dispensed-to Receiver
        /// </summary>
        public XCN_DataType bpDispensedToReceiver
        {
            get { return _bpDispensedToReceiver; }
            set { _bpDispensedToReceiver = value; }
        }

        /// <summary>
        /// Dispensing Personnel/Electronic Signatures
        /// </summary>
        public XCN_DataType bpDispensingIndividual
        {
            get { return _bpDispensingIndividual; }
            set { _bpDispensingIndividual = value; }
        }
        
        /// <summary>
        /// Leaves every property null; each null property is written as an empty position when the
        /// segment is turned back into text.
        /// </summary>
        public BPX_Segment()
        {

        }

        /// <summary>
        /// Uses '|' as the field separator and the array '^', '~', '\\', '&amp;' as encoding
        /// characters; Parser picks the repetition character out of this array by the
        /// REPETITION_SEPERATOR index, so the order of the array matters.
        /// </summary>
        public BPX_Segment(string str)
        {
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Entry point for parsing the BPX Segment
        /// </summary>
        /// <param name="str"></param>
        /// <param name="fieldSeperator"></param>
        /// <param name="encodingChars"></param>
        public BPX_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            // Passes the caller's delimiters unchanged, so a segment written with other delimiters
            // must come through here rather than through the single-argument constructor.
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        
        /// <summary>
        /// Assigns each non-empty position to the property at the same index that SegmentToString
        /// writes it to; positions past index 20 match no branch and are ignored.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Collects the special testing values. A non-empty field 11 adds one item for each
            // repetition, split on encodingChars[REPETITION_SEPERATOR].
            System.Collections.Generic.List<CNE_DataType> tmp_bcSpecialTesting = new System.Collections.Generic.List<CNE_DataType>();
            // The indexes below assume the segment name is not in this array, matching
            // SegmentToString, which writes setIdBpx straight after the "BPX" header.
            string[] fields = RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < fields.Length; i++)
            {
                // An empty position creates no value, so its property keeps what it held before,
                // which is null on a fresh instance. For example, "BPX|1||P" fills setIdBpx and
                // bpStatus and leaves bpDispenseStatus null.
                if (fields[i] != "")
                {
                    // Each branch passes the whole field text and the encoding characters to the
                    // constructor of that position's data type; only index 11 is split here, on
                    // the repetition character.
                    if (i == 0) setIdBpx = new SI_DataType(fields[i], encodingChars);
                    else if (i == 1) bpDispenseStatus = new CWE_DataType(fields[i], encodingChars);
                    else if (i == 2) bpStatus = new ID_DataType(fields[i], encodingChars);
                    else if (i == 3) bpDateTimeOfStatus = new DTM_DataType(fields[i], encodingChars);
                    else if (i == 4) bcDonationId = new EI_DataType(fields[i], encodingChars);
                    else if (i == 5) bcComponent = new CNE_DataType(fields[i], encodingChars);
                    else if (i == 6) bcDonationTypeIntendedUse = new CNE_DataType(fields[i], encodingChars);
                    else if (i == 7) cpCommercialProduct = new CWE_DataType(fields[i], encodingChars);
                    else if (i == 8) cpManufacturer = new XON_DataType(fields[i], encodingChars);
                    else if (i == 9) cpLotNumber = new EI_DataType(fields[i], encodingChars);
                    else if (i == 10) bpBloodGroup = new CNE_DataType(fields[i], encodingChars);
                    else if (i == 11) foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) tmp_bcSpecialTesting.Add(new CNE_DataType(rep, encodingChars));
                    else if (i == 12) bpExpirationDateTime = new DTM_DataType(fields[i], encodingChars);
                    else if (i == 13) bpQuantity = new NM_DataType(fields[i], encodingChars);
                    else if (i == 14) bpAmount = new NM_DataType(fields[i], encodingChars);
                    else if (i == 15) bpUnits = new CWE_DataType(fields[i], encodingChars);
                    else if (i == 16) bpUniqueId = new EI_DataType(fields[i], encodingChars);
                    else if (i == 17) bpActualDispensedToLocation = new PL_DataType(fields[i], encodingChars);
                    else if (i == 18) bpActualDispensedToAddress = new XAD_DataType(fields[i], encodingChars);
                    else if (i == 19) bpDispensedToReceiver = new XCN_DataType(fields[i], encodingChars);
                    else if (i == 20) bpDispensingIndividual = new XCN_DataType(fields[i], encodingChars);
                }
            }

            // Runs after the loop, so bcSpecialTesting is replaced even when index 11 is absent
            // and then ends up as an empty array; an index 11 holding two repetitions yields a
            // two-item array.
            bcSpecialTesting = tmp_bcSpecialTesting.ToArray();
        }


        /// <summary>
        /// Builds the text in two buffers: ret holds what will be returned, and sb queues the
        /// separators of empty positions not yet written. A set property writes its own separator
        /// and value and flushes sb into ret, so empty positions between values keep their place.
        /// Empty positions after the last flush stay in sb and are dropped. Indexes 1 to 3 and 13
        /// flush even when null.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator,  char[] encodingChars)
        {
            StringBuilder ret = new StringBuilder();
            // sb is replaced by a new builder after every flush rather than reused, which keeps
            // flushed text from being written into ret twice.
            StringBuilder sb = new StringBuilder();

            char c = fieldSeperator;
            // The header already ends with a separator, so setIdBpx, unlike every later position,
            // writes no leading separator of its own.
            ret.Append("BPX" + c);

            if (setIdBpx != null)
            {
                sb.Append(setIdBpx.ToString(encodingChars));
                ret.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                // A null set ID writes nothing here; the "BPX|" header already holds its position.
                ret.Append(sb);
                sb = new StringBuilder();
            }

            // Every later position writes its own leading separator, so the position at index n
            // follows n separators after the value of index 0.
            if (bpDispenseStatus != null)
            {
                sb.Append(c);
                sb.Append(bpDispenseStatus.ToString(encodingChars));
                ret.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                // Indexes 1 to 3 write their empty separator straight into ret, so the output
                // always reaches index 3: with only setIdBpx set to "1", the text starts
                // "BPX|1|||".
                sb.Append(c);
                ret.Append(sb);
                sb = new StringBuilder();
            }

            if (bpStatus != null)
            {
                sb.Append(c);
                sb.Append(bpStatus.ToString(encodingChars));
                ret.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(c);
                ret.Append(sb);
                sb = new StringBuilder();
            }

            if (bpDateTimeOfStatus != null)
            {
                sb.Append(c);
                sb.Append(bpDateTimeOfStatus.ToString(encodingChars));
                ret.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(c);
                ret.Append(sb);
                sb = new StringBuilder();
            }

            if (bcDonationId != null)
            {
                sb.Append(c);
                sb.Append(bcDonationId.ToString(encodingChars));
                ret.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                // From index 4 on, an empty position only queues its separator in sb; it reaches
                // ret only if a later position flushes.
                sb.Append(c);
            }

            if (bcComponent != null)
            {
                sb.Append(c);
                sb.Append(bcComponent.ToString(encodingChars));
                ret.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(c);
            }

            if (bcDonationTypeIntendedUse != null)
            {
                sb.Append(c);
                sb.Append(bcDonationTypeIntendedUse.ToString(encodingChars));
                ret.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(c);
            }

            if (cpCommercialProduct != null)
            {
                sb.Append(c);
                sb.Append(cpCommercialProduct.ToString(encodingChars));
                ret.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(c);
            }

            if (cpManufacturer != null)
            {
                sb.Append(c);
                sb.Append(cpManufacturer.ToString(encodingChars));
                ret.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(c);
            }

            if (cpLotNumber != null)
            {
                sb.Append(c);
                sb.Append(cpLotNumber.ToString(encodingChars));
                ret.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(c);
            }

            if (bpBloodGroup != null)
            {
                sb.Append(c);
                sb.Append(bpBloodGroup.ToString(encodingChars));
                ret.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(c);
            }

            // Count() is the LINQ count over the array; an empty array takes the else branch just
            // as null does, so the position stays empty.
            if (bcSpecialTesting != null && bcSpecialTesting.Count() != 0)
            {
                // The leading separator and any queued ones are flushed first and sb is reset, so
                // the sb.Length check below sees only repetition text.
                sb.Append(c);
                ret.Append(sb);
                sb = new StringBuilder();
                foreach (CNE_DataType item in bcSpecialTesting)
                {
                    // Repetitions are joined with encodingChars[REPETITION_SEPERATOR], which is '~' with the default
                    // delimiters. The check on sb.Length stops a leading repetition character. For
                    // example, two items "A" and "B" give "A~B".
                    if (sb.Length != 0) sb.Append(encodingChars[REPETITION_SEPERATOR]);
                    // A repetition whose text is empty leaves sb empty, so the next item gets no
                    // repetition character in front of it.
                    sb.Append(item.ToString(encodingChars));
                }
                // The joined repetitions are written as one block and sb is reset, so the next
                // position starts with nothing queued.
                ret.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(c);
            }

            if (bpExpirationDateTime != null)
            {
                sb.Append(c);
                sb.Append(bpExpirationDateTime.ToString(encodingChars));
                ret.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(c);
            }

            if (bpQuantity != null)
            {
                sb.Append(c);
                sb.Append(bpQuantity.ToString(encodingChars));
                ret.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                // Unlike its neighbours, an empty bpQuantity flushes the queue, so output always
                // reaches index 13. With only setIdBpx "1" set, the result is "BPX|1" followed by
                // 13 separators, and indexes 14 to 20 add none.
                sb.Append(c);
                ret.Append(sb);
                sb = new StringBuilder();
            }

            // After the flush at index 13, queuing starts over, so empty positions from index 14
            // on only show up if a later one is set.
            if (bpAmount != null)
            {
                sb.Append(c);
                sb.Append(bpAmount.ToString(encodingChars));
                ret.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(c);
            }

            if (bpUnits != null)
            {
                sb.Append(c);
                sb.Append(bpUnits.ToString(encodingChars));
                ret.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(c);
            }

            if (bpUniqueId != null)
            {
                sb.Append(c);
                sb.Append(bpUniqueId.ToString(encodingChars));
                ret.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(c);
            }

            if (bpActualDispensedToLocation != null)
            {
                sb.Append(c);
                sb.Append(bpActualDispensedToLocation.ToString(encodingChars));
                ret.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(c);
            }

            if (bpActualDispensedToAddress != null)
            {
                sb.Append(c);
                sb.Append(bpActualDispensedToAddress.ToString(encodingChars));
                ret.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(c);
            }

            if (bpDispensedToReceiver != null)
            {
                sb.Append(c);
                sb.Append(bpDispensedToReceiver.ToString(encodingChars));
                ret.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(c);
            }

            if (bpDispensingIndividual != null)
            {
                sb.Append(c);
                sb.Append(bpDispensingIndividual.ToString(encodingChars));
                ret.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                // Separators still queued here belong to empty trailing positions and are
                // discarded along with sb.
                sb.Append(c);
            }
            // Only ret is returned; with bpDispensingIndividual set and everything else null, the
            // result is "BPX|" followed by 20 more separators and then that value.
            return ret.ToString();
        }
    }
}
