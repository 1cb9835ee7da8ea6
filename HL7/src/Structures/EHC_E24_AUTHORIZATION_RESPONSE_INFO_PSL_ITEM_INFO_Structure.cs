/*
 * Parses a line-item group made of an optional PSL segment, an optional AUT segment, then zero or
 * more payer adjustment groups, each holding one ADJ, and serialises it back. Parser moves a
 * single index through the raw segment strings in that order. For the adjustments, it collects the
 * raw strings of each group and passes them to the nested constructor, which parses them itself.
 * Contains answers for PSL, AUT and anything the adjustment group accepts, while StartOfStructure
 * marks PSL as the opening segment. StructureToString writes everything back in parse order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

// Message:  ,  Event:  ,  Structure: EHC_E24_AUTHORIZATION_RESPONSE_INFO_PSL_ITEM_INFO
namespace HL7.Structures
{
    public class EHC_E24_AUTHORIZATION_RESPONSE_INFO_PSL_ITEM_INFO_Structure : Structure
    {
        #region Private Attributes
        private HL7.Segments.PSL_Segment psL;
        private HL7.Segments.AUT_Segment auT;
        private EHC_E24_AUTHORIZATION_RESPONSE_INFO_PSL_ITEM_INFO_PAYER_ADJUSTMENT_Structure[] payer_Adjustment;
        #endregion
        #region Public Attributes
        public HL7.Segments.PSL_Segment productServiceLineItem
        {
            get { return this.psL; }
            set { this.psL = value; }
        }
        public HL7.Segments.AUT_Segment authorization
        {
            get { return this.auT; }
            set { this.auT = value; }
        }
        public EHC_E24_AUTHORIZATION_RESPONSE_INFO_PSL_ITEM_INFO_PAYER_ADJUSTMENT_Structure[] payerAdjustment
        {
            get { return this.payer_Adjustment; }
            set { this.payer_Adjustment = value; }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Empty Constructor
        /// </summary>
        public EHC_E24_AUTHORIZATION_RESPONSE_INFO_PSL_ITEM_INFO_Structure() :
            base()
        {
        }

        public EHC_E24_AUTHORIZATION_RESPONSE_INFO_PSL_ITEM_INFO_Structure(string[] segments) :
            base()
        {
            this.StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public EHC_E24_AUTHORIZATION_RESPONSE_INFO_PSL_ITEM_INFO_Structure(string[] segments, char fieldSeperator, char[] encodingChars) :
            base()
        {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }

        #endregion
        #region Parser
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) 
        {
            int ctr = 0;
            // An empty array, or a first entry shorter than three characters, makes this line
            // throw.
            string curSegmentName = segments[ctr].Substring(0, 3);

            // This local list shares its name with the field. The field is only set through the
            // property at the end of the method.
            System.Collections.Generic.List<EHC_E24_AUTHORIZATION_RESPONSE_INFO_PSL_ITEM_INFO_PAYER_ADJUSTMENT_Structure> payer_Adjustment = new System.Collections.Generic.List<EHC_E24_AUTHORIZATION_RESPONSE_INFO_PSL_ITEM_INFO_PAYER_ADJUSTMENT_Structure>();


            if (curSegmentName == "PSL")
            {
                this.productServiceLineItem = new HL7.Segments.PSL_Segment(segments[ctr++], fieldSeperator, encodingChars);
                curSegmentName = ctr < segments.Length ? segments[ctr].Substring(0, 3) : "";
            }

            if (curSegmentName == "AUT")
            {
                this.authorization = new HL7.Segments.AUT_Segment(segments[ctr++], fieldSeperator, encodingChars);
                curSegmentName = ctr < segments.Length ? segments[ctr].Substring(0, 3) : "";
            }

            
            // This outer check prevents an empty adjustment group from being created when no ADJ
            // follows.
            if (EHC_E24_AUTHORIZATION_RESPONSE_INFO_PSL_ITEM_INFO_PAYER_ADJUSTMENT_Structure.Contains(curSegmentName))
            {
                List<string> temp = new List<string>();
                while (EHC_E24_AUTHORIZATION_RESPONSE_INFO_PSL_ITEM_INFO_PAYER_ADJUSTMENT_Structure.Contains(curSegmentName))
                {
                    // A start segment closes the current batch when the batch already holds
                    // segments. For {PSL, AUT, ADJ, ADJ}, the first ADJ goes into the empty batch,
                    // and the second flushes it as one group and starts another. The end of input
                    // then breaks the loop, leaving the second batch for the add below, so two
                    // groups result.
                    if (EHC_E24_AUTHORIZATION_RESPONSE_INFO_PSL_ITEM_INFO_PAYER_ADJUSTMENT_Structure.StartOfStructure(curSegmentName) && temp.Count > 0)
                    {
                        payer_Adjustment.Add(new EHC_E24_AUTHORIZATION_RESPONSE_INFO_PSL_ITEM_INFO_PAYER_ADJUSTMENT_Structure(temp.ToArray(), fieldSeperator, encodingChars));
                        temp = new List<string>();
                    }
                    temp.Add(segments[ctr++]);

                    if (ctr < segments.Length) curSegmentName = segments[ctr].Substring(0, 3);
                    else
                    {
                        curSegmentName = "";
                        break;
                    }
                }
                // Stores the last batch, which the loop never flushes itself.
                payer_Adjustment.Add(new EHC_E24_AUTHORIZATION_RESPONSE_INFO_PSL_ITEM_INFO_PAYER_ADJUSTMENT_Structure(temp.ToArray(), fieldSeperator, encodingChars));
            }


            this.payerAdjustment = payer_Adjustment.ToArray();
        }
        #endregion
        #region Structure Methods
        /// <summary>
        /// Checks if the structure contains the supplied segment
        /// </summary>
        public new static bool Contains(string str)
        {
            if (str == "PSL")
                return true;
            
            if (str == "AUT")
                return true;
            
            if (EHC_E24_AUTHORIZATION_RESPONSE_INFO_PSL_ITEM_INFO_PAYER_ADJUSTMENT_Structure.Contains(str))
                return true; //Structure (EHC_E24_AUTHORIZATION_RESPONSE_INFO_PSL_ITEM_INFO_PAYER_ADJUSTMENT)
            return false;
        }

        public static bool StartOfStructure(string str)
        {
            if (str == "PSL")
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

            if (this.productServiceLineItem != null)
                builder.Append(separator + this.productServiceLineItem.ToString(fieldSeperator, encodingChars));
            if (this.authorization != null)
                builder.Append(separator + this.authorization.ToString(fieldSeperator, encodingChars));
            if (this.payerAdjustment != null && this.payerAdjustment.Count() > 0)
            {
                foreach (EHC_E24_AUTHORIZATION_RESPONSE_INFO_PSL_ITEM_INFO_PAYER_ADJUSTMENT_Structure temp in this.payerAdjustment)
                {
                // Nested groups are appended as their ToString returns them, with no '\r' added
                // here as there is for plain segments.
                builder1.Append(temp.ToString(fieldSeperator, encodingChars));
                }

                builder.Append(builder1);
                builder1 = new StringBuilder();
            }

            return builder.ToString();
        }

        #endregion
    }
}
