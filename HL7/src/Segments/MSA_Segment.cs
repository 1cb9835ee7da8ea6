/*
 * Converts an MSA segment between its delimited text and eight properties in fixed order, from
 * acknowledgmentCode at index 0 to MessageWaitingPriority at index 7. Parsing skips empty
 * positions and stores three of them as raw strings with no data-type handling. SegmentToString
 * writes the positions back in the same order. It always writes through the message control ID and
 * leaves off empty positions after the last value that is set.
 */
using HL7.DataTypes;
using System.Text;

using System.Linq;


namespace HL7.Segments
{
    /// <summary>
    /// The message acknowledgment (MSA) segment contains information sent while acknowledging another message...  
    /// </summary>
    public class MSA_Segment : Segment
    {
        private ID_DataType _acknowledgmentCode;
        private ST_DataType _messageControlId;
        /// <summary>
        /// Stored as raw field text: Parser copies it as is, and SegmentToString writes it back
        /// without using the encoding characters, unlike the typed positions.
        /// </summary>
        private string _textMessage;
        private NM_DataType _expectedSequenceNumber;
        /// <summary>
        /// Like textMessage, this and errorCondition are plain strings copied in and out unchanged.
        /// </summary>
        private string _delayedAcknowledgmentType;
        private string _errorCondition;
        private NM_DataType _messageWaitingNumber;
        private ID_DataType _MessageWaitingPriority;

        /// <summary>
        /// Acknowledgment code
        /// </summary>
        public ID_DataType acknowledgmentCode
        {
            get { return _acknowledgmentCode; }
            set { _acknowledgmentCode =value; }
        }

        /// <summary>
        /// Message control ID
        /// </summary>
        public ST_DataType messageControlId
        {
            get { return _messageControlId; }
            set { _messageControlId = value; }
        }

        /// <summary>
        /// Text message
        /// </summary>
        public string textMessage
        {
            get { return _textMessage; }
            set { _textMessage = value; }
        }

        /// <summary>
        /// Expected sequence number
        /// </summary>
        public NM_DataType expectedSequenceNumber
        {
            get { return _expectedSequenceNumber; }
            set { _expectedSequenceNumber = value; }
        }

        /// <summary>
        /// Delayed acknowledgment type
        /// </summary>
        public string delayedAcknowledgmentType
        {
            get { return _delayedAcknowledgmentType; }
            set { _delayedAcknowledgmentType = value; }
        }

        /// <summary>
        /// Error condition
        /// </summary>
        public string errorCondition
        {
            get { return _errorCondition; }
            set { _errorCondition = value; }
        }

        /// <summary>
        /// Message waiting number
        /// </summary>
        public NM_DataType messageWaitingNumber
        {
            get { return _messageWaitingNumber; }
            set { _messageWaitingNumber = value; }
        }

        /// <summary>
        /// Message waiting priority
        /// </summary>
        public ID_DataType MessageWaitingPriority
        {
            get { return _MessageWaitingPriority; }
            set { _MessageWaitingPriority = value; }
        }

        /// <summary>
        /// Leaves every property null; such an instance is written as "MSA||", since the first two
        /// positions are always output.
        /// </summary>
        public MSA_Segment()
        {

        }

        public MSA_Segment(string str)
        {
            // Uses '|' and the default encoding characters; a message with other delimiters must
            // use the three-argument constructor.
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Entry point for parsing the MSA Segment
        /// </summary>
        /// <param name="str"></param>
        /// <param name="fieldSeperator"></param>
        /// <param name="encodingChars"></param>
        public MSA_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }


        protected override void Parser(string str, char fieldSeperator, char[] encodingChars) 
        {
            // Index 0 is the acknowledgment code, the first value after the segment name, in the
            // same order that SegmentToString writes.
            string[] fields = RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < fields.Length; i++)
            {
                // Empty positions are skipped and leave their property unchanged; positions past
                // index 7 match no branch and are ignored.
                if (fields[i] != "")
                {
                    if (i == 0) acknowledgmentCode = new ID_DataType(fields[i], encodingChars);
                    else if (i == 1) messageControlId = new ST_DataType(fields[i], encodingChars);
                    else if (i == 2) textMessage = fields[i];
                    else if (i == 3) expectedSequenceNumber = new NM_DataType(fields[i], encodingChars);
                    else if (i == 4) delayedAcknowledgmentType = fields[i];
                    else if (i == 5) errorCondition = fields[i];
                    else if (i == 6) messageWaitingNumber = new NM_DataType(fields[i], encodingChars);
                    else if (i == 7) MessageWaitingPriority = new ID_DataType(fields[i], encodingChars);
                }
            }
        }

        /// <summary>
        /// ret collects the output and sb queues the separators of empty positions; a set property
        /// flushes the queue along with its own value, while separators queued after the last set
        /// value are dropped. For example, only errorCondition set to "E" gives "MSA||" then
        /// "||||E", that is "MSA||||||E".
        /// </summary>
        protected override string SegmentToString(char fieldSeperator,  char[] encodingChars) 
        {
            StringBuilder ret = new StringBuilder();
            StringBuilder sb = new StringBuilder();
            
            char c = fieldSeperator;
            ret.Append("MSA" + c);


           // The header holds the separator before index 0, so the acknowledgment code gets none
           // of its own.
           if (acknowledgmentCode != null)
            {
                sb.Append(acknowledgmentCode.ToString(encodingChars));
                ret.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                ret.Append(sb);
                sb = new StringBuilder();
            }

            if (messageControlId != null)
            {
                sb.Append(c);
                sb.Append(messageControlId.ToString(encodingChars));
                ret.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                // An empty message control ID is flushed at once, so output always reaches index 1
                // even when both first positions are null.
                sb.Append(c);
                ret.Append(sb);
                sb = new StringBuilder();
            }

            if (textMessage != null)
            {
                sb.Append(c);
                // The string is written exactly as stored, with no encoding characters applied.
                sb.Append(textMessage);
                ret.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                // From index 2 on, an empty position only queues its separator; it is written only
                // if a later position is set.
                sb.Append(c);
            }

            if (expectedSequenceNumber != null)
            {
                sb.Append(c);
                sb.Append(expectedSequenceNumber.ToString(encodingChars));
                ret.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(c);
            }

            if (delayedAcknowledgmentType != null)
            {
                sb.Append(c);
                sb.Append(delayedAcknowledgmentType);
                ret.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(c);
            }

            if (errorCondition != null)
            {
                sb.Append(c);
                sb.Append(errorCondition);
                ret.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(c);
            }

            if (messageWaitingNumber != null)
            {
                sb.Append(c);
                sb.Append(messageWaitingNumber.ToString(encodingChars));
                ret.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(c);
            }

            if (MessageWaitingPriority != null)
            {
                sb.Append(c);
                sb.Append(MessageWaitingPriority.ToString(encodingChars));
                ret.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                // Separators queued by empty trailing positions are left in sb and never reach
                // ret.
                sb.Append(c);
            }

            // Returns ret only; if acknowledgmentCode and messageControlId render as "AA" and "1"
            // and the rest are null, the result is "MSA|AA|1".
            return ret.ToString();
        }
    }
}
