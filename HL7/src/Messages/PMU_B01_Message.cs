/*
 * Turns the lines of a person management message into typed fields, writes those fields back out
 * as segment text, and builds an accept acknowledgment for it. The constructors pass segment lines
 * to MessageParser. The overridden Parser then reads the lines after the header in one fixed
 * order, SFT, UAC, EVN, STF, PRA, ORG, AFF, LAN, EDU, CER, NK1, ROL, filling one field per segment
 * type. Nothing in this message is grouped into structures. MessageToString writes the fields back
 * in that same order, so a parsed message keeps its segment sequence. BuildACK derives the reply
 * header from messageHeader, which must already be set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HL7.DataTypes;
using HL7.Segments;
using HL7.Structures;

namespace HL7.Messages
{
    /// <summary>
    /// HL7 v2.7 PMU_B01(event - ) , PMU  - Person management message
    /// </summary>
    public class PMU_B01_Message : Message // PMU_B01(event - ) , PMU  - Person management message
    {
        /// <summary>
        /// Parser sets this and each other repeating field to an array, empty rather than null when
        /// its segment is absent.
        /// </summary>
        private SFT_Segment[] _software;
        public SFT_Segment[] software // SFT   segment  - (0..*)
        {
            get
            {
                return this._software;
            }
            set
            {
                this._software = value;
            }
        }
        private UAC_Segment _userAuthenticationCredential;
        public UAC_Segment userAuthenticationCredential // UAC   segment  - (0..1)
        {
            get
            {
                return this._userAuthenticationCredential;
            }
            set
            {
                this._userAuthenticationCredential = value;
            }
        }
        /// <summary>
        /// Listed as required, but Parser does not enforce it: with no EVN line this stays as it
        /// was, and MessageToString then simply omits it.
        /// </summary>
        private EVN_Segment _eventType;
        public EVN_Segment eventType // EVN   segment  - (1..1)
        {
            get
            {
                return this._eventType;
            }
            set
            {
                this._eventType = value;
            }
        }
        /// <summary>
        /// Read only when STF comes right after EVN, or after UAC or SFT if EVN is absent; an STF
        /// line anywhere later is not read.
        /// </summary>
        private STF_Segment _staff;
        public STF_Segment staff // STF   segment  - (0..1)
        {
            get
            {
                return this._staff;
            }
            set
            {
                this._staff = value;
            }
        }
        /// <summary>
        /// Filled from one unbroken run of PRA lines; a second run after other segment types is not
        /// read.
        /// </summary>
        private PRA_Segment[] _practitioner;
        public PRA_Segment[] practitioner // PRA   segment  - (0..*)
        {
            get
            {
                return this._practitioner;
            }
            set
            {
                this._practitioner = value;
            }
        }
        private ORG_Segment[] _organization;
        public ORG_Segment[] organization // ORG   segment  - (0..*)
        {
            get
            {
                return this._organization;
            }
            set
            {
                this._organization = value;
            }
        }
        private AFF_Segment[] _affiliation;
        public AFF_Segment[] affiliation // AFF   segment  - (0..*)
        {
            get
            {
                return this._affiliation;
            }
            set
            {
                this._affiliation = value;
            }
        }
        private LAN_Segment[] _language;
        public LAN_Segment[] language // LAN   segment  - (0..*)
        {
            get
            {
                return this._language;
            }
            set
            {
                this._language = value;
            }
        }
        private EDU_Segment[] _education;
        public EDU_Segment[] education // EDU   segment  - (0..*)
        {
            get
            {
                return this._education;
            }
            set
            {
                this._education = value;
            }
        }
        private CER_Segment[] _certificate;
        public CER_Segment[] certificate // CER   segment  - (0..*)
        {
            get
            {
                return this._certificate;
            }
            set
            {
                this._certificate = value;
            }
        }
        /// <summary>
        /// Next of kin follows the practitioner detail segments, so NK1 lines placed before any
        /// PRA, ORG, AFF, LAN, EDU or CER line stop those steps from reading anything after them.
        /// </summary>
        private NK1_Segment[] _nextOfKin;
        public NK1_Segment[] nextOfKin // NK1   segment  - (0..*)
        {
            get
            {
                return this._nextOfKin;
            }
            set
            {
                this._nextOfKin = value;
            }
        }
        /// <summary>
        /// ROL is the final step, so any lines after the ROL run, or any unknown code before it,
        /// end up in no field.
        /// </summary>
        private ROL_Segment[] _role;
        public ROL_Segment[] role // ROL   segment  - (0..*)
        {
            get
            {
                return this._role;
            }
            set
            {
                this._role = value;
            }
        }
        /// <summary>
        /// Leaves every field null; MessageToString accepts that and returns an empty string for
        /// such a message.
        /// </summary>
        public PMU_B01_Message() : base() { }
        /// <summary>
        /// Splits on both '\r' and '\n', so "\r\n" endings give an empty string between segments,
        /// which MessageParser drops before the segment code lookup in Parser.
        /// </summary>
        public PMU_B01_Message(string message) : this()
        {
            MessageParser(message.Split(new char[] { '\r', '\n' }));
        }
        /// <summary>
        /// Expects lines already split, with the header at index 0, since Parser starts at index 1.
        /// </summary>
        public PMU_B01_Message(string[] message) : this()
        {
            this.MessageParser(message);
        }

        /// <summary>
        /// Each step checks only the current code and never moves back. MSH, EVN, ORG, PRA gives
        /// eventType and one organization, but no practitioner, because the PRA loop ran before ORG
        /// was reached. The PRA line and everything after it stay unread, and no error is raised.
        /// </summary>
        override protected void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Starts at 1 because index 0 is taken to be the MSH header, which the base class
            // handles; with fewer than two entries the next line gives an empty code.
            int i = 1;
            // Substring(0, 3) throws on any segment shorter than three characters.
            string segmentCode = i < segments.Length ? segments[i].Substring(0, 3) : "";
            // One list per repeating segment type. Each loop keeps adding while the next line has
            // its code, so PRA, PRA, ORG yields two practitioners and hands ORG to the
            // organization loop.
            List<SFT_Segment> softwareList = new List<SFT_Segment>();
            List<PRA_Segment> practitionerList = new List<PRA_Segment>();
            List<ORG_Segment> organizationList = new List<ORG_Segment>();
            List<AFF_Segment> affiliationList = new List<AFF_Segment>();
            List<LAN_Segment> languageList = new List<LAN_Segment>();
            List<EDU_Segment> educationList = new List<EDU_Segment>();
            List<CER_Segment> certificateList = new List<CER_Segment>();
            List<NK1_Segment> nextOfKinList = new List<NK1_Segment>();
            // Every list exists before the walk starts, so an absent segment type still produces
            // an empty list and then an empty array.
            List<ROL_Segment> roleList = new List<ROL_Segment>();
            //  SFT   segment  - (0..*)
            while (segmentCode == "SFT") { softwareList.Add(new SFT_Segment(segments[i++], fieldSeperator, encodingChars)); segmentCode = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            //  UAC   segment  - (0..1)
            if (segmentCode == "UAC") { this.userAuthenticationCredential = new UAC_Segment(segments[i++], fieldSeperator, encodingChars); segmentCode = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            //  EVN   segment  - (1..1)
            if (segmentCode == "EVN") { this.eventType = new EVN_Segment(segments[i++], fieldSeperator, encodingChars); segmentCode = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            //  STF   segment  - (0..1)
            if (segmentCode == "STF") { this.staff = new STF_Segment(segments[i++], fieldSeperator, encodingChars); segmentCode = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            //  PRA   segment  - (0..*)
            while (segmentCode == "PRA") { practitionerList.Add(new PRA_Segment(segments[i++], fieldSeperator, encodingChars)); segmentCode = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            //  ORG   segment  - (0..*)
            while (segmentCode == "ORG") { organizationList.Add(new ORG_Segment(segments[i++], fieldSeperator, encodingChars)); segmentCode = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            //  AFF   segment  - (0..*)
            while (segmentCode == "AFF") { affiliationList.Add(new AFF_Segment(segments[i++], fieldSeperator, encodingChars)); segmentCode = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            //  LAN   segment  - (0..*)
            while (segmentCode == "LAN") { languageList.Add(new LAN_Segment(segments[i++], fieldSeperator, encodingChars)); segmentCode = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            //  EDU   segment  - (0..*)
            while (segmentCode == "EDU") { educationList.Add(new EDU_Segment(segments[i++], fieldSeperator, encodingChars)); segmentCode = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            //  CER   segment  - (0..*)
            while (segmentCode == "CER") { certificateList.Add(new CER_Segment(segments[i++], fieldSeperator, encodingChars)); segmentCode = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            //  NK1   segment  - (0..*)
            while (segmentCode == "NK1") { nextOfKinList.Add(new NK1_Segment(segments[i++], fieldSeperator, encodingChars)); segmentCode = i < segments.Length ? segments[i].Substring(0, 3) : ""; }
            //  ROL   segment  - (0..*)
            while (segmentCode == "ROL") { roleList.Add(new ROL_Segment(segments[i++], fieldSeperator, encodingChars)); segmentCode = i < segments.Length ? segments[i].Substring(0, 3) : ""; }

            // All arrays are assigned only after the whole walk. An exception from Substring
            // partway through leaves these fields as they were, while single segments read before
            // the failure stay set.
            this.software = softwareList.ToArray();
            this.practitioner = practitionerList.ToArray();
            this.organization = organizationList.ToArray();
            this.affiliation = affiliationList.ToArray();
            this.language = languageList.ToArray();
            this.education = educationList.ToArray();
            this.certificate = certificateList.ToArray();
            this.nextOfKin = nextOfKinList.ToArray();
            this.role = roleList.ToArray();
        }
        
        /// <summary>
        /// Builds the text after the header from each non-null field, in parse order. Each segment
        /// is preceded by a carriage return and nothing follows the last one, so the result either
        /// is empty or begins with '\r'.
        /// </summary>
        override protected string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            System.Text.StringBuilder messageString = new System.Text.StringBuilder();
            System.Text.StringBuilder tempString = new System.Text.StringBuilder();
            // A lone carriage return, not CR LF, so a message split by the string constructor and
            // written back out loses any '\n' it carried.
            char SegmentDelimiter = '\r';

            //  SFT OPTIONAL RPT  -  software segment group header  
            if (this.software != null && this.software.Count() != 0)
            {
                foreach (var thisSegment in this.software)
                {
                    // Putting the delimiter first gives two practitioners as "\rPRA...\rPRA..."
                    // with no trailing separator.
                    tempString.Append(SegmentDelimiter);
                    tempString.Append(thisSegment.ToString(fieldSeperator, encodingChars));
                }
                // The block's text is copied in and the builder is replaced, so the next repeating
                // block starts empty instead of writing these lines twice.
                messageString.Append(tempString);
                tempString = new System.Text.StringBuilder();
            }
            
            //  UAC OPTIONAL  -  user authentication credential segment  
            if (this.userAuthenticationCredential != null)
            {
                messageString.Append(SegmentDelimiter + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            }
            
            //  EVN REQUIRED  -  event type segment  
            if (this.eventType != null)
            {
                // A null eventType is skipped, so the output can lack the required EVN line
                // without any error.
                messageString.Append(SegmentDelimiter + this.eventType.ToString(fieldSeperator, encodingChars));
            }
            
            //  STF OPTIONAL  -  staff identification segment  
            if (this.staff != null)
            {
                messageString.Append(SegmentDelimiter + this.staff.ToString(fieldSeperator, encodingChars));
            }
            
            //  PRA OPTIONAL RPT  -  practitioner detail segment group header  
            if (this.practitioner != null && this.practitioner.Count() != 0)
            {
                // Count() from System.Linq equals the array length here; an empty array is skipped
                // just as null is.
                foreach (var thisSegment in this.practitioner)
                {
                    tempString.Append(SegmentDelimiter);
                    tempString.Append(thisSegment.ToString(fieldSeperator, encodingChars));
                }
                messageString.Append(tempString);
                tempString = new System.Text.StringBuilder();
            }

            //  ORG OPTIONAL RPT  -  practitioner organization unit (section) segment group header  
            if (this.organization != null && this.organization.Count() != 0)
            {
                foreach (var thisSegment in this.organization)
                {
                    tempString.Append(SegmentDelimiter);
                    tempString.Append(thisSegment.ToString(fieldSeperator, encodingChars));
                }
                messageString.Append(tempString);
                tempString = new System.Text.StringBuilder();
            }

            //  AFF OPTIONAL RPT  -  practitioner affiliation segment group header  
            if (this.affiliation != null && this.affiliation.Count() != 0)
            {
                foreach (var thisSegment in this.affiliation)
                {
                    tempString.Append(SegmentDelimiter);
                    tempString.Append(thisSegment.ToString(fieldSeperator, encodingChars));
                }
                messageString.Append(tempString);
                tempString = new System.Text.StringBuilder();
            }

            //  LAN OPTIONAL RPT  -  practitioner language segment group header  
            if (this.language != null && this.language.Count() != 0)
            {
                foreach (var thisSegment in this.language)
                {
                    tempString.Append(SegmentDelimiter);
                    tempString.Append(thisSegment.ToString(fieldSeperator, encodingChars));
                }
                messageString.Append(tempString);
                tempString = new System.Text.StringBuilder();
            }

            //  EDU OPTIONAL RPT  -  practitioner educational detail segment group header  
            if (this.education != null && this.education.Count() != 0)
            {
                foreach (var thisSegment in this.education)
                {
                    tempString.Append(SegmentDelimiter);
                    tempString.Append(thisSegment.ToString(fieldSeperator, encodingChars));
                }
                messageString.Append(tempString);
                tempString = new System.Text.StringBuilder();
            }

            //  CER OPTIONAL RPT  -  practitioner certificate/license/registration segment group header  
            if (this.certificate != null && this.certificate.Count() != 0)
            {
                foreach (var thisSegment in this.certificate)
                {
                    tempString.Append(SegmentDelimiter);
                    tempString.Append(thisSegment.ToString(fieldSeperator, encodingChars));
                }
                messageString.Append(tempString);
                tempString = new System.Text.StringBuilder();
            }

            //  NK1 OPTIONAL RPT  -  next of kin segment group header  
            if (this.nextOfKin != null && this.nextOfKin.Count() != 0)
            {
                foreach (var thisSegment in this.nextOfKin)
                {
                    tempString.Append(SegmentDelimiter);
                    tempString.Append(thisSegment.ToString(fieldSeperator, encodingChars));
                }
                messageString.Append(tempString);
                tempString = new System.Text.StringBuilder();
            }

            //  ROL RPT OPTIONAL RPT  -  roles segment group header  
            if (this.role != null && this.role.Count() != 0)
            {
                // The last block, so the returned text ends with the final role segment itself.
                foreach (var thisSegment in this.role)
                {
                    tempString.Append(SegmentDelimiter);
                    tempString.Append(thisSegment.ToString(fieldSeperator, encodingChars));
                }
                messageString.Append(tempString);
                tempString = new System.Text.StringBuilder();
            }
            
            return messageString.ToString();
        }
        
        /// <summary>
        /// Works on a fresh parse of the header's original text, so changes to the copy below leave
        /// messageHeader as it is. The reply always accepts: AA, with version 2.7.
        /// </summary>
        override protected ACK_Message BuildACK()
        {
            ACK_Message ACK = new ACK_Message();
            // Reading originalSegmentText throws a NullReferenceException if messageHeader was
            // never set, for example on an instance made with the default constructor.
            MSH_Segment orginalMsh = new MSH_Segment(this.messageHeader.originalSegmentText);
            
            MSH_Segment msh = new MSH_Segment();
            msh.fieldSeparator = orginalMsh.fieldSeparator;
            msh.encodingCharacters = orginalMsh.encodingCharacters;
            // Sending and receiving application and facility are swapped so the acknowledgment is
            // addressed back to whoever sent the original.
            msh.sendingApplication = orginalMsh.receivingApplication;
            msh.receivingApplication = orginalMsh.sendingApplication;
            msh.sendingFacility = orginalMsh.receivingFacility;
            msh.receivingFacility = orginalMsh.sendingFacility;
            // Local clock time with no offset; 09:30:00 becomes a value ending in 093000.
            msh.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            msh.messageType = orginalMsh.messageType;
            // Code and structure are both replaced with ACK and the original text is cleared,
            // while other parts of the message type come from the re-parsed header.
            msh.messageType.messageCode = new ID_DataType("ACK", false);
            msh.messageType.messageStructure = new ID_DataType("ACK", false);
            msh.messageType.originalDataTypeText = string.Empty;
            // Copied into both MSH and MSA, so the sender can match this reply to its message.
            msh.messageControlId = orginalMsh.messageControlId;
            msh.processingId = orginalMsh.processingId;
            msh.versionId = new VID_DataType("2.7", false);

            MSA_Segment msa = new MSA_Segment();
            // AA is set whatever the parse found, even when EVN was missing or lines were left
            // unread.
            msa.acknowledgmentCode = new ID_DataType("AA", false);
            msa.messageControlId = orginalMsh.messageControlId;

            ACK.messageHeader = msh;
            ACK.messageAcknowledgment = msa;

            return ACK;
        }
    }
}
