/*
 * Parses an ordered run of HL7 segment strings into one PSS segment followed by any number of
 * product service group structures, and writes them back out in the same order. A parent parser
 * uses the static Contains to decide which segments to hand over, and StartOfStructure to spot
 * where a new repetition of this structure begins. Parser splits its own run the same way for the
 * nested groups. StructureToString reverses the parse and puts a carriage return before the PSS
 * segment.
 */
using System.Linq;

namespace HL7.Structures {

    public class EHC_E04_REASSESSMENT_REQUEST_INFO_PRODUCT_SERVICE_SECTION_Structure : Structure {
        public global::HL7.Segments.PSS_Segment productServiceSection { get; set; }
        public EHC_E04_REASSESSMENT_REQUEST_INFO_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure[] productServiceGroup { get; set; }
    
        public EHC_E04_REASSESSMENT_REQUEST_INFO_PRODUCT_SERVICE_SECTION_Structure() { }
        /// <summary>
        /// Uses the HL7 default delimiters: '|' between fields, and '^', '~', '\\' and '&amp;' as
        /// the component, repetition, escape and subcomponent characters.
        /// </summary>
        public EHC_E04_REASSESSMENT_REQUEST_INFO_PRODUCT_SERVICE_SECTION_Structure(string[] segments) {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' } );
        }
        public EHC_E04_REASSESSMENT_REQUEST_INFO_PRODUCT_SERVICE_SECTION_Structure(string[] segments, char fieldSeperator, char[] encodingChars) {
            StructureParser(segments, fieldSeperator, encodingChars);
        }
    
        /// <summary>
        /// Segment IDs are the first three characters of each string, so segments must hold at
        /// least one entry and every string reached must be at least three characters long, or the
        /// indexing or Substring throws. A missing PSS leaves productServiceSection null and
        /// parsing goes straight to the groups. Segments after the first one the group does not
        /// accept are not read here.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
            int i = 0;
            string current = segments[i].Substring(0,3);
            System.Collections.Generic.List<EHC_E04_REASSESSMENT_REQUEST_INFO_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure> _productServiceGroup = new System.Collections.Generic.List<EHC_E04_REASSESSMENT_REQUEST_INFO_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure>();

            if (current == "PSS") {
                this.productServiceSection = new global::HL7.Segments.PSS_Segment(segments[i++], fieldSeperator, encodingChars);
                current = i < segments.Length? segments[i].Substring(0,3) : "";
            }
            // Consecutive accepted segments are buffered, and each time StartOfStructure flags a
            // new group while the buffer is non-empty, the buffer becomes one group. For example,
            // four accepted segments with starts flagged at the first and third build two groups
            // of two.
            if(EHC_E04_REASSESSMENT_REQUEST_INFO_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure.Contains(current)) {
                System.Collections.Generic.List<string> strct = new System.Collections.Generic.List<string>();
                while (EHC_E04_REASSESSMENT_REQUEST_INFO_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure.Contains(current)) {
                    if(EHC_E04_REASSESSMENT_REQUEST_INFO_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure.StartOfStructure(current) && strct.Count > 0) {
                        _productServiceGroup.Add(new EHC_E04_REASSESSMENT_REQUEST_INFO_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure(strct.ToArray(), fieldSeperator, encodingChars));
                        strct = new System.Collections.Generic.List<string>();
                    }
                    strct.Add(segments[i++]);
                    if (i < segments.Length) {
                        current = segments[i].Substring(0,3);
                    }
                    else {
                        current = "";
                        // Leaving at the end of input still reaches the Add below, so the last
                        // buffered group is kept.
                        break;
                    }
                }
                // The final buffer always becomes a group, even when its first segment is not a
                // flagged start.
                _productServiceGroup.Add(new EHC_E04_REASSESSMENT_REQUEST_INFO_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure(strct.ToArray(), fieldSeperator, encodingChars));
            }
            // Stays an empty array, not null, when no group segment follows.
            productServiceGroup = _productServiceGroup.ToArray();
        }
    
        /// <summary>
        /// True for PSS or for anything the nested group accepts, so a parent keeps feeding this
        /// structure its group segments too.
        /// </summary>
        public static bool Contains(string str) {
            if (str == "PSS") {
                return true;
            }
            else if(EHC_E04_REASSESSMENT_REQUEST_INFO_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure.Contains(str)) {
                return true; 
            }
            return false;
        }
        /// <summary>
        /// Only PSS starts a new repetition of this structure.
        /// </summary>
        public static bool StartOfStructure(string str) {
            if (str == "PSS") {
                return true;
            }
            return false;
        }
        protected override string StructureToString(char fieldSeperator, char[] encodingChars) {
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            System.Text.StringBuilder strctBuff = new System.Text.StringBuilder();
            char resultSeperator = '\r';
    
            if(this.productServiceSection != null) {
                result.Append(resultSeperator).Append(this.productServiceSection.ToString(fieldSeperator, encodingChars));
            }
            // Nested groups are appended exactly as their own ToString returns them, with no
            // carriage return added here. The null check covers instances built with the
            // parameterless constructor.
            if(productServiceGroup != null &&productServiceGroup.Count() > 0) {
                foreach(var strct in productServiceGroup) {
                    strctBuff.Append(strct.ToString(fieldSeperator, encodingChars));
                }
                result.Append(strctBuff);
                strctBuff = new System.Text.StringBuilder();
            }
    
            return result.ToString();
        }
    }

}
