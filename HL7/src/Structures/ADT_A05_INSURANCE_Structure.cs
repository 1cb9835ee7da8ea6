/*
 * Holds one insurance group of an ADT_A05 message: an optional IN1, an optional IN2, any number of
 * IN3 segments and any number of ROL segments. The constructors pass an array of raw segment
 * strings, with delimiters, to StructureParser from the Structure base. The Parser override reads
 * that array once, front to back, in the fixed order IN1, IN2, IN3s, ROLs, matching on each
 * segment's first three characters. Contains and StartOfStructure test a three-letter code, so a
 * caller can tell which segments belong to a group and which segment opens one. StructureToString
 * writes the filled members back in the same order.
 */
namespace HL7.Structures
{
    using System;
    using HL7.Segments;
    public class ADT_A05_INSURANCE_Structure : Structure
    {
        private HL7.Segments.IN1_Segment insuranceField;
        private HL7.Segments.IN2_Segment insuranceAdditionalInfoField;
        /// <summary>
        /// Parser sets this to an array that may be empty but is never null. It stays null only
        /// when the parameterless constructor is used and nothing assigns it.
        /// </summary>
        private HL7.Segments.IN3_Segment[] insuranceAdditionalInfoCertField;
        /// <summary>
        /// Behaves like the IN3 array: empty rather than null after parsing, and null only if the
        /// group was never parsed or set.
        /// </summary>
        private HL7.Segments.ROL_Segment[] roleField;
        
        public HL7.Segments.IN1_Segment insurance
        {
            get
            {
                return this.insuranceField;
            }
            set
            {
                this.insuranceField = value;
            }
        }
        public HL7.Segments.IN2_Segment insuranceAdditionalInfo
        {
            get
            {
                return this.insuranceAdditionalInfoField;
            }
            set
            {
                this.insuranceAdditionalInfoField = value;
            }
        }
        public HL7.Segments.IN3_Segment[] insuranceAdditionalInfoCert
        {
            get
            {
                return this.insuranceAdditionalInfoCertField;
            }
            set
            {
                this.insuranceAdditionalInfoCertField = value;
            }
        }
        public HL7.Segments.ROL_Segment[] role
        {
            get
            {
                return this.roleField;
            }
            set
            {
                this.roleField = value;
            }
        }
        
        /// <summary>
        /// Leaves every member null, so a group can be built in code and then serialized.
        /// StructureToString skips null members.
        /// </summary>
        public ADT_A05_INSURANCE_Structure()
            : base()
        {
        }
        
        /// <summary>
        /// Uses the standard HL7 default delimiters: '|' between fields, then component '^',
        /// repetition '~', escape '\\' and subcomponent '&amp;', in that order.
        /// </summary>
        public ADT_A05_INSURANCE_Structure(string[] segments)
            : base()
        {
            StructureParser(segments, '|', new char[] {
                        '^',
                        '~',
                        '\\',
                        '&'});
        }
        
        /// <summary>
        /// Lets a caller pass the delimiters declared by the message being read instead of the
        /// defaults.
        /// </summary>
        public ADT_A05_INSURANCE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
            : base()
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }
        
