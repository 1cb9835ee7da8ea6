/*
 * Holds one PSH segment as fourteen typed fields and converts it between text and objects. The
 * text constructors hand the string and separators to SegmentParser from the base class. Parser
 * takes the split fields by position, builds one data-type object for each non-empty field, and
 * splits the last two fields on the repetition separator into arrays. SegmentToString writes the
 * fields back in the same order after "PSH" and the field separator. It keeps the separators of
 * missing fields in a second builder until a later present field needs them, so most missing
 * fields at the end leave no trailing separators.
 */
#region Using Directives
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;

using HL7.Constants;
using HL7.DataTypes;
#endregion

namespace HL7.Segments
{
    /// <summary>
    ///	PSH - Segment Object
    ///</summary>
    public class PSH_Segment : Segment
    {
        /// <summary>
        /// Backing fields in the same order as the field positions that Parser reads and
        /// SegmentToString writes. Each stays null until a property setter or a non-empty parsed
        /// field assigns it, and null means the field is absent when serializing.
        /// </summary>
        private ST_DataType _reportType;
        private ST_DataType _reportFormIdentifier;
        private DTM_DataType _reportDate;
        private DTM_DataType _reportIntervalStartDate;
        private DTM_DataType _reportIntervalEndDate;
        private CQ_DataType _quantityManufactured;
        private CQ_DataType _quantityDistributed;
        private ID_DataType _quantityDistributedMethod;
        private FT_DataType _quantityDistributedComment;
        private CQ_DataType _quantityInUse;
        private ID_DataType _quantityInUseMethod;
        private FT_DataType _quantityInUseComment;
        /// <summary>
        /// The two repeating fields are arrays. After Parser runs they are not null, though they
        /// may be empty. A caller can still set them to null, and SegmentToString treats null and
        /// zero-length the same way.
        /// </summary>
        private NM_DataType[] _numberOfProductExperienceReportsFiledByFacility;
        private NM_DataType[] _numberOfProductExperienceReportsFiledByDistributor;
        /// <summary>
        ///	Report Type
        ///</summary>
        public ST_DataType reportType 
        {
            get { return _reportType; }
            set { _reportType = value; }
        }
        /// <summary>
        ///	Report Form Identifier
        ///</summary>
        public ST_DataType reportFormIdentifier 
        {
            get { return _reportFormIdentifier; }
            set { _reportFormIdentifier = value; }
        }
        /// <summary>
        ///	Report Date
        ///</summary>
        public DTM_DataType reportDate 
        {
            get { return _reportDate; }
            set { _reportDate = value; }
        }
        /// <summary>
        ///	Report Interval Start Date
        ///</summary>
        public DTM_DataType reportIntervalStartDate 
        {
            get { return _reportIntervalStartDate; }
            set { _reportIntervalStartDate = value; }
        }
        /// <summary>
        ///	Report Interval End Date
        ///</summary>
        public DTM_DataType reportIntervalEndDate 
        {
            get { return _reportIntervalEndDate; }
            set { _reportIntervalEndDate = value; }
        }
        /// <summary>
        ///	Quantity Manufactured
        ///</summary>
        public CQ_DataType quantityManufactured 
        {
            get { return _quantityManufactured; }
            set { _quantityManufactured = value; }
        }
        /// <summary>
        ///	Quantity Distributed
        ///</summary>
        public CQ_DataType quantityDistributed 
        {
            get { return _quantityDistributed; }
            set { _quantityDistributed = value; }
        }
        /// <summary>
        ///	Quantity Distributed Method
        /// Value: &apos;E&apos;
        /// SIMILAR TO: Method to Estimate Gestational Age
        ///  Definition: Method used to determine the quantity distributed.  Codes from previously defined
        /// HL7 User-defined table 0137 &quot;Methods to Estimate Gestational Age&quot; will be
        /// used.
        /// </summary>
        public ID_DataType quantityDistributedMethod 
        {
            get { return _quantityDistributedMethod; }
            set { _quantityDistributedMethod = value; }
        }
        /// <summary>
        ///	Quantity Distributed Comment
        /// SIMILAR TO: Comment: Comment regarding the method of estimation of the gestational age.
        ///  Definition: Comment regarding the method of determining the quantity distributed.
        /// </summary>
        public FT_DataType quantityDistributedComment 
        {
            get { return _quantityDistributedComment; }
            set { _quantityDistributedComment = value; }
        }
        /// <summary>
        ///	Quantity in Use
        ///</summary>
        public CQ_DataType quantityInUse 
        {
            get { return _quantityInUse; }
            set { _quantityInUse = value; }
        }
        /// <summary>
        ///	Quantity in Use Method
        /// Value: &apos;C&apos;  SIMILAR TO: Method to Estimate Gestational Age
        ///  Definition: Method used to determine the quantity in use.  Codes from previously defined
        /// HL7 User-defined table 0137 &quot;Methods to Estimate Gestational Age&quot; will be
        /// used.
        /// </summary>
        public ID_DataType quantityInUseMethod 
        {
            get { return _quantityInUseMethod; }
            set { _quantityInUseMethod = value; }
        }
        /// <summary>
        ///	Quantity in Use Comment
        /// SIMILAR TO: Comment: Comment regarding the method of estimation of the gestational age.
        ///  Definition: Comment regarding the method of determining the quantity in use.
        /// </summary>
        public FT_DataType quantityInUseComment 
        {
            get { return _quantityInUseComment; }
            set { _quantityInUseComment = value; }
        }
        /// <summary>
        ///	Number of Product Experience Reports Filed by Facility
        ///</summary>
        public NM_DataType[] numberOfProductExperienceReportsFiledByFacility 
        {
            get { return _numberOfProductExperienceReportsFiledByFacility; }
            set { _numberOfProductExperienceReportsFiledByFacility = value; }
        }
        /// <summary>
        ///	Number of Product Experience Reports Filed by Distributor
        ///</summary>
        public NM_DataType[] numberOfProductExperienceReportsFiledByDistributor 
        {
            get { return _numberOfProductExperienceReportsFiledByDistributor; }
            set { _numberOfProductExperienceReportsFiledByDistributor = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public PSH_Segment()
        {
        }

        /// <summary>
        /// Constructor with string
        /// </summary>
        /// <param name="str">String representing a PSH Segment</param>
        public PSH_Segment( string str )
        {
            // Default separators. Code below relies on encodingChars[REPETITION_SEPERATOR] being the repetition
            // character.
            SegmentParser( str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Constructor with string using the given separators
        /// </summary>
        /// <param name="str">String representing a PSH Segment</param>
        public PSH_Segment( string str, char fieldSeperator, char[] encodingChars )
        {
            // Parser and SegmentToString index encodingChars with REPETITION_SEPERATOR directly.
            // An array too short for that index throws IndexOutOfRangeException when a non-empty
            // repeating field is parsed, or when an array with more than one rendered item is
            // written.
            SegmentParser( str, fieldSeperator, encodingChars );
        }

        /// <summary>
        /// Maps fields by zero-based position, so fields[0] becomes reportType and fields[13] the
        /// distributor counts; an index past 13 matches no branch and is dropped. Example: fields {
        /// "T", "", "D" } sets reportType from "T", leaves reportFormIdentifier untouched and
        /// builds reportDate from "D".
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Repetitions are gathered in lists during the loop and copied to the array properties
            // only after it ends.
            List<NM_DataType> numberOfProductExperienceReportsFiledByFacilityList = new List<NM_DataType>();
            List<NM_DataType> numberOfProductExperienceReportsFiledByDistributorList = new List<NM_DataType>();

            string[] fields = RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < fields.Length; i++)
            {
                // An empty field creates no object, so its property keeps its previous value,
                // which is null on a newly constructed segment.
                if (fields[i] != "")
                {
                    // Only indices 12 and 13 are split into repetitions. Every other field, even
                    // one containing the repetition character, goes whole to one data-type
                    // constructor. Split keeps empty pieces, so "3~~5" yields three NM_DataType
                    // items, the middle one built from an empty string.
                    if (i == 0)
                        this.reportType = new ST_DataType(fields[i], encodingChars, false);
                    else if (i == 1)
                        this.reportFormIdentifier = new ST_DataType(fields[i], encodingChars, false);
                    else if (i == 2)
                        this.reportDate = new DTM_DataType(fields[i], encodingChars, false);
                    else if (i == 3)
                        this.reportIntervalStartDate = new DTM_DataType(fields[i], encodingChars, false);
                    else if (i == 4)
                        this.reportIntervalEndDate = new DTM_DataType(fields[i], encodingChars, false);
                    else if (i == 5)
                        this.quantityManufactured = new CQ_DataType(fields[i], encodingChars, false);
                    else if (i == 6)
                        this.quantityDistributed = new CQ_DataType(fields[i], encodingChars, false);
                    else if (i == 7)
                        this.quantityDistributedMethod = new ID_DataType(fields[i], encodingChars, false);
                    else if (i == 8)
                        this.quantityDistributedComment = new FT_DataType(fields[i], encodingChars, false);
                    else if (i == 9)
                        this.quantityInUse = new CQ_DataType(fields[i], encodingChars, false);
                    else if (i == 10)
                        this.quantityInUseMethod = new ID_DataType(fields[i], encodingChars, false);
                    else if (i == 11)
                        this.quantityInUseComment = new FT_DataType(fields[i], encodingChars, false);
                    else if (i == 12)
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            numberOfProductExperienceReportsFiledByFacilityList.Add(new NM_DataType(rep, encodingChars, false));
                    else if (i == 13)
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            numberOfProductExperienceReportsFiledByDistributorList.Add(new NM_DataType(rep, encodingChars, false));
                }
            }
            // Both arrays are always assigned. An absent or empty field therefore leaves a
            // zero-length array rather than null, and SegmentToString writes that the same as
            // null.
            this.numberOfProductExperienceReportsFiledByFacility = numberOfProductExperienceReportsFiledByFacilityList.ToArray();
            this.numberOfProductExperienceReportsFiledByDistributor = numberOfProductExperienceReportsFiledByDistributorList.ToArray();
        }

        /// <summary>
        /// Builds the text field by field. segment holds confirmed output and field holds
        /// separators for missing fields. A present field adds its own separator and value to field
        /// and then flushes the whole builder, so pending separators land before it and positions
        /// stay aligned. Example: reportFormIdentifier null and reportDate "D" leave "|" pending,
        /// then "||D" is flushed.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder segment = new StringBuilder();
            StringBuilder field = new StringBuilder();
            char fs = fieldSeperator;

            segment.Append("PSH" + fs);
            if (reportType != null)
            {
                field.Append(reportType.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                segment.Append(field);
                field = new StringBuilder();
            }
            // When reportType was missing, nothing was written for it: the separator after the
            // name already marks it. This field then adds only its own separator.
            if (reportFormIdentifier != null)
            {
                // Each later field follows the same shape: add its separator, add the value,
                // flush, then start a new builder so the flushed separators are not written twice.
                field.Append(fs);
                field.Append(reportFormIdentifier.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(fs);
            if (reportDate != null)
            {
                field.Append(fs);
                field.Append(reportDate.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
            {
                // A missing report date writes its separator at once, together with any pending
                // one, so the output always reaches this position. With every property null the
                // result is "PSH|||".
                field.Append(fs);
                segment.Append(field);
                field = new StringBuilder();
            }
            // Example: with reportIntervalStartDate null and reportIntervalEndDate rendering as
            // "E", the builder holds one separator, then gains another plus "E", so "||E" follows
            // the report date.
            if (reportIntervalStartDate != null)
            {
                field.Append(fs);
                field.Append(reportIntervalStartDate.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(fs);
            if (reportIntervalEndDate != null)
            {
                field.Append(fs);
                field.Append(reportIntervalEndDate.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(fs);
            // The block order must match the index order in Parser, because a value's position in
            // the text is all that ties it to a property. Swapping two blocks swaps those
            // properties on a round trip.
            if (quantityManufactured != null)
            {
                field.Append(fs);
                field.Append(quantityManufactured.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(fs);
            if (quantityDistributed != null)
            {
                field.Append(fs);
                field.Append(quantityDistributed.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(fs);
            if (quantityDistributedMethod != null)
            {
                field.Append(fs);
                field.Append(quantityDistributedMethod.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(fs);
            if (quantityDistributedComment != null)
            {
                field.Append(fs);
                field.Append(quantityDistributedComment.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(fs);
            if (quantityInUse != null)
            {
                field.Append(fs);
                field.Append(quantityInUse.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(fs);
            if (quantityInUseMethod != null)
            {
                field.Append(fs);
                field.Append(quantityInUseMethod.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(fs);
            if (quantityInUseComment != null)
            {
                field.Append(fs);
                field.Append(quantityInUseComment.ToString(encodingChars, false));
                segment.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(fs);
            // The field separator is flushed before the repetitions, so the builder is empty when
            // the loop starts and the first repetition gets no leading repetition character.
            if (numberOfProductExperienceReportsFiledByFacility != null && numberOfProductExperienceReportsFiledByFacility.Count() != 0)
            {
                field.Append(fs);
                segment.Append(field);
                field = new StringBuilder();
                foreach (NM_DataType d in numberOfProductExperienceReportsFiledByFacility)
                {
                    // Repetitions after the first are prefixed with encodingChars[REPETITION_SEPERATOR]. Example:
                    // values 3 and 5 become "3~5" with default separators.
                    if (field.Length != 0)
                        field.Append(encodingChars[REPETITION_SEPERATOR]);
                    // An item that renders as empty leaves field empty if it comes first, so the
                    // length check then skips the repetition character for the next item: items ""
                    // and "5" give "5", not "~5".
                    field.Append(d.ToString(encodingChars, false));
                }
                segment.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(fs);
            // If both arrays are null or empty, the separators pending since the last present
            // field stay in field and are never written.
            if (numberOfProductExperienceReportsFiledByDistributor != null && numberOfProductExperienceReportsFiledByDistributor.Count() != 0)
            {
                field.Append(fs);
                segment.Append(field);
                field = new StringBuilder();
                foreach (NM_DataType d in numberOfProductExperienceReportsFiledByDistributor)
                {
                    if (field.Length != 0)
                        field.Append(encodingChars[REPETITION_SEPERATOR]);
                    field.Append(d.ToString(encodingChars, false));
                }
                segment.Append(field);
                field = new StringBuilder();
            }
            else
                field.Append(fs);
            // Separators still left in field belong to trailing missing fields and are discarded.
            // Example: with only reportType "A" set, the result is "PSH|A||", not a separator for
            // every one of the fourteen positions.
            return segment.ToString();
        }
        
    }
}
