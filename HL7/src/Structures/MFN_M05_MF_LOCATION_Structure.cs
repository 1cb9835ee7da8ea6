/*
 * Models a master-file location entry: an optional MFE, an optional LOC, repeated LCH and LRL
 * segments, and a list of nested MF_LOC_DEPT groups. Parser walks the segment array once with a
 * single index, and each step checks only the current id, so segments are read only in that order.
 * Runs of segments that MFN_M05_MF_LOCATION_MF_LOC_DEPT_Structure claims are cut into one nested
 * instance per group using that class's Contains and StartOfStructure. StructureToString writes
 * the parts back in the same order they are parsed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Interfaces;
using HL7.Segments;

namespace HL7.Structures
{
	public class MFN_M05_MF_LOCATION_Structure : Structure
    {

		#region Properties
		private MFE_Segment _masterFileEntry;
        /// <summary>
        /// MasterFileEntry
        /// </summary>
        public MFE_Segment masterFileEntry
		{
			get { return _masterFileEntry; }
			set { _masterFileEntry = value; }
		}

        private LOC_Segment _patientLocationMaster;
        /// <summary>
        /// PatientLocationMaster
        /// </summary>
        public LOC_Segment patientLocationMaster
		{
			get { return _patientLocationMaster; }
			set { _patientLocationMaster = value; }
		}

        /// <summary>
        /// Both segment arrays and mfLocDept are empty rather than null after parsing when nothing
        /// matched.
        /// </summary>
        private LCH_Segment[] _locationCharacteristic;
        /// <summary>
        /// LocationCharacteristic
        /// </summary>
        public LCH_Segment[] locationCharacteristic
		{
			get { return _locationCharacteristic; }
			set { _locationCharacteristic = value; }
		}

        private LRL_Segment[] _locationRelationship;
        /// <summary>
        /// LocationRelationship
        /// </summary>
        public LRL_Segment[] locationRelationship
		{
			get { return _locationRelationship; }
			set { _locationRelationship = value; }
		}

        private MFN_M05_MF_LOCATION_MF_LOC_DEPT_Structure[] _mfLocDept;
        /// <summary>
        /// MF_LOC_DEPT
        /// </summary>
        public MFN_M05_MF_LOCATION_MF_LOC_DEPT_Structure[] mfLocDept
		{
			get { return _mfLocDept; }
			set { _mfLocDept = value; }
		}

		#endregion

		#region Constructors

		public MFN_M05_MF_LOCATION_Structure() { }

        public MFN_M05_MF_LOCATION_Structure(string[] segments) : this(segments, '|', new char[] { '^', '~', '\\', '&' }) { }

        public MFN_M05_MF_LOCATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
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
            // Throws on an empty array or a first string shorter than three characters, because
            // the id is taken with Substring(0, 3).
            string segumentId = segments[segmentsCount].Substring(0, 3);
            List<LCH_Segment> _locationCharacteristicList = new List<LCH_Segment>();
            List<LRL_Segment> _locationRelationshipList = new List<LRL_Segment>();
            List<MFN_M05_MF_LOCATION_MF_LOC_DEPT_Structure> _mfLocDeptList = new List<MFN_M05_MF_LOCATION_MF_LOC_DEPT_Structure>();

            // MFE
            if (segumentId == "MFE")
            {
                this.masterFileEntry = new MFE_Segment(segments[segmentsCount++], fieldSeperator, encodingChars);
                // The empty string marks the end of input; no test below matches it.
                segumentId = segmentsCount < segments.Length ? segments[segmentsCount].Substring(0, 3) : "";
            }

            // LOC
            if (segumentId == "LOC")
            {
                // A segment out of the expected order ends parsing: for MFE, LCH, LOC the LOC test
                // fails on LCH, the LCH loop reads it, and the final LOC is left unread.
                this.patientLocationMaster = new LOC_Segment(segments[segmentsCount++], fieldSeperator, encodingChars);
                segumentId = segmentsCount < segments.Length ? segments[segmentsCount].Substring(0, 3) : "";
            }

            // LCH
            while (segumentId == "LCH")
            {
                _locationCharacteristicList.Add(new LCH_Segment(segments[segmentsCount++], fieldSeperator, encodingChars));
                segumentId = segmentsCount < segments.Length ? segments[segmentsCount].Substring(0, 3) : "";
            }

            // LRL
            while (segumentId == "LRL")
            {
                _locationRelationshipList.Add(new LRL_Segment(segments[segmentsCount++], fieldSeperator, encodingChars));
                segumentId = segmentsCount < segments.Length ? segments[segmentsCount].Substring(0, 3) : "";
            }

            // MF_LOC_DEPT
            if (MFN_M05_MF_LOCATION_MF_LOC_DEPT_Structure.Contains(segumentId))
            {
                List<string> tempList = new List<string>();

                while (MFN_M05_MF_LOCATION_MF_LOC_DEPT_Structure.Contains(segumentId))
                {
                    // The Count check keeps a start segment at the very beginning from flushing an
                    // empty group; a run that opens with a non-start segment still goes into the
                    // first group.
                    if (MFN_M05_MF_LOCATION_MF_LOC_DEPT_Structure.StartOfStructure(segumentId) && tempList.Count > 0)
                    {
                        _mfLocDeptList.Add(new MFN_M05_MF_LOCATION_MF_LOC_DEPT_Structure(tempList.ToArray(), fieldSeperator, encodingChars));
                        tempList = new List<string>();
                    }

                    tempList.Add(segments[segmentsCount++]);
                    if (segmentsCount < segments.Length)
                        segumentId = segments[segmentsCount].Substring(0, 3);
                    else
                    {
                        // Reaching the end leaves the loop with the current group still in
                        // tempList, which the line after the loop adds.
                        segumentId = "";
                        break;
                    }
                }

                // tempList holds at least one segment here, since the loop body ran at least once
                // after the Contains test above.
                _mfLocDeptList.Add(new MFN_M05_MF_LOCATION_MF_LOC_DEPT_Structure(tempList.ToArray(), fieldSeperator, encodingChars));
            }

            this.locationCharacteristic = _locationCharacteristicList.ToArray();
            this.locationRelationship = _locationRelationshipList.ToArray();
            this.mfLocDept = _mfLocDeptList.ToArray();

        }


		/// <summary>
		/// Check to see if the structures HL7 string startes with indicated string
		/// </summary>
		public static bool Contains(string str)
		{
			// Also answers true for any id the nested group accepts, so an enclosing parser keeps
			// the whole location block, nested groups included, in one run.
			if (str == "MFE")
				return true;
			else if (str == "LOC")
				return true;
			else if (str == "LCH")
				return true;
			else if (str == "LRL")
				return true;
			else if (MFN_M05_MF_LOCATION_MF_LOC_DEPT_Structure.Contains(str))
				return true;
			else
				return false;
		}

		/// <summary>
		/// Check to see if the structure recognizes the sent segment id as the segment that starts the structure
		/// </summary>
		public static bool StartOfStructure(string str)
		{
			// Only MFE opens a new location block; every other accepted id continues the current
			// one.
			if (str == "MFE")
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
			char segmentSeperator = '\r';

			// MFE
			if (this.masterFileEntry != null)
				encodedMessage.Append(segmentSeperator + this.masterFileEntry.ToString(fieldSeperator, encodingChars));

			// LOC
			if (this.patientLocationMaster != null)
				encodedMessage.Append(segmentSeperator + this.patientLocationMaster.ToString(fieldSeperator, encodingChars));

			// LCH
			if (this.locationCharacteristic != null && this.locationCharacteristic.Count() != 0)
			{
				foreach (LCH_Segment seg in this.locationCharacteristic)
				{
					structEncodedMessage.Append(segmentSeperator);
					structEncodedMessage.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				encodedMessage.Append(structEncodedMessage);
				structEncodedMessage = new StringBuilder();
			}

			// LRL
			if (this.locationRelationship != null && this.locationRelationship.Count() != 0)
			{
				foreach (LRL_Segment seg in this.locationRelationship)
				{
					structEncodedMessage.Append(segmentSeperator);
					structEncodedMessage.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				encodedMessage.Append(structEncodedMessage);
				structEncodedMessage = new StringBuilder();
			}

			// MF_LOC_DEPT
			if (this.mfLocDept != null && this.mfLocDept.Count() != 0)
			{
				foreach (MFN_M05_MF_LOCATION_MF_LOC_DEPT_Structure seg in this.mfLocDept)
				{
					// Nested groups are appended without a carriage return from this method,
					// unlike the segments above.
					structEncodedMessage.Append(seg.ToString(fieldSeperator, encodingChars));
				}
				encodedMessage.Append(structEncodedMessage);
				structEncodedMessage = new StringBuilder();
			}

			return encodedMessage.ToString();
		}
    }

}
