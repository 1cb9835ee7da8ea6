using HL7.DataTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Segments
{
    /// <summary>
    /// A class representing the AL1 segment
    /// </summary>
    public class AL1_Segment : Segment
    {
        #region Variables

        private SI_DataType _setIdAl1;
        private CWE_DataType _allergenTypeCode;
        private CWE_DataType _allergenCodeMnemonicDescription;
        private CWE_DataType _allergySeverityCode;
        private ST_DataType[] _allergyReactionCode;
        private string _identificationDate;
        #endregion

        #region Properties

        /// <summary>
        /// Set ID - AL1
        /// </summary>
        public SI_DataType setIdAl1
        {
            get { return _setIdAl1; }
            set { _setIdAl1 = value; }
        }

        /// <summary>
        /// Allergen Type Code
        /// </summary>
        public CWE_DataType allergenTypeCode
        {
            get { return _allergenTypeCode; }
            set { _allergenTypeCode = value; }
        }

        /// <summary>
        /// Allergen Code/Mnemonic/Description
        /// </summary>
        public CWE_DataType allergenCodeMnemonicDescription
        {
            get { return _allergenCodeMnemonicDescription; }
            set { _allergenCodeMnemonicDescription = value; }
        }

        /// <summary>
        /// Allergy Severity Code
        /// </summary>
        public CWE_DataType allergySeverityCode
        {
            get { return _allergySeverityCode; }
            set { _allergySeverityCode = value; }
        }

        /// <summary>
        /// Allergy Reaction Code
        /// </summary>
        public ST_DataType[] allergyReactionCode
        {
            get { return _allergyReactionCode; }
            set { _allergyReactionCode = value; }
        }

        /// <summary>
        /// Identification Date
        /// </summary>
        public string identificationDate
        {
            get { return _identificationDate; }
            set { _identificationDate = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs an empty AL1 segment
        /// </summary>
        public AL1_Segment() : base() { }

        /// <summary>
        /// Constructs a populated AL1 segment using standard field and 
        /// component separators.
        /// </summary>
        /// <param name="str">the string containing the segment</param>
        public AL1_Segment(string str)
        {
            // Defaults to the usual separators: '|' between fields, with '^', '~', '\' and '&'
            // passed on to each field's parser in that order.
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Constructs a populated AL1 segment using the specified field and 
        /// component separators.
        /// </summary>
        /// <param name="str">the string containing the segment</param>
        /// <param name="fieldSeperator">the seperator used to seperate fields within the segment</param>
        /// <param name="encodingChars">the characters that encode various elements of the segment</param>
        public AL1_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Parses a string into its constituant fields and components.
        /// </summary>
        /// <param name="str">the text to be used</param>
        /// <param name="fieldSeperator">the character used to seperate fields in the HL7 message</param>
        /// <param name="encodingChars">the array of characters used to seperate components in the HL7 message</param>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Collects the repeating reaction field so the property is always an array after
            // parsing, empty rather than null when the field is absent.
            List<ST_DataType> tempAllergyReactionCode = new List<ST_DataType>();
            // The segment name is stripped before splitting, so index 0 is Set ID and not "AL1".
            string[] fields = RemoveSegHeadAndSplit(str, fieldSeperator);

            for (int fieldNo = 0; fieldNo < fields.Length; fieldNo++)
            {
                // Empty fields are skipped and leave their property null, which the writer later
                // turns back into a bare separator.
                if (fields[fieldNo] != "")
                {
                    if (fieldNo == 0)
                        this.setIdAl1 = new SI_DataType(fields[fieldNo], encodingChars, false);
                    else if (fieldNo == 1)
                        this.allergenTypeCode = new CWE_DataType(fields[fieldNo], encodingChars, false);
                    else if (fieldNo == 2)
                        this.allergenCodeMnemonicDescription = new CWE_DataType(fields[fieldNo], encodingChars, false);
                    else if (fieldNo == 3)
                        this.allergySeverityCode = new CWE_DataType(fields[fieldNo], encodingChars, false);
                    else if (fieldNo == 4)
                        foreach (string rep in fields[fieldNo].Split(encodingChars[REPETITION_SEPERATOR]))
                            tempAllergyReactionCode.Add(new ST_DataType(rep, encodingChars, false));
                    else if (fieldNo == 5)
                        this.identificationDate = fields[fieldNo];
                }
            }

            // Runs even when field 4 was empty, giving an empty array that the writer treats the
            // same as null.
            this.allergyReactionCode = tempAllergyReactionCode.ToArray();

        }

        /// <summary>
        /// Reconstructs the string represented by the HL7Object.
        /// </summary>
        /// <returns>the string representing the object</returns>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            string returnString = "";
            StringBuilder sb = new StringBuilder();
            StringBuilder sb1 = new StringBuilder();
            char fs = fieldSeperator;
            // Output starts with the segment name and its trailing separator, so later fields only
            // add the separator that comes before themselves.
            sb.Append("AL1" + fs);

            if (this.setIdAl1 != null)
            {
                sb1.Append(this.setIdAl1.ToString(encodingChars, false));
                sb.Append(sb1);
                sb1 = new StringBuilder();
            }
            else
            {
                sb.Append(sb1);
                sb1 = new StringBuilder();
            }

            if (this.allergenTypeCode != null)
            {
                sb1.Append(fs);
                sb1.Append(this.allergenTypeCode.ToString(encodingChars, false));
                sb.Append(sb1);
                sb1 = new StringBuilder();
            }
            else
            {
                // The separator for a missing field is held in sb1 and not yet added to sb. It is
                // written only in front of a later field that has a value, so trailing empty
                // fields are dropped.
                sb1.Append(fs);
            }

            if (this.allergenCodeMnemonicDescription != null)
            {
                sb1.Append(fs);
                sb1.Append(this.allergenCodeMnemonicDescription.ToString(encodingChars, false));
                sb.Append(sb1);
                sb1 = new StringBuilder();
            }
            else
            {
                sb1.Append(fs);
                sb.Append(sb1);
                sb1 = new StringBuilder();
            }

            if (this.allergySeverityCode != null)
            {
                sb1.Append(fs);
                sb1.Append(this.allergySeverityCode.ToString(encodingChars, false));
                sb.Append(sb1);
                sb1 = new StringBuilder();
            }
            else
            {
                // Held back like the earlier missing field. A later field with a value flushes
                // sb1, emitting all the pending separators together.
                sb1.Append(fs);
            }

            if (this.allergyReactionCode != null && this.allergyReactionCode.Count() != 0)
            {
                sb1.Append(fs);
                sb.Append(sb1);
                sb1 = new StringBuilder();

                foreach (ST_DataType item in this.allergyReactionCode)
                {
                    // Repeats are joined with encodingChars[REPETITION_SEPERATOR], which is '~' with the default
                    // separators.
                    if (sb1.Length != 0)
                        sb1.Append(encodingChars[REPETITION_SEPERATOR]);
                    sb1.Append(item.ToString(encodingChars, false));
                }
                sb.Append(sb1);
                sb1 = new StringBuilder();
            }
            else
            {
                // Pending separator for the empty reaction field. It is emitted only if an
                // identification date follows.
                sb1.Append(fs);
            }

            if (this.identificationDate != null)
            {
                sb1.Append(fs);
                sb1.Append(this.identificationDate);
                sb.Append(sb1);
                sb1 = new StringBuilder();
            }
            else
            {
                // This last held separator is never flushed, so a null date adds nothing to the
                // output.
                sb1.Append(fs);
            }

            returnString = sb.ToString();
            return returnString;
        }
        #endregion
    }
}
