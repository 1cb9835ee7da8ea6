/*
 * Turns a run of raw segment strings into one appointment-history block and back into text. Parser
 * takes at most one leading SCH segment. It then splits the consecutive segments that the nested
 * resources structure accepts into per-instance arrays, opening a new instance at each segment
 * that structure reports as its start. StructureToString writes the SCH behind a carriage return,
 * followed by each resources instance's own text.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using HL7.Segments;

namespace HL7.Structures
{
    /// <summary>
    /// Generated from [[Structure]] "CCU_I20_APPOINTMENT_HISTORY (0432)".<br/>
    /// </summary>

    public class CCU_I20_APPOINTMENT_HISTORY_Structure : Structure
    {



        private SCH_Segment scheduleActivityInformationField;
        /// <summary>
        /// Null until Parser runs, then an array that is empty when no resources segment followed.
        /// </summary>
        private CCU_I20_APPOINTMENT_HISTORY_RESOURCES_Structure[] resourcesField;







        /// <summary>
        /// SCH_Segment.<br/>
        /// </summary>
        public SCH_Segment scheduleActivityInformation
        {
            get { return this.scheduleActivityInformationField; }
            set { this.scheduleActivityInformationField = value; }
        }
        /// <summary>
        /// CCU_I20_APPOINTMENT_HISTORY_RESOURCES_Structure (Repeating).<br/>
        /// </summary>
        public CCU_I20_APPOINTMENT_HISTORY_RESOURCES_Structure[] resources
        {
            get { return this.resourcesField; }
            set { this.resourcesField = value; }
        }
        public CCU_I20_APPOINTMENT_HISTORY_Structure() { }
        public CCU_I20_APPOINTMENT_HISTORY_Structure(string[] segments)
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }
        public CCU_I20_APPOINTMENT_HISTORY_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int segIndex = 0;
            // Throws if the array is empty or the first string is shorter than three characters.
            string segmentName = segments[segIndex].Substring(0, 3);
            List<CCU_I20_APPOINTMENT_HISTORY_RESOURCES_Structure> resources = new List<CCU_I20_APPOINTMENT_HISTORY_RESOURCES_Structure>();
            //untangel all not-repeating, not-grouped and not-complex segments.
            if (segmentName == "SCH")
            {
                scheduleActivityInformation = new SCH_Segment(segments[segIndex++], fieldSeperator, encodingChars);
                // Past the last string the name becomes empty, and the resources check then
                // decides whether any group is read.
                segmentName = (segIndex < segments.Length) ? segments[segIndex].Substring(0, 3) : "";
            }
            //untangel all repeating segment, grouped segments and complex structures.
            if (CCU_I20_APPOINTMENT_HISTORY_RESOURCES_Structure.Contains(segmentName))
            {
                List<string> tmp = new List<string>();
                while (CCU_I20_APPOINTMENT_HISTORY_RESOURCES_Structure.Contains(segmentName))
                {
                    // A start segment closes the instance collected so far. With S as start and X
                    // merely contained, the run S, X, S yields [S, X] and [S].
                    if (CCU_I20_APPOINTMENT_HISTORY_RESOURCES_Structure.StartOfStructure(segmentName) && tmp.Count > 0)
                    {
                        resources.Add(new CCU_I20_APPOINTMENT_HISTORY_RESOURCES_Structure(tmp.ToArray(), fieldSeperator, encodingChars));
                        tmp = new List<string>();
                    }
                    tmp.Add(segments[segIndex++]);
                    if (segIndex < segments.Length)
                    {
                        segmentName = segments[segIndex].Substring(0, 3);
                    }
                    else
                    {
                        segmentName = "";
                        // The break stops the loop at the end of the array before Contains sees
                        // the cleared name.
                        break;
                    }
                }
                // Flushes the last instance. It is never empty, because the enclosing if made the
                // loop run at least once.
                resources.Add(new CCU_I20_APPOINTMENT_HISTORY_RESOURCES_Structure(tmp.ToArray(), fieldSeperator, encodingChars));
            }
            this.resources = resources.ToArray();
        }



        /// <summary>
        /// Indicates whether the current structure contains the segment as it's start segment.<br/>
        /// </summary>
        public static new bool Contains(string str)
        {
            // Combines SCH with every name the resources group accepts, so an enclosing parser
            // keeps handing those segments to this block.
            return
                (str == "SCH") ||
                (CCU_I20_APPOINTMENT_HISTORY_RESOURCES_Structure.Contains(str)) ||

                 false;
        }
        /// <summary>
        /// Indicates whether the current segment is the Structures start segment.<br/>
        /// <br/>
        /// Please use Contains(string str) to determin self containment.<br/>
        /// </summary>
        public static new bool StartOfStructure(string str)
        {
            // Only SCH opens a new block; resources segments after it stay inside.
            return
                (str == "SCH") ||

                false;
        }
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder result = new StringBuilder();
            StringBuilder sb = new StringBuilder();
            var NL = '\r';
            if (scheduleActivityInformation != null)
            {
                result.Append(NL + scheduleActivityInformation.ToString(fieldSeperator, encodingChars));
            }
            if ((resources != null) && (resources.Count() != 0))
            {
                foreach (var resourcesInstance in resources)
                {
                    // No carriage return is added here; each instance's text is appended exactly
                    // as its ToString returns it.
                    sb.Append(resourcesInstance.ToString(fieldSeperator, encodingChars));
                }
                result.Append(sb);
                sb = new StringBuilder();
            }
            return result.ToString();
        }
    }
}
