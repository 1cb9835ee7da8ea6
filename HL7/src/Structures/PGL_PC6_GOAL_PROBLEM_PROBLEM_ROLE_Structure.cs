/*
 * Holds a role group made of an optional ROL segment and the VAR segments that may follow it, and
 * moves it between segment strings and text. Parser advances one index through the strings, first
 * taking a leading ROL and then every consecutive VAR. StructureToString writes them in the same
 * order, each after a carriage return. The static Contains accepts ROL and VAR, and
 * StartOfStructure only ROL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.DataTypes;
using HL7.Attributes;

namespace HL7.Structures {

    // PGL_PC6_GOAL_PROBLEM_PROBLEM_ROLE_Structure 
    public class PGL_PC6_GOAL_PROBLEM_PROBLEM_ROLE_Structure : Structure {
		#region PGL_PC6_GOAL_PROBLEM_PROBLEM_ROLE_Structure Attributes

		
		#endregion

		#region Public Fields (Properties)
		
		private ROL_Segment _roleProblem;
		public ROL_Segment roleProblem {
			get {
				return _roleProblem;
			}
			set	{
				_roleProblem = value;
			}
		}
		
		/// <summary>
		/// Filled in input order. It becomes an empty array after parsing when no VAR follows, and
		/// stays null after the default constructor.
		/// </summary>
		private VAR_Segment[] _varianceRole;
		public VAR_Segment[] varianceRole {
			get {
				return _varianceRole;
			}
			set	{
				_varianceRole = value;
			}
		}
		
		#endregion

        #region Constructors
         
        public PGL_PC6_GOAL_PROBLEM_PROBLEM_ROLE_Structure() : base() {
        }
         
        public PGL_PC6_GOAL_PROBLEM_PROBLEM_ROLE_Structure(string[] segments)
            : base() {
            this.StructureParser(segments, '|', new char[] { '^','~','\\','&'});
        }

        public PGL_PC6_GOAL_PROBLEM_PROBLEM_ROLE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
            : base() {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }
        #endregion
		
        #region Methods
		
        /// <summary>
        /// Throws when the array is empty or the first string has fewer than three characters,
        /// since the name is read with Substring(0, 3).
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
 
            int i = 0;
            string segName = segments[i].Substring(0, 3);
            List<VAR_Segment> VARList = new List<VAR_Segment>();

            if(segName=="ROL") {
                roleProblem = new ROL_Segment(segments[i++], fieldSeperator, encodingChars);
                segName = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }

            // For ROL,VAR,VAR the loop ends at the array's end with two entries. For VAR,ROL it
            // takes the VAR alone, because the ROL check has already passed.
            while (segName == "VAR") {
                VARList.Add(new VAR_Segment(segments[i++], fieldSeperator, encodingChars));
                segName = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }
            varianceRole = VARList.ToArray();

        }
        #endregion

        #region Static Methods
        public static bool Contains(string str) {
            if (str == "ROL") 
                return true;
            else if (str == "VAR") 
                return true;
            else 
                return false;
        }
         
        public static bool StartOfStructure(string str) {
            if (str == "ROL") 
                    return true;
            else 
                return false;
        }
        #endregion
        #region Overrides for Parsing

        protected override string StructureToString(char fieldSeperator, char[] encodingChars) { 

        StringBuilder retVal = new StringBuilder();
        StringBuilder sb = new StringBuilder();
	        char cr = (char)HL7Constants.ASCII_CR;

            if (roleProblem != null) {
                retVal.Append(cr + roleProblem.ToString(fieldSeperator, encodingChars));
            }

            // Writes nothing for a null or empty array, so an empty structure produces an empty
            // string.
            if (varianceRole != null && varianceRole.Count() != 0) {
                sb = new StringBuilder();
                foreach (VAR_Segment seg in varianceRole) {
                    sb.Append(cr);
                    sb.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                retVal.Append(sb);
                sb = new StringBuilder();
            }

	        return retVal.ToString();
        } 
        #endregion
    }
}
