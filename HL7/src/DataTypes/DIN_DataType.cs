/*
 * Holds a date and an institution name as two nested components and converts them to and from
 * delimited text. The parser splits once at this level's separator and builds each non-empty piece
 * in subcomponent mode. The writer joins the two rendered components with that separator and
 * writes a separator for each missing component straight into the output.
 */
using System;
using System.Linq;
using System.Text;

namespace HL7.DataTypes
{
    /// <summary>
    /// Represents HL7 Data type "Date and institution Name (DIN)"
    /// </summary>
    public class DIN_DataType : DataType
    {
        private DTM_DataType _Date;
        /// <summary>
        /// Date
        /// </summary>
        public DTM_DataType date { get { return _Date; } set { _Date = value; } }
        private CWE_DataType _InstitutionName;
        /// <summary>
        /// Institution Name
        /// </summary>
        public CWE_DataType institutionName { get { return _InstitutionName; } set { _InstitutionName = value; } }


        public DIN_DataType() { }

        public DIN_DataType(string str, bool isSubcomponent)
        {
            this.DataTypeParser(str, new char[] { '^', '~', '\\', '&' }, isSubcomponent);
        }


        public DIN_DataType(string str, char[] encodingChars, bool isSubcomponent)
        {
            this.DataTypeParser(str, encodingChars, isSubcomponent);
        }


        protected override void Parser(String str, char[] encodingChars, bool isSubComponent)
        {
            // An empty first piece, as in "^X" with '^' as the component separator, leaves date
            // null and still sets the institution from index 1; pieces past index 1 are ignored.
            string[] splitArr = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            for (var i = 0; i < splitArr.Length; ++i)
            {
                if (splitArr[i] != "")
                {
                    if (i == 0)
                        this.date = new DTM_DataType(splitArr[i],encodingChars, true);
                    else if (i == 1)
                        this.institutionName = new CWE_DataType(splitArr[i], encodingChars, true);
                }
            }
        }


        /// <summary>
        /// Missing components are written out rather than dropped, so the result has at least one
        /// separator whenever either is null. Both null gives two separators, the date alone gives
        /// the date and one trailing separator, and both present gives date, separator,
        /// institution.
        /// </summary>
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            StringBuilder dataTypeBuilder = new StringBuilder();
            StringBuilder sectionBuilder = new StringBuilder();
            char fieldSeperator = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
            //Date
            if (date != null)
            {
                sectionBuilder.Append(date.ToString(encodingChars, true));
                dataTypeBuilder.Append(sectionBuilder);
                sectionBuilder = new StringBuilder();
            }
            else
            {
                // A missing date writes one separator, which also precedes a later institution; for
                // example, only an institution named X gives "^X".
                sectionBuilder.Append(fieldSeperator);
                dataTypeBuilder.Append(sectionBuilder);
                sectionBuilder = new StringBuilder();
            }
            //InstitutionName
            if (institutionName != null)
            {
                // The separator is added only after a present date, because a missing date has
                // already written the one that precedes this position.
                if (date != null)
                    sectionBuilder.Append(fieldSeperator);
                sectionBuilder.Append(institutionName.ToString(encodingChars, true));
                dataTypeBuilder.Append(sectionBuilder);
                sectionBuilder = new StringBuilder();
            }
            else
            {
                sectionBuilder.Append(fieldSeperator);
                dataTypeBuilder.Append(sectionBuilder);
                sectionBuilder = new StringBuilder();
            }
            return dataTypeBuilder.ToString();
        }
    }
}
