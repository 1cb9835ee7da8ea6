/*
 * Turns raw HL7 v2 text into a typed message object by classifying its header. HL7MessageParse
 * passes the text to IdentifyMessageType, which parses the first line as an MSH segment, reads its
 * message-type field, compares the structure component with literal names and, when none matches,
 * looks up the "code^event" pair in private static arrays. The integer found selects one
 * constructor in the switch, and 0 yields null. Each nonzero code from 1 to 175 has one name
 * check, one array and one case, kept aligned by hand. System.Linq supplies the Contains calls on
 * those string arrays.
 */
using System.Linq;
using HL7.Segments;
using HL7.Messages;
using HL7.DataTypes;

namespace HL7.Core
{
    /// <summary>
    /// Holds the numeric message-type codes and the default encoding characters. Also maps an HL7
    /// v2 header to a type code and builds the typed message object for that code.
    /// </summary>
    public class HL7
    {
        /// <summary>
        /// Type codes run from 0 to 175 without gaps, and each value is used once among the type
        /// codes. 0 is reserved for an unrecognised message and is what both lookups return on
        /// failure. The four separator indices reuse the values 0 to 3, so they are a separate set
        /// and must not be compared against a message type code. A new type needs a new number
        /// here, a name check or array entry in the lookups, and a case in HL7MessageParse.
        /// </summary>
        public const int 
        INVALID_MESSAGE_TYPE = 0,
        ACK_TYPE = 1,
        ADT_A01_TYPE = 2,
        ADT_A12_TYPE = 3,
        ADT_A54_TYPE = 4,
        ADT_A09_TYPE = 5,
        ADT_A16_TYPE = 6,
        ADT_A15_TYPE = 7,
        ADT_A05_TYPE = 8,
        ADT_A43_TYPE = 9,
        ADT_A44_TYPE = 10,
        ADT_A21_TYPE = 11,
        ADT_A24_TYPE = 12,
        ADT_A52_TYPE = 13,
        ADT_A50_TYPE = 14,
        ADT_A61_TYPE = 15,
        ADT_A17_TYPE = 16,
        ADT_A20_TYPE = 17,
        ADT_A39_TYPE = 18,
        ADT_A02_TYPE = 19,
        ADT_A03_TYPE = 20,
        ADT_A37_TYPE = 21,
        ADT_A45_TYPE = 22,
        ADT_A38_TYPE = 23,
        ADT_A06_TYPE = 24,
        BAR_P10_TYPE = 25,
        BAR_P12_TYPE = 26,
        BAR_P06_TYPE = 27,
        BAR_P05_TYPE = 28,
        BAR_P02_TYPE = 29,
        BAR_P01_TYPE = 30,
        BPS_O29_TYPE = 31,
        BRP_O30_TYPE = 32,
        BRT_O32_TYPE = 33,
        BTS_O31_TYPE = 34,
        CCF_I22_TYPE = 35,
        CCI_I22_TYPE = 36,
        CCM_I21_TYPE = 37,
        CCQ_I19_TYPE = 38,
        CCR_I16_TYPE = 39,
        CCU_I20_TYPE = 40,
        CQU_I19_TYPE = 41,
        CRM_C01_TYPE = 42,
        CSU_C09_TYPE = 43,
        DFT_P11_TYPE = 44,
        DFT_P03_TYPE = 45,
        EAC_U07_TYPE = 46,
        EAN_U09_TYPE = 47,
        EAR_U08_TYPE = 48,
        EHC_E12_TYPE = 49,
        EHC_E13_TYPE = 50,
        EHC_E15_TYPE = 51,
        EHC_E01_TYPE = 52,
        EHC_E10_TYPE = 53,
        EHC_E04_TYPE = 54,
        EHC_E20_TYPE = 55,
        EHC_E24_TYPE = 56,
        EHC_E02_TYPE = 57,
        EHC_E21_TYPE = 58,
        ESR_U02_TYPE = 59,
        ESU_U01_TYPE = 60,
        INR_U06_TYPE = 61,
        INU_U05_TYPE = 62,
        LSU_U12_TYPE = 63,
        MDM_T02_TYPE = 64,
        MDM_T01_TYPE = 65,
        MFK_M01_TYPE = 66,
        MFN_M09_TYPE = 67,
        MFN_M13_TYPE = 68,
        MFN_M10_TYPE = 69,
        MFN_M02_TYPE = 70,
        MFN_M15_TYPE = 71,
        MFN_M16_TYPE = 72,
        MFN_M08_TYPE = 73,
        MFN_M04_TYPE = 74,
        MFN_M05_TYPE = 75,
        MFN_M06_TYPE = 76,
        MFN_M12_TYPE = 77,
        MFN_M11_TYPE = 78,
        MFN_M07_TYPE = 79,
        NMD_N02_TYPE = 80,
        OMB_O27_TYPE = 81,
        OMD_O03_TYPE = 82,
        OMG_O19_TYPE = 83,
        OMI_O23_TYPE = 84,
        OML_O33_TYPE = 85,
        OML_O39_TYPE = 86,
        OML_O21_TYPE = 87,
        OML_O35_TYPE = 88,
        OMN_O07_TYPE = 89,
        OMP_O09_TYPE = 90,
        OMS_O05_TYPE = 91,
        OPL_O37_TYPE = 92,
        OPR_O38_TYPE = 93,
        OPU_R25_TYPE = 94,
        ORB_O28_TYPE = 95,
        ORD_O04_TYPE = 96,
        ORG_O20_TYPE = 97,
        ORI_O24_TYPE = 98,
        ORL_O36_TYPE = 99,
        ORL_O34_TYPE = 100,
        ORL_O22_TYPE = 101,
        ORL_O40_TYPE = 102,
        ORN_O08_TYPE = 103,
        ORP_O10_TYPE = 104,
        ORS_O06_TYPE = 105,
        ORU_R30_TYPE = 106,
        ORU_R01_TYPE = 107,
        OSM_R26_TYPE = 108,
        OUL_R23_TYPE = 109,
        OUL_R24_TYPE = 110,
        OUL_R22_TYPE = 111,
        PEX_P07_TYPE = 112,
        PGL_PC6_TYPE = 113,
        RQI_I01_TYPE = 114,
        PMU_B04_TYPE = 115,
        PMU_B03_TYPE = 116,
        PMU_B01_TYPE = 117,
        PMU_B07_TYPE = 118,
        PMU_B08_TYPE = 119,
        PPG_PCG_TYPE = 120,
        PPP_PCB_TYPE = 121,
        PPR_PC1_TYPE = 122,
        PPT_PCL_TYPE = 123,
        PPV_PCA_TYPE = 124,
        PRR_PC5_TYPE = 125,
        PTR_PCF_TYPE = 126,
        QBP_E03_TYPE = 127,
        QBP_Q21_TYPE = 128,
        QBP_E22_TYPE = 129,
        QBP_Q11_TYPE = 130,
        QCN_J01_TYPE = 131,
        QRY_PC4_TYPE = 132,
        RAS_O17_TYPE = 133,
        RCI_I05_TYPE = 134,
        RCL_I06_TYPE = 135,
        RDE_O11_TYPE = 136,
        RDR_RDR_TYPE = 137,
        RDS_O13_TYPE = 138,
        RDY_K15_TYPE = 139,
        REF_I12_TYPE = 140,
        RGV_O15_TYPE = 141,
        RPA_I08_TYPE = 142,
        RPI_I04_TYPE = 143,
        RPI_I01_TYPE = 144,
        RPL_I02_TYPE = 145,
        RPR_I03_TYPE = 146,
        RQA_I08_TYPE = 147,
        RQC_I05_TYPE = 148,
        RQP_I04_TYPE = 149,
        RRA_O18_TYPE = 150,
        RRD_O14_TYPE = 151,
        RRE_O12_TYPE = 152,
        RRG_O16_TYPE = 153,
        RRI_I12_TYPE = 154,
        RSP_K23_TYPE = 155,
        RSP_K25_TYPE = 156,
        RSP_E22_TYPE = 157,
        RSP_K32_TYPE = 158,
        RSP_K22_TYPE = 159,
        RSP_E03_TYPE = 160,
        RSP_K31_TYPE = 161,
        RSP_K21_TYPE = 162,
        RTB_K13_TYPE = 163,
        SDR_S32_TYPE = 164,
        SDR_S31_TYPE = 165,
        SIU_S12_TYPE = 166,
        SLR_S28_TYPE = 167,
        SRM_S01_TYPE = 168,
        SRR_S01_TYPE = 169,
        SSR_U04_TYPE = 170,
        SSU_U03_TYPE = 171,
        STC_S33_TYPE = 172,
        TCU_U10_TYPE = 173,
        UDM_Q05_TYPE = 174,
        VXU_V04_TYPE = 175,
        COMPONENT_SEPERATOR = 0,
        REPETITION_SEPERATOR = 1,
        ESCAPE_CHAR = 2,
        SUBCOMPONENT_SEPERATOR = 3;

        /// <summary>
        /// These are the standard HL7 v2 encoding characters, for use when a message does not
        /// declare its own in MSH-1 and MSH-2.
        /// </summary>
        public const char DEFAULT_COMPONENT_SEPERATOR = '^';
        /// <summary>
        /// The repetition character sits at index 1, REPETITION_SEPERATOR. None of the shown
        /// parsers looks it up by that index, but SI_DataType splits on the whole encoding array,
        /// so a '~' ends a sequence id just as '^' does: with the defaults, "4~5" stores "4".
        /// </summary>
        public const char DEFAULT_REPETITION_SEPERATOR = '~';
        /// <summary>
        /// The C# literal '\\' is a single backslash at index 2, ESCAPE_CHAR. ICD_DataType and
        /// RMC_DataType split only on '^' or '&amp;', so a backslash stays inside their pieces,
        /// whereas SI_DataType splits on it like any other encoding character.
        /// </summary>
        public const char DEFAULT_ESCAPE_CHAR = '\\';
        /// <summary>
        /// Index 3, SUBCOMPONENT_SEPERATOR. A composite parsed with isSubcomponent true splits on
        /// this character instead of '^'. RMC_DataType at top level splits "a&amp;b^c" on '^' only
        /// and hands "a&amp;b" whole to CWE_DataType with isSubcomponent true.
        /// </summary>
        public const char DEFAULT_SUBCOMPONENT_SEPERATOR = '&';
        /// <summary>
        /// The field separator is kept out of DEFAULT_ENCODING_CHARS, so indexing that array with 0
        /// to 3 never yields '|', and SI_DataType, which splits on the whole array, leaves a '|'
        /// inside its value.
        /// </summary>
        public const char DEFAULT_FIELD_SEPERATOR = '|';
        /// <summary>
        /// Element order must match the index constants: '^' at COMPONENT_SEPERATOR 0, '~' at 1,
        /// '\\' at 2, '&amp;' at SUBCOMPONENT_SEPERATOR 3. Parsers pick their separator as
        /// encodingChars[index], so swapping two elements would make ICD_DataType and RMC_DataType
        /// split and join on the wrong character. The shown constructors that take no encoding
        /// characters build a literal array with the same four characters in the same order rather
        /// than reading this field.
        /// </summary>
        public static readonly char[] DEFAULT_ENCODING_CHARS = { DEFAULT_COMPONENT_SEPERATOR, DEFAULT_REPETITION_SEPERATOR, DEFAULT_ESCAPE_CHAR, DEFAULT_SUBCOMPONENT_SEPERATOR };

