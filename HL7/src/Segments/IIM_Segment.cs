/*
 * Holds one inventory item-master segment as typed properties and converts between delimited text
 * and those properties. The text constructors hand the string and delimiters to the base class's
 * SegmentParser. The Parser override maps each split field by position onto a property, skips
 * empty fields and collects the repeating procedure code modifiers into an array. SegmentToString
 * walks the same fields in the same order to rebuild the text. It holds back the separators of
 * absent fields until a later field is present, so trailing empty fields are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
   
    /// <summary>
    /// Item-master inventory record. It carries the lot fields plus item identity, location and
    /// procedure coding. A null property means the field is absent.
    /// </summary>
    public class IIM_Segment : Segment
    {
        #region Properties

        /// <summary>
        /// Filled from index 0 of the split fields and written first, straight after "IIM" and its
        /// separator. Every property below keeps the same position order in both Parser and
        /// SegmentToString, so reordering one method without the other breaks round trips.
        /// </summary>
        private CWE_DataType _primaryKeyValueIim;
        public CWE_DataType primaryKeyValueIim
        {
            get { return _primaryKeyValueIim; }
            set { _primaryKeyValueIim = value; }
        }

        private CWE_DataType _serviceItemCode;
        public CWE_DataType serviceItemCode
        {
            get { return _serviceItemCode; }
            set { _serviceItemCode = value; }
        }

        private ST_DataType _inventoryLotNumber;
        public ST_DataType inventoryLotNumber
        {
            get { return _inventoryLotNumber; }
            set { _inventoryLotNumber = value; }
        }

        private DTM_DataType _inventoryExpirationDate;
        public DTM_DataType inventoryExpirationDate
        {
            get { return _inventoryExpirationDate; }
            set { _inventoryExpirationDate = value; }
        }

        private CWE_DataType _inventoryManufacturerName;
        public CWE_DataType inventoryManufacturerName
        {
            get { return _inventoryManufacturerName; }
            set { _inventoryManufacturerName = value; }
        }

        private CWE_DataType _inventoryLocation;
        public CWE_DataType inventoryLocation
        {
            get { return _inventoryLocation; }
            set { _inventoryLocation = value; }
        }

        private DTM_DataType _inventoryReceivedDate;
        public DTM_DataType inventoryReceivedDate
        {
            get { return _inventoryReceivedDate; }
            set { _inventoryReceivedDate = value; }
        }

        private NM_DataType _inventoryReceivedQuantity;
        public NM_DataType inventoryReceivedQuantity
        {
            get { return _inventoryReceivedQuantity; }
            set { _inventoryReceivedQuantity = value; }
        }

        private CWE_DataType _inventoryReceivedQuantityUnit;
        public CWE_DataType inventoryReceivedQuantityUnit
        {
            get { return _inventoryReceivedQuantityUnit; }
            set { _inventoryReceivedQuantityUnit = value; }
        }

        private MO_DataType _inventoryReceivedItemCost;
        public MO_DataType inventoryReceivedItemCost
        {
            get { return _inventoryReceivedItemCost; }
            set { _inventoryReceivedItemCost = value; }
        }

        private DTM_DataType _inventoryOnHandDate;
        public DTM_DataType inventoryOnHandDate
        {
            get { return _inventoryOnHandDate; }
            set { _inventoryOnHandDate = value; }
        }

        private NM_DataType _inventoryOnHandQuantity;
        public NM_DataType inventoryOnHandQuantity
        {
            get { return _inventoryOnHandQuantity; }
            set { _inventoryOnHandQuantity = value; }
        }

        private CWE_DataType _inventoryOnHandQuantityUnit;
        public CWE_DataType inventoryOnHandQuantityUnit
        {
            get { return _inventoryOnHandQuantityUnit; }
            set { _inventoryOnHandQuantityUnit = value; }
        }

        /// <summary>
        /// Index 13 in Parser and the last single-valued field written before the modifiers. Unlike
        /// the other coded fields it uses CNE_DataType rather than CWE_DataType.
        /// </summary>
        private CNE_DataType _procedureCode;
        public CNE_DataType procedureCode
        {
            get { return _procedureCode; }
            set { _procedureCode = value; }
        }

        /// <summary>
        /// Index 14 and the only field kept as an array, one entry per repetition. SegmentToString
        /// writes it last and joins its entries with the repetition character from the encoding
        /// array.
        /// </summary>
        private CNE_DataType[] _procedureCodeModifier;
        public CNE_DataType[] procedureCodeModifier
        {
            get { return _procedureCodeModifier; }
            set { _procedureCodeModifier = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Leaves every property null. Serialising such an instance gives "IIM||", because the
        /// second field's separator is written even when that field is absent.
        /// </summary>
        public IIM_Segment()
        { 
            
        }

        /// <summary>
        /// Uses the default delimiter set, in the order component, repetition, escape,
        /// subcomponent.
        /// </summary>
        public IIM_Segment(string str)
        {
            // Takes the same path as the three-argument constructor, with '|' as the field
            // separator. The literal '\\' is a single backslash character.
            SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// encodingChars is read by position. Index 1 must be the repetition character, because the
        /// modifier join uses it.
        /// </summary>
        public IIM_Segment(string str, char fieldSeperator, char[] encodingChars)
        {
            // The separator and the encoding array go to the base SegmentParser as given. This
            // class keeps no copy of them itself, so SegmentToString takes them again as
            // arguments.
            SegmentParser(str, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Case i fills field i + 1 after the segment name. Fields beyond index 14 are ignored.
        /// </summary>
        protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
        {
            // The modifier list is always created, so after parsing procedureCodeModifier is never
            // null, only empty when the field is blank.
            List<CNE_DataType> procCodeModifierList = new List<CNE_DataType>();
            // As the case numbering shows, segMembers[0] is the first field after the segment
            // name, not the name itself.
            string[] segMembers = RemoveSegHeadAndSplit(str, fieldSeperator);

            // Every split member is visited, but the switch has no default. Indexes 15 and above
            // therefore pass through without effect and without raising an error.
            for (int i = 0; i < segMembers.Length; i++)
            {
                // An empty field skips construction, so its property keeps its prior value, which
                // is null on a newly built instance.
                if (segMembers[i] != "")
                {
                    switch (i)
                    {
                        case 0:
                            // The whole field text and the full encoding array are passed on. This
                            // class does no component splitting and leaves that to the data type.
                            // The same pattern repeats for every single-valued case below.
                            primaryKeyValueIim = new CWE_DataType(segMembers[i], encodingChars, false);
                            break;

                        case 1:
                            serviceItemCode = new CWE_DataType(segMembers[i], encodingChars, false);
                            break;

                        case 2:
                            inventoryLotNumber = new ST_DataType(segMembers[i], encodingChars, false);
                            break;

                        case 3:
                            inventoryExpirationDate = new DTM_DataType(segMembers[i], encodingChars, false);
                            break;

                        case 4:
                            inventoryManufacturerName = new CWE_DataType(segMembers[i], encodingChars, false);
                            break;

                        case 5:
                            inventoryLocation = new CWE_DataType(segMembers[i], encodingChars, false);
                            break;

                        case 6:
                            inventoryReceivedDate = new DTM_DataType(segMembers[i], encodingChars, false);
                            break;

                        case 7:
                            // The NM fields at indexes 7 and 11 are handed over as text. No
                            // numeric conversion happens in this method, so it does not reject a
                            // malformed number.
                            inventoryReceivedQuantity = new NM_DataType(segMembers[i], encodingChars, false);
                            break;

                        case 8:
                            inventoryReceivedQuantityUnit = new CWE_DataType(segMembers[i], encodingChars, false);
                            break;

                        case 9:
                            inventoryReceivedItemCost = new MO_DataType(segMembers[i], encodingChars, false);
                            break;

                        case 10:
                            inventoryOnHandDate = new DTM_DataType(segMembers[i], encodingChars, false);
                            break;

                        case 11:
                            inventoryOnHandQuantity = new NM_DataType(segMembers[i], encodingChars, false);
                            break;

                        case 12:
                            inventoryOnHandQuantityUnit = new CWE_DataType(segMembers[i], encodingChars, false);
                            break;

                        case 13:
                            // CNE_DataType is built here for index 13 and again for each
                            // repetition at index 14. All the other coded fields use CWE_DataType.
                            procedureCode = new CNE_DataType(segMembers[i], encodingChars, false);
                            break;

                        case 14:
                            // The field text is split on the repetition character, so each
                            // repetition becomes one entry.
                            foreach (string rep in segMembers[i].Split(encodingChars[REPETITION_SEPERATOR]))
                            {
                                // Split keeps empty pieces, so "A~~B" yields three entries, the
                                // middle one built from an empty string. A field with no
                                // repetition character yields a single entry.
                                procCodeModifierList.Add(new CNE_DataType(rep, encodingChars, false));
                            }
                            break;
                    }
                }
            }
            // This is assigned even when no modifier was present, so it replaces any earlier array
            // with an empty one.
            procedureCodeModifier = procCodeModifierList.ToArray();
        }

        /// <summary>
        /// Same held-separator scheme as the other records. An absent field's separator is written
        /// only when a later field is present, so trailing empty fields are left out.
        /// </summary>
        protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
        {
            // Holds the final output. Text reaches it only when a field is present, except for the
            // first two fields, which are written at once.
            StringBuilder encodedSegMemberString = new StringBuilder();
            
            // Scratch buffer for the current field plus any separators of absent fields not yet
            // written. It is replaced with a new builder after each flush, so held separators
            // never carry past a written field.
            StringBuilder dtMembers = new StringBuilder();

            char c = fieldSeperator;
            // The separator after the segment name is already written, so the first field needs no
            // leading separator.
            encodedSegMemberString.Append("IIM" + c);

            #region DataTypes

            if (primaryKeyValueIim != null)
            {
                dtMembers.Append(primaryKeyValueIim.ToString(encodingChars, false));

                encodedSegMemberString.Append(dtMembers);

                dtMembers = new StringBuilder();
            }
            else
            {
                // Nothing is written here. The next field's separator, written at once rather than
                // held as the later ones are, marks this field as empty.

                encodedSegMemberString.Append(dtMembers);

                dtMembers = new StringBuilder();
            }
            // From here on, each present field writes its own leading separator. This field's else
            // branch writes at once instead of holding, so with only primaryKeyValueIim "K" set
            // the output is "IIM|K|" rather than "IIM|K".
            if (serviceItemCode != null)
            {
                dtMembers.Append(c);
                dtMembers.Append(serviceItemCode.ToString(encodingChars, false));

                encodedSegMemberString.Append(dtMembers);

                dtMembers = new StringBuilder();
            }
            else
            {
                dtMembers.Append(c);

                encodedSegMemberString.Append(dtMembers);

                dtMembers = new StringBuilder();
            }
            // This is the first field whose absence is held instead of written. When it is
            // present, dtMembers holds only its own separator at this point.
            if (inventoryLotNumber != null)
            {
                dtMembers.Append(c);
                dtMembers.Append(inventoryLotNumber.ToString(encodingChars, false));

                encodedSegMemberString.Append(dtMembers);

                dtMembers = new StringBuilder();
            }
            else
            {
                // Held in dtMembers. It reaches the output only if some later field, or the
                // modifiers, are present.
                dtMembers.Append(c);
            }
            // Worked trace: only primaryKeyValueIim "K" and inventoryLocation "L" are set. Lot,
            // expiration and manufacturer each add a held separator, then location adds its own
            // and flushes them all, giving "IIM|K|||||L" with L as the sixth field.
            if (inventoryExpirationDate != null)
            {
                dtMembers.Append(c);
                dtMembers.Append(inventoryExpirationDate.ToString(encodingChars, false));

                encodedSegMemberString.Append(dtMembers);

                dtMembers = new StringBuilder();
            }
            else
            {
                dtMembers.Append(c);
            }
            if (inventoryManufacturerName != null)
            {
                dtMembers.Append(c);
                dtMembers.Append(inventoryManufacturerName.ToString(encodingChars, false));

                encodedSegMemberString.Append(dtMembers);

                dtMembers = new StringBuilder();
            }
            else
            {
                dtMembers.Append(c);
            }
            if (inventoryLocation != null)
            {
                dtMembers.Append(c);
                dtMembers.Append(inventoryLocation.ToString(encodingChars, false));

                encodedSegMemberString.Append(dtMembers);

                dtMembers = new StringBuilder();
            }
            else
            {
                dtMembers.Append(c);
            }
            if (inventoryReceivedDate != null)
            {
                dtMembers.Append(c);
                dtMembers.Append(inventoryReceivedDate.ToString(encodingChars, false));

                encodedSegMemberString.Append(dtMembers);

                dtMembers = new StringBuilder();
            }
            else
            {
                dtMembers.Append(c);
            }
            if (inventoryReceivedQuantity != null)
            {
                dtMembers.Append(c);
                dtMembers.Append(inventoryReceivedQuantity.ToString(encodingChars, false));

                encodedSegMemberString.Append(dtMembers);

                dtMembers = new StringBuilder();
            }
            else
            {
                dtMembers.Append(c);
            }
            if (inventoryReceivedQuantityUnit != null)
            {
                dtMembers.Append(c);
                dtMembers.Append(inventoryReceivedQuantityUnit.ToString(encodingChars, false));

                encodedSegMemberString.Append(dtMembers);

                dtMembers = new StringBuilder();
            }
            else
            {
                dtMembers.Append(c);
            }
            // Each present branch appends its own separator after the held ones. The number of
            // separators written before a field therefore matches its position, even after a run
            // of absent fields.
            if (inventoryReceivedItemCost != null)
            {
                dtMembers.Append(c);
                dtMembers.Append(inventoryReceivedItemCost.ToString(encodingChars, false));

                encodedSegMemberString.Append(dtMembers);

                dtMembers = new StringBuilder();
            }
            else
            {
                dtMembers.Append(c);
            }
            if (inventoryOnHandDate != null)
            {
                dtMembers.Append(c);
                dtMembers.Append(inventoryOnHandDate.ToString(encodingChars, false));

                encodedSegMemberString.Append(dtMembers);

                dtMembers = new StringBuilder();
            }
            else
            {
                dtMembers.Append(c);
            }
            if (inventoryOnHandQuantity != null)
            {
                dtMembers.Append(c);
                dtMembers.Append(inventoryOnHandQuantity.ToString(encodingChars, false));

                encodedSegMemberString.Append(dtMembers);

                dtMembers = new StringBuilder();
            }
            else
            {
                dtMembers.Append(c);
            }
            if (inventoryOnHandQuantityUnit != null)
            {
                dtMembers.Append(c);
                dtMembers.Append(inventoryOnHandQuantityUnit.ToString(encodingChars, false));

                encodedSegMemberString.Append(dtMembers);

                dtMembers = new StringBuilder();
            }
            else
            {
                dtMembers.Append(c);
            }
            // When procedureCode is absent and no modifiers follow, everything held since the last
            // present field is discarded. This is how trailing empty fields disappear from the
            // output.
            if (procedureCode != null)
            {
                dtMembers.Append(c);
                dtMembers.Append(procedureCode.ToString(encodingChars, false));

                encodedSegMemberString.Append(dtMembers);

                dtMembers = new StringBuilder();
            }
            else
            {
                dtMembers.Append(c);
            }
            // Both null and an empty array count as absent. In either case no separator is added
            // and any held ones are dropped.
            if (procedureCodeModifier != null && procedureCodeModifier.Count() != 0)
            {
                // Held separators for earlier empty fields are flushed together with this field's
                // own separator. The builder is then reset so the repetition join below starts
                // from an empty buffer.
                dtMembers.Append(c);
                encodedSegMemberString.Append(dtMembers);
                dtMembers = new StringBuilder();

                // Entries are rendered in array order, so the repetition order in the text matches
                // the order Parser produced them.
                foreach (CNE_DataType dt in procedureCodeModifier)
                {
                    // The repetition character goes between entries only. Example: modifiers A and
                    // B give "A~B" with the default delimiters.
                    if (dtMembers.Length != 0) { dtMembers.Append(encodingChars[REPETITION_SEPERATOR]); }
                    // The join tests the buffer length, not the entry index. An entry that renders
                    // as empty text leaves the buffer empty, so no repetition character goes
                    // before the next entry.
                    dtMembers.Append(dt.ToString(encodingChars, false));
                }
                encodedSegMemberString.Append(dtMembers);
                dtMembers = new StringBuilder();
            }
            else
            {
                // Nothing follows this field, so a separator held here is never written.
                dtMembers.Append(c);
            }

            #endregion

            // The returned string ends at the last present field and has no segment terminator
            // appended.
            return encodedSegMemberString.ToString();
        }

        #endregion
    }
}
