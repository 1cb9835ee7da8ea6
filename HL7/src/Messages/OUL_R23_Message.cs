using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using HL7.Segments;
using HL7.Structures;

namespace HL7.Messages
{
    public class OUL_R23_Message : Message
    {
        #region Properties

        /// <summary>
        /// Gets and Sets the SoftwareSegment of the Message.
        /// </summary>
        public SFT_Segment[] softwareSegment { get; set; }

        /// <summary>
        /// Gets and Sets the UserAuthenticationCredential of the Message.
        /// </summary>
        public UAC_Segment userAuthenticationCredential { get; set; }

        /// <summary>
        /// Gets and Sets the NotesAndComments of the Message.
        /// </summary>
        public NTE_Segment notesAndComments { get; set; }

        /// <summary>
        /// Gets and Sets the NextOfKin of the Message.
        /// </summary>
        public NK1_Segment[] nextOfKin { get; set; }

        /// <summary>
        /// Gets and Sets the ContinuationPointer of the Message.
        /// </summary>
        public DSC_Segment continuationPointer { get; set; }

        /// <summary>
        /// Gets and Sets the Patient of the Message.
        /// </summary>
        public OUL_R23_PATIENT_Structure patient1 { get; set; }

        /// <summary>
        /// Gets and Sets the Specimen of the Message.
        /// </summary>
        public OUL_R23_SPECIMEN_Structure[] specimen1 { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor for OUL - Unsolicited Specimen Oriented Observation Message
        /// </summary>
        public OUL_R23_Message() : base() { }

        /// <summary>
        /// Constructor for OUL - Unsolicited Specimen Oriented Observation Message
        /// </summary>
        public OUL_R23_Message(string message)
            : base()
        {
            // CRLF input yields empty entries, which MessageParser drops before the three-character
            // tag read.
            MessageParser(message.Split(new char[2] { '\r', '\n' }));
        }

        /// <summary>
        /// Constructor for OUL - Unsolicited Specimen Oriented Observation Message
        /// </summary>
        public OUL_R23_Message(string[] message)
            : base()
        {
            MessageParser(message);
        }
        #endregion

        #region Parsing Functions

        /// <summary>
        /// Methode to Parse the Message Information
        /// </summary>
        /// <param name="segments">String Array of the HL7 Message Segments</param>
        /// <param name="fieldSeperator">Used Message Segment Field Seperator</param>
        /// <param name="encodingChars">Array of 4 chars, which are used to encode</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Segments are read after the header at index 0. The method throws if a line is
            // shorter than three characters.
            int segmentCounter = 1; string theseSegments = segmentCounter < segments.Length ? (segments[segmentCounter]).Substring(0, 3) : "";
            List<SFT_Segment> _softwareSegment = new List<SFT_Segment>();
            List<NK1_Segment> _nextOfKin = new List<NK1_Segment>();
            List<OUL_R23_SPECIMEN_Structure> _specimen = new List<OUL_R23_SPECIMEN_Structure>();

            while (theseSegments == "SFT")
            {
                _softwareSegment.Add(new SFT_Segment(segments[segmentCounter++], fieldSeperator, encodingChars));
                theseSegments = segmentCounter < segments.Length ? (segments[segmentCounter]).Substring(0, 3) : "";
            }

            if (theseSegments == "UAC")
            {
                userAuthenticationCredential = new UAC_Segment(segments[segmentCounter++], fieldSeperator, encodingChars);
                theseSegments = segmentCounter < segments.Length ? (segments[segmentCounter]).Substring(0, 3) : "";
            }

            // Only a single NTE is accepted here. A second consecutive NTE is not matched by any
            // later check, so it and all segments after it are dropped.
            if (theseSegments == "NTE")
            {
                notesAndComments = new NTE_Segment(segments[segmentCounter++], fieldSeperator, encodingChars);
                theseSegments = segmentCounter < segments.Length ? (segments[segmentCounter]).Substring(0, 3) : "";
            }

            // The patient group is one structure, so all consecutive member segments are collected
            // into it and StartOfStructure is not consulted.
            if (OUL_R23_PATIENT_Structure.Contains(theseSegments))
            {
                List<string> subSegments = new List<string>();
                // Any segment tag that both the patient and specimen structures claim is taken by
                // the patient group, because it is checked first.
                while (OUL_R23_PATIENT_Structure.Contains(theseSegments))
                {
                    subSegments.Add(segments[segmentCounter++]);
                    if (segmentCounter < segments.Length)
                        theseSegments = (segments[segmentCounter]).Substring(0, 3);
                    else
                    {
                        theseSegments = "";
                        // Clearing the tag at end of input keeps the NK1, specimen and DSC checks
                        // from matching.
                        break;
                    }
                }
                patient1 = new OUL_R23_PATIENT_Structure(subSegments.ToArray(), 
                    fieldSeperator, encodingChars);
            }

            // NK1 is read after the patient group, so an NK1 that the patient structure accepts
            // never reaches this loop.
            while (theseSegments == "NK1")
            {
                _nextOfKin.Add(new NK1_Segment(segments[segmentCounter++], fieldSeperator, encodingChars));
                theseSegments = segmentCounter < segments.Length ? (segments[segmentCounter]).Substring(0, 3) : "";
            }

            if (OUL_R23_SPECIMEN_Structure.Contains(theseSegments))
            {
                List<string> subSegments = new List<string>();
                while (OUL_R23_SPECIMEN_Structure.Contains(theseSegments))
                {
                    // A start segment closes the current specimen group and opens a new one, so
                    // each start segment yields one structure.
                    if (OUL_R23_SPECIMEN_Structure.StartOfStructure(theseSegments) && subSegments.Count > 0)
                    {
                        _specimen.Add(new OUL_R23_SPECIMEN_Structure(subSegments.ToArray(),
                            fieldSeperator, encodingChars));
                        subSegments = new List<string>();
                    }
                    subSegments.Add(segments[segmentCounter++]);
                    if (segmentCounter < segments.Length)
                        theseSegments = (segments[segmentCounter]).Substring(0, 3);
                    else
                    {
                        theseSegments = "";
                        break;
                    }
                }
                // The final specimen group is flushed here and is never empty, because this branch
                // is entered only after a match.
                _specimen.Add(new OUL_R23_SPECIMEN_Structure(subSegments.ToArray(),
                    fieldSeperator, encodingChars));
            }

            // DSC must be the last segment, and anything after it is ignored.
            if (theseSegments == "DSC")
            {
                continuationPointer = new DSC_Segment(segments[segmentCounter++], fieldSeperator, encodingChars);
                theseSegments = segmentCounter < segments.Length ? (segments[segmentCounter]).Substring(0, 3) : "";
            }

            this.softwareSegment = _softwareSegment.ToArray();
            this.nextOfKin = _nextOfKin.ToArray();
            this.specimen1 = _specimen.ToArray();

            return;
        }

