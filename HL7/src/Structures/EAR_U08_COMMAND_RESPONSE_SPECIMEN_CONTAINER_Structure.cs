/*
 * Models a specimen-container group: an optional SAC segment and then any number of SPM segments.
 * Parser consumes them in that order from the start of the array with a running index, and
 * StructureToString writes them back in the same order. StartOfStructure recognises only SAC,
 * while Contains recognises both tags, so a run can be split into groups at each SAC by an
 * enclosing parser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace HL7.Structures
{
	public class EAR_U08_COMMAND_RESPONSE_SPECIMEN_CONTAINER_Structure : Structure
	{
		private HL7.Segments.SAC_Segment specimenContainerDetailField;
		private HL7.Segments.SPM_Segment[] specimenField;

		public HL7.Segments.SAC_Segment specimenContainerDetail
		{
			get
			{
				return this.specimenContainerDetailField;
			}
			set
			{
				this.specimenContainerDetailField = value;
			}
		}

		public HL7.Segments.SPM_Segment[] specimen
		{
			get
			{
				return this.specimenField;
			}
			set
			{
				this.specimenField = value;
			}
		}

		public EAR_U08_COMMAND_RESPONSE_SPECIMEN_CONTAINER_Structure()
		{
		}

		public EAR_U08_COMMAND_RESPONSE_SPECIMEN_CONTAINER_Structure(string[] segments): this (segments, '|', new char[] {'^','~','\\','&'})
		{
		}

		public EAR_U08_COMMAND_RESPONSE_SPECIMEN_CONTAINER_Structure(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			StructureParser(segments, fieldSeperator, encodingChars);
		}

		protected override void Parser(string[] segments, char fieldSeperator, char[] encodingChars)
		{
			int idx = 0;
			// Requires a non-empty array whose first segment has at least three characters;
			// otherwise indexing or Substring throws.
			string str = segments[idx].Substring(0, 3);
			// After parsing, specimen is always an array, empty if no SPM segment follows.
			List<HL7.Segments.SPM_Segment> specimen_F = new List<HL7.Segments.SPM_Segment>();
			if (str == "SAC")
			{
				specimenContainerDetail = new HL7.Segments.SAC_Segment(segments[idx++], fieldSeperator, encodingChars);
				str = (idx < segments.Length ? segments[idx].Substring(0, 3) : "");
			}

			// For tags SAC, SPM, SPM, SAC the container and two specimens are stored. The second
			// SAC ends the loop and is left unread here.
			while (str == "SPM")
			{
				specimen_F.Add(new HL7.Segments.SPM_Segment(segments[idx++], fieldSeperator, encodingChars));
				str = (idx < segments.Length ? segments[idx].Substring(0, 3) : "");
			}

			specimen = specimen_F.ToArray();
		}

		public static bool Contains(string str)
		{
			if (str == "SAC")
			{
				return true;
			}
			else if (str == "SPM")
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		public static bool StartOfStructure(string str)
		{
			if (str == "SAC")
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		protected override string StructureToString(char fieldSeperator, char[] encodingChars)
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			System.Text.StringBuilder additionalSegmentsStringBuilder = new System.Text.StringBuilder();
			char carrigeReturn = '\r';
			if (specimenContainerDetail != null)
			{
				stringBuilder.Append((carrigeReturn + this.specimenContainerDetail.ToString(fieldSeperator, encodingChars)));
			}

			// Each specimen is written after the container text, prefixed by a carriage return,
			// for example "\rSAC…\rSPM…\rSPM…".
			if (specimen != null && specimen.Count() != 0)
			{
				foreach (var specimen_I in specimen)
				{
					additionalSegmentsStringBuilder.Append(carrigeReturn);
					additionalSegmentsStringBuilder.Append(specimen_I.ToString(fieldSeperator, encodingChars));
				}

				stringBuilder.Append(additionalSegmentsStringBuilder);
				additionalSegmentsStringBuilder = new System.Text.StringBuilder();
			}

			return stringBuilder.ToString();
		}
	}
}
