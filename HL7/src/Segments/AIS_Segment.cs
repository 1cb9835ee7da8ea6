/*
 * Holds one appointment service segment as twelve typed properties and converts between those
 * properties and delimited text. The string constructors pass the text and delimiters to the base
 * class's SegmentParser. The Parser override builds one data-type object for each non-empty field,
 * and splits the last two fields on the repetition character into lists. SegmentToString walks the
 * same twelve properties in the same order to rebuild the text. While it does so, it holds the
 * separators of absent fields in a side buffer, so that absent trailing fields are left out. Both
 * methods give every data type the same encoding characters and the flag false.
 */
namespace HL7.Segments
{
    /// <summary>
    /// Appointment service segment. There are twelve fields, and only the two
    /// supplemental-information fields repeat.
    /// </summary>
    public class AIS_Segment:Segment
    {
        /// <summary>
        /// Field index 0. Each field stays null until a parse or a setter fills it, and the writer
        /// treats null as an absent field.
        /// </summary>
        HL7.DataTypes.SI_DataType m_setIdAis;			
        HL7.DataTypes.ID_DataType m_segmentActionCode;			
        HL7.DataTypes.CWE_DataType m_universalServiceIdentifier;			
        HL7.DataTypes.DTM_DataType m_startDateTime;			
        /// <summary>
        /// The offset and its units, and the duration and its units, are stored independently.
        /// Nothing in this class checks that a number comes with matching units.
        /// </summary>
        HL7.DataTypes.NM_DataType m_startDateTimeOffset;			
        HL7.DataTypes.CNE_DataType m_startDateTimeOffsetUnits;			
        HL7.DataTypes.NM_DataType m_duration;			
        HL7.DataTypes.CNE_DataType m_durationUnits;			
        HL7.DataTypes.CWE_DataType m_allowSubstitutionCode;			
        HL7.DataTypes.CWE_DataType m_fillerStatusCode;			
        /// <summary>
        /// Field index 10. It can be null when set through the property, and the writer then
        /// handles it the same way as an empty array.
        /// </summary>
        HL7.DataTypes.CWE_DataType[] m_placerSupplementalServiceInformation;			
        HL7.DataTypes.CWE_DataType[] m_fillerSupplementalServiceInformation;
        
        
        #region Properties
        /// <summary>
        /// These properties are plain get/set pairs with no checks. Assigning null to any of them
        /// makes SegmentToString treat that field as absent.
        /// </summary>
        public HL7.DataTypes.SI_DataType setIdAis
        { 
            get{ return this.m_setIdAis;}
            set{this.m_setIdAis = value;}
        }
        public HL7.DataTypes.ID_DataType segmentActionCode
        { 
            get{ return this.m_segmentActionCode;}
            set{this.m_segmentActionCode = value;}
        }
        public HL7.DataTypes.CWE_DataType universalServiceIdentifier
        { 
            get{ return this.m_universalServiceIdentifier;}
            set{this.m_universalServiceIdentifier = value;}
        }
        public HL7.DataTypes.DTM_DataType startDateTime
        { 
            get{ return this.m_startDateTime;}
            set{this.m_startDateTime = value;}
        }
        public HL7.DataTypes.NM_DataType startDateTimeOffset
        { 
            get{ return this.m_startDateTimeOffset;}
            set{this.m_startDateTimeOffset = value;}
        }
        public HL7.DataTypes.CNE_DataType startDateTimeOffsetUnits
        { 
            get{ return this.m_startDateTimeOffsetUnits;}
            set{this.m_startDateTimeOffsetUnits = value;}
        }
        public HL7.DataTypes.NM_DataType duration
        { 
            get{ return this.m_duration;}
            set{this.m_duration = value;}
        }
        public HL7.DataTypes.CNE_DataType durationUnits
        { 
            get{ return this.m_durationUnits;}
            set{this.m_durationUnits = value;}
        }
        public HL7.DataTypes.CWE_DataType allowSubstitutionCode
        { 
            get{ return this.m_allowSubstitutionCode;}
            set{this.m_allowSubstitutionCode = value;}
        }
        public HL7.DataTypes.CWE_DataType fillerStatusCode
        { 
            get{ return this.m_fillerStatusCode;}
            set{this.m_fillerStatusCode = value;}
        }
        /// <summary>
        /// The getter returns the stored array reference itself, so changes made to its items show
        /// up in the next SegmentToString call.
        /// </summary>
        public HL7.DataTypes.CWE_DataType[] placerSupplementalServiceInformation
        { 
            get{ return this.m_placerSupplementalServiceInformation;}
            set{this.m_placerSupplementalServiceInformation = value;}
        }
        public HL7.DataTypes.CWE_DataType[] fillerSupplementalServiceInformation
        { 
            get{ return this.m_fillerSupplementalServiceInformation;}
            set{this.m_fillerSupplementalServiceInformation = value;}
        }
        #endregion
        #region constructors
        /// <summary>
        /// All twelve fields stay null here, so SegmentToString on a fresh instance returns
        /// "AIS|||": three separators for the first three fields, and nothing after them.
        /// </summary>
        public AIS_Segment()
        {
            
        }
        /// <param name="str">the string to be parsed</param>
        public AIS_Segment(string str)
        {
            // Default delimiters: '|' for fields, and '^', '~', '\\', '&' as the encoding
            // characters. Index 1 supplies the repetition join character.
            this.SegmentParser(str, '|', new char[4]{'^','~','\\','&'});
        }
        /// <param name="str">the string to be parsed</param>
        /// <param name="fildSeperator">the char that seperats the fields</param>
        ///<param name="encodingChars">char array of encoding charachters</param>
        public AIS_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            // Use this form when the message declares its own delimiters. The same encodingChars
            // array is passed on to every data-type constructor.
            this.SegmentParser(str, fieldSeperator, encodingChars);
        }
        #endregion
        #region Methods
        /// <summary>
        /// The field index chooses the property. Indices 0 to 9 are scalars and indices 10 and 11
        /// go into lists, and anything past 11 is ignored.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // After parsing, both repeating properties are arrays, possibly empty, and never null.
            System.Collections.Generic.List<HL7.DataTypes.CWE_DataType> _placerSupplementalServiceInformation = new System.Collections.Generic.List<HL7.DataTypes.CWE_DataType>();
            System.Collections.Generic.List<HL7.DataTypes.CWE_DataType> _fillerSupplementalServiceInformation = new System.Collections.Generic.List<HL7.DataTypes.CWE_DataType>();
            // The switch treats index 0 as setIdAis, which is the value the writer places right
            // after the name and first separator. Parsing and writing stay aligned only while this
            // array keeps fields in that order.
            string[] fields = this.RemoveSegHeadAndSplit(str, fieldSeperator);
            for(int i=0;i<fields.Length;i++)
            {
                // Empty fields are skipped, so an absent scalar stays null.
                if(fields[i]!="")
                {
                    // Scalar properties are assigned but never cleared, so a field left empty
                    // keeps whatever value the property held before this call.
                    switch(i)
                    {
                        // Each case passes the raw field text and the full encoding array
                        // unchanged to the constructor of that field's data type.
                        case 0: this.setIdAis=new HL7.DataTypes.SI_DataType(fields[i],encodingChars, false); break;
                        case 1: this.segmentActionCode=new HL7.DataTypes.ID_DataType(fields[i],encodingChars, false); break;
                        case 2: this.universalServiceIdentifier=new HL7.DataTypes.CWE_DataType(fields[i],encodingChars, false); break;
                        case 3: this.startDateTime=new HL7.DataTypes.DTM_DataType(fields[i],encodingChars, false); break;
                        case 4: this.startDateTimeOffset=new HL7.DataTypes.NM_DataType(fields[i],encodingChars, false); break;
                        case 5: this.startDateTimeOffsetUnits=new HL7.DataTypes.CNE_DataType(fields[i],encodingChars, false); break;
                        case 6: this.duration=new HL7.DataTypes.NM_DataType(fields[i],encodingChars, false); break;
                        case 7: this.durationUnits=new HL7.DataTypes.CNE_DataType(fields[i],encodingChars, false); break;
                        case 8: this.allowSubstitutionCode=new HL7.DataTypes.CWE_DataType(fields[i],encodingChars, false); break;
                        case 9: this.fillerStatusCode=new HL7.DataTypes.CWE_DataType(fields[i],encodingChars, false); break;
                        // An empty repetition still becomes an item. For example, "A~~B" splits
                        // into "A", "" and "B", and a data-type object is built from the empty
                        // string.
                        case 10: foreach(string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) _placerSupplementalServiceInformation.Add(new HL7.DataTypes.CWE_DataType(rep,encodingChars, false)); break;
                        case 11: foreach(string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) _fillerSupplementalServiceInformation.Add(new HL7.DataTypes.CWE_DataType(rep,encodingChars, false)); break;
                    }
                }
            }
            // Assigned after the loop, so a constructor exception part way leaves the earlier
            // values unchanged.
            this.placerSupplementalServiceInformation = _placerSupplementalServiceInformation.ToArray();
            this.fillerSupplementalServiceInformation = _fillerSupplementalServiceInformation.ToArray();
        }
        /// <param name="fildSeperator">the char that seperats the fields</param>
  	    protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // segmentStr holds the finished text. helpStr holds the separators of absent fields
            // that have not been written yet, and also the current field while it is being built.
            System.Text.StringBuilder segmentStr = new System.Text.StringBuilder();
            System.Text.StringBuilder helpStr = new System.Text.StringBuilder();
            char tempFieldSeperator = fieldSeperator;
            // The name comes first. Each field, setIdAis included, writes its own separator
            // in front.
            segmentStr.Append("AIS");
            // The first three fields always reach the output, because setIdAis and
            // universalServiceIdentifier write to segmentStr in both branches. As a result, every
            // result has at least three separators after the name.
            if(this.setIdAis!=null)
            {
                helpStr.Append(tempFieldSeperator);
                helpStr.Append(this.setIdAis.ToString(encodingChars, false));
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
            }
            else
            {
                helpStr.Append(tempFieldSeperator);
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
            }
            if(this.segmentActionCode!=null)
            {
                helpStr.Append(tempFieldSeperator);
                helpStr.Append(this.segmentActionCode.ToString(encodingChars, false));
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
            }
            else
            {
                // Held. It is flushed by universalServiceIdentifier, whose branches both write to
                // segmentStr.
                helpStr.Append(tempFieldSeperator);
            }
            if(this.universalServiceIdentifier!=null)
            {
                helpStr.Append(tempFieldSeperator);
                helpStr.Append(this.universalServiceIdentifier.ToString(encodingChars, false));
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
            }
            else
            {
                helpStr.Append(tempFieldSeperator);
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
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
                // From here on, every absent scalar only holds its separator. A run of absent
                // fields is written out in full only when a later present field flushes it.
                helpStr.Append(tempFieldSeperator);
            }
            // For example, suppose only setIdAis "1" and fillerStatusCode "X" are set. The first
            // three fields give "AIS|1||", and fields 3 to 8 hold six separators. fillerStatusCode
            // then flushes those six together with its own, giving "AIS|1|||||||||X", where X is
            // the tenth field.
            if(this.startDateTimeOffset!=null)
            {
                helpStr.Append(tempFieldSeperator);
                helpStr.Append(this.startDateTimeOffset.ToString(encodingChars, false));
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
            }
            else
            {
                helpStr.Append(tempFieldSeperator);
            }
            if(this.startDateTimeOffsetUnits!=null)
            {
                helpStr.Append(tempFieldSeperator);
                helpStr.Append(this.startDateTimeOffsetUnits.ToString(encodingChars, false));
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
            }
            else
            {
                helpStr.Append(tempFieldSeperator);
            }
            if(this.duration!=null)
            {
                helpStr.Append(tempFieldSeperator);
                helpStr.Append(this.duration.ToString(encodingChars, false));
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
            }
            else
            {
                helpStr.Append(tempFieldSeperator);
            }
            if(this.durationUnits!=null)
            {
                helpStr.Append(tempFieldSeperator);
                helpStr.Append(this.durationUnits.ToString(encodingChars, false));
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
            }
            else
            {
                helpStr.Append(tempFieldSeperator);
            }
            if(this.allowSubstitutionCode!=null)
            {
                helpStr.Append(tempFieldSeperator);
                helpStr.Append(this.allowSubstitutionCode.ToString(encodingChars, false));
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
            }
            else
            {
                helpStr.Append(tempFieldSeperator);
            }
            // A present fillerStatusCode writes out every separator held since startDateTime, so
            // it keeps its own position even when every field from index 3 to 8 is absent.
            if(this.fillerStatusCode!=null)
            {
                helpStr.Append(tempFieldSeperator);
                helpStr.Append(this.fillerStatusCode.ToString(encodingChars, false));
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
            }
            else
            {
                helpStr.Append(tempFieldSeperator);
            }
            // Null and empty arrays are handled the same way. When the array has items, all held
            // separators are flushed first.
            if(this.placerSupplementalServiceInformation != null && System.Linq.Enumerable.Count(this.placerSupplementalServiceInformation)!=0)
            {
                helpStr.Append(tempFieldSeperator);
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
                foreach(HL7.DataTypes.CWE_DataType myItem in placerSupplementalServiceInformation)
                {
                    // The join check relies on helpStr having just been cleared. For example, two
                    // codes X and Y give "X~Y".
                    if(helpStr.Length!=0) helpStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    helpStr.Append(myItem.ToString(encodingChars, false));
                }
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
            }
            else
            {
                // Held. It is written only if the filler array, which comes after it, has items.
                helpStr.Append(tempFieldSeperator);
            }
            // When this last field has items, every separator held since the last written field is
            // flushed first. An empty placer array therefore still leaves a blank position before
            // the filler items.
            if(this.fillerSupplementalServiceInformation != null && System.Linq.Enumerable.Count(this.fillerSupplementalServiceInformation)!=0)
            {
                helpStr.Append(tempFieldSeperator);
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
                foreach(HL7.DataTypes.CWE_DataType myItem in fillerSupplementalServiceInformation)
                {
                    // The join test looks at the length of helpStr rather than the position of the
                    // item. A first item that renders as empty text therefore adds no separator
                    // before the second item, so items "" and "Y" give "Y".
                    if(helpStr.Length!=0) helpStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    helpStr.Append(myItem.ToString(encodingChars, false));
                }
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
            }
            else
            {
                // Held and then dropped at return, so absent trailing fields add no separators.
                helpStr.Append(tempFieldSeperator);
            }
            // Only segmentStr is returned. For example, if duration is the last field that is set,
            // the result ends right after the duration value.
            return segmentStr.ToString();
        }
        #endregion
    }
}
