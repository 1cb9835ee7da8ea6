/*
 * Wraps a single ADJ segment as a group. Parser takes the first raw segment only if its name is
 * ADJ, and Contains and StartOfStructure accept only ADJ. StructureToString writes the segment
 * back after a carriage return, or returns an empty string when none is set.
 */
using System;
using System.Text;

// Message:  ,  Event:  ,  Structure: EHC_E24_AUTHORIZATION_RESPONSE_INFO_PSL_ITEM_INFO_PAYER_ADJUSTMENT
namespace HL7.Structures
{
    public class EHC_E24_AUTHORIZATION_RESPONSE_INFO_PSL_ITEM_INFO_PAYER_ADJUSTMENT_Structure : Structure
    {
        #region Private Attributes
        private HL7.Segments.ADJ_Segment adJ;
        #endregion
        #region Public Attributes
        public HL7.Segments.ADJ_Segment adjustment
        {
            get { return this.adJ; }
            set { this.adJ = value; }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Empty Constructor
        /// </summary>
        public EHC_E24_AUTHORIZATION_RESPONSE_INFO_PSL_ITEM_INFO_PAYER_ADJUSTMENT_Structure() :
            base()
        {
        }

        public EHC_E24_AUTHORIZATION_RESPONSE_INFO_PSL_ITEM_INFO_PAYER_ADJUSTMENT_Structure(string[] segments) :
            base()
        {
            this.StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public EHC_E24_AUTHORIZATION_RESPONSE_INFO_PSL_ITEM_INFO_PAYER_ADJUSTMENT_Structure(string[] segments, char fieldSeperator, char[] encodingChars) :
            base()
        {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }

        #endregion
        #region Parser
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) 
        {
            int ctr = 0;
            // An empty array, or a first entry shorter than three characters, throws here. Entries
            // after the first are ignored, so given {ADJ, ADJ} only the first is kept.
            string curSegmentName = segments[ctr].Substring(0, 3);

            if (curSegmentName == "ADJ")
            {
                this.adjustment = new HL7.Segments.ADJ_Segment(segments[ctr++], fieldSeperator, encodingChars);
                curSegmentName = ctr < segments.Length ? segments[ctr].Substring(0, 3) : "";
            }
        }
        #endregion
        #region Structure Methods
        /// <summary>
        /// Checks if the structure contains the supplied segment
        /// </summary>
        public new static bool Contains(string str)
        {
            if (str == "ADJ")
                return true;
            
            return false;
        }

        /// <summary>
        /// This matches the only name Contains accepts, so a caller splitting a run of ADJ segments
        /// starts a new instance at every ADJ.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "ADJ")
                return true;
            
            return false;
        }
        #endregion
        #region To String

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder builder = new StringBuilder();
            StringBuilder builder1 = new StringBuilder();
            char separator = '\r';

            // The leading '\r' separates this segment from whatever a containing group appended
            // before it, since containing groups append nested output with no separator of their
            // own.
            if (this.adjustment != null)
                builder.Append(separator + this.adjustment.ToString(fieldSeperator, encodingChars));

            return builder.ToString();
        }

        #endregion
    }
}
