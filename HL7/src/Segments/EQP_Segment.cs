/*
 * Holds the five fields of an EQP segment as typed values and converts between them and delimited
 * text. A constructor that takes a string passes it and the delimiters to the base SegmentParser.
 * Parser fills each property from its field position. The parameterless constructor leaves every
 * field null for the caller to set. SegmentToString writes the fields back in the same order, so
 * the switch indexes in Parser and the order of the blocks in SegmentToString must stay in step
 * for a value to keep its position.
 */
namespace HL7.Segments
{
    public class EQP_Segment:Segment
    {
        /// <summary>
        /// Each field holds one parsed field. Null means the field was empty in the parsed text or
        /// was never set, and SegmentToString then writes only that field's separator.
        /// </summary>
        HL7.DataTypes.CWE_DataType m_eventType;			
        HL7.DataTypes.ST_DataType m_fileName;			
        HL7.DataTypes.DTM_DataType m_startDateTime;			
        HL7.DataTypes.DTM_DataType m_endDateTime;			
        HL7.DataTypes.FT_DataType m_transactionData;
        
        
        #region Properties
        public HL7.DataTypes.CWE_DataType eventType
        { 
            get{ return this.m_eventType;}
            set{this.m_eventType = value;}
        }
        public HL7.DataTypes.ST_DataType fileName
        { 
            get{ return this.m_fileName;}
            set{this.m_fileName = value;}
        }
        public HL7.DataTypes.DTM_DataType startDateTime
        { 
            get{ return this.m_startDateTime;}
            set{this.m_startDateTime = value;}
        }
        public HL7.DataTypes.DTM_DataType endDateTime
        { 
            get{ return this.m_endDateTime;}
            set{this.m_endDateTime = value;}
        }
        public HL7.DataTypes.FT_DataType transactionData
        { 
            get{ return this.m_transactionData;}
            set{this.m_transactionData = value;}
        }
        #endregion
        #region constructors
        /// <summary>
        /// Leaves every field null. Serializing it with the default '|' gives "EQP|||||", which is
        /// the header plus four separators, so all five positions are present and empty.
        /// </summary>
        public EQP_Segment()
        {
            
        }
        /// <param name="str">the string to be parsed</param>
        public EQP_Segment(string str)
        {
            // Uses '|' between fields and the four encoding characters in the order every DataType
            // constructor here receives them. Text that uses other delimiters needs the
            // three-argument overload.
            this.SegmentParser(str, '|', new char[4]{'^','~','\\','&'});
        }
        /// <param name="str">the string to be parsed</param>
        /// <param name="fildSeperator">the char that seperats the fields</param>
        ///<param name="encodingChars">char array of encoding charachters</param>
        public EQP_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            // Takes the field separator and the encoding array from the caller. Parsing and
            // serializing must use the same set of delimiters, or the fields will not split where
            // they were joined.
            this.SegmentParser(str, fieldSeperator, encodingChars);
        }
        #endregion
        #region Methods
        /// <summary>
        /// Maps each split field to a property by its zero-based index, where index 0 is the field
        /// SegmentToString writes straight after "EQP|" and index 4 is the last. Indexes above 4
        /// fall through the switch and are dropped. Each DataType gets the whole encodingChars
        /// array so that it can split its own components.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            string[] fields = this.RemoveSegHeadAndSplit(str, fieldSeperator);
            for(int i=0;i<fields.Length;i++)
            {
                // An empty string counts as absent. No object is built for it, so the property
                // keeps whatever value it already had, which is null on a new instance.
                if(fields[i]!="")
                {
                    switch(i)
                    {
                        case 0: this.eventType=new HL7.DataTypes.CWE_DataType(fields[i],encodingChars, false); break;
                        case 1: this.fileName=new HL7.DataTypes.ST_DataType(fields[i],encodingChars, false); break;
                        case 2: this.startDateTime=new HL7.DataTypes.DTM_DataType(fields[i],encodingChars, false); break;
                        case 3: this.endDateTime=new HL7.DataTypes.DTM_DataType(fields[i],encodingChars, false); break;
                        case 4: this.transactionData=new HL7.DataTypes.FT_DataType(fields[i],encodingChars, false); break;
                    }
                }
            }
        }
        /// <param name="fildSeperator">the char that seperats the fields</param>
  	    protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // segmentStr collects the finished text, while helpStr holds the current field plus
            // any separator held back from a null field. A held separator is written ahead of the
            // next field, so positions still line up. For example, with only startDateTime set to
            // X the result is "EQP|||X||".
            System.Text.StringBuilder segmentStr = new System.Text.StringBuilder();
            System.Text.StringBuilder helpStr = new System.Text.StringBuilder();
            char tempFieldSeperator = fieldSeperator;
            segmentStr.Append("EQP"+tempFieldSeperator);
            if(this.eventType!=null)
            {
                helpStr.Append(this.eventType.ToString(encodingChars, false));
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
            }
            else
            {
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
            }
            if(this.fileName!=null)
            {
                helpStr.Append(tempFieldSeperator);
                helpStr.Append(this.fileName.ToString(encodingChars, false));
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
            }
            else
            {
                // Held back rather than written. The startDateTime block flushes helpStr in both
                // branches, so this separator always lands in front of that field.
                helpStr.Append(tempFieldSeperator);
            }
            if(this.startDateTime!=null)
            {
                helpStr.Append(tempFieldSeperator);
                helpStr.Append(this.startDateTime.ToString(encodingChars, false));
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
            }
            else
            {
                helpStr.Append(tempFieldSeperator);
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
            }
            if(this.endDateTime!=null)
            {
                helpStr.Append(tempFieldSeperator);
                helpStr.Append(this.endDateTime.ToString(encodingChars, false));
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
            }
            else
            {
                // Held back in the same way. The transactionData block flushes in both branches,
                // so the separator is written before that field's own separator.
                helpStr.Append(tempFieldSeperator);
            }
            if(this.transactionData!=null)
            {
                helpStr.Append(tempFieldSeperator);
                helpStr.Append(this.transactionData.ToString(encodingChars, false));
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
            }
            else
            {
                // The last block flushes whatever is pending as well, so trailing null fields
                // still leave their separators and the output always spans all five positions.
                helpStr.Append(tempFieldSeperator);
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
            }
            return segmentStr.ToString();
        }
        #endregion
    }
}
