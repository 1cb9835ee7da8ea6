using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Structures
{
    using HL7.Segments;

    /// <remarks>
    /// HL7 PTR_PCF_PATIENT_PATHWAY_PROBLEM_PROBLEM_OBSERVATION_Structure.
    /// Structure Name without "_" : PTR_PCF_PATIENT_PATHWAY_PROBLEM_PROBLEM_OBSERVATION
    /// Structure Description : PTR Observation
    /// StructureFieldSeperator : _
    /// </remarks>
    public class PTR_PCF_PATIENT_PATHWAY_PROBLEM_PROBLEM_OBSERVATION_Structure : Structure
    {
        /// <remarks>
        /// Backing field for observationResult
        /// </remarks>
        private OBX_Segment _observationResult;

        /// <summary>
        /// Acessor/Mutator for observationResult
        /// </summary>
        public OBX_Segment observationResult
        {
            get { return _observationResult; }
            set { _observationResult = value; }
        }

        /// <remarks>
        /// Backing field for notesCommentsObservationResultComments
        /// </remarks>
        private NTE_Segment[] _notesCommentsObservationResultComments;

        /// <summary>
        /// Acessor/Mutator for notesCommentsObservationResultComments
        /// </summary>
        public NTE_Segment[] notesCommentsObservationResultComments
        {
            get { return _notesCommentsObservationResultComments; }
            set { _notesCommentsObservationResultComments = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PTR_PCF_PATIENT_PATHWAY_PROBLEM_PROBLEM_OBSERVATION_Structure"/> class.
        /// </summary>
        public PTR_PCF_PATIENT_PATHWAY_PROBLEM_PROBLEM_OBSERVATION_Structure()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PTR_PCF_PATIENT_PATHWAY_PROBLEM_PROBLEM_OBSERVATION_Structure"/> class
        /// using the default separators.
        /// </summary>
        public PTR_PCF_PATIENT_PATHWAY_PROBLEM_PROBLEM_OBSERVATION_Structure(string[] segments)
        {
            this.StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PTR_PCF_PATIENT_PATHWAY_PROBLEM_PROBLEM_OBSERVATION_Structure"/> class.
        /// </summary>
        public PTR_PCF_PATIENT_PATHWAY_PROBLEM_PROBLEM_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Parses the given segments into this structure.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Read order is OBX then NTE; nothing else is consumed.
            int segmentsPosition    = 0;
            // The code is the first three characters, so an empty array or a segment shorter than
            // three characters throws.
            string test = segments[segmentsPosition].Substring(0, 3);
            System.Collections.Generic.List<NTE_Segment> NTE = new System.Collections.Generic.List<NTE_Segment>();

            // decode OBX(Required )
            if (test == "OBX")
            {
                this.observationResult = new OBX_Segment(segments[segmentsPosition++], fieldSeperator, encodingChars);
                // An empty code once the array ends stops the NTE loop without reading past the
                // last segment.
                test = segments.Length > segmentsPosition ? segments[segmentsPosition].Substring(0, 3) : "";
            }

            // decode NTE(Optional Type Repeating)
            while (test == "NTE")
            {
                // Consecutive NTE segments are collected until another code appears.
                NTE.Add(new NTE_Segment(segments[segmentsPosition++], fieldSeperator, encodingChars));
                test = segments.Length > segmentsPosition ? segments[segmentsPosition].Substring(0, 3) : "";
            }
            // An empty array, never null, when no notes follow.
            this.notesCommentsObservationResultComments = NTE.ToArray();
        }

        /// <summary>
        /// Determines whether the segment name belongs to this structure.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public static bool Contains(string str)
        {
            // Both OBX and NTE are members, so a caller keeps trailing notes inside this
            // observation group.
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
        /// Determines whether the segment name starts this structure.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public static bool StartOfStructure(string str)
        {
            // Only OBX opens the group, so each OBX begins a new observation with its own notes.
            switch (str)
            {
                case "OBX":
                    return true;
                default:
                    return false;
            }
        }


        /// <summary>
        /// Writes this structure as segment text.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            System.Text.StringBuilder returnValue       = new System.Text.StringBuilder();
            System.Text.StringBuilder returnValueNested = new System.Text.StringBuilder();

            // Carriage return (13) is written before every segment, so the result begins with a
            // separator.
            char segmentDelim = (char)HL7Constants.ASCII_CR;

            if (this.observationResult != null)
            {
                returnValue.Append(segmentDelim + this.observationResult.ToString(fieldSeperator, encodingChars));
            }

            // Null and empty note arrays both write nothing.
            if (this.notesCommentsObservationResultComments != null && this.notesCommentsObservationResultComments.Count() != 0)
            {
                foreach (var obj in this.notesCommentsObservationResultComments)
                {
                    returnValueNested.Append(segmentDelim);
                    returnValueNested.Append(obj.ToString(fieldSeperator, encodingChars));
                }
                returnValue.Append(returnValueNested);
                returnValueNested = new System.Text.StringBuilder();
            }
            return returnValue.ToString();
        }
    }
}