        /// <summary>
        /// Methode to Parse the Message Object back to a string
        /// </summary>
        /// <param name="fieldSeperator">Used Message Segment Field Seperator</param>
        /// <param name="encodingChars">Array of 4 chars, which are used to encode</param>
        /// <returns>Message as String</returns>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sbMessage = new StringBuilder();
            StringBuilder sbField = new StringBuilder();
            char cr = '\r';

            if (softwareSegment != null && softwareSegment.Count() > 0)
            {
                foreach (SFT_Segment _softwareSegment in softwareSegment)
                {
                    sbField.Append(cr);
                    sbField.Append(_softwareSegment.ToString(fieldSeperator, encodingChars));
                }
                sbMessage.Append(sbField);
                sbField = new StringBuilder();
            }

            if (userAuthenticationCredential != null)
                sbMessage.Append(cr + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));

            if (notesAndComments != null)
                sbMessage.Append(cr + notesAndComments.ToString(fieldSeperator, encodingChars));

            // The patient structure writes its own CR separators, so none is prepended here.
            if (patient1 != null)
                sbMessage.Append(patient1.ToString(fieldSeperator, encodingChars));

            if (nextOfKin != null && nextOfKin.Count() > 0)
            {
                foreach (NK1_Segment _nextOfKin in nextOfKin)
                {
                    sbField.Append(cr);
                    sbField.Append(_nextOfKin.ToString(fieldSeperator, encodingChars));
                }
                sbMessage.Append(sbField);
                sbField = new StringBuilder();
            }

            if (specimen1 != null && specimen1.Count() > 0)
            {
                foreach (OUL_R23_SPECIMEN_Structure _specimen in specimen1)
                {
                    // Each specimen structure supplies its own leading CRs.
                    sbField.Append(_specimen.ToString(fieldSeperator, encodingChars));
                }
                sbMessage.Append(sbField);
                sbField = new StringBuilder();
            }

            if (continuationPointer != null)
                sbMessage.Append(cr + continuationPointer.ToString(fieldSeperator, encodingChars));

            return sbMessage.ToString();
        }

        #endregion

        #region ACK
        /// <summary>
        /// Builds a ACK Message for this OUL_R23_Message
        /// </summary>
        /// <returns>ACK_Message</returns>
        protected override ACK_Message BuildACK()
        {
            ACK_Message returnMessage = new ACK_Message();

            MSH_Segment msh = new MSH_Segment(messageHeader.originalSegmentText);

            MSH_Segment MSH = new MSH_Segment();
            MSA_Segment MSA = new MSA_Segment();

            MSH.fieldSeparator = msh.fieldSeparator;
            MSH.encodingCharacters = msh.encodingCharacters;
            MSH.sendingApplication = msh.receivingApplication;
            MSH.receivingApplication = msh.sendingApplication;
            MSH.sendingFacility = msh.receivingFacility;
            MSH.receivingFacility = msh.sendingFacility;
            MSH.dateTimeOfMessage = new DataTypes.DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
            // This is the reparsed copy, so edits do not reach messageHeader. The timestamp uses
            // local time formatted as yyyyMMddHHmmss.
            MSH.messageType = msh.messageType;
            MSH.messageType.messageCode = new DataTypes.ID_DataType("ACK");
            MSH.messageType.messageStructure = new DataTypes.ID_DataType("ACK");
            MSH.messageType.originalDataTypeText = "";
            MSH.messageControlId = msh.messageControlId;
            MSH.processingId = msh.processingId;
            MSH.versionId = new DataTypes.VID_DataType("2.7");

            // The result is always AA, echoing the incoming control id in MSA so the sender can
            // correlate.
            MSA.acknowledgmentCode = new DataTypes.ID_DataType("AA");
            MSA.messageControlId = msh.messageControlId;

            returnMessage.messageHeader = MSH;
            returnMessage.messageAcknowledgment = MSA;

            return returnMessage;
        }
        #endregion
    }
}
