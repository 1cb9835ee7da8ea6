/*
 * Holds one RPA_I08 message as segment and segment-group fields, each exposed through a get/set
 * property. Arrays hold segments or groups that may repeat, and single references hold those that
 * appear at most once. The string constructors pass segment lines to the inherited MessageParser.
 * The Parser override then walks those lines in one fixed order and fills the fields.
 * MessageToString writes the fields back out in that same order, and BuildACK answers the message
 * with an ACK_Message built from its header.
 */
namespace HL7.Messages
{
    using HL7.Structures;
    using HL7.Segments;
    using HL7.DataTypes;
    
    public class RPA_I08_Message : Message
    {
        
        /// <summary>
        /// Repeating segments and groups are kept in arrays. After Parser runs, every such array is
        /// set from a list, so an absent segment shows up as a zero-length array rather than null.
        /// </summary>
        private HL7.Segments.SFT_Segment[] softwareSegmentField;
        
        /// <summary>
        /// Single segments stay null when the parsed text lacks them, and MessageToString writes
        /// nothing for a null one.
        /// </summary>
        private HL7.Segments.UAC_Segment userAuthenticationCredentialField;
        
        private HL7.Segments.MSA_Segment messageAcknowledgmentField;
        
        private HL7.Segments.RF1_Segment referralInformationField;
        
        private HL7.Segments.PID_Segment patientIdentificationField;
        
        private HL7.Segments.NK1_Segment[] nextOfKinAssociatedPartiesField;

        private HL7.Segments.GT1_Segment[] guarantorField;

        private HL7.Segments.ACC_Segment accidentInformationField;
        
        private HL7.Segments.DG1_Segment[] diagnosisField;

        private HL7.Segments.DRG_Segment[] diagnosisRelatedGroupField;

        private HL7.Segments.AL1_Segment[] allergyInformationField;

        private HL7.Segments.NTE_Segment[] notesAndCommentsField;

        /// <summary>
        /// The authorization and visit groups are single structures, each built from every
        /// consecutive line that the group's Contains check accepts.
        /// </summary>
        private HL7.Structures.RPA_I08_AUTHORIZATION_Structure authorizationField;

        /// <summary>
        /// Provider, insurance, procedure1 and observation are repeating groups, split into
        /// separate structures wherever StartOfStructure reports the start of a new instance.
        /// </summary>
        private HL7.Structures.RPA_I08_PROVIDER_Structure[] providerField;

        private HL7.Structures.RPA_I08_INSURANCE_Structure[] insuranceField;

        private HL7.Structures.RPA_I08_PROCEDURE_Structure[] procedure1Field;

        private HL7.Structures.RPA_I08_OBSERVATION_Structure[] observationField;

        private HL7.Structures.RPA_I08_VISIT_Structure visitField;

        /// <summary>
        /// This property accesses the SFT segment of the RPA_I08 Message, and is of type SFT (Software Segment)
        /// </summary>
        public HL7.Segments.SFT_Segment[] softwareSegment
        {
            get
            {
                return this.softwareSegmentField;
            }
            set
            {
                // The setter stores the caller's array reference as is, so later changes to that
                // array's elements also change what this message serializes.
                this.softwareSegmentField = value;
            }
        }
        
        /// <summary>
        /// This property accesses the UAC segment of the RPA_I08 Message, and is of type UAC (User Authentication Credential Segment)
        /// </summary>
        public HL7.Segments.UAC_Segment userAuthenticationCredential
        {
            get
            {
                return this.userAuthenticationCredentialField;
            }
            set
            {
                this.userAuthenticationCredentialField = value;
            }
        }
        
        /// <summary>
        /// This property accesses the MSA segment of the RPA_I08 Message, and is of type MSA (Message Acknowledgment Segment)
        /// </summary>
        public HL7.Segments.MSA_Segment messageAcknowledgment
        {
            get
            {
                return this.messageAcknowledgmentField;
            }
            set
            {
                this.messageAcknowledgmentField = value;
            }
        }
        
        /// <summary>
        /// This property accesses the RF1 segment of the RPA_I08 Message, and is of type RF1 (Referral Information Segment)
        /// </summary>
        public HL7.Segments.RF1_Segment referralInformation
        {
            get
            {
                return this.referralInformationField;
            }
            set
            {
                this.referralInformationField = value;
            }
        }
        
