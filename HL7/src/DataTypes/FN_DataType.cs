/*
 * Holds up to five surname parts as nested string values and converts between them and one
 * delimited string. Parsing splits on a single separator and fills the parts by position. Writing
 * joins the parts back with that same separator. The isSubcomponent flag picks the separator from
 * the encoding characters on both paths, but the parts themselves are always parsed and written at
 * the subcomponent level. Absent parts stay null and are written as empty positions, and trailing
 * absent parts are dropped.
 */
namespace HL7.DataTypes
{	
	using System;
	using System.Text;
public class FN_DataType : DataType
{
	// Private data
	ST_DataType _surname = null; ST_DataType _ownSurnamePrefix = null; ST_DataType _ownSurname = null; ST_DataType _surnamePrefixFromPartnerSpouse = null; ST_DataType _surnameFromPartnerSpouse = null;

	#region properties

	public ST_DataType surname
	{
		get { return _surname; }
		set { _surname = value; }
	}
	public ST_DataType ownSurnamePrefix
	{
		get { return _ownSurnamePrefix; }
		set { _ownSurnamePrefix = value; }
	}
	public ST_DataType ownSurname
	{
		get { return _ownSurname; }
		set { _ownSurname = value; }
	}
	public ST_DataType surnamePrefixFromPartnerSpouse
	{
		get { return _surnamePrefixFromPartnerSpouse; }
		set { _surnamePrefixFromPartnerSpouse = value; }
	}
	public ST_DataType surnameFromPartnerSpouse
	{
		get { return _surnameFromPartnerSpouse; }
		set { _surnameFromPartnerSpouse = value; }
	}

	#endregion

	public FN_DataType()
	{
	}
	/// <summary>
	/// Without explicit encoding characters the default set ^ ~ \ &amp; is used; the string,
	/// separators and level are handed to the inherited DataTypeParser.
	/// </summary>
	public FN_DataType(string str, bool isSubcomponent) 
	{DataTypeParser(str, new char[]{'^','~','\\','&'}, isSubcomponent);}
	public FN_DataType(string str, char[] encodingChars,  bool isSubcomponent) 
	{DataTypeParser(str, encodingChars, isSubcomponent);}
	
	protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
	{
		// Split on this level's separator only
		string[] strings = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
		// Pieces map to parts by index 0 to 4. An empty piece leaves its part untouched, and
		// pieces past index 4 are ignored. For example, with ^ as the separator, "Smith^^van" sets
		// surname to Smith and ownSurname to van, leaving ownSurnamePrefix null.
		for (int i=0; i<strings.Length; i++ )
		{
			if (strings[i] != "")
			{
				if (i==0)
					surname = new HL7.DataTypes.ST_DataType(strings[i], encodingChars, true);
				else if (i==1)
					ownSurnamePrefix = new HL7.DataTypes.ST_DataType(strings[i], encodingChars, true);
				else if (i==2)
					ownSurname = new HL7.DataTypes.ST_DataType(strings[i], encodingChars, true);
				else if (i==3)
					surnamePrefixFromPartnerSpouse = new HL7.DataTypes.ST_DataType(strings[i], encodingChars, true);
				else if (i==4)
					surnameFromPartnerSpouse = new HL7.DataTypes.ST_DataType(strings[i], encodingChars, true);
			}
		}
	}
	
	protected override string DataTypeToString(char[] encodingChars,  bool isSubcomponent)
	{
		StringBuilder sb = new StringBuilder();
		// sbTemp carries the separators owed by absent parts, and they reach sb only when a later
		// part is present, so trailing absent parts add nothing. For example, surname A, a null
		// prefix and ownSurname B give A, then one pending separator, then separator plus B:
		// "A^^B" when the separator is ^.
		StringBuilder sbTemp = new StringBuilder();
		char component = (isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR]:encodingChars[COMPONENT_SEPERATOR]);
		// surname data type optional (ADT)
		if (surname != null)
		{
			sbTemp.Append(surname.ToString(encodingChars, true));
			sb.Append(sbTemp);
			sbTemp  = new StringBuilder();
			
		}
		else 
		{ 
			// A null surname writes nothing; the next present part's own separator marks its
			// empty position, and an all-null value gives an empty string.
			sb.Append(sbTemp);
			sbTemp  = new StringBuilder();
		}
		
		// ownSurnamePrefix data type optional
		if (ownSurnamePrefix != null)
		{
			// Each present part after the first is appended together with its own separator and
			// any separators still pending in sbTemp.
			sbTemp.Append(component);
			sbTemp.Append(ownSurnamePrefix.ToString(encodingChars, true));
			sb.Append(sbTemp);
			sbTemp  = new StringBuilder();
		}
		else 
		{ 
			sbTemp.Append(component);
		}
		
		// ownSurname data type optional (ADT)
		if (ownSurname != null)
		{
			sbTemp.Append(component);
			sbTemp.Append(ownSurname.ToString(encodingChars, true));
			sb.Append(sbTemp);
			sbTemp  = new StringBuilder();
			
		}
		else 
		{ 
			sbTemp.Append(component);
		}
		
		// surnamePrefixFromPartnerSpouse data type optional
		if (surnamePrefixFromPartnerSpouse != null)
		{
			sbTemp.Append(component);
			sbTemp.Append(surnamePrefixFromPartnerSpouse.ToString(encodingChars, true));
			sb.Append(sbTemp);
			sbTemp  = new StringBuilder();
		}
		else 
		{ 
			sbTemp.Append(component);
		}
		
		// surnameFromPartnerSpouse data type optional
		if (surnameFromPartnerSpouse != null)
		{
			sbTemp.Append(component);
			sbTemp.Append(surnameFromPartnerSpouse.ToString(encodingChars, true));
			sb.Append(sbTemp);
			sbTemp  = new StringBuilder();
		}
		else 
		{ 
			sbTemp.Append(component);
		}
		
		
		return sb.ToString();
	}
	
} // end FN_DataType class

} // end DataTypes
