using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Structures
{
    using HL7.Segments;

    /// <remarks>
    /// HL7 PTR_PCF_PATIENT_PATHWAY_PROBLEM_PROBLEM_ROLE_Structure.
    /// Structure Name without "_" : PTR_PCF_PATIENT_PATHWAY_PROBLEM_PROBLEM_ROLE
    /// Structure Description : Problem Pathway Role
    /// StructureFieldSeperator : _
    /// </remarks>
    public class PTR_PCF_PATIENT_PATHWAY_PROBLEM_PROBLEM_ROLE_Structure : Structure
    {
        /// <remarks>
        /// Backing field for roleProblem
        /// </remarks>
        private ROL_Segment _roleProblem;

        /// <summary>
        /// Acessor/Mutator for roleProblem
        /// </summary>
        public ROL_Segment roleProblem
        {
            get { return _roleProblem; }
            set { _roleProblem = value; }
        }

        /// <remarks>
        /// Backing field for varianceRole
        /// </remarks>
        private VAR_Segment[] _varianceRole;

        /// <summary>
        /// Acessor/Mutator for varianceRole
        /// </summary>
        public VAR_Segment[] varianceRole
        {
            get { return _varianceRole; }
            set { _varianceRole = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PTR_PCF_PATIENT_PATHWAY_PROBLEM_PROBLEM_ROLE_Structure"/> class.
        /// </summary>
        public PTR_PCF_PATIENT_PATHWAY_PROBLEM_PROBLEM_ROLE_Structure()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PTR_PCF_PATIENT_PATHWAY_PROBLEM_PROBLEM_ROLE_Structure"/> class
        /// using the default separators.
        /// </summary>
        public PTR_PCF_PATIENT_PATHWAY_PROBLEM_PROBLEM_ROLE_Structure(string[] segments)
        {
            this.StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PTR_PCF_PATIENT_PATHWAY_PROBLEM_PROBLEM_ROLE_Structure"/> class.
        /// </summary>
        public PTR_PCF_PATIENT_PATHWAY_PROBLEM_PROBLEM_ROLE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Parses the given segments into this structure.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Read order is ROL then VAR; nothing else is consumed.
            int segmentsPosition    = 0;
            // The code is the first three characters, so an empty array or a segment shorter than
            // three characters throws.
            string test = segments[segmentsPosition].Substring(0, 3);
            System.Collections.Generic.List<VAR_Segment> VAR = new System.Collections.Generic.List<VAR_Segment>();

            // decode ROL(Required )
            if (test == "ROL")
            {
                this.roleProblem = new ROL_Segment(segments[segmentsPosition++], fieldSeperator, encodingChars);
                // An empty code once the array ends stops the VAR loop without reading past the
                // last segment.
                test = segments.Length > segmentsPosition ? segments[segmentsPosition].Substring(0, 3) : "";
            }

            // decode VAR(Optional Type Repeating)
            while (test == "VAR")
            {
                // Consecutive VAR segments are collected until another code appears.
                VAR.Add(new VAR_Segment(segments[segmentsPosition++], fieldSeperator, encodingChars));
                test = segments.Length > segmentsPosition ? segments[segmentsPosition].Substring(0, 3) : "";
            }
            // An empty array, never null, when no VAR segments follow.
            this.varianceRole = VAR.ToArray();
        }

        /// <summary>
        /// Determines whether the segment name belongs to this structure.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public static bool Contains(string str)
        {
            // Both ROL and VAR are members, so a caller keeps VAR segments inside this role group.
            switch (str)
            {
                case "ROL":
                    return true;
                case "VAR":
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
            // Only ROL opens the group, so each ROL begins a new role with its own variances.
            switch (str)
            {
                case "ROL":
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

            if (this.roleProblem != null)
            {
                returnValue.Append(segmentDelim + this.roleProblem.ToString(fieldSeperator, encodingChars));
            }

            // Null and empty variance arrays both write nothing.
            if (this.varianceRole != null && this.varianceRole.Count() != 0)
            {
                foreach (var obj in this.varianceRole)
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
