/*
 * Holds one pathway group of an HL7 message: a PTH segment, any VAR segments, a repeating
 * role-pathway sub-group, and then any OBX segments. Parser walks the segment strings in that
 * order. For the sub-group it uses CCI_I22_PATHWAY_ROLE_PATHWAY_Structure.Contains to decide which
 * segments to collect and that type's StartOfStructure to cut the run into separate instances,
 * each parsed by that type's constructor. StructureToString writes the parts in parse order, which
 * puts role groups before observations, unlike the field order. Contains and StartOfStructure give
 * an enclosing parser this group's membership and PTH as its first segment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
    public class CCI_I22_PATHWAY_Structure : Structure
    {
        private PTH_Segment _pathway;
        private VAR_Segment[] _variancePathway;
        private OBX_Segment[] _observationResult;
        /// <summary>
        /// Null until parsed or set; after parsing it holds one entry for each role-pathway group
        /// read.
        /// </summary>
        private CCI_I22_PATHWAY_ROLE_PATHWAY_Structure[] _rolePathway;

        public PTH_Segment pathway
        {
            get { return _pathway; }
            set { _pathway = value; }
        }

        public VAR_Segment[] variancePathway
        {
            get { return _variancePathway; }
            set { _variancePathway = value; }
        }

        public OBX_Segment[] observationResult
        {
            get { return _observationResult; }
            set { _observationResult = value; }
        }

        public CCI_I22_PATHWAY_ROLE_PATHWAY_Structure[] rolePathway
        {
            get { return _rolePathway; }
            set { _rolePathway = value; }
        }


        public CCI_I22_PATHWAY_Structure() : base() { }

        public CCI_I22_PATHWAY_Structure(string[] segments)
            : base()
        {
            // Default delimiters follow the HL7 standard: '|' for fields, then the component,
            // repetition, escape and subcomponent characters.
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public CCI_I22_PATHWAY_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
            : base()
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Reads greedily in fixed order, and each step consumes only segments whose
        /// three-character ID matches. The first segment that fits no remaining step ends parsing,
        /// and it and all later segments are left unread. The first segment must have at least
        /// three characters, or Substring throws.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            var i = 0;

            string type = segments[i].Substring(0, 3);

            List<VAR_Segment> VariancePathway = new List<VAR_Segment>();
            List<OBX_Segment> ObservationResult = new List<OBX_Segment>();
            List<CCI_I22_PATHWAY_ROLE_PATHWAY_Structure> RolePathway = new List<CCI_I22_PATHWAY_ROLE_PATHWAY_Structure>();

            if (type == "PTH")
            {
                pathway = new PTH_Segment(segments[i++], fieldSeperator, encodingChars);
                type = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            while (type == "VAR")
            {
                VariancePathway.Add(new VAR_Segment(segments[i++], fieldSeperator, encodingChars));
                type = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

            if (CCI_I22_PATHWAY_ROLE_PATHWAY_Structure.Contains(type))
            {
                List<String> temp = new List<string>();
                while (CCI_I22_PATHWAY_ROLE_PATHWAY_Structure.Contains(type))
                {
                    // A start ID found while segments are already collected closes the current
                    // group. With a start ID S and a member ID M, the run S, M, S, M builds S, M
                    // when the second S arrives, and the final S, M is added after the loop,
                    // giving two groups. An S at the very start is not flushed because temp is
                    // still empty.
                    if (CCI_I22_PATHWAY_ROLE_PATHWAY_Structure.StartOfStructure(type) && temp.Count > 0)
                    {
                        RolePathway.Add(new CCI_I22_PATHWAY_ROLE_PATHWAY_Structure(temp.ToArray(), fieldSeperator, encodingChars));
                        temp = new List<string>();
                    }

                    temp.Add(segments[i++]);

                    if (i < segments.Length)
                        type = segments[i].Substring(0, 3);
                    else
                    {
                        // Running out of segments clears type and leaves the loop; the last
                        // collected group is still added below.
                        type = "";
                        break;
                    }
                }
                // The enclosing if ensures at least one segment was collected, so this final group
                // is never built from an empty list.
                RolePathway.Add(new CCI_I22_PATHWAY_ROLE_PATHWAY_Structure(temp.ToArray(), fieldSeperator, encodingChars));
            }

            // Observations are read only after the role-pathway run, which matches the order
            // StructureToString writes them in.
            while (type == "OBX")
            {
                ObservationResult.Add(new OBX_Segment(segments[i++], fieldSeperator, encodingChars));
                type = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            
            // All three lists become arrays even when empty, so these properties are never null
            // after parsing.
            variancePathway = VariancePathway.ToArray();
            observationResult = ObservationResult.ToArray();
            rolePathway = RolePathway.ToArray();
        }

        public static bool Contains(string str)
        {
            if (str == "PTH")
                return true;
            if (str == "VAR")
                return true;
            if (str == "OBX")
                return true;
            if (CCI_I22_PATHWAY_ROLE_PATHWAY_Structure.Contains(str))
                return true;
            return false;
        }

        public static bool StartOfStructure(string str)
        {
            if (str == "PTH")
                return true;
            return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder EncodedMessage = new StringBuilder();
            StringBuilder EncodedText = new StringBuilder();
            // Each directly held segment is written behind this separator, so non-empty output
            // starts with it and has none at the end.
            char Separator = (char)HL7Constants.ASCII_CR;
            if (pathway != null)
            {
                EncodedMessage.Append(Separator + pathway.ToString(fieldSeperator, encodingChars));
            }

            if (variancePathway != null && variancePathway.Count() != 0)
            {
                foreach (VAR_Segment seg in variancePathway)
                {
                    EncodedText.Append(Separator);
                    EncodedText.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                EncodedMessage.Append(EncodedText);
                // EncodedText is reused for the role-pathway and OBX blocks, so it is cleared
                // after each block to keep earlier text from being written again.
                EncodedText = new StringBuilder();
            }

            if (rolePathway != null && rolePathway.Count() != 0)
            {
                // No separator is added before each nested group; its own ToString has to supply
                // any separators for its segments.
                foreach (CCI_I22_PATHWAY_ROLE_PATHWAY_Structure seg in rolePathway)
                {
                    EncodedText.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                EncodedMessage.Append(EncodedText);
                EncodedText = new StringBuilder();
            }

            if (observationResult != null && observationResult.Count() != 0)
            {
                foreach (OBX_Segment seg in observationResult)
                {
                    EncodedText.Append(Separator);
                    EncodedText.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                EncodedMessage.Append(EncodedText);
                EncodedText = new StringBuilder();
            }

            return EncodedMessage.ToString();
        }

    } //end class

} //end namespace
