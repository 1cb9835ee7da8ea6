/*
 * Parses an HL7 v2 REF^I12 message into typed segments and repeating segment groups, writes them
 * back out as text, and builds an acknowledgement for it. The constructors pass the raw segment
 * lines to the base class's MessageParser. Parser is the override that fills the properties: it
 * walks the lines with one shared cursor in a fixed order. MessageToString emits those properties
 * in the same order, so its output can be parsed back the same way. BuildACK works only from the
 * stored message header and does not look at the parsed body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;
using HL7.Structures;
using HL7.DataTypes;

namespace HL7.Messages
{
    /// <summary>
    /// Each property holds one position of the message layout. Single-valued properties stay null
    /// when their segment is absent, and array properties stay null until Parser runs or a caller
    /// sets them.
    /// </summary>
    public class REF_I12_Message : Message
    {
        /// <summary>
        /// Array fields hold segments or groups that may repeat. Scalar fields hold items that
        /// occur at most once.
        /// </summary>
        private SFT_Segment[] _softwareSegment;
	private UAC_Segment _userAuthenticationCredential;
	private RF1_Segment _referralInformation;
	private PID_Segment _patientIdentification;
	private NK1_Segment[] _nextOfKinAssociatedParties;
	private GT1_Segment[] _guarantor;
	private ACC_Segment _accidentInformation;
	private DG1_Segment[] _diagnosis;
	private DRG_Segment[] _diagnosisRelatedGroup;
	private AL1_Segment[] _allergyInformation;
	private NTE_Segment[] _notesAndComments;
	private REF_I12_AUTHORIZATION_CONTACT_Structure _authorizationContact;
	private REF_I12_PROVIDER_CONTACT_Structure[] _providerContact;
	private REF_I12_INSURANCE_Structure[] _insurance;
	private REF_I12_PROCEDURE_Structure[] _procedure;
	private REF_I12_OBSERVATION_Structure[] _observation;
	private REF_I12_PATIENT_VISIT_Structure _patientVisit;
	

        /// <summary>
        /// The accessors store and return the array reference itself, so a caller that edits a
        /// returned array changes this message.
        /// </summary>
        public SFT_Segment[] softwareSegment
        {
            get { return _softwareSegment; }
            set { _softwareSegment = value; }
        }
	public UAC_Segment userAuthenticationCredential
        {
            get { return _userAuthenticationCredential; }
            set { _userAuthenticationCredential = value; }
        }
	public RF1_Segment referralInformation
        {
            get { return _referralInformation; }
            set { _referralInformation = value; }
        }
	public PID_Segment patientIdentification
        {
            get { return _patientIdentification; }
            set { _patientIdentification = value; }
        }
	public NK1_Segment[] nextOfKinAssociatedParties
        {
            get { return _nextOfKinAssociatedParties; }
            set { _nextOfKinAssociatedParties = value; }
        }
	public GT1_Segment[] guarantor
        {
            get { return _guarantor; }
            set { _guarantor = value; }
        }
	public ACC_Segment accidentInformation
        {
            get { return _accidentInformation; }
            set { _accidentInformation = value; }
        }
	public DG1_Segment[] diagnosis
        {
            get { return _diagnosis; }
            set { _diagnosis = value; }
        }
	public DRG_Segment[] diagnosisRelatedGroup
        {
            get { return _diagnosisRelatedGroup; }
            set { _diagnosisRelatedGroup = value; }
        }
	public AL1_Segment[] allergyInformation
        {
            get { return _allergyInformation; }
            set { _allergyInformation = value; }
        }
	public NTE_Segment[] notesAndComments
        {
            get { return _notesAndComments; }
            set { _notesAndComments = value; }
        }
	public REF_I12_AUTHORIZATION_CONTACT_Structure authorizationContact
        {
            get { return _authorizationContact; }
            set { _authorizationContact = value; }
        }
	public REF_I12_PROVIDER_CONTACT_Structure[] providerContact
        {
            get { return _providerContact; }
            set { _providerContact = value; }
        }
	public REF_I12_INSURANCE_Structure[] insurance
        {
            get { return _insurance; }
            set { _insurance = value; }
        }
	public REF_I12_PROCEDURE_Structure[] procedure
        {
            get { return _procedure; }
            set { _procedure = value; }
        }
	public REF_I12_OBSERVATION_Structure[] observation
        {
            get { return _observation; }
            set { _observation = value; }
        }
	public REF_I12_PATIENT_VISIT_Structure patientVisit
        {
            get { return _patientVisit; }
            set { _patientVisit = value; }
        }
	

        /// <summary>
        /// Leaves every property null. MessageToString skips null properties, so an empty instance
        /// encodes to an empty string.
        /// </summary>
        public REF_I12_Message()
        {

        }

        /// <summary>
        /// Both CR and LF count as line ends. Each resulting line must be at least three characters
        /// long, because Parser reads every line's first three characters with Substring and throws
        /// on shorter ones.
        /// </summary>
        public REF_I12_Message(string message)
        {
            MessageParser(message.Split(new char[] { '\r', '\n' }));
        }

        public REF_I12_Message(String[] message)
        {
            MessageParser(message);
        }


        /// <summary>
        /// Each block consumes consecutive lines whose first three characters match what is allowed
        /// at that point, then moves on; blocks never look backward. A segment that appears out of
        /// order is not read, and nothing after the NTE block is examined. For example, with the
        /// lines MSH, SFT, SFT, PID, NK1, DG1, and assuming no group structure claims PID, the
        /// cursor skips MSH, takes both SFTs, PID at index 3, NK1 at 4 and DG1 at 5, then reaches
        /// 6, the array length, and stops.
        /// </summary>
        protected override void Parser(String[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Index 0 is skipped: that line is treated as the header, and BuildACK reads the
            // header from messageHeader rather than from here.
            int loop = 1;
            // pri is the three-character code of the line at the cursor. An empty string marks the
            // end of input, and no block matches it, so every later block is skipped.
            string pri = loop < segments.Length ? segments[loop].Substring(0, 3) : "";

	    // Repeating items are collected in lists and copied to the array properties only at the
	    // end.
	    List<SFT_Segment> sftSegment = new List<SFT_Segment>();
	    List<NK1_Segment> nk1Segment = new List<NK1_Segment>();
	    List<GT1_Segment> gt1Segment = new List<GT1_Segment>();
	    List<DG1_Segment> dg1Segment = new List<DG1_Segment>();
	    List<DRG_Segment> drgSegment = new List<DRG_Segment>();
	    List<AL1_Segment> al1Segment = new List<AL1_Segment>();
	    List<NTE_Segment> nteSegment = new List<NTE_Segment>();
	    List<REF_I12_PROVIDER_CONTACT_Structure> providerContactList = new List<REF_I12_PROVIDER_CONTACT_Structure>();
	    List<REF_I12_INSURANCE_Structure> ins = new List<REF_I12_INSURANCE_Structure>();
	    List<REF_I12_PROCEDURE_Structure> prl = new List<REF_I12_PROCEDURE_Structure>();
	    List<REF_I12_OBSERVATION_Structure> observationList = new List<REF_I12_OBSERVATION_Structure>();

            // Repeating plain segments loop while the code matches. Optional single segments such
            // as UAC use if, so only the first one is taken.
            while (pri == "SFT")
            {
                sftSegment.Add(new SFT_Segment(segments[loop++], fieldSeperator, encodingChars));
                pri = loop < segments.Length ? segments[loop].Substring(0, 3) : "";
            }
	    if (pri == "UAC")
            {
                userAuthenticationCredential = new UAC_Segment(segments[loop++], fieldSeperator, encodingChars);
                pri = loop < segments.Length ? segments[loop].Substring(0, 3) : "";
            }
	    if (pri == "RF1")
            {
                referralInformation = new RF1_Segment(segments[loop++], fieldSeperator, encodingChars);
                pri = loop < segments.Length ? segments[loop].Substring(0, 3) : "";
            }
	    // A group that occurs at most once takes every consecutive line its structure Contains,
	    // all in one structure. No start segment is checked, so a second occurrence would be
	    // merged into the first.
	    if (REF_I12_AUTHORIZATION_CONTACT_Structure.Contains(pri))
            {
                List<string> items = new List<string>();
                while (REF_I12_AUTHORIZATION_CONTACT_Structure.Contains(pri))
                {
                   items.Add(segments[loop++]);
                   // At the end of input the loop breaks with pri set to empty, and the lines
                   // gathered so far still become the structure below.
                   if (loop < segments.Length) { pri = segments[loop].Substring(0,3); }
                    else {pri = ""; break; }
                }
                authorizationContact = new REF_I12_AUTHORIZATION_CONTACT_Structure(items.ToArray(), fieldSeperator, encodingChars);
            }
	    // A repeating group is split whenever a start segment arrives after lines have already
	    // been collected. For example, with a start code X and a member code Y, the sequence X Y Y
	    // X Y gives [X Y Y], flushed when the second X arrives, and then [X Y], added after the
	    // loop: two structures.
	    if (REF_I12_PROVIDER_CONTACT_Structure.Contains(pri))
            {
                List<string> items = new List<string>();
                while (REF_I12_PROVIDER_CONTACT_Structure.Contains(pri))
                {
                    // The items.Count check stops the first start segment from flushing an empty
                    // group.
                    if (REF_I12_PROVIDER_CONTACT_Structure.StartOfStructure(pri) && items.Count > 0)
                    {
                        providerContactList.Add(new REF_I12_PROVIDER_CONTACT_Structure(items.ToArray(), fieldSeperator, encodingChars));
                        items = new List<string>();
                    }
                    items.Add(segments[loop++]);
                    if (loop < segments.Length) { pri = segments[loop].Substring(0,3); }
                    else { pri = ""; break; }
                }
                // This adds the last group, which was never flushed inside the loop. items is
                // never empty here, because the loop body ran at least once.
                providerContactList.Add(new REF_I12_PROVIDER_CONTACT_Structure(items.ToArray(), fieldSeperator, encodingChars));
            }
	    if (pri == "PID")
            {
                patientIdentification = new PID_Segment(segments[loop++], fieldSeperator, encodingChars);
                pri = loop < segments.Length ? segments[loop].Substring(0, 3) : "";
            }
	    while (pri == "NK1")
            {
                nk1Segment.Add(new NK1_Segment(segments[loop++], fieldSeperator, encodingChars));
                pri = loop < segments.Length ? segments[loop].Substring(0, 3) : "";
            }
	    while (pri == "GT1")
            {
                gt1Segment.Add(new GT1_Segment(segments[loop++], fieldSeperator, encodingChars));
                pri = loop < segments.Length ? segments[loop].Substring(0, 3) : "";
            }
	    // Insurance groups are split the same way as provider contacts, but they come after PID,
	    // NK1 and GT1.
	    if (REF_I12_INSURANCE_Structure.Contains(pri))
            {
                List<string> items = new List<string>();
                while (REF_I12_INSURANCE_Structure.Contains(pri))
                {
                    if (REF_I12_INSURANCE_Structure.StartOfStructure(pri) && items.Count > 0)
                    {
                        ins.Add(new REF_I12_INSURANCE_Structure(items.ToArray(), fieldSeperator, encodingChars));
                        items = new List<string>();
                    }
                    items.Add(segments[loop++]);
                    if (loop < segments.Length) { pri = segments[loop].Substring(0,3); }
                    else { pri = ""; break; }
                }
                ins.Add(new REF_I12_INSURANCE_Structure(items.ToArray(), fieldSeperator, encodingChars));
            }
	    if (pri == "ACC")
            {
                accidentInformation = new ACC_Segment(segments[loop++], fieldSeperator, encodingChars);
                pri = loop < segments.Length ? segments[loop].Substring(0, 3) : "";
            }
	    while (pri == "DG1")
            {
                dg1Segment.Add(new DG1_Segment(segments[loop++], fieldSeperator, encodingChars));
                pri = loop < segments.Length ? segments[loop].Substring(0, 3) : "";
            }
	    while (pri == "DRG")
            {
                drgSegment.Add(new DRG_Segment(segments[loop++], fieldSeperator, encodingChars));
                pri = loop < segments.Length ? segments[loop].Substring(0, 3) : "";
            }
	    while (pri == "AL1")
            {
                al1Segment.Add(new AL1_Segment(segments[loop++], fieldSeperator, encodingChars));
                pri = loop < segments.Length ? segments[loop].Substring(0, 3) : "";
            }
	    // Procedure groups follow AL1 and are split on their start segment, like the groups above.
	    if (REF_I12_PROCEDURE_Structure.Contains(pri))
            {
                List<string> items = new List<string>();
                while (REF_I12_PROCEDURE_Structure.Contains(pri))
                {
                    if (REF_I12_PROCEDURE_Structure.StartOfStructure(pri) && items.Count > 0)
                    {
                        prl.Add(new REF_I12_PROCEDURE_Structure(items.ToArray(), fieldSeperator, encodingChars));
                        items = new List<string>();
                    }
                    items.Add(segments[loop++]);
                    if (loop < segments.Length) { pri = segments[loop].Substring(0,3); }
                    else { pri = ""; break; }
                }
                prl.Add(new REF_I12_PROCEDURE_Structure(items.ToArray(), fieldSeperator, encodingChars));
            }
	    // Observation groups are split the same way. A line that this structure's Contains rejects
	    // ends the whole sequence of groups.
	    if (REF_I12_OBSERVATION_Structure.Contains(pri))
            {
                List<string> items = new List<string>();
                while (REF_I12_OBSERVATION_Structure.Contains(pri))
                {
                    if (REF_I12_OBSERVATION_Structure.StartOfStructure(pri) && items.Count > 0)
                    {
                        observationList.Add(new REF_I12_OBSERVATION_Structure(items.ToArray(), fieldSeperator, encodingChars));
                        items = new List<string>();
                    }
                    items.Add(segments[loop++]);
                    if (loop < segments.Length) { pri = segments[loop].Substring(0,3); }
                    else { pri = ""; break; }
                }
                observationList.Add(new REF_I12_OBSERVATION_Structure(items.ToArray(), fieldSeperator, encodingChars));
            }
	    // The patient-visit group occurs at most once and is gathered without splitting, like the
	    // authorization-contact group.
	    if (REF_I12_PATIENT_VISIT_Structure.Contains(pri))
            {
                List<string> items = new List<string>();
                while (REF_I12_PATIENT_VISIT_Structure.Contains(pri))
                {
                   items.Add(segments[loop++]);
                   if (loop < segments.Length) { pri = segments[loop].Substring(0,3); }
                    else {pri = ""; break; }
                }
                patientVisit = new REF_I12_PATIENT_VISIT_Structure(items.ToArray(), fieldSeperator, encodingChars);
            }
	    // NTE is the last block. Any lines left after it are ignored.
	    while (pri == "NTE")
            {
                nteSegment.Add(new NTE_Segment(segments[loop++], fieldSeperator, encodingChars));
                pri = loop < segments.Length ? segments[loop].Substring(0, 3) : "";
            }

            


            // Every array property is assigned here, so after parsing each one is non-null and may
            // be empty. Single-valued properties are assigned only when their segment was found,
            // so a reused instance keeps its older values for absent segments.
            softwareSegment = sftSegment.ToArray();
		nextOfKinAssociatedParties = nk1Segment.ToArray();
		guarantor = gt1Segment.ToArray();
		diagnosis = dg1Segment.ToArray();
		diagnosisRelatedGroup = drgSegment.ToArray();
		allergyInformation = al1Segment.ToArray();
		notesAndComments = nteSegment.ToArray();
		providerContact = providerContactList.ToArray();
		insurance = ins.ToArray();
		procedure = prl.ToArray();
		observation = observationList.ToArray();
		
        }

        /// <summary>
        /// Output follows the same order as Parser. Each plain segment is preceded, not followed,
        /// by the CR terminator, so the result starts with CR and has none at the end. Group
        /// structures are appended with no CR added here, so any separator between them comes from
        /// their own ToString.
        /// </summary>
        protected override String MessageToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder encodedMessage = new StringBuilder();
            // sb is shared scratch space for the repeating blocks.
            StringBuilder sb = new StringBuilder();
            char cr = HL7Constants.SEGMENT_TERMINATOR_CR;


            // The null check covers instances built with the default constructor. The Count check
            // skips arrays left empty by Parser.
            if (softwareSegment != null && softwareSegment.Count() != 0)
            {
                foreach (SFT_Segment temp in softwareSegment)
                {
                    sb.Append(cr);
                    sb.Append(temp.ToString(fieldSeperator, encodingChars));
                }
                encodedMessage.Append(sb);
                // sb must be replaced after each block is appended. If it were kept, the next
                // block would append this block's text to the output a second time.
                sb = new StringBuilder();
            }
                
            if (userAuthenticationCredential != null)
            {
                encodedMessage.Append(cr + userAuthenticationCredential.ToString(fieldSeperator, encodingChars));
            }
                
            if (referralInformation != null)
            {
                encodedMessage.Append(cr + referralInformation.ToString(fieldSeperator, encodingChars));
            }
                
            // The structure's own text is appended directly, with no leading CR.
            if (authorizationContact != null)
            {
                encodedMessage.Append(authorizationContact.ToString(fieldSeperator, encodingChars));
            }
                
            if (providerContact != null && providerContact.Count() != 0)
            {
                foreach (REF_I12_PROVIDER_CONTACT_Structure temp in providerContact)
                {
                    sb.Append(temp.ToString(fieldSeperator, encodingChars));
                }
                encodedMessage.Append(sb);
                sb = new StringBuilder();
            }
                
            if (patientIdentification != null)
            {
                encodedMessage.Append(cr + patientIdentification.ToString(fieldSeperator, encodingChars));
            }
                
            if (nextOfKinAssociatedParties != null && nextOfKinAssociatedParties.Count() != 0)
            {
                foreach (NK1_Segment temp in nextOfKinAssociatedParties)
                {
                    sb.Append(cr);
                    sb.Append(temp.ToString(fieldSeperator, encodingChars));
                }
                encodedMessage.Append(sb);
                sb = new StringBuilder();
            }
                
            if (guarantor != null && guarantor.Count() != 0)
            {
                foreach (GT1_Segment temp in guarantor)
                {
                    sb.Append(cr);
                    sb.Append(temp.ToString(fieldSeperator, encodingChars));
                }
                encodedMessage.Append(sb);
                sb = new StringBuilder();
            }
                
            // Insurance groups are written after GT1 and before ACC, which matches the order
            // Parser expects.
            if (insurance != null && insurance.Count() != 0)
            {
                foreach (REF_I12_INSURANCE_Structure temp in insurance)
                {
                    sb.Append(temp.ToString(fieldSeperator, encodingChars));
                }
                encodedMessage.Append(sb);
                sb = new StringBuilder();
            }
                
            if (accidentInformation != null)
            {
                encodedMessage.Append(cr + accidentInformation.ToString(fieldSeperator, encodingChars));
            }
                
            if (diagnosis != null && diagnosis.Count() != 0)
            {
                foreach (DG1_Segment temp in diagnosis)
                {
                    sb.Append(cr);
                    sb.Append(temp.ToString(fieldSeperator, encodingChars));
                }
                encodedMessage.Append(sb);
                sb = new StringBuilder();
            }
                
            if (diagnosisRelatedGroup != null && diagnosisRelatedGroup.Count() != 0)
            {
                foreach (DRG_Segment temp in diagnosisRelatedGroup)
                {
                    sb.Append(cr);
                    sb.Append(temp.ToString(fieldSeperator, encodingChars));
                }
                encodedMessage.Append(sb);
                sb = new StringBuilder();
            }
            
            if (allergyInformation != null && allergyInformation.Count() != 0)
            {
                foreach (AL1_Segment temp in allergyInformation)
                {
                    sb.Append(cr);
                    sb.Append(temp.ToString(fieldSeperator, encodingChars));
                }
                encodedMessage.Append(sb);
                sb = new StringBuilder();
            }
                
            if (procedure != null && procedure.Count() != 0)
            {
                foreach (REF_I12_PROCEDURE_Structure temp in procedure)
                {
                    sb.Append(temp.ToString(fieldSeperator, encodingChars));
                }
                encodedMessage.Append(sb);
                sb = new StringBuilder();
            }
                
            if (observation != null && observation.Count() != 0)
            {
                foreach (REF_I12_OBSERVATION_Structure temp in observation)
                {
                    sb.Append(temp.ToString(fieldSeperator, encodingChars));
                }
                encodedMessage.Append(sb);
                sb = new StringBuilder();
            }
                
            // Patient visit comes after observations and before the notes, as in Parser.
            if (patientVisit != null)
            {
                encodedMessage.Append(patientVisit.ToString(fieldSeperator, encodingChars));
            }
                
            // Notes are written last. In Parser they are also the last item read, so they come
            // back in the same place.
            if (notesAndComments != null && notesAndComments.Count() != 0)
            {
                foreach (NTE_Segment temp in notesAndComments)
                {
                    sb.Append(cr);
                    sb.Append(temp.ToString(fieldSeperator, encodingChars));
                }
                encodedMessage.Append(sb);
                sb = new StringBuilder();
            }
            

            return encodedMessage.ToString();
        }

        

        /// <summary>
        /// Builds an acceptance acknowledgement from the incoming header. Application and facility
        /// are swapped, the control id is echoed, and the timestamp is fresh. The result is always
        /// AA, whatever the body contains.
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            ACK_Message ack = new ACK_Message();
            // The header is rebuilt from its stored original text, and the reply's fields are
            // copied from this reparsed object.
            MSH_Segment msh = new MSH_Segment(messageHeader.originalSegmentText);
            MSH_Segment buildNewMSH = new MSH_Segment();
            MSA_Segment buildNewMSA = new MSA_Segment();

            buildNewMSH.fieldSeparator = msh.fieldSeparator;
            buildNewMSH.encodingCharacters = msh.encodingCharacters;
            // Sender and receiver are swapped in both the application and facility fields, so the
            // reply goes back to where the message came from.
            buildNewMSH.sendingApplication = msh.receivingApplication;
            buildNewMSH.receivingApplication = msh.sendingApplication;
            buildNewMSH.sendingFacility = msh.receivingFacility;
            buildNewMSH.receivingFacility = msh.sendingFacility;
            // The local clock is used, formatted as 14 digits from year to second, with no
            // time-zone offset.
            buildNewMSH.dateTimeOfMessage = new DTM_DataType(DateTime.Now.ToString("yyyyMMddHHmmss"),false);
            // The message-type object is taken from the reparsed header and then changed in place,
            // so both msh and the new header see the new code and structure.
            buildNewMSH.messageType = msh.messageType;
            buildNewMSH.messageType.messageCode = new ID_DataType("ACK", false);
            buildNewMSH.messageType.messageStructure = new ID_DataType("ACK", false);
            // The cached original text is blanked after the components are replaced. Otherwise the
            // field would still carry the incoming type's text.
            buildNewMSH.messageType.originalDataTypeText = "";
            buildNewMSH.messageControlId = msh.messageControlId;
            buildNewMSH.processingId = msh.processingId;
            // The version is fixed at 2.7 no matter which version the incoming message declared.
            buildNewMSH.versionId = new VID_DataType("2.7", false);

            // AA is set without any check of the parsed content.
            buildNewMSA.acknowledgmentCode = new ID_DataType("AA", false);
            // The MSA control id equals the incoming MSH control id, which lets the receiver match
            // this acknowledgement to its message. The same value is also placed in the new MSH.
            buildNewMSA.messageControlId = msh.messageControlId;

            ack.messageHeader = buildNewMSH;
            ack.messageAcknowledgment = buildNewMSA;

            return ack;
        }
    }
}
