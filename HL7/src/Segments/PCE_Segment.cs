/*
 * Converts a PCE segment between its delimited text form and four typed fields: set ID, cost
 * center account number, transaction code and transaction amount unit. The string constructors
 * hand the text to the base SegmentParser, and the overridden Parser fills the properties by field
 * position. SegmentToString writes them back in the same order. A null property means an empty
 * field in both directions.
 */
using System;
using System.Text;
using System.Linq;
using HL7.Tables;
using HL7.Parsers;
using HL7.DataTypes;

namespace HL7.Segments {
    public class PCE_Segment : Segment{

        private SI_DataType _setIdPce;
        public SI_DataType setIdPce{
            get { return _setIdPce; }
            set { _setIdPce = value; }
        }

        private CX_DataType _costCenterAccountNumber;
        public CX_DataType costCenterAccountNumber{
            get { return _costCenterAccountNumber; }
            set { _costCenterAccountNumber = value; }
        }

        private CWE_DataType _transactionCode;
        public CWE_DataType transactionCode{
            get { return _transactionCode; }
            set { _transactionCode = value; }
        }

        private CP_DataType _transactionAmountUnit;
        public CP_DataType transactionAmountUnit{
            get { return _transactionAmountUnit; }
            set { _transactionAmountUnit = value; }
        }



        public PCE_Segment() {
        }

        /// <summary>
        /// Uses '|' as the field separator and '^', '~', '\\', '&amp;' as encoding characters, for
        /// text that supplies no delimiters of its own.
        /// </summary>
        public PCE_Segment(String str) {
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        public PCE_Segment(String str, char fieldSeperator, char[] encodingChars) {
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        protected override void Parser(string str, char fieldSeperator, char[] encodingChars) {
            string[] fields = RemoveSegHeadAndSplit(str, fieldSeperator);
            // The split fields are read by position: index 0 becomes setIdPce and index 3 becomes
            // transactionAmountUnit. Any fields after index 3 are ignored.
            for(int i = 0; i < fields.Length; i++) {
                // An empty field builds no object, so its property stays null and SegmentToString
                // later writes it as an empty field.
                if(fields[i] != "") {
                    if (i == 0) { setIdPce = new SI_DataType(fields[i], encodingChars); }
                    else if (i == 1) { costCenterAccountNumber = new CX_DataType(fields[i], encodingChars); }
                    else if (i == 2) { transactionCode = new CWE_DataType(fields[i], encodingChars); }
                    else if (i == 3) { transactionAmountUnit = new CP_DataType(fields[i], encodingChars); }
                }
            }
        }

        protected override string SegmentToString(char fieldSeperator, char[] encodingChars) {
            var builder = new StringBuilder();
            var fieldBuilder = new StringBuilder();
        	char fS = fieldSeperator;
            builder.Append("PCE" + fS);
            // fieldBuilder holds the separators owed by null fields, which are flushed only when a
            // later field is present. For example, with only transactionCode set to X, the result
            // is "PCE|||X".
            if(setIdPce != null) { fieldBuilder.Append(setIdPce.ToString(encodingChars)); builder.Append(fieldBuilder); fieldBuilder = new StringBuilder(); }
            if(costCenterAccountNumber != null) { fieldBuilder.Append(fS); fieldBuilder.Append(costCenterAccountNumber.ToString(encodingChars)); builder.Append(fieldBuilder); fieldBuilder = new StringBuilder(); }
            else fieldBuilder.Append(fS);
            if(transactionCode != null) { fieldBuilder.Append(fS); fieldBuilder.Append(transactionCode.ToString(encodingChars)); builder.Append(fieldBuilder); fieldBuilder = new StringBuilder(); }
            else fieldBuilder.Append(fS);
            // When the last fields are null, their separators stay in fieldBuilder and are never
            // appended, so trailing empty fields are dropped from the output.
            if(transactionAmountUnit != null) { fieldBuilder.Append(fS); fieldBuilder.Append(transactionAmountUnit.ToString(encodingChars)); builder.Append(fieldBuilder); fieldBuilder = new StringBuilder(); }
            else fieldBuilder.Append(fS);
            return builder.ToString();
        }
    }
}
