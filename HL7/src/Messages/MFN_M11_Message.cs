/*
 * Holds a message made of software segments, an optional user credential, a master-file
 * identification and a series of test/calculated master-file structures. Parser reads the
 * header-less lines with one cursor, then cuts the trailing run of structure lines into groups.
 * Each group starts wherever MFN_M11_MF_TEST_CALCULATED_Structure reports a start of structure.
 * MessageToString writes segments in the same order, and BuildACK answers with an accept built
 * from the header's original text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;
using HL7.Segments;
using HL7.Structures;

namespace HL7.Messages
{
    public class MFN_M11_Message : Message
    {

        //Segments
        private SFT_Segment[] _software;
        private UAC_Segment _userAuthenticationCredential;
        private HL7.Segments.MFI_Segment _masterFileIdentification;
        /// <summary>
        /// After parsing this array is always non-null, and empty when no structure lines followed
        /// the fixed segments.
        /// </summary>
        private MFN_M11_MF_TEST_CALCULATED_Structure[] _mfTestCalculated;


        /// <summary>
        /// software Segment
        /// </summary>
        public SFT_Segment[] software
        {
            get
            {
                return _software;
            }
            set
            {
                _software = value;
            }
        }
        /// <summary>
        /// User Authentication Credential Segment
        /// </summary>
        public UAC_Segment userAuthenticationCredential
        {
            get
            {
                return _userAuthenticationCredential;
            }
            set
            {
                _userAuthenticationCredential = value;
            }
        }
        /// <summary>
        /// Master Files Identification Segment
        /// </summary>
        public MFI_Segment masterFileIdentification
        {
            get
            {
                return _masterFileIdentification;
            }
            set
            {
                _masterFileIdentification = value;
            }
        }
        /// <summary>
        /// Test/Observation ("Service") Master File Entry Segment
        /// </summary>
        public MFN_M11_MF_TEST_CALCULATED_Structure[] mfTestCalculated
        {
            get
            {
                return _mfTestCalculated;
            }
            set
            {
                _mfTestCalculated = value;
            }
        }
        /// <summary>
        /// constructor - empty
        /// </summary>
        public MFN_M11_Message()
        {
        }
        /// <summary>
        /// constructor - loads message
        /// </summary>
        /// <param name="message">messages seperated by new line (\r\n or \n) characters</parameter></param>
        public MFN_M11_Message(string message)
        {
            // The text is split on both carriage return and line feed before going to the
            // inherited MessageParser.
            MessageParser(message.Split(new char[] { '\r', '\n' }));
        }
        /// <summary>
        /// constructor - loads message
        /// </summary>
        /// <param name="message">array of messages</parameter></param>
        public MFN_M11_Message(string[] message)
        {
            // An array is treated as one segment per element and forwarded as is.
            MessageParser(message);
        }

        /// <summary>
        /// Index 0 is the header, so parsing starts at 1; a line shorter than three characters
        /// throws.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // A single cursor, lineCount, is shared by every step. A step only moves it when that
            // step consumes a line.
            int lineCount = 1;
            // The fixed order is SFT (any number), UAC (once), MFI (once), then structure lines. A
            // name that fits none of the remaining steps ends parsing and leaves the rest unread.
            string segmentName = lineCount < segments.Length ? segments[lineCount].Substring(0, 3) : "";
            //SFT
            List<SFT_Segment> listsoftware = new List<SFT_Segment>();
            while (segmentName == "SFT")
            {
                listsoftware.Add(new SFT_Segment(segments[lineCount++], fieldSeperator, encodingChars));
                segmentName = lineCount < segments.Length ? segments[lineCount].Substring(0, 3) : "";
            }

            //UAC
            if (segmentName == "UAC")
            {
                // Only the first UAC line is taken; a second one would fit no later step.
                userAuthenticationCredential = new UAC_Segment(segments[lineCount++], fieldSeperator, encodingChars);
                segmentName = lineCount < segments.Length ? segments[lineCount].Substring(0, 3) : "";
            }

            //MFI
            if (segmentName == "MFI")
            {
                // MFI is optional. If it is missing, matching continues directly with structure
                // lines.
                masterFileIdentification = new MFI_Segment(segments[lineCount++], fieldSeperator, encodingChars);
                segmentName = lineCount < segments.Length ? segments[lineCount].Substring(0, 3) : "";
            }

            //MF_TEST/CALCULATED
            List<MFN_M11_MF_TEST_CALCULATED_Structure> listmfTestCalculated = new List<MFN_M11_MF_TEST_CALCULATED_Structure>();
            // Contains decides whether a name belongs to the structure at all. The first name that
            // does not belong ends the run.
            if (MFN_M11_MF_TEST_CALCULATED_Structure.Contains(segmentName))
            {
                // structureSegments collects the raw lines of the group currently being built.
                List<string> structureSegments = new List<string>();
                while (MFN_M11_MF_TEST_CALCULATED_Structure.Contains(segmentName))
                {
                    // A start-of-structure name closes the group collected so far and opens a new
                    // one. The Count check stops an empty group from being built on the first
                    // line. Example, with S a start name and T a member that is not a start: S, T,
                    // S gives two structures, [S, T] and [S].
                    if (MFN_M11_MF_TEST_CALCULATED_Structure.StartOfStructure(segmentName))
                    {
                        //start of a new structure - build the current one
                        if (structureSegments.Count > 0)
                        {
                            listmfTestCalculated.Add(new MFN_M11_MF_TEST_CALCULATED_Structure(structureSegments.ToArray(), fieldSeperator, encodingChars));
                            structureSegments = new List<string>();
                        }
                    }
                    // Every member line joins the current group, including a first line that is
                    // not a start name.
                    structureSegments.Add(segments[lineCount++]);
                    if (lineCount < segments.Length)
                    {
                        // Here the name is read directly rather than through the ternary used
                        // above, because the end-of-input case also has to leave the loop.
                        segmentName = segments[lineCount].Substring(0, 3);
                    }
                    else
                    {
                        segmentName = "";
                        // Breaking at the end of input prevents an out-of-range read. Clearing
                        // segmentName also keeps later checks from matching stale text.
                        break;
                    }
                }
                // The last open group is never closed inside the loop, so it is built here. When
                // this block runs, that group holds at least one line.
                listmfTestCalculated.Add(new MFN_M11_MF_TEST_CALCULATED_Structure(structureSegments.ToArray(), fieldSeperator, encodingChars));
            }

            //assign the lists to public lists
            software = listsoftware.ToArray();
            // masterFileIdentification is not assigned here because it was set inside its own
            // step.
            mfTestCalculated = listmfTestCalculated.ToArray();

        }

        /// <summary>
        /// Segments are written in Parser's order, each single segment and each SFT entry preceded
        /// by a carriage return. Null or empty arrays and null segments are left out.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            // Reused per repeating group and replaced after each one, so a group's text is
            // appended only once.
            StringBuilder segmentBuilder = new StringBuilder();

            char cr = HL7Constants.SEGMENT_TERMINATOR_CR;
            #region software Segment
            if (software != null
                && software.Count() > 0
                )
            {
                foreach (SFT_Segment ssf in software)
                {
                    segmentBuilder.Append(cr);
                    segmentBuilder.Append(ssf.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(segmentBuilder);
                segmentBuilder = new StringBuilder();
            }
            #endregion
            #region User Authentication Credential Segment
            if (userAuthenticationCredential != null)
            {
                sb.Append(cr + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            }
            #endregion
            #region Master Files Identification Segment
            if (masterFileIdentification != null)
            {
                sb.Append(cr + masterFileIdentification.ToString(fieldSeperator, encodingChars));
            }
            #endregion
            #region Test/Observation ("Service") Master File Entry Segment
            if (mfTestCalculated != null
                && mfTestCalculated.Count() > 0
                )
            {
                foreach (MFN_M11_MF_TEST_CALCULATED_Structure mf in mfTestCalculated)
                {
                    // Unlike the other groups, no carriage return is added here. Whatever each
                    // structure's ToString returns is appended exactly as it is.
                    segmentBuilder.Append(mf.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(segmentBuilder);
                segmentBuilder = new StringBuilder();
            }
            #endregion
            return sb.ToString();
        }

        /// <summary>
        /// Builds an accept reply to this message's sender, so messageHeader and its original
        /// segment text must be present.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message acknowledgementMessage = new ACK_Message();

            // The reply fields come from a fresh parse of the stored header text, not from
            // messageHeader's properties.
            MSH_Segment wayBackMSH = new MSH_Segment(this.messageHeader.originalSegmentText);

            MSH_Segment msh = new MSH_Segment();
            msh.fieldSeparator = wayBackMSH.fieldSeparator;
            msh.encodingCharacters = wayBackMSH.encodingCharacters;
            // Applications and facilities are swapped so the reply travels back to the sender.
            msh.sendingApplication = wayBackMSH.receivingApplication;
            msh.receivingApplication = wayBackMSH.sendingApplication;
            msh.sendingFacility = wayBackMSH.receivingFacility;
            msh.receivingFacility = wayBackMSH.sendingFacility;
            // Local clock in a 14-digit form: year, month, day, 24-hour hour, minute and second.
            msh.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"));
            // The message type object is reused with code and structure forced to ACK and its
            // original text blanked.
            msh.messageType = wayBackMSH.messageType;
            msh.messageType.messageCode = new ID_DataType("ACK");
            msh.messageType.messageStructure = new ID_DataType("ACK");
            msh.messageType.originalDataTypeText = "";
            // The same control id is set in the reply header and in MSA so the reply can be paired
            // with its message.
            msh.messageControlId = wayBackMSH.messageControlId;
            msh.processingId = wayBackMSH.processingId;
            // The reply always claims version 2.7.
            msh.versionId = new VID_DataType("2.7");

            MSA_Segment msa = new MSA_Segment();
            // AA (application accept) is returned unconditionally.
            msa.acknowledgmentCode = new ID_DataType("AA");
            msa.messageControlId = wayBackMSH.messageControlId;

            acknowledgementMessage.messageHeader = msh;
            acknowledgementMessage.messageAcknowledgment = msa;

            return acknowledgementMessage;
        }
    }
}
