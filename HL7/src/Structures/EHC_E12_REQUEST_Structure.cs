using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using HL7;
using HL7.Segments;

namespace HL7.Structures
{
    /// <summary>
    /// Represents the HL7 structure EHC_E12_REQUEST_Structure.
    /// </summary>
    /// <remarks>
    /// Last updated for HL7 version : 2.6
    /// </remarks>
    public class EHC_E12_REQUEST_Structure : Structure
    {
        private CTD_Segment mContactData;
        private OBR_Segment mObservationRequest;
        private NTE_Segment mNotesAndComments;
        private OBX_Segment[] mObservationResults;
        /// <summary>
        /// CTD
        /// </summary>
        public CTD_Segment contactData { get { return mContactData;  } set { this.mContactData = value; } }
        /// <summary>
        /// OBR
        /// </summary>
        public OBR_Segment observationRequest { get { return mObservationRequest;  } set { this.mObservationRequest = value; } }
        /// <summary>
        /// NTE
        /// </summary>
        public NTE_Segment notesAndComments { get { return mNotesAndComments;  } set { this.mNotesAndComments = value; } }
        /// <summary>
        /// OBX
        /// </summary>
        public OBX_Segment[] observationResults { get { return mObservationResults;  } set { this.mObservationResults = value; } }
        public EHC_E12_REQUEST_Structure() : base()
        {
        }
        /// <summary>
        /// Initializes a new instance of the EHC_E12_REQUEST_Structure class, parsing the provided message.
        /// </summary>
        /// <param name="segments">The segments making up this structure.</param>
        public EHC_E12_REQUEST_Structure(string[] segments) : base()
        {
            // Use the default delimiters
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }
        /// <summary>
        /// Initializes a new instance of the EHC_E12_REQUEST_Structure class, parsing the provided message with the given delimiters.
        /// </summary>
        /// <param name="segments">The segments making up this structure.</param>
        /// <param name="fieldSeperator">The field(|) delimiter.</param>
        /// <param name="encodingChars">The default HL7 encoding characters.</param>
        public EHC_E12_REQUEST_Structure(string[] segments, char fieldSeperator, char[] encodingChars) : base()
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }
        /// <summary>
        /// Populate the structure with the given segments
        /// </summary>
        /// <param name="segments">The segments to parse</param>
        /// <param name="fieldSeperator">The field(|) delimiter.</param>
        /// <param name="encodingChars">The default HL7 encoding characters.</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Parsing always reads segments[0], so an empty array throws; each segment needs at
            // least three characters for Substring(0, 3).
            int iSegment = 0;
            // 1) Detect which segment we are starting with.
            string strSegName = segments[iSegment].Substring(0, 3);
            // OBX repeats become an array; with none the property is an empty array rather than
            // null.
            List<OBX_Segment> colobsRes = new List<OBX_Segment>();
            // Match zero or one instance of <see cref="CTD_Segment"/>
            if (strSegName == "CTD")
            {
                // Parse an instance of the segment
              contactData = new CTD_Segment(segments[iSegment++], fieldSeperator, encodingChars);
                // Determine if there is another instance of this segment
                strSegName = (iSegment < segments.Length) ? segments[iSegment].Substring(0, 3) : "";
            }
            // Match zero or one instance of <see cref="OBR_Segment"/>
            if(strSegName == "OBR")
            {
                // Parse an instance of the segment
                observationRequest = new OBR_Segment(segments[iSegment++], fieldSeperator, encodingChars);
                // Determine if there is another instance of this segment
                strSegName = (iSegment < segments.Length) ? segments[iSegment].Substring(0, 3) : "";
            }
            // Match zero or one instance of <see cref="NTE_Segment"/>
            if (strSegName == "NTE")
            {
                // Parse an instance of the segment
              notesAndComments = new NTE_Segment(segments[iSegment++], fieldSeperator, encodingChars);
                // Determine if there is another instance of this segment
                strSegName = (iSegment < segments.Length) ? segments[iSegment].Substring(0, 3) : "";
            }
            // Match zero or more <see cref="OBX_Segment"/>
            while (strSegName == "OBX")
            {
                // Parse an instance of the segment
                OBX_Segment temp = new OBX_Segment(segments[iSegment++], fieldSeperator, encodingChars);
                // Store the returned instance.
                colobsRes.Add(temp);
                // Determine if there is another instance of this segment
                strSegName = (iSegment < segments.Length) ? segments[iSegment].Substring(0, 3) : "";
            }
            // Store in an array the previously parsed segments
        observationResults = colobsRes.ToArray();
        }
        /// <summary>
        /// Determine if the provided segment is contained within this structure
        /// </summary>
        /// <param name="str">Segment, e.g. PID</param>
        /// <returns>True if segment is part of group, else false</returns>
        public static bool Contains(string str)
        {
            // Every segment this group can hold is listed, so the parent keeps routing CTD, OBR,
            // NTE and OBX here.
            switch (str)
            {
                case "CTD":
                    return true;
                case "OBR":
                    return true;
                case "NTE":
                    return true;
                case "OBX":
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Determine if the provided segment is the start of the structure
        /// </summary>
        /// <param name="str">Segment, e.g. PID</param>
        /// <returns>True if segment is should mark a new instance of a structure group</returns>
        public static bool StartOfStructure(string str)
        {
            // Both CTD and OBR start a new request, since CTD is optional and OBR can be first; the
            // parent keeps an OBR that directly follows a CTD in that CTD's request.
            switch (str)
            {
                case "CTD":
                    return true;
                case "OBR":
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Return the current structure as a string
        /// </summary>
        /// <param name="fieldSeperator">The field(|) delimiter.</param>
        /// <param name="encodingChars">The default HL7 encoding characters.</param>
        /// <returns></returns>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder buffer = new StringBuilder();
            StringBuilder current = new StringBuilder();
            // Each segment is prefixed with a carriage return, so the output starts with a
            // separator and keeps the parse order.
            char newLine = '\r';
            // Add CTD
            if (contactData != null)
            {
                buffer.Append(newLine + contactData.ToString(fieldSeperator, encodingChars));
            }
            // Add OBR
            if (observationRequest != null)
            {
                buffer.Append(newLine + observationRequest.ToString(fieldSeperator, encodingChars));
            }
            // Add NTE
            if (notesAndComments != null)
            {
                buffer.Append(newLine + notesAndComments.ToString(fieldSeperator, encodingChars));
            }
            // Add OBX
            if (observationResults != null && observationResults.Count() != 0)
            {
                foreach (OBX_Segment seg in observationResults)
                {
                    current.Append(newLine);
                    current.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                buffer.Append(current);
                current = new StringBuilder();
            }
            return buffer.ToString();
        }
    }
}
