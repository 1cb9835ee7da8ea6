/*
 * Parses an HL7 observation group, an optional OBX result line followed by NTE comment lines and
 * then VAR lines, into typed segments, and writes them back as carriage-return-separated text.
 * Parser reads the three parts in that order with one running index and stops at the first line
 * whose three-letter name does not fit the current part. Contains lists the three names the group
 * can hold, and StartOfStructure reports OBX as the line that begins a new group, so a parent can
 * split repeated observations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Model;
using HL7.Meta;
using HL7.Segments;

namespace HL7.Structures {
    public class PRR_PC5_PATIENT_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure : Structure {

        // Public Members
        private OBX_Segment _observationResult;
        /// <summary>
        /// Empty rather than null after a parse when no NTE lines follow the OBX.
        /// </summary>
        private NTE_Segment[] _notesCommentsObservationComments;
        private VAR_Segment[] _varianceObservationResult;

        public OBX_Segment observationResult {
            get { return _observationResult; }
            set { _observationResult = value; }
        }

        public NTE_Segment[] notesCommentsObservationComments {
            get { return _notesCommentsObservationComments; }
            set { _notesCommentsObservationComments = value; }
        }

        public VAR_Segment[] varianceObservationResult {
            get { return _varianceObservationResult; }
            set { _varianceObservationResult = value; }
        }
        // End Members

        #region "Constructors"
        public PRR_PC5_PATIENT_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure()
            : base() { }

        /// <summary>
        /// Uses the standard HL7 delimiters: '|' for fields and '^', '~', '\\', '&amp;' for
        /// components, repetitions, escapes and subcomponents.
        /// </summary>
        public PRR_PC5_PATIENT_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure(string[] segments)
           : this(segments, '|', new char[] { '^', '~', '\\', '&' })
        { }

        public PRR_PC5_PATIENT_PROBLEM_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }
        #endregion

        #region "Static Members"
        /// <summary>
        /// Example: [OBX, NTE, NTE, VAR] sets observationResult, two comments and one variance. An
        /// NTE that comes after a VAR is not read, because the NTE loop has already finished. The
        /// array needs at least one line, and each line read needs at least three characters.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
            int segmentNumber = 0;
            string segmentName = segments[segmentNumber].Substring(0, 3);

            List<NTE_Segment> notesCommentsObservationComments = new List<NTE_Segment>();
            List<VAR_Segment> varianceObservationResult = new List<VAR_Segment>();

            // Without a leading OBX the property stays unset, and NTE or VAR lines at the start
            // are still collected.
            if (segmentName == "OBX") {
                observationResult = new OBX_Segment(segments[segmentNumber++], fieldSeperator, encodingChars);
                // An empty name at the end of the array stops the loops below without indexing
                // past it.
                segmentName = (segmentNumber < segments.Length) ? segments[segmentNumber].Substring(0, 3) : "";
            }

            while (segmentName == "NTE") {
                notesCommentsObservationComments.Add(new NTE_Segment(segments[segmentNumber++], fieldSeperator, encodingChars)); 
                segmentName = (segmentNumber < segments.Length) ? segments[segmentNumber].Substring(0, 3) : "";
            }

            while (segmentName == "VAR") {
                varianceObservationResult.Add(new VAR_Segment(segments[segmentNumber++], fieldSeperator, encodingChars)); 
                segmentName = (segmentNumber < segments.Length) ? segments[segmentNumber].Substring(0, 3) : "";
            }

            this.notesCommentsObservationComments = notesCommentsObservationComments.ToArray();
            this.varianceObservationResult = varianceObservationResult.ToArray();
        }
        public static bool Contains(string str) {
            switch (str) {
                case ("OBX"): return true;
                case ("NTE"): return true;
                case ("VAR"): return true;
                default: return false;
            }
        }

        public static bool StartOfStructure(string str) {
            switch (str) {
                case ("OBX"): return true;
                default: return false;
            }
        }

        #endregion

        protected override string StructureToString(char fieldSeperator, char[] encodingChars) {
            StringBuilder result = new StringBuilder();
            StringBuilder o = new StringBuilder();
            char segmentDelimiter = '\r';
            if (observationResult != null) {
                result.Append(segmentDelimiter + observationResult.ToString(fieldSeperator, encodingChars));
            }

            if (this.notesCommentsObservationComments != null && this.notesCommentsObservationComments.Count() > 0) {
                foreach(NTE_Segment item in this.notesCommentsObservationComments) {
                     o.Append(segmentDelimiter);
                     o.Append(item.ToString(fieldSeperator, encodingChars));
                }
                result.Append(o);
                // Cleared so the VAR block below starts with an empty builder and does not repeat
                // the comments.
                o = new StringBuilder();
            }

            if (this.varianceObservationResult != null && this.varianceObservationResult.Count() > 0) {
                foreach(VAR_Segment item in this.varianceObservationResult) {
                     o.Append(segmentDelimiter);
                     o.Append(item.ToString(fieldSeperator, encodingChars));
                }
                result.Append(o);
                o = new StringBuilder();
            }

            return result.ToString();
        }

    }
}
