/*
 * Models one repeating order-detail group of a message: an optional OBR segment, then any number
 * of NTE segments, then any number of VAR segments, then repeating order-observation child
 * structures. Parser walks the segment strings once with a single index in that fixed order,
 * taking the first three characters of each string as its tag. It stops at the first segment that
 * does not fit the next expected position. StructureToString writes the parts back in the same
 * order, with a carriage return before each segment. The static Contains and StartOfStructure give
 * the tags that belong to this group and the one tag that opens a new instance of it.
 */
using HL7;
using HL7.Segments;
using HL7.Fields;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Structures
{
    public class PGL_PC6_GOAL_ORDER_ORDER_DETAIL_Structure : Structure
    {

        /// <summary>
        /// Null when the parsed segments did not start with OBR, or when the object was built with
        /// the parameterless constructor; StructureToString then leaves it out.
        /// </summary>
        public OBR_Segment orderDetailSegment
        {
            get;

            set;
        }
        /// <summary>
        /// Parser always sets this to an array, which is empty when no NTE segment follows; only
        /// the parameterless constructor leaves it null.
        /// </summary>
        public NTE_Segment[] notesOrderDetailComments
        {
            get;

            set;
        }
        public VAR_Segment[] varianceOrder
        {
            get;

            set;
        }
        public PGL_PC6_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure[] orderObservation
        {
            get;

            set;
        }
        public PGL_PC6_GOAL_ORDER_ORDER_DETAIL_Structure()
            : base()
        { }
        /// <summary>
        /// Uses the standard HL7 delimiters: '|' between fields, and '^', '~', '\', '&amp;' as the
        /// component, repetition, escape and subcomponent characters.
        /// </summary>
        public PGL_PC6_GOAL_ORDER_ORDER_DETAIL_Structure(string[] segments)
            : base()
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }
        public PGL_PC6_GOAL_ORDER_ORDER_DETAIL_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
            : base()
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }
        protected override void Parser(String[] segments, char fieldSeperator, char[] encodingChars)
        {
            // The array must be non-empty, and each entry read here must be at least three
            // characters long, because Substring(0, 3) is taken from it. index is the one cursor
            // shared by every step below, so each step starts where the previous one stopped. A
            // segment that is out of this order ends parsing, and neither it nor any later segment
            // is read.
            int index = 0;
            String tmpStr = segments[index].Substring(0, 3);
            List<NTE_Segment> notesOrderDetailCommentsList = new List<NTE_Segment>();
            List<VAR_Segment> varianceOrderList = new List<VAR_Segment>();
            List<PGL_PC6_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure> orderObservationList = new List<PGL_PC6_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure>();

            if (tmpStr == "OBR") /* first child structure - Segment */
            {
                orderDetailSegment = new OBR_Segment(segments[index++], fieldSeperator, encodingChars);
                // An empty tag marks the end of the array and fails every later test.
                tmpStr = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
            }
            while (tmpStr == "NTE") /* Multi Children - Segment */
            {
                notesOrderDetailCommentsList.Add(new NTE_Segment(segments[index++], fieldSeperator, encodingChars));
                tmpStr = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
            }
            while (tmpStr == "VAR") /* Multi Children - Segment */
            {
                varianceOrderList.Add(new VAR_Segment(segments[index++], fieldSeperator, encodingChars));
                tmpStr = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
            }
            // Collects the raw strings of consecutive segments that the child structure claims. It
            // splits them into separate child instances whenever the child's start tag appears
            // after at least one collected string. For example, with start tag S and another
            // member tag T, the tags S, T, S give two children, built from [S, T] and from [S].
            if (PGL_PC6_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure.Contains(tmpStr))
            {
                List<string> PGL_PC6_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_List = new List<string>();
                while (PGL_PC6_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure.Contains(tmpStr))
                {
                    if (PGL_PC6_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure.StartOfStructure(tmpStr) && PGL_PC6_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_List.Count > 0)
                    {
                        orderObservationList.Add(new PGL_PC6_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure(PGL_PC6_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_List.ToArray(), fieldSeperator, encodingChars));
                        PGL_PC6_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_List = new List<string>();
                    }
                    PGL_PC6_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_List.Add(segments[index++]);
                    /* End Of Array */
                    if (index < segments.Length)
                        tmpStr = segments[index].Substring(0, 3);
                    else
                    {
                        tmpStr = "";
                        break;
                    }
                }
                // Builds the last group; it always holds at least one string, because the
                // enclosing if required a matching first tag.
                orderObservationList.Add(new PGL_PC6_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure(PGL_PC6_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_List.ToArray(), fieldSeperator, encodingChars));
            }
            notesOrderDetailComments = notesOrderDetailCommentsList.ToArray();
            varianceOrder = varianceOrderList.ToArray();
            orderObservation = orderObservationList.ToArray();
        }
        /// <summary>
        /// Also returns true for any tag of the order-observation child, so a scan that uses this
        /// method keeps that child's segments inside this group.
        /// </summary>
        public static Boolean Contains(String str)
        {
            if (str == "OBR")
                return true;

            else if (str == "NTE")
                return true;

            else if (str == "VAR")
                return true;

            else if (PGL_PC6_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure.Contains(str))
                return true;

            else return false;
        }
        /// <summary>
        /// Only OBR opens a new instance, so a run of matching segments splits into separate groups
        /// at each OBR, in the way this Parser splits its children.
        /// </summary>
        public static Boolean StartOfStructure(String str)
        {
            if (str == "OBR")
                return true;
            else return false;
        }
        protected override String StructureToString(char fieldSeperator, char[] encodingChars)
        {

            StringBuilder res = new StringBuilder();
            StringBuilder repeatField = new StringBuilder();
            // Each segment is preceded, not followed, by this carriage return, so a non-empty
            // result begins with '\r'. For example, an OBR and two NTE segments give
            // '\rOBR…\rNTE…\rNTE…'.
            char lineFeed = '\r';


            /* first child structure - Segment */
            if (orderDetailSegment != null)
            {
                res.Append(lineFeed + orderDetailSegment.ToString(fieldSeperator, encodingChars));
            }


            /* Multi Children - Segment */
            if (notesOrderDetailComments != null && notesOrderDetailComments.Count() != 0)
            {
                foreach (NTE_Segment sub in notesOrderDetailComments)
                {
                    repeatField.Append(lineFeed);
                    repeatField.Append(sub.ToString(fieldSeperator, encodingChars));
                }
                res.Append(repeatField);
                // Reset so that the next block does not append these segments again.
                repeatField = new StringBuilder();
            }


            /* Multi Children - Segment */
            if (varianceOrder != null && varianceOrder.Count() != 0)
            {
                foreach (VAR_Segment sub in varianceOrder)
                {
                    repeatField.Append(lineFeed);
                    repeatField.Append(sub.ToString(fieldSeperator, encodingChars));
                }
                res.Append(repeatField);
                repeatField = new StringBuilder();
            }

            /* first child structure - Structure */
            if (orderObservation != null && orderObservation.Count() != 0)
            {
                // No separator is added here; each child structure's own ToString output is
                // appended as it is.
                foreach (PGL_PC6_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure sub in orderObservation)
                    repeatField.Append(sub.ToString(fieldSeperator, encodingChars));
                res.Append(repeatField);
                repeatField = new StringBuilder();
            }

            return res.ToString();
        }
    }

}
