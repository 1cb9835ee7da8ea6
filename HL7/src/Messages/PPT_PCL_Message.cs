/*
 * Reads and writes the body of a PPT_PCL message and builds an accept acknowledgment for it.
 * Parser walks the segment lines once, in a fixed order: repeated SFT, optional UAC and MSA,
 * repeated ERR, optional QAK and QRD, then a run of lines that PPT_PCL_PATIENT_Structure claims.
 * That run is cut into groups, and each group is handed to the structure's constructor.
 * MessageToString writes the members back in the same order. BuildACK derives the reply from the
 * stored header text.
 */
using HL7.Segments;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;
using HL7.Structures;

namespace HL7.Messages
{
    /// <summary>
    /// A new instance has every member null. After Parser runs, software, error and patient1 are
    /// non-null arrays that may be empty, and each single-segment member stays null when its
    /// segment is absent.
    /// </summary>
    public class PPT_PCL_Message : Message
    {   
                
	/// <summary>
	///Software [ { SFT } ] 
	/// </summary>
        public SFT_Segment[] software { get; set; }
                
	/// <summary>
	///UserAuthenticationCredential [ UAC ] 
	/// </summary>
        public UAC_Segment userAuthenticationCredential { get; set; }
                
	/// <summary>
	///MessageAcknowledgment [ MSA ] 
	/// </summary>
        public MSA_Segment messageAcknowledgment { get; set; }
                
	/// <summary>
	///Error [ { ERR } ] 
	/// </summary>
        public ERR_Segment[] error { get; set; }
                
	/// <summary>
	///QueryAcknowledgement [ QAK ] 
	/// </summary>
        public QAK_Segment queryAcknowledgement { get; set; }
                
	/// <summary>
	///QueryDefinition [ QRD ] 
	/// </summary>
        public QRD_Segment queryDefinition { get; set; }
                
	/// <summary>
	///Patient1(PPT_PCL_PATIENT_Structure) [{ SPM }] [{ OBX }]
	/// </summary>
        public PPT_PCL_PATIENT_Structure[] patient1 { get; set; }
        

        /// <summary>
        /// Leaves all members null, so a message can be assembled in code before it is written.
        /// </summary>
        public PPT_PCL_Message(){}
        public PPT_PCL_Message(string message)
        {
            // Splitting on both '\r' and '\n' means a CRLF pair leaves an empty entry between
            // segments.
            this.MessageParser(message.Split(new char[] { '\r', '\n' }));
        }
        /// <summary>
        /// Each element must already be one whole segment line, with the header first.
        /// </summary>
        public PPT_PCL_Message(string[] message)
        {
            this.MessageParser(message);
        }


        /// <summary>
        /// Every line after the header needs at least three characters, because the name is read
        /// with Substring(0, 3), which throws ArgumentOutOfRangeException on shorter text.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Index 0 is the header; a message with only a header line gets an empty name here.
            int position = 1;
            //Segments in Message
            string segmentName = position < segments.Length ? segments[position].Substring(0, 3) : "";

            List<SFT_Segment> tempSoftware = new List<SFT_Segment>();
            List<ERR_Segment> tempError = new List<ERR_Segment>();
            
            List<PPT_PCL_PATIENT_Structure> tempPatient1 = new List<PPT_PCL_PATIENT_Structure>();

            // The checks below run in the listed order only, so a segment found out of place stops
            // every later match. For example, MSA, UAC reads the MSA and leaves UAC and everything
            // after it unread, with no error raised.
            while (segmentName == "SFT")
            {
                tempSoftware.Add(new SFT_Segment(segments[position++], fieldSeperator, encodingChars));
                segmentName = position < segments.Length ? segments[position].Substring(0, 3) : "";
            }
            if (segmentName == "UAC") {
                this.userAuthenticationCredential = new UAC_Segment(segments[position++], fieldSeperator, encodingChars);
                segmentName = position < segments.Length ? segments[position].Substring(0, 3) : "";
            }
            if (segmentName == "MSA") {
                this.messageAcknowledgment = new MSA_Segment(segments[position++], fieldSeperator, encodingChars);
                segmentName = position < segments.Length ? segments[position].Substring(0, 3) : "";
            }
            while (segmentName == "ERR")
            {
                tempError.Add(new ERR_Segment(segments[position++], fieldSeperator, encodingChars));
                segmentName = position < segments.Length ? segments[position].Substring(0, 3) : "";
            }
            if (segmentName == "QAK") {
                this.queryAcknowledgement = new QAK_Segment(segments[position++], fieldSeperator, encodingChars);
                segmentName = position < segments.Length ? segments[position].Substring(0, 3) : "";
            }
            if (segmentName == "QRD") {
                this.queryDefinition = new QRD_Segment(segments[position++], fieldSeperator, encodingChars);
                segmentName = position < segments.Length ? segments[position].Substring(0, 3) : "";
            }
            
