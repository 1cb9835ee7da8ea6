/*
 * Holds the order group of a PPG_PCG pathway-goal message: an ORC segment followed by one nested
 * order-detail structure. The constructors that take lines pass them to the base class's
 * StructureParser. Parser keeps the ORC line, gathers the consecutive lines the detail type
 * accepts, and hands them to that type's constructor. Contains includes the detail type's names,
 * so a parent can keep the whole group together. StructureToString writes the ORC line and then
 * the detail's own text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using HL7.Segments;
using HL7; 

namespace HL7.Structures
{
	/// <summary>
	/// Represents the HL7 PPG_PCG_PATHWAY_GOAL_ORDER message structure.  
	/// </summary>
    
    public class PPG_PCG_PATHWAY_GOAL_ORDER_Structure: Structure
    {
        private ORC_Segment _commonOrder;
        /// <summary>
        /// Null unless at least one line after the optional ORC is accepted by the detail type's
        /// Contains.
        /// </summary>
        private PPG_PCG_PATHWAY_GOAL_ORDER_ORDER_DETAIL_Structure _orderDetail;
            
        
        public ORC_Segment commonOrder
        {
          get { return _commonOrder; }
          set { _commonOrder = value; }
          
        }
        
        public PPG_PCG_PATHWAY_GOAL_ORDER_ORDER_DETAIL_Structure orderDetail
        {
          get { return _orderDetail; }
          set { _orderDetail = value; }
          
        }
        
        
            
        public PPG_PCG_PATHWAY_GOAL_ORDER_Structure(): base()
        {
       
        }
        
		   
        public PPG_PCG_PATHWAY_GOAL_ORDER_Structure(string[] segments): base()
        {
            // Uses the standard HL7 delimiters by default: '|' between fields, and '^', '~', '\\',
            // '&' for the encoding characters.
            StructureParser(segments, '|', new char[] { '^','~','\\','&' });
        }
        
        public PPG_PCG_PATHWAY_GOAL_ORDER_Structure(string[] segments, char fieldSeperator, char[] encodingChars): base()
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }        
        
        
        /// <summary>
        /// The ORC line is optional. The detail lines are read next whether or not ORC was found,
        /// and reading stops at the first line the detail type rejects, with later lines ignored.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
        {
        
        
            int index = 0;
            // Throws if no lines are given or the first line is shorter than three characters.
            string segName = segments[index].Substring(0, 3);			
            
            if (segName == "ORC")
            {
                commonOrder = new ORC_Segment(segments[index++], fieldSeperator, encodingChars);
                segName = index < segments.Length ? segments[index].Substring(0, 3) : "";
            }			
        
            if (PPG_PCG_PATHWAY_GOAL_ORDER_ORDER_DETAIL_Structure.Contains(segName) == true)
            {
                System.Collections.Generic.List<string> t_orderDetail = new List<string>();
                
                // All consecutive accepted lines form one detail group, with no split at a start
                // segment. A repeated detail therefore ends up in this single structure.
                while (PPG_PCG_PATHWAY_GOAL_ORDER_ORDER_DETAIL_Structure.Contains(segName) == true)
                {	
                    t_orderDetail.Add(segments[index++]);
                    
                    if (index < segments.Length)
                        segName = segments[index].Substring(0, 3);
                    else
                    {
                        // Running out of lines sets an empty name and leaves the loop, so the
                        // gathered lines are still passed on below.
                        segName = "";
                        break;
                    }                
                }
                orderDetail = new PPG_PCG_PATHWAY_GOAL_ORDER_ORDER_DETAIL_Structure(t_orderDetail.ToArray(), fieldSeperator, encodingChars);
                
            }
            
        
        }
        
        
        /// <summary>
        /// True for ORC and for any name the order-detail structure accepts.
        /// </summary>
        public static bool Contains(string str)
        {
            
            if(str == "ORC")            
                return true;


            if(PPG_PCG_PATHWAY_GOAL_ORDER_ORDER_DETAIL_Structure.Contains(str))
                return true;
            else
                return false;
            

        }
        
        /// <summary>
        /// Only ORC opens this group. A group that begins with detail lines alone is accepted by
        /// Parser, but it is not reported as a start here.
        /// </summary>
        public static bool StartOfStructure(string str)
        {
        
            if(str == "ORC")            
                return true;
            else
                return false;
        }

        
        /// <summary>
        /// ORC is written with a leading '\r'. The detail structure's text is added as it comes,
        /// with no '\r' inserted before it at this level. The result is empty when neither part is
        /// set.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars)
        {
            
            System.Text.StringBuilder hl7Message = new System.Text.StringBuilder();
            
            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
            char newLine;
            
            newLine = '\r';
				
            if(commonOrder != null)        
                hl7Message.Append(newLine + commonOrder.ToString(fieldSeperator, encodingChars));
					
            
                        
            if(orderDetail != null)
                hl7Message.Append(orderDetail.ToString(fieldSeperator, encodingChars));						
            
            
            return hl7Message.ToString();

        
        }
        
    }
}