        /// <summary>
        /// Takes each kind of segment only at its own place in the order. The first code out of
        /// that order ends the read, and the rest of the array stays unread without an error. For
        /// example, [IN1, ROL, IN3] sets insurance, finds no IN2 and no IN3, reads the ROL into
        /// role, and then stops at the IN3, so insuranceAdditionalInfoCert ends up empty.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Needs at least one segment, and every segment it reaches must be at least three
            // characters long; otherwise the indexer or Substring throws. After each read, curSeg
            // becomes the next code, or "" past the end, so every later check fails cleanly.
            int pos = 0;            string curSeg = segments[pos].Substring(0, 3);            System.Collections.Generic.List<HL7.Segments.IN3_Segment> in3list = new System.Collections.Generic.List<HL7.Segments.IN3_Segment>();            System.Collections.Generic.List<HL7.Segments.ROL_Segment> rollist = new System.Collections.Generic.List<HL7.Segments.ROL_Segment>();            if ((curSeg == "IN1"))
            {
                insurance = new HL7.Segments.IN1_Segment(segments[pos++], fieldSeperator, encodingChars);                curSeg = ((pos < segments.Length) 
                            ? segments[pos].Substring(0, 3) 
                            : "");
            }
            // This slot holds one segment only. A second IN2 in a row is not read, and it ends the
            // parse like any other out-of-order code.
            if ((curSeg == "IN2"))
            {
                insuranceAdditionalInfo = new HL7.Segments.IN2_Segment(segments[pos++], fieldSeperator, encodingChars);                curSeg = ((pos < segments.Length) 
                            ? segments[pos].Substring(0, 3) 
                            : "");
            }
            // A repeating segment loops until the next code differs. If there are no occurrences,
            // the list stays empty.
            while ((curSeg == "IN3"))
            {
                in3list.Add(new HL7.Segments.IN3_Segment(segments[pos++], fieldSeperator, encodingChars));                curSeg = ((pos < segments.Length) 
                            ? segments[pos].Substring(0, 3) 
                            : "");
            }
            while ((curSeg == "ROL"))
            {
                rollist.Add(new HL7.Segments.ROL_Segment(segments[pos++], fieldSeperator, encodingChars));                curSeg = ((pos < segments.Length) 
                            ? segments[pos].Substring(0, 3) 
                            : "");
            }
            
            // Every list is converted, even an empty one, so both arrays are non-null after any
            // parse.
            insuranceAdditionalInfoCert = in3list.ToArray();
            
            role = rollist.ToArray();
        }
        
        /// <summary>
        /// Returns true for each of the four codes this group can hold. The comparison is exact and
        /// case-sensitive, on the three-letter code.
        /// </summary>
        public static bool Contains(string str)
        {
            if ((str == "IN1"))
            {
                return true;
            }
            else
            {
                if ((str == "IN2"))
                {
                    return true;
                }
                else
                {
                    if ((str == "IN3"))
                    {
                        return true;
                    }
                    else
                    {
                        if ((str == "ROL"))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Only IN1 opens the group, so an IN2, IN3 or ROL on its own never counts as the start of
        /// a new insurance group.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if ((str == "IN1"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        
        /// <summary>
        /// Puts '\r', the HL7 segment separator, in front of each present segment, so the output
        /// starts with a carriage return; an IN1 plus one ROL gives "\rIN1...\rROL...". Null single
        /// segments and null or empty arrays add nothing, and a group with nothing set yields an
        /// empty string.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            System.Text.StringBuilder data = new System.Text.StringBuilder();            System.Text.StringBuilder buffer = new System.Text.StringBuilder();            char sep = '\r';            if ((insurance != null))
            {
                data.Append((sep + insurance.ToString(fieldSeperator, encodingChars)));
            }
            if ((insuranceAdditionalInfo != null))
            {
                data.Append((sep + insuranceAdditionalInfo.ToString(fieldSeperator, encodingChars)));
            }            if (((insuranceAdditionalInfoCert != null) 
                        && (System.Linq.Enumerable.Count<HL7.Segments.IN3_Segment>(insuranceAdditionalInfoCert) != 0)))
            {
                // Collects the repeats in buffer and appends them to data in one step. buffer is
                // then replaced so the ROL block starts out empty.
                foreach (HL7.Segments.IN3_Segment segment in insuranceAdditionalInfoCert)
                {
                    buffer.Append(sep);                    buffer.Append(segment.ToString(fieldSeperator, encodingChars));
                }                data.Append(buffer);                buffer = new System.Text.StringBuilder();
            }            if (((role != null) 
                        && (System.Linq.Enumerable.Count<HL7.Segments.ROL_Segment>(role) != 0)))
            {
                foreach (HL7.Segments.ROL_Segment segment in role)
                {
                    buffer.Append(sep);                    buffer.Append(segment.ToString(fieldSeperator, encodingChars));
                }                data.Append(buffer);                buffer = new System.Text.StringBuilder();
            }            return data.ToString();
        }
    }
}
