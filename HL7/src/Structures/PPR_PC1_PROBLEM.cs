/*
 * Defines two small groups used inside a PPR PC1 problem. The first is a problem role, made of an
 * optional ROL segment followed by VAR segments; the second is a problem observation, made of an
 * optional OBX segment followed by NTE notes. Both classes share one shape: Parser reads the
 * leading segment if it is at position 0, then the run of repeating segments, and stops at the
 * first other name. Contains lists the names the group accepts, StartOfStructure names its opening
 * segment, and StructureToString writes the segments back, each after a carriage return.
 */
using HL7.Segments;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Structures
{
    /// <summary>
    /// Holds one repetition of a problem role; roleProblem is null when the input does not start
    /// with ROL.
    /// </summary>
    public class PPR_PC1_PROBLEM_PROBLEM_ROLE_Structure : Structure
    {
        private ROL_Segment roleProblemField;
        private VAR_Segment[] varianceRoleField;

        public ROL_Segment roleProblem
        {
            get { return  roleProblemField; }
            set { roleProblemField = value; }
        }

        public VAR_Segment[] varianceRole
        {
            get { return  varianceRoleField; }
            set { varianceRoleField = value; }
        }

        public PPR_PC1_PROBLEM_PROBLEM_ROLE_Structure() { }

        public PPR_PC1_PROBLEM_PROBLEM_ROLE_Structure(string[] segments) { StructureParser(segments, '|', new char[]{'^', '~', '\\', '&'}); }

        public PPR_PC1_PROBLEM_PROBLEM_ROLE_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { StructureParser(segments, fieldSeperator, encodingChars); }

        /// <summary>
        /// Needs at least one segment and reads ROL only from position 0, then the VAR segments.
        /// Any segment after the VAR run, including a second ROL, is left unread, so each
        /// repetition needs its own array cut at ROL.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int index = 0;
            string segmentName = segments[index].Substring(0, 3);

            List<VAR_Segment> varianceList = new List<VAR_Segment>();

            if (segmentName == "ROL")
            {
                roleProblem = new ROL_Segment(segments[index++], fieldSeperator, encodingChars);

                // A blank name at end of input ends the VAR loop without indexing past the array.
                segmentName = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }
            while (segmentName == "VAR")
            {
                varianceList.Add(new VAR_Segment(segments[index++], fieldSeperator, encodingChars));

                segmentName = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }
            // Always an array after parsing, empty when no VAR follows.
            varianceRole = varianceList.ToArray();
        }

        /// <summary>
        /// Only ROL and VAR belong to this group; an empty or unknown name returns false, which is
        /// what ends a grouping loop over these names.
        /// </summary>
        public static bool Contains(string str)
        {
            switch (str)
            {
                case "ROL":
                    return true;
                case "VAR":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// ROL alone starts a repetition, so the run ROL VAR ROL splits into [ROL, VAR] and [ROL]
        /// when cut with this test.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            switch (str)
            {
                case "ROL":
                    return true;
                default:
                    return false;
            }
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder result = new StringBuilder();
            StringBuilder buffer = new StringBuilder();
            // Example: ROL plus two VARs gives CR ROL CR VAR CR VAR, while an empty group gives an
            // empty string.
            var separator = ((char)HL7Constants.ASCII_CR);

            if (roleProblem != null)
            {
                result.Append(separator + roleProblem.ToString(fieldSeperator, encodingChars));
            }

            if (varianceRole != null && varianceRole.Count() != 0)
            {
                foreach (VAR_Segment variance in varianceRole)
                {
                    buffer.Append(separator);
                    buffer.Append(variance.ToString(fieldSeperator, encodingChars));
                }
                result.Append(buffer);
                buffer = new StringBuilder();
            }
            return result.ToString();
        }
    }

    /// <summary>
    /// Holds one observation result with its notes, using the same parse and output pattern as the
    /// role group, with OBX in place of ROL and NTE in place of VAR.
    /// </summary>
    public class PPR_PC1_PROBLEM_PROBLEM_OBSERVATION_Structure : Structure
    {
        private OBX_Segment observationResultField;
        private NTE_Segment[] notesField;

        public OBX_Segment observationResult
        {
            get { return  observationResultField; }
            set { observationResultField = value; }
        }

        public NTE_Segment[] notesCommentsObservationResultComments
        {
            get { return  notesField; }
            set { notesField = value; }
        }

        public PPR_PC1_PROBLEM_PROBLEM_OBSERVATION_Structure() { }

        public PPR_PC1_PROBLEM_PROBLEM_OBSERVATION_Structure(string[] segments) { StructureParser(segments, '|', new char[]{'^', '~', '\\', '&'}); }

        public PPR_PC1_PROBLEM_PROBLEM_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { StructureParser(segments, fieldSeperator, encodingChars); }

        /// <summary>
        /// Reads OBX only at position 0, then consecutive NTE segments; a second OBX ends parsing,
        /// so each OBX needs its own array.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int index = 0;
            string segmentName = segments[index].Substring(0, 3);

            List<NTE_Segment> noteList = new List<NTE_Segment>();

            if (segmentName == "OBX")
            {
                observationResult = new OBX_Segment(segments[index++], fieldSeperator, encodingChars);

                segmentName = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }
            while (segmentName == "NTE")
            {
                noteList.Add(new NTE_Segment(segments[index++], fieldSeperator, encodingChars));

                segmentName = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }
            // An empty array, not null, when the OBX has no notes.
            notesCommentsObservationResultComments = noteList.ToArray();
        }

        public static bool Contains(string str)
        {
            switch (str)
            {
                case "OBX":
                    return true;
                case "NTE":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Only OBX opens an observation, so NTE segments stay attached to the OBX before them.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            switch (str)
            {
                case "OBX":
                    return true;
                default:
                    return false;
            }
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder result = new StringBuilder();
            StringBuilder buffer = new StringBuilder();
            var separator = ((char)HL7Constants.ASCII_CR);

            if (observationResult != null)
            {
                result.Append(separator + observationResult.ToString(fieldSeperator, encodingChars));
            }

            // Notes are skipped when the array is null or empty, so a default-constructed instance
            // writes only the parts that were set.
            if (notesCommentsObservationResultComments != null && notesCommentsObservationResultComments.Count() != 0)
            {
                foreach (NTE_Segment note in notesCommentsObservationResultComments)
                {
                    buffer.Append(separator);
                    buffer.Append(note.ToString(fieldSeperator, encodingChars));
                }
                result.Append(buffer);
                buffer = new StringBuilder();
            }
            return result.ToString();
        }
    }
}
