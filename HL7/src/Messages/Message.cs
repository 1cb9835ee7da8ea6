using System.Linq;
using System.Xml.Serialization;
using HL7.Segments;

namespace HL7.Messages
{
	public class Message : Core.HL7
	{
    /// <summary>
    /// Gets or sets the original HL7 Message as an array of strings
    /// </summary>
    public string[] originalMessageText { get; set; }

    /// <summary>
		/// Gets or sets the Message Header
		/// </summary>
		public MSH_Segment messageHeader { get; set; }

		/// <summary>
		/// Parses the HL7 Message
		/// </summary>
		protected virtual void MessageParser(string[] str)
		{
		  str = str.Where(s => s != "").ToArray(); // CRLF line ends and a trailing CR leave empty entries
		  originalMessageText = str;
      // The first line must be the MSH header; its field separator and encoding characters are
      // then used to parse every other segment.
      messageHeader = new MSH_Segment(str[0]);
      // Only the first character of the field separator text is used, and the encoding characters
      // keep their order as given in the header.
      Parser(str, messageHeader.fieldSeparator.stringData.ToCharArray()[0], messageHeader.encodingCharacters.stringData.ToCharArray());
		}

		protected virtual void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{}

    /// <summary>
    /// Converts the HL7 Message into a string
    /// </summary>
    /// <returns>A valid HL7 Message</returns>
    public override string ToString()
    {
      // The default delimiters apply here, not the ones read from the parsed header.
      return ToString('|', new char[] { '^', '~', '\\', '&' });
    }

    /// <summary>
    /// Converts the HL7 Message into a string
    /// </summary>
    /// <param name="fieldSeperator">The field separator used in the HL7 message</param>
    /// <param name="encodingChars">The encoding character used in the HL7 message</param>
    /// <returns>A valid HL7 Message</returns>
    public virtual string ToString(char fieldSeperator, char[] encodingChars)
    {
      var message = messageHeader.ToString(fieldSeperator, encodingChars);
      // The header is written first, with no leading break; each later segment brings its own '\r'
      // in front.
      return message + MessageToString(fieldSeperator, encodingChars);
    }


    /// <summary>
    /// Valides the HL7 Message that is in the process of being built by the Message Parser
    /// </summary>
    /// <returns>A valid HL7 Message</returns>
    protected virtual string MessageToString(char fieldSeperator, char[] encodingChars)
    {
      // The base message has no body, so only the header is written.
      return "";
    }

    /// <summary>
    /// Create an acknowlegment from an HL7 Message.
    /// </summary>
    /// <returns>Valid Hl7 Acknowledgment</returns>
    public virtual ACK_Message CreateACK()
    {
      return BuildACK();
    }

    /// <summary>
    /// Create an acknowlegment from an HL7 Message.
    /// </summary>
    /// <returns>Valid Hl7 Acknowledgment</returns>
    protected virtual ACK_Message BuildACK()
    {
      // The base class builds no acknowledgment; CreateACK returns null unless a message type
      // overrides this.
      return null;
    }

	}
}
