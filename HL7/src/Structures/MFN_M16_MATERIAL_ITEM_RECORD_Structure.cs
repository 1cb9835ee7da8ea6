/*
 * Parses a run of HL7 segment strings for one material item record into typed segments and nested
 * groups, and writes them back out as carriage-return separated text. Parser walks the array once
 * with a single cursor. It takes an MFE, then an ITM, then any NTE segments, then three nested
 * repeating groups in a fixed order. Each group is cut into instances wherever that group's
 * StartOfStructure reports a new start. The static Contains and StartOfStructure let an enclosing
 * parser decide which segment IDs belong to this record and where a new record begins.
 * StructureToString emits the members in the same order that Parser reads them.
 */
using System;
using System.Text;
using System.Linq;

namespace HL7.Structures
{
    /// <summary>
    /// Properties are null until Parser runs or a setter is called. After Parser, every array
    /// property is non-null, though it may be empty.
    /// </summary>
    public class MFN_M16_MATERIAL_ITEM_RECORD_Structure : Structure
    {
        private global::HL7.Segments.MFE_Segment masterFileEntryField;
        private global::HL7.Segments.ITM_Segment materialItemField;
        private global::HL7.Segments.NTE_Segment[] notesForItmField;
        /// <summary>
        /// Each element holds one complete group instance, parsed by its own constructor from its
        /// own slice of the segment array.
        /// </summary>
        private HL7.Structures.MFN_M16_MATERIAL_ITEM_RECORD_STERILIZATION_Structure[] sterilizationField;
        private HL7.Structures.MFN_M16_MATERIAL_ITEM_RECORD_PURCHASING_VENDOR_Structure[] purchasingVendor1Field;
        private HL7.Structures.MFN_M16_MATERIAL_ITEM_RECORD_MATERIAL_LOCATION_Structure[] materialLocationField;

        public global::HL7.Segments.MFE_Segment masterFileEntry { get { return this.masterFileEntryField; } set { this.masterFileEntryField = value; } }

        public global::HL7.Segments.ITM_Segment materialItem { get { return this.materialItemField; } set { this.materialItemField = value; } }

        public global::HL7.Segments.NTE_Segment[] notesForItm { get { return this.notesForItmField; } set { this.notesForItmField = value; } }

        public HL7.Structures.MFN_M16_MATERIAL_ITEM_RECORD_STERILIZATION_Structure[] sterilization { get { return this.sterilizationField; } set { this.sterilizationField = value; } }

        public HL7.Structures.MFN_M16_MATERIAL_ITEM_RECORD_PURCHASING_VENDOR_Structure[] purchasingVendor1 { get { return this.purchasingVendor1Field; } set { this.purchasingVendor1Field = value; } }

        public HL7.Structures.MFN_M16_MATERIAL_ITEM_RECORD_MATERIAL_LOCATION_Structure[] materialLocation { get { return this.materialLocationField; } set { this.materialLocationField = value; } }

        public MFN_M16_MATERIAL_ITEM_RECORD_Structure() {}

        /// <summary>
        /// Uses the standard HL7 delimiters: '|' between fields, and '^', '~', '\\', '&amp;' as the
        /// component, repetition, escape and subcomponent characters.
        /// </summary>
        public MFN_M16_MATERIAL_ITEM_RECORD_Structure(System.String[] segments) { StructureParser(segments, '|', new System.Char[] { '^', '~', '\\', '&' }); }

        /// <summary>
        /// For input that uses other delimiters; both values are passed unchanged to
        /// StructureParser and, from Parser, on to every segment and nested group.
        /// </summary>
        public MFN_M16_MATERIAL_ITEM_RECORD_Structure(System.String[] segments, System.Char fieldSeperator, System.Char[] encodingChars) { StructureParser(segments, fieldSeperator, encodingChars); }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // nextIndex is the one cursor shared by every step below. Each step consumes segments
            // only from this point on, so the order of the steps fixes the order in which segments
            // must appear.
            int nextIndex = 0;
            // Requires at least one segment, at least three characters long; otherwise the array
            // index or Substring throws. The first three characters are the segment ID.
            string segmentID = segments[nextIndex].Substring(0, 3);
            // One list per repeating member, filled during the walk and turned into arrays at the
            // end.
            var dynamicSegments26 = new System.Collections.Generic.List<global::HL7.Segments.NTE_Segment>();
            var dynamicSegments30 = new System.Collections.Generic.List<HL7.Structures.MFN_M16_MATERIAL_ITEM_RECORD_STERILIZATION_Structure>();
            var dynamicSegments31 = new System.Collections.Generic.List<HL7.Structures.MFN_M16_MATERIAL_ITEM_RECORD_PURCHASING_VENDOR_Structure>();
            var dynamicSegments32 = new System.Collections.Generic.List<HL7.Structures.MFN_M16_MATERIAL_ITEM_RECORD_MATERIAL_LOCATION_Structure>();
            