        /// <summary>
        /// This property accesses the PID segment of the RPA_I08 Message, and is of type PID (Patient Identification Segment)
        /// </summary>
        public HL7.Segments.PID_Segment patientIdentification
        {
            get
            {
                return this.patientIdentificationField;
            }
            set
            {
                this.patientIdentificationField = value;
            }
        }
        
        /// <summary>
        /// This property accesses the NK1 segment of the RPA_I08 Message, and is of type NK1 (Next of Kin / Associated Parties Segment)
        /// </summary>
        public HL7.Segments.NK1_Segment[] nextOfKinAssociatedParties
        {
            get
            {
                return this.nextOfKinAssociatedPartiesField;
            }
            set
            {
                this.nextOfKinAssociatedPartiesField = value;
            }
        }

        /// <summary>
        /// This property accesses the GT1 segment of the RPA_I08 Message, and is of type GT1 (Guarantor Segment)
        /// </summary>
        public HL7.Segments.GT1_Segment[] guarantor
        {
            get
            {
                return this.guarantorField;
            }
            set
            {
                this.guarantorField = value;
            }
        }

        /// <summary>
        /// This property accesses the ACC segment of the RPA_I08 Message, and is of type ACC (Accident Information Segment)
        /// </summary>
        public HL7.Segments.ACC_Segment accidentInformation
        {
            get
            {
                return this.accidentInformationField;
            }
            set
            {
                this.accidentInformationField = value;
            }
        }
        
        /// <summary>
        /// This property accesses the DG1 segment of the RPA_I08 Message, and is of type DG1 (Diagnosis Segment)
        /// </summary>
        public HL7.Segments.DG1_Segment[] diagnosis
        {
            get
            {
                return this.diagnosisField;
            }
            set
            {
                this.diagnosisField = value;
            }
        }

        /// <summary>
        /// This property accesses the DRG segment of the RPA_I08 Message, and is of type DRG (Diagnosis Related Group Segment)
        /// </summary>
        public HL7.Segments.DRG_Segment[] diagnosisRelatedGroup
        {
            get
            {
                return this.diagnosisRelatedGroupField;
            }
            set
            {
                this.diagnosisRelatedGroupField = value;
            }
        }

        /// <summary>
        /// This property accesses the AL1 segment of the RPA_I08 Message, and is of type AL1 (Patient Allergy Information Segment)
        /// </summary>
        public HL7.Segments.AL1_Segment[] allergyInformation
        {
            get
            {
                return this.allergyInformationField;
            }
            set
            {
                this.allergyInformationField = value;
            }
        }

        /// <summary>
        /// This property accesses the NTE segment of the RPA_I08 Message, and is of type NTE (Notes and Comments Segment)
        /// </summary>
        public HL7.Segments.NTE_Segment[] notesAndComments
        {
            get
            {
                return this.notesAndCommentsField;
            }
            set
            {
                this.notesAndCommentsField = value;
            }
        }

        /// <summary>
        /// This property accesses the Authorization group of the RPA_I08 Message, and is of type RPA_I08_AUTHORIZATION (Authorization Group)
        /// </summary>
        public HL7.Structures.RPA_I08_AUTHORIZATION_Structure authorization
        {
            get
            {
                return this.authorizationField;
            }
            set
            {
                this.authorizationField = value;
            }
        }

        /// <summary>
        /// This property accesses the Provider group of the RPA_I08 Message, and is of type RPA_I08_PROVIDER (Provider Group)
        /// </summary>
        public HL7.Structures.RPA_I08_PROVIDER_Structure[] provider
        {
            get
            {
                return this.providerField;
            }
            set
            {
                this.providerField = value;
            }
        }

        /// <summary>
        /// This property accesses the Insurance group of the RPA_I08 Message, and is of type RPA_I08_INSURANCE (Insurance Group)
        /// </summary>
        public HL7.Structures.RPA_I08_INSURANCE_Structure[] insurance
        {
            get
            {
                return this.insuranceField;
            }
            set
            {
                this.insuranceField = value;
            }
        }

        /// <summary>
        /// This property accesses the Procedure group of the RPA_I08 Message, and is of type RPA_I08_PROCEDURE (Procedure Group)
        /// </summary>
        public HL7.Structures.RPA_I08_PROCEDURE_Structure[] procedure1
        {
            get
            {
                return this.procedure1Field;
            }
            set
            {
                this.procedure1Field = value;
            }
        }

        /// <summary>
        /// This property accesses the Observation group of the RPA_I08 Message, and is of type RPA_I08_OBSERVATION (Observation Group)
        /// </summary>
        public HL7.Structures.RPA_I08_OBSERVATION_Structure[] observation
        {
            get
            {
                return this.observationField;
            }
            set
            {
                this.observationField = value;
            }
        }

