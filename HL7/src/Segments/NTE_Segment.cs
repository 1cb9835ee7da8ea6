using System;
using System.Text;
using System.Collections.Generic;
using HL7.DataTypes;
using System.Linq;

namespace HL7.Segments
{
    /// <summary>
    /// Notes and Comments Segment
    /// Chapter:       2.15.8
    /// </summary>
    public class NTE_Segment:Segment
    {
        public const string TypeCode = "NTE";
        private SI_DataType _setIdNte;

        /// <summary>
        /// Set ID - NTE (SI - 4 max) R
        /// </summary>
        public SI_DataType setIdNte
        {
            get { return this._setIdNte; }
            set { this._setIdNte = value; }
        }
        
        private ID_DataType _sourceOfComment;

        /// <summary>
        /// Source of Comment (ID - 8 max) O
        /// </summary>
        public ID_DataType sourceOfComment
        {
            get { return this._sourceOfComment; }
            set { this._sourceOfComment = value; }
        }
        
        private FT_DataType[] _comment;

        /// <summary>
        /// Comment (FT - 65536 max) R
        /// </summary>
        public FT_DataType[] comment
        {
            get { return this._comment; }
            set { this._comment = value; }
        }
        
        private CWE_DataType _commentType;

        /// <summary>
        /// Comment Type (CWE - 705 max) O
        /// </summary>
        public CWE_DataType commentType
        {
            get { return this._commentType; }
            set { this._commentType = value; }
        }
        
        private XCN_DataType _enteredBy;

        /// <summary>
        /// Entered By (XCN - 250 max) O
        /// </summary>
        public XCN_DataType enteredBy
        {
            get { return this._enteredBy; }
            set { this._enteredBy = value; }
        }
        
        private DTM_DataType _enteredDateTime;

        /// <summary>
        /// Entered Date/Time (DTM - 24 max) O
        /// </summary>
        public DTM_DataType enteredDateTime
        {
            get { return this._enteredDateTime; }
            set { this._enteredDateTime = value; }
        }
        
        private DTM_DataType _effectiveStartDate;

        /// <summary>
        /// Effective Start Date (DTM - 24 max) O
        /// </summary>
        public DTM_DataType effectiveStartDate
        {
            get { return this._effectiveStartDate; }
            set { this._effectiveStartDate = value; }
        }
        
        private DTM_DataType _expirationDate;

        /// <summary>
        /// Expiration Date (DTM - 24 max) O
        /// </summary>
        public DTM_DataType expirationDate
        {
            get { return this._expirationDate; }
            set { this._expirationDate = value; }
        }
        
        /// <summary>
        /// Default Constructor
        /// </summary>
        public NTE_Segment(){}

        /// <summary>
        /// String Constructor
        /// </summary>
        /// <param name="str">String to parse for instantiation</param>
        public NTE_Segment(string str)
        {
            // These are the default delimiters used when the caller supplies none. The encoding
            // characters are, in order, component, repeat, escape and subcomponent.
            char fieldSeperator = '|';
            char[] encodingChars = { '^', '~', '\\', '&' };
            this.SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// String and Char Array Constructor
        /// </summary>
        /// <param name="str">String to parse for instantiation</param>
        /// <param name="fieldSeperator">Character to use as field seperator</param>
        /// <param name="encodingChars">Array of characters to use as encoding chars, in the order: componentSeperator, repeatSeperator, escapeChar, subComponentSeperator</param>
        public NTE_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            this.SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Parser
        /// </summary>
        /// <param name="str">Segment string to be parsed</param>
        /// <param name="fieldSeperator">Character to use as field seperator</param>
        /// <param name="encodingChars">Array of characters to use as encoding chars, in the order: componentSeperator, repeatSeperator, escapeChar, subComponentSeperator</param>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Parsed comment values are gathered here and assigned only once, after the loop, so a
            // segment with an empty or missing comment field still ends up with an empty array
            // rather than null.
            List<FT_DataType> tempComment = new List<FT_DataType> { };
            // The segment name is removed before splitting, so index 0 is the Set ID field rather
            // than "NTE", and every case below is offset by one from the field's position in the
            // segment.
            string[] fields = RemoveSegHeadAndSplit(str, fieldSeperator);
            // Fields past index 7 match no case and are dropped, and a segment with fewer fields
            // leaves the later properties unset.
            for(int i = 0; i< fields.Length; i++)
            {
            switch(i)
            {
     
                    // An empty field is skipped rather than parsed, so its property stays null and
                    // the writer later emits only a bare separator for it.
                    case 0 : if(fields[i] != "")
                             { this.setIdNte = new SI_DataType(fields[i], encodingChars, false); }
                        break;
     
                    case 1 : if(fields[i] != "")
                             { this.sourceOfComment = new ID_DataType(fields[i], encodingChars, false); }
                        break;
     
                    // The comment field is split on the repeat separator, encodingChars[REPETITION_SEPERATOR]. Text
                    // such as "a~b" becomes two FT elements, "a" and "b".
                    case 2 : if(fields[i] != "")
                             { foreach(string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) tempComment.Add(new FT_DataType(rep, encodingChars, false)); }
                        break;
     
                    case 3 : if(fields[i] != "")
                             { this.commentType = new CWE_DataType(fields[i], encodingChars, false); }
                        break;
     
                    case 4 : if(fields[i] != "")
                             { this.enteredBy = new XCN_DataType(fields[i], encodingChars, false); }
                        break;
     
                    case 5 : if(fields[i] != "")
                             { this.enteredDateTime = new DTM_DataType(fields[i], encodingChars, false); }
                        break;
     
                    case 6 : if(fields[i] != "")
                             { this.effectiveStartDate = new DTM_DataType(fields[i], encodingChars, false); }
                        break;
     
                    case 7 : if(fields[i] != "")
                             { this.expirationDate = new DTM_DataType(fields[i], encodingChars, false); }
                        break;
     
            }
            }
            // This always replaces any earlier comment array, even when the parsed array is empty.
            this.comment = tempComment.ToArray();
        }

