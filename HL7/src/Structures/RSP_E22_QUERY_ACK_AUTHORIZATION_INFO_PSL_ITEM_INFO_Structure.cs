using System.Linq;
using System.Text;
using HL7.Segments;
namespace HL7.Structures
{
    /// <summary>
    /// RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_PSL_ITEM_INFO_Structure : This Structure Supports The Product Service Line Item Information In The RSP_E22_QUERY_ACK_AUTHORIZATION_INFO Message. 
    /// </summary>
    public class RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_PSL_ITEM_INFO_Structure : Structure
    {
    	/// <summary>
		/// PSL : Product Service Line Item
		/// </summary>
		public PSL_Segment productServiceLineItem { get; set; }

		/// <summary>
	    /// Initialize a new instance of RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_PSL_ITEM_INFO_Structure
		/// </summary>		
		public RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_PSL_ITEM_INFO_Structure() : base() {}

		/// <summary>
	    /// Initialize a new instance of RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_PSL_ITEM_INFO_Structure and Parse the input
	    /// </summary>
		/// <param name="segments">
 		/// HL7 message segments
 		/// </param>
		public RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_PSL_ITEM_INFO_Structure(string[] segments) : base() 
	    {
	        this.StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'});
	    }

	    /// <summary>
        /// Initialize a new instance of RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_PSL_ITEM_INFO_Structure and Parse the input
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
        public RSP_E22_QUERY_ACK_AUTHORIZATION_INFO_PSL_ITEM_INFO_Structure(string[] segments, char fieldSeperator, char[] encodingChars) 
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
            // The first segment must be present and at least three characters long.
            string segmentName = segments[index].Substring(0,3);

            
            // A group holds at most one PSL. Other segments leave productServiceLineItem null.
            if (segmentName == "PSL")
            {
                this.productServiceLineItem = new PSL_Segment(segments[index++], fieldSeperator, encodingChars);
                // The computed name is not used again, because PSL is the only member of this
                // group.
                segmentName = index < segments.Length  ? segments[index].Substring(0,3) : "";
            }
                
		}

		/// <summary>
        /// Determines whether the string is part of this structure
        /// </summary>
        /// <param name="str">
		/// HL7 segment string that has to be tested
		/// </param>
		public static bool Contains (string str)
		{
		    if (str == "PSL") {return true;}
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
            // PSL both starts this group and is its only member.
            if (str == "PSL") {return true;}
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
            // The segment is written with a leading carriage return. If no PSL is set, the result
            // is empty.
            char segmentSeperator = '\r';
		    
            if (this.productServiceLineItem != null)
            {
               	messageString.Append(segmentSeperator + this.productServiceLineItem.ToString(fieldSeperator, encodingChars));
            }
            return messageString.ToString();
        }
    }
}
