/*
 * Holds a PID segment and an optional PV1 segment read in that order from an array of segment
 * lines, and writes them back as lines that each start with a carriage return. Parser consumes
 * matching heads with a single position index, and the static Contains and StartOfStructure tests
 * let a head be checked against this group without an instance.
 */
namespace HL7.Structures
{
    using System.Text;
    using System.Linq;

    using HL7;
    using HL7.Segments;
    using HL7.DataTypes;




    /// <summary>
/// BAR_P06_PATIENT 
/// </summary>

public class BAR_P06_PATIENT_Structure : Structure
{
    
    private PID_Segment _patientIdentification;
    
    private PV1_Segment _patientVisit;
    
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
    /// PV1 - optional
    /// </summary>
    
    public PV1_Segment patientVisit
    {
        get
        {
            return this._patientVisit;
        }
        set
        {
            this._patientVisit = value;
        }
    }
    
    public BAR_P06_PATIENT_Structure()
    {
    }
    
    public BAR_P06_PATIENT_Structure(string[] segments)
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
    
    public BAR_P06_PATIENT_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
    {
        StructureParser(segments, fieldSeperator, encodingChars);
    }
    
    /// <summary>
    /// Expects at least one segment of three or more characters, since the head comes from
    /// Substring(0, 3). Each slot is tried once: for ["PID|x", "PV1|y", "PID|z"] the first two fill
    /// patientIdentification and patientVisit, and the second PID is left unread by this instance.
    /// A PV1 with no PID before it still fills patientVisit.
    /// </summary>
    protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
    {
        int pos = 0;
        string head = segments[pos].Substring(0, 3);
        
        
        if ((head == "PID"))
        {
            this.patientIdentification = new PID_Segment(segments[pos++], fieldSeperator, encodingChars);
            // Past the end of the array the head becomes empty, so the PV1 check fails instead of
            // indexing out of range.
            head = ((pos < segments.Length) ? segments[pos].Substring(0, 3) : "");
        }
        
        if ((head == "PV1"))
        {
            this.patientVisit = new PV1_Segment(segments[pos++], fieldSeperator, encodingChars);
            head = ((pos < segments.Length) ? segments[pos].Substring(0, 3) : "");
        }
    }
    
    ///<summary>
    /// Check if the given string is in the structure
    ///</summary>
    
    public static bool Contains(string str)
    {
        // Exact, case-sensitive match against the two heads the parser accepts.
        if ((str == "PID"))
        {
            return true;
        }
        else
        {
            if ((str == "PV1"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
    
    ///<summary>
    /// Determines if the given string is the first segment of the structure
    ///</summary>
    
    public static bool StartOfStructure(string str)
    {
        // Only PID starts this group.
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
        // Present segments are each written after '\r' in parse order, so the text parses back
        // into the same properties; null segments are skipped.
        if ((this.patientIdentification != null))
        {
            workingString.Append((cRep + this.patientIdentification.ToString(fieldSeperator, encodingChars)));
        }
        
        if ((this.patientVisit != null))
        {
            workingString.Append((cRep + this.patientVisit.ToString(fieldSeperator, encodingChars)));
        }
        
        return workingString.ToString();
    }
}
}
