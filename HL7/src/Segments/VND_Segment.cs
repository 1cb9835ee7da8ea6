using System;
using System.Linq;
using System.Text;
using HL7.DataTypes;
using HL7.Fields;

namespace HL7.Segments
{
    /// <summary>
    /// Represents a VND segment.
    /// </summary>
    /// http://www.hl7.eu/HL7v2x/v251/std/segalpha.htm#VND
    public class VND_Segment : Segment
    {

        #region Properties

        #region setIdVnd (SI_DataType)
        private SI_DataType sI_DataTypesetIdVnd;

        /// <summary>
        /// Indicates the order of this HL7 Vendor segment instance in a stream.
        /// </summary>
        public SI_DataType setIdVnd
        {
            get { return this.sI_DataTypesetIdVnd; }
            set { this.sI_DataTypesetIdVnd = value; }
        }
        #endregion
        #region vendorIdentifier (EI_DataType)
        private EI_DataType eI_DataTypevendorIdentifier;

        public EI_DataType vendorIdentifier
        {
            get { return this.eI_DataTypevendorIdentifier; }
            set { this.eI_DataTypevendorIdentifier = value; }
        }
        #endregion
        #region vendorName (ST_DataType)
        private ST_DataType sT_DataTypevendorName;

        public ST_DataType vendorName
        {
            get { return this.sT_DataTypevendorName; }
            set { this.sT_DataTypevendorName = value; }
        }
        #endregion
        #region vendorCatalogNumber (EI_DataType)
        private EI_DataType eI_DataTypevendorCatalogNumber;

        /// <summary>
        /// Specifies the vendor’s identifier or catalog code used to identify a vendor specific data type at the receiving system
        /// </summary>
        public EI_DataType vendorCatalogNumber
        {
            get { return this.eI_DataTypevendorCatalogNumber; }
            set { this.eI_DataTypevendorCatalogNumber = value; }
        }
        #endregion
        #region primaryVendorIndicator (CNE_DataType)
        private CNE_DataType cNE_DataTypeprimaryVendorIndicator;

        /// <summary>
        /// With this field the vendor indicates if it is the primary or secondary developer of the component type.
        /// </summary>
        public CNE_DataType primaryVendorIndicator
        {
            get { return this.cNE_DataTypeprimaryVendorIndicator; }
            set { this.cNE_DataTypeprimaryVendorIndicator = value; }
        }
        #endregion

        #endregion
        #region Constructors
        
        /// <summary>
        /// Create a new and empty VND_Segment
        /// </summary>
        public VND_Segment(): base()
        {
        }

        /// <summary>
        /// Create a new VND_Segment from a source HL7 encoded string
        /// </summary>
        /// <param name="str">Source HL7 encoded message string</param> 
        public VND_Segment(string str) 
            : base() 
        {
            // Uses the standard HL7 delimiters: the field separator, then the component,
            // repetition, escape and subcomponent characters in that order. Callers with a message
            // that declares other delimiters should use the three-argument constructor.
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary> 
        /// Create a new VND_Segment from a source HL7 encoded string
        /// </summary> 
        /// <param name="str">Source hl7-encoded message string</param> 
        /// <param name="fieldSeperator">Field seperator used to encode </param> 
        /// <param name="encodingChars">Array of encoding characters </param>
        public VND_Segment(string str, char fieldSeperator, char[] encodingChars) 
            : base()
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }
        #endregion


        /// <summary>
        /// See abstract base class for purpose
        /// Parse the HL7 source message and assign fields to VND_Segment class properties
        /// </summary>
        /// <param name="str">source HL7-encoded string</param>
        /// <param name="fieldSeperator">Character used to delimit fields</param>
        /// <param name="encodingChars">Characters used to encode delimiters</param>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            
            // Index 0 here is the first field after the segment name, so it maps to set id. Any
            // field past index 4 is ignored.
            string[] fields = RemoveSegHeadAndSplit(str, fieldSeperator);

