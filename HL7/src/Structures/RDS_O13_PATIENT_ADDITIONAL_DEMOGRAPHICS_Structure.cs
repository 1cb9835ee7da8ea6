using System.Linq;
using System.Text;
using HL7.Segments;
using System.Collections.Generic;
namespace HL7.Structures
{
    /// <summary>
    /// RDS_O13_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure : Patient Additional Demographics
    /// </summary>
    public class RDS_O13_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure : Structure
    {
    	/// <summary>
		/// PD1 : Patient Additional Demographic
		/// </summary>
		public PD1_Segment additionalDemographics { get; set; }
		/// <summary>
		/// PRT : Participation Information
		/// </summary>
		public PRT_Segment[] participationForAdditionalDemographics { get; set; }

		/// <summary>
	    /// Initialize a new instance of RDS_O13_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure
		/// </summary>		
		public RDS_O13_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure() : base() {}

		/// <summary>
	    /// Initialize a new instance of RDS_O13_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure and Parse the input
	    /// </summary>
		/// <param name="segments">
 		/// HL7 message segments
 		/// </param>
		public RDS_O13_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure(string[] segments) : base() 
	    {
	        this.StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'});
	    }

	    /// <summary>
        /// Initialize a new instance of RDS_O13_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure and Parse the input
        /// </summary>
        /// <param name="segments">
 		/// HL7 message segments
 		/// </param>
	    /// <param name="fieldSeperator">
        /// HL7 message Field Separator
        /// </param>
        /// <param name="encodingChars">
        /// HL7 message encoding Chars
        /// </param>
        public RDS_O13_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure(string[] segments, char fieldSeperator, char[] encodingChars) 
	    {
	        this.StructureParser(segments, fieldSeperator, encodingChars);
	    }

        /* </summary>
        /// This will Parse the message. 
        /// </summary>
 		/// <param name="segments">
 		/// HL7 message segments
 		/// </param>
        /// <param name="fieldSeperator">
        /// HL7 message Field Separator
        /// </param>
        /// <param name="encodingChars">
        /// HL7 message encoding Chars
        /// </param> */
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) 
        {
            int index = 0;
            // Segment 0 must be present and at least three characters long, or Substring throws.
            string segmentName = segments[index].Substring(0,3);

            // The PRT array is always assigned after parsing, so it is empty rather than null when
            // no PRT follows.
            var participationForAdditionalDemographicsList = new List<PRT_Segment>();

            
            // PD1 is optional. Without it, PRT segments are still read starting at index 0.
            if (segmentName == "PD1")
            {
                this.additionalDemographics = new PD1_Segment(segments[index++], fieldSeperator, encodingChars);
                // "" at the end of the array ends the PRT loop.
                segmentName = index < segments.Length  ? segments[index].Substring(0,3) : "";
            }
                
            
            // Only an unbroken run of PRT is taken. Any other name, or the end of input, stops it.
            while (segmentName  == "PRT")
            {
                participationForAdditionalDemographicsList.Add(new PRT_Segment(segments[index++], fieldSeperator, encodingChars));
                segmentName = index < segments.Length  ? segments[index].Substring(0,3) : "";
            } 
		    this.participationForAdditionalDemographics = participationForAdditionalDemographicsList.ToArray();
		}

		/// <summary>
        /// Determines whether the string is part of this structure
        /// </summary>
        /// <param name="str">
		/// HL7 segment string that has to be tested
		/// </param>
		public static bool Contains (string str)
		{
		    if (str == "PD1") {return true;}
		    else if (str == "PRT") {return true;}
		    return false;
		}

        /// <summary>
        /// Determines whether the string is "The Part" that indicate the begining of this structure
        /// </summary>
        /// <param name="str">
        /// HL7 segment string that has to be tested
        /// </param>
        public static bool StartOfStructure(string str) 
        {
            // Only PD1 starts this group, even though Contains also accepts PRT.
            if (str == "PD1") {return true;}
            return false;
        }

        /// <summary>
        /// This will get the HL7 encoded message from DataType structure. 
        /// </summary>
        /// <param name="fieldSeperator">
        /// HL7 message Field Separator
        /// </param>
        /// <param name="encodingChars">
        /// HL7 message encoding Chars
        /// </param>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            System.Text.StringBuilder messageString = new StringBuilder();
            System.Text.StringBuilder val = new StringBuilder();
            // A carriage return is written before every segment, the first one included.
            char segmentSeperator = '\r';
		    
            if (this.additionalDemographics != null)
            {
               	messageString.Append(segmentSeperator + this.additionalDemographics.ToString(fieldSeperator, encodingChars));
            }

            // A null or empty participation array writes nothing.
            if (this.participationForAdditionalDemographics != null && this.participationForAdditionalDemographics.Count()!=0)
            {
                foreach(PRT_Segment seg in this.participationForAdditionalDemographics){
                    val.Append(segmentSeperator);
            	    val.Append(seg.ToString(fieldSeperator, encodingChars));
            	}
            	messageString.Append(val);
            	val = new StringBuilder();
            }
            return messageString.ToString();
        }
    }
}
