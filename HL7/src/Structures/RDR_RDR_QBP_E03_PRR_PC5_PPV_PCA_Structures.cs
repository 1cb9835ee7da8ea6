/*
 * Turns an ordered array of HL7 segment strings into typed group objects for four message parts,
 * and writes those objects back out as text. Each class's Parser override walks the array once
 * with a cursor, reads the three-character segment id under the cursor, fills its own single
 * segments, and hands each contiguous run of a child group's segments to that child's constructor.
 * The static Contains and StartOfStructure methods let an enclosing parser decide which segments
 * belong to a group and where a repeated group begins again. StructureToString reverses the walk
 * and emits members in the order Parser read them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HL7.Structures
{
    /// <summary>
    /// Group of an optional ORC segment, then repeatable timing child groups, then one optional
    /// encoding child group, then repeatable dispense child groups, matched strictly in that order.
    /// </summary>
    public class RDR_RDR_DEFINITION_ORDER_Structure : Structure
    {
        /// <summary>
        /// The leading ORC segment; stays null when the group's first segment is not ORC.
        /// </summary>
        private HL7.Segments.ORC_Segment _commonOrder;
        public HL7.Segments.ORC_Segment commonOrder
        {
            get { return _commonOrder; }
            set { _commonOrder = value; }
        }

        /// <summary>
        /// One entry per repeat of the timing child group, split on that group's StartOfStructure;
        /// after parsing it is an empty array, not null, when no timing segments were found.
        /// </summary>
        private RDR_RDR_DEFINITION_ORDER_TIMING_Structure[] _timing;
        public RDR_RDR_DEFINITION_ORDER_TIMING_Structure[] timing
        {
            get { return _timing; }
            set { _timing = value; }
        }
   
        /// <summary>
        /// Single child group; null after parsing when no segment at its position is accepted by
        /// the encoding group's Contains.
        /// </summary>
        private RDR_RDR_DEFINITION_ORDER_ENCODING_Structure _encoding;
        public RDR_RDR_DEFINITION_ORDER_ENCODING_Structure encoding
        {
            get { return _encoding; }
            set { _encoding = value; }
        }

        /// <summary>
        /// Filled like timing, one entry per repeat, and also an empty array after parsing when
        /// there are none.
        /// </summary>
        private RDR_RDR_DEFINITION_ORDER_DISPENSE_Structure[] _dispense;
        public RDR_RDR_DEFINITION_ORDER_DISPENSE_Structure[] dispense
        {
            get { return _dispense; }
            set { _dispense = value; }
        }

        /// <summary>
        /// Leaves every member null, so StructureToString on a fresh instance returns an empty
        /// string; members can be set by hand before writing out.
        /// </summary>
        public RDR_RDR_DEFINITION_ORDER_Structure()
        {
        }

        /// <summary>
        /// Uses the standard HL7 default delimiters: '|' between fields and, in order, the
        /// component '^', repetition '~', escape '\\' and subcomponent '&amp;' characters.
        /// </summary>
        public RDR_RDR_DEFINITION_ORDER_Structure(string[] segments) 			
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        /// <summary>
        /// For messages that declare other delimiters; both values are passed unchanged to every
        /// segment and child group built while parsing.
        /// </summary>
        public RDR_RDR_DEFINITION_ORDER_Structure(string[] segments, char fieldSeperator, char[] encodingChars) 			
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Reads segments in group order with cursor i and current id s; a segment that no
        /// remaining step accepts stops parsing, and it and everything after it are left unread.
        /// segments must have at least one element and each element read must be at least three
        /// characters long, since segments[0] and Substring(0, 3) throw otherwise.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) 
        {
            int  i = 0;
            String s;
            // s holds the id under the cursor, or an empty string once the cursor has passed the
            // end of the array.
            s = segments[i].Substring(0, 3);
            // Repeated groups are gathered in lists and copied into the array fields only at the
            // end of Parser.
            List<RDR_RDR_DEFINITION_ORDER_TIMING_Structure> timingList = new List<RDR_RDR_DEFINITION_ORDER_TIMING_Structure>();
            List<RDR_RDR_DEFINITION_ORDER_DISPENSE_Structure> dispenseList = new List<RDR_RDR_DEFINITION_ORDER_DISPENSE_Structure>();

			           // ORC is optional: when it is absent the cursor stays at 0 and the first
			           // segment is tried against the timing group instead.
			           if (s == "ORC")
            {
				//-----Sintaxe "ORC AND Like"-----
                commonOrder = new HL7.Segments.ORC_Segment(segments[i++], fieldSeperator, encodingChars); 
                // Guarded read of the next id: at the end of the array s becomes empty instead of
                // indexing past it.
                s = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            List<String> temp;
            // Timing run: consumes every consecutive segment the timing group's Contains accepts.
            // A new entry begins each time StartOfStructure matches while segments are pending, so
            // with A as a start id and B as a member id, the run A B A B yields two entries, [A,
            // B] and [A, B].
            if(RDR_RDR_DEFINITION_ORDER_TIMING_Structure.Contains(s))
            {
            //-----Collection Like-----
                temp = new List<String>();
                // A segment that Contains accepts but that is not a start id still joins the
                // pending entry, even as the first segment of the run.
                while(RDR_RDR_DEFINITION_ORDER_TIMING_Structure.Contains(s))
                {				
				//-----Sintaxe c-AND Like-----
                   if(RDR_RDR_DEFINITION_ORDER_TIMING_Structure.StartOfStructure(s) && temp.Count > 0)
                    {
                        // Flushes the pending segments as one finished entry before the new start
                        // segment is added; the temp.Count check keeps the first start segment
                        // from producing an empty entry.
                        timingList.Add(new RDR_RDR_DEFINITION_ORDER_TIMING_Structure(temp.ToArray(), fieldSeperator, encodingChars));
                        temp = new List<String>();
                    }

                //-----Goes to next Struct / Segment----
        			temp.Add(segments[i++]);
                    // At the end of the array s is cleared and the loop is left, so the flush
                    // after the loop still adds the last pending entry.
                    if(i < segments.Length)
                    {
        				s = segments[i].Substring(0, 3);
                    }
                    else 
                    {
        				s = "";
        				break;
                    }					
                }

				//-----Last Item----
				timingList.Add(new RDR_RDR_DEFINITION_ORDER_TIMING_Structure(temp.ToArray(), fieldSeperator, encodingChars));
            }
            // Encoding is a single group: every consecutive segment its Contains accepts goes into
            // one instance, and StartOfStructure is not consulted here.
            if(RDR_RDR_DEFINITION_ORDER_ENCODING_Structure.Contains(s))
            {
            //-----Collection Like-----
                temp = new List<String>();
                while(RDR_RDR_DEFINITION_ORDER_ENCODING_Structure.Contains(s))
                {				
                //-----Goes to next Struct / Segment----
        			temp.Add(segments[i++]);
                    if(i < segments.Length)
                    {
        				s = segments[i].Substring(0, 3);
                    }
                    else 
                    {
        				s = "";
        				break;
                    }					
                }

				//-----Entire Group become our Struct----
				encoding = new RDR_RDR_DEFINITION_ORDER_ENCODING_Structure(temp.ToArray(), fieldSeperator, encodingChars);
            }
            // Dispense run, split into entries exactly as the timing run above, starting wherever
            // the encoding run stopped.
            if(RDR_RDR_DEFINITION_ORDER_DISPENSE_Structure.Contains(s))
            {
            //-----Collection Like-----
                temp = new List<String>();
                while(RDR_RDR_DEFINITION_ORDER_DISPENSE_Structure.Contains(s))
                {				
				//-----Sintaxe c-AND Like-----
                   if(RDR_RDR_DEFINITION_ORDER_DISPENSE_Structure.StartOfStructure(s) && temp.Count > 0)
                    {
                        dispenseList.Add(new RDR_RDR_DEFINITION_ORDER_DISPENSE_Structure(temp.ToArray(), fieldSeperator, encodingChars));
                        temp = new List<String>();
                    }

                //-----Goes to next Struct / Segment----
        			temp.Add(segments[i++]);
                    if(i < segments.Length)
                    {
        				s = segments[i].Substring(0, 3);
                    }
                    else 
                    {
        				s = "";
        				break;
                    }					
                }

				//-----Last Item----
				dispenseList.Add(new RDR_RDR_DEFINITION_ORDER_DISPENSE_Structure(temp.ToArray(), fieldSeperator, encodingChars));
            }
            // Set even when nothing matched, so these two fields are empty arrays after parsing,
            // while commonOrder and encoding may remain null.
            this.timing = timingList.ToArray();
            this.dispense = dispenseList.ToArray();
        }

        /// <summary>
        /// True for any id that may appear anywhere in this group, including ids accepted by its
        /// child groups; an enclosing parser uses it to decide how long a run of this group lasts.
        /// </summary>
        public static bool Contains(string str) 
        {
            if (str == "ORC") 
            {
                return true;
            }
            else if (RDR_RDR_DEFINITION_ORDER_TIMING_Structure.Contains(str)) 
            {
                return true;
            }
            else if (RDR_RDR_DEFINITION_ORDER_ENCODING_Structure.Contains(str)) 
            {
                return true;
            }
            else if (RDR_RDR_DEFINITION_ORDER_DISPENSE_Structure.Contains(str)) 
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Hides the base member with new; only ORC counts as the beginning of another repeat of
        /// this group, which a parent uses to split consecutive instances.
        /// </summary>
        public new static bool StartOfStructure(string str) 
        {
            if (str == "ORC")
                return true;
            return false;
        }

        /// <summary>
        /// Writes members back in parse order. A carriage return goes before each segment held
        /// directly, so the text starts with one rather than ending with one; child group output is
        /// appended as returned, with no separator added here.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars) 
        {
            StringBuilder sb = new StringBuilder();
		    StringBuilder tempBuilder = new StringBuilder();
            // The carriage return that separates HL7 segments, taken from HL7Constants.ASCII_CR.
            char c = Convert.ToChar(HL7Constants.ASCII_CR);
            if (commonOrder != null) sb.Append(c + commonOrder.ToString(fieldSeperator, encodingChars));
            // Null and empty arrays are both skipped; Count() here is the LINQ extension over the
            // array.
            if(timing != null && timing.Count() > 0) 
            {
                foreach(HL7.Structures.RDR_RDR_DEFINITION_ORDER_TIMING_Structure e in timing)
                {
                    tempBuilder.Append(e.ToString(fieldSeperator, encodingChars));
                }
            sb.Append(tempBuilder);
            // tempBuilder is reused for the next collection, so it is replaced after each one is
            // appended.
            tempBuilder = new StringBuilder();
            }
            if (encoding != null) sb.Append(encoding.ToString(fieldSeperator, encodingChars));
            if(dispense != null && dispense.Count() > 0) 
            {
                foreach(HL7.Structures.RDR_RDR_DEFINITION_ORDER_DISPENSE_Structure e in dispense)
                {
                    tempBuilder.Append(e.ToString(fieldSeperator, encodingChars));
                }
            sb.Append(tempBuilder);
            tempBuilder = new StringBuilder();
            }
            return sb.ToString();
        }
    }
    /// <summary>
    /// Query group of a QPD segment followed by an RCP segment, each optional and each read at most
    /// once.
    /// </summary>
    public class QBP_E03_QUERY_INFORMATION_Structure : Structure
    {
        /// <summary>
        /// Null when the group's first segment is not QPD.
        /// </summary>
        private HL7.Segments.QPD_Segment _queryParameterDefinition;
        public HL7.Segments.QPD_Segment queryParameterDefinition
        {
            get { return _queryParameterDefinition; }
            set { _queryParameterDefinition = value; }
        }

        /// <summary>
        /// Read only as the first segment or directly after the QPD; null otherwise.
        /// </summary>
        private HL7.Segments.RCP_Segment _responseControlParameter;
        public HL7.Segments.RCP_Segment responseControlParameter
        {
            get { return _responseControlParameter; }
            set { _responseControlParameter = value; }
        }

        /// <summary>
        /// Leaves both segments null, so StructureToString then returns an empty string.
        /// </summary>
        public QBP_E03_QUERY_INFORMATION_Structure()
        {
        }

        /// <summary>
        /// Same default HL7 delimiters as the other classes in this file.
        /// </summary>
        public QBP_E03_QUERY_INFORMATION_Structure(string[] segments) 			
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public QBP_E03_QUERY_INFORMATION_Structure(string[] segments, char fieldSeperator, char[] encodingChars) 			
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Checks for QPD and then RCP under the cursor; a QPD that follows the RCP, or any segment
        /// after the RCP, is not read. Requires a non-empty array whose read elements are at least
        /// three characters long.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) 
        {
            int  i = 0;
            String s;
            s = segments[i].Substring(0, 3);

			           // When the first segment is not QPD the cursor stays at 0, and that same
			           // segment is tested as an RCP next.
			           if (s == "QPD")
            {
				//-----Sintaxe "QPD AND Like"-----
                queryParameterDefinition = new HL7.Segments.QPD_Segment(segments[i++], fieldSeperator, encodingChars); 
                s = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

			           if (s == "RCP")
            {
				//-----Sintaxe "RCP AND Like"-----
                responseControlParameter = new HL7.Segments.RCP_Segment(segments[i++], fieldSeperator, encodingChars); 
                s = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
        }

        /// <summary>
        /// Accepts exactly QPD and RCP, the two ids this group can hold.
        /// </summary>
        public static bool Contains(string str) 
        {
            if (str == "QPD") 
            {
                return true;
            }
            else if (str == "RCP") 
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only QPD begins a new instance of this group.
        /// </summary>
        public new static bool StartOfStructure(string str) 
        {
            if (str == "QPD")
                return true;
            return false;
        }

        /// <summary>
        /// With both segments set, the text is a carriage return, the QPD text, another carriage
        /// return and the RCP text; with neither set it is empty.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars) 
        {
            StringBuilder sb = new StringBuilder();
		    StringBuilder tempBuilder = new StringBuilder();
            char c = Convert.ToChar(HL7Constants.ASCII_CR);
            if (queryParameterDefinition != null) sb.Append(c + queryParameterDefinition.ToString(fieldSeperator, encodingChars));
            if (responseControlParameter != null) sb.Append(c + responseControlParameter.ToString(fieldSeperator, encodingChars));
            return sb.ToString();
        }
    }
    /// <summary>
    /// Order group of an optional ORC segment followed by one optional order-detail child group.
    /// </summary>
    public class PRR_PC5_PATIENT_PROBLEM_ORDER_Structure : Structure
    {
        /// <summary>
        /// Null when the group's first segment is not ORC.
        /// </summary>
        private HL7.Segments.ORC_Segment _commonOrder;
        public HL7.Segments.ORC_Segment commonOrder
        {
            get { return _commonOrder; }
            set { _commonOrder = value; }
        }

        /// <summary>
        /// Holds in one instance every consecutive segment after the ORC that the detail group's
        /// Contains accepts; null when none follows.
        /// </summary>
        private PRR_PC5_PATIENT_PROBLEM_ORDER_ORDER_DETAIL_Structure _orderDetail;
        public PRR_PC5_PATIENT_PROBLEM_ORDER_ORDER_DETAIL_Structure orderDetail
        {
            get { return _orderDetail; }
            set { _orderDetail = value; }
        }

        /// <summary>
        /// Leaves both members null; StructureToString then returns an empty string.
        /// </summary>
        public PRR_PC5_PATIENT_PROBLEM_ORDER_Structure()
        {
        }

        /// <summary>
        /// Same default HL7 delimiters as the other classes in this file.
        /// </summary>
        public PRR_PC5_PATIENT_PROBLEM_ORDER_Structure(string[] segments) 			
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public PRR_PC5_PATIENT_PROBLEM_ORDER_Structure(string[] segments, char fieldSeperator, char[] encodingChars) 			
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Same cursor walk as the RDR group: ORC if present, then one unsplit detail run; segments
        /// after that run are not read. Requires a non-empty array with read elements of at least
        /// three characters.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) 
        {
            int  i = 0;
            String s;
            s = segments[i].Substring(0, 3);

			           if (s == "ORC")
            {
				//-----Sintaxe "ORC AND Like"-----
                commonOrder = new HL7.Segments.ORC_Segment(segments[i++], fieldSeperator, encodingChars); 
                s = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            // No StartOfStructure check here: the whole run becomes a single detail instance.
            if(PRR_PC5_PATIENT_PROBLEM_ORDER_ORDER_DETAIL_Structure.Contains(s))
            {
            //-----Collection Like-----
                List<String> temp = new List<String>();
                while(PRR_PC5_PATIENT_PROBLEM_ORDER_ORDER_DETAIL_Structure.Contains(s))
                {				
                //-----Goes to next Struct / Segment----
        			temp.Add(segments[i++]);
                    // At the end of the array, clearing s and breaking stops the loop before
                    // segments[i] is indexed out of range.
                    if(i < segments.Length)
                    {
        				s = segments[i].Substring(0, 3);
                    }
                    else 
                    {
        				s = "";
        				break;
                    }					
                }

				//-----Entire Group become our Struct----
				orderDetail = new PRR_PC5_PATIENT_PROBLEM_ORDER_ORDER_DETAIL_Structure(temp.ToArray(), fieldSeperator, encodingChars);
            }
        }

        /// <summary>
        /// True for ORC and for any id the detail group accepts, so a parent keeps ORC and its
        /// detail segments in one run.
        /// </summary>
        public static bool Contains(string str) 
        {
            if (str == "ORC") 
            {
                return true;
            }
            else if (PRR_PC5_PATIENT_PROBLEM_ORDER_ORDER_DETAIL_Structure.Contains(str)) 
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only ORC begins a new instance, which is how a parent separates consecutive orders.
        /// </summary>
        public new static bool StartOfStructure(string str) 
        {
            if (str == "ORC")
                return true;
            return false;
        }

        /// <summary>
        /// ORC gets a leading carriage return; the detail group is appended as it formats itself.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars) 
        {
            StringBuilder sb = new StringBuilder();
		    StringBuilder tempBuilder = new StringBuilder();
            char c = Convert.ToChar(HL7Constants.ASCII_CR);
            if (commonOrder != null) sb.Append(c + commonOrder.ToString(fieldSeperator, encodingChars));
            if (orderDetail != null) sb.Append(orderDetail.ToString(fieldSeperator, encodingChars));
            return sb.ToString();
        }
    }
    /// <summary>
    /// Goal group: an optional GOL segment, then any number of NTE and VAR segments, then five
    /// repeatable child groups in a fixed order: role, pathway, observation, problem and order.
    /// </summary>
    public class PPV_PCA_PATIENT_GOAL_Structure : Structure
    {
        /// <summary>
        /// Null when the group's first segment is not GOL.
        /// </summary>
        private HL7.Segments.GOL_Segment _detailGoal;
        public HL7.Segments.GOL_Segment detailGoal
        {
            get { return _detailGoal; }
            set { _detailGoal = value; }
        }

        /// <summary>
        /// Every NTE segment directly after the GOL, in input order; an empty array after parsing
        /// when there are none.
        /// </summary>
        private HL7.Segments.NTE_Segment[] _notesCommentsGoalComments;
        public HL7.Segments.NTE_Segment[] notesCommentsGoalComments
        {
            get { return _notesCommentsGoalComments; }
            set { _notesCommentsGoalComments = value; }
        }
   
        /// <summary>
        /// VAR segments read only after the NTE run, so an NTE that appears after a VAR is not
        /// taken into notesCommentsGoalComments.
        /// </summary>
        private HL7.Segments.VAR_Segment[] _varianceGoal;
        public HL7.Segments.VAR_Segment[] varianceGoal
        {
            get { return _varianceGoal; }
            set { _varianceGoal = value; }
        }

        /// <summary>
        /// Role child groups, one entry per repeat split on that group's StartOfStructure.
        /// </summary>
        private PPV_PCA_PATIENT_GOAL_GOAL_ROLE_Structure[] _goalRole;
        public PPV_PCA_PATIENT_GOAL_GOAL_ROLE_Structure[] goalRole
        {
            get { return _goalRole; }
            set { _goalRole = value; }
        }

        /// <summary>
        /// Pathway child groups, split the same way; an empty array after parsing when none are
        /// present.
        /// </summary>
        private PPV_PCA_PATIENT_GOAL_GOAL_PATHWAY_Structure[] _goalPathway;
        public PPV_PCA_PATIENT_GOAL_GOAL_PATHWAY_Structure[] goalPathway
        {
            get { return _goalPathway; }
            set { _goalPathway = value; }
        }

        /// <summary>
        /// Observation child groups, split the same way.
        /// </summary>
        private PPV_PCA_PATIENT_GOAL_GOAL_OBSERVATION_Structure[] _goalObservation;
        public PPV_PCA_PATIENT_GOAL_GOAL_OBSERVATION_Structure[] goalObservation
        {
            get { return _goalObservation; }
            set { _goalObservation = value; }
        }

        /// <summary>
        /// Problem child groups, split the same way.
        /// </summary>
        private PPV_PCA_PATIENT_GOAL_PROBLEM_Structure[] _problem1;
        public PPV_PCA_PATIENT_GOAL_PROBLEM_Structure[] problem1
        {
            get { return _problem1; }
            set { _problem1 = value; }
        }

        /// <summary>
        /// Order child groups, the last run read; split the same way.
        /// </summary>
        private PPV_PCA_PATIENT_GOAL_ORDER_Structure[] _order;
        public PPV_PCA_PATIENT_GOAL_ORDER_Structure[] order
        {
            get { return _order; }
            set { _order = value; }
        }

        /// <summary>
        /// Leaves every member null, so StructureToString returns an empty string.
        /// </summary>
        public PPV_PCA_PATIENT_GOAL_Structure()
        {
        }

        /// <summary>
        /// Same default HL7 delimiters as the other classes in this file.
        /// </summary>
        public PPV_PCA_PATIENT_GOAL_Structure(string[] segments) 			
        {
            StructureParser(segments, '|', new char[] { '^', '~', '\\', '&' });
        }

        public PPV_PCA_PATIENT_GOAL_Structure(string[] segments, char fieldSeperator, char[] encodingChars) 			
        {
            StructureParser(segments, fieldSeperator, encodingChars);
        }

        /// <summary>
        /// Fixed sequence: GOL, NTE run, VAR run, then the five child-group runs. A segment is
        /// taken only by the first step after the cursor that accepts it; one that no remaining
        /// step accepts stops parsing and the rest is left unread. Requires a non-empty array with
        /// read elements of at least three characters.
        /// </summary>
        protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars) 
        {
            int  i = 0;
            String s;
            s = segments[i].Substring(0, 3);
            // All seven lists become array fields at the end, so every array field is non-null
            // after parsing.
            List<HL7.Segments.NTE_Segment> notesCommentsGoalCommentsList = new List<HL7.Segments.NTE_Segment>();
            List<HL7.Segments.VAR_Segment> varianceGoalList = new List<HL7.Segments.VAR_Segment>();
            List<PPV_PCA_PATIENT_GOAL_GOAL_ROLE_Structure> goalRoleList = new List<PPV_PCA_PATIENT_GOAL_GOAL_ROLE_Structure>();
            List<PPV_PCA_PATIENT_GOAL_GOAL_PATHWAY_Structure> goalPathwayList = new List<PPV_PCA_PATIENT_GOAL_GOAL_PATHWAY_Structure>();
            List<PPV_PCA_PATIENT_GOAL_GOAL_OBSERVATION_Structure> goalObservationList = new List<PPV_PCA_PATIENT_GOAL_GOAL_OBSERVATION_Structure>();
            List<PPV_PCA_PATIENT_GOAL_PROBLEM_Structure> problem1List = new List<PPV_PCA_PATIENT_GOAL_PROBLEM_Structure>();
            List<PPV_PCA_PATIENT_GOAL_ORDER_Structure> orderList = new List<PPV_PCA_PATIENT_GOAL_ORDER_Structure>();

			           if (s == "GOL")
            {
				//-----Sintaxe "GOL AND Like"-----
                detailGoal = new HL7.Segments.GOL_Segment(segments[i++], fieldSeperator, encodingChars); 
                s = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

                // Plain loop for single-segment repeats: each NTE becomes its own segment object,
                // with no grouping.
                while(s == "NTE")
            {
                notesCommentsGoalCommentsList.Add(new HL7.Segments.NTE_Segment(segments[i++], fieldSeperator, encodingChars));
                s = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }

                // Starts where the NTE run stopped, reading each VAR as its own segment.
                while(s == "VAR")
            {
                varianceGoalList.Add(new HL7.Segments.VAR_Segment(segments[i++], fieldSeperator, encodingChars));
                s = i < segments.Length ? segments[i].Substring(0, 3) : "";
            }
            List<String> temp;
            // Each child-group run follows the split pattern: consecutive accepted segments are
            // collected, a StartOfStructure match with pending segments closes the current entry,
            // and the final pending entry is added after the loop. With R as a start id and M as a
            // member id, R M M R gives [R, M, M] and [R].
            if(PPV_PCA_PATIENT_GOAL_GOAL_ROLE_Structure.Contains(s))
            {
            //-----Collection Like-----
                temp = new List<String>();
                while(PPV_PCA_PATIENT_GOAL_GOAL_ROLE_Structure.Contains(s))
                {				
				//-----Sintaxe c-AND Like-----
                   if(PPV_PCA_PATIENT_GOAL_GOAL_ROLE_Structure.StartOfStructure(s) && temp.Count > 0)
                    {
                        // Closes the previous role entry before the new start segment is added.
                        goalRoleList.Add(new PPV_PCA_PATIENT_GOAL_GOAL_ROLE_Structure(temp.ToArray(), fieldSeperator, encodingChars));
                        temp = new List<String>();
                    }

                //-----Goes to next Struct / Segment----
        			temp.Add(segments[i++]);
                    // At the end of the array s is cleared and the loop is left, so the last role
                    // entry is still added below.
                    if(i < segments.Length)
                    {
        				s = segments[i].Substring(0, 3);
                    }
                    else 
                    {
        				s = "";
        				break;
                    }					
                }

				//-----Last Item----
				goalRoleList.Add(new PPV_PCA_PATIENT_GOAL_GOAL_ROLE_Structure(temp.ToArray(), fieldSeperator, encodingChars));
            }
            // Pathway run starts where the role run stopped; a segment that both groups accept is
            // taken by the role run first.
            if(PPV_PCA_PATIENT_GOAL_GOAL_PATHWAY_Structure.Contains(s))
            {
            //-----Collection Like-----
                temp = new List<String>();
                while(PPV_PCA_PATIENT_GOAL_GOAL_PATHWAY_Structure.Contains(s))
                {				
				//-----Sintaxe c-AND Like-----
                   if(PPV_PCA_PATIENT_GOAL_GOAL_PATHWAY_Structure.StartOfStructure(s) && temp.Count > 0)
                    {
                        goalPathwayList.Add(new PPV_PCA_PATIENT_GOAL_GOAL_PATHWAY_Structure(temp.ToArray(), fieldSeperator, encodingChars));
                        temp = new List<String>();
                    }

                //-----Goes to next Struct / Segment----
        			temp.Add(segments[i++]);
                    if(i < segments.Length)
                    {
        				s = segments[i].Substring(0, 3);
                    }
                    else 
                    {
        				s = "";
        				break;
                    }					
                }

				//-----Last Item----
				goalPathwayList.Add(new PPV_PCA_PATIENT_GOAL_GOAL_PATHWAY_Structure(temp.ToArray(), fieldSeperator, encodingChars));
            }
            // Observation run, the same pattern, beginning at the segment that ended the pathway
            // run.
            if(PPV_PCA_PATIENT_GOAL_GOAL_OBSERVATION_Structure.Contains(s))
            {
            //-----Collection Like-----
                temp = new List<String>();
                while(PPV_PCA_PATIENT_GOAL_GOAL_OBSERVATION_Structure.Contains(s))
                {				
				//-----Sintaxe c-AND Like-----
                   if(PPV_PCA_PATIENT_GOAL_GOAL_OBSERVATION_Structure.StartOfStructure(s) && temp.Count > 0)
                    {
                        goalObservationList.Add(new PPV_PCA_PATIENT_GOAL_GOAL_OBSERVATION_Structure(temp.ToArray(), fieldSeperator, encodingChars));
                        temp = new List<String>();
                    }

                //-----Goes to next Struct / Segment----
        			temp.Add(segments[i++]);
                    if(i < segments.Length)
                    {
        				s = segments[i].Substring(0, 3);
                    }
                    else 
                    {
        				s = "";
        				break;
                    }					
                }

				//-----Last Item----
				goalObservationList.Add(new PPV_PCA_PATIENT_GOAL_GOAL_OBSERVATION_Structure(temp.ToArray(), fieldSeperator, encodingChars));
            }
            // Problem run, the same pattern; its entries land in problem1.
            if(PPV_PCA_PATIENT_GOAL_PROBLEM_Structure.Contains(s))
            {
            //-----Collection Like-----
                temp = new List<String>();
                while(PPV_PCA_PATIENT_GOAL_PROBLEM_Structure.Contains(s))
                {				
				//-----Sintaxe c-AND Like-----
                   if(PPV_PCA_PATIENT_GOAL_PROBLEM_Structure.StartOfStructure(s) && temp.Count > 0)
                    {
                        problem1List.Add(new PPV_PCA_PATIENT_GOAL_PROBLEM_Structure(temp.ToArray(), fieldSeperator, encodingChars));
                        temp = new List<String>();
                    }

                //-----Goes to next Struct / Segment----
        			temp.Add(segments[i++]);
                    if(i < segments.Length)
                    {
        				s = segments[i].Substring(0, 3);
                    }
                    else 
                    {
        				s = "";
        				break;
                    }					
                }

				//-----Last Item----
				problem1List.Add(new PPV_PCA_PATIENT_GOAL_PROBLEM_Structure(temp.ToArray(), fieldSeperator, encodingChars));
            }
            // Order run, the last step; any segment it does not accept is left unread.
            if(PPV_PCA_PATIENT_GOAL_ORDER_Structure.Contains(s))
            {
            //-----Collection Like-----
                temp = new List<String>();
                while(PPV_PCA_PATIENT_GOAL_ORDER_Structure.Contains(s))
                {				
				//-----Sintaxe c-AND Like-----
                   if(PPV_PCA_PATIENT_GOAL_ORDER_Structure.StartOfStructure(s) && temp.Count > 0)
                    {
                        orderList.Add(new PPV_PCA_PATIENT_GOAL_ORDER_Structure(temp.ToArray(), fieldSeperator, encodingChars));
                        temp = new List<String>();
                    }

                //-----Goes to next Struct / Segment----
        			temp.Add(segments[i++]);
                    if(i < segments.Length)
                    {
        				s = segments[i].Substring(0, 3);
                    }
                    else 
                    {
        				s = "";
        				break;
                    }					
                }

				//-----Last Item----
				orderList.Add(new PPV_PCA_PATIENT_GOAL_ORDER_Structure(temp.ToArray(), fieldSeperator, encodingChars));
            }
            // Arrays are assigned even when empty, unlike detailGoal, which stays null without a
            // GOL.
            notesCommentsGoalComments = notesCommentsGoalCommentsList.ToArray();
            this.varianceGoal = varianceGoalList.ToArray();
            this.goalRole = goalRoleList.ToArray();
            this.goalPathway = goalPathwayList.ToArray();
            this.goalObservation = goalObservationList.ToArray();
            this.problem1 = problem1List.ToArray();
            this.order = orderList.ToArray();
        }

        /// <summary>
        /// Union of GOL, NTE, VAR and every id the five child groups accept; a parent parser uses
        /// this to find where a goal run ends.
        /// </summary>
        public static bool Contains(string str) 
        {
            if (str == "GOL") 
            {
                return true;
            }
            else if (str == "NTE") 
            {
                return true;
            }
            else if (str == "VAR") 
            {
                return true;
            }
            else if (PPV_PCA_PATIENT_GOAL_GOAL_ROLE_Structure.Contains(str)) 
            {
                return true;
            }
            else if (PPV_PCA_PATIENT_GOAL_GOAL_PATHWAY_Structure.Contains(str)) 
            {
                return true;
            }
            else if (PPV_PCA_PATIENT_GOAL_GOAL_OBSERVATION_Structure.Contains(str)) 
            {
                return true;
            }
            else if (PPV_PCA_PATIENT_GOAL_PROBLEM_Structure.Contains(str)) 
            {
                return true;
            }
            else if (PPV_PCA_PATIENT_GOAL_ORDER_Structure.Contains(str)) 
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only GOL begins a new goal, so a parent splits goal repeats at each GOL.
        /// </summary>
        public new static bool StartOfStructure(string str) 
        {
            if (str == "GOL")
                return true;
            return false;
        }

        /// <summary>
        /// Writes GOL, then each NTE and VAR with a carriage return before each, then the child
        /// groups as they format themselves, in the same order Parser read them.
        /// </summary>
        protected override string StructureToString(char fieldSeperator, char[] encodingChars) 
        {
            StringBuilder sb = new StringBuilder();
		    StringBuilder tempBuilder = new StringBuilder();
            char c = Convert.ToChar(HL7Constants.ASCII_CR);
            if (detailGoal != null) sb.Append(c + detailGoal.ToString(fieldSeperator, encodingChars));
            if(notesCommentsGoalComments != null && notesCommentsGoalComments.Count() > 0) 
            {
                foreach(HL7.Segments.NTE_Segment e in notesCommentsGoalComments)
                {
                    // A carriage return before every NTE, so three notes add three separators.
                    tempBuilder.Append(c);
                    tempBuilder.Append(e.ToString(fieldSeperator, encodingChars));
                }
            sb.Append(tempBuilder);
            tempBuilder = new StringBuilder();
            }
            if(varianceGoal != null && varianceGoal.Count() > 0) 
            {
                foreach(HL7.Segments.VAR_Segment e in varianceGoal)
                {
                    tempBuilder.Append(c);
                    tempBuilder.Append(e.ToString(fieldSeperator, encodingChars));
                }
            sb.Append(tempBuilder);
            tempBuilder = new StringBuilder();
            }
            if(goalRole != null && goalRole.Count() > 0) 
            {
                // Child group output gets no carriage return from this method; any separator comes
                // from the child's own output.
                foreach(HL7.Structures.PPV_PCA_PATIENT_GOAL_GOAL_ROLE_Structure e in goalRole)
                {
                    tempBuilder.Append(e.ToString(fieldSeperator, encodingChars));
                }
            sb.Append(tempBuilder);
            tempBuilder = new StringBuilder();
            }
            if(goalPathway != null && goalPathway.Count() > 0) 
            {
                foreach(HL7.Structures.PPV_PCA_PATIENT_GOAL_GOAL_PATHWAY_Structure e in goalPathway)
                {
                    tempBuilder.Append(e.ToString(fieldSeperator, encodingChars));
                }
            sb.Append(tempBuilder);
            tempBuilder = new StringBuilder();
            }
            if(goalObservation != null && goalObservation.Count() > 0) 
            {
                foreach(HL7.Structures.PPV_PCA_PATIENT_GOAL_GOAL_OBSERVATION_Structure e in goalObservation)
                {
                    tempBuilder.Append(e.ToString(fieldSeperator, encodingChars));
                }
            sb.Append(tempBuilder);
            tempBuilder = new StringBuilder();
            }
            if(problem1 != null && problem1.Count() > 0) 
            {
                foreach(HL7.Structures.PPV_PCA_PATIENT_GOAL_PROBLEM_Structure e in problem1)
                {
                    tempBuilder.Append(e.ToString(fieldSeperator, encodingChars));
                }
            sb.Append(tempBuilder);
            tempBuilder = new StringBuilder();
            }
            if(order != null && order.Count() > 0) 
            {
                foreach(HL7.Structures.PPV_PCA_PATIENT_GOAL_ORDER_Structure e in order)
                {
                    tempBuilder.Append(e.ToString(fieldSeperator, encodingChars));
                }
            sb.Append(tempBuilder);
            tempBuilder = new StringBuilder();
            }
            return sb.ToString();
        }
    }
}
