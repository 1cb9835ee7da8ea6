#region Using Directives
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;

using HL7.Constants;
using HL7.DataTypes;
#endregion

namespace HL7.Segments
{
    /// <summary>
    ///	QRI - Segment Object
    ///</summary>
    public class QRI_Segment : Segment
    {
        private NM_DataType _candidateConfidence;
        private CWE_DataType[] _matchReasonCode;
        private CWE_DataType _algorithmDescriptor;
        /// <summary>
        ///	Candidate Confidence
        ///</summary>
        public NM_DataType candidateConfidence 
        {
            get { return _candidateConfidence; }
            set { _candidateConfidence = value; }
        }
        /// <summary>
        ///	Match Reason Code
        ///</summary>
        public CWE_DataType[] matchReasonCode 
        {
            get { return _matchReasonCode; }
            set { _matchReasonCode = value; }
        }
        /// <summary>
        ///	Algorithm Descriptor
        ///</summary>
        public CWE_DataType algorithmDescriptor 
        {
            get { return _algorithmDescriptor; }
            set { _algorithmDescriptor = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public QRI_Segment()
        {
        }

        /// <summary>
        /// Constructor with string
        /// </summary>
        /// <param name="str">String representing a QRI Segment</param>
        public QRI_Segment( string str )
        {
            // Default separators. encodingChars[REPETITION_SEPERATOR] must be the repetition character, because
            // serialization joins repeats with it.
            SegmentParser( str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Constructor with string using the given separators
        /// </summary>
        /// <param name="str">String representing a QRI Segment</param>
        public QRI_Segment( string str, char fieldSeperator, char[] encodingChars )
        {
            SegmentParser( str, fieldSeperator, encodingChars );
        }

        /// <summary>
        /// Index 0 is candidate confidence, 1 is the repeating match reason code, and 2 is the
        /// algorithm descriptor. Empty fields stay unset and extra fields are ignored.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            List<CWE_DataType> matchReasonCodeList = new List<CWE_DataType>();
            string[] fields = RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < fields.Length; i++)
            {
                if (fields[i] != "")
                {
                    if (i == 0)
                        this.candidateConfidence = new NM_DataType(fields[i], encodingChars, false);
                    else if (i == 1)
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) matchReasonCodeList.Add(new CWE_DataType(rep, encodingChars, false));
                    else if (i == 2)
                        this.algorithmDescriptor = new CWE_DataType(fields[i], encodingChars, false);
                }
            }
            // Always a non-null array after parsing. It is empty when field 1 was blank or absent.
            this.matchReasonCode = matchReasonCodeList.ToArray();
        }

        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder segment = new StringBuilder();
            StringBuilder field = new StringBuilder();
            char fs = fieldSeperator;

            // The field separator after "QRI" already comes before the first field.
            segment.Append("QRI" + fs);
            if (candidateConfidence != null)
            {
                field.Append(candidateConfidence.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            // An absent candidate confidence adds nothing, since the header already holds its
            // separator.
            // Null and an empty array are both treated as an absent field. Example: confidence
            // "90", no reasons, descriptor "D" gives "QRI|90||D".
            if (matchReasonCode != null && matchReasonCode.Count() != 0)
            {
                // This writes pending separators and this field's separator before the
                // repetitions. The buffer is then empty again, which marks the first repetition.
                field.Append(fs);
                segment.Append(field);
                field = new StringBuilder();
                foreach (CWE_DataType d in matchReasonCode)
                {
                    // Repetitions are joined with encodingChars[REPETITION_SEPERATOR], with no separator before the
                    // first one.
                    if (field.Length != 0)
                        field.Append(encodingChars[REPETITION_SEPERATOR]);
                    field.Append(d.ToString(encodingChars, false));
                }
                segment.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(fs);
            if (algorithmDescriptor != null)
            {
                field.Append(fs);
                field.Append(algorithmDescriptor.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(fs);
            // A missing trailing field leaves its separator in the buffer unwritten.
            return segment.ToString();
        }
        
    }
}
