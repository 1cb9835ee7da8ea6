/*
 * Turns the text of an ODS segment into a type value and three repeating fields, and builds
 * segment text from them again. Parser reads the fields after the segment name by position and
 * turns each repeat into a CWE or ST value, storing arrays that are never null after parsing.
 * SegmentToString writes "ODS" and the field separator, then each field in order, starting every
 * field after the first with a separator. The separator of an empty field may wait in the shared
 * builder and be written together with the next field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    public class ODS_Segment : Segment
    {
        public ID_DataType type { get; set; }
        public CWE_DataType[] servicePeriod { get; set; }
        public CWE_DataType[] dietSupplementOrPreferenceCode { get; set; }
        /// <summary>
        /// Each repeat is kept as plain text, built from ST values rather than the CWE values of
        /// the other two lists.
        /// </summary>
        public ST_DataType[] textInstruction { get; set; }

        public ODS_Segment() { }

        public ODS_Segment(string str) : this(str, '|', new char[] { '^', '~', '\\', '&' }) { }
        /// <summary>
        /// encodingChars must hold an element at index REPETITION_SEPERATOR, because both parsing
        /// and output index into it.
        /// </summary>
        public ODS_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Each field is read once. The three list fields are split on the repetition character,
        /// so they hold one element per repetition after parsing.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            List<CWE_DataType> servicePeriod = new List<CWE_DataType>();
            List<CWE_DataType> dietSupplementOrPreferenceCode = new List<CWE_DataType>();
            // These lists are copied to the properties after the loop, so every parse replaces all
            // three arrays, even for fields that are absent.
            List<ST_DataType> textInstruction = new List<ST_DataType>();

            string[] cmpAry = RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < cmpAry.Length; i++)
            {
                // An empty field is skipped, so type stays null or the matching list stays empty;
                // for example, an empty second field leaves servicePeriod as an empty array.
                // Fields after index 3 are ignored.
                if (cmpAry[i] != "")
                {
                    if (i == 0) this.type = new ID_DataType(cmpAry[i], encodingChars, false);
                    else if (i == 1) foreach (string rep in cmpAry[i].Split(encodingChars[REPETITION_SEPERATOR])) servicePeriod.Add(new CWE_DataType(rep, encodingChars, false));
                    else if (i == 2) foreach (string rep in cmpAry[i].Split(encodingChars[REPETITION_SEPERATOR])) dietSupplementOrPreferenceCode.Add(new CWE_DataType(rep, encodingChars, false));
                    else if (i == 3) foreach (string rep in cmpAry[i].Split(encodingChars[REPETITION_SEPERATOR])) textInstruction.Add(new ST_DataType(rep, encodingChars, false));
                }
            }
            this.servicePeriod = servicePeriod.ToArray();
            this.dietSupplementOrPreferenceCode = dietSupplementOrPreferenceCode.ToArray();
            this.textInstruction = textInstruction.ToArray();
        }

        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder output = new StringBuilder();
            StringBuilder component = new StringBuilder();
            char fs = fieldSeperator;

            // The first field is written straight after this separator, and every later branch
            // supplies its own leading separator.
            output.Append("ODS" + fs);
            // type
            if (this.type != null)
            {
                component.Append(this.type.ToString(encodingChars, false));
                output.Append(component);
                component = new StringBuilder();
            }
            else
            {
                // A null type appends the empty builder, so nothing is written and the next
                // separator follows "ODS|" directly.
                output.Append(component);
                component = new StringBuilder();
            }

            // service period
            if (this.servicePeriod != null && this.servicePeriod.Count() != 0)
            {
                component.Append(fs);
                output.Append(component);
                component = new StringBuilder();
                // Repeated values are joined with encodingChars[REPETITION_SEPERATOR]. The length test keeps a repeat
                // character from landing before the first value.
                foreach (CWE_DataType subcomponent in this.servicePeriod)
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

            // diet supplement or preference code
            if (this.dietSupplementOrPreferenceCode != null && this.dietSupplementOrPreferenceCode.Count() != 0)
            {
                // If servicePeriod was null or empty, component still holds its separator, so this
                // append writes two. Example: type D, no service period and diet codes P and Q
                // give ODS|D|| followed by P and Q joined by the repetition character.
                component.Append(fs);
                output.Append(component);
                component = new StringBuilder();
                // Uses the same joining rule as servicePeriod: values are separated by
                // encodingChars[REPETITION_SEPERATOR], with none before the first.
                foreach (CWE_DataType subcomponent in this.dietSupplementOrPreferenceCode)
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
                // An empty diet field writes its separator at once and resets the builder, so the
                // text instruction branch starts with an empty builder.
                component.Append(fs);
                output.Append(component);
                component = new StringBuilder();
            }

            // text instruction
            if (this.textInstruction != null && this.textInstruction.Count() != 0)
            {
                component.Append(fs);
                output.Append(component);
                component = new StringBuilder();
                // Repeats are joined the same way as in the CWE fields, with each ST value written
                // through its own ToString.
                foreach (ST_DataType subcomponent in this.textInstruction)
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
            // The returned text holds only this segment's fields, with no segment terminator added
            // here.
            return output.ToString();
        }
    }
}
