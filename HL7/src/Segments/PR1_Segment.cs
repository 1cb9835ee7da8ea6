namespace HL7.Segments
{
	#region Using Directives

	using System;
	using System.Linq;
	using System.Text;

	using HL7.DataTypes;
	using System.Collections.Generic;

	#endregion

	#region HL7 Description

	/// <summary>
	/// Represents the HL7 PR1 segment. Treatments performed on a patient.
	/// </summary>
	/// <remarks>
	/// <para>
	/// Contains the following fields:
	///		<list type="table">
	///			<listheader>
	///				<term>Field</term>
	///				<description>Description</description>
	///			</listheader>
	///			<item>
	///				<term>PR1-1</term>
	///				<description>SET ID - PR1</description>
	///			</item>
	///			<item>
	///				<term>PR1-2</term>
	///				<description>PROCEDURE CODING METHOD (ID)</description>
	///			</item>
	///			<item>
	///				<term>PR1-3</term>
	///				<description>PROCEDURE CODE (CNE)</description>
	///			</item>
	///			<item>
	///				<term>PR1-4</term>
	///				<description>PROCEDURE DESCRIPTION (TX)</description>
	///			</item>
	///			<item>
	///				<term>PR1-5</term>
	///				<description>PROCEDURE DATE/TIME (DTM)</description>
	///			</item>
	///			<item>
	///				<term>PR1-6</term>
	///				<description>PROCEDURE FUNCTIONAL TYPE (CWE)</description>
	///			</item>
	///			<item>
	///				<term>PR1-7</term>
	///				<description>PROCEDURE MINUTES (NM)</description>
	///			</item>
	///			<item>
	///				<term>PR1-8</term>
	///				<description>ANESTHESIOLOGIST (XCN)</description>
	///			</item>
	///			<item>
	///				<term>PR1-9</term>
	///				<description>ANESTHESIA CODE (CWE)</description>
	///			</item>
	///			<item>
	///				<term>PR1-10</term>
	///				<description>ANESTHESIA MINUTES (NM)</description>
	///			</item>
	///			<item>
	///				<term>PR1-11</term>
	///				<description>SURGEON (XCN)</description>
	///			</item>
	///			<item>
	///				<term>PR1-12</term>
	///				<description>PROCEDURE PRACTITIONER (XCN)</description>
	///			</item>
	///			<item>
	///				<term>PR1-13</term>
	///				<description>CONSENT CODE (CWE)</description>
	///			</item>
	///			<item>
	///				<term>PR1-14</term>
	///				<description>PROCEDURE PRIORITY (NM)</description>
	///			</item>
	///			<item>
	///				<term>PR1-15</term>
	///				<description>ASSOCIATED DIAGNOSIS CODE (CWE)</description>
	///			</item>
	///			<item>
	///				<term>PR1-16</term>
	///				<description>PROCEDURE CODE MODIFIER (CNE)</description>
	///			</item>
	///			<item>
	///				<term>PR1-17</term>
	///				<description>PROCEDURE DRG TYPE (CWE)</description>
	///			</item>
	///			<item>
	///				<term>PR1-18</term>
	///				<description>TISSUE TYPE CODE (CWE)</description>
	///			</item>
	///			<item>
	///				<term>PR1-19</term>
	///				<description>PROCEDURE IDENTIFIER (EI)</description>
	///			</item>
	///			<item>
	///				<term>PR1-20</term>
	///				<description>PROCEDURE ACTION CODE (ID)</description>
	///			</item>
	///			<item>
	///				<term>PR1-21</term>
	///				<description>DRG PROCEDURE DETERMINATION STATUS (CWE)</description>
	///			</item>
	///			<item>
	///				<term>PR1-22</term>
	///				<description>DRG PROCEDURE RELEVANCE (CWE)</description>
	///			</item>
	///			<item>
	///				<term>PR1-23</term>
	///				<description>TREATING ORGANIZATIONAL UNIT (PL)</description>
	///			</item>
	///			<item>
	///				<term>PR1-24</term>
	///				<description>RESPIRATORY WITHIN SURGERY (ID)</description>
	///			</item>
	///			<item>
	///				<term>PR1-25</term>
	///				<description>PARENT PROCEDURE ID (EI)</description>
	///			</item>
	///		</list>
	/// Not all fields contain data, and these fields are represented by an empty string.
	/// </para>
	/// </remarks>
	#endregion
    public class PR1_Segment : Segment
    {
        public const string TypeCode = "PR1";
        public PR1_Segment() { }

		public PR1_Segment(string str)
		{
			SegmentParser(str, '|', new char[] { '^', '~', '\\', '&' } );
		}

		public PR1_Segment(string str, char fieldSeperator, char[] encodingChars)
		{
			SegmentParser(str, fieldSeperator, encodingChars);
		}

		/// <summary>
		/// Fills the properties from one delimited line. Switch index 0 maps to setIdPr1, so
		/// aFields is expected to start with the first field after the segment name, not with "PR1"
		/// itself.
		/// </summary>
		protected override void Parser(string str, char fieldSeperator, char[] encodingChars)
		{
			// These lists gather values for the three array properties. The loop visits each index
			// once and splits its text on the repetition character, so each list gets one entry per
			// repetition.
			List<CNE_DataType> PR1_15 = new List<CNE_DataType>();
			List<CWE_DataType> PR1_17 = new List<CWE_DataType>();
			List<PL_DataType> PR1_22 = new List<PL_DataType>();

			// Empty fields are skipped below, so their properties keep whatever they held before
			// parsing, which is null on a new instance.
			string[] aFields = RemoveSegHeadAndSplit(str, fieldSeperator);

			for (int i = 0; i < aFields.Length; i++)
			{
				// Only non-empty text reaches a data type constructor. Indexes past 24 match no
				// case and are ignored, so extra fields are dropped without an error.
				if (aFields[i] != "")
				{
					switch (i)
					{
						case 0: setIdPr1 = new SI_DataType(aFields[i], encodingChars, false); break;
						case 1: procedureCodingMethod = aFields[i]; break;
						case 2: procedureCode = new CNE_DataType(aFields[i], encodingChars, false); break;
						case 3: procedureDescription = aFields[i]; break;
						case 4: procedureDateTime = new DTM_DataType(aFields[i], encodingChars, false); break;
						case 5: procedureFunctionalType = new CWE_DataType(aFields[i], encodingChars, false); break;
						case 6: procedureMinutes = new NM_DataType(aFields[i], encodingChars, false); break;
						case 7: anesthesiologist = aFields[i]; break;
						case 8: anesthesiaCode = new CWE_DataType(aFields[i], encodingChars, false); break;
						case 9: anesthesiaMinutes = new NM_DataType(aFields[i], encodingChars, false); break;
						case 10: surgeon = aFields[i]; break;
						case 11: procedurePractitioner = aFields[i]; break;
						case 12: consentCode = new CWE_DataType(aFields[i], encodingChars, false); break;
						case 13: procedurePriority = new NM_DataType(aFields[i], encodingChars, false); break;
						case 14: associatedDiagnosisCode = new CWE_DataType(aFields[i], encodingChars, false); break;
						case 15: foreach (string rep in aFields[i].Split(encodingChars[REPETITION_SEPERATOR])) PR1_15.Add(new CNE_DataType(rep, encodingChars, false)); break;
						case 16: procedureDrgType = new CWE_DataType(aFields[i], encodingChars, false); break;
						case 17: foreach (string rep in aFields[i].Split(encodingChars[REPETITION_SEPERATOR])) PR1_17.Add(new CWE_DataType(rep, encodingChars, false)); break;
						case 18: procedureIdentifier = new EI_DataType(aFields[i], encodingChars, false); break;
						case 19: procedureActionCode = new ID_DataType(aFields[i], encodingChars, false); break;
						case 20: drgProcedureDeterminationStatus = new CWE_DataType(aFields[i], encodingChars, false); break;
						case 21: drgProcedureRelevance = new CWE_DataType(aFields[i], encodingChars, false); break;
						case 22: foreach (string rep in aFields[i].Split(encodingChars[REPETITION_SEPERATOR])) PR1_22.Add(new PL_DataType(rep, encodingChars, false)); break;
						case 23: respiratoryWithinSurgery = new ID_DataType(aFields[i], encodingChars, false); break;
						case 24: parentProcedureId = new EI_DataType(aFields[i], encodingChars, false); break;
					}
				}
			}

			// The arrays are replaced even when their field was empty. In that case they become
			// empty arrays, not null, and SegmentToString treats empty the same as null.
			procedureCodeModifier = PR1_15.ToArray();
			tissueTypeCode = PR1_17.ToArray();
			treatingOrganizationalUnit = PR1_22.ToArray();
		}

		/// <summary>
		/// Builds "PR1" followed by one separator per field. For most null fields the separator is
		/// held in sTempF instead of being written. It reaches sSeg only when a later field is
		/// written, so trailing empty fields leave no separators. For example, with only setIdPr1
		/// "1" and procedureMinutes "30" set, the output is "PR1|1|||||30" plus the separators that
		/// PR1-3 and PR1-5 always write.
		/// </summary>
		protected override string SegmentToString(char fieldSeperator, char[] encodingChars)
		{
			StringBuilder sSeg = new StringBuilder();
			StringBuilder sTempF = new StringBuilder();
			// Every field after the first starts with this separator. A written field therefore
			// sits after all the separators held back for the empty fields before it.
			char cFieldSep = fieldSeperator;
			sSeg.Append("PR1" + cFieldSep);

			// ***
			// set id - psr1-1
			// ***
			if (setIdPr1 != null)
			{
				sTempF.Append(setIdPr1.ToString(encodingChars, false));
				sSeg.Append(sTempF);
				// sTempF is replaced after each flush so that text already written to sSeg is not
				// appended again.
				sTempF = new System.Text.StringBuilder();
			}

			// ***
			// procedure coding method - psr1-2
			// ***
			if (procedureCodingMethod != null)
			{
				sTempF.Append(cFieldSep);
				sTempF.Append(procedureCodingMethod);
				sSeg.Append(sTempF);
				sTempF = new System.Text.StringBuilder();
			}
			else
			{
				// Not flushed: this separator waits in sTempF and is written only together with a
				// later non-null field.
				sTempF.Append(cFieldSep);
			}

			// ***
			// procedure code - psr1-3
			// ***
			if (procedureCode != null)
			{
				sTempF.Append(cFieldSep);
				sTempF.Append(procedureCode.ToString(encodingChars, false));
				sSeg.Append(sTempF);
				sTempF = new System.Text.StringBuilder();
			}
			else
			{
				// Unlike most empty fields, this branch flushes its separator at once, so the
				// separator for PR1-3 is written even when every later field is null.
				sTempF.Append(cFieldSep);
				sSeg.Append(sTempF);
				sTempF = new System.Text.StringBuilder();
			}

			// ***
			// procedure description - psr1-4
			// ***
			if (procedureDescription != null)
			{
				sTempF.Append(cFieldSep);
				sTempF.Append(procedureDescription);
				sSeg.Append(sTempF);
				sTempF = new System.Text.StringBuilder();
			}
			else
			{
				// Held, like the other deferred separators, until a later field is written.
				sTempF.Append(cFieldSep);
			}
			
			// ***
			// procedure date/time - psr1-5
			// ***
			if (procedureDateTime != null)
			{
				sTempF.Append(cFieldSep);
				sTempF.Append(procedureDateTime.ToString(encodingChars, false));
				sSeg.Append(sTempF);
				sTempF = new System.Text.StringBuilder();
			}
			else
			{
				// Flushed at once, like the PR1-3 branch, so the PR1-5 position is always written.
				sTempF.Append(cFieldSep);
				sSeg.Append(sTempF);
				sTempF = new System.Text.StringBuilder();
			}

			// ***
			// procedure functional type - psr1-6
			// ***
			if (procedureFunctionalType != null)
			{
				sTempF.Append(cFieldSep);
				sTempF.Append(procedureFunctionalType.ToString(encodingChars, false));
				sSeg.Append(sTempF);
				sTempF = new System.Text.StringBuilder();
			}
			else
			{
				sTempF.Append(cFieldSep);
			}

			// ***
			// procedure minutes - psr1-7
			// ***
			if (procedureMinutes != null)
			{
				sTempF.Append(cFieldSep);
				sTempF.Append(procedureMinutes.ToString(encodingChars, false));
				sSeg.Append(sTempF);
				sTempF = new System.Text.StringBuilder();
			}
			else
			{
				sTempF.Append(cFieldSep);
			}

			// ***
			// anesthesiologist - psr1-8
			// ***
			if (anesthesiologist != null)
			{
				sTempF.Append(cFieldSep);
				sTempF.Append(anesthesiologist);
				sSeg.Append(sTempF);
				sTempF = new System.Text.StringBuilder();
			}
			else
			{
				sTempF.Append(cFieldSep);
			}

			// ***
			// anesthesia code - psr1-9
			// ***
			if (anesthesiaCode != null)
			{
				sTempF.Append(cFieldSep);
				sTempF.Append(anesthesiaCode.ToString(encodingChars, false));
				sSeg.Append(sTempF);
				sTempF = new System.Text.StringBuilder();
			}
			else
			{
				sTempF.Append(cFieldSep);
			}

			// ***
			// anesthesia minutes - psr1-10
			// ***
			if (anesthesiaMinutes != null)
			{
				sTempF.Append(cFieldSep);
				sTempF.Append(anesthesiaMinutes.ToString(encodingChars, false));
				sSeg.Append(sTempF);
				sTempF = new System.Text.StringBuilder();
			}
			else
			{
				sTempF.Append(cFieldSep);
			}

			// ***
			// surgeon - psr1-11
			// ***
			if (surgeon != null)
			{
				sTempF.Append(cFieldSep);
				sTempF.Append(surgeon);
				sSeg.Append(sTempF);
				sTempF = new System.Text.StringBuilder();
			}
			else
			{
				sTempF.Append(cFieldSep);
			}

			// ***
			// procedure practitioner - psr1-12
			// ***
			if (procedurePractitioner != null)
			{
				sTempF.Append(cFieldSep);
				sTempF.Append(procedurePractitioner);
				sSeg.Append(sTempF);
				sTempF = new System.Text.StringBuilder();
			}
			else
			{
				sTempF.Append(cFieldSep);
			}

			// ***
			// consent code - psr1-13
			// ***
			if (consentCode != null)
			{
				sTempF.Append(cFieldSep);
				sTempF.Append(consentCode.ToString(encodingChars, false));
				sSeg.Append(sTempF);
				sTempF = new System.Text.StringBuilder();
			}
			else
			{
				sTempF.Append(cFieldSep);
			}

			// ***
			// procedure priority - psr1-14
			// ***
			if (procedurePriority != null)
			{
				sTempF.Append(cFieldSep);
				sTempF.Append(procedurePriority.ToString(encodingChars, false));
				sSeg.Append(sTempF);
				sTempF = new System.Text.StringBuilder();
			}
			else
			{
				sTempF.Append(cFieldSep);
			}

			// ***
			// associated diagnosis code - psr1-15
			// ***
			if (associatedDiagnosisCode != null)
			{
				sTempF.Append(cFieldSep);
				sTempF.Append(associatedDiagnosisCode.ToString(encodingChars, false));
				sSeg.Append(sTempF);
				sTempF = new System.Text.StringBuilder();
			}
			else
			{
				sTempF.Append(cFieldSep);
			}

			// ***
			// procedure code modifier - psr1-16
			// ***
			if (procedureCodeModifier != null && procedureCodeModifier.Count() != 0)
			{
				// The separator is flushed before the loop so that sTempF is empty on the first
				// pass. The Length test below can then tell the first repetition from the rest.
				sTempF.Append(cFieldSep);
				sSeg.Append(sTempF);
				sTempF = new System.Text.StringBuilder();

				// Repetitions are joined with encodingChars[REPETITION_SEPERATOR], which is '~' with the default set.
				// For example, two modifiers "A" and "B" give "A~B". encodingChars must therefore
				// hold at least two characters.
				foreach (CNE_DataType r in procedureCodeModifier)
				{
					// sTempF is non-empty only after a repetition has been appended, so no
					// separator comes before the first one. A repetition whose text is empty
					// leaves Length at zero, so the next one gets no separator either.
					if (sTempF.Length != 0)
						sTempF.Append(encodingChars[REPETITION_SEPERATOR]);
					sTempF.Append(r.ToString(encodingChars, false));
				}

				// Flushes the joined repetitions. Any separators held for earlier empty fields
				// went out with the separator at the start of this block.
				sSeg.Append(sTempF);
				sTempF = new System.Text.StringBuilder();
			}
			else
			{
				sTempF.Append(cFieldSep);
			}

			// ***
			// procedure drg type - psr1-17
			// ***
			if (procedureDrgType != null)
			{
				sTempF.Append(cFieldSep);
				sTempF.Append(procedureDrgType.ToString(encodingChars, false));
				sSeg.Append(sTempF);
				sTempF = new System.Text.StringBuilder();
			}
			else
			{
				sTempF.Append(cFieldSep);
			}

			// ***
			// tissue type code - psr1-18
			// ***
			if (tissueTypeCode != null && tissueTypeCode.Count() != 0)
			{
				sTempF.Append(cFieldSep);
				sSeg.Append(sTempF);
				sTempF = new System.Text.StringBuilder();

				foreach (CWE_DataType r in tissueTypeCode)
				{
					if (sTempF.Length != 0)
						sTempF.Append(encodingChars[REPETITION_SEPERATOR]);
					sTempF.Append(r.ToString(encodingChars, false));
				}

				sSeg.Append(sTempF);
				sTempF = new System.Text.StringBuilder();
			}
			else
			{
				sTempF.Append(cFieldSep);
			}

			// ***
			// procedure identifier - psr1-19
			// ***
			if (procedureIdentifier != null)
			{
				sTempF.Append(cFieldSep);
				sTempF.Append(procedureIdentifier.ToString(encodingChars, false));
				sSeg.Append(sTempF);
				sTempF = new System.Text.StringBuilder();
			}
			else
			{
				sTempF.Append(cFieldSep);
			}

			// ***
			// procedure action code - psr1-20
			// ***
			if (procedureActionCode != null)
			{
				sTempF.Append(cFieldSep);
				sTempF.Append(procedureActionCode.ToString(encodingChars, false));
				sSeg.Append(sTempF);
				sTempF = new System.Text.StringBuilder();
			}
			else
			{
				sTempF.Append(cFieldSep);
			}

			// ***
			// drg procedure determination status - psr1-21
			// ***
			if (drgProcedureDeterminationStatus != null)
			{
				sTempF.Append(cFieldSep);
				sTempF.Append(drgProcedureDeterminationStatus.ToString(encodingChars, false));
				sSeg.Append(sTempF);
				sTempF = new System.Text.StringBuilder();
			}
			else
			{
				sTempF.Append(cFieldSep);
			}

			// ***
			// drg procedure relevance - psr1-22
			// ***
			if (drgProcedureRelevance != null)
			{
				sTempF.Append(cFieldSep);
				sTempF.Append(drgProcedureRelevance.ToString(encodingChars, false));
				sSeg.Append(sTempF);
				sTempF = new System.Text.StringBuilder();
			}
			else
			{
				sTempF.Append(cFieldSep);
			}

			// ***
			// treating organizational unit - psr1-23
			// ***
			if (treatingOrganizationalUnit != null && treatingOrganizationalUnit.Count() != 0)
			{
				sTempF.Append(cFieldSep);
				sSeg.Append(sTempF);
				sTempF = new System.Text.StringBuilder();

				foreach (PL_DataType r in treatingOrganizationalUnit)
				{
					if (sTempF.Length != 0)
						sTempF.Append(encodingChars[REPETITION_SEPERATOR]);
					sTempF.Append(r.ToString(encodingChars, false));
				}

				sSeg.Append(sTempF);
				sTempF = new System.Text.StringBuilder();
			}
			else
			{
				sTempF.Append(cFieldSep);
			}

			// ***
			// respiratory within surgery - psr1-24
			// ***
			if (respiratoryWithinSurgery != null)
			{
				sTempF.Append(cFieldSep);
				sTempF.Append(respiratoryWithinSurgery.ToString(encodingChars, false));
				sSeg.Append(sTempF);
				sTempF = new System.Text.StringBuilder();
			}
			else
			{
				sTempF.Append(cFieldSep);
			}

			// ***
			// parent procedure id - psr1-25
			// ***
			if (parentProcedureId != null)
			{
				sTempF.Append(cFieldSep);
				sTempF.Append(parentProcedureId.ToString(encodingChars, false));
				sSeg.Append(sTempF);
				sTempF = new System.Text.StringBuilder();
			}
			else
			{
				// Any separators still held in sTempF here are discarded, which is what removes
				// the trailing empty fields from the result.
				sTempF.Append(cFieldSep);
			}


			// The result has no segment terminator, so the caller has to add one when assembling a
			// message.
			return sSeg.ToString();
		}
		
        #region PROPERTIES
        
        /// <summary>
		/// Gets or sets the SET ID - PR1 (1..4).
		/// </summary>
		public SI_DataType setIdPr1
		{
			// Plain stored values. Setters do no checks, so null is accepted and means "empty
			// field" when the segment is written.
			get { return this.setIdPr1_; }
			set { this.setIdPr1_ = value; }
		}

		/// <summary>
		/// Gets or sets the PROCEDURE CODING METHOD (1..3).
		/// </summary>
		public string procedureCodingMethod
		{
			// Stored as raw text: the value is written back exactly as given, with no escaping of
			// separator or encoding characters.
			get { return this.procedureCodingMethod_; }
			set { this.procedureCodingMethod_ = value; }
		}

		/// <summary>
		/// Gets or sets the PROCEDURE CODE (2..80).
		/// </summary>
		public CNE_DataType procedureCode
		{
			get { return this.procedureCode_; }
			set { this.procedureCode_ = value; }
		}

		/// <summary>
		/// Gets or sets the PROCEDURE DESCRIPTION (3..40).
		/// </summary>
		public string procedureDescription
		{
			get { return this.procedureDescription_; }
			set { this.procedureDescription_ = value; }
		}

		/// <summary>
		/// Gets or sets the PROCEDURE DATE/TIME (4..26).
		/// </summary>
		public DTM_DataType procedureDateTime
		{
			get { return this.procedureDateTime_; }
			set { this.procedureDateTime_ = value; }
		}

		/// <summary>
		/// Gets or sets the PROCEDURE FUNCTIONAL TYPE (5..80).
		/// </summary>
		public CWE_DataType procedureFunctionalType
		{
			get { return this.procedureFunctionalType_; }
			set { this.procedureFunctionalType_ = value; }
		}

		/// <summary>
		/// Gets or sets the PROCEDURE MINUTES (6..4).
		/// </summary>
		public NM_DataType procedureMinutes
		{
			get { return this.procedureMinutes_; }
			set { this.procedureMinutes_ = value; }
		}

		/// <summary>
		/// Gets or sets the ANESTHESIOLOGIST (7..193).
		/// </summary>
		public string anesthesiologist
		{
			// Held as plain text rather than a typed value. Component and repetition characters in
			// it pass through unchanged on both read and write.
			get { return this.anesthesiologist_; }
			set { this.anesthesiologist_ = value; }
		}

		/// <summary>
		/// Gets or sets the ANESTHESIA CODE (8..80).
		/// </summary>
		public CWE_DataType anesthesiaCode
		{
			get { return this.anesthesiaCode_; }
			set { this.anesthesiaCode_ = value; }
		}

		/// <summary>
		/// Gets or sets the ANESTHESIA MINUTES (9..4).
		/// </summary>
		public NM_DataType anesthesiaMinutes
		{
			get { return this.anesthesiaMinutes_; }
			set { this.anesthesiaMinutes_ = value; }
		}

		/// <summary>
		/// Gets or sets the SURGEON (10..193).
		/// </summary>
		public string surgeon
		{
			get { return this.surgeon_; }
			set { this.surgeon_ = value; }
		}

		/// <summary>
		/// Gets or sets the PROCEDURE PRACTITIONER (11..193).
		/// </summary>
		public string procedurePractitioner
		{
			get { return this.procedurePractitioner_; }
			set { this.procedurePractitioner_ = value; }
		}

		/// <summary>
		/// Gets or sets the CONSENT CODE (12..80).
		/// </summary>
		public CWE_DataType consentCode
		{
			get { return this.consentCode_; }
			set { this.consentCode_ = value; }
		}

		/// <summary>
		/// Gets or sets the PROCEDURE PRIORITY (13..2).
		/// </summary>
		public NM_DataType procedurePriority
		{
			get { return this.procedurePriority_; }
			set { this.procedurePriority_ = value; }
		}

		/// <summary>
		/// Gets or sets the ASSOCIATED DIAGNOSIS CODE (14..80).
		/// </summary>
		public CWE_DataType associatedDiagnosisCode
		{
			get { return this.associatedDiagnosisCode_; }
			set { this.associatedDiagnosisCode_ = value; }
		}

		/// <summary>
		/// Gets or sets the PROCEDURE CODE MODIFIER (15..80).
		/// </summary>
		public CNE_DataType[] procedureCodeModifier
		{
			// May be null or empty. Both give an empty field on output, and parsing always leaves
			// a non-null array here.
			get { return this.procedureCodeModifier_; }
			set { this.procedureCodeModifier_ = value; }
		}

		/// <summary>
		/// Gets or sets the PROCEDURE DRG TYPE (16..80).
		/// </summary>
		public CWE_DataType procedureDrgType
		{
			get { return this.procedureDrgType_; }
			set { this.procedureDrgType_ = value; }
		}

		/// <summary>
		/// Gets or sets the TISSUE TYPE CODE (17..80).
		/// </summary>
		public CWE_DataType[] tissueTypeCode
		{
			// May be null or empty. Both give an empty field on output, and parsing always leaves
			// a non-null array here.
			get { return this.tissueTypeCode_; }
			set { this.tissueTypeCode_ = value; }
		}

		/// <summary>
		/// Gets or sets the PROCEDURE IDENTIFIER (18..427).
		/// </summary>
		public EI_DataType procedureIdentifier
		{
			get { return this.procedureIdentifier_; }
			set { this.procedureIdentifier_ = value; }
		}

		/// <summary>
		/// Gets or sets the PROCEDURE ACTION CODE (19..2).
		/// </summary>
		public ID_DataType procedureActionCode
		{
			get { return this.procedureActionCode_; }
			set { this.procedureActionCode_ = value; }
		}

		/// <summary>
		/// Gets or sets the DRG PROCEDURE DETERMINATION STATUS (20..80).
		/// </summary>
		public CWE_DataType drgProcedureDeterminationStatus
		{
			get { return this.drgProcedureDeterminationStatus_; }
			set { this.drgProcedureDeterminationStatus_ = value; }
		}

		/// <summary>
		/// Gets or sets the DRG PROCEDURE RELEVANCE (21..80).
		/// </summary>
		public CWE_DataType drgProcedureRelevance
		{
			get { return this.drgProcedureRelevance_; }
			set { this.drgProcedureRelevance_ = value; }
		}

		/// <summary>
		/// Gets or sets the TREATING ORGANIZATIONAL UNIT (22..930).
		/// </summary>
		public PL_DataType[] treatingOrganizationalUnit
		{
			// May be null or empty. Both give an empty field on output, and parsing always leaves
			// a non-null array here.
			get { return this.treatingOrganizationalUnit_; }
			set { this.treatingOrganizationalUnit_ = value; }
		}

		/// <summary>
		/// Gets or sets the RESPIRATORY WITHIN SURGERY (23..1).
		/// </summary>
		public ID_DataType respiratoryWithinSurgery
		{
			get { return this.respiratoryWithinSurgery_; }
			set { this.respiratoryWithinSurgery_ = value; }
		}

		/// <summary>
		/// Gets or sets the PARENT PROCEDURE ID (24..427).
		/// </summary>
		public EI_DataType parentProcedureId
		{
			get { return this.parentProcedureId_; }
			set { this.parentProcedureId_ = value; }
		}

		#endregion

		#region FIELDS

		/// <summary>
		/// Backing fields start as null. A null value means the field is absent and is written as
		/// an empty position.
		/// </summary>
		SI_DataType setIdPr1_;
		string procedureCodingMethod_;
		CNE_DataType procedureCode_;
		string procedureDescription_;
		DTM_DataType procedureDateTime_;
		CWE_DataType procedureFunctionalType_;
		NM_DataType procedureMinutes_;
		string anesthesiologist_;
		CWE_DataType anesthesiaCode_;
		NM_DataType anesthesiaMinutes_;
		string surgeon_;
		string procedurePractitioner_;
		CWE_DataType consentCode_;
		NM_DataType procedurePriority_;
		CWE_DataType associatedDiagnosisCode_;
		CNE_DataType[] procedureCodeModifier_;
		CWE_DataType procedureDrgType_;
		CWE_DataType[] tissueTypeCode_;
		EI_DataType procedureIdentifier_;
		ID_DataType procedureActionCode_;
		CWE_DataType drgProcedureDeterminationStatus_;
		CWE_DataType drgProcedureRelevance_;
		PL_DataType[]  treatingOrganizationalUnit_;
		ID_DataType respiratoryWithinSurgery_;
		EI_DataType parentProcedureId_;

		#endregion
    }
}
