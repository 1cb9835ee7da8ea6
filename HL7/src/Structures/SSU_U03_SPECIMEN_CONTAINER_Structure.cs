/*
 * Reads one specimen-container group of an SSU U03 message from a run of segment strings and
 * writes it back as text. Parser takes an optional SAC segment, then any OBX segments, then cuts
 * the segments that follow into specimen sub-groups. A new sub-group starts wherever the specimen
 * structure's StartOfStructure says one begins. The static Contains and StartOfStructure give the
 * same kind of answers for this group: which segment names belong to it and which one opens it.
 * StructureToString writes the parts in the order Parser reads them.
 */
using HL7.DataTypes;
using HL7.Segments;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Structures
{
    public class SSU_U03_SPECIMEN_CONTAINER_Structure : Structure
    {
        private SAC_Segment specimenContainerDetailField;
        private OBX_Segment[] additionalSpecimenCharacteristicsField;
        private SSU_U03_SPECIMEN_CONTAINER_SPECIMEN_Structure[] specimenField;
        public SAC_Segment specimenContainerDetail
        {
            get
            {
                return this.specimenContainerDetailField;
            }
            set
            {
                this.specimenContainerDetailField = value;
            }
        }
        public OBX_Segment[] additionalSpecimenCharacteristics
        {
            get
            {
                return this.additionalSpecimenCharacteristicsField;
            }
            set
            {
                this.additionalSpecimenCharacteristicsField = value;
            }
        }
        public SSU_U03_SPECIMEN_CONTAINER_SPECIMEN_Structure[] specimen
        {
            get
            {
                return this.specimenField;
            }
            set
            {
                this.specimenField = value;
            }
        }
        public SSU_U03_SPECIMEN_CONTAINER_Structure() : base()
        {
        }
        public SSU_U03_SPECIMEN_CONTAINER_Structure(string[] segments) : base()
        {
            // Uses the '|' field separator and the HL7 default encoding characters.
            this.StructureParser(segments, '|', new char[] {'^', '~', '\\', '&'});
        }
        public SSU_U03_SPECIMEN_CONTAINER_Structure(string[] segments, char fieldSeperator, char[] encodingChars) : base()
        {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            int index = 0;
            // A segment name is its first three characters. The first entry must exist and every
            // segment read must be at least three characters long, or the index or Substring
            // throws.
            string segmentName = segments[index].Substring(0, 3);
            List<OBX_Segment> observations = new List<OBX_Segment>();
            List<SSU_U03_SPECIMEN_CONTAINER_SPECIMEN_Structure> specimens = new List<SSU_U03_SPECIMEN_CONTAINER_SPECIMEN_Structure>();
            // The SAC segment is optional; without it, parsing goes straight to the OBX run.
            if (segmentName == "SAC")
            {
                this.specimenContainerDetail = new SAC_Segment(segments[index++], fieldSeperator, encodingChars);
                // An empty name marks the end of the input and fails every test below.
                segmentName = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }
            while (segmentName == "OBX")
            {
                observations.Add(new OBX_Segment(segments[index++], fieldSeperator, encodingChars));
                segmentName = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }
            // A segment that is not SAC, not OBX and not a specimen segment stops parsing here,
            // and any entries left are ignored.
            if (SSU_U03_SPECIMEN_CONTAINER_SPECIMEN_Structure.Contains(segmentName))
            {
                List<string> specimenSegments = new List<string>();
                while (SSU_U03_SPECIMEN_CONTAINER_SPECIMEN_Structure.Contains(segmentName))
                {
                    // A start segment closes the group collected so far, if that group has any
                    // segments. A run holding two start segments therefore yields two specimen
                    // structures, the second beginning at the second start.
                    if (SSU_U03_SPECIMEN_CONTAINER_SPECIMEN_Structure.StartOfStructure(segmentName) && specimenSegments.Count > 0)
                    {
                        specimens.Add(new SSU_U03_SPECIMEN_CONTAINER_SPECIMEN_Structure(specimenSegments.ToArray(), fieldSeperator, encodingChars));
                        specimenSegments = new List<string>();
                    }
                    specimenSegments.Add(segments[index++]);
                    if (index < segments.Length)
                        segmentName = segments[index].Substring(0, 3);
                    else
                    {
                        segmentName = "";
                        // The input is used up, so the loop ends without testing the empty name.
                        break;
                    }
                }
                // The last open group is flushed after the loop. It has at least one segment,
                // because the check above admitted the first.
                specimens.Add(new SSU_U03_SPECIMEN_CONTAINER_SPECIMEN_Structure(specimenSegments.ToArray(), fieldSeperator, encodingChars));
            }
            // Both arrays are assigned even when empty, so after parsing they are never null.
            this.additionalSpecimenCharacteristics = observations.ToArray();
            this.specimen = specimens.ToArray();
        }
        /// <summary>
        /// True for SAC, for OBX, or for any name the specimen structure accepts.
        /// </summary>
        public static bool Contains(string str)
        {
            if (str == "SAC")
                return true;
            else
                if (str == "OBX")
                    return true;
                else
                    if (SSU_U03_SPECIMEN_CONTAINER_SPECIMEN_Structure.Contains(str))
                        return true;
                    else
                        return false;
        }
        /// <summary>
        /// Only SAC counts as the start of this group, even though Parser treats the SAC segment as
        /// optional.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
            if (str == "SAC")
                return true;
            else
                return false;
        }
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            System.Text.StringBuilder buffer = new System.Text.StringBuilder();
            // Each segment written here is preceded by a carriage return, so the result starts
            // with one rather than ending with one.
            char segmentSeparator = '\r';
            if (this.specimenContainerDetail != null)
            {
                result.Append(segmentSeparator + this.specimenContainerDetail.ToString(fieldSeperator, encodingChars));
            }
            SSU_U03_SPECIMEN_CONTAINER_SPECIMEN_Structure specimenItem;
            // A null or empty array writes nothing.
            if (this.additionalSpecimenCharacteristics != null && this.additionalSpecimenCharacteristics.Count<OBX_Segment>() != 0)
            {
                foreach (OBX_Segment observation in this.additionalSpecimenCharacteristics)
                {
                    buffer.Append(segmentSeparator);
                    buffer.Append(observation.ToString(fieldSeperator, encodingChars));
                }
                result.Append(buffer);
                buffer = new System.Text.StringBuilder();
            }
            if (this.specimen != null && this.specimen.Count<SSU_U03_SPECIMEN_CONTAINER_SPECIMEN_Structure>() != 0)
            {
                SSU_U03_SPECIMEN_CONTAINER_SPECIMEN_Structure[] specimenArray = this.specimen;
                for (int i = 0; i < specimenArray.Length; i++)
                {
                    specimenItem = specimenArray[i];
                    // Each specimen structure is appended exactly as its own ToString returns it;
                    // no separator is added here.
                    buffer.Append(specimenItem.ToString(fieldSeperator, encodingChars));
                }
                result.Append(buffer);
                buffer = new System.Text.StringBuilder();
            }
            return result.ToString();
        }
    }
}
