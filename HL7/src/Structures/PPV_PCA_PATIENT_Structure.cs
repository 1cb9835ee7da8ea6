using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;


namespace HL7.Structures
{
    /// <summary>
    /// This class represent a grouping of Segments
    /// </summary>
    public class PPV_PCA_PATIENT_Structure : Structure
    {
    #region private members
		private PID_Segment _patientIdentification = null;
		private PPV_PCA_PATIENT_PATIENT_VISIT_Structure _patientVisit = null;
		private PPV_PCA_PATIENT_GOAL_Structure[] _goal1111 = null;
    #endregion

    #region public members
		public PID_Segment patientIdentification
		{
			get { return _patientIdentification; }
			set { _patientIdentification = value; }
		}

		public PPV_PCA_PATIENT_PATIENT_VISIT_Structure patientVisit
		{
			get { return _patientVisit; }
			set { _patientVisit = value; }
		}

		public PPV_PCA_PATIENT_GOAL_Structure[] goal1111
		{
			get { return _goal1111; }
			set { _goal1111 = value; }
		}
    #endregion

        // Include Default Constructor for those wanting to construct the Structure manually, rather then being given a set of segments to parse.
		public PPV_PCA_PATIENT_Structure() : base() {}

        // Constructor with Structure array parameter.
		public PPV_PCA_PATIENT_Structure(string[] segments)
		{
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}

        // Constructor with Structure array parameter, field and component separators.
        public PPV_PCA_PATIENT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

      /// <summary>
      /// Reads PID, then a visit group, then goal groups; a segment that fits none of these ends
      /// reading.
      /// </summary>
      protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
int index = 0;
// Assumes a non-empty array whose first line has at least three characters.
string name = segments[index].Substring(0,3);
			List<PPV_PCA_PATIENT_GOAL_Structure> goal1111_1 = new List<PPV_PCA_PATIENT_GOAL_Structure>();

if(name == "PID")
{
	patientIdentification = new PID_Segment(segments[index++], fieldSeperator, encodingChars);
	name = (index < segments.Length) ? segments[index].Substring(0,3) : "";
} 
             // Only one visit group is kept: every consecutive line the visit group accepts goes
             // into it, with no split at a start segment.
             if(PPV_PCA_PATIENT_PATIENT_VISIT_Structure.Contains(name))
             {
               List<string> strStructure = new List<string>();
               // If the visit group and the goal group accepted the same segment type, the visit
               // loop would take it first and the goal groups would get none.
               while (PPV_PCA_PATIENT_PATIENT_VISIT_Structure.Contains(name))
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

               patientVisit = new PPV_PCA_PATIENT_PATIENT_VISIT_Structure(strStructure.ToArray(), fieldSeperator, encodingChars);
             }

             if(PPV_PCA_PATIENT_GOAL_Structure.Contains(name))
             {
               List<string> strStructure = new List<string>();
               while (PPV_PCA_PATIENT_GOAL_Structure.Contains(name))
               {
                 // A new goal group begins at each goal start segment once the current one holds
                 // at least one line.
                 if (PPV_PCA_PATIENT_GOAL_Structure.StartOfStructure(name) && strStructure.Count > 0)
                 {
                   goal1111_1.Add(new PPV_PCA_PATIENT_GOAL_Structure(strStructure.ToArray(), fieldSeperator, encodingChars));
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

               // Adds the last goal group, which the loop leaves open.
               goal1111_1.Add(new PPV_PCA_PATIENT_GOAL_Structure(strStructure.ToArray(), fieldSeperator, encodingChars));
             }
// Left empty, not null, when no goal group was read; patientVisit stays null if no visit lines
// came.
goal1111 = goal1111_1.ToArray();

        }

        /// <summary>
        /// Returns whether the segment name is valid within this structure
        /// </summary>
        /// <param name="str">The name of the segment</param>
        /// <returns>true if the given segment is used within this structure</returns>
        public static bool Contains(string str)
        {
			if (str == "PID")
			{
				return true;
			}
			else if (PPV_PCA_PATIENT_PATIENT_VISIT_Structure.Contains(str))
			{
				return true;
			}
			else if (PPV_PCA_PATIENT_GOAL_Structure.Contains(str))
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
			if (str == "PID")
			{
				return true;
			}
			return false;
		}  
     

		/// <summary>
		/// The PID line gets its own carriage return; the child groups supply theirs.
		/// </summary>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
StringBuilder sb = new StringBuilder();
StringBuilder sbuf = new StringBuilder();
char sep = (char)HL7Constants.ASCII_CR;
 
            if(patientIdentification != null)
            {
	         sb.Append(sep + patientIdentification.ToString(fieldSeperator, encodingChars));
            }

            if(patientVisit != null)
            {
	         sb.Append(patientVisit.ToString(fieldSeperator, encodingChars));
            }
	if (goal1111 != null && goal1111.Count() != 0)
	{
            foreach(PPV_PCA_PATIENT_GOAL_Structure goal1111_item in goal1111)
	  {
	   sbuf.Append(goal1111_item.ToString(fieldSeperator, encodingChars));
	  }
	  sb.Append(sbuf);
	  sbuf = new StringBuilder();
	}
 return sb.ToString();
		}
    }
}
