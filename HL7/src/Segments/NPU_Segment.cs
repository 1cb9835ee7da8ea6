/*
 * Converts between NPU segment text and two typed fields, bed location and bed status. The string
 * constructors pass the text and delimiters to SegmentParser; Parser fills the two properties from
 * the split fields, and SegmentToString rebuilds the text from them.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments {
/// <summary>
/// Represents the HL7 segment NPU.
/// </summary>
/// <remarks>
/// FIELD DEFINITION
/// ================
/// NPU-1: 'Bed Location' (type PL) 
/// NPU-2: 'Bed Status' (type CWE) 
///</remarks>

[SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "CSE0002", Justification="Automatically generated")]public class NPU_Segment : Segment {
        public NPU_Segment() {
        }

        public NPU_Segment(string str)
        {
            // Uses '|' as the field separator and ^, ~, \ and & as the encoding characters, the
            // usual HL7 defaults.
            this.SegmentParser(str, '|', new char[] {'^','~','\\','&'});
        }

        public NPU_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            this.SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Gets or sets the HL7 field 'Bed Location'. (NPU-1)
        /// </summary>
        public PL_DataType bedLocation { get; set; }

        /// <summary>
        /// Gets or sets the HL7 field 'Bed Status'. (NPU-2)
        /// </summary>
        public CWE_DataType bedStatus { get; set; }

        [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "CSE0002", Justification="Automatically generated")]protected override void Parser( string str, char fieldSeperator, char[] encodingChars)
        {
    string[] strfields = this.RemoveSegHeadAndSplit(str, fieldSeperator);  for (int i = 0; i < strfields.Length; i++) //***Already removed "NPU".***
            {
    // Empty fields are skipped, so their property keeps its prior value, null on a fresh instance.
    if (strfields[i] != "")
                {
      // Index 0 maps to NPU-1 and index 1 to NPU-2; any further fields are ignored.
      if (i == 0) this.bedLocation = new PL_DataType(strfields[i], encodingChars, false); 
      else if (i == 1) this.bedStatus = new CWE_DataType(strfields[i], encodingChars, false); 
                }
            }

        }

        [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "CSE0002", Justification="Automatically generated")]protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
// The header and its trailing separator come first, so bed location follows directly after "NPU|".
StringBuilder strB = new StringBuilder();StringBuilder fieldb = new StringBuilder();char f = fieldSeperator;char cf = encodingChars[REPETITION_SEPERATOR];strB.Append("NPU" + f);

    if (this.bedLocation != null)
    {
fieldb.Append(this.bedLocation.ToString(encodingChars,false));
strB.Append(fieldb);fieldb = new StringBuilder();}
    else {
strB.Append(fieldb);fieldb = new StringBuilder();}

    if (this.bedStatus != null)
    {
// The separator goes before bed status, so a null bed location with a set status gives
// "NPU||status".
fieldb.Append(f );
fieldb.Append(this.bedStatus.ToString(encodingChars,false));
strB.Append(fieldb);fieldb = new StringBuilder();}
    else {
fieldb.Append(f);
}
            return strB.ToString ();
        }
}}
