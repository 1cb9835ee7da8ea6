/*
 * Reads and writes a UAC segment with two positional fields: a CWE-typed credential type code and
 * an ED-typed credential. Parser fills each field from its position after the segment header, and
 * SegmentToString rebuilds the text as "UAC", the field separator and both fields, leaving a field
 * empty when its property is null.
 */
using System.Xml.Serialization;
using System.Text;
using HL7.DataTypes;
using System.Linq;
namespace HL7.Segments
{
	public class UAC_Segment : Segment {
		CWE_DataType userAuthenticationCredentialTypeCodeField;
		ED_DataType userAuthenticationCredentialField;
		public CWE_DataType userAuthenticationCredentialTypeCode {
			get { return userAuthenticationCredentialTypeCodeField; }
			set { userAuthenticationCredentialTypeCodeField = value; }
		}
		public ED_DataType userAuthenticationCredential {
			get { return userAuthenticationCredentialField; }
			set { userAuthenticationCredentialField = value; }
		}
		public UAC_Segment() {}
		public UAC_Segment(string str) {
			// Uses '|' as the field separator and '^', '~', '\\', '&' as encoding characters.
			SegmentParser(str, '|', new char[] { '^', '~', '\\', '&'});
		}
		public UAC_Segment(string str, char fieldSeperator, char[] encodingChars) {
			SegmentParser(str, fieldSeperator, encodingChars);
		}
		protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
		{
			// Position 0 of the split result is the first field after the "UAC" header.
			string[] strSplitted = RemoveSegHeadAndSplit(str, fieldSeperator);
			for (int i = 0; i < strSplitted.Length; i++) {
				// An empty field is skipped, so its property keeps its previous value, which is
				// null on a new instance; positions past 1 are ignored.
				if (strSplitted[i] != "")
			    {
				    if (i == 0) userAuthenticationCredentialTypeCode = new CWE_DataType(strSplitted[i], encodingChars, false);
				    else if (i == 1) userAuthenticationCredential = new ED_DataType(strSplitted[i], encodingChars, false);
				}
			}
		}
		protected override string SegmentToString (char fieldSeperator, char[] encodingChars) {
			StringBuilder str = new StringBuilder("UAC" + fieldSeperator);
			StringBuilder strRepeating = new StringBuilder();
			char delimiter = fieldSeperator;
			if (userAuthenticationCredentialTypeCode != null) {
				strRepeating.Append(userAuthenticationCredentialTypeCode.ToString(encodingChars, false));			
				str.Append(strRepeating);				
				strRepeating = new StringBuilder();
			}
			else { 
				str.Append(strRepeating);				
				strRepeating = new StringBuilder();
			}
			// The separator before the second field is written even when the credential is null.
			// With type code "A" and a null credential the output is "UAC|A|", and with both null
			// it is "UAC||".
			if (userAuthenticationCredential != null) {
				strRepeating.Append(delimiter);
				strRepeating.Append(userAuthenticationCredential.ToString(encodingChars, false));			
				str.Append(strRepeating);				
				strRepeating = new StringBuilder();
			}
			else { 
				strRepeating.Append(delimiter);				
				str.Append(strRepeating);				
				strRepeating = new StringBuilder();
			}
			return str.ToString();
		}
	}
}
