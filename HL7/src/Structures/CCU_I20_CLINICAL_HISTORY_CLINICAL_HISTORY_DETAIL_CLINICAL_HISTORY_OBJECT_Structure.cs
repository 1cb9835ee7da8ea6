/*
 * Holds up to twelve distinct segments, from OBR through PDA, each in its own slot and read in a
 * fixed order from an array of segment lines. Parser keeps one position index and one current
 * head, and checks the slots one after another. It consumes a segment only when the head matches
 * the slot being checked, so a run of absent slots is passed over without consuming anything.
 * StructureToString writes the filled slots back in the same order, each after a carriage return,
 * and the static Contains and StartOfStructure tests check a head against the group without an
 * instance.
 */
namespace HL7.Structures
{
    using System.Text;
    using System.Linq;

    using HL7;
    using HL7.Segments;
    using HL7.DataTypes;




    /// <summary>
/// CCU_I20_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT 
/// </summary>

public class CCU_I20_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure : Structure
{
    
    /// <summary>
    /// Every backing field stays null unless Parser finds its head at its slot or a caller sets the
    /// property. The "required" marks in the property summaries are not checked anywhere shown:
    /// Parser leaves a missing slot null, and StructureToString skips it.
    /// </summary>
    private OBR_Segment _observation;
    
    private ODS_Segment _dietaryOrderSupplPrefer;
    
    private PR1_Segment _procedure;
    
    private RF1_Segment _referralInformation;
    
    private AL1_Segment _allergyInformation;
    
    private IAM_Segment _patientAdverseReactionInformation;
    
    private ACC_Segment _accidentInformation;
    
    private RMI_Segment _riskManagementIncident;
    
    private DB1_Segment _disabilityInformation;
    
    private DG1_Segment _diagnosis;
    
    private DRG_Segment _diagnosisRelatedGroup;
    
    private PDA_Segment _patientDeathAndAutopsy;
    
    ///<summary>
    /// OBR - required
    /// </summary>
    
    public OBR_Segment observation
    {
        get
        {
            return this._observation;
        }
        set
        {
            this._observation = value;
        }
    }
    
    ///<summary>
    /// ODS - required
    /// </summary>
    
    public ODS_Segment dietaryOrderSupplPrefer
    {
        get
        {
            return this._dietaryOrderSupplPrefer;
        }
        set
        {
            this._dietaryOrderSupplPrefer = value;
        }
    }
    
    ///<summary>
    /// PR1 - optional
    /// </summary>
    
    public PR1_Segment procedure
    {
        get
        {
            return this._procedure;
        }
        set
        {
            this._procedure = value;
        }
    }
    
    ///<summary>
    /// RF1 - required
    /// </summary>
    
    public RF1_Segment referralInformation
    {
        get
        {
            return this._referralInformation;
        }
        set
        {
            this._referralInformation = value;
        }
    }
    
    ///<summary>
    /// AL1 - optional
    /// </summary>
    
    public AL1_Segment allergyInformation
    {
        get
        {
            return this._allergyInformation;
        }
        set
        {
            this._allergyInformation = value;
        }
    }
    
    ///<summary>
    /// IAM - optional
    /// </summary>
    
    public IAM_Segment patientAdverseReactionInformation
    {
        get
        {
            return this._patientAdverseReactionInformation;
        }
        set
        {
            this._patientAdverseReactionInformation = value;
        }
    }
    
    ///<summary>
    /// ACC - optional
    /// </summary>
    
    public ACC_Segment accidentInformation
    {
        get
        {
            return this._accidentInformation;
        }
        set
        {
            this._accidentInformation = value;
        }
    }
    
    ///<summary>
    /// RMI - optional
    /// </summary>
    
    public RMI_Segment riskManagementIncident
    {
        get
        {
            return this._riskManagementIncident;
        }
        set
        {
            this._riskManagementIncident = value;
        }
    }
    
    ///<summary>
    /// DB1 - required
    /// </summary>
    
    public DB1_Segment disabilityInformation
    {
        get
        {
            return this._disabilityInformation;
        }
        set
        {
            this._disabilityInformation = value;
        }
    }
    
    ///<summary>
    /// DG1 - required
    /// </summary>
    
    public DG1_Segment diagnosis
    {
        get
        {
            return this._diagnosis;
        }
        set
        {
            this._diagnosis = value;
        }
    }
    
    ///<summary>
    /// DRG - required
    /// </summary>
    
    public DRG_Segment diagnosisRelatedGroup
    {
        get
        {
            return this._diagnosisRelatedGroup;
        }
        set
        {
            this._diagnosisRelatedGroup = value;
        }
    }
    
    ///<summary>
    /// PDA - required
    /// </summary>
    
    public PDA_Segment patientDeathAndAutopsy
    {
        get
        {
            return this._patientDeathAndAutopsy;
        }
        set
        {
            this._patientDeathAndAutopsy = value;
        }
    }
    
