/*
 * Parses one product/service line item group and writes it back as text. The group is an optional
 * PSL, any number of NTE and ADJ segments, an optional AUT, then any number of LOC and ROL
 * segments. Parser walks the segments once with one cursor and accepts them only in that order,
 * stopping at the first segment that does not fit the next expected slot. Contains lists every
 * segment tag the group can hold, and StartOfStructure marks PSL as the start of a new repeat for
 * an enclosing structure. StructureToString emits the parts in the same sequence Parser reads
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
    public class EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PRODUCT_SERVICE_LINE_ITEM_Structure : Structure
    {
        public PSL_Segment productServiceLineItem { get; set; }
        /// <summary>
        /// After parsing, the array properties are never null, only empty; they stay null on an
        /// instance made with the parameterless constructor.
        /// </summary>
        public NTE_Segment[] notesAndComments { get; set; }
        public ADJ_Segment[] adjustment { get; set; }
        public AUT_Segment authorizationInformation { get; set; }
        public LOC_Segment[] locationIdentification { get; set; }
        public ROL_Segment[] role { get; set; }

        public EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PRODUCT_SERVICE_LINE_ITEM_Structure()
        { }

        public EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PRODUCT_SERVICE_LINE_ITEM_Structure(string[] segments)
        {
            // These are the HL7 default delimiters, used when the caller gives none.
            StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'});
        }


        public EHC_E01_INVOICE_INFORMATION_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_PRODUCT_SERVICE_LINE_ITEM_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        } 

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // An empty array, or a first segment shorter than three characters, throws here. After
            // that, s always holds the three-letter tag at the cursor, or "" once every segment
            // has been consumed.
            string s = segments[i].Substring(0, 3);
            var tmpnotesAndComments = new List<NTE_Segment>();
            var tmpadjustment = new List<ADJ_Segment>();
            var tmplocationIdentification = new List<LOC_Segment>();
            var tmprole = new List<ROL_Segment>();

            if (s == "PSL")
            {
                productServiceLineItem = new PSL_Segment(segments[i++], fieldSeperator, encodingChars);
                s = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }
            while (s== "NTE")
            {
                tmpnotesAndComments.Add(new NTE_Segment(segments[i++], fieldSeperator, encodingChars));
                s = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }
            while (s== "ADJ")
            {
                tmpadjustment.Add(new ADJ_Segment(segments[i++], fieldSeperator, encodingChars));
                s = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }
            // AUT is single-valued. For PSL, NTE, NTE, ADJ, AUT, AUT this yields two notes, one
            // adjustment and one authorization, and the second AUT stays unread because no later
            // check matches it.
            if (s == "AUT")
            {
                authorizationInformation = new AUT_Segment(segments[i++], fieldSeperator, encodingChars);
                s = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }
            while (s== "LOC")
            {
                tmplocationIdentification.Add(new LOC_Segment(segments[i++], fieldSeperator, encodingChars));
                s = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }
            // Segments out of sequence end parsing. With PSL, ADJ, NTE the NTE comes after the NTE
            // loop has passed, so it is ignored.
            while (s== "ROL")
            {
                tmprole.Add(new ROL_Segment(segments[i++], fieldSeperator, encodingChars));
                s = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }
            notesAndComments = tmpnotesAndComments.ToArray();
            adjustment = tmpadjustment.ToArray();
            locationIdentification = tmplocationIdentification.ToArray();
            role = tmprole.ToArray();
        }

        /// <summary>
        /// Matches exact three-character tags only; a parent compares the first three characters of
        /// each segment against this list.
        /// </summary>
        public static bool Contains(string str)
        {
            if (str == "PSL") return true;
            if (str == "NTE") return true;
            if (str == "ADJ") return true;
            if (str == "AUT") return true;
            if (str == "LOC") return true;
            if (str == "ROL") return true;
            return false;
        }

        /// <summary>
        /// Only PSL begins a new group, so a parent can split consecutive line items at each PSL.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "PSL") return true;
            return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder messageString = new StringBuilder();
            StringBuilder structureString = new StringBuilder();
            char segmentSeparator = '\r';

            // Each segment gets a leading '\r'. The output therefore begins with a separator and
            // carries none at the end.
            if (productServiceLineItem != null) messageString.Append(segmentSeparator + productServiceLineItem.ToString(fieldSeperator, encodingChars));
            if (notesAndComments != null && notesAndComments.Count() != 0)
            {
                foreach (var v in notesAndComments)
                {
                    structureString.Append(segmentSeparator);
                    structureString.Append(v.ToString(fieldSeperator, encodingChars));
                }
                messageString.Append(structureString);
                // The builder is reset after each block; without this, the next repeating part
                // would append the earlier segments again.
                structureString = new StringBuilder();
            }
            if (adjustment != null && adjustment.Count() != 0)
            {
                foreach (var v in adjustment)
                {
                    structureString.Append(segmentSeparator);
                    structureString.Append(v.ToString(fieldSeperator, encodingChars));
                }
                messageString.Append(structureString);
                structureString = new StringBuilder();
            }
            if (authorizationInformation != null) messageString.Append(segmentSeparator + authorizationInformation.ToString(fieldSeperator, encodingChars));
            if (locationIdentification != null && locationIdentification.Count() != 0)
            {
                foreach (var v in locationIdentification)
                {
                    structureString.Append(segmentSeparator);
                    structureString.Append(v.ToString(fieldSeperator, encodingChars));
                }
                messageString.Append(structureString);
                structureString = new StringBuilder();
            }
            if (role != null && role.Count() != 0)
            {
                foreach (var v in role)
                {
                    structureString.Append(segmentSeparator);
                    structureString.Append(v.ToString(fieldSeperator, encodingChars));
                }
                messageString.Append(structureString);
                structureString = new StringBuilder();
            }
            // Empty or null parts produce nothing, so an instance with no data returns "".
            return messageString.ToString();
        }

    }
}
