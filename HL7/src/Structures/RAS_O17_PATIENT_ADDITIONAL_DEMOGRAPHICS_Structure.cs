/*
 * Holds the optional PD1 additional demographics segment of a RAS_O17 patient and the PRT
 * participation segments that follow it. Both are parsed from raw segment strings and written back
 * out in the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
	public class RAS_O17_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure : Structure
    {
        public PD1_Segment additionalDemographics { get; set; }
        public PRT_Segment[] participationForAdditionalDemographics { get; set; }
        
        public RAS_O17_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure() : base()
        {
        }
        
        public RAS_O17_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure(string[] segments) : base()
        {
            StructureParser(segments, '|', new char[] {'^' , '~' , '\\' , '&' } );
        }

        public RAS_O17_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure(string[] segments, char fieldSeperator, char[] encodingChars) : base()
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }
        
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            var i = 0;
            // The segment type comes from the first three characters; an empty array or a shorter
            // segment throws.
            var currStr = segments[i].Substring(0, 3);

            var participationForAdditionalDemographicsTmp = new List<PRT_Segment>();

            // With [PD1, PRT, PRT] this yields one PD1 and two PRT entries; with [PRT],
            // additionalDemographics stays null and the PRT is still read.
            if (currStr == "PD1")
            {
                additionalDemographics = new PD1_Segment(segments[i++], fieldSeperator, encodingChars );
                currStr = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            // Parsing stops at the first segment that is not PRT, and anything after it is not
            // read.
            while (currStr == "PRT")
            {
                participationForAdditionalDemographicsTmp.Add(new PRT_Segment(segments[i++], fieldSeperator, encodingChars ));
                currStr = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            
            // The array is non-null after parsing, and empty when no PRT followed.
            participationForAdditionalDemographics = participationForAdditionalDemographicsTmp.ToArray();
        }

        /// <summary>
        /// Tells an enclosing parser which segment codes belong to this group; only PD1 marks the
        /// start of a new one.
        /// </summary>
        public static bool Contains(string str)
        {
            if (str == "PD1") return true;
            if (str == "PRT") return true;
            return false;
        }

        public static bool StartOfStructure(string str)
        {
            if (str == "PD1") return true;
            return false;
        }

        /// <summary>
        /// Every segment is prefixed with '\r', so the result begins with a carriage return; with
        /// nothing set, it is an empty string.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            var structureStr = new StringBuilder();
            var sb = new StringBuilder();
            var c = '\r' ; 
            if (additionalDemographics != null ) structureStr.Append(c + additionalDemographics.ToString(fieldSeperator, encodingChars)); 
            if (participationForAdditionalDemographics != null && participationForAdditionalDemographics.Count() > 0) 
            { 
                foreach(var i in participationForAdditionalDemographics) 
                { 
                    sb.Append(c); 
                    sb.Append(i.ToString(fieldSeperator, encodingChars)); 
                } 
                structureStr.Append(sb); 
                sb = new StringBuilder(); 
            } 
            return structureStr.ToString();
        }
	}
}
