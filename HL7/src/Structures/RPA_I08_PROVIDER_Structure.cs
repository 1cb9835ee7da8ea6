/*
 * Holds a provider group of one optional PRD segment followed by any number of CTD contact
 * segments. Parser fills the properties from an array of segment strings in a single forward pass
 * with one shared index. StructureToString turns the properties back into text, PRD first and then
 * each CTD, with a carriage return before each one. Contains accepts PRD and CTD, and
 * StartOfStructure only PRD.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.DataTypes;
using HL7.Attributes;

namespace HL7.Structures {

    // RPA_I08_PROVIDER_Structure 
    public class RPA_I08_PROVIDER_Structure : Structure {
		#region RPA_I08_PROVIDER_Structure Attributes

		
		#endregion

		#region Public Fields (Properties)
		
		private PRD_Segment _providerData;
		public PRD_Segment providerData {
			get {
				return _providerData;
			}
			set	{
				_providerData = value;
			}
		}
		
		/// <summary>
		/// After parsing this is never null, only possibly empty. The default constructor, however,
		/// leaves it null.
		/// </summary>
		private CTD_Segment[] _contactData;
		public CTD_Segment[] contactData {
			get {
				return _contactData;
			}
			set	{
				_contactData = value;
			}
		}
		
		#endregion

        #region Constructors
         
        public RPA_I08_PROVIDER_Structure() : base() {
        }
         
        public RPA_I08_PROVIDER_Structure(string[] segments)
            : base() {
            this.StructureParser(segments, '|', new char[] { '^','~','\\','&'});
        }

        public RPA_I08_PROVIDER_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
            : base() {
            this.StructureParser(segments, fieldSeperator, encodingChars);
        }
        #endregion
		
        #region Methods
		
        /// <summary>
        /// Builds the segment name from the first three characters of the first string, which
        /// throws for an empty array or a string shorter than three characters.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) {
 
            int i = 0;
            string segName = segments[i].Substring(0, 3);
            List<CTD_Segment> CTDList = new List<CTD_Segment>();

            if(segName=="PRD") {
                providerData = new PRD_Segment(segments[i++], fieldSeperator, encodingChars);
                segName = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }

            // Takes CTD segments while they are adjacent. For PRD,CTD,CTD,PRD it keeps two
            // contacts and ignores the second PRD.
            while (segName == "CTD") {
                CTDList.Add(new CTD_Segment(segments[i++], fieldSeperator, encodingChars));
                segName = (i < segments.Length) ? segments[i].Substring(0, 3) : "";
            }
            contactData = CTDList.ToArray();

        }
        #endregion

        #region Static Methods
        public static bool Contains(string str) {
            if (str == "PRD") 
                return true;
            else if (str == "CTD") 
                return true;
            else 
                return false;
        }
         
        public static bool StartOfStructure(string str) {
            if (str == "PRD") 
                    return true;
            else 
                return false;
        }
        #endregion
        #region Overrides for Parsing

        protected override string StructureToString(char fieldSeperator, char[] encodingChars) { 

        StringBuilder retVal = new StringBuilder();
        StringBuilder sb = new StringBuilder();
	        char cr = (char)HL7Constants.ASCII_CR;

            if (providerData != null) {
                retVal.Append(cr + providerData.ToString(fieldSeperator, encodingChars));
            }

            // The extra check on Count() keeps an empty array from adding anything to the output.
            if (contactData != null && contactData.Count() != 0) {
                sb = new StringBuilder();
                foreach (CTD_Segment seg in contactData) {
                    sb.Append(cr);
                    sb.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                retVal.Append(sb);
                sb = new StringBuilder();
            }

	        return retVal.ToString();
        } 
        #endregion
    }
}
