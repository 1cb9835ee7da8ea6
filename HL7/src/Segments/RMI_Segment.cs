using System;
using System.Linq;
using System.Text;
using HL7.DataTypes;


namespace HL7.Segments
{
    /// <summary>
    /// Represents the HL7 RMI Message Segment.  This segment is Risk Management Incident information segment
    /// <para>Segment Description: The RMI segment provides information necessary for tracking and closing a risk management incident.</para>
    /// <para>Segment Attributes:</para>
    /// <para>Usage - O - requiring agreements between both parties</para>
    /// <para>Minimum Cardinality - 0 - This segment is dependent on whether or not other events have occurred.</para>
    /// <para>Maximum Cardinality - 1 - This segment is limited to one repetition.</para>
    /// </summary>
    public class RMI_Segment : Segment
    {
        private CWE_DataType var_riskManagementIncidentCode;
        private DTM_DataType var_dateTimeIncident;
        private CWE_DataType var_incidentTypeCode;

        /// <summary>
        /// HL7 Get/Set for RMI.1 - riskManagementIncidentCode.  Documentation: 
        /// <para>Long Name - </para>
        /// <para>Data Type - CWE - Coded With Exceptions</para>
        /// <para>Required Field - false</para>
        /// <para>Repeating Field - false</para>
        /// <para>Backward Compatibility ID -  </para>
        /// </summary>
        public CWE_DataType riskManagementIncidentCode { get { return var_riskManagementIncidentCode; } set { var_riskManagementIncidentCode = value; } }
        /// <summary>
        /// HL7 Get/Set for RMI.2 - dateTimeIncident.  Documentation: 
        /// <para>Long Name - </para>
        /// <para>Data Type - DTM - Date/Time</para>
        /// <para>Required Field - false</para>
        /// <para>Repeating Field - false</para>
        /// <para>Backward Compatibility ID -  </para>
        /// </summary>
        public DTM_DataType dateTimeIncident { get { return var_dateTimeIncident; } set { var_dateTimeIncident = value; } }
        /// <summary>
        /// HL7 Get/Set for RMI.3 - incidentTypeCode.  Documentation: 
        /// <para>Long Name - </para>
        /// <para>Data Type - CWE - Coded With Exceptions</para>
        /// <para>Required Field - true</para>
        /// <para>Repeating Field - false</para>
        /// <para>Backward Compatibility ID -  </para>
        /// </summary>
        public CWE_DataType incidentTypeCode { get { return var_incidentTypeCode; } set { var_incidentTypeCode = value; } }

        /// <summary>
        /// Class Constructor.
        /// </summary>
        public RMI_Segment(){}
        /// <summary>
        /// Constructor that contains a string parameter holding the segment data.
        /// </summary>
        /// <param name="str">This string parameter holds the raw segment data.</param>
        public RMI_Segment(string str)
        {
            // Uses the default separators: '|' between fields, then '^', '~', '\' and '&' as the
            // encoding characters.
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }
        /// <summary>
        /// Constructor that contains a string parameter holding the segment data in addtion to other
        /// parameters that define the encoding characters of the message this segment is associated with.
        /// </summary>
        /// <param name="str">This string parameter holds the raw segment data.</param>
        /// <param name="fieldSeperator">The Field Seperator character doesn't exist in the raw segment data, so this field is required to define what encodings to use.</param
        /// <param name="encodingChars">The rest of the encoding chars don't exist in the raw segment data, so this field is required to define what encodings to use. <para>Encoding chars - Extended encoding chars - 0-^, 1-~, 2-\, 3-& </para></param>
        public RMI_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// This function takes the raw segment data and parses it using the field seperator and encodingChars into this segment object.
        /// </summary>
        /// <param name="str">This string parameter holds the raw segment data.</param>
        /// <param name="fieldSeperator">The Field Seperator character doesn't exist in the raw segment data, so this field is required to define what encodings to use.</param>
        /// <param name="encodingChars">The rest of the encoding chars don't exist in the raw segment data, so this field is required to define what encodings to use. <para>Encoding chars - Extended encoding chars - 0-^, 1-~, 2-\, 3-& </para></param>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            string[] strFields;

            // Split the message and strip all segment headers.
            strFields = RemoveSegHeadAndSplit(str, fieldSeperator);

            // Fields beyond the third fall through every branch and are dropped.
            for (int i = 0; i < strFields.Length; i++)
            {
                // Make sure the field is not an empty string.  Data exists.
                if (strFields[i] != "")
                {
                    // Index 0 is RMI.1, index 1 is RMI.2 as a DTM value, and index 2 is RMI.3.
                    if (i == 0)
                        riskManagementIncidentCode = new CWE_DataType(strFields[i], encodingChars, false);
                    else if (i == 1)
                        dateTimeIncident = new DTM_DataType(strFields[i], encodingChars, false);
                    else if (i == 2)
                        incidentTypeCode = new CWE_DataType(strFields[i], encodingChars, false);

                }
            }

        }

        /// <summary>
        /// This function takes segment object and the encodingChars to construct a string of the raw segment data.
        /// </summary>
        /// <param name="fieldSeperator">The Field Seperator character to use when constructing the raw segment data.</param>
        /// <param name="encodingChars">The encoding chars to use when constructing the raw segment data. <para>Encoding chars - Extended encoding chars - 0-^, 1-~, 2-\, 3-& </para></param>
        /// <returns>Returns the raw segment data of this object.</returns>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder str = new StringBuilder();
            StringBuilder tempStr = new StringBuilder();
            char delimiter = fieldSeperator;

            // The header ends with the field separator, so RMI.1 follows it directly, as in
            // "RMI|code".
            str.Append("RMI" + delimiter);					// Set Segment Header


            #region Field RMI.1
            // RMI.1 writes no separator of its own, because the header already supplied one.
            if (this.riskManagementIncidentCode != null)
            {
                tempStr.Append(this.riskManagementIncidentCode.ToString(encodingChars, false));


                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            // An absent RMI.1 adds nothing, since the header already holds its separator.
            #endregion

            #region Field RMI.2
            // RMI.2 and RMI.3 each write a separator and then their value, together with any
            // separators still pending from earlier null fields.
            if (this.dateTimeIncident != null)
            {
                tempStr.Append(delimiter);

                tempStr.Append(this.dateTimeIncident.ToString(encodingChars, false));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
                tempStr.Append(delimiter);
            #endregion

            #region Field RMI.3
            if (this.incidentTypeCode != null)
            {
                tempStr.Append(delimiter);

                tempStr.Append(this.incidentTypeCode.ToString(encodingChars, false));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
                tempStr.Append(delimiter);
            #endregion


            // Separators left pending by trailing null fields are not included in the returned
            // text.
            return str.ToString();
        }
    }

}
