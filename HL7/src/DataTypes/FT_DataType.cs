/*
 * Holds one free-text string and converts it from and to its delimited form. Parsing keeps only
 * the text before the first encoding character. Writing returns the stored text unchanged, or an
 * empty string when none is set.
 */
namespace HL7.DataTypes
{	
	using System;
	using System.Text;
public class FT_DataType : DataType
{
	// Private data
	string _formattedTextData = null;

	#region properties

	public string formattedTextData
	{
		get { return _formattedTextData; }
		set { _formattedTextData = value; }
	}

	#endregion

	public FT_DataType()
	{
	}
	public FT_DataType(string str, bool isSubcomponent) 
	{DataTypeParser(str, new char[]{'^','~','\\','&'}, isSubcomponent);}
	public FT_DataType(string str, char[] encodingChars,  bool isSubcomponent) 
	{DataTypeParser(str, encodingChars, isSubcomponent);}
	/// <summary>
	/// This shorter form parses at the field level by passing false for isSubcomponent.
	/// </summary>
	public FT_DataType(string str, char[] encodingChars) : this(str, encodingChars, false) { }
	
	protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
	{
		// Split on all possible separators
		string[] strings = str.Split(encodingChars);
		// Splitting on every encoding character means only piece 0 counts, and only if it is
		// non-empty. So "abc^def" with the default characters yields abc, and "^def" leaves
		// formattedTextData unset.
		for (int i=0; i<strings.Length; i++ )
		{
			if (strings[i] != "")
			{
				if (i==0)
					formattedTextData = strings[i];
			}
		}
	}
	
	protected override string DataTypeToString(char[] encodingChars,  bool isSubcomponent)
	{
		StringBuilder sb = new StringBuilder();
		StringBuilder sbTemp = new StringBuilder();
		char component = (isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR]:encodingChars[COMPONENT_SEPERATOR]);
		// formattedTextData data type optional (ADT)
		if (formattedTextData != null)
		{
			sbTemp.Append(formattedTextData);
			sb.Append(sbTemp);
			sbTemp  = new StringBuilder();
			
		}
		else 
		{ 
			// The separator appended here is never copied into sb, so a null value writes as an
			// empty string.
			sbTemp.Append(component);
		}
		
		
		return sb.ToString();
	}
	
} // end FT_DataType class

} // end DataTypes
