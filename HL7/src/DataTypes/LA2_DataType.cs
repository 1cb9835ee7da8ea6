/*
 * Converts a location address between delimited text and sixteen typed child values. The
 * constructors pass the input and a delimiter set to the inherited DataTypeParser. Parser splits
 * the text on a single separator and creates a child for each non-empty piece according to its
 * position. DataTypeToString walks the same sixteen properties in the same order and uses the same
 * separator choice, so a parsed value keeps each part in its slot when it is written out again.
 * The properties are the only state the two methods share, and callers may reassign any of them
 * between parsing and writing.
 */
using System;
using System.Linq;
using System.Text;
using HL7.Exceptions;
using HL7.Segments;
using HL7.Structures;

namespace HL7.DataTypes
{
    /// <summary>
    /// Location address with sixteen parts. The first eight describe the care location: point of
    /// care, room, bed, facility, status, location type, building and floor. The last eight form
    /// the postal address. Each part stays null when its input piece is empty or absent.
    /// </summary>
    public class LA2_DataType : DataType {
    
        /// <summary>
        /// Backing fields for positions 0 to 7, in input order. Each stays null until Parser finds
        /// a non-empty piece at its position or a setter assigns it. A null field is written as an
        /// empty position.
        /// </summary>
        protected IS_DataType _pointOfCare;
        protected IS_DataType _room;
        protected IS_DataType _bed;
        protected HD_DataType _facility;
        protected IS_DataType _locationStatus;
        protected IS_DataType _patientLocationType;
        protected IS_DataType _building;
        protected IS_DataType _floor;
        /// <summary>
        /// Positions 8 to 15 hold the postal address. All of them except country and addressType
        /// are plain ST text.
        /// </summary>
        protected ST_DataType _streetAddress;
        protected ST_DataType _otherDesignation;
        protected ST_DataType _city;
        protected ST_DataType _stateOrProvince;
        protected ST_DataType _zipOrPostalCode;
        protected ID_DataType _country;
        protected ID_DataType _addressType;
        protected ST_DataType _otherGeographicDesignation;
        
        /// <summary>
        /// Leaves all sixteen parts null. DataTypeToString then returns an empty string, because no
        /// part is ever flushed into its result.
        /// </summary>
        public LA2_DataType() {}
        public LA2_DataType(string str, bool isSubcomponent) : base() {
            // Default delimiter order: component, repetition, escape, subcomponent. Parsing splits
            // on all of them and writing reads indexes 0 and 3.
            DataTypeParser(str, new char[] { '^', '~', '\\', '&' }, isSubcomponent);
        }
        /// <summary>
        /// The given encodingChars array picks the split character here and is also passed
        /// unchanged to every child, so the children read and write with the same delimiters as
        /// this value.
        /// </summary>
        public LA2_DataType(string str, char[] encodingChars, bool isSubcomponent) : base() {
            DataTypeParser(str, encodingChars, isSubcomponent);
        }
        /// <summary>
        /// Shorthand for top-level use: passing false makes Parser split on
        /// encodingChars[COMPONENT_SEPERATOR] and makes the writer join with it.
        /// </summary>
        public LA2_DataType(string str, char[] encodingChars) : this(str, encodingChars, false) { }
    
        /// <summary>
        /// Setters store whatever they are given, null included. Assigning null empties that
        /// position the next time the value is written. No check links a part to its neighbours.
        /// </summary>
        public IS_DataType pointOfCare {
            get { return this._pointOfCare; }
            set { this._pointOfCare = value; }
        }
        public IS_DataType room {
            get { return this._room; }
            set { this._room = value; }
        }
        public IS_DataType bed {
            get { return this._bed; }
            set { this._bed = value; }
        }
        /// <summary>
        /// The only part typed as HD. Every other part is IS, ST or ID.
        /// </summary>
        public HD_DataType facility {
            get { return this._facility; }
            set { this._facility = value; }
        }
        public IS_DataType locationStatus {
            get { return this._locationStatus; }
            set { this._locationStatus = value; }
        }
        public IS_DataType patientLocationType {
            get { return this._patientLocationType; }
            set { this._patientLocationType = value; }
        }
        public IS_DataType building {
            get { return this._building; }
            set { this._building = value; }
        }
        public IS_DataType floor {
            get { return this._floor; }
            set { this._floor = value; }
        }
        public ST_DataType streetAddress {
            get { return this._streetAddress; }
            set { this._streetAddress = value; }
        }
        public ST_DataType otherDesignation {
            get { return this._otherDesignation; }
            set { this._otherDesignation = value; }
        }
        public ST_DataType city {
            get { return this._city; }
            set { this._city = value; }
        }
        public ST_DataType stateOrProvince {
            get { return this._stateOrProvince; }
            set { this._stateOrProvince = value; }
        }
        public ST_DataType zipOrPostalCode {
            get { return this._zipOrPostalCode; }
            set { this._zipOrPostalCode = value; }
        }
        public ID_DataType country {
            get { return this._country; }
            set { this._country = value; }
        }
        public ID_DataType addressType {
            get { return this._addressType; }
            set { this._addressType = value; }
        }
        public ST_DataType otherGeographicDesignation {
            get { return this._otherGeographicDesignation; }
            set { this._otherGeographicDesignation = value; }
        }
    
