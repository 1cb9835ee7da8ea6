// Stand-in for SQL Server for this project's jobs (see README): turns the T-SQL that EF6's SQL Server
// provider and LINQ to SQL emit (and the plain schema scripts) into SQLite statements. Only those forms.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    static class Translate
    {
        static readonly string[] Starts = { "SELECT", "INSERT", "UPDATE", "DELETE", "DECLARE", "SET", "CREATE", "BEGIN", "COMMIT", "ROLLBACK", "DROP", "GO" };
        const RegexOptions I = RegexOptions.IgnoreCase;

        /// <summary>Cuts a batch into statements: at ';', GO, and where a new statement's keyword starts at depth 0
        /// (EF and LINQ to SQL put "INSERT ... VALUES (..)" and "SELECT ..." in one batch without ';').</summary>
        public static List<string> Split(string sql)
        {
            var res = new List<string>();
            int start = 0, depth = 0;
            string first = null, prev = null;
            bool values = false, set = false;
            Action<int, int> cut = (end, next) =>
            {
                var s = Regex.Replace(sql.Substring(start, end - start), @"^(\s*--[^\n]*\n?)*", "").Trim();
                if (s.Length > 0 && !Regex.IsMatch(s, @"^GO$", I)) res.Add(s);
                start = next; first = null; values = set = false;
            };
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'' || c == '[' || c == '"') { i = SkipQuoted(sql, i); prev = "'"; continue; }
                if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-') { while (i < sql.Length && sql[i] != '\n') i++; continue; }
                if (c == '(') { depth++; prev = "("; continue; }
                if (c == ')') { depth--; prev = ")"; continue; }
                if (c == ';' && depth == 0) { cut(i, i + 1); continue; }
                if (!char.IsLetter(c) && c != '_' && c != '@') continue;
                int w = i;
                while (i + 1 < sql.Length && (char.IsLetterOrDigit(sql[i + 1]) || "_@#$".IndexOf(sql[i + 1]) >= 0)) i++;
                if (depth != 0) continue;
                string word = sql.Substring(w, i - w + 1).ToUpperInvariant();
                if (first == null) first = word;
                else if (Starts.Contains(word) && prev != "UNION" && prev != "ALL" && prev != "EXCEPT" && prev != "INTERSECT"
                         && !(first == "INSERT" && word == "SELECT" && !values) && !(first == "UPDATE" && word == "SET" && !set))
                { cut(w, w); first = word; }
                if (word == "VALUES") values = true;
                if (word == "SET") set = true;
                prev = word;
            }
            cut(sql.Length, sql.Length);
            return res;
        }

        static int SkipQuoted(string s, int i)
        {
            char close = s[i] == '[' ? ']' : s[i];
            for (i++; i < s.Length; i++)
                if (s[i] == close) { if (i + 1 < s.Length && s[i + 1] == close) i++; else break; }
            return i;
        }

        /// <summary>Replaces string literals by placeholders (dropping the N prefix), so the rewrites never touch data.</summary>
        static string Mask(string sql, List<string> literals)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < sql.Length; i++)
            {
                if (sql[i] != '\'') { sb.Append(sql[i]); continue; }
                int end = SkipQuoted(sql, i);
                if (sb.Length > 0 && (sb[sb.Length - 1] == 'N' || sb[sb.Length - 1] == 'n') && (sb.Length == 1 || !char.IsLetterOrDigit(sb[sb.Length - 2]) && sb[sb.Length - 2] != '_'))
                    sb.Length--;
                sb.Append('\u0001').Append(literals.Count).Append('\u0002');
                literals.Add(sql.Substring(i, Math.Min(end, sql.Length - 1) - i + 1));
                i = end;
            }
            return sb.ToString();
        }

        static string Unmask(string sql, List<string> literals)
        {
            return Regex.Replace(sql, "\u0001(\\d+)\u0002", m => literals[int.Parse(m.Groups[1].Value)]);
        }

        /// <summary>One T-SQL statement as SQLite SQL.</summary>
        public static string Sql(string tsql)
        {
            var lits = new List<string>();
            string s = Mask(tsql, lits);
            s = Regex.Replace(s, @"(\[dbo\]|\bdbo)\.", "", I);
            s = Regex.Replace(s, @"^\s*(INSERT|DELETE)\s+(?!INTO\b|FROM\b)", m => m.Groups[1].Value + (m.Groups[1].Value.ToUpperInvariant() == "INSERT" ? " INTO " : " FROM "), I);
            s = Regex.Replace(s, @"\(\s*max\s*\)", "(-1)", I);
            bool create = Regex.IsMatch(s, @"^\s*CREATE\s+TABLE", I);
            if (create)
            {
                // The seed and step inside IDENTITY(...) are dropped, so an IDENTITY(1000,10)
                // column numbers from 1 upward here, unlike SQL Server, which starts at 1000 and
                // adds 10 each time.
                var id = new Regex(@"\b(big)?int\s+(NOT\s+NULL\s+)?IDENTITY\s*\([^)]*\)(\s+NOT\s+NULL)?(\s+PRIMARY\s+KEY)?", I);
                if (id.IsMatch(s))
                {
                    s = id.Replace(s, "INTEGER PRIMARY KEY AUTOINCREMENT");
                    s = Regex.Replace(s, @",\s*(CONSTRAINT\s+\S+\s+)?PRIMARY\s+KEY\s*(NON)?(CLUSTERED)?\s*\([^)]*\)", "", I);
                }
                s = Regex.Replace(s, @"\b(NON)?CLUSTERED\b|\bON\s+\[PRIMARY\]|\bASC\b", "", I);
                s = Regex.Replace(s, @"([(,]\s*\[?\w+\]?\s+)((n?(var)?char|n?text|uniqueidentifier)\b(\s*\(\s*-?\d+\s*\))?)", "$1$2 COLLATE NOCASE", I);
            }
            s = Casts(s);
            // SELECT TOP (n) ... -> SELECT ... LIMIT n, at the end of that SELECT (before the parenthesis that closes it)
            var top = new Regex(@"\bSELECT(\s+DISTINCT)?\s+TOP\s*(\(\s*(@?\w+)\s*\)|(\d+))", I);
            for (Match m; (m = top.Match(s)).Success;)
            {
                int end = m.Index + m.Length, depth = 0;
                for (; end < s.Length; end++)
                {
                    if (s[end] == '(') depth++;
                    else if (s[end] == ')' && depth-- == 0) break;
                }
                string n = m.Groups[3].Success ? m.Groups[3].Value : m.Groups[4].Value;
                s = s.Substring(0, m.Index) + "SELECT" + m.Groups[1].Value + s.Substring(m.Index + m.Length, end - m.Index - m.Length).TrimEnd()
                    + " LIMIT " + n + s.Substring(end);
            }
            s = Regex.Replace(s, @"\bscope_identity\s*\(\s*\)|@@IDENTITY\b", "last_insert_rowid()", I);
            s = Regex.Replace(s, @"@@ROWCOUNT\b", "changes()", I);
            s = Regex.Replace(s, @"@@TRANCOUNT\b", "@__trancount", I);
            // Gives text to whole seconds, unlike SQL Server's GETDATE, which returns a datetime
            // with fractional seconds; SYSDATETIME is rewritten the same way, although SQL Server
            // gives it even finer precision.
            s = Regex.Replace(s, @"\b(GETDATE|SYSDATETIME)\s*\(\s*\)", "strftime('%Y-%m-%d %H:%M:%S','now','localtime')", I);
            s = Regex.Replace(s, @"\b(GETUTCDATE|SYSUTCDATETIME)\s*\(\s*\)", "strftime('%Y-%m-%d %H:%M:%S','now')", I);
            // Each randomblob(16) call is drawn separately, and the result is upper-case text with
            // a fixed 4 and A at the start of two groups, unlike SQL Server's NEWID, which returns
            // a uniqueidentifier value.
            s = Regex.Replace(s, @"\bNEWID\s*\(\s*\)", "upper(substr(hex(randomblob(16)),1,8)||'-'||substr(hex(randomblob(16)),1,4)||'-4'||substr(hex(randomblob(16)),1,3)||'-A'||substr(hex(randomblob(16)),1,3)||'-'||substr(hex(randomblob(16)),1,12))", I);
            s = Regex.Replace(s, @"\bCOUNT_BIG\s*\(", "COUNT(", I);
            // SQLite's length counts trailing spaces, unlike SQL Server's LEN, which ignores them:
            // 'ab  ' gives 4 here and 2 there.
            s = Regex.Replace(s, @"\bLEN\s*\(", "length(", I);
            s = Regex.Replace(s, @"\bISNULL\s*\(", "ifnull(", I);
            s = Regex.Replace(s, @"\bSUBSTRING\s*\(", "substr(", I);
            return Unmask(s, lits);
        }

        /// <summary>CONVERT(type, x[, style]) and CAST(x AS type): SQLite casts for numbers and text;
        /// dates and guids are kept as they are (ISO text), since a SQLite cast would make numbers of them.</summary>
        static string Casts(string s)
        {
            var rx = new Regex(@"\b(CAST|CONVERT)\s*\(", I);
            for (int from = 0; ;)
            {
                var m = rx.Match(s, from);
                if (!m.Success) return s;
                int close; var args = Args(s, m.Index + m.Length - 1, out close);
                string expr, type;
                // Only the type and the expression are read, so a third style argument is ignored,
                // unlike SQL Server, where the style picks the date or number format of the
                // conversion.
                if (m.Groups[1].Value.ToUpperInvariant() == "CONVERT") { type = args[0].Trim(); expr = args[1]; }
                else
                {
                    var a = Regex.Match(args[0], @"^([\s\S]*)\bAS\s+([\w\s(),-]+?)\s*$", I);
                    if (!a.Success) { from = m.Index + m.Length; continue; }
                    expr = a.Groups[1].Value; type = a.Groups[2].Value;
                }
                // A date, time or uniqueidentifier target leaves the expression unchanged, so
                // nothing is converted or checked, unlike SQL Server, which converts the value and
                // raises an error when it cannot.
                string rep = Regex.IsMatch(type, @"^\s*(date|time|smalldate|uniqueid)", I) ? "(" + expr + ")" : "CAST(" + expr + " AS " + type + ")";
                s = s.Substring(0, m.Index) + rep + s.Substring(close + 1);
                from = m.Index + (rep.StartsWith("(") ? 1 : 5);
            }
        }

        /// <summary>The comma-separated arguments of the parenthesis opened at 'open'.</summary>
        static List<string> Args(string s, int open, out int close, bool selectList = false)
        {
            var res = new List<string>(); int depth = 0, start = open + 1;
            for (close = open + 1; close < s.Length; close++)
            {
                char c = s[close];
                if (selectList && depth == 0 && Regex.IsMatch(s.Substring(close, Math.Min(6, s.Length - close)), @"^FROM\b", I)
                    && !char.IsLetterOrDigit(s[close - 1]) && s[close - 1] != '[') break;
                if (c == '(') depth++;
                else if (c == ')' && depth-- == 0) break;
                else if (c == ',' && depth == 0) { res.Add(s.Substring(start, close - start)); start = close + 1; }
            }
            res.Add(s.Substring(start, Math.Min(close, s.Length) - start));
            return res;
        }

        /// <summary>Declared T-SQL types of the result columns that SQLite cannot name (expressions, unions):
        /// from the outermost select list, following [Source].[Column] to the table or subquery named Source.</summary>
        public static string[] ResultTypes(string tsql, string catalog)
        {
            string s = Mask(tsql, new List<string>());
            return SelectList(s).Select(x => TypeOf(Regex.Replace(x, @"\s+AS\s+\[?\w+\]?\s*$", "", I), s, catalog, 0)).ToArray();
        }

        /// <summary>The items of the select list that the text starts with (of a UNION, its first SELECT's).</summary>
        static List<string> SelectList(string s)
        {
            var m = Regex.Match(s, @"^\s*SELECT\s+(DISTINCT\s+)?(TOP\s*(\(\s*@?\w+\s*\)|\d+)\s+)?", I);
            int close;
            return m.Success ? Args(s, m.Length - 1, out close, true) : new List<string>();
        }

        static string TypeOf(string expr, string s, string catalog, int depth)
        {
            var cast = Regex.Matches(expr, @"\bAS\s+(\w+\s*(\(\s*[\w\s,-]+\))?)\s*\)", I);
            if (cast.Count > 0) return cast[cast.Count - 1].Groups[1].Value;
            var m = Regex.Match(expr, @"^\s*(CONVERT\s*\(\s*(\w+)|(COUNT_BIG)\s*\(|(COUNT)\s*\()", I);
            if (m.Success) return m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Success ? "bigint" : "int";
            m = Regex.Match(expr, @"^\s*\[(\w+)\]\.\[(\w+)\]\s*$");
            if (!m.Success || depth > 8) return null;
            string source = m.Groups[1].Value, name = m.Groups[2].Value, t;
            // "... AS [Source]", the least nested one in this text (EF reuses column aliases such as
            // [C1] at every level, but not the names of its tables and subqueries)
            Match def = null;
            int least = int.MaxValue;
            foreach (Match d in Regex.Matches(s, @"\bAS\s+\[" + source + @"\]", I))
            {
                int level = s.Substring(0, d.Index).Count(c => c == '(') - s.Substring(0, d.Index).Count(c => c == ')');
                if (level < least) { least = level; def = d; }
            }
            if (def == null) return null;
            string before = s.Substring(0, def.Index).TrimEnd();
            if (!before.EndsWith(")"))   // a table: its column's declared type
                return Program.ColumnTypes.TryGetValue(catalog + "." + Regex.Match(before, @"\[?(\w+)\]?$").Groups[1].Value + "." + name, out t) ? t : null;
            int open = before.Length - 1;
            for (int level = 0; open >= 0; open--)
            {
                if (before[open] == ')') level++;
                else if (before[open] == '(' && --level == 0) break;
            }
            string inner = before.Substring(open + 1, before.Length - open - 2);
            foreach (var item in SelectList(inner))
            {
                var a = Regex.Match(item, @"^([\s\S]*?)(\s+AS\s+\[(\w+)\])?\s*$", I);
                string alias = a.Groups[3].Success ? a.Groups[3].Value : Regex.Match(item, @"\[(\w+)\]\s*$").Groups[1].Value;
                if (alias.Equals(name, StringComparison.OrdinalIgnoreCase)) return TypeOf(a.Groups[1].Value, inner, catalog, depth + 1);
            }
            return null;
        }
    }
}
