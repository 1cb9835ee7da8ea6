/*
 * Holds one certificate group of an HL7 message: an optional CER segment followed by any number of
 * ROL segments. The constructors give the lines and delimiters to the base StructureParser. The
 * Parser override takes the CER line, if it comes first, and then gathers the ROL lines that
 * immediately follow. StructureToString emits the same segments in the same order, each preceded
 * by a carriage return. Contains recognises CER and ROL, and StartOfStructure recognises only CER
 * as the start of a group.
 */
using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Serialization;
using HL7;
using HL7.Segments;

namespace HL7.Structures
{
    /// <summary>
    /// Message Type B07
    /// </summary>
    public class PMU_B07_CERTIFICATE_Structure : Structure
    {
        /// <summary>
        /// Null unless the first parsed line carries the CER name.
        /// </summary>
        private CER_Segment _certificate;
        /// <summary>
        /// After parsing this is an array, empty when no ROL line follows; it is null only after
        /// the default constructor.
        /// </summary>
        private ROL_Segment[] _role;

        ///CER
        public CER_Segment certificate
        {
            get
            {
                return _certificate;
            }
            set
            {
                _certificate = value;
            }
        }

        /// <summary>
        /// Repeating [0 - infinity] ROL
        /// </summary>
        public ROL_Segment[] role
        {
            get
            {
                return _role;
            }
            set
            {
                _role = value;
            }
        }

        ///<summary>
        /// Default constructor
        ///</summary>
        public PMU_B07_CERTIFICATE_Structure()
            : base()
        {
            ///CER
            _certificate = null;

            _role = null;
        }

        ///<summary>
        /// Constructor parses a string[] into the structure
        ///</summary>
        public PMU_B07_CERTIFICATE_Structure(string[] segments)
        {
            // Falls back to the standard HL7 delimiters: '|' for fields, and '^', '~', '\\', '&'
            // for encoding.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        ///<summary>
        /// Constructor parses a string[] into the structure using the field/component seperator
        ///</summary>
        public PMU_B07_CERTIFICATE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <param name="segments">String message lines</param>
        /// <param name="fieldSeperator">Seperator Character</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int currentSegment = 0;
            // Throws on an empty array or a first line of fewer than three characters, because the
            // name is cut from the first three characters.
            string segName = segments[currentSegment].Substring(0, 3);
            ///CER
            List<ROL_Segment> tempRole = new List<ROL_Segment>();

            ///CER
            if (segName == "CER")
            {
                this.certificate = new CER_Segment(segments[currentSegment], fieldSeperator, encodingChars); ++currentSegment;
                // Once the lines run out the name is set to empty, so the ROL loop cannot read
                // past the end.
                segName = currentSegment < segments.Length ? segments[currentSegment].Substring(0, 3) : "";
            }

            // ROL lines are collected even with no CER before them; collection stops at the first
            // line with another name, leaving it and all later lines unread.
            while (segName == "ROL")
            {
                tempRole.Add(new ROL_Segment(segments[currentSegment], fieldSeperator, encodingChars)); ++currentSegment;
                segName = currentSegment < segments.Length ? segments[currentSegment].Substring(0, 3) : "";
            }

            // Always assigned, so the member is empty rather than null when no ROL lines were
            // seen.
            this.role = tempRole.ToArray();

        }

        public static bool Contains(string str)
        {
            if (str == "CER")
                return true;
            if (str == "ROL")
                return true;

            return false;
        }

        public static bool StartOfStructure(string str)
        {
            if (str == "CER")
                return true;

            return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder tempSB = new StringBuilder();
            // Each segment is written after a carriage return; for example, CER with one ROL gives
            // two segments, each preceded by a carriage return.
            char c = '\r';

            if (certificate != null) sb.Append(c + this.certificate.ToString(fieldSeperator, encodingChars));

            if (this.role != null && this.role.Count() != 0)
            {
                foreach (var temp in role)
                {
                    tempSB.Append(c); tempSB.Append(temp.ToString(fieldSeperator, encodingChars));
                }
                // Resetting the buffer keeps any later repeating member from repeating these
                // segments.
                sb.Append(tempSB); tempSB = new StringBuilder();
            }

            return sb.ToString();
        }

    }
}
