/*
 * Holds a batch header segment as fourteen typed fields and converts between that object and its
 * delimited text. The string constructors pass the text and delimiters to the base class's
 * SegmentParser. Parser, the override that receives them, splits the text and assigns fields by
 * position. SegmentToString walks the same fourteen fields in the same order to rebuild the text.
 * A field whose piece is empty is never assigned, and the writer treats a null field as empty, so
 * an absent field stays absent in both directions. No field here is split on, or joined with, the
 * repetition character.
 */
using System;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.DataTypes;

  
namespace HL7.Segments
{
    ///<summary>
    /// HL7 2.7: Batch header (BHS) Segment 
    /// </summary>
    public class BHS_Segment : Segment
    {
        ///c=Batch field separator, 
        private ST_DataType batchFieldSeparatorField;
        ///c=Batch encoding characters, 
        private ST_DataType batchEncodingCharactersField;
        ///c=Batch sending application, 
        private HD_DataType batchSendingApplicationField;
        ///c=Batch sending facility
        private HD_DataType batchSendingFacilityField;
        ///c=Batch receiving application
        private HD_DataType batchReceivingApplicationField;
        ///c=Batch receiving facility
        private HD_DataType batchReceivingFacilityField;
        ///c=Batch creation date/time
        private DTM_DataType batchCreationDateTimeField;
        ///c=Batch security
        private ST_DataType batchSecurityField;
        ///c=Batch name/ID/type
        private ST_DataType batchNameIdTypeField;
        ///c=Batch comment
        private ST_DataType batchCommentField;
        ///c=Batch control ID
        private ST_DataType batchControlIdField;
        ///c=Reference batch control ID
        private ST_DataType referenceBatchControlIdField;
        /// <summary>
        /// BHS-13 and BHS-14 hold HD values, filled from split positions 12 and 13 and written as
        /// the last two fields of the segment.
        /// </summary>
        private HD_DataType batchSendingNetworkAddressField;
        /// <summary>
        /// Receiving counterpart of the field above, stored as BHS-14.
        /// </summary>
        private HD_DataType batchReceivingNetworkAddressField;

        /// <summary>
        /// c=Batch field separator
        /// </summary>
        public ST_DataType batchFieldSeparator
        {
            // Plain accessor with no validation; assigning null makes SegmentToString treat BHS-1
            // as empty.
            get { return this.batchFieldSeparatorField; }
            set { this.batchFieldSeparatorField = value; }

        }

        /// <summary>
        /// c=Batch encoding characters
        /// </summary>
        public ST_DataType batchEncodingCharacters
        {
            get { return this.batchEncodingCharactersField; }
            set { this.batchEncodingCharactersField = value; }
        }

        /// <summary>
        /// c=Batch sending application 
        /// </summary>
        public HD_DataType batchSendingApplication
        {
            get { return this.batchSendingApplicationField; }
            set { this.batchSendingApplicationField = value; } 
        }

        /// <summary>
        /// c=Batch sending facility
        /// </summary>
        public HD_DataType batchSendingFacility
        {
            get { return this.batchSendingFacilityField; }
            set { this.batchSendingFacilityField = value; } 
        }

        /// <summary>
        /// c=Batch receiving application
        /// </summary>
        public HD_DataType batchReceivingApplication
        {
            get { return this.batchReceivingApplicationField; }
            set { this.batchReceivingApplicationField = value; } 
        }

        /// <summary>
        /// c=Batch receiving facility
        /// </summary>
        public HD_DataType batchReceivingFacility
        {
            get { return this.batchReceivingFacilityField; }
            set { this.batchReceivingFacilityField = value; } 
        }

        /// <summary>
        /// c=Batch creation date/time
        /// </summary>
        public DTM_DataType batchCreationDateTime
        {
            get { return this.batchCreationDateTimeField; }
            set { this.batchCreationDateTimeField = value; }
        }

        /// <summary>
        /// c=Batch security
        /// </summary>
        public ST_DataType batchSecurity
        {
            get { return this.batchSecurityField; }
            set { this.batchSecurityField = value; } 
        }

        /// <summary>
        /// c=Batch name/ID/type
        /// </summary>
        public ST_DataType batchNameIdType
        {
            get { return this.batchNameIdTypeField; }
            set { this.batchNameIdTypeField = value; }
        }
        /// <summary>
        /// c=Batch comment
        /// </summary>
        public ST_DataType batchComment
        {
            get { return this.batchCommentField; }
            set { this.batchCommentField = value; }
        }
        /// <summary>
        /// c=Batch control ID
        /// </summary>
        public ST_DataType batchControlId
        {
            get { return this.batchControlIdField; }
            set { this.batchControlIdField = value; } 
        }
        /// <summary>
        /// c=Reference batch control ID
        /// </summary>
        public ST_DataType referenceBatchControlId
        {
            get { return this.referenceBatchControlIdField; } 
            set { this.referenceBatchControlIdField = value; } 
        }
        /// <summary>
        /// Exposes BHS-13. Like the other accessors it stores the reference as given, so setting it
        /// to null drops the field from the output.
        /// </summary>
        public HD_DataType batchSendingNetworkAddress
        {
            get { return this.batchSendingNetworkAddressField; } 
            set { this.batchSendingNetworkAddressField = value; } 
        }
        /// <summary>
        /// Exposes BHS-14, the last field SegmentToString writes; when it is null, no separator for
        /// it appears in the output.
        /// </summary>
        public HD_DataType batchReceivingNetworkAddress
        {
            get { return this.batchReceivingNetworkAddressField; }
            set { this.batchReceivingNetworkAddressField = value; } 
        }