        /// <summary>
        /// Converts the Segment to it's HL7 encoded string representation
        /// </summary>
        /// <param name="fieldSeperator">Character to use as field seperator</param>
        /// <param name="encodingChars">Array of characters to use as encoding chars, in the order: componentSeperator, repeatSeperator, escapeChar, subComponentSeperator</param>
        /// <returns>The Segment encoded as an HL7 string</returns>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            StringBuilder fieldValue = new StringBuilder();
            char f = fieldSeperator;
     
            // The first field follows the segment name directly, with no separator of its own.
            // Each later field begins with its own leading separator.
            sb.Append("NTE" + f);
            if(this.setIdNte != null)
            {
                    // Set ID is written without a leading separator because the separator after
                    // "NTE" already marks its start.
                    fieldValue.Append(this.setIdNte.ToString(encodingChars, false));
                    sb.Append(fieldValue);
                    fieldValue = new StringBuilder();
            }
            // When a field is null, its separator is kept in fieldValue and not written yet. It is
            // only flushed when a later field holds a value, so trailing empty fields are dropped.
            // For example, with only commentType set, the output is "NTE|" followed by "|||" and
            // the value, giving "NTE||||X". There are still three separators before X, matching
            // Set ID, source and comment being empty.
            if(this.sourceOfComment != null)
            {
                fieldValue.Append(f);
                    fieldValue.Append(this.sourceOfComment.ToString(encodingChars, false));
                    sb.Append(fieldValue);
                    fieldValue = new StringBuilder();
            }
            else
            { fieldValue.Append(f);}
            // Both a null array and an empty array count as "no comment" and only add the pending
            // separator.
            if(this.comment != null && this.comment.Count() != 0)
            {
                // The separator is flushed before the loop so that fieldValue starts empty. The
                // loop below relies on that to put no repeat separator before the first comment.
                fieldValue.Append(f);
                    sb.Append(fieldValue);
                    fieldValue = new StringBuilder();
                foreach(FT_DataType v in this.comment)
                {
                    // Every comment after the first is preceded by the repeat separator,
                    // encodingChars[REPETITION_SEPERATOR]. Two comments "a" and "b" are written as "a~b" with the
                    // default characters.
                    if(fieldValue.Length != 0) fieldValue.Append(encodingChars[REPETITION_SEPERATOR]); fieldValue.Append(v.ToString(encodingChars, false));
                }
                    // Any separators still pending from null fields before the comment were
                    // already added to sb together with this field's separator.
                    sb.Append(fieldValue);
                    fieldValue = new StringBuilder();
            }
            else
            { fieldValue.Append(f);}
            if(this.commentType != null)
            {
                fieldValue.Append(f);
                    fieldValue.Append(this.commentType.ToString(encodingChars, false));
                    sb.Append(fieldValue);
                    fieldValue = new StringBuilder();
            }
            else
            { fieldValue.Append(f);}
            if(this.enteredBy != null)
            {
                fieldValue.Append(f);
                    fieldValue.Append(this.enteredBy.ToString(encodingChars, false));
                    sb.Append(fieldValue);
                    fieldValue = new StringBuilder();
            }
            else
            { fieldValue.Append(f);}
            if(this.enteredDateTime != null)
            {
                fieldValue.Append(f);
                    fieldValue.Append(this.enteredDateTime.ToString(encodingChars, false));
                    sb.Append(fieldValue);
                    fieldValue = new StringBuilder();
            }
            else
            { fieldValue.Append(f);}
            if(this.effectiveStartDate != null)
            {
                fieldValue.Append(f);
                    fieldValue.Append(this.effectiveStartDate.ToString(encodingChars, false));
                    sb.Append(fieldValue);
                    fieldValue = new StringBuilder();
            }
            else
            { fieldValue.Append(f);}
            // A null expiration date leaves its separator unflushed, so it never appears in the
            // output.
            if(this.expirationDate != null)
            {
                fieldValue.Append(f);
                    fieldValue.Append(this.expirationDate.ToString(encodingChars, false));
                    sb.Append(fieldValue);
                    fieldValue = new StringBuilder();
            }
            else
            { fieldValue.Append(f);}
            // Separators still pending in fieldValue are dropped on purpose, so the output ends at
            // the last populated field.
            return sb.ToString();
        }
    }
}
