/*
 * Converts one PRT segment between delimited text and fifteen typed fields, seven of which may
 * repeat and are held as arrays. Parser splits the text after the segment name and builds
 * single-value fields directly. It gathers each repeating field into a list, which becomes an
 * array only after the loop. SegmentToString writes the fields back in the same positional order,
 * joining repetitions with the repetition character from encodingChars. It defers the separators
 * of empty fields until a later field has a value. The index-to-property mapping in Parser and the
 * write order in SegmentToString must stay in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
    /// <summary>
    /// This is a stub class that represents the HL7 message PRT type segment
    ///</summary>
    public class PRT_Segment : Segment
    {

        #region Fields
        /// <summary>
        /// The array fields hold the repetitions of a repeating field in the order they appeared.
        /// Parser always sets them to an array, which is empty when the field was blank.
        /// Single-value fields stay null when their text was empty.
        /// </summary>
        private EI_DataType[] _participationInstanceId;
        private ID_DataType _actionCode;
        private CWE_DataType _actionReason;
        private CWE_DataType _participation;
        private XCN_DataType[] _participationPerson;
        private CWE_DataType _participationPersonProviderType;
        private CWE_DataType _participantOrganizationUnitType;
        private XON_DataType[] _participationOrganization;
        private PL_DataType[] _participantLocation;
        private EI_DataType[] _participationDevice;
        private DTM_DataType _participationBeginDateTimeArrivalTime;
        private DTM_DataType _participationEndDateTimeDepartureTime;
        private CWE_DataType _participationQualitativeDuration;
        private XAD_DataType[] _participationAddress;
        private XTN_DataType[] _participantTelecommunicationAddress;
        #endregion

        #region Properties
        public  EI_DataType[]  participationInstanceId
        {
            get{ return _participationInstanceId; }
            set{ _participationInstanceId = value;}
        }
	
        public  ID_DataType  actionCode
        {
            get{ return _actionCode; }
            set{ _actionCode = value;}
        }
	
        public  CWE_DataType  actionReason
        {
            get{ return _actionReason; }
            set{ _actionReason = value;}
        }
	
        public  CWE_DataType  participation
        {
            get{ return _participation; }
            set{ _participation = value;}
        }
	
        public  XCN_DataType[]  participationPerson
        {
            get{ return _participationPerson; }
            set{ _participationPerson = value;}
        }
	
        public  CWE_DataType  participationPersonProviderType
        {
            get{ return _participationPersonProviderType; }
            set{ _participationPersonProviderType = value;}
        }
	
        public  CWE_DataType  participantOrganizationUnitType
        {
            get{ return _participantOrganizationUnitType; }
            set{ _participantOrganizationUnitType = value;}
        }
	
        public  XON_DataType[]  participationOrganization
        {
            get{ return _participationOrganization; }
            set{ _participationOrganization = value;}
        }
	
        public  PL_DataType[]  participantLocation
        {
            get{ return _participantLocation; }
            set{ _participantLocation = value;}
        }
	
        public  EI_DataType[]  participationDevice
        {
            get{ return _participationDevice; }
            set{ _participationDevice = value;}
        }
	
        public  DTM_DataType  participationBeginDateTimeArrivalTime
        {
            get{ return _participationBeginDateTimeArrivalTime; }
            set{ _participationBeginDateTimeArrivalTime = value;}
        }
	
        public  DTM_DataType  participationEndDateTimeDepartureTime
        {
            get{ return _participationEndDateTimeDepartureTime; }
            set{ _participationEndDateTimeDepartureTime = value;}
        }
	
        public  CWE_DataType  participationQualitativeDuration
        {
            get{ return _participationQualitativeDuration; }
            set{ _participationQualitativeDuration = value;}
        }
	
        public  XAD_DataType[]  participationAddress
        {
            get{ return _participationAddress; }
            set{ _participationAddress = value;}
        }
	
        public  XTN_DataType[]  participantTelecommunicationAddress
        {
            get{ return _participantTelecommunicationAddress; }
            set{ _participantTelecommunicationAddress = value;}
        }
	
        #endregion

        /// <summary>
        /// Initialize an instance of PRT class 
        /// with its default values.
        ///</summary>
        public PRT_Segment()
        {

        }
		

        /// <summary>
        /// Initialize an instance of PRT class using
        /// supplied string, field seperator, and encoding characters.
        ///</summary>
        /// <param name="str">The string that represents the PRT.</param>
        /// <param name="fieldSeperator">The field seperator.</param>
        /// <param name="encodingChars">The encoding chars.</param>
	    public PRT_Segment(string str)
        {
            // Text without explicit delimiters is read with the default field separator and
            // encoding characters given here.
            SegmentParser(str, '|',new char[]{'^','~','\\','&'});
        }
        public PRT_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str, fieldSeperator, encodingChars);
        }


        /// <summary>
        /// Parse the given string into its inner 
        /// details using field and encoding characters.
        /// </summary>
        /// <param name="str">The string that represents the PRT</param>
        /// <param name="fieldSeperator">Field seperator - default is '|'</param>
        /// <param name="encodingChars">Encoding chars - default is{'^', '~', '\\', '&'}</param>
        protected override void  Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // There is one list per repeating field, named by its field index. The lists collect
            // repetitions during the loop and replace the array properties only after it, so a
            // parse never appends to arrays left from an earlier one.
            List<EI_DataType> EI_DataType___list_0 = new List<EI_DataType>();
            List<XCN_DataType> XCN_DataType___list_4 = new List<XCN_DataType>();
            List<XON_DataType> XON_DataType___list_7 = new List<XON_DataType>();
            List<PL_DataType> PL_DataType___list_8 = new List<PL_DataType>();
            List<EI_DataType> EI_DataType___list_9 = new List<EI_DataType>();
            List<XAD_DataType> XAD_DataType___list_13 = new List<XAD_DataType>();
            List<XTN_DataType> XTN_DataType___list_14 = new List<XTN_DataType>();
            // Index 0 is treated as the first field after the header. For example, fields[0] "A~B"
            // yields two EI_DataType entries when '~' is the repetition character.
            string[] fields = this.RemoveSegHeadAndSplit(str, fieldSeperator);
            for (int i = 0; i < fields.Length; i++)
            {
                // Empty fields are skipped. A single-value property then keeps its current value,
                // and a repeating field ends up as an empty array. Indexes above 14 are ignored.
                if (fields[i] != "")
                {
                    // A repeating field is split on encodingChars[REPETITION_SEPERATOR], and each repetition goes
                    // to its own data type instance.
                    if (i == 0)
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            EI_DataType___list_0.Add(new EI_DataType(rep, encodingChars, false));
                    else if (i == 1)
                        actionCode = new ID_DataType(fields[i], encodingChars, false);
                    else if (i == 2)
                        actionReason = new CWE_DataType(fields[i], encodingChars, false);
                    else if (i == 3)
                        participation = new CWE_DataType(fields[i], encodingChars, false);
                    else if (i == 4)
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            XCN_DataType___list_4.Add(new XCN_DataType(rep, encodingChars, false));
                    else if (i == 5)
                        participationPersonProviderType = new CWE_DataType(fields[i], encodingChars, false);
                    else if (i == 6)
                        participantOrganizationUnitType = new CWE_DataType(fields[i], encodingChars, false);
                    else if (i == 7)
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            XON_DataType___list_7.Add(new XON_DataType(rep, encodingChars, false));
                    else if (i == 8)
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            PL_DataType___list_8.Add(new PL_DataType(rep, encodingChars, false));
                    else if (i == 9)
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            EI_DataType___list_9.Add(new EI_DataType(rep, encodingChars, false));
                    else if (i == 10)
                        participationBeginDateTimeArrivalTime = new DTM_DataType(fields[i], encodingChars, false);
                    else if (i == 11)
                        participationEndDateTimeDepartureTime = new DTM_DataType(fields[i], encodingChars, false);
                    else if (i == 12)
                        participationQualitativeDuration = new CWE_DataType(fields[i], encodingChars, false);
                    else if (i == 13)
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            XAD_DataType___list_13.Add(new XAD_DataType(rep, encodingChars, false));
                    else if (i == 14)
                        foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            XTN_DataType___list_14.Add(new XTN_DataType(rep, encodingChars, false));

                }
            }
            // The arrays are assigned unconditionally, so every repeating property is replaced on
            // each parse, even when its field was blank.
            participationInstanceId = EI_DataType___list_0.ToArray();
            participationPerson = XCN_DataType___list_4.ToArray();
            participationOrganization = XON_DataType___list_7.ToArray();
            participantLocation = PL_DataType___list_8.ToArray();
            participationDevice = EI_DataType___list_9.ToArray();
            participationAddress = XAD_DataType___list_13.ToArray();
            participantTelecommunicationAddress = XTN_DataType___list_14.ToArray();
            return;
        }



        /// <summary>
        /// Represent this instance as a string. 
        /// This method is an important part as it controls the output against the input.
        /// i.e. The output against the input format !
        /// </summary>
        /// <returns>A string that represents PRT.</returns>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // str holds confirmed output and nothing is removed from it later. Only text that a
            // field flushes reaches the result.
            StringBuilder str = new StringBuilder();
            // Holds output that is not yet written. A null single-value field only adds its
            // separator here, and the whole buffer is flushed when a later field writes text, so
            // interior empty fields keep their positions and trailing ones vanish. The same
            // builder is also reused to assemble the repetitions of one repeating field.
            StringBuilder fieldWithSecondsComponent = new StringBuilder();
            char seperatorChar = fieldSeperator;
            // The header already ends with a field separator, which is why field 0 writes none of
            // its own.
            str.Append("PRT" + seperatorChar);

            // An empty array is handled like null. For this first field neither case needs a
            // separator, because the header supplies it.
            if (participationInstanceId != null && participationInstanceId.Count() != 0)
            {
                // The buffer is empty here, so this append writes nothing, and the reset leaves a
                // fresh builder for the repetitions.
                str.Append(fieldWithSecondsComponent);
                fieldWithSecondsComponent = new StringBuilder();
                foreach (EI_DataType component in participationInstanceId)
                {
                    // The repetition character goes before every entry except the first, since the
                    // builder was just reset. Entries "A" and "B" become "A~B" when '~' is that
                    // character.
                    if (fieldWithSecondsComponent.Length != 0)
                        fieldWithSecondsComponent.Append(encodingChars[REPETITION_SEPERATOR]);
                    fieldWithSecondsComponent.Append(component.ToString(encodingChars, false));
                }
                str.Append(fieldWithSecondsComponent);
                fieldWithSecondsComponent = new StringBuilder();
            }
            else
            {
                // Nothing is held for an empty first field. The separator after the header already
                // marks it, and the next field adds its own leading separator.
            }

            // A set value flushes any pending separators before its own. Here the buffer is always
            // empty, because field 0 never leaves anything pending.
            if (actionCode != null)
            {
                fieldWithSecondsComponent.Append(seperatorChar);
                fieldWithSecondsComponent.Append(actionCode.ToString(encodingChars, false));
                str.Append(fieldWithSecondsComponent);
                fieldWithSecondsComponent = new StringBuilder();
            }
            else
            {
                // This null branch writes its separator to str at once instead of buffering it, so
                // the output always runs through this position even when every later field is
                // empty. The participation branch below does the same.
                fieldWithSecondsComponent.Append(seperatorChar);
                str.Append(fieldWithSecondsComponent);
                fieldWithSecondsComponent = new StringBuilder();
            }

            if (actionReason != null)
            {
                fieldWithSecondsComponent.Append(seperatorChar);
                fieldWithSecondsComponent.Append(actionReason.ToString(encodingChars, false));
                str.Append(fieldWithSecondsComponent);
                fieldWithSecondsComponent = new StringBuilder();
            }
            else
            {
                // Buffered only: it reaches str together with the next field that writes, which is
                // participation in either of its branches.
                fieldWithSecondsComponent.Append(seperatorChar);
            }

            if (participation != null)
            {
                fieldWithSecondsComponent.Append(seperatorChar);
                fieldWithSecondsComponent.Append(participation.ToString(encodingChars, false));
                str.Append(fieldWithSecondsComponent);
                fieldWithSecondsComponent = new StringBuilder();
            }
            else
            {
                fieldWithSecondsComponent.Append(seperatorChar);
                str.Append(fieldWithSecondsComponent);
                fieldWithSecondsComponent = new StringBuilder();
            }

            // Example: after a null actionReason and participation have flushed "||", entries "X"
            // and "Y" append "|X~Y" when '~' is the repetition character. The leading separator
            // marks index 4.
            if (participationPerson != null && participationPerson.Count() != 0)
            {
                // The pending separators and this field's own separator are flushed first. The
                // builder is then reset so the repetition check below sees only this field's text.
                fieldWithSecondsComponent.Append(seperatorChar);
                str.Append(fieldWithSecondsComponent);
                fieldWithSecondsComponent = new StringBuilder();
                foreach (XCN_DataType component in participationPerson)
                {
                    if (fieldWithSecondsComponent.Length != 0)
                        fieldWithSecondsComponent.Append(encodingChars[REPETITION_SEPERATOR]);
                    fieldWithSecondsComponent.Append(component.ToString(encodingChars, false));
                }
                str.Append(fieldWithSecondsComponent);
                fieldWithSecondsComponent = new StringBuilder();
            }
            else
            {
                // Buffered only, like the other null branches below: it is written with the next
                // set field or dropped at the end.
                fieldWithSecondsComponent.Append(seperatorChar);
            }

            if (participationPersonProviderType != null)
            {
                fieldWithSecondsComponent.Append(seperatorChar);
                fieldWithSecondsComponent.Append(participationPersonProviderType.ToString(encodingChars, false));
                str.Append(fieldWithSecondsComponent);
                fieldWithSecondsComponent = new StringBuilder();
            }
            else
            {
                fieldWithSecondsComponent.Append(seperatorChar);
            }

            if (participantOrganizationUnitType != null)
            {
                fieldWithSecondsComponent.Append(seperatorChar);
                fieldWithSecondsComponent.Append(participantOrganizationUnitType.ToString(encodingChars, false));
                str.Append(fieldWithSecondsComponent);
                fieldWithSecondsComponent = new StringBuilder();
            }
            else
            {
                fieldWithSecondsComponent.Append(seperatorChar);
            }

            if (participationOrganization != null && participationOrganization.Count() != 0)
            {
                // Any separators left pending by null fields 5 and 6 go out here together with
                // this field's own, which keeps the organization entries at index 7.
                fieldWithSecondsComponent.Append(seperatorChar);
                str.Append(fieldWithSecondsComponent);
                fieldWithSecondsComponent = new StringBuilder();
                foreach (XON_DataType component in participationOrganization)
                {
                    if (fieldWithSecondsComponent.Length != 0)
                        fieldWithSecondsComponent.Append(encodingChars[REPETITION_SEPERATOR]);
                    fieldWithSecondsComponent.Append(component.ToString(encodingChars, false));
                }
                str.Append(fieldWithSecondsComponent);
                fieldWithSecondsComponent = new StringBuilder();
            }
            else
            {
                fieldWithSecondsComponent.Append(seperatorChar);
            }

            if (participantLocation != null && participantLocation.Count() != 0)
            {
                fieldWithSecondsComponent.Append(seperatorChar);
                str.Append(fieldWithSecondsComponent);
                fieldWithSecondsComponent = new StringBuilder();
                foreach (PL_DataType component in participantLocation)
                {
                    if (fieldWithSecondsComponent.Length != 0)
                        fieldWithSecondsComponent.Append(encodingChars[REPETITION_SEPERATOR]);
                    fieldWithSecondsComponent.Append(component.ToString(encodingChars, false));
                }
                str.Append(fieldWithSecondsComponent);
                fieldWithSecondsComponent = new StringBuilder();
            }
            else
            {
                fieldWithSecondsComponent.Append(seperatorChar);
            }

            if (participationDevice != null && participationDevice.Count() != 0)
            {
                fieldWithSecondsComponent.Append(seperatorChar);
                str.Append(fieldWithSecondsComponent);
                fieldWithSecondsComponent = new StringBuilder();
                foreach (EI_DataType component in participationDevice)
                {
                    if (fieldWithSecondsComponent.Length != 0)
                        fieldWithSecondsComponent.Append(encodingChars[REPETITION_SEPERATOR]);
                    fieldWithSecondsComponent.Append(component.ToString(encodingChars, false));
                }
                str.Append(fieldWithSecondsComponent);
                fieldWithSecondsComponent = new StringBuilder();
            }
            else
            {
                fieldWithSecondsComponent.Append(seperatorChar);
            }

            // From here to field 12 the single-value fields follow the buffered pattern. A set
            // value flushes all pending separators ahead of its own.
            if (participationBeginDateTimeArrivalTime != null)
            {
                fieldWithSecondsComponent.Append(seperatorChar);
                fieldWithSecondsComponent.Append(participationBeginDateTimeArrivalTime.ToString(encodingChars, false));
                str.Append(fieldWithSecondsComponent);
                fieldWithSecondsComponent = new StringBuilder();
            }
            else
            {
                fieldWithSecondsComponent.Append(seperatorChar);
            }

            if (participationEndDateTimeDepartureTime != null)
            {
                fieldWithSecondsComponent.Append(seperatorChar);
                fieldWithSecondsComponent.Append(participationEndDateTimeDepartureTime.ToString(encodingChars, false));
                str.Append(fieldWithSecondsComponent);
                fieldWithSecondsComponent = new StringBuilder();
            }
            else
            {
                fieldWithSecondsComponent.Append(seperatorChar);
            }

            // Example with only actionCode "AD" and this field "D" set: "PRT|", then "|AD",
            // actionReason buffers "|", and participation flushes "||". Fields 4 to 11 then buffer
            // eight separators, and this field flushes them with its own, giving
            // "PRT||AD|||||||||||D".
            if (participationQualitativeDuration != null)
            {
                fieldWithSecondsComponent.Append(seperatorChar);
                fieldWithSecondsComponent.Append(participationQualitativeDuration.ToString(encodingChars, false));
                str.Append(fieldWithSecondsComponent);
                fieldWithSecondsComponent = new StringBuilder();
            }
            else
            {
                fieldWithSecondsComponent.Append(seperatorChar);
            }

            if (participationAddress != null && participationAddress.Count() != 0)
            {
                fieldWithSecondsComponent.Append(seperatorChar);
                str.Append(fieldWithSecondsComponent);
                fieldWithSecondsComponent = new StringBuilder();
                foreach (XAD_DataType component in participationAddress)
                {
                    if (fieldWithSecondsComponent.Length != 0)
                        fieldWithSecondsComponent.Append(encodingChars[REPETITION_SEPERATOR]);
                    fieldWithSecondsComponent.Append(component.ToString(encodingChars, false));
                }
                str.Append(fieldWithSecondsComponent);
                fieldWithSecondsComponent = new StringBuilder();
            }
            else
            {
                fieldWithSecondsComponent.Append(seperatorChar);
            }

            // This is the last field. When it is empty, its separator stays in the buffer and is
            // discarded at return, so blank trailing fields never appear in the output.
            if (participantTelecommunicationAddress != null && participantTelecommunicationAddress.Count() != 0)
            {
                fieldWithSecondsComponent.Append(seperatorChar);
                str.Append(fieldWithSecondsComponent);
                fieldWithSecondsComponent = new StringBuilder();
                foreach (XTN_DataType component in participantTelecommunicationAddress)
                {
                    if (fieldWithSecondsComponent.Length != 0)
                        fieldWithSecondsComponent.Append(encodingChars[REPETITION_SEPERATOR]);
                    fieldWithSecondsComponent.Append(component.ToString(encodingChars, false));
                }
                str.Append(fieldWithSecondsComponent);
                fieldWithSecondsComponent = new StringBuilder();
            }
            else
            {
                fieldWithSecondsComponent.Append(seperatorChar);
            }

            // Anything left in the buffer is separators for trailing empty fields, and it is not
            // written.
            return str.ToString();
        }
    }
}
