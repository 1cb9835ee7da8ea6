/*
 * Holds the fourteen fields of an HL7 OM4 segment as typed properties and converts them to and
 * from delimited segment text. The string constructors hand the text, field separator and encoding
 * characters to the inherited SegmentParser. The overridden Parser assigns each non-blank field by
 * its position to a new data type object, and SegmentToString calls each object's ToString in the
 * same order to rebuild the text. Separator and encoding characters are passed in on each call,
 * not stored, so the same pair must be supplied on both sides for positions and repetitions to
 * line up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    public class OM4_Segment : Segment
    {
        /// <summary>
        /// Field 0, the first field after the header, parsed by NM_DataType.
        /// </summary>
        private DataTypes.NM_DataType _sequenceNumberTestObservationMasterFile;
        public DataTypes.NM_DataType sequenceNumberTestObservationMasterFile {
            get { return _sequenceNumberTestObservationMasterFile; }
            set { _sequenceNumberTestObservationMasterFile = value; }
        }

        /// <summary>
        /// Field 1, parsed by ID_DataType.
        /// </summary>
        private DataTypes.ID_DataType _derivedSpecimen;
        public DataTypes.ID_DataType derivedSpecimen {
            get { return _derivedSpecimen; }
            set { _derivedSpecimen = value; }
        }

        /// <summary>
        /// Field 2, parsed by TX_DataType.
        /// </summary>
        private DataTypes.TX_DataType _containerDescription;
        public DataTypes.TX_DataType containerDescription {
            get { return _containerDescription; }
            set { _containerDescription = value; }
        }

        /// <summary>
        /// Field 3, parsed by NM_DataType.
        /// </summary>
        private DataTypes.NM_DataType _containerVolume;
        public DataTypes.NM_DataType containerVolume {
            get { return _containerVolume; }
            set { _containerVolume = value; }
        }

        /// <summary>
        /// Field 4, parsed by CWE_DataType.
        /// </summary>
        private DataTypes.CWE_DataType _containerUnits;
        public DataTypes.CWE_DataType containerUnits {
            get { return _containerUnits; }
            set { _containerUnits = value; }
        }

        /// <summary>
        /// Field 5, parsed by CWE_DataType.
        /// </summary>
        private DataTypes.CWE_DataType _specimen;
        public DataTypes.CWE_DataType specimen {
            get { return _specimen; }
            set { _specimen = value; }
        }

        /// <summary>
        /// Field 6, parsed by CWE_DataType.
        /// </summary>
        private DataTypes.CWE_DataType _additive;
        public DataTypes.CWE_DataType additive {
            get { return _additive; }
            set { _additive = value; }
        }

        /// <summary>
        /// Field 7, parsed by TX_DataType.
        /// </summary>
        private DataTypes.TX_DataType _preparation;
        public DataTypes.TX_DataType preparation {
            get { return _preparation; }
            set { _preparation = value; }
        }

        /// <summary>
        /// Field 8, parsed by TX_DataType.
        /// </summary>
        private DataTypes.TX_DataType _specialHandlingRequirements;
        public DataTypes.TX_DataType specialHandlingRequirements {
            get { return _specialHandlingRequirements; }
            set { _specialHandlingRequirements = value; }
        }

        /// <summary>
        /// Field 9, parsed by CQ_DataType.
        /// </summary>
        private DataTypes.CQ_DataType _normalCollectionVolume;
        public DataTypes.CQ_DataType normalCollectionVolume {
            get { return _normalCollectionVolume; }
            set { _normalCollectionVolume = value; }
        }

        /// <summary>
        /// Field 10, parsed by CQ_DataType.
        /// </summary>
        private DataTypes.CQ_DataType _minimumCollectionVolume;
        public DataTypes.CQ_DataType minimumCollectionVolume {
            get { return _minimumCollectionVolume; }
            set { _minimumCollectionVolume = value; }
        }

        /// <summary>
        /// Field 11, parsed by TX_DataType.
        /// </summary>
        private DataTypes.TX_DataType _specimenRequirements;
        public DataTypes.TX_DataType specimenRequirements {
            get { return _specimenRequirements; }
            set { _specimenRequirements = value; }
        }

        /// <summary>
        /// Specimen priorities is the only repeating field here. It is parsed and written as a
        /// list, with encodingChars[REPETITION_SEPERATOR] between entries.
        /// </summary>
        private DataTypes.ID_DataType[] _specimenPriorities;
        /// <summary>
        /// Field 12. After parsing this is an empty array, not null, when the field is blank;
        /// SegmentToString writes null and empty alike as a blank field.
        /// </summary>
        public DataTypes.ID_DataType[] specimenPriorities {
            get { return _specimenPriorities; }
            set { _specimenPriorities = value; }
        }

        /// <summary>
        /// Field 13, the last field, parsed by CQ_DataType.
        /// </summary>
        private DataTypes.CQ_DataType _specimenRetentionTime;
        public DataTypes.CQ_DataType specimenRetentionTime {
            get { return _specimenRetentionTime; }
            set { _specimenRetentionTime = value; }
        }

        /// <summary>
        /// Leaves every property null, so SegmentToString on this instance yields only the header
        /// and one separator.
        /// </summary>
        public OM4_Segment() {
        }

        /// <summary>
        /// Uses '|' as the field separator and the four default encoding characters in this order;
        /// REPETITION_SEPERATOR is an index into this array.
        /// </summary>
        public OM4_Segment(string str) {
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        public OM4_Segment(string str, char fieldSeperator, char[] encodingChars) {
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Each non-blank field becomes a new data type object built from its text and the encoding
        /// characters; nothing is parsed for blank fields.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars) {
            // Collects the repetitions of field 12 before they are copied into specimenPriorities.
            List<DataTypes.ID_DataType> spList = new List<DataTypes.ID_DataType>();
            
            var fieldValues = RemoveSegHeadAndSplit(str, fieldSeperator);

            // Index i is the field position noted on the properties, and index 0 is the field
            // SegmentToString writes right after the header, so reading and writing use the same
            // positions. Indices above 13 match no branch and are ignored.
            for (int i = 0; i < fieldValues.Length; i++)
            {
                // A blank field is skipped and leaves its property as it was, which on a new
                // instance means null.
                if (fieldValues[i] != "")
                {
                    if (i == 0)
                        sequenceNumberTestObservationMasterFile = new DataTypes.NM_DataType(fieldValues[i], encodingChars, false);
                    else if (i == 1)
                        derivedSpecimen = new DataTypes.ID_DataType(fieldValues[i], encodingChars, false);
                    else if (i == 2)
                        containerDescription = new DataTypes.TX_DataType(fieldValues[i], encodingChars, false);
                    else if (i == 3)
                        containerVolume = new DataTypes.NM_DataType(fieldValues[i], encodingChars, false);
                    else if (i == 4)
                        containerUnits = new DataTypes.CWE_DataType(fieldValues[i], encodingChars, false);
                    else if (i == 5)
                        specimen = new DataTypes.CWE_DataType(fieldValues[i], encodingChars, false);
                    else if (i == 6)
                        additive = new DataTypes.CWE_DataType(fieldValues[i], encodingChars, false);
                    else if (i == 7)
                        preparation = new DataTypes.TX_DataType(fieldValues[i], encodingChars, false);
                    else if (i == 8)
                        specialHandlingRequirements = new DataTypes.TX_DataType(fieldValues[i], encodingChars, false);
                    else if (i == 9)
                        normalCollectionVolume = new DataTypes.CQ_DataType(fieldValues[i], encodingChars, false);
                    else if (i == 10)
                        minimumCollectionVolume = new DataTypes.CQ_DataType(fieldValues[i], encodingChars, false);
                    else if (i == 11)
                        specimenRequirements = new DataTypes.TX_DataType(fieldValues[i], encodingChars, false);
                    else if (i == 12)
                        foreach (string rep in fieldValues[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            spList.Add(new DataTypes.ID_DataType(rep, encodingChars, false));
                    else if (i == 13)
                        specimenRetentionTime = new DataTypes.CQ_DataType(fieldValues[i], encodingChars, false);
                }
            }
            // Assigned even when spList is empty, so a blank field 12 leaves an empty array rather
            // than null.
            specimenPriorities = spList.ToArray();

        }

        /// <summary>
        /// bldr holds committed text and bldrFinal holds separators for absent fields not yet
        /// committed. A present field adds its own separator and value to the pending text and
        /// commits the lot. An absent one only adds a separator to the pending text. Example with
        /// '|': sequence number 1, derivedSpecimen absent, containerDescription x gives OM4|1||x,
        /// one separator pending from field 1 and one belonging to field 2.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars) {
            StringBuilder bldr = new StringBuilder();
            StringBuilder bldrFinal = new StringBuilder();

            char separator = fieldSeperator;

            // The header always ends with one separator, so even an empty segment is written as
            // the name followed by the separator.
            bldr.Append("OM4" + separator);

            // Field 0 adds no separator because the header supplies it, and it has no else branch
            // since no earlier field needs separating from it.
            if (sequenceNumberTestObservationMasterFile != null)
            {
                bldrFinal.Append(sequenceNumberTestObservationMasterFile.ToString(encodingChars, false));
                bldr.Append(bldrFinal);
                bldrFinal = new StringBuilder();
            }
            if (derivedSpecimen != null)
            {
                bldrFinal.Append(separator);
                bldrFinal.Append(derivedSpecimen.ToString(encodingChars, false));
                bldr.Append(bldrFinal);
                bldrFinal = new StringBuilder();
            }
            else
            {
                bldrFinal.Append(separator);
            }
            if (containerDescription != null)
            {
                bldrFinal.Append(separator);
                bldrFinal.Append(containerDescription.ToString(encodingChars, false));
                bldr.Append(bldrFinal);
                bldrFinal = new StringBuilder();
            }
            else
            {
                bldrFinal.Append(separator);
            }
            if (containerVolume != null)
            {
                bldrFinal.Append(separator);
                bldrFinal.Append(containerVolume.ToString(encodingChars, false));
                bldr.Append(bldrFinal);
                bldrFinal = new StringBuilder();
            }
            else
            {
                bldrFinal.Append(separator);
            }
            if (containerUnits != null)
            {
                bldrFinal.Append(separator);
                bldrFinal.Append(containerUnits.ToString(encodingChars, false));
                bldr.Append(bldrFinal);
                bldrFinal = new StringBuilder();
            }
            else
            {
                bldrFinal.Append(separator);
            }
            if (specimen != null)
            {
                bldrFinal.Append(separator);
                bldrFinal.Append(specimen.ToString(encodingChars, false));
                bldr.Append(bldrFinal);
                bldrFinal = new StringBuilder();
            }
            else
            {
                bldrFinal.Append(separator);
            }
            if (additive != null)
            {
                bldrFinal.Append(separator);
                bldrFinal.Append(additive.ToString(encodingChars, false));
                bldr.Append(bldrFinal);
                bldrFinal = new StringBuilder();
            }
            else
            {
                bldrFinal.Append(separator);
            }
            if (preparation != null)
            {
                bldrFinal.Append(separator);
                bldrFinal.Append(preparation.ToString(encodingChars, false));
                bldr.Append(bldrFinal);
                bldrFinal = new StringBuilder();
            }
            else
            {
                bldrFinal.Append(separator);
            }
            if (specialHandlingRequirements != null)
            {
                bldrFinal.Append(separator);
                bldrFinal.Append(specialHandlingRequirements.ToString(encodingChars, false));
                bldr.Append(bldrFinal);
                bldrFinal = new StringBuilder();
            }
            else
            {
                bldrFinal.Append(separator);
            }
            if (normalCollectionVolume != null)
            {
                bldrFinal.Append(separator);
                bldrFinal.Append(normalCollectionVolume.ToString(encodingChars, false));
                bldr.Append(bldrFinal);
                bldrFinal = new StringBuilder();
            }
            else
            {
                bldrFinal.Append(separator);
            }
            if (minimumCollectionVolume != null)
            {
                bldrFinal.Append(separator);
                bldrFinal.Append(minimumCollectionVolume.ToString(encodingChars, false));
                bldr.Append(bldrFinal);
                bldrFinal = new StringBuilder();
            }
            else
            {
                bldrFinal.Append(separator);
            }
            if (specimenRequirements != null)
            {
                bldrFinal.Append(separator);
                bldrFinal.Append(specimenRequirements.ToString(encodingChars, false));
                bldr.Append(bldrFinal);
                bldrFinal = new StringBuilder();
            }
            else
            {
                bldrFinal.Append(separator);
            }
            if (specimenPriorities != null && specimenPriorities.Count() != 0)
            {           
                // Commits this field's separator together with any pending ones; if fields 10 and
                // 11 were blank after a present field 9, three separators are committed here
                // before the first priority.
                bldrFinal.Append(separator);
                bldr.Append(bldrFinal);
                bldrFinal = new StringBuilder();
                foreach (DataTypes.ID_DataType rfv in specimenPriorities)
                {
                    // A repetition character goes before each entry but the first, so three
                    // priorities give two repetition characters.
                    if (bldrFinal.Length != 0)
                        bldrFinal.Append(encodingChars[REPETITION_SEPERATOR]);

                    bldrFinal.Append(rfv.ToString(encodingChars, false));
                }
                bldr.Append(bldrFinal);
                bldrFinal = new StringBuilder();
            }
            else
            {
                bldrFinal.Append(separator);
            }
            if (specimenRetentionTime != null)
            {
                bldrFinal.Append(separator);
                bldrFinal.Append(specimenRetentionTime.ToString(encodingChars, false));
                bldr.Append(bldrFinal);
                bldrFinal = new StringBuilder();
            }
            else
            {
                // This separator for a blank last field is never committed, nor are any still
                // pending before it.
                bldrFinal.Append(separator);
            }
            // Output stops at the last present field; with only the sequence number set to 1 and
            // '|' as separator, the result is OM4|1.
            return bldr.ToString();
        }
    }
}