        /// <summary>
        /// The second field of an MSH segment, a HL7 message, will start with message type name.  I.E. ACK^S25^ACK.  This function goes through each message type
        /// until one is located.  If not located it will return a 0.  Each message type is established with a constant, I.E. ACK is const int ACK_TYPE, so use this constant
        /// 
        /// msg        the message that you would like to identify its type
        /// </summary>
        public static int IdentifyMessageType(string msg)
        {
            // Splits on both carriage return and line feed, so the header is found whether
            // segments end in CR, LF or CRLF. CRLF leaves empty entries between segments, but only
            // the first element is read. If the message begins with a line break, that first
            // element is empty.
            string[] msgSeg = msg.Split('\r', '\n');

            // The MSH segment must be the first line of the message, because only element 0 is
            // parsed as the header.
            return IdentifyMessageType(new MSH_Segment(msgSeg[0]));
        }

        /// <summary>
        /// Reads the message-type field (MSH-9) from a parsed header and classifies it.
        /// </summary>
        public static int IdentifyMessageType(MSH_Segment msh)
        {
            // The field is passed as it is. The MSG overload reads msg.messageStructure without
            // first checking msg, so a null messageType here surfaces as a NullReferenceException
            // there rather than as INVALID_MESSAGE_TYPE.
            return IdentifyMessageType(msh.messageType);
        }

