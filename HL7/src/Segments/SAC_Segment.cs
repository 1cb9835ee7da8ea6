using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HL7.DataTypes;

namespace HL7.Segments
{
	/// <summary>
	/// Container Detail Segment
	/// 
	/// <para>Remarks: 
	///     Included in this segment are the individual attributes currently needed to support the
	///     Distributed Laboratory Automation effort.</para>
	/// 
	/// <para>Rev. 2.7</para>
	/// </summary>
	public class SAC_Segment: Segment {
	    /// <summary>
	    /// External Accession ID
	    /// User-Defined Table 0203 - Identifier type
	    /// </summary>
		public EI_DataType externalAccessionIdentifier { get; set; }

	    /// <summary>
	    /// Accession ID
	    /// User-Defined Table 0203 - Identifier type
	    /// </summary>
		public EI_DataType accessionIdentifier { get; set; }

	    /// <summary>
	    /// Container Identifier
	    /// User-Defined Table 0203 - Identifier type
	    /// </summary>
		public EI_DataType containerIdentifier { get; set; }

	    /// <summary>
	    /// Primary (parent) Container Identifier
	    /// User-Defined Table 0203 - Identifier type
	    /// </summary>
		public EI_DataType primaryParentContainerIdentifier { get; set; }

	    /// <summary>
	    /// Equipment Container Identifier
	    /// User-Defined Table 0203 - Identifier type
	    /// </summary>
		public EI_DataType equipmentContainerIdentifier { get; set; }

	    /// <summary>
	    /// Specimen Source
	    /// </summary>
		public String specimenSource { get; set; }

	    /// <summary>
	    /// Registration d/t TS
	    /// </summary>
		public DTM_DataType registrationDateTime { get; set; }

	    /// <summary>
	    /// Container Status
	    /// User-Defined Table 0370 - Specimen container status
	    /// </summary>
		public CWE_DataType containerStatus { get; set; }

    	/// <summary>
    	///  Carrier Type
    	/// User-Defined Table 0372 - Specimen carrier type
    	/// </summary>
		public CWE_DataType carrierType { get; set; }

    	/// <summary>
    	///  Carrier Identifier
    	/// User-Defined Table 0203 - Identifier type
    	/// </summary>
		public EI_DataType carrierIdentifier { get; set; }

    	/// <summary>
    	///  Position in Carrier
    	/// </summary>
		public NA_DataType positionInCarrier { get; set; }

    	/// <summary>
    	///  Tray Type
    	/// User-Defined Table 0373 - Specimen tray type
    	/// </summary>
		public CWE_DataType trayTypeSac { get; set; }

    	/// <summary>
    	///  Tray Identifier
    	/// User-Defined Table 0203 - Identifier type
    	/// </summary>
		public EI_DataType trayIdentifier { get; set; }

    	/// <summary>
    	///  Position in Tray
    	/// </summary>
		public NA_DataType positionInTray { get; set; }

    	/// <summary>
    	///  Location
    	/// User-Defined Table 0369 - Action Code
    	/// </summary>
		public CWE_DataType[] location { get; set; }

    	/// <summary>
    	///  Container Height
    	/// </summary>
		public NM_DataType containerHeight { get; set; }

    	/// <summary>
    	///  Container Diameter
    	/// </summary>
		public NM_DataType containerDiameter { get; set; }

    	/// <summary>
    	///  Barrier Delta
    	/// </summary>
		public NM_DataType barrierDelta { get; set; }

    	/// <summary>
    	///  Bottom Delta
    	/// </summary>
		public NM_DataType bottomDelta { get; set; }

    	/// <summary>
    	///  Container Height/Diameter/Delta Units
    	/// User-Defined Table 0638 - Product Units
    	/// </summary>
		public CWE_DataType containerHeightDiameterDeltaUnits { get; set; }

    	/// <summary>
    	///  Container Volume
    	/// </summary>
		public NM_DataType containerVolume { get; set; }

    	/// <summary>
    	///  Available Specimen Volume
    	/// </summary>
		public NM_DataType availableSpecimenVolume { get; set; }

