using System.Linq;
using System.Text;
using HL7.Segments;
using System.Collections.Generic;
namespace HL7.Structures
{
    /// <summary>
    /// RSP_K31_RESPONSE_ORDER_TIMING_Structure : Use When the Response Is Order Timing 
    /// </summary>
    public class RSP_K31_RESPONSE_ORDER_TIMING_Structure : Structure
    {
    	/// <summary>
		/// TQ1 : Timing/Quantity
		/// </summary>
		public TQ1_Segment timingQuantity { get; set; }
		/// <summary>
		/// TQ2 : Timing/Quantity Order Sequence
		/// </summary>
		public TQ2_Segment[] timingQuantityOrderSequence { get; set; }

		/// <summary>
	    /// Initialize a new instance of RSP_K31_RESPONSE_ORDER_TIMING_Structure
		/// </summary>		
		public RSP_K31_RESPONSE_ORDER_TIMING_Structure() : base() {}

		/// <summary>
	    /// Initialize a new instance of RSP_K31_RESPONSE_ORDER_TIMING_Structure and Parse the input
	    /// </summary>
		/// <param name="segments">
 		/// HL7 message segments
 		/// </param>
		public RSP_K31_RESPONSE_ORDER_TIMING_Structure(string[] segments) : base() 
	    {
	        this.StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'});
	    }

	    /// <summary>
        /// Initialize a new instance of RSP_K31_RESPONSE_ORDER_TIMING_Structure and Parse the input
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
        public RSP_K31_RESPONSE_ORDER_TIMING_Structure(string[] segments, char fieldSeperator, char[] encodingChars) 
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
            // Segment 0 must exist and be at least three characters long, or Substring throws.
            string segmentName = segments[index].Substring(0,3);

            // The TQ2 list always becomes an array, so after parsing it is empty rather than null.
            var timingQuantityOrderSequenceList = new List<TQ2_Segment>();

            
            // TQ1 is optional here. Without it, TQ2 segments are still read from index 0.
            if (segmentName == "TQ1")
            {
                this.timingQuantity = new TQ1_Segment(segments[index++], fieldSeperator, encodingChars);
                // "" marks the end of input and ends the TQ2 loop.
                segmentName = index < segments.Length  ? segments[index].Substring(0,3) : "";
            }
                
            
            // Only an unbroken run of TQ2 is read. Any other name ends the group.
            while (segmentName  == "TQ2")
            {
                timingQuantityOrderSequenceList.Add(new TQ2_Segment(segments[index++], fieldSeperator, encodingChars));
                segmentName = index < segments.Length  ? segments[index].Substring(0,3) : "";
            } 
		    this.timingQuantityOrderSequence = timingQuantityOrderSequenceList.ToArray();
		}

		/// <summary>
        /// Determines whether the string is part of this structure
        /// </summary>
        /// <param name="str">
		/// HL7 segment string that has to be tested
		/// </param>
		public static bool Contains (string str)
		{
		    if (str == "TQ1") {return true;}
		    else if (str == "TQ2") {return true;}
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
            // Only TQ1 marks the start of this group, even though TQ2 also belongs to it.
            if (str == "TQ1") {return true;}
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
            // A carriage return goes before every segment, including the first one.
            char segmentSeperator = '\r';
		    
            if (this.timingQuantity != null)
            {
               	messageString.Append(segmentSeperator + this.timingQuantity.ToString(fieldSeperator, encodingChars));
            }

            // Null and empty arrays both produce no TQ2 output.
            if (this.timingQuantityOrderSequence != null && this.timingQuantityOrderSequence.Count()!=0)
            {
                foreach(TQ2_Segment seg in this.timingQuantityOrderSequence){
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
