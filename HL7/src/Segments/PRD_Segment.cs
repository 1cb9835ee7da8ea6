/*
 * Converts a PRD segment between its delimited text form and typed field objects, with one
 * property per field. The constructors hand the text to the inherited SegmentParser, and the
 * Parser override holds this segment's field layout. Parser splits the text into fields, splits
 * repeating fields on the repetition character, and builds one data-type object per value.
 * SegmentToString does the reverse: it asks each object to render itself with the same encoding
 * characters and joins the results with the field separator. Both methods map field position to
 * property in the same fixed order, so moving a field in one means moving it in the other.
 */
using HL7.DataTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Segments
{
    public class PRD_Segment : Segment
    {
        /// <summary>
        /// Same text as the literal written at the start of SegmentToString's output, but changing
        /// one does not change the other.
        /// </summary>
        public const string TypeCode = "PRD";
        /// <summary>
        /// Eleven of the fourteen fields repeat and are stored as arrays. Provider location,
        /// preferred method of contact and effective start date hold a single value each.
        /// </summary>
        private CWE_DataType[] _providerRole;
        private XPN_DataType[] _providerName;
        private XAD_DataType[] _providerAddress;
        private PL_DataType _providerLocation;
        private XTN_DataType[] _providerCommunicationInformation;
        private CWE_DataType _preferredMethodOfContact;
        private PLN_DataType[] _providerIdentifiers;
        private DTM_DataType _effectiveStartDateOfProviderRole;
        private DTM_DataType[] _effectiveEndDateOfProviderRole;
        private XON_DataType[] _providerOrganizationNameAndIdentifier;
        private XAD_DataType[] _providerOrganizationAddress;
        private PL_DataType[] _providerOrganizationLocationInformation;
        private XTN_DataType[] _providerOrganizationCommunicationInformation;
        private CWE_DataType[] _providerOrganizationMethodOfContact;

        /// <summary>
        /// The properties read and write the backing fields directly, with no checks or copies. An
        /// array set here is the same array SegmentToString later walks. A null array is treated
        /// there the same as an empty one.
        /// </summary>
        public CWE_DataType[] providerRole
        {
            get { return _providerRole; }
            set { _providerRole = value; }
        }

        public XPN_DataType[] providerName
        {
            get { return _providerName; }
            set { _providerName = value; }
        }

        public XAD_DataType[] providerAddress
        {
            get { return _providerAddress; }
            set { _providerAddress = value; }
        }

        public PL_DataType providerLocation
        {
            get { return _providerLocation; }
            set { _providerLocation = value; }
        }

        public XTN_DataType[] providerCommunicationInformation
        {
            get { return _providerCommunicationInformation; }
            set { _providerCommunicationInformation = value; }
        }

        public CWE_DataType preferredMethodOfContact
        {
            get { return _preferredMethodOfContact; }
            set { _preferredMethodOfContact = value; }
        }

        public PLN_DataType[] providerIdentifiers
        {
            get { return _providerIdentifiers; }
            set { _providerIdentifiers = value; }
        }

        public DTM_DataType effectiveStartDateOfProviderRole
        {
            get { return _effectiveStartDateOfProviderRole; }
            set { _effectiveStartDateOfProviderRole = value; }
        }

        public DTM_DataType[] effectiveEndDateOfProviderRole
        {
            get { return _effectiveEndDateOfProviderRole; }
            set { _effectiveEndDateOfProviderRole = value; }
        }

        public XON_DataType[] providerOrganizationNameAndIdentifier
        {
            get { return _providerOrganizationNameAndIdentifier; }
            set { _providerOrganizationNameAndIdentifier = value; }
        }

        public XAD_DataType[] providerOrganizationAddress
        {
            get { return _providerOrganizationAddress; }
            set { _providerOrganizationAddress = value; }
        }

        public PL_DataType[] providerOrganizationLocationInformation
        {
            get { return _providerOrganizationLocationInformation; }
            set { _providerOrganizationLocationInformation = value; }
        }

        public XTN_DataType[] providerOrganizationCommunicationInformation
        {
            get { return _providerOrganizationCommunicationInformation; }
            set { _providerOrganizationCommunicationInformation = value; }
        }

        public CWE_DataType[] providerOrganizationMethodOfContact
        {
            get { return _providerOrganizationMethodOfContact; }
            set { _providerOrganizationMethodOfContact = value; }
        }

        /// <summary>
        /// Leaves every field null. SegmentToString then writes only the segment name and one field
        /// separator.
        /// </summary>
        public PRD_Segment() { }

        /// <summary>
        /// Uses the default delimiters: '|' between fields, then '^', '~', '\\' and '&amp;' as the
        /// encoding characters. SegmentToString joins repetitions with encodingChars[REPETITION_SEPERATOR], so the
        /// order of this array matters.
        /// </summary>
        public PRD_Segment(string str) { SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' }); }

        /// <summary>
        /// Parser and SegmentToString both index encodingChars with REPETITION_SEPERATOR. The array
        /// must therefore be long enough for that index, and in the same order as the default
        /// array.
        /// </summary>
        public PRD_Segment(string str, char fieldSeperator, char[] encodingChars) { SegmentParser(str, fieldSeperator, encodingChars); }

        /// <summary>
        /// Fills the fields from one segment string. Repeating fields are gathered into the local
        /// lists below and turned into arrays after the loop. The three single-valued fields are
        /// set through their properties as soon as their index is reached.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            List<CWE_DataType> provRole = new List<CWE_DataType>();
            List<XPN_DataType> provName = new List<XPN_DataType>();
            List<XAD_DataType> provAdd = new List<XAD_DataType>();
            List<XTN_DataType> provComInfo = new List<XTN_DataType>();
            List<PLN_DataType> provIden = new List<PLN_DataType>();
            List<DTM_DataType> effedDateOfProRole = new List<DTM_DataType>();
            List<XON_DataType> provOrgNameAndId = new List<XON_DataType>();
            List<XAD_DataType> provOrgAdd = new List<XAD_DataType>();
            List<PL_DataType> provOrgInfo = new List<PL_DataType>();
            List<XTN_DataType> provOrgComInfo = new List<XTN_DataType>();
            List<CWE_DataType> provOrgMethodOfCont = new List<CWE_DataType>();

            // Index 0 is read as provider role, so this helper's result must start with the first
            // field after the segment name. Index i is field i + 1, and any index past 13 is
            // ignored by the chain below.
            string[] segArray = RemoveSegHeadAndSplit(str, fieldSeperator);
            for (var i = 0; i < segArray.Length; i++)
            {
                // An empty field adds nothing: its list stays empty, and a single-valued field
                // keeps whatever value it already had, which is null for a new instance. Inside a
                // non-empty field, String.Split keeps empty pieces. So A, two repetition
                // characters, then B yields three elements, the middle one built from an empty
                // string. Location, preferred method of contact and start date are passed whole,
                // with no repetition split.
                if (segArray[i] != "")
                {
                    // Each field string is passed to its data type, with the encoding characters.
                    // A repeating field is first split on encodingChars[REPETITION_SEPERATOR], and each repetition
                    // counts as one element.
                    if (i == 0)
                        foreach (string rep in segArray[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            provRole.Add(new CWE_DataType(rep, encodingChars));
                    else if (i == 1)
                        foreach (string rep in segArray[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            provName.Add(new XPN_DataType(rep, encodingChars));
                    else if (i == 2)
                        foreach (string rep in segArray[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            provAdd.Add(new XAD_DataType(rep, encodingChars));
                    else if (i == 3)
                        providerLocation = new PL_DataType(segArray[i], encodingChars);
                    else if (i == 4)
                        foreach (string rep in segArray[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            provComInfo.Add(new XTN_DataType(rep, encodingChars));
                    else if (i == 5)
                        preferredMethodOfContact = new CWE_DataType(segArray[i], encodingChars);
                    else if (i == 6)
                        foreach (string rep in segArray[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            provIden.Add(new PLN_DataType(rep, encodingChars));
                    else if (i == 7)
                        effectiveStartDateOfProviderRole = new DTM_DataType(segArray[i], encodingChars);
                    else if (i == 8)
                        foreach (string rep in segArray[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            effedDateOfProRole.Add(new DTM_DataType(rep, encodingChars));
                    else if (i == 9)
                        foreach (string rep in segArray[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            provOrgNameAndId.Add(new XON_DataType(rep, encodingChars));
                    else if (i == 10)
                        foreach (string rep in segArray[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            provOrgAdd.Add(new XAD_DataType(rep, encodingChars));
                    else if (i == 11)
                        foreach (string rep in segArray[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            provOrgInfo.Add(new PL_DataType(rep, encodingChars));
                    else if (i == 12)
                        foreach (string rep in segArray[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            provOrgComInfo.Add(new XTN_DataType(rep, encodingChars));
                    else if (i == 13)
                        foreach (string rep in segArray[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            provOrgMethodOfCont.Add(new CWE_DataType(rep, encodingChars));
                }
            }

            // Each repeating property gets an array here, empty rather than null when its field
            // was absent or missing, so after parsing a caller can loop over any of them without a
            // null check. The single-valued properties are not assigned in this block.
            providerRole = provRole.ToArray();
            providerName = provName.ToArray();
            providerAddress = provAdd.ToArray();
            providerCommunicationInformation = provComInfo.ToArray();
            providerIdentifiers = provIden.ToArray();
            effectiveEndDateOfProviderRole = effedDateOfProRole.ToArray();
            providerOrganizationNameAndIdentifier = provOrgNameAndId.ToArray();
            providerOrganizationAddress = provOrgAdd.ToArray();
            providerOrganizationLocationInformation = provOrgInfo.ToArray();
            providerOrganizationCommunicationInformation = provOrgComInfo.ToArray();
            providerOrganizationMethodOfContact = provOrgMethodOfCont.ToArray();
        }

        /// <summary>
        /// Builds the segment text from the properties, fields one to fourteen in the order Parser
        /// reads them. The separator for an empty field is held back in innerSB and copied into sb
        /// only when a later field has content. That way empty fields in the middle keep their
        /// place, while trailing empty fields leave no separators behind.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            // innerSB has two jobs in turn: first it queues pending field separators, then, once
            // those are flushed to sb, it collects the current field's joined repetitions.
            StringBuilder innerSB = new StringBuilder();
            char cSeperator = fieldSeperator;

            // Provider role follows this separator directly, so it needs no pending separator of
            // its own. When it is absent, nothing is queued and innerSB stays empty.
            sb.Append("PRD" + cSeperator);
            if (providerRole != null && providerRole.Count() != 0)
            {
                foreach (CWE_DataType pr in providerRole)
                {
                    // Repetitions are joined with encodingChars[REPETITION_SEPERATOR], and nothing goes before the
                    // first one. innerSB holds only this field's repetitions while the loop runs,
                    // because the pending separators were already written to sb.
                    if (innerSB.Length != 0)
                        innerSB.Append(encodingChars[REPETITION_SEPERATOR]);
                    innerSB.Append(pr.ToString(encodingChars));
                }
                sb.Append(innerSB);
                innerSB = new StringBuilder();
            }

            // Each field from here on adds exactly one separator for itself, present or not. For
            // example, with role R, name and address empty and location L: after role, sb is
            // PRD|R. The empty name queues one separator and the empty address a second. Location
            // adds a third plus L and flushes, giving PRD|R|||L, which puts L in the fourth field.
            if (providerName != null && providerName.Count() != 0)
            {
                innerSB.Append(cSeperator);
                sb.Append(innerSB);
                innerSB = new StringBuilder();
                foreach (XPN_DataType pn in providerName)
                {
                    if (innerSB.Length != 0)
                        innerSB.Append(encodingChars[REPETITION_SEPERATOR]);
                    innerSB.Append(pn.ToString(encodingChars));
                }
                sb.Append(innerSB);
                innerSB = new StringBuilder();
            }
            else
                innerSB.Append(cSeperator);

            // Same pattern as provider name: the separator for this third field is flushed now if
            // the field has values. Otherwise it is left pending, behind any earlier ones, for the
            // next non-empty field.
            if (providerAddress != null && providerAddress.Count() != 0)
            {
                innerSB.Append(cSeperator);
                sb.Append(innerSB);
                innerSB = new StringBuilder();
                foreach (XAD_DataType pa in providerAddress)
                {
                    if (innerSB.Length != 0)
                        innerSB.Append(encodingChars[REPETITION_SEPERATOR]);
                    innerSB.Append(pa.ToString(encodingChars));
                }
                sb.Append(innerSB);
                innerSB = new StringBuilder();
            }
            else
                innerSB.Append(cSeperator);

            // Single-valued fourth field: the separator and the value go into innerSB together and
            // are flushed in one step, since there are no repetitions to join. The field counts as
            // present whenever the object is non-null, even if its text is empty.
            if (providerLocation != null)
            {
                innerSB.Append(cSeperator);
                innerSB.Append(providerLocation.ToString(encodingChars));
                sb.Append(innerSB);
                innerSB = new StringBuilder();
            }
            else
                innerSB.Append(cSeperator);

            // Provider communication information, the fifth field, repeats and follows the
            // provider name pattern.
            if (providerCommunicationInformation != null && providerCommunicationInformation.Count() != 0)
            {
                innerSB.Append(cSeperator);
                sb.Append(innerSB);
                innerSB = new StringBuilder();
                foreach (XTN_DataType pci in providerCommunicationInformation)
                {
                    if (innerSB.Length != 0)
                        innerSB.Append(encodingChars[REPETITION_SEPERATOR]);
                    innerSB.Append(pci.ToString(encodingChars));
                }
                sb.Append(innerSB);
                innerSB = new StringBuilder();
            }
            else
                innerSB.Append(cSeperator);

            // Preferred method of contact, the sixth field, is single-valued and handled like
            // provider location.
            if (preferredMethodOfContact != null)
            {
                innerSB.Append(cSeperator);
                innerSB.Append(preferredMethodOfContact.ToString(encodingChars));
                sb.Append(innerSB);
                innerSB = new StringBuilder();
            }
            else
                innerSB.Append(cSeperator);

            // Provider identifiers, the seventh field, repeats and follows the provider name
            // pattern.
            if (providerIdentifiers != null && providerIdentifiers.Count() != 0)
            {
                innerSB.Append(cSeperator);
                sb.Append(innerSB);
                innerSB = new StringBuilder();
                foreach (PLN_DataType pi in providerIdentifiers)
                {
                    if (innerSB.Length != 0)
                        innerSB.Append(encodingChars[REPETITION_SEPERATOR]);
                    innerSB.Append(pi.ToString(encodingChars));
                }
                sb.Append(innerSB);
                innerSB = new StringBuilder();
            }
            else
                innerSB.Append(cSeperator);

            // Effective start date, the eighth field, is single-valued. This matches the parser,
            // which does not split index 7 on the repetition character.
            if (effectiveStartDateOfProviderRole != null)
            {
                innerSB.Append(cSeperator);
                innerSB.Append(effectiveStartDateOfProviderRole.ToString(encodingChars));
                sb.Append(innerSB);
                innerSB = new StringBuilder();
            }
            else
                innerSB.Append(cSeperator);

            // Effective end date, the ninth field, repeats even though the start date does not.
            // This matches the parser, which splits index 8.
            if (effectiveEndDateOfProviderRole != null && effectiveEndDateOfProviderRole.Count() != 0)
            {
                innerSB.Append(cSeperator);
                sb.Append(innerSB);
                innerSB = new StringBuilder();
                foreach (DTM_DataType eeodpr in effectiveEndDateOfProviderRole)
                {
                    if (innerSB.Length != 0)
                        innerSB.Append(encodingChars[REPETITION_SEPERATOR]);
                    innerSB.Append(eeodpr.ToString(encodingChars));
                }
                sb.Append(innerSB);
                innerSB = new StringBuilder();
            }
            else
                innerSB.Append(cSeperator);

            // Organization name and identifier, the tenth field, repeats.
            if (providerOrganizationNameAndIdentifier != null && providerOrganizationNameAndIdentifier.Count() != 0)
            {
                innerSB.Append(cSeperator);
                sb.Append(innerSB);
                innerSB = new StringBuilder();
                foreach (XON_DataType ponai in providerOrganizationNameAndIdentifier)
                {
                    if (innerSB.Length != 0)
                        innerSB.Append(encodingChars[REPETITION_SEPERATOR]);
                    innerSB.Append(ponai.ToString(encodingChars));
                }
                sb.Append(innerSB);
                innerSB = new StringBuilder();
            }
            else
                innerSB.Append(cSeperator);

            // Organization address, the eleventh field, repeats.
            if (providerOrganizationAddress != null && providerOrganizationAddress.Count() != 0)
            {
                innerSB.Append(cSeperator);
                sb.Append(innerSB);
                innerSB = new StringBuilder();
                foreach (XAD_DataType poa in providerOrganizationAddress)
                {
                    if (innerSB.Length != 0)
                        innerSB.Append(encodingChars[REPETITION_SEPERATOR]);
                    innerSB.Append(poa.ToString(encodingChars));
                }
                sb.Append(innerSB);
                innerSB = new StringBuilder();
            }
            else
                innerSB.Append(cSeperator);

            // Organization location information, the twelfth field, repeats, unlike provider
            // location in the fourth field, which holds one PL value.
            if (providerOrganizationLocationInformation != null && providerOrganizationLocationInformation.Count() != 0)
            {
                innerSB.Append(cSeperator);
                sb.Append(innerSB);
                innerSB = new StringBuilder();
                foreach (PL_DataType poli in providerOrganizationLocationInformation)
                {
                    if (innerSB.Length != 0)
                        innerSB.Append(encodingChars[REPETITION_SEPERATOR]);
                    innerSB.Append(poli.ToString(encodingChars));
                }
                sb.Append(innerSB);
                innerSB = new StringBuilder();
            }
            else
                innerSB.Append(cSeperator);

            // Organization communication information, the thirteenth field, repeats.
            if (providerOrganizationCommunicationInformation != null && providerOrganizationCommunicationInformation.Count() != 0)
            {
                innerSB.Append(cSeperator);
                sb.Append(innerSB);
                innerSB = new StringBuilder();
                foreach (XTN_DataType poci in providerOrganizationCommunicationInformation)
                {
                    if (innerSB.Length != 0)
                        innerSB.Append(encodingChars[REPETITION_SEPERATOR]);
                    innerSB.Append(poci.ToString(encodingChars));
                }
                sb.Append(innerSB);
                innerSB = new StringBuilder();
            }
            else
                innerSB.Append(cSeperator);

            // Organization method of contact is the fourteenth and last field. A separator queued
            // in its else branch, like any still pending, is never flushed.
            if (providerOrganizationMethodOfContact != null && providerOrganizationMethodOfContact.Count() != 0)
            {
                innerSB.Append(cSeperator);
                sb.Append(innerSB);
                innerSB = new StringBuilder();
                foreach (CWE_DataType pomoc in providerOrganizationMethodOfContact)
                {
                    if (innerSB.Length != 0)
                        innerSB.Append(encodingChars[REPETITION_SEPERATOR]);
                    innerSB.Append(pomoc.ToString(encodingChars));
                }
                sb.Append(innerSB);
                innerSB = new StringBuilder();
            }
            else
                innerSB.Append(cSeperator);

            // Separators still pending in innerSB are dropped here. With every field null or
            // empty, the result is PRD followed by one field separator.
            return sb.ToString();
        }
    }
}
