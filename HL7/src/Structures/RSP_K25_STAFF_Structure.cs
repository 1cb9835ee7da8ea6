/*
 * Holds one STF segment followed by optional runs of PRA, ORG, AFF, LAN, EDU, CER, NK1 and ROL
 * segments. Parser moves a single cursor through the segment strings in that fixed order and fills
 * one list per segment type. It then copies each list into its array property, and
 * StructureToString writes the properties back in the same order. Contains and StartOfStructure
 * are static tests that an enclosing parser can use to route segments into this group and to split
 * one instance from the next.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using HL7.Attributes;
using HL7.Comparators;
using System.Text;
using HL7.Segments;


namespace HL7.Structures
{
	/// <summary>
	/// <para>
	/// Structure:
	/// <para>STF</para>
	/// <para>[ { PRA } ]</para>
	/// <para>[ { ORG } ]</para>
	/// <para>[ { AFF } ]</para>
	/// <para>[ { LAN } ]</para>
	/// <para>[ { EDU } ]</para>
	/// <para>[ { CER } ]</para>
	/// <para>[ { NK1 } ]</para>
	/// <para>[ { ROL } ]</para>
	/// </para>
	/// <para>Description:</para>
	/// <para>RSP_K25 - Staff/Practitioner Response Message</para>
	/// </summary>
	[Serializable()]
	[StructureAttribute(false, false)]
	[SegmentLayout(0,"STF", LongName="Staff Identification",Description="Staff Identification Segment")]
	[SegmentLayout(1,"PRA", LongName="Practitioner Detail",Description="Practitioner Detail Segment",Repeating=true,Required=false)]
	[SegmentLayout(2,"ORG", LongName="Practitioner Organization Unit",Description="Practitioner Organization Unit Segment",Repeating=true,Required=false)]
	[SegmentLayout(3,"AFF", LongName="Professional Affiliation",Description="Professional Affiliation Segment",Repeating=true,Required=false)]
	[SegmentLayout(4,"LAN", LongName="Language Detail",Description="Language Detail Segment",Repeating=true,Required=false)]
	[SegmentLayout(5,"EDU", LongName="Education Detail",Description="Education Detail Segment",Repeating=true,Required=false)]
	[SegmentLayout(6,"CER", LongName="Certificate Detail",Description="Certificate Detail Segment",Repeating=true,Required=false)]
	[SegmentLayout(7,"NK1", LongName="Next of Kin Segment",Description="Next of Kin Segment",Repeating=true,Required=false)]
	[SegmentLayout(8,"ROL", LongName="Role Segment",Description="Role Segment",Repeating=true,Required=false)]
	public class RSP_K25_STAFF_Structure : Structure 
	{
		/// <summary>
		/// This is null when the first segment is not STF or when the parameterless constructor was
		/// used.
		/// </summary>
		STF_Segment _staff;
		/// <summary>
		/// Parser assigns each of these arrays, even when it is empty. The setters store the
		/// caller's array reference as is, so later changes to that array show through the
		/// property.
		/// </summary>
		PRA_Segment [] _practitioner;
		ORG_Segment [] _organization;
		AFF_Segment [] _affiliation;
		LAN_Segment [] _language;
		EDU_Segment [] _education;
		CER_Segment [] _certificate;
		NK1_Segment [] _nextOfKin;
		ROL_Segment [] _role;
	 
		public STF_Segment staff 
		{
			get { return _staff; }
	        set { _staff = value; }
		}
		
		public PRA_Segment [] practitioner 
		{
			get { return _practitioner; }
	        set { _practitioner = value; }
		}
		
		public ORG_Segment [] organization 
		{
			get { return _organization; }
	        set { _organization = value; }
		}
		
		public AFF_Segment [] affiliation 
		{
			get { return _affiliation; }
	        set { _affiliation = value; }
		}
		
		public LAN_Segment [] language 
		{
			get { return _language; }
	        set { _language = value; }
		}
		
		public EDU_Segment [] education 
		{
			get { return _education; }
	        set { _education = value; }
		}
		
		public CER_Segment [] certificate 
		{
			get { return _certificate; }
	        set { _certificate = value; }
		}
		
		public NK1_Segment [] nextOfKin 
		{
			get { return _nextOfKin; }
	        set { _nextOfKin = value; }
		}
		
		public ROL_Segment [] role 
		{
			get { return _role; }
	        set { _role = value; }
		}
		
		
		public RSP_K25_STAFF_Structure()
		{
			
		}
		
		public RSP_K25_STAFF_Structure(String[] segments)
		{
	        // Default HL7 delimiters: '|' separates fields, followed by the component, repetition,
	        // escape and subcomponent characters.
	        StructureParser(segments,'|',new char[] {'^', '~', '\\', '&'});
		}
		
		public RSP_K25_STAFF_Structure(String[] segments, char fieldSeperator, char[] encodingChars)
		{		
			StructureParser(segments,fieldSeperator,encodingChars);
		}
		
		
		
		protected override void Parser(String[] segments, char fieldSeperator, char[] encodingChars)
		{
			int _count=0;
			// Only the first three characters are compared, so an empty array or a segment shorter
			// than three characters throws here or at any later id read.
			string _id = segments[_count].Substring(0,3);
			
			List<PRA_Segment> _practitioner = new List<PRA_Segment>();
			List<ORG_Segment> _organization = new List<ORG_Segment>();
			List<AFF_Segment> _affiliation = new List<AFF_Segment>();
			List<LAN_Segment> _language = new List<LAN_Segment>();
			List<EDU_Segment> _education = new List<EDU_Segment>();
			List<CER_Segment> _certificate = new List<CER_Segment>();
			List<NK1_Segment> _nextOfKin = new List<NK1_Segment>();
			List<ROL_Segment> _role = new List<ROL_Segment>();
			
			// Only the very first segment can become the STF; a second STF later in the array ends
			// parsing instead.
			if( _id == "STF" )
			{
				staff = new STF_Segment( segments[_count++], fieldSeperator, encodingChars);
				// After the last segment the id becomes empty, which fails every later loop test,
				// so no index past the array is read.
				_id = _count < segments.Length ? segments[_count].Substring(0,3) : "";
			}
			
			// Each loop consumes one contiguous run, and the loops run in layout order. Once a
			// later type is seen, earlier types are never read again. For STF PRA LAN PRA,
			// practitioner gets 1 item, language gets 1, and the second PRA ends parsing unstored.
			while(_id == "PRA")
			{
				_practitioner.Add(new PRA_Segment( segments[_count++], fieldSeperator, encodingChars));
				_id = _count < segments.Length ? segments[_count].Substring(0,3) : "";
			}
			
			while(_id == "ORG")
			{
				_organization.Add(new ORG_Segment( segments[_count++], fieldSeperator, encodingChars));
				_id = _count < segments.Length ? segments[_count].Substring(0,3) : "";
			}
			
			while(_id == "AFF")
			{
				_affiliation.Add(new AFF_Segment( segments[_count++], fieldSeperator, encodingChars));
				_id = _count < segments.Length ? segments[_count].Substring(0,3) : "";
			}
			
			while(_id == "LAN")
			{
				_language.Add(new LAN_Segment( segments[_count++], fieldSeperator, encodingChars));
				_id = _count < segments.Length ? segments[_count].Substring(0,3) : "";
			}
			
			while(_id == "EDU")
			{
				_education.Add(new EDU_Segment( segments[_count++], fieldSeperator, encodingChars));
				_id = _count < segments.Length ? segments[_count].Substring(0,3) : "";
			}
			
			// Segment types may be skipped. STF CER ROL falls through the PRA-to-EDU loops without
			// consuming anything and fills certificate and role with one segment each.
			while(_id == "CER")
			{
				_certificate.Add(new CER_Segment( segments[_count++], fieldSeperator, encodingChars));
				_id = _count < segments.Length ? segments[_count].Substring(0,3) : "";
			}
			
			while(_id == "NK1")
			{
				_nextOfKin.Add(new NK1_Segment( segments[_count++], fieldSeperator, encodingChars));
				_id = _count < segments.Length ? segments[_count].Substring(0,3) : "";
			}
			
			// This is the last loop; any segment still unread after it, whatever its type, is left
			// out of this instance.
			while(_id == "ROL")
			{
				_role.Add(new ROL_Segment( segments[_count++], fieldSeperator, encodingChars));
				_id = _count < segments.Length ? segments[_count].Substring(0,3) : "";
			}
			
			// The arrays are assigned only after every loop has finished, so a segment type that
			// never appeared still gets an empty array rather than keeping a previous value.
			practitioner = _practitioner.ToArray();
			organization = _organization.ToArray();
			affiliation = _affiliation.ToArray();
			language = _language.ToArray();
			education = _education.ToArray();
			certificate = _certificate.ToArray();
			nextOfKin = _nextOfKin.ToArray();
			role = _role.ToArray();
			
		}
		
		
		/// <summary>
		/// This accepts all nine ids regardless of position. A grouping loop that relies on it can
		/// therefore pass along segments, such as ROL before PRA, that Parser's fixed order then
		/// leaves unstored.
		/// </summary>
		public static bool Contains(string str)
		{			
			if(str == "STF")
				return true;
			else if(str == "PRA")
				return true;
			else if(str == "ORG")
				return true;
			else if(str == "AFF")
				return true;
			else if(str == "LAN")
				return true;
			else if(str == "EDU")
				return true;
			else if(str == "CER")
				return true;
			else if(str == "NK1")
				return true;
			else if(str == "ROL")
				return true;
			else
				return false;
		}
		
		/// <summary>
		/// Only STF marks a new instance, so in a grouping loop like
		/// SRM_S01_RESOURCES_Structure.Parser, each STF after the first closes the current slice
		/// and begins another.
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			if(str == "STF")
				return true;
			else
				return false;
		}
		
		protected override String StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder _ret = new StringBuilder();
			StringBuilder _str = new StringBuilder();
			char _endSegmentSeperator = (char)HL7Constants.ASCII_CR;
			
			// The STF goes first with a leading CR, matching the order Parser reads, so a parse
			// followed by StructureToString returns the stored segments in their original
			// sequence.
			if(staff!=null) _ret.Append(_endSegmentSeperator + staff.ToString(fieldSeperator, encodingChars));
			
			// Count() is the LINQ count over the array. An empty array is skipped the same way as
			// null, so absent types add no text.
			if(practitioner!=null && practitioner.Count()!=0)
			{
				foreach (PRA_Segment _structure in practitioner)
				{
					_str.Append(_endSegmentSeperator);
					_str.Append( _structure.ToString(fieldSeperator, encodingChars));
				}
				_ret.Append(_str);
				// _str is replaced after each block because _ret.Append copies its current
				// contents. Reusing the builder without resetting it would write the PRA segments
				// again inside the ORG block.
				_str = new StringBuilder();
			}

			if(organization!=null && organization.Count()!=0)
			{
				foreach (ORG_Segment _structure in organization)
				{
					_str.Append(_endSegmentSeperator);
					_str.Append( _structure.ToString(fieldSeperator, encodingChars));
				}
				_ret.Append(_str);
				_str = new StringBuilder();
			}

			if(affiliation!=null && affiliation.Count()!=0)
			{
				foreach (AFF_Segment _structure in affiliation)
				{
					_str.Append(_endSegmentSeperator);
					_str.Append( _structure.ToString(fieldSeperator, encodingChars));
				}
				_ret.Append(_str);
				_str = new StringBuilder();
			}

			if(language!=null && language.Count()!=0)
			{
				foreach (LAN_Segment _structure in language)
				{
					_str.Append(_endSegmentSeperator);
					_str.Append( _structure.ToString(fieldSeperator, encodingChars));
				}
				_ret.Append(_str);
				_str = new StringBuilder();
			}

			if(education!=null && education.Count()!=0)
			{
				foreach (EDU_Segment _structure in education)
				{
					_str.Append(_endSegmentSeperator);
					_str.Append( _structure.ToString(fieldSeperator, encodingChars));
				}
				_ret.Append(_str);
				_str = new StringBuilder();
			}

			if(certificate!=null && certificate.Count()!=0)
			{
				foreach (CER_Segment _structure in certificate)
				{
					_str.Append(_endSegmentSeperator);
					_str.Append( _structure.ToString(fieldSeperator, encodingChars));
				}
				_ret.Append(_str);
				_str = new StringBuilder();
			}

			if(nextOfKin!=null && nextOfKin.Count()!=0)
			{
				foreach (NK1_Segment _structure in nextOfKin)
				{
					_str.Append(_endSegmentSeperator);
					_str.Append( _structure.ToString(fieldSeperator, encodingChars));
				}
				_ret.Append(_str);
				_str = new StringBuilder();
			}

			// ROL is written last, after NK1, even when the properties were set by hand in some
			// other order.
			if(role!=null && role.Count()!=0)
			{
				foreach (ROL_Segment _structure in role)
				{
					_str.Append(_endSegmentSeperator);
					_str.Append( _structure.ToString(fieldSeperator, encodingChars));
				}
				_ret.Append(_str);
				_str = new StringBuilder();
			}

			return _ret.ToString();
		}
			
}

}