        /// <summary>
        /// Initializes a new instance of BHS_Segment.
        /// </summary>
        public BHS_Segment() { }

        /// <summary>
        /// Initializes a new instance of BHS_Segment using the request string.
        /// FieldSeperator = '|'
        /// EncodingChar = '^~\&'
        /// </summary>
        /// <param name="str">The BHS string which is to be set.</param>
        public BHS_Segment(string str)
        {
            // Uses '|' as the field separator and '^', '~', '\\', '&' as the encoding characters,
            // in that array order. The order matters because the segment types index this array by
            // position, for example the repetition character through REPETITION_SEPERATOR.
            base.SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// Initializes a new instance of BHS_Segment using the request string.
        /// </summary>
        /// <param name="fieldSeperator">Field seperator can not be '\0'.</param>
        /// <param name="encodingChars">Encoding chars can not be null.</param>
        public BHS_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            // Passes the caller's separator and encoding array to the base parser unchanged, so
            // the caller chooses both delimiters.
            base.SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Maps split positions to fields: piece i goes to BHS-(i+1), so position 0 fills BHS-1 and
        /// position 13 fills BHS-14. Pieces past position 13 are ignored, and a piece missing at
        /// the end leaves its field unassigned. Every field constructor gets the same encodingChars
        /// array and the same false argument.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Position 0 of this array is taken as BHS-1. The index tests below assume
            // RemoveSegHeadAndSplit has already removed the segment name.
            string[] tempStr = base.RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < tempStr.Length; i++)
            {
                // An empty piece, as between two adjacent separators, is skipped. That field stays
                // unassigned rather than holding an empty ST, HD or DTM object.
                if (tempStr[i] != "")
                {
                    // The chain tests i against 0 to 13 in turn. The type depends on the field: HD
                    // for applications, facilities and network addresses, DTM for the creation
                    // time, and ST for the rest.
                    if (i == 0)
                        this.batchFieldSeparator = new ST_DataType(tempStr[i], encodingChars, false);
                    else if (i == 1)
                        this.batchEncodingCharacters = new ST_DataType(tempStr[i], encodingChars, false);
                    else if (i == 2)
                        this.batchSendingApplication = new HD_DataType(tempStr[i], encodingChars, false);
                    else if (i == 3)
                        this.batchSendingFacility = new HD_DataType(tempStr[i], encodingChars, false);
                    else if (i == 4)
                        this.batchReceivingApplication = new HD_DataType(tempStr[i], encodingChars, false);
                    else if (i == 5)
                        this.batchReceivingFacility = new HD_DataType(tempStr[i], encodingChars, false);
                    else if (i == 6)
                        this.batchCreationDateTime = new DTM_DataType(tempStr[i], encodingChars, false);
                    else if (i == 7)
                        this.batchSecurity = new ST_DataType(tempStr[i], encodingChars, false);
                    else if (i == 8)
                        this.batchNameIdType = new ST_DataType(tempStr[i], encodingChars, false);
                    else if (i == 9)
                        this.batchComment = new ST_DataType(tempStr[i], encodingChars, false);
                    else if (i == 10)
                        this.batchControlId = new ST_DataType(tempStr[i], encodingChars, false);
                    else if (i == 11)
                        this.referenceBatchControlId = new ST_DataType(tempStr[i], encodingChars, false);
                    else if (i == 12)
                        this.batchSendingNetworkAddress = new HD_DataType(tempStr[i], encodingChars, false);
                    else if (i == 13)
                        this.batchReceivingNetworkAddress = new HD_DataType(tempStr[i], encodingChars, false);
                }
            }
        }

        /// <summary>
        /// Builds the text by appending each field after its separator, from BHS-1 to BHS-14. From
        /// BHS-3 on, a null field's separator waits in tempStr and reaches str only when a later
        /// field is written, so trailing empty fields add no separators. Example with '|' and only
        /// BHS-11 = X: 'BHS|', then '|' for the null BHS-2, then eight pending separators for BHS-3
        /// to BHS-10 flushed with '|X'. That gives 'BHS||' followed by nine '|' and X. BHS-12 to
        /// BHS-14 only leave pending separators, which are discarded.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // str is the finished output; tempStr collects one field's text plus any separators
            // still pending from earlier null fields.
            StringBuilder str = new StringBuilder();
            StringBuilder tempStr = new StringBuilder();
            char fs = fieldSeperator;

