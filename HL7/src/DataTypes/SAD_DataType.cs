/*
 * Maps a three-part address value (street or mailing address, street name, dwelling number)
 * between text and typed parts. It is built and written the same way as RP_DataType, through the
 * inherited DataTypeParser and the Parser and DataTypeToString overrides.
 */
using System;
using System.Text;
namespace HL7.DataTypes {
    public class SAD_DataType: DataType {
        public ST_DataType streetOrMailingAddress {
            get;
            set;
        }
        public ST_DataType streetName {
            get;
            set;
        }
        public ST_DataType dwellingNumber {
            get;
            set;
        }
        public SAD_DataType() {
        }
        public SAD_DataType(string str, bool isSubcomponent) {
            DataTypeParser(str, new char[]{
                '^',
                '~',
                '\\',
                '&'
            }, isSubcomponent);
        }
        public SAD_DataType(string str, char[] encodingChars, bool isSubcomponent) {
            DataTypeParser(str, encodingChars, isSubcomponent);
        }
        /// <summary>
        /// The split uses every encoding character, not only this level's separator, so any of the
        /// four characters starts a new part. Parts are matched by position, empty parts stay null,
        /// and a fourth part onward is dropped.
        /// </summary>
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent) {
            string[] components = str.Split(encodingChars);
            for (int i = 0; i < components.Length; i++) {
                if (components[i] != "") {
                    // Each part is built with isSubcomponent true, so its inner pieces use the
                    // subcomponent separator.
                    if (i == 0)
                        streetOrMailingAddress = new ST_DataType(components[i], encodingChars, true);
                    else if (i == 1)
                        streetName = new ST_DataType(components[i], encodingChars, true);
                    else if (i == 2)
                        dwellingNumber = new ST_DataType(components[i], encodingChars, true);
                }
            }
        }
        /// <summary>
        /// Gaps keep their dividers only if a later part follows, so trailing empty parts vanish.
        /// With '^' as divider and only dwellingNumber 5 set, temp becomes "^", then "^^5", which
        /// is appended, so the result is ^^5.
        /// </summary>
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent) {
            StringBuilder data = new StringBuilder();
            StringBuilder temp = new StringBuilder();
            char divider = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
            if (streetOrMailingAddress != null) {
                temp.Append(streetOrMailingAddress.ToString(encodingChars, true));
                data.Append(temp);
                temp = new StringBuilder();
            } else
                temp = new StringBuilder();
            if (streetName != null) {
                temp.Append(divider);
                temp.Append(streetName.ToString(encodingChars, true));
                data.Append(temp);
                temp = new StringBuilder();
            } else
                temp.Append(divider);
            if (dwellingNumber != null) {
                temp.Append(divider);
                temp.Append(dwellingNumber.ToString(encodingChars, true));
                data.Append(temp);
                temp = new StringBuilder();
            } else
                temp.Append(divider);
            return data.ToString();
        }
    }
}
