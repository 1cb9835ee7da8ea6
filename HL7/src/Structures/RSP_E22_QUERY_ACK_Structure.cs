using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.Structures;

namespace HL7.Structures
{
    /// <summary>
    /// Query acknowledgement group. An optional QAK comes first, then an optional QPD, then a run
    /// of segments that belong to the authorization-info group.
    /// </summary>
    public class RSP_E22_QUERY_ACK_Structure : Structure
    {
        protected global::HL7.Segments.QAK_Segment _queryAcknowledgement;

        protected global::HL7.Segments.QPD_Segment _queryParameterDefinition;

        protected RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_Structure _authorizationInfo;


        /// <summary>
        /// Create a new instance of the RSP_E22_QUERY_ACK_Structure class.
        /// </summary>
        public RSP_E22_QUERY_ACK_Structure()
            : base()
        {

        }

        /// <summary>
        /// Create a new instance of the RSP_E22_QUERY_ACK_Structure class.
        /// </summary>
        /// <param name="segments">An array containing the HL7 structure segments.</param>
        public RSP_E22_QUERY_ACK_Structure(string[] segments)
            : base()
        {
            // Defaults to '|' between fields and component, repetition, escape, subcomponent order
            // for the encoding characters.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Create a new instance of the RSP_E22_QUERY_ACK_Structure class.
        /// </summary>
        /// <param name="segments">An array containing the HL7 structure segments.</param>
        /// <param name="fieldSeperator">The character to be used as a field delimiter.</param>
        /// <param name="encodingChars">The delimiter characters used to delimit the components of mutil-part data fields.</param>
        public RSP_E22_QUERY_ACK_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
            : base()
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Gets or sets Query Acknowledgement.
        /// </summary>
        public global::HL7.Segments.QAK_Segment queryAcknowledgement
        {
            get { return this._queryAcknowledgement; }
            set { this._queryAcknowledgement = value; }
        }

        /// <summary>
        /// Gets or sets Query Parameter Definition.
        /// </summary>
        public global::HL7.Segments.QPD_Segment queryParameterDefinition
        {
            get { return this._queryParameterDefinition; }
            set { this._queryParameterDefinition = value; }
        }

        /// <summary>
        /// Gets or sets Authorization Info.
        /// </summary>
        public RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_Structure authorizationInfo
        {
            get { return this._authorizationInfo; }
            set { this._authorizationInfo = value; }
        }

        /// <summary>
        /// Parse an array of segments into their base structures.
        /// </summary>
        /// <param name="segments">An array containing the HL7 structure segments.</param>
        /// <param name="fieldSeperator">The character to be used as a field delimiter.</param>
        /// <param name="encodingChars">The delimiter characters used to delimit the components of mutil-part data fields.</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int index = 0;
            // The first segment must have at least three characters. An empty array or a shorter
            // first segment throws before any parsing.
            string segment = segments[index].Substring(0, 3);
            // Segments are matched only in this fixed order. A QPD ahead of a QAK leaves the QAK
            // unread.
            if (segment == "QAK")
            {
                queryAcknowledgement = new global::HL7.Segments.QAK_Segment(segments[index++], fieldSeperator, encodingChars);
                // Once the input runs out, an empty name is used so that none of the later checks
                // match.
                segment = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }
            if (segment == "QPD")
            {
                queryParameterDefinition = new global::HL7.Segments.QPD_Segment(segments[index++], fieldSeperator, encodingChars);
                segment = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }
            if (RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_Structure.Contains(segment))
            {
                List<string> structureSegments = new List<string>();
                // All consecutive segments the authorization-info group claims are gathered and
                // passed to it together. The first segment it does not claim ends the run.
                while (RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_Structure.Contains(segment))
                {
                    structureSegments.Add(segments[index++]);
                    // Each following segment also needs at least three characters, or Substring
                    // throws.
                    if (index < segments.Length) { segment = segments[index].Substring(0, 3); }
                    else { segment = ""; break; }
                }
                // Created only when at least one segment matched, so authorizationInfo stays null
                // otherwise. Segments after the run are not read by this structure.
                authorizationInfo = new RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_Structure(structureSegments.ToArray(), fieldSeperator, encodingChars);
            }

        }

        /// <summary>
        /// Evaluates a segment to determines whether it is part of this structure.
        /// </summary>
        /// <param name="str">A three-character segment name.</param>
        /// <returns>True if the segment name is contained in the structure; otherwise False.</returns>
        public static bool Contains(string str)
        {
            // Membership covers every segment name that can appear in this group, including those
            // of the nested authorization-info group.
            if (str == "QAK") { return true; }
            if (str == "QPD") { return true; }
            if (RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_Structure.Contains(str)) { return true; }

            return false;
        }

        /// <summary>
        /// Evaluates a segment to determines whether it starts this structure.
        /// </summary>
        /// <param name="str">A three-character segment name, expected to be QAK.</param>
        /// <returns>True if the segment name starts the structure; otherwise False.</returns>
        public static bool StartOfStructure(string str)
        {
            // Only QAK opens the group. A message that starts with QPD is not recognised as the
            // start of this structure.
            if (str == "QAK") { return true; }

            return false;
        }

        /// <summary>
        /// Formats the structure into a valid HL7 message string using the given field separator and encoding characters.
        /// </summary>
        /// <returns>A preformatted HL7 message string containing the message content of the structure.</returns>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder result = new StringBuilder();

            // Carriage return, the segment terminator. It is written before each segment rather
            // than after, so the output begins with one.
            char segmentDelimiter = '\u000D';
            if (queryAcknowledgement != null)
            {
                result.Append(segmentDelimiter + queryAcknowledgement.ToString(fieldSeperator, encodingChars));
            }
            if (queryParameterDefinition != null)
            {
                result.Append(segmentDelimiter + queryParameterDefinition.ToString(fieldSeperator, encodingChars));
            }
            if (authorizationInfo != null)
            {
                // Appended without a delimiter, because the nested structure writes its own
                // leading carriage returns.
                result.Append(authorizationInfo.ToString(fieldSeperator, encodingChars));
            }
            return result.ToString();
        }

    }
}
