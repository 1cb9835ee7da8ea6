/*
 * Reads and writes the MSH header segment of a delimited message, keeping each field as a typed
 * property. On input, SegmentParser takes the separator from the text, doubles it so that split
 * positions match field numbers, and passes the text to the base parsing. Parser then maps each
 * split value by position to a property and gathers repeating fields into arrays. On output,
 * ToString() picks the separator and encoding characters from the segment's own fields.
 * SegmentToString builds the field text, and ToString(char, char[]) trims the two extra characters
 * after "MSH".
 */
using System.Collections.Generic;
using HL7.DataTypes;
using System;
using System.Linq;
using System.Text;


namespace HL7.Segments
{
	/// <summary>
	/// A null property means the field was blank in the parsed text or was never set in code.
	/// SegmentToString writes a null property as an empty slot, or leaves it out when it falls at
	/// the end.
	/// </summary>
	public class MSH_Segment : Segment
	{
        /// <summary>
        /// After parsing, this is always a new one-character ST_DataType set by SegmentParser.
        /// ToString() uses it as the output separator only when its text is exactly one character
        /// long.
        /// </summary>
        public ST_DataType fieldSeparator { get; set; }
        /// <summary>
        /// When set, ToString() uses its characters, in order, as the encodingChars array for
        /// output. Their positions therefore decide which character joins repeats.
        /// </summary>
        public ST_DataType encodingCharacters { get; set; }
        public HD_DataType sendingApplication { get; set; }
        public HD_DataType sendingFacility { get; set; }
        public HD_DataType receivingApplication { get; set; }
        public HD_DataType receivingFacility { get; set; }
        public DTM_DataType dateTimeOfMessage { get; set; }
        public ST_DataType security { get; set; }
        public MSG_DataType messageType { get; set; }
        public ST_DataType messageControlId { get; set; }
        public PT_DataType processingId { get; set; }
        public VID_DataType versionId { get; set; }
        public NM_DataType sequenceNumber { get; set; }
        public ST_DataType continuationPointer { get; set; }
        public ID_DataType acceptAcknowledgmentType { get; set; }
        public ID_DataType applicationAcknowledgmentType { get; set; }
        public ID_DataType countryCode { get; set; }
        /// <summary>
        /// After Parser runs this is an array, possibly empty, and never null. SegmentToString
        /// treats an empty array the same as null.
        /// </summary>
        public ID_DataType[] characterSet { get; set; }
        public CWE_DataType principalLanguageOfMessage { get; set; }
        public ID_DataType alternateCharacterSetHandlingScheme { get; set; }
        /// <summary>
        /// Filled from field index 20 in the same way as characterSet. After parsing it is also
        /// never null.
        /// </summary>
        public EI_DataType[] messageProfileIdentifier { get; set; }
        public XON_DataType sendingResponsibleOrganization { get; set; }
        public XON_DataType receivingResponsibleOrganization { get; set; }
        public HD_DataType sendingNetworkAddress { get; set; }
        public HD_DataType receivingNetworkAddress { get; set; }

        /// <summary>
        /// Leaves every field null, so a header can be built in code and then written with
        /// ToString().
        /// </summary>
        public MSH_Segment()
		{
		}
        /// <summary>
        /// Parses with '|' and the default four encoding characters. The text is actually split on
        /// whatever character sits at index 3 of str.
        /// </summary>
        public MSH_Segment(string str)
        {
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&'});
        }
        /// <summary>
        /// The encoding characters passed here are used for parsing as given. The separator used
        /// for splitting still comes from index 3 of str, not from fieldSeperator.
        /// </summary>
        public MSH_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            SegmentParser(str,fieldSeperator,encodingChars);
        }

