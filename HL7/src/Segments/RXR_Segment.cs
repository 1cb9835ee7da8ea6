/*
 * Holds the six coded fields of an RXR segment as CWE_DataType values and converts between them
 * and one delimited segment line. The string constructors pass the text to the base class
 * SegmentParser, and the Parser override fills the properties by field position. SegmentToString
 * writes the properties back in that same position order after an "RXR" header. Empty input fields
 * leave their property null. A null field is written as a bare separator only when some later
 * field has a value, so trailing empty fields do not appear in the output.
 */
namespace HL7.Segments
{

    using System.Text;
    using HL7;
    using HL7.DataTypes;




    /// <summary>
/// RXR - route segment.  defined in message ACK for chapter(s) 4 version 2.3.1 
/// </summary>

public class RXR_Segment : Segment
{
    
    /// <summary>
    /// Each backing field stays null until parsing finds a non-empty value at its position or a
    /// caller sets the property; SegmentToString treats null as an empty field.
    /// </summary>
    private CWE_DataType _route;
    
    private CWE_DataType _administrationSite;
    
    private CWE_DataType _administrationDevice;
    
    private CWE_DataType _administrationMethod;
    
    private CWE_DataType _routingInstruction;
    
    private CWE_DataType _administrationSiteModifier;
    
    ///<summary>
    /// The route to be used for administering this medication [NON-NULL:0360] 
    /// </summary>
    
    public CWE_DataType route
    {
        get
        {
            return this._route;
        }
        set
        {
            this._route = value;
        }
    }
    
    ///<summary>
    /// The site at which medication to be applied  [01020] 
    /// </summary>
    
    public CWE_DataType administrationSite
    {
        get
        {
            return this._administrationSite;
        }
        set
        {
            this._administrationSite = value;
        }
    }
    
    ///<summary>
    /// The inventory item identifier for item administration device  [01021] 
    /// </summary>
    
    public CWE_DataType administrationDevice
    {
        get
        {
            return this._administrationDevice;
        }
        set
        {
            this._administrationDevice = value;
        }
    }
    
    ///<summary>
    /// Modifiers of the administration site to help specify the location  [01022] 
    /// </summary>
    
    public CWE_DataType administrationMethod
    {
        get
        {
            return this._administrationMethod;
        }
        set
        {
            this._administrationMethod = value;
        }
    }
    
    ///<summary>
    /// A means to indicate where the medication or solution is to be administered  [01023] 
    /// </summary>
    
    public CWE_DataType routingInstruction
    {
        get
        {
            return this._routingInstruction;
        }
        set
        {
            this._routingInstruction = value;
        }
    }
    
    ///<summary>
    /// Modifiers of the administration site to help specify the location  [01024] 
    /// </summary>
    
    public CWE_DataType administrationSiteModifier
    {
        get
        {
            return this._administrationSiteModifier;
        }
        set
        {
            this._administrationSiteModifier = value;
        }
    }
    
    public RXR_Segment()
    {
    }
    
    /// <summary>
    /// Parses with the default field separator '|' and the encoding characters '^', '~', backslash
    /// and '&amp;', in that order; the three-argument constructor takes both from the caller
    /// instead.
    /// </summary>
    public RXR_Segment(string str)
    {
        SegmentParser(str, '|', new char[]
                {
                    '^',
                    '~',
                    '\\',
                    '&'
                });
    }
    
    public RXR_Segment(string str, char fieldSeperator, char[] encodingChars)
    {
        SegmentParser(str, fieldSeperator, encodingChars);
    }
    
