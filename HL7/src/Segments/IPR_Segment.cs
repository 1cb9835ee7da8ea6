/*
 * Parses one IPR line into eight typed properties and rebuilds the line from them. Parser maps
 * each non-empty position of the split field list to its property by index, and SegmentToString
 * writes the properties back after "IPR|" in that order. On output, every field position from the
 * second to the eighth always gets its separator. The rebuilt line therefore has a fixed shape
 * however many properties are null.
 */
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    /// <summary>
    /// Invoice Processing Results
    /// </summary>
    public class IPR_Segment : Segment
    {
        private EI_DataType _iprIdentifier;

        public EI_DataType iprIdentifier { get => _iprIdentifier; set => _iprIdentifier = value; }

        private EI_DataType _providerCrossReferenceIdentifier;

        public EI_DataType providerCrossReferenceIdentifier { get => _providerCrossReferenceIdentifier; set => _providerCrossReferenceIdentifier = value; }

        private EI_DataType _payerCrossReferenceIdentifier;

        public EI_DataType payerCrossReferenceIdentifier { get => _payerCrossReferenceIdentifier; set => _payerCrossReferenceIdentifier = value; }

        private CWE_DataType _iprStatus;

        public CWE_DataType iprStatus { get => _iprStatus; set => _iprStatus = value; }

        private DTM_DataType _iprDateTime;

        public DTM_DataType iprDateTime { get => _iprDateTime; set => _iprDateTime = value; }

        private CP_DataType _adjudicatedPaidAmount;

        public CP_DataType adjudicatedPaidAmount { get => _adjudicatedPaidAmount; set => _adjudicatedPaidAmount = value; }

        private DTM_DataType _expectedPaymentDateTime;

        public DTM_DataType expectedPaymentDateTime { get => _expectedPaymentDateTime; set => _expectedPaymentDateTime = value; }

        private ST_DataType _iprChecksum;

        public ST_DataType iprChecksum { get => _iprChecksum; set => _iprChecksum = value; }

        public IPR_Segment() : base()
        {
        }
        
        public IPR_Segment(string str)
        {
            // Default separators: '|' between fields, and the standard HL7 encoding characters
            // '^', '~', '\\', '&' for component, repetition, escape and subcomponent.
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }
        
        /// <summary>
        /// Lets a caller parse lines that use other separator characters. The same encoding
        /// characters are handed on to each data type's constructor in Parser.
        /// </summary>
        public IPR_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }
        
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            string[] strArray = base.RemoveSegHeadAndSplit(str, fieldSeperator);

            for (int i = 0; i < strArray.Length; i++)
            {
                // Unbraced, this check guards the whole else-if chain, so an empty position
                // constructs nothing and its property stays as it was.
                if (!(strArray[i] == ""))

                    if (i == 0)
                        iprIdentifier = new EI_DataType(strArray[i], encodingChars, false);
                    else if (i == 1)
                        providerCrossReferenceIdentifier = new EI_DataType(strArray[i], encodingChars, false);
                    else if (i == 2)
                        payerCrossReferenceIdentifier = new EI_DataType(strArray[i], encodingChars, false);
                    else if (i == 3)
                        iprStatus = new CWE_DataType(strArray[i], encodingChars, false);
                    else if (i == 4)
                        iprDateTime = new DTM_DataType(strArray[i], encodingChars, false);
                    else if (i == 5)
                        adjudicatedPaidAmount = new CP_DataType(strArray[i], encodingChars, false);
                    else if (i == 6)
                        expectedPaymentDateTime = new DTM_DataType(strArray[i], encodingChars, false);
                    else if (i == 7)
                        iprChecksum = new ST_DataType(strArray[i], encodingChars, false);
            }
        }
        
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // strRet holds the finished text, while str carries a pending separator, plus the
            // value when there is one, until it is appended.
            StringBuilder strRet = new StringBuilder();
            StringBuilder str = new StringBuilder();
            char delimiter = fieldSeperator;

            strRet.Append("IPR" + delimiter);
            // A null first field writes nothing, because the separator after "IPR" is already in
            // strRet.
            if (iprIdentifier != null)
            {
                str.Append(iprIdentifier.ToString(encodingChars, false));
                strRet.Append(str);
                str = new StringBuilder();
            }
            else
            {
                strRet.Append(str);
                str = new StringBuilder();
            }

            // For providerCrossReferenceIdentifier through iprDateTime, both branches flush at
            // once, so those four separators always appear.
            if (providerCrossReferenceIdentifier != null)
            {
                str.Append(delimiter);
                str.Append(providerCrossReferenceIdentifier.ToString(encodingChars, false));
                strRet.Append(str);
                str = new StringBuilder();
            }
            else
            {
                str.Append(delimiter);
                strRet.Append(str);
                str = new StringBuilder();
            }

            if (payerCrossReferenceIdentifier != null)
            {
                str.Append(delimiter);
                str.Append(payerCrossReferenceIdentifier.ToString(encodingChars, false));
                strRet.Append(str);
                str = new StringBuilder();
            }
            else
            {
                str.Append(delimiter);
                strRet.Append(str);
                str = new StringBuilder();
            }

            if (iprStatus != null)
            {
                str.Append(delimiter);
                str.Append(iprStatus.ToString(encodingChars, false));
                strRet.Append(str);
                str = new StringBuilder();
            }
            else
            {
                str.Append(delimiter);
                strRet.Append(str);
                str = new StringBuilder();
            }

            if (iprDateTime != null)
            {
                str.Append(delimiter);
                str.Append(iprDateTime.ToString(encodingChars, false));
                strRet.Append(str);
                str = new StringBuilder();
            }
            else
            {
                str.Append(delimiter);
                strRet.Append(str);
                str = new StringBuilder();
            }

            // When null, adjudicatedPaidAmount and expectedPaymentDateTime only queue their
            // separator, and the queue is flushed by the next field that writes.
            if (adjudicatedPaidAmount != null)
            {
                str.Append(delimiter);
                str.Append(adjudicatedPaidAmount.ToString(encodingChars, false));
                strRet.Append(str);
                str = new StringBuilder();
            }
            else
            {
                str.Append(delimiter);
            }

            if (expectedPaymentDateTime != null)
            {
                str.Append(delimiter);
                str.Append(expectedPaymentDateTime.ToString(encodingChars, false));
                strRet.Append(str);
                str = new StringBuilder();
            }
            else
            {
                str.Append(delimiter);
            }

            // Both branches flush, so any separators queued for a null paid amount or expected
            // payment time are written here as well. With every property null, the result is "IPR"
            // followed by eight '|' characters. With only iprChecksum set to "C", it is "IPR",
            // eight '|' characters, then "C".
            if (iprChecksum != null)
            {
                str.Append(delimiter);
                str.Append(iprChecksum.ToString(encodingChars, false));
                strRet.Append(str);
                str = new StringBuilder();
            }
            else
            {
                str.Append(delimiter);
                strRet.Append(str);
                str = new StringBuilder();
            }

            // Nothing is left queued at this point, since the last field always flushes.
            return strRet.ToString();
        }
    }
}