    	/// <summary>
    	///  Initial Specimen Volume
    	/// </summary>
		public NM_DataType initialSpecimenVolume { get; set; }

    	/// <summary>
    	///  Volume Units
    	/// User-Defined Table 0638 - Product Units
    	/// </summary>
		public CWE_DataType volumeUnits { get; set; }

    	/// <summary>
    	///  Separator Type
    	/// User-Defined Table 0374 - Specimen separator type
    	/// </summary>
		public CWE_DataType separatorType { get; set; }

    	/// <summary>
    	///  Cap Type
    	/// User-Defined Table 0371 - Specimen cap
    	/// </summary>
		public CWE_DataType capType { get; set; }

    	/// <summary>
    	///  Additive
    	/// </summary>
		public CWE_DataType[] additive { get; set; }

    	/// <summary>
    	///  Specimen Component
    	/// 
    	/// User-Defined Table 0376 - Specimen component
    	/// User-Defined Table 0375 - Specimen Sub-ID scheme
    	/// </summary>
		public CWE_DataType specimenComponent { get; set; }

    	/// <summary>
    	///  Dilution Factor
    	/// </summary>
		public SN_DataType dilutionFactor { get; set; }

    	/// <summary>
    	///  Treatment
    	/// User-Defined Table 0377 - Specimen treatment
    	/// </summary>
		public CWE_DataType treatment { get; set; }

    	/// <summary>
    	///  Temperature
    	/// </summary>
		public SN_DataType temperature { get; set; }

    	/// <summary>
    	///  Hemolysis Index   
    	/// </summary>
		public NM_DataType hemolysisIndex { get; set; }

    	/// <summary>
    	///  Hemolysis Index Units 
    	/// User-Defined Table 0635 - Analyte units
    	
    	/// </summary>
		public CWE_DataType hemolysisIndexUnits { get; set; }

    	/// <summary>
    	///  Lipemia Index    
    	/// </summary>
		public NM_DataType lipemiaIndex { get; set; }

    	/// <summary>
    	///  Lipemia Index Units 
    	/// User-Defined Table 0635 - Analyte units
    	
    	/// </summary>
		public CWE_DataType lipemiaIndexUnits { get; set; }

    	/// <summary>
    	///  Icterus Index    
    	/// </summary>
		public NM_DataType icterusIndex { get; set; }

    	/// <summary>
    	///  Icterus Index Units 
    	/// User-Defined Table 0635 - Analyte units
    	
    	/// </summary>
		public CWE_DataType icterusIndexUnits { get; set; }

    	/// <summary>
    	///  Fibrin Index 
    	/// </summary>
		public NM_DataType fibrinIndex { get; set; }

    	/// <summary>
    	///  Fibrin Index Units 
    	/// User-Defined Table 0635 - Analyte units
    	/// </summary>
		public CWE_DataType fibrinIndexUnits { get; set; }

    	/// <summary>
    	///  System Induced Contaminants
    	/// User-Defined Table 0378 - System induced contaminants
    	/// </summary>
		public CWE_DataType[] systemInducedContaminants { get; set; }

    	/// <summary>
    	///  Drug Interference
    	/// User-Defined Table 0379 - Specimen interference
    	/// </summary>
		public CWE_DataType[] drugInterference { get; set; }

    	/// <summary>
    	///  Artificial blood
    	/// </summary>
		public CWE_DataType artificialBlood { get; set; }

    	/// <summary>
    	///  Special handling code
    	/// </summary>
		public CWE_DataType[] specialHandlingCode { get; set; }

    	/// <summary>
    	///  Other environmental factors
    	/// </summary>
		public CWE_DataType[] otherEnvironmentalFactors { get; set; }


