/*
 * Maps a ROL segment between delimited text and fourteen typed properties. Four of them,
 * rolePerson, providerType, officeHomeAddressBirthplace and phone, are arrays of repeated values.
 * The string constructors give the text and delimiters to the base class's SegmentParser, the
 * Parser override fills the properties by field position, and SegmentToString writes them back in
 * the same order. Repeated values are split and joined with encodingChars[REPETITION_SEPERATOR].
 * Parser always replaces the four arrays, but a single-value property changes only when its field
 * has text.
 */
using System;

using System.Text;

using System.Collections.Generic;

using System.Linq;

using HL7.DataTypes;



namespace HL7.Segments

{

	

	public class ROL_Segment : Segment

	{

		

		public ROL_Segment()

		{



		}

		

		/// <summary>
		/// Uses '|' as the field separator and '^', '~', '\\', '&amp;' as encoding characters, in
		/// that order. SegmentToString joins repeated values with encodingChars[REPETITION_SEPERATOR], so a custom
		/// array must keep the repetition character in slot 1.
		/// </summary>
		public ROL_Segment(string str)

		{

			SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });

		}

		/// <summary>
		/// Takes the delimiters from the caller. Both Parser and SegmentToString index
		/// encodingChars with REPETITION_SEPERATOR, so the array must be long enough for that
		/// index.
		/// </summary>
		public ROL_Segment(string str, char fieldSeperator, char[] encodingChars)

		{

			SegmentParser(str, fieldSeperator, encodingChars);

		}





		//----------------fields------------------



		private EI_DataType _roleInstanceId;					//roleInstanceId

		public EI_DataType roleInstanceId

		{

			get{ return _roleInstanceId;}

			set{ _roleInstanceId = value;}

		}

		private ID_DataType _actionCode;					//actionCode

		public ID_DataType actionCode

		{

			get{ return _actionCode;}

			set{ _actionCode = value;}

		}

		private CWE_DataType _roleRol;					//roleRol

		public CWE_DataType roleRol

		{

			get{ return _roleRol;}

			set{ _roleRol = value;}

		}

		/// <summary>
		/// SegmentToString treats a null array and an empty array the same way, writing only the
		/// field's separator.
		/// </summary>
		private XCN_DataType[] _rolePerson;					//rolePerson

		public XCN_DataType[] rolePerson

		{

			get{ return _rolePerson;}

			set{ _rolePerson = value;}

		}

		private DTM_DataType _roleBeginDateTime;					//roleBeginDateTime

		public DTM_DataType roleBeginDateTime

		{

			get{ return _roleBeginDateTime;}

			set{ _roleBeginDateTime = value;}

		}

		private DTM_DataType _roleEndDateTime;					//roleEndDateTime

		public DTM_DataType roleEndDateTime

		{

			get{ return _roleEndDateTime;}

			set{ _roleEndDateTime = value;}

		}

		private CWE_DataType _roleDuration;					//roleDuration

		public CWE_DataType roleDuration

		{

			get{ return _roleDuration;}

			set{ _roleDuration = value;}

		}

		private CWE_DataType _roleActionReason;					//roleActionReason

		public CWE_DataType roleActionReason

		{

			get{ return _roleActionReason;}

			set{ _roleActionReason = value;}

		}

		private CWE_DataType[] _providerType;					//providerType

		public CWE_DataType[] providerType

		{

			get{ return _providerType;}

			set{ _providerType = value;}

		}

		private CWE_DataType _organizationUnitType;					//organizationUnitType

		public CWE_DataType organizationUnitType

		{

			get{ return _organizationUnitType;}

			set{ _organizationUnitType = value;}

		}

		private XAD_DataType[] _officeHomeAddressBirthplace;					//officeHomeAddressBirthplace

		public XAD_DataType[] officeHomeAddressBirthplace

		{

			get{ return _officeHomeAddressBirthplace;}

			set{ _officeHomeAddressBirthplace = value;}

		}

		private XTN_DataType[] _phone;					//phone

		public XTN_DataType[] phone

		{

			get{ return _phone;}

			set{ _phone = value;}

		}

		private PL_DataType _personSLocation;					//personSLocation

		public PL_DataType personSLocation

		{

			get{ return _personSLocation;}

			set{ _personSLocation = value;}

		}

		private XON_DataType _organization;					//organization

		public XON_DataType organization

		{

			get{ return _organization;}

			set{ _organization = value;}

		}



		

		//----------------functions------------------

		

		// 分析 segment 字串

		protected override void Parser(string str, char fieldSeperator, char[] encodingChars) 

		{

			// Repeated values are gathered in lists during the scan and turned into arrays at the
			// end, because their count is known only after splitting.
			List<XCN_DataType> rolePerson_list = new List<XCN_DataType>();

			List<CWE_DataType> providerType_list = new List<CWE_DataType>();

			List<XAD_DataType> officeHomeAddressBirthplace_list = new List<XAD_DataType>();

			List<XTN_DataType> phone_list = new List<XTN_DataType>();

			string[] tmp = RemoveSegHeadAndSplit(str, fieldSeperator);

			

			// tmp is read by index, for example 0 as roleInstanceId, 3 as rolePerson, 8 as
			// providerType, 10 as officeHomeAddressBirthplace, 11 as phone and 13 as organization.
			// Pieces past index 13 are ignored.
			for(int i=0; i<tmp.Length; i++)

			{

				// Blank pieces are skipped, leaving single-value properties unchanged and adding
				// nothing to the lists.
				if( tmp[i] != "" )

				{

					// For the repeated indexes, each piece from Split becomes one object, empty
					// pieces included. With '~' as the repetition character, a field "A~~B" yields
					// three entries, and the middle one is built from an empty string.
					if(i == 0) 	roleInstanceId = new EI_DataType(tmp[i],encodingChars,false);//字串轉換物件

					else if(i == 1) 	actionCode = new ID_DataType(tmp[i],encodingChars,false);//字串轉換物件

					else if(i == 2) 	roleRol = new CWE_DataType(tmp[i],encodingChars,false);//字串轉換物件

					else if(i == 3) 	foreach (string rep in tmp[i].Split(encodingChars[REPETITION_SEPERATOR])) rolePerson_list.Add( new XCN_DataType(rep,encodingChars,false) );//字串轉換物件

					else if(i == 4) 	roleBeginDateTime = new DTM_DataType(tmp[i],encodingChars,false);//字串轉換物件

					else if(i == 5) 	roleEndDateTime = new DTM_DataType(tmp[i],encodingChars,false);//字串轉換物件

					else if(i == 6) 	roleDuration = new CWE_DataType(tmp[i],encodingChars,false);//字串轉換物件

					else if(i == 7) 	roleActionReason = new CWE_DataType(tmp[i],encodingChars,false);//字串轉換物件

					else if(i == 8) 	foreach (string rep in tmp[i].Split(encodingChars[REPETITION_SEPERATOR])) providerType_list.Add( new CWE_DataType(rep,encodingChars,false) );//字串轉換物件

					else if(i == 9) 	organizationUnitType = new CWE_DataType(tmp[i],encodingChars,false);//字串轉換物件

					else if(i == 10) 	foreach (string rep in tmp[i].Split(encodingChars[REPETITION_SEPERATOR])) officeHomeAddressBirthplace_list.Add( new XAD_DataType(rep,encodingChars,false) );//字串轉換物件

					else if(i == 11) 	foreach (string rep in tmp[i].Split(encodingChars[REPETITION_SEPERATOR])) phone_list.Add( new XTN_DataType(rep,encodingChars,false) );//字串轉換物件

					else if(i == 12) 	personSLocation = new PL_DataType(tmp[i],encodingChars,false);//字串轉換物件

					else if(i == 13) 	organization = new XON_DataType(tmp[i],encodingChars,false);//字串轉換物件

				}

			}

			

			// These four assignments run on every parse, so after Parser the arrays are never
			// null. A field that was blank or absent becomes an empty array and replaces any
			// earlier value.
			rolePerson = rolePerson_list.ToArray();		//List 轉 Array

			

			providerType = providerType_list.ToArray();		//List 轉 Array

			

			officeHomeAddressBirthplace = officeHomeAddressBirthplace_list.ToArray();		//List 轉 Array

			

			phone = phone_list.ToArray();		//List 轉 Array

			

		}



		

		// class 轉字串

		protected override string SegmentToString(char fieldSeperator, char[] encodingChars)

		{

			StringBuilder builder = new StringBuilder();

			StringBuilder content = new StringBuilder();

			char ch_fedSep = fieldSeperator;



			// The header ends in a separator, so roleInstanceId is appended without a separator of
			// its own. If roleInstanceId is null, nothing is written.
			builder.Append("ROL" + ch_fedSep);

			

			if( roleInstanceId != null )

			{

				content.Append( roleInstanceId.ToString(encodingChars, false) );//class 轉字串

				builder.Append( content );

				content = new StringBuilder();

			}



			if( actionCode != null )

			{

				content.Append( ch_fedSep );

				content.Append( actionCode.ToString(encodingChars, false) );//class 轉字串

				builder.Append( content );

				content = new StringBuilder();

			}

			else

			{

				// Up to and including rolePerson, a null field's separator is written to builder
				// at once, so these positions always appear. With every property null or empty the
				// result is "ROL||||".
				content.Append( ch_fedSep );

				builder.Append( content );

				content = new StringBuilder();

			}



			if( roleRol != null )

			{

				content.Append( ch_fedSep );

				content.Append( roleRol.ToString(encodingChars, false) );//class 轉字串

				builder.Append( content );

				content = new StringBuilder();

			}

			else

			{

				content.Append( ch_fedSep );

				builder.Append( content );

				content = new StringBuilder();

			}



			if(rolePerson != null && rolePerson.Count() != 0)

			{

				// The field separator goes to builder before the loop, so content starts empty.
				// The Length check then puts the repetition character only between values. With
				// the default delimiters, two persons whose texts are A and B add "|A~B".
				content.Append( ch_fedSep );

				builder.Append( content );

				content = new StringBuilder();

				foreach(XCN_DataType tmp in rolePerson)

				{

					if(content.Length != 0) content.Append(encodingChars[REPETITION_SEPERATOR]);

					content.Append(tmp.ToString(encodingChars, false));//class 轉字串

				}

				builder.Append( content );

				content = new StringBuilder();

			}

			else

			{

				content.Append( ch_fedSep );

				builder.Append( content );

				content = new StringBuilder();

			}



			if( roleBeginDateTime != null )

			{

				content.Append( ch_fedSep );

				content.Append( roleBeginDateTime.ToString(encodingChars, false) );//class 轉字串

				builder.Append( content );

				content = new StringBuilder();

			}

			else

			{

				// From here on, a null field's separator stays pending in content and is flushed
				// only by a later non-null field, so trailing null fields are trimmed. If only
				// organization is set, with text O, the result is ROL followed by fourteen '|' and
				// then O.
				content.Append( ch_fedSep );

			}



			if( roleEndDateTime != null )

			{

				content.Append( ch_fedSep );

				content.Append( roleEndDateTime.ToString(encodingChars, false) );//class 轉字串

				builder.Append( content );

				content = new StringBuilder();

			}

			else

			{

				content.Append( ch_fedSep );

			}



			if( roleDuration != null )

			{

				content.Append( ch_fedSep );

				content.Append( roleDuration.ToString(encodingChars, false) );//class 轉字串

				builder.Append( content );

				content = new StringBuilder();

			}

			else

			{

				content.Append( ch_fedSep );

			}



			if( roleActionReason != null )

			{

				content.Append( ch_fedSep );

				content.Append( roleActionReason.ToString(encodingChars, false) );//class 轉字串

				builder.Append( content );

				content = new StringBuilder();

			}

			else

			{

				content.Append( ch_fedSep );

			}



			if(providerType != null && providerType.Count() != 0)

			{

				// Appending content here also flushes any separators pending from earlier null
				// fields, so the repetitions land at the correct field position.
				content.Append( ch_fedSep );

				builder.Append( content );

				content = new StringBuilder();

				foreach(CWE_DataType tmp in providerType)

				{

					if(content.Length != 0) content.Append(encodingChars[REPETITION_SEPERATOR]);

					content.Append(tmp.ToString(encodingChars, false));//class 轉字串

				}

				builder.Append( content );

				content = new StringBuilder();

			}

			else

			{

				// An empty or null providerType adds one pending separator, the same as a null
				// single-value field.
				content.Append( ch_fedSep );

			}



			if( organizationUnitType != null )

			{

				content.Append( ch_fedSep );

				content.Append( organizationUnitType.ToString(encodingChars, false) );//class 轉字串

				builder.Append( content );

				content = new StringBuilder();

			}

			else

			{

				content.Append( ch_fedSep );

			}



			if(officeHomeAddressBirthplace != null && officeHomeAddressBirthplace.Count() != 0)

			{

				content.Append( ch_fedSep );

				builder.Append( content );

				content = new StringBuilder();

				foreach(XAD_DataType tmp in officeHomeAddressBirthplace)

				{

					if(content.Length != 0) content.Append(encodingChars[REPETITION_SEPERATOR]);

					content.Append(tmp.ToString(encodingChars, false));//class 轉字串

				}

				builder.Append( content );

				content = new StringBuilder();

			}

			else

			{

				content.Append( ch_fedSep );

			}



			if(phone != null && phone.Count() != 0)

			{

				content.Append( ch_fedSep );

				builder.Append( content );

				content = new StringBuilder();

				foreach(XTN_DataType tmp in phone)

				{

					if(content.Length != 0) content.Append(encodingChars[REPETITION_SEPERATOR]);

					content.Append(tmp.ToString(encodingChars, false));//class 轉字串

				}

				builder.Append( content );

				content = new StringBuilder();

			}

			else

			{

				content.Append( ch_fedSep );

			}



			if( personSLocation != null )

			{

				content.Append( ch_fedSep );

				content.Append( personSLocation.ToString(encodingChars, false) );//class 轉字串

				builder.Append( content );

				content = new StringBuilder();

			}

			else

			{

				content.Append( ch_fedSep );

			}



			if( organization != null )

			{

				content.Append( ch_fedSep );

				content.Append( organization.ToString(encodingChars, false) );//class 轉字串

				builder.Append( content );

				content = new StringBuilder();

			}

			else

			{

				content.Append( ch_fedSep );

			}



			// Separators still pending in content after the last set field are dropped, so the
			// text ends at the last field that has a value.
			return builder.ToString();

		}

		

	}

}
