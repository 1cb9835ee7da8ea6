/*
 * Maps a four-part value (pointer, application id, type of data, subtype) between delimited text
 * and typed parts. Construction passes the text and encoding characters to the inherited
 * DataTypeParser. Parser splits the value and DataTypeToString joins it, each at a single level.
 * Both use the subcomponent separator instead of the component one when the value sits inside a
 * component.
 */
using System;
using System.Text;
namespace HL7.DataTypes {
    public class RP_DataType: DataType {
        public ST_DataType pointer {
            get;
            set;
        }
        public HD_DataType applicationId {
            get;
            set;
        }
        public ID_DataType typeOfData {
            get;
            set;
        }
        public ID_DataType subtype {
            get;
            set;
        }
        public RP_DataType() {
        }
        /// <summary>
        /// Without explicit encoding characters, the array '^', '~', '\\', '&amp;' is passed in
        /// that order, so the separator constants index into it.
        /// </summary>
        public RP_DataType(string str, bool isSubcomponent) {
            DataTypeParser(str, new char[]{
                '^',
                '~',
                '\\',
                '&'
            }, isSubcomponent);
        }
        public RP_DataType(string str, char[] encodingChars, bool isSubcomponent) {
            DataTypeParser(str, encodingChars, isSubcomponent);
        }
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent) {
            // The split uses only this level's separator, and parts are matched by position (0
            // pointer, 1 application id, 2 type, 3 subtype). Empty parts stay null, and a fifth
            // part or beyond is dropped.
            string[] components = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            for (int i = 0; i < components.Length; i++) {
                if (components[i] != "") {
                    // Each part is parsed with isSubcomponent true, so anything inside it splits
                    // on the subcomponent separator rather than this level's one.
                    if (i == 0)
                        pointer = new ST_DataType(components[i], encodingChars, true);
                    else if (i == 1)
                        applicationId = new HD_DataType(components[i], encodingChars, true);
                    else if (i == 2)
                        typeOfData = new ID_DataType(components[i], encodingChars, true);
                    else if (i == 3)
                        subtype = new ID_DataType(components[i], encodingChars, true);
                }
            }
        }
        /// <summary>
        /// Dividers for absent parts wait in temp until a later part is present, so gaps keep their
        /// slots but trailing empty parts are dropped. With '^' as divider, pointer X, typeOfData T
        /// and the rest null give X, then temp "^", then "^^T" appended, so the result is X^^T.
        /// </summary>
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent) {
            StringBuilder data = new StringBuilder();
            StringBuilder temp = new StringBuilder();
            char divider = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
            if (pointer != null) {
                // Parts are written with true so their own pieces use the subcomponent separator.
                temp.Append(pointer.ToString(encodingChars, true));
                data.Append(temp);
                temp = new StringBuilder();
            }
            if (applicationId != null) {
                temp.Append(divider);
                temp.Append(applicationId.ToString(encodingChars, true));
                data.Append(temp);
                temp = new StringBuilder();
            } else
                temp.Append(divider);
            if (typeOfData != null) {
                temp.Append(divider);
                temp.Append(typeOfData.ToString(encodingChars, true));
                data.Append(temp);
                temp = new StringBuilder();
            } else
                temp.Append(divider);
            if (subtype != null) {
                temp.Append(divider);
                temp.Append(subtype.ToString(encodingChars, true));
                data.Append(temp);
                temp = new StringBuilder();
            } else
                temp.Append(divider);
            // Any divider still left in temp here belongs only to missing trailing parts and is
            // discarded.
            return data.ToString();
        }
    }
}