            // The outer test only decides whether any patient group exists; when none does,
            // patient1 ends up as an empty array.
            if (PPT_PCL_PATIENT_Structure.Contains(segmentName))
            {

                List<string> segmentLines = new List<string>();
                // Which names belong to the group and which begin a new entry is decided by
                // PPT_PCL_PATIENT_Structure.Contains and StartOfStructure, not here.
                while (PPT_PCL_PATIENT_Structure.Contains(segmentName))
                {
                    // A starting name closes the lines gathered so far as one structure, but only
                    // when some are gathered, so the first line always opens the first group even
                    // if it is not a start. For example, with A as a start name, A, B, A, C
                    // becomes two structures: A, B and A, C.
                    if (PPT_PCL_PATIENT_Structure.StartOfStructure(segmentName) && segmentLines.Count > 0)
                    {
                        tempPatient1.Add(new PPT_PCL_PATIENT_Structure(segmentLines.ToArray(), fieldSeperator, encodingChars));
                        segmentLines = new List<string>();
                    }
                    segmentLines.Add(segments[position++]);

                    // Reaching the last line ends the loop directly, so the index is never read
                    // past the array.
                    if (position < segments.Length)
                    {
                        segmentName = segments[position].Substring(0, 3);
                    }
                    else
                    {
                        segmentName = "";
                        break;
                    }


                }
                // The loop runs at least once, so this final group is never empty and holds the
                // lines after the last flush.
                tempPatient1.Add(new PPT_PCL_PATIENT_Structure(segmentLines.ToArray(), fieldSeperator, encodingChars));
            }
            // Arrays are assigned only after all lines are read, and empty lists give empty arrays
            // rather than null.
            this.software = tempSoftware.ToArray();
            this.error = tempError.ToArray();
            this.patient1 = tempPatient1.ToArray();
        }

        /// <summary>
        /// Plain segments are each preceded by '\r', so the text starts with that delimiter when
        /// any is written and is empty when every member is null or empty.
        /// </summary>
        protected override string MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder sb = new StringBuilder();
            
            // One builder is reused for each repeated group and replaced after it is appended, so
            // no group's text carries into the next.
            StringBuilder arraystringBuilder = new StringBuilder();
            char SegmentDelimiter = '\r';
            
            if (this.software != null && this.software.Count() > 0)
            {
                foreach (SFT_Segment _loop in this.software)
                {
                    arraystringBuilder.Append(SegmentDelimiter);
                    arraystringBuilder.Append(_loop.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(arraystringBuilder);
                arraystringBuilder = new StringBuilder();
            }
            if (this.userAuthenticationCredential != null)
            {
                sb.Append(SegmentDelimiter + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars));

            }
            if (this.messageAcknowledgment != null)
            {
                sb.Append(SegmentDelimiter + this.messageAcknowledgment.ToString(fieldSeperator, encodingChars));

            }
            if (this.error != null && this.error.Count() > 0)
            {
                foreach (ERR_Segment _loop in this.error)
                {
                    arraystringBuilder.Append(SegmentDelimiter);
                    arraystringBuilder.Append(_loop.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(arraystringBuilder);
                arraystringBuilder = new StringBuilder();
            }
            if (this.queryAcknowledgement != null)
            {
                sb.Append(SegmentDelimiter + this.queryAcknowledgement.ToString(fieldSeperator, encodingChars));

            }
            if (this.queryDefinition != null)
            {
                sb.Append(SegmentDelimiter + this.queryDefinition.ToString(fieldSeperator, encodingChars));

            }
            if(this.patient1 != null && this.patient1.Count() > 0)
            {
                foreach(PPT_PCL_PATIENT_Structure _loop in this.patient1)
                {
                    // No delimiter is added before a patient structure here, so each one is
                    // appended exactly as its own ToString returns it.
                    arraystringBuilder.Append(_loop.ToString(fieldSeperator, encodingChars));
                }
                sb.Append(arraystringBuilder);
                arraystringBuilder = new StringBuilder();
            }
            return sb.ToString();
        }

        protected override ACK_Message BuildACK()
        {
            ACK_Message returnMessage = new ACK_Message();
            // Reparses the stored header text, so the reply is built from a separate MSH_Segment
            // object rather than this.messageHeader.
            MSH_Segment msh = new MSH_Segment(this.messageHeader.originalSegmentText);
            MSH_Segment mshACK = new MSH_Segment();
            MSA_Segment msa = new MSA_Segment();

            mshACK.fieldSeparator = msh.fieldSeparator;
            mshACK.encodingCharacters = msh.encodingCharacters;

            // Sender and receiver application and facility are swapped so the reply goes back to
            // the originator.
            mshACK.sendingApplication = msh.receivingApplication;
            mshACK.receivingApplication = msh.sendingApplication;
            mshACK.sendingFacility = msh.receivingFacility;
            mshACK.receivingFacility = msh.sendingFacility;
            // Local clock time as fourteen digits, with no time zone offset.
            mshACK.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            mshACK.messageType = msh.messageType;
            // The reparsed header's type object is reused and rewritten to ACK for both code and
            // structure, and its original text is cleared so it is not written out in place of the
            // new values.
            mshACK.messageType.messageCode = new ID_DataType("ACK", false);
            mshACK.messageType.messageStructure = new ID_DataType("ACK", false);
            mshACK.messageType.originalDataTypeText = "";
            mshACK.messageControlId = msh.messageControlId;
            mshACK.processingId = msh.processingId;
            // The version is fixed at 2.7 regardless of the version received.
            mshACK.versionId = new VID_DataType("2.7", false);

            // The code is always AA, whatever the body contains. The MSA carries the received
            // control id so the sender can match the reply.
            msa.acknowledgmentCode = new ID_DataType("AA", false);
            msa.messageControlId = msh.messageControlId;
            

            returnMessage.messageHeader = mshACK;
            returnMessage.messageAcknowledgment = msa;
            return returnMessage;
        }
    }
}
