using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments {
/// <summary>
/// Represents the HL7 segment PDC.
/// </summary>
/// <remarks>
/// FIELD DEFINITION
/// ================
/// PDC-1: 'Manufacturer ⁄Distributor' (Array of type XON) 
/// PDC-2: 'Country' (type CWE) 
/// PDC-3: 'Brand Name' (type ST) 
/// PDC-4: 'Device Family Name' (type ST) 
/// PDC-5: 'Generic Name' (type CWE) 
/// PDC-6: 'Model Identifier' (Array of type ST) 
/// PDC-7: 'Catalogue Identifier' (type ST) 
/// PDC-8: 'Other Identifier' (Array of type ST) 
/// PDC-9: 'Product Code' (type CWE) 
/// PDC-10: 'Marketing Basis' (type ID) 
/// PDC-11: 'Marketing Approval ID' (type ST) 
/// PDC-12: 'Labeled Shelf Life' (type CQ) 
/// PDC-13: 'Expected Shelf Life' (type CQ) 
/// PDC-14: 'Date First Marketed' (type DTM) 
/// PDC-15: 'Date Last Marketed' (type DTM) 
///</remarks>

[SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "CSE0002", Justification="Automatically generated")]public class PDC_Segment : Segment {
        /// <summary>
        /// Leaves every field null. Fill the properties and call the base serializer to build the
        /// segment from its fields instead of parsing text.
        /// </summary>
        public PDC_Segment() {
        }

        /// <summary>
        /// Parses a segment that uses the default delimiters: '|' between fields and "^~\&amp;" as
        /// encoding characters.
        /// </summary>
        public PDC_Segment(string str)
        {
            // The array order matters: index 0 is the component separator, and index 1 is the
            // repetition separator that SegmentToString joins repeated fields with.
            this.SegmentParser(str, '|', new char[] {'^','~','\\','&'});
        }

        /// <summary>
        /// Use this when the message header declares its own delimiters. encodingChars must follow
        /// the same order as the default array, so index 1 is the repetition separator.
        /// </summary>
        public PDC_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            this.SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Gets or sets the HL7 field 'Manufacturer ⁄Distributor'. (PDC-1)
        /// </summary>
        public XON_DataType[] manufacturerDistributor { get; set; }

        /// <summary>
        /// Gets or sets the HL7 field 'Country'. (PDC-2)
        /// </summary>
        public CWE_DataType country { get; set; }

        /// <summary>
        /// Gets or sets the HL7 field 'Brand Name'. (PDC-3)
        /// </summary>
        public ST_DataType brandName { get; set; }

        /// <summary>
        /// Gets or sets the HL7 field 'Device Family Name'. (PDC-4)
        /// </summary>
        public ST_DataType deviceFamilyName { get; set; }

        /// <summary>
        /// Gets or sets the HL7 field 'Generic Name'. (PDC-5)
        /// </summary>
        public CWE_DataType genericName { get; set; }

        /// <summary>
        /// Gets or sets the HL7 field 'Model Identifier'. (PDC-6)
        /// </summary>
        public ST_DataType[] modelIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the HL7 field 'Catalogue Identifier'. (PDC-7)
        /// </summary>
        public ST_DataType catalogueIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the HL7 field 'Other Identifier'. (PDC-8)
        /// </summary>
        public ST_DataType[] otherIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the HL7 field 'Product Code'. (PDC-9)
        /// </summary>
        public CWE_DataType productCode { get; set; }

        /// <summary>
        /// Gets or sets the HL7 field 'Marketing Basis'. (PDC-10)
        /// </summary>
        public ID_DataType marketingBasis { get; set; }

        /// <summary>
        /// Gets or sets the HL7 field 'Marketing Approval ID'. (PDC-11)
        /// </summary>
        public ST_DataType marketingApprovalId { get; set; }

        /// <summary>
        /// Gets or sets the HL7 field 'Labeled Shelf Life'. (PDC-12)
        /// </summary>
        public CQ_DataType labeledShelfLife { get; set; }

        /// <summary>
        /// Gets or sets the HL7 field 'Expected Shelf Life'. (PDC-13)
        /// </summary>
        public CQ_DataType expectedShelfLife { get; set; }

        /// <summary>
        /// Gets or sets the HL7 field 'Date First Marketed'. (PDC-14)
        /// </summary>
        public DTM_DataType dateFirstMarketed { get; set; }

        /// <summary>
        /// Gets or sets the HL7 field 'Date Last Marketed'. (PDC-15)
        /// </summary>
        public DTM_DataType dateLastMarketed { get; set; }

        /// <summary>
        /// Maps the split fields to properties by position. strfields[0] is PDC-1 because
        /// RemoveSegHeadAndSplit has already dropped the "PDC" name, so the index is always the
        /// field number minus one.
        /// </summary>
        [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "CSE0002", Justification="Automatically generated")]protected override void Parser( string str, char fieldSeperator, char[] encodingChars)
        {
   // The repeating fields (PDC-1, PDC-6, PDC-8) are gathered in lists so they can become arrays
   // after the loop. Fields past index 14 are read but match no branch, so they are ignored.
   List<XON_DataType> manufacturerDistributorList = new List<XON_DataType>();   List<ST_DataType> modelIdentifierList = new List<ST_DataType>();   List<ST_DataType> otherIdentifierList = new List<ST_DataType>();    string[] strfields = this.RemoveSegHeadAndSplit(str, fieldSeperator);  for (int i = 0; i < strfields.Length; i++) //***Already removed "PDC".***
            {
    // An empty field leaves its property unset: null for single fields, and no element for
    // repeating fields. Text with only the header therefore leaves every single-valued property
    // null.
    if (strfields[i] != "")
                {
      // Each field string, or each repetition of a repeating field split on encodingChars[REPETITION_SEPERATOR], is
      // passed to the data type constructor along with encodingChars. Splitting into components is
      // left to that type.
      if (i == 0) foreach (string rep in strfields[i].Split(encodingChars[REPETITION_SEPERATOR])) manufacturerDistributorList.Add(new XON_DataType(rep, encodingChars, false)); 
      else if (i == 1) this.country = new CWE_DataType(strfields[i], encodingChars, false); 
      else if (i == 2) this.brandName = new ST_DataType(strfields[i], encodingChars, false); 
      else if (i == 3) this.deviceFamilyName = new ST_DataType(strfields[i], encodingChars, false); 
      else if (i == 4) this.genericName = new CWE_DataType(strfields[i], encodingChars, false); 
      else if (i == 5) foreach (string rep in strfields[i].Split(encodingChars[REPETITION_SEPERATOR])) modelIdentifierList.Add(new ST_DataType(rep, encodingChars, false)); 
      else if (i == 6) this.catalogueIdentifier = new ST_DataType(strfields[i], encodingChars, false); 
      else if (i == 7) foreach (string rep in strfields[i].Split(encodingChars[REPETITION_SEPERATOR])) otherIdentifierList.Add(new ST_DataType(rep, encodingChars, false)); 
      else if (i == 8) this.productCode = new CWE_DataType(strfields[i], encodingChars, false); 
      else if (i == 9) this.marketingBasis = new ID_DataType(strfields[i], encodingChars, false); 
      else if (i == 10) this.marketingApprovalId = new ST_DataType(strfields[i], encodingChars, false); 
      else if (i == 11) this.labeledShelfLife = new CQ_DataType(strfields[i], encodingChars, false); 
      else if (i == 12) this.expectedShelfLife = new CQ_DataType(strfields[i], encodingChars, false); 
      else if (i == 13) this.dateFirstMarketed = new DTM_DataType(strfields[i], encodingChars, false); 
      else if (i == 14) this.dateLastMarketed = new DTM_DataType(strfields[i], encodingChars, false); 
                }
            }

// Repeating fields always end up as arrays, never null, after parsing. When the field was empty
// the array has zero elements, and the serializer treats that the same as null.
this.manufacturerDistributor = manufacturerDistributorList.ToArray();this.modelIdentifier = modelIdentifierList.ToArray();this.otherIdentifier = otherIdentifierList.ToArray();
        }

        /// <summary>
        /// Rebuilds the segment text in field order, PDC-1 to PDC-15. strB holds the finished text,
        /// and fieldb holds one field at a time before it is copied over.
        /// </summary>
        [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "CSE0002", Justification="Automatically generated")]protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