            // Optional: if the first ID is not MFE, nothing is consumed and the same ID is offered
            // to the ITM check, and so on down the steps.
            if (segmentID == "MFE")
            {
                masterFileEntry = new HL7.Segments.MFE_Segment(segments[nextIndex++], fieldSeperator, encodingChars);
                // After each consumed segment the next ID is read. Past the end it becomes "",
                // which matches none of the literal checks below, so those steps fall through.
                segmentID = nextIndex < segments.Length ? segments[nextIndex].Substring(0, 3) : "";
            }
            
            if (segmentID == "ITM")
            {
                materialItem = new HL7.Segments.ITM_Segment(segments[nextIndex++], fieldSeperator, encodingChars);
                segmentID = nextIndex < segments.Length ? segments[nextIndex].Substring(0, 3) : "";
            }
            
            //NTE Repeatable
            while (segmentID == "NTE")
            {
                // Takes every consecutive NTE at this position; this loop does not look at NTEs
                // found after a nested group.
                dynamicSegments26.Add(new HL7.Segments.NTE_Segment(segments[nextIndex++], fieldSeperator, encodingChars));
                segmentID = nextIndex < segments.Length ? segments[nextIndex].Substring(0, 3) : "";
            }
            
            // Dynamic Structure
            if (HL7.Structures.MFN_M16_MATERIAL_ITEM_RECORD_STERILIZATION_Structure.Contains(segmentID))
            {
                // Buffer of raw segment strings for the group instance currently being built.
                var dynamicSegments = new System.Collections.Generic.List<string>();
                
                while (HL7.Structures.MFN_M16_MATERIAL_ITEM_RECORD_STERILIZATION_Structure.Contains(segmentID))
                {
                    //Repeatable Structure
                    if (HL7.Structures.MFN_M16_MATERIAL_ITEM_RECORD_STERILIZATION_Structure.StartOfStructure(segmentID) && dynamicSegments.Count > 0)
                    {
                        // When an ID that opens a new instance arrives and the buffer already
                        // holds segments, the buffer is closed off as one instance. Example: with
                        // IDs A B A B, where only A starts the group, the second A flushes [A, B],
                        // and the loop ends with [A, B] still buffered.
                        dynamicSegments30.Add(new HL7.Structures.MFN_M16_MATERIAL_ITEM_RECORD_STERILIZATION_Structure(dynamicSegments.ToArray(), fieldSeperator, encodingChars));
                        dynamicSegments = new System.Collections.Generic.List<string>();
                    }
                    
                    // The current segment always joins the buffer, so the first segment is kept
                    // even if StartOfStructure does not report it as a start.
                    dynamicSegments.Add(segments[nextIndex++]);
                    
                    if (nextIndex < segments.Length)
                    {
                        segmentID = segments[nextIndex].Substring(0, 3);
                    }
                    else
                    {
                        // At the end of the array the ID is cleared and the loop is left, so no
                        // index past the last segment is read.
                        segmentID = "";
                        break;
                    }
                }
                

                // The last buffered instance is never flushed inside the loop, so it is added
                // here. The buffer cannot be empty at this point, because the outer check
                // guarantees at least one pass of the loop.
                dynamicSegments30.Add(new HL7.Structures.MFN_M16_MATERIAL_ITEM_RECORD_STERILIZATION_Structure(dynamicSegments.ToArray(), fieldSeperator, encodingChars));
            }
            
            // Dynamic Structure
            if (HL7.Structures.MFN_M16_MATERIAL_ITEM_RECORD_PURCHASING_VENDOR_Structure.Contains(segmentID))
            {
                var dynamicSegments = new System.Collections.Generic.List<string>();
                
                while (HL7.Structures.MFN_M16_MATERIAL_ITEM_RECORD_PURCHASING_VENDOR_Structure.Contains(segmentID))
                {
                    //Repeatable Structure
                    if (HL7.Structures.MFN_M16_MATERIAL_ITEM_RECORD_PURCHASING_VENDOR_Structure.StartOfStructure(segmentID) && dynamicSegments.Count > 0)
                    {
                        dynamicSegments31.Add(new HL7.Structures.MFN_M16_MATERIAL_ITEM_RECORD_PURCHASING_VENDOR_Structure(dynamicSegments.ToArray(), fieldSeperator, encodingChars));
                        dynamicSegments = new System.Collections.Generic.List<string>();
                    }
                    
                    dynamicSegments.Add(segments[nextIndex++]);
                    
                    if (nextIndex < segments.Length)
                    {
                        segmentID = segments[nextIndex].Substring(0, 3);
                    }
                    else
                    {
                        segmentID = "";
                        break;
                    }
                }
                

                dynamicSegments31.Add(new HL7.Structures.MFN_M16_MATERIAL_ITEM_RECORD_PURCHASING_VENDOR_Structure(dynamicSegments.ToArray(), fieldSeperator, encodingChars));
            }
            
