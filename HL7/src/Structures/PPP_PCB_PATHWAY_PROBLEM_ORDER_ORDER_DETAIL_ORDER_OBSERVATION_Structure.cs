/*
 * Holds one observation group of an HL7 message: an optional OBX segment, then a run of NTE
 * segments, then a run of VAR segments. The constructors send the lines and delimiters to the base
 * StructureParser. The Parser override consumes the lines strictly in that order, one member after
 * another. StructureToString writes the segments back in that same order, each after a carriage
 * return. Contains accepts the three names, and StartOfStructure accepts only OBX, as the name
 * that opens a group.
 */
using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Serialization;
using HL7;
using HL7.Segments;

namespace HL7.Structures
{
    /// <summary>
    /// Message Type PCB
    /// </summary>
    public class PPP_PCB_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure : Structure
    {
        /// <summary>
        /// Null when the first parsed line is not OBX.
        /// </summary>
        private OBX_Segment _observationResult;
        /// <summary>
        /// Holds only the NTE lines that come right after OBX and before any VAR; it is an empty
        /// array when there are none.
        /// </summary>
        private NTE_Segment[] _notesCommentsObservationComments;
        /// <summary>
        /// Holds the VAR lines that follow the notes, in input order; it is empty when none appear.
        /// </summary>
        private VAR_Segment[] _varianceObservationResult;

        ///OBX
        public OBX_Segment observationResult
        {
            get
            {
                return _observationResult;
            }
            set
            {
                _observationResult = value;
            }
        }

        /// <summary>
        /// Repeating [0 - infinity] NTE
        /// </summary>
        public NTE_Segment[] notesCommentsObservationComments
        {
            get
            {
                return _notesCommentsObservationComments;
            }
            set
            {
                _notesCommentsObservationComments = value;
            }
        }

        /// <summary>
        /// Repeating [0 - infinity] VAR
        /// </summary>
        public VAR_Segment[] varianceObservationResult
        {
            get
            {
                return _varianceObservationResult;
            }
            set
            {
                _varianceObservationResult = value;
            }
        }

        ///<summary>
        /// Default constructor
        ///</summary>
        public PPP_PCB_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure()
            : base()
        {
            ///OBX
            _observationResult = null;

            // Null repeating members are skipped by StructureToString, so a default instance
            // serialises to an empty string.
            _notesCommentsObservationComments = null;

            _varianceObservationResult = null;
        }

        ///<summary>
        /// Constructor parses a string[] into the structure
        ///</summary>
        public PPP_PCB_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure(string[] segments)
        {
            // Supplies the standard HL7 delimiters, '|' for fields and '^', '~', '\\', '&' for
            // encoding.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        ///<summary>
        /// Constructor parses a string[] into the structure using the field/component seperator
        ///</summary>
        public PPP_PCB_PATHWAY_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <param name="segments">String message lines</param>
        /// <param name="fieldSeperator">Seperator Character</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int currentSegment = 0;
            // The segment name is the first three characters, so an empty array or a first line
            // shorter than three characters throws.
            string segName = segments[currentSegment].Substring(0, 3);
            ///OBX
            List<NTE_Segment> tempNotesCommentsObservationComments = new List<NTE_Segment>();
            List<VAR_Segment> tempVarianceObservationResult = new List<VAR_Segment>();

            ///OBX
            if (segName == "OBX")
            {
                this.observationResult = new OBX_Segment(segments[currentSegment], fieldSeperator, encodingChars); ++currentSegment;
                // After the last line the name is empty, which ends both loops below.
                segName = currentSegment < segments.Length ? segments[currentSegment].Substring(0, 3) : "";
            }

            // The NTE run must come before the VAR run.
            while (segName == "NTE")
            {
                tempNotesCommentsObservationComments.Add(new NTE_Segment(segments[currentSegment], fieldSeperator, encodingChars)); ++currentSegment;
                segName = currentSegment < segments.Length ? segments[currentSegment].Substring(0, 3) : "";
            }

            // Once this loop starts, a later NTE ends it. For example, OBX, NTE, NTE, VAR gives
            // two notes and one variance, while OBX, VAR, NTE gives no notes, one variance, and
            // leaves the NTE unread.
            while (segName == "VAR")
            {
                tempVarianceObservationResult.Add(new VAR_Segment(segments[currentSegment], fieldSeperator, encodingChars)); ++currentSegment;
                segName = currentSegment < segments.Length ? segments[currentSegment].Substring(0, 3) : "";
            }

            // Both lists are stored even when empty, so a parsed instance never holds null arrays.
            this.notesCommentsObservationComments = tempNotesCommentsObservationComments.ToArray();
            this.varianceObservationResult = tempVarianceObservationResult.ToArray();

        }

        public static bool Contains(string str)
        {
            if (str == "OBX")
                return true;
            if (str == "NTE")
                return true;
            if (str == "VAR")
                return true;

            return false;
        }

        public static bool StartOfStructure(string str)
        {
            if (str == "OBX")
                return true;

            return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder tempSB = new StringBuilder();
            // A carriage return goes before each segment; for example, OBX with one NTE and one
            // VAR gives three segments, each preceded by a carriage return.
            char c = '\r';

            if (observationResult != null) sb.Append(c + this.observationResult.ToString(fieldSeperator, encodingChars));

            if (this.notesCommentsObservationComments != null && this.notesCommentsObservationComments.Count() != 0)
            {
                foreach (var temp in notesCommentsObservationComments)
                {
                    tempSB.Append(c); tempSB.Append(temp.ToString(fieldSeperator, encodingChars));
                }
                // The buffer is reset so the VAR block below does not repeat the NTE text.
                sb.Append(tempSB); tempSB = new StringBuilder();
            }

            if (this.varianceObservationResult != null && this.varianceObservationResult.Count() != 0)
            {
                foreach (var temp in varianceObservationResult)
                {
                    tempSB.Append(c); tempSB.Append(temp.ToString(fieldSeperator, encodingChars));
                }
                // This reset leaves the buffer empty for any block added after this one.
                sb.Append(tempSB); tempSB = new StringBuilder();
            }

            return sb.ToString();
        }

    }
}