        /// <summary>
        /// Classifies an MSH-9 value. The structure component is tried first, then the message code
        /// plus trigger event. Returns INVALID_MESSAGE_TYPE when neither is recognised.
        /// </summary>
        public static int IdentifyMessageType(MSG_DataType msg)
        {
            // Starts empty so that a header with no structure field matches none of the names
            // below and goes straight to the code-plus-event lookup.
            string temp = "";
            // The structure component is optional in a header, so a null value is treated the same
            // as an empty one.
            if (msg.messageStructure != null)
                temp = msg.messageStructure.originalDataTypeText;

            // These are exact, case-sensitive string comparisons on the structure name as written
            // in the header. A lower-case "adt_a01" matches nothing here and falls through to the
            // code-plus-event lookup. The first match returns, so the order of these checks only
            // matters if two checks test the same name.
            if (temp == "ACK")
                return ACK_TYPE;
            // Only a structure other than "ACK" gets this far. A header "ACK^S25^ACK" has already
            // returned ACK_TYPE on its structure, while "ACK^S25" with no structure reaches the
            // fallback, where "ACK^S25" is in no array and the result is INVALID_MESSAGE_TYPE. The
            // structure route therefore accepts events that the array route does not.
            if (temp == "ADT_A01")
                return ADT_A01_TYPE;
            // A listed structure decides the result without reading the event. "ADT^A08^ADT_A12"
            // returns ADT_A12_TYPE, 3, here, although the array route would map "ADT^A08" to
            // ADT_A01_TYPE, 2. Only when the structure is absent or unlisted does the event affect
            // the code.
            if (temp == "ADT_A12")
                return ADT_A12_TYPE;
            if (temp == "ADT_A54")
                return ADT_A54_TYPE;
            if (temp == "ADT_A09")
                return ADT_A09_TYPE;
            if (temp == "ADT_A16")
                return ADT_A16_TYPE;
            if (temp == "ADT_A15")
                return ADT_A15_TYPE;
            if (temp == "ADT_A05")
                return ADT_A05_TYPE;
            if (temp == "ADT_A43")
                return ADT_A43_TYPE;
            if (temp == "ADT_A44")
                return ADT_A44_TYPE;
            if (temp == "ADT_A21")
                return ADT_A21_TYPE;
            if (temp == "ADT_A24")
                return ADT_A24_TYPE;
            if (temp == "ADT_A52")
                return ADT_A52_TYPE;
            if (temp == "ADT_A50")
                return ADT_A50_TYPE;
            if (temp == "ADT_A61")
                return ADT_A61_TYPE;
            if (temp == "ADT_A17")
                return ADT_A17_TYPE;
            if (temp == "ADT_A20")
                return ADT_A20_TYPE;
            // A header with structure ADT_A39 returns 18 here whatever its event. Without a
            // structure, "ADT^A39" is not in the ADT_A39 array, which holds A40, A41 and A42, so
            // the same code and event alone give INVALID_MESSAGE_TYPE.
            if (temp == "ADT_A39")
                return ADT_A39_TYPE;
            if (temp == "ADT_A02")
                return ADT_A02_TYPE;
            if (temp == "ADT_A03")
                return ADT_A03_TYPE;
            if (temp == "ADT_A37")
                return ADT_A37_TYPE;
            if (temp == "ADT_A45")
                return ADT_A45_TYPE;
            if (temp == "ADT_A38")
                return ADT_A38_TYPE;
            if (temp == "ADT_A06")
                return ADT_A06_TYPE;
            // The remaining checks follow the same sequence as the constants from BAR_P10, 25,
            // onward, and the arrays and the switch cases below use that sequence too. A new type
            // inserted at the same place in all four lists can then be checked against its
            // neighbours by eye.
            if (temp == "BAR_P10")
                return BAR_P10_TYPE;
            if (temp == "BAR_P12")
                return BAR_P12_TYPE;
            if (temp == "BAR_P06")
                return BAR_P06_TYPE;
            if (temp == "BAR_P05")
                return BAR_P05_TYPE;
            if (temp == "BAR_P02")
                return BAR_P02_TYPE;
            if (temp == "BAR_P01")
                return BAR_P01_TYPE;
            if (temp == "BPS_O29")
                return BPS_O29_TYPE;
            if (temp == "BRP_O30")
                return BRP_O30_TYPE;
            if (temp == "BRT_O32")
                return BRT_O32_TYPE;
            if (temp == "BTS_O31")
                return BTS_O31_TYPE;
            // CCF_I22 and CCI_I22 share the event I22 and differ only in the code part, so each
            // needs its own comparison and they give different results, 35 and 36.
            if (temp == "CCF_I22")
                return CCF_I22_TYPE;
            if (temp == "CCI_I22")
                return CCI_I22_TYPE;
            if (temp == "CCM_I21")
                return CCM_I21_TYPE;
            if (temp == "CCQ_I19")
                return CCQ_I19_TYPE;
            if (temp == "CCR_I16")
                return CCR_I16_TYPE;
            if (temp == "CCU_I20")
                return CCU_I20_TYPE;
            if (temp == "CQU_I19")
                return CQU_I19_TYPE;
            if (temp == "CRM_C01")
                return CRM_C01_TYPE;
            if (temp == "CSU_C09")
                return CSU_C09_TYPE;
            if (temp == "DFT_P11")
                return DFT_P11_TYPE;
            if (temp == "DFT_P03")
                return DFT_P03_TYPE;
            if (temp == "EAC_U07")
                return EAC_U07_TYPE;
            if (temp == "EAN_U09")
                return EAN_U09_TYPE;
            if (temp == "EAR_U08")
                return EAR_U08_TYPE;
            // The ten EHC structures map to codes 49 to 58, and each EHC array holds only its own
            // pair, so an EHC header gives the same code whether it is classified by structure or
            // by code and event.
            if (temp == "EHC_E12")
                return EHC_E12_TYPE;
            if (temp == "EHC_E13")
                return EHC_E13_TYPE;
            if (temp == "EHC_E15")
                return EHC_E15_TYPE;
            if (temp == "EHC_E01")
                return EHC_E01_TYPE;
            if (temp == "EHC_E10")
                return EHC_E10_TYPE;
            if (temp == "EHC_E04")
                return EHC_E04_TYPE;
            if (temp == "EHC_E20")
                return EHC_E20_TYPE;
            if (temp == "EHC_E24")
                return EHC_E24_TYPE;
            if (temp == "EHC_E02")
                return EHC_E02_TYPE;
            if (temp == "EHC_E21")
                return EHC_E21_TYPE;
            if (temp == "ESR_U02")
                return ESR_U02_TYPE;
            if (temp == "ESU_U01")
                return ESU_U01_TYPE;
            if (temp == "INR_U06")
                return INR_U06_TYPE;
            if (temp == "INU_U05")
                return INU_U05_TYPE;
            // A structure of LSU_U12 gives 63. Without one, both "LSU^U12" and "LSR^U13" reach the
            // same 63 through the LSU_U12 array, so either code is built as an LSU_U12_Message.
            if (temp == "LSU_U12")
                return LSU_U12_TYPE;
            // Structure MDM_T02 returns 64 whatever the event, so "MDM^T03^MDM_T02" becomes
            // MDM_T02_TYPE here even though the array route files T03 under MDM_T01, 65.
            if (temp == "MDM_T02")
                return MDM_T02_TYPE;
            if (temp == "MDM_T01")
                return MDM_T01_TYPE;
            // A header naming structure MFK_M01 returns 66 here. This check is the only route for
            // event M01: "MFK^M01" is absent from the MFK_M01 array, which lists M02 and M04 to
            // M17, so without the structure that pair ends as INVALID_MESSAGE_TYPE.
            if (temp == "MFK_M01")
                return MFK_M01_TYPE;
            // The thirteen MFN structures take codes 67 to 79, and each has a one-entry array
            // holding its own pair, so an MFN header classifies the same with or without a
            // structure.
            if (temp == "MFN_M09")
                return MFN_M09_TYPE;
            if (temp == "MFN_M13")
                return MFN_M13_TYPE;
            if (temp == "MFN_M10")
                return MFN_M10_TYPE;
            if (temp == "MFN_M02")
                return MFN_M02_TYPE;
            if (temp == "MFN_M15")
                return MFN_M15_TYPE;
            if (temp == "MFN_M16")
                return MFN_M16_TYPE;
            if (temp == "MFN_M08")
                return MFN_M08_TYPE;
            if (temp == "MFN_M04")
                return MFN_M04_TYPE;
            if (temp == "MFN_M05")
                return MFN_M05_TYPE;
            if (temp == "MFN_M06")
                return MFN_M06_TYPE;
            if (temp == "MFN_M12")
                return MFN_M12_TYPE;
            if (temp == "MFN_M11")
                return MFN_M11_TYPE;
            if (temp == "MFN_M07")
                return MFN_M07_TYPE;
            // NMD_N02 gives 80 by structure, and "NMD^N02" without one reaches 80 through a
            // one-entry array. The ACK array also lists "ACK^N02", but that pair has code ACK and
            // goes to ACK_TYPE instead.
            if (temp == "NMD_N02")
                return NMD_N02_TYPE;
            if (temp == "OMB_O27")
                return OMB_O27_TYPE;
            if (temp == "OMD_O03")
                return OMD_O03_TYPE;
            if (temp == "OMG_O19")
                return OMG_O19_TYPE;
            if (temp == "OMI_O23")
                return OMI_O23_TYPE;
            // The four OML structures, 85 to 88, and the four ORL structures, 99 to 102, differ
            // only in their event digits, for example OML_O33 against OML_O35, so a one-character
            // difference in the header selects a different message class.
            if (temp == "OML_O33")
                return OML_O33_TYPE;
            if (temp == "OML_O39")
                return OML_O39_TYPE;
            if (temp == "OML_O21")
                return OML_O21_TYPE;
            if (temp == "OML_O35")
                return OML_O35_TYPE;
            if (temp == "OMN_O07")
                return OMN_O07_TYPE;
            if (temp == "OMP_O09")
                return OMP_O09_TYPE;
            if (temp == "OMS_O05")
                return OMS_O05_TYPE;
            if (temp == "OPL_O37")
                return OPL_O37_TYPE;
            if (temp == "OPR_O38")
                return OPR_O38_TYPE;
            if (temp == "OPU_R25")
                return OPU_R25_TYPE;
            if (temp == "ORB_O28")
                return ORB_O28_TYPE;
            if (temp == "ORD_O04")
                return ORD_O04_TYPE;
            if (temp == "ORG_O20")
                return ORG_O20_TYPE;
            if (temp == "ORI_O24")
                return ORI_O24_TYPE;
            if (temp == "ORL_O36")
                return ORL_O36_TYPE;
            if (temp == "ORL_O34")
                return ORL_O34_TYPE;
            if (temp == "ORL_O22")
                return ORL_O22_TYPE;
            if (temp == "ORL_O40")
                return ORL_O40_TYPE;
            if (temp == "ORN_O08")
                return ORN_O08_TYPE;
            if (temp == "ORP_O10")
                return ORP_O10_TYPE;
            if (temp == "ORS_O06")
                return ORS_O06_TYPE;
            if (temp == "ORU_R30")
                return ORU_R30_TYPE;
            // Structure ORU_R01 returns 107. Without a structure only event R01 gets there, while
            // R30, R31 and R32 go to ORU_R30, 106, through their shared array.
            if (temp == "ORU_R01")
                return ORU_R01_TYPE;
            if (temp == "OSM_R26")
                return OSM_R26_TYPE;
            if (temp == "OUL_R23")
                return OUL_R23_TYPE;
            if (temp == "OUL_R24")
                return OUL_R24_TYPE;
            if (temp == "OUL_R22")
                return OUL_R22_TYPE;
            if (temp == "PEX_P07")
                return PEX_P07_TYPE;
            if (temp == "PGL_PC6")
                return PGL_PC6_TYPE;
            // RQI_I01 sits between PGL_PC6 and PMU_B04 because its constant, 114, does. Its array
            // also accepts "PIN^I07", so that pair is built with RQI_I01_Message even though its
            // code is not RQI.
            if (temp == "RQI_I01")
                return RQI_I01_TYPE;
            if (temp == "PMU_B04")
                return PMU_B04_TYPE;
            if (temp == "PMU_B03")
                return PMU_B03_TYPE;
            if (temp == "PMU_B01")
                return PMU_B01_TYPE;
            if (temp == "PMU_B07")
                return PMU_B07_TYPE;
            if (temp == "PMU_B08")
                return PMU_B08_TYPE;
            if (temp == "PPG_PCG")
                return PPG_PCG_TYPE;
            if (temp == "PPP_PCB")
                return PPP_PCB_TYPE;
            if (temp == "PPR_PC1")
                return PPR_PC1_TYPE;
            if (temp == "PPT_PCL")
                return PPT_PCL_TYPE;
            if (temp == "PPV_PCA")
                return PPV_PCA_TYPE;
            if (temp == "PRR_PC5")
                return PRR_PC5_TYPE;
            if (temp == "PTR_PCF")
                return PTR_PCF_TYPE;
            // Four QBP structures are listed here and below. Structure QBP_Q11 returns 130 at its
            // own check, but without a structure "QBP^Q11" is in no array, since the QBP_Q11 array
            // holds only "QBP^Q31", so that pair alone gives INVALID_MESSAGE_TYPE.
            if (temp == "QBP_E03")
                return QBP_E03_TYPE;
            if (temp == "QBP_Q21")
                return QBP_Q21_TYPE;
            if (temp == "QBP_E22")
                return QBP_E22_TYPE;
            if (temp == "QBP_Q11")
                return QBP_Q11_TYPE;
            if (temp == "QCN_J01")
                return QCN_J01_TYPE;
            if (temp == "QRY_PC4")
                return QRY_PC4_TYPE;
            if (temp == "RAS_O17")
                return RAS_O17_TYPE;
            if (temp == "RCI_I05")
                return RCI_I05_TYPE;
            if (temp == "RCL_I06")
                return RCL_I06_TYPE;
            if (temp == "RDE_O11")
                return RDE_O11_TYPE;
            // RDR_RDR is the one structure whose event part equals its code. Header
            // "RDR^RDR^RDR_RDR" returns 137 here, and "RDR^RDR" alone reaches the same code
            // through its array.
            if (temp == "RDR_RDR")
                return RDR_RDR_TYPE;
            if (temp == "RDS_O13")
                return RDS_O13_TYPE;
            if (temp == "RDY_K15")
                return RDY_K15_TYPE;
            if (temp == "REF_I12")
                return REF_I12_TYPE;
            if (temp == "RGV_O15")
                return RGV_O15_TYPE;
            if (temp == "RPA_I08")
                return RPA_I08_TYPE;
            if (temp == "RPI_I04")
                return RPI_I04_TYPE;
            if (temp == "RPI_I01")
                return RPI_I01_TYPE;
            if (temp == "RPL_I02")
                return RPL_I02_TYPE;
            if (temp == "RPR_I03")
                return RPR_I03_TYPE;
            if (temp == "RQA_I08")
                return RQA_I08_TYPE;
            if (temp == "RQC_I05")
                return RQC_I05_TYPE;
            if (temp == "RQP_I04")
                return RQP_I04_TYPE;
            if (temp == "RRA_O18")
                return RRA_O18_TYPE;
            if (temp == "RRD_O14")
                return RRD_O14_TYPE;
            if (temp == "RRE_O12")
                return RRE_O12_TYPE;
            if (temp == "RRG_O16")
                return RRG_O16_TYPE;
            if (temp == "RRI_I12")
                return RRI_I12_TYPE;
            // The eight RSP structures map to codes 155 to 162, each with its own array; of those
            // arrays only RSP_K23 takes a second event, so "RSP^K24" also gives 155.
            if (temp == "RSP_K23")
                return RSP_K23_TYPE;
            if (temp == "RSP_K25")
                return RSP_K25_TYPE;
            if (temp == "RSP_E22")
                return RSP_E22_TYPE;
            if (temp == "RSP_K32")
                return RSP_K32_TYPE;
            if (temp == "RSP_K22")
                return RSP_K22_TYPE;
            if (temp == "RSP_E03")
                return RSP_E03_TYPE;
            if (temp == "RSP_K31")
                return RSP_K31_TYPE;
            if (temp == "RSP_K21")
                return RSP_K21_TYPE;
            if (temp == "RTB_K13")
                return RTB_K13_TYPE;
            // Structure SDR_S32 returns 164 here. Its array holds "SCN^S37" and "SMD^S32" but not
            // "SDR^S32", so a header with code SDR, event S32 and no structure matches no array
            // and gives INVALID_MESSAGE_TYPE.
            if (temp == "SDR_S32")
                return SDR_S32_TYPE;
            if (temp == "SDR_S31")
                return SDR_S31_TYPE;
            // Structure SIU_S12 returns 166 for any event, including S25, which the SIU_S12 array
            // does not list; without the structure, "SIU^S25" gives INVALID_MESSAGE_TYPE.
            if (temp == "SIU_S12")
                return SIU_S12_TYPE;
            if (temp == "SLR_S28")
                return SLR_S28_TYPE;
            // SRM_S01 and SRR_S01 differ by one letter and share event S01, so they are separate
            // exact comparisons returning 168 and 169.
            if (temp == "SRM_S01")
                return SRM_S01_TYPE;
            if (temp == "SRR_S01")
                return SRR_S01_TYPE;
            if (temp == "SSR_U04")
                return SSR_U04_TYPE;
            if (temp == "SSU_U03")
                return SSU_U03_TYPE;
            if (temp == "STC_S33")
                return STC_S33_TYPE;
            // Structure TCU_U10 returns 173. The array route also sends "TCR^U11", a pair with a
            // different code, to the same 173.
            if (temp == "TCU_U10")
                return TCU_U10_TYPE;
            if (temp == "UDM_Q05")
                return UDM_Q05_TYPE;
            // This is the last name check. A structure that gets past it, including the empty
            // string used when none was given, drops to the code-plus-event lookup: "VXU^V04" with
            // no structure fails every name here and then matches the VXU_V04 array, giving the
            // same 175.
            if (temp == "VXU_V04")
                return VXU_V04_TYPE;
            // Used when the structure field is missing or holds a name not listed above. It joins
            // the message code and trigger event with '^' and looks the result up in the arrays
            // below. For example, code "ADT" and event "A04" give "ADT^A04", which getMessageType
            // maps to ADT_A01_TYPE.
            return getMessageType(msg.messageCode.originalDataTypeText + "^" + msg.triggerEvent.originalDataTypeText);
        }