    /// <summary>
    /// Maps the split field values to properties by index: 0 route, 1 administrationSite, 2
    /// administrationDevice, 3 administrationMethod, 4 routingInstruction, 5
    /// administrationSiteModifier. These positions must stay in step with the write order in
    /// SegmentToString, or a parsed segment will not come back out with its fields in the same
    /// places.
    /// </summary>
    protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
    {
        string[] fieldValues = RemoveSegHeadAndSplit(str, fieldSeperator);
        
        
        for (int i = 0; (i < fieldValues.Length); i++)
        {
            // An empty field is skipped, so its property stays null on a fresh instance; values
            // past index 5 match no branch and are dropped.
            if ((fieldValues[i] != ""))
            {
                if ((i == 0))
                {
                    this.route = new CWE_DataType(fieldValues[i], encodingChars, false);
                }
                else
                {
                    if ((i == 1))
                    {
                        this.administrationSite = new CWE_DataType(fieldValues[i], encodingChars, false);
                    }
                    else
                    {
                        if ((i == 2))
                        {
                            this.administrationDevice = new CWE_DataType(fieldValues[i], encodingChars, false);
                        }
                        else
                        {
                            if ((i == 3))
                            {
                                this.administrationMethod = new CWE_DataType(fieldValues[i], encodingChars, false);
                            }
                            else
                            {
                                if ((i == 4))
                                {
                                    this.routingInstruction = new CWE_DataType(fieldValues[i], encodingChars, false);
                                }
                                else
                                {
                                    if ((i == 5))
                                    {
                                        this.administrationSiteModifier = new CWE_DataType(fieldValues[i], encodingChars, false);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Builds the line by holding separators for null fields in buffer and flushing buffer only
    /// when a non-null field follows. Example with route "A", administrationDevice "D" and the rest
    /// null: the header gives "RXR|", then "A" is added, site is null and leaves "|" pending,
    /// device flushes "||D", and the three trailing nulls pile "|||" into buffer, which is never
    /// appended, giving "RXR|A||D".
    /// </summary>
    protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
    {
        StringBuilder workingString = new StringBuilder();
        StringBuilder buffer = new StringBuilder();
        char cField = fieldSeperator;
        
        // The header already ends with the first separator, so the route value follows it directly
        // with no separator of its own.
        workingString.Append(("RXR" + cField));
        
        if ((this.route != null))
        {
            buffer.Append(this.route.ToString(encodingChars, false));
            workingString.Append(buffer);
            buffer = new StringBuilder();
        }
        else
        {
            // An absent route adds nothing, since the header already holds its separator.
            workingString.Append(buffer);
            buffer = new StringBuilder();
        }
        
        // Each later field starts with its own separator, and buffer may already hold separators
        // queued by earlier null fields; appending buffer writes them all at once, keeping every
        // field in its position.
        if ((this.administrationSite != null))
        {
            buffer.Append(cField);
            buffer.Append(this.administrationSite.ToString(encodingChars, false));
            workingString.Append(buffer);
            buffer = new StringBuilder();
        }
        else
        {
            // A null field only queues a separator, which reaches the output only if some later
            // field is non-null.
            buffer.Append(cField);
        }
        
        if ((this.administrationDevice != null))
        {
            buffer.Append(cField);
            buffer.Append(this.administrationDevice.ToString(encodingChars, false));
            workingString.Append(buffer);
            buffer = new StringBuilder();
        }
        else
        {
            buffer.Append(cField);
        }
        
        if ((this.administrationMethod != null))
        {
            buffer.Append(cField);
            buffer.Append(this.administrationMethod.ToString(encodingChars, false));
            workingString.Append(buffer);
            buffer = new StringBuilder();
        }
        else
        {
            buffer.Append(cField);
        }
        
        if ((this.routingInstruction != null))
        {
            buffer.Append(cField);
            buffer.Append(this.routingInstruction.ToString(encodingChars, false));
            workingString.Append(buffer);
            buffer = new StringBuilder();
        }
        else
        {
            buffer.Append(cField);
        }
        
        if ((this.administrationSiteModifier != null))
        {
            buffer.Append(cField);
            buffer.Append(this.administrationSiteModifier.ToString(encodingChars, false));
            workingString.Append(buffer);
            buffer = new StringBuilder();
        }
        else
        {
            buffer.Append(cField);
        }
        
        // Separators still waiting in buffer belong to trailing null fields and are not included,
        // so the line ends at the last non-null field.
        return workingString.ToString();
    }
}
}
