using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using HL7.DataTypes;

namespace HL7.Segments
{
    /// <summary>
    /// Reads and writes the INV segment. Positions 2 and 15 are kept as arrays so they can carry
    /// repeats. Position 14 is kept as a raw string and is not wrapped in a data type.
    /// </summary>
    public class INV_Segment : Segment
    {
        private CWE_DataType INV_1;
        private CWE_DataType INV_3;
        private CWE_DataType INV_4;
        private CWE_DataType INV_5;
        private CWE_DataType INV_6;
        private NM_DataType INV_7;
        private NM_DataType INV_8;
        private NM_DataType INV_9;
        private NM_DataType INV_10;
        private CWE_DataType INV_11;
        private DTM_DataType INV_12;
        private DTM_DataType INV_13;
        private ST_DataType INV_16;
        private CWE_DataType INV_17;
        private CWE_DataType INV_18;
        private CQ_DataType INV_19;
        private CQ_DataType INV_20;

        public CWE_DataType substanceIdentifier
        {
            get { return INV_1; }
            set { INV_1 = value; }
        }

        /// <summary>
        /// Parser always sets this to an array, possibly empty, never null. A caller-built instance
        /// may leave it null, and SegmentToString handles both cases the same way.
        /// </summary>
        public CWE_DataType[] substanceStatus
        {
            get;
            set;
        }

        public  CWE_DataType  substanceType
        {
            get { return INV_3; }
            set { INV_3 = value; }
        }

        public CWE_DataType inventoryContainerIdentifier
        {
            get { return INV_4; }
            set { INV_4 = value; }
        }

        public CWE_DataType containerCarrierIdentifier
        {
            get { return INV_5; }
            set { INV_5 = value; }
        }

        public CWE_DataType positionOnCarrier
        {
            get { return INV_6; }
            set { INV_6 = value; }
        }

        public NM_DataType  initialQuantity
        {
            get { return INV_7; }
            set { INV_7 = value; }
        }

        public NM_DataType currentQuantity
        {
            get { return INV_8; }
            set { INV_8 = value; }
        }

        public NM_DataType availableQuantity
        {
            get { return INV_9; }
            set { INV_9 = value; }
        }

        public NM_DataType consumptionQuantity
        {
            get { return INV_10; }
            set { INV_10 = value; }
        }

        public CWE_DataType quantityUnits
        {
            get { return INV_11; }
            set { INV_11 = value; }
        }

        public DTM_DataType expirationDateTime
        {
            get { return INV_12; }
            set { INV_12 = value; }
        }

        public DTM_DataType firstUsedDateTime
        {
            get { return INV_13; }
            set { INV_13 = value; }
        }

        /// <summary>
        /// Kept as plain text. Parser copies field 14 verbatim, and SegmentToString appends it
        /// without passing it through any encoding step.
        /// </summary>
        public string onBoardStabilityDuration
        {
            get;
            set;
        }

        /// <summary>
        /// Like substanceStatus, Parser leaves this as a non-null array, possibly empty.
        /// </summary>
        public CWE_DataType[] testFluidIdentifierS
        {
            get;
            set;
        }

        public ST_DataType manufacturerLotNumber
        {
            get { return INV_16; }
            set { INV_16 = value; }
        }

        public CWE_DataType manufacturerIdentifier
        {
            get { return INV_17; }
            set { INV_17 = value; }
        }

        public CWE_DataType supplierIdentifier
        {
            get { return INV_18; }
            set  { INV_18 = value; }
        }

        public CQ_DataType onBoardStabilityTime
        {
            get { return INV_19; }
            set { INV_19 = value; }
        }

        public CQ_DataType targetValue
        {
            get { return INV_20; }
            set { INV_20 = value; }
        }

        /// <summary>
        /// Initializes a new instance of <see cref="INV_Segment"/>
        /// </summary>
        public INV_Segment()
            : base()
        { }