    public CCU_I20_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure()
    {
    }
    
    public CCU_I20_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure(string[] segments)
    {
        // Uses the default field separator '|' and the encoding characters '^', '~', backslash and
        // '&'.
        StructureParser(segments, '|', new char[]
                {
                    '^',
                    '~',
                    '\\',
                    '&'
                });
    }
    
    public CCU_I20_CLINICAL_HISTORY_CLINICAL_HISTORY_DETAIL_CLINICAL_HISTORY_OBJECT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
    {
        StructureParser(segments, fieldSeperator, encodingChars);
    }
    
    /// <summary>
    /// Expects at least one segment of three or more characters, because each head is cut with
    /// Substring(0, 3). Worked example: ["OBR|1", "DG1|2", "AL1|3"] fills observation, the ODS
    /// through DB1 checks all fail on DG1, DG1 fills diagnosis, the DRG and PDA checks fail on AL1,
    /// and AL1 stays unread because its slot was already passed.
    /// </summary>
    protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
    {
        int pos = 0;
        string head = segments[pos].Substring(0, 3);
        
        
        // OBR is the first slot but is not enforced. If the first head is something else, the
        // checks continue from ODS, so a group can be read that starts at a later slot.
        if ((head == "OBR"))
        {
            this.observation = new OBR_Segment(segments[pos++], fieldSeperator, encodingChars);
            // The head is refreshed only after a match. On a miss it carries over unchanged to the
            // next check, which lets one segment pass over several absent slots; past the end of
            // the array it becomes empty and matches nothing.
            head = ((pos < segments.Length) ? segments[pos].Substring(0, 3) : "");
        }
        
        // The order of these checks is the only ordering rule. Moving one block changes which
        // input orders are accepted and must be matched in StructureToString to keep the written
        // order the same.
        if ((head == "ODS"))
        {
            this.dietaryOrderSupplPrefer = new ODS_Segment(segments[pos++], fieldSeperator, encodingChars);
            head = ((pos < segments.Length) ? segments[pos].Substring(0, 3) : "");
        }
        
        if ((head == "PR1"))
        {
            this.procedure = new PR1_Segment(segments[pos++], fieldSeperator, encodingChars);
            head = ((pos < segments.Length) ? segments[pos].Substring(0, 3) : "");
        }
        
        // RF1 is checked after the optional PR1 slot, so RF1 directly after ODS is still taken.
        if ((head == "RF1"))
        {
            this.referralInformation = new RF1_Segment(segments[pos++], fieldSeperator, encodingChars);
            head = ((pos < segments.Length) ? segments[pos].Substring(0, 3) : "");
        }
        
        // AL1, IAM, ACC and RMI are consecutive optional slots. Any of them may be missing, but
        // those present must appear in this order; an IAM followed by an AL1 leaves the AL1
        // unread.
        if ((head == "AL1"))
        {
            this.allergyInformation = new AL1_Segment(segments[pos++], fieldSeperator, encodingChars);
            head = ((pos < segments.Length) ? segments[pos].Substring(0, 3) : "");
        }
        
        if ((head == "IAM"))
        {
            this.patientAdverseReactionInformation = new IAM_Segment(segments[pos++], fieldSeperator, encodingChars);
            head = ((pos < segments.Length) ? segments[pos].Substring(0, 3) : "");
        }
        
        if ((head == "ACC"))
        {
            this.accidentInformation = new ACC_Segment(segments[pos++], fieldSeperator, encodingChars);
            head = ((pos < segments.Length) ? segments[pos].Substring(0, 3) : "");
        }
        
        if ((head == "RMI"))
        {
            this.riskManagementIncident = new RMI_Segment(segments[pos++], fieldSeperator, encodingChars);
            head = ((pos < segments.Length) ? segments[pos].Substring(0, 3) : "");
        }
        
        // DB1 comes after the four optional slots and still matches when it directly follows RF1,
        // because each missed check leaves the head unchanged.
        if ((head == "DB1"))
        {
            this.disabilityInformation = new DB1_Segment(segments[pos++], fieldSeperator, encodingChars);
            head = ((pos < segments.Length) ? segments[pos].Substring(0, 3) : "");
        }
        
        // Each slot holds one segment. A second DG1 in a row is not taken, because the next check
        // looks for DRG, so only the first DG1 is kept.
        if ((head == "DG1"))
        {
            this.diagnosis = new DG1_Segment(segments[pos++], fieldSeperator, encodingChars);
            head = ((pos < segments.Length) ? segments[pos].Substring(0, 3) : "");
        }
        
        if ((head == "DRG"))
        {
            this.diagnosisRelatedGroup = new DRG_Segment(segments[pos++], fieldSeperator, encodingChars);
            head = ((pos < segments.Length) ? segments[pos].Substring(0, 3) : "");
        }
        
        // PDA is the last slot. Segments after it, or after any head that matches no remaining
        // slot, stay unread, and this method does not report how many it consumed.
        if ((head == "PDA"))
        {
            this.patientDeathAndAutopsy = new PDA_Segment(segments[pos++], fieldSeperator, encodingChars);
            head = ((pos < segments.Length) ? segments[pos].Substring(0, 3) : "");
        }
    }
    
