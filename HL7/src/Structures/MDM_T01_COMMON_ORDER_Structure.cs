namespace HL7.Structures
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using HL7.Segments;

    /// <summary>
    /// COMMON ORDER.
    /// </summary>
    public class MDM_T01_COMMON_ORDER_Structure : Structure
    {
        private ORC_Segment _commonOrderSegment;
        private OBR_Segment _observationRequestSegment;
        private NTE_Segment[] _notesAndCommentsAboutTheObr;
        private MDM_T01_COMMON_ORDER_TIMING_Structure[] _timing;

        /// <summary>
        /// Gets or sets <see cref="HL7.Segments.ORC_Segment"/>.
        /// </summary>
        public ORC_Segment commonOrderSegment { get { return this._commonOrderSegment; } set { this._commonOrderSegment = value; } }

        /// <summary>
        /// Gets or sets <see cref="HL7.Segments.OBR_Segment"/>.
        /// </summary>
        public OBR_Segment observationRequestSegment { get { return this._observationRequestSegment; } set { this._observationRequestSegment = value; } }

        /// <summary>
        /// Gets or sets <see cref="HL7.Segments.NTE_Segment"/>.
        /// </summary>
        public NTE_Segment[] notesAndCommentsAboutTheObr { get { return this._notesAndCommentsAboutTheObr; } set { this._notesAndCommentsAboutTheObr = value; } }

        /// <summary>
        /// Gets or sets <see cref="MDM_T01_COMMON_ORDER_TIMING_Structure"/>.
        /// </summary>
        public MDM_T01_COMMON_ORDER_TIMING_Structure[] timing { get { return this._timing; } set { this._timing = value; } }

        /// <summary>
        /// Initializes a new instance of the <see cref="HL7.Structures.MDM_T01_COMMON_ORDER_Structure"/> class.
        /// </summary>
        public MDM_T01_COMMON_ORDER_Structure()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see ref="HL7.Structures.MDM_T01_COMMON_ORDER_Structure"/> class.
        /// </summary>
        /// <param name="segments">Array of <see cref="string"/> containing all the Structure segments.</param>
        public MDM_T01_COMMON_ORDER_Structure(string[] segments)
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Initializes a new instance of the <see ref="HL7.Structures.MDM_T01_COMMON_ORDER_Structure"/> class.
        /// </summary>
        /// <param name="segments">Array of <see cref="string"/> containing all the Structure segments.</param>
        /// <param name="fieldSeperator">Character used as a Field Seperator.</param>
        /// <param name="encodingChars">Character array containing the encoding Characters.</param>
        public MDM_T01_COMMON_ORDER_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Parser for a MDM_T01_COMMON_ORDER_Structure Structure.
        /// </summary>
        /// <param name="segments">Array of <see cref="string"/> containing all the Structure segments.</param>
        /// <param name="fieldSeperator">Character used as a Field Seperator.</param>
        /// <param name="encodingChars">Character array containing the encoding Characters.</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // The expected order is ORC, then any number of timing groups, then OBR, then any
            // number of NTE. The timing groups come before OBR because that is the order the text
            // is written back in.
            int i = 0;

            string segName = segments[i].Substring(0, 3);

            List<NTE_Segment> notesAndCommentsAboutTheObrTemp = new List<NTE_Segment>();
            List<MDM_T01_COMMON_ORDER_TIMING_Structure> timingTemp = new List<MDM_T01_COMMON_ORDER_TIMING_Structure>();

            if (segName == "ORC")
            {
                this.commonOrderSegment = new ORC_Segment(segments[i++], fieldSeperator, encodingChars);

                segName = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            // This collects the run of lines that belong to timing groups. Each time a
            // start-of-group name appears, the lines gathered so far are closed off as one timing
            // structure.
            if (MDM_T01_COMMON_ORDER_TIMING_Structure.Contains(segName))
            {
                List<string> structureTemp = new List<string>();

                while (MDM_T01_COMMON_ORDER_TIMING_Structure.Contains(segName))
                {
                    if (MDM_T01_COMMON_ORDER_TIMING_Structure.StartOfStructure(segName))
                    {
                        // The check skips the very first start name, because nothing has been
                        // gathered yet, and so avoids creating an empty group.
                        if (structureTemp.Count > 0)
                        {
                            timingTemp.Add(new MDM_T01_COMMON_ORDER_TIMING_Structure(structureTemp.ToArray(), fieldSeperator, encodingChars));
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

                // This adds the last group, which no following start name closed. The block runs
                // only when at least one line matched, so the list is never empty here.
                timingTemp.Add(new MDM_T01_COMMON_ORDER_TIMING_Structure(structureTemp.ToArray(), fieldSeperator, encodingChars));
            }
            if (segName == "OBR")
            {
                this.observationRequestSegment = new OBR_Segment(segments[i++], fieldSeperator, encodingChars);

                segName = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            // Any number of NTE lines may follow OBR, including none.
            while (segName == "NTE")
            {
                notesAndCommentsAboutTheObrTemp.Add(new NTE_Segment(segments[i++], fieldSeperator, encodingChars));

                segName = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            // The arrays are always assigned, even when empty, so they are never null after
            // parsing.
            this.notesAndCommentsAboutTheObr = notesAndCommentsAboutTheObrTemp.ToArray();
            this.timing = timingTemp.ToArray();
        }

        /// <summary>
        /// Containment includes every name the timing group accepts, so a caller counts timing
        /// lines as part of this order.
        /// </summary>
        public static bool Contains(string str)
        {
            if (str == "ORC") return true;
            if (str == "OBR") return true;
            if (str == "NTE") return true;
            if (MDM_T01_COMMON_ORDER_TIMING_Structure.Contains(str)) return true;

            return false;
        }

        /// <summary>
        /// Only ORC opens a new order, so a second ORC starts the next repetition.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "ORC") return true;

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

            if (this.commonOrderSegment != null)
            {
                builder.Append(sep + this.commonOrderSegment.ToString(fieldSeperator, encodingChars));
            }

            if (this.timing != null && this.timing.Count() > 0)
            {
                foreach (var item in this.timing)
                {
                    // No separator is added before each timing item, because each one already
                    // starts its own segments with a carriage return. Only the bare segments below
                    // need an explicit separator.
                    sb.Append(item.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(sb);
                sb = new StringBuilder();
            }

            if (this.observationRequestSegment != null)
            {
                builder.Append(sep + this.observationRequestSegment.ToString(fieldSeperator, encodingChars));
            }

            if (this.notesAndCommentsAboutTheObr != null && this.notesAndCommentsAboutTheObr.Count() > 0)
            {
                foreach (var item in this.notesAndCommentsAboutTheObr)
                {
                    sb.Append(sep);
                    sb.Append(item.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(sb);
                sb = new StringBuilder();
            }

            return builder.ToString();
        }
    }
}