        /// <summary>
        /// Expects index i of the split to hold field MSH-(i+1). The doubled separator from
        /// SegmentParser is what puts the encoding characters at index 1. Values past index 24
        /// match no branch and are ignored.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // Collects the repeats of the two repeating fields. They become arrays only after the
            // loop ends.
            List<ID_DataType> cS = new List<ID_DataType>();
            List<EI_DataType> mPI = new List<EI_DataType>();
            string[] strs = RemoveSegHeadAndSplit(str, fieldSeperator);

            for (int i = 0; i < strs.Length; i++)
            {
                // A blank entry leaves its property null, including index 0, which the doubled
                // separator leaves empty.
                if (strs[i] != "")
                {
                    if (i == 0) { this.fieldSeparator = new ST_DataType(strs[i], encodingChars ,false); }
                    if (i == 1) { this.encodingCharacters = new ST_DataType(strs[i], encodingChars, false); }
                    if (i == 2) { this.sendingApplication = new HD_DataType(strs[i], encodingChars, false); }
                    if (i == 3) { this.sendingFacility = new HD_DataType(strs[i], encodingChars, false); }
                    if (i == 4) { this.receivingApplication = new HD_DataType(strs[i], encodingChars, false); }
                    if (i == 5) { this.receivingFacility = new HD_DataType(strs[i], encodingChars, false); }
                    if (i == 6) { this.dateTimeOfMessage = new DTM_DataType(strs[i], encodingChars, false); }
                    if (i == 7) { this.security = new ST_DataType(strs[i], encodingChars, false); }
                    if (i == 8) { this.messageType = new MSG_DataType(strs[i], encodingChars, false); }
                    if (i == 9) { this.messageControlId = new ST_DataType(strs[i], encodingChars, false); }
                    if (i == 10) { this.processingId = new PT_DataType(strs[i], encodingChars, false); }
                    if (i == 11) { this.versionId = new VID_DataType(strs[i], encodingChars, false); }
                    if (i == 12) { this.sequenceNumber = new NM_DataType(strs[i], encodingChars, false); }
                    if (i == 13) { this.continuationPointer = new ST_DataType(strs[i], encodingChars, false); }
                    if (i == 14) { this.acceptAcknowledgmentType = new ID_DataType(strs[i], encodingChars, false); }
                    if (i == 15) { this.applicationAcknowledgmentType = new ID_DataType(strs[i], encodingChars, false); }
                    if (i == 16) { this.countryCode = new ID_DataType(strs[i], encodingChars, false); }
                    // The field is split on encodingChars[REPETITION_SEPERATOR], so each repeated character set
                    // becomes one entry.
                    if (i == 17) { foreach (string rep in strs[i].Split(encodingChars[REPETITION_SEPERATOR])) { cS.Add(new ID_DataType(rep, encodingChars, false)); } }
                    if (i == 18) { this.principalLanguageOfMessage = new CWE_DataType(strs[i], encodingChars, false); }
                    if (i == 19) { this.alternateCharacterSetHandlingScheme = new ID_DataType(strs[i], encodingChars, false); }
                    // MSH-21 repeats are split the same way as index 17, with each piece parsed as
                    // an EI_DataType.
                    if (i == 20) { foreach (string rep in strs[i].Split(encodingChars[REPETITION_SEPERATOR])) { mPI.Add(new EI_DataType(rep, encodingChars, false)); } }
                    if (i == 21) { this.sendingResponsibleOrganization = new XON_DataType(strs[i], encodingChars, false); }
                    if (i == 22) { this.receivingResponsibleOrganization = new XON_DataType(strs[i], encodingChars, false); }
                    if (i == 23) { this.sendingNetworkAddress = new HD_DataType(strs[i], encodingChars, false); }
                    if (i == 24) { this.receivingNetworkAddress = new HD_DataType(strs[i], encodingChars, false); }
                }
            }

