/*
 * Defines three segment-group holders used for scheduling resources. The two flat groups each read
 * one optional lead segment (AIS or AIL), one optional APR, then a run of NTE segments, and they
 * write these back behind the ASCII_CR delimiter. SIU_S12_RESOURCES_Structure reads an optional
 * RGS and then four runs of nested groups. For each run it buffers raw segment strings and cuts
 * them into sub-structures using that group type's static Contains and StartOfStructure. Every
 * Parser reads forward from index zero and stops at the first id it does not expect, and every
 * StructureToString emits in the same order that Parser reads.
 */
using System.Linq;

namespace HL7.Structures
{
	#region SRM_S01_RESOURCES_SERVICE_Structure
	
	/// <summary>
	/// Flat service group: optional AIS, optional APR, then any number of NTE segments, read in
	/// that fixed order.
	/// </summary>
	public class SRM_S01_RESOURCES_SERVICE_Structure : Structure
	{
		#region Constructors
		public SRM_S01_RESOURCES_SERVICE_Structure()
		{
		}
		public SRM_S01_RESOURCES_SERVICE_Structure(string[] segments)
		{
			// Default HL7 separators: '|' between fields and '^', '~', '\\', '&' as encoding
			// characters, passed to the inherited StructureParser.
			StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'});
		}
		public SRM_S01_RESOURCES_SERVICE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments,fieldSeperator,encodingChars);
		}
		#endregion
		
		#region Fields
		private Segments.AIS_Segment _appointmentInformationService;
		private Segments.APR_Segment _appointmentPreferences;
		private Segments.NTE_Segment[] _notesAndCommentsForTheAis;
		#endregion
		
		#region Properties
		public Segments.AIS_Segment appointmentInformationService
		{
			get{return _appointmentInformationService;}
			set{_appointmentInformationService = value;}
		}
		public Segments.APR_Segment appointmentPreferences
		{
			get{return _appointmentPreferences;}
			set{_appointmentPreferences = value;}
		}
		public Segments.NTE_Segment[] notesAndCommentsForTheAis
		{
			get{return _notesAndCommentsForTheAis;}
			set{_notesAndCommentsForTheAis = value;}
		}
		#endregion
		
		#region Parser
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int iCurrentSegment = 0;
			// The first segment must exist and have at least three characters, or this line
			// throws.
			string sCurrentSegment =    segments[iCurrentSegment].Substring(0,3);
			#region Initialize Repeating Structures
			System.Collections.Generic.List<HL7.Segments.NTE_Segment> notesAndCommentsForTheAis_List = new System.Collections.Generic.List<Segments.NTE_Segment>();
			#endregion
			
			// Each optional segment is tested even when the one before it was absent, so APR
			// followed by NTEs parses with no AIS.
			if (sCurrentSegment == "AIS")
			{
				this.appointmentInformationService = new Segments.AIS_Segment(segments[iCurrentSegment++],fieldSeperator,encodingChars);
				// Past the last segment the id becomes empty, so every later test fails instead of
				// indexing out of range.
				sCurrentSegment = iCurrentSegment < segments.Length ? segments[iCurrentSegment].Substring(0,3) : "";
			}
			
			if (sCurrentSegment == "APR")
			{
				this.appointmentPreferences = new Segments.APR_Segment(segments[iCurrentSegment++],fieldSeperator,encodingChars);
				sCurrentSegment = iCurrentSegment < segments.Length ? segments[iCurrentSegment].Substring(0,3) : "";
			}
			
			// For AIS, NTE, NTE, AIL the AIS is taken, APR is skipped, both NTEs are collected,
			// and parsing stops at AIL, which is left unread.
			while (sCurrentSegment == "NTE")
			{
				notesAndCommentsForTheAis_List.Add(new Segments.NTE_Segment(segments[iCurrentSegment++],fieldSeperator,encodingChars));
				sCurrentSegment = iCurrentSegment < segments.Length ? segments[iCurrentSegment].Substring(0,3) : "";
			}
			
			// Always an array, empty when there were no NTEs, so a parsed instance never leaves
			// this property null.
			this.notesAndCommentsForTheAis = notesAndCommentsForTheAis_List.ToArray();
		}
		#endregion
		
		#region Public Methods


		/// <summary>
		/// NTE counts as a member, so a splitter keeps notes with the AIS before them instead of
		/// ending the group.
		/// </summary>
		public static bool Contains(string str)
		{
			if (str == "AIS")
			{
				return true;
			}
			else if (str == "APR")
			{
				return true;
			}
			else if (str == "NTE")
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Only AIS opens a group; an APR or NTE seen by a splitter extends the current group.
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			if (str == "AIS")
			{
				return true;
			}
			return false;
		}
		
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			System.Text.StringBuilder repeatingString = new System.Text.StringBuilder();
			System.Char segmentDelimiter = (char)HL7Constants.ASCII_CR;
			
			if (appointmentInformationService != null)
			{
				// Each segment is written with the delimiter in front, so AIS plus one NTE gives
				// CR AIS CR NTE.
				sb.Append(segmentDelimiter + appointmentInformationService.ToString(fieldSeperator, encodingChars));
			}
			
			if (appointmentPreferences != null)
			{
				sb.Append(segmentDelimiter + appointmentPreferences.ToString(fieldSeperator, encodingChars));
			}
			
			// The null test covers an unparsed instance; the Count test skips an empty array,
			// which would add nothing anyway.
			if (notesAndCommentsForTheAis != null && notesAndCommentsForTheAis.Count() != 0)
			{
				foreach(Segments.NTE_Segment seg in notesAndCommentsForTheAis)
				{
					repeatingString.Append(segmentDelimiter);
					repeatingString.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(repeatingString);
				repeatingString = new System.Text.StringBuilder();
			}
			return sb.ToString();
		}
		#endregion
	}
	
	#endregion
	
	#region SRM_S01_RESOURCES_LOCATION_RESOURCE_Structure
	
	/// <summary>
	/// Flat location group shaped like the service group above, with AIL in place of AIS as the
	/// leading segment.
	/// </summary>
	public class SRM_S01_RESOURCES_LOCATION_RESOURCE_Structure : Structure
	{
		#region Constructors
		public SRM_S01_RESOURCES_LOCATION_RESOURCE_Structure()
		{
		}
		public SRM_S01_RESOURCES_LOCATION_RESOURCE_Structure(string[] segments)
		{
			StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'});
		}
		public SRM_S01_RESOURCES_LOCATION_RESOURCE_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments,fieldSeperator,encodingChars);
		}
		#endregion
		
		#region Fields
		private Segments.AIL_Segment _appointmentInformationLocationResource;
		private Segments.APR_Segment _appointmentPreferences;
		private Segments.NTE_Segment[] _notesAndCommentsForTheAil;
		#endregion
		
		#region Properties
		public Segments.AIL_Segment appointmentInformationLocationResource
		{
			get{return _appointmentInformationLocationResource;}
			set{_appointmentInformationLocationResource = value;}
		}
		public Segments.APR_Segment appointmentPreferences
		{
			get{return _appointmentPreferences;}
			set{_appointmentPreferences = value;}
		}
		public Segments.NTE_Segment[] notesAndCommentsForTheAil
		{
			get{return _notesAndCommentsForTheAil;}
			set{_notesAndCommentsForTheAil = value;}
		}
		#endregion
		
		#region Parser
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int iCurrentSegment = 0;
			// Needs a first segment of at least three characters, or Substring throws.
			string sCurrentSegment =    segments[iCurrentSegment].Substring(0,3);
			#region Initialize Repeating Structures
			System.Collections.Generic.List<HL7.Segments.NTE_Segment> notesAndCommentsForTheAil_List = new System.Collections.Generic.List<Segments.NTE_Segment>();
			#endregion
			
			if (sCurrentSegment == "AIL")
			{
				this.appointmentInformationLocationResource = new Segments.AIL_Segment(segments[iCurrentSegment++],fieldSeperator,encodingChars);
				sCurrentSegment = iCurrentSegment < segments.Length ? segments[iCurrentSegment].Substring(0,3) : "";
			}
			
			// APR is tested whether or not an AIL was taken, so a group may lack its lead segment.
			if (sCurrentSegment == "APR")
			{
				this.appointmentPreferences = new Segments.APR_Segment(segments[iCurrentSegment++],fieldSeperator,encodingChars);
				sCurrentSegment = iCurrentSegment < segments.Length ? segments[iCurrentSegment].Substring(0,3) : "";
			}
			
			// Collects the run of NTEs; the first other id ends parsing and is not consumed.
			while (sCurrentSegment == "NTE")
			{
				notesAndCommentsForTheAil_List.Add(new Segments.NTE_Segment(segments[iCurrentSegment++],fieldSeperator,encodingChars));
				sCurrentSegment = iCurrentSegment < segments.Length ? segments[iCurrentSegment].Substring(0,3) : "";
			}
			
			// The array is empty rather than null when no NTE followed.
			this.notesAndCommentsForTheAil = notesAndCommentsForTheAil_List.ToArray();
		}
		#endregion
		
		#region Public Methods


		public static bool Contains(string str)
		{
			if (str == "AIL")
			{
				return true;
			}
			else if (str == "APR")
			{
				return true;
			}
			else if (str == "NTE")
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Only AIL starts a new location group, so APR and NTE stay attached to the AIL before
		/// them.
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			if (str == "AIL")
			{
				return true;
			}
			return false;
		}
		
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			System.Text.StringBuilder repeatingString = new System.Text.StringBuilder();
			System.Char segmentDelimiter = (char)HL7Constants.ASCII_CR;
			
			if (appointmentInformationLocationResource != null)
			{
				// Output order AIL, APR, NTEs matches the order Parser reads them.
				sb.Append(segmentDelimiter + appointmentInformationLocationResource.ToString(fieldSeperator, encodingChars));
			}
			
			if (appointmentPreferences != null)
			{
				sb.Append(segmentDelimiter + appointmentPreferences.ToString(fieldSeperator, encodingChars));
			}
			
			if (notesAndCommentsForTheAil != null && notesAndCommentsForTheAil.Count() != 0)
			{
				foreach(Segments.NTE_Segment seg in notesAndCommentsForTheAil)
				{
					repeatingString.Append(segmentDelimiter);
					repeatingString.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(repeatingString);
				repeatingString = new System.Text.StringBuilder();
			}
			return sb.ToString();
		}
		#endregion
	}
	
	#endregion
	
	#region SIU_S12_RESOURCES_Structure
	
	/// <summary>
	/// Resource group: an optional RGS, then runs of service, general, location and personnel
	/// sub-groups, each run kept as an array of nested structures.
	/// </summary>
	public class SIU_S12_RESOURCES_Structure : Structure
	{
		#region Constructors
		public SIU_S12_RESOURCES_Structure()
		{
		}
		public SIU_S12_RESOURCES_Structure(string[] segments)
		{
			StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'});
		}
		public SIU_S12_RESOURCES_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments,fieldSeperator,encodingChars);
		}
		#endregion
		
		#region Fields
		private Segments.RGS_Segment _resourceGroupSegment;
		private SIU_S12_RESOURCES_SERVICE_Structure[] _service;
		private SIU_S12_RESOURCES_GENERAL_RESOURCE_Structure[] _generalResource;
		private SIU_S12_RESOURCES_LOCATION_RESOURCE_Structure[] _locationResource;
		private SIU_S12_RESOURCES_PERSONNEL_RESOURCE_Structure[] _personnelResource;
		#endregion
		
		#region Properties
		public Segments.RGS_Segment resourceGroupSegment
		{
			get{return _resourceGroupSegment;}
			set{_resourceGroupSegment = value;}
		}
		public SIU_S12_RESOURCES_SERVICE_Structure[] service
		{
			get{return _service;}
			set{_service = value;}
		}
		public SIU_S12_RESOURCES_GENERAL_RESOURCE_Structure[] generalResource
		{
			get{return _generalResource;}
			set{_generalResource = value;}
		}
		public SIU_S12_RESOURCES_LOCATION_RESOURCE_Structure[] locationResource
		{
			get{return _locationResource;}
			set{_locationResource = value;}
		}
		public SIU_S12_RESOURCES_PERSONNEL_RESOURCE_Structure[] personnelResource
		{
			get{return _personnelResource;}
			set{_personnelResource = value;}
		}
		#endregion
		
		#region Parser
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int iCurrentSegment = 0;
			// Requires a first segment of at least three characters, or this throws before any
			// group is built.
			string sCurrentSegment =    segments[iCurrentSegment].Substring(0,3);
			#region Initialize Repeating Structures
			// One list per nested group kind; each becomes its array property at the end, empty
			// where no matching segment appeared.
			System.Collections.Generic.List<SIU_S12_RESOURCES_SERVICE_Structure> service_List = new System.Collections.Generic.List<SIU_S12_RESOURCES_SERVICE_Structure>();
			System.Collections.Generic.List<SIU_S12_RESOURCES_GENERAL_RESOURCE_Structure> generalResource_List = new System.Collections.Generic.List<SIU_S12_RESOURCES_GENERAL_RESOURCE_Structure>();
			System.Collections.Generic.List<SIU_S12_RESOURCES_LOCATION_RESOURCE_Structure> locationResource_List = new System.Collections.Generic.List<SIU_S12_RESOURCES_LOCATION_RESOURCE_Structure>();
			System.Collections.Generic.List<SIU_S12_RESOURCES_PERSONNEL_RESOURCE_Structure> personnelResource_List = new System.Collections.Generic.List<SIU_S12_RESOURCES_PERSONNEL_RESOURCE_Structure>();
			#endregion
			
			if (sCurrentSegment == "RGS")
			{
				this.resourceGroupSegment = new Segments.RGS_Segment(segments[iCurrentSegment++],fieldSeperator,encodingChars);
				// Advancing past the last segment leaves an empty id, so the run blocks below see
				// no match.
				sCurrentSegment =  iCurrentSegment < segments.Length ? segments[iCurrentSegment].Substring(0,3) : "";
			}
			
			// The outer test guards the trailing Add: without it, an absent service run would
			// still add one structure built from an empty array.
			if (SIU_S12_RESOURCES_SERVICE_Structure.Contains(sCurrentSegment))
	        {
				System.Collections.Generic.List<string> serviceList = new System.Collections.Generic.List<string>();
				
				// Segments are gathered as raw strings and turned into a nested structure only
				// when a new start id appears or the run ends. With S a start id and m a
				// member-only id, input S, m, S, m goes like this: the first S joins an empty
				// list, m joins it, the second S flushes [S, m] as one service and starts a new
				// list, and the trailing Add flushes the second [S, m].
				while (SIU_S12_RESOURCES_SERVICE_Structure.Contains(sCurrentSegment))
	            {
	            	// The Count > 0 test keeps the first start id from flushing an empty list, and
	            	// lets a run that opens with a member-only id still form a group.
	            	if (SIU_S12_RESOURCES_SERVICE_Structure.StartOfStructure(sCurrentSegment) && serviceList.Count > 0)
	                {
						service_List.Add(new SIU_S12_RESOURCES_SERVICE_Structure(serviceList.ToArray(),fieldSeperator,encodingChars));
						serviceList = new System.Collections.Generic.List<string>();
	                }
	            	serviceList.Add(segments[iCurrentSegment++]);
	                if (iCurrentSegment < segments.Length)
	                {
	                	sCurrentSegment = segments[iCurrentSegment].Substring(0,3);
	                }
	                else
	                {
	                    // At the end of input the loop exits with an empty id, and the trailing
	                    // Add still builds the last group.
	                    sCurrentSegment = "";
	                    break;
	                }
	            }
				// Flushes the group still being collected; without this the last instance of every
				// run would be dropped.
				service_List.Add(new SIU_S12_RESOURCES_SERVICE_Structure(serviceList.ToArray(),fieldSeperator,encodingChars));
	        }
			
			// Runs are tried in a fixed order: once parsing moves past the service run, a later
			// service id is not revisited. An id accepted by more than one group's Contains goes
			// to the earliest run that reaches it.
			if (SIU_S12_RESOURCES_GENERAL_RESOURCE_Structure.Contains(sCurrentSegment))
	        {
				System.Collections.Generic.List<string> generalResourceList = new System.Collections.Generic.List<string>();
				
				while (SIU_S12_RESOURCES_GENERAL_RESOURCE_Structure.Contains(sCurrentSegment))
	            {
	            	if (SIU_S12_RESOURCES_GENERAL_RESOURCE_Structure.StartOfStructure(sCurrentSegment) && generalResourceList.Count > 0)
	                {
						generalResource_List.Add(new SIU_S12_RESOURCES_GENERAL_RESOURCE_Structure(generalResourceList.ToArray(),fieldSeperator,encodingChars));
						generalResourceList = new System.Collections.Generic.List<string>();
	                }
	            	generalResourceList.Add(segments[iCurrentSegment++]);
	                if (iCurrentSegment < segments.Length)
	                {
	                	sCurrentSegment = segments[iCurrentSegment].Substring(0,3);
	                }
	                else
	                {
	                    sCurrentSegment = "";
	                    break;
	                }
	            }
				generalResource_List.Add(new SIU_S12_RESOURCES_GENERAL_RESOURCE_Structure(generalResourceList.ToArray(),fieldSeperator,encodingChars));
	        }
			
			// Location groups are split the same way, on the ids that
			// SIU_S12_RESOURCES_LOCATION_RESOURCE_Structure accepts and starts with.
			if (SIU_S12_RESOURCES_LOCATION_RESOURCE_Structure.Contains(sCurrentSegment))
	        {
				System.Collections.Generic.List<string> locationResourceList = new System.Collections.Generic.List<string>();
				
				while (SIU_S12_RESOURCES_LOCATION_RESOURCE_Structure.Contains(sCurrentSegment))
	            {
	            	if (SIU_S12_RESOURCES_LOCATION_RESOURCE_Structure.StartOfStructure(sCurrentSegment) && locationResourceList.Count > 0)
	                {
						locationResource_List.Add(new SIU_S12_RESOURCES_LOCATION_RESOURCE_Structure(locationResourceList.ToArray(),fieldSeperator,encodingChars));
						locationResourceList = new System.Collections.Generic.List<string>();
	                }
	            	locationResourceList.Add(segments[iCurrentSegment++]);
	                if (iCurrentSegment < segments.Length)
	                {
	                	sCurrentSegment = segments[iCurrentSegment].Substring(0,3);
	                }
	                else
	                {
	                    sCurrentSegment = "";
	                    break;
	                }
	            }
				locationResource_List.Add(new SIU_S12_RESOURCES_LOCATION_RESOURCE_Structure(locationResourceList.ToArray(),fieldSeperator,encodingChars));
	        }
			
			// Last run; a segment no group accepts stops parsing here and is left unread, along
			// with the rest.
			if (SIU_S12_RESOURCES_PERSONNEL_RESOURCE_Structure.Contains(sCurrentSegment))
	        {
				System.Collections.Generic.List<string> personnelResourceList = new System.Collections.Generic.List<string>();
				
				while (SIU_S12_RESOURCES_PERSONNEL_RESOURCE_Structure.Contains(sCurrentSegment))
	            {
	            	if (SIU_S12_RESOURCES_PERSONNEL_RESOURCE_Structure.StartOfStructure(sCurrentSegment) && personnelResourceList.Count > 0)
	                {
						personnelResource_List.Add(new SIU_S12_RESOURCES_PERSONNEL_RESOURCE_Structure(personnelResourceList.ToArray(),fieldSeperator,encodingChars));
						personnelResourceList = new System.Collections.Generic.List<string>();
	                }
	            	personnelResourceList.Add(segments[iCurrentSegment++]);
	                if (iCurrentSegment < segments.Length)
	                {
	                	sCurrentSegment = segments[iCurrentSegment].Substring(0,3);
	                }
	                else
	                {
	                    sCurrentSegment = "";
	                    break;
	                }
	            }
				personnelResource_List.Add(new SIU_S12_RESOURCES_PERSONNEL_RESOURCE_Structure(personnelResourceList.ToArray(),fieldSeperator,encodingChars));
	        }
			
			// All four arrays are assigned, possibly empty, so after parsing none of them is null.
			this.service = service_List.ToArray();
			this.generalResource = generalResource_List.ToArray();
			this.locationResource = locationResource_List.ToArray();
			this.personnelResource = personnelResource_List.ToArray();
		}
		#endregion
		
		#region Public Methods


		/// <summary>
		/// Accepts RGS plus any id a nested group accepts, so a splitter keeps all nested content
		/// inside this resource group.
		/// </summary>
		public static bool Contains(string str)
		{
			if (str == "RGS")
			{
				return true;
			}
			else if (SIU_S12_RESOURCES_SERVICE_Structure.Contains(str))
			{
				return true;
			}
			else if (SIU_S12_RESOURCES_GENERAL_RESOURCE_Structure.Contains(str))
			{
				return true;
			}
			else if (SIU_S12_RESOURCES_LOCATION_RESOURCE_Structure.Contains(str))
			{
				return true;
			}
			else if (SIU_S12_RESOURCES_PERSONNEL_RESOURCE_Structure.Contains(str))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Only RGS opens a new resource group; nested group ids extend the current one.
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			if (str == "RGS")
			{
				return true;
			}
			return false;
		}
		
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			System.Text.StringBuilder repeatingString = new System.Text.StringBuilder();
			System.Char segmentDelimiter = (char)HL7Constants.ASCII_CR;
			
			if (resourceGroupSegment != null)
			{
				// The RGS segment is written with the delimiter in front of it, like the segments
				// in the flat groups.
				sb.Append(segmentDelimiter + resourceGroupSegment.ToString(fieldSeperator, encodingChars));
			}
			
			if (service != null && service.Count() != 0)
			{
				// Nested output is appended as each sub-structure renders it, with no delimiter
				// added here, unlike the segment loops in the flat groups.
				foreach (SIU_S12_RESOURCES_SERVICE_Structure str in service)
				repeatingString.Append(str.ToString(fieldSeperator, encodingChars));
				sb.Append(repeatingString);
				repeatingString = new System.Text.StringBuilder();
			}
			
			if (generalResource != null && generalResource.Count() != 0)
			{
				foreach (SIU_S12_RESOURCES_GENERAL_RESOURCE_Structure str in generalResource)
				repeatingString.Append(str.ToString(fieldSeperator, encodingChars));
				sb.Append(repeatingString);
				repeatingString = new System.Text.StringBuilder();
			}
			
			if (locationResource != null && locationResource.Count() != 0)
			{
				foreach (SIU_S12_RESOURCES_LOCATION_RESOURCE_Structure str in locationResource)
				repeatingString.Append(str.ToString(fieldSeperator, encodingChars));
				sb.Append(repeatingString);
				repeatingString = new System.Text.StringBuilder();
			}
			
			if (personnelResource != null && personnelResource.Count() != 0)
			{
				foreach (SIU_S12_RESOURCES_PERSONNEL_RESOURCE_Structure str in personnelResource)
				repeatingString.Append(str.ToString(fieldSeperator, encodingChars));
				sb.Append(repeatingString);
				repeatingString = new System.Text.StringBuilder();
			}
			// Output runs RGS, services, general, location, personnel, the same order in which
			// Parser reads them.
			return sb.ToString();
		}
		#endregion
	}
	
	#endregion
}
