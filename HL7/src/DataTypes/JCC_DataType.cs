using System;
using System.Linq;
using System.Text;

namespace HL7.DataTypes
{
    /// <summary>
    /// Represents HL7 Data type "Job Code/Class (JCC)"
    /// </summary>
    public class JCC_DataType : DataType
    {
        private CWE_DataType _JobCode;
        /// <summary>
        /// Job Code
        /// </summary>
        public CWE_DataType jobCode { get { return _JobCode; } set { _JobCode = value; } }
        private CWE_DataType _JobClass;
        /// <summary>
        /// Job Class
        /// </summary>
        public CWE_DataType jobClass { get { return _JobClass; } set { _JobClass = value; } }
        private TX_DataType _JobDescriptionText;
        /// <summary>
        /// Job Description Text
        /// </summary>
        public TX_DataType jobDescriptionText { get { return _JobDescriptionText; } set { _JobDescriptionText = value; } }


        /// <summary>
        /// Leaves all three components null; serialising then yields an empty string.
        /// </summary>
        public JCC_DataType() { }

        public JCC_DataType(string str, bool isSubcomponent)
        {
            this.DataTypeParser(str, new char[] { '^', '~', '\\', '&' }, isSubcomponent);
        }


        public JCC_DataType(string str, char[] encodingChars, bool isSubcomponent)
        {
            this.DataTypeParser(str, encodingChars, isSubcomponent);
        }
        public JCC_DataType(string str, char[] encodingChars) : this(str, encodingChars, false) { }


        /// <summary>
        /// Pieces come from splitting on the component separator (the subcomponent separator in
        /// subcomponent context), so position i maps to component i. Empty pieces stay null and
        /// positions past 2 are dropped.
        /// </summary>
        protected override void Parser(String str, char[] encodingChars, bool isSubComponent)
        {
            string[] splitArr = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            for (var i = 0; i < splitArr.Length; ++i)
            {
                if (splitArr[i] != "")
                {
                    if (i == 0)
                        this.jobCode = new CWE_DataType(splitArr[i], encodingChars, true);
                    else if (i == 1)
                        this.jobClass = new CWE_DataType(splitArr[i], encodingChars, true);
                    else if (i == 2)
                        this.jobDescriptionText = new TX_DataType(splitArr[i], encodingChars, true);
                }
            }
        }

        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            StringBuilder dataTypeBuilder = new StringBuilder();
            StringBuilder sectionBuilder = new StringBuilder();
            // Subcomponent context uses encodingChars[SUBCOMPONENT_SEPERATOR], otherwise encodingChars[COMPONENT_SEPERATOR].
            char fieldSeperator = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
            //Job Code
            if (jobCode != null)
            {
                // A present job code is written without a leading separator since it is the first
                // position.
                sectionBuilder.Append(jobCode.ToString(encodingChars, true));
                dataTypeBuilder.Append(sectionBuilder);
                sectionBuilder = new StringBuilder();
            }
            else
            {
                // The missing first position needs no placeholder: the separator written before
                // each later present component keeps positions aligned. For example, only a job
                // class present gives "^" and the class.
            }
            //Job Class
            if (jobClass != null)
            {
                sectionBuilder.Append(fieldSeperator);
                sectionBuilder.Append(jobClass.ToString(encodingChars, true));
                dataTypeBuilder.Append(sectionBuilder);
                sectionBuilder = new StringBuilder();
            }
            else
            {
                // Pending separators accumulate so a later present component keeps its position;
                // trailing missing components leave nothing behind.
                sectionBuilder.Append(fieldSeperator);
            }
            //Job Description
            if (jobDescriptionText != null)
            {
                sectionBuilder.Append(fieldSeperator);
                sectionBuilder.Append(jobDescriptionText.ToString(encodingChars, true));
                dataTypeBuilder.Append(sectionBuilder);
                sectionBuilder = new StringBuilder();
            }
            else
            {
                sectionBuilder.Append(fieldSeperator);
            }
            // Text still pending in the section builder is discarded, so trailing empty components
            // produce no trailing separators.
            return dataTypeBuilder.ToString();
        }
    }
}
