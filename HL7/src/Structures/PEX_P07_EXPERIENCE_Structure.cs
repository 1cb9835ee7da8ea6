/*
 * Parses and rebuilds one experience group of a PEX P07 message, made of an optional PES segment
 * followed by any number of repeated observation groups. Parser walks a flat array of segment
 * strings in order and identifies each one by its first three characters. It splits the run of
 * observation segments into separate child structures wherever a group start segment appears
 * again. The static Contains and StartOfStructure answer, for a three-letter name, whether it
 * belongs to this group and whether it opens one, which is the same test Parser applies to its own
 * child group. StructureToString writes the pieces back in the same order, with each segment line
 * preceded by a carriage return.
 */
using HL7.Segments;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Structures
{
    public class PEX_P07_EXPERIENCE_Structure : Structure
    {
        /// <summary>
        /// Null until Parser finds PES as the very first segment, or until the property is set
        /// directly.
        /// </summary>
        private PES_Segment productExperienceSenderField;
        /// <summary>
        /// Parser always replaces this with an array, empty when no observation segments follow;
        /// only the parameterless constructor leaves it null.
        /// </summary>
        private PEX_P07_EXPERIENCE_PEX_OBSERVATION_Structure[] pexObservationField;

        public PES_Segment productExperienceSender
        {
            get { return  productExperienceSenderField; }
            set { productExperienceSenderField = value; }
        }

        public PEX_P07_EXPERIENCE_PEX_OBSERVATION_Structure[] pexObservation
        {
            get { return  pexObservationField; }
            set { pexObservationField = value; }
        }

        public PEX_P07_EXPERIENCE_Structure() { }

        /// <summary>
        /// Uses the standard HL7 delimiters: '|' between fields, then '^' component, '~'
        /// repetition, '\' escape and '&amp;' subcomponent, in that order.
        /// </summary>
        public PEX_P07_EXPERIENCE_Structure(string[] segments) { StructureParser(segments, '|', new char[]{'^', '~', '\\', '&'}); }

        public PEX_P07_EXPERIENCE_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { StructureParser(segments, fieldSeperator, encodingChars); }

        /// <summary>
        /// Expects at least one segment, and every inspected segment must be three characters or
        /// longer because the name is read with Substring(0, 3). Parsing stops at the first segment
        /// that fits neither PES nor the observation group; anything after it is not read and
        /// raises no error.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int index = 0;
            string segmentName = segments[index].Substring(0, 3);

            List<PEX_P07_EXPERIENCE_PEX_OBSERVATION_Structure> observationList = new List<PEX_P07_EXPERIENCE_PEX_OBSERVATION_Structure>();

            if (segmentName == "PES")
            {
                productExperienceSender = new PES_Segment(segments[index++], fieldSeperator, encodingChars);

                // A blank name marks the end of input, so the tests below fail instead of indexing
                // past the array.
                segmentName = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }
            if (PEX_P07_EXPERIENCE_PEX_OBSERVATION_Structure.Contains(segmentName))
            {
                List<String> groupSegments = new List<String>();
                // Groups are cut at start segments: with a start segment S and a member M, the run
                // S M M S M yields two children, [S, M, M] and [S, M]. A leading member that is
                // not a start segment still opens the first group.
                while (PEX_P07_EXPERIENCE_PEX_OBSERVATION_Structure.Contains(segmentName))
                {
                    // The Count check keeps the first start segment from flushing an empty group.
                    if(PEX_P07_EXPERIENCE_PEX_OBSERVATION_Structure.StartOfStructure(segmentName) && groupSegments.Count > 0 )
                    {
                        observationList.Add(new PEX_P07_EXPERIENCE_PEX_OBSERVATION_Structure(groupSegments.ToArray(), fieldSeperator, encodingChars));
                        groupSegments = new List<String>();
                    }
                    groupSegments.Add(segments[index++]);
                    if(index < segments.Length)
                    {
                        segmentName = segments[index].Substring(0, 3);
                    }
                    else
                    {
                        segmentName = "";
                        // Leaving the loop here stops it at end of input without relying on what
                        // Contains returns for an empty name.
                        break;
                    }
                    
                }
                // The last group has no following start segment to flush it, so it is added after
                // the loop.
                observationList.Add(new PEX_P07_EXPERIENCE_PEX_OBSERVATION_Structure(groupSegments.ToArray(), fieldSeperator, encodingChars));
            }
            pexObservation = observationList.ToArray();
        }

        public static bool Contains(string str)
        {
            switch (str)
            {
                case "PES":
                    return true;
                default:
                    if(PEX_P07_EXPERIENCE_PEX_OBSERVATION_Structure.Contains(str))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
            }
        }

        public static bool StartOfStructure(string str)
        {
            switch (str)
            {
                case "PES":
                    return true;
                default:
                    return false;
            }
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder result = new StringBuilder();
            StringBuilder buffer = new StringBuilder();
            // Each segment is prefixed, not followed, by a carriage return, so the text starts
            // with CR and has no trailing one; child observation output is appended as it is, with
            // no separator added here.
            var separator = ((char)HL7Constants.ASCII_CR);

            if (productExperienceSender != null)
            {
                result.Append(separator + productExperienceSender.ToString(fieldSeperator, encodingChars));
            }

            // Null and empty arrays both contribute nothing to the output.
            if (pexObservation != null && pexObservation.Count() != 0)
            {
                foreach (PEX_P07_EXPERIENCE_PEX_OBSERVATION_Structure item in pexObservation)
                {
                    buffer.Append(item.ToString(fieldSeperator, encodingChars));
                }
                result.Append(buffer);
                buffer = new StringBuilder();
            }
            return result.ToString();
        }
    }
}
