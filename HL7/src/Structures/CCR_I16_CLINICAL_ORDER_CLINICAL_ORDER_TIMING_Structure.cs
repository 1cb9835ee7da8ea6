/*
 * Holds one TQ1 segment and any number of following TQ2 segments, read from an array of segment
 * lines and written back as lines that each start with a carriage return. Parser advances a single
 * position index through TQ1 and then through the run of TQ2 heads. The static Contains and
 * StartOfStructure tests check a head against this group.
 */
namespace HL7.Structures
{

    using System.Text;
    using System.Linq;
    using System.Collections.Generic;

    using HL7;
    using HL7.Segments;
    using HL7.DataTypes;




    /// <summary>
/// CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_TIMING 
/// </summary>

public class CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_TIMING_Structure : Structure
{
    
    private TQ1_Segment _timingQuantity;
    
    private TQ2_Segment[] _timingQuantityOrderSequence;
    
    ///<summary>
    /// TQ1 - required
    /// </summary>
    
    public TQ1_Segment timingQuantity
    {
        get
        {
            return this._timingQuantity;
        }
        set
        {
            this._timingQuantity = value;
        }
    }
    
    ///<summary>
    /// TQ2 - optional repeating
    /// </summary>
    
    public TQ2_Segment[] timingQuantityOrderSequence
    {
        get
        {
            return this._timingQuantityOrderSequence;
        }
        set
        {
            this._timingQuantityOrderSequence = value;
        }
    }
    
    public CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_TIMING_Structure()
    {
    }
    
    public CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_TIMING_Structure(string[] segments)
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
    
    public CCR_I16_CLINICAL_ORDER_CLINICAL_ORDER_TIMING_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
    {
        StructureParser(segments, fieldSeperator, encodingChars);
    }
    
    /// <summary>
    /// Expects at least one segment of three or more characters, because the head is cut with
    /// Substring(0, 3).
    /// </summary>
    protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
    {
        int pos = 0;
        string head = segments[pos].Substring(0, 3);
        List<TQ2_Segment> tQ2_Segmentl = new List<TQ2_Segment>();
        
        // TQ1 is not enforced here: when the first head is TQ2, timingQuantity stays null and the
        // TQ2 loop still runs.
        if ((head == "TQ1"))
        {
            this.timingQuantity = new TQ1_Segment(segments[pos++], fieldSeperator, encodingChars);
            head = ((pos < segments.Length) ? segments[pos].Substring(0, 3) : "");
        }
        
        // Example: ["TQ1|a", "TQ2|b", "TQ2|c", "OBX|d"] fills timingQuantity, collects two TQ2
        // segments and stops at OBX, which is left unread; a TQ2 that comes after OBX is not
        // collected.
        while ((head == "TQ2"))
        {
            tQ2_Segmentl.Add(new TQ2_Segment(segments[pos++], fieldSeperator, encodingChars));
            head = ((pos < segments.Length) ? segments[pos].Substring(0, 3) : "");
        }
        // Assigned even when the loop read nothing, so after parsing the array is empty rather
        // than null.
        this.timingQuantityOrderSequence = tQ2_Segmentl.ToArray();
    }
    
    ///<summary>
    /// Check if the given string is in the structure
    ///</summary>
    
    public static bool Contains(string str)
    {
        // Exact, case-sensitive match against TQ1 and TQ2.
        if ((str == "TQ1"))
        {
            return true;
        }
        else
        {
            if ((str == "TQ2"))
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
        // Only TQ1 starts this group, even though Parser also accepts a group that begins with
        // TQ2.
        if ((str == "TQ1"))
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
        // Writes TQ1 and then each TQ2, every line after '\r', in the order they were parsed; null
        // or empty parts add nothing.
        if ((this.timingQuantity != null))
        {
            workingString.Append((cRep + this.timingQuantity.ToString(fieldSeperator, encodingChars)));
        }
        
        if (((this.timingQuantityOrderSequence != null) 
                    && (0 != this.timingQuantityOrderSequence.Count())))
        {
            TQ2_Segment[] currentStructList = this.timingQuantityOrderSequence;
            for (int i = 0; (i < currentStructList.Length); i++)
            {
                TQ2_Segment curStruct = currentStructList[i];
                buffer.Append(cRep);
                buffer.Append(curStruct.ToString(fieldSeperator, encodingChars));
            }
            workingString.Append(buffer);
            buffer = new StringBuilder();
        }
        
        return workingString.ToString();
    }
}
}
