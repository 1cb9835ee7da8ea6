/*
 * Turns the run of segment strings for one OBR-led order group into typed segments and nested
 * groups, and writes them back out as text. The constructors take the strings and separators,
 * Parser walks them once with a moving index in a fixed order (OBR, ORC, NTE, PRT, timing groups,
 * specimen groups, result groups, CTI), and StructureToString emits the same order. The static
 * Contains and StartOfStructure let a parent decide which segments belong here and where one
 * repeated order begins. Every single segment is rebuilt from its own string with the field
 * separator and encoding characters passed in.
 */
namespace HL7.Structures
{
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.Segments;

/// <summary>
/// Following the message type and trigger event, the ID value of the message structure (coded per User-defined Table 0354
/// by the sending application) is presented. This value determines the ordering of segments within the message. This technique
/// allows different structures to maintain the same message and trigger event, depending on transaction and function
/// </summary>
/// <remarks>Version HL7 2.7.1</remarks>
public class OUL_R24_ORDER_Structure:Structure
{
    #region Private Variables
    
    // base
    private OBR_Segment _observationOrder;
    /// <summary>
    /// Stays null when the segment at the cursor is not ORC.
    /// </summary>
    private ORC_Segment _commonOrder;
    /// <summary>
    /// Parser always replaces the four segment arrays and the three group arrays with non-null
    /// arrays, which are empty when nothing matched; before parsing they are null.
    /// </summary>
    private NTE_Segment[] _notesAndCommentsForDetail;
    private PRT_Segment[] _participationForObservation;
    private CTI_Segment[] _clinicalTrialIdentification;
    /// <summary>
    /// Each element holds one nested group of segments, split where that group's StartOfStructure
    /// says a new one begins.
    /// </summary>
    private OUL_R24_ORDER_TIMING_QTY_Structure[] _timingQty;
    private OUL_R24_ORDER_SPECIMEN_Structure[] _specimen;
    private OUL_R24_ORDER_RESULT_Structure[] _result;

    #endregion

    #region StructureProperties

    /// <summary>
    /// observationOrder
    /// </summary>
    public OBR_Segment observationOrder
    {
        get { return _observationOrder; }
        set { _observationOrder = value; }
    } 

    /// <summary>
    /// commonOrder
    /// </summary>
    public ORC_Segment commonOrder
    {
        get { return _commonOrder; }
        set { _commonOrder = value; }
    } 

    /// <summary>
    /// notesAndCommentsForDetail
    /// </summary>
    public NTE_Segment[] notesAndCommentsForDetail
    {
        get { return _notesAndCommentsForDetail; }
        set { _notesAndCommentsForDetail = value; }
    } 

    /// <summary>
    /// participationForObservation
    /// </summary>
    public PRT_Segment[] participationForObservation
    {
        get { return _participationForObservation; }
        set { _participationForObservation = value; }
    } 

    /// <summary>
    /// clinicalTrialIdentification
    /// </summary>
    public CTI_Segment[] clinicalTrialIdentification
    {
        get { return _clinicalTrialIdentification; }
        set { _clinicalTrialIdentification = value; }
    } 

    /// <summary>
    /// timingQty
    /// </summary>
    public OUL_R24_ORDER_TIMING_QTY_Structure[] timingQty
    {
        get { return _timingQty; }
        set { _timingQty = value; }
    } 

    /// <summary>
    /// specimen
    /// </summary>
    public OUL_R24_ORDER_SPECIMEN_Structure[] specimen
    {
        get { return _specimen; }
        set { _specimen = value; }
    } 

    /// <summary>
    /// result
    /// </summary>
    public OUL_R24_ORDER_RESULT_Structure[] result
    {
        get { return _result; }
        set { _result = value; }
    }

    #endregion

    #region Constructors

    /// <summary>
    /// OUL_R24_ORDER_Structure
    /// </summary>
    public OUL_R24_ORDER_Structure()
    {
    }

    /// <summary>
    /// OUL_R24_ORDER_Structure
    /// </summary>
    /// <param name = "segments">Incoming segments from HL7 message without the structure name</param>
    public OUL_R24_ORDER_Structure(string[] segments)
    {
        // Uses '|' as the field separator and '^', '~', '\' and '&' as the encoding characters
        // when the caller gives none.
        StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
    }

