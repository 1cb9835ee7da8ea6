/*
 * Holds an optional leading RGS segment followed by four repeating child groups: service, general,
 * location and personnel resource. Parser takes each group kind in that fixed order and gathers
 * the contiguous run of segments the child's Contains accepts. It splits the run into instances
 * wherever the child's StartOfStructure matches and hands each slice, with the same delimiters, to
 * that child's constructor. Contains combines RGS with the children's tests, and StructureToString
 * writes the RGS and then each child's own text.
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
	/// <para>[ {RGS | AIG | AIL | AIP | AIS } ]</para>
	/// <para>[ { {SCH | TQ1 | TQ2 | RGS | AIG | AIL | AIP | AIS} } ]</para>
	/// </para>
	/// <para>Description:</para>
	/// <para>Resources</para>
	/// </summary>
	[Serializable()]
	[StructureAttribute(false, false)]
	[SegmentLayout(0,"RGS", LongName="Resource Group",Description="Resource Group")]
	[SegmentLayout(1,"SERVICE", Type=typeof(SRM_S01_RESOURCES_SERVICE_Structure),IsGroup=true,Repeating=true,Required=false,LongName="Service Group",Description="Service Group")]
	[SegmentLayout(2,"GENERAL_RESOURCE", Type=typeof(SRM_S01_RESOURCES_GENERAL_RESOURCE_Structure), IsGroup=true,Repeating=true,Required=false,LongName="General Resource Group",Description="General Resource Group")]
	[SegmentLayout(3,"LOCATION_RESOURCE", Type=typeof(SRM_S01_RESOURCES_LOCATION_RESOURCE_Structure),IsGroup=true,Repeating=true,Required=false,LongName="Location Resource Group",Description="Location Resource Group")]
	[SegmentLayout(4,"PERSONNEL_RESOURCE", Type=typeof(SRM_S01_RESOURCES_PERSONNEL_RESOURCE_Structure),IsGroup=true,Repeating=true,Required=false,LongName="Personnel Resource Group",Description="Personnel Resource Group")]
	public class SRM_S01_RESOURCES_Structure : Structure 
	{
		/// <summary>
		/// This is set only when the very first segment is RGS; otherwise it stays null and parsing
		/// goes straight to the groups.
		/// </summary>
		RGS_Segment _resourceGroupSegment;
		SRM_S01_RESOURCES_SERVICE_Structure[] _service;
		SRM_S01_RESOURCES_GENERAL_RESOURCE_Structure[] _generalResource;
		SRM_S01_RESOURCES_LOCATION_RESOURCE_Structure[] _locationResource;
		SRM_S01_RESOURCES_PERSONNEL_RESOURCE_Structure[] _personnelResource;
	 
		public RGS_Segment resourceGroupSegment 
		{
			get { return _resourceGroupSegment; }
	        set { _resourceGroupSegment = value; }
		}
		
		public SRM_S01_RESOURCES_SERVICE_Structure[] service 
		{
			get { return _service; }
	        set { _service = value; }
		}
		
		public SRM_S01_RESOURCES_GENERAL_RESOURCE_Structure[] generalResource 
		{
			get { return _generalResource; }
	        set { _generalResource = value; }
		}
		
		public SRM_S01_RESOURCES_LOCATION_RESOURCE_Structure[] locationResource 
		{
			get { return _locationResource; }
	        set { _locationResource = value; }
		}
		
		public SRM_S01_RESOURCES_PERSONNEL_RESOURCE_Structure[] personnelResource 
		{
			get { return _personnelResource; }
	        set { _personnelResource = value; }
		}
		
		
		public SRM_S01_RESOURCES_Structure()
		{
			
		}
		
		public SRM_S01_RESOURCES_Structure(String[] segments)
		{
	        // Default HL7 delimiters: '|' between fields, then the component, repetition, escape
	        // and subcomponent characters.
	        StructureParser(segments,'|',new char[] {'^', '~', '\\', '&'});
		}
		
		public SRM_S01_RESOURCES_Structure(String[] segments, char fieldSeperator, char[] encodingChars)
		{		
			StructureParser(segments,fieldSeperator,encodingChars);
		}
		
		
		
		protected override void Parser(String[] segments, char fieldSeperator, char[] encodingChars)
		{
			int _count=0;
			// The array must be non-empty and every segment string at least three characters long,
			// because each id is a Substring(0,3).
			string _id = segments[_count].Substring(0,3);
			
			List<SRM_S01_RESOURCES_SERVICE_Structure> _service = new List<SRM_S01_RESOURCES_SERVICE_Structure>();
			List<SRM_S01_RESOURCES_GENERAL_RESOURCE_Structure> _generalResource = new List<SRM_S01_RESOURCES_GENERAL_RESOURCE_Structure>();
			List<SRM_S01_RESOURCES_LOCATION_RESOURCE_Structure> _locationResource = new List<SRM_S01_RESOURCES_LOCATION_RESOURCE_Structure>();
			List<SRM_S01_RESOURCES_PERSONNEL_RESOURCE_Structure> _personnelResource = new List<SRM_S01_RESOURCES_PERSONNEL_RESOURCE_Structure>();
			
			if( _id == "RGS" )
			{
				resourceGroupSegment = new RGS_Segment( segments[_count++], fieldSeperator, encodingChars);
				_id = _count < segments.Length ? segments[_count].Substring(0,3) : "";
			}
			
			// The outer test ensures the loop adds at least one segment, so the final flush never
			// builds a group from an empty slice.
			if( SRM_S01_RESOURCES_SERVICE_Structure.Contains(_id))
			{
				List<string> lst = new List<string>();
				
				while (SRM_S01_RESOURCES_SERVICE_Structure.Contains(_id))
				{
					// A slice closes only when a start segment arrives and the slice already has
					// content. Suppose the service group starts with A and also holds B: the ids A
					// B A B C give two groups, [A B] and [A B], and parsing moves on at C. A first
					// segment that is not a start segment still opens a group, because the slice
					// is empty.
					if(SRM_S01_RESOURCES_SERVICE_Structure.StartOfStructure(_id) && lst.Count > 0)
					{
						_service.Add(new SRM_S01_RESOURCES_SERVICE_Structure(lst.ToArray(), fieldSeperator, encodingChars));
						lst = new List<string>();
					}
					lst.Add(segments[_count++]);
					if(_count < segments.Length)
					{
						_id = segments[_count].Substring(0,3);
					}
					else
					{ 
						// At the end of the array the id is cleared and the loop is left, so no
						// index past the array is read.
						_id = "";
						break;
					}
				}

				// The last slice gathered is flushed here, since the loop only flushes when it
				// sees the start of the next instance.
				_service.Add(new SRM_S01_RESOURCES_SERVICE_Structure(lst.ToArray(), fieldSeperator, encodingChars));					
			}
			
			// The group kinds are tried in a fixed order. A segment id accepted by more than one
			// child is claimed by whichever loop runs first, and a service run that comes after a
			// general run is not read again.
			if( SRM_S01_RESOURCES_GENERAL_RESOURCE_Structure.Contains(_id))
			{
				List<string> lst = new List<string>();
				
				while (SRM_S01_RESOURCES_GENERAL_RESOURCE_Structure.Contains(_id))
				{
					if(SRM_S01_RESOURCES_GENERAL_RESOURCE_Structure.StartOfStructure(_id) && lst.Count > 0)
					{
						_generalResource.Add(new SRM_S01_RESOURCES_GENERAL_RESOURCE_Structure(lst.ToArray(), fieldSeperator, encodingChars));
						lst = new List<string>();
					}
					lst.Add(segments[_count++]);
					if(_count < segments.Length)
					{
						_id = segments[_count].Substring(0,3);
					}
					else
					{ 
						_id = "";
						break;
					}
				}

				_generalResource.Add(new SRM_S01_RESOURCES_GENERAL_RESOURCE_Structure(lst.ToArray(), fieldSeperator, encodingChars));					
			}
			
			if( SRM_S01_RESOURCES_LOCATION_RESOURCE_Structure.Contains(_id))
			{
				List<string> lst = new List<string>();
				
				while (SRM_S01_RESOURCES_LOCATION_RESOURCE_Structure.Contains(_id))
				{
					if(SRM_S01_RESOURCES_LOCATION_RESOURCE_Structure.StartOfStructure(_id) && lst.Count > 0)
					{
						_locationResource.Add(new SRM_S01_RESOURCES_LOCATION_RESOURCE_Structure(lst.ToArray(), fieldSeperator, encodingChars));
						lst = new List<string>();
					}
					lst.Add(segments[_count++]);
					if(_count < segments.Length)
					{
						_id = segments[_count].Substring(0,3);
					}
					else
					{ 
						_id = "";
						break;
					}
				}

				_locationResource.Add(new SRM_S01_RESOURCES_LOCATION_RESOURCE_Structure(lst.ToArray(), fieldSeperator, encodingChars));					
			}
			
			// This is the last group kind; segments still unread after it are not stored in this
			// instance.
			if( SRM_S01_RESOURCES_PERSONNEL_RESOURCE_Structure.Contains(_id))
			{
				List<string> lst = new List<string>();
				
				while (SRM_S01_RESOURCES_PERSONNEL_RESOURCE_Structure.Contains(_id))
				{
					if(SRM_S01_RESOURCES_PERSONNEL_RESOURCE_Structure.StartOfStructure(_id) && lst.Count > 0)
					{
						_personnelResource.Add(new SRM_S01_RESOURCES_PERSONNEL_RESOURCE_Structure(lst.ToArray(), fieldSeperator, encodingChars));
						lst = new List<string>();
					}
					lst.Add(segments[_count++]);
					if(_count < segments.Length)
					{
						_id = segments[_count].Substring(0,3);
					}
					else
					{ 
						_id = "";
						break;
					}
				}

				_personnelResource.Add(new SRM_S01_RESOURCES_PERSONNEL_RESOURCE_Structure(lst.ToArray(), fieldSeperator, encodingChars));					
			}
			
			// Every group array is assigned, even when empty, so only an instance made with the
			// parameterless constructor keeps null groups.
			service = _service.ToArray();
			generalResource = _generalResource.ToArray();
			locationResource = _locationResource.ToArray();
			personnelResource = _personnelResource.ToArray();
			
		}
		
		
		/// <summary>
		/// Beyond RGS, this defers to the four children, so it accepts every id that any nested
		/// group accepts. An enclosing parser can then route whole nested groups here in one slice.
		/// </summary>
		public static bool Contains(string str)
		{			
			if(str == "RGS")
				return true;
			else if(SRM_S01_RESOURCES_SERVICE_Structure.Contains(str))
				return true;
			else if(SRM_S01_RESOURCES_GENERAL_RESOURCE_Structure.Contains(str))
				return true;
			else if(SRM_S01_RESOURCES_LOCATION_RESOURCE_Structure.Contains(str))
				return true;
			else if(SRM_S01_RESOURCES_PERSONNEL_RESOURCE_Structure.Contains(str))
				return true;
			else
				return false;
		}
		
		/// <summary>
		/// Only RGS starts a new instance, so a slice that begins with a group segment and has no
		/// RGS leaves resourceGroupSegment null.
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			if(str == "RGS")
				return true;
			else
				return false;
		}
		
		protected override String StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder _ret = new StringBuilder();
			StringBuilder _str = new StringBuilder();
			char _endSegmentSeperator = (char)HL7Constants.ASCII_CR;
			
			// The RGS gets a leading CR like any other segment written here.
			if(resourceGroupSegment!=null) _ret.Append(_endSegmentSeperator + resourceGroupSegment.ToString(fieldSeperator, encodingChars));
			
			if(service!=null && service.Count()!=0)
			{
				foreach (SRM_S01_RESOURCES_SERVICE_Structure _structure in service)
				{
					// Unlike segment arrays, no CR is added before each child group. The
					// separators between groups come only from each group's own ToString text.
					_str.Append( _structure.ToString(fieldSeperator, encodingChars));
				}
				_ret.Append(_str);
				_str = new StringBuilder();
			}

			if(generalResource!=null && generalResource.Count()!=0)
			{
				foreach (SRM_S01_RESOURCES_GENERAL_RESOURCE_Structure _structure in generalResource)
				{
					_str.Append( _structure.ToString(fieldSeperator, encodingChars));
				}
				_ret.Append(_str);
				_str = new StringBuilder();
			}

			if(locationResource!=null && locationResource.Count()!=0)
			{
				foreach (SRM_S01_RESOURCES_LOCATION_RESOURCE_Structure _structure in locationResource)
				{
					_str.Append( _structure.ToString(fieldSeperator, encodingChars));
				}
				_ret.Append(_str);
				_str = new StringBuilder();
			}

			if(personnelResource!=null && personnelResource.Count()!=0)
			{
				foreach (SRM_S01_RESOURCES_PERSONNEL_RESOURCE_Structure _structure in personnelResource)
				{
					_str.Append( _structure.ToString(fieldSeperator, encodingChars));
				}
				_ret.Append(_str);
				_str = new StringBuilder();
			}

			// The output follows layout order (RGS, service, general, location, personnel), which
			// is the same order Parser accepts.
			return _ret.ToString();
		}
			
}

}
