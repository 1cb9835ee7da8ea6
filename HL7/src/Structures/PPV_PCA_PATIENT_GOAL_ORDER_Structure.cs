using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;


namespace HL7.Structures
{
    /// <summary>
    /// This class represent a grouping of Segments
    /// </summary>
    public class PPV_PCA_PATIENT_GOAL_ORDER_Structure : Structure
    {
    #region private members
		private ORC_Segment _commonOrder = null;
		private PPV_PCA_PATIENT_GOAL_ORDER_ORDER_DETAIL_Structure _orderDetail = null;
    #endregion

    #region public members
		public ORC_Segment commonOrder
		{
			get { return _commonOrder; }
			set { _commonOrder = value; }
		}

		public PPV_PCA_PATIENT_GOAL_ORDER_ORDER_DETAIL_Structure orderDetail
		{
			get { return _orderDetail; }
			set { _orderDetail = value; }
		}
    #endregion

        // Include Default Constructor for those wanting to construct the Structure manually, rather then being given a set of segments to parse.
		public PPV_PCA_PATIENT_GOAL_ORDER_Structure() : base() {}

        // Constructor with Structure array parameter.
		public PPV_PCA_PATIENT_GOAL_ORDER_Structure(string[] segments)
		{
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}

        // Constructor with Structure array parameter, field and component separators.
        public PPV_PCA_PATIENT_GOAL_ORDER_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

      /// <summary>
      /// ORC comes first and the order detail lines after it; any other segment ends reading.
      /// </summary>
      protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
int index = 0;
// Assumes a non-empty array whose first line has at least three characters.
string name = segments[index].Substring(0,3);

if(name == "ORC")
{
	commonOrder = new ORC_Segment(segments[index++], fieldSeperator, encodingChars);
	name = (index < segments.Length) ? segments[index].Substring(0,3) : "";
} 
             // All consecutive lines the detail group accepts go into a single group, with no
             // split on OBR.
             if(PPV_PCA_PATIENT_GOAL_ORDER_ORDER_DETAIL_Structure.Contains(name))
             {
               List<string> strStructure = new List<string>();
               while (PPV_PCA_PATIENT_GOAL_ORDER_ORDER_DETAIL_Structure.Contains(name))
               {

                 strStructure.Add(segments[index++]);
                 if(index < segments.Length)
                  name = segments[index].Substring(0,3);
                 else
                 {
                   name = "";
                   break;
                 }
               }

               // orderDetail stays null when no detail lines follow the ORC.
               orderDetail = new PPV_PCA_PATIENT_GOAL_ORDER_ORDER_DETAIL_Structure(strStructure.ToArray(), fieldSeperator, encodingChars);
             }
        }

        /// <summary>
        /// Returns whether the segment name is valid within this structure
        /// </summary>
        /// <param name="str">The name of the segment</param>
        /// <returns>true if the given segment is used within this structure</returns>
        public static bool Contains(string str)
        {
			// Also true for the detail group's segment types, so a parent hands them to this
			// group.
			if (str == "ORC")
			{
				return true;
			}
			else if (PPV_PCA_PATIENT_GOAL_ORDER_ORDER_DETAIL_Structure.Contains(str))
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
			// Only ORC marks a new order; a parent uses this to split repeated orders.
			if (str == "ORC")
			{
				return true;
			}
			return false;
		}  
     

		/// <summary>
		/// Only ORC gets a carriage return here; the detail group writes its own.
		/// </summary>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
StringBuilder sb = new StringBuilder();
StringBuilder sbuf = new StringBuilder();
char sep = (char)HL7Constants.ASCII_CR;
 
            if(commonOrder != null)
            {
	         sb.Append(sep + commonOrder.ToString(fieldSeperator, encodingChars));
            }

            if(orderDetail != null)
            {
	         sb.Append(orderDetail.ToString(fieldSeperator, encodingChars));
            }
 return sb.ToString();
		}
    }
}