            // The separator after the segment name opens BHS-1, so the BHS-1 branch adds no
            // separator of its own.
            str.Append("BHS" + fs);
            //1. Batch Field Separator R ST (1..1)
            if (this.batchFieldSeparator != null)
            {
                // BHS-1 goes straight after 'BHS' and its separator. tempStr is emptied afterwards
                // so the next field starts with nothing pending.
                tempStr.Append(this.batchFieldSeparator.ToString(encodingChars, false));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
            {
                // A null BHS-1 writes nothing; its separator was already written after "BHS".
                // Unlike the later fields, a null BHS-2 writes its separator into str immediately
                // instead of leaving it pending.
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            //2. Batch Encoding Characters R ST (1..1)
            if (this.batchEncodingCharacters != null)
            {
                // From BHS-2 onward each written field is its separator followed by its value.
                // tempStr is empty here because both BHS-1 branches reset it.
                tempStr.Append(fs);
                tempStr.Append(this.batchEncodingCharacters.ToString(encodingChars, false));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
            {
                tempStr.Append(fs);
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            //3. Batch Sending Application O B HD (1..1)
            if (this.batchSendingApplication != null)
            {
                // Appending tempStr flushes any pending separators together with this field, which
                // keeps later fields at the right position. For BHS-3 nothing is pending, because
                // both BHS-2 branches flush.
                tempStr.Append(fs);
                tempStr.Append(this.batchSendingApplication.ToString(encodingChars, false));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
            {
                // A null BHS-3 adds only a pending separator, which reaches the output only if
                // some later field is non-null.
                tempStr.Append(fs);
            }
            //4. Batch Sending Facility O B HD (1..1)
            if (this.batchSendingFacility != null)
            {
                tempStr.Append(fs);
                tempStr.Append(this.batchSendingFacility.ToString(encodingChars, false));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
            {
                tempStr.Append(fs);
            }
            //5. Batch Receiving Application O B HD (1..1)
            if (this.batchReceivingApplication != null)
            {
                tempStr.Append(fs);
                tempStr.Append(this.batchReceivingApplication.ToString(encodingChars, false));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
            {
                tempStr.Append(fs);
            }
            //6. Batch Receiving Facility O B HD (1..1)
            if (this.batchReceivingFacility != null)
            {
                tempStr.Append(fs);
                tempStr.Append(this.batchReceivingFacility.ToString(encodingChars, false));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
            {
                tempStr.Append(fs);
            }
            //7. Batch Creation Date/Time O B TS (1..1)
            if (this.batchCreationDateTime != null)
            {
                // BHS-7 is stored as DTM; its text comes from DTM_DataType.ToString, and the
                // separators pending before it are flushed the same way as for the other fields.
                tempStr.Append(fs);
                tempStr.Append(this.batchCreationDateTime.ToString(encodingChars, false));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
            {
                tempStr.Append(fs);
            }
            //8. Batch Security O B ST (1..1)
            if (this.batchSecurity != null)
            {
                tempStr.Append(fs);
                tempStr.Append(this.batchSecurity.ToString(encodingChars, false));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
            {
                tempStr.Append(fs);
            }
            //9. Batch Name/ID/Type O B ST Y (0..*)
            if (this.batchNameIdType != null)
            {
                // BHS-9 is held and written as one ST value; nothing here splits it on, or joins
                // it with, the repetition character.
                tempStr.Append(fs);
                tempStr.Append(this.batchNameIdType.ToString(encodingChars, false));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
            {
                tempStr.Append(fs);
            }
            //10. Batch Comment O B ST (1..1) 
            if (this.batchComment != null)
            {
                tempStr.Append(fs);
                tempStr.Append(this.batchComment.ToString(encodingChars, false));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
            {
                tempStr.Append(fs);
            }
            //11. Batch Control ID O B ST (1..1) 
            if (this.batchControlId != null)
            {
                tempStr.Append(fs);
                tempStr.Append(this.batchControlId.ToString(encodingChars, false));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
            {
                tempStr.Append(fs);
            }
            //12. Reference Batch Control ID Optional O ST (1..1) 
            if (this.referenceBatchControlId != null)
            {
                tempStr.Append(fs);
                tempStr.Append(this.referenceBatchControlId.ToString(encodingChars, false));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
            {
                tempStr.Append(fs);
            }
            //13. Batch Sending Network Address Optional B HD (1..1) 0362
            if (this.batchSendingNetworkAddress != null)
            {
                tempStr.Append(fs);
                tempStr.Append(this.batchSendingNetworkAddress.ToString(encodingChars, false));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
            {
                tempStr.Append(fs);
            }
            //14. Batch Receiving Network Address Optional B HD (1..1) 0362
            if (this.batchReceivingNetworkAddress != null)
            {
                // BHS-14 is the last field. If it is null, its separator and any still pending
                // stay in tempStr and are never appended.
                tempStr.Append(fs);
                tempStr.Append(this.batchReceivingNetworkAddress.ToString(encodingChars, false));
                str.Append(tempStr);
                tempStr = new StringBuilder();
            }
            else
            {
                tempStr.Append(fs);
            }

            // Only str is returned, so separators left in tempStr for trailing null fields are
            // dropped. A segment with every field null returns 'BHS' followed by two separators.
            return str.ToString();
        }


    }



}
