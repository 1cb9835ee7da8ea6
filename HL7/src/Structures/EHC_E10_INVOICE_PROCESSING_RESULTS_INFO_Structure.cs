using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using HL7;
using HL7.Segments;

namespace HL7.Structures
{
    /// <summary>
    /// Represents the HL7 structure EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_Structure.
    /// </summary>
    /// <remarks>
    /// Last updated for HL7 version : 2.6
    /// </remarks>
    public class EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_Structure : Structure
    {
        private IPR_Segment mInvoiceProcessingResults;
        private NTE_Segment[] mNotesAndComments;
        private PYE_Segment mPayee;
        private IN1_Segment mInsurance;
        private IN2_Segment mInsuranceAdditionalInfo;
        private IVC_Segment mInvoice;
        private EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_PRODUCT_SERVICE_SECTION_Structure[] mProductServiceSection;
        /// <summary>
        /// IPR
        /// </summary>
        public IPR_Segment invoiceProcessingResults { get { return mInvoiceProcessingResults;  } set { this.mInvoiceProcessingResults = value; } }
        /// <summary>
        /// NTE
        /// </summary>
        public NTE_Segment[] notesAndComments { get { return mNotesAndComments;  } set { this.mNotesAndComments = value; } }
        /// <summary>
        /// PYE
        /// </summary>
        public PYE_Segment payee { get { return mPayee;  } set { this.mPayee = value; } }
        /// <summary>
        /// IN1
        /// </summary>
        public IN1_Segment insurance { get { return mInsurance;  } set { this.mInsurance = value; } }
        /// <summary>
        /// IN2
        /// </summary>
        public IN2_Segment insuranceAdditionalInfo { get { return mInsuranceAdditionalInfo;  } set { this.mInsuranceAdditionalInfo = value; } }
        /// <summary>
        /// IVC
        /// </summary>
        public IVC_Segment invoice { get { return mInvoice;  } set { this.mInvoice = value; } }
        /// <summary>
        /// EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_PRODUCT_SERVICE_SECTION
        /// </summary>
        public EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_PRODUCT_SERVICE_SECTION_Structure[] productServiceSection1 { get { return mProductServiceSection;  } set { this.mProductServiceSection = value; } }
        public EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_Structure() : base()
        {
        }
        /// <summary>
        /// Initializes a new instance of the EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_Structure class, parsing the provided message.
        /// </summary>
        /// <param name="segments">The segments making up this structure.</param>
        public EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_Structure(string[] segments) : base()
        {
            // Use the default delimiters
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }
        /// <summary>
        /// Initializes a new instance of the EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_Structure class, parsing the provided message with the given delimiters.
        /// </summary>
        /// <param name="segments">The segments making up this structure.</param>
        /// <param name="fieldSeperator">The field(|) delimiter.</param>
        /// <param name="encodingChars">The default HL7 encoding characters.</param>
        public EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_Structure(string[] segments, char fieldSeperator, char[] encodingChars) : base()
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }
        /// <summary>
        /// Populate the structure with the given segments
        /// </summary>
        /// <param name="segments">The segments to parse</param>
        /// <param name="fieldSeperator">The field(|) delimiter.</param>
        /// <param name="encodingChars">The default HL7 encoding characters.</param>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
            // Parsing always reads segments[0], so an empty array throws; each segment needs at
            // least three characters for Substring(0, 3).
            int iSegment = 0;
            // 1) Detect which segment we are starting with.
            string strSegName = segments[iSegment].Substring(0, 3);
            // The repeating NTE segments and product service sections are collected in order and
            // become arrays, so either one can be empty but is never null after parsing.
            List<NTE_Segment> colnotesCmt = new List<NTE_Segment>();
            List<EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_PRODUCT_SERVICE_SECTION_Structure> colprodSvcSect = new List<EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_PRODUCT_SERVICE_SECTION_Structure>();
            // Match zero or one instance of <see cref="IPR_Segment"/>
            if (strSegName == "IPR")
            {
                // Parse an instance of the segment
              invoiceProcessingResults = new IPR_Segment(segments[iSegment++], fieldSeperator, encodingChars);
                // Determine if there is another instance of this segment
                strSegName = (iSegment < segments.Length) ? segments[iSegment].Substring(0, 3) : "";
            }
            // Match zero or more <see cref="NTE_Segment"/>
            while (strSegName == "NTE")
            {
                // Parse an instance of the segment
                NTE_Segment temp = new NTE_Segment(segments[iSegment++], fieldSeperator, encodingChars);
                // Store the returned instance.
                colnotesCmt.Add(temp);
                // Determine if there is another instance of this segment
                strSegName = (iSegment < segments.Length) ? segments[iSegment].Substring(0, 3) : "";
            }
            // Match zero or one instance of <see cref="PYE_Segment"/>
            if (strSegName == "PYE")
            {
                // Parse an instance of the segment
              payee = new PYE_Segment(segments[iSegment++], fieldSeperator, encodingChars);
                // Determine if there is another instance of this segment
                strSegName = (iSegment < segments.Length) ? segments[iSegment].Substring(0, 3) : "";
            }
            // Match zero or one instance of <see cref="IN1_Segment"/>
            if (strSegName == "IN1")
            {
                // Parse an instance of the segment
              insurance = new IN1_Segment(segments[iSegment++], fieldSeperator, encodingChars);
                // Determine if there is another instance of this segment
                strSegName = (iSegment < segments.Length) ? segments[iSegment].Substring(0, 3) : "";
            }
            // Match zero or one instance of <see cref="IN2_Segment"/>
            if (strSegName == "IN2")
            {
                // Parse an instance of the segment
              insuranceAdditionalInfo = new IN2_Segment(segments[iSegment++], fieldSeperator, encodingChars);
                // Determine if there is another instance of this segment
                strSegName = (iSegment < segments.Length) ? segments[iSegment].Substring(0, 3) : "";
            }
            // Match zero or one instance of <see cref="IVC_Segment"/>
            if (strSegName == "IVC")
            {
                // Parse an instance of the segment
              invoice = new IVC_Segment(segments[iSegment++], fieldSeperator, encodingChars);
                // Determine if there is another instance of this segment
                strSegName = (iSegment < segments.Length) ? segments[iSegment].Substring(0, 3) : "";
            }
            // Match zero or more instances of the EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_PRODUCT_SERVICE_SECTION structure
            if (EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_PRODUCT_SERVICE_SECTION_Structure.Contains(strSegName))
            {
                // The segments of each product service section are buffered until the next start
                // segment, and each buffer becomes one section.
                List<string> tempSegments = new List<string>();
                while(EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_PRODUCT_SERVICE_SECTION_Structure.Contains(strSegName))
                {
                    // This is a new iteration of a structure so get the previous and clear the tempsegs list
                    if(EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_PRODUCT_SERVICE_SECTION_Structure.StartOfStructure(strSegName) && tempSegments.Count > 0)
                    {
                        // A start segment arriving with a non-empty buffer closes the previous
                        // section. For example, segments starting a section, then a member, then a
                        // new start segment give one section of two segments, and a new buffer
                        // begins.
                        EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_PRODUCT_SERVICE_SECTION_Structure temp = new EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_PRODUCT_SERVICE_SECTION_Structure(tempSegments.ToArray(), fieldSeperator, encodingChars);
                        colprodSvcSect.Add(temp);
                        tempSegments = new List<string>();
                    }
                    // Store the segment
                    tempSegments.Add(segments[iSegment++]);
                    // Peek at the next segment
                    if (iSegment < segments.Length)
                    {
                        strSegName = segments[iSegment].Substring(0, 3);
                    }
                    else
                    {
                        // No more segments left
                        strSegName = "";
                        // Breaking at the end of input still reaches the build below, so the last
                        // section is not lost.
                        break;
                    }
                }
                // Store the last structure
                EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_PRODUCT_SERVICE_SECTION_Structure tempend = new EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_PRODUCT_SERVICE_SECTION_Structure(tempSegments.ToArray(), fieldSeperator, encodingChars);
                // The buffer is not empty here because the enclosing if only runs after at least
                // one matching segment.
                colprodSvcSect.Add(tempend);
            }
            // Store in an array the previously parsed segments
        notesAndComments = colnotesCmt.ToArray();
            // The section array is exposed as productServiceSection1, and the serializer reads
            // that same property.
            productServiceSection1 = colprodSvcSect.ToArray();
        }
        /// <summary>
        /// Determine if the provided segment is contained within this structure
        /// </summary>
        /// <param name="str">Segment, e.g. PID</param>
        /// <returns>True if segment is part of group, else false</returns>
        public static bool Contains(string str)
        {
            // Membership covers the six single segments and anything the product service section
            // claims, so the parent routes all of them to this group.
            switch (str)
            {
                case "IPR":
                    return true;
                case "NTE":
                    return true;
                case "PYE":
                    return true;
                case "IN1":
                    return true;
                case "IN2":
                    return true;
                case "IVC":
                    return true;
            }
            if(EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_PRODUCT_SERVICE_SECTION_Structure.Contains(str))
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Determine if the provided segment is the start of the structure
        /// </summary>
        /// <param name="str">Segment, e.g. PID</param>
        /// <returns>True if segment is should mark a new instance of a structure group</returns>
        public static bool StartOfStructure(string str)
        {
            switch (str)
            {
                // Only IPR starts a new instance of this group; a parent splits repeated result
                // groups at each IPR.
                case "IPR":
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Return the current structure as a string
        /// </summary>
        /// <param name="fieldSeperator">The field(|) delimiter.</param>
        /// <param name="encodingChars">The default HL7 encoding characters.</param>
        /// <returns></returns>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            StringBuilder buffer = new StringBuilder();
            StringBuilder current = new StringBuilder();
            // Single segments get a leading carriage return; nested sections write their own
            // separators, so none is added before them.
            char newLine = '\r';
            // Add IPR
            if (invoiceProcessingResults != null)
            {
                buffer.Append(newLine + invoiceProcessingResults.ToString(fieldSeperator, encodingChars));
            }
            // Add NTE
            if (notesAndComments != null && notesAndComments.Count() != 0)
            {
                foreach (NTE_Segment seg in notesAndComments)
                {
                    current.Append(newLine);
                    current.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                buffer.Append(current);
                current = new StringBuilder();
            }
            // Add PYE
            if (payee != null)
            {
                buffer.Append(newLine + payee.ToString(fieldSeperator, encodingChars));
            }
            // Add IN1
            if (insurance != null)
            {
                buffer.Append(newLine + insurance.ToString(fieldSeperator, encodingChars));
            }
            // Add IN2
            if (insuranceAdditionalInfo != null)
            {
                buffer.Append(newLine + insuranceAdditionalInfo.ToString(fieldSeperator, encodingChars));
            }
            // Add IVC
            if (invoice != null)
            {
                buffer.Append(newLine + invoice.ToString(fieldSeperator, encodingChars));
            }
            // Add EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_PRODUCT_SERVICE_SECTION
            if (productServiceSection1 != null && productServiceSection1.Count() != 0)
            {
                foreach (EHC_E10_INVOICE_PROCESSING_RESULTS_INFO_PRODUCT_SERVICE_SECTION_Structure seg in productServiceSection1)
                {
                    current.Append(seg.ToString(fieldSeperator, encodingChars));
                }
                buffer.Append(current);
                current = new StringBuilder();
            }
            return buffer.ToString();
        }
    }
}
