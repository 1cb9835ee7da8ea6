using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments {
/// <summary>
/// Represents the HL7 segment PAC.
/// </summary>
/// <remarks>
/// FIELD DEFINITION
/// ================
/// PAC-1: 'Set ID - PAC' (Array of type SI) 
/// PAC-2: 'Package ID' (Array of type EI) 
/// PAC-3: 'Parent Package ID' (Array of type EI) 
/// PAC-4: 'Position in Parent Package' (Array of type NA) 
/// PAC-5: 'Package Type' (Array of type CWE) 
/// PAC-6: 'Package Condition' (Array of type CWE) 
/// PAC-7: 'Package Handling Code' (Array of type CWE) 
/// PAC-8: 'Package Risk Code' (Array of type CWE) 
///</remarks>

[SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "CSE0002", Justification="Automatically generated")]public class PAC_Segment : Segment {
        /// <summary>
        /// Leaves every array property null until it is set or parsed.
        /// </summary>
        public PAC_Segment() {
        }

        public PAC_Segment(string str)
        {
            // Same default delimiters as the other segments: '|' for fields and "^~\&" for
            // encoding characters, with index 1 used as the repetition separator.
            this.SegmentParser(str, '|', new char[] {'^','~','\\','&'});
        }

        /// <summary>
        /// encodingChars must keep the standard order, because SegmentToString takes
        /// encodingChars[REPETITION_SEPERATOR] as the repetition separator.
        /// </summary>
        public PAC_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            this.SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Gets or sets the HL7 field 'Set ID - PAC'. (PAC-1)
        /// </summary>
        public SI_DataType[] setIdPac { get; set; }

        /// <summary>
        /// Gets or sets the HL7 field 'Package ID'. (PAC-2)
        /// </summary>
        public EI_DataType[] packageId { get; set; }

        /// <summary>
        /// Gets or sets the HL7 field 'Parent Package ID'. (PAC-3)
        /// </summary>
        public EI_DataType[] parentPackageId { get; set; }

        /// <summary>
        /// Gets or sets the HL7 field 'Position in Parent Package'. (PAC-4)
        /// </summary>
        public NA_DataType[] positionInParentPackage { get; set; }

        /// <summary>
        /// Gets or sets the HL7 field 'Package Type'. (PAC-5)
        /// </summary>
        public CWE_DataType[] packageType { get; set; }

        /// <summary>
        /// Gets or sets the HL7 field 'Package Condition'. (PAC-6)
        /// </summary>
        public CWE_DataType[] packageCondition { get; set; }

        /// <summary>
        /// Gets or sets the HL7 field 'Package Handling Code'. (PAC-7)
        /// </summary>
        public CWE_DataType[] packageHandlingCode { get; set; }

        /// <summary>
        /// Gets or sets the HL7 field 'Package Risk Code'. (PAC-8)
        /// </summary>
        public CWE_DataType[] packageRiskCode { get; set; }

        /// <summary>
        /// strfields[0] is PAC-1 because the "PAC" name has already been removed, so index i holds
        /// field i + 1. Fields after index 7 are ignored.
        /// </summary>
        [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "CSE0002", Justification="Automatically generated")]protected override void Parser( string str, char fieldSeperator, char[] encodingChars)
        {
   // Every PAC field is a repeating field, so each one gets its own list and ends up as an array.
   List<SI_DataType> setIdPacList = new List<SI_DataType>();   List<EI_DataType> packageIdList = new List<EI_DataType>();   List<EI_DataType> parentPackageIdList = new List<EI_DataType>();   List<NA_DataType> positionInParentPackageList = new List<NA_DataType>();   List<CWE_DataType> packageTypeList = new List<CWE_DataType>();   List<CWE_DataType> packageConditionList = new List<CWE_DataType>();   List<CWE_DataType> packageHandlingCodeList = new List<CWE_DataType>();   List<CWE_DataType> packageRiskCodeList = new List<CWE_DataType>();    string[] strfields = this.RemoveSegHeadAndSplit(str, fieldSeperator);  for (int i = 0; i < strfields.Length; i++) //***Already removed "PAC".***
            {
    // An empty field adds no element, so the matching array ends up with zero elements rather than
    // null.
    if (strfields[i] != "")
                {
      // The field string is split on the repetition character and each repetition is handed to
      // the data type constructor. Any component splitting happens there.
      if (i == 0) foreach (string rep in strfields[i].Split(encodingChars[REPETITION_SEPERATOR])) setIdPacList.Add(new SI_DataType(rep, encodingChars, false)); 
      else if (i == 1) foreach (string rep in strfields[i].Split(encodingChars[REPETITION_SEPERATOR])) packageIdList.Add(new EI_DataType(rep, encodingChars, false)); 
      else if (i == 2) foreach (string rep in strfields[i].Split(encodingChars[REPETITION_SEPERATOR])) parentPackageIdList.Add(new EI_DataType(rep, encodingChars, false)); 
      else if (i == 3) foreach (string rep in strfields[i].Split(encodingChars[REPETITION_SEPERATOR])) positionInParentPackageList.Add(new NA_DataType(rep, encodingChars, false)); 
      else if (i == 4) foreach (string rep in strfields[i].Split(encodingChars[REPETITION_SEPERATOR])) packageTypeList.Add(new CWE_DataType(rep, encodingChars, false)); 
      else if (i == 5) foreach (string rep in strfields[i].Split(encodingChars[REPETITION_SEPERATOR])) packageConditionList.Add(new CWE_DataType(rep, encodingChars, false)); 
      else if (i == 6) foreach (string rep in strfields[i].Split(encodingChars[REPETITION_SEPERATOR])) packageHandlingCodeList.Add(new CWE_DataType(rep, encodingChars, false)); 
      else if (i == 7) foreach (string rep in strfields[i].Split(encodingChars[REPETITION_SEPERATOR])) packageRiskCodeList.Add(new CWE_DataType(rep, encodingChars, false)); 
                }
            }

// After parsing, all eight array properties are non-null, with zero elements for fields that were
// empty.
this.setIdPac = setIdPacList.ToArray();this.packageId = packageIdList.ToArray();this.parentPackageId = parentPackageIdList.ToArray();this.positionInParentPackage = positionInParentPackageList.ToArray();this.packageType = packageTypeList.ToArray();this.packageCondition = packageConditionList.ToArray();this.packageHandlingCode = packageHandlingCodeList.ToArray();this.packageRiskCode = packageRiskCodeList.ToArray();
        }

        /// <summary>
        /// Writes PAC-1 to PAC-8 in order. Each non-empty array is written as its items joined with
        /// encodingChars[REPETITION_SEPERATOR].
        /// </summary>
        [SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "CSE0002", Justification="Automatically generated")]protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