            // Dynamic Structure
            if (HL7.Structures.MFN_M16_MATERIAL_ITEM_RECORD_MATERIAL_LOCATION_Structure.Contains(segmentID))
            {
                var dynamicSegments = new System.Collections.Generic.List<string>();
                
                while (HL7.Structures.MFN_M16_MATERIAL_ITEM_RECORD_MATERIAL_LOCATION_Structure.Contains(segmentID))
                {
                    //Repeatable Structure
                    if (HL7.Structures.MFN_M16_MATERIAL_ITEM_RECORD_MATERIAL_LOCATION_Structure.StartOfStructure(segmentID) && dynamicSegments.Count > 0)
                    {
                        dynamicSegments32.Add(new HL7.Structures.MFN_M16_MATERIAL_ITEM_RECORD_MATERIAL_LOCATION_Structure(dynamicSegments.ToArray(), fieldSeperator, encodingChars));
                        dynamicSegments = new System.Collections.Generic.List<string>();
                    }
                    
                    dynamicSegments.Add(segments[nextIndex++]);
                    
                    if (nextIndex < segments.Length)
                    {
                        segmentID = segments[nextIndex].Substring(0, 3);
                    }
                    else
                    {
                        segmentID = "";
                        break;
                    }
                }
                

                dynamicSegments32.Add(new HL7.Structures.MFN_M16_MATERIAL_ITEM_RECORD_MATERIAL_LOCATION_Structure(dynamicSegments.ToArray(), fieldSeperator, encodingChars));
            }
            // Arrays are assigned even when empty, so these properties are never null after
            // parsing.
            notesForItm = dynamicSegments26.ToArray();
            sterilization = dynamicSegments30.ToArray();
            purchasingVendor1 = dynamicSegments31.ToArray();
            materialLocation = dynamicSegments32.ToArray();
        }

        /// <summary>
        /// True for any ID that can appear anywhere in this record, including IDs accepted by the
        /// nested groups, so a caller can tell how far a run of segments belongs to this record.
        /// </summary>
        public static bool Contains(string str)
        {
            if (str == "MFE") { return true; }
            if (str == "ITM") { return true; }
            if (str == "NTE") { return true; }
            if (MFN_M16_MATERIAL_ITEM_RECORD_STERILIZATION_Structure.Contains(str)) { return true; }
            if (MFN_M16_MATERIAL_ITEM_RECORD_PURCHASING_VENDOR_Structure.Contains(str)) { return true; }
            if (MFN_M16_MATERIAL_ITEM_RECORD_MATERIAL_LOCATION_Structure.Contains(str)) { return true; }
            return false;
        }

        /// <summary>
        /// Only MFE marks a new record. A caller grouping segments, as the loops above do with
        /// their own groups, starts another record instance whenever it meets a second MFE.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "MFE") { return true; }
            return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            // temp gathers one repeating member at a time and is replaced after each use. Without
            // the reset, the next list would repeat the text of the earlier ones.
            StringBuilder result = new StringBuilder();
            StringBuilder temp = new StringBuilder();
            // The carriage return, the HL7 segment separator, is written before each directly held
            // segment, so any non-empty result starts with '\r'.
            char rep = '\r';
            
            if (masterFileEntry != null)
            {
                result.Append(rep + masterFileEntry.ToString(fieldSeperator, encodingChars));
            }
            
            if (materialItem != null)
            {
                result.Append(rep + materialItem.ToString(fieldSeperator, encodingChars));
            }
            
            if (notesForItm != null)
            {
                // Null and empty arrays both produce no output.
                if (notesForItm.Count() != 0)
                {
                    foreach (var structure in notesForItm)
                    {
                        temp.Append(rep);
                        temp.Append(structure.ToString(fieldSeperator, encodingChars));
                    }

                    result.Append(temp);
                    temp = new StringBuilder();
                }
            }
            
            if (sterilization != null)
            {
                if (sterilization.Count() != 0)
                {
                    foreach (var structure in sterilization)
                    {
                        // Nested groups are appended as they render themselves; unlike the single
                        // segments and the NTE list, no '\r' is added here.
                        temp.Append(structure.ToString(fieldSeperator, encodingChars));
                    }

                    result.Append(temp);
                    temp = new StringBuilder();
                }
            }
            
            if (purchasingVendor1 != null)
            {
                if (purchasingVendor1.Count() != 0)
                {
                    foreach (var structure in purchasingVendor1)
                    {
                        temp.Append(structure.ToString(fieldSeperator, encodingChars));
                    }

                    result.Append(temp);
                    temp = new StringBuilder();
                }
            }
            
            if (materialLocation != null)
            {
                if (materialLocation.Count() != 0)
                {
                    foreach (var structure in materialLocation)
                    {
                        temp.Append(structure.ToString(fieldSeperator, encodingChars));
                    }

                    result.Append(temp);
                    temp = new StringBuilder();
                }
            }
            // Empty string when every member is null or empty.
            return result.ToString();
        }
    }
}