		/// <summary>
		/// Initializes a new instance of the <see cref="SAC_Segment"/> class.
		/// </summary>
		public SAC_Segment () : base() {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SAC_Segment"/> class.
		/// </summary>
		/// <param name="str">String.</param>
		public SAC_Segment (string str) : base() {
			// The default set is the field separator '|' and the encoding characters in the order
			// component, repetition, escape and subcomponent. SegmentToString reads the repetition
			// character by position (encodingChars[REPETITION_SEPERATOR]), so this order must be kept.
			SegmentParser(str, '|', new char[] {'^','~','\\','&'});
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SAC_Segment"/> class.
		/// </summary>
		/// <param name="str">String.</param>
		/// <param name="fieldSeperator">Field seperator.</param>
		/// <param name="encodingChars">Encoding chars.</param>
		public SAC_Segment (string str, char fieldSeperator, char[] encodingChars) : base() {
			// The caller's encodingChars must use the same order as the default set, with the
			// repetition character at index 1, because SegmentToString reads it by position.
			SegmentParser(str, fieldSeperator, encodingChars);
		}

	    /// <summary>
	    /// Fills the properties from segment text. Index i of the split array maps to one property;
	    /// index 0 is externalAccessionIdentifier. Fields past index 43 are ignored.
	    /// </summary>
	    protected override void Parser(string str, char fieldSeperator, char[] encodingChars) {
			// These locals share names with the repeating properties. The arrays are assigned
			// through "this." after the loop, so these lists are not the properties themselves.
			List<CWE_DataType> location = new List<CWE_DataType>();
			List<CWE_DataType> additive = new List<CWE_DataType>();
			List<CWE_DataType> systemInducedContaminants = new List<CWE_DataType>();
			List<CWE_DataType> drugInterference = new List<CWE_DataType>();
			List<CWE_DataType> specialHandlingCode = new List<CWE_DataType>();
			List<CWE_DataType> otherEnvironmentalFactors = new List<CWE_DataType>();
			
			// The split array is expected to start with the first data field. Only then does index
			// 0 line up with externalAccessionIdentifier.
			string[] fields = RemoveSegHeadAndSplit(str, fieldSeperator);
			
			for(int i=0; i<fields.Length; i++){
				// An empty field leaves its property unchanged and adds nothing to a repeating
				// list. As a result, an absent field and an empty one parse the same way.
				if(fields[i] != ""){
						// Each field text, with its encoding characters, is handed to the
						// constructor of its data type; a repeating field is first split on the
						// repetition separator, one constructor per repetition. The false argument
						// is passed the same way for every type here and in SegmentToString.
						if (i == 0) { externalAccessionIdentifier = new EI_DataType(fields[i], encodingChars, false);
					}
						else if (i == 1) { accessionIdentifier = new EI_DataType(fields[i], encodingChars, false);
					}
						else if (i == 2) { containerIdentifier = new EI_DataType(fields[i], encodingChars, false);
					}
						else if (i == 3) { primaryParentContainerIdentifier = new EI_DataType(fields[i], encodingChars, false);
					}
						else if (i == 4) { equipmentContainerIdentifier = new EI_DataType(fields[i], encodingChars, false);
					}
						else if (i == 5) { specimenSource = fields[i];
					}
						else if (i == 6) { registrationDateTime = new DTM_DataType(fields[i], encodingChars, false);
					}
						else if (i == 7) { containerStatus = new CWE_DataType(fields[i], encodingChars, false);
					}
						else if (i == 8) { carrierType = new CWE_DataType(fields[i], encodingChars, false);
					}
						else if (i == 9) { carrierIdentifier = new EI_DataType(fields[i], encodingChars, false);
					}
						else if (i == 10) { positionInCarrier = new NA_DataType(fields[i], encodingChars, false);
					}
						else if (i == 11) { trayTypeSac = new CWE_DataType(fields[i], encodingChars, false);
					}
						else if (i == 12) { trayIdentifier = new EI_DataType(fields[i], encodingChars, false);
					}
						else if (i == 13) { positionInTray = new NA_DataType(fields[i], encodingChars, false);
					}
						else if (i == 14) { foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) location.Add(new CWE_DataType(rep, encodingChars, false));
				}
						else if (i == 15) { containerHeight = new NM_DataType(fields[i], encodingChars, false);
					}
						else if (i == 16) { containerDiameter = new NM_DataType(fields[i], encodingChars, false);
					}
						else if (i == 17) { barrierDelta = new NM_DataType(fields[i], encodingChars, false);
					}
						else if (i == 18) { bottomDelta = new NM_DataType(fields[i], encodingChars, false);
					}
						else if (i == 19) { containerHeightDiameterDeltaUnits = new CWE_DataType(fields[i], encodingChars, false);
					}
						else if (i == 20) { containerVolume = new NM_DataType(fields[i], encodingChars, false);
					}
						else if (i == 21) { availableSpecimenVolume = new NM_DataType(fields[i], encodingChars, false);
					}
						else if (i == 22) { initialSpecimenVolume = new NM_DataType(fields[i], encodingChars, false);
					}
						else if (i == 23) { volumeUnits = new CWE_DataType(fields[i], encodingChars, false);
					}
						else if (i == 24) { separatorType = new CWE_DataType(fields[i], encodingChars, false);
					}
						else if (i == 25) { capType = new CWE_DataType(fields[i], encodingChars, false);
					}
						else if (i == 26) { foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) additive.Add(new CWE_DataType(rep, encodingChars, false));
				}
						else if (i == 27) { specimenComponent = new CWE_DataType(fields[i], encodingChars, false);
					}
						else if (i == 28) { dilutionFactor = new SN_DataType(fields[i], encodingChars, false);
					}
						else if (i == 29) { treatment = new CWE_DataType(fields[i], encodingChars, false);
					}
						else if (i == 30) { temperature = new SN_DataType(fields[i], encodingChars, false);
					}
						else if (i == 31) { hemolysisIndex = new NM_DataType(fields[i], encodingChars, false);
					}
						else if (i == 32) { hemolysisIndexUnits = new CWE_DataType(fields[i], encodingChars, false);
					}
						else if (i == 33) { lipemiaIndex = new NM_DataType(fields[i], encodingChars, false);
					}
						else if (i == 34) { lipemiaIndexUnits = new CWE_DataType(fields[i], encodingChars, false);
					}
						else if (i == 35) { icterusIndex = new NM_DataType(fields[i], encodingChars, false);
					}
						else if (i == 36) { icterusIndexUnits = new CWE_DataType(fields[i], encodingChars, false);
					}
						else if (i == 37) { fibrinIndex = new NM_DataType(fields[i], encodingChars, false);
					}
						else if (i == 38) { fibrinIndexUnits = new CWE_DataType(fields[i], encodingChars, false);
					}
						else if (i == 39) { foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) systemInducedContaminants.Add(new CWE_DataType(rep, encodingChars, false));
				}
						else if (i == 40) { foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) drugInterference.Add(new CWE_DataType(rep, encodingChars, false));
				}
						else if (i == 41) { artificialBlood = new CWE_DataType(fields[i], encodingChars, false);
					}
						else if (i == 42) { foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) specialHandlingCode.Add(new CWE_DataType(rep, encodingChars, false));
				}
						else if (i == 43) { foreach (string rep in fields[i].Split(encodingChars[REPETITION_SEPERATOR])) otherEnvironmentalFactors.Add(new CWE_DataType(rep, encodingChars, false));
				}
				
				}
			}

	       		// The repeating properties are always replaced with new arrays after a parse. Each
	       		// array is empty, never null, when its field was missing or empty, and an earlier
	       		// value is discarded.
	       		this.location = location.ToArray();
	       		this.additive = additive.ToArray();
	       		this.systemInducedContaminants = systemInducedContaminants.ToArray();
	       		this.drugInterference = drugInterference.ToArray();
	       		this.specialHandlingCode = specialHandlingCode.ToArray();
	       		this.otherEnvironmentalFactors = otherEnvironmentalFactors.ToArray();
	       		}
	/// <summary>
	/// Rebuilds the segment text from the properties in field order, using the given separator and
	/// encoding characters. Any property may be null.
	/// </summary>
	protected override string SegmentToString(char fieldSeperator, char[] encodingChars) {
        StringBuilder retVal = new StringBuilder();
        StringBuilder temp = new StringBuilder();
		// The builder starts with the segment name and one field separator, so the first field is
		// written with no separator of its own; every later field writes its separator before its
		// value.
		char c = fieldSeperator;		retVal.Append("SAC" + c);

		// temp holds field separators still waiting to be written. A null field only adds its
		// separator to temp, and temp is copied into retVal when a later field has a value.
		// Separators after the last present field are therefore never written, so the text has no
		// trailing empty fields. Example: with only accessionIdentifier set to "A1", the result is
		// "SAC||A1".
		if (externalAccessionIdentifier != null) { temp.Append(externalAccessionIdentifier.ToString(encodingChars, false)); retVal.Append(temp); temp = new StringBuilder(); }
		// Every field from here on follows the same pattern, so the position of each statement
		// sets the field number in the output. Reordering, inserting or removing a line shifts
		// every later field and must match the index order in Parser.
		if (accessionIdentifier != null) { temp.Append(c);temp.Append(accessionIdentifier.ToString(encodingChars, false)); retVal.Append(temp); temp = new StringBuilder(); } else { temp.Append(c); }
		if (containerIdentifier != null) { temp.Append(c);temp.Append(containerIdentifier.ToString(encodingChars, false)); retVal.Append(temp); temp = new StringBuilder(); } else { temp.Append(c); }
		if (primaryParentContainerIdentifier != null) { temp.Append(c);temp.Append(primaryParentContainerIdentifier.ToString(encodingChars, false)); retVal.Append(temp); temp = new StringBuilder(); } else { temp.Append(c); }
		if (equipmentContainerIdentifier != null) { temp.Append(c);temp.Append(equipmentContainerIdentifier.ToString(encodingChars, false)); retVal.Append(temp); temp = new StringBuilder(); } else { temp.Append(c); }
    	// specimenSource is a plain string and is written exactly as stored; no encoding
    	// characters are applied to it.
    	if (specimenSource != null) { temp.Append(c);temp.Append(specimenSource); retVal.Append(temp); temp = new StringBuilder(); } else { temp.Append(c); }
		if (registrationDateTime != null) { temp.Append(c);temp.Append(registrationDateTime.ToString(encodingChars, false)); retVal.Append(temp); temp = new StringBuilder(); } else { temp.Append(c); }
		if (containerStatus != null) { temp.Append(c);temp.Append(containerStatus.ToString(encodingChars, false)); retVal.Append(temp); temp = new StringBuilder(); } else { temp.Append(c); }
		if (carrierType != null) { temp.Append(c);temp.Append(carrierType.ToString(encodingChars, false)); retVal.Append(temp); temp = new StringBuilder(); } else { temp.Append(c); }
		if (carrierIdentifier != null) { temp.Append(c);temp.Append(carrierIdentifier.ToString(encodingChars, false)); retVal.Append(temp); temp = new StringBuilder(); } else { temp.Append(c); }
		if (positionInCarrier != null) { temp.Append(c);temp.Append(positionInCarrier.ToString(encodingChars, false)); retVal.Append(temp); temp = new StringBuilder(); } else { temp.Append(c); }
		if (trayTypeSac != null) { temp.Append(c);temp.Append(trayTypeSac.ToString(encodingChars, false)); retVal.Append(temp); temp = new StringBuilder(); } else { temp.Append(c); }
		if (trayIdentifier != null) { temp.Append(c);temp.Append(trayIdentifier.ToString(encodingChars, false)); retVal.Append(temp); temp = new StringBuilder(); } else { temp.Append(c); }
		if (positionInTray != null) { temp.Append(c);temp.Append(positionInTray.ToString(encodingChars, false)); retVal.Append(temp); temp = new StringBuilder(); } else { temp.Append(c); }
		// A repeating field with at least one entry first flushes the pending separators and its
		// own separator. It then joins the entries with encodingChars[REPETITION_SEPERATOR], the second encoding
		// character ('~' in the default set). A null or empty array is treated like any absent
		// field and only adds a pending separator.
		if (location != null && location.Count() > 0) { temp.Append(c); retVal.Append(temp); temp = new StringBuilder(); foreach (CWE_DataType x in location) { if (temp.Length != 0) temp.Append(encodingChars[REPETITION_SEPERATOR]); temp.Append(x.ToString(encodingChars, false)); } retVal.Append(temp); temp=new StringBuilder(); } else { temp.Append(c); }
		if (containerHeight != null) { temp.Append(c);temp.Append(containerHeight.ToString(encodingChars, false)); retVal.Append(temp); temp = new StringBuilder(); } else { temp.Append(c); }
		if (containerDiameter != null) { temp.Append(c);temp.Append(containerDiameter.ToString(encodingChars, false)); retVal.Append(temp); temp = new StringBuilder(); } else { temp.Append(c); }
		if (barrierDelta != null) { temp.Append(c);temp.Append(barrierDelta.ToString(encodingChars, false)); retVal.Append(temp); temp = new StringBuilder(); } else { temp.Append(c); }
		if (bottomDelta != null) { temp.Append(c);temp.Append(bottomDelta.ToString(encodingChars, false)); retVal.Append(temp); temp = new StringBuilder(); } else { temp.Append(c); }
		if (containerHeightDiameterDeltaUnits != null) { temp.Append(c);temp.Append(containerHeightDiameterDeltaUnits.ToString(encodingChars, false)); retVal.Append(temp); temp = new StringBuilder(); } else { temp.Append(c); }
		if (containerVolume != null) { temp.Append(c);temp.Append(containerVolume.ToString(encodingChars, false)); retVal.Append(temp); temp = new StringBuilder(); } else { temp.Append(c); }
		if (availableSpecimenVolume != null) { temp.Append(c);temp.Append(availableSpecimenVolume.ToString(encodingChars, false)); retVal.Append(temp); temp = new StringBuilder(); } else { temp.Append(c); }
		if (initialSpecimenVolume != null) { temp.Append(c);temp.Append(initialSpecimenVolume.ToString(encodingChars, false)); retVal.Append(temp); temp = new StringBuilder(); } else { temp.Append(c); }
		if (volumeUnits != null) { temp.Append(c);temp.Append(volumeUnits.ToString(encodingChars, false)); retVal.Append(temp); temp = new StringBuilder(); } else { temp.Append(c); }
		if (separatorType != null) { temp.Append(c);temp.Append(separatorType.ToString(encodingChars, false)); retVal.Append(temp); temp = new StringBuilder(); } else { temp.Append(c); }
		if (capType != null) { temp.Append(c);temp.Append(capType.ToString(encodingChars, false)); retVal.Append(temp); temp = new StringBuilder(); } else { temp.Append(c); }
		if (additive != null && additive.Count() > 0) { temp.Append(c); retVal.Append(temp); temp = new StringBuilder(); foreach (CWE_DataType x in additive) { if (temp.Length != 0) temp.Append(encodingChars[REPETITION_SEPERATOR]); temp.Append(x.ToString(encodingChars, false)); } retVal.Append(temp); temp=new StringBuilder(); } else { temp.Append(c); }
		if (specimenComponent != null) { temp.Append(c);temp.Append(specimenComponent.ToString(encodingChars, false)); retVal.Append(temp); temp = new StringBuilder(); } else { temp.Append(c); }
		if (dilutionFactor != null) { temp.Append(c);temp.Append(dilutionFactor.ToString(encodingChars, false)); retVal.Append(temp); temp = new StringBuilder(); } else { temp.Append(c); }
		if (treatment != null) { temp.Append(c);temp.Append(treatment.ToString(encodingChars, false)); retVal.Append(temp); temp = new StringBuilder(); } else { temp.Append(c); }
		if (temperature != null) { temp.Append(c);temp.Append(temperature.ToString(encodingChars, false)); retVal.Append(temp); temp = new StringBuilder(); } else { temp.Append(c); }
		if (hemolysisIndex != null) { temp.Append(c);temp.Append(hemolysisIndex.ToString(encodingChars, false)); retVal.Append(temp); temp = new StringBuilder(); } else { temp.Append(c); }
		if (hemolysisIndexUnits != null) { temp.Append(c);temp.Append(hemolysisIndexUnits.ToString(encodingChars, false)); retVal.Append(temp); temp = new StringBuilder(); } else { temp.Append(c); }
		if (lipemiaIndex != null) { temp.Append(c);temp.Append(lipemiaIndex.ToString(encodingChars, false)); retVal.Append(temp); temp = new StringBuilder(); } else { temp.Append(c); }
		if (lipemiaIndexUnits != null) { temp.Append(c);temp.Append(lipemiaIndexUnits.ToString(encodingChars, false)); retVal.Append(temp); temp = new StringBuilder(); } else { temp.Append(c); }
		if (icterusIndex != null) { temp.Append(c);temp.Append(icterusIndex.ToString(encodingChars, false)); retVal.Append(temp); temp = new StringBuilder(); } else { temp.Append(c); }
		if (icterusIndexUnits != null) { temp.Append(c);temp.Append(icterusIndexUnits.ToString(encodingChars, false)); retVal.Append(temp); temp = new StringBuilder(); } else { temp.Append(c); }
		if (fibrinIndex != null) { temp.Append(c);temp.Append(fibrinIndex.ToString(encodingChars, false)); retVal.Append(temp); temp = new StringBuilder(); } else { temp.Append(c); }
		if (fibrinIndexUnits != null) { temp.Append(c);temp.Append(fibrinIndexUnits.ToString(encodingChars, false)); retVal.Append(temp); temp = new StringBuilder(); } else { temp.Append(c); }
		if (systemInducedContaminants != null && systemInducedContaminants.Count() > 0) { temp.Append(c); retVal.Append(temp); temp = new StringBuilder(); foreach (CWE_DataType x in systemInducedContaminants) { if (temp.Length != 0) temp.Append(encodingChars[REPETITION_SEPERATOR]); temp.Append(x.ToString(encodingChars, false)); } retVal.Append(temp); temp=new StringBuilder(); } else { temp.Append(c); }
		if (drugInterference != null && drugInterference.Count() > 0) { temp.Append(c); retVal.Append(temp); temp = new StringBuilder(); foreach (CWE_DataType x in drugInterference) { if (temp.Length != 0) temp.Append(encodingChars[REPETITION_SEPERATOR]); temp.Append(x.ToString(encodingChars, false)); } retVal.Append(temp); temp=new StringBuilder(); } else { temp.Append(c); }
		if (artificialBlood != null) { temp.Append(c);temp.Append(artificialBlood.ToString(encodingChars, false)); retVal.Append(temp); temp = new StringBuilder(); } else { temp.Append(c); }
		if (specialHandlingCode != null && specialHandlingCode.Count() > 0) { temp.Append(c); retVal.Append(temp); temp = new StringBuilder(); foreach (CWE_DataType x in specialHandlingCode) { if (temp.Length != 0) temp.Append(encodingChars[REPETITION_SEPERATOR]); temp.Append(x.ToString(encodingChars, false)); } retVal.Append(temp); temp=new StringBuilder(); } else { temp.Append(c); }
		if (otherEnvironmentalFactors != null && otherEnvironmentalFactors.Count() > 0) { temp.Append(c); retVal.Append(temp); temp = new StringBuilder(); foreach (CWE_DataType x in otherEnvironmentalFactors) { if (temp.Length != 0) temp.Append(encodingChars[REPETITION_SEPERATOR]); temp.Append(x.ToString(encodingChars, false)); } retVal.Append(temp); temp=new StringBuilder(); } else { temp.Append(c); }

        // The result holds no segment terminator; any text after the last present field is left
        // off.
        return retVal.ToString();
      }

    }
}