        /// <summary>
        /// Each array lists the "code^event" pairs that are built with the message class named by
        /// the field. Entries follow the form MSH-9 takes when the structure component is absent:
        /// message code, '^', trigger event. A pair's code may differ from the array name; for
        /// example LSU_U12 also holds "LSR^U13" and SDR_S32 holds "SCN^S37". To map a new pair, add
        /// it to exactly one array.
        /// </summary>
        static readonly string[]
        ACK = {
                "ACK^T11",
                "ACK^A47",
                "ACK^T10",
                "ACK^A45",
                "ACK^I07",
                "ACK^A44",
                "ACK^S12",
                "ACK^S13",
                "ACK^S14",
                "ACK^S15",
                "ACK^S16",
                "ACK^S17",
                "ACK^S18",
                "ACK^S19",
                "ACK^S20",
                "ACK^S21",
                "ACK^S22",
                "ACK^S23",
                "ACK^S24",
                "ACK^S26",
                "ACK^S27",
                "ACK^A51",
                "ACK^T07",
                "ACK^A52",
                "ACK^T08",
                "ACK^A49",
                "ACK^T09",
                "ACK^A50",
                "ACK^U01",
                "ACK^A38",
                "ACK^PCG",
                "ACK^PCH",
                "ACK^PCJ",
                "ACK^A37",
                "ACK^U03",
                "ACK^A33",
                "ACK^U02",
                "ACK^A42",
                "ACK^PC6",
                "ACK^PC7",
                "ACK^PC8",
                "ACK^A43",
                "ACK^PC1",
                "ACK^PC2",
                "ACK^PC3",
                "ACK^A40",
                "ACK^PCB",
                "ACK^PCD",
                "ACK^A41",
                "ACK^T06",
                "ACK^P06",
                "ACK^P05",
                "ACK^P03",
                "ACK^P10",
                "ACK^A61",
                "ACK^P11",
                "ACK^A62",
                "ACK^J01",
                "ACK^Q17",
                "ACK^Q16",
                "ACK^J02",
                "ACK^P02",
                "ACK^P01",
                "ACK^Q05",
                "ACK^A55",
                "ACK^T03",
                "ACK^T02",
                "ACK^T04",
                "ACK^A53",
                "ACK^T05",
                "ACK^A54",
                "ACK^R01",
                "ACK^A60",
                "ACK^P12",
                "ACK^R30",
                "ACK^T01",
                "ACK^R32",
                "ACK^R31",
                "ACK^A32",
                "ACK^S28",
                "ACK^A10",
                "ACK^B08",
                "ACK^A09",
                "ACK^S30",
                "ACK^A08",
                "ACK^S29",
                "ACK^A13",
                "ACK^B05",
                "ACK^A14",
                "ACK^B06",
                "ACK^A11",
                "ACK^B07",
                "ACK^A12",
                "ACK^S35",
                "ACK^A03",
                "ACK^S34",
                "ACK^A02",
                "ACK^S37",
                "ACK^A01",
                "ACK^S36",
                "ACK^A06",
                "ACK^S31",
                "ACK^A07",
                "ACK^S32",
                "ACK^A04",
                "ACK^S33",
                "ACK^A05",
                "ACK^B04",
                "ACK^A26",
                "ACK^U08",
                "ACK^A27",
                "ACK^U09",
                "ACK^A24",
                "ACK^U10",
                "ACK^A25",
                "ACK^U05",
                "ACK^A31",
                "ACK^U04",
                "ACK^A29",
                "ACK^U07",
                "ACK^A28",
                "ACK^U06",
                "ACK^U11",
                "ACK^A17",
                "ACK^B01",
                "ACK^A20",
                "ACK^B02",
                "ACK^A15",
                "ACK^B03",
                "ACK^A16",
                "ACK^A22",
                "ACK^U12",
                "ACK^A23",
                "ACK^U13",
                "ACK^N02",
                "ACK^A21"
                },
        ADT_A01 = {
                "ADT^A01",
                "ADT^A13",
                "ADT^A04",
                "ADT^A08"
            },
        ADT_A12 = {
                "ADT^A12"
        },
        ADT_A54 = {
                "ADT^A54",
                "ADT^A55"
            },
        ADT_A09 = {
                "ADT^A11",
                "ADT^A09",
                "ADT^A10"
        },
        ADT_A16 = {
                "ADT^A16"
        },
        ADT_A15 = {
                "ADT^A15"
        },
        ADT_A05 = {
                "ADT^A14",
                "ADT^A31",
                "ADT^A28",
                "ADT^A05"
            },
        ADT_A43 = {
                "ADT^A49",
                "ADT^A43"
            },
        ADT_A44 = {
                "ADT^A47",
                "ADT^A44"
            },
        ADT_A21 = {
                "ADT^A32",
                "ADT^A27",
                "ADT^A26",
                "ADT^A23",
                "ADT^A25",
                "ADT^A22",
                "ADT^A29",
                "ADT^A21",
                "ADT^A33"
            },
        ADT_A24 = {
                "ADT^A24"
            },
        ADT_A52 = {
                "ADT^A53",
                "ADT^A52"
            },
        ADT_A50 = {
                "ADT^A51",
                "ADT^A50"
            },
        ADT_A61 = {
                "ADT^A61",
                "ADT^A62"
            },
        ADT_A17 = {
                "ADT^A17"
            },
        ADT_A20 = {
                "ADT^A20"
            },
        ADT_A39 = {
                "ADT^A40",
                "ADT^A41",
                "ADT^A42"
            },
        ADT_A02 = {
                "ADT^A02"
            },
        ADT_A03 = {
                "ADT^A03"
            },
        ADT_A37 = {
                "ADT^A37"
            },
        ADT_A45 = {
                "ADT^A45"
            },
        ADT_A38 = {
                "ADT^A38"
            },
        ADT_A06 = {
                "ADT^A06",
                "ADT^A07"
        },
        BAR_P10 = {
                "BAR^P10"
        },
        BAR_P12 = {
                "BAR^P12"
            },
        BAR_P06 = {
                "BAR^P06"
            },
        BAR_P05 = {
                "BAR^P05"
            },
        BAR_P02 = {
                "BAR^P02"
            },
        BAR_P01 = {
                "BAR^P01"
            },
        BPS_O29 = {
                "BPS^O29"
            },
        BRP_O30 = {
                "BRP^O30"
            },
        BRT_O32 = {
                "BRT^O32"
            },
        BTS_O31 = {
                "BTS^O31"
            },
        CCF_I22 = {
                "CCF^I22"
            },
        CCI_I22 = {
                "CCI^I22"
            },
        CCM_I21 = {
                "CCM^I21"
            },
        CCQ_I19 = {
                "CCQ^I19"
            },
        CCR_I16 = {
                "CCR^I16",
                "CCR^I17",
                "CCR^I18"
            },
        CCU_I20 = {
                "CCU^I20"
            },
        CQU_I19 = {
                "CQU^I19"
        },
        CRM_C01 = {
                "CRM^C01",
                "CRM^C02",
                "CRM^C03",
                "CRM^C04",
                "CRM^C05",
                "CRM^C06",
                "CRM^C07",
                "CRM^C08"
        },
        CSU_C09 = { "CSU^C09", "CSU^C10", "CSU^C11", "CSU^C12" },
        DFT_P11 = { "DFT^P11" },
        DFT_P03 = { "DFT^P03" },
        EAC_U07 = { "EAC^U07" },
        EAN_U09 = { "EAN^U09" },
        EAR_U08 = { "EAR^U08" },
        EHC_E12 = { "EHC^E12" },
        EHC_E13 = { "EHC^E13" },
        EHC_E15 = { "EHC^E15" },
        EHC_E01 = { "EHC^E01" },
        EHC_E10 = { "EHC^E10" },
        EHC_E04 = { "EHC^E04" },
        EHC_E20 = { "EHC^E20" },
        EHC_E24 = { "EHC^E24" },
        EHC_E02 = { "EHC^E02" },
        EHC_E21 = { "EHC^E21" },
        ESR_U02 = { "ESR^U02" },
        ESU_U01 = { "ESU^U01" },
        INR_U06 = { "INR^U06" },
        INU_U05 = { "INU^U05" },
        LSU_U12 = { "LSR^U13", "LSU^U12" },
        MDM_T02 = { "MDM^T04", "MDM^T02", "MDM^T08", "MDM^T06", "MDM^T10" },
        MDM_T01 = { "MDM^T03", "MDM^T01", "MDM^T11", "MDM^T07", "MDM^T09", "MDM^T05" },
        MFK_M01 = { "MFK^M11", "MFK^M10", "MFK^M05", "MFK^M12", "MFK^M09", "MFK^M14", "MFK^M13", "MFK^M08", "MFK^M02", "MFK^M04", "MFK^M06", "MFK^M15", "MFK^M16", "MFK^M17", "MFK^M07" },
        MFN_M09 = { "MFN^M09" },
        MFN_M13 = { "MFN^M13" },
        MFN_M10 = { "MFN^M10" },
        MFN_M02 = { "MFN^M02" },
        MFN_M15 = { "MFN^M15" },
        MFN_M16 = { "MFN^M16" },
        MFN_M08 = { "MFN^M08" },
        MFN_M04 = { "MFN^M04" },
        MFN_M05 = { "MFN^M05" },
        MFN_M06 = { "MFN^M06" },
        MFN_M12 = { "MFN^M12" },
        MFN_M11 = { "MFN^M11" },
        MFN_M07 = { "MFN^M07" },
        NMD_N02 = { "NMD^N02" },
        OMB_O27 = { "OMB^O27" },
        OMD_O03 = { "OMD^O03" },
        OMG_O19 = { "OMG^O19" },
        OMI_O23 = { "OMI^O23" },
        OML_O33 = { "OML^O33" },
        OML_O39 = { "OML^O39" },
        OML_O21 = { "OML^O21" },
        OML_O35 = { "OML^O35" },
        OMN_O07 = { "OMN^O07" },
        OMP_O09 = { "OMP^O09" },
        OMS_O05 = { "OMS^O05" },
        OPL_O37 = { "OPL^O37" },
        OPR_O38 = { "OPR^O38" },
        OPU_R25 = { "OPU^R25" },
        ORB_O28 = { "ORB^O28" },
        ORD_O04 = { "ORD^O04" },
        ORG_O20 = { "ORG^O20" },
        ORI_O24 = { "ORI^O24" },
        ORL_O36 = { "ORL^O36" },
        ORL_O34 = { "ORL^O34" },
        ORL_O22 = { "ORL^O22" },
        ORL_O40 = { "ORL^O40" },
        ORN_O08 = { "ORN^O08" },
        ORP_O10 = { "ORP^O10" },
        ORS_O06 = { "ORS^O06" },
        ORU_R30 = { "ORU^R31", "ORU^R32", "ORU^R30" },
        ORU_R01 = { "ORU^R01", "ORU^R01" },
        OSM_R26 = { "OSM^R26" },
        OUL_R23 = { "OUL^R23" },
        OUL_R24 = { "OUL^R24" },
        OUL_R22 = { "OUL^R22" },
        PEX_P07 = { "PEX^P07", "PEX^P08" },
        PGL_PC6 = { "PGL^PC6", "PGL^PC7", "PGL^PC8" },
        RQI_I01 = { "PIN^I07", "RQI^I03", "RQI^I01", "RQI^I02" },
        PMU_B04 = { "PMU^B06", "PMU^B04", "PMU^B05" },
        PMU_B03 = { "PMU^B03" },
        PMU_B01 = { "PMU^B01", "PMU^B02" },
        PMU_B07 = { "PMU^B07" },
        PMU_B08 = { "PMU^B08" },
        PPG_PCG = { "PPG^PCG", "PPG^PCH", "PPG^PCJ" },
        PPP_PCB = { "PPP^PCB", "PPP^PCD" },
        PPR_PC1 = { "PPR^PC1", "PPR^PC2", "PPR^PC3" },
        PPT_PCL = { "PPT^PCL" },
        PPV_PCA = { "PPV^PCA" },
        PRR_PC5 = { "PRR^PC5" },
        PTR_PCF = { "PTR^PCF" },
        QBP_E03 = { "QBP^E03" },
        QBP_Q21 = { "QBP^Q23", "QBP^Q24", "QBP^Q32", "QBP^Q22", "QBP^Q21" },
        QBP_E22 = { "QBP^E22" },
        QBP_Q11 = { "QBP^Q31" },
        QCN_J01 = { "QCN^J01", "QSX^J02" },
        QRY_PC4 = { "QRY^PC4", "QRY^PC9", "QRY^PCE", "QRY^PCK" },
        RAS_O17 = { "RAS^O17" },
        RCI_I05 = { "RCI^I05" },
        RCL_I06 = { "RCL^I06" },
        RDE_O11 = { "RDE^O11", "RDE^O25" },
        RDR_RDR = { "RDR^RDR" },
        RDS_O13 = { "RDS^O13" },
        RDY_K15 = { "RDY^K15" },
        REF_I12 = { "REF^I12", "REF^I13", "REF^I14", "REF^I15" },
        RGV_O15 = { "RGV^O15" },
        RPA_I08 = { "RPA^I08", "RPA^I09", "RPA^I10", "RPA^I11" },
        RPI_I04 = { "RPI^I04" },
        RPI_I01 = { "RPI^I01" },
        RPL_I02 = { "RPL^I02" },
        RPR_I03 = { "RPR^I03" },
        RQA_I08 = { "RQA^I08", "RQA^I09", "RQA^I10", "RQA^I11" },
        RQC_I05 = { "RQC^I06", "RQC^I05" },
        RQP_I04 = { "RQP^I04" },
        RRA_O18 = { "RRA^O18" },
        RRD_O14 = { "RRD^O14" },
        RRE_O12 = { "RRE^O26", "RRE^O12" },
        RRG_O16 = { "RRG^O16" },
        RRI_I12 = { "RRI^I12", "RRI^I13", "RRI^I14", "RRI^I15" },
        RSP_K23 = { "RSP^K23", "RSP^K24" },
        RSP_K25 = { "RSP^K25" },
        RSP_E22 = { "RSP^E22" },
        RSP_K32 = { "RSP^K32" },
        RSP_K22 = { "RSP^K22" },
        RSP_E03 = { "RSP^E03" },
        RSP_K31 = { "RSP^K31" },
        RSP_K21 = { "RSP^K21" },
        RTB_K13 = { "RTB^K13" },
        SDR_S32 = { "SCN^S37", "SMD^S32" },
        SDR_S31 = { "SDN^S36", "SDR^S31" },
        SIU_S12 = { "SIU^S12", "SIU^S13", "SIU^S14", "SIU^S15", "SIU^S16", "SIU^S17", "SIU^S18", "SIU^S19", "SIU^S20", "SIU^S21", "SIU^S22", "SIU^S23", "SIU^S24", "SIU^S26", "SIU^S27" },
        SLR_S28 = { "SLN^S35", "SLN^S34", "SLR^S28", "SLR^S29", "STI^S30" },
        SRM_S01 = { "SRM^S01", "SRM^S02", "SRM^S03", "SRM^S04", "SRM^S05", "SRM^S06", "SRM^S07", "SRM^S08", "SRM^S09", "SRM^S10", "SRM^S11" },
        SRR_S01 = { "SRR^S01", "SRR^S02", "SRR^S03", "SRR^S04", "SRR^S05", "SRR^S06", "SRR^S07", "SRR^S08", "SRR^S09", "SRR^S10", "SRR^S11" },
        SSR_U04 = { "SSR^U04" },
        SSU_U03 = { "SSU^U03" },
        STC_S33 = { "STC^S33" },
        TCU_U10 = { "TCR^U11", "TCU^U10" },
        UDM_Q05 = { "UDM^Q05" },
        VXU_V04 = { "VXU^V04" };

