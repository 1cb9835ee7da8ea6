/*
 * Groups one goal block of segments: an optional GOL, any number of VAR segments, a run of nested
 * role-goal groups and any number of OBX segments, in that order. Parser walks the segment strings
 * with a single index and compares each segment's first three characters against the tag expected
 * next. It stops at the first segment that fits no remaining step. Contains and StartOfStructure
 * let a caller test whether a tag belongs to this group and whether it opens a new one.
 * StructureToString writes the parts back in the order Parser reads them.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using HL7.Segments;
using HL7.DataTypes;

namespace HL7.Structures
{
    /// <summary>
    /// HL7 Version 2 Structure "CCI_I22_GOAL": originally version 0.0
    /// </summary>
    public class CCI_I22_GOAL_Structure: Structure
    {
        /// <summary>
        /// After Parser runs, the three arrays are non-null but possibly empty; goal stays unset
        /// when the input does not start with GOL.
        /// </summary>
        private GOL_Segment _goal; /*GOL*/
		private VAR_Segment[] _varianceGoal; /*VAR*/
		private OBX_Segment[] _observationResult; /*OBX*/
		private CCI_I22_GOAL_ROLE_GOAL_Structure[] _roleGoal; /*CCI_I22_GOAL_ROLE_GOAL*/
	
		public GOL_Segment goal 
		{
			get 
			{
				return _goal;
			}
			set
			{
				_goal = value;
			}
		}

		public VAR_Segment[] varianceGoal 
		{
			get 
			{
				return _varianceGoal;
			}
			set
			{
				_varianceGoal = value;
			}
		}

		public OBX_Segment[] observationResult 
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

		public CCI_I22_GOAL_ROLE_GOAL_Structure[] roleGoal 
		{
			get 
			{
				return _roleGoal;
			}
			set
			{
				_roleGoal = value;
			}
		}

		public CCI_I22_GOAL_Structure() { }
		public CCI_I22_GOAL_Structure(string[] segments)
		{
			base.StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		public CCI_I22_GOAL_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			base.StructureParser(segments, fieldSeperator, encodingChars);
		}
		/// <summary>
		/// segments must be non-empty, and every segment examined must be at least three characters
		/// long, or the Substring calls throw.
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int count=0;
            string segStr = segments[count].Substring(0, 3);
			List<VAR_Segment> VAR_list = new List<VAR_Segment>();
			List<OBX_Segment> OBX_list = new List<OBX_Segment>();
			List<CCI_I22_GOAL_ROLE_GOAL_Structure> CCI_I22_GOAL_ROLE_GOAL_list = new List<CCI_I22_GOAL_ROLE_GOAL_Structure>();
            
            if (segStr == "GOL")
            {
            //GOL (Required start of structure)
            	goal = new GOL_Segment(segments[count++], fieldSeperator, encodingChars);
	            // segStr becomes empty at the end of input, which matches no tag and ends every
	            // later loop.
	            segStr = (count < segments.Length ? segments[count].Substring(0, 3): "");
            }
			
            //VAR (Optional repeat)
            while (segStr == "VAR")
            {
            	VAR_list.Add(new VAR_Segment(segments[count++], fieldSeperator, encodingChars));
	            segStr = (count < segments.Length ? segments[count].Substring(0, 3): "");
            }
			
            //Start of Structure (CCI_I22_GOAL_ROLE_GOAL) (Required repeat)
            if (CCI_I22_GOAL_ROLE_GOAL_Structure.Contains(segStr))
            {
			    List<string> segs = new List<string>();
			    // Each tag that opens a role-goal group closes the group collected so far; with
			    // start tag S and member tag M, S M S M yields two groups [S, M] and [S, M]. The
			    // first segment of the run opens a group even if it is not a start tag, since segs
			    // is still empty.
			    while (CCI_I22_GOAL_ROLE_GOAL_Structure.Contains(segStr))
	            {
	                if (CCI_I22_GOAL_ROLE_GOAL_Structure.StartOfStructure(segStr) && segs.Count > 0)
	                {
                        CCI_I22_GOAL_ROLE_GOAL_list.Add(new CCI_I22_GOAL_ROLE_GOAL_Structure(segs.ToArray(), fieldSeperator, encodingChars));
            			segs = new List<string>();
	                }
			        segs.Add(segments[count++]);
		            if (count < segments.Length)
			            segStr = segments[count].Substring(0, 3);
			        else
			        {
			            segStr = "";
			            // Leaving here at end of input skips the loop test; the last group is
			            // still added below.
			            break;
			        }
	            }
                CCI_I22_GOAL_ROLE_GOAL_list.Add(new CCI_I22_GOAL_ROLE_GOAL_Structure(segs.ToArray(), fieldSeperator, encodingChars));
			}
			
            //OBX (Optional repeat)
            while (segStr == "OBX")
            {
            	// Reached only after the role-goal run ends; segments that fit none of the steps,
            	// and all that follow them, are not read by this method.
            	OBX_list.Add(new OBX_Segment(segments[count++], fieldSeperator, encodingChars));
	            segStr = (count < segments.Length ? segments[count].Substring(0, 3): "");
            }
			
            varianceGoal = VAR_list.ToArray();			
            observationResult = OBX_list.ToArray();			
            roleGoal = CCI_I22_GOAL_ROLE_GOAL_list.ToArray();			
		}
        public static bool Contains(string str)
        {
            if (str == "GOL") return true;
            else if (str == "VAR") return true;
            else if (str == "OBX") return true;
            else if (CCI_I22_GOAL_ROLE_GOAL_Structure.Contains(str)) return true;
            
                
            return false;

        }
        public static bool StartOfStructure(string str)
        {
            if (str == "GOL")
                return true;
            return false;
        }
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder encodedMessage = new StringBuilder();
			StringBuilder theGroup = new StringBuilder();
			// segDelim goes before every segment written here, so the result begins with a
			// separator instead of ending with one.
			char segDelim = (char)HL7Constants.ASCII_CR;
						
			if (goal != null)
			{
			encodedMessage.Append(segDelim + goal.ToString(fieldSeperator, encodingChars));
			}			
			
			if (varianceGoal != null && varianceGoal.Count() > 0)
			{
                foreach (var item in varianceGoal)
                {
                	theGroup.Append(segDelim);
					theGroup.Append(item.ToString(fieldSeperator, encodingChars));
                }
                
                encodedMessage.Append(theGroup);                
                theGroup = new StringBuilder();
			}
			// No segDelim is added before nested groups, so any separation between them has to be
			// part of the string each group returns; elements of all three arrays must be
			// non-null.
			if (roleGoal != null && roleGoal.Count() > 0)
			{
				foreach (CCI_I22_GOAL_ROLE_GOAL_Structure item in roleGoal)
	            {
		 			theGroup.Append(item.ToString(fieldSeperator, encodingChars));
	            }
                encodedMessage.Append(theGroup);
                theGroup = new StringBuilder();
			}
			if (observationResult != null && observationResult.Count() > 0)
			{
				foreach (var item in observationResult)
                {
                	theGroup.Append(segDelim);
					theGroup.Append(item.ToString(fieldSeperator, encodingChars));
                }
								
                encodedMessage.Append(theGroup);                
                theGroup = new StringBuilder();
			}
			return encodedMessage.ToString();
		}
    }
}
