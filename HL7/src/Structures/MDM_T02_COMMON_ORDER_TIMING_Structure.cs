using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using HL7;
using HL7.Segments;

namespace HL7.Structures
{
    /// <summary>
    /// Represents the HL7 structure MDM_T02_COMMON_ORDER_TIMING_Structure.
    /// </summary>
    /// <remarks>
    /// Last updated for HL7 version : 2.6
    /// </remarks>
    public class MDM_T02_COMMON_ORDER_TIMING_Structure : Structure
    {
        private TQ1_Segment mTimingQuantity;
        private TQ2_Segment[] mTimingQuantityOrderSequence;
        /// <summary>
        /// TQ1
        /// </summary>
        public TQ1_Segment timingQuantity { get { return mTimingQuantity;  } set { this.mTimingQuantity = value; } }
        /// <summary>
        /// TQ2
        /// </summary>
        public TQ2_Segment[] timingQuantityOrderSequence { get { return mTimingQuantityOrderSequence;  } set { this.mTimingQuantityOrderSequence = value; } }
        public MDM_T02_COMMON_ORDER_TIMING_Structure() : base()
        {
        }
        /// <summary>
        /// Initializes a new instance of the MDM_T02_COMMON_ORDER_TIMING_Structure class, parsing the provided message.
        /// </summary>
        /// <param name="segments">The segments making up this structure.</param>
        public MDM_T02_COMMON_ORDER_TIMING_Structure(string[] segments) : base()
        {
            // Use the default delimiters
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }
        /// <summary>
        /// Initializes a new instance of the MDM_T02_COMMON_ORDER_TIMING_Structure class, parsing the provided message with the given delimiters.
        /// </summary>
        /// <param name="segments">The segments making up this structure.</param>
        /// <param name="fieldSeperator">The field(|) delimiter.</param>
        /// <param name="encodingChars">The default HL7 encoding characters.</param>
        public MDM_T02_COMMON_ORDER_TIMING_Structure(string[] segments, char fieldSeperator, char[] encodingChars) : base()
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }
        /// <summary>
        /// Populate the structure with the given segments
        /// </summary>
        /// <param name="segments">The segments to parse</param>
        /// <param name="fieldSeperator">The field(|) delimiter.</param>
        /// <param name="encodingChars">The default HL7 encoding characters.</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Parsing always reads segments[0], so an empty array throws; each segment needs at
            // least three characters for Substring(0, 3).
            int iSegment = 0;
            // 1) Detect which segment we are starting with.
            string strSegName = segments[iSegment].Substring(0, 3);
            // TQ2 repeats are collected in order; with no TQ2 the property becomes an empty array
            // rather than null.
            List<TQ2_Segment> coltqSeq = new List<TQ2_Segment>();
            // Match zero or one instance of <see cref="TQ1_Segment"/>
            if (strSegName == "TQ1")
            {
                // Parse an instance of the segment
              timingQuantity = new TQ1_Segment(segments[iSegment++], fieldSeperator, encodingChars);
                // Determine if there is another instance of this segment
                strSegName = (iSegment < segments.Length) ? segments[iSegment].Substring(0, 3) : "";
            }
            // Match zero or more <see cref="TQ2_Segment"/>
            while (strSegName == "TQ2")
            {
                // Parse an instance of the segment
                TQ2_Segment temp = new TQ2_Segment(segments[iSegment++], fieldSeperator, encodingChars);
                // Store the returned instance.
                coltqSeq.Add(temp);
                // Determine if there is another instance of this segment
                strSegName = (iSegment < segments.Length) ? segments[iSegment].Substring(0, 3) : "";
            }
            // Store in an array the previously parsed segments
        timingQuantityOrderSequence = coltqSeq.ToArray();
        }
        /// <summary>
        /// Determine if the provided segment is contained within this structure
        /// </summary>
        /// <param name="str">Segment, e.g. PID</param>
        /// <returns>True if segment is part of group, else false</returns>
        public static bool Contains(string str)
        {
            // Only TQ1 and TQ2 belong to this group; anything else ends it for the parent.
            switch (str)
            {
                case "TQ1":
                    return true;
                case "TQ2":
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Determine if the provided segment is the start of the structure
        /// </summary>
        /// <param name="str">Segment, e.g. PID</param>
        /// <returns>True if segment is should mark a new instance of a structure group</returns>
        public static bool StartOfStructure(string str)
        {
            switch (str)
            {
                // TQ1 marks a new instance, so a parent splits repeated timing groups at each TQ1.
                case "TQ1":
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Return the current structure as a string
        /// </summary>
        /// <param name="fieldSeperator">The field(|) delimiter.</param>
        /// <param name="encodingChars">The default HL7 encoding characters.</param>
        /// <returns></returns>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder buffer = new StringBuilder();
            StringBuilder current = new StringBuilder();
            // Each segment is prefixed with a carriage return, so the output starts with a
            // separator.
            char newLine = '\r';
            // Add TQ1
            if (timingQuantity != null)
            {
                buffer.Append(newLine + timingQuantity.ToString(fieldSeperator, encodingChars));
            }
            // Add TQ2
            if (timingQuantityOrderSequence != null && timingQuantityOrderSequence.Count() != 0)
            {
                foreach (TQ2_Segment seg in timingQuantityOrderSequence)
                {
                    current.Append(newLine);
                    current.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                buffer.Append(current);
                current = new StringBuilder();
            }
            return buffer.ToString();
        }
    }
}
