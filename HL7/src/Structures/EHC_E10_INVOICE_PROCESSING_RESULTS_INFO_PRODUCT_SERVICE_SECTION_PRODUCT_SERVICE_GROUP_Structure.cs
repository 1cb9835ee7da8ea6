/*
 * Wraps a single PSG segment as a product service group. Parser reads it from the first segment
 * string. Contains and StartOfStructure both accept only PSG, so a parent that splits on
 * StartOfStructure puts every PSG into its own instance. StructureToString writes the segment back
 * with a leading carriage return.
 */
namespace HL7.Structures {

    public class EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure : Structure {
        public global::HL7.Segments.PSG_Segment productServiceGroup { get; set; }
    
        public EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure() { }
        public EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure(string[] segments) {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' } );
        }
        public EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_PRODUCT_SERVICE_SECTION_PRODUCT_SERVICE_GROUP_Structure(string[] segments, char fieldSeperator, char[] encodingChars) {
            StructureParser(segments, fieldSeperator, encodingChars);
        }
    
        /// <summary>
        /// Only segments[0] is examined. If its first three characters are not PSG, the property
        /// stays null, and later segments are never read. An empty array or a first string shorter
        /// than three characters makes the indexing or Substring throw.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
            int i = 0;
            string current = segments[i].Substring(0,3);

            if (current == "PSG") {
                this.productServiceGroup = new global::HL7.Segments.PSG_Segment(segments[i++], fieldSeperator, encodingChars);
                current = i < segments.Length? segments[i].Substring(0,3) : "";
            }
        }
    
        public static bool Contains(string str) {
            if (str == "PSG") {
                return true;
            }
            return false;
        }
        public static bool StartOfStructure(string str) {
            if (str == "PSG") {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns an empty string when no PSG was parsed or set.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars) {
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            System.Text.StringBuilder strctBuff = new System.Text.StringBuilder();
            char resultSeperator = '\r';
    
            if(this.productServiceGroup != null) {
                result.Append(resultSeperator).Append(this.productServiceGroup.ToString(fieldSeperator, encodingChars));
            }
    
            return result.ToString();
        }
    }

}
