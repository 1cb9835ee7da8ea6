/*
 * Reads and writes one CCU_I20 message as arrays of segments and grouped structures. Parser walks
 * the segment lines once, from index 1 forward, and reads each section in a fixed order: SFT, UAC,
 * RF1, provider contact, patient, NK1, insurance, appointment history, clinical history, patient
 * visits, medication history, problem, goal, pathway, then REL. MessageToString writes the
 * sections back in that same order, so a parsed message keeps its segment order on output.
 * BuildACK builds an acknowledgment from the stored header's original text. The properties wrap
 * the private fields, which are the state these three methods share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.DataTypes;
using HL7.Structures;

namespace HL7.Messages
{
	///<summary>
	///Class to represent the CCU_I20 message structure.
	///</summary>
	///<seealso cref="Message"/>
	public class CCU_I20_Message : Message
	{
	    
	     #region Private Vars
		/// <summary>
		/// Repeating sections are held as arrays. Parser assigns every one of them, using an empty
		/// array when no line matched, and MessageToString treats null and empty alike by writing
		/// nothing.
		/// </summary>
		private SFT_Segment[] _softwareSegment;
		/// <summary>
		/// Single segments are left untouched by Parser when absent, so after parsing a null here
		/// means no such line was read at its place.
		/// </summary>
		private UAC_Segment _userAuthenticationCredential;
		private RF1_Segment _referralInformation;
		/// <summary>
		/// Filled from the run of NK1 lines that Parser reads between the patient group and
		/// insurance.
		/// </summary>
		private NK1_Segment[] _nextOfKinAssociatedParties;
		private REL_Segment[] _relationship;
		/// <summary>
		/// Each element is one group of lines cut out by the grouping loop in Parser.
		/// </summary>
		private CCU_I20_PROVIDER_CONTACT_Structure[] _providerContact;
		private CCU_I20_PATIENT_Structure[] _patient;
		private CCU_I20_INSURANCE_Structure[] _insurance;
		private CCU_I20_APPOINTMENT_HISTORY_Structure[] _appointmentHistory;
		private CCU_I20_CLINICAL_HISTORY_Structure[] _clinicalHistory;
		private CCU_I20_PATIENT_VISITS_Structure[] _patientVisits;
		private CCU_I20_MEDICATION_HISTORY_Structure[] _medicationHistory;
		private CCU_I20_PROBLEM_Structure[] _problem;
		private CCU_I20_GOAL_Structure[] _goal;
		private CCU_I20_PATHWAY_Structure[] _pathway;
        #endregion
		
		#region Public Properties
		/// <summary>
		/// SFT
		/// </summary>
		public SFT_Segment[] softwareSegment
		{
			// The getter and setter pass the array reference through without copying, so edits to
			// its elements show up in MessageToString.
			get{ return this._softwareSegment;}
			set{ this._softwareSegment = value;}
		}
		/// <summary>
		/// UAC
		/// </summary>
		public UAC_Segment userAuthenticationCredential
		{
			get{ return this._userAuthenticationCredential;}
			set{ this._userAuthenticationCredential = value;}
		}
		/// <summary>
		/// RF1
		/// </summary>
		public RF1_Segment referralInformation
		{
			get{ return this._referralInformation;}
			set{ this._referralInformation = value;}
		}
		/// <summary>
		/// NK1
		/// </summary>
		public NK1_Segment[] nextOfKinAssociatedParties
		{
			get{ return this._nextOfKinAssociatedParties;}
			set{ this._nextOfKinAssociatedParties = value;}
		}
		/// <summary>
		/// REL
		/// </summary>
		public REL_Segment[] relationship
		{
			get{ return this._relationship;}
			set{ this._relationship = value;}
		}
		/// <summary>
		/// The setter does no checks; a null array is skipped when the message is written.
		/// </summary>
		public CCU_I20_PROVIDER_CONTACT_Structure[] providerContact
		{
			get{ return this._providerContact;}
			set{ this._providerContact = value;}
		}
		public CCU_I20_PATIENT_Structure[] patient
		{
			get{ return this._patient;}
			set{ this._patient = value;}
		}
		public CCU_I20_INSURANCE_Structure[] insurance
		{
			get{ return this._insurance;}
			set{ this._insurance = value;}
		}
		public CCU_I20_APPOINTMENT_HISTORY_Structure[] appointmentHistory
		{
			get{ return this._appointmentHistory;}
			set{ this._appointmentHistory = value;}
		}
		/// <summary>
		/// Parser fills _clinicalHistory through this property, and MessageToString reads it
		/// through the same name.
		/// </summary>
		public CCU_I20_CLINICAL_HISTORY_Structure[] clinicalHistory1
		{
			get{ return this._clinicalHistory;}
			set{ this._clinicalHistory = value;}
		}
		public CCU_I20_PATIENT_VISITS_Structure[] patientVisits
		{
			get{ return this._patientVisits;}
			set{ this._patientVisits = value;}
		}
		/// <summary>
		/// Backs _medicationHistory; Parser and MessageToString both go through this name.
		/// </summary>
		public CCU_I20_MEDICATION_HISTORY_Structure[] medicationHistory11
		{
			get{ return this._medicationHistory;}
			set{ this._medicationHistory = value;}
		}
		/// <summary>
		/// Problem, goal and pathway groups follow the same pattern and are written in that order.
		/// </summary>
		public CCU_I20_PROBLEM_Structure[] problem1
		{
			get{ return this._problem;}
			set{ this._problem = value;}
		}
		public CCU_I20_GOAL_Structure[] goal1
		{
			get{ return this._goal;}
			set{ this._goal = value;}
		}
		public CCU_I20_PATHWAY_Structure[] pathway1
		{
			get{ return this._pathway;}
			set{ this._pathway = value;}
		}
        #endregion

	    #region Constructors
	    /// <summary>
		/// Default Constructor
		/// </summary>
	    public CCU_I20_Message():base(){}

		/// <summary>
		/// Wrapper For Message type: CCU_I20
		/// </summary>
		/// <param name="message">Message string</param>
	    public CCU_I20_Message(string message):this(message.Split(new char[]{'\r','\n'})){}

		/// <summary>
		/// Wrapper For Message type: CCU_I20
		/// </summary>
		/// <param name="message">Message String Array</param>
	    public CCU_I20_Message(string[] message):base()
		{
			// Parsing happens inside the constructor, so an object built from text already holds
			// its sections when the constructor returns.
			MessageParser(message);
		}
		#endregion
		
		#region Methods
	    /// <summary>
        /// Main Parsing Method
        /// </summary>
        /// <param name="segments">Message String Array</param>
        /// <param name="fieldSeperator">Message Seperator</param>
        /// <param name="encodingChars">Message Encoding</param>
	    protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
	    {
	        // Reading starts at the second line; the line at index 0 is not looked at by this
	        // method.
	        int idx = 1 ;
		    // Each test compares only the first three characters of the current line. segmentName
		    // becomes empty once idx passes the end, which matches no section and so ends every
		    // later step.
		    string segmentName = idx < segments.Length ? segments[idx].Substring(0,3) : "";
		    // The lists collect repeats in input order and are turned into the array fields at the
		    // end.
		    List<SFT_Segment> softwareSegmentlist = new List<SFT_Segment>();
		    List<NK1_Segment> nextOfKinAssociatedPartieslist = new List<NK1_Segment>();
		    List<REL_Segment> relationshiplist = new List<REL_Segment>();
		    List<CCU_I20_PROVIDER_CONTACT_Structure> providerContactlist = new List<CCU_I20_PROVIDER_CONTACT_Structure>();
		    List<CCU_I20_PATIENT_Structure> patientlist = new List<CCU_I20_PATIENT_Structure>();
		    List<CCU_I20_INSURANCE_Structure> insurancelist = new List<CCU_I20_INSURANCE_Structure>();
		    List<CCU_I20_APPOINTMENT_HISTORY_Structure> appointmentHistorylist = new List<CCU_I20_APPOINTMENT_HISTORY_Structure>();
		    List<CCU_I20_CLINICAL_HISTORY_Structure> clinicalHistorylist = new List<CCU_I20_CLINICAL_HISTORY_Structure>();
		    List<CCU_I20_PATIENT_VISITS_Structure> patientVisitslist = new List<CCU_I20_PATIENT_VISITS_Structure>();
		    List<CCU_I20_MEDICATION_HISTORY_Structure> medicationHistorylist = new List<CCU_I20_MEDICATION_HISTORY_Structure>();
		    List<CCU_I20_PROBLEM_Structure> problemlist = new List<CCU_I20_PROBLEM_Structure>();
		    List<CCU_I20_GOAL_Structure> goallist = new List<CCU_I20_GOAL_Structure>();
		    List<CCU_I20_PATHWAY_Structure> pathwaylist = new List<CCU_I20_PATHWAY_Structure>();
		    // Takes a run of consecutive SFT lines, each parsed on its own. The run stops at the
		    // first line with another name.
		    while(segmentName == "SFT")
			{
				softwareSegmentlist.Add(new SFT_Segment(segments[idx++], fieldSeperator, encodingChars));
				segmentName = idx<segments.Length ? segments[idx].Substring(0,3) : "";
			}
			// At most one UAC and then one RF1 are read. A repeated UAC or RF1 is not consumed by
			// these steps.
			if(segmentName == "UAC")
			{
				this.userAuthenticationCredential = new UAC_Segment(segments[idx++], fieldSeperator, encodingChars);
				segmentName = idx<segments.Length ? segments[idx].Substring(0,3) : "";
			}
			if(segmentName == "RF1")
			{
				this.referralInformation = new RF1_Segment(segments[idx++], fieldSeperator, encodingChars);
				segmentName = idx<segments.Length ? segments[idx].Substring(0,3) : "";
			}
			// Lines whose names Contains accepts are gathered into segmentList. When a name that
			// StartOfStructure flags arrives and the list already holds lines, the lines so far
			// become one structure and a new list begins. For example, if A and B both pass
			// Contains and only A starts a group, then A B A B gives two structures of two lines
			// each.
			if(CCU_I20_PROVIDER_CONTACT_Structure.Contains(segmentName))
			{
				List<string> segmentList = new List<string>();
				while(CCU_I20_PROVIDER_CONTACT_Structure.Contains(segmentName))
				{
					// Count > 0 stops the first starting line from flushing an empty list into a
					// structure.
					if(CCU_I20_PROVIDER_CONTACT_Structure.StartOfStructure(segmentName) && segmentList.Count > 0)
					{
						providerContactlist.Add(new CCU_I20_PROVIDER_CONTACT_Structure(segmentList.ToArray(), fieldSeperator, encodingChars));
						segmentList = new List<string>();
					}
					// The line is added after any flush, so a starting line opens the new group
					// instead of closing the old one.
					segmentList.Add(segments[idx++]);
					if( idx < segments.Length)
					{
						segmentName = segments[idx].Substring(0,3);
					}
					else
					{
						// At the end of input the loop stops with the last group still in
						// segmentList, and the Add after the loop stores it.
						segmentName = "";
						break;
					}
				}
				// Stores the final group. Because the outer if already passed, the loop ran at
				// least once, so the list holds at least one line here.
				providerContactlist.Add(new CCU_I20_PROVIDER_CONTACT_Structure(segmentList.ToArray(), fieldSeperator, encodingChars));
			}
			// Same grouping as provider contact, applied to patient lines.
			if(CCU_I20_PATIENT_Structure.Contains(segmentName))
			{
				List<string> segmentList = new List<string>();
				while(CCU_I20_PATIENT_Structure.Contains(segmentName))
				{
					if(CCU_I20_PATIENT_Structure.StartOfStructure(segmentName) && segmentList.Count > 0)
					{
						patientlist.Add(new CCU_I20_PATIENT_Structure(segmentList.ToArray(), fieldSeperator, encodingChars));
						segmentList = new List<string>();
					}
					segmentList.Add(segments[idx++]);
					if( idx < segments.Length)
					{
						segmentName = segments[idx].Substring(0,3);
					}
					else
					{
						segmentName = "";
						break;
					}
				}
				patientlist.Add(new CCU_I20_PATIENT_Structure(segmentList.ToArray(), fieldSeperator, encodingChars));
			}
			// NK1 lines are taken only between the patient group and insurance. An NK1 line
			// elsewhere is not read by this step.
			while(segmentName == "NK1")
			{
				nextOfKinAssociatedPartieslist.Add(new NK1_Segment(segments[idx++], fieldSeperator, encodingChars));
				segmentName = idx<segments.Length ? segments[idx].Substring(0,3) : "";
			}
			// Insurance groups use the same flush-on-start rule, with the last group added after
			// the loop.
			if(CCU_I20_INSURANCE_Structure.Contains(segmentName))
			{
				List<string> segmentList = new List<string>();
				while(CCU_I20_INSURANCE_Structure.Contains(segmentName))
				{
					if(CCU_I20_INSURANCE_Structure.StartOfStructure(segmentName) && segmentList.Count > 0)
					{
						insurancelist.Add(new CCU_I20_INSURANCE_Structure(segmentList.ToArray(), fieldSeperator, encodingChars));
						segmentList = new List<string>();
					}
					segmentList.Add(segments[idx++]);
					if( idx < segments.Length)
					{
						segmentName = segments[idx].Substring(0,3);
					}
					else
					{
						segmentName = "";
						break;
					}
				}
				insurancelist.Add(new CCU_I20_INSURANCE_Structure(segmentList.ToArray(), fieldSeperator, encodingChars));
			}
			// Each section is tried only once, in this order. If its lines show up again after a
			// later section has started, parsing has already moved past it and those lines stay
			// unread.
			if(CCU_I20_APPOINTMENT_HISTORY_Structure.Contains(segmentName))
			{
				List<string> segmentList = new List<string>();
				while(CCU_I20_APPOINTMENT_HISTORY_Structure.Contains(segmentName))
				{
					if(CCU_I20_APPOINTMENT_HISTORY_Structure.StartOfStructure(segmentName) && segmentList.Count > 0)
					{
						appointmentHistorylist.Add(new CCU_I20_APPOINTMENT_HISTORY_Structure(segmentList.ToArray(), fieldSeperator, encodingChars));
						segmentList = new List<string>();
					}
					segmentList.Add(segments[idx++]);
					if( idx < segments.Length)
					{
						segmentName = segments[idx].Substring(0,3);
					}
					else
					{
						segmentName = "";
						break;
					}
				}
				appointmentHistorylist.Add(new CCU_I20_APPOINTMENT_HISTORY_Structure(segmentList.ToArray(), fieldSeperator, encodingChars));
			}
			// Clinical history is read only after appointment history, so any of its lines placed
			// earlier end the parse at that point.
			if(CCU_I20_CLINICAL_HISTORY_Structure.Contains(segmentName))
			{
				List<string> segmentList = new List<string>();
				while(CCU_I20_CLINICAL_HISTORY_Structure.Contains(segmentName))
				{
					if(CCU_I20_CLINICAL_HISTORY_Structure.StartOfStructure(segmentName) && segmentList.Count > 0)
					{
						clinicalHistorylist.Add(new CCU_I20_CLINICAL_HISTORY_Structure(segmentList.ToArray(), fieldSeperator, encodingChars));
						segmentList = new List<string>();
					}
					segmentList.Add(segments[idx++]);
					if( idx < segments.Length)
					{
						segmentName = segments[idx].Substring(0,3);
					}
					else
					{
						segmentName = "";
						break;
					}
				}
				clinicalHistorylist.Add(new CCU_I20_CLINICAL_HISTORY_Structure(segmentList.ToArray(), fieldSeperator, encodingChars));
			}
			// Patient visit groups are cut the same way.
			if(CCU_I20_PATIENT_VISITS_Structure.Contains(segmentName))
			{
				List<string> segmentList = new List<string>();
				while(CCU_I20_PATIENT_VISITS_Structure.Contains(segmentName))
				{
					if(CCU_I20_PATIENT_VISITS_Structure.StartOfStructure(segmentName) && segmentList.Count > 0)
					{
						patientVisitslist.Add(new CCU_I20_PATIENT_VISITS_Structure(segmentList.ToArray(), fieldSeperator, encodingChars));
						segmentList = new List<string>();
					}
					segmentList.Add(segments[idx++]);
					if( idx < segments.Length)
					{
						segmentName = segments[idx].Substring(0,3);
					}
					else
					{
						segmentName = "";
						break;
					}
				}
				patientVisitslist.Add(new CCU_I20_PATIENT_VISITS_Structure(segmentList.ToArray(), fieldSeperator, encodingChars));
			}
			// Medication history groups are cut the same way and stored through
			// medicationHistory11.
			if(CCU_I20_MEDICATION_HISTORY_Structure.Contains(segmentName))
			{
				List<string> segmentList = new List<string>();
				while(CCU_I20_MEDICATION_HISTORY_Structure.Contains(segmentName))
				{
					if(CCU_I20_MEDICATION_HISTORY_Structure.StartOfStructure(segmentName) && segmentList.Count > 0)
					{
						medicationHistorylist.Add(new CCU_I20_MEDICATION_HISTORY_Structure(segmentList.ToArray(), fieldSeperator, encodingChars));
						segmentList = new List<string>();
					}
					segmentList.Add(segments[idx++]);
					if( idx < segments.Length)
					{
						segmentName = segments[idx].Substring(0,3);
					}
					else
					{
						segmentName = "";
						break;
					}
				}
				medicationHistorylist.Add(new CCU_I20_MEDICATION_HISTORY_Structure(segmentList.ToArray(), fieldSeperator, encodingChars));
			}
			// Problem, goal and pathway follow, each grouped as above.
			if(CCU_I20_PROBLEM_Structure.Contains(segmentName))
			{
				List<string> segmentList = new List<string>();
				while(CCU_I20_PROBLEM_Structure.Contains(segmentName))
				{
					if(CCU_I20_PROBLEM_Structure.StartOfStructure(segmentName) && segmentList.Count > 0)
					{
						problemlist.Add(new CCU_I20_PROBLEM_Structure(segmentList.ToArray(), fieldSeperator, encodingChars));
						segmentList = new List<string>();
					}
					segmentList.Add(segments[idx++]);
					if( idx < segments.Length)
					{
						segmentName = segments[idx].Substring(0,3);
					}
					else
					{
						segmentName = "";
						break;
					}
				}
				problemlist.Add(new CCU_I20_PROBLEM_Structure(segmentList.ToArray(), fieldSeperator, encodingChars));
			}
			if(CCU_I20_GOAL_Structure.Contains(segmentName))
			{
				List<string> segmentList = new List<string>();
				while(CCU_I20_GOAL_Structure.Contains(segmentName))
				{
					if(CCU_I20_GOAL_Structure.StartOfStructure(segmentName) && segmentList.Count > 0)
					{
						goallist.Add(new CCU_I20_GOAL_Structure(segmentList.ToArray(), fieldSeperator, encodingChars));
						segmentList = new List<string>();
					}
					segmentList.Add(segments[idx++]);
					if( idx < segments.Length)
					{
						segmentName = segments[idx].Substring(0,3);
					}
					else
					{
						segmentName = "";
						break;
					}
				}
				goallist.Add(new CCU_I20_GOAL_Structure(segmentList.ToArray(), fieldSeperator, encodingChars));
			}
			// Pathway is the last grouped section before the trailing REL run.
			if(CCU_I20_PATHWAY_Structure.Contains(segmentName))
			{
				List<string> segmentList = new List<string>();
				while(CCU_I20_PATHWAY_Structure.Contains(segmentName))
				{
					if(CCU_I20_PATHWAY_Structure.StartOfStructure(segmentName) && segmentList.Count > 0)
					{
						pathwaylist.Add(new CCU_I20_PATHWAY_Structure(segmentList.ToArray(), fieldSeperator, encodingChars));
						segmentList = new List<string>();
					}
					segmentList.Add(segments[idx++]);
					if( idx < segments.Length)
					{
						segmentName = segments[idx].Substring(0,3);
					}
					else
					{
						segmentName = "";
						break;
					}
				}
				pathwaylist.Add(new CCU_I20_PATHWAY_Structure(segmentList.ToArray(), fieldSeperator, encodingChars));
			}
			// REL lines are read last. Any line left after them, or any line out of place earlier,
			// is not assigned to a field.
			while(segmentName == "REL")
			{
				relationshiplist.Add(new REL_Segment(segments[idx++], fieldSeperator, encodingChars));
				segmentName = idx<segments.Length ? segments[idx].Substring(0,3) : "";
			}
			// Every list becomes an array even when empty, replacing whatever was set before. UAC
			// and RF1 keep their earlier values when absent from the input.
			this.softwareSegment = softwareSegmentlist.ToArray();
			this.nextOfKinAssociatedParties = nextOfKinAssociatedPartieslist.ToArray();
			this.relationship = relationshiplist.ToArray();
			this.providerContact = providerContactlist.ToArray();
			this.patient = patientlist.ToArray();
			this.insurance = insurancelist.ToArray();
			this.appointmentHistory = appointmentHistorylist.ToArray();
			this.clinicalHistory1 = clinicalHistorylist.ToArray();
			this.patientVisits = patientVisitslist.ToArray();
			this.medicationHistory11 = medicationHistorylist.ToArray();
			this.problem1 = problemlist.ToArray();
			this.goal1 = goallist.ToArray();
			this.pathway1 = pathwaylist.ToArray();
		}
	    
	    /// <summary>
        /// Main Constructor Method
        /// </summary>
        /// <param name="fieldSeperator">Message Seperator</param>
        /// <param name="encodingChars">Message Encoding</param>
		/// <returns>Message String</returns>
	    protected override string MessageToString(char fieldSeperator, char[] encodingChars)
	    {
			// messageData builds the whole output. segmentData gathers one section, is appended,
			// and is then replaced for the next section.
			StringBuilder messageData = new StringBuilder();
		    StringBuilder segmentData = new StringBuilder();
		    // Each plain segment gets a leading carriage return, so the returned text begins with
		    // '\r' before the first segment written here.
		    char lineEnd = '\r';
		    // Count() is the LINQ count over the array. A null or empty section writes nothing.
		    if (softwareSegment != null && softwareSegment.Count() != 0)
		    {
		        foreach(SFT_Segment seg in softwareSegment)
				{
					segmentData.Append(lineEnd);
					segmentData.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				messageData.Append(segmentData);
				segmentData = new StringBuilder();
		    }
		    if (userAuthenticationCredential != null)
		    {
		        // The char line end and the segment text are joined by string concatenation before
		        // being appended.
		        messageData.Append(lineEnd + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
		    }
		    if (referralInformation != null)
		    {
		        messageData.Append(lineEnd + referralInformation.ToString(fieldSeperator, encodingChars));
		    }
		    if (providerContact != null && providerContact.Count() != 0)
		    {
		        // Structures are appended exactly as their ToString returns them; no carriage
		        // return is added here for them.
		        foreach(CCU_I20_PROVIDER_CONTACT_Structure seg in providerContact)
				{
					segmentData.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				messageData.Append(segmentData);
				segmentData = new StringBuilder();
		    }
		    if (patient != null && patient.Count() != 0)
		    {
		        foreach(CCU_I20_PATIENT_Structure seg in patient)
				{
					segmentData.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				messageData.Append(segmentData);
				segmentData = new StringBuilder();
		    }
		    // NK1 is written after patient and before insurance, matching the order Parser reads
		    // them in.
		    if (nextOfKinAssociatedParties != null && nextOfKinAssociatedParties.Count() != 0)
		    {
		        foreach(NK1_Segment seg in nextOfKinAssociatedParties)
				{
					segmentData.Append(lineEnd);
					segmentData.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				messageData.Append(segmentData);
				segmentData = new StringBuilder();
		    }
		    // The remaining grouped sections follow in parse order: insurance, appointment
		    // history, clinical history, patient visits, medication history, problem, goal,
		    // pathway.
		    if (insurance != null && insurance.Count() != 0)
		    {
		        foreach(CCU_I20_INSURANCE_Structure seg in insurance)
				{
					segmentData.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				messageData.Append(segmentData);
				segmentData = new StringBuilder();
		    }
		    if (appointmentHistory != null && appointmentHistory.Count() != 0)
		    {
		        foreach(CCU_I20_APPOINTMENT_HISTORY_Structure seg in appointmentHistory)
				{
					segmentData.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				messageData.Append(segmentData);
				segmentData = new StringBuilder();
		    }
		    if (clinicalHistory1 != null && clinicalHistory1.Count() != 0)
		    {
		        foreach(CCU_I20_CLINICAL_HISTORY_Structure seg in clinicalHistory1)
				{
					segmentData.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				messageData.Append(segmentData);
				segmentData = new StringBuilder();
		    }
		    if (patientVisits != null && patientVisits.Count() != 0)
		    {
		        foreach(CCU_I20_PATIENT_VISITS_Structure seg in patientVisits)
				{
					segmentData.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				messageData.Append(segmentData);
				segmentData = new StringBuilder();
		    }
		    if (medicationHistory11 != null && medicationHistory11.Count() != 0)
		    {
		        foreach(CCU_I20_MEDICATION_HISTORY_Structure seg in medicationHistory11)
				{
					segmentData.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				messageData.Append(segmentData);
				segmentData = new StringBuilder();
		    }
		    if (problem1 != null && problem1.Count() != 0)
		    {
		        foreach(CCU_I20_PROBLEM_Structure seg in problem1)
				{
					segmentData.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				messageData.Append(segmentData);
				segmentData = new StringBuilder();
		    }
		    if (goal1 != null && goal1.Count() != 0)
		    {
		        foreach(CCU_I20_GOAL_Structure seg in goal1)
				{
					segmentData.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				messageData.Append(segmentData);
				segmentData = new StringBuilder();
		    }
		    if (pathway1 != null && pathway1.Count() != 0)
		    {
		        foreach(CCU_I20_PATHWAY_Structure seg in pathway1)
				{
					segmentData.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				messageData.Append(segmentData);
				segmentData = new StringBuilder();
		    }
		    // REL comes last, each segment again led by a carriage return.
		    if (relationship != null && relationship.Count() != 0)
		    {
		        foreach(REL_Segment seg in relationship)
				{
					segmentData.Append(lineEnd);
					segmentData.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				messageData.Append(segmentData);
				segmentData = new StringBuilder();
		    }
			// If every field is null or empty, this returns an empty string.
			return messageData.ToString();
	    }
	    
	    /// <summary>
		/// Method to build ACK
		/// </summary>
	    protected override ACK_Message BuildACK()
	    {
			// The reply is an ACK_Message with only a header and an acknowledgment segment set.
			ACK_Message ack = new ACK_Message();
			// The incoming header is rebuilt from its original text, so the reply copies the
			// values as they were received.
			MSH_Segment incomingMSH = new MSH_Segment(this.messageHeader.originalSegmentText);
			MSH_Segment msh = new MSH_Segment();
		    MSA_Segment msa = new MSA_Segment();

		    // The separator and encoding characters are copied from the incoming header, so the
		    // reply uses the same delimiters.
		    msh.fieldSeparator = incomingMSH.fieldSeparator;
	msh.encodingCharacters = incomingMSH.encodingCharacters;
	// Sending and receiving application and facility are swapped, addressing the reply back to the
	// sender.
	msh.sendingApplication = incomingMSH.receivingApplication;
	msh.receivingApplication = incomingMSH.sendingApplication;
	msh.sendingFacility = incomingMSH.receivingFacility;
	msh.receivingFacility = incomingMSH.sendingFacility;
	// Uses local time in the 14-digit yyyyMMddHHmmss form, down to seconds.
	msh.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
	// The message type comes from the incoming header; its code and structure are then set to ACK
	// and its original text is cleared.
	msh.messageType = incomingMSH.messageType;
	msh.messageType.messageCode = new ID_DataType("ACK", false);
	msh.messageType.messageStructure = new ID_DataType("ACK", false);
	msh.messageType.originalDataTypeText = "";
	// The incoming control id is echoed in both MSH and MSA, tying the ACK to the message it
	// answers.
	msh.messageControlId = incomingMSH.messageControlId;
	msh.processingId = incomingMSH.processingId;
	// The version is fixed rather than copied from the incoming header.
	msh.versionId = new VID_DataType("2.7", false);

	// AA is the HL7 application-accept code, and this method sets no other code.
	msa.acknowledgmentCode = new ID_DataType("AA", false);
	msa.messageControlId = incomingMSH.messageControlId;

	// Only the header and acknowledgment are filled; no other part of the ACK is set here.
	ack.messageHeader = msh;
	ack.messageAcknowledgment = msa;

		    return ack;
	    }
	    #endregion
	}
}
