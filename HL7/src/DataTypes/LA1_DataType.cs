/*
 * Holds a patient location as nine positional components and converts between that object and its
 * delimited text. The constructors that take a string hand it to the base class's DataTypeParser,
 * and Parser splits the text on one separator and builds each non-empty piece as a child type
 * chosen by its index. DataTypeToString walks the same nine slots in the same order and asks each
 * child for its own text as a subcomponent. Both directions rely on the fixed index order 0 to 8,
 * so moving a slot in one method without the other breaks round trips.
 */
using System;
using System.Linq;
using System.Text;
using HL7;

namespace HL7.DataTypes
{
    /// <summary>
    /// Patient location with nine positional components, indexed 0 (pointOfCare) to 8 (address).
    /// </summary>
    public class LA1_DataType : DataType
    {
        #region "LA1_DataType private variables"

        /// <summary>
        /// Field order matches the component index used by Parser and DataTypeToString. Each field
        /// stays null until a non-empty piece is parsed into it or a value is assigned.
        /// </summary>
        private IS_DataType _pointOfCare;

        private IS_DataType _room;

        private IS_DataType _bed;

        private HD_DataType _facility;

        private IS_DataType _locationStatus;

        private IS_DataType _patientLocationType;

        private IS_DataType _building;

        private IS_DataType _floor;

        private AD_DataType _address;

        #endregion

        #region "LA1_DataType public properties"

        ///<summary>
        ///<para>pointOfCare</para>
        ///</summary>
        public IS_DataType pointOfCare
        {
            // Setters store the given reference without checks. Assigning null removes that
            // component from the text DataTypeToString writes, and the slot survives only as an
            // empty position if a later component is present.
            get { return _pointOfCare; }
            set { _pointOfCare = value; }
        }


        ///<summary>
        ///<para>room</para>
        ///</summary>
        public IS_DataType room
        {
            get { return _room; }
            set { _room = value; }
        }


        ///<summary>
        ///<para>bed</para>
        ///</summary>
        public IS_DataType bed
        {
            get { return _bed; }
            set { _bed = value; }
        }


        ///<summary>
        ///<para>facility</para>
        ///</summary>
        public HD_DataType facility
        {
            get { return _facility; }
            set { _facility = value; }
        }


        ///<summary>
        ///<para>locationStatus</para>
        ///</summary>
        public IS_DataType locationStatus
        {
            get { return _locationStatus; }
            set { _locationStatus = value; }
        }


        ///<summary>
        ///<para>patientLocationType</para>
        ///</summary>
        public IS_DataType patientLocationType
        {
            get { return _patientLocationType; }
            set { _patientLocationType = value; }
        }


        ///<summary>
        ///<para>building</para>
        ///</summary>
        public IS_DataType building
        {
            get { return _building; }
            set { _building = value; }
        }


        ///<summary>
        ///<para>floor</para>
        ///</summary>
        public IS_DataType floor
        {
            get { return _floor; }
            set { _floor = value; }
        }


        ///<summary>
        ///<para>address</para>
        ///</summary>
        public AD_DataType address
        {
            get { return _address; }
            set { _address = value; }
        }


        #endregion
        #region "LA1_DataType constructors"
        /// <summary>
        /// With no input every component stays null, and DataTypeToString then returns an empty
        /// string.
        /// </summary>
        public LA1_DataType()
        {
        }

        /// <summary>
        /// The default array is read through the base class's COMPONENT_SEPERATOR and
        /// SUBCOMPONENT_SEPERATOR indexes, so a custom array passed to the other constructors must
        /// keep the same order.
        /// </summary>
        public LA1_DataType(string str, bool isSubcomponent)
            : this(str, new char[] { '^', '~', '\\', '&' }, isSubcomponent)
        {

        }

        public LA1_DataType(string str, char[] encodingChars, bool isSubcomponent)
        {
            DataTypeParser(str, encodingChars, isSubcomponent);
        }
        /// <summary>
        /// Treats the text as a top-level value, so Parser splits it on the component separator.
        /// </summary>
        public LA1_DataType(string str, char[] encodingChars) : this(str, encodingChars, false) { }
        #endregion

