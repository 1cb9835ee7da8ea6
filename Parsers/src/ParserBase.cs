/*
 * Supplies shared helpers for parser classes: a Parse that returns 0 unless overridden, event-log
 * writing tagged with InMessageID, and lookups that turn free-text values into database IDs. Each
 * lookup opens and disposes its own EMREntities context. GetSurgeon may insert a missing surgeon,
 * and GetNextNoMRNString advances a counter kept in the FendaVik SvrSettings table.
 */
using System;
using System.Linq;
using RaltaZo;
using System.Configuration;
using System.Diagnostics;

namespace Parsers
{
	public class ParserBase
	{
		public int InMessageID { get; set; }
		public string ScheduleRegex { get; set; }
		public string ScheduleDateRegex { get; set; }
		public string ScheduleSegmentRegex { get; set; }
		public string ScheduleSurgeonRegex { get; set; }
		public bool ScheduleRegexRemoveNewlines { get; set; }
		public string ScheduleRegexReplaceNewlines { get; set; }

		public virtual int Parse(string text)
		{
			return 0;
		}

		/// <summary>
		/// Creates the event source if absent, then writes the message prefixed with InMessageID;
		/// every exception is swallowed, so logging never stops the caller.
		/// </summary>
		public void Log(string message, EventLogEntryType type)
		{
			try
			{
				if (!EventLog.SourceExists("PlexusChartServiceHost"))
					EventLog.CreateEventSource("PlexusChartServiceHost", "Application");
				EventLog.WriteEntry("PlexusChartServiceHost","InMessageID: " + InMessageID.ToString() + " " +  message, type);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Two-character input is compared to the abbreviation, any other length to the
		/// description, both case-insensitively; no match yields the first state row's ID.
		/// </summary>
		protected virtual int GetUSStateID(string state)
		{
			int retVal = 0;
			USStateCode matchedState;
			using (var db = new EMREntities())
			{
				if (state.Length == 2)
                    matchedState = db.USStateCodes.FirstOrDefault(g => g.Abbreviation.ToUpper() == state.ToUpper());
                else
                    matchedState = db.USStateCodes.FirstOrDefault(g => g.Description.ToUpper() == state.ToUpper());
	
				// defaulting to first state in list
				if (matchedState == null)
					matchedState = db.USStateCodes.First();
				
				retVal = matchedState.USStateID;

			}
			return retVal;
		}

		/// <summary>
		/// Matches the gender code exactly; an unknown code falls back to the fixed ID 3.
		/// </summary>
		protected virtual int GetGenderID(string genderStr)
		{
			int genderID;
			using (EMREntities ctx = new EMREntities())
			{
				var gender = ctx.Genders.FirstOrDefault(g => g.Code == genderStr);
				if (gender == null)
					genderID = 3;
				else
					genderID = gender.GenderID;

			}
			return genderID;
		}

		protected virtual int? GetMaritalStatus(string s)
		{
			int? MaritalStatusID = null;
			using(var ctx = new EMREntities())
			{
				var ms = ctx.MaritalStatus.FirstOrDefault(g => g.Code == s);
				if (ms != null)
					MaritalStatusID = ms.MaritalStatusID;
			}
			return MaritalStatusID;
		}

		/// <summary>
		/// Tries an exact case-insensitive description match, then the first tier-1 race whose
		/// description starts with the input; null if neither matches.
		/// </summary>
		protected virtual int? GetRaceID(string r)
		{
			int? returnVal = null;
			using(var ctx = new EMREntities())
			{
                Race race = ctx.Races.FirstOrDefault(o => o.Description.ToUpper() == r.ToUpper());
                if (race == null)
                {
                    race = ctx.Races.FirstOrDefault(o => o.Tier == 1 && o.Description.ToUpper().StartsWith(r.ToUpper()));
                }
                if (race != null)
					returnVal = race.RaceID;
			}
			return returnVal;
		}

		/// <summary>
		/// Accepts the religion's name or description, case-insensitively; null when none matches.
		/// </summary>
		protected virtual int? GetReligionID(string r)
		{
			int? returnVal = null;
			using(var ctx = new EMREntities())
			{
				Religion m = ctx.Religions.FirstOrDefault(o => o.Name.ToUpper() == r.ToUpper() ||  o.Description.ToUpper() == r.ToUpper());
				if (m != null)
					returnVal = m.ReligionID;
			}
			return returnVal;
		}


        /// <summary>
        /// Returns the found or newly created surgeon's ID as text, or null when the visit has no
        /// surgeon last name.
        /// </summary>
        protected string GetSurgeon(Visit appt)
        {
            string npi = null;

            if (!string.IsNullOrEmpty(appt.SurgeonLastName))
            {
                using (EMREntities context = new EMREntities())
                {
                    Surgeon s;

                    string code;
                    if (!string.IsNullOrEmpty(appt.SurgeonCode))
                    {
                        code = appt.SurgeonCode;
                    }
                    else
                    {
                        // Without a code, the key joins last, first and middle names, drops spaces
                        // and uppercases: "Van Dyke", "Ann" and no middle name give "VANDYKEANN".
                        code = ((appt.SurgeonLastName + appt.SurgeonFirstName + appt.SurgeonMiddleName) ?? "").Trim().Replace(" ","").ToUpper();
                    }

                    // Long keys are cut to 36 characters before both lookup and insert, so they
                    // match on that prefix.
                    if (code.Length > 36)
                    {
                        code = code.Substring(0, 36);
                    }
                    
                    s = context.Surgeons.FirstOrDefault(p => p.Code == code);

                    if ( s == null)
                    {
                        s = new Surgeon()
                        {
                            Code = code,
                            LastName = appt.SurgeonLastName,
                            FirstName = appt.SurgeonFirstName,
                            MiddleName = appt.SurgeonMiddleName,

                            LastModified = DateTime.Now,
                            ModifiedBy = "SYSTEM",
                            DepartmentID = 1,
                            StatusID = 1,
                        };

                        context.Surgeons.AddObject(s);

                        // Saved at once so the new row's SurgeonID can be read below.
                        context.SaveChanges();
                    }

                    npi = s.SurgeonID.ToString();
                }
            }

            return npi;
        }

		/// <summary>
		/// Null when dob doesn't parse or no patient matches both names case-insensitively and the
		/// exact birth date.
		/// </summary>
		public static string FindMRNByName(string fName, string lName, string dob)
		{
			string mrn = null;
			DateTime d = new DateTime();
			if (DateTime.TryParse(dob, out d))
			{
				// A future birth date, such as a two-digit year read as 2045, is moved back a
				// century to 1945.
				if (d > DateTime.Now)
					d = d.AddYears(-100);
				using (var ctx = new EMREntities())
				{
					var p= ctx.Patients.FirstOrDefault(o => o.FirstName.ToUpper() == fName.ToUpper() && o.LastName.ToUpper() == lName.ToUpper() && o.DateOfBirth == d);
					if (p != null)
						mrn = p.MRN;
				}
			}
			return mrn;
		}

		/// <summary>
		/// Pads the counter to six digits after "ZZZ": 42 gives "ZZZ000042"; PadLeft never
		/// truncates, so 1234567 gives "ZZZ1234567".
		/// </summary>
		protected string GetNextNoMRNString()
		{
			int nextNum = GetNextNoMRN();
			string ltrNum = nextNum.ToString().PadLeft(6, '0');
			return @"ZZZ" + ltrNum;
						
		}

		private int GetNextNoMRN()
		{
			using (var ctx = new FendaVikDataContext(ConfigurationManager.ConnectionStrings["FendaVikConnectionString"].ConnectionString))
			{
				SvrSetting nextNum = ctx.SvrSettings.FirstOrDefault(s => s.Name == "NoMRNSequence");
				// First use stores "1" and returns 1; later calls increment the stored value, save
				// and return it, so the second call returns 2.
				if (nextNum == null)
				{
					nextNum = new SvrSetting() { LastModified = DateTime.Now, Name = "NoMRNSequence",  ModifiedBy = "InterfaceService" , StatusID = 1, Value ="1"};
					ctx.SvrSettings.InsertOnSubmit(nextNum);
					ctx.SubmitChanges();
					return 1;
				}
				else
				{
					int num = 1;
					// A non-integer stored value leaves num at 0, saves nothing and returns 0.
					if (int.TryParse(nextNum.Value, out num))
					{
						
						num++;
						nextNum.Value = num.ToString();
						ctx.SubmitChanges();
					}
					return num;
				}
			}
		}
		
	}
}
