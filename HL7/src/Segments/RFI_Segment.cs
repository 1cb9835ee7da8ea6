using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    /// <summary>
    /// This is a stub class that represents the HL7 message RFI type segment
    ///</summary>
    public class RFI_Segment : Segment
    {

        #region Fields
        private DTM_DataType _requestDate;
        private DTM_DataType _responseDueDate;
        private ID_DataType _patientConsent;
        private DTM_DataType _dateAdditionalInformationWasSubmitted;
        #endregion

        #region Properties
        public  DTM_DataType  requestDate
        {
            get{ return _requestDate; }
            set{ _requestDate = value;}
        }
	
        public  DTM_DataType  responseDueDate
        {
            get{ return _responseDueDate; }
            set{ _responseDueDate = value;}
        }
	
        public  ID_DataType  patientConsent
        {
            get{ return _patientConsent; }
            set{ _patientConsent = value;}
        }
	
        public  DTM_DataType  dateAdditionalInformationWasSubmitted
        {
            get{ return _dateAdditionalInformationWasSubmitted; }
            set{ _dateAdditionalInformationWasSubmitted = value;}
        }
	
        #endregion

        /// <summary>
        /// Initialize an instance of RFI class 
        /// with its default values.
        ///</summary>
        public RFI_Segment()
        {

        }
		

        /// <summary>
        /// Initialize an instance of RFI class using
        /// supplied string, field seperator, and encoding characters.
        ///</summary>
        /// <param name="str">The string that represents the RFI.</param>
        /// <param name="fieldSeperator">The field seperator.</param>
        /// <param name="encodingChars">The encoding chars.</param>
	    public RFI_Segment(string str)
        {
            // Defaults are '|' for fields and "^~\&" for encoding characters. Order matters: index
            // 1 of the array is the repetition separator the writers use.
            SegmentParser(str, '|',new char[]{'^','~','\\','&'});
        }
        public RFI_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }


        /// <summary>
        /// Parse the given string into its inner 
        /// details using field and encoding characters.
        /// </summary>
        /// <param name="str">The string that represents the RFI</param>
        /// <param name="fieldSeperator">Field seperator - default is '|'</param>
        /// <param name="encodingChars">Encoding chars - default is{'^', '~', '\\', '&'}</param>
        protected override void  Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Index 0 is the first field after the segment name, so each index maps to one
            // property in the order the writer emits them.
            string[] fields = this.RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < fields.Length; i++)
            {
                // Empty fields are skipped and leave their property unset (null). The writer
                // treats null as an empty slot, so empty input fields stay empty on output.
                if (fields[i] != "")
                {
                    // Indexes above 3 match no branch, so any extra fields are dropped without an
                    // error.
                    if (i == 0)
                        requestDate = new DTM_DataType(fields[i], encodingChars, false);
                    else if (i == 1)
                        responseDueDate = new DTM_DataType(fields[i], encodingChars, false);
                    else if (i == 2)
                        patientConsent = new ID_DataType(fields[i], encodingChars, false);
                    else if (i == 3)
                        dateAdditionalInformationWasSubmitted = new DTM_DataType(fields[i], encodingChars, false);

                }
            }
            return;
        }



        /// <summary>
        /// Represent this instance as a string. 
        /// This method is an important part as it controls the output against the input.
        /// i.e. The output against the input format !
        /// </summary>
        /// <returns>A string that represents RFI.</returns>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // This buffer holds separators for fields not yet written. A null field adds its
            // separator here without flushing it. The next present field flushes the buffer ahead
            // of its own value, so skipped fields keep their positions.
            StringBuilder str = new StringBuilder();
            StringBuilder fieldWithSecondsComponent = new StringBuilder();
            char seperatorChar = fieldSeperator;
            // The header already ends with a separator, so the first field's value follows it
            // directly.
            str.Append("RFI" + seperatorChar);

            if (requestDate != null)
            {
                fieldWithSecondsComponent.Append(requestDate.ToString(encodingChars, false));
                str.Append(fieldWithSecondsComponent);
                fieldWithSecondsComponent = new StringBuilder();
            }
            else
            {
                // An absent requestDate adds nothing, since the header already holds its
                // separator.
                str.Append(fieldWithSecondsComponent);
                fieldWithSecondsComponent = new StringBuilder();
            }

            if (responseDueDate != null)
            {
                fieldWithSecondsComponent.Append(seperatorChar);
                fieldWithSecondsComponent.Append(responseDueDate.ToString(encodingChars, false));
                str.Append(fieldWithSecondsComponent);
                fieldWithSecondsComponent = new StringBuilder();
            }
            else
            {
                fieldWithSecondsComponent.Append(seperatorChar);
                str.Append(fieldWithSecondsComponent);
                fieldWithSecondsComponent = new StringBuilder();
            }

            if (patientConsent != null)
            {
                fieldWithSecondsComponent.Append(seperatorChar);
                fieldWithSecondsComponent.Append(patientConsent.ToString(encodingChars, false));
                str.Append(fieldWithSecondsComponent);
                fieldWithSecondsComponent = new StringBuilder();
            }
            else
            {
                // This separator stays in the buffer and is written only if a later field is
                // present. A null last field therefore adds nothing to the output.
                fieldWithSecondsComponent.Append(seperatorChar);
            }

            if (dateAdditionalInformationWasSubmitted != null)
            {
                fieldWithSecondsComponent.Append(seperatorChar);
                fieldWithSecondsComponent.Append(dateAdditionalInformationWasSubmitted.ToString(encodingChars, false));
                str.Append(fieldWithSecondsComponent);
                fieldWithSecondsComponent = new StringBuilder();
            }
            else
            {
                fieldWithSecondsComponent.Append(seperatorChar);
            }

            // Separators still buffered here belong to trailing null fields and are discarded. The
            // output ends at the last present field.
            return str.ToString();
        }
    }
}
