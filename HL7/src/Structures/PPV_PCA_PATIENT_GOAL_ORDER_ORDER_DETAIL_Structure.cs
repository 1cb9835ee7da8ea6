/*
 * Parses and rebuilds one order-detail group of an HL7 message: an optional OBR segment, any NTE
 * segments, any VAR segments, then one or more order-observation child groups. Parser walks the
 * segment array once with a single shared index. It turns each leading segment into a segment
 * object, or gathers a run of segments into a slice for a child structure. StructureToString
 * writes the parts back in that same order. The static Contains and StartOfStructure let an
 * enclosing structure, such as the patient-goal order group in this document, decide which
 * segments belong here.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;


namespace HL7.Structures
{
    /// <summary>
    /// This class represent a grouping of Segments
    /// </summary>
    public class PPV_PCA_PATIENT_GOAL_ORDER_ORDER_DETAIL_Structure : Structure
    {
    #region private members
		/// <summary>
		/// Null under the default constructor or when the first parsed segment is not OBR;
		/// StructureToString then skips it.
		/// </summary>
		private OBR_Segment _orderDetailSegment = null;
		/// <summary>
		/// Null until Parser or a setter fills it; Parser leaves this and the other arrays
		/// non-null, possibly empty.
		/// </summary>
		private NTE_Segment[] _notesCommentsOrderDetailComments = null;
		private VAR_Segment[] _varianceOrder = null;
		/// <summary>
		/// Each element holds one order-observation group cut out of the segment array by Parser.
		/// </summary>
		private PPV_PCA_PATIENT_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure[] _orderObservation = null;
    #endregion

    #region public members
		public OBR_Segment orderDetailSegment
		{
			get { return _orderDetailSegment; }
			set { _orderDetailSegment = value; }
		}

		public NTE_Segment[] notesCommentsOrderDetailComments
		{
			get { return _notesCommentsOrderDetailComments; }
			set { _notesCommentsOrderDetailComments = value; }
		}

		public VAR_Segment[] varianceOrder
		{
			get { return _varianceOrder; }
			set { _varianceOrder = value; }
		}

		public PPV_PCA_PATIENT_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure[] orderObservation
		{
			get { return _orderObservation; }
			set { _orderObservation = value; }
		}
    #endregion

        // Include Default Constructor for those wanting to construct the Structure manually, rather then being given a set of segments to parse.
		public PPV_PCA_PATIENT_GOAL_ORDER_ORDER_DETAIL_Structure() : base() {}

        // Constructor with Structure array parameter.
		public PPV_PCA_PATIENT_GOAL_ORDER_ORDER_DETAIL_Structure(string[] segments)
		{
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}

        // Constructor with Structure array parameter, field and component separators.
        public PPV_PCA_PATIENT_GOAL_ORDER_ORDER_DETAIL_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

      /// <summary>
      /// Accepts segments only in the order OBR, NTE, VAR, observation groups; a segment no stage
      /// accepts ends parsing and the rest of the array is left unread. The array must be non-empty
      /// and each inspected segment at least three characters long, or indexing or Substring
      /// throws.
      /// </summary>
      protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
int index = 0;
string name = segments[index].Substring(0,3);
			List<NTE_Segment> notesCommentsOrderDetailComments_1 = new List<NTE_Segment>();
			List<VAR_Segment> varianceOrder_1 = new List<VAR_Segment>();
			List<PPV_PCA_PATIENT_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure> orderObservation_1 = new List<PPV_PCA_PATIENT_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure>();

if(name == "OBR")
{
	orderDetailSegment = new OBR_Segment(segments[index++], fieldSeperator, encodingChars);
	// An empty name at the end of the array makes every later stage test fail, so nothing reads
	// past the last segment.
	name = (index < segments.Length) ? segments[index].Substring(0,3) : "";
} 
while(name == "NTE")
{
	notesCommentsOrderDetailComments_1.Add(new NTE_Segment(segments[index++], fieldSeperator, encodingChars));
	name = (index < segments.Length) ? segments[index].Substring(0,3) : "";
} 
while(name == "VAR")
{
	varianceOrder_1.Add(new VAR_Segment(segments[index++], fieldSeperator, encodingChars));
	name = (index < segments.Length) ? segments[index].Substring(0,3) : "";
} 
             // Segments are buffered, and a new observation group starts whenever StartOfStructure
             // reports a start name while the buffer is non-empty; for example, start names at
             // positions 4 and 7 of a 9-segment array give groups 4–6 and 7–8.
             if(PPV_PCA_PATIENT_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure.Contains(name))
             {
               List<string> strStructure = new List<string>();
               while (PPV_PCA_PATIENT_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure.Contains(name))
               {
                 if (PPV_PCA_PATIENT_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure.StartOfStructure(name) && strStructure.Count > 0)
                 {
                   orderObservation_1.Add(new PPV_PCA_PATIENT_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure(strStructure.ToArray(), fieldSeperator, encodingChars));
                   strStructure = new List<string>();
                 }

                 strStructure.Add(segments[index++]);
                 if(index < segments.Length)
                  name = segments[index].Substring(0,3);
                 else
                 {
                   name = "";
                   break;
                 }
               }

               // Flushes the final buffered group, which is never empty because the enclosing test
               // let at least one segment in.
               orderObservation_1.Add(new PPV_PCA_PATIENT_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure(strStructure.ToArray(), fieldSeperator, encodingChars));
             }
// Lists become arrays only after all stages, so a parse that stops early still yields empty arrays
// rather than null.
notesCommentsOrderDetailComments = notesCommentsOrderDetailComments_1.ToArray();
varianceOrder = varianceOrder_1.ToArray();
orderObservation = orderObservation_1.ToArray();

        }

        /// <summary>
        /// Returns whether the segment name is valid within this structure
        /// </summary>
        /// <param name="str">The name of the segment</param>
        /// <returns>true if the given segment is used within this structure</returns>
        public static bool Contains(string str)
        {
			if (str == "OBR")
			{
				return true;
			}
			else if (str == "NTE")
			{
				return true;
			}
			else if (str == "VAR")
			{
				return true;
			}
			else if (PPV_PCA_PATIENT_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure.Contains(str))
			{
				return true;
			}
			return false;
		}  

        /// <summary>
        /// Has a return of the Segment Name of the first segment or child structure of the structure.
        /// </summary>
        /// <param name="str">The name of the segment</param>
        /// <returns>true if given Identifier is the first segment of the structure</returns>
        public static bool StartOfStructure(string str)
        {
			if (str == "OBR")
			{
				return true;
			}
			return false;
		}  
     

		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
StringBuilder sb = new StringBuilder();
StringBuilder sbuf = new StringBuilder();
// Each own segment is preceded by a carriage return, so the result starts with one, and a
// structure with nothing set returns an empty string.
char sep = (char)HL7Constants.ASCII_CR;
 
            if(orderDetailSegment != null)
            {
	         sb.Append(sep + orderDetailSegment.ToString(fieldSeperator, encodingChars));
            }
	if (notesCommentsOrderDetailComments != null && notesCommentsOrderDetailComments.Count() != 0)
	{
            foreach(NTE_Segment notesCommentsOrderDetailComments_item in notesCommentsOrderDetailComments)
	  {
	   sbuf.Append(sep); 
	   sbuf.Append(notesCommentsOrderDetailComments_item.ToString(fieldSeperator, encodingChars));
	  }
	  sb.Append(sbuf);
	  sbuf = new StringBuilder();
	}
	if (varianceOrder != null && varianceOrder.Count() != 0)
	{
            foreach(VAR_Segment varianceOrder_item in varianceOrder)
	  {
	   sbuf.Append(sep); 
	   sbuf.Append(varianceOrder_item.ToString(fieldSeperator, encodingChars));
	  }
	  sb.Append(sbuf);
	  sbuf = new StringBuilder();
	}
	if (orderObservation != null && orderObservation.Count() != 0)
	{
            foreach(PPV_PCA_PATIENT_GOAL_ORDER_ORDER_DETAIL_ORDER_OBSERVATION_Structure orderObservation_item in orderObservation)
	  {
	   // No carriage return is written before a child group here, so the separator must come from
	   // the child's own output.
	   sbuf.Append(orderObservation_item.ToString(fieldSeperator, encodingChars));
	  }
	  sb.Append(sbuf);
	  sbuf = new StringBuilder();
	}
 return sb.ToString();
		}
    }
}
