/*
 * Models an observation group inside PGL_PC6 goal orders: an optional OBX segment, then any number
 * of NTE segments, then any number of VAR segments. The constructors hand the raw segment strings
 * to the inherited StructureParser. The Parser override consumes them in that order with a single
 * cursor, and StructureToString writes them back in the same order, with a carriage return before
 * each segment. Contains lists the three names this group can hold, and StartOfStructure names OBX
 * as the segment that opens a new instance.
 */
using HL7.Fields;
using HL7.Segments;
using HL7.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Structures
{

    /// <summary>
    /// PGL_PC6_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION Structure sequentially lists all required (R) and optional (*) components. 
    /// In addition, those conditional (C) on the value of another element are similarly listed. 
    /// 
    /// Structures - PGL_PC6 All Segments - PPP_PCB
    /// </summary>
    public class PGL_PC6_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure : Structure
    {



        #region Constructors

        public PGL_PC6_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure()
        {
        }

        /// <summary>
        /// Supplies the default separators: '|' for fields and '^', '~', '\\', '&amp;' as the
        /// encoding characters, in that order.
        /// </summary>
        public PGL_PC6_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure(string[] segments)
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public PGL_PC6_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }


        #endregion


        #region Properties

        private OBX_Segment _observationResult;
        private NTE_Segment[] _notesCommentsObservationComments;
        private VAR_Segment[] _varianceObservationResult;


        /// <returns>This field maps to the first occurance of OBX segment</returns>
        public OBX_Segment observationResult
        {
            get { return _observationResult; }
            set { _observationResult = value; }
        }

        /// <returns>This field maps to the 0 or more occruances of NTE segment</returns>
        public NTE_Segment[] notesCommentsObservationComments
        {
            get { return _notesCommentsObservationComments; }
            set { _notesCommentsObservationComments = value; }
        }

        /// <returns>This field maps to the 0 or more occruances of VAR segment</returns>
        public VAR_Segment[] varianceObservationResult
        {
            get { return _varianceObservationResult; }
            set { _varianceObservationResult = value; }
        }

        #endregion


        /// <summary>
        /// Requires a non-empty array whose first entry has at least three characters, or the
        /// indexing or Substring call throws. Each repeating run is read only once, so the NTEs
        /// must all come before the VARs. For example, with [OBX, NTE, VAR, NTE], one NTE and one
        /// VAR are kept. The trailing NTE arrives after the NTE loop has ended and does not match
        /// VAR, so it and anything after it are ignored.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int count = 0;
            string segmentName = segments[count].Substring(0, 3);
            List<NTE_Segment> notesCommentsObservationCommentsTemp = new List<NTE_Segment>();
            List<VAR_Segment> varianceObservationResultTemp = new List<VAR_Segment>();


            if (segmentName == "OBX")
            {
                observationResult = new OBX_Segment(segments[count++], fieldSeperator, encodingChars);
                // Advances the lookahead name. It falls back to an empty string at the end of the
                // array so that neither loop below tries to read past the end.
                segmentName = (count < segments.Length) ? segments[count].Substring(0, 3) : "";
            }

            while (segmentName == "NTE")
            {
                notesCommentsObservationCommentsTemp.Add(new NTE_Segment(segments[count++], fieldSeperator, encodingChars));
                segmentName = (count < segments.Length) ? segments[count].Substring(0, 3) : "";
            }

            while (segmentName == "VAR")
            {
                varianceObservationResultTemp.Add(new VAR_Segment(segments[count++], fieldSeperator, encodingChars));
                segmentName = (count < segments.Length) ? segments[count].Substring(0, 3) : "";
            }

            // Both lists are converted even when empty, so neither array property is null after a
            // successful parse.
            notesCommentsObservationComments = notesCommentsObservationCommentsTemp.ToArray();
            varianceObservationResult = varianceObservationResultTemp.ToArray();
        }

        /// <summary>
        /// Returns true for OBX, NTE and VAR, the names a grouping parser may route into this
        /// structure.
        /// </summary>
        public static bool Contains(string str)
        {
            if (str == "OBX") return true;
            else
                if (str == "NTE") return true;
                else
                    if (str == "VAR") return true;
                    else
                        return false;
        }

        /// <summary>
        /// Only OBX begins a new instance. NTE and VAR only ever continue the current one.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "OBX") return true;
            else
                return false;
        }

        /// <summary>
        /// Emits OBX, then all NTEs, then all VARs, each segment preceded by '\r', and skips any
        /// slot that is null or empty. The temp builder is appended and then replaced after each
        /// run, so the notes are not written a second time with the variances. For example, with
        /// one OBX, no NTEs and two VARs, the result is "\rOBX...\rVAR...\rVAR...".
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder retValue = new StringBuilder();
            StringBuilder temp = new StringBuilder();
            const char Cr = '\r';


            if (observationResult != null)
            {
                retValue.Append(Cr + observationResult.ToString(fieldSeperator, encodingChars));
            }

            // The null test matters for instances created with the parameterless constructor,
            // where Parser never assigned these arrays.
            if (notesCommentsObservationComments != null && notesCommentsObservationComments.Count() != 0)
            {
                foreach (NTE_Segment segment in notesCommentsObservationComments)
                {
                    temp.Append(Cr);
                    temp.Append(segment.ToString(fieldSeperator, encodingChars));
                }

                retValue.Append(temp);
                temp = new StringBuilder();
            }

            if (varianceObservationResult != null && varianceObservationResult.Count() != 0)
            {
                foreach (VAR_Segment segment in varianceObservationResult)
                {
                    temp.Append(Cr);
                    temp.Append(segment.ToString(fieldSeperator, encodingChars));
                }

                retValue.Append(temp);
                temp = new StringBuilder();
            }


            return retValue.ToString();
        }
    }
}
