/*
 * Converts between one CON segment's text and 25 typed element objects. It also writes those
 * objects back out as text. Parsing takes the segment text and splits it on the field separator.
 * Each non-empty field goes to the data type constructor for its position, and the encoding
 * characters are handed along. The seven repeating fields are first split into repetitions and
 * gathered in lists, then stored as arrays. Serialising walks the same 25 fields in the same
 * order, one separator per field. A buffer holds the separators of empty fields until the next
 * written field, or the end, flushes them. Both directions use the same encoding character array,
 * so the separator at index REPETITION_SEPERATOR must match what the element types expect.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Segments
{
	/// <summary>
	/// A CON segment whose fields are stored in the order Parser fills them and SegmentToString
	/// writes them.
	/// </summary>
	public class CON_Segment : Segment
	{
		/// <summary>
		/// One field per segment position. Parser index 0 fills this field, and each following
		/// field takes the next index, up to 24 for _relationshipToSubject.
		/// </summary>
		private DataTypes.SI_DataType _setIdCON;
		private DataTypes.CWE_DataType _consentType;
		private DataTypes.ST_DataType _consentFormIdAndVersion;
		private DataTypes.EI_DataType _consentFormNumber;
		/// <summary>
		/// The array fields hold repeating fields, one element per repetition. Parser always
		/// replaces them with non-null arrays, which are empty when the field was blank or absent.
		/// </summary>
		private DataTypes.FT_DataType[]  _consentText;
		private DataTypes.FT_DataType[] _subjectSpecificConsentText;
		private DataTypes.FT_DataType[] _consentBackgroundInformation;
		private DataTypes.FT_DataType[] _subjectSpecificConsentBackgroundText;
		private DataTypes.FT_DataType[] _consenterImposedLimitations;
		private DataTypes.CNE_DataType _consentMode;
		private DataTypes.CNE_DataType _consentStatus;
		private DataTypes.DTM_DataType _consentDiscussionDateTime;
		private DataTypes.DTM_DataType _consentDecisionDateTime;
		private DataTypes.DTM_DataType _consentEffectiveDateTime;
		private DataTypes.DTM_DataType _consentEndDateTime;
		private DataTypes.ID_DataType _subjectCompetenceIndicator;
		private DataTypes.ID_DataType _translatorAssistanceIndicator;
		private DataTypes.CWE_DataType _languageTranslatedTo;
		private DataTypes.ID_DataType _informationalMaterialSuppliedIndicator;
		private DataTypes.CWE_DataType _consentBypassReason;
		private DataTypes.ID_DataType _consentDisclosureLevel;
		private DataTypes.CWE_DataType _consentNonDisclosureReason;
		private DataTypes.CWE_DataType _nonSubjectConsenterReason;
		private DataTypes.XPN_DataType[] _consenterId;
		private DataTypes.CWE_DataType[]  _relationshipToSubject;
		

		/// <summary>
		/// The accessors store and return values as given, with no checks or copies. A null scalar,
		/// or a null or empty array, is written out as an empty field by SegmentToString.
		/// </summary>
		public DataTypes.SI_DataType setIdCon
		{
			set { _setIdCON = value; }
			get { return _setIdCON; }
		}

		public DataTypes.CWE_DataType consentType
		{
			set { _consentType = value; }
			get { return _consentType; }
		}

		public DataTypes.ST_DataType consentFormIdAndVersion
		{
			set { _consentFormIdAndVersion = value; }
			get { return _consentFormIdAndVersion; }
		}

		public DataTypes.EI_DataType consentFormNumber
		{
			set { _consentFormNumber = value; }
			get { return _consentFormNumber; }
		}

		public DataTypes.FT_DataType[] consentText
		{
			set { _consentText = value; }
			get { return _consentText; }
		}

		public DataTypes.FT_DataType[] subjectSpecificConsentText
		{
			set { _subjectSpecificConsentText = value; }
			get { return _subjectSpecificConsentText; }
		}

		public DataTypes.FT_DataType[] consentBackgroundInformation
		{
			set { _consentBackgroundInformation = value; }
			get { return _consentBackgroundInformation; }
		}

		public DataTypes.FT_DataType[] subjectSpecificConsentBackgroundText
		{
			set { _subjectSpecificConsentBackgroundText = value; }
			get { return _subjectSpecificConsentBackgroundText; }
		}

		public DataTypes.FT_DataType[] consenterImposedLimitations
		{
			set { _consenterImposedLimitations = value; }
			get { return _consenterImposedLimitations; }
		}

		public DataTypes.CNE_DataType consentMode
		{
			set { _consentMode = value; }
			get { return _consentMode; }
		}

		public DataTypes.CNE_DataType consentStatus
		{
			set { _consentStatus = value; }
			get { return _consentStatus; }
		}

		public DataTypes.DTM_DataType consentDiscussionDateTime
		{
			set { _consentDiscussionDateTime = value; }
			get { return _consentDiscussionDateTime; }
		}

		public DataTypes.DTM_DataType consentDecisionDateTime
		{
			set { _consentDecisionDateTime = value; }
			get { return _consentDecisionDateTime; }
		}

		public DataTypes.DTM_DataType consentEffectiveDateTime
		{
			set { _consentEffectiveDateTime = value; }
			get { return _consentEffectiveDateTime; }
		}

		public DataTypes.DTM_DataType consentEndDateTime
		{
			set { _consentEndDateTime = value; }
			get { return _consentEndDateTime; }
		}

		public DataTypes.ID_DataType subjectCompetenceIndicator
		{
			set { _subjectCompetenceIndicator = value; }
			get { return _subjectCompetenceIndicator; }
		}

		public DataTypes.ID_DataType translatorAssistanceIndicator
		{
			set { _translatorAssistanceIndicator = value; }
			get { return _translatorAssistanceIndicator; }
		}

		public DataTypes.CWE_DataType languageTranslatedTo
		{
			set { _languageTranslatedTo = value; }
			get { return _languageTranslatedTo; }
		}

		public DataTypes.ID_DataType informationalMaterialSuppliedIndicator
		{
			set { _informationalMaterialSuppliedIndicator = value; }
			get { return _informationalMaterialSuppliedIndicator; }
		}

		public DataTypes.CWE_DataType consentBypassReason
		{
			set { _consentBypassReason = value; }
			get { return _consentBypassReason; }
		}

		public DataTypes.ID_DataType consentDisclosureLevel
		{
			set { _consentDisclosureLevel = value; }
			get { return _consentDisclosureLevel; }
		}

		public DataTypes.CWE_DataType consentNonDisclosureReason
		{
			set { _consentNonDisclosureReason = value; }
			get { return _consentNonDisclosureReason; }
		}

		public DataTypes.CWE_DataType nonSubjectConsenterReason
		{
			set { _nonSubjectConsenterReason = value; }
			get { return _nonSubjectConsenterReason; }
		}

		/// <summary>
		/// Unlike the other arrays, each repetition here is parsed as an XPN element. The final
		/// field below uses CWE elements.
		/// </summary>
		public DataTypes.XPN_DataType[] consenterId
		{
			set { _consenterId = value; }
			get { return _consenterId; }
		}

		public DataTypes.CWE_DataType[] relationshipToSubject
		{
			set { _relationshipToSubject = value; }
			get { return _relationshipToSubject; }
		}
		
		/// <summary>
		/// Constructor. Creates a new, empty segment.
		/// </summary>
		public CON_Segment()
		{
		}

		/// <summary>
		/// Constructor. Creates a new message from the parsed string, using default encoding characters.
		/// </summary>
		/// <param name="str"></param>
		public CON_Segment(string str)
		{
			// Uses '|' as the field separator. The encoding array is component, repetition, escape
			// and subcomponent in that order, so the repetition character is '~' here.
			SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' });
		}

		/// <summary>
		/// Constructor. Creates a new message from the parsed string, using specified encoding characters.
		/// </summary>
		/// <param name="str"></param>
		/// <param name="fieldSeperator"></param>
		/// <param name="encodingChars"></param>
		public CON_Segment(string str, char fieldSeperator, char[] encodingChars)
		{
			// The same encodingChars array is passed to every element constructor that Parser
			// calls, so it must follow the default's order.
			SegmentParser(str, fieldSeperator, encodingChars);
		}

		/// <summary>
		/// Parses a given string into it's Segment properties
		/// </summary>
		/// <param name="str">The segment as a string</param>
		/// <param name="fieldSeperator">The field seperator</param>
		/// <param name="encodingChars">The encoding charecters</param>
		protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
		{
			// One list per repeating field. The field text is split on the repetition separator
			// and each repetition is handed to the element constructor as its own entry.
			var cTextTmp = new List<DataTypes.FT_DataType>();
			var scTextTmp = new List<DataTypes.FT_DataType>();
			var cBITmp = new List<DataTypes.FT_DataType>();
			var sCBITmp = new List<DataTypes.FT_DataType>();
			var cILTmp = new List<DataTypes.FT_DataType>();
			var consTmp = new List<DataTypes.XPN_DataType>();
			var relTmp = new List<DataTypes.CWE_DataType>();


			// Index 0 of the result goes to setIdCon and index 24 to relationshipToSubject. The
			// chain below therefore depends on this array starting at the segment's first field,
			// not at its name.
			string[] fromParser = RemoveSegHeadAndSplit(str, fieldSeperator);
			for (int i = 0; i < fromParser.Length; i++)
			{
				// An empty field creates no object, so the scalar property keeps its earlier
				// value, which is null on a new segment. A repeating field's list just stays
				// empty.
				if (fromParser[i] != "") {
					// Indexes past 24 match no branch and are dropped. Repeating fields at 4 to 8,
					// 23 and 24 are split on the repetition character. String.Split keeps empty
					// pieces, so "A~~B" yields three elements, the middle one built from "".
					if (i == 0) setIdCon = new DataTypes.SI_DataType(fromParser[i], encodingChars);
					else if (i == 1) consentType = new DataTypes.CWE_DataType(fromParser[i], encodingChars);
					else if (i == 2) consentFormIdAndVersion = new DataTypes.ST_DataType(fromParser[i], encodingChars);
					else if (i == 3) consentFormNumber = new DataTypes.EI_DataType(fromParser[i], encodingChars);
					else if (i == 4) cTextTmp.AddRange(fromParser[i].Split(encodingChars[REPETITION_SEPERATOR]).Select(s => new DataTypes.FT_DataType(s, encodingChars)));
					else if (i == 5) scTextTmp.AddRange(fromParser[i].Split(encodingChars[REPETITION_SEPERATOR]).Select(s => new DataTypes.FT_DataType(s, encodingChars)));
					else if (i == 6) cBITmp.AddRange(fromParser[i].Split(encodingChars[REPETITION_SEPERATOR]).Select(s => new DataTypes.FT_DataType(s, encodingChars)));
					else if (i == 7) sCBITmp.AddRange(fromParser[i].Split(encodingChars[REPETITION_SEPERATOR]).Select(s => new DataTypes.FT_DataType(s, encodingChars)));
					else if (i == 8) cILTmp.AddRange(fromParser[i].Split(encodingChars[REPETITION_SEPERATOR]).Select(s => new DataTypes.FT_DataType(s, encodingChars)));
					else if (i == 9) consentMode = new DataTypes.CNE_DataType(fromParser[i], encodingChars);
					else if (i == 10) consentStatus = new DataTypes.CNE_DataType(fromParser[i], encodingChars);
					else if (i == 11) consentDiscussionDateTime = new DataTypes.DTM_DataType(fromParser[i], encodingChars);
					else if (i == 12) consentDecisionDateTime = new DataTypes.DTM_DataType(fromParser[i], encodingChars);
					else if (i == 13) consentEffectiveDateTime = new DataTypes.DTM_DataType(fromParser[i], encodingChars);
					else if (i == 14) consentEndDateTime = new DataTypes.DTM_DataType(fromParser[i], encodingChars);
					else if (i == 15) subjectCompetenceIndicator = new DataTypes.ID_DataType(fromParser[i], encodingChars);
					else if (i == 16) translatorAssistanceIndicator = new DataTypes.ID_DataType(fromParser[i], encodingChars);
					else if (i == 17) languageTranslatedTo = new DataTypes.CWE_DataType(fromParser[i], encodingChars);
					else if (i == 18) informationalMaterialSuppliedIndicator = new DataTypes.ID_DataType(fromParser[i], encodingChars);
					else if (i == 19) consentBypassReason = new DataTypes.CWE_DataType(fromParser[i], encodingChars);
					else if (i == 20) consentDisclosureLevel = new DataTypes.ID_DataType(fromParser[i], encodingChars);
					else if (i == 21) consentNonDisclosureReason = new DataTypes.CWE_DataType(fromParser[i], encodingChars);
					else if (i == 22) nonSubjectConsenterReason = new DataTypes.CWE_DataType(fromParser[i], encodingChars);
					else if (i == 23) consTmp.AddRange(fromParser[i].Split(encodingChars[REPETITION_SEPERATOR]).Select(s => new DataTypes.XPN_DataType(s, encodingChars)));
					else if (i == 24) relTmp.AddRange(fromParser[i].Split(encodingChars[REPETITION_SEPERATOR]).Select(s => new DataTypes.CWE_DataType(s, encodingChars)));
				}
			}

			// These assignments run even when a field was missing. A second parse on the same
			// object therefore clears earlier repetitions, while scalar properties for empty
			// fields keep their old values.
			consentText = cTextTmp.ToArray();
			subjectSpecificConsentText = scTextTmp.ToArray();
			consentBackgroundInformation = cBITmp.ToArray();
			subjectSpecificConsentBackgroundText = sCBITmp.ToArray();
			consenterImposedLimitations = cILTmp.ToArray();
			consenterId = consTmp.ToArray();
			relationshipToSubject = relTmp.ToArray();
		}

		/// <summary>
		/// Converts the segment to an HL7 string.
		/// </summary>
		/// <param name="fieldSeperator">The field seperator.</param>
		/// <param name="encodingChars">The encoding chars.</param>
		/// <returns>
		/// The segment as a string
		/// </returns>
		protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
		{
			// rstStrBld holds the finished text. tmpStrBld collects separators for empty fields
			// until a later field has content, then is appended and replaced with a new builder.
			var rstStrBld = new StringBuilder();
			var tmpStrBld = new StringBuilder();
			char fS = fieldSeperator;

			// The first field's separator is written together with the name. That is why setIdCon
			// below adds no separator of its own.
			rstStrBld.Append("CON" + fS);
			if (this.setIdCon != null) {
				tmpStrBld.Append(this.setIdCon.ToString(encodingChars));
				rstStrBld.Append(tmpStrBld);
				tmpStrBld = new StringBuilder();
			} else {
				rstStrBld.Append(tmpStrBld);
				tmpStrBld = new StringBuilder();
			}
			// A present field adds its own separator and value to the pending buffer and flushes
			// it. An absent one only adds a separator. For example, setIdCon "1", consentType "C",
			// no form id and form number "N" give "CON|1|C||N".
			if (this.consentType != null) {
				tmpStrBld.Append(fS);
				tmpStrBld.Append(this.consentType.ToString(encodingChars));
				rstStrBld.Append(tmpStrBld);
				tmpStrBld = new StringBuilder();
			}
			else tmpStrBld.Append(fS);
			if (this.consentFormIdAndVersion != null) {
				tmpStrBld.Append(fS);
				tmpStrBld.Append(this.consentFormIdAndVersion.ToString(encodingChars));
				rstStrBld.Append(tmpStrBld);
				tmpStrBld = new StringBuilder();
			}
			else tmpStrBld.Append(fS);
			if (this.consentFormNumber != null) {
				tmpStrBld.Append(fS);
				tmpStrBld.Append(this.consentFormNumber.ToString(encodingChars));
				rstStrBld.Append(tmpStrBld);
				tmpStrBld = new StringBuilder();
			}
			else tmpStrBld.Append(fS);
			// An empty array is treated like null, so it leaves only a separator. Otherwise the
			// separator, plus any pending ones, is flushed first. The builder then starts empty
			// for the join below, so the first repetition gets no leading repetition character.
			if (this.consentText != null && this.consentText.Count() != 0) {
				tmpStrBld.Append(fS);
				rstStrBld.Append(tmpStrBld);
				tmpStrBld = new StringBuilder();
				foreach (var obj in this.consentText) {
					// Repetitions are joined with encodingChars[REPETITION_SEPERATOR], so encodingChars must have at
					// least two entries. For values "A" and "B" this gives "A~B" with the
					// defaults. If an earlier repetition renders as empty text, the builder is
					// still empty and no separator is added before the next one.
					if(tmpStrBld.Length != 0) tmpStrBld.Append(encodingChars[REPETITION_SEPERATOR]);
					tmpStrBld.Append(obj.ToString(encodingChars));
				}
				// Puts the joined repetitions after the field separator already written, then
				// resets the buffer for the next field.
				rstStrBld.Append(tmpStrBld);
				tmpStrBld = new StringBuilder();
			}
			else tmpStrBld.Append(fS);
			// Same join as consentText. The output always follows array order, so repetitions come
			// back in the order Parser read them.
			if(this.subjectSpecificConsentText != null && this.subjectSpecificConsentText.Count() != 0) {
				tmpStrBld.Append(fS);
				rstStrBld.Append(tmpStrBld);
				tmpStrBld = new StringBuilder();
				foreach (var obj in this.subjectSpecificConsentText) {
					if(tmpStrBld.Length != 0) tmpStrBld.Append(encodingChars[REPETITION_SEPERATOR]);
					tmpStrBld.Append(obj.ToString(encodingChars));
				}
				rstStrBld.Append(tmpStrBld);
				tmpStrBld = new StringBuilder();
			}
			else tmpStrBld.Append(fS);
			if(this.consentBackgroundInformation != null && this.consentBackgroundInformation.Count() != 0) {
				tmpStrBld.Append(fS);
				rstStrBld.Append(tmpStrBld);
				tmpStrBld = new StringBuilder();
				foreach (var obj in this.consentBackgroundInformation) {
					if(tmpStrBld.Length != 0) tmpStrBld.Append(encodingChars[REPETITION_SEPERATOR]);
					tmpStrBld.Append(obj.ToString(encodingChars));
				}
				rstStrBld.Append(tmpStrBld);
				tmpStrBld = new StringBuilder();
			}
			else tmpStrBld.Append(fS);
			if(this.subjectSpecificConsentBackgroundText != null && this.subjectSpecificConsentBackgroundText.Count() != 0) {
				tmpStrBld.Append(fS);
				rstStrBld.Append(tmpStrBld);
				tmpStrBld = new StringBuilder();
				foreach (var obj in this.subjectSpecificConsentBackgroundText) {
					if(tmpStrBld.Length != 0) tmpStrBld.Append(encodingChars[REPETITION_SEPERATOR]);
					tmpStrBld.Append(obj.ToString(encodingChars));
				}
				rstStrBld.Append(tmpStrBld);
				tmpStrBld = new StringBuilder();
			}
			else tmpStrBld.Append(fS);
			// Last of the five FT repeating fields, which sit at Parser indexes 4 to 8.
			if(this.consenterImposedLimitations != null && this.consenterImposedLimitations.Count() != 0) {
				tmpStrBld.Append(fS);
				rstStrBld.Append(tmpStrBld);
				tmpStrBld = new StringBuilder();
				foreach (var obj in this.consenterImposedLimitations) {
					if(tmpStrBld.Length != 0) tmpStrBld.Append(encodingChars[REPETITION_SEPERATOR]);
					tmpStrBld.Append(obj.ToString(encodingChars));
				}
				rstStrBld.Append(tmpStrBld);
				tmpStrBld = new StringBuilder();
			}
			else tmpStrBld.Append(fS);
			// Scalar fields resume the deferred pattern: a present value flushes every separator
			// held for the empty fields before it.
			if (this.consentMode != null) {
				tmpStrBld.Append(fS);
				tmpStrBld.Append(this.consentMode.ToString(encodingChars));
				rstStrBld.Append(tmpStrBld);
				tmpStrBld = new StringBuilder();
			}
			else tmpStrBld.Append(fS);
			// Here the absent case also flushes at once. The output does not change, because
			// pending separators are written either way by a later flush.
			if (this.consentStatus != null) {
				tmpStrBld.Append(fS);
				tmpStrBld.Append(this.consentStatus.ToString(encodingChars));
				rstStrBld.Append(tmpStrBld);
				tmpStrBld = new StringBuilder();
			} else {
				tmpStrBld.Append(fS);
				rstStrBld.Append(tmpStrBld);
				tmpStrBld = new StringBuilder();
			}
			// The four DTM fields are written purely by position. Any that are null leave empty
			// slots so the ones after them keep their places.
			if (this.consentDiscussionDateTime != null) {
				tmpStrBld.Append(fS);
				tmpStrBld.Append(this.consentDiscussionDateTime.ToString(encodingChars));
				rstStrBld.Append(tmpStrBld);
				tmpStrBld = new StringBuilder();
			}
			else tmpStrBld.Append(fS);
			if (this.consentDecisionDateTime != null) {
				tmpStrBld.Append(fS);
				tmpStrBld.Append(this.consentDecisionDateTime.ToString(encodingChars));
				rstStrBld.Append(tmpStrBld);
				tmpStrBld = new StringBuilder();
			}
			else tmpStrBld.Append(fS);
			if (this.consentEffectiveDateTime != null) {
				tmpStrBld.Append(fS);
				tmpStrBld.Append(this.consentEffectiveDateTime.ToString(encodingChars));
				rstStrBld.Append(tmpStrBld);
				tmpStrBld = new StringBuilder();
			}
			else tmpStrBld.Append(fS);
			if (this.consentEndDateTime != null) {
				tmpStrBld.Append(fS);
				tmpStrBld.Append(this.consentEndDateTime.ToString(encodingChars));
				rstStrBld.Append(tmpStrBld);
				tmpStrBld = new StringBuilder();
			}
			else tmpStrBld.Append(fS);
			// The ID and CWE fields from here to nonSubjectConsenterReason follow the same
			// deferred pattern. Each absent one adds only a separator to the buffer.
			if(this.subjectCompetenceIndicator != null) {
				tmpStrBld.Append(fS);
				tmpStrBld.Append(this.subjectCompetenceIndicator.ToString(encodingChars));
				rstStrBld.Append(tmpStrBld);
				tmpStrBld = new StringBuilder();
			}
			else tmpStrBld.Append(fS);
			if(this.translatorAssistanceIndicator != null) {
				tmpStrBld.Append(fS);
				tmpStrBld.Append(this.translatorAssistanceIndicator.ToString(encodingChars));
				rstStrBld.Append(tmpStrBld);
				tmpStrBld = new StringBuilder();
			}
			else tmpStrBld.Append(fS);
			if (this.languageTranslatedTo != null) {
				tmpStrBld.Append(fS);
				tmpStrBld.Append(this.languageTranslatedTo.ToString(encodingChars));
				rstStrBld.Append(tmpStrBld);
				tmpStrBld = new StringBuilder();
			}
			else tmpStrBld.Append(fS);
			if (this.informationalMaterialSuppliedIndicator != null) {
				tmpStrBld.Append(fS);
				tmpStrBld.Append(this.informationalMaterialSuppliedIndicator.ToString(encodingChars));
				rstStrBld.Append(tmpStrBld);
				tmpStrBld = new StringBuilder();
			}
			else tmpStrBld.Append(fS);
			if (this.consentBypassReason != null) {
				tmpStrBld.Append(fS);
				tmpStrBld.Append(this.consentBypassReason.ToString(encodingChars));
				rstStrBld.Append(tmpStrBld);
				tmpStrBld = new StringBuilder();
			}
			else tmpStrBld.Append(fS);
			if (this.consentDisclosureLevel != null) {
				tmpStrBld.Append(fS);
				tmpStrBld.Append(this.consentDisclosureLevel.ToString(encodingChars));
				rstStrBld.Append(tmpStrBld);
				tmpStrBld = new StringBuilder();
			}
			else tmpStrBld.Append(fS);
			if (this.consentNonDisclosureReason != null) {
				tmpStrBld.Append(fS);
				tmpStrBld.Append(this.consentNonDisclosureReason.ToString(encodingChars));
				rstStrBld.Append(tmpStrBld);
				tmpStrBld = new StringBuilder();
			}
			else tmpStrBld.Append(fS);
			if (this.nonSubjectConsenterReason != null) {
				tmpStrBld.Append(fS);
				tmpStrBld.Append(this.nonSubjectConsenterReason.ToString(encodingChars));
				rstStrBld.Append(tmpStrBld);
				tmpStrBld = new StringBuilder();
			}
			else tmpStrBld.Append(fS);
			// Null or empty here flushes right away, like consentStatus. When present, repetitions
			// are joined with the repetition character exactly as for the FT fields.
			if(this.consenterId != null && this.consenterId.Count() != 0) {
				tmpStrBld.Append(fS);
				rstStrBld.Append(tmpStrBld);
				tmpStrBld = new StringBuilder();
				foreach (var obj in this.consenterId) {
					if(tmpStrBld.Length != 0) tmpStrBld.Append(encodingChars[REPETITION_SEPERATOR]);
					tmpStrBld.Append(obj.ToString(encodingChars));
				}
				rstStrBld.Append(tmpStrBld);
				tmpStrBld = new StringBuilder();
			} else {
				tmpStrBld.Append(fS);
				rstStrBld.Append(tmpStrBld);
				tmpStrBld = new StringBuilder();
			}
			// Both branches of this last field flush the buffer, so no separator held for an empty
			// field is ever lost. Trailing empty fields stay in the text. An entirely empty
			// segment gives "CON" followed by 25 field separators.
			if(this.relationshipToSubject != null && this.relationshipToSubject.Count() != 0) {
				tmpStrBld.Append(fS);
				rstStrBld.Append(tmpStrBld);
				tmpStrBld = new StringBuilder();
				foreach (var obj in this.relationshipToSubject) {
					if(tmpStrBld.Length != 0) tmpStrBld.Append(encodingChars[REPETITION_SEPERATOR]);
					tmpStrBld.Append(obj.ToString(encodingChars));
				}
				rstStrBld.Append(tmpStrBld);
				tmpStrBld = new StringBuilder();
			} else {
				tmpStrBld.Append(fS);
				rstStrBld.Append(tmpStrBld);
				tmpStrBld = new StringBuilder();
			}
			// The result has no segment terminator. It always holds 25 field separators after
			// "CON", whatever the content.
			return rstStrBld.ToString();
		}
	}
}