        /// <summary>
        /// Returns the integer that identifies the message type
        /// 
        /// test         The string that identifies the message type
        /// </summary>
        private static int getMessageType(string test)
        {
            // Enumerable.Contains does a linear, case-sensitive ordinal search of each array. The
            // arrays are tried in this order and the first array holding the string decides the
            // result. A pair added to two arrays therefore resolves to whichever is checked first
            // here.
            if (ACK.Contains(test))
                return ACK_TYPE;
            // Reached after the ACK array, the longest list, has been compared in full, so every
            // pair that is not an acknowledgment pays for that scan first. This array gathers A01,
            // A04, A08 and A13, so "ADT^A13" without a structure builds an ADT_A01_Message just as
            // "ADT^A01" does.
            if (ADT_A01.Contains(test))
                return ADT_A01_TYPE;
            if (ADT_A12.Contains(test))
                return ADT_A12_TYPE;
            if (ADT_A54.Contains(test))
                return ADT_A54_TYPE;
            // ADT_A09 takes A09, A10 and A11. "ADT^A10" stops here with 5, after failing the ACK,
            // ADT_A01, ADT_A12 and ADT_A54 arrays.
            if (ADT_A09.Contains(test))
                return ADT_A09_TYPE;
            if (ADT_A16.Contains(test))
                return ADT_A16_TYPE;
            if (ADT_A15.Contains(test))
                return ADT_A15_TYPE;
            // Four events share 8 here: A05, A14, A28 and A31, so "ADT^A31" builds an
            // ADT_A05_Message.
            if (ADT_A05.Contains(test))
                return ADT_A05_TYPE;
            if (ADT_A43.Contains(test))
                return ADT_A43_TYPE;
            if (ADT_A44.Contains(test))
                return ADT_A44_TYPE;
            // Nine events, A21 to A23, A25 to A27, A29, A32 and A33, all give 11. A24 is not among
            // them and is found in the next array with 12.
            if (ADT_A21.Contains(test))
                return ADT_A21_TYPE;
            if (ADT_A24.Contains(test))
                return ADT_A24_TYPE;
            if (ADT_A52.Contains(test))
                return ADT_A52_TYPE;
            if (ADT_A50.Contains(test))
                return ADT_A50_TYPE;
            // A61 and A62 both map to 15.
            if (ADT_A61.Contains(test))
                return ADT_A61_TYPE;
            if (ADT_A17.Contains(test))
                return ADT_A17_TYPE;
            if (ADT_A20.Contains(test))
                return ADT_A20_TYPE;
            // This array holds A40, A41 and A42 and not A39, so "ADT^A41" gives 18 while "ADT^A39"
            // falls through every array to INVALID_MESSAGE_TYPE.
            if (ADT_A39.Contains(test))
                return ADT_A39_TYPE;
            if (ADT_A02.Contains(test))
                return ADT_A02_TYPE;
            if (ADT_A03.Contains(test))
                return ADT_A03_TYPE;
            if (ADT_A37.Contains(test))
                return ADT_A37_TYPE;
            if (ADT_A45.Contains(test))
                return ADT_A45_TYPE;
            if (ADT_A38.Contains(test))
                return ADT_A38_TYPE;
            // Events A06 and A07 both give 24.
            if (ADT_A06.Contains(test))
                return ADT_A06_TYPE;
            if (BAR_P10.Contains(test))
                return BAR_P10_TYPE;
            if (BAR_P12.Contains(test))
                return BAR_P12_TYPE;
            if (BAR_P06.Contains(test))
                return BAR_P06_TYPE;
            if (BAR_P05.Contains(test))
                return BAR_P05_TYPE;
            if (BAR_P02.Contains(test))
                return BAR_P02_TYPE;
            if (BAR_P01.Contains(test))
                return BAR_P01_TYPE;
            if (BPS_O29.Contains(test))
                return BPS_O29_TYPE;
            if (BRP_O30.Contains(test))
                return BRP_O30_TYPE;
            if (BRT_O32.Contains(test))
                return BRT_O32_TYPE;
            if (BTS_O31.Contains(test))
                return BTS_O31_TYPE;
            if (CCF_I22.Contains(test))
                return CCF_I22_TYPE;
            if (CCI_I22.Contains(test))
                return CCI_I22_TYPE;
            if (CCM_I21.Contains(test))
                return CCM_I21_TYPE;
            if (CCQ_I19.Contains(test))
                return CCQ_I19_TYPE;
            // CCR_I16 takes I16, I17 and I18, all giving 39.
            if (CCR_I16.Contains(test))
                return CCR_I16_TYPE;
            if (CCU_I20.Contains(test))
                return CCU_I20_TYPE;
            if (CQU_I19.Contains(test))
                return CQU_I19_TYPE;
            if (CRM_C01.Contains(test))
                return CRM_C01_TYPE;
            if (CSU_C09.Contains(test))
                return CSU_C09_TYPE;
            if (DFT_P11.Contains(test))
                return DFT_P11_TYPE;
            if (DFT_P03.Contains(test))
                return DFT_P03_TYPE;
            if (EAC_U07.Contains(test))
                return EAC_U07_TYPE;
            if (EAN_U09.Contains(test))
                return EAN_U09_TYPE;
            if (EAR_U08.Contains(test))
                return EAR_U08_TYPE;
            if (EHC_E12.Contains(test))
                return EHC_E12_TYPE;
            if (EHC_E13.Contains(test))
                return EHC_E13_TYPE;
            if (EHC_E15.Contains(test))
                return EHC_E15_TYPE;
            if (EHC_E01.Contains(test))
                return EHC_E01_TYPE;
            if (EHC_E10.Contains(test))
                return EHC_E10_TYPE;
            if (EHC_E04.Contains(test))
                return EHC_E04_TYPE;
            if (EHC_E20.Contains(test))
                return EHC_E20_TYPE;
            if (EHC_E24.Contains(test))
                return EHC_E24_TYPE;
            if (EHC_E02.Contains(test))
                return EHC_E02_TYPE;
            if (EHC_E21.Contains(test))
                return EHC_E21_TYPE;
            if (ESR_U02.Contains(test))
                return ESR_U02_TYPE;
            if (ESU_U01.Contains(test))
                return ESU_U01_TYPE;
            if (INR_U06.Contains(test))
                return INR_U06_TYPE;
            if (INU_U05.Contains(test))
                return INU_U05_TYPE;
            // The lookup compares the whole pair, code included, so "LSR^U13" and "LSU^U12" reach
            // 63 here, while "LSU^U13" matches no array and gives INVALID_MESSAGE_TYPE.
            if (LSU_U12.Contains(test))
                return LSU_U12_TYPE;
            // The two MDM arrays split the events by parity: T02, T04, T06, T08 and T10 give 64
            // here, and T01, T03, T05, T07, T09 and T11 give 65 at the next check. For example
            // "MDM^T06" gives 64 and "MDM^T07" gives 65.
            if (MDM_T02.Contains(test))
                return MDM_T02_TYPE;
            if (MDM_T01.Contains(test))
                return MDM_T01_TYPE;
            // Fifteen events, M02 and M04 to M17, give 66. "MFK^M01" and "MFK^M03" are not in the
            // list and end as INVALID_MESSAGE_TYPE unless the header names structure MFK_M01.
            if (MFK_M01.Contains(test))
                return MFK_M01_TYPE;
            if (MFN_M09.Contains(test))
                return MFN_M09_TYPE;
            if (MFN_M13.Contains(test))
                return MFN_M13_TYPE;
            if (MFN_M10.Contains(test))
                return MFN_M10_TYPE;
            if (MFN_M02.Contains(test))
                return MFN_M02_TYPE;
            if (MFN_M15.Contains(test))
                return MFN_M15_TYPE;
            if (MFN_M16.Contains(test))
                return MFN_M16_TYPE;
            if (MFN_M08.Contains(test))
                return MFN_M08_TYPE;
            if (MFN_M04.Contains(test))
                return MFN_M04_TYPE;
            if (MFN_M05.Contains(test))
                return MFN_M05_TYPE;
            if (MFN_M06.Contains(test))
                return MFN_M06_TYPE;
            if (MFN_M12.Contains(test))
                return MFN_M12_TYPE;
            if (MFN_M11.Contains(test))
                return MFN_M11_TYPE;
            if (MFN_M07.Contains(test))
                return MFN_M07_TYPE;
            if (NMD_N02.Contains(test))
                return NMD_N02_TYPE;
            if (OMB_O27.Contains(test))
                return OMB_O27_TYPE;
            if (OMD_O03.Contains(test))
                return OMD_O03_TYPE;
            if (OMG_O19.Contains(test))
                return OMG_O19_TYPE;
            if (OMI_O23.Contains(test))
                return OMI_O23_TYPE;
            if (OML_O33.Contains(test))
                return OML_O33_TYPE;
            if (OML_O39.Contains(test))
                return OML_O39_TYPE;
            if (OML_O21.Contains(test))
                return OML_O21_TYPE;
            if (OML_O35.Contains(test))
                return OML_O35_TYPE;
            if (OMN_O07.Contains(test))
                return OMN_O07_TYPE;
            if (OMP_O09.Contains(test))
                return OMP_O09_TYPE;
            if (OMS_O05.Contains(test))
                return OMS_O05_TYPE;
            if (OPL_O37.Contains(test))
                return OPL_O37_TYPE;
            if (OPR_O38.Contains(test))
                return OPR_O38_TYPE;
            if (OPU_R25.Contains(test))
                return OPU_R25_TYPE;
            if (ORB_O28.Contains(test))
                return ORB_O28_TYPE;
            if (ORD_O04.Contains(test))
                return ORD_O04_TYPE;
            if (ORG_O20.Contains(test))
                return ORG_O20_TYPE;
            if (ORI_O24.Contains(test))
                return ORI_O24_TYPE;
            if (ORL_O36.Contains(test))
                return ORL_O36_TYPE;
            if (ORL_O34.Contains(test))
                return ORL_O34_TYPE;
            if (ORL_O22.Contains(test))
                return ORL_O22_TYPE;
            if (ORL_O40.Contains(test))
                return ORL_O40_TYPE;
            if (ORN_O08.Contains(test))
                return ORN_O08_TYPE;
            if (ORP_O10.Contains(test))
                return ORP_O10_TYPE;
            if (ORS_O06.Contains(test))
                return ORS_O06_TYPE;
            // R30, R31 and R32 share 106; "ORU^R01" is not here and is found in the next array
            // with 107.
            if (ORU_R30.Contains(test))
                return ORU_R30_TYPE;
            if (ORU_R01.Contains(test))
                return ORU_R01_TYPE;
            if (OSM_R26.Contains(test))
                return OSM_R26_TYPE;
            if (OUL_R23.Contains(test))
                return OUL_R23_TYPE;
            if (OUL_R24.Contains(test))
                return OUL_R24_TYPE;
            if (OUL_R22.Contains(test))
                return OUL_R22_TYPE;
            if (PEX_P07.Contains(test))
                return PEX_P07_TYPE;
            if (PGL_PC6.Contains(test))
                return PGL_PC6_TYPE;
            // "PIN^I07" and "RQI^I01" to "RQI^I03" all give 114, so a PIN pair is built as an
            // RQI_I01_Message.
            if (RQI_I01.Contains(test))
                return RQI_I01_TYPE;
            // B04, B05 and B06 give 115; B01 and B02 give 117 two checks later, and B03, B07 and
            // B08 each have their own array.
            if (PMU_B04.Contains(test))
                return PMU_B04_TYPE;
            if (PMU_B03.Contains(test))
                return PMU_B03_TYPE;
            if (PMU_B01.Contains(test))
                return PMU_B01_TYPE;
            if (PMU_B07.Contains(test))
                return PMU_B07_TYPE;
            if (PMU_B08.Contains(test))
                return PMU_B08_TYPE;
            // The PPG, PPP and PPR arrays use three-character events such as PCG and PC1;
            // "PPG^PCH" gives 120, "PPP^PCD" gives 121 and "PPR^PC3" gives 122.
            if (PPG_PCG.Contains(test))
                return PPG_PCG_TYPE;
            if (PPP_PCB.Contains(test))
                return PPP_PCB_TYPE;
            if (PPR_PC1.Contains(test))
                return PPR_PC1_TYPE;
            if (PPT_PCL.Contains(test))
                return PPT_PCL_TYPE;
            if (PPV_PCA.Contains(test))
                return PPV_PCA_TYPE;
            if (PRR_PC5.Contains(test))
                return PRR_PC5_TYPE;
            if (PTR_PCF.Contains(test))
                return PTR_PCF_TYPE;
            if (QBP_E03.Contains(test))
                return QBP_E03_TYPE;
            // Q21, Q22, Q23, Q24 and Q32 all give 128. "QBP^Q31" fails here and matches the
            // QBP_Q11 array two checks later, giving 130.
            if (QBP_Q21.Contains(test))
                return QBP_Q21_TYPE;
            if (QBP_E22.Contains(test))
                return QBP_E22_TYPE;
            if (QBP_Q11.Contains(test))
                return QBP_Q11_TYPE;
            // The pair "QSX^J02" shares this array with "QCN^J01", so both give 131.
            if (QCN_J01.Contains(test))
                return QCN_J01_TYPE;
            // PC4, PC9, PCE and PCK all give 132.
            if (QRY_PC4.Contains(test))
                return QRY_PC4_TYPE;
            if (RAS_O17.Contains(test))
                return RAS_O17_TYPE;
            if (RCI_I05.Contains(test))
                return RCI_I05_TYPE;
            if (RCL_I06.Contains(test))
                return RCL_I06_TYPE;
            // Events O11 and O25 both give 136.
            if (RDE_O11.Contains(test))
                return RDE_O11_TYPE;
            if (RDR_RDR.Contains(test))
                return RDR_RDR_TYPE;
            if (RDS_O13.Contains(test))
                return RDS_O13_TYPE;
            if (RDY_K15.Contains(test))
                return RDY_K15_TYPE;
            if (REF_I12.Contains(test))
                return REF_I12_TYPE;
            if (RGV_O15.Contains(test))
                return RGV_O15_TYPE;
            // RPA and RQA arrays list the same events, I08 to I11, and differ only in the code
            // text, so "RPA^I09" gives 142 and "RQA^I09" gives 147.
            if (RPA_I08.Contains(test))
                return RPA_I08_TYPE;
            if (RPI_I04.Contains(test))
                return RPI_I04_TYPE;
            if (RPI_I01.Contains(test))
                return RPI_I01_TYPE;
            if (RPL_I02.Contains(test))
                return RPL_I02_TYPE;
            if (RPR_I03.Contains(test))
                return RPR_I03_TYPE;
            if (RQA_I08.Contains(test))
                return RQA_I08_TYPE;
            // I05 and I06 give 148 under code RQC, while "RCI^I05" and "RCL^I06" were already
            // matched earlier with 134 and 135.
            if (RQC_I05.Contains(test))
                return RQC_I05_TYPE;
            if (RQP_I04.Contains(test))
                return RQP_I04_TYPE;
            if (RRA_O18.Contains(test))
                return RRA_O18_TYPE;
            if (RRD_O14.Contains(test))
                return RRD_O14_TYPE;
            if (RRE_O12.Contains(test))
                return RRE_O12_TYPE;
            if (RRG_O16.Contains(test))
                return RRG_O16_TYPE;
            // I12 to I15 give 154 under code RRI; REF with the same four events gave 140 earlier.
            if (RRI_I12.Contains(test))
                return RRI_I12_TYPE;
            if (RSP_K23.Contains(test))
                return RSP_K23_TYPE;
            if (RSP_K25.Contains(test))
                return RSP_K25_TYPE;
            if (RSP_E22.Contains(test))
                return RSP_E22_TYPE;
            if (RSP_K32.Contains(test))
                return RSP_K32_TYPE;
            if (RSP_K22.Contains(test))
                return RSP_K22_TYPE;
            if (RSP_E03.Contains(test))
                return RSP_E03_TYPE;
            if (RSP_K31.Contains(test))
                return RSP_K31_TYPE;
            if (RSP_K21.Contains(test))
                return RSP_K21_TYPE;
            if (RTB_K13.Contains(test))
                return RTB_K13_TYPE;
            if (SDR_S32.Contains(test))
                return SDR_S32_TYPE;
            // "SDN^S36" and "SDR^S31" both give 165.
            if (SDR_S31.Contains(test))
                return SDR_S31_TYPE;
            // SIU events S12 to S24, S26 and S27 give 166; S25 is not listed, so "SIU^S25" without
            // a structure gives INVALID_MESSAGE_TYPE.
            if (SIU_S12.Contains(test))
                return SIU_S12_TYPE;
            // Five pairs under three codes give 167: SLN with S34 or S35, SLR with S28 or S29, and
            // STI with S30.
            if (SLR_S28.Contains(test))
                return SLR_S28_TYPE;
            // SRM and SRR each list S01 to S11; the code text alone decides between 168 and 169.
            if (SRM_S01.Contains(test))
                return SRM_S01_TYPE;
            if (SRR_S01.Contains(test))
                return SRR_S01_TYPE;
            if (SSR_U04.Contains(test))
                return SSR_U04_TYPE;
            if (SSU_U03.Contains(test))
                return SSU_U03_TYPE;
            if (STC_S33.Contains(test))
                return STC_S33_TYPE;
            // "TCR^U11" and "TCU^U10" both give 173.
            if (TCU_U10.Contains(test))
                return TCU_U10_TYPE;
            if (UDM_Q05.Contains(test))
                return UDM_Q05_TYPE;
            // Last array. A pair that fails here has been compared against every array above.
            if (VXU_V04.Contains(test))
                return VXU_V04_TYPE;
            // Reached when the pair is in no array. This includes an empty code or event, which
            // yields a string such as "^" or "ADT^".
            return INVALID_MESSAGE_TYPE;
        }