        /// <summary>
        /// This property accesses the Visit group of the RPA_I08 Message, and is of type RPA_I08_VISIT (Visit Group)
        /// </summary>
        public HL7.Structures.RPA_I08_VISIT_Structure visit
        {
            get
            {
                return this.visitField;
            }
            set
            {
                this.visitField = value;
            }
        }

        /// <summary>
        /// Empty constructor; it is recommended to use the string parsing construct rather than building from known components
        /// </summary>
        public RPA_I08_Message()
        {
        }

        /// <summary>
        /// Builds this message by parsing pipe/hat message text
        /// </summary>
        /// <param name="message">The pipe-hat message message</param>
        public RPA_I08_Message(string message)
        {
            // Split keeps empty entries, so text with "\r\n" line endings yields an empty string
            // between each pair of segments. Parser takes Substring(0, 3) of each line it
            // inspects, which throws for any such line shorter than three characters. A null
            // message throws before parsing starts.
            this.MessageParser(message.Split(new char[] {
                        '\r',
                        '\n'}));
        }

        /// <summary>
        /// Takes lines that are already split, one segment per element, and passes them straight to
        /// the same parsing path as the string constructor without any further splitting.
        /// </summary>
        public RPA_I08_Message(string[] message)
        {
            this.MessageParser(message);
        }

