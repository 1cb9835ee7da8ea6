using System;
using System.Linq;
using System.Text;

namespace HL7.DataTypes
{
    /// <summary>
    /// The Driver's License Number (DLN) consists of a License Number, 
    /// Issuing State, Province, Country, and Expiration Date.
    /// </summary>
    public class DLN_DataType: DataType
    {
        ST_DataType _licenseNumber;
        CWE_DataType _issuingStateProvinceCountry;
        DT_DataType _expirationDate;

        /// <summary>
        /// Get or Set the license number
        /// </summary>
        public ST_DataType licenseNumber
        {
            get { return _licenseNumber; }
            set { _licenseNumber = value; }
        }

        /// <summary>
        /// Get or Set the subdivision (state, province) of issuance for a driver’s license number. 
        /// If the subdivision is a coded value then use Table 0399 – Country/region subdivision. 
        /// If used globally, the country codes of ISO 3166 Part 1 should be used.
        /// </summary>
        public CWE_DataType issuingStateProvinceCountry
        {
            get { return _issuingStateProvinceCountry; }
            set { _issuingStateProvinceCountry = value; }
        }

        /// <summary>
        /// Get or Set the expiration date for a person’s driver’s license. This is to be drawn directly 
        /// from the EXPIRATION DATE IN THE DRIVER’S LICENSE OR FAME 22.
        /// </summary>
        public DT_DataType expirationDate
        {
            get { return _expirationDate; }
            set { _expirationDate = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DLN_DataType() { }

        /// <summary>
        /// Constructor that initializes the composite type fields
        /// in the DLN (Driver's License Number) object
        /// </summary>
        /// <param name="str">the input DLN (Driver's License Number) string</param>
        /// <param name="isSubcomponent">indicates whether this datatype is a subcomponent</param>
        public DLN_DataType(string str, bool isSubcomponent)
        {
            // Default separators in order: component, repetition, escape and subcomponent. The
            // encoder reads index 0 and index 3.
            char[] encodingChars = { '^', '~', '\\', '&' };
            DataTypeParser(str, encodingChars, isSubcomponent);
        }

        /// <summary>
        /// Constructor that initializes the composite type fields
        /// in the DLN (Driver's License Number) object
        /// </summary>
        /// <param name="str">the input DLN (Driver's License Number) string</param>
        /// <param name="encodingChars">contains the separators</param>
        /// <param name="isSubcomponent">indicates whether this datatype is a subcomponent</param>
        public DLN_DataType(string str, char[] encodingChars, bool isSubcomponent)
        {
            // encodingChars must keep that order and hold at least four entries.
            DataTypeParser(str, encodingChars, isSubcomponent);
        }

        /// <summary>
        /// Parser that decodes the input string to DLN (Driver's License Number)
        /// elements and store those elements in the DataType object
        /// </summary>
        /// <param name="str">the input DLN (Driver's License Number) string</param>
        /// <param name="encodingChars">contains the separators</param>
        /// <param name="isSubComponent">indicate whether this datatype is a subcomponent</param>
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
            // Split uses only the join character the encoder writes ('&' inside a subcomponent,
            // '^' otherwise), so separators inside the CWE part stay within its item.
            string[] items = str.Split((isSubComponent) ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            // Only positions 0 to 2 are used. "D123^CA^20300101" fills the number, the issuer and
            // the date, and anything after that is ignored.
            for (int i = 0; i < items.Length; i++)
            {
                // Empty positions leave the property unchanged, which is null for a freshly parsed
                // object.
                if (items[i] != "")
                {
                    // Each part is parsed as a subcomponent.
                    if (i == 0)
                        this.licenseNumber = new ST_DataType(items[i], encodingChars, true);
                    else if (i == 1)
                        this.issuingStateProvinceCountry = new CWE_DataType(items[i], encodingChars, true);
                    else if (i == 2)
                        this.expirationDate = new DT_DataType(items[i], encodingChars, true);
                }
            }
        }

        /// <summary>
        /// Encoder that encodes the DLN (Driver's License Number) elements in the DataType object
        /// to string using the DLN (Driver's License Number) encoding rule
        /// </summary>
        /// <param name="encodingChars">contains the separators</param>
        /// <param name="isSubcomponent">indicate whether this datatype is a subcomponent</param>
        /// <returns>the encoded string using the DLN (Driver's License Number) encoding rule</returns>
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            StringBuilder buffer = new StringBuilder();
            StringBuilder tempBuffer = new StringBuilder();
            // The join character is '&' (index 3) inside a subcomponent and '^' (index 0)
            // otherwise.
            char subcomponentSeparator = (isSubcomponent) ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];

            // The license number is written first, with no leading separator.
            if (this.licenseNumber != null)
            {
                tempBuffer.Append(this.licenseNumber.ToString(encodingChars, true));
                buffer.Append(tempBuffer);
                tempBuffer = new StringBuilder();
            }
            else
            {
                buffer.Append(tempBuffer);
                tempBuffer = new StringBuilder();
            }

            // Later parts put their separator in front, so all three set as a component gives
            // "D123^CA^20300101".
            if (this.issuingStateProvinceCountry != null)
            {
                tempBuffer.Append(subcomponentSeparator);
                tempBuffer.Append(this.issuingStateProvinceCountry.ToString(encodingChars, true));
                buffer.Append(tempBuffer);
                tempBuffer = new StringBuilder();
            }
            else
                tempBuffer.Append(subcomponentSeparator);

            if (this.expirationDate != null)
            {
                tempBuffer.Append(subcomponentSeparator);
                tempBuffer.Append(this.expirationDate.ToString(encodingChars, true));
                buffer.Append(tempBuffer);
                tempBuffer = new StringBuilder();
            }
            else
                tempBuffer.Append(subcomponentSeparator);

            // Only text flushed into buffer is returned.
            return buffer.ToString();
        }
    }
}
