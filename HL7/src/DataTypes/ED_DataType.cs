using System;
using System.Linq;
using System.Text;

namespace HL7.DataTypes
{
    /// <summary>
    /// The Encapsulated Data (ED) data type represents information in many forms.
    /// <para>It consists of a source application name, type of data identifier, 
    /// [data subtype], [encoding], and data itself.</para>
    /// </summary>
    public class ED_DataType : DataType
    {
        HD_DataType _sourceApplication;
        ID_DataType _typeOfData;
        ID_DataType _dataSubtype;
        ID_DataType _encoding;
        TX_DataType _data;

        /// <summary>
        /// Get or set the source application
        /// </summary>
        public HD_DataType sourceApplication
        {
            get { return _sourceApplication; }
            set { _sourceApplication = value; }
        }

        /// <summary>
        /// Get or set the type of data
        /// </summary>
        public ID_DataType typeOfData
        {
            get { return _typeOfData; }
            set { _typeOfData = value; }
        }


        /// <summary>
        /// Get or set the data subtype. Data is to allow for clear identification of the 
        /// actual payload, as in Microsoft Document or Radiology PACS light.
        /// </summary>
        public ID_DataType dataSubtype
        {
            get { return _dataSubtype; }
            set { _dataSubtype = value; }
        }


        /// <summary>
        /// Get or set the encoding
        /// </summary>
        public ID_DataType encoding
        {
            get { return _encoding; }
            set { _encoding = value; }
        }

        /// <summary>
        /// Get or set the data
        /// </summary>
        public TX_DataType data
        {
            get { return _data; }
            set { _data = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ED_DataType() { }

        /// <summary>
        /// Constructor that initializes the composite type fields
        /// in the ED (Encapsulated Data) object
        /// </summary>
        /// <param name="str">the input ED (Encapsulated Data) string</param>
        /// <param name="isSubcomponent">indicates whether this datatype is a subcomponent</param>
        public ED_DataType(string str, bool isSubcomponent)
        {
            // Default separators in order: component, repetition, escape and subcomponent. The
            // encoder reads index 0 and index 3 from this order.
            char[] encodingChars = { '^', '~', '\\', '&' };
            DataTypeParser(str, encodingChars, isSubcomponent);
        }

        /// <summary>
        /// Constructor that initializes the composite type fields
        /// in the ED (Encapsulated Data) object
        /// </summary>
        /// <param name="str">the input ED (Encapsulated Data) string</param>
        /// <param name="encodingChars">contains the separators</param>
        /// <param name="isSubcomponent">indicates whether this datatype is a subcomponent</param>
        public ED_DataType(string str, char[] encodingChars, bool isSubcomponent)
        {
            // The caller's array must keep that same order and have at least four entries, because
            // the encoder indexes up to [3].
            DataTypeParser(str, encodingChars, isSubcomponent);
        }

        /// <summary>
        /// Parser that decodes the input string to ED (Encapsulated Data)
        /// elements and store those elements in the DataType object
        /// </summary>
        /// <param name="str">the input ED (Encapsulated Data) string</param>
        /// <param name="encodingChars">contains the separators</param>
        /// <param name="isSubComponent">indicate whether this datatype is a subcomponent</param>
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
            // Split breaks only on the part separator, '&' as a subcomponent and '^' otherwise,
            // so other separators stay inside their part. "APP^TEXT^^A^body" gives five items,
            // with an empty third item.
            string[] items = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            // Meaning comes only from position. Items past index 4 are ignored, and a null str
            // throws from Split before any field is set.
            for (int i = 0; i < items.Length; i++)
            {
                // An empty item leaves its property unchanged. After the three-argument
                // constructor that means null, and the encoder writes null as an empty slot.
                if (items[i] != "")
                {
                    // Each part is built as a subcomponent (true), so its own encoding uses the
                    // subcomponent separator.
                    if (i == 0)
                        this.sourceApplication = new HD_DataType(items[i], encodingChars, true);
                    else if (i == 1)
                        this.typeOfData = new ID_DataType(items[i], encodingChars, true);
                    else if (i == 2)
                        this.dataSubtype = new ID_DataType(items[i], encodingChars, true);
                    else if (i == 3)
                        this.encoding = new ID_DataType(items[i], encodingChars, true);
                    else if (i == 4)
                        this.data = new TX_DataType(items[i], encodingChars, true);
                }
            }
        }

        /// <summary>
        /// Encoder that encodes the ED (Encapsulated Data) elements in the DataType object
        /// to string using the ED (Encapsulated Data) encoding rule
        /// </summary>
        /// <param name="encodingChars">contains the separators</param>
        /// <param name="isSubcomponent">indicate whether this datatype is a subcomponent</param>
        /// <returns>the encoded string using the ED (Encapsulated Data) encoding rule</returns>
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            StringBuilder buffer = new StringBuilder();
            StringBuilder tempBuffer = new StringBuilder();
            // As a subcomponent the parts are joined with encodingChars[SUBCOMPONENT_SEPERATOR] ('&' by default).
            // Otherwise they are joined with encodingChars[COMPONENT_SEPERATOR] ('^').
            char subcomponentSeparator = (isSubcomponent) ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];

            // The first part is written with no leading separator. Every later part adds its
            // separator in front of itself.
            if (this.sourceApplication != null)
            {
                // Parts are always encoded as subcomponents, whatever isSubcomponent says for this
                // object.
                tempBuffer.Append(this.sourceApplication.ToString(encodingChars, true));
                buffer.Append(tempBuffer);
                // tempBuffer is reset after each flush into buffer, so text is never appended
                // twice.
                tempBuffer = new StringBuilder();
            }
            else
            {
                // An absent first part writes nothing; the next part adds its own separator.
            }

            // With every part set, the output is "APP^TEXT^SUB^ENC^body" as a component, or the
            // same joined by '&' as a subcomponent.
            if (this.typeOfData != null)
            {
                tempBuffer.Append(subcomponentSeparator);
                tempBuffer.Append(this.typeOfData.ToString(encodingChars, true));
                buffer.Append(tempBuffer);
                tempBuffer = new StringBuilder();
            }
            else
            {
                tempBuffer.Append(subcomponentSeparator);
                buffer.Append(tempBuffer);
                tempBuffer = new StringBuilder();
            }

            if (this.dataSubtype != null)
            {
                tempBuffer.Append(subcomponentSeparator);
                tempBuffer.Append(this.dataSubtype.ToString(encodingChars, true));
                buffer.Append(tempBuffer);
                tempBuffer = new StringBuilder();
            }
            else
                tempBuffer.Append(subcomponentSeparator);

            if (this.encoding != null)
            {
                tempBuffer.Append(subcomponentSeparator);
                tempBuffer.Append(this.encoding.ToString(encodingChars, true));
                buffer.Append(tempBuffer);
                tempBuffer = new StringBuilder();
            }
            else
            {
                tempBuffer.Append(subcomponentSeparator);
                buffer.Append(tempBuffer);
                tempBuffer = new StringBuilder();
            }

            if (this.data != null)
            {
                tempBuffer.Append(subcomponentSeparator);
                tempBuffer.Append(this.data.ToString(encodingChars, true));
                buffer.Append(tempBuffer);
                tempBuffer = new StringBuilder();
            }
            else
            {
                tempBuffer.Append(subcomponentSeparator);
                buffer.Append(tempBuffer);
                tempBuffer = new StringBuilder();
            }

            // Only text that has been appended to buffer is returned. Anything still in tempBuffer
            // at this point is discarded.
            return buffer.ToString();
        }
    }
}