        /// <summary>
        /// Implementation of the Parser function for this message
        /// </summary>
        /// <param name="segments">Message split by segment</param>
        /// <param name="fieldSeperator">This is the character used to in this object to identify fields</param>
        /// <param name="encodingChars">This field specifies the characters that define components, sub-components, ampoersands and escape characters</param>
        protected override void Parser(string[] segments, char fieldSeperator, System.Char[] encodingChars)
        {
            // Parsing starts at the second segment, so index 0 is never read here. With only one
            // segment, nothing is read.
            int pos = 1;
            // strseg always holds the three-character ID of the line at pos, or "" once pos has
            // run past the end. "" equals none of the literal IDs compared below, so running out
            // of lines ends every later literal check.
            string strseg = pos < segments.Length ? segments[pos].Substring(0, 3) : "";
            System.Collections.Generic.List<HL7.Segments.SFT_Segment> softwareSegmentList = new System.Collections.Generic.List<HL7.Segments.SFT_Segment>();
            System.Collections.Generic.List<HL7.Segments.NK1_Segment> nextOfKinAssociatedPartiesList = new System.Collections.Generic.List<HL7.Segments.NK1_Segment>();
            System.Collections.Generic.List<HL7.Segments.GT1_Segment> guarantorList = new System.Collections.Generic.List<HL7.Segments.GT1_Segment>();
            System.Collections.Generic.List<HL7.Segments.DG1_Segment> diagnosisList = new System.Collections.Generic.List<HL7.Segments.DG1_Segment>();
            System.Collections.Generic.List<HL7.Segments.DRG_Segment> diagnosisRelatedGroupList = new System.Collections.Generic.List<HL7.Segments.DRG_Segment>();
            System.Collections.Generic.List<HL7.Segments.AL1_Segment> allergyInformationList = new System.Collections.Generic.List<HL7.Segments.AL1_Segment>();
            System.Collections.Generic.List<HL7.Segments.NTE_Segment> notesAndCommentsList = new System.Collections.Generic.List<HL7.Segments.NTE_Segment>();
            System.Collections.Generic.List<HL7.Structures.RPA_I08_PROVIDER_Structure> providerList = new System.Collections.Generic.List<HL7.Structures.RPA_I08_PROVIDER_Structure>();
            System.Collections.Generic.List<HL7.Structures.RPA_I08_INSURANCE_Structure> insuranceList = new System.Collections.Generic.List<HL7.Structures.RPA_I08_INSURANCE_Structure>();
            System.Collections.Generic.List<HL7.Structures.RPA_I08_PROCEDURE_Structure> procedure1List = new System.Collections.Generic.List<HL7.Structures.RPA_I08_PROCEDURE_Structure>();
            System.Collections.Generic.List<HL7.Structures.RPA_I08_OBSERVATION_Structure> observationList = new System.Collections.Generic.List<HL7.Structures.RPA_I08_OBSERVATION_Structure>();
            // Each block consumes lines only while the current ID matches it, so the block order
            // fixes the accepted layout: SFT*, UAC, MSA, RF1, authorization group, provider
            // groups, PID, NK1*, GT1*, insurance groups, ACC, DG1*, DRG*, AL1*, procedure groups,
            // observation groups, visit group, NTE*. For example, in SFT, PID, MSA the MSA comes
            // after PID, so it is never reached and no error is raised.
            while ((strseg == "SFT"))
            {
                softwareSegmentList.Add(new HL7.Segments.SFT_Segment(segments[pos++], fieldSeperator, encodingChars));
                strseg = ((pos < segments.Length) ? segments[pos].Substring(0, 3) : "");
            }
            // Only one UAC is taken. A second UAC in a row matches none of the literal checks
            // after this point, so the lines from it onward are left unread unless a group's
            // Contains accepts that ID.
            if ((strseg == "UAC"))
            {
                this.userAuthenticationCredential = new HL7.Segments.UAC_Segment(segments[pos++], fieldSeperator, encodingChars);
                strseg = ((pos < segments.Length) ? segments[pos].Substring(0, 3) : "");
            }
            if ((strseg == "MSA"))
            {
                this.messageAcknowledgment = new HL7.Segments.MSA_Segment(segments[pos++], fieldSeperator, encodingChars);
                strseg = ((pos < segments.Length) ? segments[pos].Substring(0, 3) : "");
            }
            if ((strseg == "RF1"))
            {
                // MSA and RF1 follow the same single-read pattern: consume one line if the ID
                // matches, then look ahead at the next ID.
                this.referralInformation = new HL7.Segments.RF1_Segment(segments[pos++], fieldSeperator, encodingChars);
                strseg = ((pos < segments.Length) ? segments[pos].Substring(0, 3) : "");
            }
            // tempSegs collects the raw lines of one group instance. Each group block creates a
            // fresh list, so lines never leak from one group into the next.
            System.Collections.Generic.List<string> tempSegs;
            // The outer check guarantees at least one matching line, so the structure built after
            // the loop never receives an empty array from this block.
            if (global::HL7.Structures.RPA_I08_AUTHORIZATION_Structure.Contains(strseg))
            {
                tempSegs = new System.Collections.Generic.List<string>();
                while (global::HL7.Structures.RPA_I08_AUTHORIZATION_Structure.Contains(strseg))
                {
                    tempSegs.Add(segments[pos++]);
                    if ((pos < segments.Length))
                    {
                        strseg = segments[pos].Substring(0, 3);
                    }
                    else
                    {
                        // At the last line pos equals segments.Length, so reading segments[pos]
                        // would throw. Setting strseg to "" and breaking makes every following
                        // block see no match.
                        strseg = "";
                        break;
                    }
                }
                // All consecutive accepted lines go into the single authorization structure, and a
                // later run of the same IDs would not be read again here.
                this.authorization = new HL7.Structures.RPA_I08_AUTHORIZATION_Structure(tempSegs.ToArray(), fieldSeperator, encodingChars);
            }
            if (global::HL7.Structures.RPA_I08_PROVIDER_Structure.Contains(strseg))
            {
                tempSegs = new System.Collections.Generic.List<string>();
                while (global::HL7.Structures.RPA_I08_PROVIDER_Structure.Contains(strseg))
                {
                    // A new provider begins only when StartOfStructure is true and the buffer
                    // already has lines. Take IDs S, X, S, X, where S starts a group: the first S
                    // is buffered (count 0, no flush), X is added, the second S flushes [S, X] as
                    // provider one, and the loop end flushes the second [S, X], giving two
                    // providers.
                    if ((global::HL7.Structures.RPA_I08_PROVIDER_Structure.StartOfStructure(strseg) && (tempSegs.Count > 0)))
                    {
                        providerList.Add(new HL7.Structures.RPA_I08_PROVIDER_Structure(tempSegs.ToArray(), fieldSeperator, encodingChars));
                        tempSegs = new System.Collections.Generic.List<string>();
                    }
                    tempSegs.Add(segments[pos++]);
                    if ((pos < segments.Length))
                    {
                        strseg = segments[pos].Substring(0, 3);
                    }
                    else
                    {
                        strseg = "";
                        break;
                    }
                }
                // The last buffered instance is flushed after the loop. It is non-empty because
                // the outer check ensured at least one line was added.
                providerList.Add(new HL7.Structures.RPA_I08_PROVIDER_Structure(tempSegs.ToArray(), fieldSeperator, encodingChars));
            }
            // PID is expected only after any authorization and provider groups. A PID placed
            // before them would stop those groups from being read.
            if ((strseg == "PID"))
            {
                this.patientIdentification = new HL7.Segments.PID_Segment(segments[pos++], fieldSeperator, encodingChars);
                strseg = ((pos < segments.Length) ? segments[pos].Substring(0, 3) : "");
            }
            // Every consecutive NK1 line becomes one array element, and the same pattern follows
            // for GT1.
            while ((strseg == "NK1"))
            {
                nextOfKinAssociatedPartiesList.Add(new HL7.Segments.NK1_Segment(segments[pos++], fieldSeperator, encodingChars));
                strseg = ((pos < segments.Length) ? segments[pos].Substring(0, 3) : "");
            }
            while ((strseg == "GT1"))
            {
                guarantorList.Add(new HL7.Segments.GT1_Segment(segments[pos++], fieldSeperator, encodingChars));
                strseg = ((pos < segments.Length) ? segments[pos].Substring(0, 3) : "");
            }
            // Insurance groups are split with the same start-of-instance flush rule as the
            // provider groups.
            if (global::HL7.Structures.RPA_I08_INSURANCE_Structure.Contains(strseg))
            {
                tempSegs = new System.Collections.Generic.List<string>();
                while (global::HL7.Structures.RPA_I08_INSURANCE_Structure.Contains(strseg))
                {
                    if ((global::HL7.Structures.RPA_I08_INSURANCE_Structure.StartOfStructure(strseg) && (tempSegs.Count > 0)))
                    {
                        insuranceList.Add(new HL7.Structures.RPA_I08_INSURANCE_Structure(tempSegs.ToArray(), fieldSeperator, encodingChars));
                        tempSegs = new System.Collections.Generic.List<string>();
                    }
                    tempSegs.Add(segments[pos++]);
                    if ((pos < segments.Length))
                    {
                        strseg = segments[pos].Substring(0, 3);
                    }
                    else
                    {
                        strseg = "";
                        break;
                    }
                }
                // Flushes the final insurance instance gathered when the loop ended by mismatch or
                // at the last line.
                insuranceList.Add(new HL7.Structures.RPA_I08_INSURANCE_Structure(tempSegs.ToArray(), fieldSeperator, encodingChars));
            }
            // ACC is read at most once and must sit after the insurance groups.
            if ((strseg == "ACC"))
            {
                this.accidentInformation = new HL7.Segments.ACC_Segment(segments[pos++], fieldSeperator, encodingChars);
                strseg = ((pos < segments.Length) ? segments[pos].Substring(0, 3) : "");
            }
            // DG1, DRG and AL1 repeat in that order, and each loop stops at the first line with a
            // different ID.
            while ((strseg == "DG1"))
            {
                diagnosisList.Add(new HL7.Segments.DG1_Segment(segments[pos++], fieldSeperator, encodingChars));
                strseg = ((pos < segments.Length) ? segments[pos].Substring(0, 3) : "");
            }
            while ((strseg == "DRG"))
            {
                diagnosisRelatedGroupList.Add(new HL7.Segments.DRG_Segment(segments[pos++], fieldSeperator, encodingChars));
                strseg = ((pos < segments.Length) ? segments[pos].Substring(0, 3) : "");
            }
            while ((strseg == "AL1"))
            {
                allergyInformationList.Add(new HL7.Segments.AL1_Segment(segments[pos++], fieldSeperator, encodingChars));
                strseg = ((pos < segments.Length) ? segments[pos].Substring(0, 3) : "");
            }
            // Procedure groups use the start-of-instance flush rule. Their results go to
            // procedure1.
            if (global::HL7.Structures.RPA_I08_PROCEDURE_Structure.Contains(strseg))
            {
                tempSegs = new System.Collections.Generic.List<string>();
                while (global::HL7.Structures.RPA_I08_PROCEDURE_Structure.Contains(strseg))
                {
                    if ((global::HL7.Structures.RPA_I08_PROCEDURE_Structure.StartOfStructure(strseg) && (tempSegs.Count > 0)))
                    {
                        procedure1List.Add(new HL7.Structures.RPA_I08_PROCEDURE_Structure(tempSegs.ToArray(), fieldSeperator, encodingChars));
                        tempSegs = new System.Collections.Generic.List<string>();
                    }
                    tempSegs.Add(segments[pos++]);
                    if ((pos < segments.Length))
                    {
                        strseg = segments[pos].Substring(0, 3);
                    }
                    else
                    {
                        strseg = "";
                        break;
                    }
                }
                procedure1List.Add(new HL7.Structures.RPA_I08_PROCEDURE_Structure(tempSegs.ToArray(), fieldSeperator, encodingChars));
            }
            // Observation groups are gathered the same way, after any procedure groups.
            if (global::HL7.Structures.RPA_I08_OBSERVATION_Structure.Contains(strseg))
            {
                tempSegs = new System.Collections.Generic.List<string>();
                while (global::HL7.Structures.RPA_I08_OBSERVATION_Structure.Contains(strseg))
                {
                    if ((global::HL7.Structures.RPA_I08_OBSERVATION_Structure.StartOfStructure(strseg) && (tempSegs.Count > 0)))
                    {
                        observationList.Add(new HL7.Structures.RPA_I08_OBSERVATION_Structure(tempSegs.ToArray(), fieldSeperator, encodingChars));
                        tempSegs = new System.Collections.Generic.List<string>();
                    }
                    tempSegs.Add(segments[pos++]);
                    if ((pos < segments.Length))
                    {
                        strseg = segments[pos].Substring(0, 3);
                    }
                    else
                    {
                        strseg = "";
                        break;
                    }
                }
                // Flushes the last observation instance, so the count of structures equals the
                // number of instance starts seen.
                observationList.Add(new HL7.Structures.RPA_I08_OBSERVATION_Structure(tempSegs.ToArray(), fieldSeperator, encodingChars));
            }
            // The visit group is single, like authorization: all consecutive accepted lines form
            // one structure with no split on instance starts.
            if (global::HL7.Structures.RPA_I08_VISIT_Structure.Contains(strseg))
            {
                tempSegs = new System.Collections.Generic.List<string>();
                while (global::HL7.Structures.RPA_I08_VISIT_Structure.Contains(strseg))
                {
                    tempSegs.Add(segments[pos++]);
                    if ((pos < segments.Length))
                    {
                        strseg = segments[pos].Substring(0, 3);
                    }
                    else
                    {
                        strseg = "";
                        break;
                    }
                }
                this.visit = new HL7.Structures.RPA_I08_VISIT_Structure(tempSegs.ToArray(), fieldSeperator, encodingChars);
            }
            // NTE lines are the last ones read, so any lines left after the final NTE run are
            // ignored.
            while ((strseg == "NTE"))
            {
                notesAndCommentsList.Add(new HL7.Segments.NTE_Segment(segments[pos++], fieldSeperator, encodingChars));
                strseg = ((pos < segments.Length) ? segments[pos].Substring(0, 3) : "");
            }
            // The lists become arrays even when empty. Single segments and the authorization and
            // visit groups are assigned only when found, so otherwise they keep whatever value the
            // object already held.
            this.softwareSegment = softwareSegmentList.ToArray();
            this.nextOfKinAssociatedParties = nextOfKinAssociatedPartiesList.ToArray();
            this.guarantor = guarantorList.ToArray();
            this.diagnosis = diagnosisList.ToArray();
            this.diagnosisRelatedGroup = diagnosisRelatedGroupList.ToArray();
            this.allergyInformation = allergyInformationList.ToArray();
            this.notesAndComments = notesAndCommentsList.ToArray();
            this.provider = providerList.ToArray();
            this.insurance = insuranceList.ToArray();
            this.procedure1 = procedure1List.ToArray();
            this.observation = observationList.ToArray();
        }

