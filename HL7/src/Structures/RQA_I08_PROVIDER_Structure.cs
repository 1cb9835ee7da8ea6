using System.Linq;
using System.Text;
using HL7.Segments;
using System.Collections.Generic;
namespace HL7.Structures
{
    /// <summary>
    /// RQA_I08_PROVIDER_Structure : Provider Group
    /// </summary>
    public class RQA_I08_PROVIDER_Structure : Structure
    {
    	/// <summary>
		/// PRD : Provider Data
		/// </summary>
		public PRD_Segment providerData { get; set; }
		/// <summary>
		/// CTD : Contact Data
		/// </summary>
		public CTD_Segment[] contactData { get; set; }

		/// <summary>
	    /// Initialize a new instance of RQA_I08_PROVIDER_Structure
		/// </summary>		
		public RQA_I08_PROVIDER_Structure() : base() {}

		/// <summary>
	    /// Initialize a new instance of RQA_I08_PROVIDER_Structure and Parse the input
	    /// </summary>
		/// <param name="segments">
 		/// HL7 message segments
 		/// </param>
		public RQA_I08_PROVIDER_Structure(string[] segments) : base() 
	    {
	        this.StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'});
	    }

	    /// <summary>
        /// Initialize a new instance of RQA_I08_PROVIDER_Structure and Parse the input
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
        public RQA_I08_PROVIDER_Structure(string[] segments, char fieldSeperator, char[] encodingChars) 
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
            // Segment 0 must exist and be at least three characters long.
            string segmentName = segments[index].Substring(0,3);

            // contactData always ends up as an array after parsing, and is empty when no CTD
            // follows.
            var contactDataList = new List<CTD_Segment>();

            
            // PRD is optional. Without it, CTD segments are still collected from index 0.
            if (segmentName == "PRD")
            {
                this.providerData = new PRD_Segment(segments[index++], fieldSeperator, encodingChars);
                // "" at the end of input stops the CTD loop.
                segmentName = index < segments.Length  ? segments[index].Substring(0,3) : "";
            }
                
            
            // Only consecutive CTD segments are taken. Parsing stops at the first other name.
            while (segmentName  == "CTD")
            {
                contactDataList.Add(new CTD_Segment(segments[index++], fieldSeperator, encodingChars));
                segmentName = index < segments.Length  ? segments[index].Substring(0,3) : "";
            } 
		    this.contactData = contactDataList.ToArray();
		}

		/// <summary>
        /// Determines whether the string is part of this structure
        /// </summary>
        /// <param name="str">
		/// HL7 segment string that has to be tested
		/// </param>
		public static bool Contains (string str)
		{
		    if (str == "PRD") {return true;}
		    else if (str == "CTD") {return true;}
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
            // Only PRD starts this group, even though Contains also accepts CTD.
            if (str == "PRD") {return true;}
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
            // Each segment gets a leading carriage return, so non-empty output begins with '\r'.
            char segmentSeperator = '\r';
		    
            if (this.providerData != null)
            {
               	messageString.Append(segmentSeperator + this.providerData.ToString(fieldSeperator, encodingChars));
            }

            // A null or empty contact array adds nothing.
            if (this.contactData != null && this.contactData.Count()!=0)
            {
                foreach(CTD_Segment seg in this.contactData){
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