        /// <summary>
        /// first determine the HL7Message type from the MSH segment, then use the appropriate message constructor.
        /// </summary>
        /// <param name="str">data to parse</param>
        /// <returns></returns>
        public static Message HL7MessageParse(string str)
        {
            // The full message string is given to the header lookup and then again to the chosen
            // constructor, so it is read twice: once for its first line and once in full.
            switch (HL7.IdentifyMessageType(str))
            {
                // Unrecognised messages give null rather than an exception, so callers must check
                // for null before using the result.
                case HL7.INVALID_MESSAGE_TYPE:
                    // A listed structure never produces zero, so null here means the structure was
                    // absent or unlisted and the code-plus-event pair was in no array.
                    return null;
                // Each case must construct the class that matches its constant. A mismatch would
                // parse the message with the wrong segment layout without any error being raised
                // here.
                case HL7.ACK_TYPE:
                    // Every pair in the ACK array and the structure name "ACK" end here, so
                    // acknowledgments for all listed events share one class. A null str never gets
                    // this far, because msg.Split in IdentifyMessageType throws first.
                    return new ACK_Message(str);
                // Inside namespace HL7.Core the simple name HL7 binds to this class before the
                // outer namespace HL7, so HL7.ADT_A01_TYPE names the constant declared above.
                // Renaming the class would change what HL7 resolves to here and in the lookup call
                // at the top of the switch.
                case HL7.ADT_A01_TYPE:
                    return new ADT_A01_Message(str);
                // Case labels must be distinct constants, so the compiler rejects a second case
                // for 3 or a case written with a separator index such as COMPONENT_SEPERATOR,
                // whose value 0 duplicates INVALID_MESSAGE_TYPE.
                case HL7.ADT_A12_TYPE:
                    return new ADT_A12_Message(str);
                case HL7.ADT_A54_TYPE:
                    return new ADT_A54_Message(str);
                case HL7.ADT_A09_TYPE:
                    return new ADT_A09_Message(str);
                case HL7.ADT_A16_TYPE:
                    return new ADT_A16_Message(str);
                case HL7.ADT_A15_TYPE:
                    return new ADT_A15_Message(str);
                case HL7.ADT_A05_TYPE:
                    return new ADT_A05_Message(str);
                case HL7.ADT_A43_TYPE:
                    return new ADT_A43_Message(str);
                case HL7.ADT_A44_TYPE:
                    return new ADT_A44_Message(str);
                case HL7.ADT_A21_TYPE:
                    return new ADT_A21_Message(str);
                case HL7.ADT_A24_TYPE:
                    return new ADT_A24_Message(str);
                case HL7.ADT_A52_TYPE:
                    return new ADT_A52_Message(str);
                case HL7.ADT_A50_TYPE:
                    return new ADT_A50_Message(str);
                case HL7.ADT_A61_TYPE:
                    return new ADT_A61_Message(str);
                case HL7.ADT_A17_TYPE:
                    return new ADT_A17_Message(str);
                case HL7.ADT_A20_TYPE:
                    return new ADT_A20_Message(str);
                case HL7.ADT_A39_TYPE:
                    return new ADT_A39_Message(str);
                case HL7.ADT_A02_TYPE:
                    return new ADT_A02_Message(str);
                case HL7.ADT_A03_TYPE:
                    return new ADT_A03_Message(str);
                case HL7.ADT_A37_TYPE:
                    return new ADT_A37_Message(str);
                case HL7.ADT_A45_TYPE:
                    return new ADT_A45_Message(str);
                case HL7.ADT_A38_TYPE:
                    return new ADT_A38_Message(str);
                // Events A06 and A07 both construct ADT_A06_Message. The constructor receives only
                // the full text and is not told which event or route matched.
                case HL7.ADT_A06_TYPE:
                    return new ADT_A06_Message(str);
                case HL7.BAR_P10_TYPE:
                    return new BAR_P10_Message(str);
                case HL7.BAR_P12_TYPE:
                    return new BAR_P12_Message(str);
                case HL7.BAR_P06_TYPE:
                    return new BAR_P06_Message(str);
                case HL7.BAR_P05_TYPE:
                    return new BAR_P05_Message(str);
                case HL7.BAR_P02_TYPE:
                    return new BAR_P02_Message(str);
                case HL7.BAR_P01_TYPE:
                    return new BAR_P01_Message(str);
                case HL7.BPS_O29_TYPE:
                    return new BPS_O29_Message(str);
                case HL7.BRP_O30_TYPE:
                    return new BRP_O30_Message(str);
                case HL7.BRT_O32_TYPE:
                    return new BRT_O32_Message(str);
                case HL7.BTS_O31_TYPE:
                    return new BTS_O31_Message(str);
                case HL7.CCF_I22_TYPE:
                    return new CCF_I22_Message(str);
                case HL7.CCI_I22_TYPE:
                    return new CCI_I22_Message(str);
                case HL7.CCM_I21_TYPE:
                    return new CCM_I21_Message(str);
                case HL7.CCQ_I19_TYPE:
                    return new CCQ_I19_Message(str);
                case HL7.CCR_I16_TYPE:
                    return new CCR_I16_Message(str);
                case HL7.CCU_I20_TYPE:
                    return new CCU_I20_Message(str);
                case HL7.CQU_I19_TYPE:
                    return new CQU_I19_Message(str);
                // All eight CRM events, C01 to C08, build CRM_C01_Message; each CSU event from C09
                // to C12 builds CSU_C09_Message in the next case.
                case HL7.CRM_C01_TYPE:
                    return new CRM_C01_Message(str);
                case HL7.CSU_C09_TYPE:
                    return new CSU_C09_Message(str);
                case HL7.DFT_P11_TYPE:
                    return new DFT_P11_Message(str);
                case HL7.DFT_P03_TYPE:
                    return new DFT_P03_Message(str);
                case HL7.EAC_U07_TYPE:
                    return new EAC_U07_Message(str);
                case HL7.EAN_U09_TYPE:
                    return new EAN_U09_Message(str);
                case HL7.EAR_U08_TYPE:
                    return new EAR_U08_Message(str);
                case HL7.EHC_E12_TYPE:
                    return new EHC_E12_Message(str);
                case HL7.EHC_E13_TYPE:
                    return new EHC_E13_Message(str);
                case HL7.EHC_E15_TYPE:
                    return new EHC_E15_Message(str);
                case HL7.EHC_E01_TYPE:
                    return new EHC_E01_Message(str);
                case HL7.EHC_E10_TYPE:
                    return new EHC_E10_Message(str);
                case HL7.EHC_E04_TYPE:
                    return new EHC_E04_Message(str);
                case HL7.EHC_E20_TYPE:
                    return new EHC_E20_Message(str);
                case HL7.EHC_E24_TYPE:
                    return new EHC_E24_Message(str);
                case HL7.EHC_E02_TYPE:
                    return new EHC_E02_Message(str);
                case HL7.EHC_E21_TYPE:
                    return new EHC_E21_Message(str);
                case HL7.ESR_U02_TYPE:
                    return new ESR_U02_Message(str);
                case HL7.ESU_U01_TYPE:
                    return new ESU_U01_Message(str);
                case HL7.INR_U06_TYPE:
                    return new INR_U06_Message(str);
                case HL7.INU_U05_TYPE:
                    return new INU_U05_Message(str);
                case HL7.LSU_U12_TYPE:
                    return new LSU_U12_Message(str);
                // Even-numbered MDM events reach MDM_T02_Message here and odd ones MDM_T01_Message
                // in the next case, through the arrays above.
                case HL7.MDM_T02_TYPE:
                    return new MDM_T02_Message(str);
                case HL7.MDM_T01_TYPE:
                    return new MDM_T01_Message(str);
                // Built for structure MFK_M01 with any event, or without a structure for events
                // M02 and M04 to M17.
                case HL7.MFK_M01_TYPE:
                    return new MFK_M01_Message(str);
                case HL7.MFN_M09_TYPE:
                    return new MFN_M09_Message(str);
                case HL7.MFN_M13_TYPE:
                    return new MFN_M13_Message(str);
                case HL7.MFN_M10_TYPE:
                    return new MFN_M10_Message(str);
                case HL7.MFN_M02_TYPE:
                    return new MFN_M02_Message(str);
                case HL7.MFN_M15_TYPE:
                    return new MFN_M15_Message(str);
                case HL7.MFN_M16_TYPE:
                    return new MFN_M16_Message(str);
                case HL7.MFN_M08_TYPE:
                    return new MFN_M08_Message(str);
                case HL7.MFN_M04_TYPE:
                    return new MFN_M04_Message(str);
                case HL7.MFN_M05_TYPE:
                    return new MFN_M05_Message(str);
                case HL7.MFN_M06_TYPE:
                    return new MFN_M06_Message(str);
                case HL7.MFN_M12_TYPE:
                    return new MFN_M12_Message(str);
                case HL7.MFN_M11_TYPE:
                    return new MFN_M11_Message(str);
                case HL7.MFN_M07_TYPE:
                    return new MFN_M07_Message(str);
                case HL7.NMD_N02_TYPE:
                    return new NMD_N02_Message(str);
                case HL7.OMB_O27_TYPE:
                    return new OMB_O27_Message(str);
                case HL7.OMD_O03_TYPE:
                    return new OMD_O03_Message(str);
                case HL7.OMG_O19_TYPE:
                    return new OMG_O19_Message(str);
                case HL7.OMI_O23_TYPE:
                    return new OMI_O23_Message(str);
                case HL7.OML_O33_TYPE:
                    return new OML_O33_Message(str);
                case HL7.OML_O39_TYPE:
                    return new OML_O39_Message(str);
                case HL7.OML_O21_TYPE:
                    return new OML_O21_Message(str);
                case HL7.OML_O35_TYPE:
                    return new OML_O35_Message(str);
                case HL7.OMN_O07_TYPE:
                    return new OMN_O07_Message(str);
                case HL7.OMP_O09_TYPE:
                    return new OMP_O09_Message(str);
                case HL7.OMS_O05_TYPE:
                    return new OMS_O05_Message(str);
                case HL7.OPL_O37_TYPE:
                    return new OPL_O37_Message(str);
                case HL7.OPR_O38_TYPE:
                    return new OPR_O38_Message(str);
                case HL7.OPU_R25_TYPE:
                    return new OPU_R25_Message(str);
                case HL7.ORB_O28_TYPE:
                    return new ORB_O28_Message(str);
                case HL7.ORD_O04_TYPE:
                    return new ORD_O04_Message(str);
                case HL7.ORG_O20_TYPE:
                    return new ORG_O20_Message(str);
                case HL7.ORI_O24_TYPE:
                    return new ORI_O24_Message(str);
                case HL7.ORL_O36_TYPE:
                    return new ORL_O36_Message(str);
                case HL7.ORL_O34_TYPE:
                    return new ORL_O34_Message(str);
                case HL7.ORL_O22_TYPE:
                    return new ORL_O22_Message(str);
                case HL7.ORL_O40_TYPE:
                    return new ORL_O40_Message(str);
                case HL7.ORN_O08_TYPE:
                    return new ORN_O08_Message(str);
                case HL7.ORP_O10_TYPE:
                    return new ORP_O10_Message(str);
                case HL7.ORS_O06_TYPE:
                    return new ORS_O06_Message(str);
                case HL7.ORU_R30_TYPE:
                    return new ORU_R30_Message(str);
                // Built for structure ORU_R01, or for "ORU^R01" with no structure; other ORU
                // events build ORU_R30_Message in the case above.
                case HL7.ORU_R01_TYPE:
                    return new ORU_R01_Message(str);
                case HL7.OSM_R26_TYPE:
                    return new OSM_R26_Message(str);
                case HL7.OUL_R23_TYPE:
                    return new OUL_R23_Message(str);
                case HL7.OUL_R24_TYPE:
                    return new OUL_R24_Message(str);
                case HL7.OUL_R22_TYPE:
                    return new OUL_R22_Message(str);
                case HL7.PEX_P07_TYPE:
                    return new PEX_P07_Message(str);
                case HL7.PGL_PC6_TYPE:
                    return new PGL_PC6_Message(str);
                // Besides RQI events I01 to I03, the pair "PIN^I07" builds this class.
                case HL7.RQI_I01_TYPE:
                    return new RQI_I01_Message(str);
                case HL7.PMU_B04_TYPE:
                    return new PMU_B04_Message(str);
                case HL7.PMU_B03_TYPE:
                    return new PMU_B03_Message(str);
                case HL7.PMU_B01_TYPE:
                    return new PMU_B01_Message(str);
                case HL7.PMU_B07_TYPE:
                    return new PMU_B07_Message(str);
                case HL7.PMU_B08_TYPE:
                    return new PMU_B08_Message(str);
                case HL7.PPG_PCG_TYPE:
                    return new PPG_PCG_Message(str);
                case HL7.PPP_PCB_TYPE:
                    return new PPP_PCB_Message(str);
                case HL7.PPR_PC1_TYPE:
                    return new PPR_PC1_Message(str);
                case HL7.PPT_PCL_TYPE:
                    return new PPT_PCL_Message(str);
                case HL7.PPV_PCA_TYPE:
                    return new PPV_PCA_Message(str);
                case HL7.PRR_PC5_TYPE:
                    return new PRR_PC5_Message(str);
                case HL7.PTR_PCF_TYPE:
                    return new PTR_PCF_Message(str);
                case HL7.QBP_E03_TYPE:
                    return new QBP_E03_Message(str);
                case HL7.QBP_Q21_TYPE:
                    return new QBP_Q21_Message(str);
                case HL7.QBP_E22_TYPE:
                    return new QBP_E22_Message(str);
                // Built for structure QBP_Q11 with any event, and for "QBP^Q31" without a
                // structure; "QBP^Q11" alone never reaches this case.
                case HL7.QBP_Q11_TYPE:
                    return new QBP_Q11_Message(str);
                case HL7.QCN_J01_TYPE:
                    return new QCN_J01_Message(str);
                case HL7.QRY_PC4_TYPE:
                    return new QRY_PC4_Message(str);
                case HL7.RAS_O17_TYPE:
                    return new RAS_O17_Message(str);
                case HL7.RCI_I05_TYPE:
                    return new RCI_I05_Message(str);
                case HL7.RCL_I06_TYPE:
                    return new RCL_I06_Message(str);
                case HL7.RDE_O11_TYPE:
                    return new RDE_O11_Message(str);
                // Reached by structure RDR_RDR or by the pair "RDR^RDR".
                case HL7.RDR_RDR_TYPE:
                    return new RDR_RDR_Message(str);
                case HL7.RDS_O13_TYPE:
                    return new RDS_O13_Message(str);
                case HL7.RDY_K15_TYPE:
                    return new RDY_K15_Message(str);
                case HL7.REF_I12_TYPE:
                    return new REF_I12_Message(str);
                case HL7.RGV_O15_TYPE:
                    return new RGV_O15_Message(str);
                case HL7.RPA_I08_TYPE:
                    return new RPA_I08_Message(str);
                case HL7.RPI_I04_TYPE:
                    return new RPI_I04_Message(str);
                case HL7.RPI_I01_TYPE:
                    return new RPI_I01_Message(str);
                case HL7.RPL_I02_TYPE:
                    return new RPL_I02_Message(str);
                case HL7.RPR_I03_TYPE:
                    return new RPR_I03_Message(str);
                case HL7.RQA_I08_TYPE:
                    return new RQA_I08_Message(str);
                case HL7.RQC_I05_TYPE:
                    return new RQC_I05_Message(str);
                case HL7.RQP_I04_TYPE:
                    return new RQP_I04_Message(str);
                case HL7.RRA_O18_TYPE:
                    return new RRA_O18_Message(str);
                case HL7.RRD_O14_TYPE:
                    return new RRD_O14_Message(str);
                case HL7.RRE_O12_TYPE:
                    return new RRE_O12_Message(str);
                case HL7.RRG_O16_TYPE:
                    return new RRG_O16_Message(str);
                case HL7.RRI_I12_TYPE:
                    return new RRI_I12_Message(str);
                case HL7.RSP_K23_TYPE:
                    return new RSP_K23_Message(str);
                case HL7.RSP_K25_TYPE:
                    return new RSP_K25_Message(str);
                case HL7.RSP_E22_TYPE:
                    return new RSP_E22_Message(str);
                case HL7.RSP_K32_TYPE:
                    return new RSP_K32_Message(str);
                case HL7.RSP_K22_TYPE:
                    return new RSP_K22_Message(str);
                case HL7.RSP_E03_TYPE:
                    return new RSP_E03_Message(str);
                case HL7.RSP_K31_TYPE:
                    return new RSP_K31_Message(str);
                case HL7.RSP_K21_TYPE:
                    return new RSP_K21_Message(str);
                case HL7.RTB_K13_TYPE:
                    return new RTB_K13_Message(str);
                // Built for structure SDR_S32, or without one for "SCN^S37" and "SMD^S32".
                case HL7.SDR_S32_TYPE:
                    return new SDR_S32_Message(str);
                case HL7.SDR_S31_TYPE:
                    return new SDR_S31_Message(str);
                case HL7.SIU_S12_TYPE:
                    return new SIU_S12_Message(str);
                // Reached by structure SLR_S28 or by any of the SLN, SLR and STI pairs in the
                // SLR_S28 array.
                case HL7.SLR_S28_TYPE:
                    return new SLR_S28_Message(str);
                case HL7.SRM_S01_TYPE:
                    return new SRM_S01_Message(str);
                case HL7.SRR_S01_TYPE:
                    return new SRR_S01_Message(str);
                case HL7.SSR_U04_TYPE:
                    return new SSR_U04_Message(str);
                case HL7.SSU_U03_TYPE:
                    return new SSU_U03_Message(str);
                case HL7.STC_S33_TYPE:
                    return new STC_S33_Message(str);
                case HL7.TCU_U10_TYPE:
                    return new TCU_U10_Message(str);
                case HL7.UDM_Q05_TYPE:
                    return new UDM_Q05_Message(str);
                // Last case. No lookup above returns a value outside 0 to 175, so the default
                // branch below is not reached from IdentifyMessageType's results.
                case HL7.VXU_V04_TYPE:
                    return new VXU_V04_Message(str);
                // Covers any code the lookup could return that has no case above. This also yields
                // null.
                default:
                    // Returns null for any value not handled by a case above.
                    return null;
            }
        }
    }
}