        #region "LA1_DataType Parser"
        /// <summary>
        /// The split uses only this type's own separator, so subcomponents inside facility or
        /// address stay together and reach HD_DataType or AD_DataType whole.
        /// </summary>
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent)
        {
            // Example with the default characters at top level: "W1^201^^H" gives four pieces.
            // pointOfCare becomes "W1", room "201", bed stays null, and facility is built from
            // "H".
            string[] strArray = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            // Only indexes 0 to 8 are matched below, so a tenth or later piece is read but
            // assigned nowhere.
            for (int num = 0; num < strArray.Length; num++)
            {
                // An empty piece leaves its property as it was. For example, "^5" sets only room,
                // and DataTypeToString writes it back as "^5", so the empty slot 0 survives the
                // round trip.
                if (strArray[num] != "")
                {
                    if (num == 0)
                    {
                        // Children are parsed as subcomponents, matching how DataTypeToString
                        // writes them back.
                        pointOfCare = new IS_DataType(strArray[num], encodingChars, true);
                    }
                    else if (num == 1)
                    {
                        room = new IS_DataType(strArray[num], encodingChars, true);
                    }
                    else if (num == 2)
                    {
                        bed = new IS_DataType(strArray[num], encodingChars, true);
                    }
                    else if (num == 3)
                    {
                        facility = new HD_DataType(strArray[num], encodingChars, true);
                    }
                    else if (num == 4)
                    {
                        locationStatus = new IS_DataType(strArray[num], encodingChars, true);
                    }
                    else if (num == 5)
                    {
                        patientLocationType = new IS_DataType(strArray[num], encodingChars, true);
                    }
                    else if (num == 6)
                    {
                        building = new IS_DataType(strArray[num], encodingChars, true);
                    }
                    else if (num == 7)
                    {
                        floor = new IS_DataType(strArray[num], encodingChars, true);
                    }
                    else if (num == 8)
                    {
                        address = new AD_DataType(strArray[num], encodingChars, true);
                    }
                }
            }
        }
        #endregion

        #region "LA1_DataType ToString"
        /// <summary>
        /// Each null component adds a separator to sb, and sb is flushed only when a later
        /// component is present. Example: pointOfCare "W1", room null, bed "3" gives "W1^^3".
        /// Trailing nulls produce no trailing separators.
        /// </summary>
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent)
        {
            StringBuilder sw = new StringBuilder();
            StringBuilder sb = new StringBuilder();
            // thisfield is chosen once and used for all eight separators at this level. Every
            // child is written with true, so each child's inner parts use the subcomponent
            // separator whatever this level uses.
            char thisfield;

            // '&' when nested inside another type's component, otherwise '^'.
            thisfield = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];

            // The first component never has a leading separator, even when earlier slots of an
            // enclosing type are empty.
            if (pointOfCare != null)
            {
                sb.Append(pointOfCare.ToString(encodingChars, true));
                sw.Append(sb);
                // A fresh builder after each flush stops text already committed to sw from being
                // appended a second time.
                sb = new StringBuilder();
            }
            if (room != null)
            {
                sb.Append(thisfield);
                sb.Append(room.ToString(encodingChars, true));
                sw.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(thisfield);
            }
            if (bed != null)
            {
                sb.Append(thisfield);
                sb.Append(bed.ToString(encodingChars, true));
                sw.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                // Example with room and bed null and facility "H": sb holds "^" after room and
                // "^^" after bed. The facility branch adds "^H" and flushes, so sw goes from "W1"
                // to "W1^^^H".
                sb.Append(thisfield);
            }
            if (facility != null)
            {
                sb.Append(thisfield);
                sb.Append(facility.ToString(encodingChars, true));
                sw.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(thisfield);
            }
            if (locationStatus != null)
            {
                sb.Append(thisfield);
                sb.Append(locationStatus.ToString(encodingChars, true));
                sw.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(thisfield);
            }
            if (patientLocationType != null)
            {
                sb.Append(thisfield);
                sb.Append(patientLocationType.ToString(encodingChars, true));
                sw.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(thisfield);
            }
            if (building != null)
            {
                sb.Append(thisfield);
                sb.Append(building.ToString(encodingChars, true));
                sw.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(thisfield);
            }
            if (floor != null)
            {
                sb.Append(thisfield);
                sb.Append(floor.ToString(encodingChars, true));
                sw.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(thisfield);
            }
            // Address is the last slot, so its branch is the final point at which separators
            // pending in sb can reach sw.
            if (address != null)
            {
                sb.Append(thisfield);
                sb.Append(address.ToString(encodingChars, true));
                sw.Append(sb);
                sb = new StringBuilder();
            }
            else
            {
                sb.Append(thisfield);
            }
            // Separators still in sb belong only to trailing null components and are discarded.
            return sw.ToString();
        }
        #endregion
    }
}
