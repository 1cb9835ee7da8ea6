/*
 * Base for the HL7 data types: DataTypeParser records the raw text and then calls the virtual
 * Parser, and each ToString overload ends in the virtual DataTypeToString. Subclasses override
 * those two hooks. Without overrides, parsing only stores the text and serialization gives an
 * empty string.
 */
namespace HL7.DataTypes
{
    public class DataType : Core.HL7
    {
        #region properties
        public string originalDataTypeText { get; set; }
        #endregion

        #region methods
        protected virtual void DataTypeParser(string str, char[] encodingChars, bool isSubComponent)
        {
            // Set before Parser runs, so the raw text is kept even if the subclass parse throws.
            originalDataTypeText = str;
            Parser(str, encodingChars, isSubComponent);
        }

        protected virtual void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
            //to be implemented by child classes
        }

        public override string ToString()
        {
            //normal data types are component so default serperators are used ("^~\\&")
            return ToString(new char[]{ '^', '~', '\\', '&' }, false);
        }

        public virtual string ToString(char[] encodingChars, bool isSubComponent)
        {
            return DataTypeToString(encodingChars, isSubComponent);
        }

        public string ToString(char[] encodingChars)
        {
            return ToString(encodingChars, false);
        }

        protected virtual string DataTypeToString(char[] encodingChars, bool isSubComponent)
        {
            return "";
        }
        #endregion
    }
}
