using System.Linq;
using System.Text;
using HL7.Segments;
using System.Collections.Generic;
namespace HL7.Structures
{
    /// <summary>
    /// SDR_S32_ANTIMICROBIAL_DEVICE_CYCLE_DATA_Structure : Use To Return Antimicrobial Device Cycle(S) Data Message
    /// </summary>
    public class SDR_S32_ANTIMICROBIAL_DEVICE_CYCLE_DATA_Structure : Structure
    {
    	/// <summary>
		/// SDD : Sterilization Device Data
		/// </summary>
		public SDD_Segment sterilizationDevice { get; set; }
		/// <summary>
		/// SCD : Sterilization Cycle Data
		/// </summary>
		public SCD_Segment[] sterilizationCycle { get; set; }

		/// <summary>
	    /// Initialize a new instance of SDR_S32_ANTIMICROBIAL_DEVICE_CYCLE_DATA_Structure
		/// </summary>		
		public SDR_S32_ANTIMICROBIAL_DEVICE_CYCLE_DATA_Structure() : base() {}

		/// <summary>
	    /// Initialize a new instance of SDR_S32_ANTIMICROBIAL_DEVICE_CYCLE_DATA_Structure and Parse the input
	    /// </summary>
		/// <param name="segments">
 		/// HL7 message segments
 		/// </param>
		public SDR_S32_ANTIMICROBIAL_DEVICE_CYCLE_DATA_Structure(string[] segments) : base() 
	    {
	        this.StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'});
	    }

	    /// <summary>
        /// Initialize a new instance of SDR_S32_ANTIMICROBIAL_DEVICE_CYCLE_DATA_Structure and Parse the input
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
        public SDR_S32_ANTIMICROBIAL_DEVICE_CYCLE_DATA_Structure(string[] segments, char fieldSeperator, char[] encodingChars) 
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
            // The first segment must exist and have at least three characters. The first three
            // characters are its name.
            string segmentName = segments[index].Substring(0,3);

            // The list is always turned into an array, so after parsing sterilizationCycle is
            // empty rather than null when no SCD follows.
            var sterilizationCycleList = new List<SCD_Segment>();

            
            // SDD is optional. If the first segment is not SDD, parsing goes on to look for SCD at
            // index 0.
            if (segmentName == "SDD")
            {
                this.sterilizationDevice = new SDD_Segment(segments[index++], fieldSeperator, encodingChars);
                // An empty name at the end of the array stops the loop below instead of indexing
                // past the end.
                segmentName = index < segments.Length  ? segments[index].Substring(0,3) : "";
            }
                
            
            // Only consecutive SCD segments are taken. Parsing stops at the first other name, and
            // any later segments are ignored here.
            while (segmentName  == "SCD")
            {
                sterilizationCycleList.Add(new SCD_Segment(segments[index++], fieldSeperator, encodingChars));
                segmentName = index < segments.Length  ? segments[index].Substring(0,3) : "";
            } 
		    this.sterilizationCycle = sterilizationCycleList.ToArray();
		}

		/// <summary>
        /// Determines whether the string is part of this structure
        /// </summary>
        /// <param name="str">
		/// HL7 segment string that has to be tested
		/// </param>
		public static bool Contains (string str)
		{
		    if (str == "SDD") {return true;}
		    else if (str == "SCD") {return true;}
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
            // Only SDD starts this group, even though Contains also accepts SCD.
            if (str == "SDD") {return true;}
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
            // Every segment is written with a leading carriage return, so a non-empty result
            // always begins with '\r'.
            char segmentSeperator = '\r';
		    
            if (this.sterilizationDevice != null)
            {
               	messageString.Append(segmentSeperator + this.sterilizationDevice.ToString(fieldSeperator, encodingChars));
            }

            // A null or empty array writes nothing, so the output then holds only the SDD segment,
            // if any.
            if (this.sterilizationCycle != null && this.sterilizationCycle.Count()!=0)
            {
                foreach(SCD_Segment seg in this.sterilizationCycle){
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