            for (int iField = 0; iField < fields.Length; iField++) // iField as in indexing field.
            {

                // An empty field leaves its property null rather than holding an empty value. So
                // "VND|1||Acme" yields a null vendorIdentifier.
                if (fields[iField] != "")
                {
                    // Each field is parsed with the same encoding characters. The false argument
                    // is passed unchanged to every data type constructor and is matched by the
                    // false used in SegmentToString.
                    if (iField == 0) { setIdVnd = new SI_DataType(fields[iField], encodingChars, false); }
                    else if (iField == 1) { vendorIdentifier = new EI_DataType(fields[iField], encodingChars, false); }
                    else if (iField == 2) { vendorName = new ST_DataType(fields[iField], encodingChars, false); }
                    else if (iField == 3) { vendorCatalogNumber = new EI_DataType(fields[iField], encodingChars, false); }
                    else if (iField == 4) { primaryVendorIndicator = new CNE_DataType(fields[iField], encodingChars, false); }
                }
            }
        }

        /// <summary>
        /// See abstract base class for purpose
        /// assemble all the fields into an HL-7 encoded segment
        /// </summary>
        /// <param name="fieldSeperator">Character used to delimit fields</param>
        /// <param name="encodingChars">Characters used to encode delimiters</param>
        /// <returns>HL7-encoded string</returns>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {

            StringBuilder SegString = new StringBuilder();
            StringBuilder StringFieldtemp = new StringBuilder();

            char f = fieldSeperator;

            // The output always starts with the segment name and one separator, even when every
            // property is null.
            SegString.Append("VND" + f);

            //setIdVnd	1	1	SI	-
            if (setIdVnd != null)
            {
                // When set id is present it is written with no leading separator, because the
                // separator after "VND" already precedes it. Every later field writes its own
                // leading separator.
                StringFieldtemp.Append(setIdVnd.ToString(encodingChars, false));
                SegString.Append(StringFieldtemp);
                StringFieldtemp = new StringBuilder();
            }
            // A null set id adds nothing, since the header already holds its separator. The
            // buffer is empty here either way, so this appends nothing.
            SegString.Append(StringFieldtemp);
            StringFieldtemp = new StringBuilder();

            //vendorIdentifier	1	1	EI	-
            if (vendorIdentifier != null)
            {
                // Separators for null fields stay in StringFieldtemp and are flushed here together
                // with this field. For example, a null vendorIdentifier followed by a vendorName
                // of "Acme" emits "||Acme".
                StringFieldtemp.Append(f); //unusual because is 2nd field, and first here is always SI
                StringFieldtemp.Append(vendorIdentifier.ToString(encodingChars, false));
                SegString.Append(StringFieldtemp);
                StringFieldtemp = new StringBuilder();
            }
            else
                StringFieldtemp.Append(f);

            //vendorName	1	0		ST
            if (vendorName != null)
            {
                // A null field only adds a separator to the pending buffer. It reaches the output
                // only if some later field is non-null, so trailing null fields add nothing.
                StringFieldtemp.Append(f);
                StringFieldtemp.Append(vendorName.ToString(encodingChars, false));
                SegString.Append(StringFieldtemp);
                StringFieldtemp = new StringBuilder();
            }
            else
                StringFieldtemp.Append(f);

            //vendorCatalogNumber	1	0		EI
            if (vendorCatalogNumber != null)
            {
                StringFieldtemp.Append(f);
                StringFieldtemp.Append(vendorCatalogNumber.ToString(encodingChars, false));
                SegString.Append(StringFieldtemp);
                StringFieldtemp = new StringBuilder();
            }
            else
                StringFieldtemp.Append(f);

            //primaryVendorIndicator	1	0		CNE
            if (primaryVendorIndicator != null)
            {
                // This is the last field, so separators left pending in the else branch below are
                // never appended to the output.
                StringFieldtemp.Append(f);
                StringFieldtemp.Append(primaryVendorIndicator.ToString(encodingChars, false));
                SegString.Append(StringFieldtemp);
                StringFieldtemp = new StringBuilder();
            }
            else
                StringFieldtemp.Append(f);

            // With set id "1" and only vendorName "Acme" set, the result is "VND|1||Acme", with no
            // trailing separators.
            return SegString.ToString();
        }

    }
}
