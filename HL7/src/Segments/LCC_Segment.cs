/*
 * Turns the text of an LCC segment into four typed properties and builds that text back from them.
 * Parser reads the fields after the segment name by position. It fills the two single-valued
 * properties directly and gathers the two repeating code fields into lists that become arrays.
 * SegmentToString writes "LCC" and the field separator, then each field in order, putting a
 * separator before every field after the first so that empty or null fields keep their positions.
 * Both methods read the repetition character from encodingChars at index REPETITION_SEPERATOR.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    public class LCC_Segment : Segment
    {
        public PL_DataType primaryKeyValueLcc { get; set; }
        public CWE_DataType locationDepartment { get; set; }
        /// <summary>
        /// Parser always leaves this array non-null, though possibly empty; a null assigned through
        /// the setter is written the same way as an empty array.
        /// </summary>
        public CWE_DataType[] accommodationType { get; set; }
        public CWE_DataType[] chargeCode { get; set; }

        public LCC_Segment() { }

        public LCC_Segment(string str) : this(str, '|', new char[] { '^', '~', '\\', '&' }) { }
        /// <summary>
        /// encodingChars must hold an element at index REPETITION_SEPERATOR, because both parsing
        /// and output index into it.
        /// </summary>
        public LCC_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Repeats are gathered here and copied to the properties after the loop, so both
            // arrays are replaced on every parse even when their field is absent.
            List<CWE_DataType> accommodationType = new List<CWE_DataType>();
            List<CWE_DataType> chargeCode = new List<CWE_DataType>();

            // Index 0 is the first field after "LCC". Array fields are split on the repeat
            // character, so each array receives one element per repeat.
            string[] cmpAry = RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < cmpAry.Length; i++)
            {
                // An empty field is skipped, which leaves a scalar property null and adds nothing
                // to a list; fields after index 3 are ignored.
                if (cmpAry[i] != "")
                {
                    if (i == 0) this.primaryKeyValueLcc = new PL_DataType(cmpAry[i], encodingChars, false);
                    else if (i == 1) this.locationDepartment = new CWE_DataType(cmpAry[i], encodingChars, false);
                    else if (i == 2) foreach (string rep in cmpAry[i].Split(encodingChars[REPETITION_SEPERATOR])) accommodationType.Add(new CWE_DataType(rep, encodingChars, false));
                    else if (i == 3) foreach (string rep in cmpAry[i].Split(encodingChars[REPETITION_SEPERATOR])) chargeCode.Add(new CWE_DataType(rep, encodingChars, false));
                }
            }
            this.accommodationType = accommodationType.ToArray();
            this.chargeCode = chargeCode.ToArray();
        }

        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder output = new StringBuilder();
            StringBuilder component = new StringBuilder();
            char fs = fieldSeperator;

            // The first field is written straight after this separator, and each later branch
            // begins with its own separator.
            output.Append("LCC" + fs);
            // primary key value lcc
            if (this.primaryKeyValueLcc != null)
            {
                component.Append(this.primaryKeyValueLcc.ToString(encodingChars, false));
                output.Append(component);
                component = new StringBuilder();
            }
            else
            {
                output.Append(component);
                component = new StringBuilder();
            }

            // location department
            if (this.locationDepartment != null)
            {
                component.Append(fs);
                component.Append(this.locationDepartment.ToString(encodingChars, false));
                output.Append(component);
                component = new StringBuilder();
            }
            else
            {
                // A null department still writes its separator, so the two repeating fields stay
                // in positions 3 and 4.
                component.Append(fs);
                output.Append(component);
                component = new StringBuilder();
            }

            // accommodation type
            if (this.accommodationType != null && this.accommodationType.Count() != 0)
            {
                component.Append(fs);
                output.Append(component);
                component = new StringBuilder();
                // Repeats are joined with encodingChars[REPETITION_SEPERATOR], and the length test prevents a leading
                // repeat character.
                foreach (CWE_DataType subcomponent in this.accommodationType)
                {
                    if (component.Length != 0)
                        component.Append(encodingChars[REPETITION_SEPERATOR]);
                    component.Append(subcomponent.ToString(encodingChars, false));
                }
                output.Append(component);
                component = new StringBuilder();
            }
            else
                component.Append(fs);

            // charge code
            if (this.chargeCode != null && this.chargeCode.Count() != 0)
            {
                // If accommodationType was null or empty, component still holds that field's
                // separator, so this append writes two. Example: a null key, department X, no
                // accommodation and charges A and B give LCC||X|| followed by A and B joined by
                // the repetition character.
                component.Append(fs);
                output.Append(component);
                component = new StringBuilder();
                foreach (CWE_DataType subcomponent in this.chargeCode)
                {
                    if (component.Length != 0)
                        component.Append(encodingChars[REPETITION_SEPERATOR]);
                    component.Append(subcomponent.ToString(encodingChars, false));
                }
                output.Append(component);
                component = new StringBuilder();
            }
            else
            {
                // When both repeating fields are empty, the pending separator and this one are
                // written together, so the text ends with two separators.
                component.Append(fs);
                output.Append(component);
                component = new StringBuilder();
            }
            return output.ToString();
        }
    }
}
