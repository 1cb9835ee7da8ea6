namespace HL7.Structures
{
    using System.Linq;
    using HL7.Segments;

    /// <remarks>
    /// HL7 RPA_I08_OBSERVATION_RESULTS_Structure.
    /// Structure Name without "_" : RPA_I08_OBSERVATION_RESULTS
    /// Structure Description : Observation Result Segments
    /// StructureFieldSeperator : _
    /// </remarks>
    public class RPA_I08_OBSERVATION_RESULTS_Structure : Structure
    {
        /// <remarks>
        /// Backing field for observationResult
        /// </remarks>
        private OBX_Segment _observationResult;

        /// <summary>
        /// Acessor/Mutator for observationResult
        /// </summary>
        public OBX_Segment observationResult
        {
            get { return _observationResult; }
            set { _observationResult = value; }
        }

        /// <remarks>
        /// Backing field for notesAndComments
        /// </remarks>
        private NTE_Segment[] _notesAndComments;

        /// <summary>
        /// Acessor/Mutator for notesAndComments
        /// </summary>
        public NTE_Segment[] notesAndComments
        {
            get { return _notesAndComments; }
            set { _notesAndComments = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RPA_I08_OBSERVATION_RESULTS_Structure"/> class.
        /// </summary>
        public RPA_I08_OBSERVATION_RESULTS_Structure()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RPA_I08_OBSERVATION_RESULTS_Structure"/> class
        /// using the default separators.
        /// </summary>
        public RPA_I08_OBSERVATION_RESULTS_Structure(string[] segments)
        {
            this.StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RPA_I08_OBSERVATION_RESULTS_Structure"/> class.
        /// </summary>
        public RPA_I08_OBSERVATION_RESULTS_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Parses the given segments into this structure.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Parsing starts at index 0 and moves forward only; each segment is consumed at most
            // once and in the order OBX then NTE.
            int segmentsPosition    = 0;
            // The first three characters of a segment are its code, so an empty array or a segment
            // shorter than three characters throws here.
            string test = segments[segmentsPosition].Substring(0, 3);
            System.Collections.Generic.List<NTE_Segment> NTE = new System.Collections.Generic.List<NTE_Segment>();

            // decode OBX(Optional Type)
            if (test == "OBX")
            {
                this.observationResult = new OBX_Segment(segments[segmentsPosition++], fieldSeperator, encodingChars);
                // An empty code once the array is used up ends every following check, so no later
                // read goes past the last segment.
                test = segments.Length > segmentsPosition ? segments[segmentsPosition].Substring(0, 3) : "";
            }

            // decode NTE(Optional Type Repeating)
            while (test == "NTE")
            {
                // Consecutive NTE segments are all collected; the first segment with another code
                // stops the loop.
                NTE.Add(new NTE_Segment(segments[segmentsPosition++], fieldSeperator, encodingChars));
                test = segments.Length > segmentsPosition ? segments[segmentsPosition].Substring(0, 3) : "";
            }
            // With no NTE segments this is an empty array rather than null, so callers can iterate
            // without a null check.
            this.notesAndComments = NTE.ToArray();
        }

        /// <summary>
        /// Determines whether the segment name belongs to this structure.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public static bool Contains(string str)
        {
            // Returns true for every code that may appear inside this group, used to decide how
            // far the group reaches.
            switch (str)
            {
                case "OBX":
                    return true;
                case "NTE":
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
            // Only OBX opens the group; an NTE seen alone belongs to whatever group precedes it.
            switch (str)
            {
                case "OBX":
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

            // Carriage return (13) is the segment separator; each segment is written with it in
            // front, so the result starts with a separator.
            char segmentDelim = (char)HL7Constants.ASCII_CR;

            if (this.observationResult != null)
            {
                returnValue.Append(segmentDelim + this.observationResult.ToString(fieldSeperator, encodingChars));
            }

            // Null and empty note arrays both write nothing.
            if (this.notesAndComments != null && this.notesAndComments.Count() != 0)
            {
                foreach (var obj in this.notesAndComments)
                {
                    returnValueNested.Append(segmentDelim);
                    returnValueNested.Append(obj.ToString(fieldSeperator, encodingChars));
                }
                returnValue.Append(returnValueNested);
                // The nested builder is reset so a later repeating group would not repeat these
                // notes.
                returnValueNested = new System.Text.StringBuilder();
            }
            return returnValue.ToString();
        }
    }
}
