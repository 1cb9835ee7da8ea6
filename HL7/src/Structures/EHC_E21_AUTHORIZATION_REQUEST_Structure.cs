namespace HL7.Structures
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using HL7.Segments;

    /// <summary>
    /// AUTHORIZATION REQUEST.
    /// </summary>
    public class EHC_E21_AUTHORIZATION_REQUEST_Structure : Structure
    {
        private IVC_Segment _invoiceHeader;
        private EHC_E21_AUTHORIZATION_REQUEST_PSL_ITEM_INFO_Structure[] _pslItemInfo;

        /// <summary>
        /// Gets or sets <see cref="HL7.Segments.IVC_Segment"/>.
        /// </summary>
        public IVC_Segment invoiceHeader { get { return this._invoiceHeader; } set { this._invoiceHeader = value; } }

        /// <summary>
        /// Gets or sets <see cref="EHC_E21_AUTHORIZATION_REQUEST_PSL_ITEM_INFO_Structure"/>.
        /// </summary>
        public EHC_E21_AUTHORIZATION_REQUEST_PSL_ITEM_INFO_Structure[] pslItemInfo { get { return this._pslItemInfo; } set { this._pslItemInfo = value; } }

        /// <summary>
        /// Initializes a new instance of the <see cref="HL7.Structures.EHC_E21_AUTHORIZATION_REQUEST_Structure"/> class.
        /// </summary>
        public EHC_E21_AUTHORIZATION_REQUEST_Structure()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see ref="HL7.Structures.EHC_E21_AUTHORIZATION_REQUEST_Structure"/> class.
        /// </summary>
        /// <param name="segments">Array of <see cref="string"/> containing all the Structure segments.</param>
        public EHC_E21_AUTHORIZATION_REQUEST_Structure(string[] segments)
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Initializes a new instance of the <see ref="HL7.Structures.EHC_E21_AUTHORIZATION_REQUEST_Structure"/> class.
        /// </summary>
        /// <param name="segments">Array of <see cref="string"/> containing all the Structure segments.</param>
        /// <param name="fieldSeperator">Character used as a Field Seperator.</param>
        /// <param name="encodingChars">Character array containing the encoding Characters.</param>
        public EHC_E21_AUTHORIZATION_REQUEST_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Parser for a EHC_E21_AUTHORIZATION_REQUEST_Structure Structure.
        /// </summary>
        /// <param name="segments">Array of <see cref="string"/> containing all the Structure segments.</param>
        /// <param name="fieldSeperator">Character used as a Field Seperator.</param>
        /// <param name="encodingChars">Character array containing the encoding Characters.</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // The expected order is one IVC, then any number of PSL item groups. Lines after the
            // last matching name are not read.
            int i = 0;

            string segName = segments[i].Substring(0, 3);

            List<EHC_E21_AUTHORIZATION_REQUEST_PSL_ITEM_INFO_Structure> pslItemInfoTemp = new List<EHC_E21_AUTHORIZATION_REQUEST_PSL_ITEM_INFO_Structure>();

            if (segName == "IVC")
            {
                this.invoiceHeader = new IVC_Segment(segments[i++], fieldSeperator, encodingChars);

                segName = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            // The item groups are split at each start-of-group name. For example, start, extra,
            // start gives two groups, the first holding two lines and the second one.
            if (EHC_E21_AUTHORIZATION_REQUEST_PSL_ITEM_INFO_Structure.Contains(segName))
            {
                List<string> structureTemp = new List<string>();

                while (EHC_E21_AUTHORIZATION_REQUEST_PSL_ITEM_INFO_Structure.Contains(segName))
                {
                    if (EHC_E21_AUTHORIZATION_REQUEST_PSL_ITEM_INFO_Structure.StartOfStructure(segName))
                    {
                        // The first start name has nothing gathered before it, so no empty group
                        // is added.
                        if (structureTemp.Count > 0)
                        {
                            pslItemInfoTemp.Add(new EHC_E21_AUTHORIZATION_REQUEST_PSL_ITEM_INFO_Structure(structureTemp.ToArray(), fieldSeperator, encodingChars));
                            structureTemp = new List<string>();
                        }
                    }

                    structureTemp.Add(segments[i++]);

                    if (i < segments.Length)
                    {
                        segName = segments[i].Substring(0, 3);
                    }
                    else
                    {
                        // At the end of the input the loop stops, and the group still being
                        // gathered is added just below.
                        segName = "";
                        break;
                    }
                }

                // The final group is closed here. The array is empty only when no item line
                // followed IVC.
                pslItemInfoTemp.Add(new EHC_E21_AUTHORIZATION_REQUEST_PSL_ITEM_INFO_Structure(structureTemp.ToArray(), fieldSeperator, encodingChars));
            }

            // The array is always assigned, even when empty, so it is never null after parsing.
            this.pslItemInfo = pslItemInfoTemp.ToArray();
        }

        /// <summary>
        /// Containment includes the names of the nested item group, so a caller treats those lines
        /// as part of this request.
        /// </summary>
        public static bool Contains(string str)
        {
            if (str == "IVC") return true;
            if (EHC_E21_AUTHORIZATION_REQUEST_PSL_ITEM_INFO_Structure.Contains(str)) return true;

            return false;
        }

        /// <summary>
        /// Only IVC opens a new request, so a second IVC starts the next one.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "IVC") return true;

            return false;
        }

        /// <summary>
        /// Create a String representation of the Structure.
        /// </summary>
        /// <param name="fieldSeperator">Character that should be used as a Field Seperator.</param>
        /// <param name="encodingChars">Character Array containing the Encoding Characters.</param>
        /// <returns>Returns the HL7 Structure as 1 or more HL7 Segments</returns>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder builder = new StringBuilder();
            StringBuilder sb = new StringBuilder();
            char sep = '\x000D';

            if (this.invoiceHeader != null)
            {
                builder.Append(sep + this.invoiceHeader.ToString(fieldSeperator, encodingChars));
            }

            if (this.pslItemInfo != null && this.pslItemInfo.Count() > 0)
            {
                foreach (var item in this.pslItemInfo)
                {
                    // No separator is added before each item, because each nested group already
                    // starts its own segments with a carriage return.
                    sb.Append(item.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(sb);
                sb = new StringBuilder();
            }

            return builder.ToString();
        }
    }
}
