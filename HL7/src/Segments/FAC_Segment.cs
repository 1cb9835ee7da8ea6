/*
 * Holds the twelve fields of a FAC segment and converts between them and delimited text. Seven of
 * the fields are arrays because Parser splits them on the repetition character. String
 * constructors pass the text and the delimiters to the base SegmentParser. Parser sets single
 * fields directly and gathers the repeating ones in local lists that become arrays at the end.
 * SegmentToString writes the fields back in field order and joins repetitions, so the switch
 * indexes in Parser and the block order in SegmentToString must match to keep each value in its
 * place.
 */
namespace HL7.Segments
{
    public class FAC_Segment:Segment
    {
        /// <summary>
        /// Single-value fields stay null when absent. Parser always sets the array fields, and a
        /// field with no text gives an empty array. SegmentToString treats a null array and an
        /// empty array the same way.
        /// </summary>
        HL7.DataTypes.EI_DataType m_facilityIdFac;			
        HL7.DataTypes.ID_DataType m_facilityType;			
        HL7.DataTypes.XAD_DataType[] m_facilityAddress;			
        HL7.DataTypes.XTN_DataType m_facilityTelecommunication;			
        HL7.DataTypes.XCN_DataType[] m_contactPerson;			
        HL7.DataTypes.ST_DataType[] m_contactTitle;			
        HL7.DataTypes.XAD_DataType[] m_contactAddress;			
        HL7.DataTypes.XTN_DataType[] m_contactTelecommunication;			
        HL7.DataTypes.XCN_DataType[] m_signatureAuthority;			
        HL7.DataTypes.ST_DataType m_signatureAuthorityTitle;			
        HL7.DataTypes.XAD_DataType[] m_signatureAuthorityAddress;			
        HL7.DataTypes.XTN_DataType m_signatureAuthorityTelecommunication;
        
        
        #region Properties
        public HL7.DataTypes.EI_DataType facilityIdFac
        { 
            get{ return this.m_facilityIdFac;}
            set{this.m_facilityIdFac = value;}
        }
        public HL7.DataTypes.ID_DataType facilityType
        { 
            get{ return this.m_facilityType;}
            set{this.m_facilityType = value;}
        }
        /// <summary>
        /// The array is stored and returned as given, so changing its elements from outside changes
        /// what SegmentToString writes.
        /// </summary>
        public HL7.DataTypes.XAD_DataType[] facilityAddress
        { 
            get{ return this.m_facilityAddress;}
            set{this.m_facilityAddress = value;}
        }
        public HL7.DataTypes.XTN_DataType facilityTelecommunication
        { 
            get{ return this.m_facilityTelecommunication;}
            set{this.m_facilityTelecommunication = value;}
        }
        public HL7.DataTypes.XCN_DataType[] contactPerson
        { 
            get{ return this.m_contactPerson;}
            set{this.m_contactPerson = value;}
        }
        public HL7.DataTypes.ST_DataType[] contactTitle
        { 
            get{ return this.m_contactTitle;}
            set{this.m_contactTitle = value;}
        }
        public HL7.DataTypes.XAD_DataType[] contactAddress
        { 
            get{ return this.m_contactAddress;}
            set{this.m_contactAddress = value;}
        }
        public HL7.DataTypes.XTN_DataType[] contactTelecommunication
        { 
            get{ return this.m_contactTelecommunication;}
            set{this.m_contactTelecommunication = value;}
        }
        public HL7.DataTypes.XCN_DataType[] signatureAuthority
        { 
            get{ return this.m_signatureAuthority;}
            set{this.m_signatureAuthority = value;}
        }
        public HL7.DataTypes.ST_DataType signatureAuthorityTitle
        { 
            get{ return this.m_signatureAuthorityTitle;}
            set{this.m_signatureAuthorityTitle = value;}
        }
        public HL7.DataTypes.XAD_DataType[] signatureAuthorityAddress
        { 
            get{ return this.m_signatureAuthorityAddress;}
            set{this.m_signatureAuthorityAddress = value;}
        }
        public HL7.DataTypes.XTN_DataType signatureAuthorityTelecommunication
        { 
            get{ return this.m_signatureAuthorityTelecommunication;}
            set{this.m_signatureAuthorityTelecommunication = value;}
        }
        #endregion
        #region constructors
        /// <summary>
        /// Leaves every field null. Serializing then gives "FAC" followed by nine separators, which
        /// covers the positions up to signatureAuthority, and the last three empty positions are
        /// left off.
        /// </summary>
        public FAC_Segment()
        {
            
        }
        /// <param name="str">the string to be parsed</param>
        public FAC_Segment(string str)
        {
            // Default delimiters: '|' between fields. The encoding array is ordered as component,
            // repetition, escape and subcomponent, so encodingChars[REPETITION_SEPERATOR] is '~'.
            this.SegmentParser(str, '|', new char[4]{'^','~','\\','&'});
        }
        /// <param name="str">the string to be parsed</param>
        /// <param name="fildSeperator">the char that seperats the fields</param>
        ///<param name="encodingChars">char array of encoding charachters</param>
        public FAC_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            // Takes the delimiters from the caller. Serializing with a different set would join
            // the fields with characters that the parser did not split on.
            this.SegmentParser(str, fieldSeperator, encodingChars);
        }
        #endregion
        #region Methods
        /// <summary>
        /// Fills the properties from the split fields by zero-based index, so case 0 is the field
        /// written straight after "FAC|" and case 11 is the last. Indexes above 11 fall through the
        /// switch and are ignored. An empty piece inside a repeating field, as in "A~~B", is still
        /// passed to its constructor and counts as a second item, so that example yields three
        /// items.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // These lists are created fresh on every call. A repeating field that is missing from
            // this text therefore ends up as an empty array rather than keeping an earlier value.
            System.Collections.Generic.List<HL7.DataTypes.XAD_DataType> _facilityAddress = new System.Collections.Generic.List<HL7.DataTypes.XAD_DataType>();
            System.Collections.Generic.List<HL7.DataTypes.XCN_DataType> _contactPerson = new System.Collections.Generic.List<HL7.DataTypes.XCN_DataType>();
            System.Collections.Generic.List<HL7.DataTypes.ST_DataType> _contactTitle = new System.Collections.Generic.List<HL7.DataTypes.ST_DataType>();
            System.Collections.Generic.List<HL7.DataTypes.XAD_DataType> _contactAddress = new System.Collections.Generic.List<HL7.DataTypes.XAD_DataType>();
            System.Collections.Generic.List<HL7.DataTypes.XTN_DataType> _contactTelecommunication = new System.Collections.Generic.List<HL7.DataTypes.XTN_DataType>();
            System.Collections.Generic.List<HL7.DataTypes.XCN_DataType> _signatureAuthority = new System.Collections.Generic.List<HL7.DataTypes.XCN_DataType>();
            System.Collections.Generic.List<HL7.DataTypes.XAD_DataType> _signatureAuthorityAddress = new System.Collections.Generic.List<HL7.DataTypes.XAD_DataType>();
            string[] fields = this.RemoveSegHeadAndSplit(str, fieldSeperator);
            for(int i=0;i<fields.Length;i++)
            {
                // Skipping empty strings treats the two kinds of field differently. A single-value
                // property keeps its previous value, while a repeating property becomes empty
                // because its list receives nothing.
                if(fields[i]!="")
                {
                    switch(i)
                    {
                        case 0: this.facilityIdFac=new HL7.DataTypes.EI_DataType(fields[i],encodingChars, false); break;
                        case 1: this.facilityType=new HL7.DataTypes.ID_DataType(fields[i],encodingChars, false); break;
                        // Repeating fields are split on the repetition character, one item per
                        // repetition.
                        case 2: foreach(string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) _facilityAddress.Add(new HL7.DataTypes.XAD_DataType(rep,encodingChars, false)); break;
                        case 3: this.facilityTelecommunication=new HL7.DataTypes.XTN_DataType(fields[i],encodingChars, false); break;
                        case 4: foreach(string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) _contactPerson.Add(new HL7.DataTypes.XCN_DataType(rep,encodingChars, false)); break;
                        case 5: foreach(string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) _contactTitle.Add(new HL7.DataTypes.ST_DataType(rep,encodingChars, false)); break;
                        case 6: foreach(string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) _contactAddress.Add(new HL7.DataTypes.XAD_DataType(rep,encodingChars, false)); break;
                        case 7: foreach(string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) _contactTelecommunication.Add(new HL7.DataTypes.XTN_DataType(rep,encodingChars, false)); break;
                        case 8: foreach(string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) _signatureAuthority.Add(new HL7.DataTypes.XCN_DataType(rep,encodingChars, false)); break;
                        case 9: this.signatureAuthorityTitle=new HL7.DataTypes.ST_DataType(fields[i],encodingChars, false); break;
                        case 10: foreach(string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) _signatureAuthorityAddress.Add(new HL7.DataTypes.XAD_DataType(rep,encodingChars, false)); break;
                        case 11: this.signatureAuthorityTelecommunication=new HL7.DataTypes.XTN_DataType(fields[i],encodingChars, false); break;
                    }
                }
            }
            // These seven assignments run on every call, so after parsing no repeating property is
            // null. An absent field gives a zero-length array.
            this.facilityAddress = _facilityAddress.ToArray();
            this.contactPerson = _contactPerson.ToArray();
            this.contactTitle = _contactTitle.ToArray();
            this.contactAddress = _contactAddress.ToArray();
            this.contactTelecommunication = _contactTelecommunication.ToArray();
            this.signatureAuthority = _signatureAuthority.ToArray();
            this.signatureAuthorityAddress = _signatureAuthorityAddress.ToArray();
        }
        /// <param name="fildSeperator">the char that seperats the fields</param>
  	    protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // Writes segmentStr field by field while helpStr carries the current field's text and
            // any separators held back from null fields. Some null branches flush helpStr at once.
            // Others leave their separator pending so that the next field writes it first. Either
            // way, each present field lands at its own position. Separators still pending after
            // the final field are never appended, so trailing empty fields after
            // signatureAuthority are left out.
            System.Text.StringBuilder segmentStr = new System.Text.StringBuilder();
            System.Text.StringBuilder helpStr = new System.Text.StringBuilder();
            char tempFieldSeperator = fieldSeperator;
            segmentStr.Append("FAC"+tempFieldSeperator);
            if(this.facilityIdFac!=null)
            {
                helpStr.Append(this.facilityIdFac.ToString(encodingChars, false));
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
            }
            else
            {
                // An absent first field writes nothing; the "FAC|" header already holds its
                // position.
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
            }
            if(this.facilityType!=null)
            {
                helpStr.Append(tempFieldSeperator);
                helpStr.Append(this.facilityType.ToString(encodingChars, false));
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
            }
            else
            {
                // Pending. The facilityAddress block writes it ahead of its own separator in both
                // branches.
                helpStr.Append(tempFieldSeperator);
            }
            // A null array and a zero-length array both take the else branch, so an empty
            // repeating field still writes its separator.
            if(this.facilityAddress != null && System.Linq.Enumerable.Count(this.facilityAddress)!=0)
            {
                helpStr.Append(tempFieldSeperator);
                segmentStr.Append(helpStr);
                // Pending separators and this field's separator have just been flushed. Resetting
                // here means helpStr.Length is zero on the first item, so no repetition character
                // is put before it.
                helpStr = new System.Text.StringBuilder();
                foreach(HL7.DataTypes.XAD_DataType myItem in facilityAddress)
                {
                    // Items are joined with the repetition character, encodingChars[REPETITION_SEPERATOR]. For
                    // example, three items A, B and C give "A~B~C", with no leading or trailing
                    // '~'.
                    if(helpStr.Length!=0) helpStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    helpStr.Append(myItem.ToString(encodingChars, false));
                }
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
            }
            else
            {
                // Flushed at once, which also writes the separator held back from facilityType.
                helpStr.Append(tempFieldSeperator);
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
            }
            // Both branches flush, so no pending separator carries past this field.
            if(this.facilityTelecommunication!=null)
            {
                helpStr.Append(tempFieldSeperator);
                helpStr.Append(this.facilityTelecommunication.ToString(encodingChars, false));
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
            }
            else
            {
                helpStr.Append(tempFieldSeperator);
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
            }
            // From here through contactTelecommunication, a null or empty field only adds its
            // separator to helpStr. The separators pile up until the next present field or the
            // signatureAuthority block writes them. For example, with only contactAddress set to
            // X, the text after facilityTelecommunication is "|||X||".
            if(this.contactPerson != null && System.Linq.Enumerable.Count(this.contactPerson)!=0)
            {
                helpStr.Append(tempFieldSeperator);
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
                foreach(HL7.DataTypes.XCN_DataType myItem in contactPerson)
                {
                    if(helpStr.Length!=0) helpStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    helpStr.Append(myItem.ToString(encodingChars, false));
                }
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
            }
            else
            {
                // Pending. contactTitle writes it before its own separator if it is present, and
                // otherwise passes it on.
                helpStr.Append(tempFieldSeperator);
            }
            if(this.contactTitle != null && System.Linq.Enumerable.Count(this.contactTitle)!=0)
            {
                helpStr.Append(tempFieldSeperator);
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
                foreach(HL7.DataTypes.ST_DataType myItem in contactTitle)
                {
                    if(helpStr.Length!=0) helpStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    helpStr.Append(myItem.ToString(encodingChars, false));
                }
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
            }
            else
            {
                helpStr.Append(tempFieldSeperator);
            }
            if(this.contactAddress != null && System.Linq.Enumerable.Count(this.contactAddress)!=0)
            {
                helpStr.Append(tempFieldSeperator);
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
                foreach(HL7.DataTypes.XAD_DataType myItem in contactAddress)
                {
                    if(helpStr.Length!=0) helpStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    helpStr.Append(myItem.ToString(encodingChars, false));
                }
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
            }
            else
            {
                helpStr.Append(tempFieldSeperator);
            }
            if(this.contactTelecommunication != null && System.Linq.Enumerable.Count(this.contactTelecommunication)!=0)
            {
                helpStr.Append(tempFieldSeperator);
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
                foreach(HL7.DataTypes.XTN_DataType myItem in contactTelecommunication)
                {
                    if(helpStr.Length!=0) helpStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    helpStr.Append(myItem.ToString(encodingChars, false));
                }
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
            }
            else
            {
                helpStr.Append(tempFieldSeperator);
            }
            // Both branches flush, so every position up to and including this field is always
            // written, whether the fields are present or not.
            if(this.signatureAuthority != null && System.Linq.Enumerable.Count(this.signatureAuthority)!=0)
            {
                helpStr.Append(tempFieldSeperator);
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
                foreach(HL7.DataTypes.XCN_DataType myItem in signatureAuthority)
                {
                    if(helpStr.Length!=0) helpStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    helpStr.Append(myItem.ToString(encodingChars, false));
                }
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
            }
            else
            {
                helpStr.Append(tempFieldSeperator);
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
            }
            if(this.signatureAuthorityTitle!=null)
            {
                helpStr.Append(tempFieldSeperator);
                helpStr.Append(this.signatureAuthorityTitle.ToString(encodingChars, false));
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
            }
            else
            {
                // Pending. It is written only if signatureAuthorityAddress or
                // signatureAuthorityTelecommunication is present.
                helpStr.Append(tempFieldSeperator);
            }
            if(this.signatureAuthorityAddress != null && System.Linq.Enumerable.Count(this.signatureAuthorityAddress)!=0)
            {
                helpStr.Append(tempFieldSeperator);
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
                foreach(HL7.DataTypes.XAD_DataType myItem in signatureAuthorityAddress)
                {
                    if(helpStr.Length!=0) helpStr.Append(encodingChars[REPETITION_SEPERATOR]);
                    helpStr.Append(myItem.ToString(encodingChars, false));
                }
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
            }
            else
            {
                // Pending. It is written only if signatureAuthorityTelecommunication is present.
                helpStr.Append(tempFieldSeperator);
            }
            if(this.signatureAuthorityTelecommunication!=null)
            {
                helpStr.Append(tempFieldSeperator);
                helpStr.Append(this.signatureAuthorityTelecommunication.ToString(encodingChars, false));
                segmentStr.Append(helpStr);
                helpStr = new System.Text.StringBuilder();
            }
            else
            {
                // This separator, and any still held from the two fields above, stays in helpStr
                // and is never appended. For example, with only signatureAuthorityTitle set to T
                // among the last three fields, the output ends in "|T".
                helpStr.Append(tempFieldSeperator);
            }
            return segmentStr.ToString();
        }
        #endregion
    }
}
