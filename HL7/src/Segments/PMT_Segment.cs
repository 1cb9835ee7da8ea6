/*
 * Holds one PMT segment as twelve typed fields and converts it to and from its delimited text
 * form. Each field sits in a private variable behind a plain property. The string constructors
 * pass the raw text and delimiters to the base class's SegmentParser. The Parser override maps
 * each split position to one property by index, and SegmentToString rebuilds the text in that same
 * order after the segment name, writing a null property as an empty field. The only state is the
 * twelve fields; they start null and stay null for any position that is empty or missing in parsed
 * text.
 */
using System;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    /// <summary>
    /// This Segment is used to transmit the details of a 
    /// Payment/Remittance Advice that is part of a 
    /// Remittance Advice batch.
    /// </summary>
    public class PMT_Segment : Segment
    {
        /// <summary>
        /// Backing variables for the twelve fields, declared in the order they are parsed and
        /// written. Null means the field is absent, and SegmentToString writes that as an empty
        /// position.
        /// </summary>
        private EI_DataType _paymentRemittanceAdviceNumber;
        private DTM_DataType _paymentRemittanceEffectiveDateTime;
        private DTM_DataType _paymentRemittanceExpirationDateTime;
        private CWE_DataType _paymentMethod;
        private DTM_DataType _paymentRemittanceDateTime;
        private CP_DataType _paymentRemittanceAmount;
        private EI_DataType _checkNumber;
        private XON_DataType _payeeBankIdentification;
        private ST_DataType _payeeTransitNumber;
        private CX_DataType _payeeBankAccountId;
        private XON_DataType _paymentOrganization;
        /// <summary>
        /// Last of the twelve fields, filled from split index 11. It is the only field whose null
        /// value leaves no separator in the output.
        /// </summary>
        private ST_DataType _esrCodeLine;
        /// <summary>
        /// Unique number, maintained by the partner that builds the 
        /// Payment/Remittance Advice. Used as a Payment/Remittance Advice 
        /// reference later in the processing cycle. May only be important in 
        /// relation to the relevant organization, but  is unique for this 
        /// organization. 
        /// </summary>
        public EI_DataType paymentRemittanceAdviceNumber
        {
            get
            {
                return _paymentRemittanceAdviceNumber;
            }
            // No check is made on the value. Setting null makes SegmentToString write an empty
            // first field, which still leaves the separator that follows the segment name.
            set
            {
                _paymentRemittanceAdviceNumber = value;
            }
        }

        /// <summary>
        /// First date for which the Payment/Remittance Advice is valid.
        /// </summary>
        public DTM_DataType paymentRemittanceEffectiveDateTime
        {
            get
            {
                return _paymentRemittanceEffectiveDateTime;
            }
            set
            {
                _paymentRemittanceEffectiveDateTime = value;
            }
        }

        /// <summary>
        /// Last date for which the Payment/Remittance Advice is valid.
        /// </summary>
        public DTM_DataType paymentRemittanceExpirationDateTime
        {
            get
            {
                return _paymentRemittanceExpirationDateTime;
            }
            set
            {
                _paymentRemittanceExpirationDateTime = value;
            }
        }

        /// <summary>
        /// Method of payment: Cash, check money transfer, BVR, etc.
        /// </summary>
        public CWE_DataType paymentMethod
        {
            get
            {
                return _paymentMethod;
            }
            set
            {
                _paymentMethod = value;
            }
        }

        /// <summary>
        /// Date at which the Payment/Remittance Advice was made.
        /// </summary>
        public DTM_DataType paymentRemittanceDateTime
        {
            get
            {
                return _paymentRemittanceDateTime;
            }
            set
            {
                _paymentRemittanceDateTime = value;
            }
        }

        /// <summary>
        /// Total value of the Payment/Remittance Advice.
        /// </summary>
        public CP_DataType paymentRemittanceAmount
        {
            get
            {
                return _paymentRemittanceAmount;
            }
            set
            {
                _paymentRemittanceAmount = value;
            }
        }

        /// <summary>
        /// The number of the cheque if the payment is made by check, the 
        /// number of the BVR form if payment is made through  BVR, etc 
        /// </summary>
        public EI_DataType checkNumber
        {
            get
            {
                return _checkNumber;
            }
            set
            {
                _checkNumber = value;
            }
        }

        /// <summary>
        /// Name and other identifying information on the bank that 
        /// cashes/receives the funds. 
        /// </summary>
        public XON_DataType payeeBankIdentification
        {
            get
            {
                return _payeeBankIdentification;
            }
            set
            {
                _payeeBankIdentification = value;
            }
        }

        /// <summary>
        /// Number allocated to the bank at a national level. 
        /// </summary>
        public ST_DataType payeeTransitNumber
        {
            get
            {
                return _payeeTransitNumber;
            }
            set
            {
                _payeeTransitNumber = value;
            }
        }

        /// <summary>
        /// Bank account number or depositor number. 
        /// </summary>
        public CX_DataType payeeBankAccountId
        {
            get
            {
                return _payeeBankAccountId;
            }
            set
            {
                _payeeBankAccountId = value;
            }
        }

        /// <summary>
        /// Name and other information on the insurer using this transaction 
        /// log. 
        /// </summary>
        public XON_DataType paymentOrganization
        {
            get
            {
                return _paymentOrganization;
            }
            set
            {
                _paymentOrganization = value;
            }
        }

        /// <summary>
        /// ESR reference number (bar code 1); it consists of three seven-digit 
        /// numbers. 
        /// </summary>
        public ST_DataType esrCodeLine
        {
            get
            {
                return _esrCodeLine;
            }
            set
            {
                _esrCodeLine = value;
            }
        }

        /// <summary>
        /// Creates a segment with every field null. SegmentToString on it gives the segment name
        /// followed by eleven separators.
        /// </summary>
        public PMT_Segment()
            : base()
        {
        }

        /// <summary>
        /// Uses '|' as the field separator and '^', '~', '\\' and '&amp;' as the encoding
        /// characters, the usual HL7 delimiters, passed to SegmentParser in that order.
        /// </summary>
        public PMT_Segment(String str)
            : base()
        {
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

		/// <summary>
		/// Same as the one-string constructor, but the caller supplies the delimiters, so text
		/// built with other delimiters can be read.
		/// </summary>
		public PMT_Segment(String str, char fieldSeperator, char[] encodingChars)
            : base()
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Fills the properties from the split field values by position. It assigns only the
        /// positions that have text, so a partial segment leaves the remaining properties
        /// untouched.
        /// </summary>
        protected override void Parser(String str, char fieldSeperator, char[] encodingChars)
        {
            // Position 0 of sds is treated as paymentRemittanceAdviceNumber. This matches the
            // first value SegmentToString writes after "PMT" and its separator, so both methods
            // agree on the field order.
            String[] sds = RemoveSegHeadAndSplit(str, fieldSeperator);

            for (int ix = 0; ix < sds.Length; ix++)
            {
                // Empty positions are skipped, so the property keeps the value it already had,
                // which is null on a newly built segment. Positions past 11 match no branch and
                // are ignored.
                if (sds[ix] != "")
                {
                    if (ix == 0)
                    {
                        // Every branch passes the same encodingChars and a false flag to the data
                        // type constructor together with the raw field text.
                        paymentRemittanceAdviceNumber = new EI_DataType(sds[ix], encodingChars, false);
                    }
                    else if (ix == 1)
                    {
                        paymentRemittanceEffectiveDateTime = new DTM_DataType(sds[ix], encodingChars, false);
                    }
                    else if (ix == 2)
                    {
                        paymentRemittanceExpirationDateTime = new DTM_DataType(sds[ix], encodingChars, false);
                    }
                    else if (ix == 3)
                    {
                        paymentMethod = new CWE_DataType(sds[ix], encodingChars, false);
                    }
                    else if (ix == 4)
                    {
                        paymentRemittanceDateTime = new DTM_DataType(sds[ix], encodingChars, false);
                    }
                    else if (ix == 5)
                    {
                        // Example: text that yields only six positions fills indices 0 to 5 and
                        // leaves checkNumber through esrCodeLine null.
                        paymentRemittanceAmount = new CP_DataType(sds[ix], encodingChars, false);
                    }
                    else if (ix == 6)
                    {
                        checkNumber = new EI_DataType(sds[ix], encodingChars, false);
                    }
                    else if (ix == 7)
                    {
                        payeeBankIdentification = new XON_DataType(sds[ix], encodingChars, false);
                    }
                    else if (ix == 8)
                    {
                        payeeTransitNumber = new ST_DataType(sds[ix], encodingChars, false);
                    }
                    else if (ix == 9)
                    {
                        payeeBankAccountId = new CX_DataType(sds[ix], encodingChars, false);
                    }
                    else if (ix == 10)
                    {
                        paymentOrganization = new XON_DataType(sds[ix], encodingChars, false);
                    }
                    else if (ix == 11)
                    {
                        // With fewer than twelve positions this branch is never reached and
                        // esrCodeLine keeps its previous value.
                        esrCodeLine = new ST_DataType(sds[ix], encodingChars, false);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the text in field order. MyString is the output; FieldString gathers one field's
        /// separator and value, is appended to MyString, and is then replaced by a new builder.
        /// </summary>
        protected override String SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder MyString = new StringBuilder();
            StringBuilder FieldString = new StringBuilder();
            char s = fieldSeperator;
            // The separator after the name acts as the lead for the first field. That is why
            // neither branch for the first field adds a separator of its own.
            MyString.Append("PMT" + s);
            if (paymentRemittanceAdviceNumber != null)
            {
                FieldString.Append(paymentRemittanceAdviceNumber.ToString(encodingChars, false));
                MyString.Append(FieldString);
                FieldString = new StringBuilder();
            }
            else
            {
                // Appending the empty FieldString adds nothing. A null first field therefore shows
                // only as the separator already written after "PMT".
                MyString.Append(FieldString);
                FieldString = new StringBuilder();
            }

            if (paymentRemittanceEffectiveDateTime != null)
            {
                // From the second field on, each field begins with the separator, so a value
                // always lands in the position after the one before it.
                FieldString.Append(s);
                FieldString.Append(paymentRemittanceEffectiveDateTime.ToString(encodingChars, false));
                MyString.Append(FieldString);
                FieldString = new StringBuilder();
            }
            else
            {
                // For the second to sixth fields, a null value still writes its separator at once,
                // which keeps every later field in its position.
                FieldString.Append(s);
                MyString.Append(FieldString);
                FieldString = new StringBuilder();
            }

            if (paymentRemittanceExpirationDateTime != null)
            {
                FieldString.Append(s);
                FieldString.Append(paymentRemittanceExpirationDateTime.ToString(encodingChars, false));
                MyString.Append(FieldString);
                FieldString = new StringBuilder();
            }
            else
            {
                FieldString.Append(s);
                MyString.Append(FieldString);
                FieldString = new StringBuilder();
            }

            if (paymentMethod != null)
            {
                FieldString.Append(s);
                FieldString.Append(paymentMethod.ToString(encodingChars, false));
                MyString.Append(FieldString);
                FieldString = new StringBuilder();
            }
            else
            {
                FieldString.Append(s);
                MyString.Append(FieldString);
                FieldString = new StringBuilder();
            }

            if (paymentRemittanceDateTime != null)
            {
                FieldString.Append(s);
                FieldString.Append(paymentRemittanceDateTime.ToString(encodingChars, false));
                MyString.Append(FieldString);
                FieldString = new StringBuilder();
            }
            else
            {
                FieldString.Append(s);
                MyString.Append(FieldString);
                FieldString = new StringBuilder();
            }

            if (paymentRemittanceAmount != null)
            {
                FieldString.Append(s);
                FieldString.Append(paymentRemittanceAmount.ToString(encodingChars, false));
                MyString.Append(FieldString);
                FieldString = new StringBuilder();
            }
            else
            {
                FieldString.Append(s);
                MyString.Append(FieldString);
                FieldString = new StringBuilder();
            }

            if (checkNumber != null)
            {
                FieldString.Append(s);
                FieldString.Append(checkNumber.ToString(encodingChars, false));
                MyString.Append(FieldString);
                FieldString = new StringBuilder();
            }
            else
            {
                // When checkNumber is null, its separator goes into FieldString without being
                // appended. Pending separators from this field and the next three reach the output
                // only with the next field that has a value. Example: checkNumber null and
                // payeeBankIdentification set gives "|", then "||" plus the value, so the value
                // still lands in its own position.
                FieldString.Append(s);
            }

            if (payeeBankIdentification != null)
            {
                FieldString.Append(s);
                FieldString.Append(payeeBankIdentification.ToString(encodingChars, false));
                MyString.Append(FieldString);
                FieldString = new StringBuilder();
            }
            else
            {
                // Adds one more pending separator to FieldString, as for a null checkNumber.
                FieldString.Append(s);
            }

            if (payeeTransitNumber != null)
            {
                FieldString.Append(s);
                FieldString.Append(payeeTransitNumber.ToString(encodingChars, false));
                MyString.Append(FieldString);
                FieldString = new StringBuilder();
            }
            else
            {
                // Adds one more pending separator to FieldString, as for a null checkNumber.
                FieldString.Append(s);
            }

            if (payeeBankAccountId != null)
            {
                FieldString.Append(s);
                FieldString.Append(payeeBankAccountId.ToString(encodingChars, false));
                MyString.Append(FieldString);
                FieldString = new StringBuilder();
            }
            else
            {
                // Adds one more pending separator to FieldString, as for a null checkNumber.
                FieldString.Append(s);
            }

            if (paymentOrganization != null)
            {
                FieldString.Append(s);
                FieldString.Append(paymentOrganization.ToString(encodingChars, false));
                MyString.Append(FieldString);
                FieldString = new StringBuilder();
            }
            else
            {
                // This branch flushes FieldString, so separators held for the seventh to tenth
                // fields reach the output here even when paymentOrganization is null. With every
                // field null, the text is "PMT" followed by one plus five plus five, or eleven,
                // separators.
                FieldString.Append(s);
                MyString.Append(FieldString);
                FieldString = new StringBuilder();
            }

            if (esrCodeLine != null)
            {
                FieldString.Append(s);
                FieldString.Append(esrCodeLine.ToString(encodingChars, false));
                MyString.Append(FieldString);
                FieldString = new StringBuilder();
            }
            else
            {
                // The separator for a null esrCodeLine stays in FieldString and is never appended.
                // The text then ends after the eleventh field instead of showing an empty twelfth
                // one.
                FieldString.Append(s);
            }

            // Only what was appended to MyString is returned; anything still pending in
            // FieldString at this point is dropped.
            return MyString.ToString();
        }
    }
}