        /// <summary>
        /// Initializes a new instance of <see cref="INV_Segment"/> and parses
        /// the provided HL7 string using the default encoding characters.
        /// </summary>
        /// <remarks>
        /// For more information about the structure of a segment, please refer to HL7 documentation: "?".
        /// </remarks>
        /// <param name="str">HL7 INV segment string to parse</param>
        /// <exception cref="NullReferenceException">Missing mandatory parameter: str</exception>
        /// <exception cref="ArgumentException">Message structural error: Incorrect segment header</exception>
        public INV_Segment(string str)
        {
            // Uses the default separators, "|" for fields and "^~\&" for encoding, in the order
            // component, repeat, escape, subcomponent. Code that indexes encodingChars, such as
            // the repeat separator at index 1, depends on that order.
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Initializes a new instance of <see cref="INV_Segment"/> and parses
        /// the provided HL7 string using the given encoding characters.
        /// </summary>
        /// <remarks>
        /// For more information about the structure of a segment, please refer to HL7 documentation: "?".
        /// </remarks>
        /// <param name="str">HL7 INV segment string to parse</param>
        /// <param name="fieldSeperator">Char used as a field seperator</param>
        /// <param name="encodingChars">Chars[] of length 4 used as encoding chars, containing (in sequence): 
        /// 1) component seperator char, (normally "^")
        /// 2) repeat field seperator char, (normally "~")
        /// 3) escape char, (normally "\")
        /// 4) subcomponent seperator char (normally "&")</param>
        /// <exception cref="NullReferenceException">Missing mandatory parameter: str</exception>
        /// <exception cref="ArgumentException">Message structural error: Incorrect segment header</exception>
        /// <exception cref="IndexOutOfRangeException">Encoding characters error: encodingChars parameter must contain 4 chars</exception>
        public INV_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars); ;
        }

        /// <summary>
        /// Parses the specified HL7 string using the given encoding chars into the current <see cref="INV_Segment"/> instance.
        /// </summary>
        /// <param name="str">HL7 INV segment string to parse</param>
        /// <param name="fieldSeperator">Char used as a field seperator</param>
        /// <param name="encodingChars">Chars[] of length 4 used as encoding chars, containing (in sequence): 
        /// 1) component seperator char, (normally "^")
        /// 2) repeat field seperator char, (normally "~")
        /// 3) escape char, (normally "\")
        /// 4) subcomponent seperator char (normally "&")</param>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Each repeating field gets its own temporary list. The arrays are assigned only after
            // the loop, so the properties are replaced even when the input has no value for them.
            List<CWE_DataType> substanceStatus_ = new List<CWE_DataType>();
            List<CWE_DataType> testFluidIdentifierS_ = new List<CWE_DataType>();

