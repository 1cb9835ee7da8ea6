/*
 * Holds a nested role-goal-object group followed by any number of VAR segments, parsed from an
 * array of segment lines and written back in the same order. Parser first gives the run of
 * segments that the nested structure's Contains accepts to a new nested structure, then collects
 * the consecutive VAR segments that follow. Contains and StartOfStructure defer to the nested type
 * for every head except VAR.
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
/// CCI_I22_GOAL_ROLE_GOAL 
/// </summary>

public class CCI_I22_GOAL_ROLE_GOAL_Structure : Structure
{
    
    private VAR_Segment[] _varianceGoalRole;
    
    private CCI_I22_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure _roleGoalObject;
    
    ///<summary>
    /// VAR - optional repeating
    /// </summary>
    
    public VAR_Segment[] varianceGoalRole
    {
        get
        {
            return this._varianceGoalRole;
        }
        set
        {
            this._varianceGoalRole = value;
        }
    }
    
    public CCI_I22_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure roleGoalObject
    {
        get
        {
            return this._roleGoalObject;
        }
        set
        {
            this._roleGoalObject = value;
        }
    }
    
    public CCI_I22_GOAL_ROLE_GOAL_Structure()
    {
    }
    
    public CCI_I22_GOAL_ROLE_GOAL_Structure(string[] segments)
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
    
    public CCI_I22_GOAL_ROLE_GOAL_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
    {
        StructureParser(segments, fieldSeperator, encodingChars);
    }
    
    protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
    {
        int pos = 0;
        string head = segments[pos].Substring(0, 3);
        // VAR segments are gathered here so that varianceGoalRole ends up as an array, empty
        // rather than null when none are found.
        List<VAR_Segment> vAR_Segmentl = new List<VAR_Segment>();
        
        // The extent of the nested group is decided by its Contains test on each successive head,
        // and the whole run is passed in as one array for the nested structure's own parsing to
        // split further.
        if (CCI_I22_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure.Contains(head))
        {
            List<string> roleGoalObjecttmp = new List<string>();
            while (CCI_I22_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure.Contains(head))
            {
                roleGoalObjecttmp.Add(segments[pos++]);
                if ((pos < segments.Length))
                {
                    head = segments[pos].Substring(0, 3);
                }
                else
                {
                    // At the end of the array the head is cleared, so the VAR loop below does not
                    // run.
                    head = "";
                    break;
                }
            }
            this.roleGoalObject = new CCI_I22_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure(roleGoalObjecttmp.ToArray(), fieldSeperator, encodingChars);
        }
        
        // Reads VAR segments until another head or the end of the array; three VAR lines in a row
        // give a three-element varianceGoalRole.
        while ((head == "VAR"))
        {
            vAR_Segmentl.Add(new VAR_Segment(segments[pos++], fieldSeperator, encodingChars));
            head = ((pos < segments.Length) ? segments[pos].Substring(0, 3) : "");
        }
        this.varianceGoalRole = vAR_Segmentl.ToArray();
    }
    
    ///<summary>
    /// Check if the given string is in the structure
    ///</summary>
    
    public static bool Contains(string str)
    {
        if ((str == "VAR"))
        {
            return true;
        }
        else
        {
            // Any head the nested group accepts also counts as part of this group.
            if (CCI_I22_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure.Contains(str))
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
        // A group starts here only where the nested group starts; a VAR head alone does not open
        // one.
        if (CCI_I22_GOAL_ROLE_GOAL_ROLE_GOAL_OBJECT_Structure.StartOfStructure(str))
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
        if ((this.roleGoalObject != null))
        {
            // No '\r' is added before the nested group's text, unlike each VAR line below.
            workingString.Append(this.roleGoalObject.ToString(fieldSeperator, encodingChars));
        }
        
        if (((this.varianceGoalRole != null) 
                    && (0 != this.varianceGoalRole.Count())))
        {
            // Each VAR line is prefixed with '\r' and collected in buffer, then appended in one
            // step; an empty or null array writes nothing.
            VAR_Segment[] currentStructList = this.varianceGoalRole;
            for (int i = 0; (i < currentStructList.Length); i++)
            {
                VAR_Segment curStruct = currentStructList[i];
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
