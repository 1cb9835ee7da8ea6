/*
 * Holds a single general timing specification value and converts it to and from text. Construction
 * goes through the base DataTypeParser, which keeps the raw text and then calls Parser here.
 * Serialization goes through DataTypeToString.
 */
using System;
using System.Linq;
using System.Text;

namespace HL7.DataTypes
{
    public class GTS_DataType : DataType
    {
        #region Properties
        /// <summary>
        /// GTS.1
        /// </summary>
        public string generalTimingSpecification { get; set; }
        #endregion

        #region Constructors
        public GTS_DataType()
        {

        }

        public GTS_DataType(string str, bool isSubcomponent)
        {
            DataTypeParser(str, new char[]{ '^', '~', '\\', '&' }, isSubcomponent);
        }

        public GTS_DataType(string str, char[] encodingChars, bool isSubcomponent)
        {
            DataTypeParser(str, encodingChars, isSubcomponent);
        }
        #endregion

        #region Methods
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
            // Splits on every encoding character, not only the component separator, and keeps just
            // the first piece. For "A~B" or "A^B" the value is "A". For "^B" the first piece is
            // empty, so the property is left as it was.
            string[] components = str.Split(encodingChars);
            for(int index = 0; index < components.Length; index++)
            {
                if(components[index] != "")
                {
                    if (index == 0) generalTimingSpecification = components[index];
                }
            }
        }

        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            StringBuilder totalString = new StringBuilder();
            StringBuilder stringComponent = new StringBuilder();
            // Chosen by the isSubcomponent flag; only the null branch uses it.
            char seperator = (isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            //all components and subcomponents will be treatasa component

            //GTS.1
            if (generalTimingSpecification != null)
            {
                stringComponent.Append(generalTimingSpecification);
                totalString.Append(stringComponent);
                stringComponent = new StringBuilder();
            }

            else
            {//blank
                stringComponent.Append(seperator);
            }

            // When generalTimingSpecification is null the result is an empty string.
            return totalString.ToString();
        }
        #endregion
    }
}
