/*
 * Reads and writes one PYE segment as seven positional fields. Parser splits the text after the
 * segment name into fields and builds a data-type object for each non-empty field; the three
 * repeating fields are also split on the repetition character. SegmentToString walks the same
 * seven properties in the same order and rebuilds the text. The two methods share only the
 * properties, which callers can also set directly between parsing and writing. Null and
 * zero-length arrays are written alike, and empty fields from the third onward leave no trailing
 * separators.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{

    /// <summary>
    /// Payee segment. Its fields are kept by position: index 0 is the first field after the "PYE"
    /// name.
    /// </summary>
    public class PYE_Segment : Segment
    {
        /// <summary>
        /// Single-value fields stay null until a non-empty field is parsed or a caller assigns one.
        /// SegmentToString writes a null as an empty field.
        /// </summary>
        private SI_DataType _setIdPye;
        public SI_DataType setIdPye
        {
            get
            {
                return _setIdPye;
            }
            set
            {
                _setIdPye = value;
            }
        }

        private CWE_DataType _payeeType;
        public CWE_DataType payeeType
        {
            get
            {
                return _payeeType;
            }
            set
            {
                _payeeType = value;
            }
        }

        private CWE_DataType _payeeRelationshipToInvoicePatient;
        public CWE_DataType payeeRelationshipToInvoicePatient
        {
            get
            {
                return _payeeRelationshipToInvoicePatient;
            }
            set
            {
                _payeeRelationshipToInvoicePatient = value;
            }
        }

        /// <summary>
        /// Parser always sets the three array properties to non-null arrays, but a caller can
        /// assign null. The writer treats null and a zero-length array the same.
        /// </summary>
        private XON_DataType[] _payeeIdentificationList;
        public XON_DataType[] payeeIdentificationList
        {
            get
            {
                return _payeeIdentificationList;
            }
            set
            {
                _payeeIdentificationList = value;
            }
        }

        private XPN_DataType[] _payeePersonName;
        public XPN_DataType[] payeePersonName
        {
            get
            {
                return _payeePersonName;
            }
            set
            {
                _payeePersonName = value;
            }
        }

        private XAD_DataType[] _payeeAddress;
        public XAD_DataType[] payeeAddress
        {
            get
            {
                return _payeeAddress;
            }
            set
            {
                _payeeAddress = value;
            }
        }

        private CWE_DataType _paymentMethod;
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
        /// Leaves every property null, so SegmentToString on a fresh instance returns "PYE||".
        /// </summary>
        public PYE_Segment()
        {

        }
        public PYE_Segment(string str)
        {
            // Default delimiters: field '|', then component, repetition, escape and subcomponent,
            // in that order.
            this.SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }
        /// <summary>
        /// encodingChars is indexed with REPETITION_SEPERATOR in both Parser and SegmentToString,
        /// so it must be long enough for that index.
        /// </summary>
        public PYE_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            this.SegmentParser(str, fieldSeperator, encodingChars);
        }
        /// <summary>
        /// Runs from the constructors through SegmentParser. The work lists are made anew on each
        /// call.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // The lists start empty, so the three repeating properties are always non-null arrays
            // after parsing.
            List<XON_DataType> workpayeeIdentificationList = new List<XON_DataType>(
            );
            List<XPN_DataType> workpayeePersonName = new List<XPN_DataType>(
            );
            List<XAD_DataType> workpayeeAddress = new List<XAD_DataType>(
            );
            // fields[0] is the first field after the segment name, so counter 0 maps to setIdPye.
            string[] fields = RemoveSegHeadAndSplit(str, fieldSeperator);
            // counter is the field's position. For example, fields {"1", "", "X"} set setIdPye and
            // payeeRelationshipToInvoicePatient, and payeeType stays as it was.
            for (int counter = 0;counter < fields.Length;counter++)
            {
                // Empty fields are skipped, and their properties keep their previous value, which
                // is null on a new instance.
                if (fields[counter] != "")
                {
                    // Fields past index 6 match no branch and are ignored.
                    if (counter == 0)
                    {
                        // Each field is passed whole to its data type's constructor, along with
                        // encodingChars, so components are split there and not here.
                        this.setIdPye = new SI_DataType(fields[counter], encodingChars, false);
                    }
                    else if (counter == 1)
                    {
                        this.payeeType = new CWE_DataType(fields[counter], encodingChars, false);
                    }
                    else if (counter == 2)
                    {
                        this.payeeRelationshipToInvoicePatient = new CWE_DataType(fields[counter], encodingChars, false);
                    }
                    else if (counter == 3)
                    {
                        // The field text is split on the repetition character here, and each
                        // repetition goes to its own XON value.
                        foreach (string rep in fields[counter].Split(encodingChars[REPETITION_SEPERATOR]))
                            workpayeeIdentificationList.Add(new XON_DataType(rep, encodingChars, false));
                    }
                    else if (counter == 4)
                    {
                        // String.Split keeps empty pieces, so two repetition characters in a row
                        // add an entry built from an empty string. A field with no repetition
                        // character adds exactly one entry.
                        foreach (string rep in fields[counter].Split(encodingChars[REPETITION_SEPERATOR]))
                            workpayeePersonName.Add(new XPN_DataType(rep, encodingChars, false));
                    }
                    else if (counter == 5)
                    {
                        foreach (string rep in fields[counter].Split(encodingChars[REPETITION_SEPERATOR]))
                            workpayeeAddress.Add(new XAD_DataType(rep, encodingChars, false));
                    }
                    else if (counter == 6)
                    {
                        this.paymentMethod = new CWE_DataType(fields[counter], encodingChars, false);
                    }
                }
            }
            // A second parse on the same instance replaces these arrays even when the field is
            // empty. Single-value properties keep their old value in that case.
            this.payeeIdentificationList = workpayeeIdentificationList.ToArray(
            );
            this.payeePersonName = workpayeePersonName.ToArray(
            );
            this.payeeAddress = workpayeeAddress.ToArray(
            );
        }

        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // messageString holds the output. returnString is a per-field buffer that can also
            // carry separators queued from earlier empty fields.
            StringBuilder messageString = new StringBuilder();
            StringBuilder returnString = new StringBuilder();
            char fieldSep = fieldSeperator;
            // The segment name and the first field separator are always written, even when every
            // field is null.
            messageString.Append("PYE" + fieldSep);
            // A null setIdPye writes nothing, which leaves the first field empty between "PYE|"
            // and the next separator.
            if (setIdPye != null)
            {
                // The first field has no leading separator because one was already written after
                // "PYE".
                returnString.Append(setIdPye.ToString(encodingChars, false));
                messageString.Append(returnString);
                returnString = new StringBuilder();
            }
            else
            {
                messageString.Append(returnString);
                returnString = new StringBuilder();
            }
            // payeeType's separator goes straight into messageString even when the field is null.
            // So the output always holds "PYE|", then setIdPye, then one more separator.
            if (payeeType != null)
            {
                returnString.Append(fieldSep);
                returnString.Append(payeeType.ToString(encodingChars, false));
                messageString.Append(returnString);
                returnString = new StringBuilder();
            }
            else
            {
                returnString.Append(fieldSep);
                messageString.Append(returnString);
                returnString = new StringBuilder();
            }
            if (payeeRelationshipToInvoicePatient != null)
            {
                returnString.Append(fieldSep);
                returnString.Append(payeeRelationshipToInvoicePatient.ToString(encodingChars, false));
                messageString.Append(returnString);
                returnString = new StringBuilder();
            }
            else
            {
                // From here on, a null field only queues its separator in returnString. The
                // separator reaches messageString only when a later field has a value, and that
                // flushes every queued separator ahead of it.
                returnString.Append(fieldSep);
            }
            // Count() here is the LINQ extension on the array. A zero-length array is handled like
            // null, so a field that parsed as empty only queues a separator.
            if (payeeIdentificationList != null && payeeIdentificationList.Count() != 0)
            {
                // The field separator joins any queued ones, and all of them are flushed before
                // the repetitions. This leaves returnString empty when the loop starts, so the
                // first repetition gets no leading repetition character.
                returnString.Append(fieldSep);
                messageString.Append(returnString);
                returnString = new StringBuilder();
                foreach (XON_DataType xonData in payeeIdentificationList)
                {
                    // Repetitions are joined with encodingChars[REPETITION_SEPERATOR], the repetition character, with
                    // none before the first one. For example, two values give "a~b".
                    if (returnString.Length != 0)
                        returnString.Append(encodingChars[REPETITION_SEPERATOR]);
                    returnString.Append(xonData.ToString(encodingChars, false));
                }
                messageString.Append(returnString);
                returnString = new StringBuilder();
            }
            else
            {
                returnString.Append(fieldSep);
            }
            if (payeePersonName != null && payeePersonName.Count() != 0)
            {
                returnString.Append(fieldSep);
                messageString.Append(returnString);
                returnString = new StringBuilder();
                foreach (XPN_DataType xpnData in payeePersonName)
                {
                    // The test is on returnString's length, so leading elements whose text is
                    // empty add no repetition character. For example, an empty element followed by
                    // "b" writes "b".
                    if (returnString.Length != 0)
                        returnString.Append(encodingChars[REPETITION_SEPERATOR]);
                    returnString.Append(xpnData.ToString(encodingChars, false));
                }
                messageString.Append(returnString);
                returnString = new StringBuilder();
            }
            else
            {
                returnString.Append(fieldSep);
            }
            if (payeeAddress != null && payeeAddress.Count() != 0)
            {
                returnString.Append(fieldSep);
                messageString.Append(returnString);
                returnString = new StringBuilder();
                foreach (XAD_DataType xadData in payeeAddress)
                {
                    if (returnString.Length != 0)
                        returnString.Append(encodingChars[REPETITION_SEPERATOR]);
                    returnString.Append(xadData.ToString(encodingChars, false));
                }
                messageString.Append(returnString);
                returnString = new StringBuilder();
            }
            else
            {
                returnString.Append(fieldSep);
            }
            // With only setIdPye "1" and paymentMethod "X" set, four separators are queued by this
            // point and this branch adds a fifth. The result is "PYE|1||||||X", which is seven
            // fields.
            if (paymentMethod != null)
            {
                returnString.Append(fieldSep);
                returnString.Append(paymentMethod.ToString(encodingChars, false));
                messageString.Append(returnString);
                returnString = new StringBuilder();
            }
            else
            {
                // This separator, and any queued before it, is never added to messageString, so
                // trailing empty fields are dropped. With every field null except setIdPye "1",
                // the result is "PYE|1|".
                returnString.Append(fieldSep);
            }
            // Only messageString is returned. Separators still waiting in returnString are
            // discarded.
            return messageString.ToString();
        }
    }
}