        /// <summary>
        /// isSubComponent only chooses the split character. Every child is created with true
        /// whatever its value, so children always treat their own inner parts as subcomponents.
        /// </summary>
        protected override void Parser(string str, char[] encodingChars, bool isSubComponent) {
            // Only this level's separator splits the input, so a facility or other part that
            // contains its own subcomponents stays in one position and reaches its type whole.
            string[] component = str.Split(isSubComponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR]);
            // Example: "3W^301^B^^A" gives pointOfCare "3W", room "301", bed "B", a null facility
            // and locationStatus "A". The empty fourth piece still uses index 3, so "A" lands at
            // index 4.
            for (int i = 0; i < component.Length; i++) {
                // Empty pieces still advance the index, so "^^^^^^^^Main St" sets only
                // streetAddress. Pieces past index 15 are ignored.
                if (component[i] != "") {
                    switch (i) {
                        case 0:
                            // Indexes 0 to 7 are the location parts and 8 to 15 the address parts.
                            // Reordering these cases changes which property each input position
                            // fills.
                            pointOfCare = new IS_DataType(component[i], encodingChars, true);
                            break;        
                        case 1:
                            room = new IS_DataType(component[i], encodingChars, true);
                            break;        
                        case 2:
                            bed = new IS_DataType(component[i], encodingChars, true);
                            break;        
                        case 3:
                            // Facility is the only HD part. It receives its whole text here,
                            // subcomponents included.
                            facility = new HD_DataType(component[i], encodingChars, true);
                            break;        
                        case 4:
                            locationStatus = new IS_DataType(component[i], encodingChars, true);
                            break;        
                        case 5:
                            patientLocationType = new IS_DataType(component[i], encodingChars, true);
                            break;        
                        case 6:
                            building = new IS_DataType(component[i], encodingChars, true);
                            break;        
                        case 7:
                            floor = new IS_DataType(component[i], encodingChars, true);
                            break;        
                        case 8:
                            // Address text parts are stored as ST. Country and address type
                            // further down are ID values.
                            streetAddress = new ST_DataType(component[i], encodingChars, true);
                            break;        
                        case 9:
                            otherDesignation = new ST_DataType(component[i], encodingChars, true);
                            break;        
                        case 10:
                            city = new ST_DataType(component[i], encodingChars, true);
                            break;        
                        case 11:
                            stateOrProvince = new ST_DataType(component[i], encodingChars, true);
                            break;        
                        case 12:
                            zipOrPostalCode = new ST_DataType(component[i], encodingChars, true);
                            break;        
                        case 13:
                            country = new ID_DataType(component[i], encodingChars, true);
                            break;        
                        case 14:
                            addressType = new ID_DataType(component[i], encodingChars, true);
                            break;        
                        case 15:
                            otherGeographicDesignation = new ST_DataType(component[i], encodingChars, true);
                            break;        
                    }
                }
            }
        }
        /// <summary>
        /// Rebuilds the text with two buffers. result holds what is already written, and component
        /// collects pending separators for absent parts until a present part arrives. For example,
        /// with only pointOfCare "3W" and bed "B" set, room leaves one pending "^", bed adds its
        /// own "^" and its text, and the output is "3W^^B". Parser reads that back as positions 0
        /// and 2.
        /// </summary>
        protected override string DataTypeToString(char[] encodingChars, bool isSubcomponent) {
            StringBuilder result = new StringBuilder();
            // component is flushed into result only when a present part is appended. It is then
            // replaced with a fresh builder, so the same separators are never written twice.
            StringBuilder component = new StringBuilder();
            // Subcomponent character at index 3 when this location is nested in a component;
            // otherwise component character at index 0.
            char componentSeperator = isSubcomponent ? encodingChars[SUBCOMPONENT_SEPERATOR] : encodingChars[COMPONENT_SEPERATOR];
            if (pointOfCare != null) {
                // The first part is written without a leading separator. Every later present part
                // is prefixed with one, keeping the positions the parser expects.
                component.Append(this.pointOfCare.ToString(encodingChars, true));
                result.Append(component);
                component = new StringBuilder();
            }
            else {
                // A null first part writes nothing. Its empty slot is marked by the separator
                // that the next present part writes in front of itself.
            }
            if (room != null) {
                // Each part from room onward carries its own leading separator, so its position
                // follows from how many separators come before it.
                component.Append(componentSeperator);
                component.Append(this.room.ToString(encodingChars, true));
                result.Append(component);
                component = new StringBuilder();
            }
            else {
                // The separator stays in component and is not flushed. It reaches the output only
                // if some later part is present. If it were appended to result here, the output
                // would end with separators after the last present part.
                component.Append(componentSeperator);
            }
            if (bed != null) {
                // When room was null, component already holds room's separator at this point. Bed
                // therefore ends up two separators after whatever preceded it, which keeps it at
                // index 2.
                component.Append(componentSeperator);
                component.Append(this.bed.ToString(encodingChars, true));
                result.Append(component);
                component = new StringBuilder();
            }
            else {
                component.Append(componentSeperator);
            }
            if (facility != null) {
                // Facility writes its own parts with encodingChars[SUBCOMPONENT_SEPERATOR], because it is nested here.
                component.Append(componentSeperator);
                component.Append(this.facility.ToString(encodingChars, true));
                result.Append(component);
                component = new StringBuilder();
            }
            else {
                component.Append(componentSeperator);
            }
            if (locationStatus != null) {
                component.Append(componentSeperator);
                component.Append(this.locationStatus.ToString(encodingChars, true));
                result.Append(component);
                component = new StringBuilder();
            }
            else {
                component.Append(componentSeperator);
            }
            if (patientLocationType != null) {
                component.Append(componentSeperator);
                component.Append(this.patientLocationType.ToString(encodingChars, true));
                result.Append(component);
                component = new StringBuilder();
            }
            else {
                component.Append(componentSeperator);
            }
            if (building != null) {
                component.Append(componentSeperator);
                component.Append(this.building.ToString(encodingChars, true));
                result.Append(component);
                component = new StringBuilder();
            }
            else {
                component.Append(componentSeperator);
            }
            if (floor != null) {
                component.Append(componentSeperator);
                component.Append(this.floor.ToString(encodingChars, true));
                result.Append(component);
                component = new StringBuilder();
            }
            else {
                component.Append(componentSeperator);
            }
            if (streetAddress != null) {
                // From here the address parts start, at position 8.
                component.Append(componentSeperator);
                component.Append(this.streetAddress.ToString(encodingChars, true));
                result.Append(component);
                component = new StringBuilder();
            }
            else {
                component.Append(componentSeperator);
            }
            if (otherDesignation != null) {
                component.Append(componentSeperator);
                component.Append(this.otherDesignation.ToString(encodingChars, true));
                result.Append(component);
                component = new StringBuilder();
            }
            else {
                component.Append(componentSeperator);
            }
            // Example: with only city "X" set, the nulls from room to otherDesignation leave nine
            // pending separators. City adds a tenth, so the output is ten separators followed by
            // "X", and Parser puts "X" back at index 10.
            if (city != null) {
                component.Append(componentSeperator);
                component.Append(this.city.ToString(encodingChars, true));
                result.Append(component);
                component = new StringBuilder();
            }
            else {
                component.Append(componentSeperator);
            }
            if (stateOrProvince != null) {
                component.Append(componentSeperator);
                component.Append(this.stateOrProvince.ToString(encodingChars, true));
                result.Append(component);
                component = new StringBuilder();
            }
            else {
                component.Append(componentSeperator);
            }
            if (zipOrPostalCode != null) {
                component.Append(componentSeperator);
                component.Append(this.zipOrPostalCode.ToString(encodingChars, true));
                result.Append(component);
                component = new StringBuilder();
            }
            else {
                component.Append(componentSeperator);
            }
            if (country != null) {
                component.Append(componentSeperator);
                component.Append(this.country.ToString(encodingChars, true));
                result.Append(component);
                component = new StringBuilder();
            }
            else {
                component.Append(componentSeperator);
            }
            if (addressType != null) {
                component.Append(componentSeperator);
                component.Append(this.addressType.ToString(encodingChars, true));
                result.Append(component);
                component = new StringBuilder();
            }
            else {
                component.Append(componentSeperator);
            }
            // Last position, 15. Nothing after it is read back by the parser.
            if (otherGeographicDesignation != null) {
                component.Append(componentSeperator);
                component.Append(this.otherGeographicDesignation.ToString(encodingChars, true));
                result.Append(component);
                component = new StringBuilder();
            }
            else {
                // This separator and any pending ones before it are dropped when the method
                // returns. The output therefore ends with the last present part, and trailing
                // empty positions are not written.
                component.Append(componentSeperator);
            }
            // An all-null value returns "". A value with only otherGeographicDesignation set
            // starts with fifteen separators, which places it at index 15 on reparse.
            return result.ToString();
        }
    }
}