            // Index 0 of the returned array maps to segment field 1. Every branch below is
            // therefore one less than the field number: i == 1 is field 2, and i == 19 is field
            // 20.
            string[] fields = RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < fields.Length; i++)
            {

                //Make sure the the field is not empty
                if (fields[i] != "")
                {

                    if (i == 0)
                    {
                        substanceIdentifier = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 1)
                    {
                        // Each repeat in field 2 becomes its own element.
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            substanceStatus_.Add(new CWE_DataType(rep, encodingChars, false));
                    }
                    else if (i == 2)
                    {
                        substanceType = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 3)
                    {
                        inventoryContainerIdentifier = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 4)
                    {
                        containerCarrierIdentifier = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 5)
                    {
                        positionOnCarrier = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 6)
                    {
                        initialQuantity = new NM_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 7)
                    {
                        currentQuantity = new NM_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 8)
                    {
                        availableQuantity = new NM_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 9)
                    {
                        consumptionQuantity = new NM_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 10)
                    {
                        quantityUnits = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 11)
                    {
                        expirationDateTime = new DTM_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 12)
                    {
                        firstUsedDateTime = new DTM_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 13)
                    {
                            // Stored as the raw field text. No data-type constructor runs, so
                            // encoding characters inside it are not interpreted here.
                            onBoardStabilityDuration = fields[i];
                    }
                    else if (i == 14)
                    {
                        // As with field 2, each repeat in field 15 becomes its own element.
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            testFluidIdentifierS_.Add(new CWE_DataType(rep, encodingChars, false));
                    }
                    else if (i == 15)
                    {
                        manufacturerLotNumber = new ST_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 16)
                    {
                        manufacturerIdentifier = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 17)
                    {
                        supplierIdentifier = new CWE_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 18)
                    {
                        onBoardStabilityTime = new CQ_DataType(fields[i], encodingChars, false);
                    }
                    else if (i == 19)
                    {
                        // Fields beyond 20 fall through every branch and are ignored.
                        targetValue = new CQ_DataType(fields[i], encodingChars, false);
                    }
                    
                }
            }

            // ToArray on an empty list gives an empty array, not null. A parsed segment therefore
            // always exposes non-null arrays.
            substanceStatus = substanceStatus_.ToArray();
            testFluidIdentifierS = testFluidIdentifierS_.ToArray();
        }

        /// <summary>
        /// Converts the current <see cref="INV_Segment"/> instance into an HL7 string using the provided encoding characters.
        /// </summary>
        /// <param name="fieldSeperator">Char used as a field seperator</param>
        /// <param name="encodingChars">Chars[] of length 4 used as encoding chars, containing (in sequence): 
        /// 1) component seperator char, (normally "^")
        /// 2) repeat field seperator char, (normally "~")
        /// 3) escape char, (normally "\")
        /// 4) subcomponent seperator char (normally "&")</param>
        /// <returns>HL7 string representation of the <see cref="INV_Segment"/> instance.</returns>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder MessageString = new StringBuilder();
            // sbAux holds pending field separators for positions with no value. It is flushed into
            // MessageString only when a later field has a value. Trailing empty fields are
            // therefore never written. Example: if only fields 1 and 3 are set, the output is
            // "INV|A||C", with nothing after C.
            StringBuilder sbAux = new StringBuilder();

            char fs = fieldSeperator; //Just for readabilities

            //Start of with segment header
            MessageString.Append("INV" + fs);
            //Index 1
            if (substanceIdentifier != null)
            {
                // Field 1 is the only field written without a preceding separator, because the
                // header supplied it.
                sbAux.Append(INV_1.ToString(encodingChars, false));
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
            }
            else
            {
                // Unlike fields 3 to 20, field 2 flushes its separator at once instead of
                // deferring it, and field 1 has none of its own. So at least "INV||" precedes any later value.
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
            }

            //Index 2
            if (substanceStatus != null && substanceStatus.Count() != 0)
            {
                // The separator before the repeats is flushed first. This leaves sbAux empty, so
                // the loop below can use its length to decide whether a repeat separator is
                // needed.
                sbAux.Append(fs);
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
                foreach (CWE_DataType i in substanceStatus)
                {
                    // The repeat separator, encodingChars[REPETITION_SEPERATOR], goes only between elements. The
                    // first element has none because sbAux is empty at that point. Example: two
                    // entries give "A~B".
                    if (sbAux.Length != 0)
                        sbAux.Append(encodingChars[REPETITION_SEPERATOR]);
                    sbAux.Append(i.ToString(encodingChars, false));
                }
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
            }
            else
            {
                sbAux.Append(fs);
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
            }

            //Index 3
            if (substanceType != null)
            {
                sbAux.Append(fs);
                sbAux.Append(INV_3.ToString(encodingChars, false));
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
            }
            else
            {
                // Deferred. This separator stays in sbAux and reaches the output only if some
                // later field has a value.
                sbAux.Append(fs);
            }

            //Index 4
            if (inventoryContainerIdentifier != null)
            {
                sbAux.Append(fs);
                sbAux.Append(INV_4.ToString(encodingChars, false));
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
            }
            else
            {
                sbAux.Append(fs);
            }

            //Index 5
            if (containerCarrierIdentifier != null)
            {
                sbAux.Append(fs);
                sbAux.Append(INV_5.ToString(encodingChars, false));
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
            }
            else
            {
                sbAux.Append(fs);
            }

            //Index 6
            if (positionOnCarrier != null)
            {
                sbAux.Append(fs);
                sbAux.Append(INV_6.ToString(encodingChars, false));
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
            }
            else
            {
                sbAux.Append(fs);
            }

            //Index 7
            if (initialQuantity != null)
            {
                sbAux.Append(fs);
                sbAux.Append(INV_7.ToString(encodingChars, false));
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
            }
            else
            {
                sbAux.Append(fs);
            }

            //Index 8
            if (currentQuantity != null)
            {
                sbAux.Append(fs);
                sbAux.Append(INV_8.ToString(encodingChars, false));
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
            }
            else
            {
                sbAux.Append(fs);
            }

            //Index 9
            if (availableQuantity != null)
            {
                sbAux.Append(fs);
                sbAux.Append(INV_9.ToString(encodingChars, false));
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
            }
            else
            {
                sbAux.Append(fs);
            }

            //Index 10
            if (consumptionQuantity != null)
            {
                sbAux.Append(fs);
                sbAux.Append(INV_10.ToString(encodingChars, false));
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
            }
            else
            {
                sbAux.Append(fs);
            }

            //Index 11
            if (quantityUnits != null)
            {
                sbAux.Append(fs);
                sbAux.Append(INV_11.ToString(encodingChars, false));
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
            }
            else
            {
                sbAux.Append(fs);
            }

            //Index 12
            if (expirationDateTime != null)
            {
                sbAux.Append(fs);
                sbAux.Append(INV_12.ToString(encodingChars, false));
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
            }
            else
            {
                sbAux.Append(fs);
            }

            //Index 13
            if (firstUsedDateTime != null)
            {
                sbAux.Append(fs);
                sbAux.Append(INV_13.ToString(encodingChars, false));
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
            }
            else
            {
                sbAux.Append(fs);
            }

            //Index 14
            if (onBoardStabilityDuration != null)
            {
                sbAux.Append(fs);
                // Appended verbatim, because the value is a plain string, not a data type.
                sbAux.Append(onBoardStabilityDuration);
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
            }
            else
            {
                sbAux.Append(fs);
            }

            //Index 15
            if (testFluidIdentifierS != null && testFluidIdentifierS.Count() != 0)
            {
                // Flushes any deferred separators together with this field's own separator, so the
                // repeat loop starts with an empty sbAux.
                sbAux.Append(fs);
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
                foreach (CWE_DataType i in testFluidIdentifierS)
                {
                    // Same rule as for field 2: encodingChars[REPETITION_SEPERATOR] separates repeats, with none
                    // before the first.
                    if (sbAux.Length != 0)
                        sbAux.Append(encodingChars[REPETITION_SEPERATOR]);
                    sbAux.Append(i.ToString(encodingChars, false));
                }
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
            }
            else
            {
                sbAux.Append(fs);
            }

            //Index 16
            if (manufacturerLotNumber != null)
            {
                sbAux.Append(fs);
                sbAux.Append(INV_16.ToString(encodingChars, false));
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
            }
            else
            {
                sbAux.Append(fs);
            }

            //Index 17
            if (manufacturerIdentifier != null)
            {
                sbAux.Append(fs);
                sbAux.Append(INV_17.ToString(encodingChars, false));
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
            }
            else
            {
                sbAux.Append(fs);
            }

            //Index 18
            if (supplierIdentifier != null)
            {
                sbAux.Append(fs);
                sbAux.Append(INV_18.ToString(encodingChars, false));
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
            }
            else
            {
                sbAux.Append(fs);
            }

            //Index 19
            if (onBoardStabilityTime != null)
            {
                sbAux.Append(fs);
                sbAux.Append(INV_19.ToString(encodingChars, false));
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
            }
            else
            {
                sbAux.Append(fs);
            }

            //Index 20
            if (targetValue != null)
            {
                sbAux.Append(fs);
                sbAux.Append(INV_20.ToString(encodingChars, false));
                MessageString.Append(sbAux);
                sbAux = new StringBuilder();
            }
            else
            {
                // This separator and any other still-pending ones are discarded. The segment ends
                // at the last field that has a value.
                sbAux.Append(fs);
            }

            // Only MessageString is returned. Anything left in sbAux represents trailing empty
            // fields and is dropped on purpose.
            return MessageString.ToString();
        }
    }
}
