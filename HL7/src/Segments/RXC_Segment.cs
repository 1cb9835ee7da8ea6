/*
 * Holds the nine fields of an RXC segment and converts them to and from delimited text. The string
 * constructors pass text and delimiters to the base SegmentParser, and the Parser override assigns
 * each non-empty field by position. It splits the seventh field into supplementary codes on the
 * repetition character. SegmentToString writes the fields back after "RXC" and the field
 * separator. Null values in fields 2 to 4 write their separator immediately, so those positions
 * always appear. Separators for later null fields are held back and dropped if no later field has
 * a value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    public class RXC_Segment : Segment
    {
        private ID_DataType _rxComponentType;

        public ID_DataType rxComponentType
        {
            get { return _rxComponentType; }
            set { _rxComponentType = value; }
        }

        private CWE_DataType _componentCode;

        public CWE_DataType componentCode
        {
            get { return _componentCode; }
            set { _componentCode = value; }
        }

        private NM_DataType _componentAmount;

        public NM_DataType componentAmount
        {
            get { return _componentAmount; }
            set { _componentAmount = value; }
        }

        private CWE_DataType _componentUnits;

        public CWE_DataType componentUnits
        {
            get { return _componentUnits; }
            set { _componentUnits = value; }
        }

        private NM_DataType _componentStrength;

        public NM_DataType componentStrength
        {
            get { return _componentStrength; }
            set { _componentStrength = value; }
        }

        private CWE_DataType _componentStrengthUnits;

        public CWE_DataType componentStrengthUnits
        {
            get { return _componentStrengthUnits; }
            set { _componentStrengthUnits = value; }
        }

        /// <summary>
        /// Field 7, and the only repeating field. Parser replaces it with a new array every time,
        /// empty when the field is blank or absent, and SegmentToString writes nothing for an empty
        /// or null array.
        /// </summary>
        private CWE_DataType[] _supplementaryCode;

        public CWE_DataType[] supplementaryCode
        {
            get { return _supplementaryCode; }
            set { _supplementaryCode = value; }
        }

        private NM_DataType _componentDrugStrengthVolume;

        public NM_DataType componentDrugStrengthVolume
        {
            get { return _componentDrugStrengthVolume; }
            set { _componentDrugStrengthVolume = value; }
        }

        private CWE_DataType _componentDrugStrengthVolumeUnits;

        public CWE_DataType componentDrugStrengthVolumeUnits
        {
            get { return _componentDrugStrengthVolumeUnits; }
            set { _componentDrugStrengthVolumeUnits = value; }
        }


        /// <summary>
        /// Serializing a new instance gives "RXC||||", because fields 2 to 4 always write their
        /// separators.
        /// </summary>
        public RXC_Segment()
        { }


        /// <summary>
        /// Uses the default delimiters: '|' between fields, then '^', '~', '\' and '&amp;' as the
        /// encoding characters. The repetition separator is encodingChars[REPETITION_SEPERATOR], which SegmentToString
        /// relies on.
        /// </summary>
        public RXC_Segment(string str)
        {
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// encodingChars is indexed at REPETITION_SEPERATOR whenever supplementary codes are split
        /// or joined, so it must be long enough to have that entry.
        /// </summary>
        public RXC_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Gathers the repetitions from index 6; it stays empty when that field is blank.
            List<CWE_DataType> supplementaryCode1 = new List<CWE_DataType>();
            // Index 0 is the first field after the segment name, matching where SegmentToString
            // writes rxComponentType; indexes past 8 are ignored.
            string[] ss = RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int x = 0; x < ss.Length; x++)
            {
                // Empty fields are skipped, so the property keeps its earlier value, null on a new
                // instance.
                if (ss[x] != "")
                {
                    // With the default delimiters, index 6 holding "S1~S2" gives two CWE entries.
                    // "S1~" also gives two, the second built from an empty string, because Split
                    // keeps empty pieces.
                    if (x == 0)
                        rxComponentType = new ID_DataType(ss[x], encodingChars, false);
                    else if (x == 1)
                        componentCode = new CWE_DataType(ss[x], encodingChars, false);
                    else if (x == 2)
                        componentAmount = new NM_DataType(ss[x], encodingChars, false);
                    else if (x == 3)
                        componentUnits = new CWE_DataType(ss[x], encodingChars, false);
                    else if (x == 4)
                        componentStrength = new NM_DataType(ss[x], encodingChars, false);
                    else if (x == 5)
                        componentStrengthUnits = new CWE_DataType(ss[x], encodingChars, false);
                    else if (x == 6)
                        foreach (string rep in ss[x].Split(encodingChars[REPETITION_SEPERATOR])) supplementaryCode1.Add(new CWE_DataType(rep, encodingChars, false));
                    else if (x == 7)
                        componentDrugStrengthVolume = new NM_DataType(ss[x], encodingChars, false);
                    else if (x == 8)
                        componentDrugStrengthVolumeUnits = new CWE_DataType(ss[x], encodingChars, false);
                }
            }
            // Assigned after the loop in every case, replacing any previous array.
            supplementaryCode = supplementaryCode1.ToArray();


        }

        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder segment = new StringBuilder();
            StringBuilder storeDataType = new StringBuilder();
            char fs = fieldSeperator;
            segment.Append("RXC" + fs);


            // The first field follows the header directly; the else branch appends an empty
            // builder and adds nothing.
            if (rxComponentType != null)
            {
                storeDataType.Append(rxComponentType.ToString(encodingChars, false));
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }
            else
            {
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }



            // For fields 2 to 4, a null value flushes its separator to segment at once; with only
            // rxComponentType B set, the result is "RXC|B|||".
            if (componentCode != null)
            {
                storeDataType.Append(fs);
                storeDataType.Append(componentCode.ToString(encodingChars, false));
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }
            else
            {
                storeDataType.Append(fs);
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }



            if (componentAmount != null)
            {
                storeDataType.Append(fs);
                storeDataType.Append(componentAmount.ToString(encodingChars, false));
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }
            else
            {
                storeDataType.Append(fs);
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }



            if (componentUnits != null)
            {
                storeDataType.Append(fs);
                storeDataType.Append(componentUnits.ToString(encodingChars, false));
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }
            else
            {
                storeDataType.Append(fs);
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }



            // From field 5 on, null fields leave their separator pending in storeDataType. With
            // only componentStrength 5 and componentDrugStrengthVolumeUnits U set, the three nulls
            // between them leave three separators and U adds its own, giving "RXC|||||5||||U".
            if (componentStrength != null)
            {
                storeDataType.Append(fs);
                storeDataType.Append(componentStrength.ToString(encodingChars, false));
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }
            else
                storeDataType.Append(fs);



            if (componentStrengthUnits != null)
            {
                storeDataType.Append(fs);
                storeDataType.Append(componentStrengthUnits.ToString(encodingChars, false));
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }
            else
                storeDataType.Append(fs);




            if (supplementaryCode != null && supplementaryCode.Count() > 0)
            {
                // Pending separators and this field's own are flushed first, so the loop's builder
                // starts empty and the first code gets no repetition separator in front.
                storeDataType.Append(fs);
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
                foreach (CWE_DataType hl7type in supplementaryCode)
                {
                    if (storeDataType.Length != 0)
                        storeDataType.Append(encodingChars[REPETITION_SEPERATOR]);
                    storeDataType.Append(hl7type.ToString(encodingChars, false));
                }
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }
            else
                storeDataType.Append(fs);




            if (componentDrugStrengthVolume != null)
            {
                storeDataType.Append(fs);
                storeDataType.Append(componentDrugStrengthVolume.ToString(encodingChars, false));
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }
            else
                storeDataType.Append(fs);



            if (componentDrugStrengthVolumeUnits != null)
            {
                storeDataType.Append(fs);
                storeDataType.Append(componentDrugStrengthVolumeUnits.ToString(encodingChars, false));
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }
            else
                storeDataType.Append(fs);


            // Any separators left in storeDataType belong to trailing null fields and are not
            // written.
            return segment.ToString();
        }





    }







}
