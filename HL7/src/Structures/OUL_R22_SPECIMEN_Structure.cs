namespace HL7.Structures
{
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

/// <summary>
/// The ID value of the message structure (coded per User-defined Table 0354 by the sending application) is presented after the
/// Message code (OUL). This value determines the ordering of segments within the message. This technique allows one to
/// maintain different message structures for the same message type.
/// </summary>
/// <remarks>Version HL7 2.7.1</remarks>
public class OUL_R22_SPECIMEN_Structure:Structure
{
    #region Private Variables
    
    // base
    private SPM_Segment _specimenInformation;
    private OUL_R22_SPECIMEN_SPECIMEN_OBSERVATION_Structure[] _specimenObservation;
    private OUL_R22_SPECIMEN_CONTAINER_Structure[] _container;
    private OUL_R22_SPECIMEN_ORDER_Structure[] _order1;

    #endregion

    #region StructureProperties

    /// <summary>
    /// specimenInformation
    /// </summary>
    public SPM_Segment specimenInformation
    {
        get { return _specimenInformation; }
        set { _specimenInformation = value; }
    } 

    /// <summary>
    /// specimenObservation
    /// </summary>
    public OUL_R22_SPECIMEN_SPECIMEN_OBSERVATION_Structure[] specimenObservation
    {
        get { return _specimenObservation; }
        set { _specimenObservation = value; }
    } 

    /// <summary>
    /// container
    /// </summary>
    public OUL_R22_SPECIMEN_CONTAINER_Structure[] container
    {
        get { return _container; }
        set { _container = value; }
    } 

    /// <summary>
    /// order1
    /// </summary>
    public OUL_R22_SPECIMEN_ORDER_Structure[] order1
    {
        get { return _order1; }
        set { _order1 = value; }
    }

    #endregion

    #region Constructors

    /// <summary>
    /// OUL_R22_SPECIMEN_Structure
    /// </summary>
    public OUL_R22_SPECIMEN_Structure()
    {
    }

    /// <summary>
    /// OUL_R22_SPECIMEN_Structure
    /// </summary>
    /// <param name = "segments">Incoming segments from HL7 message without the structure name</param>
    public OUL_R22_SPECIMEN_Structure(string[] segments)
    {
        StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
    }

    /// <summary>
    /// OUL_R22_SPECIMEN_Structure
    /// </summary>
    /// <param name = "segments">Incoming segments from HL7 message without the structure name</param>
    /// <param name = "fieldSeperator">Incoming fieldSeperator</param>
    /// <param name = "encodingChars">Incoming encodingChars</param>
    public OUL_R22_SPECIMEN_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
    {
        StructureParser(segments, fieldSeperator, encodingChars);
    }

    #endregion

    /// <summary>
    /// Structure Parsing Method
    /// </summary>
    /// <param name = "segments">Incoming segments that are part of the structure</param>
    /// <param name = "fieldSeperator">Incoming fieldSeperator</param>
    /// <param name = "encodingChars">Incoming encodingChars</param>
    protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
    {
        int index = 0;
        // An empty segment array or a first line shorter than three characters throws here.
        string current = segments[index].Substring(0,3);
        List<OUL_R22_SPECIMEN_SPECIMEN_OBSERVATION_Structure> tempspecimenObservation = new List<OUL_R22_SPECIMEN_SPECIMEN_OBSERVATION_Structure>();
        List<OUL_R22_SPECIMEN_CONTAINER_Structure> tempcontainer = new List<OUL_R22_SPECIMEN_CONTAINER_Structure>();
        List<OUL_R22_SPECIMEN_ORDER_Structure> temporder1 = new List<OUL_R22_SPECIMEN_ORDER_Structure>();

        // SPM is taken only as the first line; if it is absent specimenInformation stays null and
        // parsing continues with the nested groups.
        if (current == "SPM")
        {
            specimenInformation = new SPM_Segment(segments[index++], fieldSeperator, encodingChars);
            current = index < segments.Length ? segments[index].Substring(0,3) : "";
        }

        // Lines are collected until a name that the observation group does not contain; a new
        // instance starts each time its start segment appears after collected lines.
        if (OUL_R22_SPECIMEN_SPECIMEN_OBSERVATION_Structure.Contains(current))
        {
            List<string> segs = new List<string>();

            while (OUL_R22_SPECIMEN_SPECIMEN_OBSERVATION_Structure.Contains(current))
            {
                if (OUL_R22_SPECIMEN_SPECIMEN_OBSERVATION_Structure.StartOfStructure(current) && segs.Count > 0)
                {
                    tempspecimenObservation .Add(new OUL_R22_SPECIMEN_SPECIMEN_OBSERVATION_Structure(segs.ToArray(), fieldSeperator, encodingChars)); 

                    segs = new List<string>();
                }

                segs.Add(segments[index++]);

                // Reaching the end of the array sets current empty, which makes the container and
                // order checks below fail.
                if(index < segments.Length)
                    current = segments[index].Substring(0,3);
                else
                {
                    current = "";
                    break;
                }
            }
                // The last collected run is added after the loop, because the split inside only
                // fires when another start segment is met.
                tempspecimenObservation .Add(new OUL_R22_SPECIMEN_SPECIMEN_OBSERVATION_Structure(segs.ToArray(), fieldSeperator, encodingChars)); 

        }
        // Containers are read only after observations; observation lines that appear after a
        // container are not gathered into the observation list.
        if (OUL_R22_SPECIMEN_CONTAINER_Structure.Contains(current))
        {
            List<string> segs = new List<string>();

            while (OUL_R22_SPECIMEN_CONTAINER_Structure.Contains(current))
            {
                if (OUL_R22_SPECIMEN_CONTAINER_Structure.StartOfStructure(current) && segs.Count > 0)
                {
                    tempcontainer .Add(new OUL_R22_SPECIMEN_CONTAINER_Structure(segs.ToArray(), fieldSeperator, encodingChars)); 

                    segs = new List<string>();
                }

                segs.Add(segments[index++]);

                if(index < segments.Length)
                    current = segments[index].Substring(0,3);
                else
                {
                    current = "";
                    break;
                }
            }
                tempcontainer .Add(new OUL_R22_SPECIMEN_CONTAINER_Structure(segs.ToArray(), fieldSeperator, encodingChars)); 

        }
        // The order group comes last; whatever it contains is claimed by it until an unknown name
        // or the end of input.
        if (OUL_R22_SPECIMEN_ORDER_Structure.Contains(current))
        {
            List<string> segs = new List<string>();

            while (OUL_R22_SPECIMEN_ORDER_Structure.Contains(current))
            {
                if (OUL_R22_SPECIMEN_ORDER_Structure.StartOfStructure(current) && segs.Count > 0)
                {
                    temporder1 .Add(new OUL_R22_SPECIMEN_ORDER_Structure(segs.ToArray(), fieldSeperator, encodingChars)); 

                    segs = new List<string>();
                }

                segs.Add(segments[index++]);

                if(index < segments.Length)
                    current = segments[index].Substring(0,3);
                else
                {
                    current = "";
                    break;
                }
            }
                temporder1 .Add(new OUL_R22_SPECIMEN_ORDER_Structure(segs.ToArray(), fieldSeperator, encodingChars)); 

        }
        // Each group property becomes an array, empty when none matched, so these are never null
        // after parsing.
        specimenObservation = tempspecimenObservation .ToArray();
        container = tempcontainer .ToArray();
        order1 = temporder1 .ToArray();
    }

    /// <summary>
    /// Method to check if incoming string is part of structure
    /// </summary>
    /// <param name = "str">3 letter segment name</param>
    public static new bool Contains(string str)
    {
        // Membership reaches into all nested groups, so an enclosing parser keeps feeding lines
        // here while any nested group accepts them.
        if (str == "SPM")
            return true;
        if (OUL_R22_SPECIMEN_SPECIMEN_OBSERVATION_Structure.Contains(str))
            return true;
        if (OUL_R22_SPECIMEN_CONTAINER_Structure.Contains(str))
            return true;
        if (OUL_R22_SPECIMEN_ORDER_Structure.Contains(str))
            return true;
        return false;
    }

    /// <summary>
    /// Method to check if incoming string is start of structure
    /// </summary>
    /// <param name = "str">3 letter segment name</param>
    public static new bool StartOfStructure(string str)
    {
        // Only SPM opens a new specimen, so consecutive specimens in an enclosing list are split
        // on each SPM line.
        if (str == "SPM")
            return true;
        return false;
    }

    /// <summary>
    /// Structure To String
    /// </summary>
    /// <param name = "fieldSeperator">fieldSeperator used for message</param>
    /// <param name = "encodingChars">encodingChars used for message</param>
    protected override string StructureToString(char fieldSeperator, char[] encodingChars)
    {
        StringBuilder sb = new StringBuilder();
        StringBuilder tempsb = new StringBuilder();
        // Each segment is written with a leading carriage return; nested groups supply their own,
        // so none is added before them.
        const char sr = '\r';

        if (specimenInformation != null)
        {
            sb.Append(sr);
            sb.Append(specimenInformation.ToString(fieldSeperator, encodingChars));
        }
        // Null and empty arrays are both skipped, so either produces no output for that group.
        if (specimenObservation  != null && specimenObservation .Count() != 0)
        {
            foreach (OUL_R22_SPECIMEN_SPECIMEN_OBSERVATION_Structure temp in specimenObservation)
            {
                tempsb.Append(temp.ToString(fieldSeperator, encodingChars));
            }
            sb.Append(tempsb);
            tempsb = new StringBuilder();
        }
        if (container  != null && container .Count() != 0)
        {
            foreach (OUL_R22_SPECIMEN_CONTAINER_Structure temp in container)
            {
                tempsb.Append(temp.ToString(fieldSeperator, encodingChars));
            }
            sb.Append(tempsb);
            tempsb = new StringBuilder();
        }
        if (order1  != null && order1 .Count() != 0)
        {
            foreach (OUL_R22_SPECIMEN_ORDER_Structure temp in order1)
            {
                tempsb.Append(temp.ToString(fieldSeperator, encodingChars));
            }
            sb.Append(tempsb);
            tempsb = new StringBuilder();
        }

        return sb.ToString();
    }
}
}
