/*
 * Wraps one optional IPR segment. Parser reads it from the first entry of the segment array, and
 * StructureToString writes it back out after a carriage return. Contains and StartOfStructure both
 * accept only the IPR tag, so an enclosing parser gives this structure one segment per instance.
 */
using System.Text;

namespace HL7.Structures
{
	public class RSP_E03_QUERY_ACK_INVOICE_PROCESSING_RESULTS_INFO_Structure : Structure
	{
		private Segments.IPR_Segment _invoiceProcessingResults;

		public Segments.IPR_Segment invoiceProcessingResults {
			get { return this._invoiceProcessingResults; }
		    set { this._invoiceProcessingResults = value; }
		}

		public RSP_E03_QUERY_ACK_INVOICE_PROCESSING_RESULTS_INFO_Structure() { }
		public RSP_E03_QUERY_ACK_INVOICE_PROCESSING_RESULTS_INFO_Structure(string[] segments) { StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' }); }
		public RSP_E03_QUERY_ACK_INVOICE_PROCESSING_RESULTS_INFO_Structure(string[] segments, char fieldSeperator, char[] encodingChars) { StructureParser(segments, fieldSeperator, encodingChars); }

		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
		    int x = 0;
		    // The first entry must be at least three characters long, or Substring throws. If its
		    // tag is not IPR, nothing is set, and any other entries are never read.
		    string segment = segments[x].Substring(0, 3);
		    if (segment == "IPR") 
		    { 
		        invoiceProcessingResults = new Segments.IPR_Segment(segments[x++], fieldSeperator, encodingChars);
		        // After this update, segment is not read again, because no other segment type is
		        // expected.
		        segment = (x < segments.Length) ? segments[x].Substring(0, 3) : ""; 
		    }
		}

		public static bool Contains(string str)
		{
		    if( str == "IPR" ) return (true);
		    return (false);
		}

		public static bool StartOfStructure(string str)
		{
		    if( str == "IPR" ) return (true);
		    return (false);
		}

		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
		    var structures = new StringBuilder();
		    var tempStr = new StringBuilder();
		    var eol = (char)HL7Constants.ASCII_CR;

		    // Each segment is written after a carriage return, so the output starts with one, or
		    // is empty when the segment is null.
		    if (invoiceProcessingResults != null) { structures.Append(eol + invoiceProcessingResults.ToString(fieldSeperator, encodingChars)); }
		    return structures.ToString();
		}
	}
}
