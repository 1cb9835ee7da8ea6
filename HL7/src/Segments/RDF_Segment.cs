/*
 * Converts an RDF segment between its delimited text and two typed properties: a column count and
 * a repeating list of column descriptions. The constructors pass the text and delimiters to the
 * base SegmentParser. Parser fills the properties by field position, and SegmentToString writes
 * them back with whatever delimiters it is given, so a segment can be written with different
 * delimiters than it was read with.
 */
using HL7.DataTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Segments {
  public class RDF_Segment:Segment {
    //characteristics of segment with name 'RDF'

    #region Ctors
    public RDF_Segment() { }

    /// <summary>
    /// With these defaults, '|' separates fields and '^', '~', '\\' and '&amp;' are passed in that
    /// order as encodingChars. Which of them splits repetitions depends on the index
    /// REPETITION_SEPERATOR.
    /// </summary>
    public RDF_Segment(string str) {
      SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
    }

    public RDF_Segment(string str, char fieldSeperator, char[] encodingChars) {
      SegmentParser(str, fieldSeperator, encodingChars);
    }
    #endregion

    //fields of segment
    #region Properties
    //RDF_1 : Number of Columns per Row : NM
    public NM_DataType numberOfColumnsPerRow { get; set; }

    //RDF_2 : Column Description : RCD
    public RCD_DataType[] columnDescription { get; set; }

    #endregion

    //override abstract methods
    protected override void Parser(string str, char fieldSeperator, char[] encodingChars) {
      // After Parser runs, columnDescription is never null. When RDF-2 is missing or empty, this
      // list stays empty and becomes an empty array.
      List<RCD_DataType> columnDescription_builder = new List<RCD_DataType>();
      string[] fields = RemoveSegHeadAndSplit(str, fieldSeperator);

      for (int i = 0; i < fields.Length; i++) {
        if (fields[i] == "")
          continue;

        // Index 0 maps to RDF-1 and index 1 to RDF-2, and later fields are ignored. Split keeps
        // empty pieces, so with '~' as the repetition character "a~~b" yields three descriptions,
        // the middle one built from "".
        if (i == 0)
          numberOfColumnsPerRow = new NM_DataType(fields[i], encodingChars);
        else if (i == 1)
          foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) columnDescription_builder.Add(new RCD_DataType(rep, encodingChars));
      }

      //use this to convert stuff that was REPEATABLE
      columnDescription = columnDescription_builder.ToArray();
    }

    protected override string SegmentToString(char fieldSeperator, char[] encodingChars) {
      StringBuilder building = new StringBuilder();
      StringBuilder field_builder = new StringBuilder();
      char separator = fieldSeperator;

      building.Append("RDF" + separator);

      // RDF-1 sits right after the separator written with the header, so it adds no separator of
      // its own and writes nothing when null.
      if (numberOfColumnsPerRow != null) {
        field_builder.Append(numberOfColumnsPerRow.ToString(encodingChars));
        building.Append(field_builder);
        field_builder = new StringBuilder();
      }

      // Each description is written with encodingChars[REPETITION_SEPERATOR] between descriptions, giving "RDF|5|a~b"
      // for a count of 5 and two descriptions.
      if (columnDescription != null && columnDescription.Count() != 0) {
        field_builder.Append(separator);
        building.Append(field_builder);
        field_builder = new StringBuilder();
        foreach (RCD_DataType columnDescription_element in columnDescription) {
          if (field_builder.Length != 0)
            field_builder.Append(encodingChars[REPETITION_SEPERATOR]);
          field_builder.Append(columnDescription_element.ToString(encodingChars));
        }
        building.Append(field_builder);
        field_builder = new StringBuilder();
      }
      else {
        // A null or empty RDF-2 still writes its separator, so with both properties null the
        // result is "RDF||".
        field_builder.Append(separator);
        building.Append(field_builder);
        field_builder = new StringBuilder();
      }

      return building.ToString();
    }
  }
}
