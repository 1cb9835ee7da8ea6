/*
 * Holds one procedure group: a PR1 segment and an optional nested authorization group. Parser
 * reads the PR1 by its three-character type code. It then gathers every following segment that
 * RQA_I08_PROCEDURE_AUTHORIZATION_Structure.Contains accepts and builds one authorization object
 * from them. StructureToString writes the PR1 and then appends the authorization's own text.
 * Contains accepts PR1 and any code the authorization group accepts, while StartOfStructure
 * recognises only PR1, so an enclosing parser can split repeated procedures at each PR1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7;
using HL7.Segments;

namespace HL7.Structures
{
public class RQA_I08_PROCEDURE_Structure: Structure
  { 
	// HL7 Structure
	// RQA_I08_PROCEDURE^RQA_I08_PROCEDURE^STRUCTURE
		private PR1_Segment _procedure;
		private RQA_I08_PROCEDURE_AUTHORIZATION_Structure _authorization;
		
	// Properties
    	public PR1_Segment procedure {
			get { return _procedure; }
			set { _procedure = value;}
		}
    	public RQA_I08_PROCEDURE_AUTHORIZATION_Structure authorization {
			get { return _authorization; }
			set { _authorization = value;}
		}
		
		public RQA_I08_PROCEDURE_Structure() : base(){}
		public RQA_I08_PROCEDURE_Structure(string[] segments) : base()
		{
			StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
		}
		public RQA_I08_PROCEDURE_Structure(string[] segments, char fieldSeperator, char[] encodingChars) : base()
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int iSegment = 0;
			string sType = segments[iSegment].Substring(0,3);
		
			if (sType == global::HL7.Segments.PR1_Segment.TypeCode)
			{
				procedure = new PR1_Segment(segments[iSegment++], fieldSeperator, encodingChars);
				sType = iSegment < segments.Length ? segments[iSegment].Substring(0,3) : "";
			}
		
		// authorization stays null unless the code after the PR1, or the first code when PR1 is
		// absent, belongs to that group.
		if (RQA_I08_PROCEDURE_AUTHORIZATION_Structure.Contains(sType))
			{
				List<string> authorizationsegments = new List<string>();
				// StartOfStructure is not checked here, so the whole run of accepted segments goes
				// into one authorization object, however long it is.
				while (RQA_I08_PROCEDURE_AUTHORIZATION_Structure.Contains(sType))
				{
					authorizationsegments.Add(segments[iSegment++]);
					
					// At the end of input the loop breaks; the segments gathered so far are still
					// used to build the authorization below.
					if (iSegment < segments.Length)
						sType = segments[iSegment].Substring(0,3);
					else
					{
						sType = "";
						break;
					}
				}		
				authorization = new RQA_I08_PROCEDURE_AUTHORIZATION_Structure(authorizationsegments.ToArray(), fieldSeperator, encodingChars );
			}
		}		
		public static bool Contains(string str)
		{
			if ( str == global::HL7.Segments.PR1_Segment.TypeCode ) return true;
		else if (RQA_I08_PROCEDURE_AUTHORIZATION_Structure.Contains(str))
				return true;
			else return false;
		}
		public static bool StartOfStructure(string str)
		{
			if ( str == global::HL7.Segments.PR1_Segment.TypeCode ) return true;
			else return false;
		}
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
    		StringBuilder sb = new StringBuilder();
    		StringBuilder sbR = new StringBuilder();
		    char cr = (char)HL7Constants.ASCII_CR;
		    
			// The PR1 is written after a carriage return.
			if (procedure != null) sb.Append(cr + procedure.ToString(fieldSeperator, encodingChars));
			// No separator is added here; the authorization's text is appended exactly as its
			// ToString returns it.
			if (authorization != null) sb.Append(authorization.ToString(fieldSeperator, encodingChars));

			return sb.ToString();
		}

	}
}
