/*
 * Converts an RQC_I05 message between its text form and typed segment objects. The string
 * constructor splits the text into lines at carriage returns or line feeds and passes them, header
 * first, to the base class's MessageParser. Parser reads the segments after the header in a fixed
 * order (SFT, UAC, QRD, QRF, provider groups, PID, NK1, GT1, NTE) and fills the properties.
 * MessageToString writes the body segments back in that same order. BuildACK builds an accept
 * acknowledgment from the stored header. The properties are the shared state: Parser sets them,
 * and MessageToString and BuildACK read them.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;

using HL7.Constants;
using HL7.Segments;
using HL7.Structures;
using HL7.DataTypes;

namespace HL7.Messages
{
    /// <summary>
    /// Represents and HL7 RQC_I05 Message
    /// </summary>
    public class RQC_I05_Message : Message
    {
        /// <summary>
        /// Repeating segments are held as arrays. Parser always assigns each array field, and an
        /// array is empty when no such segment was found. Parser leaves a single-segment field
        /// unassigned when its segment is absent, so it stays null on a fresh instance.
        /// </summary>
        private SFT_Segment[] _softwareSegment;
        private UAC_Segment _userAuthenticationCredential;
        private QRD_Segment _queryDefinition;
        private QRF_Segment _queryFilter;
        private PID_Segment _patientIdentification3;
        private NK1_Segment[] _nextOfKinAssociatedParties;
        private GT1_Segment _guarantor;
        private NTE_Segment[] _notesAndComments;
        /// <summary>
        /// Each element is one provider group. Parser starts a new element each time the structure
        /// reports a start-of-group segment name.
        /// </summary>
        private RQC_I05_PROVIDER_Structure[] _provider;

        /// <summary>
        /// Gets or sets the Software Segment ( SFT ) ( Optional 0..* repetitions )
        /// </summary>
        public SFT_Segment[] softwareSegment { get { return _softwareSegment; } set { _softwareSegment = value; } }
        /// <summary>
        /// Gets or sets the User Authentication Credential Segment ( UAC ) ( Optional 0..1 repetitions )
        /// </summary>
        public UAC_Segment userAuthenticationCredential { get { return _userAuthenticationCredential; } set { _userAuthenticationCredential = value; } }
        /// <summary>
        /// Gets or sets the Query Definition Segment ( QRD ) ( Required 1..1 repetitions )
        /// </summary>
        public QRD_Segment queryDefinition { get { return _queryDefinition; } set { _queryDefinition = value; } }
        /// <summary>
        /// Gets or sets the Query Filter Segment ( QRF ) ( Required 1..1 repetitions )
        /// </summary>
        public QRF_Segment queryFilter { get { return _queryFilter; } set { _queryFilter = value; } }
        /// <summary>
        /// Gets or sets the Patient Identification Segment ( PID ) ( Required 1..1 repetitions )
        /// </summary>
        public PID_Segment patientIdentification3 { get { return _patientIdentification3; } set { _patientIdentification3 = value; } }
        /// <summary>
        /// Gets or sets the Next of Kin / Associated Parties Segment ( NK1 ) ( Optional 0..* repetitions )
        /// </summary>
        public NK1_Segment[] nextOfKinAssociatedParties { get { return _nextOfKinAssociatedParties; } set { _nextOfKinAssociatedParties = value; } }
        /// <summary>
        /// Gets or sets the Guarantor Segment ( GT1 ) ( Optional 0..1 repetitions )
        /// </summary>
        public GT1_Segment guarantor { get { return _guarantor; } set { _guarantor = value; } }
        /// <summary>
        /// Gets or sets the Notes and Comments Segment ( NTE ) ( Optional 0..* repetitions )
        /// </summary>
        public NTE_Segment[] notesAndComments { get { return _notesAndComments; } set { _notesAndComments = value; } }
        /// <summary>
        /// Gets or sets the PROVIDER Structure ( I05 ) ( Required 1..* repetitions )
        /// </summary>
        public RQC_I05_PROVIDER_Structure[] provider { get { return _provider; } set { _provider = value; } }


        #region Private Functions
        /// <summary>
        /// Initialize new Message
        /// </summary>
        public RQC_I05_Message() : base() 
        {
        }
        /// <summary>
        /// Initialize new Message
        /// </summary>
        public RQC_I05_Message(string message)
        {
            // Lines are split at either a carriage return or a line feed, and the resulting array
            // is handed to the base class with the header at index 0.
            this.MessageParser(message.Split(new char[2] { '\r', '\n' }));
        }
        /// <summary>
        /// Initialize new Message
        /// </summary>
        public RQC_I05_Message(string[] message)
        {
            // The caller's array is passed through as is. It must already hold one segment per
            // entry, with the header first, because Parser starts reading at index 1.
            this.MessageParser(message);
        }
       /// <summary>
        /// Main Parser
        /// </summary>
        /// <param name="segments">Array of Segments</param>
        /// <param name="fieldSeperator">Custom Field Seperator Character</param>
        /// <param name="encodingChars">Custom Encoding Character Array</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Index 0 is taken to be the header; with no second segment the first check sees an
            // empty name.
            int index = 1;
            // Each check compares only the first three characters, which are the segment name. An
            // empty string marks the end of input, and because it equals no name, every later if
            // and while is skipped.
            string itemTest = index < segments.Length ? segments[index].Substring(0, 3) : "";
            // Repeating segments are gathered in lists and turned into arrays only at the end of
            // Parser.
            List<SFT_Segment> tmpsoftwareSegment = new List<SFT_Segment>();
            List<NK1_Segment> tmpnextOfKinAssociatedParties = new List<NK1_Segment>();
            List<NTE_Segment> tmpnotesAndComments = new List<NTE_Segment>();
            List<RQC_I05_PROVIDER_Structure> tmpprovider = new List<RQC_I05_PROVIDER_Structure>();
            // These checks run once, in this order. A segment that arrives after its own check has
            // already run is not matched again. Parsing stops at the first name that no remaining
            // check accepts, and any further segments are left unread.
            while (itemTest == "SFT")
            {
                tmpsoftwareSegment.Add(new SFT_Segment(segments[index++], fieldSeperator, encodingChars));
                itemTest = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
            }
            // A single optional segment uses if rather than while, so a second UAC in a row is not
            // consumed here and falls through to the later checks.
            if (itemTest == "UAC")
            {
                this.userAuthenticationCredential = new UAC_Segment(segments[index++], fieldSeperator, encodingChars);
                itemTest = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
            }
            if (itemTest == "QRD")
            {
                this.queryDefinition = new QRD_Segment(segments[index++], fieldSeperator, encodingChars);
                itemTest = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
            }
            if (itemTest == "QRF")
            {
                this.queryFilter = new QRF_Segment(segments[index++], fieldSeperator, encodingChars);
                itemTest = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
            }
            // Every consecutive segment whose name the structure accepts is gathered. The list is
            // cut into a new group each time a start-of-group name appears after at least one
            // collected segment. For example, if X starts a group and Y continues one, then X Y X
            // yields two groups: [X, Y] and [X].
            if (RQC_I05_PROVIDER_Structure.Contains(itemTest))
            {
                List<string> tmpproviderSegments = new List<string>();
                while (RQC_I05_PROVIDER_Structure.Contains(itemTest))
                {
                    // The Count check stops the very first start name from flushing an empty
                    // group.
                    if (RQC_I05_PROVIDER_Structure.StartOfStructure(itemTest) && tmpproviderSegments.Count > 0)
                    {
                        tmpprovider.Add(new RQC_I05_PROVIDER_Structure(tmpproviderSegments.ToArray(), fieldSeperator, encodingChars));
                        tmpproviderSegments = new List<string>();
                    }
                    tmpproviderSegments.Add(segments[index++]);
                    // At the end of input the loop stops at once, and the group collected so far
                    // is still built after the loop.
                    if (index < segments.Length)
                    {
                        itemTest = segments[index].Substring(0, 3);
                    }
                    else
                    {
                        itemTest = "";
                        break;
                    }
                }
                // This builds the final group, which the loop never adds itself. The outer if
                // guarantees that the group holds at least one segment.
                tmpprovider.Add(new RQC_I05_PROVIDER_Structure(tmpproviderSegments.ToArray(), fieldSeperator, encodingChars));
            }
            // PID is read after the provider groups, matching the order in which MessageToString
            // writes them.
            if (itemTest == "PID")
            {
                this.patientIdentification3 = new PID_Segment(segments[index++], fieldSeperator, encodingChars);
                itemTest = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
            }
            while (itemTest == "NK1")
            {
                tmpnextOfKinAssociatedParties.Add(new NK1_Segment(segments[index++], fieldSeperator, encodingChars));
                itemTest = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
            }
            if (itemTest == "GT1")
            {
                this.guarantor = new GT1_Segment(segments[index++], fieldSeperator, encodingChars);
                itemTest = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
            }
            while (itemTest == "NTE")
            {
                tmpnotesAndComments.Add(new NTE_Segment(segments[index++], fieldSeperator, encodingChars));
                itemTest = (index < segments.Length) ? segments[index].Substring(0, 3) : "";
            }
            // The arrays are assigned last, replacing whatever the properties held before this
            // parse.
            this.softwareSegment = tmpsoftwareSegment.ToArray();
            this.nextOfKinAssociatedParties = tmpnextOfKinAssociatedParties.ToArray();
            this.notesAndComments = tmpnotesAndComments.ToArray();
            this.provider = tmpprovider.ToArray();
        }
        /// <summary>
        /// Main ToString
        /// </summary>
        /// <param name="fieldSeperator">Custom Field Seperator Character</param>
        /// <param name="encodingChars">Custom Encoding Character Array</param>
        /// <returns>String object of the Message</returns>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            // returnMessage collects the body, and sb is a scratch buffer for each repeating group
            // that is reset after use.
            StringBuilder returnMessage = new StringBuilder();
            StringBuilder sb = new StringBuilder();
            // Each segment is preceded, not followed, by a carriage return, so the text starts
            // with one and ends without one. No header text is written here.
            char newSeg = HL7Constants.SEGMENT_TERMINATOR_CR;
            if (this.softwareSegment != null && this.softwareSegment.Count() != 0)
            {
                foreach (SFT_Segment segment in this.softwareSegment)
                {
                    sb.Append(newSeg);
                    sb.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                returnMessage.Append(sb);
                sb = new StringBuilder();
            }
            if (this.userAuthenticationCredential != null)
            {
                returnMessage.Append(newSeg + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            }
            if (this.queryDefinition != null)
            {
                returnMessage.Append(newSeg + this.queryDefinition.ToString(fieldSeperator, encodingChars));
            }
            if (this.queryFilter != null)
            {
                returnMessage.Append(newSeg + this.queryFilter.ToString(fieldSeperator, encodingChars));
            }
            // No carriage return is written before a provider structure, so any separator between
            // it and the previous segment has to come from the structure's own ToString.
            if (this.provider != null && this.provider.Count() != 0)
            {
                foreach (RQC_I05_PROVIDER_Structure segment in this.provider)
                {
                    sb.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                returnMessage.Append(sb);
                sb = new StringBuilder();
            }
            if (this.patientIdentification3 != null)
            {
                returnMessage.Append(newSeg + this.patientIdentification3.ToString(fieldSeperator, encodingChars));
            }
            if (this.nextOfKinAssociatedParties != null && this.nextOfKinAssociatedParties.Count() != 0)
            {
                foreach (NK1_Segment segment in this.nextOfKinAssociatedParties)
                {
                    sb.Append(newSeg);
                    sb.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                returnMessage.Append(sb);
                sb = new StringBuilder();
            }
            if (this.guarantor != null)
            {
                returnMessage.Append(newSeg + this.guarantor.ToString(fieldSeperator, encodingChars));
            }
            if (this.notesAndComments != null && this.notesAndComments.Count() != 0)
            {
                foreach (NTE_Segment segment in this.notesAndComments)
                {
                    sb.Append(newSeg);
                    sb.Append(segment.ToString(fieldSeperator, encodingChars));
                }
                returnMessage.Append(sb);
                sb = new StringBuilder();
            }
            // Null fields and empty arrays are skipped, so a partly filled message still comes out
            // in the parse order.
            return returnMessage.ToString();
        }
        /// <summary>
        /// Building inbound ACK Message to Message
        /// </summary>
        /// <returns>Representation of ACK Message</returns>
        protected override ACK_Message BuildACK()
        {
            ACK_Message tmpErrorMessage = new ACK_Message();
            // The header is built afresh from its stored original text, and its fields are the
            // source for the new header.
            MSH_Segment msh = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment mshNew = new MSH_Segment();
            MSA_Segment msaNew = new MSA_Segment();

            //  MSH Defaults
            mshNew.fieldSeparator = msh.fieldSeparator;
            mshNew.encodingCharacters = msh.encodingCharacters;
            // Application and facility are swapped between sender and receiver, so the
            // acknowledgment is addressed back to whoever sent this message.
            mshNew.sendingApplication = msh.receivingApplication;
            mshNew.receivingApplication = msh.sendingApplication;
            mshNew.sendingFacility = msh.receivingFacility;
            mshNew.receivingFacility = msh.sendingFacility;
            // The timestamp is local time as 14 digits: four-digit year, month, day, 24-hour hour,
            // minute and second.
            mshNew.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
            mshNew.messageType = msh.messageType;
            // The message code and the message structure are both set to ACK, and the stored
            // original text of the type is cleared because it no longer matches these values.
            mshNew.messageType.messageCode = new ID_DataType("ACK");
            mshNew.messageType.messageStructure = new ID_DataType("ACK");
            mshNew.messageType.originalDataTypeText = "";
            // The same control ID goes into MSH and MSA, so the sender can match this
            // acknowledgment to its message.
            mshNew.messageControlId = msh.messageControlId;
            mshNew.processingId = msh.processingId;
            // The version is fixed at 2.7, whatever version the incoming header carried.
            mshNew.versionId = new VID_DataType("2.7");

            //  MSA Defaults
            msaNew.acknowledgmentCode = new ID_DataType("AA");
            msaNew.messageControlId = msh.messageControlId;

            tmpErrorMessage.messageHeader = mshNew;
            tmpErrorMessage.messageAcknowledgment = msaNew;

            return tmpErrorMessage;
        }
        #endregion
    }
}
