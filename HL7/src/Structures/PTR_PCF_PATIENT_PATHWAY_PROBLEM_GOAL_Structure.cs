/*
 * Parses and rebuilds one goal group of an HL7 message: an optional GOL segment, any NTE segments,
 * any VAR segments, then goal-role child groups and after them goal-observation child groups.
 * Parser moves through the segment array once with a single index. It wraps leading segments
 * directly and cuts each run of child segments into slices for the two child structures.
 * StructureToString writes everything back in the same order. Contains reports every name that may
 * appear in the group, and StartOfStructure marks GOL as its opening segment.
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
    public class PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_Structure : Structure
    {
    #region private members
		/// <summary>
		/// Null under the default constructor or when the first parsed segment is not GOL.
		/// </summary>
		private GOL_Segment _detailGoal = null;
		/// <summary>
		/// Null until Parser or a setter fills it; Parser leaves this and the other three arrays
		/// non-null, possibly empty.
		/// </summary>
		private NTE_Segment[] _notesCommentsGoalComments = null;
		private VAR_Segment[] _varianceGoal = null;
		/// <summary>
		/// Filled before _goalObservation from the same array, in a separate stage that runs first.
		/// </summary>
		private PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_GOAL_ROLE_Structure[] _goalRole = null;
		private PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_GOAL_OBSERVATION_Structure[] _goalObservation = null;
    #endregion

    #region public members
		public GOL_Segment detailGoal
		{
			get { return _detailGoal; }
			set { _detailGoal = value; }
		}

		public NTE_Segment[] notesCommentsGoalComments
		{
			get { return _notesCommentsGoalComments; }
			set { _notesCommentsGoalComments = value; }
		}

		public VAR_Segment[] varianceGoal
		{
			get { return _varianceGoal; }
			set { _varianceGoal = value; }
		}

		public PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_GOAL_ROLE_Structure[] goalRole
		{
			get { return _goalRole; }
			set { _goalRole = value; }
		}

		public PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_GOAL_OBSERVATION_Structure[] goalObservation
		{
			get { return _goalObservation; }
			set { _goalObservation = value; }
		}
    #endregion

        // Include Default Constructor for those wanting to construct the Structure manually, rather then being given a set of segments to parse.
		public PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_Structure() : base() {}

        // Constructor with Structure array parameter.
		public PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_Structure(string[] segments)
		{
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}

        // Constructor with Structure array parameter, field and component separators.
        public PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

      /// <summary>
      /// Accepts segments only in the order GOL, NTE, VAR, role groups, observation groups. Once a
      /// stage ends, earlier kinds are not gathered again, and the first segment no stage accepts
      /// ends parsing with the rest of the array unread. The array must be non-empty and each
      /// inspected segment at least three characters long.
      /// </summary>
      protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
int index = 0;
string name = segments[index].Substring(0,3);
			List<NTE_Segment> notesCommentsGoalComments_1 = new List<NTE_Segment>();
			List<VAR_Segment> varianceGoal_1 = new List<VAR_Segment>();
			List<PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_GOAL_ROLE_Structure> goalRole_1 = new List<PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_GOAL_ROLE_Structure>();
			List<PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_GOAL_OBSERVATION_Structure> goalObservation_1 = new List<PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_GOAL_OBSERVATION_Structure>();

if(name == "GOL")
{
	detailGoal = new GOL_Segment(segments[index++], fieldSeperator, encodingChars);
	// An empty name at the end of the array makes all remaining stage tests fail, which keeps the
	// index in range.
	name = (index < segments.Length) ? segments[index].Substring(0,3) : "";
} 
while(name == "NTE")
{
	notesCommentsGoalComments_1.Add(new NTE_Segment(segments[index++], fieldSeperator, encodingChars));
	name = (index < segments.Length) ? segments[index].Substring(0,3) : "";
} 
while(name == "VAR")
{
	varianceGoal_1.Add(new VAR_Segment(segments[index++], fieldSeperator, encodingChars));
	name = (index < segments.Length) ? segments[index].Substring(0,3) : "";
} 
             // Every segment the role child's Contains accepts is taken here, so the observation
             // stage begins only at the first name the role child rejects.
             if(PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_GOAL_ROLE_Structure.Contains(name))
             {
               List<string> strStructure = new List<string>();
               while (PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_GOAL_ROLE_Structure.Contains(name))
               {
                 // A start name with segments already buffered closes the previous role group; for
                 // example, with role start names at positions 3 and 5 and a non-role name at 7,
                 // positions 3–4 and 5–6 become two role groups.
                 if (PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_GOAL_ROLE_Structure.StartOfStructure(name) && strStructure.Count > 0)
                 {
                   goalRole_1.Add(new PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_GOAL_ROLE_Structure(strStructure.ToArray(), fieldSeperator, encodingChars));
                   strStructure = new List<string>();
                 }

                 strStructure.Add(segments[index++]);
                 if(index < segments.Length)
                  name = segments[index].Substring(0,3);
                 else
                 {
                   name = "";
                   // Clearing name before breaking keeps the following stages from reading past
                   // the array.
                   break;
                 }
               }

               // Flushes the final role group, which is never empty because the enclosing test let
               // at least one segment in.
               goalRole_1.Add(new PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_GOAL_ROLE_Structure(strStructure.ToArray(), fieldSeperator, encodingChars));
             }

             // Tests whatever name the role stage stopped on, which is empty if the array ran out.
             if(PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_GOAL_OBSERVATION_Structure.Contains(name))
             {
               List<string> strStructure = new List<string>();
               while (PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_GOAL_OBSERVATION_Structure.Contains(name))
               {
                 // Same splitting as the role stage: each start name after buffered segments
                 // closes one observation group.
                 if (PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_GOAL_OBSERVATION_Structure.StartOfStructure(name) && strStructure.Count > 0)
                 {
                   goalObservation_1.Add(new PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_GOAL_OBSERVATION_Structure(strStructure.ToArray(), fieldSeperator, encodingChars));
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

               // Adds the last observation group left in the buffer.
               goalObservation_1.Add(new PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_GOAL_OBSERVATION_Structure(strStructure.ToArray(), fieldSeperator, encodingChars));
             }
// Converting only after all stages means a parse that stops early still yields empty arrays rather
// than null.
notesCommentsGoalComments = notesCommentsGoalComments_1.ToArray();
varianceGoal = varianceGoal_1.ToArray();
goalRole = goalRole_1.ToArray();
goalObservation = goalObservation_1.ToArray();

        }

        /// <summary>
        /// Returns whether the segment name is valid within this structure
        /// </summary>
        /// <param name="str">The name of the segment</param>
        /// <returns>true if the given segment is used within this structure</returns>
        public static bool Contains(string str)
        {
			// Also true for any name a child structure accepts, so a caller gathering segments by
			// this test passes role and observation segments along with the group's own.
			if (str == "GOL")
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
			else if (PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_GOAL_ROLE_Structure.Contains(str))
			{
				return true;
			}
			else if (PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_GOAL_OBSERVATION_Structure.Contains(str))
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
			// Only GOL opens a goal group; NTE or VAR alone never start a new one.
			if (str == "GOL")
			{
				return true;
			}
			return false;
		}  
     

		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
StringBuilder sb = new StringBuilder();
StringBuilder sbuf = new StringBuilder();
// Own segments each get a leading carriage return; with nothing set, the result is an empty
// string.
char sep = (char)HL7Constants.ASCII_CR;
 
            if(detailGoal != null)
            {
	         sb.Append(sep + detailGoal.ToString(fieldSeperator, encodingChars));
            }
	if (notesCommentsGoalComments != null && notesCommentsGoalComments.Count() != 0)
	{
            foreach(NTE_Segment notesCommentsGoalComments_item in notesCommentsGoalComments)
	  {
	   sbuf.Append(sep); 
	   sbuf.Append(notesCommentsGoalComments_item.ToString(fieldSeperator, encodingChars));
	  }
	  sb.Append(sbuf);
	  sbuf = new StringBuilder();
	}
	if (varianceGoal != null && varianceGoal.Count() != 0)
	{
            foreach(VAR_Segment varianceGoal_item in varianceGoal)
	  {
	   sbuf.Append(sep); 
	   sbuf.Append(varianceGoal_item.ToString(fieldSeperator, encodingChars));
	  }
	  sb.Append(sbuf);
	  sbuf = new StringBuilder();
	}
	if (goalRole != null && goalRole.Count() != 0)
	{
            foreach(PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_GOAL_ROLE_Structure goalRole_item in goalRole)
	  {
	   // Child groups are appended with no separator in front, so each must begin its own output
	   // with one.
	   sbuf.Append(goalRole_item.ToString(fieldSeperator, encodingChars));
	  }
	  sb.Append(sbuf);
	  sbuf = new StringBuilder();
	}
	if (goalObservation != null && goalObservation.Count() != 0)
	{
            foreach(PTR_PCF_PATIENT_PATHWAY_PROBLEM_GOAL_GOAL_OBSERVATION_Structure goalObservation_item in goalObservation)
	  {
	   sbuf.Append(goalObservation_item.ToString(fieldSeperator, encodingChars));
	  }
	  sb.Append(sbuf);
	  sbuf = new StringBuilder();
	}
 return sb.ToString();
		}
    }
}