        /// <summary>
        /// Implementation of the MessageToString function for this message
        /// </summary>
        /// <param name="fieldSeperator">This is the character used to in this object to identify fields</param>
        /// <param name="encodingChars">This field specifies the characters that define components, sub-components, ampoersands, and escape characters</param>
        protected override string MessageToString(char fieldSeperator, System.Char[] encodingChars)
        {
            // builder collects the whole output. lastBuilder collects one repeating section at a
            // time, is appended, and is then replaced with a fresh builder so sections do not
            // double up.
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            System.Text.StringBuilder lastBuilder = new System.Text.StringBuilder();
            char cr = '\r';
            // A null or zero-length array writes nothing. Each element is written as '\r' followed
            // by the segment text, so two SFT segments give "\rSFT…\rSFT…" and the output begins
            // with '\r', with no trailing one.
            if (((this.softwareSegment != null) 
                        && (System.Linq.Enumerable.Count(this.softwareSegment) != 0)))
            {
                foreach (HL7.Segments.SFT_Segment tmpsegment in this.softwareSegment)
                {
                    lastBuilder.Append(cr);
                    lastBuilder.Append(tmpsegment.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(lastBuilder);
                lastBuilder = new System.Text.StringBuilder();
            }
            if ((this.userAuthenticationCredential != null))
            {
                // Single segments carry the same leading '\r', and the order here mirrors Parser
                // so a parsed message serializes in the order it was read.
                builder.Append((cr + this.userAuthenticationCredential.ToString(fieldSeperator, encodingChars)));
            }
            if ((this.messageAcknowledgment != null))
            {
                builder.Append((cr + this.messageAcknowledgment.ToString(fieldSeperator, encodingChars)));
            }
            if ((this.referralInformation != null))
            {
                builder.Append((cr + this.referralInformation.ToString(fieldSeperator, encodingChars)));
            }
            if ((this.authorization != null))
            {
                // No '\r' is added before group structures, so any separator between a group and
                // its neighbouring segments must come from the structure's own ToString output.
                builder.Append(this.authorization.ToString(fieldSeperator, encodingChars));
            }
            if (((this.provider != null) 
                        && (System.Linq.Enumerable.Count(this.provider) != 0)))
            {
                // Provider groups are appended one after another, each relying on its own ToString
                // for segment breaks.
                foreach (global::HL7.Structures.RPA_I08_PROVIDER_Structure tmps in this.provider)
                {
                    lastBuilder.Append(tmps.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(lastBuilder);
                lastBuilder = new System.Text.StringBuilder();
            }
            // PID is written after the provider groups, matching the position where Parser expects
            // it.
            if ((this.patientIdentification != null))
            {
                builder.Append((cr + this.patientIdentification.ToString(fieldSeperator, encodingChars)));
            }
            if (((this.nextOfKinAssociatedParties != null) 
                        && (System.Linq.Enumerable.Count(this.nextOfKinAssociatedParties) != 0)))
            {
                foreach (HL7.Segments.NK1_Segment tmpsegment in this.nextOfKinAssociatedParties)
                {
                    lastBuilder.Append(cr);
                    lastBuilder.Append(tmpsegment.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(lastBuilder);
                lastBuilder = new System.Text.StringBuilder();
            }
            if (((this.guarantor != null) 
                        && (System.Linq.Enumerable.Count(this.guarantor) != 0)))
            {
                foreach (HL7.Segments.GT1_Segment tmpsegment in this.guarantor)
                {
                    lastBuilder.Append(cr);
                    lastBuilder.Append(tmpsegment.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(lastBuilder);
                lastBuilder = new System.Text.StringBuilder();
            }
            // Insurance groups are written between GT1 and ACC, the same place Parser reads them.
            if (((this.insurance != null) 
                        && (System.Linq.Enumerable.Count(this.insurance) != 0)))
            {
                foreach (global::HL7.Structures.RPA_I08_INSURANCE_Structure tmps in this.insurance)
                {
                    lastBuilder.Append(tmps.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(lastBuilder);
                lastBuilder = new System.Text.StringBuilder();
            }
            if ((this.accidentInformation != null))
            {
                builder.Append((cr + this.accidentInformation.ToString(fieldSeperator, encodingChars)));
            }
            if (((this.diagnosis != null) 
                        && (System.Linq.Enumerable.Count(this.diagnosis) != 0)))
            {
                foreach (HL7.Segments.DG1_Segment tmpsegment in this.diagnosis)
                {
                    lastBuilder.Append(cr);
                    lastBuilder.Append(tmpsegment.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(lastBuilder);
                lastBuilder = new System.Text.StringBuilder();
            }
            if (((this.diagnosisRelatedGroup != null) 
                        && (System.Linq.Enumerable.Count(this.diagnosisRelatedGroup) != 0)))
            {
                foreach (HL7.Segments.DRG_Segment tmpsegment in this.diagnosisRelatedGroup)
                {
                    lastBuilder.Append(cr);
                    lastBuilder.Append(tmpsegment.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(lastBuilder);
                lastBuilder = new System.Text.StringBuilder();
            }
            if (((this.allergyInformation != null) 
                        && (System.Linq.Enumerable.Count(this.allergyInformation) != 0)))
            {
                foreach (HL7.Segments.AL1_Segment tmpsegment in this.allergyInformation)
                {
                    lastBuilder.Append(cr);
                    lastBuilder.Append(tmpsegment.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(lastBuilder);
                lastBuilder = new System.Text.StringBuilder();
            }
            // The procedure1 and observation groups are written back to back with no added
            // separators, in Parser's order.
            if (((this.procedure1 != null) 
                        && (System.Linq.Enumerable.Count(this.procedure1) != 0)))
            {
                foreach (global::HL7.Structures.RPA_I08_PROCEDURE_Structure tmps in this.procedure1)
                {
                    lastBuilder.Append(tmps.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(lastBuilder);
                lastBuilder = new System.Text.StringBuilder();
            }
            if (((this.observation != null) 
                        && (System.Linq.Enumerable.Count(this.observation) != 0)))
            {
                foreach (global::HL7.Structures.RPA_I08_OBSERVATION_Structure tmps in this.observation)
                {
                    lastBuilder.Append(tmps.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(lastBuilder);
                lastBuilder = new System.Text.StringBuilder();
            }
            if ((this.visit != null))
            {
                // The visit group comes just before the NTE segments, matching the read order.
                builder.Append(this.visit.ToString(fieldSeperator, encodingChars));
            }
            if (((this.notesAndComments != null) 
                        && (System.Linq.Enumerable.Count(this.notesAndComments) != 0)))
            {
                foreach (HL7.Segments.NTE_Segment tmpsegment in this.notesAndComments)
                {
                    lastBuilder.Append(cr);
                    lastBuilder.Append(tmpsegment.ToString(fieldSeperator, encodingChars));
                }
                builder.Append(lastBuilder);
                lastBuilder = new System.Text.StringBuilder();
            }
            // The result covers only the segments held in this class's fields, with each one
            // introduced by '\r' as shown above.
            return builder.ToString();
        }

        /// <summary>
        /// Constructs an ACK message for this message
        /// </summary>
        protected override ACK_Message BuildACK()
        {
            // Builds the acknowledgment fresh each call, and the parsed content of this message
            // does not affect the result.
            ACK_Message retVal = new ACK_Message();
            
            // Header values are read from a new MSH_Segment built from this message's original
            // header text, so the messageType edits below are made on the type taken from that new
            // segment.
            HL7.Segments.MSH_Segment messageHeader = new HL7.Segments.MSH_Segment(this.messageHeader.originalSegmentText);
            HL7.Segments.MSH_Segment ackHeader = new HL7.Segments.MSH_Segment();
            HL7.Segments.MSA_Segment acknowledgment = new HL7.Segments.MSA_Segment();
            
            ackHeader.fieldSeparator = messageHeader.fieldSeparator;
            ackHeader.encodingCharacters = messageHeader.encodingCharacters;
            // Sending and receiving application and facility are swapped so the ACK is addressed
            // back to whoever sent this message.
            ackHeader.sendingApplication = messageHeader.receivingApplication;
            ackHeader.receivingApplication = messageHeader.sendingApplication;
            ackHeader.sendingFacility = messageHeader.receivingFacility;
            ackHeader.receivingFacility = messageHeader.sendingFacility;
            // The timestamp is local time in the 14-digit yyyyMMddHHmmss form, for example
            // 20240131093005 for 09:30:05.
            ackHeader.dateTimeOfMessage = new HL7.DataTypes.DTM_DataType(System.DateTime.Now.ToString("yyyyMMddHHmmss"), false);
            ackHeader.messageType = messageHeader.messageType;
            // The message code and structure are both overwritten with "ACK", and the type's
            // original text is emptied after the two edits.
            ackHeader.messageType.messageCode = new HL7.DataTypes.ID_DataType("ACK", false);
            ackHeader.messageType.messageStructure = new HL7.DataTypes.ID_DataType("ACK", false);
            ackHeader.messageType.originalDataTypeText = "";
            // The header reuses the incoming control ID and processing ID as they were received.
            ackHeader.messageControlId = messageHeader.messageControlId;
            ackHeader.processingId = messageHeader.processingId;
            // The version is fixed at 2.7 whatever version the incoming header carried.
            ackHeader.versionId = new HL7.DataTypes.VID_DataType("2.7", false);
            // The acknowledgment code is always "AA", the HL7 application-accept code, and no
            // field of the parsed message is checked first.
            acknowledgment.acknowledgmentCode = new HL7.DataTypes.ID_DataType("AA", false);
            // MSA carries the incoming message control ID, which HL7 uses to tie an acknowledgment
            // to the message it answers.
            acknowledgment.messageControlId = messageHeader.messageControlId;
            
            retVal.messageHeader = ackHeader;
            retVal.messageAcknowledgment = acknowledgment;
            
            return retVal;
        }
    }
}
