namespace HL7Parsers
{
    /// <summary>
    /// Inherits all VALNENIX handling unchanged.
    /// </summary>
    public class NorraZoHL7Parser : HCAHL7Parser
    {
    }
}
