/*
 * Reads and writes an ECR segment of three fields: a coded response at position 0, a completion
 * time at position 1 and repeating parameters at position 2. Parser fills them by position, skips
 * empty fields and ignores positions beyond 2; SegmentToString writes them back in the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    public class ECR_Segment : Segment
    {
        private CWE_DataType _commandResponse;
        private DTM_DataType _dateTimeCompleted;
        /// <summary>
        /// A parse always sets this to an array, empty when position 2 is blank or missing.
        /// </summary>
        private TX_DataType[] _commandResponseParameters;
        
        public CWE_DataType commandResponse
        {
            get { return this._commandResponse; }
            set { this._commandResponse = value; }
        }
        
        public DTM_DataType dateTimeCompleted
        {
            get { return this._dateTimeCompleted; }
            set { this._dateTimeCompleted = value; }
        }
        
        public TX_DataType[] commandResponseParameters
        {
            get { return this._commandResponseParameters; }
            set { this._commandResponseParameters = value; }
        }
        
        /// <summary>
        /// Leaves all three properties null; SegmentToString then produces ECR||.
        /// </summary>
        public ECR_Segment()
        {
        }
        
        public ECR_Segment(string str)
        {
            this.SegmentParser(str, '|', new char[] {
                    '^',
                    '~',
                    '\\',
                    '&'});
        }
        
        public ECR_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            this.SegmentParser(str, fieldSeperator, encodingChars);
        }
        
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            List<TX_DataType> commandResponseParametersList = new List<TX_DataType>();
            // Each index of segarr selects one property below. An empty field leaves its property
            // as it was, null on a new instance.
            string[] segarr = this.RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; (i < segarr.Length); i = (i + 1))
            {
                if (!(segarr[i] == ""))
                {
                    if ((i == 0))
                    {
                        this.commandResponse = new CWE_DataType(segarr[i], encodingChars, false);
                    }
                    else
                    {
                        if ((i == 1))
                        {
                            this.dateTimeCompleted = new DTM_DataType(segarr[i], encodingChars, false);
                        }
                        else
                        {
                            if ((i == 2))
                            {
                                // Each repetition, split on the repetition character, becomes
                                // one list entry.
                                foreach (string rep in segarr[i].Split(encodingChars[REPETITION_SEPERATOR]))
                                {
                                    // Repetitions keep their order, and an empty piece between two
                                    // repetition characters still adds an entry.
                                    commandResponseParametersList.Add(new TX_DataType(rep, encodingChars, false));
                                }
                            }
                        }
                    }
                }
            }
            this.commandResponseParameters = commandResponseParametersList.ToArray();
        }
        
        /// <summary>
        /// The separator before dateTimeCompleted is always written, so a segment with nothing set
        /// is ECR||. The separator before the parameters is written only when there is at least one
        /// parameter; otherwise it stays in pending and is dropped. Example: response R, no time,
        /// and parameters P1 and P2 with '~' as the repetition character give ECR|R||P1~P2.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder result = new StringBuilder();
            StringBuilder pending = new StringBuilder();
            char fc = fieldSeperator;
            result.Append(("ECR" + fc));
            if ((this.commandResponse != null))
            {
                pending.Append(this.commandResponse.ToString(encodingChars, false));
                result.Append(pending);
                pending = new StringBuilder();
            }
            if ((this.dateTimeCompleted != null))
            {
                pending.Append(fc);
                pending.Append(this.dateTimeCompleted.ToString(encodingChars, false));
                result.Append(pending);
                pending = new StringBuilder();
            }
            else
            {
                pending.Append(fc);
                result.Append(pending);
                pending = new StringBuilder();
            }
            if (((this.commandResponseParameters != null) 
                        && (Enumerable.Count(this.commandResponseParameters) != 0)))
            {
                pending.Append(fc);
                result.Append(pending);
                pending = new StringBuilder();
                foreach (TX_DataType tempField in this.commandResponseParameters)
                {
                    // pending was cleared after the field separator, so the repetition character
                    // is placed only between entries.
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
            return result.ToString();
        }
    }
}
