/*
 * Represents an ISD segment with three typed fields and converts it between text and objects. The
 * string constructors pass the text and delimiters to the base class's SegmentParser, using '|'
 * and '^', '~', '\\', '&' by default. The Parser override maps split positions 0 to 2 onto the
 * three properties. SegmentToString writes those properties back in the same order after "ISD" and
 * the separator.
 */
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    public class ISD_Segment : Segment
    {
        private NM_DataType _referenceInteractionNumber;
        private CWE_DataType _interactionTypeIdentifier;
        private CWE_DataType _interactionActiveState;


        public NM_DataType referenceInteractionNumber
        {
            get
            {
                return _referenceInteractionNumber;
            }
            set
            {
                _referenceInteractionNumber = value;
            }
        }

        public CWE_DataType interactionTypeIdentifier
        {
            get
            {
                return _interactionTypeIdentifier;
            }
            set
            {
                _interactionTypeIdentifier = value;
            }
        }

        public CWE_DataType interactionActiveState
        {
            get
            {
                return _interactionActiveState;
            }
            set
            {
                _interactionActiveState = value;
            }
        }


        /// <summary>
        /// Leaves all three properties null, so the segment can be built through the setters.
        /// </summary>
        public ISD_Segment()
        {
        }

        public ISD_Segment(string str)
        {
            this.SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        public ISD_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            this.SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Blank positions are skipped, leaving their property unchanged, and any position past 2
        /// is ignored.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            string[] arrData = this.RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < arrData.Length; i++)
            {
                if (arrData[i] != "")
                {
                    if (i == 0)
                        this.referenceInteractionNumber = new NM_DataType(arrData[i], encodingChars, false);
                    else if (i == 1)
                        this.interactionTypeIdentifier = new CWE_DataType(arrData[i], encodingChars, false);
                    else if (i == 2)
                        this.interactionActiveState = new CWE_DataType(arrData[i], encodingChars, false);

                }
            }

        }

        /// <summary>
        /// sb holds separators for absent fields that are not yet written, and sbResult holds
        /// committed text.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sbResult = new StringBuilder();
            StringBuilder sb = new StringBuilder();

            char f = fieldSeperator;

            sbResult.Append("ISD" + f);

            // The first field gets no separator of its own because the header already ends with
            // one. If this field is null, nothing is written.
            if (this.referenceInteractionNumber != null)
            {
                sb.Append(this.referenceInteractionNumber.ToString(encodingChars, false));
                sbResult.Append(sb);
                sb = new StringBuilder();
            }

            if (this.interactionTypeIdentifier != null)
            {
                sb.Append(f);

                sb.Append(this.interactionTypeIdentifier.ToString(encodingChars, false));
                sbResult.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                // A missing interactionTypeIdentifier leaves its separator pending in sb. It is
                // written either with the next field or by the final absent branch.
                sb.Append(f);
            }

            if (this.interactionActiveState != null)
            {
                sb.Append(f);

                sb.Append(this.interactionActiveState.ToString(encodingChars, false));
                sbResult.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                // The last field's absent branch also commits pending separators, so the output
                // always has three field slots. With all properties null the result is "ISD|||",
                // and with only referenceInteractionNumber set to "5" it is "ISD|5||".
                sb.Append(f);
                sbResult.Append(sb);
                sb = new StringBuilder();
            }

            return sbResult.ToString();

        }

    }
}
