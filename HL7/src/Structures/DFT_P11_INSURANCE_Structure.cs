/*
 * Parses one insurance group (an optional IN1, an optional IN2, then any number of IN3 and ROL
 * segments) and writes it back as text. The constructors that take segments pass them to the
 * inherited StructureParser, with HL7's default delimiters when none are given. Parser fills the
 * properties in one pass with a single cursor. Contains and StartOfStructure let an enclosing
 * structure decide which segments belong here and where a new repeat begins. StructureToString
 * writes the parts in the same order Parser reads them, so segment order is kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
    public class DFT_P11_INSURANCE_Structure : Structure
    {
        public IN1_Segment insuranceGlobalAcrossAllFt1s { get; set; }
        public IN2_Segment insuranceAdditionalInfo { get; set; }
        /// <summary>
        /// Parser always sets the repeating parts, to an empty array when no segment matched. An
        /// object built with the parameterless constructor leaves them null, and StructureToString
        /// accepts that.
        /// </summary>
        public IN3_Segment[] insuranceAddLInfoCert { get; set; }
        public ROL_Segment[] role { get; set; }

        public DFT_P11_INSURANCE_Structure()
        { }

        public DFT_P11_INSURANCE_Structure(string[] segments)
        {
            // '|' separates fields; '^', '~', '\\' and '&' are HL7's default component,
            // repetition, escape and subcomponent characters.
            StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'});
        }


        public DFT_P11_INSURANCE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        } 

        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int i = 0;
            // The array must be non-empty and its first segment at least three characters long,
            // otherwise the index or Substring throws. Each branch below advances i and reloads s,
            // with "" past the end so no later check matches.
            string s = segments[i].Substring(0, 3);
            var tmpinsuranceAddLInfoCert = new List<IN3_Segment>();
            var tmprole = new List<ROL_Segment>();

            if (s == "IN1")
            {
                insuranceGlobalAcrossAllFt1s = new IN1_Segment(segments[i++], fieldSeperator, encodingChars);
                s = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }
            if (s == "IN2")
            {
                insuranceAdditionalInfo = new IN2_Segment(segments[i++], fieldSeperator, encodingChars);
                s = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }
            while (s== "IN3")
            {
                tmpinsuranceAddLInfoCert.Add(new IN3_Segment(segments[i++], fieldSeperator, encodingChars));
                s = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }
            // Segments are taken only in the fixed order IN1, IN2, IN3, ROL. For IN1, ROL, IN3 the
            // IN3 is never reached and is left unread.
            while (s== "ROL")
            {
                tmprole.Add(new ROL_Segment(segments[i++], fieldSeperator, encodingChars));
                s = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }
            insuranceAddLInfoCert = tmpinsuranceAddLInfoCert.ToArray();
            role = tmprole.ToArray();
        }

        public static bool Contains(string str)
        {
            if (str == "IN1") return true;
            if (str == "IN2") return true;
            if (str == "IN3") return true;
            if (str == "ROL") return true;
            return false;
        }

        public static bool StartOfStructure(string str)
        {
            if (str == "IN1") return true;
            return false;
        }

        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder messageString = new StringBuilder();
            StringBuilder structureString = new StringBuilder();
            char segmentSeparator = '\r';

            // Each segment is prefixed with '\r', so the result starts with a separator and has
            // none at the end; null or empty parts are skipped.
            if (insuranceGlobalAcrossAllFt1s != null) messageString.Append(segmentSeparator + insuranceGlobalAcrossAllFt1s.ToString(fieldSeperator, encodingChars));
            if (insuranceAdditionalInfo != null) messageString.Append(segmentSeparator + insuranceAdditionalInfo.ToString(fieldSeperator, encodingChars));
            if (insuranceAddLInfoCert != null && insuranceAddLInfoCert.Count() != 0)
            {
                foreach (var v in insuranceAddLInfoCert)
                {
                    structureString.Append(segmentSeparator);
                    structureString.Append(v.ToString(fieldSeperator, encodingChars));
                }
                messageString.Append(structureString);
                // The builder is emptied after each block so the next repeating part does not
                // append these segments a second time.
                structureString = new StringBuilder();
            }
            if (role != null && role.Count() != 0)
            {
                foreach (var v in role)
                {
                    structureString.Append(segmentSeparator);
                    structureString.Append(v.ToString(fieldSeperator, encodingChars));
                }
                messageString.Append(structureString);
                structureString = new StringBuilder();
            }
            return messageString.ToString();
        }

    }
}
