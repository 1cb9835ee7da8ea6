/*
 * Holds one plain-text string and converts it from and to its delimited form. Parsing stores only
 * the text before the first encoding character. Writing returns the stored text as is, or an empty
 * string when it is null.
 */
namespace HL7.DataTypes
{	
	using System;
	using System.Text;
public class TX_DataType : DataType
{
	// Private data
	string _textData = null;

	#region properties

	public string textData
	{
		get { return _textData; }
		set { _textData = value; }
	}

	#endregion

	public TX_DataType()
	{
	}
	public TX_DataType(string str, bool isSubcomponent) 
	{DataTypeParser(str, new char[]{'^','~','\\','&'}, isSubcomponent);}
	public TX_DataType(string str, char[] encodingChars,  bool isSubcomponent) 
	{DataTypeParser(str, encodingChars, isSubcomponent);}
	/// <summary>
	/// This shorter form parses at the field level by passing false for isSubcomponent.
	/// </summary>
	public TX_DataType(string str, char[] encodingChars) : this(str, encodingChars, false) { }
	
	protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
	{
		// Split on all possible separators
		string[] strings = str.Split(encodingChars);
		// Only the leading piece is kept, and only if non-empty. "note&more" with the default
		// characters stores note, and a string starting with an encoding character leaves textData
		// null.
		for (int i=0; i<strings.Length; i++ )
		{
			if (strings[i] != "")
			{
				if (i==0)
					textData = strings[i];
			}
		}
	}
	
	protected override string DataTypeToString(char[] encodingChars,  bool isSubcomponent)
	{
		StringBuilder sb = new StringBuilder();
		StringBuilder sbTemp = new StringBuilder();
		char component = (isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR]:encodingChars[COMPONENT_SEPERATOR]);
		// textData data type optional (ADT)
		if (textData != null)
		{
			sbTemp.Append(textData);
			sb.Append(sbTemp);
			sbTemp  = new StringBuilder();
			
		}
		else 
		{ 
			sbTemp.Append(component);
		}
		
		
		return sb.ToString();
	}
	
} // end TX_DataType class

} // end DataTypes
