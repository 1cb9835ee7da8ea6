using HL7.Tables;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

namespace HL7.Structures
{
	/// <summary>
	/// Object representation for the HL7 structure RQA_I08_GUARANTOR_INSURANCE with the data type Group with a cardinality of [0..1].
	/// <para>
	/// Refer to HL7 v2.6 Component Table: RQA_I08_GUARANTOR_INSURANCE documentation for more details.
	/// </para>
	/// </summary>
	public class RQA_I08_GUARANTOR_INSURANCE_Structure : Structure
	{
		private GT1_Segment[] _guarantor = null;
		private RQA_I08_GUARANTOR_INSURANCE_INSURANCE_Structure[] _insurance = null;
	
		/// <summary>
		/// Gets or sets the guarantor.
		/// <para>
		/// GT1 : Guarantor is a element with cardinality [1..1].
		/// </para>
		/// <para>
		/// Refer to your HL7 v2.6 documentation for GT1 for relevant documentation around  its use.
		/// </para>
		/// </summary>
		public GT1_Segment[] guarantor
		{
			get { return _guarantor; }
			set { _guarantor = value; }
		}

		/// <summary>
		/// Gets or sets the insurance.
		/// <para>
		/// RQA_I08_GUARANTOR_INSURANCE_INSURANCE is a element with cardinality [0..*].
		/// </para>
		/// <para>
		/// Refer to your HL7 v2.6 documentation for RQA_I08_GUARANTOR_INSURANCE_INSURANCE for relevant documentation around  its use.
		/// </para>
		/// </summary>
		public RQA_I08_GUARANTOR_INSURANCE_INSURANCE_Structure[] insurance
		{
			get { return _insurance; }
			set { _insurance = value; }
		}

	  
		/// <summary>
		/// Initializes a new instance of the RQA_I08_GUARANTOR_INSURANCE_Structure class.
		/// </summary>
		public RQA_I08_GUARANTOR_INSURANCE_Structure()
			:base()
		{ 
		
		}

		/// <summary>
		/// Initializes a new instance of the RQA_I08_GUARANTOR_INSURANCE_Structure class.
		/// </summary>
		/// <param name="segments">HL7 Encoded string array.</param>
		public RQA_I08_GUARANTOR_INSURANCE_Structure(string[] segments)
			: base()
		{ 
			StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'});
		}

		/// <summary>
		/// Initializes a new instance of the RQA_I08_GUARANTOR_INSURANCE_Structure class.
		/// </summary>
		/// <param name="segments">HL7 Encoded string array.</param>
		/// <param name="fieldSeperator">Field seperator character.</param>
		/// <param name="encodingChars">Encoding characters to use.</param>
		public RQA_I08_GUARANTOR_INSURANCE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
			: base()
		{ 
			StructureParser(segments, fieldSeperator, encodingChars);
		}

		/// <exclude />
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int offset = 0;
			
			// Only the first three characters are compared, so every segment line must be at least
			// three characters long; a shorter line makes Substring throw, and an empty array
			// fails on the index before that.
			string identifier = segments[offset].Substring(0,3);

			List<GT1_Segment> _temp_guarantor = new List<GT1_Segment>();
			List<RQA_I08_GUARANTOR_INSURANCE_INSURANCE_Structure> _temp_insurance = new List<RQA_I08_GUARANTOR_INSURANCE_INSURANCE_Structure>();

			while (identifier == "GT1")
			{
				_temp_guarantor.Add(new GT1_Segment(segments[offset++], fieldSeperator, encodingChars));
				identifier = offset<segments.Length ? segments[offset].Substring(0,3) : "";
			}

			// Insurance groups are collected only after the GT1 run; a GT1 that appears after an
			// insurance segment is not read by this method.
			if (RQA_I08_GUARANTOR_INSURANCE_INSURANCE_Structure.Contains(identifier))
			{
				List<string> structureSegments = new List<string>();
				
				while (RQA_I08_GUARANTOR_INSURANCE_INSURANCE_Structure.Contains(identifier))
				{
					// A new insurance group begins at each start segment. Segments are buffered
					// until the next start is seen; for example, a start, a member, then another
					// start yields two groups of two and one lines.
					if (RQA_I08_GUARANTOR_INSURANCE_INSURANCE_Structure.StartOfStructure(identifier) && structureSegments.Count > 0)
					{
						// The buffer is flushed only when it already holds lines, so the first
						// start segment never produces an empty group.
						_temp_insurance.Add(new RQA_I08_GUARANTOR_INSURANCE_INSURANCE_Structure(structureSegments.ToArray(), fieldSeperator, encodingChars));
						structureSegments = new List<string>();
					}
					structureSegments.Add(segments[offset++]);

					if (offset < segments.Length)
						identifier = segments[offset].Substring(0,3);
					else
					{
						identifier = "";
						// Leaving the loop here still falls through to the flush below, so the
						// last buffered group is kept.
						break;
					}
				}
				// The trailing group is added unconditionally; this loop is entered only when the
				// first identifier matched, so the buffer holds at least one line here.
				_temp_insurance.Add(new RQA_I08_GUARANTOR_INSURANCE_INSURANCE_Structure(structureSegments.ToArray(), fieldSeperator, encodingChars));
			}
			// Both arrays are assigned even when empty, so after parsing they are never null and
			// only the properties set later by callers can be.
			this.guarantor = _temp_guarantor.ToArray();
			this.insurance = _temp_insurance.ToArray();
		}
		
		/// <summary>
		/// Determines whether the specified string is a valid segment for RQA_I08_GUARANTOR_INSURANCE.
		/// </summary>
		/// <param name="str">String containing HL7 segment type string code e.g. "MSH".</param>
		/// <returns>true if matched; otherwise false.</returns>
		public static bool Contains(string str)
		{
			if (str == "GT1") return true;
			else if (RQA_I08_GUARANTOR_INSURANCE_INSURANCE_Structure.Contains(str)) return true;
			else return false;
		    
		}

		/// <summary>
		/// Determines whether the specified string is the starting segment for RQA_I08_GUARANTOR_INSURANCE.
		/// </summary>
		/// <param name="str">String containing HL7 segment type string code e.g. "MSH".</param>
		/// <returns>true if matched; otherwise false.</returns>
		public static bool StartOfStructure(string str)
		{
			if (str == "GT1") return true;
			else if (RQA_I08_GUARANTOR_INSURANCE_INSURANCE_Structure.StartOfStructure(str)) return true;
			else return false;
		    
		}

		/// <exclude />
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder result = new StringBuilder();
			StringBuilder sb = new StringBuilder();
			char terChar = '\r';
	
			// Each segment is preceded by a carriage return rather than followed by one, so the
			// output begins with the terminator and has none at the end.
			if (guarantor != null && guarantor.Count() != 0)
			{
				foreach( GT1_Segment gt1 in guarantor)
				{
					sb.Append(terChar);
					sb.Append(gt1.ToString(fieldSeperator, encodingChars));
				}
				result.Append(sb);
				sb = new StringBuilder();
			}

			if (insurance != null && insurance.Count() != 0)
			{
				foreach( RQA_I08_GUARANTOR_INSURANCE_INSURANCE_Structure rqa_i08_guarantor_insurance_insurance in insurance)
				{
					// Nested groups add their own leading terminators, so none is appended here.
					sb.Append(rqa_i08_guarantor_insurance_insurance.ToString(fieldSeperator, encodingChars));
				}
				result.Append(sb);
				sb = new StringBuilder();
			}

			return result.ToString();
		}
	}
	
}
