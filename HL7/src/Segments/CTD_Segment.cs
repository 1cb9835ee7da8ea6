/*
 * Parses and writes a contact segment of seven fields, five of which repeat. Parser splits the
 * text after the segment name into fields. It sets the two single-valued fields directly and fills
 * the repeating ones through lists, splitting on the repetition character. SegmentToString writes
 * the fields in order and holds the separators of absent fields in bldStr. A later field with
 * content writes them out ahead of its own value, so empty fields at the end are left off.
 */
using HL7.DataTypes;
using HL7.Tables;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Segments
{
	public class CTD_Segment : Segment
	{
		/// <summary>
		/// SegmentToString writes its own "CTD" literal rather than using this constant.
		/// </summary>
		public const string TypeCode = "CTD";
		#region Constructors
		public CTD_Segment() : base()
		{ }
		public CTD_Segment(String str)
		{
			// Without given separators, '|' separates fields and '^', '~', '\', '&' are used as
			// the encoding characters.
			SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
		}
		public CTD_Segment(String str, Char fieldSeperator, Char[] encodingChars)
		{
			SegmentParser(str, fieldSeperator, encodingChars);
		}
		#endregion
		#region Public Properties
		public CWE_DataType[] contactRole { get; set; }
		public XPN_DataType[] contactName { get; set; }
		public XAD_DataType[] contactAddress { get; set; }
		public PL_DataType contactLocation { get; set; }
		public XTN_DataType[] contactCommunicationInformation { get; set; }
		public CWE_DataType preferredMethodOfContact { get; set; }
		public PLN_DataType[] contactIdentifiers { get; set; }
		#endregion
		#region Methods
		protected override void Parser(String str, Char fieldSeperator, Char[] encodingChars)
		{
			List<CWE_DataType> contactRoleList = new List<CWE_DataType>();
			List<XPN_DataType> contactNameList = new List<XPN_DataType>();
			List<XAD_DataType> contactAddressList = new List<XAD_DataType>();
			List<XTN_DataType> contactCommunicationInformationList = new List<XTN_DataType>();
			List<PLN_DataType> contactIdentifiersList = new List<PLN_DataType>();
			String[] arrLine = RemoveSegHeadAndSplit(str, fieldSeperator);
			for (int i = 0; i < arrLine.Length; i++)
			{
				// Empty fields are skipped, so the single-valued properties stay null and the
				// lists stay empty.
				if (arrLine[i] != "")
				{
					switch (i)
					{
						// Each repetition becomes one entry; with '~' as the repetition character,
						// "a~b" gives two roles.
						case 0: foreach (string rep in arrLine[i].Split(encodingChars[REPETITION_SEPERATOR])) contactRoleList.Add(new CWE_DataType(rep, encodingChars)); break;
						case 1: foreach (string rep in arrLine[i].Split(encodingChars[REPETITION_SEPERATOR])) contactNameList.Add(new XPN_DataType(rep, encodingChars)); break;
						case 2: foreach (string rep in arrLine[i].Split(encodingChars[REPETITION_SEPERATOR])) contactAddressList.Add(new XAD_DataType(rep, encodingChars)); break;
						case 3: contactLocation = new PL_DataType(arrLine[i], encodingChars); break;
						case 4: foreach (string rep in arrLine[i].Split(encodingChars[REPETITION_SEPERATOR])) contactCommunicationInformationList.Add(new XTN_DataType(rep, encodingChars)); break;
						case 5: preferredMethodOfContact = new CWE_DataType(arrLine[i], encodingChars); break;
						case 6: foreach (string rep in arrLine[i].Split(encodingChars[REPETITION_SEPERATOR])) contactIdentifiersList.Add(new PLN_DataType(rep, encodingChars)); break;
					}
				}
			}
			// The repeating properties are always assigned, as empty arrays when their field is
			// absent.
			contactRole = contactRoleList.ToArray();
			contactName = contactNameList.ToArray();
			contactAddress = contactAddressList.ToArray();
			contactCommunicationInformation = contactCommunicationInformationList.ToArray();
			contactIdentifiers = contactIdentifiersList.ToArray();
		}
		protected override String SegmentToString(Char fieldSeperator, Char[] encodingChars)
		{
			StringBuilder segmentString = new StringBuilder();
			StringBuilder bldStr = new StringBuilder();
			Char CurrentSegmentFormat = fieldSeperator;
			// The separator written after "CTD" marks where the first field starts, so the first
			// field adds no separator of its own.
			segmentString.Append("CTD" + CurrentSegmentFormat);
			if (contactRole != null)
			{
				if (contactRole.Count() > 0)
				{
					// bldStr is flushed and reset before the loop, so the first repetition gets no
					// repetition character in front of it.
					segmentString.Append(bldStr);
					bldStr = new StringBuilder();
					foreach (CWE_DataType contactRoleRepeatingItem in contactRole)
					{
						if (bldStr.Length != 0) bldStr.Append(encodingChars[REPETITION_SEPERATOR]);
						bldStr.Append(contactRoleRepeatingItem.ToString(encodingChars));
					}
					segmentString.Append(bldStr);
					bldStr = new StringBuilder();
				}
				else
				{
					// An absent first field adds nothing; the "CTD|" prefix already holds its position.
					segmentString.Append(bldStr);
					bldStr = new StringBuilder();
				}
			}
			else
			{
				segmentString.Append(bldStr);
				bldStr = new StringBuilder();
			}
			if (contactName != null)
			{
				if (contactName.Count() > 0)
				{
					// This field's separator joins any separators left pending by absent fields,
					// and they are all written at once. Example: no roles and names ["N"] gives
					// "CTD||N".
					bldStr.Append(CurrentSegmentFormat);
					segmentString.Append(bldStr);
					bldStr = new StringBuilder();
					// Repetition characters go only between items. A single name writes none, and
					// with '~' as the repetition character, names "A" and "B" give "A~B".
					foreach (XPN_DataType contactNameRepeatingItem in contactName)
					{
						// Repetitions are joined with encodingChars[REPETITION_SEPERATOR], so the array must have at
						// least two entries.
						if (bldStr.Length != 0) bldStr.Append(encodingChars[REPETITION_SEPERATOR]);
						bldStr.Append(contactNameRepeatingItem.ToString(encodingChars));
					}
					segmentString.Append(bldStr);
					bldStr = new StringBuilder();
				}
				else
				{
					// An empty array is handled like null: one separator is left pending and not
					// written.
					bldStr.Append(CurrentSegmentFormat);
				}
			}
			else
			{
				bldStr.Append(CurrentSegmentFormat);
			}
			if (contactAddress != null)
			{
				if (contactAddress.Count() > 0)
				{
					// Example: roles ["R"], no names and addresses ["X"] gives "CTD|R||X", with
					// the pending separator from the missing names written here.
					bldStr.Append(CurrentSegmentFormat);
					segmentString.Append(bldStr);
					bldStr = new StringBuilder();
					foreach (XAD_DataType contactAddressRepeatingItem in contactAddress)
					{
						if (bldStr.Length != 0) bldStr.Append(encodingChars[REPETITION_SEPERATOR]);
						bldStr.Append(contactAddressRepeatingItem.ToString(encodingChars));
					}
					segmentString.Append(bldStr);
					bldStr = new StringBuilder();
				}
				else
				{
					bldStr.Append(CurrentSegmentFormat);
				}
			}
			else
			{
				bldStr.Append(CurrentSegmentFormat);
			}
			if (contactLocation != null)
			{
				// A single-valued field adds its separator and value together and writes any
				// pending separators along with them.
				bldStr.Append(CurrentSegmentFormat);
				bldStr.Append(contactLocation.ToString(encodingChars));
				segmentString.Append(bldStr);
				bldStr = new StringBuilder();
			}
			else
			{
				bldStr.Append(CurrentSegmentFormat);
			}
			if (contactCommunicationInformation != null)
			{
				if (contactCommunicationInformation.Count() > 0)
				{
					bldStr.Append(CurrentSegmentFormat);
					segmentString.Append(bldStr);
					bldStr = new StringBuilder();
					foreach (XTN_DataType contactCommunicationInformationRepeatingItem in contactCommunicationInformation)
					{
						if (bldStr.Length != 0) bldStr.Append(encodingChars[REPETITION_SEPERATOR]);
						bldStr.Append(contactCommunicationInformationRepeatingItem.ToString(encodingChars));
					}
					segmentString.Append(bldStr);
					bldStr = new StringBuilder();
				}
				else
				{
					bldStr.Append(CurrentSegmentFormat);
				}
			}
			else
			{
				bldStr.Append(CurrentSegmentFormat);
			}
			if (preferredMethodOfContact != null)
			{
				bldStr.Append(CurrentSegmentFormat);
				bldStr.Append(preferredMethodOfContact.ToString(encodingChars));
				segmentString.Append(bldStr);
				bldStr = new StringBuilder();
			}
			else
			{
				bldStr.Append(CurrentSegmentFormat);
			}
			if (contactIdentifiers != null)
			{
				if (contactIdentifiers.Count() > 0)
				{
					bldStr.Append(CurrentSegmentFormat);
					segmentString.Append(bldStr);
					bldStr = new StringBuilder();
					foreach (PLN_DataType contactIdentifiersRepeatingItem in contactIdentifiers)
					{
						if (bldStr.Length != 0) bldStr.Append(encodingChars[REPETITION_SEPERATOR]);
						bldStr.Append(contactIdentifiersRepeatingItem.ToString(encodingChars));
					}
					segmentString.Append(bldStr);
					bldStr = new StringBuilder();
				}
				else
				{
					bldStr.Append(CurrentSegmentFormat);
				}
			}
			else
			{
				bldStr.Append(CurrentSegmentFormat);
			}
			// Separators still pending in bldStr are dropped, so a segment with only roles ["R"]
			// comes out as "CTD|R".
			return segmentString.ToString();
		}
		#endregion
	}
}
