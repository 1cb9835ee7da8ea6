/*
 * Models the patient block of an order message: PID, additional demographics, NTE notes, a patient
 * visit, repeated insurance groups, GT1 and repeated AL1. Parser advances one index through the
 * segment array in that fixed order, building single nested structures for demographics and visit
 * and cutting insurance runs into one instance per group. Contains accepts the ids of all three
 * nested structures as well as the segments here, so an enclosing parser can hand over the whole
 * block at once. StructureToString writes the parts back in the same order Parser reads them, so
 * parsing and writing keep segment order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Interfaces;
using HL7.Segments;

namespace HL7.Structures
{
	public class OMP_O09_PATIENT_Structure : Structure
    {

		#region Properties
		private PID_Segment _patientIdentification;
        /// <summary>
        /// PatientIdentification
        /// </summary>
        public PID_Segment patientIdentification
		{
			get { return _patientIdentification; }
			set { _patientIdentification = value; }
		}

        /// <summary>
        /// Empty rather than null after parsing when no NTE is present.
        /// </summary>
        private NTE_Segment[] _notesAndCommentsForPatientId;
        /// <summary>
        /// NotesAndCommentsForPatientId
        /// </summary>
        public NTE_Segment[] notesAndCommentsForPatientId
		{
			get { return _notesAndCommentsForPatientId; }
			set { _notesAndCommentsForPatientId = value; }
		}

        private GT1_Segment _guarantor;
        /// <summary>
        /// Guarantor
        /// </summary>
        public GT1_Segment guarantor
		{
			get { return _guarantor; }
			set { _guarantor = value; }
		}

        /// <summary>
        /// Empty after parsing when no AL1 follows; AL1 segments are read only after insurance and
        /// GT1.
        /// </summary>
        private AL1_Segment[] _allergyInformation;
        /// <summary>
        /// AllergyInformation
        /// </summary>
        public AL1_Segment[] allergyInformation
		{
			get { return _allergyInformation; }
			set { _allergyInformation = value; }
		}

        /// <summary>
        /// At most one instance; every consecutive segment the demographics structure claims goes
        /// into it.
        /// </summary>
        private OMP_O09_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure _additionalDemographics;
        /// <summary>
        /// ADDITIONAL_DEMOGRAPHICS
        /// </summary>
        public OMP_O09_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure additionalDemographics
		{
			get { return _additionalDemographics; }
			set { _additionalDemographics = value; }
		}

        private OMP_O09_PATIENT_PATIENT_VISIT_Structure _patientVisit;
        /// <summary>
        /// PATIENT_VISIT
        /// </summary>
        public OMP_O09_PATIENT_PATIENT_VISIT_Structure patientVisit
		{
			get { return _patientVisit; }
			set { _patientVisit = value; }
		}

        /// <summary>
        /// One entry per insurance group, split where the insurance structure's StartOfStructure
        /// returns true.
        /// </summary>
        private OMP_O09_PATIENT_INSURANCE_Structure[] _insurance;
        /// <summary>
        /// INSURANCE
        /// </summary>
        public OMP_O09_PATIENT_INSURANCE_Structure[] insurance
		{
			get { return _insurance; }
			set { _insurance = value; }
		}

		#endregion

		#region Constructors

		public OMP_O09_PATIENT_Structure() { }

        public OMP_O09_PATIENT_Structure(string[] segments) : this(segments, '|', new char[] { '^', '~', '\\', '&' }) { }

        public OMP_O09_PATIENT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            StructureParser(segments, fieldSeperator, encodingChars);
		}

		#endregion


		/// <summary>
		/// Parser for the HL7 string to return the objects
		/// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int segmentsCount = 0;
            // An empty array or a first string shorter than three characters throws on Substring.
            string segumentId = segments[segmentsCount].Substring(0, 3);
            List<NTE_Segment> _notesAndCommentsForPatientIdList = new List<NTE_Segment>();
            List<AL1_Segment> _allergyInformationList = new List<AL1_Segment>();
            List<OMP_O09_PATIENT_INSURANCE_Structure> _insuranceList = new List<OMP_O09_PATIENT_INSURANCE_Structure>();

            // PID
            if (segumentId == "PID")
            {
                this.patientIdentification = new PID_Segment(segments[segmentsCount++], fieldSeperator, encodingChars);
                segumentId = segmentsCount < segments.Length ? segments[segmentsCount].Substring(0, 3) : "";
            }

            // ADDITIONAL_DEMOGRAPHICS
            if (OMP_O09_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure.Contains(segumentId))
            {
                List<string> tempList = new List<string>();

                while (OMP_O09_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure.Contains(segumentId))
                {
                    // Unlike the insurance loop there is no split on a start segment, so every
                    // segment claimed in a row goes into one demographics structure.
                    tempList.Add(segments[segmentsCount++]);
                    if (segmentsCount < segments.Length)
                        segumentId = segments[segmentsCount].Substring(0, 3);
                    else
                    {
                        // At the end of input the id becomes the empty string, which no later test
                        // matches, so the remaining fields keep their defaults.
                        segumentId = "";
                        break;
                    }
                }

                this.additionalDemographics = new OMP_O09_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure(
                    tempList.ToArray(), fieldSeperator, encodingChars);
            }

            // NTE
            while (segumentId == "NTE")
            {
                // NTE segments are read only at this point; an NTE that turns up after the visit
                // or insurance segments is not read here and ends parsing.
                _notesAndCommentsForPatientIdList.Add(new NTE_Segment(segments[segmentsCount++], fieldSeperator, encodingChars));
                segumentId = segmentsCount < segments.Length ? segments[segmentsCount].Substring(0, 3) : "";
            }

            // PATIENT_VISIT
            if (OMP_O09_PATIENT_PATIENT_VISIT_Structure.Contains(segumentId))
            {
                // Like the demographics step, a single visit structure takes every consecutive
                // segment its Contains accepts.
                List<string> tempList = new List<string>();

                while (OMP_O09_PATIENT_PATIENT_VISIT_Structure.Contains(segumentId))
                {
                    tempList.Add(segments[segmentsCount++]);
                    if (segmentsCount < segments.Length)
                        segumentId = segments[segmentsCount].Substring(0, 3);
                    else
                    {
                        segumentId = "";
                        break;
                    }
                }

                this.patientVisit = new OMP_O09_PATIENT_PATIENT_VISIT_Structure(
                    tempList.ToArray(), fieldSeperator, encodingChars);
            }

            // INSURANCE
            if (OMP_O09_PATIENT_INSURANCE_Structure.Contains(segumentId))
            {
                List<string> tempList = new List<string>();

                while (OMP_O09_PATIENT_INSURANCE_Structure.Contains(segumentId))
                {
                    // Starts a new insurance group at each start segment once the current group
                    // has content; for ids S, A, S, where only S starts a group, the second S
                    // flushes [S, A] and [S] is added after the loop.
                    if (OMP_O09_PATIENT_INSURANCE_Structure.StartOfStructure(segumentId) && tempList.Count > 0)
                    {
                        _insuranceList.Add(new OMP_O09_PATIENT_INSURANCE_Structure(tempList.ToArray(), fieldSeperator, encodingChars));
                        tempList = new List<string>();
                    }

                    tempList.Add(segments[segmentsCount++]);
                    if (segmentsCount < segments.Length)
                        segumentId = segments[segmentsCount].Substring(0, 3);
                    else
                    {
                        segumentId = "";
                        break;
                    }
                }

                // tempList holds at least the segment that passed the Contains test, so each
                // insurance run adds at least one instance.
                _insuranceList.Add(new OMP_O09_PATIENT_INSURANCE_Structure(tempList.ToArray(), fieldSeperator, encodingChars));
            }

            // GT1
            if (segumentId == "GT1")
            {
                // GT1 is read only after the nested groups; a GT1 placed before them ends parsing
                // there.
                this.guarantor = new GT1_Segment(segments[segmentsCount++], fieldSeperator, encodingChars);
                segumentId = segmentsCount < segments.Length ? segments[segmentsCount].Substring(0, 3) : "";
            }

            // AL1
            while (segumentId == "AL1")
            {
                _allergyInformationList.Add(new AL1_Segment(segments[segmentsCount++], fieldSeperator, encodingChars));
                segumentId = segmentsCount < segments.Length ? segments[segmentsCount].Substring(0, 3) : "";
            }

            this.notesAndCommentsForPatientId = _notesAndCommentsForPatientIdList.ToArray();
            this.allergyInformation = _allergyInformationList.ToArray();
            this.insurance = _insuranceList.ToArray();

        }


		/// <summary>
		/// Check to see if the structures HL7 string startes with indicated string
		/// </summary>
		public static bool Contains(string str)
		{
			// Also answers true for ids of the three nested structures, so an enclosing parser
			// keeps feeding segments that belong to them.
			if (str == "PID")
				return true;
			else if (str == "NTE")
				return true;
			else if (str == "GT1")
				return true;
			else if (str == "AL1")
				return true;
			else if (OMP_O09_PATIENT_ADDITIONAL_DEMOGRAPHICS_Structure.Contains(str))
				return true;
			else if (OMP_O09_PATIENT_PATIENT_VISIT_Structure.Contains(str))
				return true;
			else if (OMP_O09_PATIENT_INSURANCE_Structure.Contains(str))
				return true;
			else
				return false;
		}

		/// <summary>
		/// Check to see if the structure recognizes the sent segment id as the segment that starts the structure
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			// Only PID opens a new patient block; every other accepted id continues the current
			// one.
			if (str == "PID")
				return true;
			else
			    return false;
		}

		/// <summary>
		/// Convert the structure sent to an HL7 string
		/// </summary>
		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder encodedMessage = new StringBuilder();
			StringBuilder structEncodedMessage = new StringBuilder();
			// Segments are written with this carriage return in front, while nested structures are
			// appended without one from this method.
			char segmentSeperator = '\r';

			// PID
			if (this.patientIdentification != null)
				encodedMessage.Append(segmentSeperator + this.patientIdentification.ToString(fieldSeperator, encodingChars));

			// ADDITIONAL_DEMOGRAPHICS
			if (this.additionalDemographics != null)
				encodedMessage.Append(this.additionalDemographics.ToString(fieldSeperator, encodingChars));

			// NTE
			if (this.notesAndCommentsForPatientId != null && this.notesAndCommentsForPatientId.Count() != 0)
			{
				foreach (NTE_Segment seg in this.notesAndCommentsForPatientId)
				{
					structEncodedMessage.Append(segmentSeperator);
					structEncodedMessage.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				encodedMessage.Append(structEncodedMessage);
				structEncodedMessage = new StringBuilder();
			}

			// PATIENT_VISIT
			if (this.patientVisit != null)
				encodedMessage.Append(this.patientVisit.ToString(fieldSeperator, encodingChars));

			// INSURANCE
			if (this.insurance != null && this.insurance.Count() != 0)
			{
				// Insurance groups are written in parse order, one after another, with no
				// separator added here.
				foreach (OMP_O09_PATIENT_INSURANCE_Structure seg in this.insurance)
				{
					structEncodedMessage.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				encodedMessage.Append(structEncodedMessage);
				structEncodedMessage = new StringBuilder();
			}

			// GT1
			if (this.guarantor != null)
				encodedMessage.Append(segmentSeperator + this.guarantor.ToString(fieldSeperator, encodingChars));

			// AL1
			if (this.allergyInformation != null && this.allergyInformation.Count() != 0)
			{
				foreach (AL1_Segment seg in this.allergyInformation)
				{
					structEncodedMessage.Append(segmentSeperator);
					structEncodedMessage.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				encodedMessage.Append(structEncodedMessage);
				structEncodedMessage = new StringBuilder();
			}

			return encodedMessage.ToString();
		}
    }

}
