/*
 * Parses and writes AIP segments: twelve fields, each stored as a typed HL7 data value. Parser
 * splits the segment text on the field separator and maps each non-empty field to its property by
 * position. Field 3 is split further on the repetition character into an array. SegmentToString
 * rebuilds the text in the same order. It defers the separators of empty fields until a later
 * field has a value, so trailing empty fields are dropped. The constructors either take explicit
 * separators or default to '|' and ^~\&, then hand off to the inherited SegmentParser.
 */
namespace HL7.Segments
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    ///<summary>
    /// Defines a AIP_Segment which is of type Segment
    ///</summary>    
    public class AIP_Segment : Segment
    {
        /// <summary>
        /// The segment name; SegmentToString writes the same three letters as a literal.
        /// </summary>
        public const string TypeCode = "AIP";
        /// <summary>
        /// Backing fields for the AIP properties, in field order: _setIdAip holds field 1 and
        /// _fillerStatusCode holds field 12.
        /// </summary>
        private HL7.DataTypes.SI_DataType _setIdAip;
        private HL7.DataTypes.ID_DataType _segmentActionCode;
        /// <summary>
        /// Null after the default constructor; Parser always sets it to an array, empty when field
        /// 3 is blank.
        /// </summary>
        private HL7.DataTypes.XCN_DataType[] _personnelResourceId;
        private HL7.DataTypes.CWE_DataType _resourceType;
        private HL7.DataTypes.CWE_DataType _resourceGroup;
        private HL7.DataTypes.DTM_DataType _startDateTime;
        private HL7.DataTypes.NM_DataType _startDateTimeOffset;
        private HL7.DataTypes.CNE_DataType _startDateTimeOffsetUnits;
        private HL7.DataTypes.NM_DataType _duration;
        private HL7.DataTypes.CNE_DataType _durationUnits;
        private HL7.DataTypes.CWE_DataType _allowSubstitutionCode;
        private HL7.DataTypes.CWE_DataType _fillerStatusCode;

        ///<summary>
        /// Get/Set for setIdAip: Set ID - AIP
        ///</summary>
        public HL7.DataTypes.SI_DataType setIdAip {
            get { return this._setIdAip; }
            set { this._setIdAip = value; }
        }
        
        ///<summary>
        /// Get/Set for segmentActionCode: Segment Action Code
        ///</summary>
        public HL7.DataTypes.ID_DataType segmentActionCode {
            get { return this._segmentActionCode; }
            set { this._segmentActionCode = value; }
        }
        
        ///<summary>
        /// Get/Set for personnelResourceId: Personnel Resource ID
        ///</summary>
        public HL7.DataTypes.XCN_DataType[] personnelResourceId {
            get { return this._personnelResourceId; }
            set { this._personnelResourceId = value; }
        }
        
        ///<summary>
        /// Get/Set for resourceType: Resource Type
        ///</summary>
        public HL7.DataTypes.CWE_DataType resourceType {
            get { return this._resourceType; }
            set { this._resourceType = value; }
        }
        
        ///<summary>
        /// Get/Set for resourceGroup: Resource Group
        ///</summary>
        public HL7.DataTypes.CWE_DataType resourceGroup {
            get { return this._resourceGroup; }
            set { this._resourceGroup = value; }
        }
        
        ///<summary>
        /// Get/Set for startDateTime: Start Date/Time
        ///</summary>
        public HL7.DataTypes.DTM_DataType startDateTime {
            get { return this._startDateTime; }
            set { this._startDateTime = value; }
        }
        
        ///<summary>
        /// Get/Set for startDateTimeOffset: Start Date/Time Offset
        ///</summary>
        public HL7.DataTypes.NM_DataType startDateTimeOffset {
            get { return this._startDateTimeOffset; }
            set { this._startDateTimeOffset = value; }
        }
        
        ///<summary>
        /// Get/Set for startDateTimeOffsetUnits: Start Date/Time Offset Units
        ///</summary>
        public HL7.DataTypes.CNE_DataType startDateTimeOffsetUnits {
            get { return this._startDateTimeOffsetUnits; }
            set { this._startDateTimeOffsetUnits = value; }
        }
        
        ///<summary>
        /// Get/Set for duration: Duration
        ///</summary>
        public HL7.DataTypes.NM_DataType duration {
            get { return this._duration; }
            set { this._duration = value; }
        }
        
        ///<summary>
        /// Get/Set for durationUnits: Duration Units
        ///</summary>
        public HL7.DataTypes.CNE_DataType durationUnits {
            get { return this._durationUnits; }
            set { this._durationUnits = value; }
        }
        
        ///<summary>
        /// Get/Set for allowSubstitutionCode: Allow Substitution Code
        ///</summary>
        public HL7.DataTypes.CWE_DataType allowSubstitutionCode {
            get { return this._allowSubstitutionCode; }
            set { this._allowSubstitutionCode = value; }
        }
        
        ///<summary>
        /// Get/Set for fillerStatusCode: Filler Status Code
        ///</summary>
        public HL7.DataTypes.CWE_DataType fillerStatusCode {
            get { return this._fillerStatusCode; }
            set { this._fillerStatusCode = value; }
        }
        
        ///<summary>
        /// Constuctor for AIP_Segment class
        ///</summary>
        public AIP_Segment() : 
                base()
        {
        }

        public AIP_Segment(string str)
        {
            // (char)124 is '|', the usual HL7 field separator, and the array holds the default
            // component, repetition, escape and subcomponent characters in that order.
            SegmentParser( str, (char)124 , new char[]{'^','~','\\','&'});
        }
        
        public AIP_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            // Takes the separators from the caller, for example the ones read from the enclosing
            // message's MSH.
            SegmentParser( str, fieldSeperator, encodingChars );    
        }
        
        /// <summary>
        /// Parser method for AIP_Segment class
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars){
            // Collects the Personnel Resource ID values before they are stored in the array
            // property. Each repetition of field 2 is added as its own XCN element.
            List<HL7.DataTypes.XCN_DataType> personnelResourceIdList = new List<HL7.DataTypes.XCN_DataType>();
            // The returned array starts at field 1, so fields[0] is Set ID and fields[11] is
            // Filler Status Code; entries past index 11 are ignored.
            string[] fields = RemoveSegHeadAndSplit(str, fieldSeperator); 
                
            for(int i = 0; i < fields.Length; i++) {
               // Empty fields are skipped, so a blank field and a missing one both leave the
               // property unchanged, which is null on a fresh instance.
               if(fields[i] != "") {
                    if(i == 0) {
                        this.setIdAip = new HL7.DataTypes.SI_DataType(fields[i], encodingChars, false);
                    } else  if(i == 1) {
                        this.segmentActionCode = new HL7.DataTypes.ID_DataType(fields[i], encodingChars, false);
                    } else  if(i == 2) {
                        // Each piece between repetition characters becomes its own XCN. "A~B"
                        // yields two elements, and "A~~B" yields three, the middle one built from
                        // an empty string.
                        foreach(string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) {
                            personnelResourceIdList.Add(new HL7.DataTypes.XCN_DataType(rep, encodingChars, false));
                        }
                    } else  if(i == 3) {
                        this.resourceType = new HL7.DataTypes.CWE_DataType(fields[i], encodingChars, false);
                    } else  if(i == 4) {
                        this.resourceGroup = new HL7.DataTypes.CWE_DataType(fields[i], encodingChars, false);
                    } else  if(i == 5) {
                        this.startDateTime = new HL7.DataTypes.DTM_DataType(fields[i], encodingChars, false);
                    } else  if(i == 6) {
                        this.startDateTimeOffset = new HL7.DataTypes.NM_DataType(fields[i], encodingChars, false);
                    } else  if(i == 7) {
                        this.startDateTimeOffsetUnits = new HL7.DataTypes.CNE_DataType(fields[i], encodingChars, false);
                    } else  if(i == 8) {
                        this.duration = new HL7.DataTypes.NM_DataType(fields[i], encodingChars, false);
                    } else  if(i == 9) {
                        this.durationUnits = new HL7.DataTypes.CNE_DataType(fields[i], encodingChars, false);
                    } else  if(i == 10) {
                        this.allowSubstitutionCode = new HL7.DataTypes.CWE_DataType(fields[i], encodingChars, false);
                    } else  if(i == 11) {
                        this.fillerStatusCode = new HL7.DataTypes.CWE_DataType(fields[i], encodingChars, false);
                    }
                }
            }
            
            // Assigned after the loop, so the property is an empty array rather than null when
            // field 3 is blank.
            this.personnelResourceId = personnelResourceIdList.ToArray();
        }

        /// <summary>
        /// Retrieves a AIP_Segment's property values as a string
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars){
            StringBuilder sb = new StringBuilder();
            StringBuilder segFields = new StringBuilder();
            
            char fs = fieldSeperator;
            // The name and the first separator are always written, so an AIP with no fields set
            // returns just "AIP|".
            sb.Append("AIP" + fs);
            
            // Build each field and trim off unused trailing delimiters
            if(setIdAip != null) {
                // Field 1 goes straight after the separator written with the segment name, so it
                // carries no separator of its own.
                segFields.Append(setIdAip.ToString(encodingChars, false));
                sb.Append(segFields);
                segFields = new StringBuilder();
            } else {
                // Field 2 supplies its own leading separator, so nothing is queued here.
                segFields = new StringBuilder();
            }
            
            if(segmentActionCode != null) {
                // For each later field the separator is queued in segFields. A present field
                // flushes the queue plus its value into sb, while an absent field only adds to the
                // queue. With only setIdAip "1" and resourceType "X", the output is "AIP|1|||X",
                // which keeps field 4 in its position.
                segFields.Append(fs);
                segFields.Append(segmentActionCode.ToString(encodingChars, false));
                sb.Append(segFields);
                segFields = new StringBuilder();
            } else {
                segFields.Append(fs);
            }
            
            // Repetitions are joined with encodingChars[REPETITION_SEPERATOR], the repetition character (default
            // '~'). An empty array is treated the same as null.
            if(personnelResourceId != null && personnelResourceId.Count() > 0) {
                // The queued separators and field 3's own separator are flushed first, and
                // segFields is reset, so it holds only the repetitions.
                segFields.Append(fs);
                sb.Append(segFields);
                segFields = new StringBuilder();
                foreach(var mt in personnelResourceId)
				{
					// segFields is empty for the first repetition, so only the second and later
					// ones get a repetition character in front.
					if(segFields.Length > 0) {
					    segFields.Append(encodingChars[REPETITION_SEPERATOR]);
					}
					segFields.Append(mt.ToString(encodingChars, false));
				}
                sb.Append(segFields);
                segFields = new StringBuilder();
            } else {
                segFields.Append(fs);
            }
            
            if(resourceType != null) {
                segFields.Append(fs);
                segFields.Append(resourceType.ToString(encodingChars, false));
                sb.Append(segFields);
                segFields = new StringBuilder();
            } else {
                segFields.Append(fs);
            }
            
            if(resourceGroup != null) {
                segFields.Append(fs);
                segFields.Append(resourceGroup.ToString(encodingChars, false));
                sb.Append(segFields);
                segFields = new StringBuilder();
            } else {
                segFields.Append(fs);
            }
            
            if(startDateTime != null) {
                segFields.Append(fs);
                segFields.Append(startDateTime.ToString(encodingChars, false));
                sb.Append(segFields);
                segFields = new StringBuilder();
            } else {
                segFields.Append(fs);
            }
            
            if(startDateTimeOffset != null) {
                segFields.Append(fs);
                segFields.Append(startDateTimeOffset.ToString(encodingChars, false));
                sb.Append(segFields);
                segFields = new StringBuilder();
            } else {
                segFields.Append(fs);
            }
            
            if(startDateTimeOffsetUnits != null) {
                segFields.Append(fs);
                segFields.Append(startDateTimeOffsetUnits.ToString(encodingChars, false));
                sb.Append(segFields);
                segFields = new StringBuilder();
            } else {
                segFields.Append(fs);
            }
            
            if(duration != null) {
                segFields.Append(fs);
                segFields.Append(duration.ToString(encodingChars, false));
                sb.Append(segFields);
                segFields = new StringBuilder();
            } else {
                segFields.Append(fs);
            }
            
            if(durationUnits != null) {
                segFields.Append(fs);
                segFields.Append(durationUnits.ToString(encodingChars, false));
                sb.Append(segFields);
                segFields = new StringBuilder();
            } else {
                segFields.Append(fs);
            }
            
            if(allowSubstitutionCode != null) {
                segFields.Append(fs);
                segFields.Append(allowSubstitutionCode.ToString(encodingChars, false));
                sb.Append(segFields);
                segFields = new StringBuilder();
            } else {
                segFields.Append(fs);
            }
            
            if(fillerStatusCode != null) {
                segFields.Append(fs);
                segFields.Append(fillerStatusCode.ToString(encodingChars, false));
                sb.Append(segFields);
                segFields = new StringBuilder();
            } else {
                // Separators still queued after field 12 are never appended to sb, which drops
                // trailing empty fields from the output.
                segFields.Append(fs);
            }
            
            // Only sb is returned; anything left in segFields is discarded.
            return sb.ToString();
        }
    }
}
