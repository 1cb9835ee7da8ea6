/*
 * Represents an ILT segment of ten inventory-lot fields and converts it to and from delimited
 * text. Text constructors pass the raw input to the inherited SegmentParser with either the
 * standard HL7 delimiters or caller-supplied ones. Parser then builds one typed value for each
 * non-empty position, and SegmentToString writes the fields back after "ILT" in the same order.
 * Output keeps positions aligned by writing a separator for each empty field before a set one,
 * while separators after the last set field are mostly dropped. The first two fields are handled
 * differently, as noted where they are written.
 */
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    public class ILT_Segment : Segment
    {
        #region Properties

        /// <summary>
        /// Position 0, written without a leading separator because the header already ends with
        /// one.
        /// </summary>
        private SI_DataType _setIdIlt;
        public SI_DataType setIdIlt
        {
            get { return _setIdIlt; }
            set { _setIdIlt = value; }
        }

        private ST_DataType _inventoryLotNumber;
        public ST_DataType inventoryLotNumber
        {
            get { return _inventoryLotNumber; }
            set { _inventoryLotNumber = value; }
        }

        /// <summary>
        /// Positions 2, 3 and 7 are all DTM values, so only the position decides which property a
        /// parsed date lands in.
        /// </summary>
        private DTM_DataType _inventoryExpirationDate;
        public DTM_DataType inventoryExpirationDate
        {
            get { return _inventoryExpirationDate; }
            set { _inventoryExpirationDate = value; }
        }

        private DTM_DataType _inventoryReceivedDate;
        public DTM_DataType inventoryReceivedDate
        {
            get { return _inventoryReceivedDate; }
            set { _inventoryReceivedDate = value; }
        }

        /// <summary>
        /// The quantity at position 4 and its unit at position 5 are separate fields, and setting
        /// one leaves the other unchanged.
        /// </summary>
        private NM_DataType _inventoryReceivedQuantity;
        public NM_DataType inventoryReceivedQuantity
        {
            get { return _inventoryReceivedQuantity; }
            set { _inventoryReceivedQuantity = value; }
        }

        private CWE_DataType _inventoryReceivedQuantityUnit;
        public CWE_DataType inventoryReceivedQuantityUnit
        {
            get { return _inventoryReceivedQuantityUnit; }
            set { _inventoryReceivedQuantityUnit = value; }
        }

        private MO_DataType _inventoryReceivedItemCost;
        public MO_DataType inventoryReceivedItemCost
        {
            get { return _inventoryReceivedItemCost; }
            set { _inventoryReceivedItemCost = value; }
        }

        private DTM_DataType _inventoryOnHandDate;
        public DTM_DataType inventoryOnHandDate
        {
            get { return _inventoryOnHandDate; }
            set { _inventoryOnHandDate = value; }
        }

        /// <summary>
        /// Positions 8 and 9 follow the same pattern as 4 and 5, but for the on-hand count.
        /// </summary>
        private NM_DataType _inventoryOnHandQuantity;
        public NM_DataType inventoryOnHandQuantity
        {
            get { return _inventoryOnHandQuantity; }
            set { _inventoryOnHandQuantity = value; }
        }

        private CWE_DataType _inventoryOnHandQuantityUnit;
        public CWE_DataType inventoryOnHandQuantityUnit
        {
            get { return _inventoryOnHandQuantityUnit; }
            set { _inventoryOnHandQuantityUnit = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Leaves all ten fields null. Serializing then gives "ILT||", because the lot number's
        /// separator is always written.
        /// </summary>
        public ILT_Segment()
        { 
            
        }

        /// <summary>
        /// Uses '|' and the encoding characters '^', '~', '\\', '&amp;'.
        /// </summary>
        public ILT_Segment(string str)
        {
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Both arguments go straight to SegmentParser, and nothing here checks their length or
        /// content.
        /// </summary>
        public ILT_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Positions 0 to 9 map to the ten fields in declaration order. An empty string leaves that
        /// property untouched, so on a new object it stays null. Positions above 9 match no case
        /// and are ignored.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            string[] segMembers = RemoveSegHeadAndSplit(str, fieldSeperator);

            for (int i = 0; i < segMembers.Length; i++)
            {
                if (segMembers[i] != "")
                {
                    switch (i)
                    {
                        case 0:
                            setIdIlt = new SI_DataType(segMembers[i], encodingChars, false);
                            break;

                        case 1:
                            inventoryLotNumber = new ST_DataType(segMembers[i], encodingChars, false);
                            break;

                        case 2:
                            inventoryExpirationDate = new DTM_DataType(segMembers[i], encodingChars, false);
                            break;

                        case 3:
                            inventoryReceivedDate = new DTM_DataType(segMembers[i], encodingChars, false);
                            break;

                        case 4:
                            inventoryReceivedQuantity = new NM_DataType(segMembers[i], encodingChars, false);
                            break;

                        case 5:
                            inventoryReceivedQuantityUnit = new CWE_DataType(segMembers[i], encodingChars, false);
                            break;

                        case 6:
                            inventoryReceivedItemCost = new MO_DataType(segMembers[i], encodingChars, false);
                            break;

                        case 7:
                            inventoryOnHandDate = new DTM_DataType(segMembers[i], encodingChars, false);
                            break;

                        case 8:
                            inventoryOnHandQuantity = new NM_DataType(segMembers[i], encodingChars, false);
                            break;

                        case 9:
                            inventoryOnHandQuantityUnit = new CWE_DataType(segMembers[i], encodingChars, false);
                            break;
                    }
                }
            }
        }

        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // encodedSegMemberString accumulates the result, and dtMembers holds pending
            // separators between flushes.
            StringBuilder encodedSegMemberString = new StringBuilder();
            
            StringBuilder dtMembers = new StringBuilder();

            char c = fieldSeperator;
            encodedSegMemberString.Append("ILT" + c);

            #region DataTypes

            if (setIdIlt != null)
            {
                dtMembers.Append(setIdIlt.ToString(encodingChars, false));

                encodedSegMemberString.Append(dtMembers);

                dtMembers = new StringBuilder();
            }
            else
            {
                // Nothing is written here. The next field's separator, written at once rather than
                // held as the later ones are, marks this field as empty.

                encodedSegMemberString.Append(dtMembers);

                // Nothing was added to dtMembers in this branch, so the append and reset leave it
                // empty for the next field.
                dtMembers = new StringBuilder();
            }
            // A null lot number writes its separator straight away instead of holding it, so every
            // output has at least two separators after "ILT". With only the set ID filled, the
            // result is "ILT|<id>|".
            if (inventoryLotNumber != null)
            {
                dtMembers.Append(c);
                dtMembers.Append(inventoryLotNumber.ToString(encodingChars, false));

                encodedSegMemberString.Append(dtMembers);

                dtMembers = new StringBuilder();
            }
            else
            {
                dtMembers.Append(c);

                encodedSegMemberString.Append(dtMembers);

                dtMembers = new StringBuilder();
            }
            // From the expiration date on, a null field only holds its separator, and a later set
            // field writes them all before itself. With only the on-hand unit (position 9) set,
            // the output is "ILT", ten separators and the unit: one after the name, one from the
            // lot number, seven held, and the unit's own.
            if (inventoryExpirationDate != null)
            {
                dtMembers.Append(c);
                dtMembers.Append(inventoryExpirationDate.ToString(encodingChars, false));

                encodedSegMemberString.Append(dtMembers);

                dtMembers = new StringBuilder();
            }
            else
            {
                dtMembers.Append(c);
            }
            if (inventoryReceivedDate != null)
            {
                dtMembers.Append(c);
                dtMembers.Append(inventoryReceivedDate.ToString(encodingChars, false));

                encodedSegMemberString.Append(dtMembers);

                dtMembers = new StringBuilder();
            }
            else
            {
                dtMembers.Append(c);
            }
            if (inventoryReceivedQuantity != null)
            {
                dtMembers.Append(c);
                dtMembers.Append(inventoryReceivedQuantity.ToString(encodingChars, false));

                encodedSegMemberString.Append(dtMembers);

                dtMembers = new StringBuilder();
            }
            else
            {
                dtMembers.Append(c);
            }
            if (inventoryReceivedQuantityUnit != null)
            {
                dtMembers.Append(c);
                dtMembers.Append(inventoryReceivedQuantityUnit.ToString(encodingChars, false));

                encodedSegMemberString.Append(dtMembers);

                dtMembers = new StringBuilder();
            }
            else
            {
                dtMembers.Append(c);
            }
            // Each value's ToString receives the same encoding characters that were passed to this
            // method.
            if (inventoryReceivedItemCost != null)
            {
                dtMembers.Append(c);
                dtMembers.Append(inventoryReceivedItemCost.ToString(encodingChars, false));

                encodedSegMemberString.Append(dtMembers);

                dtMembers = new StringBuilder();
            }
            else
            {
                dtMembers.Append(c);
            }
            if (inventoryOnHandDate != null)
            {
                dtMembers.Append(c);
                dtMembers.Append(inventoryOnHandDate.ToString(encodingChars, false));

                encodedSegMemberString.Append(dtMembers);

                dtMembers = new StringBuilder();
            }
            else
            {
                dtMembers.Append(c);
            }
            if (inventoryOnHandQuantity != null)
            {
                dtMembers.Append(c);
                dtMembers.Append(inventoryOnHandQuantity.ToString(encodingChars, false));

                encodedSegMemberString.Append(dtMembers);

                dtMembers = new StringBuilder();
            }
            else
            {
                dtMembers.Append(c);
            }
            if (inventoryOnHandQuantityUnit != null)
            {
                dtMembers.Append(c);
                dtMembers.Append(inventoryOnHandQuantityUnit.ToString(encodingChars, false));

                encodedSegMemberString.Append(dtMembers);

                dtMembers = new StringBuilder();
            }
            else
            {
                // Dropped with any other held separators when the method returns, so trailing
                // empty fields leave no trace.
                dtMembers.Append(c);
            }

            #endregion

            // No segment terminator is added.
            return encodedSegMemberString.ToString();
        }

        #endregion
    }
}
