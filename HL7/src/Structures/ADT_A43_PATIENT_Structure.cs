/*
 * Groups up to three segments, PID, PD1 and MRG, read in that fixed order from an array of segment
 * lines and written back as lines that each start with a carriage return. Parser walks the array
 * with a single position index and takes a segment only when its three-character head matches the
 * next expected slot. Contains and StartOfStructure are static, so they test a head against this
 * group without building an instance.
 */
namespace HL7.Structures
{
    using System.Text;
    using System.Linq;

    using HL7;
    using HL7.Segments;
    using HL7.DataTypes;




    /// <summary>
/// ADT_A43_PATIENT 
/// </summary>

public class ADT_A43_PATIENT_Structure : Structure
{
    
    private PID_Segment _patientIdentification;
    
    private PD1_Segment _additionalDemographics;
    
    private MRG_Segment _mergeInformation;
    
    ///<summary>
    /// PID - required
    /// </summary>
    
    public PID_Segment patientIdentification
    {
        get
        {
            return this._patientIdentification;
        }
        set
        {
            this._patientIdentification = value;
        }
    }
    
    ///<summary>
    /// PD1 - optional
    /// </summary>
    
    public PD1_Segment additionalDemographics
    {
        get
        {
            return this._additionalDemographics;
        }
        set
        {
            this._additionalDemographics = value;
        }
    }
    
    ///<summary>
    /// MRG - optional
    /// </summary>
    
    public MRG_Segment mergeInformation
    {
        get
        {
            return this._mergeInformation;
        }
        set
        {
            this._mergeInformation = value;
        }
    }
    
    public ADT_A43_PATIENT_Structure()
    {
    }
    
    public ADT_A43_PATIENT_Structure(string[] segments)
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
    
    public ADT_A43_PATIENT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
    {
        StructureParser(segments, fieldSeperator, encodingChars);
    }
    
    /// <summary>
    /// Expects at least one segment, each at least three characters long, because the head is cut
    /// with Substring(0, 3). Each slot is tried once, in order, so a segment out of place is not
    /// read. For PD1 followed by PID, PD1 fills additionalDemographics, the PID check has already
    /// passed, and PID stays unread. A segment with any other head ends parsing, and all segments
    /// after it stay unread.
    /// </summary>
    protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
    {
        int pos = 0;
        string head = segments[pos].Substring(0, 3);
        
        
        if ((head == "PID"))
        {
            this.patientIdentification = new PID_Segment(segments[pos++], fieldSeperator, encodingChars);
            // Reading past the last segment yields an empty head, which matches no later check and
            // ends parsing without an index error.
            head = ((pos < segments.Length) ? segments[pos].Substring(0, 3) : "");
        }
        
        if ((head == "PD1"))
        {
            this.additionalDemographics = new PD1_Segment(segments[pos++], fieldSeperator, encodingChars);
            head = ((pos < segments.Length) ? segments[pos].Substring(0, 3) : "");
        }
        
        if ((head == "MRG"))
        {
            this.mergeInformation = new MRG_Segment(segments[pos++], fieldSeperator, encodingChars);
            head = ((pos < segments.Length) ? segments[pos].Substring(0, 3) : "");
        }
    }
    
    ///<summary>
    /// Check if the given string is in the structure
    ///</summary>
    
    public static bool Contains(string str)
    {
        // Exact, case-sensitive match against the same three heads the parser accepts.
        if ((str == "PID"))
        {
            return true;
        }
        else
        {
            if ((str == "PD1"))
            {
                return true;
            }
            else
            {
                if ((str == "MRG"))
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
    
    ///<summary>
    /// Determines if the given string is the first segment of the structure
    ///</summary>
    
    public static bool StartOfStructure(string str)
    {
        // Only PID opens this group, matching the parser's first slot.
        if ((str == "PID"))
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
        // Each present segment is prefixed with '\r', so the result starts with a carriage return;
        // with PD1 null the output has the form "\rPID|...\rMRG|...". Null segments add nothing.
        if ((this.patientIdentification != null))
        {
            workingString.Append((cRep + this.patientIdentification.ToString(fieldSeperator, encodingChars)));
        }
        
        if ((this.additionalDemographics != null))
        {
            workingString.Append((cRep + this.additionalDemographics.ToString(fieldSeperator, encodingChars)));
        }
        
        if ((this.mergeInformation != null))
        {
            workingString.Append((cRep + this.mergeInformation.ToString(fieldSeperator, encodingChars)));
        }
        
        return workingString.ToString();
    }
}
}