            // These are assigned even when nothing was read, so an absent repeating field ends up
            // as an empty array rather than null.
            this.characterSet = cS.ToArray();
            this.messageProfileIdentifier = mPI.ToArray();
        }

        /// <summary>
        /// Writes "MSH" and then every field in order, each with a leading separator. seg holds
        /// separators that are not yet written. A null optional field only adds its separator to
        /// seg, and that separator reaches str when a later field is written. For example, a null
        /// sendingApplication followed by sendingFacility "FAC" gives seg "|", then "||FAC", which
        /// is written in one step. A null encodingCharacters, dateTimeOfMessage, messageType,
        /// messageControlId, processingId or versionId flushes seg at once, so those slots always
        /// appear.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder str = new StringBuilder();
            StringBuilder seg = new StringBuilder();

            char seperator = fieldSeperator;
            // The MSH-1 slot below gets no leading separator. With '|' as the separator and
            // fieldSeparator "|", str becomes "MSH||", and then "MSH|||^~\&" after the encoding
            // characters are added.
            str.Append("MSH" + seperator);

            if (this.fieldSeparator != null)
            {
                seg.Append(this.fieldSeparator.ToString(encodingChars, false));
                str.Append(seg);
                seg = new StringBuilder();
            }
            else
            {
                seg.Append(seperator);
                str.Append(seg);
                seg = new StringBuilder();
            }

            if (encodingCharacters != null)
            {
                seg.Append(seperator);
                seg.Append(encodingCharacters.ToString(encodingChars, false));
                str.Append(seg);
                seg = new StringBuilder();
            }
            else
            {
                seg.Append(seperator);
                str.Append(seg);
                seg = new StringBuilder();
            }

            if (this.sendingApplication != null)
            {
                seg.Append(seperator);
                seg.Append(sendingApplication.ToString(encodingChars, false));
                str.Append(seg);
                seg = new StringBuilder();
            }
            else
            {
                // Only seg gets the separator here. It stays pending until a later field flushes
                // it, or it is dropped at the end.
                seg.Append(seperator);
            }

            if (this.sendingFacility != null)
            {
                seg.Append(seperator);
                seg.Append(sendingFacility.ToString(encodingChars, false));
                str.Append(seg);
                seg = new StringBuilder();
            }
            else
            {
                seg.Append(seperator);
            }

            if (this.receivingApplication != null)
            {
                seg.Append(seperator);
                seg.Append(receivingApplication.ToString(encodingChars, false));
                str.Append(seg);
                seg = new StringBuilder();
            }
            else
            {
                seg.Append(seperator);
            }

            if (this.receivingFacility != null)
            {
                seg.Append(seperator);
                seg.Append(receivingFacility.ToString(encodingChars, false));
                str.Append(seg);
                seg = new StringBuilder();
            }
            else
            {
                seg.Append(seperator);
            }

            if (this.dateTimeOfMessage != null)
            {
                seg.Append(seperator);
                seg.Append(dateTimeOfMessage.ToString(encodingChars, false));
                str.Append(seg);
                seg = new StringBuilder();
            }
            else
            {
                // Flushing here keeps every slot up to MSH-7 in the output, even when the optional
                // fields before it are null.
                seg.Append(seperator);
                str.Append(seg);
                seg = new StringBuilder();
            }

            if (security != null)
            {
                seg.Append(seperator);
                seg.Append(security.ToString(encodingChars, false));
                str.Append(seg);
                seg = new StringBuilder();
            }
            else
            {
                seg.Append(seperator);
            }

            if (messageType != null)
            {
                seg.Append(seperator);
                seg.Append(messageType.ToString(encodingChars, false));
                str.Append(seg);
                seg = new StringBuilder();
            }
            else
            {
                seg.Append(seperator);
                str.Append(seg);
                seg = new StringBuilder();
            }

            if (messageControlId != null)
            {
                seg.Append(seperator);
                seg.Append(messageControlId.ToString(encodingChars, false));
                str.Append(seg);
                seg = new StringBuilder();
            }
            else
            {
                seg.Append(seperator);
                str.Append(seg);
                seg = new StringBuilder();
            }

            if (processingId != null)
            {
                seg.Append(seperator);
                seg.Append(processingId.ToString(encodingChars, false));
                str.Append(seg);
                seg = new StringBuilder();
            }
            else
            {
                seg.Append(seperator);
                str.Append(seg);
                seg = new StringBuilder();
            }

            if (versionId != null)
            {
                seg.Append(seperator);
                seg.Append(versionId.ToString(encodingChars, false));
                str.Append(seg);
                seg = new StringBuilder();
            }
            else
            {
                seg.Append(seperator);
                str.Append(seg);
                seg = new StringBuilder();
            }

            if (sequenceNumber != null)
            {
                seg.Append(seperator);
                seg.Append(sequenceNumber.ToString(encodingChars, false));
                str.Append(seg);
                seg = new StringBuilder();
            }
            else
            {
                // Like the other optional fields, a null sequence number adds a pending separator
                // and writes nothing yet.
                seg.Append(seperator);
            }

            if (continuationPointer != null)
            {
                seg.Append(seperator);
                seg.Append(continuationPointer.ToString(encodingChars, false));
                str.Append(seg);
                seg = new StringBuilder();
            }
            else
            {
                seg.Append(seperator);
            }

            if (acceptAcknowledgmentType != null)
            {
                seg.Append(seperator);
                seg.Append(acceptAcknowledgmentType.ToString(encodingChars, false));
                str.Append(seg);
                seg = new StringBuilder();
            }
            else
            {
                seg.Append(seperator);
            }

            if (applicationAcknowledgmentType != null)
            {
                seg.Append(seperator);
                seg.Append(applicationAcknowledgmentType.ToString(encodingChars, false));
                str.Append(seg);
                seg = new StringBuilder();
            }
            else
            {
                seg.Append(seperator);
            }

            if (countryCode != null)
            {
                seg.Append(seperator);
                seg.Append(countryCode.ToString(encodingChars, false));
                str.Append(seg);
                seg = new StringBuilder();
            }
            else
            {
                seg.Append(seperator);
            }

            // Count() comes from System.Linq. An empty array takes the else branch and adds only a
            // pending separator.
            if (characterSet != null && characterSet.Count() != 0)
            {
                // Writes the pending separators together with this field's own separator, so the
                // joined repeats follow directly after them.
                seg.Append(seperator);
                str.Append(seg);
                seg = new StringBuilder();
                foreach (ID_DataType x in characterSet)
                {
                    // encodingChars[REPETITION_SEPERATOR] joins repeats, which is '~' in the default set. The array
                    // must have at least two entries. The separator goes to the output before the
                    // loop so that seg.Length counts only the repeats.
                    if (seg.Length != 0) { seg.Append(encodingChars[REPETITION_SEPERATOR]); }
                    seg.Append(x.ToString(encodingChars, false));
                }
                str.Append(seg);
                seg = new StringBuilder();
            }
            else
            {
                seg.Append(seperator);
            }

            if (principalLanguageOfMessage != null)
            {
                seg.Append(seperator);
                seg.Append(principalLanguageOfMessage.ToString(encodingChars, false));
                str.Append(seg);
                seg = new StringBuilder();
            }
            else
            {
                seg.Append(seperator);
            }

            if (alternateCharacterSetHandlingScheme != null)
            {
                seg.Append(seperator);
                seg.Append(alternateCharacterSetHandlingScheme.ToString(encodingChars, false));
                str.Append(seg);
                seg = new StringBuilder();
            }
            else
            {
                seg.Append(seperator);
            }

            if (messageProfileIdentifier != null && messageProfileIdentifier.Count() != 0)
            {
                // This is the same flush as for characterSet, which leaves seg empty before the
                // repeats are added.
                seg.Append(seperator);
                str.Append(seg);
                seg = new StringBuilder();
                foreach (EI_DataType x in messageProfileIdentifier)
                {
                    // Repeats are joined the same way as the character sets, with
                    // encodingChars[REPETITION_SEPERATOR].
                    if (seg.Length != 0) { seg.Append(encodingChars[REPETITION_SEPERATOR]); }
                    seg.Append(x.ToString(encodingChars, false));
                }
                str.Append(seg);
                seg = new StringBuilder();
            }
            else
            {
                seg.Append(seperator);
            }

            if (sendingResponsibleOrganization != null)
            {
                seg.Append(seperator);
                seg.Append(sendingResponsibleOrganization.ToString(encodingChars, false));
                str.Append(seg);
                seg = new StringBuilder();
            }
            else
            {
                seg.Append(seperator);
            }

            if (receivingResponsibleOrganization != null)
            {
                seg.Append(seperator);
                seg.Append(receivingResponsibleOrganization.ToString(encodingChars, false));
                str.Append(seg);
                seg = new StringBuilder();
            }
            else
            {
                seg.Append(seperator);
            }

            if (sendingNetworkAddress != null)
            {
                seg.Append(seperator);
                seg.Append(sendingNetworkAddress.ToString(encodingChars, false));
                str.Append(seg);
                seg = new StringBuilder();
            }
            else
            {
                seg.Append(seperator);
            }

            // This is the last field. When it is null, its separator and any still pending before
            // it are never written.
            if (receivingNetworkAddress != null)
            {
                seg.Append(seperator);
                seg.Append(receivingNetworkAddress.ToString(encodingChars, false));
                str.Append(seg);
                seg = new StringBuilder();
            }
            else
            {
                seg.Append(seperator);
            }

            // Anything still left in seg is discarded, and this is how trailing empty optional
            // fields are trimmed. For example, if every field after versionId is null, the text
            // ends with the version ID.
            return str.ToString();
        }

        /// <summary>
        /// The defaults are '|' and '^', '~', '\\', '&amp;'. A fieldSeparator whose text is not
        /// exactly one character falls back to '|'. encodingCharacters is used whatever its length.
        /// </summary>
        public override string ToString()
        {
            char seperator = '|';
            char[] encoders = new char[] { '^', '~', '\\', '&' };
            if (fieldSeparator != null && fieldSeparator.stringData.Length == 1) { seperator = fieldSeparator.stringData.ElementAt(0); }
            if (encodingCharacters != null) { encoders = encodingCharacters.stringData.ToCharArray(); }
            return this.ToString(seperator, encoders);
        }


        /// <summary>
        /// Removes two characters starting at index 3. With SegmentToString's layout,
        /// "MSH|||^~\&amp;" becomes "MSH|^~\&amp;", dropping the MSH-1 slot and the separator that
        /// leads MSH-2. The text must be at least five characters long, or Remove throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public override string ToString(char fieldSeperator, char[] encodingChars)
        {
            string str = base.ToString(fieldSeperator, encodingChars);
            return str.Remove(3,2);
        }

        /// <summary>
        /// MSH-1 is the separator character itself, so it has no slot of its own between
        /// separators. Inserting a second copy at index 3 turns "MSH|^~\&amp;|APP" into
        /// "MSH||^~\&amp;|APP". This gives MSH-1 an empty slot and moves the encoding characters to
        /// Parser's index 1. str must have at least four characters, or ElementAt throws.
        /// </summary>
        protected override void SegmentParser(string str, char fieldSeperator, char[] encodingChars)
        {
            char sep = str.ElementAt(3);
            string newStr = str.Insert(3, sep.ToString());
            base.SegmentParser(newStr, sep, encodingChars);
            // This runs after the base call, so it replaces whatever was parsed for index 0. The
            // new value holds sep in both its stringData and its originalDataTypeText.
            this.fieldSeparator = new ST_DataType();
            this.fieldSeparator.stringData = sep.ToString();
            this.fieldSeparator.originalDataTypeText = sep.ToString();
            // Stores the text as given, without the inserted copy of the separator.
            this.originalSegmentText = str;
        }
    }
}