// The header "PAC" plus the field separator already marks where PAC-1 starts, so the first field
// writes no separator of its own.
StringBuilder strB = new StringBuilder();StringBuilder fieldb = new StringBuilder();char f = fieldSeperator;char cf = encodingChars[REPETITION_SEPERATOR];strB.Append("PAC" + f);

    // Null and zero-length arrays are treated alike, which matches the empty arrays the parser
    // produces.
    if ((this.setIdPac != null) && (this.setIdPac.Count() != 0))
    {
strB.Append(fieldb);fieldb = new StringBuilder();
                foreach (SI_DataType item in this.setIdPac)
                {
// Writes the repetition separator only between items. For example, three items give "A~B~C" with
// the defaults.
if (fieldb.Length != 0) { fieldb.Append(cf);  }
fieldb.Append(item.ToString(encodingChars,false)); 
                }
strB.Append(fieldb);fieldb = new StringBuilder();}
    else {
strB.Append(fieldb);fieldb = new StringBuilder();}

    if ((this.packageId != null) && (this.packageId.Count() != 0))
    {
// From PAC-2 onward, the field separator is flushed first, so fieldb is empty when the loop starts
// and the first item gets no repetition separator.
fieldb.Append(f );
strB.Append(fieldb);fieldb = new StringBuilder();
                foreach (EI_DataType item in this.packageId)
                {
if (fieldb.Length != 0) { fieldb.Append(cf);  }
fieldb.Append(item.ToString(encodingChars,false)); 
                }
strB.Append(fieldb);fieldb = new StringBuilder();}
    else {
fieldb.Append(f );
}

    if ((this.parentPackageId != null) && (this.parentPackageId.Count() != 0))
    {
fieldb.Append(f );
strB.Append(fieldb);fieldb = new StringBuilder();
                foreach (EI_DataType item in this.parentPackageId)
                {
if (fieldb.Length != 0) { fieldb.Append(cf);  }
fieldb.Append(item.ToString(encodingChars,false)); 
                }
strB.Append(fieldb);fieldb = new StringBuilder();}
    else {
fieldb.Append(f );
}

    if ((this.positionInParentPackage != null) && (this.positionInParentPackage.Count() != 0))
    {
fieldb.Append(f );
strB.Append(fieldb);fieldb = new StringBuilder();
                foreach (NA_DataType item in this.positionInParentPackage)
                {
if (fieldb.Length != 0) { fieldb.Append(cf);  }
fieldb.Append(item.ToString(encodingChars,false)); 
                }
strB.Append(fieldb);fieldb = new StringBuilder();}
    else {
fieldb.Append(f );
}

    if ((this.packageType != null) && (this.packageType.Count() != 0))
    {
fieldb.Append(f );
strB.Append(fieldb);fieldb = new StringBuilder();
                foreach (CWE_DataType item in this.packageType)
                {
if (fieldb.Length != 0) { fieldb.Append(cf);  }
fieldb.Append(item.ToString(encodingChars,false)); 
                }
strB.Append(fieldb);fieldb = new StringBuilder();}
    else {
fieldb.Append(f);
strB.Append(fieldb);fieldb = new StringBuilder();}

    if ((this.packageCondition != null) && (this.packageCondition.Count() != 0))
    {
fieldb.Append(f );
strB.Append(fieldb);fieldb = new StringBuilder();
                foreach (CWE_DataType item in this.packageCondition)
                {
if (fieldb.Length != 0) { fieldb.Append(cf);  }
fieldb.Append(item.ToString(encodingChars,false)); 
                }
strB.Append(fieldb);fieldb = new StringBuilder();}
    else {
fieldb.Append(f );
}

    if ((this.packageHandlingCode != null) && (this.packageHandlingCode.Count() != 0))
    {
fieldb.Append(f );
strB.Append(fieldb);fieldb = new StringBuilder();
                foreach (CWE_DataType item in this.packageHandlingCode)
                {
if (fieldb.Length != 0) { fieldb.Append(cf);  }
fieldb.Append(item.ToString(encodingChars,false)); 
                }
strB.Append(fieldb);fieldb = new StringBuilder();}
    else {
fieldb.Append(f );
}

    if ((this.packageRiskCode != null) && (this.packageRiskCode.Count() != 0))
    {
fieldb.Append(f );
strB.Append(fieldb);fieldb = new StringBuilder();
                foreach (CWE_DataType item in this.packageRiskCode)
                {
if (fieldb.Length != 0) { fieldb.Append(cf);  }
fieldb.Append(item.ToString(encodingChars,false)); 
                }
strB.Append(fieldb);fieldb = new StringBuilder();}
    else {
fieldb.Append(f);
}
            return strB.ToString ();
        }
}}
