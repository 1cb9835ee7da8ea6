/*
 * Maps a QAK segment between its delimited text and six typed field properties. The string
 * constructors pass the text and delimiters to the base class's SegmentParser, and this class's
 * Parser override fills the properties by position. SegmentToString rebuilds the text from
 * whichever properties are set. Both methods use the same fixed order, queryTag through
 * hitsRemaining, so a field moved in one must also be moved in the other.
 */
using System.Text;


using System.Linq;

using HL7.DataTypes;



namespace HL7.Segments

{
	public class QAK_Segment : Segment

	{

		

		public QAK_Segment()

		{



		}

		

		public QAK_Segment(string str)

		{

			// Default delimiters are '|' between fields and '^', '~', '\\', '&' as the encoding
			// array, in that order.
			SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });

		}

		public QAK_Segment(string str, char fieldSeperator, char[] encodingChars)

		{

			SegmentParser(str, fieldSeperator, encodingChars);

		}





		//----------------fields------------------



		private ST_DataType _queryTag;					//queryTag

		public ST_DataType queryTag

		{

			get{ return _queryTag;}

			set{ _queryTag = value;}

		}

		private ID_DataType _queryResponseStatus;					//queryResponseStatus

		public ID_DataType queryResponseStatus

		{

			get{ return _queryResponseStatus;}

			set{ _queryResponseStatus = value;}

		}

		private CWE_DataType _messageQueryName;					//messageQueryName

		public CWE_DataType messageQueryName

		{

			get{ return _messageQueryName;}

			set{ _messageQueryName = value;}

		}

		private NM_DataType _hitCountTotal;					//hitCountTotal

		public NM_DataType hitCountTotal

		{

			get{ return _hitCountTotal;}

			set{ _hitCountTotal = value;}

		}

		private NM_DataType _thisPayload;					//thisPayload

		public NM_DataType thisPayload

		{

			get{ return _thisPayload;}

			set{ _thisPayload = value;}

		}

		private NM_DataType _hitsRemaining;					//hitsRemaining

		public NM_DataType hitsRemaining

		{

			get{ return _hitsRemaining;}

			set{ _hitsRemaining = value;}

		}



		

		//----------------functions------------------

		

		// 分析 segment 字串

		protected override void Parser(string str, char fieldSeperator, char[] encodingChars) 

		{

			string[] tmp = RemoveSegHeadAndSplit(str, fieldSeperator);

			

			// Each piece is matched to a property by its index, from tmp[0] as queryTag to tmp[5]
			// as hitsRemaining. Pieces past index 5 are ignored.
			for(int i=0; i<tmp.Length; i++)

			{

				// An empty piece leaves its property as it was. On a fresh instance that property
				// stays null rather than becoming an empty object.
				if( tmp[i] != "" )

				{

					if(i == 0) 	queryTag = new ST_DataType(tmp[i],encodingChars,false);//字串轉換物件

					else if(i == 1) 	queryResponseStatus = new ID_DataType(tmp[i],encodingChars,false);//字串轉換物件

					else if(i == 2) 	messageQueryName = new CWE_DataType(tmp[i],encodingChars,false);//字串轉換物件

					else if(i == 3) 	hitCountTotal = new NM_DataType(tmp[i],encodingChars,false);//字串轉換物件

					else if(i == 4) 	thisPayload = new NM_DataType(tmp[i],encodingChars,false);//字串轉換物件

					else if(i == 5) 	hitsRemaining = new NM_DataType(tmp[i],encodingChars,false);//字串轉換物件

				}

			}

			

		}



		

		// class 轉字串

		protected override string SegmentToString(char fieldSeperator, char[] encodingChars)

		{

			StringBuilder builder = new StringBuilder();

			StringBuilder content = new StringBuilder();

			char ch_fedSep = fieldSeperator;



			// The header already ends in a separator, so queryTag is appended without a separator
			// of its own. If queryTag is null, nothing is written and its position stays empty.
			builder.Append("QAK" + ch_fedSep);

			

			if( queryTag != null )

			{

				content.Append( queryTag.ToString(encodingChars, false) );//class 轉字串

				builder.Append( content );

				content = new StringBuilder();

			}



			if( queryResponseStatus != null )

			{

				content.Append( ch_fedSep );

				content.Append( queryResponseStatus.ToString(encodingChars, false) );//class 轉字串

				builder.Append( content );

				content = new StringBuilder();

			}

			else

			{

				// A null field's separator is held in content instead of being written. It reaches
				// builder only when a later non-null field appends content, so trailing null
				// fields add no separators. For example, queryTag with text T1, a null
				// queryResponseStatus and messageQueryName with text Q give "QAK|T1||Q". With all
				// six properties null the result is "QAK|".
				content.Append( ch_fedSep );

			}



			if( messageQueryName != null )

			{

				content.Append( ch_fedSep );

				content.Append( messageQueryName.ToString(encodingChars, false) );//class 轉字串

				builder.Append( content );

				content = new StringBuilder();

			}

			else

			{

				content.Append( ch_fedSep );

			}



			if( hitCountTotal != null )

			{

				content.Append( ch_fedSep );

				content.Append( hitCountTotal.ToString(encodingChars, false) );//class 轉字串

				builder.Append( content );

				content = new StringBuilder();

			}

			else

			{

				content.Append( ch_fedSep );

			}



			if( thisPayload != null )

			{

				content.Append( ch_fedSep );

				content.Append( thisPayload.ToString(encodingChars, false) );//class 轉字串

				builder.Append( content );

				content = new StringBuilder();

			}

			else

			{

				content.Append( ch_fedSep );

			}



			if( hitsRemaining != null )

			{

				content.Append( ch_fedSep );

				content.Append( hitsRemaining.ToString(encodingChars, false) );//class 轉字串

				builder.Append( content );

				content = new StringBuilder();

			}

			else

			{

				content.Append( ch_fedSep );

			}



			// Any separators still pending in content are dropped here.
			return builder.ToString();

		}

		

	}

}
