#pragma mark ##### -

#pragma mark + PPG_PCG_PATHWAY_Structure - 

namespace HL7.Structures
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using HL7.Exceptions;


	/// <summary>
	/// PPG_PCG_PATHWAY_Structure is implimented as a 
	/// Structural Class type to keep similar object types 
	/// to a convienent format for use.
	/// 
	/// PPG_PCG_PATHWAY_Structure structure implimentation.
	/// </summary>
	public class PPG_PCG_PATHWAY_Structure : Structure
	{
		#region Member Variables

		
		private HL7.Segments.PTH_Segment		m_pathwayDetail;
		private HL7.Segments.NTE_Segment[]		m_notesCommentsPathwayComments;
		private HL7.Segments.VAR_Segment[]		m_variancePathway;
		private PPG_PCG_PATHWAY_PATHWAY_ROLE_Structure[] 
												m_pathwayRole;
		private PPG_PCG_PATHWAY_GOAL_Structure[] 
												m_goal111;
		#endregion

		#region properties

		/// <summary>
		/// Property: pathwayDetail
		/// 
		/// Represents the HL7 Specification Element "PTH - - Optional"
		/// </summary>
		public HL7.Segments.PTH_Segment pathwayDetail
		{
			get { return m_pathwayDetail; }
			set { m_pathwayDetail = value; }
		}

		/// <summary>
		/// Property: notesCommentsPathwayComments
		/// 
		/// Represents the HL7 Specification Element "NTE - - Optional (multiple occurances allowed)"
		/// </summary>
		public HL7.Segments.NTE_Segment[] notesCommentsPathwayComments
		{
			get {return m_notesCommentsPathwayComments;}
			set { m_notesCommentsPathwayComments = value;}
		}

		/// <summary>
		/// Property: variancePathway
		/// 
		/// Represents the HL7 Specification Element "VAR - - Optional (multiple occurances allowed)"
		/// </summary>
		public HL7.Segments.VAR_Segment[] variancePathway
		{
			get {return m_variancePathway;}
			set { m_variancePathway = value;}
		}

		/// <summary>
		/// Property: pathwayRole
		/// 
		/// Represents the HL7 Specification Element "PATHWAY_ROLE - - Optional (multiple occurances allowed)"
		/// </summary>
		public PPG_PCG_PATHWAY_PATHWAY_ROLE_Structure[] pathwayRole
		{
			get {return m_pathwayRole;}
			set { m_pathwayRole = value;}
		}

		/// <summary>
		/// Property: goal111
		/// 
		/// Represents the HL7 Specification Element "GOAL - - Optional (multiple occurances allowed)"
		/// </summary>
		public PPG_PCG_PATHWAY_GOAL_Structure[] goal111
		{
			get {return m_goal111;}
			set { m_goal111 = value;}
		}

		#endregion

		#region Constructors

		/// <summary>
		/// initialized an empty class
		/// </summary>
		public PPG_PCG_PATHWAY_Structure() : base()
		{
		}

		/// <summary>
		/// initialized a a PPG_PCG_PATHWAY_Structure item
		/// <param name="segments">The Segments and Fields of this structure.</param>
		/// </summary>
		public PPG_PCG_PATHWAY_Structure(string[] segments) : base()
		{
		  	// The default separators are '|' between fields and ^ ~ \ & as the encoding
		  	// characters. Use the other constructor for messages that declare different ones.
		  	StructureParser(segments, '|',  new char[] {'^','~','\\','&'});
		}

		/// <summary>
		/// initialized a a PPG_PCG_PATHWAY_Structure item
		/// <param name="segments">The Segments and Fields of this structure.</param>
		/// <param name="fieldSeperator">The Seperator used between fields.</param>
		/// <param name="encodingChars">The Encoding Characters.</param>
		/// </summary>
		public PPG_PCG_PATHWAY_Structure(string[] segments, char fieldSeperator, char[] encodingChars) : base()
		{
		  	StructureParser(segments, fieldSeperator, encodingChars);
		}
		#endregion

		#region Parser

		/// <summary>
		/// parse the structure using HL7 structure Encodings
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			// Parse all Segments within Object
			int l_pos = 0; // counter used to move between elements.
			// Every segment must be at least three characters long, because its first three
			// characters are taken as the segment name. A shorter one makes Substring throw
			// ArgumentOutOfRangeException, and an empty array fails here with
			// IndexOutOfRangeException before anything is read.
			string l_currentSegment = segments[l_pos].Substring(0,3);
			// Create Array Storage Containers
			List<HL7.Segments.NTE_Segment> ll_0 = new List<HL7.Segments.NTE_Segment>();
			List<HL7.Segments.VAR_Segment> ll_1 = new List<HL7.Segments.VAR_Segment>();
			List<PPG_PCG_PATHWAY_PATHWAY_ROLE_Structure> ll_2 = new List<PPG_PCG_PATHWAY_PATHWAY_ROLE_Structure>();
			List<PPG_PCG_PATHWAY_GOAL_Structure> ll_3 = new List<PPG_PCG_PATHWAY_GOAL_Structure>();
			
			// Segments are taken strictly in the order PTH, NTE, VAR, role groups, goal groups.
			// Once a name does not fit the next expected slot, that segment and everything after
			// it are left unread, and no error is raised.
			if(l_currentSegment == "PTH")
			{
				pathwayDetail = new HL7.Segments.PTH_Segment(segments[l_pos++], fieldSeperator, encodingChars);
				// Past the end of the array the name becomes empty, and no check in this parser
				// matches it. Reading therefore stops without indexing beyond the array.
				l_currentSegment = l_pos<segments.Length ? segments[l_pos].Substring(0,3) : "";
			}
			// NTE segments are read only in this slot, after the optional PTH. An NTE that follows
			// a VAR is not read by this loop.
			while(l_currentSegment == "NTE")
			{
				ll_0.Add(new HL7.Segments.NTE_Segment(segments[l_pos++], fieldSeperator, encodingChars));
				l_currentSegment = l_pos<segments.Length ? segments[l_pos].Substring(0,3) : "";
			}
			while(l_currentSegment == "VAR")
			{
				ll_1.Add(new HL7.Segments.VAR_Segment(segments[l_pos++], fieldSeperator, encodingChars));
				l_currentSegment = l_pos<segments.Length ? segments[l_pos].Substring(0,3) : "";
			}
			
			if(PPG_PCG_PATHWAY_PATHWAY_ROLE_Structure.Contains(l_currentSegment))
			{
				List<string> ll_3segments = new List<string>();
				while (PPG_PCG_PATHWAY_PATHWAY_ROLE_Structure.Contains(l_currentSegment))
				{
					// A new role group begins only when a starting segment arrives while the
					// buffer already holds segments. For example, a start segment, a follower,
					// then another start segment gives two groups of two and one segments.
					if(PPG_PCG_PATHWAY_PATHWAY_ROLE_Structure.StartOfStructure(l_currentSegment) && ll_3segments.Count>0)
					{
						ll_2.Add(new PPG_PCG_PATHWAY_PATHWAY_ROLE_Structure(ll_3segments.ToArray(), fieldSeperator, encodingChars));
						ll_3segments = new List<string>();
					}
					// The segment is added to the buffer after the split check, so the segment
					// that triggered a split becomes the first member of the next group.
					ll_3segments.Add(segments[l_pos++]);
					if(l_pos<segments.Length)
					{
						l_currentSegment = segments[l_pos].Substring(0,3);
					}
					else
					{
						// An empty name ends the walk. It also makes every later name check in
						// this method fail, so nothing further is read.
						l_currentSegment = "";
						break;
					}
				}
				// This adds the last, still open group. The enclosing if guarantees the buffer
				// holds at least one segment at this point.
				ll_2.Add(new PPG_PCG_PATHWAY_PATHWAY_ROLE_Structure(ll_3segments.ToArray(), fieldSeperator, encodingChars));
			}
			// The goal groups are read only after the role groups. A role segment that appears
			// after a goal segment is taken into the goal walk only if the goal structure's
			// Contains accepts it; otherwise reading stops there.
			if(PPG_PCG_PATHWAY_GOAL_Structure.Contains(l_currentSegment))
			{
				List<string> ll_4segments = new List<string>();
				while (PPG_PCG_PATHWAY_GOAL_Structure.Contains(l_currentSegment))
				{
					// This uses the same split rule as the role groups above: each goal start
					// segment closes the previous goal group, provided that group is not empty.
					if(PPG_PCG_PATHWAY_GOAL_Structure.StartOfStructure(l_currentSegment) && ll_4segments.Count>0)
					{
						ll_3.Add(new PPG_PCG_PATHWAY_GOAL_Structure(ll_4segments.ToArray(), fieldSeperator, encodingChars));
						ll_4segments = new List<string>();
					}
					ll_4segments.Add(segments[l_pos++]);
					if(l_pos<segments.Length)
					{
						l_currentSegment = segments[l_pos].Substring(0,3);
					}
					else
					{
						l_currentSegment = "";
						break;
					}
				}
				ll_3.Add(new PPG_PCG_PATHWAY_GOAL_Structure(ll_4segments.ToArray(), fieldSeperator, encodingChars));
			}
			// Assign Arrays to Class
			notesCommentsPathwayComments = ll_0.ToArray();
			variancePathway = ll_1.ToArray();
			pathwayRole = ll_2.ToArray();
			goal111 = ll_3.ToArray();
		}
		#endregion

		#region functions
		/// <summary>
		/// Check if a segment exsists.
		/// </summary>
		/// <param name="str">Segment Name</param>
		/// <returns>true if contained</returns>
		public static bool Contains(string str)
		{
			// Check if string Contains Segment or Group
			if(str == "PTH")
			{
				return true;
			}
			else if(str == "NTE")
			{
				return true;
			}
			else if(str == "VAR")
			{
				return true;
			}
			else if(PPG_PCG_PATHWAY_PATHWAY_ROLE_Structure.Contains(str))
			{
				return true;
			}
			else if(PPG_PCG_PATHWAY_GOAL_Structure.Contains(str))
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Check if the current element is a repeate group.
		/// </summary>
		/// <param name="str">Segment Name</param>
		/// <returns>true if start of structure.</returns>
		public static bool StartOfStructure(string str)
		{
			// Check if string Contains Segment or Group
			if(str == "PTH")
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		///  perform a ToString return the structure object in string format.
		/// </summary>
		/// <param name="fieldSeperator">fieldSeperator</param>
		/// <param name="encodingChars">encodingChars</param>
		/// <returns>The structure in String Format</returns>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder sb = new StringBuilder();
			StringBuilder sb1 = new StringBuilder();
			// Carriage return (13) is the separator placed before each segment. The output
			// therefore starts with a CR rather than ending with one.
			char nl = System.Convert.ToChar(HL7Constants.ASCII_CR);
			if(null != pathwayDetail)
			{
				// The null check skips an absent PTH, so a pathway without one is written starting
				// at its notes.
				sb.Append(nl + pathwayDetail.ToString(fieldSeperator, encodingChars));
			}
			// Null and empty arrays are both skipped, so nothing is written for a missing repeat.
			if(null != notesCommentsPathwayComments && Enumerable.Count(notesCommentsPathwayComments)!=0)
			{
				foreach(HL7.Segments.NTE_Segment temp1 in notesCommentsPathwayComments)
				{
					sb1.Append(nl);
					sb1.Append(temp1.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(sb1);
				// The buffer is replaced after each section so the next section does not append
				// the segments already written.
				sb1 = new StringBuilder();
			}
			if(null != variancePathway && Enumerable.Count(variancePathway)!=0)
			{
				foreach(HL7.Segments.VAR_Segment temp1 in variancePathway)
				{
					sb1.Append(nl);
					sb1.Append(temp1.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(sb1);
				sb1 = new StringBuilder();
			}
			if(null != pathwayRole && Enumerable.Count(pathwayRole)!=0)
			{
				foreach(PPG_PCG_PATHWAY_PATHWAY_ROLE_Structure temp1 in pathwayRole)
				{
					// No CR is added before a nested group. Each nested structure's own output is
					// expected to start with its separator, as the StructureToString methods shown
					// in this file do.
					sb1.Append(temp1.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(sb1);
				sb1 = new StringBuilder();
			}
			if(null != goal111 && Enumerable.Count(goal111)!=0)
			{
				foreach(PPG_PCG_PATHWAY_GOAL_Structure temp1 in goal111)
				{
					sb1.Append(temp1.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(sb1);
				sb1 = new StringBuilder();
			}
			return sb.ToString();
		}
		#endregion
	}
}


#pragma mark ##### -

#pragma mark + PPG_PCG_PATHWAY_GOAL_GOAL_OBSERVATION_Structure - 

namespace HL7.Structures
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using HL7.Exceptions;


	/// <summary>
	/// PPG_PCG_PATHWAY_GOAL_GOAL_OBSERVATION_Structure is implimented as a 
	/// Structural Class type to keep similar object types 
	/// to a convienent format for use.
	/// 
	/// PPG_PCG_PATHWAY_GOAL_GOAL_OBSERVATION_Structure structure implimentation.
	/// </summary>
	public class PPG_PCG_PATHWAY_GOAL_GOAL_OBSERVATION_Structure : Structure
	{
		#region Member Variables

		
		private HL7.Segments.OBX_Segment		m_observationResult;
		private HL7.Segments.NTE_Segment[]		m_notesCommentsObservationResultComments;
		#endregion

		#region properties

		/// <summary>
		/// Property: observationResult
		/// 
		/// Represents the HL7 Specification Element "OBX - GOAL OBSERVATION - Optional"
		/// </summary>
		public HL7.Segments.OBX_Segment observationResult
		{
			get { return m_observationResult; }
			set { m_observationResult = value; }
		}

		/// <summary>
		/// Property: notesCommentsObservationResultComments
		/// 
		/// Represents the HL7 Specification Element "NTE - GOAL OBSERVATION - Optional (multiple occurances allowed)"
		/// </summary>
		public HL7.Segments.NTE_Segment[] notesCommentsObservationResultComments
		{
			get {return m_notesCommentsObservationResultComments;}
			set { m_notesCommentsObservationResultComments = value;}
		}

		#endregion

		#region Constructors

		/// <summary>
		/// initialized an empty class
		/// </summary>
		public PPG_PCG_PATHWAY_GOAL_GOAL_OBSERVATION_Structure() : base()
		{
		}

		/// <summary>
		/// initialized a a PPG_PCG_PATHWAY_GOAL_GOAL_OBSERVATION_Structure item
		/// <param name="segments">The Segments and Fields of this structure.</param>
		/// </summary>
		public PPG_PCG_PATHWAY_GOAL_GOAL_OBSERVATION_Structure(string[] segments) : base()
		{
		  	StructureParser(segments, '|',  new char[] {'^','~','\\','&'});
		}

		/// <summary>
		/// initialized a a PPG_PCG_PATHWAY_GOAL_GOAL_OBSERVATION_Structure item
		/// <param name="segments">The Segments and Fields of this structure.</param>
		/// <param name="fieldSeperator">The Seperator used between fields.</param>
		/// <param name="encodingChars">The Encoding Characters.</param>
		/// </summary>
		public PPG_PCG_PATHWAY_GOAL_GOAL_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars) : base()
		{
		  	StructureParser(segments, fieldSeperator, encodingChars);
		}
		#endregion

		#region Parser

		/// <summary>
		/// parse the structure using HL7 structure Encodings
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			// Parse all Segments within Object
			int l_pos = 0; // counter used to move between elements.
			// Each segment needs at least three characters, because the first three are read as
			// the name. An empty array throws here.
			string l_currentSegment = segments[l_pos].Substring(0,3);
			// Create Array Storage Containers
			List<HL7.Segments.NTE_Segment> ll_0 = new List<HL7.Segments.NTE_Segment>();
			
			// The order is one optional OBX, then any number of NTE. An NTE placed before the OBX
			// is read as a note, and any OBX after it is then left unread.
			if(l_currentSegment == "OBX")
			{
				observationResult = new HL7.Segments.OBX_Segment(segments[l_pos++], fieldSeperator, encodingChars);
				// At the end of the array the name becomes empty, so the NTE loop does not run and
				// nothing is indexed past the end.
				l_currentSegment = l_pos<segments.Length ? segments[l_pos].Substring(0,3) : "";
			}
			while(l_currentSegment == "NTE")
			{
				ll_0.Add(new HL7.Segments.NTE_Segment(segments[l_pos++], fieldSeperator, encodingChars));
				l_currentSegment = l_pos<segments.Length ? segments[l_pos].Substring(0,3) : "";
			}

			// Assign Arrays to Class
			notesCommentsObservationResultComments = ll_0.ToArray();
		}
		#endregion

		#region functions
		/// <summary>
		/// Check if a segment exsists.
		/// </summary>
		/// <param name="str">Segment Name</param>
		/// <returns>true if contained</returns>
		public static bool Contains(string str)
		{
			// Check if string Contains Segment or Group
			if(str == "OBX")
			{
				return true;
			}
			else if(str == "NTE")
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Check if the current element is a repeate group.
		/// </summary>
		/// <param name="str">Segment Name</param>
		/// <returns>true if start of structure.</returns>
		public static bool StartOfStructure(string str)
		{
			// Check if string Contains Segment or Group
			if(str == "OBX")
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		///  perform a ToString return the structure object in string format.
		/// </summary>
		/// <param name="fieldSeperator">fieldSeperator</param>
		/// <param name="encodingChars">encodingChars</param>
		/// <returns>The structure in String Format</returns>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder sb = new StringBuilder();
			StringBuilder sb1 = new StringBuilder();
			// Carriage return (13) goes before every segment, including the first.
			char nl = System.Convert.ToChar(HL7Constants.ASCII_CR);
			if(null != observationResult)
			{
				sb.Append(nl + observationResult.ToString(fieldSeperator, encodingChars));
			}
			if(null != notesCommentsObservationResultComments && Enumerable.Count(notesCommentsObservationResultComments)!=0)
			{
				foreach(HL7.Segments.NTE_Segment temp1 in notesCommentsObservationResultComments)
				{
					sb1.Append(nl);
					sb1.Append(temp1.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(sb1);
				sb1 = new StringBuilder();
			}
			return sb.ToString();
		}
		#endregion
	}
}


#pragma mark ##### -

#pragma mark + OUL_R24_ORDER_RESULT_Structure - 

namespace HL7.Structures
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using HL7.Exceptions;


	/// <summary>
	/// OUL_R24_ORDER_RESULT_Structure is implimented as a 
	/// Structural Class type to keep similar object types 
	/// to a convienent format for use.
	/// 
	/// OUL_R24_ORDER_RESULT_Structure structure implimentation.
	/// </summary>
	public class OUL_R24_ORDER_RESULT_Structure : Structure
	{
		#region Member Variables

		
		private HL7.Segments.OBX_Segment		m_observationResult;
		private HL7.Segments.PRT_Segment[]		m_participation;
		private HL7.Segments.TCD_Segment		m_testCodeDetail;
		private HL7.Segments.SID_Segment[]		m_substanceIdentifierEGReagentsUsedForTesting;
		private HL7.Segments.NTE_Segment[]		m_notesAndComments;
		#endregion

		#region properties

		/// <summary>
		/// Property: observationResult
		/// 
		/// Represents the HL7 Specification Element "OBX - OBSERVATION/RESULT- Required"
		/// </summary>
		public HL7.Segments.OBX_Segment observationResult
		{
			get { return m_observationResult; }
			set { m_observationResult = value; }
		}

		/// <summary>
		/// Property: participation
		/// 
		/// Represents the HL7 Specification Element "PRT - PARTICIPATION- Optional  (multiple occurances allowed)"
		/// </summary>
		public HL7.Segments.PRT_Segment[] participation
		{
			get {return m_participation;}
			set { m_participation = value;}
		}

		/// <summary>
		/// Property: testCodeDetail
		/// 
		/// Represents the HL7 Specification Element "TCD - TEST CODE DETAIL- Optional "
		/// </summary>
		public HL7.Segments.TCD_Segment testCodeDetail
		{
			get { return m_testCodeDetail; }
			set { m_testCodeDetail = value; }
		}

		/// <summary>
		/// Property: substanceIdentifierEGReagentsUsedForTesting
		/// 
		/// Represents the HL7 Specification Element "SID - SUBSTANCE IDENTIFIER. EG:REAGENTS USED FOR TESTING- Optional  (multiple occurances allowed)"
		/// </summary>
		public HL7.Segments.SID_Segment[] substanceIdentifierEGReagentsUsedForTesting
		{
			get {return m_substanceIdentifierEGReagentsUsedForTesting;}
			set { m_substanceIdentifierEGReagentsUsedForTesting = value;}
		}

		/// <summary>
		/// Property: notesAndComments
		/// 
		/// Represents the HL7 Specification Element "NTE - - Optional (multiple occurances allowed)"
		/// </summary>
		public HL7.Segments.NTE_Segment[] notesAndComments
		{
			get {return m_notesAndComments;}
			set { m_notesAndComments = value;}
		}

		#endregion

		#region Constructors

		/// <summary>
		/// initialized an empty class
		/// </summary>
		public OUL_R24_ORDER_RESULT_Structure() : base()
		{
		}

		/// <summary>
		/// initialized a a OUL_R24_ORDER_RESULT_Structure item
		/// <param name="segments">The Segments and Fields of this structure.</param>
		/// </summary>
		public OUL_R24_ORDER_RESULT_Structure(string[] segments) : base()
		{
		  	StructureParser(segments, '|',  new char[] {'^','~','\\','&'});
		}

		/// <summary>
		/// initialized a a OUL_R24_ORDER_RESULT_Structure item
		/// <param name="segments">The Segments and Fields of this structure.</param>
		/// <param name="fieldSeperator">The Seperator used between fields.</param>
		/// <param name="encodingChars">The Encoding Characters.</param>
		/// </summary>
		public OUL_R24_ORDER_RESULT_Structure(string[] segments, char fieldSeperator, char[] encodingChars) : base()
		{
		  	StructureParser(segments, fieldSeperator, encodingChars);
		}
		#endregion

		#region Parser

		/// <summary>
		/// parse the structure using HL7 structure Encodings
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			// Parse all Segments within Object
			int l_pos = 0; // counter used to move between elements.
			// Each segment must hold at least three characters, and the array must not be empty.
			string l_currentSegment = segments[l_pos].Substring(0,3);
			// Create Array Storage Containers
			List<HL7.Segments.PRT_Segment> ll_0 = new List<HL7.Segments.PRT_Segment>();
			List<HL7.Segments.SID_Segment> ll_1 = new List<HL7.Segments.SID_Segment>();
			List<HL7.Segments.NTE_Segment> ll_2 = new List<HL7.Segments.NTE_Segment>();
			// The OBX is described as required, but this code does not enforce it. When the first
			// segment is not OBX, the field stays null and reading moves on to PRT.
			if(l_currentSegment == "OBX")
			{
				observationResult = new HL7.Segments.OBX_Segment(segments[l_pos++], fieldSeperator, encodingChars);
				l_currentSegment = l_pos<segments.Length ? segments[l_pos].Substring(0,3) : "";
			}
			while(l_currentSegment == "PRT")
			{
				ll_0.Add(new HL7.Segments.PRT_Segment(segments[l_pos++], fieldSeperator, encodingChars));
				l_currentSegment = l_pos<segments.Length ? segments[l_pos].Substring(0,3) : "";
			}
			// TCD is accepted only after any PRT segments. A PRT that follows a TCD is not read.
			if(l_currentSegment == "TCD")
			{
				testCodeDetail = new HL7.Segments.TCD_Segment(segments[l_pos++], fieldSeperator, encodingChars);
				l_currentSegment = l_pos<segments.Length ? segments[l_pos].Substring(0,3) : "";
			}
			// The read order is OBX, PRT*, TCD, SID*, NTE*. The first segment out of this order
			// stops the parse and leaves the rest unread.
			while(l_currentSegment == "SID")
			{
				ll_1.Add(new HL7.Segments.SID_Segment(segments[l_pos++], fieldSeperator, encodingChars));
				l_currentSegment = l_pos<segments.Length ? segments[l_pos].Substring(0,3) : "";
			}
			while(l_currentSegment == "NTE")
			{
				ll_2.Add(new HL7.Segments.NTE_Segment(segments[l_pos++], fieldSeperator, encodingChars));
				l_currentSegment = l_pos<segments.Length ? segments[l_pos].Substring(0,3) : "";
			}

			// Assign Arrays to Class
			participation = ll_0.ToArray();
			substanceIdentifierEGReagentsUsedForTesting = ll_1.ToArray();
			notesAndComments = ll_2.ToArray();
		}
		#endregion

		#region functions
		/// <summary>
		/// Check if a segment exsists.
		/// </summary>
		/// <param name="str">Segment Name</param>
		/// <returns>true if contained</returns>
		public static bool Contains(string str)
		{
			// Check if string Contains Segment or Group
			if(str == "OBX")
			{
				return true;
			}
			else if(str == "PRT")
			{
				return true;
			}
			else if(str == "TCD")
			{
				return true;
			}
			else if(str == "SID")
			{
				return true;
			}
			else if(str == "NTE")
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Check if the current element is a repeate group.
		/// </summary>
		/// <param name="str">Segment Name</param>
		/// <returns>true if start of structure.</returns>
		public static bool StartOfStructure(string str)
		{
			// Check if string Contains Segment or Group
			if(str == "OBX")
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		///  perform a ToString return the structure object in string format.
		/// </summary>
		/// <param name="fieldSeperator">fieldSeperator</param>
		/// <param name="encodingChars">encodingChars</param>
		/// <returns>The structure in String Format</returns>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder sb = new StringBuilder();
			StringBuilder sb1 = new StringBuilder();
			// Carriage return (13) is written before each segment. The output order matches the
			// parse order, so parsing the text again gives the same arrangement.
			char nl = System.Convert.ToChar(HL7Constants.ASCII_CR);
			if(null != observationResult)
			{
				sb.Append(nl + observationResult.ToString(fieldSeperator, encodingChars));
			}
			if(null != participation && Enumerable.Count(participation)!=0)
			{
				foreach(HL7.Segments.PRT_Segment temp1 in participation)
				{
					sb1.Append(nl);
					sb1.Append(temp1.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(sb1);
				sb1 = new StringBuilder();
			}
			// The single TCD is written between the PRT and SID sections, in the same position
			// where the parser reads it.
			if(null != testCodeDetail)
			{
				sb.Append(nl + testCodeDetail.ToString(fieldSeperator, encodingChars));
			}
			if(null != substanceIdentifierEGReagentsUsedForTesting && Enumerable.Count(substanceIdentifierEGReagentsUsedForTesting)!=0)
			{
				foreach(HL7.Segments.SID_Segment temp1 in substanceIdentifierEGReagentsUsedForTesting)
				{
					sb1.Append(nl);
					sb1.Append(temp1.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(sb1);
				sb1 = new StringBuilder();
			}
			if(null != notesAndComments && Enumerable.Count(notesAndComments)!=0)
			{
				foreach(HL7.Segments.NTE_Segment temp1 in notesAndComments)
				{
					sb1.Append(nl);
					sb1.Append(temp1.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(sb1);
				sb1 = new StringBuilder();
			}
			return sb.ToString();
		}
		#endregion
	}
}


#pragma mark ##### -

#pragma mark + OUL_R23_PATIENT_VISIT_Structure - 

namespace HL7.Structures
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using HL7.Exceptions;


	/// <summary>
	/// OUL_R23_PATIENT_VISIT_Structure is implimented as a 
	/// Structural Class type to keep similar object types 
	/// to a convienent format for use.
	/// 
	/// OUL_R23_PATIENT_VISIT_Structure structure implimentation.
	/// </summary>
	public class OUL_R23_PATIENT_VISIT_Structure : Structure
	{
		#region Member Variables

		
		private HL7.Segments.PV1_Segment		m_patientVisit;
		private HL7.Segments.PV2_Segment		m_patientVisitAdditionalInformation;
		private HL7.Segments.PRT_Segment[]		m_participationForPatientVisit;
		#endregion

		#region properties

		/// <summary>
		/// Property: patientVisit
		/// 
		/// Represents the HL7 Specification Element "PV1 - PATIENT VISIT- Required"
		/// </summary>
		public HL7.Segments.PV1_Segment patientVisit
		{
			get { return m_patientVisit; }
			set { m_patientVisit = value; }
		}

		/// <summary>
		/// Property: patientVisitAdditionalInformation
		/// 
		/// Represents the HL7 Specification Element "PV2 - PATIENT VISIT - ADDITIONAL INFORMATION- Optional "
		/// </summary>
		public HL7.Segments.PV2_Segment patientVisitAdditionalInformation
		{
			get { return m_patientVisitAdditionalInformation; }
			set { m_patientVisitAdditionalInformation = value; }
		}

		/// <summary>
		/// Property: participationForPatientVisit
		/// 
		/// Represents the HL7 Specification Element "PRT - PARTICIPATION- Optional  (multiple occurances allowed)"
		/// </summary>
		public HL7.Segments.PRT_Segment[] participationForPatientVisit
		{
			get {return m_participationForPatientVisit;}
			set { m_participationForPatientVisit = value;}
		}

		#endregion

		#region Constructors

		/// <summary>
		/// initialized an empty class
		/// </summary>
		public OUL_R23_PATIENT_VISIT_Structure() : base()
		{
		}

		/// <summary>
		/// initialized a a OUL_R23_PATIENT_VISIT_Structure item
		/// <param name="segments">The Segments and Fields of this structure.</param>
		/// </summary>
		public OUL_R23_PATIENT_VISIT_Structure(string[] segments) : base()
		{
		  	StructureParser(segments, '|',  new char[] {'^','~','\\','&'});
		}

		/// <summary>
		/// initialized a a OUL_R23_PATIENT_VISIT_Structure item
		/// <param name="segments">The Segments and Fields of this structure.</param>
		/// <param name="fieldSeperator">The Seperator used between fields.</param>
		/// <param name="encodingChars">The Encoding Characters.</param>
		/// </summary>
		public OUL_R23_PATIENT_VISIT_Structure(string[] segments, char fieldSeperator, char[] encodingChars) : base()
		{
		  	StructureParser(segments, fieldSeperator, encodingChars);
		}
		#endregion

		#region Parser

		/// <summary>
		/// parse the structure using HL7 structure Encodings
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			// Parse all Segments within Object
			int l_pos = 0; // counter used to move between elements.
			// Segments shorter than three characters, or an empty array, throw at this point.
			string l_currentSegment = segments[l_pos].Substring(0,3);
			// Create Array Storage Containers
			List<HL7.Segments.PRT_Segment> ll_0 = new List<HL7.Segments.PRT_Segment>();
			// PV1 is described as required but is not enforced here. Without it, the field stays
			// null and PV2 or PRT can still be read.
			if(l_currentSegment == "PV1")
			{
				patientVisit = new HL7.Segments.PV1_Segment(segments[l_pos++], fieldSeperator, encodingChars);
				l_currentSegment = l_pos<segments.Length ? segments[l_pos].Substring(0,3) : "";
			}
			// At most one PV2 is read. A second PV2 stops the parse, and any later PRT segments
			// are left unread.
			if(l_currentSegment == "PV2")
			{
				patientVisitAdditionalInformation = new HL7.Segments.PV2_Segment(segments[l_pos++], fieldSeperator, encodingChars);
				l_currentSegment = l_pos<segments.Length ? segments[l_pos].Substring(0,3) : "";
			}
			while(l_currentSegment == "PRT")
			{
				ll_0.Add(new HL7.Segments.PRT_Segment(segments[l_pos++], fieldSeperator, encodingChars));
				l_currentSegment = l_pos<segments.Length ? segments[l_pos].Substring(0,3) : "";
			}

			// Assign Arrays to Class
			participationForPatientVisit = ll_0.ToArray();
		}
		#endregion

		#region functions
		/// <summary>
		/// Check if a segment exsists.
		/// </summary>
		/// <param name="str">Segment Name</param>
		/// <returns>true if contained</returns>
		public static bool Contains(string str)
		{
			// Check if string Contains Segment or Group
			if(str == "PV1")
			{
				return true;
			}
			else if(str == "PV2")
			{
				return true;
			}
			else if(str == "PRT")
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Check if the current element is a repeate group.
		/// </summary>
		/// <param name="str">Segment Name</param>
		/// <returns>true if start of structure.</returns>
		public static bool StartOfStructure(string str)
		{
			// Check if string Contains Segment or Group
			if(str == "PV1")
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		///  perform a ToString return the structure object in string format.
		/// </summary>
		/// <param name="fieldSeperator">fieldSeperator</param>
		/// <param name="encodingChars">encodingChars</param>
		/// <returns>The structure in String Format</returns>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder sb = new StringBuilder();
			StringBuilder sb1 = new StringBuilder();
			// Carriage return (13) is placed before every segment written.
			char nl = System.Convert.ToChar(HL7Constants.ASCII_CR);
			if(null != patientVisit)
			{
				sb.Append(nl + patientVisit.ToString(fieldSeperator, encodingChars));
			}
			if(null != patientVisitAdditionalInformation)
			{
				sb.Append(nl + patientVisitAdditionalInformation.ToString(fieldSeperator, encodingChars));
			}
			if(null != participationForPatientVisit && Enumerable.Count(participationForPatientVisit)!=0)
			{
				foreach(HL7.Segments.PRT_Segment temp1 in participationForPatientVisit)
				{
					sb1.Append(nl);
					sb1.Append(temp1.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(sb1);
				sb1 = new StringBuilder();
			}
			return sb.ToString();
		}
		#endregion
	}
}


#pragma mark ##### -

#pragma mark + ORU_R30_OBSERVATION_Structure - 

namespace HL7.Structures
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using HL7.Exceptions;


	/// <summary>
	/// ORU_R30_OBSERVATION_Structure is implimented as a 
	/// Structural Class type to keep similar object types 
	/// to a convienent format for use.
	/// 
	/// ORU_R30_OBSERVATION_Structure structure implimentation.
	/// </summary>
	public class ORU_R30_OBSERVATION_Structure : Structure
	{
		#region Member Variables

		
		private HL7.Segments.OBX_Segment		m_observationResultsOnePerReportedValue;
		private HL7.Segments.PRT_Segment[]		m_participationForObservationResults;
		private HL7.Segments.NTE_Segment[]		m_notesOrCommentsForIndividualResult;
		#endregion

		#region properties

		/// <summary>
		/// Property: observationResultsOnePerReportedValue
		/// 
		/// Represents the HL7 Specification Element "OBX - OBSERVATION/RESULTS (one per reported value)- Required"
		/// </summary>
		public HL7.Segments.OBX_Segment observationResultsOnePerReportedValue
		{
			get { return m_observationResultsOnePerReportedValue; }
			set { m_observationResultsOnePerReportedValue = value; }
		}

		/// <summary>
		/// Property: participationForObservationResults
		/// 
		/// Represents the HL7 Specification Element "PRT - PARTICIPATION FOR OBSERVATION RESULTS- Optional  (multiple occurances allowed)"
		/// </summary>
		public HL7.Segments.PRT_Segment[] participationForObservationResults
		{
			get {return m_participationForObservationResults;}
			set { m_participationForObservationResults = value;}
		}

		/// <summary>
		/// Property: notesOrCommentsForIndividualResult
		/// 
		/// Represents the HL7 Specification Element "NTE - NOTES /COMMENTS FOR INDIVIDUAL RESULT- Optional  (multiple occurances allowed)"
		/// </summary>
		public HL7.Segments.NTE_Segment[] notesOrCommentsForIndividualResult
		{
			get {return m_notesOrCommentsForIndividualResult;}
			set { m_notesOrCommentsForIndividualResult = value;}
		}

		#endregion

		#region Constructors

		/// <summary>
		/// initialized an empty class
		/// </summary>
		public ORU_R30_OBSERVATION_Structure() : base()
		{
		}

		/// <summary>
		/// initialized a a ORU_R30_OBSERVATION_Structure item
		/// <param name="segments">The Segments and Fields of this structure.</param>
		/// </summary>
		public ORU_R30_OBSERVATION_Structure(string[] segments) : base()
		{
		  	StructureParser(segments, '|',  new char[] {'^','~','\\','&'});
		}

		/// <summary>
		/// initialized a a ORU_R30_OBSERVATION_Structure item
		/// <param name="segments">The Segments and Fields of this structure.</param>
		/// <param name="fieldSeperator">The Seperator used between fields.</param>
		/// <param name="encodingChars">The Encoding Characters.</param>
		/// </summary>
		public ORU_R30_OBSERVATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars) : base()
		{
		  	StructureParser(segments, fieldSeperator, encodingChars);
		}
		#endregion

		#region Parser

		/// <summary>
		/// parse the structure using HL7 structure Encodings
		/// </summary>
		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			// Parse all Segments within Object
			int l_pos = 0; // counter used to move between elements.
			// The array must not be empty, and every segment must be at least three characters
			// long.
			string l_currentSegment = segments[l_pos].Substring(0,3);
			// Create Array Storage Containers
			List<HL7.Segments.PRT_Segment> ll_0 = new List<HL7.Segments.PRT_Segment>();
			List<HL7.Segments.NTE_Segment> ll_1 = new List<HL7.Segments.NTE_Segment>();
			// OBX is described as required but is not enforced. Without it, the field stays null
			// and reading continues with PRT.
			if(l_currentSegment == "OBX")
			{
				observationResultsOnePerReportedValue = new HL7.Segments.OBX_Segment(segments[l_pos++], fieldSeperator, encodingChars);
				l_currentSegment = l_pos<segments.Length ? segments[l_pos].Substring(0,3) : "";
			}
			// PRT segments are read only before the NTE segments. A PRT that follows an NTE ends
			// the parse unread.
			while(l_currentSegment == "PRT")
			{
				ll_0.Add(new HL7.Segments.PRT_Segment(segments[l_pos++], fieldSeperator, encodingChars));
				l_currentSegment = l_pos<segments.Length ? segments[l_pos].Substring(0,3) : "";
			}
			while(l_currentSegment == "NTE")
			{
				ll_1.Add(new HL7.Segments.NTE_Segment(segments[l_pos++], fieldSeperator, encodingChars));
				l_currentSegment = l_pos<segments.Length ? segments[l_pos].Substring(0,3) : "";
			}

			// Assign Arrays to Class
			participationForObservationResults = ll_0.ToArray();
			notesOrCommentsForIndividualResult = ll_1.ToArray();
		}
		#endregion

		#region functions
		/// <summary>
		/// Check if a segment exsists.
		/// </summary>
		/// <param name="str">Segment Name</param>
		/// <returns>true if contained</returns>
		public static bool Contains(string str)
		{
			// Check if string Contains Segment or Group
			if(str == "OBX")
			{
				return true;
			}
			else if(str == "PRT")
			{
				return true;
			}
			else if(str == "NTE")
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Check if the current element is a repeate group.
		/// </summary>
		/// <param name="str">Segment Name</param>
		/// <returns>true if start of structure.</returns>
		public static bool StartOfStructure(string str)
		{
			// Check if string Contains Segment or Group
			if(str == "OBX")
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		///  perform a ToString return the structure object in string format.
		/// </summary>
		/// <param name="fieldSeperator">fieldSeperator</param>
		/// <param name="encodingChars">encodingChars</param>
		/// <returns>The structure in String Format</returns>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder sb = new StringBuilder();
			StringBuilder sb1 = new StringBuilder();
			// Carriage return (13) precedes each segment, so the result starts with a CR.
			char nl = System.Convert.ToChar(HL7Constants.ASCII_CR);
			if(null != observationResultsOnePerReportedValue)
			{
				sb.Append(nl + observationResultsOnePerReportedValue.ToString(fieldSeperator, encodingChars));
			}
			if(null != participationForObservationResults && Enumerable.Count(participationForObservationResults)!=0)
			{
				foreach(HL7.Segments.PRT_Segment temp1 in participationForObservationResults)
				{
					sb1.Append(nl);
					sb1.Append(temp1.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(sb1);
				// The buffer is reset so the NTE section does not repeat the PRT segments.
				sb1 = new StringBuilder();
			}
			if(null != notesOrCommentsForIndividualResult && Enumerable.Count(notesOrCommentsForIndividualResult)!=0)
			{
				foreach(HL7.Segments.NTE_Segment temp1 in notesOrCommentsForIndividualResult)
				{
					sb1.Append(nl);
					sb1.Append(temp1.ToString(fieldSeperator, encodingChars));
				}
				sb.Append(sb1);
				sb1 = new StringBuilder();
			}
			return sb.ToString();
		}
		#endregion
	}
}