    /// <summary>
    /// OUL_R24_ORDER_Structure
    /// </summary>
    /// <param name = "segments">Incoming segments from HL7 message without the structure name</param>
    /// <param name = "fieldSeperator">Incoming fieldSeperator</param>
    /// <param name = "encodingChars">Incoming encodingChars</param>
    public OUL_R24_ORDER_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
    {
        // Passes the separators through to the base StructureParser; the segments should not
        // include the structure name.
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
        // The index is the single cursor shared by every step below, so each step only sees what
        // earlier steps left unread.
        int index = 0;
        // Holds the three-character segment name at the cursor; an empty array, or a segment
        // shorter than three characters here or later, throws instead of being skipped.
        string current = segments[index].Substring(0,3);
        List<NTE_Segment> tempnotesAndCommentsForDetail = new List<NTE_Segment>();
        List<PRT_Segment> tempparticipationForObservation = new List<PRT_Segment>();
        List<CTI_Segment> tempclinicalTrialIdentification = new List<CTI_Segment>();
        List<OUL_R24_ORDER_TIMING_QTY_Structure> temptimingQty = new List<OUL_R24_ORDER_TIMING_QTY_Structure>();
        List<OUL_R24_ORDER_SPECIMEN_Structure> tempspecimen = new List<OUL_R24_ORDER_SPECIMEN_Structure>();
        List<OUL_R24_ORDER_RESULT_Structure> tempresult = new List<OUL_R24_ORDER_RESULT_Structure>();

        // OBR is optional: if the first segment is not OBR, parsing goes on with the same segment
        // checked as ORC.
        if (current == "OBR")
        {
            observationOrder = new OBR_Segment(segments[index++], fieldSeperator, encodingChars);
            // After the last segment the name becomes empty, which no later equality test matches,
            // so the remaining steps do nothing.
            current = index < segments.Length ? segments[index].Substring(0,3) : "";
        }

        if (current == "ORC")
        {
            commonOrder = new ORC_Segment(segments[index++], fieldSeperator, encodingChars);
            current = index < segments.Length ? segments[index].Substring(0,3) : "";
        }

        // Repeats take every consecutive NTE; an NTE that shows up after PRT or a group is not
        // collected here.
        while (current == "NTE")
        {
            tempnotesAndCommentsForDetail.Add(new NTE_Segment(segments[index++], fieldSeperator, encodingChars));
            current = index < segments.Length ? segments[index].Substring(0,3) : "";
        }

        while (current == "PRT")
        {
            tempparticipationForObservation.Add(new PRT_Segment(segments[index++], fieldSeperator, encodingChars));
            current = index < segments.Length ? segments[index].Substring(0,3) : "";
        }

        // Each group step collects consecutive segments the child group accepts and cuts them into
        // separate groups, so the check order of the child steps decides which step claims a
        // segment name that more than one child accepts.
        if (OUL_R24_ORDER_TIMING_QTY_Structure.Contains(current))
        {
            List<string> segs = new List<string>();

            while (OUL_R24_ORDER_TIMING_QTY_Structure.Contains(current))
            {
                // A start segment closes the group built so far, but only if it holds something.
                // If start segments sit at positions 0 and 2 of a run of four, groups of two and
                // two are made; if the run does not begin with a start segment, those leading
                // segments still form the first group.
                if (OUL_R24_ORDER_TIMING_QTY_Structure.StartOfStructure(current) && segs.Count > 0)
                {
                    temptimingQty .Add(new OUL_R24_ORDER_TIMING_QTY_Structure(segs.ToArray(), fieldSeperator, encodingChars)); 

                    segs = new List<string>();
                }

                // The segment is consumed whether or not it starts a new group, so the cursor
                // always moves forward and the loop ends.
                segs.Add(segments[index++]);

                if(index < segments.Length)
                    current = segments[index].Substring(0,3);
                else
                {
                    // Reaching the end clears the name and leaves the loop, so the last group is
                    // still flushed below.
                    current = "";
                    break;
                }
            }
                // Flushes the last open group, which is never empty because the loop body runs at
                // least once after the outer check.
                temptimingQty .Add(new OUL_R24_ORDER_TIMING_QTY_Structure(segs.ToArray(), fieldSeperator, encodingChars)); 

        }
        // Works like the timing step, starting where that step stopped.
        if (OUL_R24_ORDER_SPECIMEN_Structure.Contains(current))
        {
            List<string> segs = new List<string>();

            while (OUL_R24_ORDER_SPECIMEN_Structure.Contains(current))
            {
                if (OUL_R24_ORDER_SPECIMEN_Structure.StartOfStructure(current) && segs.Count > 0)
                {
                    tempspecimen .Add(new OUL_R24_ORDER_SPECIMEN_Structure(segs.ToArray(), fieldSeperator, encodingChars)); 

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
                tempspecimen .Add(new OUL_R24_ORDER_SPECIMEN_Structure(segs.ToArray(), fieldSeperator, encodingChars)); 

        }
        // Works like the timing step, splitting at the result group's own start segment.
        if (OUL_R24_ORDER_RESULT_Structure.Contains(current))
        {
            List<string> segs = new List<string>();

            while (OUL_R24_ORDER_RESULT_Structure.Contains(current))
            {
                if (OUL_R24_ORDER_RESULT_Structure.StartOfStructure(current) && segs.Count > 0)
                {
                    tempresult .Add(new OUL_R24_ORDER_RESULT_Structure(segs.ToArray(), fieldSeperator, encodingChars)); 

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
                tempresult .Add(new OUL_R24_ORDER_RESULT_Structure(segs.ToArray(), fieldSeperator, encodingChars)); 

        }
        // CTI is read only after every group; a CTI met earlier ends the group steps, and whatever
        // follows the last CTI is left unread.
        while (current == "CTI")
        {
            tempclinicalTrialIdentification.Add(new CTI_Segment(segments[index++], fieldSeperator, encodingChars));
            current = index < segments.Length ? segments[index].Substring(0,3) : "";
        }

        // Lists become arrays only at the end, so a throw partway through leaves the arrays as
        // they were.
        notesAndCommentsForDetail = tempnotesAndCommentsForDetail.ToArray();
        participationForObservation = tempparticipationForObservation.ToArray();
        clinicalTrialIdentification = tempclinicalTrialIdentification.ToArray();
        timingQty = temptimingQty .ToArray();
        specimen = tempspecimen .ToArray();
        result = tempresult .ToArray();
    }

    /// <summary>
    /// Method to check if incoming string is part of structure
    /// </summary>
    /// <param name = "str">3 letter segment name</param>
    public static new bool Contains(string str)
    {
        // Lists the segments taken directly by Parser, then asks each child group.
        if (str == "OBR")
            return true;
        if (str == "ORC")
            return true;
        if (str == "NTE")
            return true;
        if (str == "PRT")
            return true;
        if (str == "CTI")
            return true;
        // Any segment a child group accepts also counts as part of this order group.
        if (OUL_R24_ORDER_TIMING_QTY_Structure.Contains(str))
            return true;
        if (OUL_R24_ORDER_SPECIMEN_Structure.Contains(str))
            return true;
        if (OUL_R24_ORDER_RESULT_Structure.Contains(str))
            return true;
        return false;
    }

    /// <summary>
    /// Method to check if incoming string is start of structure
    /// </summary>
    /// <param name = "str">3 letter segment name</param>
    public static new bool StartOfStructure(string str)
    {
        // Only OBR returns true here, so a parent splits repeated orders at OBR even though Parser
        // treats OBR as optional.
        if (str == "OBR")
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
        // A carriage return is written before each segment emitted here rather than after it, so
        // output begins with one; for OBR plus one NTE it reads "\rOBR|...\rNTE|...".
        const char sr = '\r';

        // A null segment is skipped with nothing written, so an order parsed without ORC comes
        // back without one.
        if (observationOrder != null)
        {
            sb.Append(sr);
            sb.Append(observationOrder.ToString(fieldSeperator, encodingChars));
        }
        if (commonOrder != null)
        {
            sb.Append(sr);
            sb.Append(commonOrder.ToString(fieldSeperator, encodingChars));
        }
        // Null and empty arrays are both skipped; each repeated segment gets its own leading
        // carriage return.
        if (notesAndCommentsForDetail != null && notesAndCommentsForDetail .Count() != 0)
        {
            foreach (NTE_Segment temp in notesAndCommentsForDetail)
            {
                tempsb.Append(sr);
                tempsb.Append(temp.ToString(fieldSeperator, encodingChars));
            }
            sb.Append(tempsb);
            tempsb = new StringBuilder();
        }
        if (participationForObservation != null && participationForObservation .Count() != 0)
        {
            foreach (PRT_Segment temp in participationForObservation)
            {
                tempsb.Append(sr);
                tempsb.Append(temp.ToString(fieldSeperator, encodingChars));
            }
            sb.Append(tempsb);
            tempsb = new StringBuilder();
        }
        // No carriage return is added before a child group; whatever the group's ToString returns
        // is appended as is.
        if (timingQty  != null && timingQty .Count() != 0)
        {
            foreach (OUL_R24_ORDER_TIMING_QTY_Structure temp in timingQty)
            {
                tempsb.Append(temp.ToString(fieldSeperator, encodingChars));
            }
            sb.Append(tempsb);
            tempsb = new StringBuilder();
        }
        if (specimen  != null && specimen .Count() != 0)
        {
            foreach (OUL_R24_ORDER_SPECIMEN_Structure temp in specimen)
            {
                tempsb.Append(temp.ToString(fieldSeperator, encodingChars));
            }
            sb.Append(tempsb);
            tempsb = new StringBuilder();
        }
        if (result  != null && result .Count() != 0)
        {
            foreach (OUL_R24_ORDER_RESULT_Structure temp in result)
            {
                tempsb.Append(temp.ToString(fieldSeperator, encodingChars));
            }
            sb.Append(tempsb);
            tempsb = new StringBuilder();
        }
        // CTI segments go last, matching the place Parser reads them from, so text written here
        // parses back in the same order.
        if (clinicalTrialIdentification != null && clinicalTrialIdentification .Count() != 0)
        {
            foreach (CTI_Segment temp in clinicalTrialIdentification)
            {
                tempsb.Append(sr);
                tempsb.Append(temp.ToString(fieldSeperator, encodingChars));
            }
            sb.Append(tempsb);
            tempsb = new StringBuilder();
        }

        // Returns an empty string when every segment is null and every array is null or empty.
        return sb.ToString();
    }
}
}
