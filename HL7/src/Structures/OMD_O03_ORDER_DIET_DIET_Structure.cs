using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using HL7;
using HL7.Segments;

namespace HL7.Structures
{
    /// <summary>
    /// Represents the HL7 structure OMD_O03_ORDER_DIET_DIET_Structure.
    /// </summary>
    /// <remarks>
    /// Last updated for HL7 version : 2.6
    /// </remarks>
    public class OMD_O03_ORDER_DIET_DIET_Structure : Structure
    {
        private ODS_Segment[] mDietaryOrdersSupplPrefer;
        private NTE_Segment[] mNotesAndCommentsForOds;
        private OMD_O03_ORDER_DIET_DIET_OBSERVATION_Structure[] mObservation;
        /// <summary>
        /// ODS
        /// </summary>
        public ODS_Segment[] dietaryOrdersSupplPrefer { get { return mDietaryOrdersSupplPrefer;  } set { this.mDietaryOrdersSupplPrefer = value; } }
        /// <summary>
        /// NTE
        /// </summary>
        public NTE_Segment[] notesAndCommentsForOds { get { return mNotesAndCommentsForOds;  } set { this.mNotesAndCommentsForOds = value; } }
        /// <summary>
        /// OMD_O03_ORDER_DIET_DIET_OBSERVATION
        /// </summary>
        public OMD_O03_ORDER_DIET_DIET_OBSERVATION_Structure[] observation { get { return mObservation;  } set { this.mObservation = value; } }
        public OMD_O03_ORDER_DIET_DIET_Structure() : base()
        {
        }
        /// <summary>
        /// Initializes a new instance of the OMD_O03_ORDER_DIET_DIET_Structure class, parsing the provided message.
        /// </summary>
        /// <param name="segments">The segments making up this structure.</param>
        public OMD_O03_ORDER_DIET_DIET_Structure(string[] segments) : base()
        {
            // Use the default delimiters
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }
        /// <summary>
        /// Initializes a new instance of the OMD_O03_ORDER_DIET_DIET_Structure class, parsing the provided message with the given delimiters.
        /// </summary>
        /// <param name="segments">The segments making up this structure.</param>
        /// <param name="fieldSeperator">The field(|) delimiter.</param>
        /// <param name="encodingChars">The default HL7 encoding characters.</param>
        public OMD_O03_ORDER_DIET_DIET_Structure(string[] segments, char fieldSeperator, char[] encodingChars) : base()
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
            // Parsing always reads segments[0], so an empty array throws; every segment must be at
            // least three characters long or Substring(0, 3) throws.
            int iSegment = 0;
            // 1) Detect which segment we are starting with.
            string strSegName = segments[iSegment].Substring(0, 3);
            // Lists collect repeating items in message order and become arrays at the end, so a
            // missing group yields an empty array, not null.
            List<ODS_Segment> colodsPrefer = new List<ODS_Segment>();
            List<NTE_Segment> colobsNotes = new List<NTE_Segment>();
            List<OMD_O03_ORDER_DIET_DIET_OBSERVATION_Structure> colobs = new List<OMD_O03_ORDER_DIET_DIET_OBSERVATION_Structure>();
            // Match zero or more <see cref="ODS_Segment"/>
            while (strSegName == "ODS")
            {
                // Parse an instance of the segment
                ODS_Segment temp = new ODS_Segment(segments[iSegment++], fieldSeperator, encodingChars);
                // Store the returned instance.
                colodsPrefer.Add(temp);
                // Determine if there is another instance of this segment
                strSegName = (iSegment < segments.Length) ? segments[iSegment].Substring(0, 3) : "";
            }
            // Match zero or more <see cref="NTE_Segment"/>
            while (strSegName == "NTE")
            {
                // Parse an instance of the segment
                NTE_Segment temp = new NTE_Segment(segments[iSegment++], fieldSeperator, encodingChars);
                // Store the returned instance.
                colobsNotes.Add(temp);
                // Determine if there is another instance of this segment
                strSegName = (iSegment < segments.Length) ? segments[iSegment].Substring(0, 3) : "";
            }
            // Contains on the child group decides whether the segment belongs to an observation;
            // ODS and NTE segments were already consumed above, so they are not handed to the
            // child here.
            if (OMD_O03_ORDER_DIET_DIET_OBSERVATION_Structure.Contains(strSegName))
            {
                List<string> tempSegments = new List<string>();
                // Segments are gathered until one appears that the child group does not claim;
                // that segment is left for the caller's parser.
                while(OMD_O03_ORDER_DIET_DIET_OBSERVATION_Structure.Contains(strSegName))
                {
                    // This is a new iteration of a structure so get the previous and clear the tempsegs list
                    if(OMD_O03_ORDER_DIET_DIET_OBSERVATION_Structure.StartOfStructure(strSegName) && tempSegments.Count > 0)
                    {
                        // A start segment arriving while segments are buffered closes the previous
                        // observation. For example, with a buffer of a start segment followed by
                        // two others, a new start segment builds one observation from those three
                        // and begins a fresh buffer.
                        OMD_O03_ORDER_DIET_DIET_OBSERVATION_Structure temp = new OMD_O03_ORDER_DIET_DIET_OBSERVATION_Structure(tempSegments.ToArray(), fieldSeperator, encodingChars);
                        colobs.Add(temp);
                        tempSegments = new List<string>();
                    }
                    // Store the segment
                    tempSegments.Add(segments[iSegment++]);
                    // Peek at the next segment
                    if (iSegment < segments.Length)
                    {
                        strSegName = segments[iSegment].Substring(0, 3);
                    }
                    else
                    {
                        // No more segments left
                        strSegName = "";
                        // Leaving the loop here still falls through to the final build below, so
                        // the last buffered observation is kept.
                        break;
                    }
                }
                // Store the last structure
                OMD_O03_ORDER_DIET_DIET_OBSERVATION_Structure tempend = new OMD_O03_ORDER_DIET_DIET_OBSERVATION_Structure(tempSegments.ToArray(), fieldSeperator, encodingChars);
                // The final observation is built from whatever remains buffered; the buffer is
                // never empty here because the enclosing if only runs when at least one segment
                // matched.
                colobs.Add(tempend);
            }
            // Store in an array the previously parsed segments
        dietaryOrdersSupplPrefer = colodsPrefer.ToArray();
            // These assignments go through the public setters and replace any arrays assigned
            // earlier.
            notesAndCommentsForOds = colobsNotes.ToArray();
            observation = colobs.ToArray();
        }
        /// <summary>
        /// Determine if the provided segment is contained within this structure
        /// </summary>
        /// <param name="str">Segment, e.g. PID</param>
        /// <returns>True if segment is part of group, else false</returns>
        public static bool Contains(string str)
        {
            // A segment name belongs to this group if it is ODS, NTE or any name the nested
            // observation group claims.
            switch (str)
            {
                case "ODS":
                    return true;
                case "NTE":
                    return true;
            }
            if(OMD_O03_ORDER_DIET_DIET_OBSERVATION_Structure.Contains(str))
            {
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
            // Only ODS starts a new diet group, so a parent splitting repeats begins a new
            // instance at each ODS.
            switch (str)
            {
                case "ODS":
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
            // Every segment is written with a leading carriage return rather than a trailing one,
            // so the output starts with a separator and concatenated groups stay separated.
            char newLine = '\r';
            // Add ODS
            if (dietaryOrdersSupplPrefer != null && dietaryOrdersSupplPrefer.Count() != 0)
            {
                foreach (ODS_Segment seg in dietaryOrdersSupplPrefer)
                {
                    current.Append(newLine);
                    current.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                buffer.Append(current);
                current = new StringBuilder();
            }
            // Add NTE
            if (notesAndCommentsForOds != null && notesAndCommentsForOds.Count() != 0)
            {
                foreach (NTE_Segment seg in notesAndCommentsForOds)
                {
                    current.Append(newLine);
                    current.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                buffer.Append(current);
                current = new StringBuilder();
            }
            // Add OMD_O03_ORDER_DIET_DIET_OBSERVATION
            if (observation != null && observation.Count() != 0)
            {
                // Nested groups write their own leading separators, so none is added before each
                // observation.
                foreach (OMD_O03_ORDER_DIET_DIET_OBSERVATION_Structure seg in observation)
                {
                    current.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                buffer.Append(current);
                current = new StringBuilder();
            }
            return buffer.ToString();
        }
    }
}
