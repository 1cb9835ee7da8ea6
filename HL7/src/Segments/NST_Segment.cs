/*
 * Holds the fifteen fields of an HL7 NST segment as typed values and converts them to and from
 * delimited text. A string constructor passes the text to the inherited SegmentParser. The Parser
 * override assigns each split field to a property by position, and SegmentToString writes the
 * properties back in that same order after "NST". No field repeats, so each value is a single ID,
 * ST, DTM or NM object. Nothing in the parsing or writing requires the fields marked as required,
 * so any property may be null.
 */
using System;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    public class NST_Segment: Segment
	{
		/// <summary>
		/// The value is stored exactly as given. Neither Parser nor SegmentToString checks that it
		/// is present or that it is one of the listed codes.
		/// </summary>
		private ID_DataType _statisticsAvailable;
		public ID_DataType statisticsAvailable
		{
			get { return _statisticsAvailable; }
			set { _statisticsAvailable = value; }
		}
		//REQUIRED 'A'-Available, 'U'-Unavailable
		//Statistics available
		private ST_DataType _sourceIdentifier;
		public ST_DataType sourceIdentifier
		{
			get { return _sourceIdentifier; }
			set { _sourceIdentifier = value; }
		}
		//REQUIRED
		//Source identifier
		private ID_DataType _sourceType;
		public ID_DataType sourceType
		{
			get { return _sourceType; }
			set { _sourceType = value; }
		}
		//OPTIONAL
		//Source type
		private DTM_DataType _statisticsStart;
		public DTM_DataType statisticsStart
		{
			get { return _statisticsStart; }
			set { _statisticsStart = value; }
		}
		//OPTIONAL
		//Statistics start
		private DTM_DataType _statisticsEnd;
		public DTM_DataType statisticsEnd
		{
			get { return _statisticsEnd; }
			set { _statisticsEnd = value; }
		}
		//OPTIONAL
		//Statistics end
		private NM_DataType _receiveCharacterCount;
		public NM_DataType receiveCharacterCount
		{
			get { return _receiveCharacterCount; }
			set { _receiveCharacterCount = value; }
		}
		//OPTIONAL
		//Receive character count
		private NM_DataType _sendCharacterCount;
		public NM_DataType sendCharacterCount
		{
			get { return _sendCharacterCount; }
			set { _sendCharacterCount = value; }
		}
		//OPTIONAL
		//Send character count
		private NM_DataType _messagesReceived;
		public NM_DataType messagesReceived
		{
			get { return _messagesReceived; }
			set { _messagesReceived = value; }
		}
		//OPTIONAL
		//Messages received
		private NM_DataType _messagesSent;
		public NM_DataType messagesSent
		{
			get { return _messagesSent; }
			set { _messagesSent = value; }
		}
		//OPTIONAL
		//Messages sent
		private NM_DataType _checksumErrorsReceived;
		public NM_DataType checksumErrorsReceived
		{
			get { return _checksumErrorsReceived; }
			set { _checksumErrorsReceived = value; }
		}
		//OPTIONAL
		//Checksum errors received
		private NM_DataType _lengthErrorsReceived;
		public NM_DataType lengthErrorsReceived
		{
			get { return _lengthErrorsReceived; }
			set { _lengthErrorsReceived = value; }
		}
		//OPTIONAL
		//Length errors received
		private NM_DataType _otherErrorsReceived;
		public NM_DataType otherErrorsReceived
		{
			get { return _otherErrorsReceived; }
			set { _otherErrorsReceived = value; }
		}
		//OPTIONAL
		//Other errors received
		private NM_DataType _connectTimeouts;
		public NM_DataType connectTimeouts
		{
			get { return _connectTimeouts; }
			set { _connectTimeouts = value; }
		}
		//OPTIONAL
		//Connect timeouts
		private NM_DataType _receiveTimeouts;
		public NM_DataType receiveTimeouts
		{
			get { return _receiveTimeouts; }
			set { _receiveTimeouts = value; }
		}
		//OPTIONAL
		//Receive timeouts
		private NM_DataType _applicationControlLevelErrors;
		public NM_DataType applicationControlLevelErrors
		{
			get { return _applicationControlLevelErrors; }
			set { _applicationControlLevelErrors = value; }
		}
		//OPTIONAL
		//Application control level errors

		//The constructors taking a string parse the HL7 encoded segment into the data type components of this class.
        public NST_Segment()
		{
		}
		/// <summary>
		/// Uses '|' between fields and the four encoding characters in this order. The array is
		/// passed on unchanged to every data type constructor and ToString call, so those calls
		/// depend on its order.
		/// </summary>
		public NST_Segment(string str) : this(str, '|', new char[] { '^', '~', '\\', '&' })
		{ }
        public NST_Segment(string str, char fieldSeperator, char[] encodingChars)
		{
			// Parsing happens during construction, so properties are filled before the constructor
			// returns. The parameterless constructor leaves every property null.
			SegmentParser(str, fieldSeperator, encodingChars);
		}

		/// <summary>
		/// Fields are matched only by position: s[0] becomes statisticsAvailable, which is the
		/// first field SegmentToString writes after "NST" and the separator. Each later index maps
		/// to the next property down to index 14, and anything beyond that is ignored.
		/// </summary>
		protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
		{
			//Fields=15
			string[] s = RemoveSegHeadAndSplit(str, fieldSeperator);

			for (int i = 0; i < s.Length; i++)
			{
				// An empty field creates no object, so its property keeps its earlier value, which
				// is null on a freshly built segment. An empty field and a missing field therefore
				// read back the same way.
				if (!s[i].Equals(""))
				{
					//Parse each individual subcomponent of this segment
					if (i==0)
						statisticsAvailable = new HL7.DataTypes.ID_DataType(s[i], encodingChars);
					else if (i==1)
						sourceIdentifier = new HL7.DataTypes.ST_DataType(s[i], encodingChars);
					else if (i==2)
						sourceType = new HL7.DataTypes.ID_DataType(s[i], encodingChars);
					else if (i==3)
						statisticsStart = new HL7.DataTypes.DTM_DataType(s[i], encodingChars);
					else if (i==4)
						statisticsEnd = new HL7.DataTypes.DTM_DataType(s[i], encodingChars);
					else if (i==5)
						receiveCharacterCount = new HL7.DataTypes.NM_DataType(s[i], encodingChars);
					else if (i==6)
						sendCharacterCount = new HL7.DataTypes.NM_DataType(s[i], encodingChars);
					else if (i == 7)
						messagesReceived = new HL7.DataTypes.NM_DataType(s[i], encodingChars);
					else if (i == 8)
						messagesSent = new HL7.DataTypes.NM_DataType(s[i], encodingChars);
					else if (i == 9)
						checksumErrorsReceived = new HL7.DataTypes.NM_DataType(s[i], encodingChars);
					else if (i == 10)
						lengthErrorsReceived = new HL7.DataTypes.NM_DataType(s[i], encodingChars);
					else if (i == 11)
						otherErrorsReceived = new HL7.DataTypes.NM_DataType(s[i], encodingChars);
					else if (i == 12)
						connectTimeouts = new HL7.DataTypes.NM_DataType(s[i], encodingChars);
					else if (i == 13)
						receiveTimeouts = new HL7.DataTypes.NM_DataType(s[i], encodingChars);
					else if (i == 14)
						applicationControlLevelErrors = new HL7.DataTypes.NM_DataType(s[i], encodingChars);
				}
			}
		}
		/// <summary>
		/// Writing keeps the field positions that Parser expects by delaying the separators of null
		/// fields in sb until a later field has a value. For example, suppose only
		/// statisticsAvailable and statisticsStart are set and their ToString calls give "A" and
		/// "T". The output is then "NST|A|||T", and T returns to split index 3 when the text is
		/// parsed again.
		/// </summary>
		protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
		{
			//For complex substructures, use their "ToString(...)" function, which will return the entire substructure as an encoded string

			StringBuilder result = new StringBuilder();
			StringBuilder sb = new StringBuilder();
			char fS = fieldSeperator;
			result.Append("NST");
			result.Append(fS);
			// The first field needs no separator of its own because one already follows "NST". If
			// statisticsAvailable is null, the first field is left empty by the separator the next
			// field adds.
			if (statisticsAvailable != null)
			{
				sb.Append(statisticsAvailable.ToString(encodingChars));
				result.Append(sb);
				// sb is emptied after each flush so separators already in result are not copied
				// again.
				sb = new StringBuilder();
			}
			if (sourceIdentifier != null)
			{
				sb.Append(fS);
				sb.Append(sourceIdentifier.ToString(encodingChars));
				result.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				// A null field adds only its separator to sb. That separator reaches result only
				// if some later field is non-null, which keeps the following fields at their right
				// positions.
				sb.Append(fS);
			}
			if (sourceType != null)
			{
				sb.Append(fS);
				sb.Append(sourceType.ToString(encodingChars));
				result.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(fS);
			}
			if (statisticsStart != null)
			{
				sb.Append(fS);
				sb.Append(statisticsStart.ToString(encodingChars));
				result.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(fS);
			}
			if (statisticsEnd != null)
			{
				sb.Append(fS);
				sb.Append(statisticsEnd.ToString(encodingChars));
				result.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(fS);
			}
			if (receiveCharacterCount != null)
			{
				sb.Append(fS);
				sb.Append(receiveCharacterCount.ToString(encodingChars));
				result.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(fS);
			}
			if (sendCharacterCount != null)
			{
				sb.Append(fS);
				sb.Append(sendCharacterCount.ToString(encodingChars));
				result.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(fS);
			}
			if (messagesReceived != null)
			{
				sb.Append(fS);
				sb.Append(messagesReceived.ToString(encodingChars));
				result.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(fS);
			}
			if (messagesSent != null)
			{
				sb.Append(fS);
				sb.Append(messagesSent.ToString(encodingChars));
				result.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(fS);
			}
			if (checksumErrorsReceived != null)
			{
				sb.Append(fS);
				sb.Append(checksumErrorsReceived.ToString(encodingChars));
				result.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(fS);
			}
			if (lengthErrorsReceived != null)
			{
				sb.Append(fS);
				sb.Append(lengthErrorsReceived.ToString(encodingChars));
				result.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(fS);
			}
			if (otherErrorsReceived != null)
			{
				sb.Append(fS);
				sb.Append(otherErrorsReceived.ToString(encodingChars));
				result.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(fS);
			}
			if (connectTimeouts != null)
			{
				sb.Append(fS);
				sb.Append(connectTimeouts.ToString(encodingChars));
				result.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(fS);
			}
			if (receiveTimeouts != null)
			{
				sb.Append(fS);
				sb.Append(receiveTimeouts.ToString(encodingChars));
				result.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(fS);
			}
			// This is the last field. If it is null, its separator is added to sb but never copied
			// into result.
			if (applicationControlLevelErrors != null)
			{
				sb.Append(fS);
				sb.Append(applicationControlLevelErrors.ToString(encodingChars));
				result.Append(sb);
				sb = new StringBuilder();
			}
			else
			{
				sb.Append(fS);
			}

			// Separators still held in sb belong to empty trailing fields and are dropped. With
			// every property null, the result is just "NST" followed by one separator.
			return result.ToString();
		}
	}
}