    ///<summary>
    /// Check if the given string is in the structure
    ///</summary>
    
    public static bool Contains(string str)
    {
        // Exact, case-sensitive match against the same twelve heads the parser checks. Membership
        // says nothing about order: a head accepted here can still be skipped by Parser if it
        // arrives after a later slot has been filled.
        if ((str == "OBR"))
        {
            return true;
        }
        else
        {
            if ((str == "ODS"))
            {
                return true;
            }
            else
            {
                if ((str == "PR1"))
                {
                    return true;
                }
                else
                {
                    if ((str == "RF1"))
                    {
                        return true;
                    }
                    else
                    {
                        if ((str == "AL1"))
                        {
                            return true;
                        }
                        else
                        {
                            if ((str == "IAM"))
                            {
                                return true;
                            }
                            else
                            {
                                if ((str == "ACC"))
                                {
                                    return true;
                                }
                                else
                                {
                                    if ((str == "RMI"))
                                    {
                                        return true;
                                    }
                                    else
                                    {
                                        if ((str == "DB1"))
                                        {
                                            return true;
                                        }
                                        else
                                        {
                                            if ((str == "DG1"))
                                            {
                                                return true;
                                            }
                                            else
                                            {
                                                if ((str == "DRG"))
                                                {
                                                    return true;
                                                }
                                                else
                                                {
                                                    if ((str == "PDA"))
                                                    {
                                                        return true;
                                                    }
                                                    else
                                                    {
                                                        return false;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    
    ///<summary>
    /// Determines if the given string is the first segment of the structure
    ///</summary>
    
    public static bool StartOfStructure(string str)
    {
        // Only OBR starts this group, although Parser itself accepts a group that begins at any
        // later slot.
        if ((str == "OBR"))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    
    ///<summary>
    /// Writes the structure to a string using the given seperators
    ///</summary>
    
    protected override string StructureToString(char fieldSeperator, char[] encodingChars)
    {
        StringBuilder workingString = new StringBuilder();
        StringBuilder buffer = new StringBuilder();
        char cRep = '\r';
        // Writes the filled slots in Parser's slot order, each after '\r', so the output begins
        // with a carriage return and parses back into the same properties. Null slots add nothing,
        // and unlike in the segment's own field output, no empty placeholder stands in for them.
        if ((this.observation != null))
        {
            workingString.Append((cRep + this.observation.ToString(fieldSeperator, encodingChars)));
        }
        
        if ((this.dietaryOrderSupplPrefer != null))
        {
            workingString.Append((cRep + this.dietaryOrderSupplPrefer.ToString(fieldSeperator, encodingChars)));
        }
        
        if ((this.procedure != null))
        {
            workingString.Append((cRep + this.procedure.ToString(fieldSeperator, encodingChars)));
        }
        
        if ((this.referralInformation != null))
        {
            workingString.Append((cRep + this.referralInformation.ToString(fieldSeperator, encodingChars)));
        }
        
        if ((this.allergyInformation != null))
        {
            workingString.Append((cRep + this.allergyInformation.ToString(fieldSeperator, encodingChars)));
        }
        
        if ((this.patientAdverseReactionInformation != null))
        {
            workingString.Append((cRep + this.patientAdverseReactionInformation.ToString(fieldSeperator, encodingChars)));
        }
        
        if ((this.accidentInformation != null))
        {
            workingString.Append((cRep + this.accidentInformation.ToString(fieldSeperator, encodingChars)));
        }
        
        if ((this.riskManagementIncident != null))
        {
            workingString.Append((cRep + this.riskManagementIncident.ToString(fieldSeperator, encodingChars)));
        }
        
        if ((this.disabilityInformation != null))
        {
            workingString.Append((cRep + this.disabilityInformation.ToString(fieldSeperator, encodingChars)));
        }
        
        if ((this.diagnosis != null))
        {
            workingString.Append((cRep + this.diagnosis.ToString(fieldSeperator, encodingChars)));
        }
        
        if ((this.diagnosisRelatedGroup != null))
        {
            workingString.Append((cRep + this.diagnosisRelatedGroup.ToString(fieldSeperator, encodingChars)));
        }
        
        if ((this.patientDeathAndAutopsy != null))
        {
            workingString.Append((cRep + this.patientDeathAndAutopsy.ToString(fieldSeperator, encodingChars)));
        }
        
        return workingString.ToString();
    }
}
}
