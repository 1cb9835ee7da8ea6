/*
 * Groups one optional OBX segment with the NTE segments that follow it, reading them from an array
 * of raw segment strings and writing them back out. Parser consumes segments from index 0 while
 * their three-letter names fit that order, and stops at the first name that does not. The static
 * Contains and StartOfStructure report which segment names belong to this group and which one
 * opens it. StructureToString emits the stored segments in the same OBX-then-NTE order, each
 * preceded by the end-of-segment character.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Structures
{
    public class PPV_PCA_PATIENT_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure : Structure
    {
        private Segments.OBX_Segment _observationResult;
        private Segments.NTE_Segment[] _notesCommentsObservationResultComments;

		public Segments.OBX_Segment observationResult { get { return _observationResult; } set { _observationResult = value; } }
        public Segments.NTE_Segment[] notesCommentsObservationResultComments { get { return _notesCommentsObservationResultComments; } set { _notesCommentsObservationResultComments = value; } }

		public PPV_PCA_PATIENT_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure()
        { }

        public PPV_PCA_PATIENT_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure(string[] segments) 
        {
            // Defaults to '|' as the field separator and the standard HL7 encoding characters.
            char[] encodingChars = new char[4] { '^', '~', '\\', '&' };
            StructureParser(segments, '|', encodingChars);
        }

        public PPV_PCA_PATIENT_GOAL_PROBLEM_PROBLEM_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // The name is the first three characters of the segment. An empty array or a first
            // segment shorter than three characters throws here.
            string segmentName = segments[i].Substring(0, 3);

            List<Segments.NTE_Segment> notesCommentsObservationResultCommentsList = new List<Segments.NTE_Segment>();

            // If the first segment is not OBX, observationResult stays null and the NTE loop
            // begins at index 0.
            if (segmentName == "OBX")
            {
                this.observationResult = new Segments.OBX_Segment(segments[i++], fieldSeperator, encodingChars);
                segmentName = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }

            // Collects consecutive NTE segments. Example: OBX, NTE, NTE, PID reads three segments
            // and leaves PID unread.
            while (segmentName == "NTE")
            {
                notesCommentsObservationResultCommentsList.Add(new Segments.NTE_Segment(segments[i++], fieldSeperator, encodingChars));
                segmentName = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }

            // Always assigned after parsing, as an empty array when no NTE segment was found.
            notesCommentsObservationResultComments = notesCommentsObservationResultCommentsList.ToArray(); 
        }


        public static bool Contains(string str)
        {
            if (str == "OBX")
                return true;
            else if (str == "NTE")
                return true;
            else
                return false;

        }

        public static bool StartOfStructure(string str)
        {
            if (str == "OBX")
                return true;
            else
                return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder finalStr = new StringBuilder();
            StringBuilder str = new StringBuilder();
            char endOfSeg = (char)HL7Constants.ASCII_CR;
            // Each segment is preceded by the separator rather than followed by it, so the result
            // starts with ASCII_CR and ends without one. An absent OBX and a null or empty NTE
            // array write nothing.
            if (this.observationResult != null)
            {
                finalStr.Append(endOfSeg + this.observationResult.ToString(fieldSeperator, encodingChars));
            }
            if (this.notesCommentsObservationResultComments != null && this.notesCommentsObservationResultComments.Count() != 0)
            {
                foreach (var n in this.notesCommentsObservationResultComments)
                {
                    str.Append(endOfSeg);
                    str.Append(n.ToString(fieldSeperator, encodingChars));
                }
                finalStr.Append(str);
                str = new StringBuilder();
            }

            return finalStr.ToString();
        }


    }
}
