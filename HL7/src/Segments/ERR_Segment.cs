/*
 * Reads and writes an ERR segment of twelve fields. Parser walks the split fields by position and
 * skips empty ones. It stores position 0 as raw text and builds typed values for the rest, with
 * positions 1, 5, 8, 10 and 11 split on the repetition character into arrays; positions beyond 11
 * are ignored. SegmentToString writes the fields in the same order: separators up to severity
 * always appear, and later separators wait in a pending buffer until a present field needs them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    public class ERR_Segment : Segment
    {
        /// <summary>
        /// Position 0, kept as the raw field text rather than a data type and written back
        /// unchanged, so any component or escape characters inside it pass through as they are.
        /// </summary>
        private string _errorCodeAndLocation;
        /// <summary>
        /// Position 1, one ERL value per repetition.
        /// </summary>
        private ERL_DataType[] _errorLocation;
        private CWE_DataType _hl7ErrorCode;
        /// <summary>
        /// Position 3, parsed as an ID value from the whole field.
        /// </summary>
        private ID_DataType _severity;
        private CWE_DataType _applicationErrorCode;
        /// <summary>
        /// Position 5, one ST value per repetition.
        /// </summary>
        private ST_DataType[] _applicationErrorParameter;
        /// <summary>
        /// Positions 6 and 7 each give one TX value built from the whole field text, not split on
        /// repetitions.
        /// </summary>
        private TX_DataType _diagnosticInformation;
        private TX_DataType _userMessage;
        /// <summary>
        /// Position 8, split into one CWE value per repetition.
        /// </summary>
        private CWE_DataType[] _informPersonIndicator;
        private CWE_DataType _overrideType;
        /// <summary>
        /// Position 10, rebuilt as an array on every parse, like informPersonIndicator.
        /// </summary>
        private CWE_DataType[] _overrideReasonCode;
        /// <summary>
        /// Position 11, the last field read and written, with one XTN value per repetition.
        /// </summary>
        private XTN_DataType[] _helpDeskContactPoint;
        
        public string errorCodeAndLocation
        {
            get { return this._errorCodeAndLocation; }
            set { this._errorCodeAndLocation = value; }
        }
        
        public ERL_DataType[] errorLocation
        {
            get { return this._errorLocation; }
            set { this._errorLocation = value; }
        }
        
        public CWE_DataType hl7ErrorCode
        {
            get { return this._hl7ErrorCode; }
            set { this._hl7ErrorCode = value; }
        }
        
        public ID_DataType severity
        {
            get { return this._severity; }
            set { this._severity = value; }
        }
        
        public CWE_DataType applicationErrorCode
        {
            get { return this._applicationErrorCode; }
            set { this._applicationErrorCode = value; }
        }
        
        public ST_DataType[] applicationErrorParameter
        {
            get { return this._applicationErrorParameter; }
            set { this._applicationErrorParameter = value; }
        }
        
        public TX_DataType diagnosticInformation
        {
            get { return this._diagnosticInformation; }
            set { this._diagnosticInformation = value; }
        }
        
        public TX_DataType userMessage
        {
            get { return this._userMessage; }
            set { this._userMessage = value; }
        }
        
        public CWE_DataType[] informPersonIndicator
        {
            get { return this._informPersonIndicator; }
            set { this._informPersonIndicator = value; }
        }
        
        public CWE_DataType overrideType
        {
            get { return this._overrideType; }
            set { this._overrideType = value; }
        }
        
        public CWE_DataType[] overrideReasonCode
        {
            get { return this._overrideReasonCode; }
            set { this._overrideReasonCode = value; }
        }
        
        public XTN_DataType[] helpDeskContactPoint
        {
            get { return this._helpDeskContactPoint; }
            set { this._helpDeskContactPoint = value; }
        }
        
        /// <summary>
        /// Leaves every property null; SegmentToString treats null arrays the same as empty ones,
        /// so this instance serializes to ERR||||.
        /// </summary>
        public ERR_Segment()
        {
        }
        
        /// <summary>
        /// Uses the default separators: '|' between fields, and '^', '~', '\\', '&amp;' as the
        /// encoding characters in that order. SegmentToString relies on that order, because it uses
        /// encodingChars[REPETITION_SEPERATOR] as the repetition separator.
        /// </summary>
        public ERR_Segment(string str)
        {
            this.SegmentParser(str, '|', new char[] {
                    '^',
                    '~',
                    '\\',
                    '&'});
        }
        
        /// <summary>
        /// encodingChars must be long enough to index REPETITION_SEPERATOR whenever a repeating
        /// field is non-empty, since Parser and SegmentToString index it directly.
        /// </summary>
        public ERR_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            this.SegmentParser(str, fieldSeperator, encodingChars);
        }
        
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // There is one list for each repeating position. They become arrays after the loop, so
            // after any parse those five properties are arrays, empty when their field is blank,
            // and never null.
            List<ERL_DataType> errorLocationList = new List<ERL_DataType>();
            List<ST_DataType> applicationErrorParameterList = new List<ST_DataType>();
            List<CWE_DataType> informPersonIndicatorList = new List<CWE_DataType>();
            List<CWE_DataType> overrideReasonCodeList = new List<CWE_DataType>();
            List<XTN_DataType> helpDeskContactPointList = new List<XTN_DataType>();
            string[] segarr = this.RemoveSegHeadAndSplit(str, fieldSeperator);
            // Each index reaches exactly one branch. Example: fields "", L1~L2, "", E set severity
            // to E and errorLocation to two entries, and skip positions 0 and 2, leaving
            // errorCodeAndLocation and hl7ErrorCode null on a new instance.
            for (int i = 0; (i < segarr.Length); i = (i + 1))
            {
                if (!(segarr[i] == ""))
                {
                    if ((i == 0))
                    {
                        // No data type is built: the text is stored as it is, including any
                        // component separators.
                        this.errorCodeAndLocation = segarr[i];
                    }
                    else
                    {
                        if ((i == 1))
                        {
                            // The field text is split on the repetition character, and each
                            // repetition becomes one element of the list.
                            foreach (string rep in segarr[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            {
                                errorLocationList.Add(new ERL_DataType(rep, encodingChars, false));
                            }
                        }
                        else
                        {
                            if ((i == 2))
                            {
                                this.hl7ErrorCode = new CWE_DataType(segarr[i], encodingChars, false);
                            }
                            else
                            {
                                if ((i == 3))
                                {
                                    this.severity = new ID_DataType(segarr[i], encodingChars, false);
                                }
                                else
                                {
                                    if ((i == 4))
                                    {
                                        this.applicationErrorCode = new CWE_DataType(segarr[i], encodingChars, false);
                                    }
                                    else
                                    {
                                        if ((i == 5))
                                        {
                                            // An empty piece between two repetition characters
                                            // still adds an entry built from an empty string.
                                            foreach (string rep in segarr[i].Split(encodingChars[REPETITION_SEPERATOR]))
                                            {
                                                applicationErrorParameterList.Add(new ST_DataType(rep, encodingChars, false));
                                            }
                                        }
                                        else
                                        {
                                            if ((i == 6))
                                            {
                                                // Unlike the repeating positions, the whole field
                                                // goes to one TX value, even if it contains the
                                                // repetition character.
                                                this.diagnosticInformation = new TX_DataType(segarr[i], encodingChars, false);
                                            }
                                            else
                                            {
                                                if ((i == 7))
                                                {
                                                    this.userMessage = new TX_DataType(segarr[i], encodingChars, false);
                                                }
                                                else
                                                {
                                                    if ((i == 8))
                                                    {
                                                        foreach (string rep in segarr[i].Split(encodingChars[REPETITION_SEPERATOR]))
                                                        {
                                                            informPersonIndicatorList.Add(new CWE_DataType(rep, encodingChars, false));
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if ((i == 9))
                                                        {
                                                            this.overrideType = new CWE_DataType(segarr[i], encodingChars, false);
                                                        }
                                                        else
                                                        {
                                                            if ((i == 10))
                                                            {
                                                                foreach (string rep in segarr[i].Split(encodingChars[REPETITION_SEPERATOR]))
                                                                {
                                                                    overrideReasonCodeList.Add(new CWE_DataType(rep, encodingChars, false));
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if ((i == 11))
                                                                {
                                                                    // Position 11 is the last one mapped. Any further
                                                                    // fields in segarr are visited by the loop but match
                                                                    // no branch.
                                                                    foreach (string rep in segarr[i].Split(encodingChars[REPETITION_SEPERATOR]))
                                                                    {
                                                                        helpDeskContactPointList.Add(new XTN_DataType(rep, encodingChars, false));
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // These five arrays are replaced on every parse. Single-value properties are
            // overwritten only when their field is non-empty, so on a reused instance they can
            // keep values from an earlier parse.
            this.errorLocation = errorLocationList.ToArray();
            this.applicationErrorParameter = applicationErrorParameterList.ToArray();
            this.informPersonIndicator = informPersonIndicatorList.ToArray();
            this.overrideReasonCode = overrideReasonCodeList.ToArray();
            this.helpDeskContactPoint = helpDeskContactPointList.ToArray();
        }
        
        /// <summary>
        /// With every field null, the result is ERR||||. The separator held for errorLocation is
        /// written out by the hl7ErrorCode step, and hl7ErrorCode and severity write their own, so
        /// fields 0 to 3 are always delimited. Example: severity E and one help desk contact X give
        /// ERR||||E, then eight separators and X, because the seven missing fields in between each
        /// hold one separator and helpDeskContactPoint adds its own.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder result = new StringBuilder();
            StringBuilder pending = new StringBuilder();
            char fc = fieldSeperator;
            result.Append(("ERR" + fc));
            if ((this.errorCodeAndLocation != null))
            {
                // Raw text appended with no leading separator, directly after the segment name and
                // its field separator.
                pending.Append(this.errorCodeAndLocation);
                result.Append(pending);
                pending = new StringBuilder();
            }
            if (((this.errorLocation != null) 
                        && (Enumerable.Count(this.errorLocation) != 0)))
            {
                pending.Append(fc);
                result.Append(pending);
                pending = new StringBuilder();
                foreach (ERL_DataType tempField in this.errorLocation)
                {
                    if ((pending.Length != 0))
                    {
                        pending.Append(encodingChars[REPETITION_SEPERATOR]);
                    }
                    pending.Append(tempField.ToString(encodingChars, false));
                }
                result.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                // Held in pending. The hl7ErrorCode step below adds its own separator and writes
                // pending out in both branches, so this separator is always written.
                pending.Append(fc);
            }
            if ((this.hl7ErrorCode != null))
            {
                pending.Append(fc);
                pending.Append(this.hl7ErrorCode.ToString(encodingChars, false));
                result.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                // Written even when null, as is severity's separator next; these two steps fix the
                // minimum length of the output.
                pending.Append(fc);
                result.Append(pending);
                pending = new StringBuilder();
            }
            if ((this.severity != null))
            {
                pending.Append(fc);
                pending.Append(this.severity.ToString(encodingChars, false));
                result.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fc);
                result.Append(pending);
                pending = new StringBuilder();
            }
            if ((this.applicationErrorCode != null))
            {
                pending.Append(fc);
                pending.Append(this.applicationErrorCode.ToString(encodingChars, false));
                result.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                // From here on a null field only grows pending, and nothing is written unless a
                // later field is present.
                pending.Append(fc);
            }
            if (((this.applicationErrorParameter != null) 
                        && (Enumerable.Count(this.applicationErrorParameter) != 0)))
            {
                // The held separators and this one are written out, and pending is cleared so the
                // loop can use its length to put the repetition character only between entries.
                pending.Append(fc);
                result.Append(pending);
                pending = new StringBuilder();
                foreach (ST_DataType tempField in this.applicationErrorParameter)
                {
                    if ((pending.Length != 0))
                    {
                        pending.Append(encodingChars[REPETITION_SEPERATOR]);
                    }
                    pending.Append(tempField.ToString(encodingChars, false));
                }
                result.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fc);
            }
            if ((this.diagnosticInformation != null))
            {
                pending.Append(fc);
                pending.Append(this.diagnosticInformation.ToString(encodingChars, false));
                result.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fc);
            }
            if ((this.userMessage != null))
            {
                pending.Append(fc);
                pending.Append(this.userMessage.ToString(encodingChars, false));
                result.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fc);
            }
            if (((this.informPersonIndicator != null) 
                        && (Enumerable.Count(this.informPersonIndicator) != 0)))
            {
                pending.Append(fc);
                result.Append(pending);
                pending = new StringBuilder();
                // Example: two entries A and B with '~' as the repetition character are written as
                // A~B after the field separator.
                foreach (CWE_DataType tempField in this.informPersonIndicator)
                {
                    if ((pending.Length != 0))
                    {
                        pending.Append(encodingChars[REPETITION_SEPERATOR]);
                    }
                    pending.Append(tempField.ToString(encodingChars, false));
                }
                result.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fc);
            }
            // Any separators held for missing fields 4 to 8 are written together with this one, so
            // overrideType still lands at position 9.
            if ((this.overrideType != null))
            {
                pending.Append(fc);
                pending.Append(this.overrideType.ToString(encodingChars, false));
                result.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fc);
            }
            if (((this.overrideReasonCode != null) 
                        && (Enumerable.Count(this.overrideReasonCode) != 0)))
            {
                pending.Append(fc);
                result.Append(pending);
                pending = new StringBuilder();
                foreach (CWE_DataType tempField in this.overrideReasonCode)
                {
                    if ((pending.Length != 0))
                    {
                        pending.Append(encodingChars[REPETITION_SEPERATOR]);
                    }
                    pending.Append(tempField.ToString(encodingChars, false));
                }
                result.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fc);
            }
            if (((this.helpDeskContactPoint != null) 
                        && (Enumerable.Count(this.helpDeskContactPoint) != 0)))
            {
                pending.Append(fc);
                result.Append(pending);
                pending = new StringBuilder();
                // Each contact is written with its own ToString and joined by the repetition
                // character, in array order.
                foreach (XTN_DataType tempField in this.helpDeskContactPoint)
                {
                    if ((pending.Length != 0))
                    {
                        pending.Append(encodingChars[REPETITION_SEPERATOR]);
                    }
                    pending.Append(tempField.ToString(encodingChars, false));
                }
                result.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                // A separator held for a missing last field is never written, so the output has no
                // trailing empty fields.
                pending.Append(fc);
            }
            return result.ToString();
        }
    }
}