// The header already ends with a field separator. PDC-1 therefore needs no leading separator of
// its own, while every later field writes its separator first.
StringBuilder strB = new StringBuilder();StringBuilder fieldb = new StringBuilder();char f = fieldSeperator;char cf = encodingChars[REPETITION_SEPERATOR];strB.Append("PDC" + f);

    // Count() is the LINQ extension on the array. A zero-length array is handled the same as null.
    if ((this.manufacturerDistributor != null) && (this.manufacturerDistributor.Count() != 0))
    {
// fieldb is still empty here, so this append adds nothing. The fresh builder lets the loop below
// use Length == 0 to spot the first item.
strB.Append(fieldb);fieldb = new StringBuilder();
                foreach (XON_DataType item in this.manufacturerDistributor)
                {
// The repetition separator goes between items only, never before the first. For example, two items
// A and B give "A~B" with the default encoding characters.
if (fieldb.Length != 0) { fieldb.Append(cf);  }
fieldb.Append(item.ToString(encodingChars,false)); 
                }
// Copies the joined repetitions into the segment and clears fieldb for the next field.
strB.Append(fieldb);fieldb = new StringBuilder();}
    else {
strB.Append(fieldb);fieldb = new StringBuilder();}

    // Single-valued fields write the field separator and then the value, so each field's position
    // is marked by the separator in front of it.
    if (this.country != null)
    {
fieldb.Append(f );
fieldb.Append(this.country.ToString(encodingChars,false));
strB.Append(fieldb);fieldb = new StringBuilder();}
    else {
fieldb.Append(f );
strB.Append(fieldb);fieldb = new StringBuilder();}

    if (this.brandName != null)
    {
fieldb.Append(f );
fieldb.Append(this.brandName.ToString(encodingChars,false));
strB.Append(fieldb);fieldb = new StringBuilder();}
    else {
fieldb.Append(f );
strB.Append(fieldb);fieldb = new StringBuilder();}

    if (this.deviceFamilyName != null)
    {
fieldb.Append(f );
fieldb.Append(this.deviceFamilyName.ToString(encodingChars,false));
strB.Append(fieldb);fieldb = new StringBuilder();}
    else {
fieldb.Append(f );
}

    if (this.genericName != null)
    {
fieldb.Append(f );
fieldb.Append(this.genericName.ToString(encodingChars,false));
strB.Append(fieldb);fieldb = new StringBuilder();}
    else {
fieldb.Append(f );
}

    // Repeating fields after the first are written as a leading field separator, flushed on its
    // own, followed by the repetitions joined with encodingChars[REPETITION_SEPERATOR].
    if ((this.modelIdentifier != null) && (this.modelIdentifier.Count() != 0))
    {
fieldb.Append(f );
strB.Append(fieldb);fieldb = new StringBuilder();
                foreach (ST_DataType item in this.modelIdentifier)
                {
// Because fieldb was reset just above, this check skips the separator before the first repetition
// only.
if (fieldb.Length != 0) { fieldb.Append(cf);  }
fieldb.Append(item.ToString(encodingChars,false)); 
                }
strB.Append(fieldb);fieldb = new StringBuilder();}
    else {
fieldb.Append(f );
}

    if (this.catalogueIdentifier != null)
    {
fieldb.Append(f );
fieldb.Append(this.catalogueIdentifier.ToString(encodingChars,false));
strB.Append(fieldb);fieldb = new StringBuilder();}
    else {
fieldb.Append(f );
}

    if ((this.otherIdentifier != null) && (this.otherIdentifier.Count() != 0))
    {
fieldb.Append(f );
strB.Append(fieldb);fieldb = new StringBuilder();
                foreach (ST_DataType item in this.otherIdentifier)
                {
if (fieldb.Length != 0) { fieldb.Append(cf);  }
fieldb.Append(item.ToString(encodingChars,false)); 
                }
strB.Append(fieldb);fieldb = new StringBuilder();}
    else {
fieldb.Append(f );
}

    if (this.productCode != null)
    {
fieldb.Append(f );
fieldb.Append(this.productCode.ToString(encodingChars,false));
strB.Append(fieldb);fieldb = new StringBuilder();}
    else {
fieldb.Append(f );
}

    if (this.marketingBasis != null)
    {
fieldb.Append(f );
fieldb.Append(this.marketingBasis.ToString(encodingChars,false));
strB.Append(fieldb);fieldb = new StringBuilder();}
    else {
fieldb.Append(f );
}

    if (this.marketingApprovalId != null)
    {
fieldb.Append(f );
fieldb.Append(this.marketingApprovalId.ToString(encodingChars,false));
strB.Append(fieldb);fieldb = new StringBuilder();}
    else {
fieldb.Append(f );
}

    if (this.labeledShelfLife != null)
    {
fieldb.Append(f );
fieldb.Append(this.labeledShelfLife.ToString(encodingChars,false));
strB.Append(fieldb);fieldb = new StringBuilder();}
    else {
fieldb.Append(f );
}

    if (this.expectedShelfLife != null)
    {
fieldb.Append(f );
fieldb.Append(this.expectedShelfLife.ToString(encodingChars,false));
strB.Append(fieldb);fieldb = new StringBuilder();}
    else {
fieldb.Append(f );
}

    if (this.dateFirstMarketed != null)
    {
fieldb.Append(f );
fieldb.Append(this.dateFirstMarketed.ToString(encodingChars,false));
strB.Append(fieldb);fieldb = new StringBuilder();}
    else {
fieldb.Append(f );
}

    if (this.dateLastMarketed != null)
    {
fieldb.Append(f );
fieldb.Append(this.dateLastMarketed.ToString(encodingChars,false));
strB.Append(fieldb);fieldb = new StringBuilder();}
    else {
fieldb.Append(f );
}
            return strB.ToString ();
        }
}}
