/*
 * Holds three fields of an ODT segment and converts between them and a delimited text line. The
 * string constructors pass the text and delimiters to the base SegmentParser, and the Parser
 * override assigns each non-empty field by position, splitting the second field into repetitions.
 * SegmentToString writes the fields back in the same order after "ODT" and the field separator.
 * Separators for null fields are held back until a later field has a value, so empty fields at the
 * end are left out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    public class ODT_Segment : Segment
    {
        private CWE_DataType _trayType;

        public CWE_DataType trayType
        {
            get { return _trayType; }
            set { _trayType = value; }
        }

        /// <summary>
        /// Parser fills this even when the field is absent, so after parsing it is an empty array
        /// rather than null; SegmentToString treats null and empty alike.
        /// </summary>
        private CWE_DataType[] _servicePeriod;

        public CWE_DataType[] servicePeriod
        {
            get { return _servicePeriod; }
            set { _servicePeriod = value; }
        }

        private ST_DataType _textInstruction;

        public ST_DataType textInstruction
        {
            get { return _textInstruction; }
            set { _textInstruction = value; }
        }


        public ODT_Segment()
        { }


        /// <summary>
        /// Uses '|' between fields and the four encoding characters in the array order shown, which
        /// the data types and the repetition split index into.
        /// </summary>
        public ODT_Segment(string str)
        {
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        public ODT_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            List<CWE_DataType> servicePeriod1 = new List<CWE_DataType>();
            // Index 0 is the first field after the segment name, the one SegmentToString writes
            // straight after "ODT|"; indexes past 2 are ignored.
            string[] ss = RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int x = 0; x < ss.Length; x++)
            {
                // Empty fields are skipped, so their property keeps whatever value it had, null on
                // a new instance.
                if (ss[x] != "")
                {
                    // Each piece of the second field becomes one entry, including empty pieces,
                    // because Split keeps them: with the default delimiters "A~~B" gives three
                    // entries, the middle one built from an empty string.
                    if (x == 0)
                        trayType = new CWE_DataType(ss[x], encodingChars, false);
                    else if (x == 1)
                        foreach (string rep in ss[x].Split(encodingChars[REPETITION_SEPERATOR]))
                            servicePeriod1.Add(new CWE_DataType(rep, encodingChars, false));
                    else if (x == 2)
                        textInstruction = new ST_DataType(ss[x], encodingChars, false);
                }
            }
            // Assigned after the loop in every case, replacing any earlier array even when the
            // second field was blank or missing.
            servicePeriod = servicePeriod1.ToArray();


        }

        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder segment = new StringBuilder();
            StringBuilder storeDataType = new StringBuilder();
            char fs = fieldSeperator;
            // A null field after the first only adds a separator to storeDataType, which reaches
            // segment when a later field has a value. With only textInstruction set to X the
            // output is "ODT|||X"; with only trayType set to T it is "ODT|T"; with nothing set it
            // is "ODT|".
            segment.Append("ODT" + fs);


            // The first field gets no leading separator because the header already ends with one;
            // the else branch appends an empty builder and so adds nothing.
            if (trayType != null)
            {
                storeDataType.Append(trayType.ToString(encodingChars, false));
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }
            else
            {
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }



            // Service periods are written as one field: one leading separator, then entries joined
            // by encodingChars[REPETITION_SEPERATOR], as in "|B~L" for two entries.
            if (servicePeriod != null && servicePeriod.Count() > 0)
            {
                // This separator and any pending ones are flushed before the entries, so the loop
                // starts with an empty builder and puts no repetition separator before the first
                // entry.
                storeDataType.Append(fs);
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
                foreach (CWE_DataType hl7type in servicePeriod)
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




            // This is the last field; if it is null, its separator stays in storeDataType and is
            // never written.
            if (textInstruction != null)
            {
                storeDataType.Append(fs);
                storeDataType.Append(textInstruction.ToString(encodingChars, false));
                segment.Append(storeDataType);
                storeDataType = new StringBuilder();
            }
            else
                storeDataType.Append(fs);


            return segment.ToString();
        }





    }







}
