using System.Collections.Generic;
using System.Linq;
using System.Text;
using System;
namespace HL7.Structures
{
    /// <summary>
    /// Represents Structure PPR_PC1_PROBLEM_GOAL_GOAL_OBSERVATION.
    /// Corresponds to the hl7 PPR_PC1_PROBLEM_GOAL_GOAL_OBSERVATION structure (this structure has 2 children).
    /// </summary>
    public class PPR_PC1_PROBLEM_GOAL_GOAL_OBSERVATION_Structure : Structure
    {
        private global::HL7.Segments.OBX_Segment observationResultField;
        private global::HL7.Segments.NTE_Segment[] notesCommentsObservationResultCommentsField;
        /// <summary>
        /// Gets and sets the observationResult (OBX-Observation/Result) of type global::HL7.Segments.OBX_Segment (Required).
        /// This is a leaf child and contains segments.
        /// Corresponds to the OBX hl7 segment.
        /// </summary>
        public global::HL7.Segments.OBX_Segment observationResult
        {
            get
            {
                return observationResultField;
            }

            set
            {
                observationResultField=value;
            }
        }
        /// <summary>
        /// Gets and sets the notesCommentsObservationResultComments (NTE-Notes and Comments) of type global::HL7.Segments.NTE_Segment[] (Optional).
        /// This is a leaf child and contains segments.
        /// Corresponds to the NTE hl7 segment.
        /// </summary>
        public global::HL7.Segments.NTE_Segment[] notesCommentsObservationResultComments
        {
            get
            {
                return notesCommentsObservationResultCommentsField;
            }

            set
            {
                notesCommentsObservationResultCommentsField=value;
            }
        }
        /// <summary>
        /// Constructs a new PPR_PC1_PROBLEM_GOAL_GOAL_OBSERVATION.
        /// </summary>
        public PPR_PC1_PROBLEM_GOAL_GOAL_OBSERVATION_Structure()
            : base()
        {
		
        }
        /// <summary>
        /// Constructs a new PPR_PC1_PROBLEM_GOAL_GOAL_OBSERVATION_Structure using the segments and the default encoding chars.
        /// </summary>
        /// <param name="segments">The parsed segments of this structure.</param>
        public PPR_PC1_PROBLEM_GOAL_GOAL_OBSERVATION_Structure(string[] segments)
            : base()
        {
		    StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }
        /// <summary>
        /// Constructs a new PPR_PC1_PROBLEM_GOAL_GOAL_OBSERVATION_Structure using the segments and the specified encoding chars.
        /// </summary>
        /// <param name="segments">The parsed segments of this structure.</param>
        /// <param name="fieldSeperator">The field seperator used to delimit the fields.</param>
        /// <param name="encodingChars">The encoding chars used to seperate components and sub components.</param>
        public PPR_PC1_PROBLEM_GOAL_GOAL_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
            : base()
        {
		    StructureParser(segments, fieldSeperator, encodingChars);
        }
        /// <summary>
        /// Parses the hl7 segments and populates the corresponding Structures.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
		    int i = 0;
		    // Reads in the order OBX, then any NTE; at least one segment is expected, each at
		    // least three characters long.
		    string next = segments[i].Substring(0, 3);
		    List<global::HL7.Segments.NTE_Segment> _notesCommentsObservationResultComments = new List<global::HL7.Segments.NTE_Segment>();
		    // A missing OBX leaves observationResult null, and any leading NTE segments are still
		    // collected.
		    if(next == "OBX") {
		        this.observationResult = new global::HL7.Segments.OBX_Segment(segments[i++], fieldSeperator, encodingChars);
		        next = i < segments.Length ? segments[i].Substring(0, 3) : "";
		    }
		    //NTE^Notes and Comments^HL70002 [0..*]
		    while(next == "NTE") {
		        _notesCommentsObservationResultComments.Add(new global::HL7.Segments.NTE_Segment(segments[i++], fieldSeperator, encodingChars));
		        // An empty string stands for end of input and ends the NTE loop.
		        next = i < segments.Length ? segments[i].Substring(0, 3) : "";
		    }

		    // The notes array is always set after parsing, empty when there were no NTE segments.
		    this.notesCommentsObservationResultComments = _notesCommentsObservationResultComments.ToArray();
        }
        /// <summary>
        /// Checks to see if the provided identifier is contained in this structure.
        /// </summary>
        /// <param name="str">The identifier of a segment or structure in this structure.</param>
        /// <returns>True if this structure contains the provided identifier.</returns>
        public static bool Contains(string str)
        {
            // Both OBX and NTE count as part of this group, so a parent keeps trailing notes with
            // the observation before them.
            if (str == "OBX")
            {
                return true;
            }

            if (str == "NTE")
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Checks to see if the provided identifier starts this structure.
        /// </summary>
        /// <param name="str">The identifier of a segment or structure in this structure.</param>
        /// <returns>True if the provided identifier starts this structure.</returns>
        public static bool StartOfStructure(string str)
        {
            // Only OBX opens a new observation, so a parent splits "OBX NTE OBX" into two groups
            // of two and one.
            if (str == "OBX")
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Each segment is written with a leading carriage return (13); null or empty parts are
        /// skipped, so the result can be an empty string.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder rtn = new StringBuilder();
            StringBuilder tempstr = new StringBuilder();
            char segDelim = global::System.Convert.ToChar(HL7Constants.ASCII_CR);
            
            if(observationResult != null) {
                rtn.Append(segDelim + observationResult.ToString(fieldSeperator, encodingChars));
            }
            
            if(notesCommentsObservationResultComments != null && notesCommentsObservationResultComments.Count() > 0) {
                foreach (global::HL7.Segments.NTE_Segment s in notesCommentsObservationResultComments)
                {
                    tempstr.Append(segDelim);
                    tempstr.Append(s.ToString(fieldSeperator, encodingChars));
                }
                rtn.Append(tempstr);
                tempstr = new StringBuilder();
            }

            return rtn.ToString();
        }

    }
}
